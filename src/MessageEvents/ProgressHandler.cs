/*
 * Delegate type for handlers taking a sender and MessageEventArgs.
 */
namespace MessageEvents
{
    public delegate void ProgressHandler(object sender, MessageEvents.MessageEventArgs e);
}
