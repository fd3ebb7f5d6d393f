/*
 * Runs one session with a unit over a serial port. It opens the port at 1200 baud, reads an
 * identity frame that starts with 0x55, writes three echoed bytes and switches to 7812 baud; it
 * then either reads or clears records and disconnects, or starts keep-alive and poll threads for
 * live readings. Port.Write is called only in WriteEchoed, so every byte sent is read back as its
 * echo, and Exchange collects one reply byte after each request byte. LastActivity is shared
 * timing state: each write and read moves it, and writeDelay, requestDelay and the keep-alive
 * interval all count from it. IsBusy keeps the threads from interleaving exchanges, StopRequested
 * ends both loops, and under TraceLogger.IsReady canned data replaces port traffic.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace Devices.Serial
{
    /// <summary>
    /// Drives the unit over one SerialPort: a 1200 baud identity read, three echoed bytes, then
    /// 7812 baud. The keep-alive and poll threads share the port by spinning on IsBusy.
    /// </summary>
    public sealed class SerialRelayBoard : Core.SessionBase
    {
        int reservedValue1;
        int reservedValue2;
        /// <summary>
        /// Read timeout for the identity frame. It is also the timeout Exchange restores after
        /// draining, and the idle time after which KeepAliveLoop sends a request.
        /// </summary>
        int handshakeReadTimeout;
        /// <summary>
        /// Minimum ms between LastActivity and the next byte write. WriteEchoed busy-waits for it.
        /// </summary>
        int writeDelay;
        /// <summary>
        /// Sleep after each simulated entry in PollLoop.
        /// </summary>
        int demoDelay;
        /// <summary>
        /// Minimum idle ms after LastActivity before Exchange starts sending.
        /// </summary>
        int requestDelay;
        /// <summary>
        /// Port ReadTimeout used once the baud rate has switched to 7812.
        /// </summary>
        int readTimeout;
        byte[] keepAliveRequest;
        /// <summary>
        /// Hex text parsed as the reply in simulation. Reset replaces it, so later simulated reads
        /// return the new content.
        /// </summary>
        string demoFaultData;
        /// <summary>
        /// Hex request texts picked by ModuleID in ReadRecords. The byte count of the chosen text
        /// fixes the reply length that is accepted.
        /// </summary>
        string faultRequestDefault;
        string faultRequestVariant1;
        string faultRequestVariant2;
        string faultRequestVariant3;
        string singleBankRequest;
        /// <summary>
        /// Three single bytes that Reset sends in index order 0, 1, 2.
        /// </summary>
        byte[] resetSequence;
        /// <summary>
        /// Eight masks. Index n1 becomes the last digit n1 + 1 of a reading's Code.
        /// </summary>
        byte[] bitMasks;
        string reservedText1;
        string reservedText2;
        string reservedText3;
        string reservedText4;
        string echoMismatchMessage;
        string receivedByteLogPrefix;

        /// <summary>
        /// The constructor only forwards its arguments to the base class.
        /// </summary>
        public SerialRelayBoard(byte address, List<Sessions2.CommandEntry> identification, List<Sessions2.CommandEntry> parameters) : base(address, identification, parameters)
        {
        }

        /// <summary>
        /// Connection sequence. Every failure leaves as an exception caught at the bottom, which
        /// sets LastError and the Disconnect flags.
        /// </summary>
        public override void RunSession()
        {
            try
            {
                // Cleared here so failures from an earlier session do not count toward Exchange's
                // three-failure disconnect.
                ErrorCount = 0;

                // A Live request first waits 500 ms in 100 ms steps. IsDirty at any step throws
                // message 144, which the catch turns into an aborted disconnect with no error
                // flag.
                if (State == Devices.ConnectionState.Live)
                {
                    for (int n = 0; n < 5; n++)
                    {
                        if (App.Diagnostics2.TraceLogger.IsDirty)
                        {
                            throw new Exception(Resources2.FeatureFlags.GetString2(144));
                        }
                        Thread.Sleep(100);
                    }
                }

                // Simulation opens no port. The identity fields come from the init bytes, and only
                // the poll thread runs.
                if (App.Diagnostics2.TraceLogger.IsReady)
                {
                    // init serves as the simulated identity reply that ExtractField slices for
                    // each ReplyCommand.
                    byte[] init = { 49, 50, 55, 50, 48, 57, 53, 48, 48, 53, 55, 55 };
                    byte[] ack = { 0x0B, 0xF4, 0xAA, 0x50 };
                    byte[] response = { 0x0B, 0xF4, 0xFF, 0x00 };

                    // Two seconds in 100 ms steps, cancellable through IsDirty.
                    for (int n = 0; n < 20; n++)
                    {
                        if (App.Diagnostics2.TraceLogger.IsDirty)
                        {
                            throw new Exception(Resources2.FeatureFlags.GetString2(144));
                        }
                        Thread.Sleep(100);
                    }

                    App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(148), 1);

                    EcuIdentifier = Resources2.FeatureFlags.GetString2(2732);
                    // An entry whose first frame starts with byte 0 gets the identifier text
                    // instead of a field. Frames[0] must hold at least one byte, or indexing
                    // throws into the catch.
                    for (int n = 0; n < ReplyCommands.Count; n++)
                    {
                        Sessions2.CommandEntry cmd = ReplyCommands[n];
                        if (cmd.Frames[0][0] == 0)
                        {
                            cmd.SetValue(EcuIdentifier);
                        }
                        else
                        {
                            // Offset is 1-based in ExtractField. An entry with Offset 1 and Length
                            // 4 gets init[0..3].
                            cmd.SetValue(ExtractField(init, cmd.Format, cmd.Offset, cmd.Length, cmd.Labels, cmd.Unit));
                        }
                    }

                    // Cleared before the thread starts, because PollLoop exits as soon as it sees
                    // StopRequested set.
                    StopRequested = false;
                    IsConnected = true;
                    // Under IsReady, PollLoop keeps running with a null Port instead of returning.
                    Thread poll = new Thread(PollLoop);
                    poll.Priority = ThreadPriority.Highest;
                    poll.Start();

                    OnConnected();
                    // Throwing 164 jumps to the shared catch, which sets LastError to 876 and
                    // calls Disconnect with error and aborted both false. Under IsReady,
                    // Disconnect returns early in that case, so the simulated session and its poll
                    // thread keep running.
                    throw new Exception(Resources2.FeatureFlags.GetString2(164));
                }

                // Port indices 4 and 5 run RunSerialHandshake before the port opens. Index 5 also
                // waits 2.5 s before it and 3.5 s after it, on top of the shared 500 ms.
                if ((Preferences.AppSettings.PortIndex() == 4) || (Preferences.AppSettings.PortIndex() == 5))
                {
                    if (Preferences.AppSettings.PortIndex() == 5)
                    {
                        for (int n = 0; n < 25; n++)
                        {
                            if (App.Diagnostics2.TraceLogger.IsDirty)
                            {
                                throw new Exception(Resources2.FeatureFlags.GetString2(144));
                            }
                            Thread.Sleep(100);
                        }
                    }

                    Scanning.DeviceLink2.RunSerialHandshake();
                    Thread.Sleep(500);

                    if (Preferences.AppSettings.PortIndex() == 5)
                    {
                        for (int n = 0; n < 35; n++)
                        {
                            if (App.Diagnostics2.TraceLogger.IsDirty)
                            {
                                throw new Exception(Resources2.FeatureFlags.GetString2(144));
                            }
                            Thread.Sleep(100);
                        }
                    }
                }

                try
                {
                    // 1200 baud, 8 data bits, no parity, one stop bit. All reads here are
                    // synchronous ReadByte calls, so ReceivedBytesThreshold only affects the
                    // DataReceived event.
                    Port = new SerialPort(Preferences.AppSettings.PortName(), 1200, Parity.None, 8, StopBits.One);
                    Port.WriteBufferSize = 2;
                    Port.WriteTimeout = 5000;
                    Port.ReceivedBytesThreshold = 1000;
                    Port.Handshake = Handshake.None;
                    Port.Open();
                    App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(172), 1);
                }
                catch (Exception e)
                {
                    // LastError keeps the port's own message, because the catch below overwrites
                    // it only for messages 144 and 164. Message 268 is excluded from the error
                    // flag.
                    LastError = e.Message;
                    App.Diagnostics2.TraceLogger.AppendLog(e.Message, 1);
                    throw new Exception(Resources2.FeatureFlags.GetString2(268));
                }

                if (App.Diagnostics2.TraceLogger.IsDirty)
                {
                    throw new Exception(Resources2.FeatureFlags.GetString2(144));
                }

                // Start of an 8000 ms window for reading the identity frame.
                LastActivity = App.Diagnostics2.TraceLogger.ElapsedMillis();
                App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(856), 1);
                // A ReadByte that times out throws into the inner catch. The loop then sleeps 10
                // ms and restarts from the 0x55 byte.
                Port.ReadTimeout = handshakeReadTimeout;

                // The loop ends by break after a full frame or when the window runs out. An
                // expired window raises nothing, and the session continues with EcuIdentifier
                // unchanged.
                while (App.Diagnostics2.TraceLogger.ElapsedMillis() < LastActivity + 8000)
                {
                    try
                    {
                        // chk sums the 0x55 and the four ID bytes, wrapping at 256.
                        byte chk = 0;

                        // READ ID: Module responds with "U", ID1, ID2, ID3, ID4, checksum(7bits)
                        byte uByte = (byte)Port.ReadByte();
                        App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(4200) + EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(uByte), 0);
                        chk += uByte;

                        // A wrong first byte throws into the inner catch, so a stray byte only
                        // restarts the frame read.
                        if (uByte != 0x55)
                        {
                            App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(860), 1);
                            throw new Exception(Resources2.FeatureFlags.GetString2(864));
                        }

                        byte id1 = (byte)Port.ReadByte();
                        App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(4204) + EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(id1), 0);
                        chk += id1;

                        byte id2 = (byte)Port.ReadByte();
                        App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(4208) + EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(id2), 0);
                        chk += id2;

                        byte id3 = (byte)Port.ReadByte();
                        App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(4248) + EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(id3), 0);
                        chk += id3;

                        byte id4 = (byte)Port.ReadByte();
                        App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(4252) + EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(id4), 0);
                        chk += id4;
                        
                        byte checkByte = (byte)Port.ReadByte();
                        App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(4256) + EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(checkByte), 0);

                        // End of the frame. The echo writes below are timed from here.
                        LastActivity = App.Diagnostics2.TraceLogger.ElapsedMillis();

                        // Only the low seven bits are compared. If the five bytes sum to 0x1C5,
                        // chk becomes 0xC5 and then 0x45, so a check byte of either 0x45 or 0xC5
                        // matches.
                        byte receiveChecksum = checkByte;
                        checkByte = (byte)(checkByte & 0x7f);
                        chk = (byte)(chk & 0x7f);

                        // A mismatch is only logged, and the frame is still accepted.
                        if (checkByte != chk)
                        {
                            App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(868), 1);
                        }

                        // The identifier is the hex of the four ID bytes followed by the unmasked
                        // check byte.
                        EcuIdentifier = EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(new byte[] { id1, id2, id3, id4, receiveChecksum });
                        App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(276) + EcuIdentifier, 0);

                        break;
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(10);
                    }

                    if (App.Diagnostics2.TraceLogger.IsDirty)
                    {
                        throw new Exception(Resources2.FeatureFlags.GetString2(144));
                    }
                }

                // Raising LastActivity delays WriteEchoed's wait. 0x0f goes out no earlier than
                // 550 + writeDelay ms after the frame ended, and each later byte waits 110 or 115
                // ms more past the echo-based LastActivity. An echo mismatch or timeout throws
                // into the outer catch, which disconnects with the error flag set.
                LastActivity += 550;
                WriteEchoed(0x0f);
                LastActivity += 550 - 440;
                WriteEchoed(0xaa);
                LastActivity += 550 - 440;
                WriteEchoed(0xcc);
                LastActivity += 590 - 475;

                App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(272), 1);
                // The port stays open through the baud change. Reads from here on use readTimeout.
                Port.BaudRate = 7812;
                Port.ReadTimeout = readTimeout;

                // ReadFaults reads once. ClearFaults resets and then reads. FaultCodes is null
                // when the reply length does not match.
                if (State == Devices.ConnectionState.ReadFaults)
                {
                    Thread.Sleep(200);
                    FaultCodes = ReadRecords();
                }

                if (State == Devices.ConnectionState.ClearFaults)
                {
                    Thread.Sleep(100);
                    Reset();
                    Thread.Sleep(100);
                    FaultCodes = ReadRecords();
                }

                // Only Live goes on to the threads. Every other state disconnects here without an
                // error flag.
                if (State != Devices.ConnectionState.Live)
                {
                    Disconnect(false);
                    return;
                }

                if (App.Diagnostics2.TraceLogger.IsDirty)
                {
                    throw new Exception(Resources2.FeatureFlags.GetString2(144));
                }

                // StopRequested is cleared before either loop starts, since both exit as soon as
                // it is true.
                Thread keepAliveThread = new Thread(KeepAliveLoop);
                keepAliveThread.Priority = ThreadPriority.Highest;
                StopRequested = false;
                keepAliveThread.Start();

                // Both loops run at highest priority and poll the same port, serialised only by
                // IsBusy.
                Thread pollThread = new Thread(PollLoop);
                pollThread.Priority = ThreadPriority.Highest;
                pollThread.Start();

                // These reads run after both loops started, so they compete with them for IsBusy.
                for (int n = 0; n < ReplyCommands.Count; n++)
                {
                    Sessions2.CommandEntry cmd = ReplyCommands[n];
                    // Same rule as in simulation, but each field is requested over the port
                    // through ParseResponse.
                    if (cmd.Frames[0][0] == 0)
                    {
                        cmd.SetValue(EcuIdentifier);
                    }
                    else
                    {
                        cmd.SetValue(ParseResponse(cmd.Frames[0], cmd.Format, cmd.Offset, cmd.Length, cmd.Labels, cmd.Unit));
                    }
                }

                // Set only after the ReplyCommands reads, whereas simulation sets it before
                // starting its thread.
                IsConnected = true;
                OnConnected();
            }
            catch (Exception e)
            {
                // LastError changes only for message 144, which becomes localized text 1320, and
                // for message 164, which becomes 876. Other messages leave LastError as it was.
                if (e.Message == Resources2.FeatureFlags.GetString2(144))
                {
                    LastError = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1320));
                }

                if (e.Message == Resources2.FeatureFlags.GetString2(164))
                {
                    LastError = Resources2.FeatureFlags.GetString2(876);
                }

                App.Diagnostics2.TraceLogger.AppendLog(e.Message, 2);
                App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(284), 1);
                // The error flag is true for every message except 164, 268 and 144, and aborted is
                // true only for 144. An echo mismatch gives (true, false) and a cancel gives
                // (false, true).
                Disconnect((e.Message != Resources2.FeatureFlags.GetString2(164)) && (e.Message != Resources2.FeatureFlags.GetString2(268)) && (e.Message != Resources2.FeatureFlags.GetString2(144)), e.Message == Resources2.FeatureFlags.GetString2(144));
                return;
            }
            return;
        }

        /// <summary>
        /// A second call returns at once while StopRequested is set. Under IsReady, only an abort
        /// ends the session. The 500 ms wait is longer than the loops' 20 ms and 60 ms sleeps, so
        /// they can see StopRequested before the port closes.
        /// </summary>
        public override void Disconnect(bool error, bool aborted)
        {
            // StopRequested is set before the port closes, so a call from Exchange or
            // KeepAliveLoop during teardown returns here. It stays set until RunSession clears it.
            if (StopRequested)
            {
                return;
            }

            App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(288) + (error ? Resources2.FeatureFlags.GetString2(292) : ""), 1);
            if (App.Diagnostics2.TraceLogger.IsReady && !aborted)
                return;

            // StopRequested is set before the sleep so both loops stop starting new exchanges
            // during the wait.
            StopRequested = true;
            IsConnected = false;

            Thread.Sleep(500);
            // A failed close is logged, and the remaining log lines and OnDisconnected still run.
            if (!((Port == null) || !Port.IsOpen))
            {
                try
                {
                    Port.Close();
                    App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(128), 1);
                }
                catch (Exception e)
                {
                    App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(132) + e.Message, 1);
                }
                App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(136), 1);
                App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(44), 1);
            }

            // Runs whether or not a port was open, and passes aborted through.
            OnDisconnected(aborted);
        }

        /// <summary>
        /// Each byte of the reply is a bank of eight flags. Every set bit becomes a reading with
        /// Status 1, and Code joins the byte index with the 1-based bit position. A set bit at mask
        /// index 2 in byte 3 gives Code "33".
        /// </summary>
        List<Protocol2.Reading> ReadSingleBankStates()
        {
            var readings = new List<Protocol2.Reading>();
            byte[] request = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(singleBankRequest);
            byte[] reply = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(demoFaultData);

            // In simulation the reply is demoFaultData whatever the request, and the length check
            // below is skipped.
            if (App.Diagnostics2.TraceLogger.IsReady)
                reply = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(demoFaultData);
            else
                reply = ExchangeLocked(request);

            // A failed Exchange returns an empty array, so it also ends here with null.
            if (reply.Length != request.Length && !App.Diagnostics2.TraceLogger.IsReady)
            {
                App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(300), 1);
                return null;
            }

            // Bytes are indexed up to the request's length.
            int length = request.Length;
            App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(2740) + EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(reply), 0);

            for (int n = 0; n < length; n++)
            {
                for (int n1 = 0; n1 < 8; n1++)
                {
                    if ((reply[n] & bitMasks[n1]) != 0)
                    {
                        try
                        {
                            var reading = new Protocol2.Reading();
                            reading.Code = (n).ToString() + (n1 + 1).ToString();
                            // Always 1 here, because only set bits reach this point.
                            reading.Status = (byte)(((reply[n] & bitMasks[n1]) != 0) ? 1 : 0);
                            reading.Count = 0;
                            reading.Category = "";
                            reading.StatusText = "";
                            reading.CountText = "";
                            reading.DisplayCode = "";

                            string statusText = "";
                            if ((reading.Status & 1) == 1)
                            {
                                statusText = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(364));
                            }

                            string detail = "";
                            if ((reading.Status & 1) == 1)
                            {
                                detail = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(324));
                            }

                            reading.StatusText = statusText;
                            // The text is appended to whatever Details a new Reading already
                            // holds.
                            reading.Details = reading.Details + detail + Resources2.FeatureFlags.GetString2(772);
                            readings.Add(reading);
                        }
                        catch (Exception)
                        {
                            // A failure while building one reading is logged, and the loop goes on
                            // with the other bits.
                            App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(880), 0);
                        }
                    }
                }
            }

            return readings;
        }

        public override List<Protocol2.Reading> ReadRecords()
        {
            // One ModuleID text switches to the single-bank layout.
            if (ModuleID == Resources2.FeatureFlags.GetString2(2744))
                return ReadSingleBankStates();

            var readings = new List<Protocol2.Reading>();
            // The default request applies unless ModuleID matches one of the texts below. Texts
            // 2752 and 2756 both select variant 2.
            byte[] request = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(faultRequestDefault);

            if (ModuleID == Resources2.FeatureFlags.GetString2(2748))
                request = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(faultRequestVariant1);
            if (ModuleID == Resources2.FeatureFlags.GetString2(2752))
                request = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(faultRequestVariant2);
            if (ModuleID == Resources2.FeatureFlags.GetString2(2756))
                request = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(faultRequestVariant2);
            if (ModuleID == Resources2.FeatureFlags.GetString2(2760))
                request = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(faultRequestVariant3);

            // Simulation returns demoFaultData whatever the request, as in the single-bank read.
            byte[] reply = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(demoFaultData);

            if (App.Diagnostics2.TraceLogger.IsReady)
                reply = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(demoFaultData);
            else
                reply = ExchangeLocked(request);

            if (reply.Length != request.Length && !App.Diagnostics2.TraceLogger.IsReady)
            {
                App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(300), 1);
                return null;
            }

            // The reply is split into two equal halves. With a 4-byte request, length is 2, and
            // reply[0] pairs with reply[2] and reply[1] with reply[3]. For an odd request length,
            // the last byte is never read.
            int length = request.Length / 2;
            App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(2740) + EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(reply), 0);

            for (int n = 0; n < length; n++)
            {
                for (int n1 = 0; n1 < 8; n1++)
                {
                    // A reading is made when the bit is set in either half.
                    if ( ((reply[n] & bitMasks[n1]) != 0)||((reply[n+length] & bitMasks[n1]) != 0) )
                    {
                        try
                        {
                            var reading = new Protocol2.Reading();
                            reading.Code = (n).ToString() + (n1 + 1).ToString();
                            reading.Status = (byte)(((reply[n] & bitMasks[n1]) != 0) ? 1 : 0);
                            // The first half adds 1 and the second adds 2. A bit set in both
                            // halves gives Status 3.
                            reading.Status+= (byte)(((reply[n+length] & bitMasks[n1]) != 0) ? 2: 0);
                            reading.Count = 0;
                            reading.Category = "";
                            reading.StatusText = "";
                            reading.CountText = "";
                            reading.DisplayCode = "";

                            string statusText = "";
                            // Status bit 1 wins. Status 3 shows text 364 with detail 324, and only
                            // Status 2 shows text 360 with detail 628.
                            if ((reading.Status & 1) == 1)
                            {
                                statusText = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(364));
                            }
                            else if ((reading.Status & 2) == 2)
                            {
                                statusText = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(360));
                            }

                            string detail = "";
                            if ((reading.Status & 1) == 1)
                            {
                                detail = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(324));
                            }
                            else if ((reading.Status & 2) == 2)
                            {
                                detail = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(628));
                            }

                            reading.StatusText = statusText;
                            reading.Details = reading.Details + detail + Resources2.FeatureFlags.GetString2(772);
                            readings.Add(reading);
                        }
                        catch (Exception)
                        {
                            App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(880), 0);
                        }
                    }
                }
            }

            return readings;
        }

        public override void Reset()
        {
            if (App.Diagnostics2.TraceLogger.IsReady)
            {
                // In simulation no bytes are sent. Replacing the canned data is the whole reset.
                demoFaultData = Resources2.FeatureFlags.GetString2(2764);
                return;
            }

            try
            {
                // IsBusy is held across all three bytes, so polls and keep-alives cannot slip in
                // between.
                ClaimBusy();

                // Each Exchange sends one byte and reads one reply byte, and both replies are
                // discarded. A failed Exchange returns empty, and Reset carries on.
                Exchange(new byte[] { resetSequence[0] });
                Exchange(new byte[] { resetSequence[1] });

                byte replyByte = 0;
                // Up to 120 read attempts for a single byte. The first byte received ends the
                // loop, and IsDirty stops the wait early.
                for (int n = 0; n < 120; n++)
                {
                    if (App.Diagnostics2.TraceLogger.IsDirty)
                        break;
                    // Refreshing LastActivity on every attempt makes requestDelay and the
                    // keep-alive count from the latest try. Each attempt lasts up to the port's
                    // ReadTimeout.
                    LastActivity = App.Diagnostics2.TraceLogger.ElapsedMillis();
                    try
                    {
                        replyByte = ReadResponseByte();
                        break;
                    }
                    catch (Exception)
                    {
                    }
                }

                // Sent whether or not a byte arrived.
                Exchange(new byte[] { resetSequence[2] });

                // replyByte stays 0 when nothing arrived, so a missing reply is also logged with
                // 372.
                if (replyByte != 255)
                {
                    App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(372), 1);
                }
            }
            finally
            {
                // Anything thrown outside Exchange and the read loop still propagates to the
                // caller, with IsBusy cleared.
                IsBusy = false;
            }
        }

        protected override void ProcessItem(Sessions2.CommandEntry entry)
        {
            // In simulation no bytes are sent. Entries whose Format lacks text 1068 wait 3 s, and
            // every entry reports result 380.
            if (App.Diagnostics2.TraceLogger.IsReady)
            {
                if (!entry.Format.Contains(Resources2.FeatureFlags.GetString2(1068)))
                {
                    Thread.Sleep(3000);
                }
                ReportResult(false, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(380)), "");
                return;
            }

            ExecuteCommand(entry);
        }

        /// <summary>
        /// Frames[0] must be answered with 0xAA as its first reply byte. Frames[1] is sent
        /// next, up to 120 reads wait for one byte, and Frames[2] is sent before the result is
        /// reported. A cancel reports 1156, a reply of 255 reports 380, anything else reports 416.
        /// </summary>
        void ExecuteCommand(Sessions2.CommandEntry entry)
        {
            // Stays 0 when no byte arrives, which leads to the 416 report at the end.
            byte replyByte = 0;
            bool cancelled = false;

            try
            {
                ClaimBusy();

                byte[] startReply = Exchange(entry.Frames[0]);
                // A failed Exchange returns an empty array, so it also takes this branch. IsBusy
                // is cleared before reporting, and the finally clears it again.
                if (startReply.Length < 1 || startReply[0] != 0xAA)
                {
                    IsBusy = false;
                    ReportResult(false, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(416)), Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(408)));
                    return;
                }

                Exchange(entry.Frames[1]);

                for (int n = 0; n < 120; n++)
                {
                    if (App.Diagnostics2.TraceLogger.IsDirty)
                    {
                        cancelled = true;
                        break;
                    }

                    // Each attempt moves LastActivity, so the keep-alive does not fire during the
                    // wait.
                    LastActivity = App.Diagnostics2.TraceLogger.ElapsedMillis();
                    try
                    {
                        replyByte = ReadResponseByte();
                        break;
                    }
                    catch (Exception)
                    {
                    }
                }

                // Past the 0xAA check, Frames[2] is sent even after a cancel or when no byte
                // arrived.
                Exchange(entry.Frames[2]);
            }
            finally
            {
                IsBusy = false;
            }

            // Reporting happens after the finally, so the port is already released while
            // ReportResult runs.
            if (cancelled)
            {
                ReportResult(false, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1156)), Resources2.FeatureFlags.GetString2(44));
                return;
            }

            if (replyByte == 255)
            {
                ReportResult(false, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(380)), "");
                return;
            }

            string detail = "";
            ReportResult(false, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(416)), detail);
        }

        public override string ParseResponse(byte[] bytes, string format, int offset, int length, string[] options, string requestKey)
        {
            // One retry on an empty reply, since Exchange returns empty on failure. IsBusy is
            // released between the attempts, so another thread may exchange in between, and both
            // failures count in ErrorCount.
            byte[] reply = ExchangeLocked(bytes);
            if (reply.Length == 0)
            {
                reply = ExchangeLocked(bytes);
            }

            // The slice is taken from the reply bytes, not from the request.
            return ExtractField(reply, format, offset, length, options, requestKey);
        }

        /// <summary>
        /// Spins until IsBusy clears, holds it for one Exchange, and clears it in finally even if
        /// the exchange throws.
        /// </summary>
        byte[] ExchangeLocked(byte[] bytes)
        {
            byte[] result = new byte[0];
            try
            {
                ClaimBusy();
                result = Exchange(bytes);
            }
            finally
            {
                IsBusy = false;
            }
            return result;
        }

        /// <summary>
        /// Waits requestDelay after the last activity and drops any unread input. It then sends
        /// each byte with its echo and reads one reply byte per byte sent, so a successful reply
        /// always has the request's length. Every failure returns an empty array. Three failures in
        /// a row (ErrorCount 0→1→2, then &gt;1) request a disconnect; a success resets the count.
        /// </summary>
        byte[] Exchange(byte[] data)
        {
            try
            {
                // One reply byte per request byte. An empty request gives an empty reply, which
                // callers treat as failure.
                byte[] reply = new byte[data.Length];
                // Sleeps 1 ms per check, unlike WriteEchoed's busy spin.
                while (App.Diagnostics2.TraceLogger.ElapsedMillis() < LastActivity + requestDelay)
                {
                    Thread.Sleep(1);
                }

                // Stale input is discarded so the reply bytes line up with this request.
                Port.ReadExisting();
                for (int i = 0; i < data.Length; i++)
                {
                    WriteEchoed(data[i]);
                    // Echo and reply alternate per byte. For request A B the port reads echo A,
                    // reply 1, echo B, reply 2.
                    reply[i] = ReadResponseByte();
                }

                ErrorCount = 0;
                return reply;
            }
            catch (Exception e)
            {
                // During shutdown, failures are silent and do not change ErrorCount.
                if (!StopRequested)
                {
                    App.Diagnostics2.TraceLogger.AppendLog(e.Message + Resources2.FeatureFlags.GetString2(472), 1);
                    if (ErrorCount > 1)
                    {
                        // Cleared before Disconnect, which sleeps 500 ms and closes the port. The
                        // caller's finally clears it again.
                        IsBusy = false;
                        App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(476), 1);
                        Disconnect(true);
                    }
                    else
                    {
                        ErrorCount++;
                        try
                        {
                            // Drains up to ten stray bytes at 100 ms each. The first timeout ends
                            // the drain through the catch.
                            Port.ReadTimeout = 100;
                            for (int n = 0; n < 10; n++)
                            {
                                Port.ReadByte();
                            }
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            // From here on, reads use handshakeReadTimeout.
                            Port.ReadTimeout = handshakeReadTimeout;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                return new byte[0];
            }
        }

        byte ComputeChecksum(byte[] bytes)
        {
            // The sum wraps at 256, so 0xF0 plus 0x20 gives 0x10.
            byte sum = 0;

            for (int n = 0; n < bytes.Length; n++)
            {
                sum += bytes[n]; 
            }
            return sum;
        }

        public override string ExtractField(byte[] data, string format, int offset, int length, string[] options, string requestKey)
        {
            string result = "";
            // The offset is 1-based. An offset past the data's end returns an empty string.
            offset--;
            if (data.Length <= offset)
            {
                return result;
            }

            int count = data.Length - offset;
            // The count is clipped to the bytes that remain. With 12 data bytes, offset 11 and
            // length 4, only the bytes at indices 10 and 11 are taken.
            if (length < count)
            {
                count = length;
            }

            byte[] field = new byte[count];
            for (int n = 0; n < field.Length; n++)
            {
                field[n] = data[n + offset];
            }

            // FormatValue turns the sliced bytes into text using format, options and requestKey.
            result = FormatValue(field, format, options, requestKey);
            return result;
        }

        void WriteEchoed(byte b)
        {
            // Spins without sleeping until writeDelay ms have passed since LastActivity.
            do
            {
            }
            while (App.Diagnostics2.TraceLogger.ElapsedMillis() < LastActivity + writeDelay);

            Port.Write(new byte[] { b }, 0, 1);
            LastActivity = App.Diagnostics2.TraceLogger.ElapsedMillis();
            App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(924) + EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(b), 0);

            // Waits up to the port's ReadTimeout. A timeout propagates to the caller.
            byte echo = (byte)Port.ReadByte();

            // The echo round trip is measured, and LastActivity moves to a third of the way
            // through it. For example, if the echo arrives after 30 ms, LastActivity becomes
            // write time + 10 ms, and LatencyPadding is set to 25 because 30 > 15. This
            // method only ever raises it to 25.
            int roundTrip = App.Diagnostics2.TraceLogger.ElapsedMillis() - LastActivity;
            LastActivity += roundTrip / 3;
            if (roundTrip > 15)
            {
                LatencyPadding = 25;
            }

            // The check comes after the timing update, so LastActivity and LatencyPadding change
            // even when the echo is wrong.
            if (b != echo)
            {
                App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(896) + EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(echo), 0);
                throw new Exception(echoMismatchMessage);
            }
        }

        byte ReadResponseByte()
        {
            byte value = 0;
            // A timeout propagates before LastActivity moves, so only a byte actually received
            // refreshes it.
            value = (byte)Port.ReadByte();

            LastActivity = App.Diagnostics2.TraceLogger.ElapsedMillis();
            App.Diagnostics2.TraceLogger.AppendLog(receivedByteLogPrefix + EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(value), 0);
            return value;
        }

        /// <summary>
        /// A cycle starts once Threshold ms have passed since the last cycle start and no exchange
        /// holds IsBusy. cycle counts cycles. While IsEnabled, an entry is read only when cycle is a
        /// multiple of its Interval, so Interval must not be 0. Example: a Interval of 3
        /// reads on cycles 3, 6 and 9.
        /// </summary>
        void PollLoop()
        {
            App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(504), 1);
            // Retries holds the start time of the current cycle. Resetting it to 0 lets the first
            // cycle start at once.
            App.Diagnostics2.TraceLogger.Retries = 0;
            int cycle = 0;

            while (!StopRequested)
            {
                Thread.Sleep(60);
                // With no open port, only simulation keeps looping.
                if ((Port == null) || !Port.IsOpen)
                {
                    if (!App.Diagnostics2.TraceLogger.IsReady)
                    {
                        App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(508), 1);
                        return;
                    }
                }

                if (App.Diagnostics2.TraceLogger.ElapsedMillis() > App.Diagnostics2.TraceLogger.Retries + App.Diagnostics2.TraceLogger.Threshold && !IsBusy)
                {
                    App.Diagnostics2.TraceLogger.Retries = App.Diagnostics2.TraceLogger.ElapsedMillis();
                    cycle++;
                    // While not running, the counter restarts at 0, nothing is read, and the loop
                    // idles another 100 ms.
                    if (!App.Diagnostics2.TraceLogger.IsRunning)
                    {
                        cycle = 0;
                        Thread.Sleep(100);
                    }
                    else
                    {
                        for (int n = 0; n < Parameters.Count; n++)
                        {
                            Sessions2.CommandEntry entry = Parameters[n];
                            if (entry.IsSelected)
                            {
                                // Without IsEnabled, every selected entry is read on every cycle.
                                if (!App.Diagnostics2.TraceLogger.IsEnabled || cycle % entry.Interval == 0)
                                {
                                    if (App.Diagnostics2.TraceLogger.IsReady)
                                    {
                                        List<byte[]> cannedReplies = new List<byte[]>();
                                        cannedReplies.Add(new byte[] { 0x04, 0xfb, 0x45, 0x91 });
                                        cannedReplies.Add(new byte[] { 0x04, 0xfb, 0x00, 0xc6 });
                                        cannedReplies.Add(new byte[] { 0x04, 0xfb, 0x00, 0x0f });
                                        cannedReplies.Add(new byte[] { 0x04, 0xfb, 0x00, 0x5c });
                                        cannedReplies.Add(new byte[] { 0x04, 0xfb, 0x00, 0xe5 });
                                        cannedReplies.Add(new byte[] { 0x04, 0xfb, 0x00, 0x80 });
                                        cannedReplies.Add(new byte[] { 0x06, 0x5a, 0x99, 0x20, 0x03, 0x07, 0x13 });
                                        // A simulated entry gets a random number from 0 to 99.
                                        // Entries whose Format starts with text 800 are then
                                        // overwritten by a field from the first canned reply.
                                        entry.SetValue(Random.Next(0, 100).ToString() ?? "");
                                        if (entry.Format.StartsWith(Resources2.FeatureFlags.GetString2(800)))
                                        {
                                            entry.SetValue(ExtractField(cannedReplies[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                        }
                                        Thread.Sleep(demoDelay);
                                    }
                                    else
                                    {
                                        entry.SetValue(ParseResponse(entry.Frames[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                        // A failed Exchange inside ParseResponse can request a
                                        // disconnect, so StopRequested is checked after every
                                        // read.
                                        if (StopRequested)
                                        {
                                            App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(520), 1);
                                            return;
                                        }
                                    }
                                }
                            }
                        }

                        // With IsLocked set, records are read every cycle. A null result keeps the
                        // previous FaultSummary.
                        if (App.Diagnostics2.TraceLogger.IsLocked)
                        {
                            List<Protocol2.Reading> readings = ReadRecords();
                            if (readings != null)
                            {
                                string summary = "";
                                for (int num2 = 0; num2 < readings.Count; num2++)
                                {
                                    // Each reading's display text is followed by separator 44,
                                    // including the last one.
                                    summary = summary + readings[num2].ToDisplayString() + Resources2.FeatureFlags.GetString2(44);
                                }
                                FaultSummary = summary;
                            }
                        }
                        else
                        {
                            FaultSummary = "";
                        }

                        if (App.Diagnostics2.TraceLogger.IsEnabled && App.Diagnostics2.TraceLogger.Records.Count > 0)
                        {
                            // The sample is stamped with this cycle's start time.
                            App.Diagnostics2.TraceLogger.CurrentRecord().AddSample(App.Diagnostics2.TraceLogger.Retries, FaultSummary);
                        }

                        // Set on every completed cycle, even when no entry was read.
                        HasNewData = true;
                        // elapsed is this cycle's duration, measured from its start in Retries. While
                        // IsEnabled, Mode only grows and Threshold is left alone. Otherwise Mode
                        // becomes exactly elapsed and is copied to Threshold. For example, a 180 ms
                        // cycle gives Threshold 180, so the next cycle begins at the first 60 ms
                        // check.
                        int elapsed = App.Diagnostics2.TraceLogger.ElapsedMillis() - App.Diagnostics2.TraceLogger.Retries;
                        if (elapsed > App.Diagnostics2.TraceLogger.Mode)
                        {
                            App.Diagnostics2.TraceLogger.Mode = elapsed;
                        }

                        if (!App.Diagnostics2.TraceLogger.IsEnabled)
                        {
                            if (elapsed < App.Diagnostics2.TraceLogger.Mode)
                            {
                                App.Diagnostics2.TraceLogger.Mode = elapsed;
                            }
                            App.Diagnostics2.TraceLogger.Threshold = App.Diagnostics2.TraceLogger.Mode;
                        }
                    }
                }
            }

            App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(524), 1);
        }

        /// <summary>
        /// Sends keepAliveRequest after handshakeReadTimeout ms without activity while no exchange
        /// runs, so regular polling traffic suppresses it. A failure gets one immediate retry, and
        /// a disconnect is requested only when ErrorCount &gt; 2.
        /// </summary>
        void KeepAliveLoop()
        {
            App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(528), 1);
            while (!StopRequested)
            {
                Thread.Sleep(20);
                // Unlike PollLoop, this loop exits on a closed port even in simulation.
                if ((Port == null) || !Port.IsOpen)
                {
                    App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(532), 1);
                    return;
                }

                // Checked every 20 ms. Both idle time and a free port are needed.
                if (App.Diagnostics2.TraceLogger.ElapsedMillis() > LastActivity + handshakeReadTimeout && !IsBusy)
                {
                    byte[] reply = ExchangeLocked(keepAliveRequest);

                    if (reply.Length < 1)
                    {
                        // Immediate retry, still subject to ExchangeLocked's IsBusy and
                        // requestDelay waits. Exchange itself disconnects on the third failure in
                        // a row.
                        reply = ExchangeLocked(keepAliveRequest);
                        if (reply.Length < 1)
                        {
                            App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(536), 1);
                            if (reply.Length == 0 && ErrorCount > 2)
                            {
                                App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(540), 1);
                                Disconnect(true);
                            }
                        }
                    }
                }
            }

            App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(544), 1);
        }
    }
}
