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
		public static string PrimaryProbe = FeatureFlags.GetString2(4908);

		public static string SecondaryProbe = FeatureFlags.GetString2(4912);

		public static string TertiaryProbe = FeatureFlags.GetString2(4916);

		/// <summary>
		/// Shared by every connect path and written by the subnet probe threads. An empty value is
		/// the "nothing found" signal during a scan.
		/// </summary>
		private static string targetHost = "";

		private static int targetPort = 23;

		/// <summary>
		/// Incremented by every probe thread and read by the scan loop to tell when a batch has
		/// finished.
		/// </summary>
		private static int probesCompleted = 0;

		private static char[] trimChars = new char[] { '\r', '\n', ' ' };

		/// <summary>
		/// Filled by every ValueChanged handler set up in this class and drained by
		/// ReadGattResponse. SendGatt clears it before each write.
		/// </summary>
		private static StringBuilder notifyBuffer = new StringBuilder(1000);

		public static void RunSerialHandshake()
		{
			SerialPort serialPort = null;

			try
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(4304), 1);

				serialPort = new SerialPort(AppSettings.PortName(), AppSettings.BaudRate(), Parity.None, 8, StopBits.One);

				serialPort.WriteBufferSize = 2;

				serialPort.WriteTimeout = 5000;

				serialPort.ReceivedBytesThreshold = 1000;

				serialPort.Handshake = Handshake.None;

				serialPort.NewLine = FeatureFlags.GetString2(1000);

				serialPort.Open();

				TraceLogger.AppendLog(FeatureFlags.GetString2(172), 1);

				serialPort.ReadTimeout = 5000;

				SendLine(serialPort, null, null, FeatureFlags.GetString2(180));

				// A reply without this marker ends the handshake before the second command is
				// sent.
				if (!ReadResponse(serialPort, null, null).Contains(FeatureFlags.GetString2(1012)))
				{
					TraceLogger.AppendLog(FeatureFlags.GetString2(1016), 1);

					throw new Exception(FeatureFlags.GetString2(1016));
				}

				SendLine(serialPort, null, null, FeatureFlags.GetString2(4308));

				serialPort.ReadTimeout = 500;

				byte b2 = 0;

				// Reads one byte at a time until 6 arrives. If nothing arrives for 500 ms, the
				// read throws, the handshake is abandoned, and the port is closed.
				while (b2 != 6)
				{
					b2 = (byte)serialPort.ReadByte();

					TraceLogger.AppendLog(FeatureFlags.GetString2(844) + EcuScanUtilities.ByteToHex(b2), 0);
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
				if (serialPort != null && serialPort.IsOpen)
				{
					try
					{
						serialPort.Close();

						TraceLogger.AppendLog(FeatureFlags.GetString2(128), 1);
					}
					catch (Exception ex2)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(132) + ex2.Message, 1);
					}

					TraceLogger.AppendLog(FeatureFlags.GetString2(136), 1);

					TraceLogger.AppendLog(FeatureFlags.GetString2(44), 1);
				}
			}
		}

		/// <summary>
		/// Uses the saved port and speed, because the empty name makes ConnectSerial ignore its
		/// speed argument.
		/// </summary>
		public static void ConnectDefaultSerial(bool qqq_com)
		{
			ConnectSerial(qqq_com, "", 0);
		}

		public static void ConnectSerial(bool qqq_com, string comPortName, int baudRate)
		{
			SerialPort serialPort = null;

			try
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(4324), 1);

				// An empty name selects the saved port and saved speed, and baudRate is then not
				// used.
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

				// When qqq_com is false, the port stays open for 2 seconds after the command
				// before it is closed.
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
					catch (Exception ex2)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(132) + ex2.Message, 1);
					}

					TraceLogger.AppendLog(FeatureFlags.GetString2(136), 1);

					TraceLogger.AppendLog(FeatureFlags.GetString2(44), 1);
				}
			}
		}

		public static bool TestDefaultSerialPort()
		{
			return TestSerialPort("", 0);
		}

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
					// If the port cannot be created or opened, the method returns true. The
					// rethrow is caught by the outer handler, which leaves result as it is.
					result = true;

					throw;
				}

				TraceLogger.AppendLog(FeatureFlags.GetString2(172), 1);

				// Mode 5 allows 1 second for the reply. All other modes allow 200 ms.
				if (AppSettings.PortIndex() == 5)
				{
					serialPort.ReadTimeout = 1000;
				}
				else
				{
					serialPort.ReadTimeout = 200;
				}

				string b = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4336));

				// Either marker counts as an answer.
				result = (b.Contains(FeatureFlags.GetString2(484)) || b.Contains(FeatureFlags.GetString2(448)));

				TraceLogger.AppendLog(FeatureFlags.GetString2(4340) + (result ? FeatureFlags.GetString2(4348) : FeatureFlags.GetString2(4344)), 1);

				TraceLogger.AppendLog(FeatureFlags.GetString2(4316), 1);
			}
			catch (Exception ex3)
			{
				TraceLogger.AppendLog(ex3.Message, 1);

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
					catch (Exception ex4)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(132) + ex4.Message, 1);
					}

					TraceLogger.AppendLog(FeatureFlags.GetString2(136), 1);

					TraceLogger.AppendLog(FeatureFlags.GetString2(44), 1);
				}
			}

			return result;
		}

		public static bool DetectDevice(string deviceStr)
		{
			// Takes this shortcut when TraceLogger.IsReady is set. It sets mode 2 or 1 from the
			// device string, with fixed port settings, and reports success without opening
			// anything.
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

			bool flag2 = false;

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

			// This branch and the next are exclusive. Each tries a fixed sequence of transports
			// and stops at the first success. The fallback after them runs only if both found
			// nothing.
			if (TraceLogger.IsSuspended && TraceLogger.IsTraceEnabled)
			{
				string left = "";

				if (AppSettings.IsSpecialModeB())
				{
					try
					{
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

							for (int j = 0; j < 5; j++)
							{
								if (TraceLogger.IsDirty)
								{
									throw new Exception(FeatureFlags.GetString2(144));
								}

								Thread.Sleep(100);
							}

							if (SendAndReceive(null, tcpClient, null, null, FeatureFlags.GetString2(4376)).Contains(FeatureFlags.GetString2(4380)))
							{
								flag2 = true;
							}
						}
						else if (AppSettings.IsRawCode())
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4384), AppSettings.Code(), FeatureFlags.GetString2(4388)), 0);

							TraceLogger.AppendLog(FeatureFlags.GetString2(4392), 0);

							bluetoothLEDevice = BluetoothLEDevice.FromBluetoothAddressAsync(ulong.Parse(AppSettings.Code(), NumberStyles.HexNumber)).AsTask().GetAwaiter().GetResult();

							TraceLogger.AppendLog(FeatureFlags.GetString2(4396), 0);

							GattDeviceServicesResult result = bluetoothLEDevice.GetGattServicesForUuidAsync(Guid.Parse(AppSettings.SecondaryName), BluetoothCacheMode.Uncached).AsTask().GetAwaiter().GetResult();

							if (result.Status == GattCommunicationStatus.Success)
							{
								TraceLogger.AppendLog(FeatureFlags.GetString2(4400), 0);

								// Only the first service returned for the UUID is used.
								gattDeviceService = result.Services[0];

								GattCharacteristic gattCharacteristic = null;

								GattCharacteristic gattCharacteristic2 = null;

								GattCharacteristicsResult result2 = gattDeviceService.GetCharacteristicsAsync().AsTask().GetAwaiter().GetResult();

								if (result2.Status == GattCommunicationStatus.Success)
								{
									foreach (GattCharacteristic gattCharacteristic3 in result2.Characteristics)
									{
										if (gattCharacteristic3.Uuid == Guid.Parse(AppSettings.TertiaryName))
										{
											gattCharacteristic = gattCharacteristic3;
										}

										if (gattCharacteristic3.Uuid == Guid.Parse(AppSettings.QuaternaryName))
										{
											gattCharacteristic2 = gattCharacteristic3;
										}
									}
								}

								if (gattCharacteristic2 == null || gattCharacteristic == null)
								{
									TraceLogger.AppendLog(FeatureFlags.GetString2(4404), 0);
								}
								else
								{
									TraceLogger.AppendLog(FeatureFlags.GetString2(4408), 0);
								}

								gattCharacteristic.WriteClientCharacteristicConfigurationDescriptorWithResultAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify).AsTask();

								gattCharacteristic.ValueChanged += (sender, args) => { lock (notifyBuffer) { notifyBuffer.Append(Encoding.ASCII.GetString(args.CharacteristicValue.ToArray())); } };

								for (int k = 0; k < 5; k++)
								{
									if (TraceLogger.IsDirty)
									{
										throw new Exception(FeatureFlags.GetString2(144));
									}

									Thread.Sleep(100);
								}

								if (SendAndReceive(null, null, gattCharacteristic2, gattCharacteristic, FeatureFlags.GetString2(4376)).Contains(FeatureFlags.GetString2(4380)))
								{
									flag2 = true;
								}
							}
						}
						else
						{
							left = AppSettings.PortName();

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
								flag2 = true;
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
							catch (Exception ex2)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex2.Message), 0);
							}
						}

						if (tcpClient != null && tcpClient.Connected)
						{
							try
							{
								tcpClient.Close();
							}
							catch (Exception ex3)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1392), ex3.Message), 1);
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
								catch (Exception ex4)
								{
									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1400), ex4.Message), 1);
								}
							}

							try
							{
								bluetoothLEDevice.Dispose();

								TraceLogger.AppendLog(FeatureFlags.GetString2(1404), 0);
							}
							catch (Exception ex5)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1408), ex5.Message), 1);
							}
						}
					}
				}

				if (TraceLogger.IsDirty)
				{
					throw new Exception(FeatureFlags.GetString2(144));
				}

				// Slot 0 is tried only when nothing has answered yet, it is not the port just
				// tried above, its name does not carry the Bluetooth tag, and its value is 6.
				if (!flag2 && AppSettings.GetChannelLabel(0) != left && !AppSettings.GetChannelLabel(0).StartsWith(FeatureFlags.GetString2(4420)) && AppSettings.GetChannelNumber(0) == 6)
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
							AppSettings.SetPortIndex(AppSettings.GetChannelNumber(0));

							AppSettings.SetPortName(AppSettings.GetChannelLabel(0));

							AppSettings.SetBaudRate(AppSettings.GetChannelBaudRate(0));

							flag2 = true;
						}
					}
					catch (Exception ex6)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex6.Message), 0);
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
							catch (Exception ex7)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex7.Message), 0);
							}
						}
					}
				}

				if (TraceLogger.IsDirty)
				{
					throw new Exception(FeatureFlags.GetString2(144));
				}

				if (!flag2)
				{
					try
					{
						string text = FindDevicePortName();

						if (TraceLogger.IsDirty)
						{
							throw new Exception(FeatureFlags.GetString2(144));
						}

						// An empty name means no port was found, and this step is skipped.
						if (text != "")
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4432), text, FeatureFlags.GetString2(4428)), 0);

							serialPort = new SerialPort(text, 115200, Parity.None, 8, StopBits.One);

							serialPort.WriteBufferSize = 2;

							serialPort.ReadTimeout = 1000;

							serialPort.WriteTimeout = 1000;

							serialPort.ReceivedBytesThreshold = 1000;

							serialPort.Handshake = Handshake.None;

							serialPort.NewLine = FeatureFlags.GetString2(1000);

							serialPort.Open();

							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4436), text), 0);

							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4412), text, FeatureFlags.GetString2(4416)), 0);

							AppSettings.SetChannelLabel(0, text);

							AppSettings.SetChannelBaudRate(0, 115200);

							AppSettings.SetPortIndex(6);

							AppSettings.SetPortName(AppSettings.GetChannelLabel(0));

							AppSettings.SetBaudRate(AppSettings.GetChannelBaudRate(0));

							// Success here needs only that the port opens. No query is sent, and
							// slot 0 is overwritten with this port at 115200.
							flag2 = true;
						}
					}
					catch (Exception ex8)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex8.Message), 0);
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
							catch (Exception ex9)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex9.Message), 0);
							}
						}
					}
				}

				if (TraceLogger.IsDirty)
				{
					throw new Exception(FeatureFlags.GetString2(144));
				}

				if (!flag2)
				{
					try
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(4440), 0);

						string foundBLEDeviceID = "";

						BluetoothLEAdvertisementWatcher watcher = new BluetoothLEAdvertisementWatcher();

						watcher.ScanningMode = BluetoothLEScanningMode.Active;

						watcher.Received += (s, e) =>
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(80812) + e.Advertisement.LocalName, 0);

							// This handler runs on the watcher's thread, and the polling loop
							// reads the same local. Later matches overwrite earlier ones until the
							// watcher stops.
							if (e.Advertisement.LocalName.StartsWith(FeatureFlags.GetString2(67520)))
							{
								foundBLEDeviceID = e.BluetoothAddress.ToString(FeatureFlags.GetString2(66636)).ToUpper();
							}
						};

						watcher.Start();

						// The Bluetooth scan waits at most 10 seconds and stops early at the first
						// advertisement whose name matches.
						long num4 = TraceLogger.ElapsedMillis() + 10000;

						while (foundBLEDeviceID == "" && num4 > TraceLogger.ElapsedMillis())
						{
							Thread.Sleep(50);
						}

						watcher.Stop();

						watcher = null;

						if (foundBLEDeviceID != "")
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4444), foundBLEDeviceID), 0);

							// The address is saved with the same tag prefix that the slot 0 check
							// above uses to tell Bluetooth entries from port names.
							AppSettings.SetChannelLabel(0, string.Concat(FeatureFlags.GetString2(4420), foundBLEDeviceID));

							AppSettings.SetPortIndex(6);

							AppSettings.SetPortName(AppSettings.GetChannelLabel(0));

							flag2 = true;
						}
					}
					catch (Exception ex10)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex10.Message), 0);
					}
				}

				if (!flag2)
				{
					try
					{
						AppSettings.SetPortName(AppSettings.GetChannelLabel(1));

						targetHost = AppSettings.GetCodeKind();

						targetPort = AppSettings.GetCodeNumber();

						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4372), targetHost, FeatureFlags.GetString2(2852), targetPort.ToString()), 0);

						tcpClient = new TcpClient();

						tcpClient.SendTimeout = 1000;

						tcpClient.ReceiveTimeout = 2000;

						bool flag3 = tcpClient.BeginConnect(targetHost, targetPort, null, null).AsyncWaitHandle.WaitOne(2000);

						if (TraceLogger.IsDirty)
						{
							throw new Exception(FeatureFlags.GetString2(144));
						}

						if (!flag3 || !tcpClient.Connected)
						{
							string text2 = targetHost;

							int num5 = targetPort;

							// The subnet scan reports success by making targetHost non-empty. It
							// must therefore start cleared, and the saved host and port are put
							// back if the scan throws or finds nothing.
							targetHost = "";

							targetPort = 23;

							try
							{
								ScanGatewaySubnets();
							}
							catch (Exception)
							{
								targetHost = text2;

								targetPort = num5;

								throw;
							}

							if (targetHost == "")
							{
								targetHost = text2;

								targetPort = num5;
							}
							else
							{
								// A host found by the scan is saved to slot 1 before the second
								// connect attempt, so it is stored even if that attempt then
								// fails.
								AppSettings.SetPortName(string.Concat(FeatureFlags.GetString2(4448), targetHost, FeatureFlags.GetString2(2852), targetPort.ToString()));

								AppSettings.SetChannelLabel(1, AppSettings.PortName());

								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4372), targetHost, FeatureFlags.GetString2(2852), targetPort.ToString()), 0);

								tcpClient = new TcpClient();

								tcpClient.SendTimeout = 1000;

								tcpClient.ReceiveTimeout = 2000;

								flag3 = tcpClient.BeginConnect(targetHost, targetPort, null, null).AsyncWaitHandle.WaitOne(2000);
							}
						}

						if (!flag3 || !tcpClient.Connected)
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
							// Slot 1 is stored as value 13 with the host and port that answered,
							// and that becomes the current mode.
							AppSettings.SetChannelNumber(1, 13);

							AppSettings.SetChannelLabel(1, string.Concat(FeatureFlags.GetString2(4448), targetHost, FeatureFlags.GetString2(2852), targetPort.ToString()));

							AppSettings.SetPortIndex(AppSettings.GetChannelNumber(1));

							AppSettings.SetPortName(AppSettings.GetChannelLabel(1));

							flag2 = true;
						}
					}
					catch (Exception ex11)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex11.Message), 0);
					}
					finally
					{
						if (tcpClient != null && tcpClient.Connected)
						{
							try
							{
								tcpClient.Close();
							}
							catch (Exception ex12)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1392), ex12.Message), 1);
							}
						}
					}
				}

				if (TraceLogger.IsDirty)
				{
					throw new Exception(FeatureFlags.GetString2(144));
				}

				if (!flag2)
				{
					try
					{
						string[] array = FindLinkedPortNames();

						if (TraceLogger.IsDirty)
						{
							throw new Exception(FeatureFlags.GetString2(144));
						}

						// Ports are tried in the order returned. The first that answers is saved
						// to slot 0 at 115200, and the loop stops.
						foreach (string text3 in array)
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4452), text3, FeatureFlags.GetString2(4428)), 0);

							try
							{
								serialPort = new SerialPort(text3, 115200, Parity.None, 8, StopBits.One);

								serialPort.WriteBufferSize = 2;

								serialPort.ReadTimeout = 2000;

								serialPort.WriteTimeout = 2000;

								serialPort.ReceivedBytesThreshold = 1000;

								serialPort.Handshake = Handshake.None;

								serialPort.NewLine = FeatureFlags.GetString2(1000);

								serialPort.Open();

								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4456), text3, FeatureFlags.GetString2(4416)), 0);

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
									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4460), text3), 0);

									AppSettings.SetChannelLabel(0, text3);

									AppSettings.SetChannelBaudRate(0, 115200);

									AppSettings.SetPortIndex(6);

									AppSettings.SetPortName(AppSettings.GetChannelLabel(0));

									AppSettings.SetBaudRate(AppSettings.GetChannelBaudRate(0));

									flag2 = true;

									break;
								}
							}
							catch (Exception ex13)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex13.Message), 0);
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
									catch (Exception ex14)
									{
										TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex14.Message), 0);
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
				// Mode 0 means there is no current setting, so probing the saved connection is
				// skipped and detection starts with the Bluetooth scan.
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

							string text4 = SendAndReceive(null, tcpClient, null, null, FeatureFlags.GetString2(4052));

							if (text4.Contains(FeatureFlags.GetString2(188)) || text4.Contains(FeatureFlags.GetString2(4468)))
							{
								flag2 = true;
							}
						}
						else if (AppSettings.IsRawCode())
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4472), AppSettings.Code(), FeatureFlags.GetString2(4388)), 0);

							TraceLogger.AppendLog(FeatureFlags.GetString2(4392), 0);

							bluetoothLEDevice = BluetoothLEDevice.FromBluetoothAddressAsync(ulong.Parse(AppSettings.Code(), NumberStyles.HexNumber)).AsTask().GetAwaiter().GetResult();

							TraceLogger.AppendLog(FeatureFlags.GetString2(4396), 0);

							GattDeviceServicesResult gattDeviceServicesResult = bluetoothLEDevice.GetGattServicesForUuidAsync(Guid.Parse(AppSettings.QuinaryName), BluetoothCacheMode.Uncached).AsTask().GetAwaiter().GetResult();

							if (gattDeviceServicesResult.Status == GattCommunicationStatus.Success)
							{
								TraceLogger.AppendLog(FeatureFlags.GetString2(4400), 0);

								gattDeviceService = gattDeviceServicesResult.Services[0];

								GattCharacteristic gattCharacteristic = null;

								GattCharacteristic gattCharacteristic2 = null;

								GattCharacteristicsResult gattCharacteristicsResult = gattDeviceService.GetCharacteristicsAsync().AsTask().GetAwaiter().GetResult();

								if (gattCharacteristicsResult.Status == GattCommunicationStatus.Success)
								{
									foreach (GattCharacteristic gattCharacteristic3 in gattCharacteristicsResult.Characteristics)
									{
										if (gattCharacteristic3.Uuid == Guid.Parse(AppSettings.SenaryName))
										{
											gattCharacteristic = gattCharacteristic3;
										}

										if (gattCharacteristic3.Uuid == Guid.Parse(AppSettings.SeptenaryName))
										{
											gattCharacteristic2 = gattCharacteristic3;
										}
									}
								}

								if (gattCharacteristic2 == null || gattCharacteristic == null)
								{
									TraceLogger.AppendLog(FeatureFlags.GetString2(4404), 0);
								}
								else
								{
									TraceLogger.AppendLog(FeatureFlags.GetString2(4408), 0);
								}

								gattCharacteristic.WriteClientCharacteristicConfigurationDescriptorWithResultAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify).AsTask();

								gattCharacteristic.ValueChanged += (sender, args) => { lock (notifyBuffer) { notifyBuffer.Append(Encoding.ASCII.GetString(args.CharacteristicValue.ToArray())); } };

								for (int j = 0; j < 5; j++)
								{
									if (TraceLogger.IsDirty)
									{
										throw new Exception(FeatureFlags.GetString2(144));
									}

									Thread.Sleep(100);
								}

								string text4 = SendAndReceive(null, null, gattCharacteristic2, gattCharacteristic, FeatureFlags.GetString2(4052));

								if (text4.Contains(FeatureFlags.GetString2(188)) || text4.Contains(FeatureFlags.GetString2(4468)))
								{
									flag2 = true;
								}
							}
						}
						else
						{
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

							if (AppSettings.PortIndex() == 1)
							{
								try
								{
									// Sends 0, then 165, and expects each echoed back within 50
									// ms. After break and RTS are pulsed, one more byte must
									// arrive.
									serialPort.ReadTimeout = 50;

									serialPort.Write(new byte[1], 0, 1);

									byte b = (byte)serialPort.ReadByte();

									serialPort.Write(new byte[1] { 165 }, 0, 1);

									byte b2 = (byte)serialPort.ReadByte();

									byte b3 = 55;

									serialPort.BreakState = true;

									serialPort.RtsEnable = true;

									for (int k = 1; k < 10; k++)
									{
										b3++;
									}

									serialPort.BreakState = false;

									serialPort.RtsEnable = false;

									// 55 marks "nothing read". A device whose last byte is 55
									// therefore fails this check just as if it had been silent.
									b3 = 55;

									try
									{
										b3 = (byte)serialPort.ReadByte();
									}
									catch (Exception)
									{
									}

									serialPort.BreakState = false;

									serialPort.RtsEnable = false;

									// Any mismatch throws into the empty handler below. That
									// leaves flag2 false, so the text query is tried next.
									if (b != 0 || b2 != 165 || b3 == 55)
									{
										throw new Exception(FeatureFlags.GetString2(4480));
									}

									TraceLogger.AppendLog(FeatureFlags.GetString2(4484), 0);

									flag2 = true;
								}
								catch (Exception)
								{
								}
							}

							if (!flag2)
							{
								serialPort.ReadTimeout = 1000;

								string text4 = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4052));

								// When the first reply contains this marker, the query is sent
								// once more and only the second reply is judged.
								if (text4.Contains(FeatureFlags.GetString2(448)))
								{
									text4 = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4052));
								}

								if (text4.Contains(FeatureFlags.GetString2(188)) || text4.Contains(FeatureFlags.GetString2(4468)) || text4.Contains(FeatureFlags.GetString2(3828)))
								{
									flag2 = true;
								}
							}
						}
					}
					catch (Exception ex16)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex16.Message), 0);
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
							catch (Exception ex17)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex17.Message), 0);
							}
						}

						if (tcpClient != null && tcpClient.Connected)
						{
							try
							{
								tcpClient.Close();
							}
							catch (Exception ex18)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1392), ex18.Message), 1);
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
								catch (Exception ex19)
								{
									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1400), ex19.Message), 1);
								}
							}

							try
							{
								bluetoothLEDevice.Dispose();

								TraceLogger.AppendLog(FeatureFlags.GetString2(1404), 0);
							}
							catch (Exception ex20)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1408), ex20.Message), 1);
							}
						}
					}
				}

				if (TraceLogger.IsDirty)
				{
					throw new Exception(FeatureFlags.GetString2(144));
				}

				if (!flag2)
				{
					try
					{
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

						// This scan allows 8 seconds and checks for cancellation on every 50 ms
						// poll.
						long num6 = TraceLogger.ElapsedMillis() + 8000;

						while (foundBLEDeviceID == "" && num6 > TraceLogger.ElapsedMillis())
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
							// A name containing this marker selects mode 15. Any other matching
							// name selects mode 7.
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

							flag2 = true;
						}
					}
					catch (Exception ex21)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex21.Message), 0);
					}
				}

				if (TraceLogger.IsDirty)
				{
					throw new Exception(FeatureFlags.GetString2(144));
				}

				if (!flag2)
				{
					try
					{
						string text5 = FeatureFlags.GetString2(4500);

						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4504), text5, FeatureFlags.GetString2(4388)), 0);

						tcpClient = new TcpClient();

						tcpClient.SendTimeout = 1000;

						tcpClient.ReceiveTimeout = 2000;

						bool flag3 = tcpClient.BeginConnect(FeatureFlags.GetString2(4508), 35000, null, null).AsyncWaitHandle.WaitOne(2000);

						if (TraceLogger.IsDirty)
						{
							throw new Exception(FeatureFlags.GetString2(144));
						}

						// Both attempts connect to the same host and port. text5 only records
						// which attempt succeeded, and the mode below depends on it.
						if (!flag3 || !tcpClient.Connected)
						{
							text5 = FeatureFlags.GetString2(4512);

							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4516), text5, FeatureFlags.GetString2(4388)), 0);

							tcpClient = new TcpClient();

							tcpClient.SendTimeout = 1000;

							tcpClient.ReceiveTimeout = 2000;

							flag3 = tcpClient.BeginConnect(FeatureFlags.GetString2(4508), 35000, null, null).AsyncWaitHandle.WaitOne(2000);
						}

						if (!flag3 || !tcpClient.Connected)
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

						string text6 = SendAndReceive(null, tcpClient, null, null, FeatureFlags.GetString2(4052));

						string text7 = SendAndReceive(null, tcpClient, null, null, FeatureFlags.GetString2(4520));

						// Modes are chosen in this order. A success on the second attempt gives
						// 10. Otherwise a second reply longer than 6 characters without the marker
						// gives 12, and anything else gives 9.
						if (text6.Contains(FeatureFlags.GetString2(188)) || text6.Contains(FeatureFlags.GetString2(4468)))
						{
							if (text5 == FeatureFlags.GetString2(4512))
							{
								AppSettings.SetPortIndex(10);
							}
							else if (text7.Length > 6 && !text7.Contains(FeatureFlags.GetString2(448)))
							{
								AppSettings.SetPortIndex(12);
							}
							else
							{
								AppSettings.SetPortIndex(9);
							}

							AppSettings.SetPortName(string.Concat(FeatureFlags.GetString2(4448), text5));

							flag2 = true;
						}
					}
					catch (Exception ex22)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex22.Message), 0);
					}
					finally
					{
						if (tcpClient != null && tcpClient.Connected)
						{
							try
							{
								tcpClient.Close();
							}
							catch (Exception ex23)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1392), ex23.Message), 1);
							}
						}
					}
				}

				if (TraceLogger.IsDirty)
				{
					throw new Exception(FeatureFlags.GetString2(144));
				}

				if (!flag2)
				{
					try
					{
						foreach (string candidate in ListCandidatePorts())
						{
							if (TraceLogger.IsDirty)
							{
								throw new Exception(FeatureFlags.GetString2(144));
							}

							// Each candidate is a two-character tag followed by the port name.
							// flag4 records which tag it carried.
							string text8 = candidate.Substring(2);

							bool flag4 = candidate.StartsWith(FeatureFlags.GetString2(4524));

							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4528), text8, FeatureFlags.GetString2(4428)), 0);

							try
							{
								serialPort = new SerialPort(text8, 115200, Parity.None, 8, StopBits.One);

								serialPort.WriteBufferSize = 2;

								serialPort.ReadTimeout = 1000;

								serialPort.WriteTimeout = 1000;

								serialPort.ReceivedBytesThreshold = 1000;

								serialPort.Handshake = Handshake.None;

								serialPort.NewLine = FeatureFlags.GetString2(1000);

								serialPort.Open();

								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4476), text8, FeatureFlags.GetString2(4532)), 0);

								for (int k = 0; k < 5; k++)
								{
									if (TraceLogger.IsDirty)
									{
										throw new Exception(FeatureFlags.GetString2(144));
									}

									Thread.Sleep(100);
								}

								string text9 = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4052));

								if (text9.Contains(FeatureFlags.GetString2(448)))
								{
									text9 = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4052));
								}

								string text10 = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4536));

								string text11 = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4520));

								// Replies are matched in a fixed order and the first match decides
								// the mode. Reordering these tests changes which mode a reply that
								// contains several markers gets.
								if (text9.Contains(FeatureFlags.GetString2(1012)))
								{
									AppSettings.SetPortIndex(flag4 ? 5 : 4);

									AppSettings.SetPortName(text8);

									AppSettings.SetBaudRate(115200);

									flag2 = true;

									break;
								}

								if (text10.Contains(FeatureFlags.GetString2(4540)))
								{
									if (text11.Contains(FeatureFlags.GetString2(4488)))
									{
										AppSettings.SetPortIndex(15);

										AppSettings.SetPortName(text8);

										AppSettings.SetBaudRate(115200);

										flag2 = true;

										break;
									}

									AppSettings.SetPortIndex(7);

									AppSettings.SetPortName(text8);

									AppSettings.SetBaudRate(115200);

									flag2 = true;

									break;
								}

								if (text9.Contains(FeatureFlags.GetString2(4544)) || text9.Contains(FeatureFlags.GetString2(4468)) || text9.Contains(FeatureFlags.GetString2(3828)))
								{
									AppSettings.SetPortIndex(flag4 ? 3 : 2);

									AppSettings.SetPortName(text8);

									AppSettings.SetBaudRate(115200);

									flag2 = true;

									break;
								}
							}
							catch (Exception ex24)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex24.Message), 0);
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
									catch (Exception ex25)
									{
										TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex25.Message), 0);
									}
								}
							}

							// Ports with the flag4 tag are tried only at 115200. The others also
							// get 38400 and then 9600.
							if (!flag4)
							{
								if (TraceLogger.IsDirty)
								{
									throw new Exception(FeatureFlags.GetString2(144));
								}

								try
								{
									serialPort = new SerialPort(text8, 38400, Parity.None, 8, StopBits.One);

									serialPort.WriteBufferSize = 2;

									serialPort.ReadTimeout = 1000;

									serialPort.WriteTimeout = 1000;

									serialPort.ReceivedBytesThreshold = 1000;

									serialPort.Handshake = Handshake.None;

									serialPort.NewLine = FeatureFlags.GetString2(1000);

									serialPort.Open();

									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4476), text8, FeatureFlags.GetString2(4548)), 0);

									Thread.Sleep(50);

									try
									{
										serialPort.ReadTimeout = 50;

										serialPort.Write(new byte[1], 0, 1);

										byte b4 = (byte)serialPort.ReadByte();

										serialPort.Write(new byte[1] { 165 }, 0, 1);

										byte b5 = (byte)serialPort.ReadByte();

										byte b6 = 55;

										serialPort.BreakState = true;

										serialPort.RtsEnable = true;

										for (int k = 1; k < 10; k++)
										{
											b6++;
										}

										serialPort.BreakState = false;

										serialPort.RtsEnable = false;

										b6 = 55;

										try
										{
											b6 = (byte)serialPort.ReadByte();
										}
										catch (Exception)
										{
										}

										serialPort.BreakState = false;

										serialPort.RtsEnable = false;

										if (b4 != 0 || b5 != 165 || b6 == 55)
										{
											throw new Exception(FeatureFlags.GetString2(4480));
										}

										TraceLogger.AppendLog(FeatureFlags.GetString2(4484), 0);

										AppSettings.SetPortIndex(1);

										AppSettings.SetPortName(text8);

										// A port that passes the byte-echo check at 38400 is saved
										// at 10400, not at the speed it was opened with.
										AppSettings.SetBaudRate(10400);

										flag2 = true;

										break;
									}
									catch (Exception)
									{
									}

									serialPort.ReadTimeout = 1000;

									string text9 = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4052));

									if (text9.Contains(FeatureFlags.GetString2(448)))
									{
										try
										{
											// Clears bytes left over from the failed first
											// exchange, so they do not mix into the repeated
											// query's reply.
											serialPort.ReadExisting();
										}
										catch (Exception)
										{
										}

										text9 = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4052));
									}

									string text10 = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4536));

									string text11 = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4520));

									if (text9.Contains(FeatureFlags.GetString2(1012)))
									{
										AppSettings.SetPortIndex(flag4 ? 5 : 4);

										AppSettings.SetPortName(text8);

										AppSettings.SetBaudRate(38400);

										flag2 = true;

										break;
									}

									if (text10.Contains(FeatureFlags.GetString2(4540)))
									{
										if (text11.Contains(FeatureFlags.GetString2(4488)))
										{
											AppSettings.SetPortIndex(15);

											AppSettings.SetPortName(text8);

											AppSettings.SetBaudRate(38400);

											flag2 = true;

											break;
										}

										AppSettings.SetPortIndex(7);

										AppSettings.SetPortName(text8);

										AppSettings.SetBaudRate(38400);

										flag2 = true;

										break;
									}

									if (text9.Contains(FeatureFlags.GetString2(4544)) || text9.Contains(FeatureFlags.GetString2(4468)) || text9.Contains(FeatureFlags.GetString2(3828)))
									{
										AppSettings.SetPortIndex(flag4 ? 3 : 2);

										AppSettings.SetPortName(text8);

										AppSettings.SetBaudRate(38400);

										flag2 = true;

										break;
									}
								}
								catch (Exception ex26)
								{
									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex26.Message), 0);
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
										catch (Exception ex29)
										{
											TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex29.Message), 0);
										}
									}
								}

								if (TraceLogger.IsDirty)
								{
									throw new Exception(FeatureFlags.GetString2(144));
								}

								try
								{
									serialPort = new SerialPort(text8, 9600, Parity.None, 8, StopBits.One);

									serialPort.WriteBufferSize = 2;

									serialPort.ReadTimeout = 1000;

									serialPort.WriteTimeout = 500;

									serialPort.ReceivedBytesThreshold = 1000;

									serialPort.Handshake = Handshake.None;

									serialPort.NewLine = FeatureFlags.GetString2(1000);

									serialPort.Open();

									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4476), text8, FeatureFlags.GetString2(4552)), 0);

									Thread.Sleep(50);

									// An empty line goes out first and its reply is discarded.
									// Only the replies that follow are judged.
									string text12 = SendAndReceive(serialPort, null, null, null, "");

									text12 = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4052));

									if (text12.Contains(FeatureFlags.GetString2(448)))
									{
										Thread.Sleep(100);

										try
										{
											serialPort.ReadExisting();
										}
										catch (Exception)
										{
										}

										text12 = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4052));
									}

									string text13 = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4536));

									string text14 = SendAndReceive(serialPort, null, null, null, FeatureFlags.GetString2(4520));

									if (text12.Contains(FeatureFlags.GetString2(1012)))
									{
										AppSettings.SetPortIndex(flag4 ? 5 : 4);

										AppSettings.SetPortName(text8);

										AppSettings.SetBaudRate(9600);

										flag2 = true;

										break;
									}

									if (text13.Contains(FeatureFlags.GetString2(4540)))
									{
										if (text14.Contains(FeatureFlags.GetString2(4488)))
										{
											AppSettings.SetPortIndex(15);

											AppSettings.SetPortName(text8);

											AppSettings.SetBaudRate(9600);

											flag2 = true;

											break;
										}

										AppSettings.SetPortIndex(7);

										AppSettings.SetPortName(text8);

										AppSettings.SetBaudRate(9600);

										flag2 = true;

										break;
									}

									if (text12.Contains(FeatureFlags.GetString2(4544)) || text12.Contains(FeatureFlags.GetString2(4468)) || text12.Contains(FeatureFlags.GetString2(3828)))
									{
										AppSettings.SetPortIndex(flag4 ? 3 : 2);

										AppSettings.SetPortName(text8);

										AppSettings.SetBaudRate(9600);

										flag2 = true;

										break;
									}
								}
								catch (Exception ex31)
								{
									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex31.Message), 0);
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
										catch (Exception ex32)
										{
											TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex32.Message), 0);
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

				// In this branch a found adapter is also checked by opening a session. A null
				// session turns the result back into failure.
				if (flag2 && SessionBase.Create(deviceStr, "", 0, null, null, "", null) == null)
				{
					flag2 = false;

					TraceLogger.AppendLog(FeatureFlags.GetString2(4556), 0);
				}
			}

			// Last resort: each saved slot with a nonzero value is loaded into the current
			// settings and tested in turn. The settings stay at the last slot tried, even when
			// every slot fails.
			if (!flag2 && AppSettings.GetChannelNumber(0) != 16)
			{
				string[] array3 = ListCandidatePorts();

				for (int slot = 0; slot < 2; slot++)
				{
					if (AppSettings.GetChannelNumber(slot) != 0)
					{
						AppSettings.SetPortIndex(AppSettings.GetChannelNumber(slot));

						AppSettings.SetPortName(AppSettings.GetChannelLabel(slot));

						AppSettings.SetBaudRate(AppSettings.GetChannelBaudRate(slot));

						bool found_usb_convter = false;

						foreach (string text10 in array3)
						{
							// A slot whose port appears in the candidate list with the flag4 tag
							// gets a 2-second wait before opening and a 2.5-second wait after
							// closing.
							if (text10 == string.Concat(FeatureFlags.GetString2(4524), AppSettings.PortName()))
							{
								found_usb_convter = true;

								break;
							}
						}

						try
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4560), (slot + 1).ToString()), 0);

							// A slot whose session cannot be opened is abandoned before any
							// transport is touched.
							if (SessionBase.Create(deviceStr, "", 0, null, null, "", null) == null)
							{
								throw new Exception(FeatureFlags.GetString2(4564));
							}

							if (AppSettings.IsTaggedCode())
							{
								targetHost = AppSettings.GetCodeKind();

								targetPort = AppSettings.GetCodeNumber();

								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(4568), targetHost, FeatureFlags.GetString2(2852), targetPort.ToString()), 0);

								tcpClient = new TcpClient();

								tcpClient.SendTimeout = 1000;

								tcpClient.ReceiveTimeout = 2000;

								bool flag5 = tcpClient.BeginConnect(targetHost, targetPort, null, null).AsyncWaitHandle.WaitOne(2000);

								if (TraceLogger.IsDirty)
								{
									throw new Exception(FeatureFlags.GetString2(144));
								}

								if (flag5 && tcpClient.Connected)
								{
									flag2 = true;

									TraceLogger.AppendLog(FeatureFlags.GetString2(4316), 0);
								}
							}
							else if ((AppSettings.PortIndex() == 7 || AppSettings.PortIndex() == 15) && AppSettings.IsRawCode())
							{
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

									long num8 = TraceLogger.ElapsedMillis() + 10000;

									while (foundBLEDeviceID == "" && num8 > TraceLogger.ElapsedMillis())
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

										flag2 = true;
									}
								}
								catch (Exception ex33)
								{
									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(2772), ex33.Message), 0);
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

								// Slot values map to checks. 2, 3, 7, 8, 9, 12 and 15 need a
								// marked reply. 6 falls back to an echo of byte 1 when the reply
								// is empty. 4, 5 and 10 use a different query. 1 needs an echo of
								// 0. Any other value succeeds once the port opens.
								if (AppSettings.GetChannelNumber(slot) == 2 || AppSettings.GetChannelNumber(slot) == 3 || AppSettings.GetChannelNumber(slot) == 9 || AppSettings.GetChannelNumber(slot) == 8 || AppSettings.GetChannelNumber(slot) == 7 || AppSettings.GetChannelNumber(slot) == 12 || AppSettings.GetChannelNumber(slot) == 15)
								{
									serialPort.NewLine = FeatureFlags.GetString2(1000);

									serialPort.ReadTimeout = 5000;

									SendLine(serialPort, null, null, FeatureFlags.GetString2(4052));

									// A timeout on this first read is not caught here, so the slot
									// fails. Only the repeated read is allowed to come back empty.
									string text17 = ReadResponse(serialPort, null, null);

									if (text17.Contains(FeatureFlags.GetString2(448)))
									{
										SendLine(serialPort, null, null, FeatureFlags.GetString2(4052));

										try
										{
											text17 = ReadResponse(serialPort, null, null);
										}
										catch (Exception)
										{
											text17 = "";
										}
									}

									if (!text17.Contains(FeatureFlags.GetString2(3308)) && !text17.Contains(FeatureFlags.GetString2(4468)))
									{
										throw new Exception(FeatureFlags.GetString2(4576));
									}
								}
								else if (AppSettings.GetChannelNumber(slot) == 6)
								{
									serialPort.NewLine = FeatureFlags.GetString2(1000);

									serialPort.ReadTimeout = 5000;

									SendLine(serialPort, null, null, FeatureFlags.GetString2(4052));

									string text18 = "";

									try
									{
										text18 = ReadResponse(serialPort, null, null);
									}
									catch (Exception)
									{
										text18 = "";
									}

									if (text18.Contains(FeatureFlags.GetString2(448)))
									{
										SendLine(serialPort, null, null, FeatureFlags.GetString2(4052));

										try
										{
											text18 = ReadResponse(serialPort, null, null);
										}
										catch (Exception)
										{
											text18 = "";
										}
									}

									// An empty reply here does not mean failure. The port is
									// flushed and must echo byte 1 within 50 ms instead.
									if (text18 == "")
									{
										TraceLogger.AppendLog(FeatureFlags.GetString2(4580), 0);

										serialPort.ReadTimeout = 50;

										serialPort.ReadExisting();

										serialPort.Write(new byte[1] { 1 }, 0, 1);

										byte b = (byte)serialPort.ReadByte();

										if (b != 1)
										{
											throw new Exception(string.Concat(FeatureFlags.GetString2(4584), EcuScanUtilities.ByteToHex(b), FeatureFlags.GetString2(4588)));
										}
									}
									else if (!text18.Contains(FeatureFlags.GetString2(3828)))
									{
										throw new Exception(FeatureFlags.GetString2(4592));
									}
								}
								else if (AppSettings.GetChannelNumber(slot) == 4 || AppSettings.GetChannelNumber(slot) == 5 || AppSettings.GetChannelNumber(slot) == 10)
								{
									serialPort.NewLine = FeatureFlags.GetString2(1000);

									serialPort.ReadTimeout = 5000;

									SendLine(serialPort, null, null, FeatureFlags.GetString2(180));

									string text19 = "";

									try
									{
										text19 = ReadResponse(serialPort, null, null);
									}
									catch (Exception)
									{
										text19 = "";
									}

									if (text19.Contains(FeatureFlags.GetString2(448)))
									{
										SendLine(serialPort, null, null, FeatureFlags.GetString2(180));

										try
										{
											text19 = ReadResponse(serialPort, null, null);
										}
										catch (Exception)
										{
											text19 = "";
										}
									}

									if (text19 == "")
									{
										TraceLogger.AppendLog(FeatureFlags.GetString2(4580), 0);

										serialPort.ReadTimeout = 50;

										serialPort.ReadExisting();

										serialPort.Write(new byte[1] { 1 }, 0, 1);

										byte b8 = (byte)serialPort.ReadByte();

										if (b8 != 1)
										{
											throw new Exception(string.Concat(FeatureFlags.GetString2(4596), EcuScanUtilities.ByteToHex(b8), FeatureFlags.GetString2(4588)));
										}
									}
									else if (!text19.Contains(FeatureFlags.GetString2(1012)))
									{
										throw new Exception(FeatureFlags.GetString2(4600));
									}
								}
								else if (AppSettings.GetChannelNumber(slot) == 1)
								{
									serialPort.ReadTimeout = 50;

									serialPort.Write(new byte[1], 0, 1);

									byte b7 = (byte)serialPort.ReadByte();

									if (b7 != 0)
									{
										throw new Exception(string.Concat(FeatureFlags.GetString2(4604), EcuScanUtilities.ByteToHex(b7), FeatureFlags.GetString2(4608)));
									}
								}

								flag2 = true;

								TraceLogger.AppendLog(FeatureFlags.GetString2(4316), 0);
							}
						}
						catch (Exception ex36)
						{
							TraceLogger.AppendLog(ex36.Message, 0);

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
								catch (Exception ex37)
								{
									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex37.Message), 0);
								}
							}

							if (tcpClient != null && tcpClient.Connected)
							{
								try
								{
									tcpClient.Close();
								}
								catch (Exception ex38)
								{
									TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1392), ex38.Message), 1);
								}
							}
						}

						// Slot 1 is tried only when slot 0 failed.
						if (flag2)
						{
							break;
						}
					}
				}
			}

			TraceLogger.AppendLog(FeatureFlags.GetString2(4612), 0);

			TraceLogger.AppendLog(TraceLogger.Title, 0);

			// The summary logs the mode, port and speed that were finally selected, or a single
			// failure line.
			if (flag2)
			{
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

			return flag2;
		}

		public static bool ConnectPrimary()
		{
			return ConnectToTarget(PrimaryProbe);
		}

		public static bool ConnectTertiary()
		{
			return ConnectToTarget(TertiaryProbe);
		}

		public static bool ConnectSecondary()
		{
			return ConnectToTarget(SecondaryProbe);
		}

		private static void ScanGatewaySubnets()
		{
			string text = "";

			// Reset so that the batch waits count only probes launched by this scan.
			probesCompleted = 0;

			int num = 0;

			foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (networkInterface.OperationalStatus == OperationalStatus.Up)
				{
					foreach (GatewayIPAddressInformation gatewayIPAddressInformation in networkInterface.GetIPProperties().GatewayAddresses)
					{
						// Once a probe has set targetHost, the remaining gateways and addresses
						// are skipped. Probes already running still finish.
						if (!(targetHost != ""))
						{
							text = gatewayIPAddressInformation.Address.ToString();

							TraceLogger.AppendLog(FeatureFlags.GetString2(4624) + text, 0);

							// Only gateways whose address starts with one of these three prefixes
							// are scanned. Any other gateway is logged and passed over.
							if (text.StartsWith(FeatureFlags.GetString2(4628)) || text.StartsWith(FeatureFlags.GetString2(4632)) || text.StartsWith(FeatureFlags.GetString2(4636)))
							{
								string[] array = text.Split(new char[1] { '.' });

								// Covers host numbers 1 to 254 of the gateway's first three
								// octets, never .0 or .255.
								for (int i = 1; i < 255; i++)
								{
									string ip2 = array[0] + FeatureFlags.GetString2(92) + array[1] + FeatureFlags.GetString2(92) + array[2] + FeatureFlags.GetString2(92) + i.ToString();

									if (TraceLogger.IsDirty)
									{
										throw new Exception(FeatureFlags.GetString2(144));
									}

									if (!(targetHost != ""))
									{
										num += 2;

										new Thread(() => ProbeHost(ip2, 23)).Start();

										new Thread(() => ProbeHost(ip2, 35000)).Start();

										if (i % 50 == 0 || i == 254)
										{
											// Waits up to 2.8 seconds for the current batch. With
											// a wait at every 50th host, each batch is 100 probes
											// (two ports per host), and the final wait at 254
											// covers 8.
											long num4 = TraceLogger.ElapsedMillis() + 2800;

											while (probesCompleted < num && num4 > TraceLogger.ElapsedMillis())
											{
												Thread.Sleep(50);

												if (TraceLogger.IsDirty)
												{
													throw new Exception(FeatureFlags.GetString2(144));
												}
											}

											if (num4 <= TraceLogger.ElapsedMillis())
											{
												TraceLogger.AppendLog(FeatureFlags.GetString2(4640) + probesCompleted.ToString() + FeatureFlags.GetString2(32) + num.ToString(), 0);
											}

											// The counter is forced up to the number launched, so
											// the next batch's wait counts only its own probes
											// even when some probes in this batch timed out.
											probesCompleted = num;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		private static void ProbeHost(string testIPAddress, int testTCPPort)
		{
			try
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(4644) + testIPAddress + FeatureFlags.GetString2(2852) + testTCPPort.ToString(), 0);

				TcpClient tcpClient = new TcpClient();

				// Each probe gets 1.5 seconds to connect, well inside the 2.8-second batch wait.
				if (!tcpClient.BeginConnect(testIPAddress, testTCPPort, null, null).AsyncWaitHandle.WaitOne(1500) || !tcpClient.Connected)
				{
					tcpClient = null;

					TraceLogger.AppendLog(FeatureFlags.GetString2(4648) + testIPAddress + FeatureFlags.GetString2(2852) + testTCPPort.ToString(), 0);
				}
				else
				{
					TraceLogger.AppendLog(FeatureFlags.GetString2(4652) + testIPAddress + FeatureFlags.GetString2(2852) + testTCPPort.ToString(), 0);

					Thread.Sleep(100);

					// A host counts as found only when it answers the query with the expected
					// marker. An open port alone is not enough.
					if (SendAndReceive(null, tcpClient, null, null, FeatureFlags.GetString2(4376)).Contains(FeatureFlags.GetString2(4380)))
					{
						targetHost = testIPAddress;

						targetPort = testTCPPort;
					}

					try
					{
						tcpClient.Close();
					}
					catch (Exception ex2)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(1392) + ex2.Message, 1);
					}
				}
			}
			catch (Exception ex3)
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(4656) + testIPAddress + FeatureFlags.GetString2(2852) + testTCPPort.ToString() + FeatureFlags.GetString2(4660) + ex3.Message, 1);
			}

			// The increment sits outside the try block, so it happens for every probe, even one
			// that threw. The batch wait in ScanGatewaySubnets relies on that count.
			probesCompleted++;
		}

		public static bool ConnectToTarget(string testDeviceStr)
		{
			SerialPort serialPort = null;

			TcpClient tcpClient = null;

			BluetoothLEDevice bluetoothLEDevice = null;

			GattDeviceService gattDeviceService = null;

			GattCharacteristic gattCharacteristic = null;

			GattCharacteristic gattCharacteristic2 = null;

			string text = "";

			string empty = "";

			// Read once, before any connection attempt. It is the first input to the seed hash.
			string receiveCommand = AppSettings.RegistrationCode();

			bool flag = false;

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

					GattDeviceServicesResult result = bluetoothLEDevice.GetGattServicesForUuidAsync(Guid.Parse(AppSettings.SecondaryName), BluetoothCacheMode.Uncached).AsTask().GetAwaiter().GetResult();

					if (result.Status == GattCommunicationStatus.Success)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(4400), 0);

						gattDeviceService = result.Services[0];

						GattCharacteristicsResult result2 = gattDeviceService.GetCharacteristicsAsync().AsTask().GetAwaiter().GetResult();

						if (result2.Status == GattCommunicationStatus.Success)
						{
							foreach (GattCharacteristic gattCharacteristic3 in result2.Characteristics)
							{
								if (gattCharacteristic3.Uuid == Guid.Parse(AppSettings.TertiaryName))
								{
									gattCharacteristic = gattCharacteristic3;
								}

								if (gattCharacteristic3.Uuid == Guid.Parse(AppSettings.QuaternaryName))
								{
									gattCharacteristic2 = gattCharacteristic3;
								}
							}
						}

						if (gattCharacteristic2 == null || gattCharacteristic == null)
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(4404), 0);
						}
						else
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(4408), 0);
						}

						gattCharacteristic.WriteClientCharacteristicConfigurationDescriptorWithResultAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify).AsTask();

						gattCharacteristic.ValueChanged += (sender, args) => { lock (notifyBuffer) { notifyBuffer.Append(Encoding.ASCII.GetString(args.CharacteristicValue.ToArray())); } };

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

					Thread.Sleep(5);

					try
					{
						serialPort.ReadExisting();
					}
					catch (Exception)
					{
					}
				}

				// The secondary and tertiary probes read until either of two terminators arrives.
				// The other probes read until the usual terminator and then send the identity
				// query.
				if (testDeviceStr == SecondaryProbe || testDeviceStr == TertiaryProbe)
				{
					SendLine(serialPort, tcpClient, gattCharacteristic2, string.Concat(FeatureFlags.GetString2(4668), testDeviceStr));

					text = ReadPromptResponse(serialPort, tcpClient);
				}
				else
				{
					SendLine(serialPort, tcpClient, gattCharacteristic2, string.Concat(FeatureFlags.GetString2(4668), testDeviceStr));

					text = ReadResponse(serialPort, tcpClient, gattCharacteristic);

					empty = SendAndReceive(serialPort, tcpClient, gattCharacteristic2, gattCharacteristic, FeatureFlags.GetString2(4376));
				}
			}
			catch (Exception ex4)
			{
				TraceLogger.AppendLog(ex4.Message, 1);

				TraceLogger.AppendLog(FeatureFlags.GetString2(4320), 1);

				flag = true;
			}
			finally
			{
				if (tcpClient != null && tcpClient.Connected)
				{
					try
					{
						tcpClient.Close();
					}
					catch (Exception ex5)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1392), ex5.Message), 1);
					}
				}

				if (serialPort != null && serialPort.IsOpen)
				{
					try
					{
						serialPort.Close();

						TraceLogger.AppendLog(FeatureFlags.GetString2(128), 1);
					}
					catch (Exception ex6)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex6.Message), 1);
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
						catch (Exception ex7)
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1400), ex7.Message), 1);
						}
					}

					try
					{
						bluetoothLEDevice.Dispose();

						TraceLogger.AppendLog(FeatureFlags.GetString2(1404), 0);
					}
					catch (Exception ex8)
					{
						TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1408), ex8.Message), 1);
					}
				}
			}

			// If the first attempt threw, the whole connect sequence runs once more after 2.8
			// seconds. The method returns false only when both attempts fail.
			if (flag)
			{
				Thread.Sleep(2800);

				flag = false;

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

						GattDeviceServicesResult result4 = bluetoothLEDevice.GetGattServicesForUuidAsync(Guid.Parse(AppSettings.SecondaryName), BluetoothCacheMode.Uncached).AsTask().GetAwaiter().GetResult();

						if (result4.Status == GattCommunicationStatus.Success)
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(4400), 0);

							gattDeviceService = result4.Services[0];

							GattCharacteristicsResult result5 = gattDeviceService.GetCharacteristicsAsync().AsTask().GetAwaiter().GetResult();

							if (result5.Status == GattCommunicationStatus.Success)
							{
								foreach (GattCharacteristic gattCharacteristic3 in result5.Characteristics)
								{
									if (gattCharacteristic3.Uuid == Guid.Parse(AppSettings.TertiaryName))
									{
										gattCharacteristic = gattCharacteristic3;
									}

									if (gattCharacteristic3.Uuid == Guid.Parse(AppSettings.QuaternaryName))
									{
										gattCharacteristic2 = gattCharacteristic3;
									}
								}
							}

							if (gattCharacteristic2 == null || gattCharacteristic == null)
							{
								TraceLogger.AppendLog(FeatureFlags.GetString2(4404), 0);
							}
							else
							{
								TraceLogger.AppendLog(FeatureFlags.GetString2(4408), 0);
							}

							gattCharacteristic.WriteClientCharacteristicConfigurationDescriptorWithResultAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify).AsTask();

							gattCharacteristic.ValueChanged += (sender, args) => { lock (notifyBuffer) { notifyBuffer.Append(Encoding.ASCII.GetString(args.CharacteristicValue.ToArray())); } };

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
						SendLine(serialPort, tcpClient, gattCharacteristic2, string.Concat(FeatureFlags.GetString2(4668), testDeviceStr));

						text = ReadPromptResponse(serialPort, tcpClient);
					}
					else
					{
						SendLine(serialPort, tcpClient, gattCharacteristic2, string.Concat(FeatureFlags.GetString2(4668), testDeviceStr));

						text = ReadResponse(serialPort, tcpClient, gattCharacteristic);

						empty = SendAndReceive(serialPort, tcpClient, gattCharacteristic2, gattCharacteristic, FeatureFlags.GetString2(4376));
					}
				}
				catch (Exception ex10)
				{
					TraceLogger.AppendLog(ex10.Message, 1);

					TraceLogger.AppendLog(FeatureFlags.GetString2(4320), 1);

					flag = true;
				}
				finally
				{
					if (tcpClient != null && tcpClient.Connected)
					{
						try
						{
							tcpClient.Close();
						}
						catch (Exception ex11)
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1392), ex11.Message), 1);
						}
					}

					if (serialPort != null && serialPort.IsOpen)
					{
						try
						{
							serialPort.Close();

							TraceLogger.AppendLog(FeatureFlags.GetString2(128), 1);
						}
						catch (Exception ex12)
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(132), ex12.Message), 1);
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
							catch (Exception ex13)
							{
								TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1400), ex13.Message), 1);
							}
						}

						try
						{
							bluetoothLEDevice.Dispose();

							TraceLogger.AppendLog(FeatureFlags.GetString2(1404), 0);
						}
						catch (Exception ex14)
						{
							TraceLogger.AppendLog(string.Concat(FeatureFlags.GetString2(1408), ex14.Message), 1);
						}
					}
				}
			}

			if (flag)
			{
				return false;
			}

			int num = 0;

			int num2 = 0;

			string text2 = "";

			string[] array = new string[7]
			{
				FeatureFlags.GetString2(4676),
				FeatureFlags.GetString2(4680),
				FeatureFlags.GetString2(4684),
				FeatureFlags.GetString2(4688),
				FeatureFlags.GetString2(4692),
				FeatureFlags.GetString2(4696),
				FeatureFlags.GetString2(4700)
			};

			// The reply is split at '\r'. Text after the last '\r' is ignored, and a reply of 5
			// characters or fewer leaves all seven slots holding their prefixes.
			if (text.Length > 5)
			{
				while (text.IndexOf('\r', num) > -1)
				{
					num2 = text.IndexOf('\r', num);

					// A '\r' at index 0 produces no line. The reply's first segment is parsed only
					// when it is not empty.
					if (num2 > 0)
					{
						text2 = text.Substring(num, num2 - num).Trim(trimChars);

						for (int i = 0; i < array.Length; i++)
						{
							// A line fills the first slot whose current value it starts with. Once
							// filled, a slot compares against its new value rather than the
							// original prefix.
							if (text2.StartsWith(array[i]))
							{
								array[i] = text2.Substring(array[i].Length);

								break;
							}
						}
					}

					num = num2 + 1;
				}

				for (int i = 0; i < array.Length; i++)
				{
					TraceLogger.AppendLog(array[i], 1);
				}
			}

			// When no line matched slot 2, the product name is the prefix string itself, not an
			// empty string.
			TraceLogger.ProductName = array[2];

			// Removes the echoed query and the reply terminator, so that only the adapter's
			// identity text goes into the hashes and into ShortName.
			empty = empty.Replace(FeatureFlags.GetString2(4376), "").Replace(FeatureFlags.GetString2(496), "");

			empty = empty.Trim(trimChars);

			// The secondary and tertiary probes never send the identity query. For them the
			// identity is a fixed prefix plus the product name parsed from the first reply.
			if (testDeviceStr == SecondaryProbe || testDeviceStr == TertiaryProbe)
			{
				empty = string.Concat(FeatureFlags.GetString2(4704), TraceLogger.ProductName);
			}

			// The seed is built from up to three hex hashes, always in this order: the address,
			// then the primary id, then the secondary id. Changing the order or any separator
			// changes every derived key.
			string text3 = string.Concat(receiveCommand, FeatureFlags.GetString2(3320), empty);

			string software_id_hex = EcuScanUtilities.HashAsciiText(text3);

			text3 = string.Concat(AppSettings.PrimaryId(), FeatureFlags.GetString2(3320), empty);

			// The primary id's hash is added only when the id plus the separator is longer than 11
			// characters. A shorter or empty id adds nothing.
			if (text3.Length > empty.Length + 11)
			{
				software_id_hex += EcuScanUtilities.HashAsciiText(text3);
			}

			text3 = string.Concat(AppSettings.SecondaryId(), FeatureFlags.GetString2(3320), empty);

			// The same rule as above applies with a threshold of 13 characters for the secondary
			// id.
			if (text3.Length > empty.Length + 13)
			{
				software_id_hex += EcuScanUtilities.HashAsciiText(text3);
			}

			// The concatenated hex hashes become the raw seed bytes. Its length therefore varies
			// between one and three hashes, depending on which ids passed their length checks.
			TraceLogger.SeedCopy = EcuScanUtilities.HexToBytes(software_id_hex);

			// The 2-second pause is skipped only when the seventh parsed field contains the probe
			// string.
			if (!array[6].Contains(testDeviceStr))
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
					string text = (string)mo.GetPropertyValue(FeatureFlags.GetString2(4712));

					string text2 = (string)mo.GetPropertyValue(FeatureFlags.GetString2(4716));

					// A device matches when either property contains both strings. Checking one
					// string alone is not enough.
					if (text.Contains(FeatureFlags.GetString2(4720)) && text.Contains(FeatureFlags.GetString2(4724)))
					{
						result = true;

						break;
					}

					if (text2.Contains(FeatureFlags.GetString2(4720)) && text2.Contains(FeatureFlags.GetString2(4724)))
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
						string text = (string)managementObjectEnumerator.Current.GetPropertyValue(FeatureFlags.GetString2(4732));

						string text3 = text.Substring(text.LastIndexOf(FeatureFlags.GetString2(4736))).Replace(FeatureFlags.GetString2(4740), string.Empty).Replace(FeatureFlags.GetString2(4588), string.Empty);

						// Searches downward from 500, so the highest number present wins. A name
						// ending in the prefix followed by 12 also contains the prefix followed by
						// 1, and 12 is found first. Numbers above 500 are never found.
						for (int num = 500; num > 0; num--)
						{
							if (text3.Contains(FeatureFlags.GetString2(4744) + num.ToString()))
							{
								result = FeatureFlags.GetString2(4744) + num.ToString();

								break;
							}
						}

						// Only the first WMI result is examined, whether or not it held a port
						// number.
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

		private static string[] FindLinkedPortNames()
		{
			List<string> list = new List<string>();

			try
			{
				ManagementObjectCollection managementObjectCollection;

				ManagementObjectCollection managementObjectCollection2;

				using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(FeatureFlags.GetString2(4748)))
				{
					managementObjectCollection = managementObjectSearcher.Get();
				}

				using (ManagementObjectSearcher managementObjectSearcher2 = new ManagementObjectSearcher(FeatureFlags.GetString2(4752)))
				{
					managementObjectCollection2 = managementObjectSearcher2.Get();
				}

				foreach (ManagementBaseObject managementBaseObject in managementObjectCollection)
				{
					string text = (string)managementBaseObject.GetPropertyValue(FeatureFlags.GetString2(4712));

					// Takes the text that starts 16 characters after the start of this marker. An
					// id shorter than 6 characters is skipped.
					string text2 = text.Substring(text.IndexOf(FeatureFlags.GetString2(4756)) + 16);

					TraceLogger.AppendLog(FeatureFlags.GetString2(4760) + text, 0);

					TraceLogger.AppendLog(FeatureFlags.GetString2(4760) + text2, 0);

					if (text2.Length >= 6)
					{
						using (ManagementObjectCollection.ManagementObjectEnumerator managementObjectEnumerator2 = managementObjectCollection2.GetEnumerator())
						{
							while (managementObjectEnumerator2.MoveNext())
							{
								ManagementBaseObject managementBaseObject2 = managementObjectEnumerator2.Current;

								string text3 = (string)managementBaseObject2.GetPropertyValue(FeatureFlags.GetString2(4712));

								TraceLogger.AppendLog(FeatureFlags.GetString2(4764) + text3, 0);

								// Only the first device whose property contains the id is used,
								// and it adds at most one port name.
								if (text3.Contains(text2))
								{
									string text4 = (string)managementBaseObject2.GetPropertyValue(FeatureFlags.GetString2(4732));

									string text5 = text4.Substring(text4.LastIndexOf(FeatureFlags.GetString2(4736))).Replace(FeatureFlags.GetString2(4740), string.Empty).Replace(FeatureFlags.GetString2(4588), string.Empty);

									TraceLogger.AppendLog(FeatureFlags.GetString2(4768) + text5, 0);

									for (int num = 500; num > 0; num--)
									{
										if (text5.Contains(FeatureFlags.GetString2(4744) + num.ToString()))
										{
											list.Add(FeatureFlags.GetString2(4744) + num.ToString());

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

				managementObjectCollection2.Dispose();
			}
			catch (Exception)
			{
			}

			return list.ToArray();
		}

		public static string SelectFirstPort()
		{
			string text = FindDevicePortName();

			// Slots 0 to 3 are reset only when a port was found. With no port, the saved slots are
			// left as they were.
			if (text.Length > 0)
			{
				AppSettings.SetChannelNumber(0, 16);

				AppSettings.SetChannelNumber(1, 13);

				AppSettings.SetChannelNumber(2, 0);

				AppSettings.SetChannelNumber(3, 0);

				AppSettings.SetChannelLabel(0, text);

				AppSettings.SetChannelBaudRate(0, 115200);

				AppSettings.SetChannelLabel(1, FeatureFlags.GetString2(4772));
			}

			return text;
		}

		public static List<byte> BuildFramedPacket(List<string> teleg)
		{
			// A new random key is made for every packet, so two packets with the same commands
			// never produce the same bytes.
			byte[] array = CreateRandomKey();

			List<byte> list = new List<byte>();

			// This placeholder byte is replaced by the checksum later. It must be zero while the
			// sum is taken, or it would count toward its own value.
			list.Add(0);

			list.Add(205);

			list.Add(2);

			list.Add(0);

			// Each string is written as ASCII followed by a single zero byte. A string that itself
			// contains a zero character would split into two fields on the receiving side.
			for (int i = 0; i < teleg.Count; i++)
			{
				list.AddRange(Encoding.ASCII.GetBytes(teleg[i]));

				list.Add(0);
			}

			TraceLogger.AppendLog(FeatureFlags.GetString2(4776) + list.Count.ToString(), 0);

			// Pads with zeros to exactly 1984 bytes when the content is shorter. A longer packet
			// is left at its own length, so the output is 64 + 1984 = 2048 bytes only in the usual
			// case.
			while (list.Count < 1984)
			{
				list.Add(0);
			}

			// The first byte was left as 0, so this wrapping 8-bit sum covers only the header and
			// body. For example, header 0,205,2,0 plus the string "A" and its terminator sums to
			// 0+205+2+0+65+0 = 272, which is stored as 272 - 256 = 16.
			byte b = 0;

			for (int j = 0; j < list.Count; j++)
			{
				b = (byte)(b + list[j]);
			}

			// The checksum is written over the placeholder before encryption, so it is encrypted
			// along with the rest of the frame.
			list[0] = b;

			byte[] buf = list.ToArray();

			EcuScanUtilities.ApplyRc4Cipher(ref buf, array);

			list.Clear();

			// The output is the 64-byte key in the clear followed by the encrypted frame. Whoever
			// reads it must take the first 64 bytes as the key.
			list.AddRange(array);

			list.AddRange(buf);

			return list;
		}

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

		private static byte[] CreateRandomKey()
		{
			byte[] array = new byte[64];

			using (RandomNumberGenerator random = RandomNumberGenerator.Create())
			{
				random.GetBytes(array);
			}

			return array;
		}

		private static string[] ListCandidatePorts()
		{
			List<string> list = new List<string>();

			List<string> list2 = new List<string>();

			try
			{
				ManagementObjectCollection managementObjectCollection;

				using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(FeatureFlags.GetString2(4808)))
				{
					managementObjectCollection = managementObjectSearcher.Get();
				}

				foreach (ManagementBaseObject mo in managementObjectCollection)
				{
					string text = (string)mo.GetPropertyValue(FeatureFlags.GetString2(4732));

					string text2 = text.Substring(text.LastIndexOf(FeatureFlags.GetString2(4736))).Replace(FeatureFlags.GetString2(4740), string.Empty).Replace(FeatureFlags.GetString2(4588), string.Empty);

					string text3 = (string)mo.GetPropertyValue(FeatureFlags.GetString2(4716));

					TraceLogger.AppendLog(FeatureFlags.GetString2(4812) + text + FeatureFlags.GetString2(4368) + text3, 0);

					// Devices that match on the first test go into a separate list, which is
					// appended after all the others. They are therefore always tried last.
					bool flag = text.Contains(FeatureFlags.GetString2(4816)) || text3.Contains(FeatureFlags.GetString2(4820));

					bool flag2 = text3.Contains(FeatureFlags.GetString2(4824)) && text3.Contains(FeatureFlags.GetString2(4828));

					bool flag3 = text3.Contains(FeatureFlags.GetString2(4832)) && text3.Contains(FeatureFlags.GetString2(4836));

					bool flag4 = text3.Contains(FeatureFlags.GetString2(4840)) && text3.Contains(FeatureFlags.GetString2(4844));

					bool flag5 = text3.Contains(FeatureFlags.GetString2(4848)) && text3.Contains(FeatureFlags.GetString2(4852));

					bool flag6 = text3.Contains(FeatureFlags.GetString2(4856)) && text3.Contains(FeatureFlags.GetString2(4860));

					if (flag || flag2 || flag3 || flag4 || flag5 || flag6)
					{
						for (int num = 500; num > 0; num--)
						{
							if (text2.Contains(FeatureFlags.GetString2(4744) + num.ToString()))
							{
								TraceLogger.AppendLog(FeatureFlags.GetString2(4864), 0);

								if (flag)
								{
									list2.Add(FeatureFlags.GetString2(4868) + num.ToString());

									break;
								}

								list.Add(FeatureFlags.GetString2(4872) + num.ToString());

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

			list.AddRange(list2);

			return list.ToArray();
		}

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

			// Sends the text one character at a time, followed by the port's NewLine. TCP and
			// Bluetooth writes go through their own helpers with their own terminators.
			for (int i = 0; i < s.Length; i++)
			{
				sp.Write(s.Substring(i, 1));
			}

			sp.Write(sp.NewLine);
		}

		private static string SendAndReceive(SerialPort sp, TcpClient tcp, GattCharacteristic gattC_send, GattCharacteristic gattC_receive, string s)
		{
			SendLine(sp, tcp, gattC_send, s);

			string text = ReadResponse(sp, tcp, gattC_receive);

			// A reply without this marker is only logged. The caller still receives it and decides
			// for itself.
			if (!text.Contains(FeatureFlags.GetString2(484)))
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(488) + s + FeatureFlags.GetString2(492), 0);
			}

			return text;
		}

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

			string text = "";

			// Loops until the terminator arrives. The only limit is the port's ReadTimeout, which
			// throws, so a silent device never returns a partial reply from here.
			while (!text.EndsWith(FeatureFlags.GetString2(496)))
			{
				// Each byte becomes a char with the same code, so non-ASCII bytes pass through
				// unchanged rather than being decoded.
				text += ((char)sp.ReadByte()).ToString();
			}

			TraceLogger.AppendLog(FeatureFlags.GetString2(500) + text, 0);

			return text;
		}

		private static string ReadPromptResponse(SerialPort sp, TcpClient tcp)
		{
			if (tcp != null)
			{
				return ReadTcpPromptResponse(tcp);
			}

			string text = "";

			while (!text.EndsWith(FeatureFlags.GetString2(496)) && !text.EndsWith(FeatureFlags.GetString2(4880)))
			{
				text += ((char)sp.ReadByte()).ToString();
			}

			TraceLogger.AppendLog(FeatureFlags.GetString2(500) + text, 0);

			return text;
		}

		private static void SendTcp(TcpClient tcp, string sendbuf)
		{
			TraceLogger.AppendLog(FeatureFlags.GetString2(4884) + sendbuf, 0);

			// TCP commands end with this terminator rather than the NewLine used for serial and
			// Bluetooth, and are sent one byte per Send call.
			byte[] bytes = Encoding.ASCII.GetBytes(sendbuf + FeatureFlags.GetString2(168));

			byte[] buffer = new byte[1];

			for (int i = 0; i < bytes.Length; i++)
			{
				buffer[0] = bytes[i];

				tcp.Client.Send(buffer);
			}
		}

		private static void SendGatt(GattCharacteristic gattC, string command)
		{
			TraceLogger.AppendLog(FeatureFlags.GetString2(4888) + command, 0);

			byte[] data = Encoding.ASCII.GetBytes(command + FeatureFlags.GetString2(1000));

			// Notifications left over from an earlier exchange are logged and then discarded, so
			// they never appear at the start of this command's reply.
			if (notifyBuffer.Length > 0)
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(4892) + notifyBuffer.ToString() + FeatureFlags.GetString2(4896), 0);
			}

			notifyBuffer.Clear();

			gattC.WriteValueWithResultAsync(data.AsBuffer()).AsTask().GetAwaiter().GetResult();
		}

		private static string ReadTcpResponse(TcpClient tcp)
		{
			string text = "";

			int num = 0;

			// Waits 3.5 seconds for the first byte. After that, each byte restarts a 2.5-second
			// idle limit. On timeout the partial text is returned, with no exception.
			long num2 = TraceLogger.ElapsedMillis() + 3500;

			while (!text.EndsWith(FeatureFlags.GetString2(496)) && num2 > TraceLogger.ElapsedMillis())
			{
				if (tcp.Client.Available > 0)
				{
					num = tcp.GetStream().ReadByte();

					if (num != -1)
					{
						text += ((char)num).ToString();
					}

					num2 = TraceLogger.ElapsedMillis() + 2500;
				}
				else
				{
					Thread.Sleep(5);
				}
			}

			TraceLogger.AppendLog(FeatureFlags.GetString2(4900) + text, 0);

			return text;
		}

		private static string ReadGattResponse(GattCharacteristic gattC)
		{
			string text = "";

			long num = TraceLogger.ElapsedMillis() + 3500;

			// Same timing as the TCP reader. The reply is also capped at 6000 characters, so a
			// stream of notifications without the terminator cannot grow it without limit.
			while (!text.EndsWith(FeatureFlags.GetString2(496)) && num > TraceLogger.ElapsedMillis() && text.Length < 6000)
			{
				if (notifyBuffer.Length > 0)
				{
					// Takes one character at a time from the shared buffer that the ValueChanged
					// handlers fill on another thread.
					lock (notifyBuffer)
					{
						text += notifyBuffer[0].ToString();

						notifyBuffer.Remove(0, 1);
					}

					num = TraceLogger.ElapsedMillis() + 2500;
				}
				else
				{
					Thread.Sleep(5);
				}
			}

			TraceLogger.AppendLog(FeatureFlags.GetString2(4904) + text, 0);

			return text;
		}

		private static string ReadTcpPromptResponse(TcpClient tcp)
		{
			string text = "";

			int num = 0;

			long num2 = TraceLogger.ElapsedMillis() + 3500;

			// Stops at either terminator, matching ReadPromptResponse for serial.
			while (!text.EndsWith(FeatureFlags.GetString2(496)) && !text.EndsWith(FeatureFlags.GetString2(4880)) && num2 > TraceLogger.ElapsedMillis())
			{
				if (tcp.Client.Available > 0)
				{
					num = tcp.GetStream().ReadByte();

					if (num != -1)
					{
						text += ((char)num).ToString();
					}

					num2 = TraceLogger.ElapsedMillis() + 2500;
				}
				else
				{
					Thread.Sleep(5);
				}
			}

			TraceLogger.AppendLog(FeatureFlags.GetString2(4900) + text, 0);

			return text;
		}
	}
}
