using System;

namespace aa
{
    /// <summary>
    /// Carries the ECU a scan has found.
    /// </summary>
    public class ScanEventArgs : EventArgs
    {
        private dh.ListEntry entry;

        public ScanEventArgs(dh.ListEntry entry)
        {
            this.entry = entry;
        }

        public dh.ListEntry GetEntry()
        {
            return this.entry;
        }
    }
}
