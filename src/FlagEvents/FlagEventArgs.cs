using System;

namespace FlagEvents
{
    /// <summary>
    /// Carries one boolean that is fixed when the object is constructed.
    /// </summary>
    public class FlagEventArgs : EventArgs
    {
        private bool flag;

        public FlagEventArgs(bool flag)
        {
            this.flag = flag;
        }

        public bool Flag()
        {
            return this.flag;
        }
    }
}
