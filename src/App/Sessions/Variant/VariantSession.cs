using App.Diagnostics2;
using EcuDiagnostics.Support;
using Preferences;
using Resources2;
using System;
using System.IO.Ports;
using System.Net.Sockets;

namespace App.Sessions.Variant
{
    /// <summary>
    /// Session variant that shares ExtendedSession's setup order. It accepts only an identification
    /// reply of 0x50 and then 0x92.
    /// </summary>
    public sealed class VariantSession : Core.ChecksumBase
    {
        /// <summary>
        /// Opens a TCP link when IsTaggedCode is set, Bluetooth LE when IsRawCode is, otherwise a
        /// serial port, then checks and configures the adapter. Any exception is logged and kept
        /// in LastError, then replaced by one generic exception, so callers must read LastError
        /// for the cause.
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

                    // Watches the trace logger for five 100 ms pauses; if it turns dirty in that
                    // time, setup aborts.
                    for (int i = 0; i < 5; i++)
                    {
                        if (TraceLogger.IsDirty)
                        {
                            throw new Exception(FeatureFlags.GetString2(144));
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                }
                else if (AppSettings.IsRawCode())
                {
                    OpenBluetooth();
                }
                else
                {
                    // 8 data bits, no parity, one stop bit, no handshake. The read timeout is 5000
                    // ms in extended mode and 3000 ms otherwise until setup finishes.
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
                    if (AppSettings.HasExtendedMode())
                    {
                        Port.ReadTimeout = 5000;
                    }
                    else
                    {
                        Port.ReadTimeout = 3000;
                    }
                }

                TraceLogger.AppendLog(FeatureFlags.GetString2(1004), 1);
                WriteLine(FeatureFlags.GetString2(180));
                TraceLogger.AppendLog(FeatureFlags.GetString2(1008), 1);
                // The adapter must answer the first command with the expected text, or setup
                // aborts before any configuration is sent.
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
                    string reply = ((char)Port.ReadByte()).ToString();
                    while (!reply.Contains(FeatureFlags.GetString2(1024)) && !reply.Contains(FeatureFlags.GetString2(448)) && reply.Length < 20)
                    {
                        reply += ((char)Port.ReadByte()).ToString();
                    }

                    Port.BaudRate = 250000;
                    Port.ReadTimeout = 80;
                    reply = ((char)Port.ReadByte()).ToString();
                    while (!reply.Contains(FeatureFlags.GetString2(1000)) && reply.Length < 20)
                    {
                        reply += ((char)Port.ReadByte()).ToString();
                    }
                    SendCommand("");
                }

                // Port is null on the TCP path, so only serial links get the post-setup
                // timeout: 2000 ms in extended mode, 1500 ms otherwise.
                if (Port != null)
                {
                    if (AppSettings.HasExtendedMode())
                    {
                        Port.ReadTimeout = 2000;
                    }
                    else
                    {
                        Port.ReadTimeout = 1500;
                    }
                }

                SendCommand(FeatureFlags.GetString2(212));
                SendCommand(FeatureFlags.GetString2(216));
                SendCommand(FeatureFlags.GetString2(220));
                SendCommand(FeatureFlags.GetString2(2428));
                SendCommand(FeatureFlags.GetString2(4292));
                SendCommand(FeatureFlags.GetString2(232));
                // HeaderId must hold at least six characters. A shorter header throws here, and
                // the catch below reports it as a generic setup failure.
                SendCommand(FeatureFlags.GetString2(600) + HeaderId.Substring(3, 3));
                SendCommand(FeatureFlags.GetString2(1416) + HeaderId.Substring(0, 3));
                SendCommand(FeatureFlags.GetString2(1244));
                SendCommand(FeatureFlags.GetString2(4080));
                SendCommand(FeatureFlags.GetString2(4296));
                SendCommand(FeatureFlags.GetString2(2436) + HeaderId.Substring(0, 3));
                SendCommand(FeatureFlags.GetString2(2332));
                SendCommand(FeatureFlags.GetString2(2320));
                SendCommand(FeatureFlags.GetString2(4272));
                SendCommand(FeatureFlags.GetString2(456));

                // The reply needs at least three bytes, 0x50 second and 0x92 third; anything else
                // fails setup.
                byte[] response = IdentifyECU(IdentifyRequest);
                if (response.Length < 3 || response[1] != 0x50 || response[2] != 0x92)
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

            TraceLogger.AppendLog(FeatureFlags.GetString2(272), 1);
        }
    }
}
