/*
 * Opens an adapter link over TCP or a serial port, chosen by AppSettings.IsTaggedCode(), and
 * verifies the adapter's first answer. It then sends a setup sequence that embeds HeaderId and the
 * Address byte in hex, and accepts the ECU only if its identify reply matches a fixed pattern. The
 * whole sequence is gated by flag 1540. Any failure is logged, stored in LastError and rethrown
 * with one fixed message.
 */
using System;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;
using App.Diagnostics2;
using EcuDiagnostics.Support;
using Resources2;
using Core;
using Preferences;

namespace Connection.V3Handshake
{
	public sealed class V3HandshakeSession : FallbackStepBase
	{
		protected override void Initialize()
		{
			// When flag 1540 is off, Initialize does nothing and reports no error.
			if (FeatureFlags.IsEnabled(1540))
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
						// Checks TraceLogger.IsDirty five times at 100 ms intervals and aborts as
						// soon as it reads true.
						for (int i = 0; i < 5; i++)
						{
							if (TraceLogger.IsDirty)
							{
								throw new Exception(FeatureFlags.GetString2(144));
							}
							Thread.Sleep(100);
						}
					}
					else
					{
						Port = new SerialPort(AppSettings.PortName(), AppSettings.BaudRate(), Parity.None, 8, StopBits.One);
						Port.WriteBufferSize = 2;
						Port.WriteTimeout = 5000;
						Port.ReceivedBytesThreshold = 1000;
						Port.Handshake = System.IO.Ports.Handshake.None;
						Port.NewLine = FeatureFlags.GetString2(1000);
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
					if (!ReceiveAdapterResponse().Contains(FeatureFlags.GetString2(1012)))
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(1016), 1);
						throw new Exception(FeatureFlags.GetString2(1016));
					}
					if (AppSettings.PortIndex() == 4)
					{
						// For port index 4, characters are read one by one at a 100 ms timeout
						// until either marker appears or 20 have arrived. A silent adapter makes
						// ReadByte throw, which ends in the generic error.
						Port.ReadTimeout = 100;
						WriteLine(FeatureFlags.GetString2(1020));
						string text = ((char)Port.ReadByte()).ToString();
						while (!text.Contains(FeatureFlags.GetString2(1024)) && !text.Contains(FeatureFlags.GetString2(448)) && text.Length < 20)
						{
							text += ((char)Port.ReadByte()).ToString();
						}
						Port.BaudRate = 250000;
						Port.ReadTimeout = 80;
						// After the switch to 250000 baud, this header-only loop drains the rest
						// of the line at 80 ms per byte, up to 20 characters.
						for (text = ((char)Port.ReadByte()).ToString(); !text.Contains(FeatureFlags.GetString2(1000)) && text.Length < 20; text += ((char)Port.ReadByte()).ToString())
						{
						}
						SendCommand("");
					}
					// Only the serial path sets Port, so TCP connections keep their default
					// timeouts.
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
					SendCommand(FeatureFlags.GetString2(4300));
					SendCommand(FeatureFlags.GetString2(232));
					SendCommand(FeatureFlags.GetString2(456));
					SendCommand(FeatureFlags.GetString2(4272));
					// The same two addresses are sent in opposite orders: HeaderId then the
					// tester byte as hex here, and the tester byte first below.
					SendCommand(FeatureFlags.GetString2(2312) + HeaderId + EcuScanUtilities.ByteToHex(Address));
					SendCommand(FeatureFlags.GetString2(244) + EcuScanUtilities.ByteToHex(Address) + HeaderId);
					SendCommand(FeatureFlags.GetString2(252));
					SendCommand(FeatureFlags.GetString2(256));
					SendCommand(FeatureFlags.GetString2(2320));
					SendCommand(FeatureFlags.GetString2(2336));
					// A single identify request is sent with no retry. The reply needs at least
					// three bytes, with 80 at index 1 and 3 at index 2, so {0, 80, 3} passes and
					// {0, 80, 146} fails.
					byte[] array = IdentifyECU(IdentifyRequest);
					if (array.Length < 3 || array[1] != 80 || array[2] != 3)
					{
						throw new Exception(FeatureFlags.GetString2(4280));
					}
				}
				catch (Exception ex)
				{
					TraceLogger.AppendLog(ex.Message, 1);
					LastError = ex.Message;
					// The original exception is not attached, so its text is kept only in the log
					// and in LastError.
					throw new Exception(FeatureFlags.GetString2(268));
				}
				TraceLogger.AppendLog(FeatureFlags.GetString2(272), 1);
			}
		}
	}
}
