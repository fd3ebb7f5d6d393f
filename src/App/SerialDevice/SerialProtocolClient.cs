using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using af;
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
    /// Session over a serial port that wakes the unit by bit-banging its address with break, then
    /// exchanges echoed request bytes at 1200 baud.
    /// </summary>
    public sealed class SerialProtocolClient : SessionBase
    {
        private int reservedValue1;
        private int reservedValue2;
        private int readTimeout;
        private int byteDelay;
        private int simulationDelay;
        private int frameDelay;
        private int keepAliveInterval;
        private byte[] keepAliveRequest;
        private string[] simulatedFaultResponses;
        private string[] faultRequests;
        private string[] faultRequestsAlt;
        private string[] faultRequestsLegacy;
        private byte[] faultCodeBases;
        private byte[] probeRequest;
        private int reinitCount;
        private byte[] bitMasks;
        private string logTimePrefix;
        private string logSentPrefix;
        private string logSpare;
        private string logEchoPrefix;
        private string echoMismatchMessage;
        private string logReceivedPrefix;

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
            if (FeatureFlags.IsEnabled(1336))
            {
                return;
            }
            try
            {
                ErrorCount = 0;
                if (State == ConnectionState.Live)
                {
                    // An IsDirty abort throws message 144. The catch turns this into the localized
                    // cancel text and reports it to Disconnect as user-cancelled.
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
                    // Canned simulation frames; only the first is used here, for every info
                    // command with a real request.
                    byte[][] array = new byte[3][]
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
                    for (int j = 0; j < ReplyCommands.Count; j++)
                    {
                        CommandEntry entry = ReplyCommands[j];
                        if (entry.Frames[0][0] == 0)
                        {
                            entry.SetValue(EcuIdentifier);
                            continue;
                        }
                        entry.SetValue(ExtractField(array[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                    }
                    StopRequested = false;
                    IsConnected = true;
                    new Thread(PollLoop) { Priority = ThreadPriority.Highest }.Start();
                    OnConnected();
                    // In simulation this throw runs the catch below after OnConnected, which sets
                    // LastError from string 876. Disconnect then returns early while
                    // TraceLogger.IsReady and not user-cancelled, so the simulated session stays
                    // up, unless its flag check returns first.
                    throw new Exception(FeatureFlags.GetString2(164));
                }
                // In modes 4 and 5 RunSerialHandshake runs before the port is opened here,
                // followed by 500 ms. Mode 5 adds 2.5 s before and 3.5 s after it, both
                // cancellable.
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
                    // 1200 baud, 8 data bits, no parity, one stop bit, no flow control. The same
                    // port carries the break-driven wake-up.
                    Port = new SerialPort(AppSettings.PortName(), 1200, Parity.None, 8, StopBits.One);
                    Port.WriteBufferSize = 2;
                    Port.WriteTimeout = 5000;
                    // Not set: Mono's SerialPort throws NotImplementedException for ReceivedBytesThreshold, and no DataReceived handler uses it.
                    Port.Handshake = Handshake.None;
                    Port.Open();
                    TraceLogger.AppendLog(FeatureFlags.GetString2(172), 1);
                }
                catch (Exception ex)
                {
                    LastError = ex.Message;
                    TraceLogger.AppendLog(ex.Message, 1);
                    throw new Exception(FeatureFlags.GetString2(268));
                }
                if (TraceLogger.IsDirty)
                {
                    throw new Exception(FeatureFlags.GetString2(144));
                }
                // value is the number of wake-up attempts: six in Monitor, one otherwise. value2
                // is the point in each bit step where sleeping switches to spinning, and num is
                // the bit period, both in ms.
                int value = 6;
                int value2 = 130;
                int num = 200;
                if (State != ConnectionState.Live)
                {
                    value = 1;
                }
                while (value > 0)
                {
                    try
                    {
                        BitArray bitArray = new BitArray(new byte[1] { Address });
                        LastActivity = TraceLogger.ElapsedMillis();
                        Port.ReadTimeout = 1;
                        TraceLogger.AppendLog(FeatureFlags.GetString2(848) + EcuScanUtilities.ByteToHex(Address) + FeatureFlags.GetString2(852), 1);
                        // The address byte is clocked out by hand. Step -1 holds break (line low)
                        // as the start bit. The eight bits then go out least significant first,
                        // with break set for each 0 bit. Each step lasts num ms, 200 by default,
                        // so the byte takes 9 × 200 = 1.8 s, i.e. 5 bit/s.
                        for (int m = -1; m < bitArray.Length; m++)
                        {
                            if (m == -1)
                            {
                                Port.RtsEnable = true;
                                Port.BreakState = true;
                            }
                            else
                            {
                                Port.RtsEnable = !bitArray[m];
                                Port.BreakState = !bitArray[m];
                            }
                            // Sleeping in 10 ms steps until value2 ms, then spinning to num ms,
                            // keeps the thread off the CPU for most of each bit. The edge still
                            // lands close to the target, which Thread.Sleep alone can overshoot by
                            // a scheduler tick.
                            while (LastActivity + value2 > TraceLogger.ElapsedMillis())
                            {
                                Thread.Sleep(10);
                            }
                            while (LastActivity + num > TraceLogger.ElapsedMillis())
                            {
                                // Espera activa para cumplir los tiempos
                            }
                            LastActivity = TraceLogger.ElapsedMillis();
                        }
                        Port.RtsEnable = false;
                        Port.BreakState = false;
                        try
                        {
                            // Drops whatever the port picked up while the wake-up pattern was on
                            // the line, so the next ReadByte sees the unit's first reply byte.
                            Port.ReadExisting();
                        }
                        catch (Exception)
                        {
                            // Ignorar errores de limpieza de buffer
                        }
                        Port.ReadTimeout = readTimeout;
                        LastActivity = TraceLogger.ElapsedMillis();
                        TraceLogger.AppendLog(FeatureFlags.GetString2(856), 1);
                        byte b = 0;
                        byte b2 = (byte)Port.ReadByte();
                        TraceLogger.AppendLog(FeatureFlags.GetString2(4200) + EcuScanUtilities.ByteToHex(b2), 0);
                        b += b2;
                        // The first byte after the wake-up must be 85; anything else, or a
                        // ReadByte timeout, fails this attempt.
                        if (b2 != 85)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(860), 1);
                            throw new Exception(FeatureFlags.GetString2(864));
                        }
                        byte b3 = (byte)Port.ReadByte();
                        b += b3;
                        byte b4 = (byte)Port.ReadByte();
                        b += b4;
                        byte b5 = (byte)Port.ReadByte();
                        b += b5;
                        byte b6 = (byte)Port.ReadByte();
                        b += b6;
                        byte b7 = (byte)Port.ReadByte();
                        // Worked example: sync 85 plus key bytes 1, 2, 3, 4 sum to 95. Byte
                        // addition wraps at 256 and only the low 7 bits are compared, so a final
                        // byte of 95 or 223 passes.
                        b &= 127;
                        if ((b7 & 127) != b)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(868), 1);
                            throw new Exception(FeatureFlags.GetString2(872));
                        }
                        // The identifier string includes the check byte b7 as well as the four key
                        // bytes.
                        EcuIdentifier = EcuScanUtilities.BytesToHex(new byte[5] { b3, b4, b5, b6, b7 });
                        TraceLogger.AppendLog(FeatureFlags.GetString2(276) + EcuIdentifier, 0);
                        LastActivity = TraceLogger.ElapsedMillis();
                        // From here on, reads wait up to 400 ms; readTimeout applies only to the
                        // sync and key bytes.
                        Port.ReadTimeout = 400;
                        value = 0;
                    }
                    catch (Exception)
                    {
                        Port.BreakState = false;
                        value--;
                        if (value == 0)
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
                        if (value == 5)
                        {
                            num = 198;
                        }
                        else if (value == 4)
                        {
                            num = 196;
                        }
                        else if (value == 3)
                        {
                            num = 204;
                        }
                        else if (value == 2)
                        {
                            num = 194;
                        }
                        else if (value == 1)
                        {
                            value2 = 100;
                            num = 192;
                        }
                    }
                }
                if (ModuleID == FeatureFlags.GetString2(2608))
                {
                    keepAliveInterval = 46;
                }
                TraceLogger.AppendLog(FeatureFlags.GetString2(272), 1);
                if (State == ConnectionState.ReadFaults)
                {
                    Thread.Sleep(200);
                    FaultCodes = ReadRecords();
                }
                if (State == ConnectionState.ClearFaults)
                {
                    Thread.Sleep(100);
                    Reset();
                    Thread.Sleep(100);
                    FaultCodes = ReadRecords();
                }
                // Only Monitor keeps the link open; the other states end the session after the
                // reads above.
                if (State != ConnectionState.Live)
                {
                    Disconnect(false);
                    return;
                }
                if (TraceLogger.IsDirty)
                {
                    throw new Exception(FeatureFlags.GetString2(144));
                }
                // StopRequested must be cleared before either thread starts, because both loops
                // exit as soon as they see it set.
                Thread thread = new Thread(KeepAliveLoop) { Priority = ThreadPriority.Highest };
                StopRequested = false;
                thread.Start();
                new Thread(PollLoop) { Priority = ThreadPriority.Highest }.Start();
                // Info commands are read after the poll and keep-alive threads start, and
                // Exchange's IsBusy flag keeps their requests from interleaving. A command whose
                // first request expects zero reply bytes shows EcuIdentifier instead.
                for (int n = 0; n < ReplyCommands.Count; n++)
                {
                    CommandEntry command = ReplyCommands[n];
                    if (command.Frames[0][0] == 0)
                    {
                        command.SetValue(EcuIdentifier);
                        continue;
                    }
                    command.SetValue(ParseResponse(command.Frames[0], command.Format, command.Offset, command.Length, command.Labels, command.Unit));
                }
                IsConnected = true;
                OnConnected();
            }
            catch (Exception ex2)
            {
                if (ex2.Message == FeatureFlags.GetString2(144))
                {
                    LastError = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
                }
                if (ex2.Message == FeatureFlags.GetString2(164))
                {
                    LastError = FeatureFlags.GetString2(876);
                }
                TraceLogger.AppendLog(ex2.Message, 2);
                TraceLogger.AppendLog(FeatureFlags.GetString2(284), 1);
                // Messages 164, 268 and 144 reach Disconnect without the error flag; any other
                // message is passed with it.
                Disconnect(ex2.Message != FeatureFlags.GetString2(164) && ex2.Message != FeatureFlags.GetString2(268) && ex2.Message != FeatureFlags.GetString2(144), ex2.Message == FeatureFlags.GetString2(144));
            }
        }

        /// <summary>
        /// Returns true only when a fresh sync byte and valid key bytes were read.
        /// </summary>
        private bool Reinitialize()
        {
            return ReinitializeCore();
        }

        private bool ReinitializeCore()
        {
            reinitCount++;
            // Nothing in this class resets reinitCount, so once it passes 7 every further call
            // returns false without touching the line.
            if (reinitCount > 7)
            {
                return false;
            }
            // Waits 1.8 s in 100 ms steps before waking the unit again, giving up early if
            // StopRequested is set.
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
                BitArray bitArray = new BitArray(new byte[1] { Address });
                LastActivity = TraceLogger.ElapsedMillis();
                Port.ReadTimeout = 1;
                TraceLogger.AppendLog(FeatureFlags.GetString2(848) + EcuScanUtilities.ByteToHex(Address) + FeatureFlags.GetString2(852), 1);
                // Same wake-up as in Run, but always a single attempt with the default 130/200 ms
                // timing.
                for (int j = -1; j < bitArray.Length; j++)
                {
                    if (j == -1)
                    {
                        Port.RtsEnable = true;
                        Port.BreakState = true;
                    }
                    else
                    {
                        Port.RtsEnable = !bitArray[j];
                        Port.BreakState = !bitArray[j];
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
                byte b = 0;
                byte b2 = (byte)Port.ReadByte();
                b += b2;
                if (b2 != 85)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(860), 1);
                    throw new Exception(FeatureFlags.GetString2(864));
                }
                byte b3 = (byte)Port.ReadByte();
                b += b3;
                byte b4 = (byte)Port.ReadByte();
                b += b4;
                byte b5 = (byte)Port.ReadByte();
                b += b5;
                byte b6 = (byte)Port.ReadByte();
                b += b6;
                byte b7 = (byte)Port.ReadByte();
                b &= 127;
                if ((b7 & 127) != b)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(868), 1);
                    throw new Exception(FeatureFlags.GetString2(872));
                }
                EcuIdentifier = EcuScanUtilities.BytesToHex(new byte[5] { b3, b4, b5, b6, b7 });
                Port.ReadTimeout = 400;
            }
            catch (Exception)
            {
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

        public override void Disconnect(bool withError, bool userCancelled)
        {
            if (!FeatureFlags.IsEnabled(1340))
            {
                return;
            }
            if (StopRequested)
            {
                return;
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(288) + (withError ? FeatureFlags.GetString2(292) : ""), 1);
            // In simulation, only a user cancel ends the session.
            if (TraceLogger.IsReady && !userCancelled)
            {
                return;
            }
            // StopRequested is set before the port closes, then 500 ms pass so the 10 ms and 60 ms
            // loops can see it and stop using the port. A second call returns at the check above.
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

        public List<Reading> BuildChannelListLegacy()
        {
            var list = new List<Reading>();
            var list2 = new List<byte>();
            for (int i = 0; i < faultRequestsLegacy.Length; i++)
            {
                byte[] array;
                if (TraceLogger.IsReady)
                {
                    array = EcuScanUtilities.HexToBytes(simulatedFaultResponses[i]);
                }
                else
                {
                    array = Exchange(EcuScanUtilities.HexToBytes(faultRequestsLegacy[i]));
                    // Legacy requests get one retry when the reply is not 4 bytes.
                    if (array.Length != 4)
                    {
                        array = Exchange(EcuScanUtilities.HexToBytes(faultRequestsLegacy[i]));
                    }
                }
                if (array.Length == 4)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        if ((array[2] & bitMasks[j]) != 0)
                        {
                            byte b = faultCodeBases[i];
                            b += (byte)(j + 1);
                            list2.Add(b);
                        }
                    }
                }
                else
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                }
            }
            for (int k = 0; k < list2.Count; k++)
            {
                try
                {
                    if (list2[k] > 0)
                    {
                        Reading reading = new Reading();
                        byte b2 = list2[k];
                        // Unlike the other lists, every legacy code is reported active regardless
                        // of the top bit.
                        b2 &= 127;
                        reading.Code = EcuScanUtilities.BytesToHex(new byte[1] { b2 }).Replace(FeatureFlags.GetString2(44), "");
                        reading.Status = 1;
                        reading.Count = 0;
                        reading.StatusText = "";
                        reading.Details = "";
                        reading.CountText = "";
                        reading.DisplayCode = EcuScanUtilities.BytesToHex(new byte[1] { b2 }).Replace(FeatureFlags.GetString2(44), "");
                        reading.StatusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364));
                        list.Add(reading);
                    }
                }
                catch (Exception)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
                }
            }
            return list;
        }

        public List<Reading> BuildChannelListAlt()
        {
            var list = new List<Reading>();
            var list2 = new List<byte>();
            for (int i = 0; i < faultRequestsAlt.Length; i++)
            {
                var array = TraceLogger.IsReady ? EcuScanUtilities.HexToBytes(simulatedFaultResponses[i]) : Exchange(EcuScanUtilities.HexToBytes(faultRequestsAlt[i]));
                if (array.Length == 4)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        if ((array[2] & bitMasks[j]) != 0)
                        {
                            var num = faultCodeBases[i];
                            num += (byte)(j + 1);
                            list2.Add(num);
                        }
                    }
                }
                else
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                }
            }
            for (int k = 0; k < list2.Count; k++)
            {
                try
                {
                    if (list2[k] > 0)
                    {
                        var reading = new Reading();
                        var num2 = list2[k];
                        num2 &= 127;
                        var flag = (num2 != list2[k]);
                        reading.Code = EcuScanUtilities.BytesToHex(new byte[1] { num2 }).Replace(FeatureFlags.GetString2(44), "");
                        reading.Status = (flag ? (byte)1 : (byte)0);
                        reading.Count = 0;
                        reading.StatusText = "";
                        reading.Details = "";
                        reading.CountText = "";
                        reading.DisplayCode = EcuScanUtilities.BytesToHex(new byte[1] { num2 }).Replace(FeatureFlags.GetString2(44), "");
                        reading.StatusText = (flag ? LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364)) : LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(784)));
                        list.Add(reading);
                    }
                }
                catch (Exception)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
                }
            }
            return list;
        }

        public override List<Reading> ReadRecords()
        {
            // Protocol strings 2620 and 2608 select their own request lists; every other name uses
            // faultRequests.
            if (ModuleID == FeatureFlags.GetString2(2620))
            {
                return BuildChannelListAlt();
            }
            if (ModuleID == FeatureFlags.GetString2(2608))
            {
                return BuildChannelListLegacy();
            }
            var list = new List<Reading>();
            var list2 = new List<byte>();
            for (int i = 0; i < faultRequests.Length; i++)
            {
                // In simulation, simulatedFaultResponses, filled by Reset, must have at
                // least as many entries as faultRequests, since it is indexed by request.
                var array = (TraceLogger.IsReady ? EcuScanUtilities.HexToBytes(simulatedFaultResponses[i]) : Exchange(EcuScanUtilities.HexToBytes(faultRequests[i])));
                // Each reply must be exactly 4 bytes. Byte 2 is a bitmap: each bit selected by
                // bitMasks[j] adds code faultCodeBases[i] + j + 1, wrapping at 256. A reply of any
                // other length is logged and its codes are skipped.
                if (array.Length == 4)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        if ((array[2] & bitMasks[j]) != 0)
                        {
                            var num = faultCodeBases[i];
                            num += (byte)(j + 1);
                            list2.Add(num);
                        }
                    }
                }
                else
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                }
            }
            for (int k = 0; k < list2.Count; k++)
            {
                try
                {
                    if (list2[k] > 0)
                    {
                        var reading = new Reading();
                        var num2 = list2[k];
                        // The low 7 bits form the code, and a set top bit marks it active.
                        // Example: base 128 with bit 2 gives 131, code 3, active; base 16 with bit
                        // 0 gives 17, code 17, inactive. A sum of 128 passes the > 0 check and
                        // shows as code 0.
                        num2 &= 127;
                        var flag = (num2 != list2[k]);
                        reading.Code = EcuScanUtilities.BytesToHex(new byte[1] { num2 }).Replace(FeatureFlags.GetString2(44), "");
                        reading.Status = (flag ? (byte)1 : (byte)0);
                        reading.Count = 0;
                        reading.StatusText = "";
                        reading.Details = "";
                        reading.CountText = "";
                        reading.DisplayCode = EcuScanUtilities.BytesToHex(new byte[1] { num2 }).Replace(FeatureFlags.GetString2(44), "");
                        reading.StatusText = (flag ? LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364)) : LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(784)));
                        list.Add(reading);
                    }
                }
                catch (Exception)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
                }
            }
            return list;
        }

        public override void Reset()
        {
            if (FeatureFlags.IsEnabled(1344))
            {
                return;
            }
            if (TraceLogger.IsReady)
            {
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
                // IsBusy is held across the re-wake, so PollLoop and KeepAliveLoop do not send
                // while the line is being reinitialised.
                IsBusy = true;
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
                var array = Exchange(probeRequest);
                // The probe reply must have at least 4 bytes with byte 3 equal to 170; otherwise
                // it is only logged and the session continues.
                if (array.Length < 4 || array[3] != 170)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(372), 1);
                }
            }
        }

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

        private void ActivateCommand(CommandEntry entry)
        {
            Exchange(entry.Frames[0]);
            // Waits up to 10 s in 100 ms steps; once IsDirty is set, the remaining iterations run
            // without sleeping.
            for (int i = 0; i < 100; i++)
            {
                if (!TraceLogger.IsDirty)
                {
                    Thread.Sleep(100);
                }
            }
            ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
        }

        public override string ParseResponse(byte[] request, string name, int offset, int length, string[] options, string formula)
        {
            var array = Exchange(request);
            // Retries once only on an empty reply; partial replies come back zero-padded and are
            // not retried.
            if (array.Length == 0)
            {
                array = Exchange(request);
            }
            return ExtractField(array, name, offset, length, options, formula);
        }

        private byte[] Exchange(byte[] request)
        {
            byte[] array = new byte[0];
            try
            {
                // IsBusy serialises port use between the caller, PollLoop and KeepAliveLoop. The
                // finally clears it even when SendAndReceive throws.
                ClaimBusy();
                array = SendAndReceive(request);
            }
            finally
            {
                IsBusy = false;
            }
            return array;
        }

        private byte[] SendAndReceive(byte[] request)
        {
            string text = "";
            try
            {
                while (TraceLogger.ElapsedMillis() < LastActivity + frameDelay)
                {
                    Thread.Sleep(1);
                }
                // Mono's ReadExisting waits ReadTimeout and throws when nothing is buffered, so the
                // buffer is discarded instead.
                Port.DiscardInBuffer();
                // request[0] is the number of reply bytes to read, not a byte to send; only
                // request[1..] go on the wire. Example: {4, 0x10, 0x20} sends two bytes and reads
                // four.
                byte b = request[0];
                for (int i = 1; i < request.Length; i++)
                {
                    text += SendByte(request[i]);
                }
                TraceLogger.AppendLog(text, 0);
                text = "";
                var array2 = ReadBytes(b);
                ErrorCount = 0;
                return array2;
            }
            catch (Exception ex)
            {
                if (!StopRequested)
                {
                    if (text != "")
                    {
                        TraceLogger.AppendLog(text, 0);
                    }
                    TraceLogger.AppendLog(ex.Message + FeatureFlags.GetString2(472), 1);
                    // The first two consecutive failures only drain up to 10 stale bytes at a 100
                    // ms timeout; from the third on, the link is re-woken. A successful re-wake
                    // leaves ErrorCount at 2, so the next failure re-wakes again. Any successful
                    // exchange resets it to 0. Every failure returns an empty array.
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
        /// Sum of all bytes modulo 256. Example: {200, 100} gives 44; empty input gives 0.
        /// </summary>
        private byte Checksum(byte[] data)
        {
            byte b = 0;
            for (int i = 0; i < data.Length; i++)
            {
                b += data[i];
            }
            return b;
        }

        public override string ExtractField(byte[] data, string name, int offset, int length, string[] options, string formula)
        {
            if (FeatureFlags.IsEnabled(1348))
            {
                return "";
            }
            var text = "";
            // offset counts from after the first reply byte. Example: data {4, 251, 69, 145} with
            // offset 1 and length 1 gives {69}. length is clamped to what remains, and an offset
            // at or past the end yields "".
            offset++;
            if (data.Length <= offset)
            {
                return text;
            }
            int num = data.Length - offset;
            if (length < num)
            {
                num = length;
            }
            byte[] array = new byte[num];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = data[i + offset];
            }
            text = FormatValue(array, name, options, formula);
            return text;
        }

        private string SendByte(byte value)
        {
            string text = "";
            if (FeatureFlags.IsEnabled(1352))
            {
                return "";
            }
            text = "";
            // Busy-waits rather than sleeping, so the gap between bytes stays close to byteDelay
            // ms.
            do
            {
            }
            while (TraceLogger.ElapsedMillis() < LastActivity + byteDelay);
            Port.Write(new byte[1] { value }, 0, 1);
            LastActivity = TraceLogger.ElapsedMillis();
            text = logTimePrefix + LastActivity + logSentPrefix + EcuScanUtilities.ByteToHex(value);
            // Every byte sent is read back; a different byte aborts the whole request with
            // echoMismatchMessage.
            byte b = (byte)Port.ReadByte();
            int num = TraceLogger.ElapsedMillis() - LastActivity;
            // LastActivity moves forward by a third of the echo delay, and the next byteDelay gap
            // counts from there. Example: written at 1000 and echo read at 1012 gives num 12, so
            // LastActivity becomes 1004. An echo slower than 15 ms sets LatencyPadding to 25.
            LastActivity += num / 3;
            if (num > 15)
            {
                LatencyPadding = 25;
            }
            if (value != b)
            {
                text = text + logTimePrefix + LastActivity + logEchoPrefix + EcuScanUtilities.ByteToHex(b);
                throw new Exception(echoMismatchMessage);
            }
            return text;
        }

        /// <summary>
        /// A count of 0 returns an empty array without reading.
        /// </summary>
        private byte[] ReadBytes(int count)
        {
            byte[] array = new byte[count];
            if (count == 0)
            {
                return array;
            }
            int num = 0;
            try
            {
                for (int i = 0; i < count; i++)
                {
                    array[i] = (byte)Port.ReadByte();
                    num++;
                }
            }
            catch (Exception ex)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(4244) + num + FeatureFlags.GetString2(908), 0);
                // A partial reply is still returned at full length, with zeros in the unread
                // slots; only a reply with no byte at all throws. Callers checking Length cannot
                // tell a short reply from a complete one.
                if (num == 0)
                {
                    throw ex;
                }
            }
            LastActivity = TraceLogger.ElapsedMillis();
            TraceLogger.AppendLog(logReceivedPrefix + EcuScanUtilities.BytesToHex(array), 0);
            return array;
        }

        private void PollLoop()
        {
            if (FeatureFlags.IsEnabled(1356))
            {
                return;
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(504), 1);
            TraceLogger.Retries = 0;
            int num = 0;
            while (!StopRequested)
            {
                Thread.Sleep(60);
                // A closed port ends polling, except in simulation, where no port is used.
                if (Port == null || !Port.IsOpen)
                {
                    if (!TraceLogger.IsReady)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(508), 1);
                        return;
                    }
                }
                // TraceLogger.Retries holds the start time of the last cycle. A new cycle begins
                // only after Threshold ms have passed and no exchange is in progress.
                if (!(TraceLogger.ElapsedMillis() > TraceLogger.Retries + TraceLogger.Threshold) || IsBusy)
                {
                    continue;
                }
                TraceLogger.Retries = TraceLogger.ElapsedMillis();
                num++;
                if (!TraceLogger.IsRunning)
                {
                    num = 0;
                    Thread.Sleep(100);
                    continue;
                }
                for (int i = 0; i < Parameters.Count; i++)
                {
                    CommandEntry entry = Parameters[i];
                    // While TraceLogger.IsEnabled, an entry runs only on cycles where the counter
                    // is a multiple of its Interval, so Interval must not be 0 then. Example:
                    // Interval 3 runs on cycles 3, 6, 9.
                    if (!entry.IsSelected || (TraceLogger.IsEnabled && num % entry.Interval != 0))
                    {
                        continue;
                    }
                    if (TraceLogger.IsReady)
                    {
                        byte[][] array = new byte[7][]
                        {
            new byte[4] { 4, 251, 69, 145 },
            new byte[4] { 4, 251, 0, 198 },
            new byte[4] { 4, 251, 0, 15 },
            new byte[4] { 4, 251, 0, 92 },
            new byte[4] { 4, 251, 0, 229 },
            new byte[4] { 4, 251, 0, 128 },
            new byte[7] { 6, 90, 153, 32, 3, 7, 19 }
                        };
                        entry.SetValue("" + Random.Next(0, 100));
                        if (entry.Format.StartsWith(FeatureFlags.GetString2(800)))
                        {
                            entry.SetValue(ExtractField(array[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                        }
                        Thread.Sleep(simulationDelay);
                    }
                    else
                    {
                        entry.SetValue(ParseResponse(entry.Frames[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                        if (StopRequested)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(520), 1);
                            return;
                        }
                    }
                }
                // The fault list is re-read every cycle only while TraceLogger.IsLocked; otherwise
                // the summary is cleared.
                if (TraceLogger.IsLocked)
                {
                    var list = ReadRecords();
                    if (list != null)
                    {
                        string text = "";
                        for (int j = 0; j < list.Count; j++)
                        {
                            text = text + list[j].ToDisplayString() + FeatureFlags.GetString2(44);
                        }
                        FaultSummary = text;
                    }
                }
                else
                {
                    FaultSummary = "";
                }
                if (TraceLogger.IsEnabled && TraceLogger.Records.Count > 0)
                {
                    TraceLogger.CurrentRecord().AddSample(TraceLogger.Retries, FaultSummary);
                }
                HasNewData = true;
                // num2 is this cycle's duration, and Mode keeps the largest seen. When not
                // IsEnabled, Mode is forced to the latest duration and becomes the next Threshold.
                // Example: a 180 ms cycle makes the next one start no earlier than 180 ms after
                // this one began. While IsEnabled, Threshold is left unchanged.
                int num2 = TraceLogger.ElapsedMillis() - TraceLogger.Retries;
                if (num2 > TraceLogger.Mode)
                {
                    TraceLogger.Mode = num2;
                }
                if (!TraceLogger.IsEnabled)
                {
                    if (num2 < TraceLogger.Mode)
                    {
                        TraceLogger.Mode = num2;
                    }
                    TraceLogger.Threshold = TraceLogger.Mode;
                }
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(524), 1);
        }

        private void KeepAliveLoop()
        {
            // The keep-alive loop runs only when flag 1360 is enabled; otherwise the thread exits
            // at once.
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
                    // Sends keepAliveRequest once the line has been quiet longer than
                    // keepAliveInterval ms, which is 46 for protocol 2608. A valid reply has at
                    // least 4 bytes and a first byte of 0. One retry follows, and the session ends
                    // only when the retry comes back empty with ErrorCount above 2.
                    if (TraceLogger.ElapsedMillis() > LastActivity + keepAliveInterval && !IsBusy)
                    {
                        byte[] array = Exchange(keepAliveRequest);
                        if (array.Length < 4 || array[0] != 0)
                        {
                            array = Exchange(keepAliveRequest);
                            if (array.Length < 4 || array[0] != 0)
                            {
                                TraceLogger.AppendLog(FeatureFlags.GetString2(536), 1);
                                if (array.Length == 0 && ErrorCount > 2)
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
