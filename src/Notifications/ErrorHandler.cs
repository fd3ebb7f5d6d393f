/*
 * Delegate type for handlers taking a sender and StatusEventArgs.
 */
namespace Notifications
{
    public delegate void ErrorHandler(object sender, Notifications.StatusEventArgs e);
}
