using System;
using System.Collections.Generic;
using System.Threading;
using Devices;
using App.Diagnostics2;
using EcuDiagnostics.Support;
using Localization;
using Preferences;
using Resources2;
using CommandEntry = Sessions2.CommandEntry;
using Reading = Protocol2.Reading;

namespace Core
{
    /// <summary>
    /// Base of the sessions that talk to one control unit through the adapter. The child's
    /// Initialize opens the link, sets the adapter up for the unit (HeaderId and Address) and
    /// starts its diagnostic session with IdentifyRequest. This class then reads the
    /// identification, the faults or the live values. Requests and replies are byte arrays whose
    /// first byte is the count of the bytes after it, as in ModemSession and ModemClientBase.
    /// </summary>
    public abstract class FallbackStepBase : Core.SessionBase
    {
        /// <summary>
        /// The session-start request the children's Initialize sends and checks for 50 03.
        /// Core.ArchiveStep and Core.ChecksumBase set their own.
        /// </summary>
        protected byte[] IdentifyRequest = new byte[] { 2, 0x10, 0x03 };

        // Read the stored faults (status mask 8), clear all faults, and the tester-present
        // request that keeps a live session open: the requests of ModemClientBase's constructor.
        private byte[] readFaultsRequest = new byte[] { 3, 0x19, 2, 8 };
        private byte[] clearFaultsRequest = new byte[] { 4, 0x14, 0xff, 0xff, 0xff };
        private byte[] keepAliveRequest = new byte[] { 2, 0x3e, 0 };
        private char[] trimChars = new char[] { '\r', '\n', ' ' };
        private int[] statusLineIds = new int[] { 460, 464, 1076, 1548, 1552, 1556, 1560, 1564, 1568, 1572, 1576, 1580 };

        protected abstract void Initialize();

        /// <summary>
        /// Connects through Initialize, reads ReplyCommands, then reads or clears the faults and
        /// ends, or, for a live session, starts the poll thread. Messages 268 (setup failed,
        /// already logged) and 144 (cancelled) end the session as in the sibling sessions.
        /// </summary>
        public override void RunSession()
        {
            try
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(1292), 0);
                TraceLogger.AppendLog(FeatureFlags.GetString2(2280) + HeaderId + FeatureFlags.GetString2(32) + InitSequence, 0);
                if (State == ConnectionState.Live)
                {
                    // Live sessions wait 0.5 s first, and IsDirty aborts the wait.
                    for (int i = 0; i < 5; i++)
                    {
                        if (TraceLogger.IsDirty)
                        {
                            throw new Exception(FeatureFlags.GetString2(144));
                        }
                        Thread.Sleep(100);
                    }
                }
                Initialize();
                for (int i = 0; i < ReplyCommands.Count; i++)
                {
                    if (TraceLogger.IsDirty)
                    {
                        throw new Exception(FeatureFlags.GetString2(144));
                    }
                    CommandEntry entry = ReplyCommands[i];
                    entry.SetValue(ParseResponse(entry.Frames[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                    if (entry.Id == 10455)
                    {
                        EcuIdentifier = entry.GetValue();
                    }
                }
                // A command queued with QueueCommand goes out after the identification; the
                // reply to its last request, as hex, is the status GetStatus returns.
                if (CurrentCommand != null)
                {
                    foreach (byte[] frame in CurrentCommand.Frames)
                    {
                        LastError = EcuScanUtilities.BytesToHex(IdentifyECU(frame));
                    }
                }
                if (State == ConnectionState.ReadFaults)
                {
                    Thread.Sleep(100);
                    FaultCodes = ReadRecords();
                }
                if (State == ConnectionState.ClearFaults)
                {
                    // The faults are read back after clearing, so codes that are still present
                    // show.
                    Thread.Sleep(100);
                    Reset();
                    Thread.Sleep(100);
                    FaultCodes = ReadRecords();
                }
                if (State != ConnectionState.Live)
                {
                    Disconnect(false);
                    return;
                }
                // StopRequested is cleared before the thread starts, or it would end at once.
                StopRequested = false;
                new Thread(new ThreadStart(PollLoop))
                {
                    Priority = ThreadPriority.Highest
                }.Start();
                IsConnected = true;
                OnConnected();
            }
            catch (Exception ex)
            {
                if (ex.Message == FeatureFlags.GetString2(144))
                {
                    LastError = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
                }
                if (ex.Message != FeatureFlags.GetString2(268))
                {
                    TraceLogger.AppendLog(ex.Message, 2);
                }
                TraceLogger.AppendLog(FeatureFlags.GetString2(284), 1);
                Disconnect(ex.Message != FeatureFlags.GetString2(268), ex.Message == FeatureFlags.GetString2(144));
            }
        }

        /// <summary>
        /// Polls the selected Parameters once per TraceLogger.Threshold ms and sends the
        /// tester-present request when nothing else went out for 2 s. Ends with the session or
        /// when the link is gone.
        /// </summary>
        private void PollLoop()
        {
            TraceLogger.AppendLog(FeatureFlags.GetString2(504), 1);
            TraceLogger.Retries = 0;
            int cycle = 0;
            while (!StopRequested)
            {
                Thread.Sleep(40);
                if (!AppSettings.IsTaggedCode() && !AppSettings.IsRawCode() && (Port == null || !Port.IsOpen) || AppSettings.IsTaggedCode() && TcpSocket == null || !AppSettings.IsTaggedCode() && AppSettings.IsRawCode() && (BleDevice == null || BleService == null))
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(508), 1);
                    return;
                }
                if (TraceLogger.ElapsedMillis() > LastActivity + 2000 && !IsBusy)
                {
                    IdentifyECU(keepAliveRequest);
                }
                if (TraceLogger.ElapsedMillis() > TraceLogger.Retries + TraceLogger.Threshold && !IsBusy && TraceLogger.IsRunning)
                {
                    TraceLogger.Retries = TraceLogger.ElapsedMillis();
                    cycle++;
                    for (int i = 0; i < Parameters.Count && !StopRequested; i++)
                    {
                        CommandEntry entry = Parameters[i];
                        if (entry.IsSelected && (!TraceLogger.IsEnabled || cycle % entry.Interval == 0))
                        {
                            entry.SetValue(ParseResponse(entry.Frames[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                        }
                    }
                    // A running recording takes the cycle's values, as the sibling sessions do.
                    if (TraceLogger.IsEnabled && TraceLogger.Records.Count > 0)
                    {
                        TraceLogger.CurrentRecord().AddSample(TraceLogger.Retries, FaultSummary);
                    }
                    HasNewData = true;
                }
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(524), 1);
        }

        /// <summary>
        /// Sends one request and returns the reply, count byte first, or an empty array. A unit
        /// that answers "busy, repeat" (7F xx 21) gets one more try after 100 ms. More than three
        /// failed exchanges in a row end the session.
        /// </summary>
        protected byte[] IdentifyECU(byte[] request)
        {
            try
            {
                ClaimBusy();
                LastActivity = TraceLogger.ElapsedMillis();
                byte[] reply = SendRequest(request);
                if (reply.Length > 3 && reply[1] == 0x7f && reply[3] == 0x21)
                {
                    Thread.Sleep(100);
                    reply = SendRequest(request);
                }
                LastActivity = TraceLogger.ElapsedMillis();
                ErrorCount = 0;
                IsBusy = false;
                return reply;
            }
            catch (Exception ex)
            {
                if (!StopRequested)
                {
                    TraceLogger.AppendLog(ex.Message + FeatureFlags.GetString2(472), 1);
                    ErrorCount++;
                    if (ErrorCount > 3)
                    {
                        IsBusy = false;
                        TraceLogger.AppendLog(FeatureFlags.GetString2(476), 1);
                        Disconnect(true);
                    }
                }
                IsBusy = false;
                return new byte[0];
            }
        }

        /// <summary>
        /// One exchange through the adapter, as ModemSession does it. The count byte is not sent:
        /// up to 7 bytes go as one frame; longer requests go as a first frame 10 (count, 6 bytes)
        /// and consecutive frames 21, 22, ... A multi-line reply ("0xx" length line, then "n:"
        /// lines) is joined; a single line gets its count byte added.
        /// </summary>
        protected virtual byte[] SendRequest(byte[] request)
        {
            if (Port != null && Port.BytesToRead > 0)
            {
                Port.ReadExisting();
            }
            if (request.Length < 2)
            {
                return new byte[0];
            }
            List<byte[]> frames = new List<byte[]>();
            if (request.Length < 9)
            {
                frames.Add(new byte[request.Length - 1]);
                Array.Copy(request, 1, frames[0], 0, request.Length - 1);
            }
            else
            {
                frames.Add(new byte[8]);
                frames[0][0] = 0x10;
                int pos = 0;
                for (int i = 1; i < 8; i++, pos++)
                {
                    frames[0][i] = request[pos];
                }
                byte sequence = 0x21;
                while (pos < request.Length)
                {
                    byte[] frame = new byte[request.Length - pos > 7 ? 8 : request.Length - pos + 1];
                    frame[0] = sequence;
                    sequence = (byte)(sequence == 0x2f ? 0x20 : sequence + 1);
                    for (int i = 1; i < frame.Length; i++, pos++)
                    {
                        frame[i] = request[pos];
                    }
                    frames.Add(frame);
                }
                // The adapter is switched to send the first frame and wait for the flow control.
                SendCommand(FeatureFlags.GetString2(428));
                SendCommand(FeatureFlags.GetString2(1244));
                SendCommand(FeatureFlags.GetString2(AppSettings.IsSpecialModeB() ? 2360 : 1520));
            }
            WriteLine(EcuScanUtilities.BytesToHex(frames[0]) + (frames.Count > 1 && AppSettings.IsSpecialModeB() ? FeatureFlags.GetString2(1256) : ""));
            LastActivity = TraceLogger.ElapsedMillis();
            if (frames.Count > 1)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(436), 0);
                string ack = ReceiveAdapterResponse();
                bool accepted = !ack.Contains(FeatureFlags.GetString2(440)) && !ack.Contains(FeatureFlags.GetString2(444)) && !ack.Contains(FeatureFlags.GetString2(448)) && ack.StartsWith(FeatureFlags.GetString2(452));
                if (accepted && AppSettings.IsSpecialModeB())
                {
                    SendCommand(FeatureFlags.GetString2(432));
                }
                for (int i = 1; accepted && i < frames.Count; i++)
                {
                    if (i == frames.Count - 1)
                    {
                        SendCommand(FeatureFlags.GetString2(1528));
                    }
                    WriteLine(EcuScanUtilities.BytesToHex(frames[i]));
                    LastActivity = TraceLogger.ElapsedMillis();
                    if (i < frames.Count - 1)
                    {
                        ReceiveAdapterResponse();
                    }
                }
                string text = accepted ? ReceiveAdapterResponse() : "";
                // The multi-frame setup is undone, so later single-frame requests go out normally.
                if (AppSettings.IsSpecialModeB())
                {
                    SendCommand(FeatureFlags.GetString2(1524));
                }
                else
                {
                    SendCommand(FeatureFlags.GetString2(456));
                    SendCommand(FeatureFlags.GetString2(252));
                }
                if (!accepted)
                {
                    SendCommand(FeatureFlags.GetString2(256));
                    return new byte[0];
                }
                return ReadReply(text);
            }
            return ReadReply(ReceiveAdapterResponse());
        }

        /// <summary>
        /// Turns the adapter's reply text into bytes, count byte first. Error markers give an
        /// empty array and keep the text in LastErrorResponse.
        /// </summary>
        private byte[] ReadReply(string text)
        {
            text = text.TrimStart(trimChars);
            if (text.Contains(FeatureFlags.GetString2(440)) || text.Contains(FeatureFlags.GetString2(444)) || text.Contains(FeatureFlags.GetString2(1532)) || text.Contains(FeatureFlags.GetString2(1536)) || text.Contains(FeatureFlags.GetString2(448)))
            {
                LastErrorResponse = text.Replace(FeatureFlags.GetString2(1000), FeatureFlags.GetString2(58)).Replace(FeatureFlags.GetString2(1268), FeatureFlags.GetString2(58)).Replace(FeatureFlags.GetString2(496), FeatureFlags.GetString2(58));
                return new byte[0];
            }
            string[] lines = text.Split(new char[] { '\r', '\n', '>' }, StringSplitOptions.RemoveEmptyEntries);
            List<byte> result = new List<byte>();
            // Leading status lines that start with one of these markers are skipped, as in
            // ModemSession.
            int first = 0;
            while (first < lines.Length && Array.Exists(statusLineIds, id => lines[first].StartsWith(FeatureFlags.GetString2(id))))
            {
                first++;
            }
            if (first == lines.Length)
            {
                return new byte[0];
            }
            string line = lines[first].Trim();
            if (line.Length == 3 && (line[0] == '0' || line[0] == '1'))
            {
                // A length line: "1xx" means more than 255 bytes, stored as 255, which skips the
                // cut below.
                result.Add(line[0] == '0' ? EcuScanUtilities.HexToBytes(line.Substring(1))[0] : (byte)255);
                for (int i = first + 1; i < lines.Length && lines[i].Length > 2 && lines[i][1] == ':'; i++)
                {
                    result.AddRange(EcuScanUtilities.HexToBytes(lines[i].Substring(2)));
                }
            }
            else
            {
                byte[] single = EcuScanUtilities.HexToBytes(line);
                if (single.Length == 0)
                {
                    return new byte[0];
                }
                result.Add((byte)single.Length);
                result.AddRange(single);
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(468) + EcuScanUtilities.BytesToHex(result.ToArray()), 0);
            // Padding after the declared count is cut off.
            if (result[0] > 0 && result[0] < 255 && result[0] < result.Count - 1)
            {
                result.RemoveRange(result[0] + 1, result.Count - result[0] - 1);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Reads the stored faults, with one more try: the reply must be 59 02, followed by four-byte records (two
        /// code bytes, the failure type and the status byte).
        /// </summary>
        public override List<Reading> ReadRecords()
        {
            byte[] data = IdentifyECU(readFaultsRequest);
            if (data.Length < 3 || data[1] != 0x59)
            {
                data = IdentifyECU(readFaultsRequest);
            }
            if (data.Length < 3 || data[1] != 0x59)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                return null;
            }
            List<Reading> faults = new List<Reading>();
            for (int pos = 4; pos + 3 < data.Length; pos += 4)
            {
                Reading fault = new Reading();
                fault.Code = EcuScanUtilities.BytesToHex(new byte[] { data[pos], data[pos + 1] }).Replace(FeatureFlags.GetString2(44), FeatureFlags.GetString2(58));
                fault.FullCode = EcuScanUtilities.BytesToHex(new byte[] { data[pos], data[pos + 1], data[pos + 2] }).Replace(FeatureFlags.GetString2(44), FeatureFlags.GetString2(58));
                fault.Status = data[pos + 3];
                fault.IsActive = (fault.Status & 1) == 1;
                // The top two bits of the first code byte pick the prefix, as in ModemSession.
                fault.DisplayCode = FeatureFlags.GetString2(304 + 4 * (data[pos] >> 6)) + EcuScanUtilities.BytesToHex(new byte[] { (byte)(data[pos] & 63), data[pos + 1] }).Replace(FeatureFlags.GetString2(44), FeatureFlags.GetString2(58)) + FeatureFlags.GetString2(2152) + EcuScanUtilities.ByteToHex(data[pos + 2]);
                // The state texts, as in ModemSession: bit 3 without bit 0 (stored) or bit 0
                // (active), then bit 7 (warning lamp).
                if ((fault.Status & 9) == 8)
                {
                    fault.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(320)) + FeatureFlags.GetString2(44);
                    fault.StatusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(360));
                }
                else if ((fault.Status & 1) == 1)
                {
                    fault.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(324)) + FeatureFlags.GetString2(44);
                    fault.StatusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364));
                }
                if ((fault.Status & 128) == 0)
                {
                    fault.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(328)) + FeatureFlags.GetString2(44);
                }
                else
                {
                    fault.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(332)) + FeatureFlags.GetString2(44);
                    fault.CountText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(368));
                }
                faults.Add(fault);
            }
            return faults;
        }

        /// <summary>
        /// Clears all faults. A reply other than 54 is only logged.
        /// </summary>
        public override void Reset()
        {
            byte[] reply = IdentifyECU(clearFaultsRequest);
            if (reply.Length < 2 || reply[1] != 0x54)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(372), 1);
            }
        }

        /// <summary>
        /// Runs one command (actuator test or coding): each of its requests in turn. A negative
        /// reply (7F) or no reply stops it, and the result goes to ReportResult.
        /// </summary>
        protected override void ProcessItem(CommandEntry entry)
        {
            for (int i = 0; i < entry.Frames.Length; i++)
            {
                byte[] reply = IdentifyECU(entry.Frames[i]);
                if (reply.Length < 2 || reply[1] == 0x7f)
                {
                    ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(416)), EcuScanUtilities.BytesToHex(reply));
                    return;
                }
            }
            ReportResult(true, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(384)) + FeatureFlags.GetString2(388));
        }

        /// <summary>
        /// The hex-dump format returns the raw reply, count byte included. Every other format goes
        /// through ExtractField.
        /// </summary>
        public override string ParseResponse(byte[] request, string format, int offset, int length, string[] options, string unit)
        {
            byte[] reply = IdentifyECU(request);
            if (format == FeatureFlags.GetString2(1104))
            {
                return EcuScanUtilities.BytesToHex(reply);
            }
            return ExtractField(reply, format, offset, length, options, unit);
        }

        /// <summary>
        /// Offsets count from index 3, after the count byte and the two reply bytes (service and
        /// identifier). Data too short, or a negative reply unless the format is 48, gives the
        /// default text (58).
        /// </summary>
        public override string ExtractField(byte[] data, string format, int offset, int length, string[] options, string unit)
        {
            offset += 3;
            if (data.Length <= offset || data[1] == 0x7f && format != FeatureFlags.GetString2(48))
            {
                return FeatureFlags.GetString2(58);
            }
            byte[] payload = new byte[Math.Min(length, data.Length - offset)];
            Array.Copy(data, offset, payload, 0, payload.Length);
            return FormatValue(payload, format, options, unit);
        }
    }
}
