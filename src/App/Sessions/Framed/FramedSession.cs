/*
 * Opens a TCP or serial link to a text-command adapter, sends a fixed configuration sequence, and
 * accepts the session only when an identification reply has 0x50 and 0x81 as its second and third
 * bytes. SendRequest then routes each request. When ReadDid19By0100 is set, short requests go to
 * DobermannRead, which writes them as one hex line. All other requests go to BlExSrvCall, which
 * splits them into 8-byte frames led by Address and rebuilds the reply from hex lines starting
 * with 0xF1. Both read paths trim their result to the length held in its first byte when more data
 * was collected. LastActivity holds the time of the latest frame write and is used to space frames
 * apart.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using App.Diagnostics2;
using EcuDiagnostics.Support;
using Preferences;
using Resources2;

namespace App.Sessions.Framed
{
    public sealed class FramedSession : Core.ArchiveStep
    {
        #region private fields declarations

        /// <summary>
        /// When true, Initialize skips two configuration commands. SendRequest then sends requests
        /// shorter than 40 bytes through DobermannRead and surrounds longer ones with extra
        /// commands.
        /// </summary>
        private bool ReadDid19By0100;
        #endregion
        #region protected fields declarations

        /// <summary>
        /// Hex text appended to the tester address to form the flow-control line that BlExSrvCall
        /// writes after a multi-frame reply's first line; set in the constructor.
        /// </summary>
        protected string TargetAddress;

        #endregion

        #region protected methods

        /// <summary>
        /// Connects, checks the adapter's first reply, optionally switches a mode-4 serial port to
        /// 250000 baud, sends the configuration commands, then checks the identification reply. Any
        /// exception is logged, kept in LastError and replaced by one generic exception.
        /// </summary>
        protected override void Initialize()
        {
            try
            {
                if (AppSettings.IsTaggedCode())
                {
                    TcpSocket = new TcpClient();
                    TcpSocket.Connect(AppSettings.GetCodeKind(), AppSettings.GetCodeNumber());
                    if (!TcpSocket.Connected)
                    {
                        throw new Exception(FeatureFlags.GetString2(4088));
                    }
                    TraceLogger.AppendLog(FeatureFlags.GetString2(4092), 0);
                    LineEnding = FeatureFlags.GetString2(1000);
                    // Waits in up to five 100 ms steps, about 500 ms in all, and aborts as soon as
                    // TraceLogger.IsDirty becomes true.
                    for (int i = 0; i < 5; i++)
                    {
                        if (TraceLogger.IsDirty)
                        {
                            throw new Exception(FeatureFlags.GetString2(144));
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                }
                else
                {
                    Port = new SerialPort(AppSettings.PortName(), AppSettings.BaudRate(), Parity.None, 8, StopBits.One)
                    {
                        WriteBufferSize = 2,
                        WriteTimeout = 5000,
                        // ReceivedBytesThreshold not set: Mono's SerialPort throws NotImplementedException for it, and no DataReceived handler uses it.
                        Handshake = Handshake.None,
                        NewLine = FeatureFlags.GetString2(1000),
                    };
                    Port.Open();
                    TraceLogger.AppendLog(FeatureFlags.GetString2(172), 1);
                    // The long 5000 ms timeout covers the adapter's first reply; it is lowered to
                    // 1600 ms before the configuration commands.
                    Port.ReadTimeout = 5000;
                }
                
                TraceLogger.AppendLog(FeatureFlags.GetString2(1004), 1);
                WriteLine(FeatureFlags.GetString2(180));
                TraceLogger.AppendLog(FeatureFlags.GetString2(1008), 1);
                // The reply must contain resource text 1012; otherwise text 1016 is logged here
                // and the exception message is logged again in the catch.
                if (!ReceiveAdapterResponse().Contains(FeatureFlags.GetString2(1012)))
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(1016), 1);
                    throw new Exception(FeatureFlags.GetString2(1016));
                }

                // In mode 4 on a serial link the reply is read byte by byte, capped at 20
                // characters. The port moves to 250000 baud only after the old-rate reply has been
                // read.
                if (AppSettings.PortIndex() == 4 && Port != null)
                {
                    Port.ReadTimeout = 100;
                    WriteLine(FeatureFlags.GetString2(1020));
                    // ReadByte throws TimeoutException when nothing arrives within 100 ms, which
                    // ends setup through the catch below.
                    string reply = ((char)Port.ReadByte()).ToString();
                    while (!reply.Contains(FeatureFlags.GetString2(1024)) && !reply.Contains(FeatureFlags.GetString2(448)) && reply.Length < 20)
                    {
                        reply += ((char)Port.ReadByte()).ToString();
                    }

                    Port.BaudRate = 250000;
                    Port.ReadTimeout = 80;
                    // At the new rate, bytes are read until the same text used as NewLine appears
                    // or 20 characters have been read.
                    reply = ((char)Port.ReadByte()).ToString();
                    while (!reply.Contains(FeatureFlags.GetString2(1000)) && reply.Length < 20)
                    {
                        reply += ((char)Port.ReadByte()).ToString();
                    }
                    SendCommand("");
                }

                // Port is null on the TCP path, so only serial links get the 1600 ms timeout.
                if (Port != null)
                {
                    Port.ReadTimeout = 1600;
                }

                // HeaderId is appended whole to command 600, unlike commands in this sequence that
                // carry only a part of a value.
                SendCommand(FeatureFlags.GetString2(4052));
                SendCommand(FeatureFlags.GetString2(212));
                SendCommand(FeatureFlags.GetString2(216));
                SendCommand(FeatureFlags.GetString2(220));
                SendCommand(FeatureFlags.GetString2(592));
                SendCommand(FeatureFlags.GetString2(232));
                SendCommand(FeatureFlags.GetString2(600) + HeaderId);
                SendCommand(FeatureFlags.GetString2(604));
                // These two commands are sent only without ReadDid19By0100; with the flag,
                // SendRequest sends the same two in reverse order before each BlExSrvCall.
                if (!ReadDid19By0100)
                {
                    SendCommand(FeatureFlags.GetString2(428));
                    SendCommand(FeatureFlags.GetString2(596));
                }
                SendCommand(FeatureFlags.GetString2(252));
                // In extended mode both timeout command texts are replaced before first use.
                // TimeoutCommand is sent here and after each multi-frame request;
                // ShortTimeoutCommand is used only on mode 4 in BlExSrvCall.
                if (AppSettings.HasExtendedMode())
                {
                    TimeoutCommand = FeatureFlags.GetString2(1040);
                    ShortTimeoutCommand = FeatureFlags.GetString2(1044);
                }
                SendCommand(TimeoutCommand);
                SendCommand(FeatureFlags.GetString2(1048));
                SendCommand(FeatureFlags.GetString2(2320));
                SendCommand(FeatureFlags.GetString2(3812));

                byte[] response = IdentifyECU(IdentifyRequest);

                // Byte 0 of the identification reply is not checked; fewer than three bytes,
                // including an empty failure array, ends setup.
                if (response.Length < 3 || response[1] != 0x50 || response[2] != 0x81)
                {
                    throw new Exception(FeatureFlags.GetString2(4280));
                }
            }
            catch (Exception exc)
            {
                TraceLogger.AppendLog(exc.Message, 1);
                LastError = exc.Message;
                throw new Exception(FeatureFlags.GetString2(268));
            }

            // Reached only when no exception was thrown above.
            TraceLogger.AppendLog(FeatureFlags.GetString2(272), 1);
        }

        /// <summary>
        /// With ReadDid19By0100 set, a 10-byte request goes to DobermannRead, while a 40-byte one
        /// goes to BlExSrvCall with commands around it. Without the flag every request goes
        /// straight to BlExSrvCall.
        /// </summary>
        protected override byte[] SendRequest(byte[] req)
        {
            if (ReadDid19By0100 && req.Length < 40)
            {
                return DobermannRead(req);
            }

            if (ReadDid19By0100)
            {
                SendCommand(FeatureFlags.GetString2(596));
                SendCommand(FeatureFlags.GetString2(428));
                SendCommand(FeatureFlags.GetString2(4284));
            }

            byte[] reply = BlExSrvCall(req);

            // Sent whether or not BlExSrvCall returned an empty array, because that method reports
            // failure by an empty result, not by an exception.
            if (ReadDid19By0100)
            {
                SendCommand(FeatureFlags.GetString2(4272));
                SendCommand(FeatureFlags.GetString2(456));
                SendCommand(FeatureFlags.GetString2(4288) + EcuScanUtilities.ByteToHex(Address));
            }

            return reply;
        }

        #endregion protected methods

        #region private methods
        /// <summary>
        /// Splits req into 8-byte frames that each start with Address. A 5-byte req gives one
        /// frame: tester, r0..r4, 0, 0. A 14-byte req gives three frames: tester, 0x10, r0..r5;
        /// then tester, 0x20, r6..r11; then tester, 0x21, r12, r13, 0, 0, 0, 0. Adapter error
        /// texts, or a reply not starting with 0xF1, give an empty array.
        /// </summary>
        byte[] BlExSrvCall(byte[] req)
        {
            // Discards bytes still waiting on the serial line so the next ReceiveAdapterResponse
            // sees only this request's reply; the TCP path has no such drain.
            if (Port != null && Port.BytesToRead > 0)
            {
                _ = Port.ReadExisting();
            }

            List<byte[]> frames = new List<byte[]>();
            // A request of up to 7 bytes fits in one frame with no marker byte; a 7-byte request
            // fills it exactly as Address, r0..r6.
            if (req.Length < 8)
            {
                frames.Add(new byte[8]);
                frames[0][0] = Address;
                for (int i = 0; i < frames[0].Length - 1; i++)
                {
                    if (i < req.Length)
                    {
                        frames[0][i + 1] = req[i];
                    }
                    else
                    {
                        frames[0][i + 1] = 0;
                    }
                }
            }
            else
            {
                // The first of several frames carries marker 0x10 and six request bytes, with no
                // length field.
                frames.Add(new byte[8]);
                frames[0][0] = Address;
                frames[0][1] = 0x10;
                int copied = 0;
                for (int i = 2; i < frames[0].Length; i++)
                {
                    if (copied < req.Length)
                    {
                        frames[0][i] = req[copied];
                        copied++;
                    }
                    else
                    {
                        frames[0][i] = 0;
                    }
                }

                // Sequence bytes run 0x20..0x2F and then wrap. A 104-byte request needs 1 + 17
                // frames (6 + 17 × 6 ≥ 104), so its 18th frame is marked 0x20 again.
                byte sequence = 0x20;

                while (copied < req.Length)
                {
                    frames.Add(new byte[8]);
                    int last = frames.Count - 1;
                    frames[last][0] = Address;
                    frames[last][1] = sequence;
                    sequence++;
                    if (sequence > 0x2f)
                    {
                        sequence = 0x20;
                    }

                    for (int i = 2; i < frames[last].Length; i++)
                    {
                        if (copied < req.Length)
                        {
                            frames[last][i] = req[copied];
                            copied++;
                        }
                        else
                        {
                            frames[last][i] = 0;
                        }
                    }
                }
            }

            // Only multi-frame requests with a nonzero ByteVariantOfRequestLengthExceed get this
            // extra command: value 1 selects InitSpecialDiagnosticFrameResponsesA, and any other
            // nonzero value selects ExtendedDiagnosticModeDtcRead.
            if (frames.Count > 1 && ByteVariantOfRequestLengthExceed != 0)
            {
                if (ByteVariantOfRequestLengthExceed == 1)
                {
                    SendCommand(InitSpecialDiagnosticFrameResponsesA);
                }
                else
                {
                    SendCommand(ExtendedDiagnosticModeDtcRead);
                }
            }

            WriteLine(EcuScanUtilities.BytesToHex(frames[0]));
            // LastActivity marks when the latest frame went out; the spacing between consecutive
            // frames is measured from it.
            LastActivity = TraceLogger.ElapsedMillis();
            string resp;
            // With variant 0, the reply to the first frame must contain MoreResponses and no error
            // text. Otherwise the empty array is returned before any further frame is written.
            if (frames.Count > 1)
            {
                TraceLogger.AppendLog(WaitRequestChainMessage, 0);
                resp = ReceiveAdapterResponse();
                if (ByteVariantOfRequestLengthExceed == 0)
                {
                    if (resp.Contains(UnableToConnect) || resp.Contains(BusInitError) || resp.Contains(StringCommandTimeout) || !resp.Contains(MoreResponses))
                    {
                        return new byte[0];
                    }
                }
                int gap = 0;
                int lineEnd;
                // Stops at the first CR, LF or '>', which isolates the first reply line.
                for (lineEnd = 0; lineEnd < resp.Length; lineEnd++)
                {
                    if (resp[lineEnd] == '\r' || resp[lineEnd] == '\n' || resp[lineEnd] == '>')
                    {
                        break;
                    }
                }

                byte[] flowControl = EcuScanUtilities.HexToBytes(resp.Substring(0, lineEnd));
                // The gap comes from byte 3 of a reply line whose byte 1 is 0x30. For example,
                // bytes xx 30 00 0A give gap 11 in ElapsedMillis units; a zero byte 3 or a short
                // line leaves 0, and frames then go out back to back.
                if (flowControl.Length > 3 && flowControl[1] == 0x30 && flowControl[3] != 0x00)
                {
                    gap = flowControl[3] + 1;
                }

                TraceLogger.AppendLog(FeatureFlags.GetString2(1260) + gap.ToString(), 0);

                // SetModeBack is used in every case except variant 0 on mode 4, which gets
                // ExtendedDiagnosticModeIoControlRead instead.
                if (ByteVariantOfRequestLengthExceed != 0)
                {
                    SendCommand(SetModeBack);
                }
                else
                {
                    if (AppSettings.PortIndex() == 4)
                    {
                        SendCommand(ExtendedDiagnosticModeIoControlRead);
                    }
                    else
                    {
                        SendCommand(SetModeBack);
                    }
                }

                for (int i = 1; i < frames.Count; i++)
                {
                    // Busy-waits without sleeping until gap has passed since the last frame write.
                    while (LastActivity + gap > TraceLogger.ElapsedMillis())
                    {
                    }
                    // Only the last frame is preceded by a command: AtSpXParameter for variant 0,
                    // AdaptiveMode otherwise.
                    if (i == frames.Count - 1)
                    {
                        if (ByteVariantOfRequestLengthExceed == 0)
                        {
                            SendCommand(AtSpXParameter);
                        }
                        else
                        {
                            SendCommand(AdaptiveMode);
                        }
                    }

                    WriteLine(EcuScanUtilities.BytesToHex(frames[i]));
                    LastActivity = TraceLogger.ElapsedMillis();
                    // The reply to each frame except the last is read and discarded. The last
                    // frame's reply, like a single frame's, is read after the loop.
                    if (i < frames.Count - 1)
                    {
                        _ = ReceiveAdapterResponse();
                    }
                }
            }

            resp = ReceiveAdapterResponse();
            // With a nonzero variant, an UnableToConnect reply gets one flow-control frame built
            // from the tester address and TargetAddress, and the reply is read again.
            if (ByteVariantOfRequestLengthExceed != 0 && resp.Contains(UnableToConnect))
            {
                WriteLine(EcuScanUtilities.ByteToHex(Address) + TargetAddress);
                resp = ReceiveAdapterResponse();
            }
            // TimeoutCommand is resent after any multi-frame request, even when the reply turns
            // out to be an error.
            if (frames.Count > 1)
            {
                SendCommand(TimeoutCommand);
            }
            if (resp.Contains(UnableToConnect) || resp.Contains(BusInitError) || resp.Contains(StringCommandTimeout))
            {
                return new byte[0];
            }
            int end = 0;
            for (; end < resp.Length && (resp[end] != '\r' && resp[end] != '\n' && resp[end] != '>'); end++)
            {
            }
            byte[] lineBytes = EcuScanUtilities.HexToBytes(resp.Substring(0, end));
            // Reply lines must hold at least two bytes and start with 0xF1.
            if (lineBytes.Length < 2 || lineBytes[0] != 0xF1)
            {
                return new byte[0];
            }
            List<byte> collected = new List<byte>();
            // A byte 1 below 0x10 marks a complete reply, and all bytes after 0xF1 are kept, byte
            // 1 included: F1 03 62 01 02 collects 03 62 01 02. A byte 1 of 0x20 or above matches
            // neither branch, so nothing is collected.
            if (lineBytes[1] < 0x10)
            {
                for (int i = 1; i < lineBytes.Length; i++)
                {
                    collected.Add(lineBytes[i]);
                }
            }
            else if (lineBytes[1] >= 0x10 && lineBytes[1] < 0x20)
            {
                // For a first-frame line, byte 1 is dropped and data starts at index 2.
                for (int i = 2; i < lineBytes.Length; i++)
                {
                    collected.Add(lineBytes[i]);
                }

                if (AppSettings.PortIndex() == 4)
                {
                    SendCommand(ShortTimeoutCommand);
                }

                // The flow-control line asks for the rest of the reply; on mode 4 it is bracketed
                // by ShortTimeoutCommand and TimeoutCommand.
                WriteLine(EcuScanUtilities.ByteToHex(Address) + TargetAddress);

                resp = ReceiveAdapterResponse();

                if (AppSettings.PortIndex() == 4)
                {
                    SendCommand(TimeoutCommand);
                }

                // In extended mode, UnableToConnect after flow control triggers one retry. The
                // first frame is resent, then after 180 ElapsedMillis units flow control is sent
                // again. Collected data is rebuilt from the new first line, and then the next
                // block is read.
                if (AppSettings.HasExtendedMode() && resp.Contains(UnableToConnect))
                {
                    WriteLine(EcuScanUtilities.BytesToHex(frames[0]));
                    LastActivity = TraceLogger.ElapsedMillis();
                    do
                    {

                    } while (LastActivity + 180 > TraceLogger.ElapsedMillis());

                    WriteLine(EcuScanUtilities.ByteToHex(Address) + TargetAddress);
                    resp = ReceiveAdapterResponse();
                    if (resp.Contains(UnableToConnect) || resp.Contains(BusInitError) || resp.Contains(StringCommandTimeout))
                    {
                        return new byte[0];
                    }

                    end = 0;
                    for (; end < resp.Length && (resp[end] != '\r' && resp[end] != '\n' && resp[end] != '>'); end++)
                    {
                    }
                    lineBytes = EcuScanUtilities.HexToBytes(resp.Substring(0, end));
                    if (lineBytes.Length < 2 || lineBytes[0] != 0xF1)
                    {
                        return new byte[0];
                    }
                    collected = new List<byte>();
                    for (int i = 2; i < lineBytes.Length; i++)
                    {
                        collected.Add(lineBytes[i]);
                    }

                    resp = ReceiveAdapterResponse();
                }

                // Each line starting with ConsecutiveFramePrefix is cut off the front of resp.
                // Only lines of more than two bytes that start with 0xF1 and have byte 1 at 0x20
                // or above add their bytes from index 2.
                while (resp.StartsWith(ConsecutiveFramePrefix))
                {
                    end = 0;
                    for (; end < resp.Length && (resp[end] != '\r' && resp[end] != '\n' && resp[end] != '>'); end++)
                    {
                    }
                    string line = resp.Substring(0, end);
                    resp = resp.Substring(end + 1);
                    lineBytes = EcuScanUtilities.HexToBytes(line);
                    if (lineBytes.Length > 2 && lineBytes[0] == 0xF1 && lineBytes[1] >= 0x20)
                    {
                        for (int i = 2; i < lineBytes.Length; i++)
                        {
                            collected.Add(lineBytes[i]);
                        }
                    }
                }
            }
            TraceLogger.AppendLog(ReceivedDataLabel + EcuScanUtilities.BytesToHex(collected.ToArray()), 0);
            byte[] result = collected.ToArray();
            // If the first collected byte n is 1..254 and below count − 1, only n + 1 bytes are
            // kept. For example, 03 62 01 02 00 00 gives n = 3 < 5, so the result is 03 62 01 02;
            // otherwise everything collected is returned.
            if (collected.Count > 0 && collected[0] > 0 && collected[0] != 0xFF && collected[0] < collected.Count - 1)
            {
                result = new byte[collected[0] + 1];
                for (int i = 0; i <= collected[0]; i++)
                {
                    result[i] = collected[i];
                }
                TraceLogger.AppendLog(FeatureFlags.GetString2(1096) + EcuScanUtilities.BytesToHex(result), 0);
            }
            return (result);
        }

        /// <summary>
        /// Writes the request without its first byte as one hex line, with no framing, and returns
        /// the reply as a length byte followed by its data. Requests shorter than two bytes give an
        /// empty array without writing anything.
        /// </summary>
        byte[] DobermannRead(byte[] req)
        {
            if (Port != null && Port.BytesToRead > 0)
            {
                _ = Port.ReadExisting();
            }

            List<byte> collected = new List<byte>();

            if (req.Length < 2)
            {
                return new byte[0];
            }

            List<byte[]> frames = new List<byte[]>
            {
                new byte[req.Length - 1]
            };

            for (int i = 1; i < req.Length; i++)
            {
                frames[0][i - 1] = req[i];
            }

            WriteLine(EcuScanUtilities.BytesToHex(frames[0]));
            LastActivity = TraceLogger.ElapsedMillis();
            string resp = ReceiveAdapterResponse();
            // Any of the three resource error texts 440, 444 or 448 gives an empty array.
            if (resp.Contains(FeatureFlags.GetString2(440)) || resp.Contains(FeatureFlags.GetString2(444)) || resp.Contains(FeatureFlags.GetString2(448)))
            {
                return new byte[0];
            }
            
            int end = 0;
            // Drops each leading line that starts with one of the four resource texts 1072, 1092,
            // 1084 or 1080.
            while (resp.StartsWith(FeatureFlags.GetString2(1072)) || resp.StartsWith(FeatureFlags.GetString2(1092)) || resp.StartsWith(FeatureFlags.GetString2(1084)) || resp.StartsWith(FeatureFlags.GetString2(1080)))
            {
                end = 0;
                for (; end < resp.Length && (resp[end] != '\r' && resp[end] != '\n' && resp[end] != '>'); end++)
                {
                }
                resp = resp.Substring(end + 1);
            }
            end = 0;
            for (; end < resp.Length && (resp[end] != '\r' && resp[end] != '\n' && resp[end] != '>'); end++)
            {
            }
            string line = resp.Substring(0, end).Trim();
            resp = resp.Substring(end + 1);
            // A three-character line starting with '0' is a length header: "014" gives length 0x14
            // = 20, or 0 if the hex does not parse. Each following line whose second character is
            // ':' adds the bytes after its first two characters.
            if (line.Length == 3 && line[0] == '0')
            {
                byte length = 0;
                try
                {
                    length = EcuScanUtilities.HexToBytes(line.Substring(1))[0];
                }
                catch (Exception)
                {
                }

                collected.Add(length);
                while (resp.Length > 2 && resp[1] == ':')
                {
                    end = 0;
                    for (; end < resp.Length && (resp[end] != '\r' && resp[end] != '\n' && resp[end] != '>'); end++)
                    {
                    }
                    if (end > 2)
                    {
                        line = resp.Substring(2, end - 2);
                        byte[] lineBytes = EcuScanUtilities.HexToBytes(line);
                        for (int i = 0; i < lineBytes.Length; i++)
                        {
                            collected.Add(lineBytes[i]);
                        }
                    }
                    resp = resp.Substring(end + 1);
                }
            }
            else
            {
                // A plain line is the whole reply, and its byte count is put in front. The byte
                // cast keeps only the low 8 bits, so a 300-byte line gets 44.
                byte[] lineBytes = EcuScanUtilities.HexToBytes(line);
                collected.Add((byte)lineBytes.Length);
                for (int i = 0; i < lineBytes.Length; i++)
                {
                    collected.Add(lineBytes[i]);
                }
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(468) + EcuScanUtilities.BytesToHex(collected.ToArray()), 0);
            byte[] result = collected.ToArray();
            // Same trim rule as in BlExSrvCall: a length byte of 1..254 below count − 1 cuts the
            // result to that length plus one.
            if (collected.Count > 0 && collected[0] > 0 && collected[0] < 255 && collected[0] < collected.Count - 1)
            {
                result = new byte[collected[0] + 1];
                for (int i = 0; i <= collected[0]; i++)
                {
                    result[i] = collected[i];
                }
                TraceLogger.AppendLog(FeatureFlags.GetString2(1096) + EcuScanUtilities.BytesToHex(result), 0);
            }
            return (result);
        }
        #endregion

        #region public methods

        /// <summary>
        /// The base constructor runs first, and then TargetAddress is set from resource text 1036.
        /// </summary>
        public FramedSession() : base()
        {
            TargetAddress = FeatureFlags.GetString2(1036);
        }

        #endregion




    }
}
