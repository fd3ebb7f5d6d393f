namespace ae
{
    public delegate void ScanEventHandler(object sender, aa.ScanEventArgs e);
}
