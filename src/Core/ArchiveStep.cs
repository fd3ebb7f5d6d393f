using EcuDiagnostics.Support;
using Resources2;

namespace Core
{
    /// <summary>
    /// Base of the sessions whose unit must accept the session start 10 81 (the children check
    /// the reply for 50 81). The session itself is Core.FallbackStepBase's; FramedSession replaces
    /// its SendRequest with its own framing.
    /// </summary>
    public abstract class ArchiveStep : Core.FallbackStepBase
    {
        /// <summary>
        /// The header the unit's replies come from, set by AlternateModemInitializer before its
        /// session start. UNSURE: nothing in the repo reads it.
        /// </summary>
        protected string ResponseHeader = "";

        /// <summary>
        /// The error texts and the first frame's acknowledgement checked in the reply, in the
        /// order of ModemClientBase.cs:413 and FramedSession.cs:552 (440, 444, 448; 452).
        /// </summary>
        protected string UnableToConnect = FeatureFlags.GetString2(440);
        protected string BusInitError = FeatureFlags.GetString2(444);
        protected string StringCommandTimeout = FeatureFlags.GetString2(448);
        protected string MoreResponses = FeatureFlags.GetString2(452);

        /// <summary>
        /// Logged after the first frame of a chained request, as ModemClientBase.cs:398 and
        /// FallbackStepBase.cs:252 log 436.
        /// </summary>
        protected string WaitRequestChainMessage = FeatureFlags.GetString2(436);

        /// <summary>
        /// Logged before the collected reply, as ModemClientBase.cs:504 and FramedSession.cs:620
        /// log 468.
        /// </summary>
        protected string ReceivedDataLabel = FeatureFlags.GetString2(468);

        /// <summary>
        /// Sent after the first frame's acknowledgement, before the consecutive frames, as
        /// FallbackStepBase.cs:257 sends 432.
        /// </summary>
        protected string SetModeBack = FeatureFlags.GetString2(432);

        /// <summary>
        /// Sent before the last consecutive frame, as FallbackStepBase.cs:263 (the SendRequest
        /// FramedSession replaces) and ModemSession.cs:769 send 1528.
        /// </summary>
        protected string AtSpXParameter = FeatureFlags.GetString2(1528);

        /// <summary>
        /// The replies' frames start with the tester byte F1 (FramedSession.cs:406, :492), so each
        /// consecutive-frame line starts with its hex.
        /// </summary>
        protected string ConsecutiveFramePrefix = EcuScanUtilities.ByteToHex(0xF1);

        /// <summary>
        /// The adapter's timeout and the shorter one sent around the flow control in mode 4.
        /// UNSURE: no sibling sends such a pair, so the default values are not derivable; these
        /// are the only values the code gives them (extended mode, FramedSession.cs:138-139).
        /// </summary>
        protected string TimeoutCommand = FeatureFlags.GetString2(1040);
        protected string ShortTimeoutCommand = FeatureFlags.GetString2(1044);

        /// <summary>
        /// Sent in mode 4 instead of SetModeBack. UNSURE: not derivable; ModemSession's mode-4
        /// exchange sends nothing at this step (ModemSession.cs:600-604), so an empty line.
        /// </summary>
        protected string ExtendedDiagnosticModeIoControlRead = "";

        /// <summary>
        /// Chained-request variant: 0 checks the first frame's acknowledgement as
        /// ModemClientBase.cs:413 does. Nothing sets another value.
        /// </summary>
        protected int ByteVariantOfRequestLengthExceed = 0;

        /// <summary>
        /// Sent only while ByteVariantOfRequestLengthExceed is nonzero, so never. UNSURE: no
        /// sibling has these steps; not derivable, left empty.
        /// </summary>
        protected string InitSpecialDiagnosticFrameResponsesA = "";
        protected string ExtendedDiagnosticModeDtcRead = "";
        protected string AdaptiveMode = "";

        protected ArchiveStep()
        {
            IdentifyRequest = new byte[] { 2, 0x10, 0x81 };
        }
    }
}
