/*
 * Opens a link to a diagnostic adapter and brings an ECU session up through it. It uses TCP when
 * AppSettings.IsTaggedCode() is true and a serial port otherwise, checks the adapter's first
 * answer, sends a fixed series of setup commands and then asks the ECU to identify itself. The
 * transport has to be open first, because WriteLine, ReceiveAdapterResponse and SendCommand all
 * run after it in one straight sequence. Any exception on the way is logged, its message kept in
 * LastError, and replaced by an exception with one fixed message.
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

namespace Connection.Handshake
{
	public sealed class HandshakeSession : ExtendedSessionBase
	{
		protected override void Initialize()
		{
			// When flag 1532 is off, the method returns without opening anything or throwing.
			if (FeatureFlags.IsEnabled(1532))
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
						// Waits for up to five 100 ms steps, about half a second, and gives up as
						// soon as TraceLogger.IsDirty reads true.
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
						// ReceivedBytesThreshold only affects when the DataReceived event fires;
						// the reads below poll with ReadByte instead.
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
					// For port index 4, the reply is read one character at a time with a 100 ms
					// timeout, stopping at either marker or after 20 characters. If the adapter
					// stays silent, ReadByte throws a TimeoutException, which the catch turns into
					// the generic error.
					if (AppSettings.PortIndex() == 4)
					{
						Port.ReadTimeout = 100;
						WriteLine(FeatureFlags.GetString2(1020));
						string text = ((char)Port.ReadByte()).ToString();
						while (!text.Contains(FeatureFlags.GetString2(1024)) && !text.Contains(FeatureFlags.GetString2(448)) && text.Length < 20)
						{
							text += ((char)Port.ReadByte()).ToString();
						}
						// The baud rate is changed on the open port, so the reads that follow
						// already run at 250000.
						Port.BaudRate = 250000;
						Port.ReadTimeout = 80;
						for (text = ((char)Port.ReadByte()).ToString(); !text.Contains(FeatureFlags.GetString2(1000)) && text.Length < 20; text += ((char)Port.ReadByte()).ToString())
						{
						}
						SendCommand("");
					}
					// Port is only set on the serial path, so on the TCP path this block is
					// skipped.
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
					SendCommand(FeatureFlags.GetString2(232));
                    // HeaderId needs at least six characters. For "123456" this sends "456" here
                    // and "123" below; a shorter value throws and ends as the generic error.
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
					byte[] array = IdentifyECU(IdentifyRequest);
					// A reply of more than three bytes with 127 at index 1 and 18 at index 3, for
					// example {0, 127, 16, 18}, triggers a second request. The same reply to that
					// request triggers a third.
					if (array.Length > 3 && array[1] == 127 && array[3] == 18)
					{
						array = IdentifyECU(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2344)));
					}
					if (array.Length > 3 && array[1] == 127 && array[3] == 18)
					{
						array = IdentifyECU(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2440)));
					}
					// The last reply received must have at least three bytes with 80 at index 1,
					// or the ECU counts as not identified.
					if (array.Length < 3 || array[1] != 80)
					{
						throw new Exception(FeatureFlags.GetString2(4280));
					}
				}
				catch (Exception ex)
				{
					// The new exception carries no inner exception, so callers see only the fixed
					// message; the original text survives only in the log and in LastError.
					TraceLogger.AppendLog(ex.Message, 1);
					LastError = ex.Message;
					throw new Exception(FeatureFlags.GetString2(268));
				}
				TraceLogger.AppendLog(FeatureFlags.GetString2(272), 1);
			}
		}
	}
}
