namespace Core
{
    /// <summary>
    /// Base of the sessions whose unit must accept the session start 10 92 (the children check
    /// the reply for 50 92). The session itself is Core.FallbackStepBase's.
    /// </summary>
    public abstract class ChecksumBase : Core.FallbackStepBase
    {
        protected ChecksumBase()
        {
            IdentifyRequest = new byte[] { 2, 0x10, 0x92 };
        }
    }
}
