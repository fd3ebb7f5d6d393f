/*
 * Runs a diagnostic session over an adapter that answers in text lines. Commands go out as hex
 * strings, and QueryDevice turns the reply lines that match AddressPrefix into a byte array whose
 * first element is a length. ExchangeFrame wraps each query with the IsBusy claim, the activity
 * time and the error count, and the methods here send through it. For a live session, RunSession
 * connects, starts KeepAliveLoop and MonitorValues, reads the support bitmaps into EnabledGroups,
 * drops Parameters whose group is off and fills ReplyCommands. The fault-reading states instead
 * end with ReadRecords and a disconnect. When TraceLogger.IsReady, RunOfflineSession, Reset,
 * ReadRecords, ProcessItem and MonitorValues skip the device and use fixed data, fixed results or
 * random values.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Devices;
using App.Diagnostics;
using App.Diagnostics2;
using Core;
using EcuDiagnostics.Support;
using Localization;
using Preferences;
using Protocol2;
using Resources2;
using Sessions2;

namespace SerialProtocol
{
    /// <summary>
    /// The link objects and shared state used here (Port, LastActivity, IsBusy, StopRequested,
    /// Parameters, ReplyCommands) are not declared in this class. They are read and written by the
    /// session, monitor and keep-alive threads at the same time.
    /// </summary>
    public abstract class ProtocolSession : SessionBase
    {

        /// <summary>
        /// Pattern matched with wildcards against each reply line in QueryDevice. Its length also
        /// marks where the command characters and the data start in the prefixed reply form.
        /// </summary>
        protected string AddressPrefix;
        /// <summary>
        /// Idle time in ms before KeepAliveLoop sends KeepAliveRequest; MonitorValues subtracts it
        /// from LastActivity to force an early keep-alive.
        /// </summary>
        protected int ResponseWindow;
        /// <summary>
        /// Sent by KeepAliveLoop once the link has been idle longer than ResponseWindow. The reply
        /// is checked only while keepAliveDisabled is false.
        /// </summary>
        protected byte[] KeepAliveRequest;
        protected byte[] SecondaryRequest;
        /// <summary>
        /// Status reply used instead of StatusRequest when TraceLogger.IsReady; set by Reset.
        /// </summary>
        protected byte[] FastStatusReply;
        /// <summary>
        /// Sent by ReadRecords to get the fault-code reply. It is sent a second time when the first
        /// reply is too short or has the wrong byte 1.
        /// </summary>
        protected byte[] StatusRequest;
        /// <summary>
        /// Sent by Reset outside offline mode. A reply whose byte 1 is not 68 is only logged.
        /// </summary>
        protected byte[] ProbeRequest;
        /// <summary>
        /// One flag per group number, each set to 0 or 1 by SetGroupBits. RunSession writes indexes
        /// up to 224, and it reads the array at the second byte of each parameter's first frame, so
        /// any index from 0 to 255 may be read.
        /// </summary>
        protected byte[] EnabledGroups;
        /// <summary>
        /// When true, KeepAliveLoop still sends its request but ignores the reply, so no retry or
        /// disconnect follows from it.
        /// </summary>
        protected bool keepAliveDisabled;
        /// <summary>
        /// Characters stripped from the start of the adapter reply before the error-marker check.
        /// </summary>
        private char[] trimCharacters;
        /// <summary>
        /// Characters the trimmed reply is split on, giving one candidate frame per line.
        /// </summary>
        private char[] separatorCharacters;

        /// <summary>
        /// Called by RunSession outside offline mode, before RunSession starts the keep-alive and
        /// monitor threads and before any support query.
        /// </summary>
        protected abstract void PollDevice();

        /// <summary>
        /// Sends one request and decodes the reply lines into bytes: byte 0 holds a length and the
        /// payload follows it. An empty array means there was no usable reply. Callers reach this
        /// method through ExchangeFrame, which holds IsBusy around it.
        /// </summary>
        private byte[] QueryDevice(byte[] request)
        {
            // Unread input left from an earlier exchange is discarded so that it is not taken as
            // part of this reply.
            if (Port != null && Port.BytesToRead > 0)
            {
                Port.ReadExisting();
            }

            List<byte> result = new List<byte>();

            // An empty request sends nothing.
            if (request.Length < 1)
            {
                return new byte[0];
            }

            // The request is copied into a one-element list, so exactly one command is sent below.
            List<byte[]> requests = new List<byte[]>();

            // clone the query
            requests.Add(new byte[request.Length]);
            for (int i = 0; i < request.Length; i++)
            {
                requests[0][i] = request[i];
            }

            if (requests.Count <= 1)
            {
                // In AppSettings special mode B, two two-byte requests are sent as fixed adapter
                // commands instead of hex. 0xff followed by a byte becomes string 1248 plus that
                // byte in hex, and 0x3E 0x00 becomes string 1252.
                if (requests.Count == 1 && AppSettings.IsSpecialModeB() && requests[0].Length == 2 && requests[0][0] == 0xff)
                {
                    SendCommand(FeatureFlags.GetString2(1248) + EcuScanUtilities.ByteToHex(requests[0][1]));
                }
                else if (requests.Count == 1 && AppSettings.IsSpecialModeB() && requests[0].Length == 2 && requests[0][0] == 0x3E && requests[0][1] == 0)
                {
                    SendCommand(FeatureFlags.GetString2(1252));
                }
                else
                {
                    // Every other request is sent as its bytes in hex.
                    SendCommand(EcuScanUtilities.BytesToHex(requests[0]));
                }
            }

            // Stamped right after sending, so KeepAliveLoop's idle timer counts from this command.
            LastActivity = TraceLogger.ElapsedMillis();

            string response = ReceiveAdapterResponse();
            response = response.TrimStart(trimCharacters);

            // A reply containing any of the five marker strings counts as a failed exchange and
            // yields an empty array, which callers treat as no reply.
            if (response.Contains(FeatureFlags.GetString2(440)) || response.Contains(FeatureFlags.GetString2(444)) || response.Contains(FeatureFlags.GetString2(1532)) || response.Contains(FeatureFlags.GetString2(1536)) || response.Contains(FeatureFlags.GetString2(448)))
            {
                // Error text is stored only while the session is not yet connected. Marker 1536
                // sets a fixed message; the other markers keep the reply with three strings
                // removed.
                if (!IsConnected)
                {
                    if (response.Contains(FeatureFlags.GetString2(1536)))
                    {
                        LastError = FeatureFlags.GetString2(1540);
                    }
                    else
                    {
                        LastErrorResponse = response.Replace(FeatureFlags.GetString2(1000), "").Replace(FeatureFlags.GetString2(1268), "").Replace(FeatureFlags.GetString2(496), "");
                    }
                }

                return new byte[0];
            }

            string[] lines = response.Split(separatorCharacters);

            List<string> frames = new List<string>();

            for (int i = 0; i < lines.Length; i++)
            {
                // A line is kept when it matches AddressPrefix, does not match either of the
                // prefix-plus-suffix patterns 2460 and 2464, and has at least two characters. Each
                // kept line is logged with its 1-based position.
                if (!EcuScanUtilities.MatchesWithWildcards(lines[i], AddressPrefix + FeatureFlags.GetString2(2460)) && !EcuScanUtilities.MatchesWithWildcards(lines[i], AddressPrefix + FeatureFlags.GetString2(2464)) && EcuScanUtilities.MatchesWithWildcards(lines[i], AddressPrefix) && lines[i].Length >= 2)
                {
                    frames.Add(lines[i]);
                    TraceLogger.AppendLog(FeatureFlags.GetString2(2468) + frames.Count.ToString() + FeatureFlags.GetString2(1344) + lines[i], 0);
                }
            }

            // If no line matches, there is no reply.
            if (frames.Count == 0)
            {
                return new byte[0];
            }

            // Numbered multi-line form: the first line has three characters, '0' or '1' followed
            // by a two-digit hex byte. Each later line with a colon in second position adds the
            // bytes decoded from the text after the colon. For example, '014' gives byte 0 = 0x14.
            if (frames[0].Length == 3 && (frames[0][0] == '0' || frames[0][0] == '1'))
            {
                byte firstByte = 0;
                // If the two hex characters cannot be decoded, the exception is swallowed and byte
                // 0 stays 0, which also stops the trimming step at the end.
                try
                {
                    firstByte = EcuScanUtilities.HexToBytes(frames[0].Substring(1))[0];
                    // A leading '1' replaces byte 0 with 0xff. The trimming step skips 255, so all
                    // collected data is returned.
                    if (frames[0][0] != '0')
                    {
                        firstByte = 0xff;
                    }
                }
                catch (Exception)
                {
                }
                result.Add(firstByte);
                for (int i = 1; i < frames.Count; i++)
                {
                    // A later line must have more than two characters and a colon in second
                    // position; any other line is skipped.
                    if (frames[i].Length > 2)
                    {
                        if (frames[i][1] == ':')
                        {
                            byte[] frameData = EcuScanUtilities.HexToBytes(frames[i].Substring(2));

                            for (int k = 0; k < frameData.Length; k++)
                            {
                                result.Add(frameData[k]);
                            }
                        }
                    }
                }
            }
            else if (EcuScanUtilities.MatchesWithWildcards(frames[0], AddressPrefix) && AddressPrefix.StartsWith(FeatureFlags.GetString2(2472)))
            {
                // Prefixed form, used when AddressPrefix starts with string 2472. Byte 0 of each
                // line is decoded from the prefix characters, and that byte minus 128 gives the
                // count of bytes the line carries. The subtraction wraps within a byte, so 0x83
                // gives 3 and 0x10 gives 144.
                byte remaining = EcuScanUtilities.HexToBytes(frames[0])[0];
                remaining -= 128;
                // The four characters after the prefix identify the command. A later line counts
                // only if it repeats both the prefix and the command.
                string command = frames[0].Substring(AddressPrefix.Length, 4);
                byte[] commandData = EcuScanUtilities.HexToBytes(frames[0].Substring(AddressPrefix.Length));

                // A 0 is put in front as byte 0, so this form has no length byte and the trimming
                // step leaves it alone.
                if (commandData.Length != 0)
                {
                    result.Add(0);
                }

                // From the first line, data bytes are copied from index 0 up to the count.
                for (int i = 0; i < commandData.Length && i < remaining; i++)
                {
                    result.Add(commandData[i]);
                }

                for (int j = 1; j < frames.Count; j++)
                {
                    if (EcuScanUtilities.MatchesWithWildcards(frames[j], AddressPrefix + command))
                    {
                        remaining = EcuScanUtilities.HexToBytes(frames[j])[0];
                        remaining -= 128;
                        commandData = EcuScanUtilities.HexToBytes(frames[j].Substring(AddressPrefix.Length));

                        // Continuation lines skip their first three data bytes and copy from index
                        // 3 up to the same count; with a count of 7 that is bytes 3 to 6.
                        for (int i = 3; i < commandData.Length && i < remaining; i++)
                        {
                            result.Add(commandData[i]);
                        }
                    }
                }
            }
            else
            {
                // Single-line form: the whole line is decoded and its byte count is put in front.
                // For example, a line decoding to 4 bytes returns 5 bytes starting with 4.
                byte[] data = EcuScanUtilities.HexToBytes(frames[0]);
                if (data.Length == 0)
                {
                    return new byte[0];
                }
                result.Add((byte)data.Length);
                for (int i = 0; i < data.Length; i++)
                {
                    result.Add(data[i]);
                }
            }

            TraceLogger.AppendLog(FeatureFlags.GetString2(468) + EcuScanUtilities.BytesToHex(result.ToArray()), 0);

            byte[] trimmed = result.ToArray();
            // When byte 0 claims fewer bytes than were collected, the array is cut to that length
            // plus the length byte. Example: {3, a, b, c, d, e} has 6 elements and 3 < 5, so {3,
            // a, b, c} is returned. Values 0 and 255, and counts at or above the payload size,
            // leave the array as it is.
            if (result.Count > 0 && result[0] > 0 && result[0] < 255 && result[0] < result.Count - 1)
            {
                trimmed = new byte[result[0] + 1];
                for (int i = 0; i <= result[0]; i++)
                {
                    trimmed[i] = result[i];
                }
                TraceLogger.AppendLog(FeatureFlags.GetString2(1096) + EcuScanUtilities.BytesToHex(trimmed), 0);
            }
            return trimmed;
        }

        /// <summary>
        /// Stands in for device exchanges when TraceLogger.IsReady, taking group flags and
        /// identification values from fixed hex strings. When it runs, it leaves by throwing. After
        /// a set TraceLogger.IsDirty it throws the message RunSession turns into a status text.
        /// Otherwise it throws another message after OnConnected, which RunSession's catch does not
        /// log but still passes to Disconnect.
        /// </summary>
        protected void RunOfflineSession()
        {
            if (FeatureFlags.IsEnabled(836))
            {
            }
            else
            {
                if (TraceLogger.IsReady)
                {
                    // Waits up to 2 s in 100 ms steps and leaves early if TraceLogger.IsDirty is
                    // set.
                    for (int i = 0; i < 20; i++)
                    {
                        if (TraceLogger.IsDirty)
                        {
                            throw new Exception(FeatureFlags.GetString2(144));
                        }

                        Thread.Sleep(100);
                    }

                    int bitIndex = 0;
                    byte[] data;

                    // Fixed support bitmaps are used in place of the queries RunSession sends.
                    // Bytes 3 to 6 of each bitmap fill 32 group flags.
                    data = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2476));
                    if (data.Length > 5)
                    {
                        SetGroupBits(data[3], bitIndex);
                        bitIndex += 8;
                        SetGroupBits(data[4], bitIndex);
                        bitIndex += 8;
                        SetGroupBits(data[5], bitIndex);
                        bitIndex += 8;
                        SetGroupBits(data[6], bitIndex);
                        bitIndex += 8;
                    }

                    // Index 32 is the last flag set from the previous bitmap, and it gates the
                    // next one. Only three bitmaps are read here, so flags above 96 keep their
                    // earlier values.
                    if (EnabledGroups[32] != 0)
                    {
                        data = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2480));
                        if (data.Length > 5)
                        {
                            SetGroupBits(data[3], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[4], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[5], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[6], bitIndex);
                            bitIndex += 8;
                        }
                    }
                    if (EnabledGroups[64] != 0)
                    {
                        data = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2484));
                        if (data.Length > 5)
                        {
                            SetGroupBits(data[3], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[4], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[5], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[6], bitIndex);
                            bitIndex += 8;
                        }
                    }

                    List<CommandEntry> supportedEntries = new List<CommandEntry>();

                    // Same filter as in RunSession: a parameter stays when the flag at the second
                    // byte of its first frame is set.
                    for (int i = 0; i < Parameters.Count; i++)
                    {
                        if (EnabledGroups[Parameters[i].Frames[0][1]] != 0)
                        {
                            supportedEntries.Add(Parameters[i]);
                        }
                    }

                    Parameters.Clear();
                    foreach (CommandEntry supportedEntry in supportedEntries)
                    {
                        Parameters.Add(supportedEntry);
                    }

                    TraceLogger.AppendLog(FeatureFlags.GetString2(148), 1);

                    // ReplyCommands entries whose first frame matches one of two fixed requests
                    // get a value from the matching fixed reply; every other entry gets an empty
                    // string.
                    for (int i = 0; i < ReplyCommands.Count; i++)
                    {
                        CommandEntry entry = ReplyCommands[i];
                        string value = "";

                        if (EcuScanUtilities.BytesToHex(entry.Frames[0]) == FeatureFlags.GetString2(2488))
                        {
                            value = ExtractField(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2492)), entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit);
                        }
                        else if (EcuScanUtilities.BytesToHex(entry.Frames[0]) == FeatureFlags.GetString2(2496))
                        {
                            value = ExtractField(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2500)), entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit);
                        }
                        entry.SetValue(value);

                        if (entry.Id == 10455)
                        {
                            EcuIdentifier = value;
                        }
                    }

                    // StopRequested is cleared before the monitor thread starts. No keep-alive
                    // thread is started in this mode.
                    StopRequested = false;
                    IsConnected = true;

                    Thread monitorThread = new Thread(new ThreadStart(MonitorValues)) { Priority = ThreadPriority.Highest };
                    monitorThread.Start();

                    OnConnected();

                    throw new Exception(FeatureFlags.GetString2(164));
                }
            }
        }

        /// <summary>
        /// Connects, then reads support flags and identification values. With ConnectionState.Live
        /// it starts the keep-alive and monitor threads and ends connected. With the fault-reading
        /// states it fills FaultCodes and disconnects without setting IsConnected.
        /// </summary>
        public override void RunSession()
        {
            if (FeatureFlags.IsEnabled(840))
            {
                try
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(1292), 0);
                    TraceLogger.AppendLog(FeatureFlags.GetString2(2504) + EcuScanUtilities.ByteToHex(Address), 0);

                    // For a live session, waits up to 0.5 s and leaves through the catch if
                    // TraceLogger.IsDirty is set.
                    if (State == ConnectionState.Live)
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            if (TraceLogger.IsDirty)
                            {
                                throw new Exception(FeatureFlags.GetString2(144));
                            }

                            Thread.Sleep(100);
                        }
                    }

                    if (TraceLogger.IsReady)
                    {
                        RunOfflineSession();
                    }
                    else
                    {
                        PollDevice();
                    }

                    if (TraceLogger.IsDirty)
                    {
                        throw new Exception(FeatureFlags.GetString2(144));
                    }

                    // The threads start before the support queries, so the queries below already
                    // share the link with them through ExchangeFrame's IsBusy claim.
                    if (State == ConnectionState.Live)
                    {
                        Thread keepAliveThread = new Thread(new ThreadStart(KeepAliveLoop));
                        keepAliveThread.Priority = ThreadPriority.Highest;
                        // Cleared before the threads start, because both loops exit at once while
                        // StopRequested is set.
                        StopRequested = false;
                        keepAliveThread.Start();

                        Thread monitorThread = new Thread(new ThreadStart(MonitorValues))
                        {
                            Priority = ThreadPriority.Highest
                        };
                        monitorThread.Start();
                    }

                    int bitIndex = 0;
                    byte[] data;

                    // Support chain: bytes 3 to 6 of each reply fill the next 32 flags of
                    // EnabledGroups. The last flag of each block (index 32, 64, up to 192) decides
                    // whether the next bitmap is requested. For example, if the lowest bit of byte
                    // 6 in the first reply is clear, only this one request is sent.
                    data = ExchangeFrame(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2508)));
                    if (data.Length > 5)
                    {
                        SetGroupBits(data[3], bitIndex);
                        bitIndex += 8;
                        SetGroupBits(data[4], bitIndex);
                        bitIndex += 8;
                        SetGroupBits(data[5], bitIndex);
                        bitIndex += 8;
                        SetGroupBits(data[6], bitIndex);
                        bitIndex += 8;
                    }

                    if (EnabledGroups[32] != 0)
                    {
                        data = ExchangeFrame(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2512)));
                        if (data.Length > 5)
                        {
                            SetGroupBits(data[3], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[4], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[5], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[6], bitIndex);
                            bitIndex += 8;
                        }
                    }
                    if (EnabledGroups[64] != 0)
                    {
                        data = ExchangeFrame(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2516)));
                        if (data.Length > 5)
                        {
                            SetGroupBits(data[3], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[4], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[5], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[6], bitIndex);
                            bitIndex += 8;
                        }
                    }
                    if (EnabledGroups[96] != 0)
                    {
                        data = ExchangeFrame(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2520)));
                        if (data.Length > 5)
                        {
                            SetGroupBits(data[3], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[4], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[5], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[6], bitIndex);
                            bitIndex += 8;
                        }
                    }
                    if (EnabledGroups[128] != 0)
                    {
                        data = ExchangeFrame(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2524)));
                        if (data.Length > 5)
                        {
                            SetGroupBits(data[3], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[4], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[5], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[6], bitIndex);
                            bitIndex += 8;
                        }
                    }
                    if (EnabledGroups[160] != 0)
                    {
                        data = ExchangeFrame(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2528)));
                        if (data.Length > 5)
                        {
                            SetGroupBits(data[3], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[4], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[5], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[6], bitIndex);
                            bitIndex += 8;
                        }
                    }
                    if (EnabledGroups[192] != 0)
                    {
                        data = ExchangeFrame(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2532)));
                        if (data.Length > 5)
                        {
                            SetGroupBits(data[3], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[4], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[5], bitIndex);
                            bitIndex += 8;
                            SetGroupBits(data[6], bitIndex);
                            bitIndex += 8;
                        }
                    }

                    // Parameters not flagged as supported are removed in place, and the rest keep
                    // their order. A parameter whose group index was never written keeps whatever
                    // flag the array already held.
                    List<CommandEntry> supportedEntries = new List<CommandEntry>();

                    for (int i = 0; i < Parameters.Count; i++)
                    {
                        if (EnabledGroups[Parameters[i].Frames[0][1]] != 0)
                        {
                            supportedEntries.Add(Parameters[i]);
                        }
                    }

                    Parameters.Clear();
                    foreach (CommandEntry supportedEntry in supportedEntries)
                    {
                        Parameters.Add(supportedEntry);
                    }

                    // Replies are cached by the hex of the first frame, so entries that read
                    // different fields of the same request cost only one exchange. An empty reply
                    // is cached as well and is not retried.
                    SortedList<string, byte[]> parsedData = new SortedList<string, byte[]>();
                    for (int i = 0; i < ReplyCommands.Count; i++)
                    {
                        CommandEntry entry = ReplyCommands[i];

                        if (parsedData.ContainsKey(EcuScanUtilities.BytesToHex(entry.Frames[0])))
                        {
                            byte[] cached = parsedData[EcuScanUtilities.BytesToHex(entry.Frames[0])];
                            entry.SetValue(ExtractField(cached, entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                        }
                        else
                        {
                            byte[] response = ExchangeFrame(entry.Frames[0]);
                            entry.SetValue(ExtractField(response, entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                            parsedData.Add(EcuScanUtilities.BytesToHex(entry.Frames[0]), response);
                        }
                        // EcuIdentifier is set only from the entry with Id 10455. Without that
                        // entry the field keeps its previous value.
                        if (entry.Id == 10455)
                        {
                            EcuIdentifier = entry.GetValue();
                            TraceLogger.AppendLog(FeatureFlags.GetString2(276) + entry.GetValue(), 0);
                        }
                    }

                    // Fault reading waits 200 ms after the last identification exchange before
                    // asking for codes.
                    if (State == ConnectionState.ReadFaults)
                    {
                        Thread.Sleep(200);
                        FaultCodes = ReadRecords();
                    }

                    // Clearing runs Reset and then reads the codes, so FaultCodes holds the codes
                    // read after Reset. The 100 ms pauses separate the exchanges.
                    if (State == ConnectionState.ClearFaults)
                    {
                        Thread.Sleep(100);
                        Reset();
                        Thread.Sleep(100);
                        FaultCodes = ReadRecords();
                    }

                    // Only a live session continues. Other states disconnect here with IsConnected
                    // still false.
                    if (State != ConnectionState.Live)
                    {
                        Disconnect(false);
                        return;
                    }

                    // In this case the session is refused: a status message is set and the link
                    // closed before IsConnected is set.
                    if (TraceLogger.IsTraceEnabled && AppSettings.RegistrationCode().ToUpper().StartsWith(FeatureFlags.GetString2(1384)))
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(1312), 0);
                        LastError = FeatureFlags.GetString2(1316);

                        Disconnect(false);
                        return;
                    }

                    // IsConnected is set only after all setup exchanges, and OnConnected follows
                    // it.
                    IsConnected = true;

                    OnConnected();
                }
                catch (Exception ex)
                {
                    // Only the IsDirty message sets a status text, and messages 268 and 164 are
                    // not logged. Disconnect gets false as its first argument only for
                    // 268, and true as its second only for the IsDirty message.
                    if (ex.Message == FeatureFlags.GetString2(144))
                    {
                        LastError = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
                    }
                    if (ex.Message != FeatureFlags.GetString2(268) && ex.Message != FeatureFlags.GetString2(164))
                    {
                        TraceLogger.AppendLog(ex.Message, 2);
                    }

                    TraceLogger.AppendLog(FeatureFlags.GetString2(284), 1);
                    Disconnect(ex.Message != FeatureFlags.GetString2(268), ex.Message == FeatureFlags.GetString2(144));
                }
            }
        }

        /// <summary>
        /// Cuts up to byteCount bytes at offset out of a reply laid out the way QueryDevice returns
        /// it, and passes them to FormatValue. When FeatureFlags flag 844 is enabled, the field is
        /// empty.
        /// </summary>
        public override string ExtractField(byte[] response, string format, int offset, int byteCount, string[] labels, string formula)
        {
            string result;
            int length = 0;

            if (FeatureFlags.IsEnabled(844))
            {
            }
            else
            {
                result = "";

                // Offsets count from byte 2, past the length byte and byte 1. Example: with offset
                // 1, byteCount 2 and reply {5, r, a, b, c, d}, reading starts at index 3 and 3
                // bytes remain, so {b, c} is formatted.
                offset += 2;

                if (response.Length <= offset)
                {
                    return result;
                }

                // A reply with byte 1 = 127 yields an empty string, unless format is string 48, in
                // which case it is formatted like any other reply.
                if (response[1] == 127 && format != FeatureFlags.GetString2(48))
                {
                    return result;
                }

                // byteCount is an upper bound: a shorter reply gives a shorter field rather than
                // an error.
                length = response.Length - offset;
                if (byteCount < length)
                {
                    length = byteCount;
                }
            }

            byte[] value = new byte[length];
            for (int i = 0; i < value.Length; i++)
            {
                value[i] = response[i + offset];
            }

            TraceLogger.AppendLog(FeatureFlags.GetString2(2536) + EcuScanUtilities.BytesToHex(value), 0);

            result = FormatValue(value, format, labels, formula);
            return result;
        }

        /// <summary>
        /// Serialises exchanges between the session, monitor and keep-alive threads through IsBusy,
        /// which both loops also check before starting a request. Any exception becomes an empty
        /// reply.
        /// </summary>
        protected byte[] ExchangeFrame(byte[] bytes)
        {
            try
            {
                // ClaimBusy comes first, so the activity stamps and the query happen while this
                // thread holds the link.
                ClaimBusy();

                LastActivity = TraceLogger.ElapsedMillis();

                byte[] result = QueryDevice(bytes);

                // Stamped again after the reply, so a slow exchange does not count as idle time
                // for KeepAliveLoop.
                LastActivity = TraceLogger.ElapsedMillis();

                // A successful exchange resets the failure count, so only consecutive failures
                // lead to a disconnect.
                ErrorCount = 0;
                IsBusy = false;
                return result;
            }
            catch (Exception ex)
            {
                // Exceptions raised while a stop is pending are neither logged nor counted.
                // Otherwise, the fourth consecutive failure (a count above 3) disconnects.
                if (!StopRequested)
                {
                    TraceLogger.AppendLog(ex.Message + FeatureFlags.GetString2(472), 1);
                    ErrorCount++;
                    IsBusy = false;
                    if (ErrorCount > 3)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(476), 1);
                        Disconnect(true);
                    }
                }
                // IsBusy is released on every failure path before the empty reply is returned.
                IsBusy = false;
                return new byte[0];
            }
        }

        public override void Reset()
        {
            // Without a device exchange, a status reply holding no codes (length 2, byte 1 = 67)
            // is stored for ReadRecords.
            if (TraceLogger.IsReady || TraceState.Alias != TraceState.Signature)
            {
                FastStatusReply = new byte[3] { 2, 67, 0 };
                return;
            }

            // Live path: sends ProbeRequest. A reply shorter than 2 bytes, or with byte 1 other
            // than 68, is logged and nothing else changes.
            byte[] reply = ExchangeFrame(ProbeRequest);

            if (reply.Length < 2 || reply[1] != 68)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(372), 1);
            }
        }

        /// <summary>
        /// Sends request and returns either the raw reply in hex (format string 1104) or the field
        /// that ExtractField cuts from it. Both paths go through ExchangeFrame.
        /// </summary>
        public override string ParseResponse(byte[] request, string format, int offset, int byteCount, string[] labels, string formula)
        {
            if (format == FeatureFlags.GetString2(1104))
            {
                byte[] rawResponse = ExchangeFrame(request);
                return EcuScanUtilities.BytesToHex(rawResponse);
            }
            return ExtractField(ExchangeFrame(request), format, offset, byteCount, labels, formula);
        }

        /// <summary>
        /// Spreads one support byte over eight flags, most significant bit first, at indexes
        /// bitIndex+1 to bitIndex+8. Example: 0xA0 with bitIndex 32 sets indexes 33 and 35 to 1 and
        /// indexes 34 and 36 to 40 to 0. Nothing is written unless FeatureFlags flag 848 is
        /// enabled.
        /// </summary>
        private void SetGroupBits(byte groupByte, int bitIndex)
        {
            if (FeatureFlags.IsEnabled(848))
            {
                if ((groupByte & 128) == 0)
                {
                    EnabledGroups[bitIndex + 1] = 0;
                }
                else
                {
                    EnabledGroups[bitIndex + 1] = 1;
                }

                if ((groupByte & 64) == 0)
                {
                    EnabledGroups[bitIndex + 2] = 0;
                }
                else
                {
                    EnabledGroups[bitIndex + 2] = 1;
                }

                if ((groupByte & 32) == 0)
                {
                    EnabledGroups[bitIndex + 3] = 0;
                }
                else
                {
                    EnabledGroups[bitIndex + 3] = 1;
                }

                if ((groupByte & 16) == 0)
                {
                    EnabledGroups[bitIndex + 4] = 0;
                }
                else
                {
                    EnabledGroups[bitIndex + 4] = 1;
                }

                if ((groupByte & 8) == 0)
                {
                    EnabledGroups[bitIndex + 5] = 0;
                }
                else
                {
                    EnabledGroups[bitIndex + 5] = 1;
                }

                if ((groupByte & 4) == 0)
                {
                    EnabledGroups[bitIndex + 6] = 0;
                }
                else
                {
                    EnabledGroups[bitIndex + 6] = 1;
                }

                if ((groupByte & 2) == 0)
                {
                    EnabledGroups[bitIndex + 7] = 0;
                }
                else
                {
                    EnabledGroups[bitIndex + 7] = 1;
                }

                if ((groupByte & 1) == 0)
                {
                    EnabledGroups[bitIndex + 8] = 0;
                }
                else
                {
                    EnabledGroups[bitIndex + 8] = 1;
                }
            }
        }

        /// <summary>
        /// Returns string 360 when bit 3 is set and bit 0 is clear, string 364 when bit 0 is set
        /// whatever bit 3 is, and an empty string otherwise. Example: 0x08 gives 360, 0x09 gives
        /// 364 and 0x04 gives an empty string.
        /// </summary>
        private string GetStatusText(byte status)
        {
            string statusText = "";
            if ((status & 0b00001001) == 0b00001000)
            {
                statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(360));
            }
            else if ((status & 0b00000001) == 0b00000001)
            {
                statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364));
            }
            return statusText;
        }

        /// <summary>
        /// In offline mode, or when TraceState.Alias differs from Signature, nothing is sent. After
        /// a 3 s pause, which is skipped for formats containing string 1068, the reported result
        /// depends only on whether the format contains string 376.
        /// </summary>
        protected override void ProcessItem(CommandEntry entry)
        {
            if (TraceLogger.IsReady || TraceState.Alias != TraceState.Signature)
            {
                if (!entry.Format.Contains(FeatureFlags.GetString2(1068)))
                {
                    Thread.Sleep(3000);
                }

                if (entry.Format.Contains(FeatureFlags.GetString2(376)))
                {
                    ReportResult(true, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(384)) + FeatureFlags.GetString2(388));
                }
                else
                {
                    ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
                }

                return;
            }

            // Otherwise ExecuteCommand sends the entry's frames in order.
            ExecuteCommand(entry);
        }

        /// <summary>
        /// Returns the fault codes from a status reply. It returns null when FeatureFlags flag 852
        /// is enabled or no valid reply arrives after two tries, and an empty list when the reply
        /// holds no codes.
        /// </summary>
        public override List<Reading> ReadRecords()
        {
            List<Reading> readings = null;
            byte[] reply;

            if (FeatureFlags.IsEnabled(852))
            {
                return readings;
            }

            readings = new List<Reading>();

            // Offline, the reply stored by Reset is used first. If that reply is not valid, the
            // device is still asked once through ExchangeFrame.
            if (TraceLogger.IsReady)
            {
                reply = FastStatusReply;
            }
            else
            {
                reply = ExchangeFrame(StatusRequest);
            }
            // A valid reply has at least 3 bytes and byte 1 = 67. One more request is sent before
            // giving up.
            if (reply.Length < 3 || reply[1] != 67)
            {
                reply = ExchangeFrame(StatusRequest);
            }
            if (reply.Length < 3 || reply[1] != 67)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                return null;
            }

            // Codes are read as byte pairs from index 2 to the end of the array. Byte 0 is not
            // used as a bound, and a final unpaired byte is ignored.
            int index = 2;
            while (index < reply.Length - 1)
            {
                Reading reading = new Reading();
                // Code holds both bytes in hex, with string 44 removed from the result.
                reading.Code = EcuScanUtilities.BytesToHex(new byte[] { reply[index], reply[index + 1] }).Replace(FeatureFlags.GetString2(44), "");
                string prefix = "";

                // The top two bits of the first byte select one of four prefix strings, and the
                // remaining six bits together with the second byte form the displayed number.
                // Example: the pair 0x81 0x23 gives prefix 312 followed by the hex of 0x01 and
                // 0x23.
                if ((reply[index] & 0xC0) == 0x00)
                {
                    prefix = FeatureFlags.GetString2(304);
                }
                else if ((reply[index] & 0xC0) == 0x40)
                {
                    prefix = FeatureFlags.GetString2(308);
                }
                else if ((reply[index] & 0xC0) == 0x80)
                {
                    prefix = FeatureFlags.GetString2(312);
                }
                else if ((reply[index] & 0xC0) == 0xC0)
                {
                    prefix = FeatureFlags.GetString2(316);
                }

                reading.DisplayCode = prefix + EcuScanUtilities.BytesToHex(new byte[] { (byte)(reply[index] & 0b00111111), reply[index + 1] }).Replace(FeatureFlags.GetString2(44), "");
                // A pair whose raw code equals string 2540 is not added, but the loop still
                // advances past it.
                if (reading.Code != FeatureFlags.GetString2(2540))
                {
                    readings.Add(reading);
                }

                index += 2;
            }

            return readings;
        }

        /// <summary>
        /// Returns string 368 when bit 7 is set, as in 0x80 or 0xC4, and an empty string for 0x00
        /// to 0x7F.
        /// </summary>
        private string GetWarningText(byte status)
        {
            string warningText = "";
            if ((status & 0b10000000) == 0b10000000)
            {
                warningText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(368));
            }
            return warningText;
        }

        /// <summary>
        /// Does nothing for this protocol: the readings and the update list are left unchanged.
        /// </summary>
        public override void ProcessResults(List<Reading> readings, List<CommandEntry> updateData)
        {
        }

        /// <summary>
        /// Sends each frame of entry in order, stops at the first rejected reply and waits between
        /// frames. It reports one outcome through ReportResult unless FeatureFlags flag 856 is
        /// enabled.
        /// </summary>
        private void ExecuteCommand(CommandEntry entry)
        {
            if (FeatureFlags.IsEnabled(856))
            {
                return;
            }

            // Wait length in 100 ms ticks: 20 (2 s) by default, replaced by the first format
            // marker found, which gives 5, 10, 200, 500 or 0 ticks. Without a marker, two-frame
            // entries wait 60 ticks, one-frame entries wait 80, and longer entries keep 20.
            int waitTicks = 20;
            if (entry.Format.Contains(FeatureFlags.GetString2(396)))
            {
                waitTicks = 5;
            }
            else if (entry.Format.Contains(FeatureFlags.GetString2(400)))
            {
                waitTicks = 10;
            }
            else if (entry.Format.Contains(FeatureFlags.GetString2(1060)))
            {
                waitTicks = 200;
            }
            else if (entry.Format.Contains(FeatureFlags.GetString2(1064)))
            {
                waitTicks = 500;
            }
            else if (entry.Format.Contains(FeatureFlags.GetString2(1068)))
            {
                waitTicks = 0;
            }
            else if (entry.Frames.Length == 2)
            {
                waitTicks = 3 * waitTicks;
            }
            else if (entry.Frames.Length == 1)
            {
                waitTicks = 4 * waitTicks;
            }

            // Format string 404 turns off reply checking. Only entries with more than one frame
            // can be cut short by TraceLogger.IsDirty, and format string 1140 turns that off as
            // well.
            bool ignoreErrors = entry.Format.Contains(FeatureFlags.GetString2(404));
            bool canBeInterrupted = entry.Frames.Length > 1 && !entry.Format.Contains(FeatureFlags.GetString2(1140));

            for (int index = 0; index < entry.Frames.Length; index++)
            {
                byte[] reply = ExchangeFrame(entry.Frames[index]);

                if (!ignoreErrors)
                {
                    // A frame fails on an empty reply or on one with byte 1 = 127. Byte 3 then
                    // selects the reason; replies shorter than 4 bytes give an empty reason. Later
                    // frames are not sent.
                    if (reply.Length == 0 || reply.Length > 1 && reply[1] == 127)
                    {
                        string reason = "";
                        if (reply.Length < 4)
                        {
                            reason = "";
                        }
                        else if (reply[3] == 0x22)
                        {
                            reason = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(408));
                        }
                        else if (reply[3] == 0x11)
                        {
                            reason = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(412));
                        }
                        else if (reply[3] == 0x31)
                        {
                            reason = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1112));
                        }
                        else if (reply[3] == 0x78)
                        {
                            reason = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1160));
                        }
                        else if (reply[3] == 0x10)
                        {
                            reason = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1164));
                        }
                        else if (reply[3] == 0x12)
                        {
                            reason = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1108));
                        }
                        else if (reply[3] == 0x21)
                        {
                            reason = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1116));
                        }
                        else if (reply[3] == 0x24)
                        {
                            reason = FeatureFlags.GetString2(1168);
                        }
                        else if (reply[3] == 0x81)
                        {
                            reason = FeatureFlags.GetString2(1172);
                        }
                        else if (reply[3] == 0x82)
                        {
                            reason = FeatureFlags.GetString2(1176);
                        }
                        else if (reply[3] == 0x83)
                        {
                            reason = FeatureFlags.GetString2(1180);
                        }
                        else if (reply[3] == 0x84)
                        {
                            reason = FeatureFlags.GetString2(1184);
                        }
                        else if (reply[3] == 0x85)
                        {
                            reason = FeatureFlags.GetString2(1188);
                        }
                        else if (reply[3] == 0x86)
                        {
                            reason = FeatureFlags.GetString2(1192);
                        }
                        else if (reply[3] == 0x87)
                        {
                            reason = FeatureFlags.GetString2(1196);
                        }
                        else if (reply[3] == 0x88)
                        {
                            reason = FeatureFlags.GetString2(1200);
                        }
                        else if (reply[3] == 0x89)
                        {
                            reason = FeatureFlags.GetString2(1204);
                        }
                        else if (reply[3] == 0x8a)
                        {
                            reason = FeatureFlags.GetString2(1208);
                        }
                        else if (reply[3] == 0x8b)
                        {
                            reason = FeatureFlags.GetString2(1212);
                        }
                        else if (reply[3] == 0x8c)
                        {
                            reason = FeatureFlags.GetString2(1216);
                        }
                        else if (reply[3] == 0x8d)
                        {
                            reason = FeatureFlags.GetString2(1220);
                        }
                        else if (reply[3] == 0x8f)
                        {
                            reason = FeatureFlags.GetString2(1224);
                        }
                        else if (reply[3] == 0x90)
                        {
                            reason = FeatureFlags.GetString2(1228);
                        }
                        else if (reply[3] == 0x91)
                        {
                            reason = FeatureFlags.GetString2(1232);
                        }
                        else if (reply[3] == 0x92)
                        {
                            reason = FeatureFlags.GetString2(1236);
                        }
                        else if (reply[3] == 0x93)
                        {
                            reason = FeatureFlags.GetString2(1240);
                        }
                        else
                        {
                            // Byte-3 values not listed above show string 384, then string 44, then
                            // the value in hex.
                            reason = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(384)) + FeatureFlags.GetString2(44) + EcuScanUtilities.ByteToHex(reply[3]);
                        }
                        ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(416)), reason);
                        return;
                    }
                }
                // The wait follows every frame except the last; a single-frame entry waits after
                // its only frame. Example: three frames with no marker wait 2 s after frames 0 and
                // 1 and not at all after frame 2.
                if (index < entry.Frames.Length - 1 || entry.Frames.Length == 1)
                {
                    int waited = 0;
                    while (waited < waitTicks)
                    {
                        // When interrupted, the last frame is sent at once and its reply is not
                        // checked, then the result is reported with string 1156.
                        if (TraceLogger.IsDirty & canBeInterrupted)
                        {
                            TraceLogger.AppendLog(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1152)), 2);

                            reply = ExchangeFrame(entry.Frames[entry.Frames.Length - 1]);
                            ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1156)), FeatureFlags.GetString2(44));
                            return;
                        }
                        waited++;
                        Thread.Sleep(100);
                    }
                }
            }

            // Reached after all frames and waits have completed. It reports with the same
            // arguments as ProcessItem's offline path for a format without string 376.
            ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
        }

        /// <summary>
        /// Polls active parameters and, while TraceLogger.IsLocked, fault codes. Runs only when
        /// FeatureFlags 860 is enabled. Ends when StopRequested is set or, outside
        /// TraceLogger.IsReady, when the device object is gone.
        /// </summary>
        private void MonitorValues()
        {
            if (FeatureFlags.IsEnabled(860))
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(504), 1);

                // TraceLogger.Retries holds the start time of the current cycle. Resetting it to 0
                // lets the first cycle begin as soon as the clock passes Threshold.
                TraceLogger.Retries = 0;
                int cycle = 0;
                long lastResponseTime = 0;
                // Replies are cached per cycle by the hex of the first frame, so parameters that
                // share a request cost one exchange per cycle. The cache is cleared at the end of
                // each cycle.
                SortedList<string, byte[]> responses = new SortedList<string, byte[]>();

                while (!StopRequested)
                {
                    Thread.Sleep(40);
                    // Outside offline mode the transport is chosen by AppSettings, as in
                    // KeepAliveLoop. Here, though, a missing link only ends this thread and does
                    // not call Disconnect.
                    if (!TraceLogger.IsReady)
                    {
                        if (AppSettings.IsTaggedCode())
                        {
                            if (TcpSocket == null)
                            {
                                TraceLogger.AppendLog(FeatureFlags.GetString2(508), 1);
                                return;
                            }
                        }
                        else if (AppSettings.IsRawCode())
                        {
                            if (BleDevice == null || BleService == null)
                            {
                                TraceLogger.AppendLog(FeatureFlags.GetString2(508), 1);
                                return;
                            }
                        }
                        else
                        {
                            if (Port == null || !Port.IsOpen)
                            {
                                TraceLogger.AppendLog(FeatureFlags.GetString2(508), 1);
                                return;
                            }
                        }
                    }
                    // A cycle starts once Threshold ms have passed since the start of the last
                    // cycle and no exchange holds IsBusy.
                    if (TraceLogger.ElapsedMillis() > TraceLogger.Retries + TraceLogger.Threshold && !IsBusy)
                    {
                        TraceLogger.Retries = TraceLogger.ElapsedMillis();

                        // cycle is 1 in the first running cycle and goes back to 0 while
                        // TraceLogger.IsRunning is false, so interval counting restarts when
                        // polling resumes.
                        cycle++;
                        if (!TraceLogger.IsRunning)
                        {
                            cycle = 0;
                            Thread.Sleep(100);
                        }
                        else
                        {
                            for (int i = 0; i < Parameters.Count; i++)
                            {
                                CommandEntry entry = Parameters[i];
                                if (entry.IsSelected)
                                {
                                    // While TraceLogger.IsEnabled an entry is polled only every
                                    // Interval cycles, so Interval must not be 0. Otherwise
                                    // every active entry is polled each cycle.
                                    if (!TraceLogger.IsEnabled || cycle % entry.Interval == 0)
                                    {
                                        if (TraceLogger.IsReady)
                                        {
                                            // Offline, each polled entry gets a random value from
                                            // 0 to 99, with a 50 ms pause per entry.
                                            entry.SetValue(Random.Next(0, 100).ToString() ?? "");
                                            Thread.Sleep(50);
                                        }
                                        else
                                        {
                                            if (responses.ContainsKey(EcuScanUtilities.BytesToHex(entry.Frames[0])))
                                            {
                                                byte[] response = responses[EcuScanUtilities.BytesToHex(entry.Frames[0])];
                                                entry.SetValue(ExtractField(response, entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                            }
                                            else
                                            {
                                                // A reply is fetched only on the first use of its
                                                // request in a cycle. lastResponseTime records when
                                                // the last non-empty reply arrived.
                                                byte[] response = ExchangeFrame(entry.Frames[0]);
                                                entry.SetValue(ExtractField(response, entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                                responses.Add(EcuScanUtilities.BytesToHex(entry.Frames[0]), response);
                                                if (response.Length != 0)
                                                {
                                                    lastResponseTime = TraceLogger.ElapsedMillis();
                                                }
                                                // After 5 s without a non-empty reply,
                                                // LastActivity is moved back by
                                                // ResponseWindow, so the keep-alive loop sends its
                                                // request at its next check. lastResponseTime starts
                                                // at 0, so before the first reply the 5 s count from
                                                // the start of TraceLogger's clock.
                                                if (TraceLogger.ElapsedMillis() > lastResponseTime + 5000)
                                                {
                                                    TraceLogger.AppendLog(FeatureFlags.GetString2(1052), 1);
                                                    LastActivity -= ResponseWindow;

                                                    if (!StopRequested)
                                                    {
                                                        Thread.Sleep(200);
                                                    }
                                                }
                                            }
                                            // A stop seen after any live poll ends the thread at
                                            // once, without the fault read or the timing update.
                                            if (StopRequested)
                                            {
                                                TraceLogger.AppendLog(FeatureFlags.GetString2(520), 1);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                            // Fault codes are read each cycle only while TraceLogger.IsLocked. A
                            // null result keeps the previous FaultSummary.
                            if (TraceLogger.IsLocked)
                            {
                                List<Reading> readings = ReadRecords();
                                if (readings != null)
                                {
                                    string summary = "";
                                    for (int i = 0; i < readings.Count; i++)
                                    {
                                        // Each reading's display string is followed by string 44,
                                        // the last one included.
                                        summary += readings[i].ToDisplayString() + FeatureFlags.GetString2(44);
                                    }
                                    FaultSummary = summary;
                                }
                            }
                            else
                            {
                                FaultSummary = "";
                            }

                            if (TraceLogger.IsEnabled && TraceLogger.Records.Count > 0)
                            {
                                // The sample is stamped with the cycle's start time.
                                TraceLogger.CurrentRecord().AddSample(TraceLogger.Retries, FaultSummary);
                            }

                            // HasNewData is set after every completed cycle, even when no entry
                            // was polled.
                            HasNewData = true;

                            // Mode keeps the longest cycle so far. When TraceLogger.IsEnabled is
                            // false, Mode and Threshold are both set to this cycle's duration; for
                            // example, after a 300 ms cycle the next one may start 300 ms after
                            // this one began. While IsEnabled is true, Threshold is not changed
                            // here.
                            int elapsed = (int)(TraceLogger.ElapsedMillis() - TraceLogger.Retries);
                            if (elapsed > TraceLogger.Mode)
                            {
                                TraceLogger.Mode = elapsed;
                            }
                            if (!TraceLogger.IsEnabled)
                            {
                                if (elapsed < TraceLogger.Mode)
                                {
                                    TraceLogger.Mode = elapsed;
                                }
                                TraceLogger.Threshold = TraceLogger.Mode;
                            }
                            responses.Clear();
                        }
                    }
                }
                // Logged on the normal exit, when StopRequested ends the loop.
                TraceLogger.AppendLog(FeatureFlags.GetString2(524), 1);
            }
        }

        /// <summary>
        /// Every 100 ms, checks that the link object for the configured transport exists (TCP
        /// socket, BLE device and service, or an open serial port) and calls Disconnect(true) if it
        /// does not. It sends KeepAliveRequest after ResponseWindow ms without activity, and does
        /// nothing at all when FeatureFlags flag 864 is enabled.
        /// </summary>
        private void KeepAliveLoop()
        {
            if (FeatureFlags.IsEnabled(864))
            {
                return;
            }

            TraceLogger.AppendLog(FeatureFlags.GetString2(528), 1);

            while (!StopRequested)
            {
                Thread.Sleep(100);

                if (AppSettings.IsTaggedCode())
                {
                    if (TcpSocket == null)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(532), 1);
                        TraceLogger.AppendLog(FeatureFlags.GetString2(1356), 1);
                        Disconnect(true);

                        return;
                    }
                }
                else if (AppSettings.IsRawCode())
                {
                    if (BleDevice == null || BleService == null)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(532), 1);
                        TraceLogger.AppendLog(FeatureFlags.GetString2(1356), 1);
                        Disconnect(true);

                        return;
                    }
                }
                else
                {
                    if (Port == null || !Port.IsOpen)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(532), 1);
                        TraceLogger.AppendLog(FeatureFlags.GetString2(1356), 1);
                        Disconnect(true);

                        return;
                    }
                }

                // ExchangeFrame refreshes LastActivity, so while other exchanges keep the link
                // busy no keep-alive is sent.
                if (TraceLogger.ElapsedMillis() > LastActivity + ResponseWindow && !IsBusy)
                {
                    byte[] response = ExchangeFrame(KeepAliveRequest);
                    if (!keepAliveDisabled)
                    {
                        // An accepted reply has at least 2 bytes and byte 1 = 65. A non-empty
                        // wrong reply is only logged. An empty reply is retried once, and a second
                        // empty reply sets LastError and disconnects, after which the loop keeps
                        // running until StopRequested is set.
                        if (response.Length < 2 || response[1] != 65)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(536), 1);
                            if (response.Length == 0)
                            {
                                response = ExchangeFrame(KeepAliveRequest);
                                if (response.Length == 0)
                                {
                                    LastError = FeatureFlags.GetString2(1360);
                                    TraceLogger.AppendLog(FeatureFlags.GetString2(540), 1);
                                    Disconnect(true);
                                }
                            }
                        }
                    }
                }
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(544), 1);
        }
    }
}
