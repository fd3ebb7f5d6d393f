namespace g
{
    /// <summary>
    /// Base of the sessions whose unit must accept the session start 10 81 (the children check
    /// the reply for 50 81). The session itself is i.FallbackStepBase's; FramedSession replaces
    /// its SendRequest with its own framing.
    /// </summary>
    public abstract class ArchiveStep : i.FallbackStepBase
    {
        /// <summary>
        /// The header the unit's replies come from, set by AlternateModemInitializer before its
        /// session start. UNSURE: nothing in the repo reads it.
        /// </summary>
        protected string ResponseHeader = "";

        protected ArchiveStep()
        {
            IdentifyRequest = new byte[] { 2, 0x10, 0x81 };
        }
    }
}
