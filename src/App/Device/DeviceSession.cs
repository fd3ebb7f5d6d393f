/*
 * Runs a diagnostic session with one control module over a serial port. The module is woken by
 * clocking its address out as timed break and idle line states, and its five-byte identification
 * reply is checked. After that, requests and replies are exchanged as length-prefixed blocks, with
 * echo and checksum checks. RunSession does the connection work and, for a live session, starts
 * PollLoop, which reads the selected values and faults each cycle, and KeepAliveLoop, which sends
 * a keep-alive request when the line goes quiet. Both loops share LastActivity, IsBusy, ErrorCount
 * and StopRequested with Exchange and SendRequest. Timing, command frames, checksum rules and the
 * fault parser are chosen by comparing ModuleID with fixed strings, and while TraceLogger.IsReady
 * no port is used and replies come from fixed arrays and fields.
 */
using System;
using System.Collections;
using System.IO.Ports;
using Localization;
using Protocol2;
using Sessions2;
using EcuDiagnostics.Support;
using App.Diagnostics2;
using Preferences;
using Scanning;
using System.Threading;
using Core;
using System.Collections.Generic;
using Devices;
using Resources2;

namespace App.Device
{
    public sealed class DeviceSession : SessionBase
    {
        private int auxTimeout;

        private int auxDelay;

        /// <summary>
        /// Read timeout in ms for the identification reply that follows the address pattern. It is
        /// 2050 from the constructor, and RunSession sets the same value again for module 2560.
        /// </summary>
        private int initReadTimeout;

        /// <summary>
        /// Minimum gap in ms between LastActivity and the next byte written, kept by busy-waiting
        /// in WriteEchoedByte and WriteRequestByte. At 0, bytes go out back to back; RunSession
        /// sets 5, 10 or 20 depending on the module.
        /// </summary>
        private int byteInterval;

        /// <summary>
        /// Pause in ms after each value is set in PollLoop's branch that runs without the port.
        /// </summary>
        private int simulationDelay;

        /// <summary>
        /// Minimum time in ms between LastActivity and the first byte of a new request. SendRequest
        /// sleeps in 1 ms steps until that time has passed.
        /// </summary>
        private int requestInterval;

        /// <summary>
        /// Idle time in ms after which KeepAliveLoop sends keepAliveCommand. It also sets the
        /// port's read timeout after a wake-up, as this value minus 20: for example, 150 gives 130
        /// ms and 320 gives 300 ms.
        /// </summary>
        private int keepAliveInterval;

        /// <summary>
        /// Request that KeepAliveLoop sends when the line is idle and that Exchange sends to fetch
        /// each further block of a multi-block reply. RunSession and Reinitialize load it from
        /// string 2564 for modules 2548 and 2560.
        /// </summary>
        private byte[] keepAliveCommand;

        /// <summary>
        /// Reply that ReadFrameItems and the fallback path of ReadRecords use instead of the port
        /// while TraceLogger.IsReady. Reset replaces it with the header-only reply {2, 252}, which
        /// holds no fault entries.
        /// </summary>
        private byte[] frameResponse;

        /// <summary>
        /// Like frameResponse, this field and the extended, switch, bit and triple fields below are
        /// the replies their matching readers parse while TraceLogger.IsReady, in place of an
        /// exchange with readFaultsCommand.
        /// </summary>
        private byte[] digitalResponse;

        private byte[] extendedResponse;

        private byte[] switchResponse;

        private byte[] bitResponse;

        private byte[] tripleResponse;

        /// <summary>
        /// Request whose reply every fault reader parses when the port is used. ReadFrameItems may
        /// send it up to 10 times in one call.
        /// </summary>
        private byte[] readFaultsCommand;

        /// <summary>
        /// Request that Reset sends to clear faults. A reply whose second byte is not 9 is only
        /// logged, not treated as an error.
        /// </summary>
        private byte[] clearFaultsCommand;

        /// <summary>
        /// When true, ReadResponse leaves the last data byte out of the sum it compares with the
        /// check byte. RunSession and Reinitialize set it for modules 2548 and 2560 before sending
        /// their two setup requests.
        /// </summary>
        private bool skipLastChecksumByte;

        /// <summary>
        /// Counts Reinitialize calls. Once it passes 5, Reinitialize returns false at once, and
        /// from 2 upward it changes the timing for modules 4188 and 4192.
        /// </summary>
        private int reconnectAttempts;

        /// <summary>
        /// Category names indexed by the low five bits of a fault's status byte, giving an index
        /// from 0 to 31. An index past the end of the array falls back to localized text 764.
        /// </summary>
        private string[] faultTypeNames;

        private byte[] bitMasks;

        /// <summary>
        /// For channel i, from 0 to 9, ReadBitChannels reads bytes 2 + firstOffsets[i], 2 +
        /// secondOffsets[i] and 2 + thirdOffsets[i] of the reply. The first of these gives status
        /// bit 1, the second bit 2 and the third bit 4.
        /// </summary>
        private int[] firstOffsets;

        private int[] secondOffsets;

        private int[] thirdOffsets;

        /// <summary>
        /// Prefix of each logged sent-byte entry. An entry is built as prefix, the LastActivity
        /// time, sendLogSeparator, then the byte in hex.
        /// </summary>
        private string sendLogPrefix;

        private string sendLogSeparator;

        private string spareText;

        private string echoLogSeparator;

        /// <summary>
        /// Message of the exception WriteEchoedByte throws when the echoed byte differs from the
        /// byte written. SendRequest and the wake-up code catch it like any other failure.
        /// </summary>
        private string echoErrorMessage;

        /// <summary>
        /// Prefix of the log line ReadResponse writes with each received block in hex.
        /// </summary>
        private string receiveLogPrefix;

        /// <summary>
        /// Passes the address and both command lists to the base class, then fills the fixed bit
        /// tables and the default wake-up timing. Everything else that differs per module is set
        /// later, in RunSession.
        /// </summary>
        public DeviceSession(byte address, List<CommandEntry> identification, List<CommandEntry> parameters) : base(address, identification, parameters)
        {
            // ReadBitChannels' tables, as App.Protocol.DeviceSession's bitMasks, activeOffsets,
            // storedOffsets and pendingOffsets for the same reply (ParseIndexedInputs).
            this.bitMasks = new byte[] { 1, 2, 4, 8, 16, 32, 64, 128 };
            // Worked example for channel 1: the bytes read are 2+1=3, 2+5=7 and 2+33=35. The
            // largest offset is 57, so ReadBitChannels needs a reply of at least 60 bytes before
            // it reads any channel.
            this.firstOffsets = new int[] { 0, 1, 3, 4, 6, 7, 9, 10, 12, 13 };
            this.secondOffsets = new int[] { 2, 5, 8, 11, 14, 17, 20, 23, 26, 29 };
            this.thirdOffsets = new int[] { 30, 33, 36, 39, 42, 45, 48, 51, 54, 57 };
            // The wake-up timing every module starts with (RunSession sets it per module): that of
            // 2560, the one module whose reply wait and keep-alive period are both given.
            this.initReadTimeout = 2050;
            this.keepAliveInterval = 150;
        }

        /// <summary>
        /// Runs the whole connection. It resets ErrorCount, waits where needed, opens the port,
        /// wakes the module with up to six tries, loads the per-module commands, then does the work
        /// the State asks for. For a live session it starts the keep-alive and poll threads and
        /// fills in the reply values. Every failure leaves through the single catch at the end,
        /// which maps the exception message to LastError and calls Disconnect.
        /// </summary>
        public override void RunSession()
        {
            try
            {
                // SendRequest only reconnects once ErrorCount is above 1, so it starts each
                // session at zero and failures left over from an earlier session cannot trigger a
                // reconnect early.
                this.ErrorCount = 0;
                if (this.State == ConnectionState.Live)
                {
                    // Live sessions wait 0.5 s first, in 100 ms steps. TraceLogger.IsDirty is
                    // checked on each step; when it is set, the exception with message 144 ends
                    // the run, and the catch treats that as a cancel.
                    for (int i = 0; i < 5; i++)
                    {
                        if (TraceLogger.IsDirty)
                        {
                            throw new Exception(FeatureFlags.GetString2(144));
                        }
                        Thread.Sleep(100);
                    }
                }
                // Branch that uses no port. It waits 2 s (20 steps of 100 ms, with the same
                // IsDirty check), sets a fixed identifier and fills each reply value from fixed
                // data. It then starts only PollLoop, with no keep-alive thread, and reports the
                // connection.
                if (TraceLogger.IsReady)
                {
                    byte[][] cannedReplies = new byte[][]
                    {
                        new byte[]
                        {
                            26,
                            246,
                            95,
                            68,
                            53,
                            104,
                            95,
                            95,
                            65,
                            56,
                            95,
                            95,
                            65,
                            48,
                            52,
                            54,
                            52,
                            55,
                            51,
                            57,
                            56,
                            52,
                            51,
                            50,
                            57,
                            54
                        },
                        new byte[]
                        {
                            26,
                            246,
                            95,
                            68,
                            53,
                            109,
                            95,
                            95,
                            65,
                            68,
                            95,
                            95,
                            66,
                            48,
                            52,
                            54,
                            53,
                            51,
                            52,
                            55,
                            48,
                            52,
                            51,
                            57,
                            57,
                            55,
                            69
                        },
                        new byte[]
                        {
                            14,
                            246,
                            20,
                            7,
                            3,
                            22,
                            16,
                            16,
                            6,
                            0,
                            81,
                            113,
                            24,
                            22,
                            78
                        }
                    };
                    for (int j = 0; j < 20; j++)
                    {
                        if (TraceLogger.IsDirty)
                        {
                            throw new Exception(FeatureFlags.GetString2(144));
                        }
                        Thread.Sleep(100);
                    }
                    TraceLogger.AppendLog(FeatureFlags.GetString2(148), 1);
                    // The identifier comes from string 4184 rather than from a wake-up reply, and
                    // entries that read the identifier parse it below.
                    this.EcuIdentifier = FeatureFlags.GetString2(4184);
                    for (int k = 0; k < this.ReplyCommands.Count; k++)
                    {
                        CommandEntry entry = this.ReplyCommands[k];
                        // An entry whose first frame starts with byte 0 reads the identifier. Its
                        // value is cut from the bytes of string 2544 followed by EcuIdentifier,
                        // both decoded from hex.
                        if (entry.Frames[0][0] == 0)
                        {
                            entry.SetValue(this.ExtractField(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2544) + this.EcuIdentifier), entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                        }
                        else if (this.ModuleID == FeatureFlags.GetString2(2548))
                        {
                            // Module 2548 parses its entries from the bytes of string 2552; every
                            // other module uses the third fixed array below.
                            entry.SetValue(this.ExtractField(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2552)), entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                        }
                        else
                        {
                            entry.SetValue(this.ExtractField(cannedReplies[2], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                        }
                    }
                    // StopRequested is cleared before PollLoop starts; otherwise the loop would
                    // see the flag from an earlier Disconnect and exit on its first pass.
                    this.StopRequested = false;
                    this.IsConnected = true;
                    new Thread(new ThreadStart(this.PollLoop))
                    {
                        Priority = ThreadPriority.Highest
                    }.Start();
                    this.OnConnected();
                    // This throw leaves RunSession through the catch below. There, LastError
                    // becomes string 876, and Disconnect gets error=false and cancelled=false.
                    // While IsReady stays true, that call only writes a log line, so PollLoop
                    // keeps running.
                    throw new Exception(FeatureFlags.GetString2(164));
                }
                // Port choices 4 and 5 run DeviceLink2.RunSerialHandshake before the port opens.
                // Both add a 0.5 s pause after it, and choice 5 also waits 2.5 s before and 3.5 s
                // after, each wait able to be cut short by IsDirty.
                if (AppSettings.PortIndex() == 4 || AppSettings.PortIndex() == 5)
                {
                    if (AppSettings.PortIndex() == 5)
                    {
                        for (int l = 0; l < 25; l++)
                        {
                            if (TraceLogger.IsDirty)
                            {
                                throw new Exception(FeatureFlags.GetString2(144));
                            }
                            Thread.Sleep(100);
                        }
                    }
                    DeviceLink2.RunSerialHandshake();
                    Thread.Sleep(500);
                    if (AppSettings.PortIndex() == 5)
                    {
                        for (int m = 0; m < 35; m++)
                        {
                            if (TraceLogger.IsDirty)
                            {
                                throw new Exception(FeatureFlags.GetString2(144));
                            }
                            Thread.Sleep(100);
                        }
                    }
                }
                try
                {
                    // Modules 4188 and 4192 run at 9600 baud; every other module runs at 4800. All
                    // use 8 data bits, no parity and one stop bit.
                    if (this.ModuleID == FeatureFlags.GetString2(4188) || this.ModuleID == FeatureFlags.GetString2(4192))
                    {
                        this.Port = new SerialPort(AppSettings.PortName(), 9600, Parity.None, 8, StopBits.One);
                    }
                    else
                    {
                        this.Port = new SerialPort(AppSettings.PortName(), 4800, Parity.None, 8, StopBits.One);
                    }
                    // Writes go out one byte at a time through WriteEchoedByte and
                    // WriteRequestByte. The 5 s write timeout bounds how long a blocked write can
                    // stall the session.
                    this.Port.WriteBufferSize = 2;
                    this.Port.WriteTimeout = 5000;
                    // Not set: Mono's SerialPort throws NotImplementedException for ReceivedBytesThreshold, and no DataReceived handler uses it.
                    this.Port.Handshake = System.IO.Ports.Handshake.None;
                    this.Port.Open();
                    TraceLogger.AppendLog(FeatureFlags.GetString2(172), 1);
                }
                catch (Exception ex)
                {
                    // The exception's own text is kept in LastError. The outer catch does not
                    // overwrite it for message 268, and it passes error=false to Disconnect.
                    this.LastError = ex.Message;
                    TraceLogger.AppendLog(ex.Message, 1);
                    throw new Exception(FeatureFlags.GetString2(268));
                }
                if (TraceLogger.IsDirty)
                {
                    throw new Exception(FeatureFlags.GetString2(144));
                }
                // Per-module timing. Modules not listed keep the constructor's 2050 ms and 150 ms
                // values and leave byteInterval and requestInterval at 0. For example, module 4192
                // spaces bytes 10 ms apart, waits 80 ms before each request and sends a keep-alive
                // after 320 ms of quiet.
                if (this.ModuleID == FeatureFlags.GetString2(2560))
                {
                    this.initReadTimeout = 2050;
                    this.keepAliveInterval = 150;
                }
                else if (this.ModuleID == FeatureFlags.GetString2(4196))
                {
                    this.byteInterval = 5;
                    this.keepAliveInterval = 180;
                }
                else if (this.ModuleID == FeatureFlags.GetString2(4188))
                {
                    this.byteInterval = 10;
                    this.keepAliveInterval = 320;
                    this.requestInterval = 10;
                }
                else if (this.ModuleID == FeatureFlags.GetString2(4192))
                {
                    this.byteInterval = 10;
                    this.keepAliveInterval = 320;
                    this.requestInterval = 80;
                }
                // Wake-up state. attemptsLeft counts down from 6, so try k runs with attemptsLeft
                // = 7 - k. bitPeriod is the length of each address step in ms, and coarseWait is
                // how much of that step is spent sleeping rather than spinning.
                int attemptsLeft = 6;
                int coarseWait = 130;
                int bitPeriod = 200;
                while (attemptsLeft > 0)
                {
                    try
                    {
                        // BitArray holds the 8 bits of Address, with index 0 being the least
                        // significant bit.
                        BitArray addressBits = new BitArray(new byte[]
                        {
                            this.Address
                        });
                        // LastActivity serves here as the start time of the current address step.
                        this.LastActivity = TraceLogger.ElapsedMillis();
                        // A 1 ms read timeout keeps the ReadExisting below, which discards
                        // whatever arrived during the address pattern, from waiting; its exception
                        // is swallowed.
                        this.Port.ReadTimeout = 1;
                        TraceLogger.AppendLog(FeatureFlags.GetString2(848) + EcuScanUtilities.ByteToHex(this.Address) + FeatureFlags.GetString2(852), 1);
                        // Bit-bangs Address onto the line at a slow fixed rate. Pass -1 holds
                        // break for the start bit, then BitArray yields the address least
                        // significant bit first; a 0 bit is sent as break. With the first-try
                        // period of 200 ms, the nine steps take about 9 × 200 = 1800 ms.
                        for (int n = -1; n < addressBits.Length; n++)
                        {
                            if (n == -1)
                            {
                                this.Port.RtsEnable = true;
                                this.Port.BreakState = true;
                            }
                            else
                            {
                                this.Port.RtsEnable = !addressBits[n];
                                this.Port.BreakState = !addressBits[n];
                            }
                            // Each step sleeps in 10 ms slices until 130 ms have passed, then
                            // spins until bitPeriod is reached. The spin gives a sharper edge than
                            // Sleep alone without burning CPU for the whole step.
                            while (this.LastActivity + coarseWait > TraceLogger.ElapsedMillis())
                            {
                                Thread.Sleep(10);
                            }
                            while (this.LastActivity + bitPeriod > TraceLogger.ElapsedMillis())
                            {
                            }
                            // Each step is timed from the end of the previous one, so any
                            // overshoot of the spin adds up across the nine steps.
                            this.LastActivity = TraceLogger.ElapsedMillis();
                        }
                        // After the last address bit the line is released, so the module sees an
                        // idle line while it answers.
                        this.Port.RtsEnable = false;
                        this.Port.BreakState = false;
                        try
                        {
                            this.Port.ReadExisting();
                        }
                        catch (Exception)
                        {
                        }
                        // The identification reply gets initReadTimeout, 2050 ms unless changed. A
                        // missing byte throws TimeoutException, which counts as a failed try.
                        this.Port.ReadTimeout = this.initReadTimeout;
                        this.LastActivity = TraceLogger.ElapsedMillis();
                        TraceLogger.AppendLog(FeatureFlags.GetString2(856), 1);
                        // checksum is the sum, modulo 256, of the lead byte and the four
                        // identification bytes. Only the low 7 bits are compared with the check
                        // byte. Example: 85+1+2+3+4 = 95, so a check byte of 95 or of 95+128 = 223
                        // passes.
                        byte checksum = 0;
                        byte leadByte = (byte)this.Port.ReadByte();
                        TraceLogger.AppendLog(FeatureFlags.GetString2(4200) + EcuScanUtilities.ByteToHex(leadByte), 0);
                        checksum += leadByte;
                        // The lead byte must be 85 (0x55); any other value throws message 864, and
                        // the try fails.
                        if (leadByte != 85)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(860), 1);
                            throw new Exception(FeatureFlags.GetString2(864));
                        }
                        byte id1 = (byte)this.Port.ReadByte();
                        TraceLogger.AppendLog(FeatureFlags.GetString2(4204) + EcuScanUtilities.ByteToHex(id1), 0);
                        checksum += id1;
                        byte id2 = (byte)this.Port.ReadByte();
                        TraceLogger.AppendLog(FeatureFlags.GetString2(4208) + EcuScanUtilities.ByteToHex(id2), 0);
                        checksum += id2;
                        byte id3 = (byte)this.Port.ReadByte();
                        TraceLogger.AppendLog(FeatureFlags.GetString2(4212) + EcuScanUtilities.ByteToHex(id3), 0);
                        checksum += id3;
                        byte id4 = (byte)this.Port.ReadByte();
                        TraceLogger.AppendLog(FeatureFlags.GetString2(4216) + EcuScanUtilities.ByteToHex(id4), 0);
                        checksum += id4;
                        byte checkByte = (byte)this.Port.ReadByte();
                        TraceLogger.AppendLog(FeatureFlags.GetString2(4220) + EcuScanUtilities.ByteToHex(checkByte), 0);
                        // The check byte is kept with its top bit for the identifier string; only
                        // the comparison below masks it.
                        byte rawCheckByte = checkByte;
                        checkByte &= 127;
                        checksum &= 127;
                        if (checkByte != checksum)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(868), 1);
                            throw new Exception(FeatureFlags.GetString2(872));
                        }
                        // EcuIdentifier is the hex of five bytes: the four identification bytes
                        // and the unmasked check byte. The lead byte 85 is not part of it.
                        this.EcuIdentifier = EcuScanUtilities.BytesToHex(new byte[]
                        {
                            id1,
                            id2,
                            id3,
                            id4,
                            rawCheckByte
                        });
                        TraceLogger.AppendLog(FeatureFlags.GetString2(276) + this.EcuIdentifier, 0);
                        // The reply to the identification is the second identification byte with
                        // every bit inverted. For example, 0x8A becomes 0x75. WriteEchoedByte
                        // sends it and checks its echo.
                        byte complement = id2;
                        complement ^= byte.MaxValue;
                        this.LastActivity = TraceLogger.ElapsedMillis();
                        // Module 4196 uses a 20 ms byte gap for this one byte, and the gap goes
                        // back to 5 ms straight after.
                        if (this.ModuleID == FeatureFlags.GetString2(4196))
                        {
                            this.byteInterval = 20;
                        }
                        // On the last try (attemptsLeft == 1) the complement is not sent. The protocol
                        // named by string 2560 never sends it.
                        if (this.ModuleID != FeatureFlags.GetString2(2560) && attemptsLeft > 1)
                        {
                            TraceLogger.AppendLog(this.WriteEchoedByte(complement), 0);
                        }
                        if (this.ModuleID == FeatureFlags.GetString2(4196))
                        {
                            this.byteInterval = 5;
                        }
                        // How the answer to the complement is read depends on the try. Tries 1 to
                        // 3 read a full block with the 2050 ms timeout still set. Try 4 reads one
                        // byte, and if that byte is missing the whole try fails. Try 5 gives
                        // ReadResponse 180 ms and try 6 gives it 60 ms. A ReadResponse failure is
                        // only logged.
                        if (this.ModuleID != FeatureFlags.GetString2(2560) && attemptsLeft > 0)
                        {
                            if (attemptsLeft == 3)
                            {
                                byte replyByte = (byte)this.Port.ReadByte();
                                TraceLogger.AppendLog(FeatureFlags.GetString2(500) + EcuScanUtilities.ByteToHex(replyByte), 0);
                            }
                            else
                            {
                                if (attemptsLeft == 2)
                                {
                                    this.Port.ReadTimeout = 180;
                                }
                                else if (attemptsLeft == 1)
                                {
                                    this.Port.ReadTimeout = 60;
                                }
                                try
                                {
                                    this.ReadResponse();
                                }
                                catch (Exception)
                                {
                                    TraceLogger.AppendLog(FeatureFlags.GetString2(4224), 0);
                                }
                            }
                        }
                        // Read timeout for normal traffic is set 20 ms under the keep-alive
                        // period. Example: 150 gives 130 ms.
                        this.Port.ReadTimeout = this.keepAliveInterval - 20;
                        attemptsLeft = 0;
                    }
                    catch (Exception)
                    {
                        // Releases the break in case the exception struck while the line was held
                        // in break.
                        this.Port.BreakState = false;
                        // Only live-data sessions retry the wake-up. Fault reading and clearing
                        // force attemptsLeft to 1, so the decrement reaches 0 and the first failure ends
                        // Run.
                        if (this.State != ConnectionState.Live)
                        {
                            attemptsLeft = 1;
                        }
                        attemptsLeft--;
                        if (attemptsLeft == 0)
                        {
                            throw new Exception(FeatureFlags.GetString2(164));
                        }
                        if (TraceLogger.IsDirty)
                        {
                            throw new Exception(FeatureFlags.GetString2(144));
                        }
                        // Waits 2.5 s between tries so the module can return to idle; IsDirty can
                        // cut the wait short.
                        for (int num4 = 0; num4 < 25; num4++)
                        {
                            if (TraceLogger.IsDirty)
                            {
                                throw new Exception(FeatureFlags.GetString2(144));
                            }
                            Thread.Sleep(100);
                        }
                        // Each retry uses a slightly different step length: tries 2 to 6 use 198,
                        // 196, 202, 198 and 199 ms. This spreads the tries over nearby timings.
                        if (attemptsLeft == 5)
                        {
                            bitPeriod = 198;
                        }
                        else if (attemptsLeft == 4)
                        {
                            bitPeriod = 196;
                        }
                        else if (attemptsLeft == 3)
                        {
                            bitPeriod = 202;
                        }
                        else if (attemptsLeft == 2)
                        {
                            bitPeriod = 198;
                        }
                        else if (attemptsLeft == 1)
                        {
                            coarseWait = 130;
                            bitPeriod = 199;
                        }
                    }
                }
                // Commands for modules 2548 and 2560 come from strings 2564, 2568 and 2572.
                // skipLastChecksumByte is set before the two setup requests so that their replies
                // are already checked under that rule.
                TraceLogger.AppendLog(FeatureFlags.GetString2(272), 1);
                if (this.ModuleID == FeatureFlags.GetString2(2548) || this.ModuleID == FeatureFlags.GetString2(2560))
                {
                    this.keepAliveCommand = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2564));
                    this.readFaultsCommand = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2568));
                    this.clearFaultsCommand = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2572));
                    this.skipLastChecksumByte = true;
                    this.SendRequest(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(4228)));
                    this.SendRequest(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(4232)));
                }
                // Module 2576 loads its own fault commands and a 100 ms keep-alive period. The
                // port's read timeout was already set from the earlier period, at that value minus
                // 20.
                if (this.ModuleID == FeatureFlags.GetString2(2576))
                {
                    this.readFaultsCommand = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2580));
                    this.clearFaultsCommand = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2584));
                    this.keepAliveInterval = 100;
                }
                // A fault-reading session waits 200 ms, then stores whatever ReadRecords returns,
                // which may be null when the reply is malformed.
                if (this.State == ConnectionState.ReadFaults)
                {
                    Thread.Sleep(200);
                    this.FaultCodes = this.ReadRecords();
                }
                if (this.State == ConnectionState.ClearFaults)
                {
                    Thread.Sleep(100);
                    // Clears, then reads again so that FaultCodes shows what remains afterwards.
                    this.Reset();
                    Thread.Sleep(100);
                    this.FaultCodes = this.ReadRecords();
                }
                // Fault reading and clearing are one-shot: the session closes here without
                // starting either loop.
                if (this.State != ConnectionState.Live)
                {
                    this.Disconnect(false);
                }
                else
                {
                    if (TraceLogger.IsDirty)
                    {
                        throw new Exception(FeatureFlags.GetString2(144));
                    }
                    Thread keepAliveThread = new Thread(new ThreadStart(this.KeepAliveLoop));
                    keepAliveThread.Priority = ThreadPriority.Highest;
                    // StopRequested must be false before either loop starts, or both would exit on
                    // their first pass.
                    this.StopRequested = false;
                    keepAliveThread.Start();
                    new Thread(new ThreadStart(this.PollLoop))
                    {
                        Priority = ThreadPriority.Highest
                    }.Start();
                    // These reads run while both loops are already started. The loops only act
                    // while IsBusy is false, and Exchange clears IsBusy when it finishes.
                    // Identifier entries are cut from EcuIdentifier; the others go out through
                    // ParseResponse.
                    for (int num5 = 0; num5 < this.ReplyCommands.Count; num5++)
                    {
                        CommandEntry entry = this.ReplyCommands[num5];
                        if (entry.Frames[0][0] == 0)
                        {
                            entry.SetValue(this.ExtractField(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2544) + this.EcuIdentifier), entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                        }
                        else
                        {
                            entry.SetValue(this.ParseResponse(entry.Frames[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                        }
                    }
                    this.IsConnected = true;
                    this.OnConnected();
                }
            }
            catch (Exception ex)
            {
                // Maps the three fixed messages: 144 becomes a localized cancel text and 164
                // becomes string 876. For any other message, LastError keeps whatever was set
                // before, such as the port-open error. The error flag is passed to Disconnect only
                // for unexpected exceptions, and the cancel flag only for message 144.
                if (ex.Message == FeatureFlags.GetString2(144))
                {
                    this.LastError = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
                }
                if (ex.Message == FeatureFlags.GetString2(164))
                {
                    this.LastError = FeatureFlags.GetString2(876);
                }
                TraceLogger.AppendLog(ex.Message, 2);
                TraceLogger.AppendLog(FeatureFlags.GetString2(284), 1);
                this.Disconnect(ex.Message != FeatureFlags.GetString2(164) && ex.Message != FeatureFlags.GetString2(268) && ex.Message != FeatureFlags.GetString2(144), ex.Message == FeatureFlags.GetString2(144));
            }
        }

        /// <summary>
        /// SendRequest calls this after its third failure in a row; the result decides between
        /// carrying on and disconnecting.
        /// </summary>
        private bool TryReconnect()
        {
            return this.Reinitialize();
        }

        /// <summary>
        /// Re-runs the wake-up on an open port. It gives up after five attempts in total, since
        /// nothing in this class resets the counter, or if StopRequested is set during the 1.8 s wait.
        /// </summary>
        private bool Reinitialize()
        {
            this.reconnectAttempts++;
            if (this.reconnectAttempts > 5)
            {
                return false;
            }
            for (int i = 0; i < 18; i++)
            {
                if (this.StopRequested)
                {
                    return false;
                }
                Thread.Sleep(100);
            }
            // From the second reconnect on, modules 4188 and 4192 halve their keep-alive period to
            // 160 ms and set their request spacing to 10 or 50 ms. Because this happens before the
            // read timeout is set below, that timeout becomes 140 ms.
            if (this.ModuleID == FeatureFlags.GetString2(4188) && this.reconnectAttempts > 1)
            {
                this.byteInterval = 10;
                this.keepAliveInterval = 160;
                this.requestInterval = 10;
            }
            if (this.ModuleID == FeatureFlags.GetString2(4192) && this.reconnectAttempts > 1)
            {
                this.byteInterval = 10;
                this.keepAliveInterval = 160;
                this.requestInterval = 50;
            }
            try
            {
                BitArray addressBits = new BitArray(new byte[]
                {
                    this.Address
                });
                this.LastActivity = TraceLogger.ElapsedMillis();
                this.Port.ReadTimeout = 1;
                TraceLogger.AppendLog(FeatureFlags.GetString2(848) + EcuScanUtilities.ByteToHex(this.Address) + FeatureFlags.GetString2(852), 1);
                // Same address pattern as in RunSession, but always with 130 ms of sleep and a 200
                // ms step.
                for (int j = -1; j < addressBits.Length; j++)
                {
                    if (j == -1)
                    {
                        this.Port.RtsEnable = true;
                        this.Port.BreakState = true;
                    }
                    else
                    {
                        this.Port.RtsEnable = !addressBits[j];
                        this.Port.BreakState = !addressBits[j];
                    }
                    while (this.LastActivity + 130 > TraceLogger.ElapsedMillis())
                    {
                        Thread.Sleep(10);
                    }
                    while (this.LastActivity + 200 > TraceLogger.ElapsedMillis())
                    {
                    }
                    this.LastActivity = TraceLogger.ElapsedMillis();
                }
                this.Port.RtsEnable = false;
                this.Port.BreakState = false;
                try
                {
                    this.Port.ReadExisting();
                }
                catch (Exception)
                {
                }
                this.Port.ReadTimeout = this.initReadTimeout;
                this.LastActivity = TraceLogger.ElapsedMillis();
                TraceLogger.AppendLog(FeatureFlags.GetString2(856), 1);
                byte checksum = 0;
                byte leadByte = (byte)this.Port.ReadByte();
                checksum += leadByte;
                if (leadByte != 85)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(860), 1);
                    throw new Exception(FeatureFlags.GetString2(864));
                }
                byte id1 = (byte)this.Port.ReadByte();
                checksum += id1;
                byte id2 = (byte)this.Port.ReadByte();
                checksum += id2;
                byte id3 = (byte)this.Port.ReadByte();
                checksum += id3;
                byte id4 = (byte)this.Port.ReadByte();
                checksum += id4;
                byte checksumByte = (byte)this.Port.ReadByte();
                byte checkByte = (byte)(checksumByte & 127);
                checksum &= 127;
                if (checkByte != checksum)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(868), 1);
                    throw new Exception(FeatureFlags.GetString2(872));
                }
                this.EcuIdentifier = EcuScanUtilities.BytesToHex(new byte[]
                {
                    id1,
                    id2,
                    id3,
                    id4,
                    checksumByte
                });
                TraceLogger.AppendLog(FeatureFlags.GetString2(276) + this.EcuIdentifier, 0);
                // Unlike RunSession, the complement is sent on every reconnect except for module
                // 2560; there is no last-try rule here.
                byte complement = id2;
                complement ^= byte.MaxValue;
                this.LastActivity = TraceLogger.ElapsedMillis();
                if (this.ModuleID == FeatureFlags.GetString2(4196))
                {
                    this.byteInterval = 20;
                }
                if (this.ModuleID != FeatureFlags.GetString2(2560))
                {
                    TraceLogger.AppendLog(this.WriteEchoedByte(complement), 0);
                }
                if (this.ModuleID == FeatureFlags.GetString2(4196))
                {
                    this.byteInterval = 5;
                }
                // The answer to the complement gets 185 ms. Modules 2560 and 2548 skip reading it,
                // and a failed read is only logged.
                if (this.ModuleID != FeatureFlags.GetString2(2560) && this.ModuleID != FeatureFlags.GetString2(2548))
                {
                    this.Port.ReadTimeout = 185;
                    try
                    {
                        this.ReadResponse();
                    }
                    catch (Exception)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(4224), 0);
                    }
                }
                this.Port.ReadTimeout = this.keepAliveInterval - 20;
            }
            catch (Exception)
            {
                // The break is released inside its own try, because the port may already be in a
                // state where setting BreakState throws. Returning false makes SendRequest
                // disconnect with an error.
                try
                {
                    this.Port.BreakState = false;
                }
                catch (Exception)
                {
                }
                return false;
            }
            // Setup requests are sent again after each reconnect. They run inside SendRequest's
            // catch, so if they fail they can call TryReconnect again; the limit of five in
            // reconnectAttempts bounds that nesting.
            if (this.ModuleID == FeatureFlags.GetString2(2548) || this.ModuleID == FeatureFlags.GetString2(2560))
            {
                this.keepAliveCommand = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2564));
                this.readFaultsCommand = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2568));
                this.clearFaultsCommand = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2572));
                this.skipLastChecksumByte = true;
                this.SendRequest(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(4228)));
                this.SendRequest(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(4232)));
            }
            // Modules 4188 and 4192 get an extra 300 ms pause on their first two reconnects.
            if (this.ModuleID == FeatureFlags.GetString2(4188) && this.reconnectAttempts < 3)
            {
                Thread.Sleep(300);
            }
            if (this.ModuleID == FeatureFlags.GetString2(4192) && this.reconnectAttempts < 3)
            {
                Thread.Sleep(300);
            }
            return true;
        }

        /// <summary>
        /// StopRequested guards against a second teardown. While TraceLogger.IsReady and the call
        /// is not a cancel, Disconnect only logs and leaves StopRequested, IsConnected and the
        /// threads as they are.
        /// </summary>
        public override void Disconnect(bool error, bool cancelled)
        {
            if (!this.StopRequested)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(288) + (error ? FeatureFlags.GetString2(292) : ""), 1);
                if (!TraceLogger.IsReady || cancelled)
                {
                    // StopRequested goes up first so the worker loops, which check it every 20 and 60
                    // ms, can leave within the 500 ms pause before the port closes.
                    this.StopRequested = true;
                    this.IsConnected = false;
                    Thread.Sleep(500);
                    // The port is closed only if it is open. A close error is logged instead of
                    // thrown, so OnDisconnected below is still raised.
                    if (this.Port != null && this.Port.IsOpen)
                    {
                        try
                        {
                            this.Port.Close();
                            TraceLogger.AppendLog(FeatureFlags.GetString2(128), 1);
                        }
                        catch (Exception ex)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(132) + ex.Message, 1);
                        }
                        TraceLogger.AppendLog(FeatureFlags.GetString2(136), 1);
                        TraceLogger.AppendLog(FeatureFlags.GetString2(44), 1);
                    }
                    // Raised whether or not a port was open, with the cancel flag passed through.
                    this.OnDisconnected(cancelled);
                }
            }
        }

        /// <summary>
        /// Parses a reply of at least 18 bytes whose second byte is 252. Bytes 2 to 9 and bytes 10
        /// to 17 are two 64-bit maps. Each bit set in either map gives one reading. A short reply,
        /// including the empty array Exchange returns on failure, gives null.
        /// </summary>
        public List<Reading> ReadDigitalInputs()
        {
            List<Reading> readings = new List<Reading>();
            byte[] reply;
            if (TraceLogger.IsReady)
            {
                reply = this.digitalResponse;
            }
            else
            {
                reply = this.Exchange(this.readFaultsCommand);
            }
            if (reply.Length < 18 || reply[1] != 252)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                return null;
            }
            // i selects the byte within each map and j selects the bit within that byte.
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if ((reply[2 + i] & this.bitMasks[j]) != 0 || (reply[10 + i] & this.bitMasks[j]) != 0)
                    {
                        try
                        {
                            Reading reading = new Reading();
                            // Codes run from 1 to 64: code = i*8 + j + 1. For example, byte 1 and
                            // bit 2 give code 11.
                            byte code = (byte)(i * 8 + (j + 1));
                            reading.Code = EcuScanUtilities.ByteToHex(code);
                            // Status 1 means the bit is set in the second map, 10 means it is set
                            // in the first, and 11 means both. The three if chains below key their
                            // texts on exactly these values.
                            reading.Status = (byte)(((reply[10 + i] & this.bitMasks[j]) != 0) ? 1 : 0);
                            reading.Status += (byte)(((reply[2 + i] & this.bitMasks[j]) != 0) ? 10 : 0);
                            reading.Count = 32;
                            reading.Category = "";
                            reading.StatusText = "";
                            reading.CountText = "";
                            reading.DisplayCode = "";
                            string statusText = "";
                            if (reading.Status == 1)
                            {
                                statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364));
                            }
                            else if (reading.Status == 10)
                            {
                                statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(656));
                            }
                            else if (reading.Status == 11)
                            {
                                // Status 11 joins both texts with string 32 between them.
                                statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364)) + FeatureFlags.GetString2(32) + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(656));
                            }
                            string detailText = "";
                            if (reading.Status == 1)
                            {
                                detailText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(320));
                            }
                            else if (reading.Status == 10)
                            {
                                detailText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(632));
                            }
                            else if (reading.Status == 11)
                            {
                                detailText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(324));
                            }
                            reading.StatusText = statusText;
                            reading.Details = reading.Details + detailText + FeatureFlags.GetString2(772);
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
        /// Every nonzero byte from index 2 on becomes one reading, with the byte value as its
        /// status. Only the length is checked, not the second byte.
        /// </summary>
        public List<Reading> ReadSwitchStates()
        {
            List<Reading> readings = new List<Reading>();
            byte[] reply;
            if (TraceLogger.IsReady)
            {
                reply = this.switchResponse;
            }
            else
            {
                reply = this.Exchange(this.readFaultsCommand);
            }
            if (reply.Length < 2)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                return null;
            }
            for (int i = 2; i < reply.Length; i++)
            {
                if (reply[i] != 0)
                {
                    try
                    {
                        Reading reading = new Reading();
                        // The code is the byte index minus 1. String 268 is put in front below 10.
                        // For example, index 3 gives the prefix plus "2" and index 12 gives "11".
                        reading.Code = ((i - 1 < 10) ? FeatureFlags.GetString2(268) : "") + (i - 1).ToString();
                        reading.Status = reply[i];
                        reading.Count = 32;
                        reading.Category = "";
                        reading.StatusText = "";
                        reading.CountText = "";
                        reading.DisplayCode = "";
                        // A status of 1 uses text 360; any other nonzero status keeps text 364.
                        string statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364));
                        if (reading.Status == 1)
                        {
                            statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(360));
                        }
                        reading.StatusText = statusText;
                        readings.Add(reading);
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
        /// Parses a reply whose second byte is 175 into up to 80 readings, 10 channels of 8 bits
        /// each. A bit is reported when it is set in the channel's second or third byte, and the
        /// status collects bits 1, 2 and 4 from the three bytes.
        /// </summary>
        public List<Reading> ReadBitChannels()
        {
            List<Reading> readings = new List<Reading>();
            byte[] reply;
            if (TraceLogger.IsReady)
            {
                reply = this.bitResponse;
            }
            else
            {
                reply = this.Exchange(this.readFaultsCommand);
            }
            // A reply from 20 to 59 bytes long passes this check but fails the length test inside
            // the loop, so it yields an empty list rather than null.
            if (reply.Length < 20 || reply[1] != 175)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                return null;
            }
            for (int i = 0; i < this.secondOffsets.Length; i++)
            {
                if (reply.Length > 2 + this.thirdOffsets[this.thirdOffsets.Length - 1])
                {
                    for (int j = 0; j < 8; j++)
                    {
                        if ((reply[2 + this.secondOffsets[i]] & this.bitMasks[j]) != 0 || (reply[2 + this.thirdOffsets[i]] & this.bitMasks[j]) != 0)
                        {
                            try
                            {
                                Reading reading = new Reading();
                                // The code is the channel and the bit number written together in
                                // decimal. For example, channel 3 and bit 4 (j = 3) give "34".
                                reading.Code = i.ToString() + (j + 1).ToString();
                                reading.Status = (byte)(((reply[2 + this.firstOffsets[i]] & this.bitMasks[j]) != 0) ? 1 : 0);
                                reading.Status += (byte)(((reply[2 + this.secondOffsets[i]] & this.bitMasks[j]) != 0) ? 2 : 0);
                                reading.Status += (byte)(((reply[2 + this.thirdOffsets[i]] & this.bitMasks[j]) != 0) ? 4 : 0);
                                reading.Count = 32;
                                reading.Category = "";
                                reading.StatusText = "";
                                reading.CountText = "";
                                reading.DisplayCode = "";
                                string statusText = "";
                                // When several status bits are set, text priority goes to bit 1,
                                // then bit 4, then bit 2. The details text below follows the same
                                // order.
                                if ((reading.Status & 1) == 1)
                                {
                                    statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364));
                                }
                                else if ((reading.Status & 4) == 4)
                                {
                                    statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(656));
                                }
                                else if ((reading.Status & 2) == 2)
                                {
                                    statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(360));
                                }
                                string detailText = "";
                                if ((reading.Status & 1) == 1)
                                {
                                    detailText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(324));
                                }
                                else if ((reading.Status & 4) == 4)
                                {
                                    detailText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(632));
                                }
                                else if ((reading.Status & 2) == 2)
                                {
                                    detailText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(628));
                                }
                                reading.StatusText = statusText;
                                reading.Details = reading.Details + detailText + FeatureFlags.GetString2(772);
                                readings.Add(reading);
                            }
                            catch (Exception)
                            {
                                TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
                            }
                        }
                    }
                }
            }
            return readings;
        }

        /// <summary>
        /// Collects 5-byte entries from up to 10 consecutive replies and keeps the first reading
        /// for each code. The loop runs again while the previous reply was longer than 3 bytes, so
        /// a reply holding no entries ends it. The first check of that condition uses
        /// frameResponse.
        /// </summary>
        public List<Reading> ReadFrameItems()
        {
            List<Reading> readings = new List<Reading>();
            byte[] reply = this.frameResponse;
            int readsLeft = 10;
            while (reply.Length > 3 && readsLeft > 0)
            {
                if (TraceLogger.IsReady)
                {
                    reply = this.frameResponse;
                }
                else
                {
                    reply = this.Exchange(this.readFaultsCommand);
                }
                // Only a short reply to the first read returns null. After that, a short reply
                // only ends the loop.
                if (reply.Length < 2)
                {
                    if (readsLeft == 10)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                        return null;
                    }
                }
                else
                {
                    // Each entry is 5 bytes: code, status, two bytes not read, then count.
                    // Example: a 12-byte reply gives entries at 2 and 7, since 7 <= 12 - 5.
                    for (int i = 2; i <= reply.Length - 5; i += 5)
                    {
                        try
                        {
                            Reading reading = new Reading();
                            reading.Code = EcuScanUtilities.BytesToHex(new byte[]
                            {
                                reply[i]
                            }).Replace(FeatureFlags.GetString2(44), "");
                            reading.Status = reply[i + 1];
                            reading.Count = reply[i + 4];
                            reading.Category = "";
                            reading.StatusText = "";
                            reading.CountText = "";
                            reading.DisplayCode = EcuScanUtilities.BytesToHex(new byte[]
                            {
                                reply[i]
                            }).Replace(FeatureFlags.GetString2(44), "");
                            string category = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(764));
                            // The low five bits of status pick the category, and bits 128, 64 and
                            // 32 each add a text to the status. Texts after the first are joined
                            // with string 780.
                            if ((int)(reading.Status & 31) < this.faultTypeNames.Length)
                            {
                                category = this.faultTypeNames[(int)(reading.Status & 31)];
                            }
                            reading.Category = category;
                            reading.Details = reading.Details + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(768)) + FeatureFlags.GetString2(44) + category + FeatureFlags.GetString2(772);
                            string statusText = "";
                            if ((reading.Status & 128) != 0)
                            {
                                statusText += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(776));
                            }
                            if ((reading.Status & 64) != 0)
                            {
                                statusText = statusText + ((statusText.Length > 0) ? FeatureFlags.GetString2(780) : "") + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(784));
                            }
                            if ((reading.Status & 32) != 0)
                            {
                                statusText = statusText + ((statusText.Length > 0) ? FeatureFlags.GetString2(780) : "") + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364));
                            }
                            reading.StatusText = statusText;
                            reading.Details = reading.Details + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(788)) + FeatureFlags.GetString2(44) + statusText + FeatureFlags.GetString2(772);
                            reading.Details = reading.Details + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(792)) + FeatureFlags.GetString2(44) + reading.Count.ToString() + FeatureFlags.GetString2(772);
                            reading.CountText = (reading.Count.ToString() ?? "");
                            // A code already read from an earlier reply is skipped, so repeated
                            // replies do not double the list.
                            bool alreadyListed = false;
                            foreach (Reading existing in readings)
                            {
                                if (existing.Code == reading.Code)
                                {
                                    alreadyListed = true;
                                    break;
                                }
                            }
                            if (!alreadyListed)
                            {
                                readings.Add(reading);
                            }
                        }
                        catch (Exception)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
                        }
                    }
                }
                readsLeft--;
            }
            return readings;
        }

        /// <summary>
        /// Parses 3-byte entries (code, status, count) from index 2 of a reply whose second byte is
        /// 252. Status is decoded as in ReadFrameItems, but repeated codes are not filtered.
        /// </summary>
        public List<Reading> ReadTripleItems()
        {
            List<Reading> readings = new List<Reading>();
            byte[] reply;
            if (TraceLogger.IsReady)
            {
                reply = this.tripleResponse;
            }
            else
            {
                reply = this.Exchange(this.readFaultsCommand);
            }
            if (reply.Length < 2 || reply[1] != 252)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                return null;
            }
            // i < Length - 2 keeps i + 2 inside the array. Example: an 8-byte reply gives entries
            // at 2 and 5.
            for (int i = 2; i < reply.Length - 2; i += 3)
            {
                try
                {
                    Reading reading = new Reading();
                    reading.Code = EcuScanUtilities.BytesToHex(new byte[]
                    {
                        reply[i]
                    }).Replace(FeatureFlags.GetString2(44), "");
                    reading.Status = reply[i + 1];
                    reading.Count = reply[i + 2];
                    reading.Category = "";
                    reading.StatusText = "";
                    reading.CountText = "";
                    reading.DisplayCode = EcuScanUtilities.BytesToHex(new byte[]
                    {
                        reply[i]
                    }).Replace(FeatureFlags.GetString2(44), "");
                    string category = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(764));
                    if ((int)(reading.Status & 31) < this.faultTypeNames.Length)
                    {
                        category = this.faultTypeNames[(int)(reading.Status & 31)];
                    }
                    reading.Category = category;
                    reading.Details = reading.Details + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(768)) + FeatureFlags.GetString2(44) + category + FeatureFlags.GetString2(772);
                    string statusText = "";
                    if ((reading.Status & 128) != 0)
                    {
                        statusText += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(776));
                    }
                    if ((reading.Status & 64) != 0)
                    {
                        statusText = statusText + ((statusText.Length > 0) ? FeatureFlags.GetString2(780) : "") + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(784));
                    }
                    if ((reading.Status & 32) != 0)
                    {
                        statusText = statusText + ((statusText.Length > 0) ? FeatureFlags.GetString2(780) : "") + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364));
                    }
                    reading.StatusText = statusText;
                    reading.Details = reading.Details + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(788)) + FeatureFlags.GetString2(44) + statusText + FeatureFlags.GetString2(772);
                    reading.Details = reading.Details + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(792)) + FeatureFlags.GetString2(44) + reading.Count.ToString() + FeatureFlags.GetString2(772);
                    reading.CountText = (reading.Count.ToString() ?? "");
                    readings.Add(reading);
                }
                catch (Exception)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
                }
            }
            return readings;
        }

        /// <summary>
        /// Picks the parser by ModuleID; modules 4188 and 4192 share the 3-byte parser. Any other
        /// module falls through to the 5-byte loop below, which parses entries the same way as
        /// ReadFrameItems but from a single reply and without removing repeated codes.
        /// </summary>
        public override List<Reading> ReadRecords()
        {
            if (this.ModuleID == FeatureFlags.GetString2(884))
            {
                return this.ReadDigitalInputs();
            }
            if (this.ModuleID == FeatureFlags.GetString2(888))
            {
                return this.ReadFrameItems();
            }
            if (this.ModuleID == FeatureFlags.GetString2(2548))
            {
                return this.ReadSwitchStates();
            }
            if (this.ModuleID == FeatureFlags.GetString2(2560))
            {
                return this.ReadBitChannels();
            }
            if (this.ModuleID == FeatureFlags.GetString2(4188))
            {
                return this.ReadTripleItems();
            }
            if (this.ModuleID == FeatureFlags.GetString2(4192))
            {
                return this.ReadTripleItems();
            }
            // While TraceLogger.IsReady, module 892 reads extendedResponse and every other module
            // reads frameResponse.
            List<Reading> readings = new List<Reading>();
            byte[] reply;
            if (TraceLogger.IsReady && this.ModuleID == FeatureFlags.GetString2(892))
            {
                reply = this.extendedResponse;
            }
            else if (TraceLogger.IsReady)
            {
                reply = this.frameResponse;
            }
            else
            {
                reply = this.Exchange(this.readFaultsCommand);
            }
            if (reply.Length < 2 || reply[1] != 252)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                return null;
            }
            // i < Length - 4 keeps the count byte at i + 4 inside the array.
            for (int i = 2; i < reply.Length - 4;)
            {
                try
                {
                    Reading reading = new Reading();
                    reading.Code = EcuScanUtilities.BytesToHex(new byte[]
                    {
                        reply[i]
                    }).Replace(FeatureFlags.GetString2(44), "");
                    reading.Status = reply[i + 1];
                    reading.Count = reply[i + 4];
                    reading.Category = "";
                    reading.StatusText = "";
                    reading.CountText = "";
                    reading.DisplayCode = EcuScanUtilities.BytesToHex(new byte[]
                    {
                        reply[i]
                    }).Replace(FeatureFlags.GetString2(44), "");
                    string category = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(764));
                    if ((int)(reading.Status & 31) < this.faultTypeNames.Length)
                    {
                        category = this.faultTypeNames[(int)(reading.Status & 31)];
                    }
                    reading.Category = category;
                    reading.Details = reading.Details + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(768)) + FeatureFlags.GetString2(44) + category + FeatureFlags.GetString2(772);
                    string statusText = "";
                    if ((reading.Status & 128) != 0)
                    {
                        statusText += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(776));
                    }
                    if ((reading.Status & 64) != 0)
                    {
                        statusText = statusText + ((statusText.Length > 0) ? FeatureFlags.GetString2(780) : "") + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(784));
                    }
                    if ((reading.Status & 32) != 0)
                    {
                        statusText = statusText + ((statusText.Length > 0) ? FeatureFlags.GetString2(780) : "") + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364));
                    }
                    reading.StatusText = statusText;
                    reading.Details = reading.Details + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(788)) + FeatureFlags.GetString2(44) + statusText + FeatureFlags.GetString2(772);
                    reading.Details = reading.Details + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(792)) + FeatureFlags.GetString2(44) + reading.Count.ToString() + FeatureFlags.GetString2(772);
                    reading.CountText = (reading.Count.ToString() ?? "");
                    readings.Add(reading);
                }
                catch (Exception)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
                }
                // Module 892 uses 6-byte entries and every other module uses 5. Example for 892
                // with 14 bytes: entries start at 2 and 8, and 14 ends the loop.
                i += 5;
                if (this.ModuleID == FeatureFlags.GetString2(892))
                {
                    i++;
                }
            }
            return readings;
        }

        /// <summary>
        /// Returns the text for the highest of bits 8, 4, 2 and 1 that is set, checked in that
        /// order. Flags with none of these bits set give an empty string.
        /// </summary>
        private string DescribeSeverity(byte flags)
        {
            string result = "";
            if ((flags & 8) != 0)
            {
                result = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(636));
            }
            else if ((flags & 4) != 0)
            {
                result = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(640));
            }
            else if ((flags & 2) != 0)
            {
                result = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(644));
            }
            else if ((flags & 1) != 0)
            {
                result = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(648));
            }
            return result;
        }

        /// <summary>
        /// Clears stored faults. Without the port, it replaces frameResponse with a header-only
        /// reply, so the next ReadRecords returns an empty list.
        /// </summary>
        public override void Reset()
        {
            if (TraceLogger.IsReady)
            {
                this.frameResponse = new byte[]
                {
                    2,
                    252
                };
            }
            else
            {
                // A reply whose second byte is not 9 is logged as a failed clear. Nothing is
                // thrown, so RunSession still reads the faults again afterwards.
                byte[] reply = this.Exchange(this.clearFaultsCommand);
                if (reply.Length < 2 || reply[1] != 9)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(372), 1);
                }
            }
        }

        /// <summary>
        /// Runs the action for one command entry. Without the port, it waits 3 s unless the format
        /// contains string 1068, then reports success only when the format contains string 376;
        /// with the port it hands the entry to ExecuteCommand.
        /// </summary>
        protected override void ProcessItem(CommandEntry entry)
        {
            if (TraceLogger.IsReady)
            {
                if (!entry.Format.Contains(FeatureFlags.GetString2(1068)))
                {
                    Thread.Sleep(3000);
                }
                if (entry.Format.Contains(FeatureFlags.GetString2(376)))
                {
                    this.ReportResult(true, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(384)) + FeatureFlags.GetString2(388));
                }
                else
                {
                    this.ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
                }
            }
            else
            {
                this.ExecuteCommand(entry);
            }
        }

        /// <summary>
        /// Sends the entry's first frame and judges the reply. If it passes, the remaining frames
        /// are sent after fixed pauses. A failure reports result 416 and then waits 1.8 s.
        /// </summary>
        private void ExecuteCommand(CommandEntry entry)
        {
            byte[] reply = this.Exchange(entry.Frames[0]);
            bool failed = false;
            // Order of the checks: an empty reply fails. Two exact replies pass for module 4188.
            // Otherwise, a reply whose second byte is neither 9 nor 13 fails, and a 1-byte reply
            // passes. The request and reply pair from strings 2592 and 2596 passes in every case.
            if (reply.Length == 0)
            {
                failed = true;
            }
            else if (this.ModuleID == FeatureFlags.GetString2(4188) && EcuScanUtilities.BytesToHex(reply) == FeatureFlags.GetString2(4236))
            {
                failed = false;
            }
            else if (this.ModuleID == FeatureFlags.GetString2(4188) && EcuScanUtilities.BytesToHex(reply) == FeatureFlags.GetString2(4240))
            {
                failed = false;
            }
            else if (reply.Length > 1 && reply[1] != 9 && reply[1] != 13)
            {
                failed = true;
            }
            if (EcuScanUtilities.BytesToHex(entry.Frames[0]) == FeatureFlags.GetString2(2592) && EcuScanUtilities.BytesToHex(reply) == FeatureFlags.GetString2(2596))
            {
                failed = false;
            }
            if (failed)
            {
                this.ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(416)), "");
                // While IsDirty is set, the loop still runs but skips its sleeps, so the wait
                // shrinks to almost nothing. The waits below work the same way.
                for (int i = 0; i < 18; i++)
                {
                    if (!TraceLogger.IsDirty)
                    {
                        Thread.Sleep(100);
                    }
                }
                return;
            }
            // With more than two frames, each later frame is sent after 2 s. With exactly two, the
            // second is sent after 8 s. A single frame is followed by a 10 s wait. Replies to
            // these later frames are not checked.
            if (entry.Frames.Length > 2)
            {
                for (int j = 1; j < entry.Frames.Length; j++)
                {
                    for (int k = 0; k < 20; k++)
                    {
                        if (!TraceLogger.IsDirty)
                        {
                            Thread.Sleep(100);
                        }
                    }
                    this.Exchange(entry.Frames[j]);
                }
            }
            else if (entry.Frames.Length == 2)
            {
                for (int l = 1; l < entry.Frames.Length; l++)
                {
                    for (int m = 0; m < 80; m++)
                    {
                        if (!TraceLogger.IsDirty)
                        {
                            Thread.Sleep(100);
                        }
                    }
                    this.Exchange(entry.Frames[l]);
                }
            }
            else
            {
                for (int n = 0; n < 100; n++)
                {
                    if (!TraceLogger.IsDirty)
                    {
                        Thread.Sleep(100);
                    }
                }
            }
            this.ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
        }

        /// <summary>
        /// Exchanges the command, trying once more if nothing comes back. Format 1104 returns the
        /// whole reply as hex; any other format cuts a field out with ExtractField. An empty reply
        /// makes ExtractField return an empty string.
        /// </summary>
        public override string ParseResponse(byte[] command, string format, int offset, int length, string[] labels, string unit)
        {
            byte[] reply = this.Exchange(command);
            if (reply.Length == 0)
            {
                reply = this.Exchange(command);
            }
            if (format == FeatureFlags.GetString2(1104))
            {
                return EcuScanUtilities.BytesToHex(reply);
            }
            return this.ExtractField(reply, format, offset, length, labels, unit);
        }

        /// <summary>
        /// Sends one request and joins the reply blocks into one array. If anything throws, IsBusy
        /// is cleared in the finally block and the exception reaches the caller.
        /// </summary>
        private byte[] Exchange(byte[] request)
        {
            List<byte> collected = new List<byte>();
            byte[] result;
            try
            {
                this.ClaimBusy();
                byte[] block = this.SendRequest(request);
                int count = block.Length;
                // For module 2560, the last byte of every block is left out of the joined result.
                if (this.ModuleID == FeatureFlags.GetString2(2560))
                {
                    count--;
                }
                for (int i = 0; i < count; i++)
                {
                    collected.Add(block[i]);
                }
                int blocksLeft = 10;
                if (this.ModuleID == FeatureFlags.GetString2(2548))
                {
                    blocksLeft = 0;
                }
                // A reply whose second byte is not 9 is treated as one block of a longer answer.
                // The keep-alive request fetches the next block, up to 10 more, or none for
                // protocol 2548. The first block is kept whole; later blocks lose their first two
                // bytes. Example: [5,252,a,b,c] then [4,252,d,e] then [2,9] returns
                // 5,252,a,b,c,d,e. A one-byte block has no second byte and ends the chain.
                while (block.Length > 1 && block[1] != 9 && blocksLeft > 0)
                {
                    block = this.SendRequest(this.keepAliveCommand);
                    count = block.Length;
                    if (this.ModuleID == FeatureFlags.GetString2(2560))
                    {
                        count--;
                    }
                    if (count > 2)
                    {
                        for (int j = 2; j < count; j++)
                        {
                            collected.Add(block[j]);
                        }
                    }
                    blocksLeft--;
                }
                // An empty final block means a SendRequest call failed. One more keep-alive is
                // sent, and the whole answer is dropped, so the caller gets an empty array.
                if (block.Length == 0)
                {
                    block = this.SendRequest(this.keepAliveCommand);
                    collected.Clear();
                }
            }
            finally
            {
                this.IsBusy = false;
            }
            result = collected.ToArray();
            return result;
        }

        /// <summary>
        /// Sends one request and returns its reply block, or an empty array on any failure. The
        /// steps are: wait out requestInterval, clear input, write each byte, add a check byte
        /// unless the module is 2548 or 2560, check the echoes, then read the reply.
        /// </summary>
        private byte[] SendRequest(byte[] request)
        {
            string log = "";
            byte[] result;
            try
            {
                byte checksum = 0;
                while (TraceLogger.ElapsedMillis() < this.LastActivity + this.requestInterval)
                {
                    Thread.Sleep(1);
                }
                // Clears stale input so the echo and reply reads line up with this request. Mono's
                // ReadExisting waits ReadTimeout and throws when nothing is buffered, so the buffer
                // is discarded instead.
                this.Port.DiscardInBuffer();
                byte firstByte = request[0];
                log = this.WriteRequestByte(firstByte);
                checksum += firstByte;
                // The check byte is the sum of the request bytes modulo 256. Example: request {2,
                // 9} goes out as 2, 9, 11.
                byte[] sentBytes = new byte[request.Length + 1];
                sentBytes[0] = request[0];
                for (int i = 1; i < request.Length; i++)
                {
                    log += this.WriteRequestByte(request[i]);
                    checksum += request[i];
                    sentBytes[i] = request[i];
                }
                if (this.ModuleID != FeatureFlags.GetString2(2548) && this.ModuleID != FeatureFlags.GetString2(2560))
                {
                    log += this.WriteRequestByte(checksum);
                    sentBytes[request.Length] = checksum;
                }
                else
                {
                    // No check byte went out, so VerifyEcho waits for no echo of it.
                    Array.Resize(ref sentBytes, request.Length);
                }
                TraceLogger.AppendLog(log, 0);
                log = "";
                this.VerifyEcho(sentBytes);
                byte[] reply = this.ReadResponse();
                // A successful exchange clears the run of errors, so a reconnect needs three
                // failures in a row.
                this.ErrorCount = 0;
                result = reply;
            }
            catch (Exception ex)
            {
                // After StopRequested is set, failures are silent and only return the empty array.
                if (!this.StopRequested)
                {
                    if (log != "")
                    {
                        TraceLogger.AppendLog(log, 0);
                    }
                    TraceLogger.AppendLog(ex.Message + FeatureFlags.GetString2(472), 1);
                    // The first two failures only drain up to 20 stray bytes and set a 350 ms read
                    // timeout. The third tries a reconnect, and if the reconnect fails the session
                    // is disconnected with error set.
                    if (this.ErrorCount > 1)
                    {
                        if (!this.TryReconnect())
                        {
                            // IsBusy is cleared here as well so that Disconnect does not find the port
                            // still claimed.
                            this.IsBusy = false;
                            TraceLogger.AppendLog(FeatureFlags.GetString2(476), 1);
                            this.Disconnect(true);
                        }
                        else
                        {
                            // After a successful reconnect ErrorCount stays at 2, so the next
                            // failure reconnects again at once.
                            this.ErrorCount = 2;
                        }
                    }
                    else
                    {
                        this.ErrorCount++;
                        try
                        {
                            this.Port.ReadTimeout = 100;
                            for (int j = 0; j < 20; j++)
                            {
                                this.Port.ReadByte();
                            }
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            this.Port.ReadTimeout = 350;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                // Every failure path returns an empty array; callers test Length to tell this case
                // apart.
                result = new byte[0];
            }
            return result;
        }

        /// <summary>
        /// Sum of the bytes modulo 256. Example: {200, 100} gives 44.
        /// </summary>
        private byte Checksum(byte[] data)
        {
            byte sum = 0;
            for (int i = 0; i < data.Length; i++)
            {
                sum += data[i];
            }
            return sum;
        }

        /// <summary>
        /// Cuts a field out of a reply and formats it. Offsets count from after the length byte at
        /// index 0. When offset falls past the end, an empty string is returned. A length reaching
        /// past the end is cut down to the bytes that remain.
        /// </summary>
        public override string ExtractField(byte[] response, string format, int offset, int length, string[] labels, string unit)
        {
            string fieldText = "";
            offset++;
            if (response.Length <= offset)
            {
                return fieldText;
            }
            // Example: a 6-byte reply with offset 1 and length 9 starts at index 2 and takes
            // min(9, 6 - 2) = 4 bytes, indexes 2 to 5.
            int count = response.Length - offset;
            if (length < count)
            {
                count = length;
            }
            byte[] fieldBytes = new byte[count];
            for (int i = 0; i < fieldBytes.Length; i++)
            {
                fieldBytes[i] = response[i + offset];
            }
            string result = this.FormatValue(fieldBytes, format, labels, unit);
            return result;
        }

        /// <summary>
        /// Writes one byte and reads back its echo right away. The read uses the port's
        /// ReadTimeout, so a missing echo throws TimeoutException. A mismatched echo throws
        /// echoErrorMessage. On success it returns the log text for the byte.
        /// </summary>
        private string WriteEchoedByte(byte value)
        {
            string log = "";
            // Busy-waits rather than sleeping, because byteInterval is only a few ms and Sleep is
            // coarser than that.
            while (TraceLogger.ElapsedMillis() < this.LastActivity + (long)this.byteInterval)
            {
            }
            this.Port.Write(new byte[]
            {
                value
            }, 0, 1);
            this.LastActivity = TraceLogger.ElapsedMillis();
            log = this.sendLogPrefix + this.LastActivity.ToString() + this.sendLogSeparator + EcuScanUtilities.ByteToHex(value);
            byte echo = (byte)this.Port.ReadByte();
            int roundTrip = (int)(TraceLogger.ElapsedMillis() - this.LastActivity);
            // LastActivity is moved forward by a third of the round trip. For example, an echo
            // after 30 ms adds 10 ms, so the next gap counts from roughly when the byte finished.
            // A round trip over 15 ms sets LatencyPadding to 25.
            this.LastActivity += roundTrip / 3;
            if (roundTrip > 15)
            {
                this.LatencyPadding = 25;
            }
            if (value != echo)
            {
                log = string.Concat(new string[]
                {
                    log,
                    this.sendLogPrefix,
                    this.LastActivity.ToString(),
                    this.echoLogSeparator,
                    EcuScanUtilities.ByteToHex(echo)
                });
                throw new Exception(this.echoErrorMessage);
            }
            return log;
        }

        private string WriteRequestByte(byte value)
        {
            // When AppSettings.LoggingEnabled() is true, bytes go out without a per-byte echo read,
            // and VerifyEcho collects all the echoes after the whole request.
            if (!AppSettings.LoggingEnabled())
            {
                return this.WriteEchoedByte(value);
            }
            while (TraceLogger.ElapsedMillis() < this.LastActivity + (long)this.byteInterval)
            {
            }
            this.Port.Write(new byte[]
            {
                value
            }, 0, 1);
            // The extra 1 ms makes the next byte wait at least byteInterval + 1 ms after this
            // write.
            this.LastActivity = TraceLogger.ElapsedMillis() + 1;
            return this.sendLogPrefix + this.LastActivity.ToString() + this.sendLogSeparator + EcuScanUtilities.ByteToHex(value);
        }

        private void VerifyEcho(byte[] sent)
        {
            if (AppSettings.LoggingEnabled())
            {
                bool allMatched = true;
                // Reads one echo per byte sent, the check byte included. It keeps reading
                // after a mismatch so that no echo bytes are left in the buffer, and throws only
                // at the end.
                for (int i = 0; i < sent.Length; i++)
                {
                    byte echo = (byte)this.Port.ReadByte();
                    if (sent[i] != echo)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(896) + EcuScanUtilities.ByteToHex(sent[i]) + FeatureFlags.GetString2(900) + EcuScanUtilities.ByteToHex(echo), 0);
                        allMatched = false;
                    }
                }
                // When more than 25 ms have passed since the last byte went out, LatencyPadding is
                // set to 25, as in WriteEchoedByte.
                if (this.LastActivity + 25L < TraceLogger.ElapsedMillis())
                {
                    this.LatencyPadding = 25;
                }
                if (!allMatched)
                {
                    throw new Exception(FeatureFlags.GetString2(840));
                }
            }
        }

        /// <summary>
        /// Reads one block. The first byte is the block length, counting itself but not the
        /// trailing check byte. The sum of the length byte and the data bytes, modulo 256, is
        /// compared with the check byte, and a mismatch is only logged. Timeouts throw to the
        /// caller.
        /// </summary>
        private byte[] ReadResponse()
        {
            byte checksum = 0;
            byte length = (byte)this.Port.ReadByte();
            checksum += length;
            byte[] block = new byte[(int)length];
            block[0] = length;
            length -= 1;
            // A length of 1 returns just [1]. No check byte is read for it, and LastActivity is
            // left unchanged.
            if (length == 0)
            {
                return block;
            }
            for (int i = 0; i < (int)length; i++)
            {
                block[i + 1] = (byte)this.Port.ReadByte();
                // With skipLastChecksumByte, the last data byte is left out of the sum. Example:
                // block [4, a, b, c] sums 4 + a + b.
                if (!this.skipLastChecksumByte || i < (int)(length - 1))
                {
                    checksum += block[i + 1];
                }
            }
            byte checkByte = (byte)this.Port.ReadByte();
            this.LastActivity = TraceLogger.ElapsedMillis();
            TraceLogger.AppendLog(this.receiveLogPrefix + EcuScanUtilities.BytesToHex(block), 0);
            if (checksum != checkByte)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(904) + EcuScanUtilities.ByteToHex(checkByte) + FeatureFlags.GetString2(908), 0);
            }
            return block;
        }

        /// <summary>
        /// Poll thread. It checks every 60 ms and starts a cycle when Threshold ms have passed
        /// since the last cycle began and no exchange is running. A cycle reads the selected
        /// values, then optionally the faults, records a sample and adjusts the cycle timing.
        /// </summary>
        private void PollLoop()
        {
            TraceLogger.AppendLog(FeatureFlags.GetString2(504), 1);
            // TraceLogger.Retries holds the start time of the last cycle. Zero lets the first
            // cycle begin as soon as the elapsed time passes Threshold.
            TraceLogger.Retries = 0;
            int cycle = 0;
            while (!this.StopRequested)
            {
                Thread.Sleep(60);
                // Without a port the loop ends, unless TraceLogger.IsReady, where no port is used.
                if ((this.Port == null || !this.Port.IsOpen) && !TraceLogger.IsReady)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(508), 1);
                    return;
                }
                if (TraceLogger.ElapsedMillis() > TraceLogger.Retries + TraceLogger.Threshold)
                {
                    if (!this.IsBusy)
                    {
                        TraceLogger.Retries = TraceLogger.ElapsedMillis();
                        cycle++;
                        // While TraceLogger.IsRunning is false, no reads happen and the cycle
                        // counter stays at zero, so Interval counting starts afresh once reading
                        // resumes.
                        if (!TraceLogger.IsRunning)
                        {
                            cycle = 0;
                            Thread.Sleep(100);
                        }
                        else
                        {
                            for (int i = 0; i < this.Parameters.Count; i++)
                            {
                                CommandEntry entry = this.Parameters[i];
                                if (entry.IsSelected)
                                {
                                    // While TraceLogger.IsEnabled, an item is read only on cycles
                                    // where cycle is a multiple of its Interval. Otherwise every
                                    // enabled item is read each cycle.
                                    if (!TraceLogger.IsEnabled || cycle % entry.Interval == 0)
                                    {
                                        if (TraceLogger.IsReady)
                                        {
                                            byte[][] cannedReplies = new byte[][]
                                            {
                                                new byte[]
                                                {
                                                    4,
                                                    251,
                                                    0,
                                                    145
                                                },
                                                new byte[]
                                                {
                                                    4,
                                                    251,
                                                    0,
                                                    198
                                                },
                                                new byte[]
                                                {
                                                    4,
                                                    251,
                                                    0,
                                                    15
                                                },
                                                new byte[]
                                                {
                                                    4,
                                                    251,
                                                    0,
                                                    92
                                                },
                                                new byte[]
                                                {
                                                    4,
                                                    251,
                                                    0,
                                                    229
                                                },
                                                new byte[]
                                                {
                                                    4,
                                                    251,
                                                    0,
                                                    128
                                                },
                                                new byte[]
                                                {
                                                    6,
                                                    90,
                                                    153,
                                                    32,
                                                    3,
                                                    7,
                                                    19
                                                }
                                            };
                                            // A random value from 0 to 99 is set first. Entries
                                            // with a 3-byte first frame then overwrite it from one
                                            // of the fixed replies, picked by the frame's third
                                            // byte: 1 to 6 select the matching array, and other
                                            // values use the sixth. Formats starting with string
                                            // 800 use the first array. Any other entry keeps the
                                            // random value.
                                            entry.SetValue(this.Random.Next(0, 100).ToString() ?? "");
                                            if (entry.Frames[0].Length == 3)
                                            {
                                                if (entry.Frames[0][2] == 1)
                                                {
                                                    entry.SetValue(this.ExtractField(cannedReplies[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                                }
                                                else if (entry.Frames[0][2] == 2)
                                                {
                                                    entry.SetValue(this.ExtractField(cannedReplies[1], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                                }
                                                else if (entry.Frames[0][2] == 3)
                                                {
                                                    entry.SetValue(this.ExtractField(cannedReplies[2], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                                }
                                                else if (entry.Frames[0][2] == 4)
                                                {
                                                    entry.SetValue(this.ExtractField(cannedReplies[3], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                                }
                                                else if (entry.Frames[0][2] == 5)
                                                {
                                                    entry.SetValue(this.ExtractField(cannedReplies[4], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                                }
                                                else if (entry.Frames[0][2] == 6)
                                                {
                                                    entry.SetValue(this.ExtractField(cannedReplies[5], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                                }
                                                else
                                                {
                                                    entry.SetValue(this.ExtractField(cannedReplies[5], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                                }
                                            }
                                            else if (entry.Format.StartsWith(FeatureFlags.GetString2(800)))
                                            {
                                                entry.SetValue(this.ExtractField(cannedReplies[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                            }
                                            Thread.Sleep(this.simulationDelay);
                                        }
                                        else
                                        {
                                            entry.SetValue(this.ParseResponse(entry.Frames[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                            // Checked after each read so that a Disconnect during
                                            // a long cycle ends the loop before the next item.
                                            if (this.StopRequested)
                                            {
                                                TraceLogger.AppendLog(FeatureFlags.GetString2(520), 1);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                            // While TraceLogger.IsLocked, the fault list is read every cycle and
                            // joined into FaultSummary. A null result leaves the previous summary
                            // in place.
                            if (TraceLogger.IsLocked)
                            {
                                List<Reading> faults = this.ReadRecords();
                                if (faults != null)
                                {
                                    string summary = "";
                                    for (int j = 0; j < faults.Count; j++)
                                    {
                                        summary = summary + faults[j].ToDisplayString() + FeatureFlags.GetString2(44);
                                    }
                                    this.FaultSummary = summary;
                                }
                            }
                            else
                            {
                                this.FaultSummary = "";
                            }
                            // Adds one sample to the current record, timed at the cycle start,
                            // only while TraceLogger.IsEnabled and a record exists.
                            if (TraceLogger.IsEnabled && TraceLogger.Records.Count > 0)
                            {
                                TraceLogger.CurrentRecord().AddSample(TraceLogger.Retries, this.FaultSummary);
                            }
                            this.HasNewData = true;
                            // TraceLogger.Mode keeps the longest cycle seen. When IsEnabled is
                            // off, Mode and Threshold are set to the last cycle's length instead.
                            // Example: a 400 ms cycle makes the next one start at the first 60 ms
                            // tick at least 400 ms after this one began.
                            int cycleTime = TraceLogger.ElapsedMillis() - TraceLogger.Retries;
                            if (cycleTime > TraceLogger.Mode)
                            {
                                TraceLogger.Mode = cycleTime;
                            }
                            if (!TraceLogger.IsEnabled)
                            {
                                if (cycleTime < TraceLogger.Mode)
                                {
                                    TraceLogger.Mode = cycleTime;
                                }
                                TraceLogger.Threshold = TraceLogger.Mode;
                            }
                        }
                    }
                }
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(524), 1);
        }

        /// <summary>
        /// Keep-alive thread. Every 20 ms it checks the port and, once the line has been quiet for
        /// keepAliveInterval ms and no exchange is running, sends keepAliveCommand. It ends when
        /// StopRequested is set or the port is closed.
        /// </summary>
        private void KeepAliveLoop()
        {
            TraceLogger.AppendLog(FeatureFlags.GetString2(528), 1);
            while (!this.StopRequested)
            {
                Thread.Sleep(20);
                if (this.Port == null || !this.Port.IsOpen)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(532), 1);
                    return;
                }
                // LastActivity is updated by every read and write, so any traffic from PollLoop
                // also counts as activity and postpones the keep-alive.
                if (TraceLogger.ElapsedMillis() > this.LastActivity + (long)this.keepAliveInterval && !this.IsBusy)
                {
                    byte[] reply = this.Exchange(this.keepAliveCommand);
                    // A good reply has 9 as its second byte. After two bad replies in a row the
                    // failure is logged. The session is disconnected with error set only if the
                    // second reply was empty and ErrorCount is above 2.
                    if (reply.Length < 2 || reply[1] != 9)
                    {
                        reply = this.Exchange(this.keepAliveCommand);
                        if (reply.Length < 2 || reply[1] != 9)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(536), 1);
                            if (reply.Length == 0 && this.ErrorCount > 2)
                            {
                                TraceLogger.AppendLog(FeatureFlags.GetString2(540), 1);
                                this.Disconnect(true);
                            }
                        }
                    }
                }
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(544), 1);
        }
    }
}
