/*
 * Finds the diagnostic adapter over a serial port, a TCP socket or Bluetooth LE GATT
 * characteristics, and records the winning link in AppSettings. DetectDevice runs an ordered chain
 * of probes. Each probe opens a link, sends a text command through SendAndReceive and matches the
 * reply, and the chain stops at the first match. ConnectToTarget then reopens the chosen link,
 * reads an identification reply and fills TraceLogger.ProductName, TraceLogger.SeedCopy and the
 * stored short name. All transports share SendLine and the ReadResponse family, which pick TCP
 * first, then GATT, then serial, by which argument is non-null. targetHost, targetPort and
 * notifyBuffer are static state shared across calls and threads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using App.Diagnostics2;
using Core;
using EcuDiagnostics.Support;
using Preferences;
using Resources2;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Devices.Bluetooth.GenericAttributeProfile;

namespace Scanning
{
	public static class DeviceLink2
	{
		/// <summary>
		/// ConnectToTarget appends each probe string to its identification command. SecondaryProbe
		/// and TertiaryProbe also switch it to the two-terminator reader and to a short name built
		/// from the product name. The fields are public and writable, and ConnectToTarget compares
		/// by value, so changing one changes which path it takes.
		/// </summary>
		public static string PrimaryProbe = FeatureFlags.GetString2(4908);

		public static string SecondaryProbe = FeatureFlags.GetString2(4912);

		public static string TertiaryProbe = FeatureFlags.GetString2(4916);

		/// <summary>
		/// TCP endpoint shared by DetectDevice, ConnectToTarget and the ProbeHost threads. Empty
		/// means no host. ScanGatewaySubnets stops launching probes as soon as a probe thread
		/// writes a value here.
		/// </summary>
		private static string targetHost = "";

		/// <summary>
		/// Port paired with targetHost. 23 is also the value restored when DetectDevice clears the
		/// endpoint before a subnet scan.
		/// </summary>
		private static int targetPort = 23;

		/// <summary>
		/// Count of finished ProbeHost calls. ProbeHost increments it once on every exit path.
		/// ScanGatewaySubnets compares it with its own launch count and raises it to that count at
		/// each batch checkpoint.
		/// </summary>
		private static int probesCompleted = 0;

		/// <summary>
		/// Characters stripped from parsed reply lines and from the short name in ConnectToTarget.
		/// </summary>
		private static char[] trimChars = new char[] { '\r', '\n', ' ' };

		/// <summary>
		/// Text from GATT notifications. The ValueChanged handlers append under a lock on this
		/// object, and ReadGattResponse drains it one character at a time under the same lock.
		/// SendGatt clears it before each write, so a reply is not mixed with earlier output.
		/// </summary>
		private static StringBuilder notifyBuffer = new StringBuilder(1000);

		/// <summary>
		/// Runs a fixed exchange on the stored serial port and reports the outcome only through the
		/// log, since nothing is returned. A command is sent and its reply must contain an expected
		/// marker. A second command follows, then single bytes are read until the value 6 arrives,
		/// and two bytes of value 3 are written. Any failure, timeouts included, lands in the
		/// catch, and the finally block closes the port.
		/// </summary>
		public static void RunSerialHandshake()
		{
			SerialPort serialPort = null;

			try
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(4304), 1);

				serialPort = new SerialPort(AppSettings.PortName(), AppSettings.BaudRate(), Parity.None, 8, StopBits.One);

				// Every SerialPort in this class gets this same block of settings. A change to one
				// transport setting has to be copied to each repetition.
				serialPort.WriteBufferSize = 2;

				serialPort.WriteTimeout = 5000;

				serialPort.ReceivedBytesThreshold = 1000;

				serialPort.Handshake = Handshake.None;

				serialPort.NewLine = FeatureFlags.GetString2(1000);

				serialPort.Open();

				TraceLogger.AppendLog(FeatureFlags.GetString2(172), 1);

				// ReadResponse reads one byte at a time, so this five-second limit bounds each
				// byte's wait rather than the whole reply.
				serialPort.ReadTimeout = 5000;

				SendLine(serialPort, null, null, FeatureFlags.GetString2(180));

				if (!ReadResponse(serialPort, null, null).Contains(FeatureFlags.GetString2(1012)))
				{
					TraceLogger.AppendLog(FeatureFlags.GetString2(1016), 1);

					throw new Exception(FeatureFlags.GetString2(1016));
				}

				SendLine(serialPort, null, null, FeatureFlags.GetString2(4308));

				// From here each ReadByte waits at most 500 ms. If byte 6 never comes, the loop
				// ends with a TimeoutException that the catch logs, and the two writes below are
				// skipped.
				serialPort.ReadTimeout = 500;

				byte received = 0;

				// Every byte received before 6 is logged in hex and discarded.
				while (received != 6)
				{
					received = (byte)serialPort.ReadByte();

					TraceLogger.AppendLog(FeatureFlags.GetString2(844) + EcuScanUtilities.ByteToHex(received), 0);
				}

				serialPort.Write(new byte[1] { 3 }, 0, 1);

				serialPort.Write(new byte[1] { 3 }, 0, 1);

				TraceLogger.AppendLog(FeatureFlags.GetString2(4312), 0);

				TraceLogger.AppendLog(FeatureFlags.GetString2(4316), 1);
			}
			catch (Exception ex)
			{
				TraceLogger.AppendLog(ex.Message, 1);

				TraceLogger.AppendLog(FeatureFlags.GetString2(4320), 1);
			}
			finally
			{
				// Close runs only if the port was opened. A failure in the constructor or in Open
				// leaves nothing to close.
				if (serialPort != null && serialPort.IsOpen)
				{
					try
					{
						serialPort.Close();

						TraceLogger.AppendLog(FeatureFlags.GetString2(128), 1);
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(132) + ex.Message, 1);
					}

					TraceLogger.AppendLog(FeatureFlags.GetString2(136), 1);

					TraceLogger.AppendLog(FeatureFlags.GetString2(44), 1);
				}
			}
		}

		/// <summary>
		/// Passes an empty port name, which makes ConnectSerial use the port and baud rate stored
		/// in AppSettings.
		/// </summary>
		public static void ConnectDefaultSerial(bool qqq_com)
		{
			ConnectSerial(qqq_com, "", 0);
		}

		/// <summary>
		/// Opens a port, sends one command without reading any reply, and closes the port again. An
		/// empty comPortName selects the stored port and baud rate, and baudRate is then ignored.
		/// Errors are only logged.
		/// </summary>
		public static void ConnectSerial(bool qqq_com, string comPortName, int baudRate)
		{
			SerialPort serialPort = null;

			try
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(4324), 1);

				if (comPortName == "")
				{
					serialPort = new SerialPort(AppSettings.PortName(), AppSettings.BaudRate(), Parity.None, 8, StopBits.One);
				}
				else
				{
					serialPort = new SerialPort(comPortName, baudRate, Parity.None, 8, StopBits.One);
				}

				serialPort.WriteBufferSize = 2;

				serialPort.WriteTimeout = 5000;

				serialPort.ReceivedBytesThreshold = 1000;

				serialPort.Handshake = Handshake.None;

				serialPort.NewLine = FeatureFlags.GetString2(1000);

				serialPort.Open();

				TraceLogger.AppendLog(FeatureFlags.GetString2(172), 1);

				serialPort.ReadTimeout = 50;

				SendLine(serialPort, null, null, FeatureFlags.GetString2(4328));

				// With qqq_com false the port stays open for two seconds after the write before
				// the finally block closes it. With true it closes at once.
				if (!qqq_com)
				{
					Thread.Sleep(2000);
				}

				TraceLogger.AppendLog(FeatureFlags.GetString2(4316), 1);
			}
			catch (Exception ex)
			{
				TraceLogger.AppendLog(ex.Message, 1);

				TraceLogger.AppendLog(FeatureFlags.GetString2(4320), 1);
			}
			finally
			{
				if (serialPort != null && serialPort.IsOpen)
				{
					try
					{
						serialPort.Close();

						TraceLogger.AppendLog(FeatureFlags.GetString2(128), 1);
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(132) + ex.Message, 1);
					}

					TraceLogger.AppendLog(FeatureFlags.GetString2(136), 1);

					TraceLogger.AppendLog(FeatureFlags.GetString2(44), 1);
				}
			}
		}

		/// <summary>
		/// Tests the serial port stored in AppSettings by passing an empty name to TestSerialPort.
		/// </summary>
		public static bool TestDefaultSerialPort()
		{
			return TestSerialPort("", 0);
		}

		/// <summary>
		/// Returns whether a port answered a text command with either of two accepted markers. An
		/// empty comPortName selects the stored port and baud rate. The result also comes out true
		/// when the port cannot be created or opened: the inner catch sets it before rethrowing,
		/// and the outer catch only logs. A read timeout during the exchange leaves the result
		/// false.
		/// </summary>
		public static bool TestSerialPort(string comPortName, int baudRate)
		{
			bool result = false;

			SerialPort serialPort = null;

			try
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(4332), 1);

				try
				{
					if (comPortName == "")
					{
						serialPort = new SerialPort(AppSettings.PortName(), AppSettings.BaudRate(), Parity.None, 8, StopBits.One);
					}
					else
					{
						serialPort = new SerialPort(comPortName, baudRate, Parity.None, 8, StopBits.One);
					}

					serialPort.WriteBufferSize = 2;

					serialPort.WriteTimeout = 5000;

					serialPort.ReceivedBytesThreshold = 1000;

					serialPort.Handshake = Handshake.None;

					serialPort.NewLine = FeatureFlags.GetString2(1000);

					serialPort.Open();
				}
				catch (Exception)
				{
					result = true;

					throw;
				}

				TraceLogger.AppendLog(FeatureFlags.GetString2(172), 1);

				// Port index 5 gets 1000 ms per byte read, every other index 200 ms.
				if (AppSettings.PortIndex() == 5)
				{
					serialPort.ReadTimeout = 1000;
				}
				else
				{
					serialPort.ReadTimeout = 200;
				}

				string reply = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4336));

				// The first marker is the same one SendAndReceive checks before logging an
				// unexpected reply.
				result = (reply.Contains(FeatureFlags.GetString2(484)) || reply.Contains(FeatureFlags.GetString2(448)));

				TraceLogger.AppendLog(FeatureFlags.GetString2(4340) + (result ? FeatureFlags.GetString2(4348) : FeatureFlags.GetString2(4344)), 1);

				TraceLogger.AppendLog(FeatureFlags.GetString2(4316), 1);
			}
			catch (Exception ex)
			{
				TraceLogger.AppendLog(ex.Message, 1);

				TraceLogger.AppendLog(FeatureFlags.GetString2(4320), 1);
			}
			finally
			{
				if (serialPort != null && serialPort.IsOpen)
				{
					try
					{
						serialPort.Close();

						TraceLogger.AppendLog(FeatureFlags.GetString2(128), 1);
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(132) + ex.Message, 1);
					}

					TraceLogger.AppendLog(FeatureFlags.GetString2(136), 1);

					TraceLogger.AppendLog(FeatureFlags.GetString2(44), 1);
				}
			}

			return result;
		}

		/// <summary>
		/// Searches for the adapter and, on success, leaves its kind, port name and usually its
		/// baud rate in AppSettings; returns whether one was found. The first chain runs under
		/// IsSuspended with IsTraceEnabled. Otherwise the second chain runs when slot 0's number is
		/// 16 or 0. A slot fallback follows whenever nothing was found and slot 0 is not 16. An
		/// IsDirty check outside a try block throws out of the method, while one inside a try only
		/// ends that step.
		/// </summary>
		public static bool DetectDevice(string deviceStr)
		{
			// With IsReady set no hardware is touched. The port index is chosen from deviceStr
			// alone, a fixed port name and 115200 baud are stored, and the method reports success
			// after a one-second pause.
			if (TraceLogger.IsReady)
			{
				if (deviceStr.Contains(FeatureFlags.GetString2(4352)) || deviceStr.Contains(FeatureFlags.GetString2(4356)))
				{
					AppSettings.SetPortIndex(2);

					AppSettings.SetPortName(FeatureFlags.GetString2(4360));

					AppSettings.SetBaudRate(115200);
				}
				else
				{
					AppSettings.SetPortIndex(1);

					AppSettings.SetPortName(FeatureFlags.GetString2(4360));

					AppSettings.SetBaudRate(115200);
				}

				Thread.Sleep(1000);

				return true;
			}

			SerialPort serialPort = null;

			TcpClient tcpClient = null;

			BluetoothLEDevice bluetoothLEDevice = null;

			GattDeviceService gattDeviceService = null;

			bool found = false;

			// Logs the two stored channel slots, each as option name, label and baud rate.
			for (int i = 0; i < 2; i++)
			{
				TraceLogger.AppendLog(string.Concat(new string[]
				{
					FeatureFlags.GetString2(4364),
					(i + 1).ToString(),
					FeatureFlags.GetString2(1344),
					AppSettings.Options[AppSettings.GetChannelNumber(i)],
					FeatureFlags.GetString2(4368),
					AppSettings.GetChannelLabel(i),
					FeatureFlags.GetString2(4368),
					AppSettings.GetChannelBaudRate(i).ToString()
				}), 0);
			}

			if (TraceLogger.IsSuspended && TraceLogger.IsTraceEnabled)
			{
				// First chain. triedPort records the serial port probed in the configured-link
				// step, so the slot-0 step does not probe the same port again.
				string triedPort = "";

				// The configured link is probed only in special mode B. Otherwise the chain starts
				// at the slot-0 step.
				if (AppSettings.IsSpecialModeB())
				{
					try
					{
						// The stored code decides the transport. A tagged code gives a TCP host
						// and port, a raw code is parsed as a hexadecimal Bluetooth address, and
						// anything else means the stored serial port.
						if (AppSettings.IsTaggedCode())
						{
							targetHost = AppSettings.GetCodeKind();

							targetPort = AppSettings.GetCodeNumber();

							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4372), targetHost, FeatureFlags.GetString2(2852), targetPort.ToString()), 0);

							tcpClient = new TcpClient();

							tcpClient.SendTimeout = 1000;

							tcpClient.ReceiveTimeout = 2000;

							// The connect gets two seconds. A late connect is treated like a
							// refused one, and the exception ends this step.
							if (!tcpClient.BeginConnect(targetHost, targetPort, null, null).AsyncWaitHandle.WaitOne(2000) || !tcpClient.Connected)
							{
								throw new Exception(FeatureFlags.GetString2(4088));
							}

							TraceLogger.AppendLog(FeatureFlags.GetString2(4092), 0);

							// Half a second of settling, checked for cancellation every 100 ms.
							// The same loop comes before each probe exchange in this method.
							for (int j = 0; j < 5; j++)
							{
								if (TraceLogger.IsDirty)
								{
									throw new Exception(FeatureFlags.GetString2(144));
								}

								Thread.Sleep(100);
							}

							// The link counts as found only when the reply to the probe command
							// contains the expected marker.
							if (SendAndReceive(null, tcpClient, null, null, FeatureFlags.GetString2(4376)).Contains(FeatureFlags.GetString2(4380)))
							{
								found = true;
							}
						}
						else if (AppSettings.IsRawCode())
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4384), AppSettings.Code(), FeatureFlags.GetString2(4388)), 0);

							TraceLogger.AppendLog(FeatureFlags.GetString2(4392), 0);

							// Blocks on the WinRT call by turning it into a Task. A code that is
							// not valid hexadecimal throws here, which ends the step.
							bluetoothLEDevice = BluetoothLEDevice.FromBluetoothAddressAsync(ulong.Parse(AppSettings.Code(), NumberStyles.HexNumber)).AsTask().GetAwaiter().GetResult();

							TraceLogger.AppendLog(FeatureFlags.GetString2(4396), 0);

							GattDeviceServicesResult servicesResult = bluetoothLEDevice.GetGattServicesForUuidAsync(Guid.Parse(AppSettings.SecondaryName), BluetoothCacheMode.Uncached).AsTask().GetAwaiter().GetResult();

							if (servicesResult.Status == GattCommunicationStatus.Success)
							{
								TraceLogger.AppendLog(FeatureFlags.GetString2(4400), 0);

								// Only the first service returned for the UUID is used.
								gattDeviceService = servicesResult.Services[0];

								GattCharacteristic receiveCharacteristic = null;

								GattCharacteristic sendCharacteristic = null;

								GattCharacteristicsResult characteristicsResult = gattDeviceService.GetCharacteristicsAsync().AsTask().GetAwaiter().GetResult();

								if (characteristicsResult.Status == GattCommunicationStatus.Success)
								{
									// Characteristics are matched by UUIDs from settings, one for
									// receiving notifications and one for writing. If several
									// share a UUID, the last one wins.
									foreach (GattCharacteristic characteristic in characteristicsResult.Characteristics)
									{
										if (characteristic.Uuid == Guid.Parse(AppSettings.TertiaryName))
										{
											receiveCharacteristic = characteristic;
										}

										if (characteristic.Uuid == Guid.Parse(AppSettings.QuaternaryName))
										{
											sendCharacteristic = characteristic;
										}
									}
								}

								if (sendCharacteristic == null || receiveCharacteristic == null)
								{
									TraceLogger.AppendLog(FeatureFlags.GetString2(4404), 0);
								}
								else
								{
									TraceLogger.AppendLog(FeatureFlags.GetString2(4408), 0);
								}

								// The subscription is started but not awaited. The handler is
								// attached right after it, and the half-second wait below runs
								// before the first command is sent.
								receiveCharacteristic.WriteClientCharacteristicConfigurationDescriptorWithResultAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify).AsTask();

								// Each notification is decoded as ASCII and appended to
								// notifyBuffer, where ReadGattResponse picks it up.
								receiveCharacteristic.ValueChanged += (sender, args) => { lock (notifyBuffer) { notifyBuffer.Append(Encoding.ASCII.GetString(args.CharacteristicValue.ToArray())); } };

								for (int k = 0; k < 5; k++)
								{
									if (TraceLogger.IsDirty)
									{
										throw new Exception(FeatureFlags.GetString2(144));
									}

									Thread.Sleep(100);
								}

								if (SendAndReceive(null, null, sendCharacteristic, receiveCharacteristic, FeatureFlags.GetString2(4376)).Contains(FeatureFlags.GetString2(4380)))
								{
									found = true;
								}
							}
						}
						else
						{
							// Recorded so the slot-0 step can tell whether slot 0 names the same
							// port.
							triedPort = AppSettings.PortName();

							serialPort = new SerialPort(AppSettings.PortName(), AppSettings.BaudRate(), Parity.None, 8, StopBits.One);

							serialPort.WriteBufferSize = 2;

							serialPort.ReadTimeout = 1000;

							serialPort.WriteTimeout = 1000;

							serialPort.ReceivedBytesThreshold = 1000;

							serialPort.Handshake = Handshake.None;

							serialPort.NewLine = FeatureFlags.GetString2(1000);

							serialPort.Open();

							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4412), AppSettings.PortName(), FeatureFlags.GetString2(4416)), 0);

							for (int l = 0; l < 5; l++)
							{
								if (TraceLogger.IsDirty)
								{
									throw new Exception(FeatureFlags.GetString2(144));
								}

								Thread.Sleep(100);
							}

							if (SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4376)).Contains(FeatureFlags.GetString2(4380)))
							{
								found = true;
							}
						}
					}
					catch (Exception ex)
					{
						// A failure of any kind ends only this step; the chain goes on below.
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex.Message), 0);
					}
					finally
					{
						// Every transport opened in this step is released, whichever path was
						// taken. The GATT session is disposed before its service, and the device
						// last.
						if (serialPort != null && serialPort.IsOpen)
						{
							try
							{
								serialPort.Close();

								TraceLogger.AppendLog(FeatureFlags.GetString2(128), 0);
							}
							catch (Exception ex)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex.Message), 0);
							}
						}

						if (tcpClient != null && tcpClient.Connected)
						{
							try
							{
								tcpClient.Close();
							}
							catch (Exception ex)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1392), ex.Message), 1);
							}
						}

						if (bluetoothLEDevice != null)
						{
							if (gattDeviceService != null)
							{
								try
								{
									gattDeviceService.Session.Dispose();

									gattDeviceService.Dispose();

									TraceLogger.AppendLog(FeatureFlags.GetString2(1396), 0);
								}
								catch (Exception ex)
								{
									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1400), ex.Message), 1);
								}
							}

							try
							{
								bluetoothLEDevice.Dispose();

								TraceLogger.AppendLog(FeatureFlags.GetString2(1404), 0);
							}
							catch (Exception ex)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1408), ex.Message), 1);
							}
						}
					}
				}

				// This cancel check sits outside any try, so its exception leaves DetectDevice.
				if (TraceLogger.IsDirty)
				{
					throw new Exception(FeatureFlags.GetString2(144));
				}

				// Slot 0 is tried here only as a serial entry. Its number must be 6, its label
				// must not start with the prefix this method puts before Bluetooth addresses, and
				// it must differ from the port already tried.
				if (!found && AppSettings.GetChannelLabel(0) != triedPort && !AppSettings.GetChannelLabel(0).StartsWith(FeatureFlags.GetString2(4420)) && AppSettings.GetChannelNumber(0) == 6)
				{
					try
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4424), AppSettings.GetChannelLabel(0), FeatureFlags.GetString2(4428)), 0);

						serialPort = new SerialPort(AppSettings.GetChannelLabel(0), AppSettings.GetChannelBaudRate(0), Parity.None, 8, StopBits.One);

						serialPort.WriteBufferSize = 2;

						serialPort.ReadTimeout = 1000;

						serialPort.WriteTimeout = 1000;

						serialPort.ReceivedBytesThreshold = 1000;

						serialPort.Handshake = Handshake.None;

						serialPort.NewLine = FeatureFlags.GetString2(1000);

						serialPort.Open();

						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4412), AppSettings.GetChannelLabel(0), FeatureFlags.GetString2(4416)), 0);

						for (int m = 0; m < 5; m++)
						{
							if (TraceLogger.IsDirty)
							{
								throw new Exception(FeatureFlags.GetString2(144));
							}

							Thread.Sleep(100);
						}

						if (SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4376)).Contains(FeatureFlags.GetString2(4380)))
						{
							// On a match slot 0 is copied into the active port index, name and
							// baud rate.
							AppSettings.SetPortIndex(AppSettings.GetChannelNumber(0));

							AppSettings.SetPortName(AppSettings.GetChannelLabel(0));

							AppSettings.SetBaudRate(AppSettings.GetChannelBaudRate(0));

							found = true;
						}
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex.Message), 0);
					}
					finally
					{
						if (serialPort != null && serialPort.IsOpen)
						{
							try
							{
								serialPort.Close();

								TraceLogger.AppendLog(FeatureFlags.GetString2(128), 0);
							}
							catch (Exception ex)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex.Message), 0);
							}
						}
					}
				}

				if (TraceLogger.IsDirty)
				{
					throw new Exception(FeatureFlags.GetString2(144));
				}

				if (!found)
				{
					try
					{
						// Looks up a port through WMI. An empty result skips the step.
						string portName = FindDevicePortName();

						if (TraceLogger.IsDirty)
						{
							throw new Exception(FeatureFlags.GetString2(144));
						}

						if (portName != "")
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4432), portName, FeatureFlags.GetString2(4428)), 0);

							// Unlike the other steps, success here needs only a successful open at
							// 115200. No command is exchanged before found is set.
							serialPort = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One);

							serialPort.WriteBufferSize = 2;

							serialPort.ReadTimeout = 1000;

							serialPort.WriteTimeout = 1000;

							serialPort.ReceivedBytesThreshold = 1000;

							serialPort.Handshake = Handshake.None;

							serialPort.NewLine = FeatureFlags.GetString2(1000);

							serialPort.Open();

							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4436), portName), 0);

							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4412), portName, FeatureFlags.GetString2(4416)), 0);

							// The port is saved in slot 0 as number 6, so the slot-0 step of a
							// later run probes it with a command.
							AppSettings.SetChannelLabel(0, portName);

							AppSettings.SetChannelBaudRate(0, 115200);

							AppSettings.SetPortIndex(6);

							AppSettings.SetPortName(AppSettings.GetChannelLabel(0));

							AppSettings.SetBaudRate(AppSettings.GetChannelBaudRate(0));

							found = true;
						}
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex.Message), 0);
					}
					finally
					{
						if (serialPort != null && serialPort.IsOpen)
						{
							try
							{
								serialPort.Close();

								TraceLogger.AppendLog(FeatureFlags.GetString2(128), 0);
							}
							catch (Exception ex)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex.Message), 0);
							}
						}
					}
				}

				if (TraceLogger.IsDirty)
				{
					throw new Exception(FeatureFlags.GetString2(144));
				}

				if (!found)
				{
					try
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(4440), 0);

						string foundBLEDeviceID = "";

						// Scans Bluetooth LE advertisements for up to ten seconds and records the
						// address of a device whose local name has the expected prefix. The
						// callback runs on another thread and writes the captured local, which the
						// loop polls every 50 ms. This wait does not check IsDirty.
						BluetoothLEAdvertisementWatcher watcher = new BluetoothLEAdvertisementWatcher();

						watcher.ScanningMode = BluetoothLEScanningMode.Active;

						watcher.Received += (s, e) =>
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(80812) + e.Advertisement.LocalName, 0);

							if (e.Advertisement.LocalName.StartsWith(FeatureFlags.GetString2(67520)))
							{
								foundBLEDeviceID = e.BluetoothAddress.ToString(FeatureFlags.GetString2(66636)).ToUpper();
							}
						};

						watcher.Start();

						long deadline = TraceLogger.ElapsedMillis() + 10000;

						while (foundBLEDeviceID == "" && deadline > TraceLogger.ElapsedMillis())
						{
							Thread.Sleep(50);
						}

						watcher.Stop();

						watcher = null;

						if (foundBLEDeviceID != "")
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4444), foundBLEDeviceID), 0);

							// The address, after the Bluetooth prefix, becomes slot 0's label and
							// the active port name. The active baud rate is left as it was.
							AppSettings.SetChannelLabel(0, string.Concat(FeatureFlags.GetString2(4420), foundBLEDeviceID));

							AppSettings.SetPortIndex(6);

							AppSettings.SetPortName(AppSettings.GetChannelLabel(0));

							found = true;
						}
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex.Message), 0);
					}
				}

				if (!found)
				{
					try
					{
						// The port name takes slot 1's label before the connect, so it keeps that
						// value even if this step fails.
						AppSettings.SetPortName(AppSettings.GetChannelLabel(1));

						targetHost = AppSettings.GetCodeKind();

						targetPort = AppSettings.GetCodeNumber();

						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4372), targetHost, FeatureFlags.GetString2(2852), targetPort.ToString()), 0);

						tcpClient = new TcpClient();

						tcpClient.SendTimeout = 1000;

						tcpClient.ReceiveTimeout = 2000;

						bool connected = tcpClient.BeginConnect(targetHost, targetPort, null, null).AsyncWaitHandle.WaitOne(2000);

						if (TraceLogger.IsDirty)
						{
							throw new Exception(FeatureFlags.GetString2(144));
						}

						if (!connected || !tcpClient.Connected)
						{
							// On a failed connect the endpoint is cleared and the local subnets
							// are scanned. ScanGatewaySubnets leaves a value in targetHost only
							// when some probe answered. If the scan throws or finds nothing, the
							// saved endpoint is restored, so later calls still see the configured
							// host.
							string savedHost = targetHost;

							int savedPort = targetPort;

							targetHost = "";

							targetPort = 23;

							try
							{
								ScanGatewaySubnets();
							}
							catch (Exception)
							{
								targetHost = savedHost;

								targetPort = savedPort;

								throw;
							}

							if (targetHost == "")
							{
								targetHost = savedHost;

								targetPort = savedPort;
							}
							else
							{
								// A found host becomes the active port name and slot 1's label,
								// and a new client connects to it.
								AppSettings.SetPortName(string.Concat(FeatureFlags.GetString2(4448), targetHost, FeatureFlags.GetString2(2852), targetPort.ToString()));

								AppSettings.SetChannelLabel(1, AppSettings.PortName());

								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4372), targetHost, FeatureFlags.GetString2(2852), targetPort.ToString()), 0);

								tcpClient = new TcpClient();

								tcpClient.SendTimeout = 1000;

								tcpClient.ReceiveTimeout = 2000;

								connected = tcpClient.BeginConnect(targetHost, targetPort, null, null).AsyncWaitHandle.WaitOne(2000);
							}
						}

						if (!connected || !tcpClient.Connected)
						{
							throw new Exception(FeatureFlags.GetString2(4088));
						}

						TraceLogger.AppendLog(FeatureFlags.GetString2(4092), 0);

						for (int n = 0; n < 5; n++)
						{
							if (TraceLogger.IsDirty)
							{
								throw new Exception(FeatureFlags.GetString2(144));
							}

							Thread.Sleep(100);
						}

						if (SendAndReceive(null, tcpClient, null, null, FeatureFlags.GetString2(4376)).Contains(FeatureFlags.GetString2(4380)))
						{
							// On a match slot 1 becomes number 13, labelled with the host and
							// port, and is made the active link.
							AppSettings.SetChannelNumber(1, 13);

							AppSettings.SetChannelLabel(1, string.Concat(FeatureFlags.GetString2(4448), targetHost, FeatureFlags.GetString2(2852), targetPort.ToString()));

							AppSettings.SetPortIndex(AppSettings.GetChannelNumber(1));

							AppSettings.SetPortName(AppSettings.GetChannelLabel(1));

							found = true;
						}
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex.Message), 0);
					}
					finally
					{
						if (tcpClient != null && tcpClient.Connected)
						{
							try
							{
								tcpClient.Close();
							}
							catch (Exception ex)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1392), ex.Message), 1);
							}
						}
					}
				}

				if (TraceLogger.IsDirty)
				{
					throw new Exception(FeatureFlags.GetString2(144));
				}

				if (!found)
				{
					try
					{
						// Ports tied through WMI to a matching device. Each is tried in turn at
						// 115200 with two-second timeouts until one answers.
						string[] linkedPorts = FindLinkedPortNames();

						if (TraceLogger.IsDirty)
						{
							throw new Exception(FeatureFlags.GetString2(144));
						}

						foreach (string portName in linkedPorts)
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4452), portName, FeatureFlags.GetString2(4428)), 0);

							try
							{
								serialPort = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One);

								serialPort.WriteBufferSize = 2;

								serialPort.ReadTimeout = 2000;

								serialPort.WriteTimeout = 2000;

								serialPort.ReceivedBytesThreshold = 1000;

								serialPort.Handshake = Handshake.None;

								serialPort.NewLine = FeatureFlags.GetString2(1000);

								serialPort.Open();

								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4456), portName, FeatureFlags.GetString2(4416)), 0);

								for (int p = 0; p < 5; p++)
								{
									if (TraceLogger.IsDirty)
									{
										throw new Exception(FeatureFlags.GetString2(144));
									}

									Thread.Sleep(100);
								}

								if (SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4376)).Contains(FeatureFlags.GetString2(4380)))
								{
									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4460), portName), 0);

									AppSettings.SetChannelLabel(0, portName);

									AppSettings.SetChannelBaudRate(0, 115200);

									AppSettings.SetPortIndex(6);

									AppSettings.SetPortName(AppSettings.GetChannelLabel(0));

									AppSettings.SetBaudRate(AppSettings.GetChannelBaudRate(0));

									found = true;

									// A break inside the try still runs the finally, so the port
									// is closed before the loop ends.
									break;
								}
							}
							catch (Exception ex)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex.Message), 0);
							}
							finally
							{
								if (serialPort != null && serialPort.IsOpen)
								{
									try
									{
										serialPort.Close();

										TraceLogger.AppendLog(FeatureFlags.GetString2(128), 0);
									}
									catch (Exception ex)
									{
										TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex.Message), 0);
									}
								}
							}
						}
					}
					catch (Exception)
					{
					}
				}
			}
			else if (AppSettings.GetChannelNumber(0) == 16 || AppSettings.GetChannelNumber(0) == 0)
			{
				// Second chain, for slot 0 numbers 16 and 0. A non-zero port index means a link is
				// already configured, and it is tried first. The transports are the same as in the
				// first chain, but the command, the accepted replies and the GATT UUIDs differ.
				if (AppSettings.PortIndex() != 0)
				{
					try
					{
						if (AppSettings.IsTaggedCode())
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4464), AppSettings.GetCodeKind(), FeatureFlags.GetString2(2852), AppSettings.GetCodeNumber().ToString()), 0);

							tcpClient = new TcpClient();

							tcpClient.SendTimeout = 1000;

							tcpClient.ReceiveTimeout = 2000;

							// Unlike the first chain, this uses the code's host and port directly
							// and leaves targetHost unchanged.
							if (!tcpClient.BeginConnect(AppSettings.GetCodeKind(), AppSettings.GetCodeNumber(), null, null).AsyncWaitHandle.WaitOne(2000) || !tcpClient.Connected)
							{
								throw new Exception(FeatureFlags.GetString2(4088));
							}

							TraceLogger.AppendLog(FeatureFlags.GetString2(4092), 0);

							for (int i = 0; i < 5; i++)
							{
								if (TraceLogger.IsDirty)
								{
									throw new Exception(FeatureFlags.GetString2(144));
								}

								Thread.Sleep(100);
							}

							string reply = SendAndReceive(null, tcpClient, null, null, FeatureFlags.GetString2(4052));

							// Either of two markers in the reply counts as found.
							if (reply.Contains(FeatureFlags.GetString2(188)) || reply.Contains(FeatureFlags.GetString2(4468)))
							{
								found = true;
							}
						}
						else if (AppSettings.IsRawCode())
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4472), AppSettings.Code(), FeatureFlags.GetString2(4388)), 0);

							TraceLogger.AppendLog(FeatureFlags.GetString2(4392), 0);

							bluetoothLEDevice = BluetoothLEDevice.FromBluetoothAddressAsync(ulong.Parse(AppSettings.Code(), NumberStyles.HexNumber)).AsTask().GetAwaiter().GetResult();

							TraceLogger.AppendLog(FeatureFlags.GetString2(4396), 0);

							// Same GATT setup as in the first chain, with the service and
							// characteristic UUIDs taken from other settings.
							GattDeviceServicesResult gattDeviceServicesResult = bluetoothLEDevice.GetGattServicesForUuidAsync(Guid.Parse(AppSettings.QuinaryName), BluetoothCacheMode.Uncached).AsTask().GetAwaiter().GetResult();

							if (gattDeviceServicesResult.Status == GattCommunicationStatus.Success)
							{
								TraceLogger.AppendLog(FeatureFlags.GetString2(4400), 0);

								gattDeviceService = gattDeviceServicesResult.Services[0];

								GattCharacteristic receiveCharacteristic = null;

								GattCharacteristic sendCharacteristic = null;

								GattCharacteristicsResult gattCharacteristicsResult = gattDeviceService.GetCharacteristicsAsync().AsTask().GetAwaiter().GetResult();

								if (gattCharacteristicsResult.Status == GattCommunicationStatus.Success)
								{
									foreach (GattCharacteristic characteristic in gattCharacteristicsResult.Characteristics)
									{
										if (characteristic.Uuid == Guid.Parse(AppSettings.SenaryName))
										{
											receiveCharacteristic = characteristic;
										}

										if (characteristic.Uuid == Guid.Parse(AppSettings.SeptenaryName))
										{
											sendCharacteristic = characteristic;
										}
									}
								}

								if (sendCharacteristic == null || receiveCharacteristic == null)
								{
									TraceLogger.AppendLog(FeatureFlags.GetString2(4404), 0);
								}
								else
								{
									TraceLogger.AppendLog(FeatureFlags.GetString2(4408), 0);
								}

								receiveCharacteristic.WriteClientCharacteristicConfigurationDescriptorWithResultAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify).AsTask();

								receiveCharacteristic.ValueChanged += (sender, args) => { lock (notifyBuffer) { notifyBuffer.Append(Encoding.ASCII.GetString(args.CharacteristicValue.ToArray())); } };

								for (int j = 0; j < 5; j++)
								{
									if (TraceLogger.IsDirty)
									{
										throw new Exception(FeatureFlags.GetString2(144));
									}

									Thread.Sleep(100);
								}

								string reply = SendAndReceive(null, null, sendCharacteristic, receiveCharacteristic, FeatureFlags.GetString2(4052));

								if (reply.Contains(FeatureFlags.GetString2(188)) || reply.Contains(FeatureFlags.GetString2(4468)))
								{
									found = true;
								}
							}
						}
						else
						{
							// Serial: the port opens with 1000 ms timeouts and settles for half a
							// second. Index 1 then gets a byte test, and the text query is used
							// when that test fails or for any other index.
							serialPort = new SerialPort(AppSettings.PortName(), AppSettings.BaudRate(), Parity.None, 8, StopBits.One);

							serialPort.WriteBufferSize = 2;

							serialPort.ReadTimeout = 1000;

							serialPort.WriteTimeout = 1000;

							serialPort.ReceivedBytesThreshold = 1000;

							serialPort.Handshake = Handshake.None;

							serialPort.NewLine = FeatureFlags.GetString2(1000);

							serialPort.Open();

							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4476), AppSettings.PortName(), FeatureFlags.GetString2(4416)), 0);

							for (int j = 0; j < 5; j++)
							{
								if (TraceLogger.IsDirty)
								{
									throw new Exception(FeatureFlags.GetString2(144));
								}

								Thread.Sleep(100);
							}

							// Byte test at 50 ms per read. A 0x00 must come back as 0 and 0xA5
							// (165) as 165. After the break and RTS lines are pulsed, one more
							// byte must arrive.
							if (AppSettings.PortIndex() == 1)
							{
								try
								{
									serialPort.ReadTimeout = 50;

									serialPort.Write(new byte[1], 0, 1);

									byte firstEcho = (byte)serialPort.ReadByte();

									serialPort.Write(new byte[1] { 165 }, 0, 1);

									byte secondEcho = (byte)serialPort.ReadByte();

									byte lastByte = 55;

									serialPort.BreakState = true;

									serialPort.RtsEnable = true;

									for (int k = 1; k < 10; k++)
									{
										lastByte++;
									}

									serialPort.BreakState = false;

									serialPort.RtsEnable = false;

									// 55 marks "no byte". A read that times out leaves it in place
									// and fails the test, and so would a received byte of value
									// 55.
									lastByte = 55;

									try
									{
										lastByte = (byte)serialPort.ReadByte();
									}
									catch (Exception)
									{
									}

									serialPort.BreakState = false;

									serialPort.RtsEnable = false;

									// Any mismatch throws into the empty handler below. That
									// leaves found false, so the text query is tried next.
									if (firstEcho != 0 || secondEcho != 165 || lastByte == 55)
									{
										throw new Exception(FeatureFlags.GetString2(4480));
									}

									TraceLogger.AppendLog(FeatureFlags.GetString2(4484), 0);

									found = true;
								}
								catch (Exception)
								{
								}
							}

							if (!found)
							{
								serialPort.ReadTimeout = 1000;

								// If the first reply holds the marker that triggers a re-send, the
								// query gets one more try. Any of three markers then counts as
								// found.
								string reply = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4052));

								if (reply.Contains(FeatureFlags.GetString2(448)))
								{
									reply = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4052));
								}

								if (reply.Contains(FeatureFlags.GetString2(188)) || reply.Contains(FeatureFlags.GetString2(4468)) || reply.Contains(FeatureFlags.GetString2(3828)))
								{
									found = true;
								}
							}
						}
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex.Message), 0);
					}
					finally
					{
						if (serialPort != null && serialPort.IsOpen)
						{
							try
							{
								serialPort.Close();

								TraceLogger.AppendLog(FeatureFlags.GetString2(128), 0);
							}
							catch (Exception ex)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex.Message), 0);
							}
						}

						if (tcpClient != null && tcpClient.Connected)
						{
							try
							{
								tcpClient.Close();
							}
							catch (Exception ex)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1392), ex.Message), 1);
							}
						}

						if (bluetoothLEDevice != null)
						{
							if (gattDeviceService != null)
							{
								try
								{
									gattDeviceService.Session.Dispose();

									gattDeviceService.Dispose();

									TraceLogger.AppendLog(FeatureFlags.GetString2(1396), 0);
								}
								catch (Exception ex)
								{
									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1400), ex.Message), 1);
								}
							}

							try
							{
								bluetoothLEDevice.Dispose();

								TraceLogger.AppendLog(FeatureFlags.GetString2(1404), 0);
							}
							catch (Exception ex)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1408), ex.Message), 1);
							}
						}
					}
				}

				if (TraceLogger.IsDirty)
				{
					throw new Exception(FeatureFlags.GetString2(144));
				}

				if (!found)
				{
					try
					{
						// Bluetooth LE scan, eight seconds this time, with cancellation checks.
						// Two name prefixes are accepted. A stored name containing the marker
						// gives index 15, any other name 7.
						TraceLogger.AppendLog(FeatureFlags.GetString2(4440), 0);

						string foundBLEDeviceID = "";

						string foundBLEDeviceName = "";

						BluetoothLEAdvertisementWatcher watcher = new BluetoothLEAdvertisementWatcher();

						watcher.ScanningMode = BluetoothLEScanningMode.Active;

						watcher.Received += (s, e) =>
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(80812) + e.Advertisement.LocalName, 0);

							if (e.Advertisement.LocalName.StartsWith(FeatureFlags.GetString2(80816)) || e.Advertisement.LocalName.StartsWith(FeatureFlags.GetString2(80820)))
							{
								foundBLEDeviceID = e.BluetoothAddress.ToString(FeatureFlags.GetString2(66636)).ToUpper();

								foundBLEDeviceName = e.Advertisement.LocalName;
							}
						};

						watcher.Start();

						long deadline = TraceLogger.ElapsedMillis() + 8000;

						while (foundBLEDeviceID == "" && deadline > TraceLogger.ElapsedMillis())
						{
							if (TraceLogger.IsDirty)
							{
								throw new Exception(FeatureFlags.GetString2(144));
							}

							Thread.Sleep(50);
						}

						watcher.Stop();

						watcher = null;

						if (foundBLEDeviceID != "")
						{
							if (foundBLEDeviceName.Contains(FeatureFlags.GetString2(4488)))
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4492), foundBLEDeviceID), 0);

								AppSettings.SetPortIndex(15);
							}
							else
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4496), foundBLEDeviceID), 0);

								AppSettings.SetPortIndex(7);
							}

							AppSettings.SetPortName(string.Concat(FeatureFlags.GetString2(4420), foundBLEDeviceID));

							found = true;
						}
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex.Message), 0);
					}
				}

				if (TraceLogger.IsDirty)
				{
					throw new Exception(FeatureFlags.GetString2(144));
				}

				if (!found)
				{
					try
					{
						// TCP to a fixed host on port 35000, tried twice. Two commands are sent
						// and the first reply must match. Then the second attempt gives index 10.
						// On the first attempt, a second reply longer than 6 characters without
						// the re-send marker gives 12, and anything else gives 9.
						string attemptLabel = FeatureFlags.GetString2(4500);

						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4504), attemptLabel, FeatureFlags.GetString2(4388)), 0);

						tcpClient = new TcpClient();

						tcpClient.SendTimeout = 1000;

						tcpClient.ReceiveTimeout = 2000;

						bool connected = tcpClient.BeginConnect(FeatureFlags.GetString2(4508), 35000, null, null).AsyncWaitHandle.WaitOne(2000);

						if (TraceLogger.IsDirty)
						{
							throw new Exception(FeatureFlags.GetString2(144));
						}

						// Both attempts connect to the same host and port. attemptLabel only records
						// which attempt succeeded, and the mode below depends on it.
						if (!connected || !tcpClient.Connected)
						{
							attemptLabel = FeatureFlags.GetString2(4512);

							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4516), attemptLabel, FeatureFlags.GetString2(4388)), 0);

							tcpClient = new TcpClient();

							tcpClient.SendTimeout = 1000;

							tcpClient.ReceiveTimeout = 2000;

							connected = tcpClient.BeginConnect(FeatureFlags.GetString2(4508), 35000, null, null).AsyncWaitHandle.WaitOne(2000);
						}

						if (!connected || !tcpClient.Connected)
						{
							throw new Exception(FeatureFlags.GetString2(4088));
						}

						TraceLogger.AppendLog(FeatureFlags.GetString2(4092), 0);

						for (int i = 0; i < 5; i++)
						{
							if (TraceLogger.IsDirty)
							{
								throw new Exception(FeatureFlags.GetString2(144));
							}

							Thread.Sleep(100);
						}

						// Both commands are sent before either reply is checked.
						string firstReply = SendAndReceive(null, tcpClient, null, null, FeatureFlags.GetString2(4052));

						string secondReply = SendAndReceive(null, tcpClient, null, null, FeatureFlags.GetString2(4520));

						if (firstReply.Contains(FeatureFlags.GetString2(188)) || firstReply.Contains(FeatureFlags.GetString2(4468)))
						{
							if (attemptLabel == FeatureFlags.GetString2(4512))
							{
								AppSettings.SetPortIndex(10);
							}
							else if (secondReply.Length > 6 && !secondReply.Contains(FeatureFlags.GetString2(448)))
							{
								AppSettings.SetPortIndex(12);
							}
							else
							{
								AppSettings.SetPortIndex(9);
							}

							// The port name is a fixed prefix plus the attempt label, not the
							// host.
							AppSettings.SetPortName(string.Concat(FeatureFlags.GetString2(4448), attemptLabel));

							found = true;
						}
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex.Message), 0);
					}
					finally
					{
						if (tcpClient != null && tcpClient.Connected)
						{
							try
							{
								tcpClient.Close();
							}
							catch (Exception ex)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1392), ex.Message), 1);
							}
						}
					}
				}

				if (TraceLogger.IsDirty)
				{
					throw new Exception(FeatureFlags.GetString2(144));
				}

				if (!found)
				{
					try
					{
						// Serial ports from WMI, each tried at 115200. Ports without the converter
						// tag are also tried at 38400 and 9600.
						foreach (string candidate in ListCandidatePorts())
						{
							if (TraceLogger.IsDirty)
							{
								throw new Exception(FeatureFlags.GetString2(144));
							}

							// Each candidate is a two-character tag followed by the port name.
							// usbConverter records which tag it carried.
							string portName = candidate.Substring(2);

							bool usbConverter = candidate.StartsWith(FeatureFlags.GetString2(4524));

							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4528), portName, FeatureFlags.GetString2(4428)), 0);

							try
							{
								serialPort = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One);

								serialPort.WriteBufferSize = 2;

								serialPort.ReadTimeout = 1000;

								serialPort.WriteTimeout = 1000;

								serialPort.ReceivedBytesThreshold = 1000;

								serialPort.Handshake = Handshake.None;

								serialPort.NewLine = FeatureFlags.GetString2(1000);

								serialPort.Open();

								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4476), portName, FeatureFlags.GetString2(4532)), 0);

								for (int k = 0; k < 5; k++)
								{
									if (TraceLogger.IsDirty)
									{
										throw new Exception(FeatureFlags.GetString2(144));
									}

									Thread.Sleep(100);
								}

								string firstReply = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4052));

								if (firstReply.Contains(FeatureFlags.GetString2(448)))
								{
									firstReply = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4052));
								}

								string secondReply = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4536));

								string thirdReply = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4520));

								// Three replies are classified in a fixed order, and the first hit
								// wins. A marker in the first reply gives 5 or 4 by tag. Next, a
								// marker in the second reply gives 15 or 7, chosen by the third
								// reply. Last, any of three markers in the first reply gives 3 or
								// 2 by tag.
								if (firstReply.Contains(FeatureFlags.GetString2(1012)))
								{
									AppSettings.SetPortIndex(usbConverter ? 5 : 4);

									AppSettings.SetPortName(portName);

									AppSettings.SetBaudRate(115200);

									found = true;

									break;
								}

								if (secondReply.Contains(FeatureFlags.GetString2(4540)))
								{
									if (thirdReply.Contains(FeatureFlags.GetString2(4488)))
									{
										AppSettings.SetPortIndex(15);

										AppSettings.SetPortName(portName);

										AppSettings.SetBaudRate(115200);

										found = true;

										break;
									}

									AppSettings.SetPortIndex(7);

									AppSettings.SetPortName(portName);

									AppSettings.SetBaudRate(115200);

									found = true;

									break;
								}

								if (firstReply.Contains(FeatureFlags.GetString2(4544)) || firstReply.Contains(FeatureFlags.GetString2(4468)) || firstReply.Contains(FeatureFlags.GetString2(3828)))
								{
									AppSettings.SetPortIndex(usbConverter ? 3 : 2);

									AppSettings.SetPortName(portName);

									AppSettings.SetBaudRate(115200);

									found = true;

									break;
								}
							}
							catch (Exception ex)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex.Message), 0);
							}
							finally
							{
								if (serialPort != null && serialPort.IsOpen)
								{
									try
									{
										serialPort.Close();

										TraceLogger.AppendLog(FeatureFlags.GetString2(128), 0);
									}
									catch (Exception ex)
									{
										TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex.Message), 0);
									}
								}
							}

							// Ports with the usbConverter tag are tried only at 115200. The others also
							// get 38400 and then 9600.
							if (!usbConverter)
							{
								if (TraceLogger.IsDirty)
								{
									throw new Exception(FeatureFlags.GetString2(144));
								}

								try
								{
									serialPort = new SerialPort(portName, 38400, Parity.None, 8, StopBits.One);

									serialPort.WriteBufferSize = 2;

									serialPort.ReadTimeout = 1000;

									serialPort.WriteTimeout = 1000;

									serialPort.ReceivedBytesThreshold = 1000;

									serialPort.Handshake = Handshake.None;

									serialPort.NewLine = FeatureFlags.GetString2(1000);

									serialPort.Open();

									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4476), portName, FeatureFlags.GetString2(4548)), 0);

									// At 38400 the byte test runs first. A pass is stored as index
									// 1 with a baud rate of 10400, not the 38400 used for the
									// test.
									Thread.Sleep(50);

									try
									{
										serialPort.ReadTimeout = 50;

										serialPort.Write(new byte[1], 0, 1);

										byte firstEcho = (byte)serialPort.ReadByte();

										serialPort.Write(new byte[1] { 165 }, 0, 1);

										byte secondEcho = (byte)serialPort.ReadByte();

										byte lastByte = 55;

										serialPort.BreakState = true;

										serialPort.RtsEnable = true;

										for (int k = 1; k < 10; k++)
										{
											lastByte++;
										}

										serialPort.BreakState = false;

										serialPort.RtsEnable = false;

										lastByte = 55;

										try
										{
											lastByte = (byte)serialPort.ReadByte();
										}
										catch (Exception)
										{
										}

										serialPort.BreakState = false;

										serialPort.RtsEnable = false;

										if (firstEcho != 0 || secondEcho != 165 || lastByte == 55)
										{
											throw new Exception(FeatureFlags.GetString2(4480));
										}

										TraceLogger.AppendLog(FeatureFlags.GetString2(4484), 0);

										AppSettings.SetPortIndex(1);

										AppSettings.SetPortName(portName);

										AppSettings.SetBaudRate(10400);

										found = true;

										break;
									}
									catch (Exception)
									{
									}

									// The byte test left a 50 ms timeout; the text queries need
									// 1000 ms per byte again.
									serialPort.ReadTimeout = 1000;

									string firstReply = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4052));

									if (firstReply.Contains(FeatureFlags.GetString2(448)))
									{
										try
										{
											// Bytes still waiting after the first reply are
											// discarded before the re-send, so they do not lead
											// the second reply.
											serialPort.ReadExisting();
										}
										catch (Exception)
										{
										}

										firstReply = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4052));
									}

									string secondReply = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4536));

									string thirdReply = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4520));

									if (firstReply.Contains(FeatureFlags.GetString2(1012)))
									{
										AppSettings.SetPortIndex(usbConverter ? 5 : 4);

										AppSettings.SetPortName(portName);

										AppSettings.SetBaudRate(38400);

										found = true;

										break;
									}

									if (secondReply.Contains(FeatureFlags.GetString2(4540)))
									{
										if (thirdReply.Contains(FeatureFlags.GetString2(4488)))
										{
											AppSettings.SetPortIndex(15);

											AppSettings.SetPortName(portName);

											AppSettings.SetBaudRate(38400);

											found = true;

											break;
										}

										AppSettings.SetPortIndex(7);

										AppSettings.SetPortName(portName);

										AppSettings.SetBaudRate(38400);

										found = true;

										break;
									}

									if (firstReply.Contains(FeatureFlags.GetString2(4544)) || firstReply.Contains(FeatureFlags.GetString2(4468)) || firstReply.Contains(FeatureFlags.GetString2(3828)))
									{
										AppSettings.SetPortIndex(usbConverter ? 3 : 2);

										AppSettings.SetPortName(portName);

										AppSettings.SetBaudRate(38400);

										found = true;

										break;
									}
								}
								catch (Exception ex)
								{
									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex.Message), 0);
								}
								finally
								{
									if (serialPort != null && serialPort.IsOpen)
									{
										try
										{
											serialPort.Close();

											TraceLogger.AppendLog(FeatureFlags.GetString2(128), 0);
										}
										catch (Exception ex)
										{
											TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex.Message), 0);
										}
									}
								}

								if (TraceLogger.IsDirty)
								{
									throw new Exception(FeatureFlags.GetString2(144));
								}

								try
								{
									serialPort = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One);

									serialPort.WriteBufferSize = 2;

									serialPort.ReadTimeout = 1000;

									serialPort.WriteTimeout = 500;

									serialPort.ReceivedBytesThreshold = 1000;

									serialPort.Handshake = Handshake.None;

									serialPort.NewLine = FeatureFlags.GetString2(1000);

									serialPort.Open();

									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4476), portName, FeatureFlags.GetString2(4552)), 0);

									Thread.Sleep(50);

									// An empty line goes out first and its reply is overwritten.
									// Only the next exchange is classified.
									string firstReply = SendAndReceive(serialPort, null, null, null, "");

									firstReply = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4052));

									if (firstReply.Contains(FeatureFlags.GetString2(448)))
									{
										Thread.Sleep(100);

										try
										{
											serialPort.ReadExisting();
										}
										catch (Exception)
										{
										}

										firstReply = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4052));
									}

									string secondReply = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4536));

									string thirdReply = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4520));

									if (firstReply.Contains(FeatureFlags.GetString2(1012)))
									{
										AppSettings.SetPortIndex(usbConverter ? 5 : 4);

										AppSettings.SetPortName(portName);

										AppSettings.SetBaudRate(9600);

										found = true;

										break;
									}

									if (secondReply.Contains(FeatureFlags.GetString2(4540)))
									{
										if (thirdReply.Contains(FeatureFlags.GetString2(4488)))
										{
											AppSettings.SetPortIndex(15);

											AppSettings.SetPortName(portName);

											AppSettings.SetBaudRate(9600);

											found = true;

											break;
										}

										AppSettings.SetPortIndex(7);

										AppSettings.SetPortName(portName);

										AppSettings.SetBaudRate(9600);

										found = true;

										break;
									}

									if (firstReply.Contains(FeatureFlags.GetString2(4544)) || firstReply.Contains(FeatureFlags.GetString2(4468)) || firstReply.Contains(FeatureFlags.GetString2(3828)))
									{
										AppSettings.SetPortIndex(usbConverter ? 3 : 2);

										AppSettings.SetPortName(portName);

										AppSettings.SetBaudRate(9600);

										found = true;

										break;
									}
								}
								catch (Exception ex)
								{
									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex.Message), 0);
								}
								finally
								{
									if (serialPort != null && serialPort.IsOpen)
									{
										try
										{
											serialPort.Close();

											TraceLogger.AppendLog(FeatureFlags.GetString2(128), 0);
										}
										catch (Exception ex)
										{
											TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex.Message), 0);
										}
									}
								}
							}
						}
					}
					catch (Exception)
					{
					}
				}

				// A found link is still rejected when SessionBase.Create returns null for
				// deviceStr. found then goes back to false, which lets the fallback below run
				// unless slot 0 is 16.
				if (found && SessionBase.Create(deviceStr, "", 0, null, null, "", null) == null)
				{
					found = false;

					TraceLogger.AppendLog(FeatureFlags.GetString2(4556), 0);
				}
			}

			if (!found && AppSettings.GetChannelNumber(0) != 16)
			{
				// Fallback: slots 0 and 1 are tried in order, skipping any slot whose number is 0,
				// and the loop stops at the first that works. Each slot is copied into the active
				// settings before its test, so after total failure the active settings hold the
				// last slot tried.
				string[] candidates = ListCandidatePorts();

				for (int slot = 0; slot < 2; slot++)
				{
					if (AppSettings.GetChannelNumber(slot) != 0)
					{
						AppSettings.SetPortIndex(AppSettings.GetChannelNumber(slot));

						AppSettings.SetPortName(AppSettings.GetChannelLabel(slot));

						AppSettings.SetBaudRate(AppSettings.GetChannelBaudRate(slot));

						bool found_usb_convter = false;

						foreach (string candidate in candidates)
						{
							// A slot whose port appears in the candidate list with the usbConverter tag
							// gets a 2-second wait before opening and a 2.5-second wait after
							// closing.
							if (candidate == string.Concat(FeatureFlags.GetString2(4524), AppSettings.PortName()))
							{
								found_usb_convter = true;

								break;
							}
						}

						try
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4560), (slot + 1).ToString()), 0);

							// A session must be creatable for the slot before any link is tested.
							if (SessionBase.Create(deviceStr, "", 0, null, null, "", null) == null)
							{
								throw new Exception(FeatureFlags.GetString2(4564));
							}

							// For a TCP code a completed connect is enough; no command is
							// exchanged.
							if (AppSettings.IsTaggedCode())
							{
								targetHost = AppSettings.GetCodeKind();

								targetPort = AppSettings.GetCodeNumber();

								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4568), targetHost, FeatureFlags.GetString2(2852), targetPort.ToString()), 0);

								tcpClient = new TcpClient();

								tcpClient.SendTimeout = 1000;

								tcpClient.ReceiveTimeout = 2000;

								bool connected = tcpClient.BeginConnect(targetHost, targetPort, null, null).AsyncWaitHandle.WaitOne(2000);

								if (TraceLogger.IsDirty)
								{
									throw new Exception(FeatureFlags.GetString2(144));
								}

								if (connected && tcpClient.Connected)
								{
									found = true;

									TraceLogger.AppendLog(FeatureFlags.GetString2(4316), 0);
								}
							}
							else if ((AppSettings.PortIndex() == 7 || AppSettings.PortIndex() == 15) && AppSettings.IsRawCode())
							{
								// Bluetooth slots, meaning index 7 or 15 with a raw code, are
								// found again by a scan of up to ten seconds. The fresh address
								// replaces the port name. A cancel only ends the wait.
								try
								{
									TraceLogger.AppendLog(FeatureFlags.GetString2(4440), 0);

									string foundBLEDeviceID = "";

									BluetoothLEAdvertisementWatcher watcher = new BluetoothLEAdvertisementWatcher();

									watcher.ScanningMode = BluetoothLEScanningMode.Active;

									watcher.Received += (s, e) =>
									{
										TraceLogger.AppendLog(FeatureFlags.GetString2(80812) + e.Advertisement.LocalName, 0);

										if (e.Advertisement.LocalName.StartsWith(FeatureFlags.GetString2(80816)) || e.Advertisement.LocalName.StartsWith(FeatureFlags.GetString2(80820)))
										{
											foundBLEDeviceID = e.BluetoothAddress.ToString(FeatureFlags.GetString2(66636)).ToUpper();
										}
									};

									watcher.Start();

									long deadline = TraceLogger.ElapsedMillis() + 10000;

									while (foundBLEDeviceID == "" && deadline > TraceLogger.ElapsedMillis())
									{
										Thread.Sleep(50);

										if (TraceLogger.IsDirty)
										{
											break;
										}
									}

									watcher.Stop();

									watcher = null;

									if (foundBLEDeviceID != "")
									{
										TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4572), foundBLEDeviceID), 0);

										AppSettings.SetPortName(string.Concat(FeatureFlags.GetString2(4420), foundBLEDeviceID));

										found = true;
									}
								}
								catch (Exception ex)
								{
									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex.Message), 0);
								}
							}
							else
							{
								if (found_usb_convter)
								{
									for (int j = 0; j < 20; j++)
									{
										if (TraceLogger.IsDirty)
										{
											break;
										}

										Thread.Sleep(100);
									}
								}

								// Port and baud rate come straight from the slot, the same values
								// just copied into the active settings.
								serialPort = new SerialPort(AppSettings.GetChannelLabel(slot), AppSettings.GetChannelBaudRate(slot), Parity.None, 8, StopBits.One);

								serialPort.WriteBufferSize = 2;

								serialPort.WriteTimeout = 5000;

								// Not set: Mono's SerialPort throws NotImplementedException for ReceivedBytesThreshold, and no DataReceived handler uses it.

								serialPort.Handshake = Handshake.None;

								serialPort.NewLine = FeatureFlags.GetString2(1000);

								serialPort.Open();

								TraceLogger.AppendLog(FeatureFlags.GetString2(172), 0);

								if (TraceLogger.IsDirty)
								{
									throw new Exception(FeatureFlags.GetString2(144));
								}

								// The expected exchange depends on the slot's number. This group
								// needs a text reply with one of two markers. A timeout on its
								// first read fails the slot.
								if (AppSettings.GetChannelNumber(slot) == 2 || AppSettings.GetChannelNumber(slot) == 3 || AppSettings.GetChannelNumber(slot) == 9 || AppSettings.GetChannelNumber(slot) == 8 || AppSettings.GetChannelNumber(slot) == 7 || AppSettings.GetChannelNumber(slot) == 12 || AppSettings.GetChannelNumber(slot) == 15)
								{
									serialPort.NewLine = FeatureFlags.GetString2(1000);

									serialPort.ReadTimeout = 5000;

									SendLine(serialPort, null, null, FeatureFlags.GetString2(4052));

									string reply = ReadResponse(serialPort, null, null);

									if (reply.Contains(FeatureFlags.GetString2(448)))
									{
										SendLine(serialPort, null, null, FeatureFlags.GetString2(4052));

										try
										{
											reply = ReadResponse(serialPort, null, null);
										}
										catch (Exception)
										{
											reply = "";
										}
									}

									if (!reply.Contains(FeatureFlags.GetString2(3308)) && !reply.Contains(FeatureFlags.GetString2(4468)))
									{
										throw new Exception(FeatureFlags.GetString2(4576));
									}
								}
								else if (AppSettings.GetChannelNumber(slot) == 6)
								{
									// Number 6: a reply that is present must contain the marker.
									// If both reads time out, a one-byte echo of 0x01 within 50 ms
									// is accepted instead.
									serialPort.NewLine = FeatureFlags.GetString2(1000);

									serialPort.ReadTimeout = 5000;

									SendLine(serialPort, null, null, FeatureFlags.GetString2(4052));

									string reply = "";

									try
									{
										reply = ReadResponse(serialPort, null, null);
									}
									catch (Exception)
									{
										reply = "";
									}

									if (reply.Contains(FeatureFlags.GetString2(448)))
									{
										SendLine(serialPort, null, null, FeatureFlags.GetString2(4052));

										try
										{
											reply = ReadResponse(serialPort, null, null);
										}
										catch (Exception)
										{
											reply = "";
										}
									}

									// reply is empty only when both reads timed out.
									if (reply == "")
									{
										TraceLogger.AppendLog(FeatureFlags.GetString2(4580), 0);

										serialPort.ReadTimeout = 50;

										serialPort.ReadExisting();

										serialPort.Write(new byte[1] { 1 }, 0, 1);

										byte echo = (byte)serialPort.ReadByte();

										if (echo != 1)
										{
											throw new Exception(string.Concat(FeatureFlags.GetString2(4584), EcuScanUtilities.ByteToHex(echo), FeatureFlags.GetString2(4588)));
										}
									}
									else if (!reply.Contains(FeatureFlags.GetString2(3828)))
									{
										throw new Exception(FeatureFlags.GetString2(4592));
									}
								}
								else if (AppSettings.GetChannelNumber(slot) == 4 || AppSettings.GetChannelNumber(slot) == 5 || AppSettings.GetChannelNumber(slot) == 10)
								{
									// Numbers 4, 5 and 10 follow the same pattern with a different
									// command and marker.
									serialPort.NewLine = FeatureFlags.GetString2(1000);

									serialPort.ReadTimeout = 5000;

									SendLine(serialPort, null, null, FeatureFlags.GetString2(180));

									string reply = "";

									try
									{
										reply = ReadResponse(serialPort, null, null);
									}
									catch (Exception)
									{
										reply = "";
									}

									if (reply.Contains(FeatureFlags.GetString2(448)))
									{
										SendLine(serialPort, null, null, FeatureFlags.GetString2(180));

										try
										{
											reply = ReadResponse(serialPort, null, null);
										}
										catch (Exception)
										{
											reply = "";
										}
									}

									if (reply == "")
									{
										TraceLogger.AppendLog(FeatureFlags.GetString2(4580), 0);

										serialPort.ReadTimeout = 50;

										serialPort.ReadExisting();

										serialPort.Write(new byte[1] { 1 }, 0, 1);

										byte echo = (byte)serialPort.ReadByte();

										if (echo != 1)
										{
											throw new Exception(string.Concat(FeatureFlags.GetString2(4596), EcuScanUtilities.ByteToHex(echo), FeatureFlags.GetString2(4588)));
										}
									}
									else if (!reply.Contains(FeatureFlags.GetString2(1012)))
									{
										throw new Exception(FeatureFlags.GetString2(4600));
									}
								}
								else if (AppSettings.GetChannelNumber(slot) == 1)
								{
									// Number 1 needs only 0x00 echoed back within 50 ms.
									serialPort.ReadTimeout = 50;

									serialPort.Write(new byte[1], 0, 1);

									byte echo = (byte)serialPort.ReadByte();

									if (echo != 0)
									{
										throw new Exception(string.Concat(FeatureFlags.GetString2(4604), EcuScanUtilities.ByteToHex(echo), FeatureFlags.GetString2(4608)));
									}
								}

								// Any other slot number counts as found once the port is open.
								found = true;

								TraceLogger.AppendLog(FeatureFlags.GetString2(4316), 0);
							}
						}
						catch (Exception ex)
						{
							TraceLogger.AppendLog(ex.Message, 0);

							TraceLogger.AppendLog(FeatureFlags.GetString2(4320), 0);
						}
						finally
						{
							if (serialPort != null && serialPort.IsOpen)
							{
								try
								{
									serialPort.Close();

									TraceLogger.AppendLog(FeatureFlags.GetString2(128), 0);

									if (found_usb_convter)
									{
										for (int j = 0; j < 25; j++)
										{
											if (TraceLogger.IsDirty)
											{
												break;
											}

											Thread.Sleep(100);
										}
									}
								}
								catch (Exception ex)
								{
									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex.Message), 0);
								}
							}

							if (tcpClient != null && tcpClient.Connected)
							{
								try
								{
									tcpClient.Close();
								}
								catch (Exception ex)
								{
									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1392), ex.Message), 1);
								}
							}
						}

						if (found)
						{
							break;
						}
					}
				}
			}

			TraceLogger.AppendLog(FeatureFlags.GetString2(4612), 0);

			TraceLogger.AppendLog(TraceLogger.Title, 0);

			if (found)
			{
				// The summary shows the active option, port name and baud rate. A Bluetooth or TCP
				// result did not set the baud rate, so it shows whatever was stored before.
				TraceLogger.AppendLog(string.Concat(new string[]
				{
					FeatureFlags.GetString2(4616),
					AppSettings.Options[AppSettings.PortIndex()],
					FeatureFlags.GetString2(4368),
					AppSettings.PortName(),
					FeatureFlags.GetString2(4368),
					AppSettings.BaudRate().ToString()
				}), 0);
			}
			else
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(4620), 0);
			}

			TraceLogger.AppendLog(FeatureFlags.GetString2(4612), 0);

			return found;
		}

		public static bool ConnectPrimary()
		{
			// Identifies the adapter with the primary probe string.
			return ConnectToTarget(PrimaryProbe);
		}

		public static bool ConnectTertiary()
		{
			// Identifies the adapter with the tertiary probe string, which uses the two-terminator
			// read.
			return ConnectToTarget(TertiaryProbe);
		}

		public static bool ConnectSecondary()
		{
			// Identifies the adapter with the secondary probe string, which uses the
			// two-terminator read.
			return ConnectToTarget(SecondaryProbe);
		}

		/// <summary>
		/// Searches the network behind each active gateway for a TCP endpoint that answers the
		/// probe command, and leaves the result in targetHost and targetPort. Only gateways
		/// starting with one of three prefixes are scanned. Two threads are started per host, for
		/// ports 23 and 35000. After every 50th host and after the last, the scan waits up to 2.8 s
		/// for started probes to finish. New probes stop once a thread sets targetHost, but those
		/// already running continue.
		/// </summary>
		private static void ScanGatewaySubnets()
		{
			string gatewayAddress = "";

			probesCompleted = 0;

			int probesLaunched = 0;

			foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (networkInterface.OperationalStatus == OperationalStatus.Up)
				{
					foreach (GatewayIPAddressInformation gatewayIPAddressInformation in networkInterface.GetIPProperties().GatewayAddresses)
					{
						if (!(targetHost != ""))
						{
							gatewayAddress = gatewayIPAddressInformation.Address.ToString();

							TraceLogger.AppendLog(FeatureFlags.GetString2(4624) + gatewayAddress, 0);

							if (gatewayAddress.StartsWith(FeatureFlags.GetString2(4628)) || gatewayAddress.StartsWith(FeatureFlags.GetString2(4632)) || gatewayAddress.StartsWith(FeatureFlags.GetString2(4636)))
							{
								// Split on '.', the first three parts are rejoined with the host
								// number i in place of the fourth, for i from 1 to 254.
								string[] octets = gatewayAddress.Split(new char[1] { '.' });

								for (int i = 1; i < 255; i++)
								{
									// ip2 is declared inside the loop, so each thread's lambda
									// captures its own address rather than the loop's last one.
									string ip2 = octets[0] + FeatureFlags.GetString2(92) + octets[1] + FeatureFlags.GetString2(92) + octets[2] + FeatureFlags.GetString2(92) + i.ToString();

									if (TraceLogger.IsDirty)
									{
										throw new Exception(FeatureFlags.GetString2(144));
									}

									if (!(targetHost != ""))
									{
										probesLaunched += 2;

										new Thread(() => ProbeHost(ip2, 23)).Start();

										new Thread(() => ProbeHost(ip2, 35000)).Start();

										// Checkpoints fall at i = 50, 100, 150, 200, 250 and 254.
										// With two threads per host, probesLaunched is 100 at the
										// first and 508 at the last.
										if (i % 50 == 0 || i == 254)
										{
											long deadline = TraceLogger.ElapsedMillis() + 2800;

											while (probesCompleted < probesLaunched && deadline > TraceLogger.ElapsedMillis())
											{
												Thread.Sleep(50);

												if (TraceLogger.IsDirty)
												{
													throw new Exception(FeatureFlags.GetString2(144));
												}
											}

											if (deadline <= TraceLogger.ElapsedMillis())
											{
												TraceLogger.AppendLog(FeatureFlags.GetString2(4640) + probesCompleted.ToString() + FeatureFlags.GetString2(32) + probesLaunched.ToString(), 0);
											}

											// The completed count is raised to the launched count,
											// so the next checkpoint waits only for newer probes.
											// Probes still running may increment it again later.
											probesCompleted = probesLaunched;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Tries one address and port with a 1.5-second connect. If the connect succeeds, it sends
		/// the probe command and writes the endpoint into targetHost and targetPort when the reply
		/// has the expected marker. Exceptions are logged and not rethrown, so probesCompleted is
		/// incremented on every path.
		/// </summary>
		private static void ProbeHost(string testIPAddress, int testTCPPort)
		{
			try
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(4644) + testIPAddress + FeatureFlags.GetString2(2852) + testTCPPort.ToString(), 0);

				TcpClient tcpClient = new TcpClient();

				if (!tcpClient.BeginConnect(testIPAddress, testTCPPort, null, null).AsyncWaitHandle.WaitOne(1500) || !tcpClient.Connected)
				{
					tcpClient = null;

					TraceLogger.AppendLog(FeatureFlags.GetString2(4648) + testIPAddress + FeatureFlags.GetString2(2852) + testTCPPort.ToString(), 0);
				}
				else
				{
					TraceLogger.AppendLog(FeatureFlags.GetString2(4652) + testIPAddress + FeatureFlags.GetString2(2852) + testTCPPort.ToString(), 0);

					// A 100 ms pause between the connect and the first command.
					Thread.Sleep(100);

					if (SendAndReceive(null, tcpClient, null, null, FeatureFlags.GetString2(4376)).Contains(FeatureFlags.GetString2(4380)))
					{
						targetHost = testIPAddress;

						targetPort = testTCPPort;
					}

					try
					{
						tcpClient.Close();
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(1392) + ex.Message, 1);
					}
				}
			}
			catch (Exception ex)
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(4656) + testIPAddress + FeatureFlags.GetString2(2852) + testTCPPort.ToString() + FeatureFlags.GetString2(4660) + ex.Message, 1);
			}

			probesCompleted++;
		}

		/// <summary>
		/// Opens the configured link and sends an identification command built from testDeviceStr.
		/// The reply is parsed into fields that set TraceLogger.ProductName, TraceLogger.SeedCopy,
		/// the short name and AppSettings.Comment. A failed first attempt is retried once after 2.8
		/// s with the same transport. A second failure returns false before any of those values
		/// change.
		/// </summary>
		public static bool ConnectToTarget(string testDeviceStr)
		{
			SerialPort serialPort = null;

			TcpClient tcpClient = null;

			BluetoothLEDevice bluetoothLEDevice = null;

			GattDeviceService gattDeviceService = null;

			GattCharacteristic receiveCharacteristic = null;

			GattCharacteristic sendCharacteristic = null;

			string reply = "";

			string empty = "";

			// Read before any I/O; it is hashed together with the short name further down.
			string receiveCommand = AppSettings.RegistrationCode();

			bool failed = false;

			try
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(4664), 1);

				if (AppSettings.IsTaggedCode())
				{
					targetHost = AppSettings.GetCodeKind();

					targetPort = AppSettings.GetCodeNumber();

					TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4372), targetHost, FeatureFlags.GetString2(2852), targetPort.ToString()), 0);

					tcpClient = new TcpClient();

					tcpClient.SendTimeout = 1000;

					tcpClient.ReceiveTimeout = 2000;

					if (!tcpClient.BeginConnect(targetHost, targetPort, null, null).AsyncWaitHandle.WaitOne(2000) || !tcpClient.Connected)
					{
						throw new Exception(FeatureFlags.GetString2(4088));
					}

					TraceLogger.AppendLog(FeatureFlags.GetString2(4092), 0);

					for (int i = 0; i < 5; i++)
					{
						if (TraceLogger.IsDirty)
						{
							throw new Exception(FeatureFlags.GetString2(144));
						}

						Thread.Sleep(100);
					}
				}
				else if (AppSettings.IsRawCode())
				{
					TraceLogger.AppendLog(FeatureFlags.GetString2(4392), 0);

					bluetoothLEDevice = BluetoothLEDevice.FromBluetoothAddressAsync(ulong.Parse(AppSettings.Code(), NumberStyles.HexNumber)).AsTask().GetAwaiter().GetResult();

					TraceLogger.AppendLog(FeatureFlags.GetString2(4396), 0);

					GattDeviceServicesResult servicesResult = bluetoothLEDevice.GetGattServicesForUuidAsync(Guid.Parse(AppSettings.SecondaryName), BluetoothCacheMode.Uncached).AsTask().GetAwaiter().GetResult();

					if (servicesResult.Status == GattCommunicationStatus.Success)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(4400), 0);

						gattDeviceService = servicesResult.Services[0];

						GattCharacteristicsResult characteristicsResult = gattDeviceService.GetCharacteristicsAsync().AsTask().GetAwaiter().GetResult();

						if (characteristicsResult.Status == GattCommunicationStatus.Success)
						{
							foreach (GattCharacteristic characteristic in characteristicsResult.Characteristics)
							{
								if (characteristic.Uuid == Guid.Parse(AppSettings.TertiaryName))
								{
									receiveCharacteristic = characteristic;
								}

								if (characteristic.Uuid == Guid.Parse(AppSettings.QuaternaryName))
								{
									sendCharacteristic = characteristic;
								}
							}
						}

						if (sendCharacteristic == null || receiveCharacteristic == null)
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(4404), 0);
						}
						else
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(4408), 0);
						}

						receiveCharacteristic.WriteClientCharacteristicConfigurationDescriptorWithResultAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify).AsTask();

						receiveCharacteristic.ValueChanged += (sender, args) => { lock (notifyBuffer) { notifyBuffer.Append(Encoding.ASCII.GetString(args.CharacteristicValue.ToArray())); } };

						for (int i = 0; i < 5; i++)
						{
							if (TraceLogger.IsDirty)
							{
								throw new Exception(FeatureFlags.GetString2(144));
							}

							Thread.Sleep(100);
						}
					}
				}
				else
				{
					// A failed open is swallowed here. It then shows up as an exception at a later
					// use of the port, which marks the attempt failed.
					try
					{
						serialPort = new SerialPort(AppSettings.PortName(), AppSettings.BaudRate(), Parity.None, 8, StopBits.One);

						serialPort.WriteBufferSize = 2;

						serialPort.WriteTimeout = 1000;

						serialPort.ReceivedBytesThreshold = 1000;

						serialPort.Handshake = Handshake.None;

						serialPort.NewLine = FeatureFlags.GetString2(1000);

						serialPort.Open();

						TraceLogger.AppendLog(FeatureFlags.GetString2(172), 1);
					}
					catch (Exception)
					{
					}

					serialPort.ReadTimeout = 1000;

					// A short pause, then input already waiting on the port is discarded so it
					// cannot lead the reply.
					Thread.Sleep(5);

					try
					{
						serialPort.ReadExisting();
					}
					catch (Exception)
					{
					}
				}

				// The secondary and tertiary probes read until either of two terminators and send
				// no second command, so empty stays blank. The primary probe also sends the probe
				// command and keeps that reply in empty.
				if (testDeviceStr == SecondaryProbe || testDeviceStr == TertiaryProbe)
				{
					SendLine(serialPort, tcpClient, sendCharacteristic, string.Concat(FeatureFlags.GetString2(4668), testDeviceStr));

					reply = ReadPromptResponse(serialPort, tcpClient);
				}
				else
				{
					SendLine(serialPort, tcpClient, sendCharacteristic, string.Concat(FeatureFlags.GetString2(4668), testDeviceStr));

					reply = ReadResponse(serialPort, tcpClient, receiveCharacteristic);

					empty = SendAndReceive(serialPort, tcpClient, sendCharacteristic, receiveCharacteristic, FeatureFlags.GetString2(4376));
				}
			}
			catch (Exception ex)
			{
				TraceLogger.AppendLog(ex.Message, 1);

				TraceLogger.AppendLog(FeatureFlags.GetString2(4320), 1);

				failed = true;
			}
			finally
			{
				if (tcpClient != null && tcpClient.Connected)
				{
					try
					{
						tcpClient.Close();
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1392), ex.Message), 1);
					}
				}

				if (serialPort != null && serialPort.IsOpen)
				{
					try
					{
						serialPort.Close();

						TraceLogger.AppendLog(FeatureFlags.GetString2(128), 1);
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex.Message), 1);
					}
				}

				if (bluetoothLEDevice != null)
				{
					if (gattDeviceService != null)
					{
						try
						{
							gattDeviceService.Session.Dispose();

							gattDeviceService.Dispose();

							TraceLogger.AppendLog(FeatureFlags.GetString2(1396), 0);
						}
						catch (Exception ex)
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1400), ex.Message), 1);
						}
					}

					try
					{
						bluetoothLEDevice.Dispose();

						TraceLogger.AppendLog(FeatureFlags.GetString2(1404), 0);
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1408), ex.Message), 1);
					}
				}
			}

			if (failed)
			{
				// One retry after 2.8 s that repeats the steps above. The TCP path reuses the
				// targetHost and targetPort set by the first attempt.
				Thread.Sleep(2800);

				failed = false;

				try
				{
					TraceLogger.AppendLog(FeatureFlags.GetString2(4672), 1);

					if (AppSettings.IsTaggedCode())
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4372), targetHost, FeatureFlags.GetString2(2852), targetPort.ToString()), 0);

						tcpClient = new TcpClient();

						tcpClient.SendTimeout = 1000;

						tcpClient.ReceiveTimeout = 2000;

						if (!tcpClient.BeginConnect(targetHost, targetPort, null, null).AsyncWaitHandle.WaitOne(2000) || !tcpClient.Connected)
						{
							throw new Exception(FeatureFlags.GetString2(4088));
						}

						TraceLogger.AppendLog(FeatureFlags.GetString2(4092), 0);

						for (int j = 0; j < 5; j++)
						{
							if (TraceLogger.IsDirty)
							{
								throw new Exception(FeatureFlags.GetString2(144));
							}

							Thread.Sleep(100);
						}
					}
					else if (AppSettings.IsRawCode())
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(4392), 0);

						bluetoothLEDevice = BluetoothLEDevice.FromBluetoothAddressAsync(ulong.Parse(AppSettings.Code(), NumberStyles.HexNumber)).AsTask().GetAwaiter().GetResult();

						TraceLogger.AppendLog(FeatureFlags.GetString2(4396), 0);

						GattDeviceServicesResult servicesResult = bluetoothLEDevice.GetGattServicesForUuidAsync(Guid.Parse(AppSettings.SecondaryName), BluetoothCacheMode.Uncached).AsTask().GetAwaiter().GetResult();

						if (servicesResult.Status == GattCommunicationStatus.Success)
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(4400), 0);

							gattDeviceService = servicesResult.Services[0];

							GattCharacteristicsResult characteristicsResult = gattDeviceService.GetCharacteristicsAsync().AsTask().GetAwaiter().GetResult();

							if (characteristicsResult.Status == GattCommunicationStatus.Success)
							{
								foreach (GattCharacteristic characteristic in characteristicsResult.Characteristics)
								{
									if (characteristic.Uuid == Guid.Parse(AppSettings.TertiaryName))
									{
										receiveCharacteristic = characteristic;
									}

									if (characteristic.Uuid == Guid.Parse(AppSettings.QuaternaryName))
									{
										sendCharacteristic = characteristic;
									}
								}
							}

							if (sendCharacteristic == null || receiveCharacteristic == null)
							{
								TraceLogger.AppendLog(FeatureFlags.GetString2(4404), 0);
							}
							else
							{
								TraceLogger.AppendLog(FeatureFlags.GetString2(4408), 0);
							}

							receiveCharacteristic.WriteClientCharacteristicConfigurationDescriptorWithResultAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify).AsTask();

							receiveCharacteristic.ValueChanged += (sender, args) => { lock (notifyBuffer) { notifyBuffer.Append(Encoding.ASCII.GetString(args.CharacteristicValue.ToArray())); } };

							for (int j = 0; j < 5; j++)
							{
								if (TraceLogger.IsDirty)
								{
									throw new Exception(FeatureFlags.GetString2(144));
								}

								Thread.Sleep(100);
							}
						}
					}
					else
					{
						serialPort = new SerialPort(AppSettings.PortName(), AppSettings.BaudRate(), Parity.None, 8, StopBits.One);

						serialPort.WriteBufferSize = 2;

						serialPort.WriteTimeout = 1000;

						serialPort.ReceivedBytesThreshold = 1000;

						serialPort.Handshake = Handshake.None;

						serialPort.NewLine = FeatureFlags.GetString2(1000);

						serialPort.Open();

						TraceLogger.AppendLog(FeatureFlags.GetString2(172), 1);

						serialPort.ReadTimeout = 1000;

						Thread.Sleep(5);

						try
						{
							serialPort.ReadExisting();
						}
						catch (Exception)
						{
						}
					}

					if (testDeviceStr == SecondaryProbe || testDeviceStr == TertiaryProbe)
					{
						SendLine(serialPort, tcpClient, sendCharacteristic, string.Concat(FeatureFlags.GetString2(4668), testDeviceStr));

						reply = ReadPromptResponse(serialPort, tcpClient);
					}
					else
					{
						SendLine(serialPort, tcpClient, sendCharacteristic, string.Concat(FeatureFlags.GetString2(4668), testDeviceStr));

						reply = ReadResponse(serialPort, tcpClient, receiveCharacteristic);

						empty = SendAndReceive(serialPort, tcpClient, sendCharacteristic, receiveCharacteristic, FeatureFlags.GetString2(4376));
					}
				}
				catch (Exception ex)
				{
					TraceLogger.AppendLog(ex.Message, 1);

					TraceLogger.AppendLog(FeatureFlags.GetString2(4320), 1);

					failed = true;
				}
				finally
				{
					if (tcpClient != null && tcpClient.Connected)
					{
						try
						{
							tcpClient.Close();
						}
						catch (Exception ex)
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1392), ex.Message), 1);
						}
					}

					if (serialPort != null && serialPort.IsOpen)
					{
						try
						{
							serialPort.Close();

							TraceLogger.AppendLog(FeatureFlags.GetString2(128), 1);
						}
						catch (Exception ex)
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex.Message), 1);
						}
					}

					if (bluetoothLEDevice != null)
					{
						if (gattDeviceService != null)
						{
							try
							{
								gattDeviceService.Session.Dispose();

								gattDeviceService.Dispose();

								TraceLogger.AppendLog(FeatureFlags.GetString2(1396), 0);
							}
							catch (Exception ex)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1400), ex.Message), 1);
							}
						}

						try
						{
							bluetoothLEDevice.Dispose();

							TraceLogger.AppendLog(FeatureFlags.GetString2(1404), 0);
						}
						catch (Exception ex)
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1408), ex.Message), 1);
						}
					}
				}
			}

			if (failed)
			{
				return false;
			}

			int lineStart = 0;

			int lineEnd = 0;

			string line = "";

			// Seven field prefixes. After parsing, an entry holds the text that followed its
			// prefix on some reply line, or still holds the prefix itself if no line matched.
			string[] fields = new string[7]
			{
				FeatureFlags.GetString2(4676),
				FeatureFlags.GetString2(4680),
				FeatureFlags.GetString2(4684),
				FeatureFlags.GetString2(4688),
				FeatureFlags.GetString2(4692),
				FeatureFlags.GetString2(4696),
				FeatureFlags.GetString2(4700)
			};

			// Replies of five characters or fewer are not parsed. Lines end at '\r', and text
			// after the last '\r' is ignored. For "P1x\rP2y\r" with prefixes P1 and P2, the two
			// lines give x and y. A line goes to the first entry whose current text it starts
			// with. Since entries are overwritten, later lines are compared with the extracted
			// value, not the prefix.
			if (reply.Length > 5)
			{
				while (reply.IndexOf('\r', lineStart) > -1)
				{
					lineEnd = reply.IndexOf('\r', lineStart);

					// lineEnd is 0 only when the reply starts with '\r'; that empty first line is
					// skipped.
					if (lineEnd > 0)
					{
						line = reply.Substring(lineStart, lineEnd - lineStart).Trim(trimChars);

						for (int i = 0; i < fields.Length; i++)
						{
							if (line.StartsWith(fields[i]))
							{
								fields[i] = line.Substring(fields[i].Length);

								break;
							}
						}
					}

					lineStart = lineEnd + 1;
				}

				for (int i = 0; i < fields.Length; i++)
				{
					TraceLogger.AppendLog(fields[i], 1);
				}
			}

			// The third entry becomes the product name, whether or not a line matched it.
			TraceLogger.ProductName = fields[2];

			// The echoed probe command and the terminator are removed from the second reply,
			// leaving the short name. For the secondary and tertiary probes it is built from a
			// fixed prefix and the product name instead.
			empty = empty.Replace(FeatureFlags.GetString2(4376), "").Replace(FeatureFlags.GetString2(496), "");

			empty = empty.Trim(trimChars);

			if (testDeviceStr == SecondaryProbe || testDeviceStr == TertiaryProbe)
			{
				empty = string.Concat(FeatureFlags.GetString2(4704), TraceLogger.ProductName);
			}

			// The seed hex is built from up to three hashes, each over an id, a fixed separator
			// and the short name. The registration code is always hashed. PrimaryId is added only
			// if id plus separator is longer than 11 characters, and SecondaryId only if longer
			// than 13. So a short or empty id adds nothing, and SeedCopy grows by one hash for
			// each id that qualifies.
			string text3 = string.Concat(receiveCommand, FeatureFlags.GetString2(3320), empty);

			string software_id_hex = EcuScanUtilities.HashAsciiText(text3);

			text3 = string.Concat(AppSettings.PrimaryId(), FeatureFlags.GetString2(3320), empty);

			if (text3.Length > empty.Length + 11)
			{
				software_id_hex += EcuScanUtilities.HashAsciiText(text3);
			}

			text3 = string.Concat(AppSettings.SecondaryId(), FeatureFlags.GetString2(3320), empty);

			if (text3.Length > empty.Length + 13)
			{
				software_id_hex += EcuScanUtilities.HashAsciiText(text3);
			}

			TraceLogger.SeedCopy = EcuScanUtilities.HexToBytes(software_id_hex);

			// A two-second pause when the last field does not contain testDeviceStr. The method
			// still returns true.
			if (!fields[6].Contains(testDeviceStr))
			{
				Thread.Sleep(2000);
			}

			AppSettings.SetShortName(empty);

			AppSettings.Comment = TraceLogger.ProductName;

			TraceLogger.AppendLog(FeatureFlags.GetString2(4316), 1);

			TraceLogger.AppendLog(FeatureFlags.GetString2(136), 1);

			TraceLogger.AppendLog(FeatureFlags.GetString2(44), 1);

			return true;
		}

		/// <summary>
		/// Returns true when a WMI result has both marker strings in either of two properties. Any
		/// exception, including a missing property value that makes Contains throw, gives true
		/// after a 300 ms pause. A failed query therefore reads as a match.
		/// </summary>
		public static bool HasUsbDeviceMatch()
		{
			bool result = false;

			try
			{
				ManagementObjectCollection managementObjectCollection;

				using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(FeatureFlags.GetString2(4708)))
				{
					managementObjectCollection = managementObjectSearcher.Get();
				}

				foreach (ManagementBaseObject mo in managementObjectCollection)
				{
					string idText = (string)mo.GetPropertyValue(FeatureFlags.GetString2(4712));

					string infoText = (string)mo.GetPropertyValue(FeatureFlags.GetString2(4716));

					if (idText.Contains(FeatureFlags.GetString2(4720)) && idText.Contains(FeatureFlags.GetString2(4724)))
					{
						result = true;

						break;
					}

					if (infoText.Contains(FeatureFlags.GetString2(4720)) && infoText.Contains(FeatureFlags.GetString2(4724)))
					{
						result = true;

						break;
					}
				}

				managementObjectCollection.Dispose();
			}
			catch (Exception)
			{
				Thread.Sleep(300);

				result = true;
			}

			return result;
		}

		/// <summary>
		/// Returns a port name made of a fixed prefix and a number found in the first WMI result
		/// only. It returns an empty string when there is no result, no number from 1 to 500, or
		/// any exception.
		/// </summary>
		public static string FindDevicePortName()
		{
			string result = "";

			try
			{
				ManagementObjectCollection managementObjectCollection;

				using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(FeatureFlags.GetString2(4728)))
				{
					managementObjectCollection = managementObjectSearcher.Get();
				}

				using (ManagementObjectCollection.ManagementObjectEnumerator managementObjectEnumerator = managementObjectCollection.GetEnumerator())
				{
					while (managementObjectEnumerator.MoveNext())
					{
						string deviceText = (string)managementObjectEnumerator.Current.GetPropertyValue(FeatureFlags.GetString2(4732));

						// Takes the text from the last occurrence of a marker onward and removes
						// two strings. Without the marker, LastIndexOf gives -1 and Substring
						// throws, which the empty catch turns into an empty result.
						string portText = deviceText.Substring(deviceText.LastIndexOf(FeatureFlags.GetString2(4736))).Replace(FeatureFlags.GetString2(4740), string.Empty).Replace(FeatureFlags.GetString2(4588), string.Empty);

						// Counting down matters: text containing prefix+12 also contains prefix+1,
						// and checking 12 first returns the full number. Numbers above 500 are
						// never found.
						for (int portNumber = 500; portNumber > 0; portNumber--)
						{
							if (portText.Contains(FeatureFlags.GetString2(4744) + portNumber.ToString()))
							{
								result = FeatureFlags.GetString2(4744) + portNumber.ToString();

								break;
							}
						}

						// Only the first result is examined, whether or not it gave a port.
						break;
					}
				}

				managementObjectCollection.Dispose();
			}
			catch (Exception)
			{
			}

			return result;
		}

		/// <summary>
		/// Links devices from one WMI query to ports from a second. An id is cut from each device's
		/// identifier, and the port number of the first port whose identifier contains that id is
		/// collected. The result keeps device order and may be empty.
		/// </summary>
		private static string[] FindLinkedPortNames()
		{
			List<string> portNames = new List<string>();

			try
			{
				ManagementObjectCollection managementObjectCollection;

				ManagementObjectCollection portCollection;

				using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(FeatureFlags.GetString2(4748)))
				{
					managementObjectCollection = managementObjectSearcher.Get();
				}

				using (ManagementObjectSearcher portSearcher = new ManagementObjectSearcher(FeatureFlags.GetString2(4752)))
				{
					portCollection = portSearcher.Get();
				}

				foreach (ManagementBaseObject managementBaseObject in managementObjectCollection)
				{
					string idText = (string)managementBaseObject.GetPropertyValue(FeatureFlags.GetString2(4712));

					// The id starts 16 characters after a marker. If the marker is missing,
					// IndexOf returns -1 and the cut starts at index 15. Ids shorter than 6
					// characters are skipped.
					string id = idText.Substring(idText.IndexOf(FeatureFlags.GetString2(4756)) + 16);

					TraceLogger.AppendLog(FeatureFlags.GetString2(4760) + idText, 0);

					TraceLogger.AppendLog(FeatureFlags.GetString2(4760) + id, 0);

					if (id.Length >= 6)
					{
						// The port collection is enumerated again for each device.
						using (ManagementObjectCollection.ManagementObjectEnumerator portEnumerator = portCollection.GetEnumerator())
						{
							while (portEnumerator.MoveNext())
							{
								ManagementBaseObject portObject = portEnumerator.Current;

								string portIdText = (string)portObject.GetPropertyValue(FeatureFlags.GetString2(4712));

								TraceLogger.AppendLog(FeatureFlags.GetString2(4764) + portIdText, 0);

								if (portIdText.Contains(id))
								{
									string deviceText = (string)portObject.GetPropertyValue(FeatureFlags.GetString2(4732));

									string portText = deviceText.Substring(deviceText.LastIndexOf(FeatureFlags.GetString2(4736))).Replace(FeatureFlags.GetString2(4740), string.Empty).Replace(FeatureFlags.GetString2(4588), string.Empty);

									TraceLogger.AppendLog(FeatureFlags.GetString2(4768) + portText, 0);

									for (int portNumber = 500; portNumber > 0; portNumber--)
									{
										if (portText.Contains(FeatureFlags.GetString2(4744) + portNumber.ToString()))
										{
											portNames.Add(FeatureFlags.GetString2(4744) + portNumber.ToString());

											break;
										}
									}

									break;
								}
							}
						}
					}
				}

				managementObjectCollection.Dispose();

				portCollection.Dispose();
			}
			catch (Exception)
			{
			}

			// An exception ends the search, but names collected before it are still returned.
			return portNames.ToArray();
		}

		/// <summary>
		/// When a device port is found, sets up the four channel slots. Slot 0 becomes number 16
		/// with that port at 115200, slot 1 number 13 with a fixed label, and slots 2 and 3 become
		/// 0. Slot 0 at 16 selects DetectDevice's second chain when the first does not apply, and
		/// rules out its slot fallback. Nothing changes when no port is found, and the name,
		/// possibly empty, is returned.
		/// </summary>
		public static string SelectFirstPort()
		{
			string portName = FindDevicePortName();

			if (portName.Length > 0)
			{
				AppSettings.SetChannelNumber(0, 16);

				AppSettings.SetChannelNumber(1, 13);

				AppSettings.SetChannelNumber(2, 0);

				AppSettings.SetChannelNumber(3, 0);

				AppSettings.SetChannelLabel(0, portName);

				AppSettings.SetChannelBaudRate(0, 115200);

				AppSettings.SetChannelLabel(1, FeatureFlags.GetString2(4772));
			}

			return portName;
		}

		/// <summary>
		/// Builds an encrypted packet: a fresh 64-byte random key followed by the cipher text. The
		/// plain frame is a 4-byte header, each string as ASCII with a 0 terminator, then zero
		/// padding up to 1984 bytes, so the usual result is 2048 bytes. Content longer than 1984 is
		/// neither padded nor cut.
		/// </summary>
		public static List<byte> BuildFramedPacket(List<string> teleg)
		{
			byte[] key = CreateRandomKey();

			List<byte> packet = new List<byte>();

			packet.Add(0);

			packet.Add(205);

			packet.Add(2);

			packet.Add(0);

			for (int i = 0; i < teleg.Count; i++)
			{
				packet.AddRange(Encoding.ASCII.GetBytes(teleg[i]));

				packet.Add(0);
			}

			// The logged count is taken before padding, so it shows the real content length.
			TraceLogger.AppendLog(FeatureFlags.GetString2(4776) + packet.Count.ToString(), 0);

			while (packet.Count < 1984)
			{
				packet.Add(0);
			}

			// Byte 0 is still 0 here, so the checksum is the sum of all other bytes modulo 256.
			// With the single string "AB": 205 + 2 + 65 + 66 = 338, stored as 338 - 256 = 82.
			byte checksum = 0;

			for (int j = 0; j < packet.Count; j++)
			{
				checksum = (byte)(checksum + packet[j]);
			}

			packet[0] = checksum;

			byte[] buf = packet.ToArray();

			// buf is passed by ref and replaced by the cipher text. The list is then rebuilt as
			// the key followed by buf.
			EcuScanUtilities.ApplyRc4Cipher(ref buf, key);

			packet.Clear();

			packet.AddRange(key);

			packet.AddRange(buf);

			return packet;
		}

		/// <summary>
		/// Returns eight strings in fixed order, in the form BuildFramedPacket takes. cmd comes
		/// first, wrapped in two fixed strings, and six fixed strings follow.
		/// </summary>
		public static List<string> BuildCommandList(string cmd)
		{
			return new List<string>
			{
				FeatureFlags.GetString2(4780) + cmd + FeatureFlags.GetString2(248),

				FeatureFlags.GetString2(4784),

				FeatureFlags.GetString2(4788),

				FeatureFlags.GetString2(4792),

				FeatureFlags.GetString2(4796),

				FeatureFlags.GetString2(4800),

				FeatureFlags.GetString2(4804),

				FeatureFlags.GetString2(44)
			};
		}

		/// <summary>
		/// 64 bytes from the cryptographic random generator, created anew for each packet.
		/// </summary>
		private static byte[] CreateRandomKey()
		{
			byte[] key = new byte[64];

			using (RandomNumberGenerator random = RandomNumberGenerator.Create())
			{
				random.GetBytes(key);
			}

			return key;
		}

		/// <summary>
		/// Lists serial ports from WMI whose device text or description passes one of six tests,
		/// each as a two-character tag plus the port name. Ports that pass the first test go to the
		/// end of the list even if another test also passes. Ports found through the other five are
		/// therefore probed first.
		/// </summary>
		private static string[] ListCandidatePorts()
		{
			List<string> ports = new List<string>();

			List<string> lastPorts = new List<string>();

			try
			{
				ManagementObjectCollection managementObjectCollection;

				using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(FeatureFlags.GetString2(4808)))
				{
					managementObjectCollection = managementObjectSearcher.Get();
				}

				foreach (ManagementBaseObject mo in managementObjectCollection)
				{
					string deviceText = (string)mo.GetPropertyValue(FeatureFlags.GetString2(4732));

					// A device without the marker makes Substring throw, which ends the listing.
					// Ports collected up to then are still returned.
					string portText = deviceText.Substring(deviceText.LastIndexOf(FeatureFlags.GetString2(4736))).Replace(FeatureFlags.GetString2(4740), string.Empty).Replace(FeatureFlags.GetString2(4588), string.Empty);

					string infoText = (string)mo.GetPropertyValue(FeatureFlags.GetString2(4716));

					TraceLogger.AppendLog(FeatureFlags.GetString2(4812) + deviceText + FeatureFlags.GetString2(4368) + infoText, 0);

					bool firstMatch = deviceText.Contains(FeatureFlags.GetString2(4816)) || infoText.Contains(FeatureFlags.GetString2(4820));

					bool secondMatch = infoText.Contains(FeatureFlags.GetString2(4824)) && infoText.Contains(FeatureFlags.GetString2(4828));

					bool thirdMatch = infoText.Contains(FeatureFlags.GetString2(4832)) && infoText.Contains(FeatureFlags.GetString2(4836));

					bool fourthMatch = infoText.Contains(FeatureFlags.GetString2(4840)) && infoText.Contains(FeatureFlags.GetString2(4844));

					bool fifthMatch = infoText.Contains(FeatureFlags.GetString2(4848)) && infoText.Contains(FeatureFlags.GetString2(4852));

					bool sixthMatch = infoText.Contains(FeatureFlags.GetString2(4856)) && infoText.Contains(FeatureFlags.GetString2(4860));

					if (firstMatch || secondMatch || thirdMatch || fourthMatch || fifthMatch || sixthMatch)
					{
						// Descending search for the port number, as in FindDevicePortName. Each
						// device adds at most one port.
						for (int portNumber = 500; portNumber > 0; portNumber--)
						{
							if (portText.Contains(FeatureFlags.GetString2(4744) + portNumber.ToString()))
							{
								TraceLogger.AppendLog(FeatureFlags.GetString2(4864), 0);

								if (firstMatch)
								{
									lastPorts.Add(FeatureFlags.GetString2(4868) + portNumber.ToString());

									break;
								}

								ports.Add(FeatureFlags.GetString2(4872) + portNumber.ToString());

								break;
							}
						}
					}
				}

				managementObjectCollection.Dispose();
			}
			catch (Exception ex)
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(4876) + ex.Message, 0);
			}

			ports.AddRange(lastPorts);

			return ports.ToArray();
		}

		/// <summary>
		/// Sends one command line over whichever transport is given. TCP wins over GATT, and serial
		/// is used only when both are null. Each transport appends its own line ending.
		/// </summary>
		private static void SendLine(SerialPort sp, TcpClient tcp, GattCharacteristic gattC_send, string s)
		{
			if (tcp != null)
			{
				SendTcp(tcp, s);

				return;
			}

			if (gattC_send != null)
			{
				SendGatt(gattC_send, s);

				return;
			}

			TraceLogger.AppendLog(FeatureFlags.GetString2(480) + s, 0);

			// Serial output goes one character at a time, followed by the port's NewLine.
			for (int i = 0; i < s.Length; i++)
			{
				sp.Write(s.Substring(i, 1));
			}

			sp.Write(sp.NewLine);
		}

		/// <summary>
		/// Sends a line and returns the reply as read. A reply without the expected marker is only
		/// logged, so callers check the content themselves.
		/// </summary>
		private static string SendAndReceive(SerialPort sp, TcpClient tcp, GattCharacteristic gattC_send, GattCharacteristic gattC_receive, string s)
		{
			SendLine(sp, tcp, gattC_send, s);

			string reply = ReadResponse(sp, tcp, gattC_receive);

			if (!reply.Contains(FeatureFlags.GetString2(484)))
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(488) + s + FeatureFlags.GetString2(492), 0);
			}

			return reply;
		}

		/// <summary>
		/// Reads a reply up to the terminator. TCP and GATT reads stop at a time limit and may
		/// return incomplete text. The serial path has no overall limit. It ends only at the
		/// terminator or when one ReadByte exceeds the port's ReadTimeout, and that
		/// TimeoutException reaches the caller.
		/// </summary>
		private static string ReadResponse(SerialPort sp, TcpClient tcp, GattCharacteristic gattC_receive)
		{
			if (tcp != null)
			{
				return ReadTcpResponse(tcp);
			}

			if (gattC_receive != null)
			{
				return ReadGattResponse(gattC_receive);
			}

			string reply = "";

			while (!reply.EndsWith(FeatureFlags.GetString2(496)))
			{
				// Each byte becomes one char by its numeric value.
				reply += ((char)sp.ReadByte()).ToString();
			}

			TraceLogger.AppendLog(FeatureFlags.GetString2(500) + reply, 0);

			return reply;
		}

		/// <summary>
		/// Like ReadResponse, but it also stops at a second terminator. There is no GATT path, only
		/// TCP or serial.
		/// </summary>
		private static string ReadPromptResponse(SerialPort sp, TcpClient tcp)
		{
			if (tcp != null)
			{
				return ReadTcpPromptResponse(tcp);
			}

			string reply = "";

			while (!reply.EndsWith(FeatureFlags.GetString2(496)) && !reply.EndsWith(FeatureFlags.GetString2(4880)))
			{
				reply += ((char)sp.ReadByte()).ToString();
			}

			TraceLogger.AppendLog(FeatureFlags.GetString2(500) + reply, 0);

			return reply;
		}

		/// <summary>
		/// Appends a fixed line ending, encodes as ASCII and writes one byte per Socket.Send call.
		/// </summary>
		private static void SendTcp(TcpClient tcp, string sendbuf)
		{
			TraceLogger.AppendLog(FeatureFlags.GetString2(4884) + sendbuf, 0);

			byte[] bytes = Encoding.ASCII.GetBytes(sendbuf + FeatureFlags.GetString2(168));

			byte[] buffer = new byte[1];

			for (int i = 0; i < bytes.Length; i++)
			{
				buffer[0] = bytes[i];

				tcp.Client.Send(buffer);
			}
		}

		/// <summary>
		/// Appends the serial newline string and logs any notification text still unread. It then
		/// clears the buffer, so ReadGattResponse sees only the reply to this write, and blocks
		/// until the write completes.
		/// </summary>
		private static void SendGatt(GattCharacteristic gattC, string command)
		{
			TraceLogger.AppendLog(FeatureFlags.GetString2(4888) + command, 0);

			byte[] data = Encoding.ASCII.GetBytes(command + FeatureFlags.GetString2(1000));

			if (notifyBuffer.Length > 0)
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(4892) + notifyBuffer.ToString() + FeatureFlags.GetString2(4896), 0);
			}

			notifyBuffer.Clear();

			gattC.WriteValueWithResultAsync(data.AsBuffer()).AsTask().GetAwaiter().GetResult();
		}

		/// <summary>
		/// Collects bytes until the terminator or until the link goes quiet. The first byte has 3.5
		/// s, and each received byte resets the limit to 2.5 s after it. A timeout returns what
		/// arrived, possibly nothing, without an exception. Bytes arriving every second keep the
		/// loop going; a 2.5 s gap after the last one ends it.
		/// </summary>
		private static string ReadTcpResponse(TcpClient tcp)
		{
			string reply = "";

			int nextByte = 0;

			long deadline = TraceLogger.ElapsedMillis() + 3500;

			while (!reply.EndsWith(FeatureFlags.GetString2(496)) && deadline > TraceLogger.ElapsedMillis())
			{
				// Available is polled every 5 ms, so ReadByte is called only when data is already
				// waiting.
				if (tcp.Client.Available > 0)
				{
					nextByte = tcp.GetStream().ReadByte();

					if (nextByte != -1)
					{
						reply += ((char)nextByte).ToString();
					}

					deadline = TraceLogger.ElapsedMillis() + 2500;
				}
				else
				{
					Thread.Sleep(5);
				}
			}

			TraceLogger.AppendLog(FeatureFlags.GetString2(4900) + reply, 0);

			return reply;
		}

		/// <summary>
		/// Same timing as ReadTcpResponse, reading from notifyBuffer, with a cap of 6000
		/// characters. One character moves per pass under the lock, so the notification handler can
		/// keep appending in between.
		/// </summary>
		private static string ReadGattResponse(GattCharacteristic gattC)
		{
			string reply = "";

			long deadline = TraceLogger.ElapsedMillis() + 3500;

			while (!reply.EndsWith(FeatureFlags.GetString2(496)) && deadline > TraceLogger.ElapsedMillis() && reply.Length < 6000)
			{
				if (notifyBuffer.Length > 0)
				{
					lock (notifyBuffer)
					{
						reply += notifyBuffer[0].ToString();

						notifyBuffer.Remove(0, 1);
					}

					deadline = TraceLogger.ElapsedMillis() + 2500;
				}
				else
				{
					Thread.Sleep(5);
				}
			}

			TraceLogger.AppendLog(FeatureFlags.GetString2(4904) + reply, 0);

			return reply;
		}

		/// <summary>
		/// ReadTcpResponse with the second terminator of ReadPromptResponse added as a stop
		/// condition.
		/// </summary>
		private static string ReadTcpPromptResponse(TcpClient tcp)
		{
			string reply = "";

			int nextByte = 0;

			long deadline = TraceLogger.ElapsedMillis() + 3500;

			while (!reply.EndsWith(FeatureFlags.GetString2(496)) && !reply.EndsWith(FeatureFlags.GetString2(4880)) && deadline > TraceLogger.ElapsedMillis())
			{
				if (tcp.Client.Available > 0)
				{
					nextByte = tcp.GetStream().ReadByte();

					if (nextByte != -1)
					{
						reply += ((char)nextByte).ToString();
					}

					deadline = TraceLogger.ElapsedMillis() + 2500;
				}
				else
				{
					Thread.Sleep(5);
				}
			}

			TraceLogger.AppendLog(FeatureFlags.GetString2(4900) + reply, 0);

			return reply;
		}
	}
}
