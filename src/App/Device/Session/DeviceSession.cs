/*
 * Runs a diagnostic session with one control module over a serial, TCP or BLE adapter, either live
 * or from canned replies when TraceLogger.IsReady is set. RunSession connects through
 * InitializeSession or RunHandshake, fills the reply commands and then either starts the
 * keep-alive and poll threads (state 0) or reads or clears faults and disconnects. Every adapter
 * exchange goes through SendCommand and Transmit, which hold IsBusy and update LastActivity. The
 * poll and keep-alive threads share those two values, so a keep-alive frame is only sent when no
 * command is in flight and the line has been idle. Fault reads turn bit flags in 4-byte replies
 * into Reading objects.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Core;
using Devices;
using Protocol2;
using Sessions2;
using Preferences;
using EcuDiagnostics.Support;
using App.Diagnostics2;
using Localization;
using Resources2;

namespace App.Device.Session
{
	/// <summary>
	/// Subclasses supply only the live connection step in InitializeSession. Querying, fault
	/// handling and the background loops are shared here and branch on ModuleID for the
	/// module-specific query, clear and timing variants.
	/// </summary>
	public abstract class DeviceSession : SessionBase
	{
		/// <summary>
		/// Called by RunSession in live mode, after the address is logged and before any reply
		/// commands are read. It must leave the adapter ready for SendCommand.
		/// </summary>
		protected abstract void InitializeSession();

		/// <summary>
		/// Simulated connect used instead of InitializeSession when TraceLogger.IsReady is set. It
		/// fills the reply commands from the first canned reply through ExtractField and never
		/// touches the adapter.
		/// </summary>
		protected void RunHandshake()
		{
			if (FeatureFlags.IsEnabled(912)) { }
			else if (TraceLogger.IsReady)
			{
				byte[][] cannedReplies = new byte[][]
				{
					new byte[]
					{
						1,
						2,
						151,
						50,
						48,
						9,
						37,
						0,
						96,
						101,
						103,
						103
					},
					new byte[]
					{
						11,
						244,
						170,
						80
					},
					new byte[]
					{
						11,
						244,
						255,
						0
					}
				};
				// Waits up to 20 × 100 ms = 2 s and aborts with message 144 as soon as IsDirty is
				// set, so RunSession's catch can report it.
				for (int i = 0; i < 20; i++)
				{
					if (TraceLogger.IsDirty)
					{
						throw new Exception(FeatureFlags.GetString2(144));
					}
					Thread.Sleep(100);
				}
				TraceLogger.AppendLog(FeatureFlags.GetString2(148), 1);
				this.EcuIdentifier = FeatureFlags.GetString2(2600);
				for (int j = 0; j < this.ReplyCommands.Count; j++)
				{
					CommandEntry entry = this.ReplyCommands[j];
					// A first frame byte of 0 marks an entry that shows the identifier instead of
					// a value taken from a reply.
					if (entry.Frames[0][0] == 0)
					{
						entry.SetValue(this.EcuIdentifier);
					}
					else
					{
						entry.SetValue(this.ExtractField(cannedReplies[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
					}
				}
				this.StopRequested = false;
				this.IsConnected = true;
				// StopRequested is cleared before the thread starts, because PollLoop exits at
				// once while it is set.
				new Thread(new ThreadStart(this.PollLoop))
				{
					Priority = ThreadPriority.Highest
				}.Start();
				this.OnConnected();
				// Message 164 ends RunSession through its catch without an error log line. The rest
				// of RunSession is then skipped after the demo poll thread has started.
				throw new Exception(FeatureFlags.GetString2(164));
			}
		}

		/// <summary>
		/// Drives a whole connection from logging to disconnect. Any exception, including the
		/// deliberate ones for message 144 and 164, ends in the single catch, which decides the log
		/// level and the arguments passed to Disconnect.
		/// </summary>
		public override void RunSession()
		{
			if (FeatureFlags.IsEnabled(916)) { }
			else
			{
				try
				{
					TraceLogger.AppendLog(FeatureFlags.GetString2(1292), 0);
					TraceLogger.AppendLog(FeatureFlags.GetString2(2604) + EcuScanUtilities.ByteToHex(this.Address), 0);
					// State 0 is the live monitoring session. The other modes do one fault
					// job and then disconnect.
					if (this.State == 0)
					{
						// A 5 × 100 ms pause in monitoring mode only, cut short by the message-144
						// abort if IsDirty is raised.
						for (int i = 0; i < 5; i++)
						{
							if (TraceLogger.IsDirty)
							{
								throw new Exception(FeatureFlags.GetString2(144));
							}
							Thread.Sleep(100);
						}
					}
					this.FormatValue(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(756)), FeatureFlags.GetString2(40), new string[]
					{
						""
					}, "");
					// Canned-reply mode takes the simulated handshake. It throws message 164 on
					// success, so everything below runs only after a real InitializeSession.
					if (TraceLogger.IsReady)
					{
						this.RunHandshake();
					}
					else
					{
						this.InitializeSession();
					}
					if (TraceLogger.IsDirty)
					{
						throw new Exception(FeatureFlags.GetString2(144));
					}
					// Module 2608 gets a 26 ms keep-alive interval and no spacing between
					// commands.
					if (this.ModuleID == FeatureFlags.GetString2(2608))
					{
						this.keepAliveInterval = 26;
						this.commandDelay = 0;
					}
					// StopRequested is reset before either thread starts. Both loops run until it
					// is set again.
					if (this.State == 0)
					{
						Thread keepAliveThread = new Thread(new ThreadStart(this.KeepAliveLoop));
						keepAliveThread.Priority = ThreadPriority.Highest;
						this.StopRequested = false;
						keepAliveThread.Start();
						new Thread(new ThreadStart(this.PollLoop))
						{
							Priority = ThreadPriority.AboveNormal
						}.Start();
					}
					// Each reply command is sent once here through ParseResponse. These exchanges
					// can overlap the poll thread, which is already running in state 0.
					for (int j = 0; j < this.ReplyCommands.Count; j++)
					{
						CommandEntry entry = this.ReplyCommands[j];
						if (entry.Frames[0][0] == 0)
						{
							entry.SetValue(this.EcuIdentifier);
						}
						else
						{
							entry.SetValue(this.ParseResponse(entry.Frames[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
						}
					}
					// The pauses before reading give the module time between the setup exchanges
					// and the fault queries.
					if (this.State == ConnectionState.ReadFaults)
					{
						Thread.Sleep(200);
						this.FaultCodes = this.ReadRecords();
					}
					if (this.State == ConnectionState.ClearFaults)
					{
						Thread.Sleep(100);
						this.Reset();
						Thread.Sleep(100);
						this.FaultCodes = this.ReadRecords();
					}
					if (this.State != 0)
					{
						this.Disconnect(false);
					}
					else
					{
						this.IsConnected = true;
						this.OnConnected();
					}
				}
				catch (Exception ex)
				{
					// Message 144 is the abort raised when IsDirty is set during a wait. It gets a
					// localized error text and is passed to Disconnect as its own case.
					if (ex.Message == FeatureFlags.GetString2(144))
					{
						this.LastError = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
					}
					// Message 268 and message 164 are the expected endings and are not logged as
					// errors. 268 also makes Disconnect's first argument false.
					if (ex.Message != FeatureFlags.GetString2(268) && ex.Message != FeatureFlags.GetString2(164))
					{
						TraceLogger.AppendLog(ex.Message, 2);
					}
					TraceLogger.AppendLog(FeatureFlags.GetString2(284), 1);
					this.Disconnect(ex.Message != FeatureFlags.GetString2(268), ex.Message == FeatureFlags.GetString2(144));
				}
			}
		}

		/// <summary>
		/// Thin wrapper over RecoverConnection, used by Reset and SendCommand.
		/// </summary>
		private bool TryRecover()
		{
			return this.RecoverConnection();
		}

		/// <summary>
		/// Counts attempts across calls. Once the count passes 7, it returns false at once without
		/// touching the adapter.
		/// </summary>
		private bool RecoverConnection()
		{
			this.reconnectAttempts++;
			if (this.reconnectAttempts > 7)
			{
				return false;
			}
			// Waits 18 × 100 ms = 1.8 s before probing, and gives up early if a stop is requested.
			for (int i = 0; i < 18; i++)
			{
				if (this.StopRequested)
				{
					return false;
				}
				Thread.Sleep(100);
			}
			// Recovery counts as successful when the probe reply contains text 2616. SendCommand
			// returns an empty array on failure, so a failed probe simply returns false.
			string reply = this.SendCommand(FeatureFlags.GetString2(2612));
			return reply.Contains(FeatureFlags.GetString2(2616));
		}

		/// <summary>
		/// Fault query for module 2608, from the hex query list or from the canned replies in
		/// simulated mode. Every reading it yields is marked status 1.
		/// </summary>
		public List<Reading> BuildHexReadings()
		{
			List<Reading> readings = new List<Reading>();
			List<byte> codes = new List<byte>();
			for (int i = 0; i < this.hexFaultQueryCommands.Length; i++)
			{
				byte[] reply;
				if (TraceLogger.IsReady)
				{
					reply = EcuScanUtilities.HexToBytes(this.simulatedFaultReplies[i]);
				}
				else
				{
					reply = this.SendCommand(EcuScanUtilities.HexToBytes(this.hexFaultQueryCommands[i]));
				}
				// Besides the 4-byte length, the first reply byte must echo byte 3 of the query
				// sent. The query is decoded again here for that check.
				if (reply.Length == 4 && reply[0] == EcuScanUtilities.HexToBytes(this.hexFaultQueryCommands[i])[3])
				{
					// Each of the 8 masks that hits reply byte 2 adds a code of base + j + 1. For
					// example, base 0x10 with a hit on mask 2 gives 0x13. Byte addition wraps, so
					// base 0xFF with j = 0 gives 0, which the filter below drops.
					for (int j = 0; j < 8; j++)
					{
						if ((reply[2] & this.bitMasks[j]) != 0)
						{
							byte code = this.faultCodeBases[i];
							code += (byte)(j + 1);
							codes.Add(code);
						}
					}
				}
				else
				{
					TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
				}
			}
			for (int k = 0; k < codes.Count; k++)
			{
				try
				{
					// Zero codes are skipped. A failure while building one reading is logged and
					// the rest are still built.
					if (codes[k] > 0)
					{
						Reading reading = new Reading();
						byte maskedCode = codes[k];
						// Only the low 7 bits form the displayed code: 0x93 becomes 0x13.
						maskedCode &= 127;
						reading.Code = EcuScanUtilities.BytesToHex(new byte[]
						{
							maskedCode
						}).Replace(FeatureFlags.GetString2(44), "");
						reading.Status = 1;
						reading.Count = 0;
						reading.StatusText = "";
						reading.Category = "";
						reading.Details = "";
						reading.DisplayCode = EcuScanUtilities.BytesToHex(new byte[]
						{
							maskedCode
						}).Replace(FeatureFlags.GetString2(44), "");
						reading.StatusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364));
						readings.Add(reading);
					}
				}
				catch (Exception)
				{
					TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
				}
			}
			return readings;
		}

		/// <summary>
		/// Same decoding as the default path in ReadRecords, but without the echo check on the
		/// first reply byte.
		/// </summary>
		public List<Reading> BuildAltReadings()
		{
			List<Reading> readings = new List<Reading>();
			List<byte> codes = new List<byte>();
			for (int i = 0; i < this.altFaultQueryCommands.Length; i++)
			{
				byte[] reply;
				if (TraceLogger.IsReady)
				{
					reply = EcuScanUtilities.HexToBytes(this.simulatedFaultReplies[i]);
				}
				else
				{
					reply = this.SendCommand(EcuScanUtilities.HexToBytes(this.altFaultQueryCommands[i]));
				}
				if (reply.Length == 4)
				{
					for (int j = 0; j < 8; j++)
					{
						if ((reply[2] & this.bitMasks[j]) != 0)
						{
							byte code = this.faultCodeBases[i];
							code += (byte)(j + 1);
							codes.Add(code);
						}
					}
				}
				else
				{
					TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
				}
			}
			for (int k = 0; k < codes.Count; k++)
			{
				try
				{
					if (codes[k] > 0)
					{
						Reading reading = new Reading();
						byte maskedCode = codes[k];
						maskedCode &= 127;
						// The dropped bit 7 sets the status. For example, 0x93 gives status 1 with
						// text 364, and 0x13 gives status 0 with text 784.
						bool highBitSet = maskedCode != codes[k];
						reading.Code = EcuScanUtilities.BytesToHex(new byte[]
						{
							maskedCode
						}).Replace(FeatureFlags.GetString2(44), "");
						reading.Status = (byte)(highBitSet ? 1 : 0);
						reading.Count = 0;
						reading.StatusText = "";
						reading.Category = "";
						reading.Details = "";
						reading.DisplayCode = EcuScanUtilities.BytesToHex(new byte[]
						{
							maskedCode
						}).Replace(FeatureFlags.GetString2(44), "");
						reading.StatusText = (highBitSet ? LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364)) : LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(784)));
						readings.Add(reading);
					}
				}
				catch (Exception)
				{
					TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
				}
			}
			return readings;
		}

		/// <summary>
		/// Chooses the fault decoder by ModuleID. faultCodeBases and simulatedFaultReplies are
		/// indexed by query position, so they must be at least as long as the query list in use.
		/// </summary>
		public override List<Reading> ReadRecords()
		{
			if (this.ModuleID == FeatureFlags.GetString2(2620))
			{
				return this.BuildAltReadings();
			}
			if (this.ModuleID == FeatureFlags.GetString2(2608))
			{
				return this.BuildHexReadings();
			}
			List<Reading> readings = new List<Reading>();
			List<byte> codes = new List<byte>();
			for (int i = 0; i < this.faultQueryCommands.Length; i++)
			{
				byte[] reply;
				if (TraceLogger.IsReady)
				{
					reply = EcuScanUtilities.HexToBytes(this.simulatedFaultReplies[i]);
				}
				else
				{
					reply = this.SendCommand(EcuScanUtilities.HexToBytes(this.faultQueryCommands[i]));
				}
				// Replies that are not exactly 4 bytes, including the empty array SendCommand
				// returns on failure, add no codes and only log message 300.
				if (reply.Length == 4)
				{
					for (int j = 0; j < 8; j++)
					{
						if ((reply[2] & this.bitMasks[j]) != 0)
						{
							byte code = this.faultCodeBases[i];
							code += (byte)(j + 1);
							codes.Add(code);
						}
					}
				}
				else
				{
					TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
				}
			}
			for (int k = 0; k < codes.Count; k++)
			{
				try
				{
					if (codes[k] > 0)
					{
						Reading reading = new Reading();
						byte maskedCode = codes[k];
						maskedCode &= 127;
						bool highBitSet = maskedCode != codes[k];
						reading.Code = EcuScanUtilities.BytesToHex(new byte[]
						{
							maskedCode
						}).Replace(FeatureFlags.GetString2(44), "");
						reading.Status = (byte)(highBitSet ? 1 : 0);
						reading.Count = 0;
						reading.StatusText = "";
						reading.Category = "";
						reading.Details = "";
						reading.DisplayCode = EcuScanUtilities.BytesToHex(new byte[]
						{
							maskedCode
						}).Replace(FeatureFlags.GetString2(44), "");
						reading.StatusText = (highBitSet ? LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364)) : LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(784)));
						readings.Add(reading);
					}
				}
				catch (Exception)
				{
					TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
				}
			}
			return readings;
		}

		/// <summary>
		/// Clears stored faults. In simulated mode it only swaps the canned replies, so the next
		/// ReadRecords sees the cleared state.
		/// </summary>
		public override void Reset()
		{
			if (FeatureFlags.IsEnabled(920)) { }
			else
			{
				// Twelve canned replies, all text 2624 except index 9, which is text 2628.
				if (TraceLogger.IsReady)
				{
					this.simulatedFaultReplies = new string[]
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
				// Module 2608 uses a fixed sequence: two commands, a recovery probe with IsBusy
				// held so the keep-alive loop stays quiet, five more commands and a 1 s pause.
				if (this.ModuleID == FeatureFlags.GetString2(2608))
				{
					this.SendCommand(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2632)));
					this.SendCommand(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2636)));
					this.IsBusy = true;
					if (!this.TryRecover())
					{
						this.IsBusy = false;
						TraceLogger.AppendLog(FeatureFlags.GetString2(2640), 1);
						this.Disconnect(true);
					}
					this.IsBusy = false;
					this.SendCommand(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2644)));
					this.SendCommand(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2648)));
					this.SendCommand(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2652)));
					this.SendCommand(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2656)));
					this.SendCommand(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2660)));
					Thread.Sleep(1000);
					return;
				}
				byte[] reply = this.SendCommand(this.clearFaultsCommand);
				// Success is a reply of at least 4 bytes whose byte 3 is 170 (0xAA). Any other
				// reply only logs message 372.
				if (reply.Length < 4 || reply[3] != 170)
				{
					TraceLogger.AppendLog(FeatureFlags.GetString2(372), 1);
				}
			}
		}

		/// <summary>
		/// Runs one actuator test. In simulated mode it waits 3 s unless the format contains text
		/// 1068, and reports success only when the format contains text 376.
		/// </summary>
		protected override void ProcessItem(CommandEntry entry)
		{
			if (TraceLogger.IsReady)
			{
				if (!entry.Format.Contains(FeatureFlags.GetString2(1068)))
				{
					Thread.Sleep(3000);
				}
				if (entry.Format.Contains(FeatureFlags.GetString2(376)))
				{
					this.ReportResult(true, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(384)) + FeatureFlags.GetString2(388));
				}
				else
				{
					this.ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
				}
			}
			else
			{
				this.RunActuatorTest(entry);
			}
		}

		/// <summary>
		/// Sends the entry's first frame and waits, sleeping 100 ms per pass for up to 100 passes,
		/// then always reports a negative result.
		/// </summary>
		private void RunActuatorTest(CommandEntry entry)
		{
			this.SendCommand(entry.Frames[0]);
			for (int i = 0; i < 100; i++)
			{
				if (!TraceLogger.IsDirty)
				{
					Thread.Sleep(100);
				}
			}
			this.ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
		}

		/// <summary>
		/// Sends the command and decodes the reply. Format 1104 returns the whole reply as hex, and
		/// any other format goes through ExtractField.
		/// </summary>
		public override string ParseResponse(byte[] command, string format, int offset, int length, string[] labels, string unit)
		{
			byte[] reply = this.SendCommand(command);
			if (format == FeatureFlags.GetString2(1104))
			{
				return EcuScanUtilities.BytesToHex(reply);
			}
			return this.ExtractField(reply, format, offset, length, labels, unit);
		}

		/// <summary>
		/// Low-level exchange. It drops packet byte 0, writes the rest as one text line, reads the
		/// adapter's answer and returns its first line decoded from hex.
		/// </summary>
		private byte[] Transmit(byte[] packet)
		{
			byte[] payload = null;
			string reply;
			int end;
			bool skipPreparation = FeatureFlags.IsEnabled(924);
			if (!skipPreparation)
			{
				// Packets shorter than 2 bytes carry no payload and return an empty reply without
				// touching the adapter.
				if (packet.Length < 2)
				{
					return new byte[0];
				}
				payload = new byte[packet.Length - 1];
				for (int i = 1; i < packet.Length; i++)
				{
					payload[i - 1] = packet[i];
				}
				// Busy-waits in 1 ms steps until commandDelay ms have passed since the last parsed
				// reply. With LastActivity 5000 and commandDelay 20, nothing is written before
				// 5020.
				while (TraceLogger.ElapsedMillis() < this.LastActivity + this.commandDelay)
				{
					Thread.Sleep(1);
				}
			}
			if (!skipPreparation && AppSettings.IsSpecialModeB() && packet.Length == 5 && packet[1] == byte.MaxValue && packet[2] == byte.MaxValue && packet[3] == byte.MaxValue)
			{
				// In special mode B, a 5-byte packet with bytes 1 to 3 all 255 is sent as text
				// 1248 followed by the hex of byte 4.
				this.WriteLine(FeatureFlags.GetString2(1248) + EcuScanUtilities.ByteToHex(packet[4]));
			}
			else if ((skipPreparation || (AppSettings.IsSpecialModeB() && packet.Length == 5 && packet[1] == 3)) && packet[2] == 252 && packet[3] == 0 && packet[4] == byte.MaxValue)
			{
				this.WriteLine(FeatureFlags.GetString2(1252));
			}
			else if (AppSettings.IsSpecialModeB())
			{
				// Special mode B appends text 164 to every other payload line.
				this.WriteLine(EcuScanUtilities.BytesToHex(payload) + FeatureFlags.GetString2(164));
			}
			else
			{
				this.WriteLine(EcuScanUtilities.BytesToHex(payload));
			}
			reply = this.ReceiveAdapterResponse();
			// Either of the two error markers in the reply becomes an exception, which SendCommand
			// turns into a recovery attempt.
			if (reply.Contains(FeatureFlags.GetString2(440)) | reply.Contains(FeatureFlags.GetString2(444)))
			{
				throw new Exception(FeatureFlags.GetString2(2664));
			}
			// The reply is cut at the first CR, LF or '>'. "AB12\r>" keeps "AB12".
			for (end = 0; end < reply.Length && reply[end] != '\r' && reply[end] != '\n' && reply[end] != '>'; end++)
			{
			}
			string replyHex = reply.Substring(0, end);
			// LastActivity moves only after a reply was parsed; the keep-alive timer depends on
			// it.
			this.LastActivity = TraceLogger.ElapsedMillis();
			return EcuScanUtilities.HexToBytes(replyHex);
		}

		/// <summary>
		/// Serializes adapter access through ClaimBusy and IsBusy. It never throws: on failure it
		/// logs, tries one recovery (or disconnects) and returns an empty array.
		/// </summary>
		private byte[] SendCommand(byte[] command)
		{
			byte[] result;
			try
			{
				this.ClaimBusy();
				byte[] reply = this.Transmit(command);
				this.IsBusy = false;
				TraceLogger.AppendLog(FeatureFlags.GetString2(468) + EcuScanUtilities.BytesToHex(reply), 0);
				result = reply;
			}
			catch (Exception ex)
			{
				// During shutdown, failures are expected, so no log line and no recovery attempt
				// are made.
				if (!this.StopRequested)
				{
					TraceLogger.AppendLog(ex.Message + FeatureFlags.GetString2(472), 1);
					if (!this.TryRecover())
					{
						this.IsBusy = false;
						TraceLogger.AppendLog(FeatureFlags.GetString2(476), 1);
						this.Disconnect(true);
					}
				}
				this.IsBusy = false;
				// IsBusy is cleared on this path as well, or the poll and keep-alive loops would
				// stall.
				result = new byte[0];
			}
			return result;
		}

		/// <summary>
		/// Takes at most length bytes starting one byte past offset, so the first reply byte is
		/// never part of a field. With a 5-byte reply, offset 1 and length 2, it formats reply[2]
		/// and reply[3].
		/// </summary>
		public override string ExtractField(byte[] reply, string format, int offset, int length, string[] labels, string unit)
		{
			string fieldText;
			int count;
			byte[] fieldBytes = default(byte[]);
			if (FeatureFlags.IsEnabled(928)) { }
			else
			{
				fieldText = "";
				offset++;
				// A reply that ends at or before the field start gives an empty string, not an
				// exception.
				if (reply.Length <= offset)
				{
					return fieldText;
				}
				count = reply.Length - offset;
				if (length < count)
				{
					count = length;
				}
				fieldBytes = new byte[count];
			}
			for (int i = 0; i < fieldBytes.Length; i++)
			{
				fieldBytes[i] = reply[i + offset];
			}
			fieldText = this.FormatValue(fieldBytes, format, labels, unit);
			return fieldText;
		}

		/// <summary>
		/// Background reader for selected parameters. It runs until StopRequested is set or the
		/// transport is gone, and uses TraceLogger.Retries as the start time of the current cycle.
		/// </summary>
		private void PollLoop()
		{
			if (FeatureFlags.IsEnabled(932)) { }
			else
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(504), 1);
				TraceLogger.Retries = 0;
				int tick = 0;
				while (!this.StopRequested)
				{
					Thread.Sleep(50);
					// Checks the live transport each turn (TCP socket, BLE device and service, or
					// serial port) and ends the loop once it has gone. Simulated mode skips this
					// check.
					if (!TraceLogger.IsReady)
					{
						if (AppSettings.IsTaggedCode())
						{
							if (this.TcpSocket == null)
							{
								TraceLogger.AppendLog(FeatureFlags.GetString2(508), 1);
								return;
							}
						}
						else if (AppSettings.IsRawCode())
						{
							if (this.BleDevice == null || this.BleService == null)
							{
								TraceLogger.AppendLog(FeatureFlags.GetString2(508), 1);
								return;
							}
						}
						else if (this.Port == null || !this.Port.IsOpen)
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(508), 1);
							return;
						}
					}
					// A new cycle starts only once Threshold ms have passed since the last one
					// began and no command holds the adapter.
					if (TraceLogger.ElapsedMillis() <= TraceLogger.Retries + TraceLogger.Threshold || this.IsBusy) continue;
					TraceLogger.Retries = TraceLogger.ElapsedMillis();
					tick++;
					// While not running, tick is reset, so interval counting starts over when
					// reading resumes.
					if (!TraceLogger.IsRunning)
					{
						tick = 0;
						Thread.Sleep(100);
					}
					else
					{
						// With IsEnabled set and Interval 3, an entry is read on ticks 3, 6, 9 and
						// so on.
						for (int i = 0; i < this.Parameters.Count; i++)
						{
							CommandEntry entry = this.Parameters[i];
							if (entry.IsSelected)
							{
								// When IsEnabled is set, an entry is read only on every
								// Interval-th tick, so Interval must be non-zero for
								// selected entries. Otherwise every selected entry is read on each
								// tick.
								if (!TraceLogger.IsEnabled || tick % entry.Interval == 0)
								{
									if (TraceLogger.IsReady)
									{
										byte[][] cannedReplies = new byte[][]
										{
											new byte[]
											{
												4,
												251,
												69,
												145
											},
											new byte[]
											{
												4,
												251,
												0,
												198
											},
											new byte[]
											{
												4,
												251,
												0,
												15
											},
											new byte[]
											{
												4,
												251,
												0,
												92
											},
											new byte[]
											{
												4,
												251,
												0,
												229
											},
											new byte[]
											{
												4,
												251,
												0,
												128
											},
											new byte[]
											{
												6,
												90,
												153,
												32,
												3,
												7,
												19
											}
										};
										// In simulated mode every entry gets a random 0 to 99
										// value. Formats starting with text 800 instead get a
										// field from the first canned reply.
										entry.SetValue(this.Random.Next(0, 100).ToString() ?? "");
										if (entry.Format.StartsWith(FeatureFlags.GetString2(800)))
										{
											entry.SetValue(this.ExtractField(cannedReplies[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
										}
										Thread.Sleep(this.commandDelay);
									}
									else
									{
										entry.SetValue(this.ParseResponse(entry.Frames[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
										// A stop raised while the reply was awaited ends the loop
										// at once, without the fault and timing steps.
										if (this.StopRequested)
										{
											TraceLogger.AppendLog(FeatureFlags.GetString2(520), 1);
											return;
										}
									}
								}
							}
						}
						// While IsLocked, each cycle also reads faults and joins their display
						// strings, each followed by text 44, into FaultSummary.
						if (TraceLogger.IsLocked)
						{
							List<Reading> faults = this.ReadRecords();
							if (faults != null)
							{
								string summary = "";
								for (int j = 0; j < faults.Count; j++)
								{
									summary = summary + faults[j].ToDisplayString() + FeatureFlags.GetString2(44);
								}
								this.FaultSummary = summary;
							}
						}
						else
						{
							this.FaultSummary = "";
						}
						// Each cycle adds one sample, stamped with the cycle start, to the current
						// record.
						if (TraceLogger.IsEnabled && TraceLogger.Records.Count > 0)
						{
							TraceLogger.CurrentRecord().AddSample(TraceLogger.Retries, this.FaultSummary);
						}
						this.HasNewData = true;
						// cycleTime is this cycle's duration. Mode keeps the largest value while
						// IsEnabled is set. When it is not, Mode and Threshold follow the last
						// cycle: cycles of 120 ms then 80 ms leave Threshold at 80.
						int cycleTime = TraceLogger.ElapsedMillis() - TraceLogger.Retries;
						if (cycleTime > TraceLogger.Mode)
						{
							TraceLogger.Mode = cycleTime;
						}
						if (!TraceLogger.IsEnabled)
						{
							if (cycleTime < TraceLogger.Mode)
							{
								TraceLogger.Mode = cycleTime;
							}
							TraceLogger.Threshold = TraceLogger.Mode;
						}
					}
				}
				TraceLogger.AppendLog(FeatureFlags.GetString2(524), 1);
			}
		}

		/// <summary>
		/// Only runs when flag 936 is enabled. It checks every 10 ms and exits when the transport
		/// is gone or a stop is requested.
		/// </summary>
		private void KeepAliveLoop()
		{
			if (FeatureFlags.IsEnabled(936))
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(528), 1);
				while (!this.StopRequested)
				{
					Thread.Sleep(10);
					if (AppSettings.IsTaggedCode())
					{
						if (this.TcpSocket == null)
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(532), 1);
							return;
						}
					}
					else if (AppSettings.IsRawCode())
					{
						if (this.BleDevice == null || this.BleService == null)
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(532), 1);
							return;
						}
					}
					else if (this.Port == null || !this.Port.IsOpen)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(532), 1);
						return;
					}
					// Sends keepAliveCommand only after keepAliveInterval ms without a parsed
					// reply and while no command is in flight. With LastActivity 1000 and interval
					// 26, the first send can happen after 1026.
					if (TraceLogger.ElapsedMillis() > this.LastActivity + this.keepAliveInterval && !this.IsBusy)
					{
						byte[] reply = this.SendCommand(this.keepAliveCommand);
						// A valid keep-alive reply has at least 4 bytes and a zero first byte.
						// Only an empty reply with ErrorCount above 1 disconnects.
						if (reply.Length < 4 || reply[0] != 0)
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(536), 1);
							if (reply.Length == 0 && this.ErrorCount > 1)
							{
								TraceLogger.AppendLog(FeatureFlags.GetString2(540), 1);
								this.Disconnect(true);
							}
						}
					}
				}
				TraceLogger.AppendLog(FeatureFlags.GetString2(544), 1);
			}
		}

		private int reservedValue1;

		private int reservedValue2;

		private int reservedValue3;

		private int reservedValue4;

		/// <summary>
		/// Minimum ms between the last parsed reply and the next write in Transmit. RunSession sets
		/// it to 0 for module 2608.
		/// </summary>
		private int commandDelay;

		private int reservedValue5;

		/// <summary>
		/// Idle time in ms before KeepAliveLoop sends keepAliveCommand.
		/// </summary>
		private int keepAliveInterval;

		private byte[] keepAliveCommand;

		/// <summary>
		/// Replies used instead of the adapter when TraceLogger.IsReady is set, indexed like the
		/// fault query lists.
		/// </summary>
		private string[] simulatedFaultReplies;

		/// <summary>
		/// Hex query strings for the default fault read. The alt and hex lists serve modules 2620
		/// and 2608.
		/// </summary>
		private string[] faultQueryCommands;

		private string[] altFaultQueryCommands;

		private string[] hexFaultQueryCommands;

		/// <summary>
		/// Per-query base that each hit mask index (plus one) is added to, to form a fault code.
		/// </summary>
		private byte[] faultCodeBases;

		private byte[] clearFaultsCommand;

		/// <summary>
		/// Counts recovery attempts. RecoverConnection refuses once it exceeds 7.
		/// </summary>
		private int reconnectAttempts;

		/// <summary>
		/// Eight masks tested against reply byte 2. Index j maps to code offset j + 1.
		/// </summary>
		private byte[] bitMasks;
	}
}
