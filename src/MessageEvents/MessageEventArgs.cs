using System;

namespace MessageEvents
{
    /// <summary>
    /// Holds a success flag, a message and a detail. All three are set once in the constructor and
    /// exposed only through methods.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        private bool success;
        private string message;
        private string detail;

        public MessageEventArgs(bool success, string message, string detail)
        {
            this.success = success;
            this.message = message;
            this.detail = detail;
        }

        public bool Success()
        {
            return this.success;
        }

        public string Message()
        {
            return this.message;
        }

        public string Detail()
        {
            return this.detail;
        }
    }
}
