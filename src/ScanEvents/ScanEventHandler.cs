/*
 * Delegate type for handlers taking a sender and ScanEventArgs.
 */
namespace ScanEvents
{
    public delegate void ScanEventHandler(object sender, ScanEvents.ScanEventArgs e);
}
