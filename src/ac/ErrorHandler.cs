namespace ac
{
    public delegate void ErrorHandler(object sender, Notifications.StatusEventArgs e);
}
