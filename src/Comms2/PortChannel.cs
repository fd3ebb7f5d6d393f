/*
 * Runs a diagnostic session over a serial port, TCP socket or BLE device, or plays back canned
 * lines in demo mode when TraceLogger.IsReady is set. RunSession opens the link through
 * RunProtocol or RunSimulatedSession, starts ReadLoop and IdleLoop, fills each ReplyCommands entry
 * from the buffers held in ActuatorCommands, and then marks the session connected. ReadLoop passes
 * each received line to the private ParseResponse, which updates Parameters entries and copies
 * reply bytes into the Frames[0] buffers of ActuatorCommands. FindBuffer, the public ParseResponse
 * and RunSession read those buffers back through ExtractField. WriteCoding shares the link with
 * ReadLoop through writeInProgress and IsBusy, so a coding write waits until the reader has
 * paused. Disconnect sets StopRequested, which every loop polls, and then closes whichever handles
 * are open.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using App;
using App.Diagnostics;
using App.Diagnostics2;
using Core;
using EcuDiagnostics.Support;
using Localization;
using Preferences;
using Protocol2;
using Resources2;
using Sessions2;

namespace Comms2
{
    /// <summary>
    /// Subclasses supply RunProtocol to open the real link; everything after that, including
    /// reading, decoding, coding writes and teardown, happens here.
    /// </summary>
    public abstract class PortChannel : SessionBase
    {
        /// <summary>
        /// Canned lines that ReadLoop replays in demo mode, taken in order and wrapping back to the
        /// first after the last.
        /// </summary>
        private string[] simulatedResponses;

        /// <summary>
        /// Characters trimmed from both ends of every line, live or canned, before it is checked or
        /// parsed.
        /// </summary>
        private char[] trimChars;

        private char[] splitChars;

        /// <summary>
        /// Set by WriteCoding while it owns the link; ReadLoop answers by clearing IsBusy instead
        /// of reading.
        /// </summary>
        private bool writeInProgress;

        /// <summary>
        /// Opens the real link; called from RunSession only outside demo mode, before the read
        /// threads start.
        /// </summary>
        abstract protected void RunProtocol();

        /// <summary>
        /// Acts only when TraceLogger.IsReady is set. It starts ReadLoop alone, without IdleLoop,
        /// marks the session connected and then throws, so RunSession never reaches its
        /// buffer-filling loop in demo mode.
        /// </summary>
        protected void RunSimulatedSession()
        {
            if (TraceLogger.IsReady)
            {
                StopRequested = false;
                IsConnected = true;
                new Thread(ReadLoop)
   {
    Priority = ThreadPriority.Highest
   }.Start();
                OnConnected();
                // This throw is the normal exit after a demo start. RunSession's catch passes it
                // to Disconnect with cancel false, and Disconnect returns early while
                // TraceLogger.IsReady is set, so the demo ReadLoop keeps running.
                throw new Exception(FeatureFlags.GetString2(164));
            }
        }

        override public void RunSession()
        {
            // When flag 628 is on, the whole method does nothing and no link is opened.
            if (FeatureFlags.IsEnabled(628))
            {
            }
            else
            {
                try
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(1292), 0);
                    TraceLogger.AppendLog(FeatureFlags.GetString2(2196), 0);
                    // With State 0 this waits up to 500 ms in 100 ms steps. If TraceLogger.IsDirty
                    // becomes set, it aborts with the GetString2(144) message, which the catch
                    // turns into a localized LastError and a cancelling Disconnect.
                    if (State == 0)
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
                        RunSimulatedSession();
                    }
                    else
                    {
                        RunProtocol();
                    }
                    // IsDirty is checked again after the link opens, so a change during
                    // RunProtocol still aborts the same way.
                    if (TraceLogger.IsDirty)
                    {
                        throw new Exception(FeatureFlags.GetString2(144));
                    }
                    // Both threads start only when State is 0. For any other State the link is
                    // opened and the values are read once, and the session then ends further down.
                    if (State == 0)
                    {
                        Thread idleThread = new Thread(IdleLoop);
                        // StopRequested must be cleared before the threads start, or both loops exit on
                        // their first check.
                        StopRequested = false;
                        idleThread.Start();
                        Thread readerThread = new Thread(ReadLoop);
                        readerThread.Start();
                    }
                    // Buffers are cached by hex address, so entries sharing an address do one
                    // FindBuffer lookup and decode from the same bytes, past their 4 header bytes
                    // as in ParseResponse.
                    SortedList<string, byte[]> cache = new SortedList<string, byte[]>();
                    // Example: two entries with the same Frames[0] bytes. The first calls
                    // FindBuffer and stores the result under its hex key; the second finds that
                    // key and decodes from the stored bytes without searching again.
                    for (int j = 0; j < ReplyCommands.Count; j++)
                    {
                        CommandEntry entry = ReplyCommands[j];
                        if (cache.ContainsKey(EcuScanUtilities.BytesToHex(entry.Frames[0])))
                        {
                            byte[] value = cache[EcuScanUtilities.BytesToHex(entry.Frames[0])];
                            entry.SetValue(ExtractField(value, entry.Format, entry.Offset + 4, entry.Length, entry.Labels, entry.Unit));
                        }
                        else
                        {
                            byte[] data = FindBuffer(entry.Frames[0]);
                            entry.SetValue(ExtractField(data, entry.Format, entry.Offset + 4, entry.Length, entry.Labels, entry.Unit));
                            cache.Add(EcuScanUtilities.BytesToHex(entry.Frames[0]), data);
                        }
                        // The decoded value of the entry with Id 10455 becomes EcuIdentifier and
                        // is also logged.
                        if (entry.Id == 10455)
                        {
                            EcuIdentifier = entry.GetValue();
                            TraceLogger.AppendLog(FeatureFlags.GetString2(276) + entry.GetValue(), 0);
                        }
                    }
                    // For any State other than 0, the session ends after this single pass with
                    // Disconnect(false) and never reaches OnConnected.
                    if (State != 0)
                    {
                        Disconnect(false);
                        return;
                    }
                    // With tracing on and a registration code whose upper-case form starts with
                    // the GetString2(1384) text, LastError is set and the session disconnects
                    // before it is marked connected.
                    if (TraceLogger.IsTraceEnabled && AppSettings.RegistrationCode().ToUpper().StartsWith(FeatureFlags.GetString2(1384)))
                    {
                        LastError = FeatureFlags.GetString2(1316);
                        Disconnect(false);
                        return;
                    }
                    // When TraceState is enabled, tracing is on and the Score is 0, tracing is
                    // switched off either if the registration code starts with the serial number
                    // or if Indices[4] is 4. Either case is logged; otherwise tracing stays on.
                    if (TraceState.IsEnabled && TraceLogger.IsTraceEnabled && TraceState.Score == 0)
                    {
                        bool traceDisabled = true;
                        if (AppSettings.RegistrationCode().StartsWith(AppSettings.SerialNumber()))
                        {
                            TraceLogger.IsTraceEnabled = false;
                        }
                        else if (AppSettings.Indices[4] == 4)
                        {
                            TraceLogger.IsTraceEnabled = false;
                        }
                        else
                        {
                            traceDisabled = false;
                        }
                        if (traceDisabled)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(1312), 0);
                        }
                    }
                    // This point is reached only when no earlier step threw or returned, so
                    // OnConnected runs once per successful start.
                    IsConnected = true;
                    OnConnected();
                }
                catch (Exception ex)
                {
                    // The GetString2(144) abort sets a localized LastError. The 268 and 164
                    // messages are not logged at level 2, while any other exception message is.
                    if (ex.Message == FeatureFlags.GetString2(144))
                    {
                        LastError = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
                    }
                    if (ex.Message != FeatureFlags.GetString2(268) && ex.Message != FeatureFlags.GetString2(164))
                    {
                        TraceLogger.AppendLog(ex.Message, 2);
                    }
                    TraceLogger.AppendLog(FeatureFlags.GetString2(284), 1);
                    // Error is false only for the 268 message, and cancel is true only for the 144
                    // abort. So the demo exit from RunSimulatedSession arrives here as Error true
                    // with cancel false.
                    Disconnect(ex.Message != FeatureFlags.GetString2(268), ex.Message == FeatureFlags.GetString2(144));
                }
            }
        }

        override public void Disconnect(bool Error, bool cancel)
        {
            // When flag 632 is off, Disconnect does nothing at all.
            if (FeatureFlags.IsEnabled(632))
            {
                // A disconnect already under way makes any later call return at once, so teardown
                // runs at most once until StopRequested is cleared again.
                if (StopRequested)
                {
                    return;
                }
                TraceLogger.AppendLog(FeatureFlags.GetString2(288) + (Error ? FeatureFlags.GetString2(292) : ""), 1);
                // In demo mode only a cancelling call tears down; any other call just logs and
                // leaves the demo reader running.
                if (TraceLogger.IsReady && !cancel)
                {
                    return;
                }
                // StopRequested is set first so ReadLoop, IdleLoop and ParseResponse stop; the 500 ms pause
                // gives them time to leave before the handles close.
                StopRequested = true;
                IsConnected = false;
                Thread.Sleep(500);
                // For the socket link, the GetString2(1388) command is sent with failures ignored,
                // and the socket is then closed and cleared. A close failure is only logged.
                if (TcpSocket != null && TcpSocket.Connected)
                {
                    try
                    {
                        SendCommand(FeatureFlags.GetString2(1388));
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        TcpSocket.Close();
                        TcpSocket = null;
                    }
                    catch (Exception ex)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(1392) + ex.Message, 1);
                    }
                }
                // For BLE, the farewell command is sent only if a service exists, and failures
                // there are ignored. The device is disposed even if the service is null or failed
                // to dispose.
                if (BleDevice != null)
                {
                    if (BleService != null)
                    {
                        try
                        {
                            SendCommand(FeatureFlags.GetString2(1388));
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            // BleService's Session is disposed before BleService, and BleService before BleDevice.
                            BleService.Session.Dispose();
                            BleService.Dispose();
                            BleService = null;
                            TraceLogger.AppendLog(FeatureFlags.GetString2(1396), 0);
                        }
                        catch (Exception ex)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(1400) + ex.Message, 1);
                        }
                    }
                    try
                    {
                        BleDevice.Dispose();
                        BleDevice = null;
                        TraceLogger.AppendLog(FeatureFlags.GetString2(1404), 0);
                    }
                    catch (Exception ex)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(1408) + ex.Message, 1);
                    }
                }
                // For the serial port, short timeouts of 100 ms read and 200 ms write keep the
                // farewell command from blocking teardown for long.
                if (Port != null && Port.IsOpen)
                {
                    try
                    {
                        Port.ReadTimeout = 100;
                        Port.WriteTimeout = 200;
                        // The farewell depends on PortIndex: index 4 sends its own command, index
                        // 11 sends two commands 50 ms apart, and every other index sends the same
                        // command as the socket and BLE links.
                        if (AppSettings.PortIndex() == 4)
                        {
                            SendCommand(FeatureFlags.GetString2(1412));
                        }
                        else if (AppSettings.PortIndex() == 11)
                        {
                            SendCommand(FeatureFlags.GetString2(1000));
                            Thread.Sleep(50);
                            SendCommand(FeatureFlags.GetString2(180));
                        }
                        else
                        {
                            SendCommand(FeatureFlags.GetString2(1388));
                        }
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        Port.Close();
                        TraceLogger.AppendLog(FeatureFlags.GetString2(128), 1);
                        Port = null;
                    }
                    catch (Exception ex)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(132) + ex.Message, 1);
                    }
                }
                // These logs and OnDisconnected run even when a close failed above, because each
                // close failure is caught and only logged.
                TraceLogger.AppendLog(FeatureFlags.GetString2(136), 1);
                TraceLogger.AppendLog(FeatureFlags.GetString2(44), 1);
                OnDisconnected(cancel);
            }
        }

        /// <summary>
        /// Returns a new empty list on every call, so callers never receive records from this
        /// session type.
        /// </summary>
        override public List<Reading> ReadRecords()
        {
            return new List<Reading>();
        }

        override public void Reset()
        {
        }

        override public void ProcessResults(List<Reading> dtcs, List<CommandEntry> before)
        {
        }

        /// <summary>
        /// When flag 636 is on, the request gets no ReportResult at all.
        /// </summary>
        override protected void ProcessItem(CommandEntry entry)
        {
            if (FeatureFlags.IsEnabled(636))
            {
            }
            else
            {
                if (TraceLogger.IsReady)
                {
                    // In demo mode the outcome depends only on Format's contents; no device is
                    // involved. Every request but those with the GetString2(1068) text waits 3 s
                    // first.
                    if (!entry.Format.Contains(FeatureFlags.GetString2(1068)))
                    {
                        Thread.Sleep(3000);
                    }
                    // In demo mode a Format containing the GetString2(376) text reports success
                    // with two localized texts. Any other Format reports failure with an empty
                    // detail.
                    if (entry.Format.Contains(FeatureFlags.GetString2(376)))
                    {
                        ReportResult(true, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(384)) + FeatureFlags.GetString2(388));
                        return;
                    }
                    ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
                    return;
                }
                else
                {
                    // Only requests whose Format has the GetString2(392) text are written; every
                    // other request gets the GetString2(416) reply.
                    if (entry.Format.Contains(FeatureFlags.GetString2(392)))
                    {
                        WriteCoding(entry);
                        return;
                    }
                    ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(416)), "");
                }
            }
        }

        /// <summary>
        /// Builds the new coding bytes into Frames[1], and into Frames[2] when present, from the
        /// bytes last read into Frames[0]. It then waits for ReadLoop to pause, sends each frame as
        /// a header followed by a payload, and reports the outcome. When flag 640 is off, it
        /// reports nothing.
        /// </summary>
        private void WriteCoding(CommandEntry entry)
        {
            if (FeatureFlags.IsEnabled(640))
            {
                byte[] current = entry.Frames[0];
                // Requests whose Frames[0] holds fewer than 6 bytes are rejected before anything is
                // sent.
                if (current.Length < 6)
                {
                    string message = "";
                    ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(416)), message);
                    return;
                }
                // Indexes start at 4, so the 4 header bytes of Frames[1] are never merged or
                // altered here.
                for (int i = 4; i < entry.Frames[1].Length; i++)
                {
                    byte value = 0;
                    // The value starts from the bytes last read into Frames[0], so bits outside the
                    // mask keep what the unit reported. Past the end of Frames[0], the byte already
                    // in Frames[1] is kept.
                    if (current.Length > i)
                    {
                        value = current[i];
                    }
                    else if (entry.Frames[1].Length > i)
                    {
                        value = entry.Frames[1][i];
                    }
                    // Bytes from offset 4 hold positions 1 and up (i - 3), matching the 1-based
                    // start ExtractField takes. Only positions Offset to Offset + Length - 1 are merged:
                    // bits in the Labels[0] mask are cleared, then the Frames[1] bits are ORed in.
                    // Example: value = A5, mask 0F, newBits = 03 gives (A5 & F0) | 03 = A3.
                    if (entry.Offset <= i - 3 && entry.Offset + entry.Length > i - 3)
                    {
                        byte newBits = entry.Frames[1][i];
                        // The mask comes from the first two hex characters of Labels[0] and is
                        // inverted before use. Labels[0] must therefore start with two hex digits,
                        // or byte.Parse throws here, outside any catch.
                        byte mask = byte.Parse(entry.Labels[0].Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                        mask ^= byte.MaxValue;
                        value &= mask;
                        value |= newBits;
                    }
                    entry.Frames[1][i] = value;
                    // Frames[2] receives the same merged byte at the same index, so both frames
                    // carry identical payload bytes past the header.
                    if (entry.Frames.Length > 2)
                    {
                        entry.Frames[2][i] = value;
                    }
                }
                // Setting this flag makes ReadLoop clear IsBusy on its next pass instead of
                // reading.
                writeInProgress = true;
                // Waits about 1000 one-millisecond sleeps for ReadLoop to clear IsBusy; if it is
                // still set, the write is abandoned as failed.
                for (int j = 1000; IsBusy && j > 0; j--)
                {
                    Thread.Sleep(1);
                }
                if (IsBusy)
                {
                    writeInProgress = false;
                    string message = "";
                    ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(416)), message);
                    return;
                }
                string reply = "";
                try
                {
                    // An empty line is written first and two adapter responses are drained, with
                    // their failures ignored. This matches the exchange ReadLoop performs when it
                    // sees the GetString2(496) text.
                    WriteLine("");
                    try
                    {
                        ReceiveAdapterResponse();
                        ReceiveAdapterResponse();
                    }
                    catch (Exception)
                    {
                    }
                    // The first 8 hex characters are the 4 header bytes. The first header byte is
                    // sent with the GetString2(2200) text, the other three with the
                    // GetString2(1416) text, and the remainder is written as raw text. Example: a
                    // hex string of 01020304AABB sends 2200 text plus 01, then 1416 text plus
                    // 020304, then writes AABB.
                    string hex = EcuScanUtilities.BytesToHex(entry.Frames[1]).Replace(FeatureFlags.GetString2(44), "");
                    string request = hex.Substring(0, 8);
                    string rest = hex.Substring(8);
                    reply = SendCommand(FeatureFlags.GetString2(2200) + request.Substring(0, 2));
                    reply = SendCommand(FeatureFlags.GetString2(1416) + request.Substring(2));
                    WriteLine(rest);
                    // Reads up to six lines and stops at the first one that ends with the
                    // GetString2(496) text. The line itself does not feed the result; only reply
                    // does.
                    string line = ReadLine();
                    if (!line.EndsWith(FeatureFlags.GetString2(496)))
                    {
                        line = ReadLine();
                    }
                    if (!line.EndsWith(FeatureFlags.GetString2(496)))
                    {
                        line = ReadLine();
                    }
                    if (!line.EndsWith(FeatureFlags.GetString2(496)))
                    {
                        line = ReadLine();
                    }
                    if (!line.EndsWith(FeatureFlags.GetString2(496)))
                    {
                        line = ReadLine();
                    }
                    if (!line.EndsWith(FeatureFlags.GetString2(496)))
                    {
                        line = ReadLine();
                    }
                    // With a third frame, the GetString2(1420) text is written and up to six lines
                    // are read. The same drain, header and payload sequence is then repeated with
                    // Frames[2], and reply then holds the answer for that second frame.
                    if (entry.Frames.Length > 2)
                    {
                        WriteLine(FeatureFlags.GetString2(1420));
                        line = ReadLine();
                        if (!line.EndsWith(FeatureFlags.GetString2(496)))
                        {
                            line = ReadLine();
                        }
                        if (!line.EndsWith(FeatureFlags.GetString2(496)))
                        {
                            line = ReadLine();
                        }
                        if (!line.EndsWith(FeatureFlags.GetString2(496)))
                        {
                            line = ReadLine();
                        }
                        if (!line.EndsWith(FeatureFlags.GetString2(496)))
                        {
                            line = ReadLine();
                        }
                        if (!line.EndsWith(FeatureFlags.GetString2(496)))
                        {
                            line = ReadLine();
                        }
                        WriteLine("");
                        try
                        {
                            ReceiveAdapterResponse();
                            ReceiveAdapterResponse();
                        }
                        catch (Exception)
                        {
                        }
                        string secondHex = EcuScanUtilities.BytesToHex(entry.Frames[2]).Replace(FeatureFlags.GetString2(44), "");
                        request = secondHex.Substring(0, 8);
                        rest = secondHex.Substring(8);
                        reply = SendCommand(FeatureFlags.GetString2(2200) + request.Substring(0, 2));
                        reply = SendCommand(FeatureFlags.GetString2(1416) + request.Substring(2));
                        WriteLine(rest);
                        line = ReadLine();
                        if (!line.EndsWith(FeatureFlags.GetString2(496)))
                        {
                            line = ReadLine();
                        }
                        if (!line.EndsWith(FeatureFlags.GetString2(496)))
                        {
                            line = ReadLine();
                        }
                        if (!line.EndsWith(FeatureFlags.GetString2(496)))
                        {
                            line = ReadLine();
                        }
                        if (!line.EndsWith(FeatureFlags.GetString2(496)))
                        {
                            line = ReadLine();
                        }
                        if (!line.EndsWith(FeatureFlags.GetString2(496)))
                        {
                            line = ReadLine();
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception in the exchange empties reply, which the check below reports
                    // as a failed write.
                    reply = "";
                }
                // The GetString2(1420) text is written and writeInProgress is cleared on both
                // outcomes, so ReadLoop resumes reading after every attempt.
                WriteLine(FeatureFlags.GetString2(1420));
                writeInProgress = false;
                // Success is judged only from the reply kept in reply; any exception above has
                // emptied it, so it reports failure.
                if (!reply.Contains(FeatureFlags.GetString2(484)))
                {
                    string message;
                    message = FeatureFlags.GetString2(1424);
                    ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(416)), message);
                    return;
                }
                // When the reply contains the GetString2(484) text, a 500 ms pause follows before
                // reporting with the localized GetString2(380) text.
                Thread.Sleep(500);
                ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
            }
        }

        /// <summary>
        /// Reads from the stored buffer for adr. When form equals the GetString2(1104) text, the
        /// whole buffer, header included, is returned as hex; otherwise decoding starts 4 bytes in.
        /// Example: nextip 1 becomes start 5 in ExtractField, which is index 4, the first byte
        /// after the header.
        /// </summary>
        override public string ParseResponse(byte[] adr, string form, int nextip, int size, string[] dictionary, string delimiter)
        {
            byte[] input = FindBuffer(adr);
            if (form == FeatureFlags.GetString2(1104))
            {
                return EcuScanUtilities.BytesToHex(input);
            }
            return ExtractField(input, form, nextip + 4, size, dictionary, delimiter);
        }

        /// <summary>
        /// Returns the stored buffer itself, not a copy; the last match in ActuatorCommands wins. With no match
        /// the result is empty, which ExtractField turns into an empty string for any start of 1 or
        /// more.
        /// </summary>
        protected byte[] FindBuffer(byte[] Adr)
        {
            try
            {
                byte[] result = new byte[0];
                // Entries are compared by their hex text, so equal byte contents match even when
                // the arrays differ.
                foreach (CommandEntry entry in ActuatorCommands)
                {
                    if (EcuScanUtilities.BytesToHex(entry.Frames[0]) == EcuScanUtilities.BytesToHex(Adr))
                    {
                        try
                        {
                            result = entry.Frames[0];
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                return result;
            }
            catch (Exception)
            {
            }
            return new byte[0];
        }

        /// <summary>
        /// Takes nextip as a 1-based start and returns FormatValue applied to at most size bytes
        /// from there. Example: with 10 bytes, nextip 5 and size 8, the start is index 4, six bytes
        /// remain, so count is 6 and bytes 4 to 9 are formatted.
        /// </summary>
        override public string ExtractField(byte[] bytes, string form, int nextip, int size, string[] dictionary, string delimiter)
        {
            string result;
            byte[] field = null;
            if (FeatureFlags.IsEnabled(644))
            {
            }
            else
            {
                result = "";
                // Converts the 1-based start to a 0-based index, so a start of 0 becomes -1.
                nextip--;
                // A start at or past the end returns an empty string without calling FormatValue.
                if (bytes.Length <= nextip)
                {
                    return result;
                }
                int count = bytes.Length - nextip;
                // Count is the smaller of size and the bytes remaining. A size of 0 gives an empty
                // field, which is still passed to FormatValue.
                if (size < count)
                {
                    count = size;
                }
                field = new byte[count];
            }
            for (int num2 = 0; num2 != field.Length; num2++)
            {
                field[num2] = bytes[num2 + nextip];
            }
            result = FormatValue(field, form, dictionary, delimiter);
            return result;
        }

        /// <summary>
        /// Updates values from one received line: first every matching Parameters entry, then every
        /// matching ActuatorCommands entry together with its stored buffer. When flag 648 is off,
        /// lines are ignored.
        /// </summary>
        private void ParseResponse(string msg)
        {
            if (FeatureFlags.IsEnabled(648))
            {
                // Lines shorter than 3 characters are ignored before any prefix matching.
                if (msg.Length < 3)
                {
                    return;
                }
                // The loop does not stop at the first match, so every entry whose ResponsePrefix prefixes the
                // message is updated.
                foreach (CommandEntry entry in Parameters)
                {
                    if (StopRequested)
                    {
                        break;
                    }
                    if (msg.StartsWith(entry.ResponsePrefix))
                    {
                        // The hex after the prefix becomes the reply bytes. Offset is passed
                        // without the +4 used elsewhere, because these bytes carry no header.
                        byte[] reply = EcuScanUtilities.HexToBytes(msg.Substring(entry.ResponsePrefix.Length));
                        string value = ExtractField(reply, entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit);
                        // Entries whose Name starts with the GetString2(1428) text are decoded but
                        // keep their old value.
                        if (!entry.Name.StartsWith(FeatureFlags.GetString2(1428)))
                        {
                            entry.SetValue(value);
                        }
                        // When logging is enabled and more than Retries plus Threshold
                        // milliseconds have elapsed, the current record gets its end time, Retries
                        // takes the current time and Threshold is raised to at least 50.
                        if (TraceLogger.IsEnabled && TraceLogger.ElapsedMillis() > TraceLogger.Retries + TraceLogger.Threshold)
                        {
                            if (TraceLogger.Records.Count > 0)
                            {
                                TraceLogger.CurrentRecord().SetEndTime(TraceLogger.ElapsedMillis());
                            }
                            TraceLogger.Retries = TraceLogger.ElapsedMillis();
                            if (TraceLogger.Threshold < 50)
                            {
                                TraceLogger.Threshold = 50;
                            }
                        }
                        // Every matching line sets HasNewData and sets Mode to 50. When logging is
                        // disabled, Threshold follows Mode.
                        HasNewData = true;
                        TraceLogger.Mode = 50;
                        if (!TraceLogger.IsEnabled)
                        {
                            TraceLogger.Threshold = TraceLogger.Mode;
                        }
                    }
                }
                foreach (CommandEntry entry in ActuatorCommands)
                {
                    if (StopRequested)
                    {
                        return;
                    }
                    // Skips entries whose prefix does not match, entries with fewer than two
                    // frames and entries whose Frames[0] is shorter than 3 bytes.
                    if (!msg.StartsWith(entry.ResponsePrefix) || entry.Frames.Length < 2 || entry.Frames[0].Length < 3)
                    {
                        continue;
                    }
                    byte[] reply = EcuScanUtilities.HexToBytes(msg.Substring(entry.ResponsePrefix.Length));
                    // Reply bytes are copied into Frames[0] from offset 4, so FindBuffer and
                    // ParseResponse later see the latest values. Bytes past the buffer end are
                    // dropped: an 8-byte buffer keeps only the first 4 reply bytes.
                    for (int num = 0; num < reply.Length && num + 4 < entry.Frames[0].Length; num++)
                    {
                        entry.Frames[0][num + 4] = reply[num];
                    }
                    // The value is decoded from the reply bytes rather than from the updated
                    // buffer, using the same header-free Offset as the Parameters pass.
                    entry.SetValue(ExtractField(reply, entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                }
            }
        }

        /// <summary>
        /// Background reader that runs until StopRequested is set, or until the handle for the
        /// active link is gone. When flag 652 is off, the thread ends at once without reading.
        /// </summary>
        private void ReadLoop()
        {
            if (FeatureFlags.IsEnabled(652))
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(504), 1);
                // Retries starts at the current time, so the first logging interval in
                // ParseResponse is measured from here.
                TraceLogger.Retries = TraceLogger.ElapsedMillis();
                int responseIndex = 0;
                while (!StopRequested)
                {
                    // Outside demo mode, the handle for the active link type is checked on every
                    // pass. IsTaggedCode means the socket, IsRawCode means the BLE device and
                    // service, and anything else means the serial port; a missing handle ends the
                    // thread.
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
                        else if (Port == null || !Port.IsOpen)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(508), 1);
                            return;
                        }
                    }
                    // IsBusy is a handshake with WriteCoding: it goes false on the first pass after
                    // writeInProgress is set, and WriteCoding waits for that before sending, so
                    // reads and the coding frames never interleave on the link.
                    if (writeInProgress)
                    {
                        IsBusy = false;
                    }
                    else
                    {
                        IsBusy = true;
                        // In demo mode the next canned line is parsed every 2 ms. Example: with 3
                        // lines, the indexes go 0, 1, 2, 0, and so on.
                        if (TraceLogger.IsReady)
                        {
                            Thread.Sleep(2);
                            string response = simulatedResponses[responseIndex];
                            response = response.Trim(trimChars);
                            responseIndex++;
                            if (responseIndex >= simulatedResponses.Length)
                            {
                                responseIndex = 0;
                            }
                            ParseResponse(response);
                            continue;
                        }
                        // The line starts as the GetString2(496) text, so a failed read is treated
                        // as if that text arrived and triggers the exchange below.
                        string line = FeatureFlags.GetString2(496);
                        try
                        {
                            line = ReadLine();
                            if (!line.Contains(FeatureFlags.GetString2(1432)) && line.Length > 1)
                            {
                                ErrorCount = 0;
                            }
                        }
                        catch (Exception)
                        {
                            // ErrorCount counts reads that throw; a reply longer than one character
                            // without the GetString2(1432) text resets it. The 11th straight
                            // failure calls Disconnect(false), and the loop keeps going until StopRequested is set.
                            ErrorCount++;
                            if (ErrorCount > 10)
                            {
                                Disconnect(false);
                            }
                        }
                        line = line.Trim(trimChars);
                        // A line starting with the GetString2(496) text triggers an empty line,
                        // two drained adapter responses and then the GetString2(1420) text. This
                        // is the same exchange WriteCoding uses around its writes. The line is
                        // still passed to ParseResponse afterwards.
                        if (line.StartsWith(FeatureFlags.GetString2(496)))
                        {
                            // StopRequested is checked before and after the exchange so a disconnect started
                            // meanwhile stops the loop without more traffic.
                            if (StopRequested)
                            {
                                break;
                            }
                            WriteLine("");
                            try
                            {
                                ReceiveAdapterResponse();
                                ReceiveAdapterResponse();
                            }
                            catch (Exception)
                            {
                            }
                            if (StopRequested)
                            {
                                break;
                            }
                            WriteLine(FeatureFlags.GetString2(1420));
                        }
                        try
                        {
                            // A parse failure is logged and the loop continues, so one bad line
                            // never stops the reader.
                            ParseResponse(line);
                        }
                        catch (Exception)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(1436), 0);
                        }
                    }
                }
                TraceLogger.AppendLog(FeatureFlags.GetString2(524), 1);
            }
        }

        /// <summary>
        /// Does nothing but wait for StopRequested, logging when it starts and ends.
        /// </summary>
        private void IdleLoop()
        {
            TraceLogger.AppendLog(FeatureFlags.GetString2(528), 1);
            while (!StopRequested)
            {
                // Polls every 200 ms, so the loop ends up to 200 ms after StopRequested is set.
                Thread.Sleep(200);
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(544), 1);
        }
    }
}
