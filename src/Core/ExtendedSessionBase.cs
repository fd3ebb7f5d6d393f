namespace Core
{
    /// <summary>
    /// Base of the sessions that set the adapter up for an 11-bit CAN header (HeaderId split in
    /// two halves) and fall back to the requests 2344 and 2440 when the unit refuses the session
    /// start. The session itself, with the same session-start request (10 03), is
    /// Core.FallbackStepBase's.
    /// </summary>
    public abstract class ExtendedSessionBase : Core.FallbackStepBase
    {
    }
}
