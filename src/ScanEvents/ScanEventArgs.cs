using System;

namespace ScanEvents
{
    /// <summary>
    /// Carries the ECU a scan has found.
    /// </summary>
    public class ScanEventArgs : EventArgs
    {
        private ScanForms.ListEntry entry;

        public ScanEventArgs(ScanForms.ListEntry entry)
        {
            this.entry = entry;
        }

        public ScanForms.ListEntry GetEntry()
        {
            return this.entry;
        }
    }
}
