namespace App.Diagnostics
{
    /// <summary>
    /// Process-wide state of the checks that guard the sessions and the registration page.
    /// </summary>
    public static class TraceState
    {
        /// <summary>
        /// Equal while the program is unchanged; the sessions take their device path then.
        /// </summary>
        public static string Alias;

        public static string Signature;

        public static int Index;

        public static int Mode;

        /// <summary>
        /// The sessions' registration checks run while this is set.
        /// </summary>
        public static bool IsEnabled = true;

        public static bool IsPaused;

        public static byte[] Payload = new byte[0];

        public static int Score;

        public static int Threshold;
    }
}
