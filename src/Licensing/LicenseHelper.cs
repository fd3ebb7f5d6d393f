using System;
using App.Diagnostics;
using EcuDiagnostics.Support;

namespace Licensing
{
    public static class LicenseHelper
    {
        /// <summary>
        /// Once in the given range of calls, at random, checks the integrity counters and pauses
        /// the program's trace when they were moved. A range of 0 or less checks nothing.
        /// </summary>
        public static void RunRandomGuard(string name, int range)
        {
            if (range > 0 && new Random().Next(range) == 0 && !EcuScanUtilities.CheckIntegrityCounters())
            {
                TraceState.IsPaused = true;
            }
        }
    }
}
