/*
 * Runs a diagnostic session with a device on a serial port. RunSession opens the port and sends
 * the Address byte as a slow wake-up, toggling break and RTS for 200 ms per bit. It checks the
 * sync and key bytes that come back, answers with the inverted second key byte, then starts a poll
 * thread and a keep-alive thread. Those threads, and calls such as ReadRecords, Reset and
 * ProcessItem, all talk through Exchange, whose IsBusy flag makes the loops hold off. SendFrame
 * adds a checksum and checks echoes, ReadFrame reads length-prefixed replies, and repeated
 * failures lead to a new wake-up or to Disconnect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using App.Diagnostics2;
using Devices;
using EcuDiagnostics.Support;
using Localization;
using Preferences;
using Protocol2;
using Resources2;
using Scanning;
using Sessions2;

namespace Device.Serial
{
    /// <summary>
    /// The link state it reads and writes, such as Port, State, StopRequested, IsBusy, ErrorCount,
    /// LastActivity, EcuIdentifier and the command lists, is inherited from DeviceProtocolBase; the
    /// fields below hold timing, request and text settings.
    /// </summary>
    public sealed class SerialProtocolDriver : DeviceProtocolBase
    {
        int initialTimeout;
        int syncPattern;
        /// <summary>
        /// Read timeout in ms while waiting for the sync and key bytes after a wake-up; once the
        /// handshake succeeds the timeout becomes 350 ms.
        /// </summary>
        int responseTimeout;
        /// <summary>
        /// Minimum ms between LastActivity and the next single-byte write, busy-waited in
        /// WriteEchoByte and WriteByte.
        /// </summary>
        int byteInterval;
        /// <summary>
        /// Pause in ms after each selected parameter when PollLoop takes values from built-in
        /// arrays.
        /// </summary>
        int simulationDelay;
        /// <summary>
        /// Minimum ms between LastActivity and the start of a new request in SendFrame, waited out
        /// in 1 ms sleeps.
        /// </summary>
        int frameInterval;
        /// <summary>
        /// Idle time in ms since LastActivity after which KeepAliveLoop sends keepAliveRequest.
        /// </summary>
        int keepAliveInterval;
        /// <summary>
        /// Sent by KeepAliveLoop, and also by Exchange to fetch each continuation frame; a healthy
        /// keep-alive reply starts with the bytes 2 and 0x09.
        /// </summary>
        byte[] keepAliveRequest;
        /// <summary>
        /// Reply used by ReadRecords and ReadFrameItems when TraceLogger.IsReady is set; Reset
        /// replaces it with a header-only frame.
        /// </summary>
        byte[] simulatedErrors;
        byte[] simulatedStatus;
        byte[] simulatedExtendedErrors;
        /// <summary>
        /// Request sent by ReadRecords, ReadStatusFlags and ReadFrameItems to fetch the fault data.
        /// </summary>
        byte[] readErrorsRequest;
        byte[] clearErrorsRequest;
        /// <summary>
        /// Counts every call to ReinitializeLink; after the fifth call the method returns false
        /// without touching the port.
        /// </summary>
        int reconnectAttempts;
        /// <summary>
        /// Indexed by the low five bits of a fault status byte; an index past its end falls back to
        /// text 764.
        /// </summary>
        string[] errorTypeNames;
        /// <summary>
        /// Indexed 0 to 7 outside the per-reading try in ReadStatusFlags, so it must hold at least
        /// eight masks.
        /// </summary>
        byte[] bitMasks;
        /// <summary>
        /// logPrefix, the LastActivity timestamp, logSent or logReceived and the byte's hex are
        /// joined into each per-byte trace entry.
        /// </summary>
        string logPrefix;
        string logSent;
        string logReserved;
        string logReceived;
        /// <summary>
        /// Exception message thrown by WriteEchoByte when the byte read back differs from the byte
        /// written.
        /// </summary>
        string echoErrorMessage;
        string logFrame;

        /// <summary>
        /// Connects in one of three ways. With TraceLogger.IsReady set, it fills the reply entries
        /// from a built-in array and starts only the poll thread. When State is not Live, it runs
        /// one wake-up as a check and then disconnects. In Live state, it tries the wake-up up to
        /// four times, starts both loops and fills the reply entries from the device. Every failure
        /// ends in the outer catch, which picks the Disconnect argument from the exception message.
        /// </summary>
        public override void RunSession()
        {
            try
            {
                // Clears the failure counter that SendFrame uses to decide between draining the
                // port and reconnecting, so each session starts from zero.
                ErrorCount = 0;
                int attempts;
                // attempts is the number of wake-up tries: 1 for a check outside Live state, 4 in
                // Live state.
                if (State != ConnectionState.Live) { attempts = 1; }
                else
                {
                    // The 500 ms pause is split into 100 ms steps so that TraceLogger.IsDirty can
                    // cancel it; every wait in this method uses the same check, which throws
                    // message 144.
                    for (int i = 0; i < 5; i++)
                    {
                        if (TraceLogger.IsDirty)
                        {
                            throw new Exception(FeatureFlags.GetString2(144));
                        }
                        Thread.Sleep(100);
                    }
                    attempts = 4;
                }
                // This path never opens the port: values come from the arrays below and the method
                // leaves before the port code.
                if (TraceLogger.IsReady)
                {
                    // Only the third array is read below, through the same ExtractField call that
                    // live replies pass through.
                    byte[][] samples = new byte[][] { new byte[] { 26, 246, 95, 68, 53, 104, 95, 95, 65, 56, 95, 95, 65, 48, 52, 54, 52, 55, 51, 57, 56, 52, 51, 50, 57, 54 }, new byte[] { 26, 246, 95, 68, 53, 109, 95, 95, 65, 68, 95, 95, 66, 48, 52, 54, 53, 51, 52, 55, 48, 52, 51, 57, 57, 55, 69 }, new byte[] { 14, 246, 20, 7, 3, 22, 16, 16, 6, 0, 81, 113, 24, 22, 78 } };
                    Thread.Sleep(2000);
                    TraceLogger.AppendLog(FeatureFlags.GetString2(148), 1);
                    EcuIdentifier = FeatureFlags.GetString2(724);
                    for (int i = 0; i < ReplyCommands.Count; i++)
                    {
                        CommandEntry entry = ReplyCommands[i];
                        // An entry whose first request byte is 0 is not a query; it receives the
                        // identifier text instead.
                        if (entry.Frames[0][0] == 0)
                        {
                            entry.SetValue(EcuIdentifier);
                            continue;
                        }
                        entry.SetValue(ExtractField(samples[2], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                    }
                    StopRequested = false;
                    IsConnected = true;
                    // Only the poll thread starts on this path; KeepAliveLoop is not started
                    // because no port is open.
                    new Thread(this.PollLoop) { Priority = ThreadPriority.Highest }.Start();
                    OnConnected();
                    // Leaves through the catch with message 164, after IsConnected and OnConnected
                    // have already run, so LastError becomes text 876 and Disconnect(false) is
                    // called.
                    throw new Exception(FeatureFlags.GetString2(164));
                }
                // Port indices 4 and 5 first run DeviceLink2.RunSerialHandshake and wait 500 ms;
                // index 5 also waits 2.5 s before and 3.5 s after, in cancellable 100 ms steps.
                if (AppSettings.PortIndex() == 4 || AppSettings.PortIndex() == 5)
                {
                    if (AppSettings.PortIndex() == 5)
                    {
                        for (int i = 0; i < 25; i++)
                        {
                            if (TraceLogger.IsDirty) { throw new Exception(FeatureFlags.GetString2(144)); }
                            Thread.Sleep(100);
                        }
                    }
                    DeviceLink2.RunSerialHandshake();
                    Thread.Sleep(500);
                    if (AppSettings.PortIndex() == 5)
                    {
                        for (int i = 0; i < 35; i++)
                        {
                            if (TraceLogger.IsDirty) { throw new Exception(FeatureFlags.GetString2(144)); }
                            Thread.Sleep(100);
                        }
                    }
                }

                try
                {
                    // Opens the port at 4800 baud, 8 data bits, no parity, one stop bit.
                    // ReceivedBytesThreshold only affects the DataReceived event, and every read
                    // here calls ReadByte or ReadExisting directly.
                    Port = new SerialPort(AppSettings.PortName(), 4800, Parity.None, 8, StopBits.One);
                    Port.WriteBufferSize = 2;
                    Port.ReceivedBytesThreshold = 1000;
                    Port.Handshake = Handshake.None;
                    Port.Open();
                    TraceLogger.AppendLog(FeatureFlags.GetString2(172), 1);
                }
                catch (Exception openError)
                {
                    // An open failure keeps the port's message in LastError and leaves with message
                    // 268, which leads to Disconnect(false) as a cancel does.
                    LastError = openError.Message;
                    TraceLogger.AppendLog(openError.Message, 1);
                    throw new Exception(FeatureFlags.GetString2(268));
                }
                if (TraceLogger.IsDirty)
                {
                    throw new Exception(FeatureFlags.GetString2(144));
                }

                // Each pass of this loop is one complete wake-up and handshake; success sets
                // attempts to 0 and a failure decrements it in the catch.
                while (attempts > 0)
                {
                    try
                    {
                        // BitArray index 0 is the least significant bit, so the Address goes out
                        // LSB first; for 0x33 the bit order is 1,1,0,0,1,1,0,0.
                        BitArray addressBits = new BitArray(new byte[] { Address });
                        LastActivity = TraceLogger.ElapsedMillis();
                        // A 1 ms read timeout keeps the ReadExisting after the wake-up from
                        // blocking.
                        Port.ReadTimeout = 1;
                        TraceLogger.AppendLog(FeatureFlags.GetString2(848) + EcuScanUtilities.ByteToHex(Address) + FeatureFlags.GetString2(852), 1);
                        // Position -1 is a start bit that puts the line into break; the eight data
                        // bits follow, for nine levels in all.
                        for (int bit = -1; bit < addressBits.Length; bit++)
                        {
                            if (bit == -1)
                            {
                                Port.RtsEnable = true;
                                Port.BreakState = true;
                            }
                            else
                            {
                                // A 0 bit sets break and RTS, and a 1 bit clears them, so the line
                                // carries the bit's level.
                                Port.RtsEnable = !addressBits[bit];
                                Port.BreakState = !addressBits[bit];
                            }
                            // Sleeps in 10 ms steps for the first 130 ms and then spins until 200
                            // ms, so the coarse sleep cannot overshoot the edge. LastActivity
                            // restarts after each level, so the nine levels take about 1.8 s.
                            while (LastActivity + 130 > TraceLogger.ElapsedMillis())
                            {
                                Thread.Sleep(10);
                            }
                            while (LastActivity + 200 > TraceLogger.ElapsedMillis()) { }
                            LastActivity = TraceLogger.ElapsedMillis();
                        }
                        // Clearing break and RTS after the last data bit returns the line to idle
                        // for the device's answer.
                        Port.RtsEnable = false;
                        Port.BreakState = false;
                        // Drops whatever arrived during the wake-up; any error from this read is
                        // ignored.
                        try { Port.ReadExisting(); } catch (Exception) { }
                        Port.ReadTimeout = responseTimeout;
                        LastActivity = TraceLogger.ElapsedMillis();
                        TraceLogger.AppendLog(FeatureFlags.GetString2(856), 1);

                        // The check byte must match the 8-bit sum of the sync byte and the four
                        // key bytes, compared on the low seven bits only.
                        byte sum = 0;
                        byte sync = (byte)Port.ReadByte();
                        sum += sync;
                        // Any first byte other than 0x55 fails this attempt through the catch
                        // below.
                        if (sync != 0x55)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(860), 1);
                            throw new Exception(FeatureFlags.GetString2(864));
                        }
                        byte key1 = (byte)Port.ReadByte();
                        sum += key1;
                        byte key2 = (byte)Port.ReadByte();
                        sum += key2;
                        byte key3 = (byte)Port.ReadByte();
                        sum += key3;
                        byte key4 = (byte)Port.ReadByte();
                        sum += key4;
                        byte last = (byte)Port.ReadByte();
                        byte received = (byte)(last & 127);
                        // Example: sync 0x55 and keys 01 8A 00 00 sum to 0xE0, masked to 0x60; a
                        // last byte of 0x60 or 0xE0 both pass, because its top bit is also masked.
                        sum &= 127;

                        if (received != sum)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(868), 1);
                            throw new Exception(FeatureFlags.GetString2(872));
                        }
                        // EcuIdentifier holds the four key bytes plus the check byte as hex. Reply
                        // entries whose first request byte is 0 receive this text instead of a
                        // query.
                        EcuIdentifier = EcuScanUtilities.BytesToHex(new byte[] { key1, key2, key3, key4, last });

                        TraceLogger.AppendLog(FeatureFlags.GetString2(276) + EcuIdentifier, 2);

                        // The reply to the handshake is the second key byte with every bit
                        // flipped, for example 0x8A becomes 0x75.
                        byte inverted = key2;
                        inverted ^= 0xFF;

                        LastActivity = TraceLogger.ElapsedMillis();
                        // WriteEchoByte waits byteInterval, writes the byte and reads it back; a
                        // mismatch throws and uses up this attempt.
                        TraceLogger.AppendLog(WriteEchoByte(inverted), 0);
                        // attempts is 1 either on the single check outside Live state or on the
                        // fourth Live try; only then is one raw reply byte read instead of a
                        // checksummed frame.
                        if (attempts == 1)
                        {
                            byte reply = (byte)Port.ReadByte();
                            TraceLogger.AppendLog(FeatureFlags.GetString2(500) + EcuScanUtilities.ByteToHex(reply), 0);
                        }
                        else
                        {
                            ReadFrame();
                        }

                        // The session's normal read timeout; attempts = 0 ends the retry loop.
                        Port.ReadTimeout = 350;
                        attempts = 0;
                    }
                    catch (Exception)
                    {
                        // Clearing break lets the next try start from an idle line.
                        Port.BreakState = false;
                        attempts--;
                        if (attempts == 0)
                        {
                            throw new Exception(FeatureFlags.GetString2(164));
                        }
                        if (TraceLogger.IsDirty) { throw new Exception(FeatureFlags.GetString2(144)); }
                        // 2.5 s pass between failed tries.
                        Thread.Sleep(2500);
                    }
                }
                TraceLogger.AppendLog(FeatureFlags.GetString2(272), 1);
                // Outside Live state a successful handshake was only a check, so the link is
                // closed again.
                if (State != ConnectionState.Live)
                {
                    Disconnect(false);
                    return;
                }
                if (TraceLogger.IsDirty) { throw new Exception(FeatureFlags.GetString2(144)); }
                // StopRequested is cleared before either thread starts, since both loops exit as soon as
                // they see it set.
                Thread keepAlive = new Thread(this.KeepAliveLoop);
                keepAlive.Priority = ThreadPriority.Highest;
                StopRequested = false;
                keepAlive.Start();
                new Thread(this.PollLoop) { Priority = ThreadPriority.Highest }.Start();
                // These queries run while both loops are active, and Exchange's IsBusy flag keeps
                // them from overlapping the loops' traffic.
                for (int i = 0; i < ReplyCommands.Count; i++)
                {
                    CommandEntry entry = ReplyCommands[i];
                    if (entry.Frames[0][0] == 0)
                    {
                        entry.SetValue(EcuIdentifier);
                        continue;
                    }
                    // ParseResponse sends the entry's first request frame and retries once if the
                    // reply is empty.
                    entry.SetValue(ParseResponse(entry.Frames[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                }
                // IsConnected is set only after every reply entry holds a value.
                IsConnected = true;
                OnConnected();
                return;
            }
            catch (Exception failure)
            {
                // Messages 144 (escape), 164 (attempts exhausted, also raised at the end of the
                // simulation branch) and 268 (port open failure) lead to Disconnect(false). Any
                // other exception message leads to Disconnect(true).
                if (failure.Message == FeatureFlags.GetString2(144))
                {
                    // Message 144 replaces LastError with text 280 and message 164 with text 876;
                    // message 268 keeps the port's own error set at open time.
                    LastError = FeatureFlags.GetString2(280);
                }
                if (failure.Message == FeatureFlags.GetString2(164))
                {
                    LastError = FeatureFlags.GetString2(876);
                }
                TraceLogger.AppendLog(failure.Message, 2);
                TraceLogger.AppendLog(FeatureFlags.GetString2(284), 1);
                Disconnect(failure.Message != FeatureFlags.GetString2(164) && failure.Message != FeatureFlags.GetString2(268) && failure.Message != FeatureFlags.GetString2(144));
            }
        }

        /// <summary>
        /// The reconnect step used by SendFrame.
        /// </summary>
        bool TryReconnect() { return ReinitializeLink(); }

        /// <summary>
        /// Repeats the wake-up and handshake from RunSession once, after a 1.8 s pause that
        /// StopRequested can cut short. It always reads a full frame after the echo, and it reports
        /// failure by returning false instead of throwing.
        /// </summary>
        bool ReinitializeLink()
        {
            reconnectAttempts++;
            // The fifth call is the last one that tries; from the sixth on the method returns
            // false at once.
            if (reconnectAttempts > 5) { return false; }
            for (int i = 0; i < 18; i++)
            {
                if (StopRequested) { return false; }
                Thread.Sleep(100);
            }

            try
            {
                BitArray addressBits = new BitArray(new byte[] { Address });
                LastActivity = TraceLogger.ElapsedMillis();
                Port.ReadTimeout = 1;
                TraceLogger.AppendLog(FeatureFlags.GetString2(848) + EcuScanUtilities.ByteToHex(Address) + FeatureFlags.GetString2(852), 1);
                for (int bit = -1; bit < addressBits.Length; bit++)
                {
                    if (bit == -1)
                    {
                        Port.RtsEnable = true;
                        Port.BreakState = true;
                    }
                    else
                    {
                        Port.RtsEnable = !addressBits[bit];
                        Port.BreakState = !addressBits[bit];
                    }
                    while (LastActivity + 130 > TraceLogger.ElapsedMillis()) { Thread.Sleep(10); }
                    while (LastActivity + 200 > TraceLogger.ElapsedMillis()) { }
                    LastActivity = TraceLogger.ElapsedMillis();
                }
                Port.RtsEnable = false;
                Port.BreakState = false;
                try { Port.ReadExisting(); } catch (Exception) { }
                Port.ReadTimeout = responseTimeout;
                LastActivity = TraceLogger.ElapsedMillis();
                TraceLogger.AppendLog(FeatureFlags.GetString2(856), 1);

                byte sum = 0;
                byte sync = (byte)Port.ReadByte();
                sum += sync;
                if (sync != 0x55)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(860), 1);
                    throw new Exception(FeatureFlags.GetString2(864));
                }
                byte key1 = (byte)Port.ReadByte();
                sum += key1;
                byte key2 = (byte)Port.ReadByte();
                sum += key2;
                byte key3 = (byte)Port.ReadByte();
                sum += key3;
                byte key4 = (byte)Port.ReadByte();
                sum += key4;
                byte last = (byte)Port.ReadByte();
                byte received = (byte)(last & 127);
                sum &= 127;

                if (received != sum)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(868), 1);
                    throw new Exception(FeatureFlags.GetString2(872));
                }
                EcuIdentifier = EcuScanUtilities.BytesToHex(new byte[] { key1, key2, key3, key4, last });
                byte inverted = key2;
                inverted ^= 0xFF;

                LastActivity = TraceLogger.ElapsedMillis();
                TraceLogger.AppendLog(WriteEchoByte(inverted), 0);
                // Reads the device's answer to the inverted key byte so it is not taken as a later
                // reply.
                ReadFrame();

                Port.ReadTimeout = 350;
            }
            catch (Exception)
            {
                // Clearing break has its own try because the port may already be closed when a
                // wake-up fails.
                try { Port.BreakState = false; } catch (Exception) { }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stops both loops and closes the port once per stop. With TraceLogger.IsReady set and
        /// force false, it only logs and leaves the flags and port as they are.
        /// </summary>
        public override void Disconnect(bool announce, bool force)
        {
            // A stop already under way makes later calls do nothing, including calls from the
            // loops while they wind down.
            if (StopRequested) { return; }
            TraceLogger.AppendLog(FeatureFlags.GetString2(288) + (announce ? FeatureFlags.GetString2(292) : ""), 1);

            if (TraceLogger.IsReady && !force) { return; }
            StopRequested = true;
            IsConnected = false;
            // StopRequested is set first, and the half-second pause gives the poll and keep-alive loops
            // time to leave before the port is closed. Those loops check the flag every 60 ms and
            // 20 ms respectively.
            Thread.Sleep(500);
            // A null or closed port skips the close, but OnDisconnected still runs.
            if (Port != null && Port.IsOpen)
            {
                try
                {
                    Port.Close();
                    TraceLogger.AppendLog(FeatureFlags.GetString2(128), 1);
                }
                catch (Exception closeError)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(132) + closeError.Message, 1);
                }
                TraceLogger.AppendLog(FeatureFlags.GetString2(136), 1);
                TraceLogger.AppendLog(FeatureFlags.GetString2(44), 1);
            }
            OnDisconnected(force);
        }

        /// <summary>
        /// Turns a reply carrying two 8-byte bit maps into one reading for each bit set in either
        /// map. Returns null when the reply is shorter than 18 bytes or its type byte is not 0xFC.
        /// </summary>
        public List<Reading> ReadStatusFlags()
        {
            List<Reading> readings = new List<Reading>();
            byte[] frame;
            if (TraceLogger.IsReady)
            {
                frame = simulatedStatus;
            }
            else
            {
                frame = Exchange(readErrorsRequest);
            }

            // 18 bytes are the two header bytes plus the first map at 2 to 9 and the second map at
            // 10 to 17.
            if (frame.Length < 18 || frame[1] != 0xFC)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                return null;
            }

            for (int group = 0; group < 8; group++)
            {
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((frame[2 + group] & bitMasks[bit]) != 0 || (frame[10 + group] & bitMasks[bit]) != 0)
                    {
                        try
                        {
                            Reading reading = new Reading();
                            // The code numbers bits from 1: group 2 and bit 3 give 2*8+4 = 20,
                            // shown as the hex of 0x14.
                            byte code = (byte)(group * 8 + (bit + 1));
                            reading.Code = EcuScanUtilities.ByteToHex(code);
                            // Status is 1 when the bit is set only in the second map, 10 when only in
                            // the first, and 11 when in both. The texts below are chosen on
                            // exactly these three values.
                            reading.Status = (byte)((frame[10 + group] & bitMasks[bit]) != 0 ? 1 : 0);
                            reading.Status += (byte)((frame[2 + group] & bitMasks[bit]) != 0 ? 10 : 0);
                            // These readings carry no count from the device, so Count is fixed at
                            // 32.
                            reading.Count = 32;
                            reading.Category = "";
                            reading.StatusText = "";
                            reading.CountText = "";
                            reading.DisplayCode = "";
                            string flagText = "";
                            if (reading.Status == 1) { flagText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364)); }
                            else if (reading.Status == 10) { flagText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(656)); }
                            else if (reading.Status == 11) { flagText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364)) + FeatureFlags.GetString2(32) + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(656)); }

                            string stateText = "";
                            if (reading.Status == 1) { stateText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(320)); }
                            else if (reading.Status == 10) { stateText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(632)); }
                            else if (reading.Status == 11) { stateText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(324)); }

                            reading.StatusText = flagText;
                            // Details is appended to rather than assigned, so it follows whatever
                            // a new Reading starts with.
                            reading.Details += stateText + FeatureFlags.GetString2(772);
                            readings.Add(reading);
                        }
                        catch (Exception)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
                        }
                    }
                }
            }
            return readings;
        }

        /// <summary>
        /// Reads up to ten fault replies in a row and merges their 5-byte records into one list,
        /// keeping the first reading seen for each code.
        /// </summary>
        public List<Reading> ReadFrameItems()
        {
            List<Reading> readings = new List<Reading>();
            byte[] frame = simulatedErrors;
            // The loop test reads frame before the first fetch, so the first pass runs only when
            // simulatedErrors is longer than three bytes. Later passes continue while the last
            // reply is longer than three bytes; after Reset the two-byte simulatedErrors gives an
            // empty list.
            for (int pass = 10; frame.Length > 3 && pass > 0; pass--)
            {
                if (TraceLogger.IsReady)
                {
                    frame = simulatedErrors;
                }
                else
                {
                    frame = Exchange(readErrorsRequest);
                }

                // Only a too-short reply on the first pass returns null; a short later reply just
                // ends the passes.
                if (frame.Length < 2 && pass == 10)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                    return null;
                }

                // Records are 5 bytes each, from offset 2: code, status, two bytes not read, and
                // count. A 12-byte reply gives records at 2 and 7.
                for (int offset = 2; offset <= frame.Length - 5; offset += 5)
                {
                    try
                    {
                        Reading reading = new Reading();
                        reading.Code = EcuScanUtilities.BytesToHex(new byte[] { frame[offset] }).Replace(FeatureFlags.GetString2(44), "");
                        reading.Status = frame[offset + 1];
                        reading.Count = frame[offset + 4];
                        reading.Category = "";
                        reading.StatusText = "";
                        reading.CountText = "";
                        reading.DisplayCode = EcuScanUtilities.BytesToHex(new byte[] { frame[offset] }).Replace(FeatureFlags.GetString2(44), "");

                        string typeText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(764));
                        // The low five bits pick the type text. Example: status 0xA3 uses
                        // errorTypeNames[3], and bits 0x80 and 0x20 add texts 776 and 364, joined
                        // by text 780.
                        if ((reading.Status & 0x1F) < errorTypeNames.Length)
                        {
                            typeText = errorTypeNames[reading.Status & 0x1F];
                        }
                        reading.Category = typeText;
                        reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(768)) + FeatureFlags.GetString2(44) + typeText + FeatureFlags.GetString2(772);

                        string stateText = "";
                        if ((reading.Status & 0x80) != 0) { stateText += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(776)); }
                        if ((reading.Status & 0x40) != 0) { stateText += (stateText.Length > 0 ? FeatureFlags.GetString2(780) : "") + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(784)); }
                        if ((reading.Status & 0x20) != 0) { stateText += (stateText.Length > 0 ? FeatureFlags.GetString2(780) : "") + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364)); }

                        reading.StatusText = stateText;
                        reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(788)) + FeatureFlags.GetString2(44) + stateText + FeatureFlags.GetString2(772);
                        reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(792)) + FeatureFlags.GetString2(44) + reading.Count.ToString() + FeatureFlags.GetString2(772);
                        reading.CountText = reading.Count.ToString() ?? "";
                        // A code already in the list is skipped, since each pass re-reads the same
                        // faults.
                        bool duplicate = false;
                        foreach (Reading existing in readings)
                        {
                            if (existing.Code == reading.Code)
                            {
                                duplicate = true;
                                break;
                            }
                        }
                        if (!duplicate) { readings.Add(reading); }
                    }
                    catch (Exception)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
                    }
                }
            }
            return readings;
        }

        /// <summary>
        /// ModuleID texts 884 and 888 select the bit-map and multi-pass readers; any other ModuleID
        /// reads one fault reply made of fixed-size records here.
        /// </summary>
        public override List<Reading> ReadRecords()
        {
            if (ModuleID == FeatureFlags.GetString2(884))
            {
                return ReadStatusFlags();
            }
            if (ModuleID == FeatureFlags.GetString2(888))
            {
                return ReadFrameItems();
            }

            List<Reading> readings = new List<Reading>();
            byte[] frame;

            // With TraceLogger.IsReady set, ModuleID 892 reads simulatedExtendedErrors and any
            // other ModuleID reads simulatedErrors.
            if (TraceLogger.IsReady && ModuleID == FeatureFlags.GetString2(892))
            {
                frame = simulatedExtendedErrors;
            }
            else if (TraceLogger.IsReady)
            {
                frame = simulatedErrors;
            }
            else
            {
                frame = Exchange(readErrorsRequest);
            }

            // Returns null for a reply shorter than two bytes or whose type byte is not 0xFC; a
            // reply of just the two header bytes gives an empty list.
            if (frame.Length < 2 || frame[1] != 0xFC)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                return null;
            }

            // offset < Length - 4 admits a record only when all five of its bytes exist, for
            // example offsets 2 and 7 in a 12-byte reply.
            for (int offset = 2; offset < frame.Length - 4; offset += 5)
            {
                try
                {
                    Reading reading = new Reading();
                    reading.Code = EcuScanUtilities.BytesToHex(new byte[] { frame[offset] }).Replace(FeatureFlags.GetString2(44), "");
                    reading.Status = frame[offset + 1];
                    reading.Count = frame[offset + 4];
                    reading.Category = "";
                    reading.StatusText = "";
                    reading.CountText = "";
                    reading.DisplayCode = EcuScanUtilities.BytesToHex(new byte[] { frame[offset] }).Replace(FeatureFlags.GetString2(44), "");

                    string typeText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(764));
                    if ((reading.Status & 0x1F) < errorTypeNames.Length)
                    {
                        typeText = errorTypeNames[reading.Status & 0x1F];
                    }
                    reading.Category = typeText;
                    reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(768)) + FeatureFlags.GetString2(44) + typeText + FeatureFlags.GetString2(772);

                    string stateText = "";
                    if ((reading.Status & 0x80) != 0) { stateText += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(776)); }
                    if ((reading.Status & 0x40) != 0) { stateText += (stateText.Length > 0 ? FeatureFlags.GetString2(780) : "") + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(784)); }
                    if ((reading.Status & 0x20) != 0) { stateText += (stateText.Length > 0 ? FeatureFlags.GetString2(780) : "") + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364)); }

                    reading.StatusText = stateText;
                    reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(788)) + FeatureFlags.GetString2(44) + stateText + FeatureFlags.GetString2(772);
                    reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(792)) + FeatureFlags.GetString2(44) + reading.Count.ToString() + FeatureFlags.GetString2(772);
                    reading.CountText = reading.Count.ToString() ?? "";
                    readings.Add(reading);
                }
                catch (Exception)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
                }
                // For ModuleID 892 records are 6 bytes: a 14-byte reply gives records at 2 and 8,
                // with their counts at 6 and 12.
                if (ModuleID == FeatureFlags.GetString2(892)) { offset++; }
            }
            return readings;
        }

        /// <summary>
        /// Picks one text by the highest of the low four status bits that is set: 0x0A gives text
        /// 636, 0x01 gives text 648, and 0 gives an empty string.
        /// </summary>
        string DescribeStatus(byte status)
        {
            string text = "";
            if ((status & 0x08) != 0) { text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(636)); }
            else if ((status & 0x04) != 0) { text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(640)); }
            else if ((status & 0x02) != 0) { text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(644)); }
            else if ((status & 0x01) != 0) { text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(648)); }
            return text;
        }

        /// <summary>
        /// Clears the stored faults: with TraceLogger.IsReady set by replacing simulatedErrors,
        /// otherwise by sending clearErrorsRequest.
        /// </summary>
        public override void Reset()
        {
            if (TraceLogger.IsReady)
            {
                // A header-only frame makes the next ReadRecords call return an empty list.
                simulatedErrors = new byte[] { 0x02, 0xFC };
                return;
            }

            byte[] reply = Exchange(clearErrorsRequest);
            // Only a reply whose type byte is 0x09 counts as done; anything else logs text 372,
            // and no exception is thrown.
            if (reply.Length < 2 || reply[1] != 0x09)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(372), 1);
            }
        }

        /// <summary>
        /// With TraceLogger.IsReady set, waits 3 s and reports success only when Format contains
        /// text 376; otherwise it runs the command on the device.
        /// </summary>
        protected override void ProcessItem(CommandEntry command)
        {
            if (TraceLogger.IsReady)
            {
                Thread.Sleep(3000);
                if (command.Format.Contains(FeatureFlags.GetString2(376)))
                {
                    ReportResult(true, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(384)) + FeatureFlags.GetString2(388));
                    return;
                }
                ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
                return;
            }
            RunActuatorCommand(command);
        }

        /// <summary>
        /// Sends the command's first frame and, once accepted, its further frames at timed gaps,
        /// then reports text 380.
        /// </summary>
        void RunActuatorCommand(CommandEntry command)
        {
            byte[] reply = Exchange(command.Frames[0]);
            // An empty reply or a type byte other than 0x09 is a failure; a one-byte reply has no
            // type byte and counts as accepted.
            if (reply.Length == 0 || (reply.Length > 1 && reply[1] != 0x09))
            {
                string details = "";
                ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(416)), details);
                Thread.Sleep(1800);
            }
            else
            {
                // With three or more frames, each later frame follows 2 s after the previous
                // exchange; with two, the second follows after 8 s; with one, the method waits 9 s
                // before reporting.
                if (command.Frames.Length > 2)
                {
                    for (int step = 1; step < command.Frames.Length; step++)
                    {
                        Thread.Sleep(2000);
                        Exchange(command.Frames[step]);
                    }
                }
                else if (command.Frames.Length == 2)
                {
                    for (int step = 1; step < command.Frames.Length; step++)
                    {
                        Thread.Sleep(6000);
                        Thread.Sleep(2000);
                        Exchange(command.Frames[step]);
                    }
                }
                else
                {
                    Thread.Sleep(9000);
                }
                ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
            }
        }

        /// <summary>
        /// The request is sent a second time only when the first reply is empty; a non-empty reply
        /// is never retried here.
        /// </summary>
        public override string ParseResponse(byte[] request, string name, int offset, int length, string[] values, string unit)
        {
            byte[] reply = Exchange(request);
            if (reply.Length == 0)
            {
                reply = Exchange(request);
            }
            return ExtractField(reply, name, offset, length, values, unit);
        }

        /// <summary>
        /// Sends one request and gathers a possibly multi-frame reply while holding IsBusy. Returns
        /// an empty array when any step fails.
        /// </summary>
        byte[] Exchange(byte[] request)
        {
            List<byte> result = new List<byte>();

            try
            {
                // IsBusy marks an exchange in progress, and the poll and keep-alive loops skip
                // their turn while it is set. The finally block clears it even when a send throws.
                ClaimBusy();
                byte[] frame = SendFrame(request);
                for (int i = 0; i < frame.Length; i++)
                {
                    result.Add(frame[i]);
                }

                // While the last frame's type byte is not 0x09, the keep-alive request fetches the
                // next frame, up to ten more. Each follow-up frame loses its first two bytes
                // (length and type), so the result keeps one header followed by all payloads. A
                // one-byte frame has no type byte and ends the chain.
                for (int tries = 10; frame.Length > 1 && frame[1] != 0x09 && tries > 0; tries--)
                {
                    frame = SendFrame(keepAliveRequest);
                    if (frame.Length > 2)
                    {
                        for (int i = 2; i < frame.Length; i++)
                        {
                            result.Add(frame[i]);
                        }
                    }
                }
                // A failed last send leaves an empty frame; one more keep-alive is sent and the
                // whole result is dropped, so callers see an empty reply.
                if (frame.Length == 0)
                {
                    frame = SendFrame(keepAliveRequest);
                    result.Clear();
                }
            }
            finally
            {
                IsBusy = false;
            }

            return result.ToArray();
        }

        /// <summary>
        /// Writes the request plus its checksum byte, checks the echoes and reads one reply frame.
        /// Any failure is counted and answered with a drain or a reconnect, and an empty array is
        /// returned.
        /// </summary>
        byte[] SendFrame(byte[] request)
        {
            string trace = "";

            try
            {
                byte checksum = 0;

                // Keeps at least frameInterval ms between the last traffic and a new request.
                while (TraceLogger.ElapsedMillis() < LastActivity + frameInterval) { Thread.Sleep(1); }
                // Drops stale input so that VerifyEcho and ReadFrame see only this request's
                // echoes and reply.
                Port.ReadExisting();

                byte first = request[0];
                trace = WriteByte(first);
                checksum += first;

                // sent is one byte longer than the request so that VerifyEcho can also check the
                // checksum's echo.
                byte[] sent = new byte[request.Length + 1];
                sent[0] = request[0];
                for (int i = 1; i < request.Length; i++)
                {
                    trace += WriteByte(request[i]);
                    checksum += request[i];
                    sent[i] = request[i];
                }

                // The checksum is the 8-bit sum of all request bytes: 03 01 00 goes out as 03 01
                // 00 04.
                trace += WriteByte(checksum);
                sent[request.Length] = checksum;

                TraceLogger.AppendLog(trace, 0);
                // The trace is cleared once logged so the catch logs only bytes written before a
                // failure.
                trace = "";

                VerifyEcho(sent);
                byte[] reply = ReadFrame();
                // A complete exchange resets the run of consecutive failures.
                ErrorCount = 0;
                return reply;
            }
            catch (Exception error)
            {
                // Errors raised after StopRequested is set are dropped without logging or recovery, and
                // the empty array is returned.
                if (!StopRequested)
                {
                    if (trace != "")
                    {
                        TraceLogger.AppendLog(trace, 0);
                    }

                    TraceLogger.AppendLog(error.Message + FeatureFlags.GetString2(472), 1);
                    // The first two consecutive failures only drain up to 20 stray bytes with a
                    // 100 ms timeout; the third triggers a new wake-up. After a good reconnect
                    // ErrorCount stays at 2, so the next failure reconnects again. A failed
                    // reconnect clears IsBusy and calls Disconnect(true).
                    if (ErrorCount > 1)
                    {
                        if (!TryReconnect())
                        {
                            IsBusy = false;
                            TraceLogger.AppendLog(FeatureFlags.GetString2(476), 1);
                            Disconnect(true);
                        }
                        else
                        {
                            ErrorCount = 2;
                        }
                    }
                    else
                    {
                        ErrorCount++;
                        Port.ReadTimeout = 100;
                        try
                        {
                            for (int i = 0; i < 20; i++) { Port.ReadByte(); }
                        }
                        catch (Exception) { }
                        Port.ReadTimeout = 350;
                    }
                }
            }
            // Every failure path returns an empty array; ParseResponse, Exchange and KeepAliveLoop
            // treat length 0 as a failed exchange.
            return new byte[0];
        }

        byte Checksum(byte[] data)
        {
            byte sum = 0;
            for (int i = 0; i < data.Length; i++)
            {
                sum += data[i];
            }
            return sum;
        }

        /// <summary>
        /// Cuts up to length bytes from data and formats them with FormatValue. Returns an empty
        /// string when the start lies past the end.
        /// </summary>
        public override string ExtractField(byte[] data, string name, int offset, int length, string[] values, string unit)
        {
            string result = "";
            // offset is counted from the byte after the first, so offset 0 reads data[1].
            offset++;
            if (data.Length <= offset) { return result; }

            int count = data.Length - offset;
            // Example: six data bytes, offset 2 and length 4 start at index 3 and take only the
            // three bytes left.
            if (length < count) { count = length; }

            byte[] slice = new byte[count];
            for (int i = 0; i < slice.Length; i++)
            {
                slice[i] = data[i + offset];
            }

            result = FormatValue(slice, name, values, unit);
            return result;
        }

        /// <summary>
        /// Writes one byte and reads it back before returning; the returned trace text covers the
        /// write.
        /// </summary>
        string WriteEchoByte(byte value)
        {
            string trace = "";

            // Spins without sleeping until byteInterval has passed, to keep the byte spacing
            // tight.
            while (TraceLogger.ElapsedMillis() < LastActivity + byteInterval) { }
            Port.Write(new byte[] { value }, 0, 1);
            LastActivity = TraceLogger.ElapsedMillis();
            trace = logPrefix + LastActivity.ToString() + logSent + EcuScanUtilities.ByteToHex(value);
            // ReadByte waits up to Port.ReadTimeout and throws a TimeoutException if no byte
            // arrives.
            byte echo = (byte)Port.ReadByte();
            int delay = TraceLogger.ElapsedMillis() - LastActivity;

            // The timing reference moves by a third of the echo delay, so a 12 ms echo moves it 4
            // ms past the write. An echo slower than 15 ms sets LatencyPadding to 25.
            LastActivity += delay / 3;
            if (delay > 15) { LatencyPadding = 25; }
            if (value != echo)
            {
                trace += logPrefix + LastActivity.ToString() + logReceived + EcuScanUtilities.ByteToHex(echo);
                // The received byte is added to the trace, but only the fixed message leaves the
                // method.
                throw new Exception(echoErrorMessage);
            }
            return trace;
        }

        /// <summary>
        /// Writes one byte and returns its trace text.
        /// </summary>
        string WriteByte(byte value)
        {
            // When AppSettings.LoggingEnabled() is false, each byte's echo is read immediately.
            // Otherwise bytes go out back to back and VerifyEcho reads the echoes after the frame.
            if (!AppSettings.LoggingEnabled())
            {
                return WriteEchoByte(value);
            }
            while (TraceLogger.ElapsedMillis() < LastActivity + byteInterval) { }
            Port.Write(new byte[] { value }, 0, 1);
            // The extra 1 ms pushes the earliest time of the next byte one ms further out.
            LastActivity = TraceLogger.ElapsedMillis() + 1;
            return logPrefix + LastActivity.ToString() + logSent + EcuScanUtilities.ByteToHex(value);
        }

        /// <summary>
        /// Reads back one echo for each byte written by SendFrame, checksum included, when the
        /// bytes were written without reading echoes.
        /// </summary>
        void VerifyEcho(byte[] sent)
        {
            if (!AppSettings.LoggingEnabled()) { return; }

            bool matches = true;
            // All echoes are read before throwing, so every mismatched position is logged with
            // texts 896 and 900.
            for (int i = 0; i < sent.Length; i++)
            {
                byte echo = (byte)Port.ReadByte();
                if (sent[i] != echo)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(896) + EcuScanUtilities.ByteToHex(sent[i]) + FeatureFlags.GetString2(900) + EcuScanUtilities.ByteToHex(echo), 0);
                    matches = false;
                }
            }
            // More than 25 ms between the last write and the end of the echoes sets LatencyPadding to 25.
            if (LastActivity + 25 < TraceLogger.ElapsedMillis())
            {
                LatencyPadding = 25;
            }
            if (!matches)
            {
                throw new Exception(FeatureFlags.GetString2(840));
            }
        }

        /// <summary>
        /// Reads one reply frame: a length byte that counts itself and the data, the data, and then
        /// a check byte that is not stored. Example: 03 F6 41 3A returns [03 F6 41], since
        /// 3+0xF6+0x41 = 0x13A, whose low byte is 0x3A.
        /// </summary>
        byte[] ReadFrame()
        {
            byte sum = 0;
            byte length = (byte)Port.ReadByte();
            sum += length;
            byte[] frame = new byte[(int)length];
            frame[0] = length;
            length -= 1;
            if (length == 0)
            {
                return frame;
            }

            // After the decrement, length is the number of data bytes that follow the length byte.
            for (int i = 0; i < length; i++)
            {
                frame[i + 1] = (byte)Port.ReadByte();
                sum += frame[i + 1];
            }
            byte check = (byte)Port.ReadByte();
            // LastActivity moves to the end of the reply, which starts the frameInterval and
            // keep-alive timers.
            LastActivity = TraceLogger.ElapsedMillis();
            // The frame is logged before the check, so frames with a bad checksum also appear in
            // the log.
            TraceLogger.AppendLog(logFrame + EcuScanUtilities.BytesToHex(frame), 0);
            if (sum != check)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(904) + EcuScanUtilities.ByteToHex(check) + FeatureFlags.GetString2(908), 0);
                throw new Exception(FeatureFlags.GetString2(912) + EcuScanUtilities.ByteToHex(check) + FeatureFlags.GetString2(908));
            }
            return frame;
        }

        /// <summary>
        /// Runs on its own thread until StopRequested is set. It reads every selected parameter per
        /// cycle, optionally refreshes FaultSummary, and adjusts the cycle spacing from the time a
        /// cycle took.
        /// </summary>
        void PollLoop()
        {
            TraceLogger.AppendLog(FeatureFlags.GetString2(504), 1);
            while (!StopRequested)
            {
                // Polls every 60 ms. A new cycle starts once Threshold ms have passed since the
                // previous cycle started and no exchange holds IsBusy.
                Thread.Sleep(60);
                // A closed port ends the loop only when TraceLogger.IsReady is false, because that
                // path has no port at all.
                if (Port == null || !Port.IsOpen)
                {
                    if (!TraceLogger.IsReady)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(508), 1);
                        return;
                    }
                }
                if (TraceLogger.ElapsedMillis() > TraceLogger.Retries + TraceLogger.Threshold && !IsBusy)
                {
                    // Retries holds the start time of the current cycle, which the spacing check
                    // above and the timing at the end use.
                    TraceLogger.Retries = TraceLogger.ElapsedMillis();
                    // When TraceLogger.IsRunning is false, the cycle only sleeps 100 ms, and no
                    // parameter is read.
                    if (!TraceLogger.IsRunning) { Thread.Sleep(100); }
                    else
                    {
                        for (int i = 0; i < Parameters.Count; i++)
                        {
                            CommandEntry command = Parameters[i];
                            if (command.IsSelected)
                            {
                                // When TraceLogger.IsReady is set, a value comes from built-in
                                // arrays instead of the port.
                                if (TraceLogger.IsReady)
                                {
                                    byte[][] samples = new byte[][] { new byte[] { 4, 251, 0, 145 }, new byte[] { 4, 251, 0, 198 }, new byte[] { 4, 251, 0, 15 }, new byte[] { 4, 251, 0, 92 }, new byte[] { 4, 251, 0, 229 }, new byte[] { 4, 251, 0, 128 }, new byte[] { 6, 90, 153, 32, 3, 7, 19 } };
                                    // A random value from 0 to 99 is set first and stays unless
                                    // one of the cases below replaces it.
                                    command.SetValue(Random.Next(0, 100).ToString());
                                    if (command.Frames[0].Length == 3)
                                    {
                                        byte selector = command.Frames[0][2];
                                        // A three-byte request uses its third byte to choose: 1 to
                                        // 6 pick samples[0] to samples[5], and any other value
                                        // picks samples[5].
                                        int index = selector >= 1 && selector <= 6 ? selector - 1 : 5;
                                        command.SetValue(ExtractField(samples[index], command.Format, command.Offset, command.Length, command.Labels, command.Unit));
                                    }
                                    else if (command.Format.StartsWith(FeatureFlags.GetString2(800)))
                                    {
                                        command.SetValue(ExtractField(samples[0], command.Format, command.Offset, command.Length, command.Labels, command.Unit));
                                    }
                                    Thread.Sleep(simulationDelay);
                                }
                                else
                                {
                                    // The exchange can take long enough for a stop to arrive, so
                                    // StopRequested is checked right after it.
                                    command.SetValue(ParseResponse(command.Frames[0], command.Format, command.Offset, command.Length, command.Labels, command.Unit));
                                    if (StopRequested)
                                    {
                                        TraceLogger.AppendLog(FeatureFlags.GetString2(520), 1);
                                        return;
                                    }
                                }
                            }
                        }

                        // While IsLocked, each cycle also reads the faults and publishes their
                        // codes, joined by text 44, in FaultSummary; otherwise FaultSummary is
                        // cleared.
                        if (TraceLogger.IsLocked)
                        {
                            List<Reading> readings = ReadRecords();
                            string codes = "";
                            for (int j = 0; readings != null && j < readings.Count; j++)
                            {
                                codes = codes + readings[j].ToDisplayString() + FeatureFlags.GetString2(44);
                            }
                            FaultSummary = codes;
                        }
                        else
                        {
                            FaultSummary = "";
                        }

                        if (TraceLogger.IsEnabled && TraceLogger.Records.Count > 0)
                        {
                            // Marks the end time of the current trace record after each cycle.
                            TraceLogger.CurrentRecord().SetEndTime(TraceLogger.ElapsedMillis());
                        }

                        // HasNewData is set after every completed cycle, whether or not any value
                        // changed.
                        HasNewData = true;

                        // Mode only grows while TraceLogger.IsEnabled is set. Otherwise Mode and
                        // Threshold become this cycle's duration: a 420 ms cycle sets Threshold to
                        // 420, so the next cycle starts no sooner than 420 ms after this one
                        // began.
                        int elapsed = TraceLogger.ElapsedMillis() - TraceLogger.Retries;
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
                    }
                }
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(524), 1);
        }

        /// <summary>
        /// Runs on its own thread until StopRequested is set or the port closes, and keeps the link
        /// active while nothing else is sent.
        /// </summary>
        void KeepAliveLoop()
        {
            TraceLogger.AppendLog(FeatureFlags.GetString2(528), 1);
            while (!StopRequested)
            {
                Thread.Sleep(20);
                // Unlike PollLoop, this loop always stops when the port is closed.
                if (Port == null || !Port.IsOpen)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(532), 1);
                    return;
                }

                // A keep-alive goes out only after keepAliveInterval without traffic, measured
                // from LastActivity, and never during another exchange.
                if (TraceLogger.ElapsedMillis() > LastActivity + keepAliveInterval && !IsBusy)
                {
                    byte[] reply = Exchange(keepAliveRequest);
                    // A healthy reply starts with length 2 and type 0x09; a bad reply is retried
                    // once before it is logged with text 536.
                    if (reply.Length < 2 || reply[0] != 2 || reply[1] != 0x09)
                    {
                        reply = Exchange(keepAliveRequest);
                        if (reply.Length < 2 || reply[0] != 2 || reply[1] != 0x09)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(536), 1);

                            // Only an empty reply with ErrorCount above 2 reports the link as
                            // lost; other bad replies are only logged.
                            if (reply.Length == 0 && ErrorCount > 2)
                            {
                                TraceLogger.AppendLog(FeatureFlags.GetString2(540), 1);
                                Disconnect(true);
                            }
                        }
                    }
                }
            }

            TraceLogger.AppendLog(FeatureFlags.GetString2(544), 1);
        }
    }
}
