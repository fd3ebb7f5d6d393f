/*
 * Runs a command session with an adapter over a TCP socket, a BLE device or a serial port.
 * RunSession opens the link, or, when TraceLogger.IsReady, starts reading from stored lines
 * instead. It then starts the reader and watchdog threads, fills ReplyCommands from actuator
 * frames, and either marks the session connected or disconnects. ReadLoop passes each line to
 * ParseResponseLine, which updates Parameters and ActuatorCommands whose ResponsePrefix starts the
 * line. WriteEntry merges new bits into an actuator's frames and sends them while ReadLoop is
 * paused. Each main method first checks a FeatureFlags number and may return without doing any
 * work.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Protocol2;
using Sessions2;
using Localization;
using App;
using App.Diagnostics;
using Preferences;
using Resources2;
using EcuDiagnostics.Support;
using App.Diagnostics2;

namespace Comms
{
	/// <summary>
	/// Base for a diagnostic session over TCP, BLE or serial; subclasses supply OpenConnection.
	/// ReadLoop and WriteEntry share the link, taking turns through isWriting and IsBusy.
	/// </summary>
	public abstract class CommandSession : Core.SessionBase
	{
		protected string DeviceModel;

		protected string FirmwareVersion;

		protected string SerialNumber;

		protected string HardwareRevision;

		protected string UserName;

		protected string Password;

		protected string HostAddress;

		protected string PortName;

		protected string BaudRateText;

		protected string TimeoutText;

		protected string ChannelName;

		protected string ProtocolVersion;

		protected string OperatorId;

		protected string SiteCode;

		protected string GatewayAddress;

		protected string StatusMessage;

		protected string ErrorMessage;

		/// <summary>
		/// Lines that ReadLoop replays in order, wrapping back to the first, when
		/// TraceLogger.IsReady. ReadLoop indexes this array directly, so it must be set and
		/// non-empty before that mode starts.
		/// </summary>
		private string[] demoLines;

		/// <summary>
		/// Used to strip line endings from every line that ReadLoop reads or replays.
		/// </summary>
		private char[] lineTrimChars = new char[2] { '\r', '\n' };

		private char[] responseTrimChars = new char[5] { '\r', '\n', ' ', '>', '.' };

		/// <summary>
		/// Set by WriteEntry while it owns the link. While it is true, ReadLoop stops reading and
		/// keeps setting IsBusy to false, and WriteEntry waits for that.
		/// </summary>
		private bool isWriting = false;

		/// <summary>
		/// RunSession calls this only when TraceLogger.IsReady is false. Anything it throws reaches
		/// RunSession's catch, which then disconnects.
		/// </summary>
		protected abstract void OpenConnection();

		/// <summary>
		/// Does work only when TraceLogger.IsReady. It starts ReadLoop at the highest priority and
		/// raises OnConnected, then throws with message 164. RunSession's catch does not log that
		/// message at level 2. The Disconnect it then calls returns early under IsReady unless
		/// forced, so the reader keeps running.
		/// </summary>
		protected void RestartReader()
		{
			if (TraceLogger.IsReady)
			{
				StopRequested = false;
				IsConnected = true;
				new Thread(ReadLoop)
				{
					Priority = ThreadPriority.Highest
				}.Start();
				OnConnected();
				throw new Exception(FeatureFlags.GetString2(164));
			}
		}

		/// <summary>
		/// Runs in this order: wait for the dirty check, open the link, start the threads, fill
		/// values, then run the connect checks. Each failure is an exception with a known message,
		/// and the catch turns it into LastError and a Disconnect call.
		/// </summary>
		public override void RunSession()
		{
			if (FeatureFlags.IsEnabled(532))
			{
				return;
			}
			try
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(1292), 0);
				TraceLogger.AppendLog(FeatureFlags.GetString2(1380), 0);
				// With State 0, checks IsDirty five times 100 ms apart, about 500 ms in all, and
				// aborts with message 144 as soon as it is set.
				if ((int)State == 0)
				{
					for (int j = 0; j < 5; j++)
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
					RestartReader();
				}
				else
				{
					OpenConnection();
				}
				// Checked again because opening the link can take long enough for the flag to
				// change.
				if (TraceLogger.IsDirty)
				{
					throw new Exception(FeatureFlags.GetString2(144));
				}
				// Only State 0 gets the watchdog and reader threads here. The IsReady path never
				// reaches this line, because RestartReader has already thrown.
				if ((int)State == 0)
				{
					Thread watchdogThread = new Thread(WatchdogLoop);
					StopRequested = false;
					watchdogThread.Start();
					Thread readerThread = new Thread(ReadLoop);
					readerThread.Start();
				}
				// Keyed by the request's hex, so each distinct request is looked up once and
				// entries sharing it reuse the same bytes. The stored bytes hold the data from
				// index 2, so the start is offset by 2 as in ParseResponse.
				SortedList<string, byte[]> cache = new SortedList<string, byte[]>();
				for (int i = 0; i < ReplyCommands.Count; i++)
				{
					CommandEntry entry = ReplyCommands[i];
					if (cache.ContainsKey(EcuScanUtilities.BytesToHex(entry.Frames[0])))
					{
						byte[] value = cache[EcuScanUtilities.BytesToHex(entry.Frames[0])];
						entry.SetValue(ExtractField(value, entry.Format, entry.Offset + 2, entry.Length, entry.Labels, entry.Unit));
					}
					else
					{
						byte[] data = FindMatchingEntry(entry.Frames[0]);
						entry.SetValue(ExtractField(data, entry.Format, entry.Offset + 2, entry.Length, entry.Labels, entry.Unit));
						cache.Add(EcuScanUtilities.BytesToHex(entry.Frames[0]), data);
					}
					// The entry with Id 10455 also sets EcuIdentifier from the value just stored.
					if (entry.Id == 10455)
					{
						EcuIdentifier = entry.GetValue();
						TraceLogger.AppendLog(FeatureFlags.GetString2(276) + entry.GetValue(), 0);
					}
				}
				// Any non-zero State disconnects after the values are filled, without ever setting
				// IsConnected.
				if ((int)State != 0)
				{
					Disconnect(false);
				}
				else
				{
					if (TraceLogger.IsTraceEnabled && AppSettings.RegistrationCode().ToUpper().StartsWith(FeatureFlags.GetString2(1384)))
					{
						LastError = FeatureFlags.GetString2(1316);
						Disconnect(false);
					}
					else
					{
						// Trace is turned off when the registration code starts with the serial
						// number, or when Indices[4] is 4. Message 1312 is logged only when one of
						// these turned it off.
						if (TraceState.IsEnabled && TraceLogger.IsTraceEnabled && TraceState.Score == 0)
						{
							bool traceDisabled = true;
							if (AppSettings.RegistrationCode().StartsWith(AppSettings.SerialNumber()))
							{
								TraceLogger.IsTraceEnabled = false;
							}
							else
							{
								if (AppSettings.Indices[4] == 4)
								{
									TraceLogger.IsTraceEnabled = false;
								}
								else
								{
									traceDisabled = false;
								}
							}
							if (traceDisabled)
							{
								TraceLogger.AppendLog(FeatureFlags.GetString2(1312), 0);
							}
						}
						// This is the only path in RunSession that marks the session connected.
						IsConnected = true;
						OnConnected();
					}
				}
			}
			catch (Exception ex)
			{
				// Message 144 becomes a localized LastError. Messages 268 and 164 are not logged
				// as errors. showError is false only for 268, and force is true only for 144.
				if (ex.Message == FeatureFlags.GetString2(144))
				{
					LastError = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
				}
				if (ex.Message != FeatureFlags.GetString2(268) && ex.Message != FeatureFlags.GetString2(164))
				{
					TraceLogger.AppendLog(ex.Message, 2);
				}
				TraceLogger.AppendLog(FeatureFlags.GetString2(284), 1);
				Disconnect(ex.Message != FeatureFlags.GetString2(268), ex.Message == FeatureFlags.GetString2(144));
			}
		}

		/// <summary>
		/// Does nothing unless flag 536 is on. A second call returns at once because StopRequested
		/// is already set.
		/// </summary>
		public override void Disconnect(bool showError, bool force)
		{
			if (FeatureFlags.IsEnabled(536))
			{
				if (StopRequested)
				{
					return;
				}
				TraceLogger.AppendLog(FeatureFlags.GetString2(288) + (showError ? FeatureFlags.GetString2(292) : ""), 1);
				// Under TraceLogger.IsReady an unforced call only logs, so the session stays up.
				if (TraceLogger.IsReady && !force)
				{
					return;
				}
				// StopRequested is set before the links close, so ReadLoop and WatchdogLoop leave
				// their loops. The 500 ms sleep gives them time to do so.
				StopRequested = true;
				IsConnected = false;
				Thread.Sleep(500);
				if (TcpSocket != null && TcpSocket.Connected)
				{
					// A failed final command is ignored so that the close below still runs.
					try
					{
						SendCommand(FeatureFlags.GetString2(1388));
					}
					catch (Exception)
					{
					}
					try
					{
						TcpSocket.Close();
						TcpSocket = null;
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(1392) + ex.Message, 1);
					}
				}
				if (BleDevice != null)
				{
					if (BleService != null)
					{
						try
						{
							SendCommand(FeatureFlags.GetString2(1388));
						}
						catch (Exception)
						{
						}
						try
						{
							BleService.Session.Dispose();
							BleService.Dispose();
							BleService = null;
							TraceLogger.AppendLog(FeatureFlags.GetString2(1396), 0);
						}
						catch (Exception ex)
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(1400) + ex.Message, 1);
						}
					}
					try
					{
						BleDevice.Dispose();
						BleDevice = null;
						TraceLogger.AppendLog(FeatureFlags.GetString2(1404), 0);
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(1408) + ex.Message, 1);
					}
				}
				if (Port != null && Port.IsOpen)
				{
					try
					{
						// Short timeouts keep the final commands from blocking long on a port that
						// is not answering.
						Port.ReadTimeout = 100;
						Port.WriteTimeout = 200;
						// PortIndex 4 and 11 get their own final commands. Index 11 sends two
						// commands 50 ms apart.
						if (AppSettings.PortIndex() == 4)
						{
							SendCommand(FeatureFlags.GetString2(1412));
						}
						else if (AppSettings.PortIndex() == 11)
						{
							SendCommand(FeatureFlags.GetString2(1000));
							Thread.Sleep(50);
							SendCommand(FeatureFlags.GetString2(180));
						}
						else
						{
							SendCommand(FeatureFlags.GetString2(1388));
						}
					}
					catch (Exception)
					{
					}
					try
					{
						Port.Close();
						TraceLogger.AppendLog(FeatureFlags.GetString2(128), 1);
						Port = null;
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(132) + ex.Message, 1);
					}
				}
				TraceLogger.AppendLog(FeatureFlags.GetString2(136), 1);
				TraceLogger.AppendLog(FeatureFlags.GetString2(44), 1);
				OnDisconnected(force);
			}
		}

		/// <summary>
		/// Returns a new empty list on every call, so there are no stored records to read.
		/// </summary>
		public override List<Reading> ReadRecords()
		{
			return new List<Reading>();
		}

		public override void Reset()
		{
		}

		public override void ProcessResults(List<Reading> readings, List<CommandEntry> entries)
		{
		}

		/// <summary>
		/// Under TraceLogger.IsReady nothing is sent. It waits 3 s unless the format contains
		/// string 1068, then calls ReportResult with true only when the format contains string 376.
		/// Otherwise, only a format containing string 392 goes on to WriteEntry.
		/// </summary>
		protected override void ProcessItem(CommandEntry entry)
		{
			if (!FeatureFlags.IsEnabled(540))
			{
				return;
			}
			if (TraceLogger.IsReady)
			{
				if (!(entry.Format.Contains(FeatureFlags.GetString2(1068))))
				{
					Thread.Sleep(3000);
				}
				if (entry.Format.Contains(FeatureFlags.GetString2(376)))
				{
					ReportResult(true, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(384)) + FeatureFlags.GetString2(388));
				}
				else
				{
					ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
				}
			}
			else if (entry.Format.Contains(FeatureFlags.GetString2(392)))
			{
				WriteEntry(entry);
			}
			else
			{
				ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(416)), "");
			}
		}

		private void WriteEntry(CommandEntry entry)
		{
			if (FeatureFlags.IsEnabled(544))
			{
				return;
			}
			byte[] current = entry.Frames[0];

			// Frames[0] needs at least 4 bytes, that is the two leading bytes plus data, before
			// any merge is tried.
			if (current.Length < 4)
			{
				string detail = "";
				ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(416)), detail);
				return;
			}
			// Rebuilds Frames[1] from the latest values in Frames[0]. Byte j is in the field
			// when j-1 lies in [Start, Start+Length). There, bits set in the mask are cleared and
			// the new bits ORed in. With mask "0F", current 0x5A and new 0x03: 0x5A & 0xF0 | 0x03
			// = 0x53. Other bytes keep their current value, or 0 past its end.
			for (int j = 2; j < entry.Frames[1].Length; j++)
			{
				byte value = 0;
				if (current.Length > j)
				{
					value = current[j];
				}
				if (entry.Offset <= j - 1 && entry.Offset + entry.Length > j - 1)
				{
					byte newBits = entry.Frames[1][j];
					// Labels[0] must start with two hex digits. Otherwise byte.Parse throws out of
					// WriteEntry before isWriting is set.
					byte mask = byte.Parse(entry.Labels[0].Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
					mask ^= 0xFF;
					value &= mask;
					value |= newBits;
				}
				entry.Frames[1][j] = value;
				if (entry.Frames.Length > 2)
				{
					entry.Frames[2][j] = value;
				}
			}
			// ReadLoop sees this flag, stops reading and clears IsBusy. The wait is about 1000
			// × 1 ms before giving up.
			isWriting = true;
			for (int i = 1000; IsBusy && i > 0; i--)
			{
				Thread.Sleep(1);
			}
			// If ReadLoop is still busy after about 1 s, the flag is cleared and the write is
			// dropped without touching the link.
			if (IsBusy)
			{
				isWriting = false;
				string detail = "";
				ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(416)), detail);
				return;
			}
			string reply = "";
			try
			{
				// An empty line is written, then two adapter responses are read and discarded,
				// with failures ignored, before the frame is sent.
				WriteLine("");
				try
				{
					ReceiveAdapterResponse();
					ReceiveAdapterResponse();
				}
				catch (Exception)
				{
				}
				// The hex has string 44 removed. The header is the three characters from index 1
				// and the data runs from index 4. For example, "0123456789" gives header "123" and
				// data "456789".
				string hex = EcuScanUtilities.BytesToHex(entry.Frames[1]).Replace(FeatureFlags.GetString2(44), "");
				string header = hex.Substring(1, 3);
				string data = hex.Substring(4);
				// Only the reply to this command is checked at the end. The lines read after the
				// data are used just to wait.
				reply = SendCommand(FeatureFlags.GetString2(1416) + header);
			WriteLine(data);
			// Reads up to six lines, stopping at the first one that ends with string 496.
			string line = ReadLine();
			if (!line.EndsWith(FeatureFlags.GetString2(496)))
				line = ReadLine();
			if (!line.EndsWith(FeatureFlags.GetString2(496)))
				line = ReadLine();
			if (!line.EndsWith(FeatureFlags.GetString2(496)))
				line = ReadLine();
			if (!line.EndsWith(FeatureFlags.GetString2(496)))
				line = ReadLine();
			if (!line.EndsWith(FeatureFlags.GetString2(496)))
				line = ReadLine();
			// A third frame is sent the same way after writing string 1420. Its command reply
			// replaces the first one.
			if (entry.Frames.Length > 2)
			{
				WriteLine(FeatureFlags.GetString2(1420));
				line = ReadLine();
				if (!line.EndsWith(FeatureFlags.GetString2(496)))
					line = ReadLine();
				if (!line.EndsWith(FeatureFlags.GetString2(496)))
					line = ReadLine();
				if (!line.EndsWith(FeatureFlags.GetString2(496)))
					line = ReadLine();
				if (!line.EndsWith(FeatureFlags.GetString2(496)))
					line = ReadLine();
				if (!line.EndsWith(FeatureFlags.GetString2(496)))
					line = ReadLine();
				WriteLine("");
				try
				{
					ReceiveAdapterResponse();
					ReceiveAdapterResponse();
				}
				catch (Exception)
				{
				}
				string secondHex = EcuScanUtilities.BytesToHex(entry.Frames[2]).Replace(FeatureFlags.GetString2(44), "");
				header = secondHex.Substring(1, 3);
				data = secondHex.Substring(4);
				reply = SendCommand(FeatureFlags.GetString2(1416) + header);
				WriteLine(data);
				line = ReadLine();
				if (!line.EndsWith(FeatureFlags.GetString2(496)))
					line = ReadLine();
				if (!line.EndsWith(FeatureFlags.GetString2(496)))
					line = ReadLine();
				if (!line.EndsWith(FeatureFlags.GetString2(496)))
					line = ReadLine();
				if (!line.EndsWith(FeatureFlags.GetString2(496)))
					line = ReadLine();
				if (!line.EndsWith(FeatureFlags.GetString2(496)))
					line = ReadLine();
			}
			}
			catch (Exception)
			{
				// Any exception empties reply, so the check below treats the write as failed.
				reply = "";
			}
			// String 1420 is always written, and isWriting is cleared so that ReadLoop resumes,
			// whether the write succeeded or not.
			WriteLine(FeatureFlags.GetString2(1420));
			isWriting = false;
			// The result depends only on whether the last command reply contains string 484. That
			// path waits 500 ms before reporting.
			if (!reply.Contains(FeatureFlags.GetString2(484)))
			{
				string detail = FeatureFlags.GetString2(1424);
				ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(416)), detail);
			}
			else
			{
				Thread.Sleep(500);
				ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
			}
		}

		/// <summary>
		/// Format 1104 returns the whole matched frame as hex. Any other format is cut out of the
		/// frame with start shifted by 2, matching the stored layout. With no match the frame is
		/// empty, so for a non-negative start the result is "".
		/// </summary>
		public override string ParseResponse(byte[] request, string format, int start, int length, string[] factors, string unit)
		{
			byte[] data = FindMatchingEntry(request);
			if (format == FeatureFlags.GetString2(1104))
			{
				return EcuScanUtilities.BytesToHex(data);
			}
			return ExtractField(data, format, start + 2, length, factors, unit);
		}

		protected byte[] FindMatchingEntry(byte[] request)
		{
			try
			{
				byte[] match = new byte[0];
				// The array returned is the stored Frames[0] of the last matching entry.
				// ParseResponseLine keeps it refreshed. It is empty when none match.
				foreach (CommandEntry item in ActuatorCommands)
				{
					if (EcuScanUtilities.BytesToHex(item.Frames[0]) == EcuScanUtilities.BytesToHex(request))
					{
						try
						{
							match = item.Frames[0];
						}
						catch (Exception)
						{
						}
					}
				}
				return match;
			}
			catch (Exception)
			{
				return new byte[0];
			}
		}

		/// <summary>
		/// start is 1-based. Example: with 6 data bytes, start 3 and length 2, start becomes 2 and
		/// count 4 is capped to 2, so data[2] and data[3] are formatted. A field that runs past the
		/// end is shortened, and a start past the end gives "".
		/// </summary>
		public override string ExtractField(byte[] data, string format, int start, int length, string[] factors, string unit)
		{
			string result = "";
			byte[] field = null;
			if (!FeatureFlags.IsEnabled(548))
			{
				start--;
				if (data.Length <= start)
				{
					return result;
				}
				int count = data.Length - start;
				if (length < count)
				{
					count = length;
				}
				field = new byte[count];
			}
			for (int i = 0; i < field.Length; i++)
			{
				field[i] = data[i + start];
			}
			result = FormatValue(field, format, factors, unit);
			return result;
		}

		private void ParseResponseLine(string line)
		{
			if (!FeatureFlags.IsEnabled(552))
			{
				return;
			}
			// Lines shorter than 3 characters are ignored.
			if (line.Length < 3)
			{
				return;
			}
			foreach (CommandEntry item in Parameters)
			{
				if (StopRequested)
				{
					break;
				}
				if (!line.StartsWith(item.ResponsePrefix))
				{
					continue;
				}
				// The bytes after the prefix start at index 0, so Offset is passed unchanged.
				// RunSession adds 2 to Offset because Frames[0] holds the same bytes from index 2.
				// Both reach the same byte.
				byte[] reply = EcuScanUtilities.HexToBytes(line.Substring(item.ResponsePrefix.Length));
				string value = ExtractField(reply, item.Format, item.Offset, item.Length, item.Labels, item.Unit);
				// Entries whose name starts with string 1428 are decoded but keep their old value.
				if (!item.Name.StartsWith(FeatureFlags.GetString2(1428)))
				{
					item.SetValue(value);
				}
				// With TraceLogger enabled, once more than Retries + Threshold ms have passed, the
				// current record is closed, Retries moves to now, and Threshold is raised to at
				// least 50.
				if (TraceLogger.IsEnabled && TraceLogger.ElapsedMillis() > TraceLogger.Retries + TraceLogger.Threshold)
				{
					if (TraceLogger.Records.Count > 0)
					{
						TraceLogger.CurrentRecord().SetEndTime(TraceLogger.ElapsedMillis());
					}
					TraceLogger.Retries = TraceLogger.ElapsedMillis();
					if (TraceLogger.Threshold < 50)
					{
						TraceLogger.Threshold = 50;
					}
				}
				HasNewData = true;
				// When TraceLogger is not enabled, Threshold follows Mode, which is 50 here.
				TraceLogger.Mode = 50;
				if (!TraceLogger.IsEnabled)
				{
					TraceLogger.Threshold = TraceLogger.Mode;
				}
			}
			foreach (CommandEntry entry in ActuatorCommands)
			{
				if (StopRequested)
				{
					break;
				}
				// Actuators need a second frame for WriteEntry and at least 3 bytes in Frames[0]
				// before any reply bytes can be copied in.
				if (!line.StartsWith(entry.ResponsePrefix) || entry.Frames.Length < 2 || entry.Frames[0].Length < 3)
				{
					continue;
				}
				byte[] reply = EcuScanUtilities.HexToBytes(line.Substring(entry.ResponsePrefix.Length));
				// Copies the reply into Frames[0] from index 2, capped by its length, so a later
				// WriteEntry merges with the latest values.
				for (int k = 0; k < reply.Length && k + 2 < entry.Frames[0].Length; k++)
				{
					entry.Frames[0][k + 2] = reply[k];
				}
				entry.SetValue(ExtractField(reply, entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
			}
		}

		private void ReadLoop()
		{
			if (FeatureFlags.IsEnabled(556))
			{
				return;
			}
			TraceLogger.AppendLog(FeatureFlags.GetString2(504), 1);
			TraceLogger.Retries = TraceLogger.ElapsedMillis();
			int demoIndex = 0;
			string line;
			while (!StopRequested)
			{
				// Unless TraceLogger.IsReady, every pass checks that the link is still there.
				// IsTaggedCode selects TCP, IsRawCode selects BLE, and any other setting selects
				// the serial port. The thread ends when the link is missing.
				if (!TraceLogger.IsReady)
				{
					if (AppSettings.IsTaggedCode())
					{
						if (TcpSocket == null)
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(508), 1);
							return;
						}
					}
					else if (AppSettings.IsRawCode())
					{
						if (BleDevice == null || BleService == null)
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(508), 1);
							return;
						}
					}
					else if (Port == null || !Port.IsOpen)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(508), 1);
						return;
					}
				}
				if (!isWriting)
				{
					// IsBusy stays true while reading, which makes WriteEntry wait until this pass
					// finishes.
					IsBusy = true;
					if (TraceLogger.IsReady)
					{
						Thread.Sleep(2);
						line = demoLines[demoIndex];
						line = line.Trim(lineTrimChars);
						demoIndex++;
						if (demoIndex >= demoLines.Length)
						{
							demoIndex = 0;
						}
						ParseResponseLine(line);
						continue;
					}
					// If the read throws, line keeps this default, so the failure is handled like
					// a line starting with string 496.
					line = FeatureFlags.GetString2(496);
					try
					{
						line = ReadLine();
						if (!line.Contains(FeatureFlags.GetString2(1432)) && line.Length > 1)
						{
							// A good line resets ErrorCount. It grows only on consecutive read
							// failures, and the 11th disconnects.
							ErrorCount = 0;
						}
					}
					catch (Exception)
					{
						ErrorCount++;
						if (ErrorCount > 10)
						{
							Disconnect(false);
						}
					}
					line = line.Trim(lineTrimChars);
					// A line starting with string 496 is answered with an empty line, two drained
					// responses and string 1420. StopRequested is checked before each write.
					if (line.StartsWith(FeatureFlags.GetString2(496)))
					{
						if (StopRequested)
						{
							break;
						}
						WriteLine("");
						try
						{
							ReceiveAdapterResponse();
							ReceiveAdapterResponse();
						}
						catch (Exception)
						{
						}
						if (StopRequested)
						{
							break;
						}
						WriteLine(FeatureFlags.GetString2(1420));
					}
					// On PortIndex 4, 5 and 10 the first character of a line is dropped before
					// parsing.
					if (AppSettings.PortIndex() == 4 || AppSettings.PortIndex() == 5 || AppSettings.PortIndex() == 10)
					{
						if (line.Length > 1)
						{
							line = line.Substring(1);
						}
					}
					try
					{
						// A parse failure is logged and the loop goes on to the next line.
						ParseResponseLine(line);
					}
					catch (Exception)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(1436), 0);
					}
				}
				else
				{
					IsBusy = false;
				}
			}
			TraceLogger.AppendLog(FeatureFlags.GetString2(524), 1);
		}

		private void WatchdogLoop()
		{
			TraceLogger.AppendLog(FeatureFlags.GetString2(528), 1);
			// Only waits for StopRequested, checking every 200 ms, and logs when the session
			// starts and ends.
			while (!StopRequested)
			{
				Thread.Sleep(200);
			}
			TraceLogger.AppendLog(FeatureFlags.GetString2(544), 1);
		}
	}

}
