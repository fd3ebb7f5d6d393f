/*
 * Runs a diagnostic session with a unit over a plain serial port. RunSession opens the port at
 * 1200 baud and clocks the unit's address out by hand at 5 bit/s through the break line. It then
 * checks the sync byte and the key bytes, and reads faults, clears them or starts live polling.
 * Every query goes through Exchange, which marks the session busy and calls SendAndReceive; that
 * writes each request byte with SendByte, checks its echo, and reads the reply with ReadBytes. A
 * request array carries the expected reply length in its first byte and the bytes to send after
 * it. PollLoop and KeepAliveLoop run on their own threads, share LastActivity, IsBusy and
 * StopRequested with the caller, and end once Disconnect sets StopRequested, while
 * TraceLogger.IsReady swaps canned replies in for the port.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Devices;
using App.Diagnostics2;
using Core;
using EcuDiagnostics.Support;
using Localization;
using Preferences;
using Protocol2;
using Resources2;
using Scanning;
using Sessions2;

namespace App.SerialDevice
{
    /// <summary>
    /// One object serves one session, and the SessionBase members it uses (Port, LastActivity,
    /// ErrorCount, IsBusy, StopRequested) are read and written by the calling thread, PollLoop and
    /// KeepAliveLoop alike.
    /// </summary>
    public sealed class SerialProtocolClient : SessionBase
    {
        private int reservedValue1;
        private int reservedValue2;
        /// <summary>
        /// Used only while waiting for the sync and key bytes after the address; after a good
        /// handshake the port switches to a fixed 400 ms.
        /// </summary>
        private int readTimeout;
        /// <summary>
        /// Minimum gap in ms between LastActivity and the next byte SendByte writes; the gap is
        /// busy-waited, not slept.
        /// </summary>
        private int byteDelay;
        /// <summary>
        /// Pause in ms after each simulated parameter read in PollLoop.
        /// </summary>
        private int simulationDelay;
        /// <summary>
        /// Minimum gap in ms between LastActivity and the start of a request in SendAndReceive,
        /// waited out in 1 ms sleeps.
        /// </summary>
        private int frameDelay;
        /// <summary>
        /// Idle time in ms after LastActivity before KeepAliveLoop sends keepAliveRequest; 500 by
        /// default, lowered to 46 for one ModuleID in RunSession.
        /// </summary>
        private int keepAliveInterval;
        private byte[] keepAliveRequest;
        /// <summary>
        /// Hex reply strings that stand in for the port in simulation; the fault readers index them
        /// by request number, and Reset fills them.
        /// </summary>
        private string[] simulatedFaultResponses;
        /// <summary>
        /// Hex requests read by ReadRecords, one bitmap reply each; index i pairs with
        /// faultCodeBases[i].
        /// </summary>
        private string[] faultRequests;
        /// <summary>
        /// Request list read by BuildChannelListAlt, paired with faultCodeBases the same way.
        /// </summary>
        private string[] faultRequestsAlt;
        /// <summary>
        /// Request list read by BuildChannelListLegacy, where each request gets one resend on a
        /// reply that is not 4 bytes.
        /// </summary>
        private string[] faultRequestsLegacy;
        /// <summary>
        /// Per-request code base: bit j of reply byte 2 for request i yields faultCodeBases[i] + j
        /// + 1, wrapping at 256 because the sum is kept in a byte.
        /// </summary>
        private byte[] faultCodeBases;
        /// <summary>
        /// Request Reset sends for modules other than the legacy one; a reply whose byte 3 is 170
        /// counts as accepted.
        /// </summary>
        private byte[] probeRequest;
        /// <summary>
        /// Counts ReinitializeCore calls for the whole life of the object and is only ever raised,
        /// so every call after the seventh fails at once.
        /// </summary>
        private int reinitCount;
        private byte[] bitMasks;
        /// <summary>
        /// Prefixes for the trace lines SendByte and ReadBytes build; echoMismatchMessage is the
        /// exception text thrown when an echoed byte differs from the one written.
        /// </summary>
        private string logTimePrefix;
        private string logSentPrefix;
        private string logSpare;
        private string logEchoPrefix;
        private string echoMismatchMessage;
        private string logReceivedPrefix;

        /// <summary>
        /// Passes the address and both command lists to SessionBase; Address is the byte clocked
        /// out during the wake-up in RunSession and ReinitializeCore.
        /// </summary>
        public SerialProtocolClient(byte address, List<CommandEntry> identification, List<CommandEntry> parameters) : base(address, identification, parameters)
        {
            // The sync byte's wait after the wake-up: the unit sends it 20 to 300 ms after its
            // address (ISO 9141's W1).
            readTimeout = 300;
            // One mask per bit of a fault reply's bitmap byte, bit j adding code base + j + 1.
            bitMasks = new byte[] { 1, 2, 4, 8, 16, 32, 64, 128 };
            // The keep-alive: four reply bytes, and the request its ELM twin sends as the
            // keep-alive (App.Device.Session.DeviceSession, special mode B's 1252 command).
            keepAliveRequest = new byte[] { 4, 0x03, 0xFC, 0x00, 0xFF };
            keepAliveInterval = 500;
        }

        // Métodos
        public override void RunSession()
        {
            // When this feature flag is enabled the session never starts and nothing is logged.
            if (FeatureFlags.IsEnabled(1336))
            {
                return;
            }
            // Failures are raised as exceptions whose message is one of a few GetString2 texts;
            // the outer catch compares the message to choose LastError and the Disconnect
            // arguments, so those texts act as error codes.
            try
            {
                // Clears the count left by an earlier session, since SendAndReceive escalates to
                // reinitialisation once it exceeds 1.
                ErrorCount = 0;
                // In live mode, waits 0.5 s in 100 ms steps and throws the cancel message as soon
                // as TraceLogger.IsDirty is set; the same poll-and-throw pattern guards each long
                // wait below.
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
                // Simulation path: no port is opened. After a 2 s cancellable wait the identifier
                // is set, each reply command is filled from the first canned reply, and PollLoop
                // starts.
                if (TraceLogger.IsReady)
                {
                    byte[][] cannedReplies = new byte[3][]
                    {
                        new byte[12] { 1, 2, 151, 50, 48, 9, 37, 0, 96, 101, 103, 103 },
                        new byte[4] { 11, 244, 170, 80 },
                        new byte[4] { 11, 244, 255, 0 }
                    };
                    for (int i = 0; i < 20; i++)
                    {
                        if (TraceLogger.IsDirty)
                        {
                            throw new Exception(FeatureFlags.GetString2(144));
                        }
                        Thread.Sleep(100);
                    }
                    TraceLogger.AppendLog(FeatureFlags.GetString2(148), 1);
                    EcuIdentifier = FeatureFlags.GetString2(2600);
                    // Entries whose first frame starts with 0 ask for a zero-byte reply; they show
                    // EcuIdentifier instead of a parsed field.
                    for (int j = 0; j < ReplyCommands.Count; j++)
                    {
                        CommandEntry entry = ReplyCommands[j];
                        if (entry.Frames[0][0] == 0)
                        {
                            entry.SetValue(EcuIdentifier);
                            continue;
                        }
                        entry.SetValue(ExtractField(cannedReplies[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                    }
                    // StopRequested is cleared before the thread starts, otherwise PollLoop would
                    // leave on its first check.
                    StopRequested = false;
                    IsConnected = true;
                    new Thread(PollLoop) { Priority = ThreadPriority.Highest }.Start();
                    OnConnected();
                    // This throw reaches the outer catch after the connection is reported;
                    // Disconnect is then called with userCancelled false and returns early while
                    // IsReady holds, so the simulated session stays up.
                    throw new Exception(FeatureFlags.GetString2(164));
                }
                // Port indexes 4 and 5 first run DeviceLink2's handshake followed by 0.5 s; index
                // 5 also waits 2.5 s before and 3.5 s after it, all cancellable.
                if (AppSettings.PortIndex() == 4 || AppSettings.PortIndex() == 5)
                {
                    if (AppSettings.PortIndex() == 5)
                    {
                        for (int k = 0; k < 25; k++)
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
                        for (int l = 0; l < 35; l++)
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
                    // 1200 baud 8N1 carries the key bytes and all later frames; the address byte
                    // does not use this rate, since it is sent by toggling BreakState.
                    Port = new SerialPort(AppSettings.PortName(), 1200, Parity.None, 8, StopBits.One);
                    // SendByte writes one byte at a time and waits for its echo, so a two-byte
                    // write buffer is enough; a write blocked for 5 s throws.
                    Port.WriteBufferSize = 2;
                    Port.WriteTimeout = 5000;
                    // Not set: Mono's SerialPort throws NotImplementedException for ReceivedBytesThreshold, and no DataReceived handler uses it.
                    Port.Handshake = Handshake.None;
                    Port.Open();
                    TraceLogger.AppendLog(FeatureFlags.GetString2(172), 1);
                }
                catch (Exception ex)
                {
                    // An open failure keeps the exception text in LastError and rethrows the
                    // open-failed message, which the outer catch passes to Disconnect with
                    // withError false.
                    LastError = ex.Message;
                    TraceLogger.AppendLog(ex.Message, 1);
                    throw new Exception(FeatureFlags.GetString2(268));
                }
                if (TraceLogger.IsDirty)
                {
                    throw new Exception(FeatureFlags.GetString2(144));
                }
                // attemptsLeft is the number of wake-up attempts: six in Monitor, one otherwise. coarseWait
                // is the point in each bit step where sleeping switches to spinning, and bitPeriod is
                // the bit period, both in ms.
                int attemptsLeft = 6;
                int coarseWait = 130;
                int bitPeriod = 200;
                if (State != ConnectionState.Live)
                {
                    attemptsLeft = 1;
                }
                while (attemptsLeft > 0)
                {
                    try
                    {
                        // BitArray built from one byte indexes bit 0 as the least significant, so
                        // addressBits[0] is the first data bit on the line.
                        BitArray addressBits = new BitArray(new byte[1] { Address });
                        LastActivity = TraceLogger.ElapsedMillis();
                        Port.ReadTimeout = 1;
                        TraceLogger.AppendLog(FeatureFlags.GetString2(848) + EcuScanUtilities.ByteToHex(Address) + FeatureFlags.GetString2(852), 1);
                        // The address byte is clocked out by hand. Step -1 holds break (line low)
                        // as the start bit. The eight bits then go out least significant first,
                        // with break set for each 0 bit. Each step lasts bitPeriod ms, 200 by default,
                        // so the byte takes 9 × 200 = 1.8 s, i.e. 5 bit/s.
                        for (int m = -1; m < addressBits.Length; m++)
                        {
                            if (m == -1)
                            {
                                Port.RtsEnable = true;
                                Port.BreakState = true;
                            }
                            else
                            {
                                // Example: address 0x33 (binary 0011 0011) gives bits
                                // 1,1,0,0,1,1,0,0 from bit 0, so after the start step break goes
                                // off, off, on, on, off, off, on, on.
                                Port.RtsEnable = !addressBits[m];
                                Port.BreakState = !addressBits[m];
                            }
                            // Sleeping in 10 ms steps until coarseWait ms, then spinning to bitPeriod ms,
                            // keeps the thread off the CPU for most of each bit. The edge still
                            // lands close to the target, which Thread.Sleep alone can overshoot by
                            // a scheduler tick.
                            while (LastActivity + coarseWait > TraceLogger.ElapsedMillis())
                            {
                                Thread.Sleep(10);
                            }
                            while (LastActivity + bitPeriod > TraceLogger.ElapsedMillis())
                            {
                                // Espera activa para cumplir los tiempos
                            }
                            // The next step is timed from this moment, so any lateness in one step
                            // delays every later edge rather than being made up.
                            LastActivity = TraceLogger.ElapsedMillis();
                        }
                        // Releasing break and RTS returns the line to idle, which is also the
                        // level held as the stop bit.
                        Port.RtsEnable = false;
                        Port.BreakState = false;
                        try
                        {
                            // Drops whatever the port collected while the line was toggled, so the
                            // first ReadByte below sees the unit's reply; errors here are ignored.
                            Port.ReadExisting();
                        }
                        catch (Exception)
                        {
                            // Ignorar errores de limpieza de buffer
                        }
                        Port.ReadTimeout = readTimeout;
                        LastActivity = TraceLogger.ElapsedMillis();
                        TraceLogger.AppendLog(FeatureFlags.GetString2(856), 1);
                        // checksum adds the sync byte and four key bytes with byte wrap-around,
                        // then keeps its low 7 bits, and only the check byte's low 7 bits are
                        // compared. Example: 0x55 + 0x01 + 0x02 + 0x03 + 0x04 = 0x5F, so a check
                        // byte of 0x5F or 0xDF passes.
                        byte checksum = 0;
                        byte syncByte = (byte)Port.ReadByte();
                        TraceLogger.AppendLog(FeatureFlags.GetString2(4200) + EcuScanUtilities.ByteToHex(syncByte), 0);
                        checksum += syncByte;
                        // 85 is 0x55; any other first byte ends this attempt through the catch
                        // below.
                        if (syncByte != 85)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(860), 1);
                            throw new Exception(FeatureFlags.GetString2(864));
                        }
                        byte key1 = (byte)Port.ReadByte();
                        checksum += key1;
                        byte key2 = (byte)Port.ReadByte();
                        checksum += key2;
                        byte key3 = (byte)Port.ReadByte();
                        checksum += key3;
                        byte key4 = (byte)Port.ReadByte();
                        checksum += key4;
                        byte checkByte = (byte)Port.ReadByte();
                        checksum &= 127;
                        if ((checkByte & 127) != checksum)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(868), 1);
                            throw new Exception(FeatureFlags.GetString2(872));
                        }
                        // The identifier string includes the check byte checkByte as well as the four key
                        // bytes.
                        EcuIdentifier = EcuScanUtilities.BytesToHex(new byte[5] { key1, key2, key3, key4, checkByte });
                        TraceLogger.AppendLog(FeatureFlags.GetString2(276) + EcuIdentifier, 0);
                        LastActivity = TraceLogger.ElapsedMillis();
                        // Later frames read with a fixed 400 ms timeout; setting attemptsLeft to 0
                        // ends the retry loop.
                        Port.ReadTimeout = 400;
                        attemptsLeft = 0;
                    }
                    catch (Exception)
                    {
                        // A timeout or mismatch anywhere in the attempt lands here. Break is
                        // released first so the line is idle during the 2.5 s pause, and when no
                        // attempts remain the not-connected message is thrown.
                        Port.BreakState = false;
                        attemptsLeft--;
                        if (attemptsLeft == 0)
                        {
                            throw new Exception(FeatureFlags.GetString2(164));
                        }
                        if (TraceLogger.IsDirty)
                        {
                            throw new Exception(FeatureFlags.GetString2(144));
                        }
                        // Espera adicional antes de reintentar
                        for (int m = 0; m < 25; m++)
                        {
                            if (TraceLogger.IsDirty)
                            {
                                throw new Exception(FeatureFlags.GetString2(144));
                            }
                            Thread.Sleep(100);
                        }
                        // Ajustar parámetros según el intento fallido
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
                            bitPeriod = 204;
                        }
                        else if (attemptsLeft == 2)
                        {
                            bitPeriod = 194;
                        }
                        else if (attemptsLeft == 1)
                        {
                            coarseWait = 100;
                            bitPeriod = 192;
                        }
                    }
                }
                // The same ModuleID also selects the legacy fault list in ReadRecords and the
                // longer sequence in Reset.
                if (ModuleID == FeatureFlags.GetString2(2608))
                {
                    keepAliveInterval = 46;
                }
                TraceLogger.AppendLog(FeatureFlags.GetString2(272), 1);
                // Read-faults mode waits 200 ms after the handshake before its first request.
                if (State == ConnectionState.ReadFaults)
                {
                    Thread.Sleep(200);
                    FaultCodes = ReadRecords();
                }
                // Clear mode runs Reset between 100 ms pauses and then reads faults again, so
                // FaultCodes holds what is left after clearing.
                if (State == ConnectionState.ClearFaults)
                {
                    Thread.Sleep(100);
                    Reset();
                    Thread.Sleep(100);
                    FaultCodes = ReadRecords();
                }
                // Every mode but Live ends here with a disconnect without the error flag, after
                // FaultCodes has been set where needed.
                if (State != ConnectionState.Live)
                {
                    Disconnect(false);
                    return;
                }
                if (TraceLogger.IsDirty)
                {
                    throw new Exception(FeatureFlags.GetString2(144));
                }
                // Both loops start before the reply commands below are read, so those reads run
                // alongside them; the loops skip work while IsBusy is set by an exchange.
                Thread keepAliveThread = new Thread(KeepAliveLoop) { Priority = ThreadPriority.Highest };
                StopRequested = false;
                keepAliveThread.Start();
                new Thread(PollLoop) { Priority = ThreadPriority.Highest }.Start();
                for (int n = 0; n < ReplyCommands.Count; n++)
                {
                    CommandEntry command = ReplyCommands[n];
                    if (command.Frames[0][0] == 0)
                    {
                        command.SetValue(EcuIdentifier);
                        continue;
                    }
                    // Each remaining reply command is read once from the unit through
                    // ParseResponse, which resends once on an empty reply.
                    command.SetValue(ParseResponse(command.Frames[0], command.Format, command.Offset, command.Length, command.Labels, command.Unit));
                }
                IsConnected = true;
                OnConnected();
            }
            catch (Exception ex)
            {
                // The cancel message gets a localized LastError and the not-connected message a
                // text of its own; other messages leave LastError as it was.
                if (ex.Message == FeatureFlags.GetString2(144))
                {
                    LastError = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
                }
                if (ex.Message == FeatureFlags.GetString2(164))
                {
                    LastError = FeatureFlags.GetString2(876);
                }
                TraceLogger.AppendLog(ex.Message, 2);
                TraceLogger.AppendLog(FeatureFlags.GetString2(284), 1);
                // withError is false for the not-connected, port-open and cancel messages and true
                // for any other; userCancelled is true only for cancel.
                Disconnect(ex.Message != FeatureFlags.GetString2(164) && ex.Message != FeatureFlags.GetString2(268) && ex.Message != FeatureFlags.GetString2(144), ex.Message == FeatureFlags.GetString2(144));
            }
        }

        /// <summary>
        /// Called by Reset and SendAndReceive; returns ReinitializeCore's result unchanged.
        /// </summary>
        private bool Reinitialize()
        {
            return ReinitializeCore();
        }

        /// <summary>
        /// Repeats RunSession's wake-up and key-byte check as one attempt with fixed 130/200 ms
        /// timing, after a 1.8 s wait that gives up once StopRequested is set. Returns true only
        /// when the sync byte and check byte are valid, and EcuIdentifier is then replaced with the
        /// new key bytes.
        /// </summary>
        private bool ReinitializeCore()
        {
            reinitCount++;
            // Calls numbered 8 and above return false before touching the port.
            if (reinitCount > 7)
            {
                return false;
            }
            for (int i = 0; i < 18; i++)
            {
                if (StopRequested)
                {
                    return false;
                }
                Thread.Sleep(100);
            }
            try
            {
                BitArray addressBits = new BitArray(new byte[1] { Address });
                LastActivity = TraceLogger.ElapsedMillis();
                Port.ReadTimeout = 1;
                TraceLogger.AppendLog(FeatureFlags.GetString2(848) + EcuScanUtilities.ByteToHex(Address) + FeatureFlags.GetString2(852), 1);
                // Same bit clocking as in RunSession: a start step with break set, then eight data
                // bits from least significant, break set for each 0 bit.
                for (int j = -1; j < addressBits.Length; j++)
                {
                    if (j == -1)
                    {
                        Port.RtsEnable = true;
                        Port.BreakState = true;
                    }
                    else
                    {
                        Port.RtsEnable = !addressBits[j];
                        Port.BreakState = !addressBits[j];
                    }
                    while (LastActivity + 130 > TraceLogger.ElapsedMillis())
                    {
                        Thread.Sleep(10);
                    }
                    while (LastActivity + 200 > TraceLogger.ElapsedMillis())
                    {
                        // busy-wait para tiempos de espera
                    }
                    LastActivity = TraceLogger.ElapsedMillis();
                }
                Port.RtsEnable = false;
                Port.BreakState = false;
                try
                {
                    Port.ReadExisting();
                }
                catch (Exception)
                {
                    // Ignorar errores de limpieza
                }
                Port.ReadTimeout = readTimeout;
                LastActivity = TraceLogger.ElapsedMillis();
                TraceLogger.AppendLog(FeatureFlags.GetString2(856), 1);
                byte checksum = 0;
                byte syncByte = (byte)Port.ReadByte();
                checksum += syncByte;
                if (syncByte != 85)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(860), 1);
                    throw new Exception(FeatureFlags.GetString2(864));
                }
                byte key1 = (byte)Port.ReadByte();
                checksum += key1;
                byte key2 = (byte)Port.ReadByte();
                checksum += key2;
                byte key3 = (byte)Port.ReadByte();
                checksum += key3;
                byte key4 = (byte)Port.ReadByte();
                checksum += key4;
                byte checkByte = (byte)Port.ReadByte();
                checksum &= 127;
                if ((checkByte & 127) != checksum)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(868), 1);
                    throw new Exception(FeatureFlags.GetString2(872));
                }
                EcuIdentifier = EcuScanUtilities.BytesToHex(new byte[5] { key1, key2, key3, key4, checkByte });
                // The sync byte is not logged here, unlike in RunSession; after success later
                // frames use the 400 ms timeout again.
                Port.ReadTimeout = 400;
            }
            catch (Exception)
            {
                // Break is released even on failure, in its own try so an exception from the port
                // cannot leave this method.
                try
                {
                    Port.BreakState = false;
                }
                catch (Exception)
                {
                    // Ignorar errores al restaurar BreakState
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stops the session once: the first call that gets past the checks sets StopRequested,
        /// which both loops watch, and later calls return at once. In simulation only a user cancel
        /// goes through. The 0.5 s sleep lets the loops see StopRequested before the port closes,
        /// and OnDisconnected runs whether or not a port was open.
        /// </summary>
        public override void Disconnect(bool withError, bool userCancelled)
        {
            // Nothing at all is done unless this feature flag is enabled.
            if (!FeatureFlags.IsEnabled(1340))
            {
                return;
            }
            if (StopRequested)
            {
                return;
            }
            // The error suffix is appended to the log line only when withError is true.
            TraceLogger.AppendLog(FeatureFlags.GetString2(288) + (withError ? FeatureFlags.GetString2(292) : ""), 1);
            if (TraceLogger.IsReady && !userCancelled)
            {
                return;
            }
            StopRequested = true;
            IsConnected = false;
            Thread.Sleep(500);
            if (Port != null && Port.IsOpen)
            {
                try
                {
                    Port.Close();
                    TraceLogger.AppendLog(FeatureFlags.GetString2(128), 1);
                }
                catch (Exception ex)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(132) + ex.Message, 1);
                }
                TraceLogger.AppendLog(FeatureFlags.GetString2(136), 1);
                TraceLogger.AppendLog(FeatureFlags.GetString2(44), 1);
            }
            OnDisconnected(userCancelled);
        }

        /// <summary>
        /// Reads faults for the legacy module. Each request is resent once when its reply is not 4
        /// bytes, codes are masked to 7 bits, and every code found gets Status 1 and the same
        /// status text whatever its high bit was.
        /// </summary>
        public List<Reading> BuildChannelListLegacy()
        {
            var readings = new List<Reading>();
            var codes = new List<byte>();
            for (int i = 0; i < faultRequestsLegacy.Length; i++)
            {
                byte[] reply;
                if (TraceLogger.IsReady)
                {
                    // Simulated replies are taken by request index, so simulatedFaultResponses
                    // must hold at least as many entries as faultRequestsLegacy.
                    reply = EcuScanUtilities.HexToBytes(simulatedFaultResponses[i]);
                }
                else
                {
                    reply = Exchange(EcuScanUtilities.HexToBytes(faultRequestsLegacy[i]));
                    if (reply.Length != 4)
                    {
                        reply = Exchange(EcuScanUtilities.HexToBytes(faultRequestsLegacy[i]));
                    }
                }
                // A fault reply is 4 bytes with the bitmap in byte 2; any other length is logged
                // and that request adds no codes. Example: base 0x10 and reply byte 2 = 0x05 set
                // bits 0 and 2, giving codes 0x11 and 0x13.
                if (reply.Length == 4)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        if ((reply[2] & bitMasks[j]) != 0)
                        {
                            byte code = faultCodeBases[i];
                            code += (byte)(j + 1);
                            codes.Add(code);
                        }
                    }
                }
                else
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                }
            }
            for (int k = 0; k < codes.Count; k++)
            {
                try
                {
                    // A sum that wraps to 0 is dropped; an exception while building one reading is
                    // logged and the rest still follow.
                    if (codes[k] > 0)
                    {
                        Reading reading = new Reading();
                        byte maskedCode = codes[k];
                        maskedCode &= 127;
                        // Code and DisplayCode get the same masked hex text with the
                        // GetString2(44) text removed.
                        reading.Code = EcuScanUtilities.BytesToHex(new byte[1] { maskedCode }).Replace(FeatureFlags.GetString2(44), "");
                        reading.Status = 1;
                        reading.Count = 0;
                        reading.StatusText = "";
                        reading.Details = "";
                        reading.CountText = "";
                        reading.DisplayCode = EcuScanUtilities.BytesToHex(new byte[1] { maskedCode }).Replace(FeatureFlags.GetString2(44), "");
                        reading.StatusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364));
                        readings.Add(reading);
                    }
                }
                catch (Exception)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
                }
            }
            return readings;
        }

        /// <summary>
        /// Decodes faults the same way as ReadRecords but over faultRequestsAlt, with no resend on
        /// a short reply.
        /// </summary>
        public List<Reading> BuildChannelListAlt()
        {
            var readings = new List<Reading>();
            var codes = new List<byte>();
            for (int i = 0; i < faultRequestsAlt.Length; i++)
            {
                var reply = TraceLogger.IsReady ? EcuScanUtilities.HexToBytes(simulatedFaultResponses[i]) : Exchange(EcuScanUtilities.HexToBytes(faultRequestsAlt[i]));
                if (reply.Length == 4)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        if ((reply[2] & bitMasks[j]) != 0)
                        {
                            var code = faultCodeBases[i];
                            code += (byte)(j + 1);
                            codes.Add(code);
                        }
                    }
                }
                else
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                }
            }
            for (int k = 0; k < codes.Count; k++)
            {
                try
                {
                    if (codes[k] > 0)
                    {
                        var reading = new Reading();
                        var maskedCode = codes[k];
                        maskedCode &= 127;
                        // highBitSet tells whether the code had bit 7 set before masking: 0x91
                        // gives code 11 with Status 1, while 0x11 gives code 11 with Status 0, and
                        // the two statuses take different localized texts.
                        var highBitSet = (maskedCode != codes[k]);
                        reading.Code = EcuScanUtilities.BytesToHex(new byte[1] { maskedCode }).Replace(FeatureFlags.GetString2(44), "");
                        reading.Status = (highBitSet ? (byte)1 : (byte)0);
                        reading.Count = 0;
                        reading.StatusText = "";
                        reading.Details = "";
                        reading.CountText = "";
                        reading.DisplayCode = EcuScanUtilities.BytesToHex(new byte[1] { maskedCode }).Replace(FeatureFlags.GetString2(44), "");
                        reading.StatusText = (highBitSet ? LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364)) : LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(784)));
                        readings.Add(reading);
                    }
                }
                catch (Exception)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
                }
            }
            return readings;
        }

        /// <summary>
        /// Picks the alt or legacy reader by ModuleID, otherwise decodes faultRequests. Request i's
        /// bitmap uses faultCodeBases[i], so faultCodeBases needs at least as many entries as the
        /// request list in use.
        /// </summary>
        public override List<Reading> ReadRecords()
        {
            if (ModuleID == FeatureFlags.GetString2(2620))
            {
                return BuildChannelListAlt();
            }
            if (ModuleID == FeatureFlags.GetString2(2608))
            {
                return BuildChannelListLegacy();
            }
            var readings = new List<Reading>();
            var codes = new List<byte>();
            for (int i = 0; i < faultRequests.Length; i++)
            {
                // In simulation, simulatedFaultResponses, filled by Reset, must have at
                // least as many entries as faultRequests, since it is indexed by request.
                var reply = (TraceLogger.IsReady ? EcuScanUtilities.HexToBytes(simulatedFaultResponses[i]) : Exchange(EcuScanUtilities.HexToBytes(faultRequests[i])));
                if (reply.Length == 4)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        if ((reply[2] & bitMasks[j]) != 0)
                        {
                            var code = faultCodeBases[i];
                            code += (byte)(j + 1);
                            codes.Add(code);
                        }
                    }
                }
                else
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                }
            }
            for (int k = 0; k < codes.Count; k++)
            {
                try
                {
                    if (codes[k] > 0)
                    {
                        var reading = new Reading();
                        // Same 7-bit masking and high-bit status as BuildChannelListAlt.
                        var maskedCode = codes[k];
                        maskedCode &= 127;
                        var highBitSet = (maskedCode != codes[k]);
                        reading.Code = EcuScanUtilities.BytesToHex(new byte[1] { maskedCode }).Replace(FeatureFlags.GetString2(44), "");
                        reading.Status = (highBitSet ? (byte)1 : (byte)0);
                        reading.Count = 0;
                        reading.StatusText = "";
                        reading.Details = "";
                        reading.CountText = "";
                        reading.DisplayCode = EcuScanUtilities.BytesToHex(new byte[1] { maskedCode }).Replace(FeatureFlags.GetString2(44), "");
                        reading.StatusText = (highBitSet ? LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364)) : LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(784)));
                        readings.Add(reading);
                    }
                }
                catch (Exception)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
                }
            }
            return readings;
        }

        /// <summary>
        /// Clears faults. In simulation it only loads the 12 canned replies that the fault readers
        /// index, then returns. For the legacy module it sends two requests, reinitializes the link
        /// with IsBusy held so the loops keep off the port, sends five more requests and waits 1 s.
        /// Other modules get one probe request.
        /// </summary>
        public override void Reset()
        {
            if (FeatureFlags.IsEnabled(1344))
            {
                return;
            }
            if (TraceLogger.IsReady)
            {
                // The tenth entry uses a different text from the other eleven.
                simulatedFaultResponses = new string[12] 
                { 
                    FeatureFlags.GetString2(2624), 
                    FeatureFlags.GetString2(2624), 
                    FeatureFlags.GetString2(2624), 
                    FeatureFlags.GetString2(2624), 
                    FeatureFlags.GetString2(2624), 
                    FeatureFlags.GetString2(2624), 
                    FeatureFlags.GetString2(2624), 
                    FeatureFlags.GetString2(2624), 
                    FeatureFlags.GetString2(2624), 
                    FeatureFlags.GetString2(2628), 
                    FeatureFlags.GetString2(2624), 
                    FeatureFlags.GetString2(2624) 
                };
                return;
            }
            if (ModuleID == FeatureFlags.GetString2(2608))
            {
                Exchange(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2632)));
                Exchange(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2636)));
                IsBusy = true;
                // A failed reinitialisation disconnects with the error flag, and the requests
                // after it are sent in either case.
                if (!Reinitialize())
                {
                    IsBusy = false;
                    TraceLogger.AppendLog(FeatureFlags.GetString2(2640), 1);
                    Disconnect(true);
                }
                IsBusy = false;
                Exchange(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2644)));
                Exchange(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2648)));
                Exchange(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2652)));
                Exchange(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2656)));
                Exchange(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2660)));
                Thread.Sleep(1000);
            }
            else
            {
                var reply = Exchange(probeRequest);
                // A reply shorter than 4 bytes or with byte 3 other than 170 is only logged; Reset
                // does not report failure to its caller.
                if (reply.Length < 4 || reply[3] != 170)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(372), 1);
                }
            }
        }

        /// <summary>
        /// Runs one actuation command. In simulation it waits 3 s unless the format contains a
        /// certain text, then reports the same result text as the real path.
        /// </summary>
        protected override void ProcessItem(CommandEntry entry)
        {
            if (TraceLogger.IsReady)
            {
                if (!entry.Format.Contains(FeatureFlags.GetString2(1068)))
                {
                    Thread.Sleep(3000);
                }
                ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
                return;
            }
            ActivateCommand(entry);
        }

        /// <summary>
        /// Sends the entry's first frame, then waits up to 10 s in 100 ms steps; once IsDirty is
        /// set the remaining steps pass without sleeping. The result is always reported as false
        /// with one fixed localized text, whatever the reply was.
        /// </summary>
        private void ActivateCommand(CommandEntry entry)
        {
            Exchange(entry.Frames[0]);
            for (int i = 0; i < 100; i++)
            {
                if (!TraceLogger.IsDirty)
                {
                    Thread.Sleep(100);
                }
            }
            ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
        }

        /// <summary>
        /// Queries the unit and cuts one field from the reply. An empty reply, which Exchange
        /// returns after any send or read failure, gets one resend; a reply cut short partway
        /// through is not empty and is not resent.
        /// </summary>
        public override string ParseResponse(byte[] request, string name, int offset, int length, string[] options, string formula)
        {
            var reply = Exchange(request);
            if (reply.Length == 0)
            {
                reply = Exchange(request);
            }
            return ExtractField(reply, name, offset, length, options, formula);
        }

        /// <summary>
        /// Every port exchange goes through here. IsBusy is cleared in finally, even if a call
        /// inside throws, so the loops, which skip work while IsBusy is set, resume afterwards.
        /// </summary>
        private byte[] Exchange(byte[] request)
        {
            byte[] reply = new byte[0];
            try
            {
                ClaimBusy();
                reply = SendAndReceive(request);
            }
            finally
            {
                IsBusy = false;
            }
            return reply;
        }

        /// <summary>
        /// Waits frameDelay after LastActivity, empties the input buffer, sends request[1] onward
        /// one byte at a time with echo checks, and reads request[0] reply bytes. Example:
        /// keepAliveRequest {4, 0x03, 0xFC, 0x00, 0xFF} sends four bytes and reads four.
        /// </summary>
        private byte[] SendAndReceive(byte[] request)
        {
            string log = "";
            try
            {
                while (TraceLogger.ElapsedMillis() < LastActivity + frameDelay)
                {
                    Thread.Sleep(1);
                }
                // Mono's ReadExisting waits ReadTimeout and throws when nothing is buffered, so the
                // buffer is discarded instead.
                Port.DiscardInBuffer();
                byte replyLength = request[0];
                for (int i = 1; i < request.Length; i++)
                {
                    log += SendByte(request[i]);
                }
                TraceLogger.AppendLog(log, 0);
                log = "";
                var reply = ReadBytes(replyLength);
                ErrorCount = 0;
                return reply;
            }
            catch (Exception ex)
            {
                // On failure an empty array is returned. While not stopping, the first two
                // failures (ErrorCount 0 and 1) drain up to 10 stray bytes at 100 ms and restore
                // the 400 ms timeout, and a third failure calls Reinitialize. After a good
                // reinitialisation ErrorCount stays at 2, so the next failure reinitializes again
                // until a success resets it to 0.
                if (!StopRequested)
                {
                    if (log != "")
                    {
                        TraceLogger.AppendLog(log, 0);
                    }
                    TraceLogger.AppendLog(ex.Message + FeatureFlags.GetString2(472), 1);
                    if (ErrorCount > 1)
                    {
                        if (!Reinitialize())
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
                        try
                        {
                            Port.ReadTimeout = 100;
                            for (int i = 0; i < 10; i++)
                            {
                                Port.ReadByte();
                            }
                        }
                        catch (Exception)
                        {
                            // Ignorar errores de vaciado de buffer
                        }
                        try
                        {
                            Port.ReadTimeout = 400;
                        }
                        catch (Exception)
                        {
                            // Ignorar errores al ajustar ReadTimeout
                        }
                    }
                }
                var result = new byte[0];
                return result;
            }
        }

        /// <summary>
        /// Sum of all bytes modulo 256 held in a byte; for example 0xF0 + 0x20 gives 0x10.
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
        /// Returns one field of a reply as text. offset counts from data[1], so the field starts at
        /// data[offset + 1], and the length is clipped to what the reply holds. Example: a 6-byte
        /// reply with offset 2 and length 4 starts at index 3 and takes 3 bytes. A reply too short
        /// to reach the first field byte gives an empty string.
        /// </summary>
        public override string ExtractField(byte[] data, string name, int offset, int length, string[] options, string formula)
        {
            if (FeatureFlags.IsEnabled(1348))
            {
                return "";
            }
            var fieldText = "";
            offset++;
            if (data.Length <= offset)
            {
                return fieldText;
            }
            int count = data.Length - offset;
            if (length < count)
            {
                count = length;
            }
            byte[] fieldBytes = new byte[count];
            for (int i = 0; i < fieldBytes.Length; i++)
            {
                fieldBytes[i] = data[i + offset];
            }
            fieldText = FormatValue(fieldBytes, name, options, formula);
            return fieldText;
        }

        /// <summary>
        /// Writes one byte and reads it back, because every byte written also arrives on the
        /// receive side of this line. Returns a log line, and throws when the echo differs or does
        /// not arrive within ReadTimeout.
        /// </summary>
        private string SendByte(byte value)
        {
            string log = "";
            if (FeatureFlags.IsEnabled(1352))
            {
                return "";
            }
            log = "";
            // Busy-waits without yielding until byteDelay ms have passed since the last activity.
            do
            {
            }
            while (TraceLogger.ElapsedMillis() < LastActivity + byteDelay);
            Port.Write(new byte[1] { value }, 0, 1);
            LastActivity = TraceLogger.ElapsedMillis();
            log = logTimePrefix + LastActivity + logSentPrefix + EcuScanUtilities.ByteToHex(value);
            byte echo = (byte)Port.ReadByte();
            int echoDelay = TraceLogger.ElapsedMillis() - LastActivity;
            // LastActivity moves forward by a third of the echo delay, and the next byteDelay gap
            // counts from there. Example: written at 1000 and echo read at 1012 gives echoDelay 12, so
            // LastActivity becomes 1004. An echo slower than 15 ms sets LatencyPadding to 25.
            LastActivity += echoDelay / 3;
            if (echoDelay > 15)
            {
                LatencyPadding = 25;
            }
            if (value != echo)
            {
                log = log + logTimePrefix + LastActivity + logEchoPrefix + EcuScanUtilities.ByteToHex(echo);
                throw new Exception(echoMismatchMessage);
            }
            return log;
        }

        /// <summary>
        /// Reads count bytes one at a time under the port's ReadTimeout. A timeout after at least
        /// one byte returns the full-length array with unread slots left 0; a timeout before any
        /// byte rethrows. Example: count 4 with only two bytes arriving returns {b0, b1, 0, 0}.
        /// </summary>
        private byte[] ReadBytes(int count)
        {
            byte[] reply = new byte[count];
            if (count == 0)
            {
                return reply;
            }
            int bytesRead = 0;
            try
            {
                for (int i = 0; i < count; i++)
                {
                    reply[i] = (byte)Port.ReadByte();
                    bytesRead++;
                }
            }
            catch (Exception ex)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(4244) + bytesRead + FeatureFlags.GetString2(908), 0);
                if (bytesRead == 0)
                {
                    throw ex;
                }
            }
            // LastActivity marks the end of the reply; frameDelay and keepAliveInterval count from
            // it.
            LastActivity = TraceLogger.ElapsedMillis();
            TraceLogger.AppendLog(logReceivedPrefix + EcuScanUtilities.BytesToHex(reply), 0);
            return reply;
        }

        /// <summary>
        /// Reads the selected parameters in cycles until StopRequested is set. It wakes every 60 ms
        /// and starts a cycle only when Threshold ms have passed since the last cycle's start, kept
        /// in TraceLogger.Retries, and no exchange holds IsBusy. In simulation it runs without a
        /// port.
        /// </summary>
        private void PollLoop()
        {
            if (FeatureFlags.IsEnabled(1356))
            {
                return;
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(504), 1);
            TraceLogger.Retries = 0;
            int cycle = 0;
            while (!StopRequested)
            {
                Thread.Sleep(60);
                // With no open port the loop exits, except in simulation.
                if (Port == null || !Port.IsOpen)
                {
                    if (!TraceLogger.IsReady)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(508), 1);
                        return;
                    }
                }
                if (!(TraceLogger.ElapsedMillis() > TraceLogger.Retries + TraceLogger.Threshold) || IsBusy)
                {
                    continue;
                }
                TraceLogger.Retries = TraceLogger.ElapsedMillis();
                cycle++;
                // While not running, the cycle counter resets, so interval counting starts again
                // from 1 when running resumes.
                if (!TraceLogger.IsRunning)
                {
                    cycle = 0;
                    Thread.Sleep(100);
                    continue;
                }
                for (int i = 0; i < Parameters.Count; i++)
                {
                    CommandEntry entry = Parameters[i];
                    // With IsEnabled set, an entry is read only on cycles that are multiples of
                    // its Interval: Interval 3 reads on cycles 3, 6 and 9. Without it, every
                    // selected entry is read each cycle.
                    if (!entry.IsSelected || (TraceLogger.IsEnabled && cycle % entry.Interval != 0))
                    {
                        continue;
                    }
                    if (TraceLogger.IsReady)
                    {
                        byte[][] cannedReplies = new byte[7][]
                        {
            new byte[4] { 4, 251, 69, 145 },
            new byte[4] { 4, 251, 0, 198 },
            new byte[4] { 4, 251, 0, 15 },
            new byte[4] { 4, 251, 0, 92 },
            new byte[4] { 4, 251, 0, 229 },
            new byte[4] { 4, 251, 0, 128 },
            new byte[7] { 6, 90, 153, 32, 3, 7, 19 }
                        };
                        // Simulated values are random numbers from 0 to 99; formats that start
                        // with one text instead take the field from the first canned reply.
                        entry.SetValue("" + Random.Next(0, 100));
                        if (entry.Format.StartsWith(FeatureFlags.GetString2(800)))
                        {
                            entry.SetValue(ExtractField(cannedReplies[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                        }
                        Thread.Sleep(simulationDelay);
                    }
                    else
                    {
                        entry.SetValue(ParseResponse(entry.Frames[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                        // A read that ended in Disconnect stops the loop right away instead of
                        // going on with the rest of the entries.
                        if (StopRequested)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(520), 1);
                            return;
                        }
                    }
                }
                // With IsLocked set, faults are read each cycle and joined into FaultSummary;
                // otherwise the summary is cleared.
                if (TraceLogger.IsLocked)
                {
                    var faults = ReadRecords();
                    if (faults != null)
                    {
                        string summary = "";
                        for (int j = 0; j < faults.Count; j++)
                        {
                            summary = summary + faults[j].ToDisplayString() + FeatureFlags.GetString2(44);
                        }
                        FaultSummary = summary;
                    }
                }
                else
                {
                    FaultSummary = "";
                }
                // The cycle's start time and fault summary go to the current record only when one
                // exists.
                if (TraceLogger.IsEnabled && TraceLogger.Records.Count > 0)
                {
                    TraceLogger.CurrentRecord().AddSample(TraceLogger.Retries, FaultSummary);
                }
                HasNewData = true;
                // cycleTime is this cycle's duration, and Mode keeps the largest seen. When not
                // IsEnabled, Mode is forced to the latest duration and becomes the next Threshold.
                // Example: a 180 ms cycle makes the next one start no earlier than 180 ms after
                // this one began. While IsEnabled, Threshold is left unchanged.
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
            TraceLogger.AppendLog(FeatureFlags.GetString2(524), 1);
        }

        /// <summary>
        /// Sends keepAliveRequest whenever the port has been idle longer than keepAliveInterval and
        /// no exchange holds IsBusy, checking every 10 ms. A reply counts as good when it has at
        /// least 4 bytes and its first is 0, and a bad reply is resent once. Runs only when its
        /// feature flag is enabled, and ends when StopRequested is set or the port closes.
        /// </summary>
        private void KeepAliveLoop()
        {
            if (FeatureFlags.IsEnabled(1360))
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(528), 1);
                while (!StopRequested)
                {
                    Thread.Sleep(10);
                    if (Port == null || !Port.IsOpen)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(532), 1);
                        return;
                    }
                    // Each exchange moves LastActivity forward, so keep-alives go out only during
                    // idle spells longer than keepAliveInterval.
                    if (TraceLogger.ElapsedMillis() > LastActivity + keepAliveInterval && !IsBusy)
                    {
                        byte[] reply = Exchange(keepAliveRequest);
                        if (reply.Length < 4 || reply[0] != 0)
                        {
                            reply = Exchange(keepAliveRequest);
                            if (reply.Length < 4 || reply[0] != 0)
                            {
                                TraceLogger.AppendLog(FeatureFlags.GetString2(536), 1);
                                // Only an empty second reply while ErrorCount is above 2
                                // disconnects with the error flag; any other bad reply is just
                                // logged.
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
}
