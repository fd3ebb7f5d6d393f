using System;

namespace Notifications
{
    /// <summary>
    /// Carries no data; the event itself is the signal.
    /// </summary>
    public class StatusEventArgs : EventArgs
    {
    }
}
