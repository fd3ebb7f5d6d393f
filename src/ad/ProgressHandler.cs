namespace ad
{
    public delegate void ProgressHandler(object sender, MessageEvents.MessageEventArgs e);
}
