using App.Diagnostics2;
using EcuDiagnostics.Support;
using Preferences;
using Resources2;
using System;
using System.IO.Ports;
using System.Net.Sockets;

namespace App.Sessions.Programming
{
    /// <summary>
    /// Session variant whose setup succeeds only when the identification reply carries 0x50 and
    /// then 0x03.
    /// </summary>
    public sealed class ProgrammingSession : Core.FallbackStepBase
    {
        /// <summary>
        /// Opens a TCP link when IsTaggedCode is set, otherwise a serial port, then checks and
        /// configures the adapter. Any exception is logged and kept in LastError, then replaced by
        /// one generic exception, so callers must read LastError for the cause.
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

                    // Watches the trace logger for five 100 ms pauses, about half a second; if it
                    // turns dirty in that time, setup aborts.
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
                    // 8 data bits, no parity, one stop bit, no handshake. The read timeout set
                    // after opening is 5000 ms in extended mode and 3000 ms otherwise.
                    Port = new SerialPort(AppSettings.PortName(), AppSettings.BaudRate(), Parity.None, 8, StopBits.One)
                    {
                        WriteBufferSize = 2,
                        WriteTimeout = 5000,
                        ReceivedBytesThreshold = 1000,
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
                // read, then drains one line at the new rate.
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

                // Port is null on the TCP path, so only serial links get the 2500 ms timeout.
                if (Port != null)
                {
                    Port.ReadTimeout = 2500;
                }

                // These configuration commands are sent in this fixed order. The two header
                // commands below combine HeaderId and the tester address in opposite order.
                SendCommand(FeatureFlags.GetString2(212));
                SendCommand(FeatureFlags.GetString2(216));
                SendCommand(FeatureFlags.GetString2(220));
                SendCommand(FeatureFlags.GetString2(224));
                SendCommand(FeatureFlags.GetString2(4292));
                SendCommand(FeatureFlags.GetString2(232));
                SendCommand(FeatureFlags.GetString2(2336));
                SendCommand(FeatureFlags.GetString2(456));
                SendCommand(FeatureFlags.GetString2(4272));
                SendCommand(FeatureFlags.GetString2(2312) + HeaderId + EcuScanUtilities.ByteToHex(Address));
                SendCommand(FeatureFlags.GetString2(244) + EcuScanUtilities.ByteToHex(Address) + HeaderId);
                SendCommand(FeatureFlags.GetString2(252));
                SendCommand(FeatureFlags.GetString2(4276));
                SendCommand(FeatureFlags.GetString2(2296));

                // The reply needs at least three bytes, 0x50 second and 0x03 third; anything else
                // fails setup.
                byte[] response = IdentifyECU(IdentifyRequest);
                if (response.Length < 3 || response[1] != 0x50 || response[2] != 0x03)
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
