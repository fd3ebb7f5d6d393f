/*
 * Runs a serial adapter session that sends request frames to a control unit as hex text lines,
 * with a simulation path taken whenever TraceLogger.IsReady is set. RunSession opens and
 * configures the port with a series of text commands, fills ReplyCommands once, then starts a poll
 * thread and, on the real path, a keep-alive thread; both loop until Disconnect sets
 * StopRequested. All frame traffic from those threads and from commands goes through Exchange,
 * which serializes it on IsBusy and hands it to Transfer. ExtractField slices replies for
 * FormatValue, and ReadRecords decodes five-byte status records.
 */
namespace Hardware.Modem
{
	using System;
	using System.Collections.Generic;
	using System.IO.Ports;
	using System.Threading;
	using App.Diagnostics2;
	using Devices;
	using EcuDiagnostics.Support;
	using Localization;
	using Preferences;
	using Prompts;
	using Protocol2;
	using Resources2;
	using Sessions2;

	/// <summary>
	/// Overrides the session start and stop, status record read and reset, and per-item command
	/// processing of DeviceProtocolBase, all on the one Port.
	/// </summary>
	public sealed class SerialDevice2 : DeviceProtocolBase
	{
		#region Variables
		int setting1;
		int setting2;
		int setting3;
		int setting4;
		/// <summary>
		/// Milliseconds PollLoop sleeps after filling each selected parameter in simulation.
		/// </summary>
		int simulatedDelay;
		int setting5;
		/// <summary>
		/// Milliseconds with no traffic since LastActivity before KeepAliveLoop sends
		/// keepAliveRequest.
		/// </summary>
		int keepAliveInterval;
		/// <summary>
		/// Frame sent by KeepAliveLoop. A good reply has 0x9 as its second byte.
		/// </summary>
		byte[] keepAliveRequest;
		/// <summary>
		/// Used in place of the adapter's status reply when TraceLogger.IsReady is set. Reset
		/// shrinks it to the bare header.
		/// </summary>
		byte[] simulatedStatus;
		/// <summary>
		/// Frame sent by ReadRecords. A good reply has 252 as its second byte.
		/// </summary>
		byte[] statusRequest;
		/// <summary>
		/// Frame sent by Reset. A good reply has 0x9 as its second byte.
		/// </summary>
		byte[] resetRequest;
		/// <summary>
		/// Indexed by the low five bits of a record's status byte. Codes at or beyond its length
		/// keep the localized fallback text.
		/// </summary>
		string[] stateNames;
		#endregion
		#region Methods
		/**
		 * Starts the communications.
		 * TraceLogger.IsDirty is the cancellation the user can trigger.
		 */
		public override void RunSession()
		{
            // The whole session setup runs only when FeatureFlags.IsEnabled(160) is true.
            // Otherwise the call returns and nothing is opened.
            if (FeatureFlags.IsEnabled(160))
            {
                try
                {
                    // Five checks 100 ms apart give the user about half a second to cancel. A
                    // cancel goes to the outer catch with message 144, and because that message is
                    // not 268, Disconnect receives true.
                    for (int attempt = 0; attempt < 5; attempt++)
                    {
                        if (TraceLogger.IsDirty)
                        {
                            throw new Exception(FeatureFlags.GetString2(144));
                        }
                        Thread.Sleep(100);
                    }
                    // Simulation path: no port is opened and ReplyCommands are filled from the
                    // third canned reply.
                    if (TraceLogger.IsReady)
                    {
                        byte[][] simulated = new byte[][] { new byte[] {
                        0x1A, 246, 95, 68, 0x35, 0x68, 95, 95, 0x41, 0x38,
                        95, 95, 0x41, 0x30, 0x34, 0x36, 0x34, 0x37, 0x33, 0x39,
                        0x38, 0x34, 0x33, 50, 0x39, 0x36
                        }, new byte[] {
                        0x1A, 246, 95, 68, 0x35, 0x6d, 95, 95, 0x41, 0x44,
                        95, 95, 0x42, 0x30, 0x34, 0x36, 0x35, 0x33, 0x34, 0x37,
                        0x30, 0x34, 0x33, 0x39, 0x39, 0x37, 0x45
                        }, new byte[] {
                        14, 246, 20, 7, 3, 0x16, 0x10, 0x10, 6, 0,
                        0x51, 0x71, 0x18, 0x16, 0x4e
                        } };
                        // 0x7d0 is 2000 ms, a pause before the simulated connection is reported.
                        Thread.Sleep(0x7d0);
                        TraceLogger.AppendLog(FeatureFlags.GetString2(148), 1);
                        EcuIdentifier = FeatureFlags.GetString2(724);
                        for (int index = 0; index < ReplyCommands.Count; index++)
                        {
                            CommandEntry entry = ReplyCommands[index];
                            if (entry.Frames[0][0] == 0)
                            {
                                entry.SetValue(EcuIdentifier);
                            }
                            else
                            {
                                // ExtractField skips index 0 of the canned reply, so an entry's
                                // Offset counts from the second byte.
                                entry.SetValue(ExtractField(simulated[2], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                            }
                        }
                        StopRequested = false;
                        IsConnected = true;
                        // Only the poll thread is started here. KeepAliveLoop would exit at once
                        // anyway, since Port is not open.
                        new Thread(PollLoop) { Priority = ThreadPriority.Highest }.Start();
                        OnConnected();
                        // The simulated connection deliberately leaves through the outer catch,
                        // which logs this message and calls Disconnect.
                        throw new Exception(FeatureFlags.GetString2(164));
                    }
                    try
                    {
                        // 8 data bits, no parity, one stop bit, no handshake, with name and speed
                        // taken from AppSettings.
                        Port = new SerialPort(AppSettings.PortName(), AppSettings.BaudRate(), Parity.None, 8, StopBits.One);
                        Port.WriteBufferSize = 2;
                        Port.ReceivedBytesThreshold = 1000;
                        Port.Handshake = Handshake.None;
                        Port.NewLine = FeatureFlags.GetString2(168);
                        Port.Open();
                        TraceLogger.AppendLog(FeatureFlags.GetString2(172), 1);
                        TraceLogger.AppendLog(FeatureFlags.GetString2(176), 1);
                        // 0xbb8 is 3000 ms for the first reply. Later command lines get 1000 ms
                        // (0x3e8). A read that times out throws, and the inner catch turns it into
                        // message 268.
                        Port.ReadTimeout = 0xbb8;
                        Port.WriteLine(FeatureFlags.GetString2(180));
                        TraceLogger.AppendLog(FeatureFlags.GetString2(184), 1);
                        // A first reply without the expected text is only logged, and setup
                        // continues.
                        if (!ReadUntilPrompt().Contains(FeatureFlags.GetString2(188)))
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(192), 1);
                        }
                        Port.ReadTimeout = 0x3e8;
                        SendLine(FeatureFlags.GetString2(212));
                        SendLine(FeatureFlags.GetString2(216));
                        SendLine(FeatureFlags.GetString2(728));
                        SendLine(FeatureFlags.GetString2(732));
                        // This command carries the unit's Address as hex text appended to the
                        // command string.
                        SendLine(FeatureFlags.GetString2(736) + EcuScanUtilities.ByteToHex(Address));
                        SendLine(FeatureFlags.GetString2(220));
                        Thread.Sleep(100);
                        SendLine(FeatureFlags.GetString2(740));
                        Thread.Sleep(100);
                        SendLine(FeatureFlags.GetString2(744));
                        Thread.Sleep(100);
                        SendLine(FeatureFlags.GetString2(748));
                        SendLine(FeatureFlags.GetString2(752));
                        // Only this last setup reply is checked. If it lacks text 484, setup fails
                        // through the inner catch, so Disconnect receives false.
                        if (!SendLine(FeatureFlags.GetString2(756)).Contains(FeatureFlags.GetString2(484)))
                        {
                            throw new Exception(FeatureFlags.GetString2(760));
                        }
                    }
                    catch (Exception error)
                    {
                        TraceLogger.AppendLog(error.Message, 1);
                        // The real cause is logged here and replaced by message 268. The outer
                        // catch compares against it, so setup failures pass false to Disconnect
                        // and all other failures pass true.
                        throw new Exception(FeatureFlags.GetString2(268));
                    }
                    // A second cancellation point, after the port is open, so a cancel here closes
                    // the port through Disconnect(true).
                    TraceLogger.AppendLog(FeatureFlags.GetString2(272), 1);
                    if (TraceLogger.IsDirty)
                    {
                        throw new Exception(FeatureFlags.GetString2(144));
                    }
                    Thread keepAlive = new Thread(KeepAliveLoop);
                    keepAlive.Priority = ThreadPriority.Highest;
                    // Must be cleared before the loops start, because both loops exit as soon as
                    // StopRequested is set.
                    StopRequested = false;
                    keepAlive.Start();
                    new Thread(PollLoop) { Priority = ThreadPriority.Highest }.Start();
                    // Values are fetched after both threads have started, so each ParseResponse
                    // competes with the loops for IsBusy inside Exchange.
                    for (int index = 0; index < ReplyCommands.Count; index++)
                    {
                        CommandEntry entry = ReplyCommands[index];
                        // Entries whose first request starts with 0 get the EcuIdentifier instead of an
                        // adapter request.
                        if (entry.Frames[0][0] == 0)
                        {
                            entry.SetValue(EcuIdentifier);
                        }
                        else
                        {
                            // The first frame is sent live and the reply sliced by ExtractField. A
                            // failed exchange yields "".
                            entry.SetValue(ParseResponse(entry.Frames[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                        }
                    }
                    // IsConnected is set only after every reply command has a value.
                    IsConnected = true;
                    OnConnected();
                }
                catch (Exception failure)
                {
                    TraceLogger.AppendLog(failure.Message, 2);
                    TraceLogger.AppendLog(FeatureFlags.GetString2(284), 1);
                    // For example, a missing setup reply leads to Disconnect(false), while a
                    // cancel or any later exception leads to Disconnect(true).
                    Disconnect(failure.Message != FeatureFlags.GetString2(268));
                }
            }
        }
		/**
		 * Stops the communications.
		 * @param byError Stop caused by an error ?
		 */
		public override void Disconnect(bool byError, bool force)
		{
            // When flag 164 is enabled, Disconnect does nothing at all, not even logging.
            if (FeatureFlags.IsEnabled(164))
            {
                return;
            }
            if (StopRequested)
            {
                // Already stopped
                return;
            }
            // Text 292 is appended to the stop message only when byError is true.
            TraceLogger.AppendLog(FeatureFlags.GetString2(288) + (byError ? FeatureFlags.GetString2(292) : ""), 1);
            // In simulation only a forced stop proceeds; otherwise StopRequested stays false and the
            // loops keep running.
            if (TraceLogger.IsReady && !force)
            {
                return;
            }
            // Both loops test StopRequested each tick and end on it. PollLoop also checks it after
            // each live parameter read.
            StopRequested = true;
            IsConnected = false;
            // Gives the poll loop (50 ms tick) and keep-alive loop (20 ms tick) time to see
            // StopRequested before the port closes.
            Thread.Sleep(500);
            // In simulation Port is null, so only OnDisconnected runs after the flags are set.
            if (Port != null && Port.IsOpen)
            {
                // An adapter that does not answer the closing line still has its port closed.
                try
                {
                    // The closing line goes through SendLine, so it waits for the prompt under the
                    // current ReadTimeout before the port is closed.
                    SendLine(FeatureFlags.GetString2(296));
                }
                catch (Exception)
                {
                }
                try
                {
                    Port.Close();
                    TraceLogger.AppendLog(FeatureFlags.GetString2(128), 1);
                }
                catch (Exception error)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(132) + error.Message, 1);
                }
                // These two lines are logged whether or not Close succeeded, but only when the
                // port was open.
                TraceLogger.AppendLog(FeatureFlags.GetString2(136), 1);
                TraceLogger.AppendLog(FeatureFlags.GetString2(44), 1);
            }
            // Reached on every path that set StopRequested, including a forced stop in simulation.
            OnDisconnected(force);
        }
		/**
		 * Retrieves the communication status.
		 */
		public override List<Reading> ReadRecords()
		{
            // When flag 168 is enabled, null is returned without any traffic.
            if (FeatureFlags.IsEnabled(168))
            {
                return null;
            }
            List<Reading> readings = new List<Reading>();
            byte[] response;
            if (TraceLogger.IsReady)
            {
                response = simulatedStatus;
            }
            else
            {
                // Goes through Exchange, so it waits for the poll or keep-alive loop to release
                // IsBusy. A failed exchange returns an empty array, which the next check turns
                // into null.
                response = Exchange(statusRequest);
            }
            // A bad reply gives null rather than an empty list. PollLoop treats null as an empty
            // summary.
            if (response.Length < 2 || response[1] != 252)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                return null;
            }
            // Records are five bytes long, starting at index 2, and a trailing partial record is
            // ignored. For example, a 12-byte reply gives records at offsets 2 and 7, because the
            // next offset, 12, exceeds 12 − 5 = 7. Bytes offset+2 and offset+3 of each record are
            // not read.
            for (int offset = 2; offset <= response.Length - 5; offset += 5)
            {
                Reading reading = new Reading();
                // The code is the record's first byte as hex, with text 44 removed. DisplayCode is
                // built the same way.
                reading.Code = EcuScanUtilities.BytesToHex(new byte[] { response[offset] }).Replace(FeatureFlags.GetString2(44), "");
                reading.Status = response[offset + 1];
                reading.Count = response[offset + 4];
                reading.Category = "";
                reading.StatusText = "";
                reading.CountText = "";
                reading.DisplayCode = EcuScanUtilities.BytesToHex(new byte[] { response[offset] }).Replace(FeatureFlags.GetString2(44), "");
                string state = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(764));
                // For example, status 0x43 selects stateNames[3] and also sets the 0x40 flag
                // below.
                if ((reading.Status & 0x1F) < stateNames.Length)
                {
                    state = stateNames[reading.Status & 0x1F];
                }
                reading.Category = state;
                reading.Details = reading.Details + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(768)) + FeatureFlags.GetString2(44) + state + FeatureFlags.GetString2(772);
                string flags = "";
                // The top three status bits each add a label, joined by text 780 when more than
                // one is set. For example, 0xC0 yields two labels.
                if ((reading.Status & 0x80) != 0)
                {
                    flags += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(776));
                }
                if ((reading.Status & 0x40) != 0)
                {
                    flags += ((flags.Length > 0) ? FeatureFlags.GetString2(780) : "") + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(784));
                }
                if ((reading.Status & 0x20) != 0)
                {
                    flags += ((flags.Length > 0) ? FeatureFlags.GetString2(780) : "") + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364));
                }
                reading.StatusText = flags;
                reading.Details = reading.Details + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(788)) + FeatureFlags.GetString2(44) + flags + FeatureFlags.GetString2(772);
                reading.Details = reading.Details + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(792)) + FeatureFlags.GetString2(44) + reading.Count.ToString() + FeatureFlags.GetString2(772);
                reading.CountText = reading.Count.ToString() ?? "";
                readings.Add(reading);
            }
            return readings;
        }
		/// <summary>
		/// Returns the label of the highest set bit among the low four bits only, and "" when none
		/// is set. For example, 0x0A gives the label for bit 8.
		/// </summary>
		string DescribeFlags(byte value)
		{
            string text = "";
            if ((value & 8) != 0)
            {
                text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(636));
            }
            else if ((value & 4) != 0)
            {
                text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(640));
            }
            else if ((value & 2) != 0)
            {
                text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(644));
            }
            else if ((value & 1) != 0)
            {
                text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(648));
            }
            return text;
        }
		public override void Reset()
		{
			if (TraceLogger.IsReady)
			{
                // The simulated status becomes the header alone, {2, 0xfc}, which ReadRecords turns
                // into an empty list.
                simulatedStatus = new byte[] { 2, 0xfc };
            }
			else
			{
                byte[] response = Exchange(resetRequest);
                if (response.Length < 2 || response[1] != 0x9)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(372), 1);
                }
            }
		}
		/// <summary>
		/// In simulation, ProcessItem waits three seconds and reports success only when Format
		/// contains text 376. Otherwise it runs the real frame sequence.
		/// </summary>
		protected override void ProcessItem(CommandEntry entry)
		{
			if (TraceLogger.IsReady)
			{
                Thread.Sleep(3000);
                if (entry.Format.Contains(FeatureFlags.GetString2(376)))
                {
                    ReportResult(true, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(384)) + FeatureFlags.GetString2(388));
                }
                else
                {
                    ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
                }
            }
            else
            {
                RunCommandSequence(entry);
            }
        }
        void RunCommandSequence(CommandEntry entry)
        {
            // When flag 172 is enabled, nothing is sent and no result is reported.
            if (FeatureFlags.IsEnabled(172))
            {
                return;
            }
            byte[] response = Exchange(entry.Frames[0]);
            // Failure means an empty reply, or a reply longer than one byte whose second byte is
            // not 0x9. A one-byte reply passes this check. On failure, result 416 is reported and
            // a 1800 ms wait follows.
            if (response.Length == 0 || (response.Length > 1 && response[1] != 0x9))
            {
                string details = "";
                ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(416)), details);
                Thread.Sleep(0x708);
                return;
            }
            // With more than two frames, each later frame follows a 2000 ms pause. With exactly
            // two, the second follows 6000 + 2000 = 8000 ms. With one, the wait is 9000 ms
            // (0x2328). Replies to later frames are ignored.
            if (entry.Frames.Length > 0x2)
            {
                for (int step = 1; step < entry.Frames.Length; step++)
                {
                    Thread.Sleep(0x7d0);
                    Exchange(entry.Frames[step]);
                }
            }
            else if (entry.Frames.Length == 2)
            {
                for (int step = 1; step < entry.Frames.Length; step++)
                {
                    Thread.Sleep(0x1770);
                    Thread.Sleep(0x7d0);
                    Exchange(entry.Frames[step]);
                }
            }
            else
            {
                Thread.Sleep(0x2328);
            }
            // Once the first frame is accepted, the closing report always passes false with
            // message 380.
            ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
        }
		#endregion
		/// <summary>
		/// Sends the frame live through Exchange, so the call blocks while another thread holds
		/// IsBusy.
		/// </summary>
		public override string ParseResponse(byte[] data, string name, int offset, int length, string[] labels, string format)
		{
			byte[] response = Exchange(data);
			// A failed exchange returns an empty array, which ExtractField turns into "".
			return ExtractField(response, name, offset, length, labels, format);
		}
        /// <summary>
        /// When flag 176 is not enabled, the first request byte is dropped and the rest is sent as
        /// one hex line. For example, {3, 0x21, 0x01} is sent as the hex of {0x21, 0x01}.
        /// </summary>
        byte[] Transfer(byte[] request)
        {
            string reply = null;
            if (!FeatureFlags.IsEnabled(176))
            {
                byte[] payload = new byte[request.Length - 1];
                for (int index = 1; index < request.Length; index++)
                {
                    payload[index - 1] = request[index];
                }
                Port.WriteLine(EcuScanUtilities.BytesToHex(payload));
                TraceLogger.AppendLog(FeatureFlags.GetString2(480) + EcuScanUtilities.BytesToHex(payload), 0);
                reply = ReadUntilPrompt();
            }
            int end = 0;
            // The reply is cut at the first CR, LF or '>'. Text 756 is put in front before hex
            // conversion, and ExtractField's offset++ and the callers' index-1 checks count from
            // that front.
            while (end < reply.Length && reply[end] != '\r' && reply[end] != '\n' && reply[end] != '>')
            {
                end++;
            }
            return EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(756) + reply.Substring(0, end));
        }
        /// <summary>
        /// Serializes all adapter traffic from the poll loop, the keep-alive loop and commands.
        /// IsBusy acts as a busy flag: wait until it clears, then claim it. LastActivity is stamped
        /// before and after the transfer, so the keep-alive interval counts from the last traffic.
        /// </summary>
        byte[] Exchange(byte[] request)
        {
            try
            {
                // ClaimBusy waits for IsBusy to clear and then claims it. It runs inside the try,
                // so a failure there also ends in the catch.
                ClaimBusy();
                LastActivity = TraceLogger.ElapsedMillis();
                byte[] response = Transfer(request);
                LastActivity = TraceLogger.ElapsedMillis();
                IsBusy = false;
                return response;
            }
            catch (Exception error)
            {
                // Errors raised while shutting down are expected, so connection loss is reported
                // only when not StopRequested. Every failure returns an empty array, and callers treat
                // length 0 as failure.
                if (!StopRequested)
                {
                    TraceLogger.AppendLog(error.Message + FeatureFlags.GetString2(472), 1);
                    IsBusy = false;
                    TraceLogger.AppendLog(FeatureFlags.GetString2(476), 1);
                    Disconnect(true);
                }
                // Cleared on the stop path as well, so a thread waiting in ClaimBusy is not left
                // blocked after shutdown.
                IsBusy = false;
                return new byte[0];
            }
        }
        /// <summary>
        /// Offset is shifted by one to skip byte 0, and count is the smaller of length and the
        /// bytes left. For example, with data length 6, offset 2 and length 4, the offset becomes 3
        /// and count becomes 3, so bytes 3 to 5 go to FormatValue. When data.Length ≤ offset + 1,
        /// the result is "".
        /// </summary>
        public override string ExtractField(byte[] data, string name, int offset, int length, string[] labels, string format)
        {
            string result;
            byte[] value = null;
            if (!FeatureFlags.IsEnabled(180))
            {
                // This path runs only when flag 180 is not enabled.
                result = "";
                offset++;
                if (data.Length <= offset)
                {
                    return result;
                }
                int count = data.Length - offset;
                if (length < count)
                {
                    count = length;
                }
                value = new byte[count];
            }
            for (int index = 0; index < value.Length; index++)
            {
                value[index] = data[index + offset];
            }
            result = FormatValue(value, name, labels, format);
            return result;
        }
        /// <summary>
        /// Writes the command plus Port.NewLine and waits for the prompt. A reply without text 484
        /// is only logged, and the caller decides, as RunSession does for its last setup line.
        /// </summary>
        string SendLine(string command)
        {
            Port.WriteLine(command);
            TraceLogger.AppendLog(FeatureFlags.GetString2(796) + command, 0);
            string reply = ReadUntilPrompt();
            TraceLogger.AppendLog(FeatureFlags.GetString2(500) + reply, 0);
            if (!reply.Contains(FeatureFlags.GetString2(484)))
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(488) + command + FeatureFlags.GetString2(492), 0);
            }
            return reply;
        }
        /// <summary>
        /// Reads one byte at a time, cast straight to char, until the text ends with text 496. With
        /// no length cap, only a ReadTimeout throw ends a silent adapter.
        /// </summary>
        string ReadUntilPrompt()
        {
            string reply = "";
            while (!reply.EndsWith(FeatureFlags.GetString2(496)))
            {
                reply += ((char) Port.ReadByte()).ToString();
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(500) + reply, 0);
            return reply;
        }
        /// <summary>
        /// PollLoop runs only when flag 184 is enabled. Retries holds the start time of the last
        /// cycle, reset to 0 here so the first cycle starts on the first tick.
        /// </summary>
        void PollLoop()
        {
            if (FeatureFlags.IsEnabled(184))
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(504), 1);
                TraceLogger.Retries = 0;
                while (!StopRequested)
                {
                    Thread.Sleep(50);
                    int length;
                    // On the real path, a closed port ends the loop. In simulation, Port is null
                    // and polling goes on.
                    if (Port == null || !Port.IsOpen)
                    {
                        if (!TraceLogger.IsReady)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(508), 1);
                            return;
                        }
                    }
                    // A cycle starts once more than Threshold ms have passed since the previous
                    // cycle started, and no exchange holds IsBusy.
                    if (TraceLogger.ElapsedMillis() > TraceLogger.Retries + (TraceLogger.Threshold) && !IsBusy)
                    {
                        TraceLogger.Retries = TraceLogger.ElapsedMillis();
                        if (!TraceLogger.IsRunning)
                        {
                            Thread.Sleep(100);
                        }
                        else
                        {
                            for (int index = 0; index < Parameters.Count; index++)
                            {
                                CommandEntry entry = Parameters[index];
                                if (entry.IsSelected)
                                {
                                    if (TraceLogger.IsReady)
                                    {
                                        byte[][] simulated = new byte[][] { new byte[] {
                                        4, 0xfb, 0, 0x91
                                        }, new byte[] { 4, 0xfb, 0, 0xc6 }, new byte[] {
                                        4, 0xfb, 0, 15
                                        }, new byte[] { 4, 0xfb, 0, 0x5c }, new byte[] { 4, 0xfb, 0, 0xe5 }, new byte[] {
                                        4, 0xfb, 0, 0x80
                                        }, new byte[] { 6, 90, 0x99, 0x20, 3, 7, 0x13 } };
                                        // A random 0 to 99 value is set first. It stays only for
                                        // entries that match neither case below.
                                        entry.SetValue(Random.Next(0, 100).ToString());
                                        // The canned reply is chosen by the third byte of a
                                        // three-byte first frame. Any value outside 1 to 6 reuses
                                        // the sixth reply.
                                        if (entry.Frames[0].Length == 3)
                                        {
                                            if (entry.Frames[0][2] == 1)
                                            {
                                                entry.SetValue(ExtractField(simulated[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                            }
                                            else if (entry.Frames[0][2] == 2)
                                            {
                                                entry.SetValue(ExtractField(simulated[1], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                            }
                                            else if (entry.Frames[0][2] == 3)
                                            {
                                                entry.SetValue(ExtractField(simulated[2], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                            }
                                            else if (entry.Frames[0][2] == 4)
                                            {
                                                entry.SetValue(ExtractField(simulated[3], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                            }
                                            else if (entry.Frames[0][2] == 5)
                                            {
                                                entry.SetValue(ExtractField(simulated[4], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                            }
                                            else if (entry.Frames[0][2] == 6)
                                            {
                                                entry.SetValue(ExtractField(simulated[5], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                            }
                                            else
                                            {
                                                entry.SetValue(ExtractField(simulated[5], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                            }
                                        }
                                        else if (entry.Format.StartsWith(FeatureFlags.GetString2(800)))
                                        {
                                            entry.SetValue(ExtractField(simulated[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                        }
                                        Thread.Sleep(simulatedDelay);
                                    }
                                    else
                                    {
                                        entry.SetValue(ParseResponse(entry.Frames[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                        // Checked after each live read, so a stop during a long
                                        // cycle ends the loop without reading the remaining
                                        // parameters.
                                        if (StopRequested)
                                        {
                                            TraceLogger.AppendLog(FeatureFlags.GetString2(520), 1);
                                            return;
                                        }
                                    }
                                }
                            }
                            // When TraceLogger.IsLocked is set, status records are read each cycle
                            // and joined with text 44. A null list gives an empty summary.
                            if (TraceLogger.IsLocked)
                            {
                                List<Reading> readings = ReadRecords();
                                string summary = "";
                                for (int index = 0; readings != null && index < readings.Count; index++)
                                {
                                    summary += readings[index].ToDisplayString() + FeatureFlags.GetString2(44);
                                }
                                FaultSummary = summary;
                            }
                            else
                            {
                                FaultSummary = "";
                            }
                            if (TraceLogger.IsEnabled && TraceLogger.Records.Count > 0)
                            {
                                TraceLogger.CurrentRecord().SetEndTime(TraceLogger.ElapsedMillis());
                            }
                            HasNewData = true;
                            // Cycle length in ms. Mode keeps the largest value. When
                            // TraceLogger.IsEnabled is false, the two comparisons always leave
                            // Mode equal to this cycle's length, and Threshold follows it. For
                            // example, a 180 ms cycle makes the next one start 180 ms after this
                            // one started.
                            length = TraceLogger.ElapsedMillis() - TraceLogger.Retries;
                            if (length > TraceLogger.Mode)
                            {
                                TraceLogger.Mode = length;
                            }
                            if (!TraceLogger.IsEnabled)
                            {
                                if (length < TraceLogger.Mode)
                                {
                                    TraceLogger.Mode = length;
                                }
                                TraceLogger.Threshold = TraceLogger.Mode;
                            }
                        }
                    }
                }
                TraceLogger.AppendLog(FeatureFlags.GetString2(524), 1);
            }
        }
        /// <summary>
        /// KeepAliveLoop runs only when flag 188 is enabled. A 20 ms tick checks whether the link
        /// has been quiet longer than keepAliveInterval.
        /// </summary>
        void KeepAliveLoop()
        {
            if (FeatureFlags.IsEnabled(188))
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(528), 1);
                while (!StopRequested)
                {
                    Thread.Sleep(20);
                    // A closed port ends the loop, which is why the loop only does work on the
                    // real path.
                    if (Port == null || !Port.IsOpen)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(532), 1);
                        return;
                    }
                    // The IsBusy test only skips obviously busy ticks. Exchange still waits in
                    // ClaimBusy if another thread claims the flag first.
                    if (TraceLogger.ElapsedMillis() > LastActivity + (keepAliveInterval) && !IsBusy)
                    {
                        byte[] response = Exchange(keepAliveRequest);
                        if (response.Length < 2 || response[1] != 0x9)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(536), 1);
                            // A reply with the wrong content is only logged. Only an empty reply
                            // from a failed exchange drops the connection, and only when
                            // ErrorCount is above 1.
                            if (response.Length == 0 && ErrorCount > 1)
                            {
                                TraceLogger.AppendLog(FeatureFlags.GetString2(540), 1);
                                Disconnect(true);
                            }
                        }
                    }
                }
                TraceLogger.AppendLog(FeatureFlags.GetString2(544), 1);
            }
        }
    }
}
