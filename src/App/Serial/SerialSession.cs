/*
 * Runs one diagnostic session by writing frames to an adapter as hex text and parsing its hex text
 * answers. RunSession does device setup, or a canned bootstrap while TraceLogger.IsReady. It then
 * reads ReplyCommands and reads or clears fault records according to State. For a live connection
 * it starts PollLoop and KeepAliveLoop on their own threads. Every exchange goes through
 * SendCommand, which enforces the commandDelay gap after LastActivity. Transact, Reset and
 * RunActuatorCommand wrap exchanges in ClaimBusy and IsBusy = false, and both loops skip a turn
 * while IsBusy is set, while TraceLogger.IsDirty is polled for cancels.
 */
using System;

namespace App.Serial
{
	/// <summary>
	/// Session over a serial port, a TCP client or a buffered text stream, chosen per call by
	/// AppSettings. While TraceLogger.IsReady is set, replies come from canned data and the port is
	/// never touched. Port access is serialized through the IsBusy flag.
	/// </summary>
	public abstract class SerialSession : Core.SessionBase
	{
		private int initParam1;

		private int initParam2;

		private int initParam3;

		private int initParam4;

		/// <summary>
		/// Minimum gap in milliseconds between the end of one exchange (LastActivity) and the
		/// next send; SendCommand spins until it has passed.
		/// </summary>
		private int commandDelay;

		private int initParam5;

		/// <summary>
		/// Idle time in milliseconds after LastActivity before KeepAliveLoop sends
		/// keepAliveRequest; any exchange moves LastActivity and so restarts this wait.
		/// </summary>
		private int keepAliveInterval;

		/// <summary>
		/// Frame that KeepAliveLoop sends through Transact; an empty reply counts as a failed
		/// keep-alive.
		/// </summary>
		private byte[] keepAliveRequest;

		/// <summary>
		/// Hex text that ReadRecords and ReadFaultBits parse in place of a device reply while
		/// IsReady; Reset replaces it with resource string 2764, so the next read sees different
		/// data.
		/// </summary>
		private string demoFaultData;

		/// <summary>
		/// Parsed with HexToBytes before use; the request's byte length also fixes the expected
		/// reply length and, in ReadRecords, the split point between the two status halves.
		/// </summary>
		private string faultRequestHex;

		private string faultRequestHex2;

		private string faultRequestHex3;

		private string faultRequestHex4;

		/// <summary>
		/// Request used only by ReadFaultBits, where each reply byte is read as one bitfield rather
		/// than as two halves.
		/// </summary>
		private string singleFaultRequestHex;

		/// <summary>
		/// Reset sends entries 0 and 1 before its wait and entry 2 after it, so at least three
		/// bytes are needed.
		/// </summary>
		private byte[] clearSequence;

		/// <summary>
		/// Indexed 0 to 7 by the fault readers, so it needs at least eight masks; index j gives the
		/// last digit j + 1 of a reading's code.
		/// </summary>
		private byte[] bitMasks;

		protected abstract void RunDeviceSetup();

		protected void RunBootstrap()
		{
			// RunSession calls this only when IsReady, and every way out of this branch is an
			// exception, so RunSession never runs past the call in that mode.
			if (App.Diagnostics2.TraceLogger.IsReady)
			{
				byte[][] cannedReplies = new byte[3][]
				{
					new byte[12]
					{
						(byte)'1',
						(byte)'2',
						(byte)'7',
						(byte)'2',
						(byte)'0',
						(byte)'9',
						(byte)'5',
						(byte)'0',
						(byte)'0',
						(byte)'5',
						(byte)'7',
						(byte)'7'
					},
					new byte[4] { 11, 244, 170, 80 },
					new byte[4] { 11, 244, 255, 0 }
				};
				// Waits 20 × 100 ms = 2 s, checking IsDirty each step so a cancel is seen within
				// about 100 ms.
				for (int i = 0; i < 20; i++)
				{
					if (App.Diagnostics2.TraceLogger.IsDirty)
					{
						// Message 144 is what RunSession's catch recognises as a user cancel.
						throw new Exception(Resources2.FeatureFlags.GetString2(144));
					}
					System.Threading.Thread.Sleep(100);
				}
				App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(148), 1);
				EcuIdentifier = Resources2.FeatureFlags.GetString2(2732);
				for (int j = 0; j < ReplyCommands.Count; j++)
				{
					Sessions2.CommandEntry entry = ReplyCommands[j];
					// A zero first request byte marks an entry with nothing to send; it shows
					// EcuIdentifier instead.
					if (entry.Frames[0][0] == 0)
					{
						entry.SetValue(EcuIdentifier);
						continue;
					}
					// No request is sent; each entry is filled from the first canned reply through
					// ExtractField, using the entry's own format, offset and length.
					entry.SetValue(ExtractField(cannedReplies[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
				}
				// Cleared before the thread starts, because PollLoop exits as soon as it sees
				// StopRequested set.
				StopRequested = false;
				IsConnected = true;
				// Only PollLoop starts on this path; no KeepAliveLoop runs, and PollLoop skips its
				// transport checks while IsReady.
				new System.Threading.Thread(PollLoop)
				{
					Priority = System.Threading.ThreadPriority.Highest
				}.Start();
				OnConnected();
				// Leaves RunSession through its catch. Message 164 is one of the two the catch does
				// not log as an error.
				throw new Exception(Resources2.FeatureFlags.GetString2(164));
			}
		}

		/// <summary>
		/// Runs one connection attempt from start to end; a failure, a cancel, and the IsReady path
		/// all finish in the catch, which logs and calls Disconnect.
		/// </summary>
		public override void RunSession()
		{
			try
			{
				App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(1292), 0);
				App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(2736) + EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(Address), 0);
				// A live session first waits 500 ms in 100 ms steps, giving a cancel a chance
				// before any traffic.
				if (State == Devices.ConnectionState.Live)
				{
					for (int i = 0; i < 5; i++)
					{
						if (App.Diagnostics2.TraceLogger.IsDirty)
						{
							throw new Exception(Resources2.FeatureFlags.GetString2(144));
						}
						System.Threading.Thread.Sleep(100);
					}
				}
				FormatValue(EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(Resources2.FeatureFlags.GetString2(756)), Resources2.FeatureFlags.GetString2(40), new string[1] { "" }, "");
				if (App.Diagnostics2.TraceLogger.IsReady)
				{
					RunBootstrap();
				}
				else
				{
					RunDeviceSetup();
				}
				// Checked after setup so a cancel raised during RunDeviceSetup stops the session
				// before threads start or replies are read.
				if (App.Diagnostics2.TraceLogger.IsDirty)
				{
					throw new Exception(Resources2.FeatureFlags.GetString2(144));
				}
				if (State == Devices.ConnectionState.Live)
				{
					// The loops start before the ReplyCommands reads below; those reads go through
					// Transact, and both loops skip their turn while IsBusy is set.
					System.Threading.Thread keepAliveThread = new System.Threading.Thread(KeepAliveLoop);
					keepAliveThread.Priority = System.Threading.ThreadPriority.Highest;
					// Cleared before either thread starts; both loops exit as soon as they see it
					// set.
					StopRequested = false;
					keepAliveThread.Start();
					new System.Threading.Thread(PollLoop)
					{
						Priority = System.Threading.ThreadPriority.Highest
					}.Start();
				}
				// A failed exchange yields an empty byte array, which ExtractField turns into an
				// empty string for any offset of 1 or more.
				for (int j = 0; j < ReplyCommands.Count; j++)
				{
					Sessions2.CommandEntry entry = ReplyCommands[j];
					if (entry.Frames[0][0] == 0)
					{
						entry.SetValue(EcuIdentifier);
						continue;
					}
					entry.SetValue(ParseResponse(entry.Frames[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
				}
				// Fault reading waits 200 ms after the reply reads; the session then disconnects
				// below because State is not Live.
				if (State == Devices.ConnectionState.ReadFaults)
				{
					System.Threading.Thread.Sleep(200);
					FaultCodes = ReadRecords();
				}
				if (State == Devices.ConnectionState.ClearFaults)
				{
					System.Threading.Thread.Sleep(100);
					// Clearing is followed by a fresh read so FaultCodes shows the state after the
					// clear, not before it.
					Reset();
					System.Threading.Thread.Sleep(100);
					FaultCodes = ReadRecords();
				}
				// Every state other than Live, such as fault read or clear, ends here with
				// Disconnect(false); only Live marks the session connected.
				if (State != Devices.ConnectionState.Live)
				{
					Disconnect(false);
					return;
				}
				IsConnected = true;
				OnConnected();
			}
			catch (Exception ex)
			{
				// Message 144 means cancel. It sets the status text and is passed as the second
				// Disconnect flag.
				if (ex.Message == Resources2.FeatureFlags.GetString2(144))
				{
					LastError = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1320));
				}
				// Messages 268 and 164 are not logged as errors; every other message is logged at
				// level 2.
				if (ex.Message != Resources2.FeatureFlags.GetString2(268) && ex.Message != Resources2.FeatureFlags.GetString2(164))
				{
					App.Diagnostics2.TraceLogger.AppendLog(ex.Message, 2);
				}
				App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(284), 1);
				// The first flag is false only for message 268; the second is true only for the
				// cancel message 144.
				Disconnect(ex.Message != Resources2.FeatureFlags.GetString2(268), ex.Message == Resources2.FeatureFlags.GetString2(144));
			}
		}

		/// <summary>
		/// Reads the request for the ModuleID matching string 2744: each set bitMasks[j] bit in
		/// reply byte i gives a reading coded i then j + 1, so a set bitMasks[4] bit in byte 1
		/// gives code "15". Returns null when a live reply is not exactly as long as the request.
		/// </summary>
		private System.Collections.Generic.List<Protocol2.Reading> ReadFaultBits()
		{
			System.Collections.Generic.List<Protocol2.Reading> readings = new System.Collections.Generic.List<Protocol2.Reading>();
			byte[] request = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(singleFaultRequestHex);
			byte[] reply;
			if (App.Diagnostics2.TraceLogger.IsReady)
			{
				reply = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(demoFaultData);
			}
			else
			{
				reply = Transact(request);
				if (reply.Length != request.Length)
				{
					App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(300), 1);
					return null;
				}
			}
			App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(2740) + EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(reply), 0);
			for (int i = 0; i < request.Length; i++)
			{
				for (int j = 0; j < 8; j++)
				{
					if ((reply[i] & bitMasks[j]) == 0)
					{
						continue;
					}
					// A failure while building one reading is logged and only that bit is skipped;
					// the rest of the reply is still read.
					try
					{
						Protocol2.Reading reading = new Protocol2.Reading();
						reading.Code = i.ToString() + (j + 1).ToString();
						// Always 1 here, since clear bits were skipped above and this layout has
						// no second half.
						reading.Status = (byte)(((reply[i] & bitMasks[j]) != 0) ? 1u : 0u);
						reading.Count = 0;
						reading.Category = "";
						reading.StatusText = "";
						reading.CountText = "";
						reading.DisplayCode = "";
						string statusText = "";
						if ((reading.Status & 1) == 1)
						{
							statusText = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(364));
						}
						string detail = "";
						if ((reading.Status & 1) == 1)
						{
							detail = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(324));
						}
						reading.StatusText = statusText;
						// Details keeps whatever the new Reading holds, with the detail text and
						// string 772 appended.
						reading.Details = reading.Details + detail + Resources2.FeatureFlags.GetString2(772);
						readings.Add(reading);
					}
					catch (Exception)
					{
						App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(880), 0);
					}
				}
			}
			return readings;
		}

		/// <summary>
		/// ModuleID picks the request. Modes 2752 and 2756 both use faultRequestHex3. Any mode
		/// not listed falls back to faultRequestHex.
		/// </summary>
		public override System.Collections.Generic.List<Protocol2.Reading> ReadRecords()
		{
			if (ModuleID == Resources2.FeatureFlags.GetString2(2744))
			{
				return ReadFaultBits();
			}
			System.Collections.Generic.List<Protocol2.Reading> readings = new System.Collections.Generic.List<Protocol2.Reading>();
			// The request chosen here fixes both the reply length that is checked and halfLength
			// below.
			byte[] request = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(faultRequestHex);
			if (ModuleID == Resources2.FeatureFlags.GetString2(2748))
			{
				request = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(faultRequestHex2);
			}
			if (ModuleID == Resources2.FeatureFlags.GetString2(2752))
			{
				request = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(faultRequestHex3);
			}
			if (ModuleID == Resources2.FeatureFlags.GetString2(2756))
			{
				request = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(faultRequestHex3);
			}
			if (ModuleID == Resources2.FeatureFlags.GetString2(2760))
			{
				request = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(faultRequestHex4);
			}
			byte[] reply;
			if (App.Diagnostics2.TraceLogger.IsReady)
			{
				reply = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(demoFaultData);
			}
			else
			{
				reply = Transact(request);
				// A live reply must match the request length exactly; a shorter one, including
				// Transact's empty failure result, returns null, which PollLoop treats as no new
				// summary.
				if (reply.Length != request.Length)
				{
					App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(300), 1);
					return null;
				}
			}
			App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(2740) + EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(reply), 0);
			// The reply is read as two halves of halfLength bytes. A bit in the first half sets status 1,
			// the same bit in the second half adds 2. With a 4-byte request, code "03" comes from
			// byte 0 and byte 2 under bitMasks[2]. With an odd length the last byte is ignored.
			int halfLength = request.Length / 2;
			for (int i = 0; i < halfLength; i++)
			{
				for (int j = 0; j < 8; j++)
				{
					if ((reply[i] & bitMasks[j]) == 0 && (reply[i + halfLength] & bitMasks[j]) == 0)
					{
						continue;
					}
					try
					{
						Protocol2.Reading reading = new Protocol2.Reading();
						reading.Code = i.ToString() + (j + 1).ToString();
						reading.Status = (byte)(((reply[i] & bitMasks[j]) != 0) ? 1u : 0u);
						reading.Status += (byte)(((reply[i + halfLength] & bitMasks[j]) != 0) ? 2u : 0u);
						reading.Count = 0;
						reading.Category = "";
						reading.StatusText = "";
						reading.CountText = "";
						reading.DisplayCode = "";
						string statusText = "";
						// Status 3 (bit in both halves) shows the status-1 texts; texts 360 and
						// 628 appear only when just the second half has the bit.
						if ((reading.Status & 1) == 1)
						{
							statusText = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(364));
						}
						else if ((reading.Status & 2) == 2)
						{
							statusText = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(360));
						}
						string detail = "";
						if ((reading.Status & 1) == 1)
						{
							detail = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(324));
						}
						else if ((reading.Status & 2) == 2)
						{
							detail = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(628));
						}
						reading.StatusText = statusText;
						reading.Details = reading.Details + detail + Resources2.FeatureFlags.GetString2(772);
						readings.Add(reading);
					}
					catch (Exception)
					{
						App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(880), 0);
					}
				}
			}
			return readings;
		}

		/// <summary>
		/// While IsReady, clearing only swaps demoFaultData for string 2764, so the fresh read
		/// after a clear parses that instead.
		/// </summary>
		public override void Reset()
		{
			if (App.Diagnostics2.TraceLogger.IsReady)
			{
				demoFaultData = Resources2.FeatureFlags.GetString2(2764);
				return;
			}
			try
			{
				// Held for the whole exchange so PollLoop and KeepAliveLoop, which check IsBusy,
				// stay off the port until the finally releases it.
				ClaimBusy();
				SendCommand(new byte[1] { clearSequence[0] });
				SendCommand(new byte[1] { clearSequence[1] });
				WriteLine(Resources2.FeatureFlags.GetString2(1420));
				// Reset here so the 32000 ms limit counts from the line just written.
				LastActivity = App.Diagnostics2.TraceLogger.ElapsedMillis();
				string reply = "";
				// Each pass takes at most one character from the transport AppSettings selects,
				// until the reply ends with marker 2768, 32000 ms pass, or IsDirty is set.
				while (!reply.EndsWith(Resources2.FeatureFlags.GetString2(2768)) && App.Diagnostics2.TraceLogger.ElapsedMillis() < LastActivity + 32000)
				{
					if (App.Diagnostics2.TraceLogger.IsDirty)
					{
						break;
					}
					// Exceptions inside a pass are swallowed, so only the marker, the time limit
					// or a cancel ends the loop.
					try
					{
						if (Preferences.AppSettings.IsTaggedCode())
						{
							if (TcpSocket.Client.Available > 0)
							{
								int nextByte = TcpSocket.GetStream().ReadByte();
								if (nextByte != -1)
								{
									reply += ((char)nextByte).ToString();
								}
							}
						}
						else if (Preferences.AppSettings.IsRawCode())
						{
							if (ReceiveBuffer.Length > 0)
							{
								// The lock keeps reading the first character and removing it
								// together.
								lock (ReceiveBuffer)
								{
									reply += ReceiveBuffer[0].ToString();
									ReceiveBuffer.Remove(0, 1);
								}
							}
						}
						else
						{
							reply += ((char)Port.ReadByte()).ToString();
						}
						App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(844) + reply[reply.Length - 1], 0);
					}
					catch (Exception)
					{
					}
				}
				// These closing commands run whether or not the marker arrived, ending with
				// clearSequence[2].
				SendCommand("");
				SendCommand(Resources2.FeatureFlags.GetString2(2612));
				SendCommand(new byte[1] { clearSequence[2] });
				// A missing marker is only logged; the caller gets no failure signal.
				if (!reply.EndsWith(Resources2.FeatureFlags.GetString2(2768)))
				{
					App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(372), 1);
				}
			}
			catch (Exception ex)
			{
				// Exchange errors are logged at level 0 and swallowed; the finally still clears
				// IsBusy.
				App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(2772) + ex.Message, 0);
			}
			finally
			{
				IsBusy = false;
			}
		}

		protected override void ProcessItem(Sessions2.CommandEntry command)
		{
			// While IsReady no frames are sent: after a 3000 ms pause, skipped when Format
			// contains string 1068, the result depends only on whether Format contains string 376.
			if (App.Diagnostics2.TraceLogger.IsReady)
			{
				if (!command.Format.Contains(Resources2.FeatureFlags.GetString2(1068)))
				{
					System.Threading.Thread.Sleep(3000);
				}
				if (command.Format.Contains(Resources2.FeatureFlags.GetString2(376)))
				{
					ReportResult(true, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(380)), Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(384)) + Resources2.FeatureFlags.GetString2(388));
				}
				else
				{
					ReportResult(false, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(380)), "");
				}
			}
			else
			{
				RunActuatorCommand(command);
			}
		}

		private void RunActuatorCommand(Sessions2.CommandEntry command)
		{
			bool cancelled = false;
			string reply = "";
			try
			{
				ClaimBusy();
				byte[] startReply = SendCommand(command.Frames[0]);
				// An empty reply, as SendCommand returns on an error marker, also fails this
				// check; IsBusy is cleared here and again by the finally.
				if (startReply.Length < 1 || startReply[0] != 170)
				{
					IsBusy = false;
					ReportResult(false, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(416)), Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(408)));
					return;
				}
				SendCommand(command.Frames[1]);
				WriteLine(Resources2.FeatureFlags.GetString2(1420));
				LastActivity = App.Diagnostics2.TraceLogger.ElapsedMillis();
				while (!reply.EndsWith(Resources2.FeatureFlags.GetString2(2768)) && !reply.EndsWith(Resources2.FeatureFlags.GetString2(2776)) && App.Diagnostics2.TraceLogger.ElapsedMillis() < LastActivity + 35000)
				{
					if (App.Diagnostics2.TraceLogger.IsDirty)
					{
						cancelled = true;
						break;
					}
					try
					{
						if (Preferences.AppSettings.IsTaggedCode())
						{
							if (TcpSocket.Client.Available > 0)
							{
								int nextByte = TcpSocket.GetStream().ReadByte();
								if (nextByte != -1)
								{
									reply += ((char)nextByte).ToString();
								}
							}
						}
						else if (Preferences.AppSettings.IsRawCode())
						{
							if (ReceiveBuffer.Length > 0)
							{
								lock (ReceiveBuffer)
								{
									reply += ReceiveBuffer[0].ToString();
									ReceiveBuffer.Remove(0, 1);
								}
							}
						}
						else
						{
							reply += ((char)Port.ReadByte()).ToString();
						}
						App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(844) + reply[reply.Length - 1], 0);
					}
					catch (Exception)
					{
					}
				}
				// The closing commands and Frames[2] are sent even after a cancel or a timeout.
				SendCommand("");
				SendCommand(Resources2.FeatureFlags.GetString2(2612));
				SendCommand(command.Frames[2]);
			}
			finally
			{
				IsBusy = false;
			}
			if (cancelled)
			{
				ReportResult(false, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1156)), Resources2.FeatureFlags.GetString2(44));
			}
			else if (reply.EndsWith(Resources2.FeatureFlags.GetString2(2768)))
			{
				ReportResult(false, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(380)), "");
			}
			else
			{
				ReportResult(false, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(416)), "");
			}
		}

		/// <summary>
		/// Format 1104 returns the whole reply as hex; any other format hands the reply to
		/// ExtractField.
		/// </summary>
		public override string ParseResponse(byte[] getReply, string formatType, int offset, int length, string[] arrayData, string dtcformatPos0bit)
		{
			byte[] reply = Transact(getReply);
			if (formatType == Resources2.FeatureFlags.GetString2(1104))
			{
				return EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(reply);
			}
			return ExtractField(reply, formatType, offset, length, arrayData, dtcformatPos0bit);
		}

		/// <summary>
		/// Spins in 1 ms sleeps until commandDelay ms have passed since LastActivity; with
		/// commandDelay 50 and LastActivity 1000, the write goes out once ElapsedMillis reaches
		/// 1050.
		/// </summary>
		private byte[] SendCommand(byte[] send)
		{
			while (App.Diagnostics2.TraceLogger.ElapsedMillis() < LastActivity + commandDelay)
			{
				System.Threading.Thread.Sleep(1);
			}
			if (Preferences.AppSettings.IsSpecialModeB() && send.Length == 5 && send[1] == byte.MaxValue && send[2] == byte.MaxValue && send[3] == byte.MaxValue)
			{
				WriteLine(Resources2.FeatureFlags.GetString2(1248) + EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(send[4]));
			}
			else if (Preferences.AppSettings.IsSpecialModeB() && send.Length == 1 && send[0] == 1)
			{
				WriteLine(Resources2.FeatureFlags.GetString2(1252));
			}
			else if (Preferences.AppSettings.IsSpecialModeB())
			{
				// Any other mode-B frame goes out one byte per line, each answered before the
				// next; the result holds the first parsed byte of each answer, so its length
				// matches the frame's length.
				byte[] result = new byte[send.Length];
				for (int i = 0; i < send.Length; i++)
				{
					WriteLine(EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(send[i]) + Resources2.FeatureFlags.GetString2(164));
					string byteReply = ReceiveAdapterResponse();
					// An error marker 440 or 444 in any answer abandons the remaining bytes and
					// returns an empty array.
					if (byteReply.Contains(Resources2.FeatureFlags.GetString2(440)) || byteReply.Contains(Resources2.FeatureFlags.GetString2(444)))
					{
						return new byte[0];
					}
					int byteEnd;
					// Stops at the first CR, LF or '>', so the answer "41\r\n>" keeps "41".
					for (byteEnd = 0; byteEnd < byteReply.Length && byteReply[byteEnd] != '\r' && byteReply[byteEnd] != '\n' && byteReply[byteEnd] != '>'; byteEnd++)
					{
					}
					string byteHex = byteReply.Substring(0, byteEnd);
					// Updated after each answer, so the next SendCommand waits commandDelay from
					// the latest one.
					LastActivity = App.Diagnostics2.TraceLogger.ElapsedMillis();
					result[i] = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(byteHex)[0];
				}
				return result;
			}
			else
			{
				WriteLine(EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(send));
			}
			string reply = ReceiveAdapterResponse();
			// An error marker yields an empty array, which the callers here treat as no reply.
			if (reply.Contains(Resources2.FeatureFlags.GetString2(440)) || reply.Contains(Resources2.FeatureFlags.GetString2(444)))
			{
				return new byte[0];
			}
			int end;
			// Only text before the first CR, LF or '>' is parsed; "AA01\r\n>" yields the hex
			// "AA01".
			for (end = 0; end < reply.Length && reply[end] != '\r' && reply[end] != '\n' && reply[end] != '>'; end++)
			{
			}
			string hex = reply.Substring(0, end);
			LastActivity = App.Diagnostics2.TraceLogger.ElapsedMillis();
			return EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(hex);
		}

		/// <summary>
		/// Wraps one SendCommand in the busy claim and logs the reply. On an exception it returns
		/// an empty array, and unless StopRequested is already set it also logs and calls
		/// Disconnect(true).
		/// </summary>
		private byte[] Transact(byte[] indata)
		{
			try
			{
				ClaimBusy();
				byte[] reply = SendCommand(indata);
				IsBusy = false;
				App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(468) + EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(reply), 0);
				return reply;
			}
			catch (Exception ex)
			{
				if (!StopRequested)
				{
					App.Diagnostics2.TraceLogger.AppendLog(ex.Message + Resources2.FeatureFlags.GetString2(472), 1);
					IsBusy = false;
					App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(476), 1);
					Disconnect(true);
				}
				// Cleared on both paths of the catch.
				IsBusy = false;
				return new byte[0];
			}
		}

		/// <summary>
		/// offset is 1-based: after the decrement, a 4-byte reply with offset 3 and length 5 gives
		/// count 2, so bytes 2 and 3 go to FormatValue. A reply no longer than offset - 1 bytes
		/// returns an empty string.
		/// </summary>
		public override string ExtractField(byte[] getReply, string formatType, int offset, int length, string[] arrayData, string dtcformatPos0bit)
		{
			string result = "";
			offset--;
			if (getReply.Length <= offset)
			{
				return result;
			}
			int count = getReply.Length - offset;
			if (length < count)
			{
				count = length;
			}
			byte[] field = new byte[count];
			for (int i = 0; i < field.Length; i++)
			{
				field[i] = getReply[i + offset];
			}
			result = FormatValue(field, formatType, arrayData, dtcformatPos0bit);
			return result;
		}

		/// <summary>
		/// Each pass sleeps 50 ms and returns if the selected transport is gone (not checked while
		/// IsReady). A cycle runs only when IsBusy is clear and more than Threshold ms have passed
		/// since the last cycle's start.
		/// </summary>
		private void PollLoop()
		{
			App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(504), 1);
			App.Diagnostics2.TraceLogger.Retries = 0;
			int cycle = 0;
			while (!StopRequested)
			{
				System.Threading.Thread.Sleep(50);
				if (!App.Diagnostics2.TraceLogger.IsReady)
				{
					if (Preferences.AppSettings.IsTaggedCode())
					{
						if (TcpSocket == null)
						{
							App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(508), 1);
							return;
						}
					}
					else if (Preferences.AppSettings.IsRawCode())
					{
						if (BleDevice == null || BleService == null)
						{
							App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(508), 1);
							return;
						}
					}
					else if (Port == null || !Port.IsOpen)
					{
						App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(508), 1);
						return;
					}
				}
				if (App.Diagnostics2.TraceLogger.ElapsedMillis() <= App.Diagnostics2.TraceLogger.Retries + App.Diagnostics2.TraceLogger.Threshold || IsBusy)
				{
					continue;
				}
				// Retries now holds this cycle's start time; the timing at the end and the sample
				// stamp both use it.
				App.Diagnostics2.TraceLogger.Retries = App.Diagnostics2.TraceLogger.ElapsedMillis();
				cycle++;
				// While not running, cycle goes back to 0, so interval counting starts afresh when
				// running resumes.
				if (!App.Diagnostics2.TraceLogger.IsRunning)
				{
					cycle = 0;
					System.Threading.Thread.Sleep(100);
					continue;
				}
				for (int i = 0; i < Parameters.Count; i++)
				{
					Sessions2.CommandEntry entry = Parameters[i];
					// With IsEnabled, an entry is read only on cycles divisible by its Interval,
					// so Interval 3 reads on cycles 3, 6 and 9; otherwise every selected entry is
					// read each cycle.
					if (!entry.IsSelected || (App.Diagnostics2.TraceLogger.IsEnabled && cycle % entry.Interval != 0))
					{
						continue;
					}
					if (App.Diagnostics2.TraceLogger.IsReady)
					{
						byte[][] cannedReplies = new byte[7][]
						{
							new byte[4] { 4, 251, 69, 145 },
							new byte[4] { 4, 251, 0, 198 },
							new byte[4] { 4, 251, 0, 15 },
							new byte[4] { 4, 251, 0, 92 },
							new byte[4] { 4, 251, 0, 229 },
							new byte[4] { 4, 251, 0, 128 },
							new byte[7] { 6, 90, 153, 32, 3, 7, 19 }
						};
						// While IsReady the value is a random number from 0 to 99, replaced by a
						// field of the first canned reply for formats starting with string 800,
						// then the loop sleeps commandDelay ms.
						entry.SetValue(Random.Next(0, 100).ToString() ?? "");
						if (entry.Format.StartsWith(Resources2.FeatureFlags.GetString2(800)))
						{
							entry.SetValue(ExtractField(cannedReplies[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
						}
						System.Threading.Thread.Sleep(commandDelay);
						continue;
					}
					entry.SetValue(ParseResponse(entry.Frames[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
					// Checked after each read, so a stop ends the loop between entries rather than
					// after the whole list.
					if (StopRequested)
					{
						App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(520), 1);
						return;
					}
				}
				if (App.Diagnostics2.TraceLogger.IsLocked)
				{
					System.Collections.Generic.List<Protocol2.Reading> readings = ReadRecords();
					// A null result from a failed or mismatched read leaves the previous
					// FaultSummary in place.
					if (readings != null)
					{
						string summary = "";
						for (int j = 0; j < readings.Count; j++)
						{
							// Each reading's display text is followed by string 44.
							summary = summary + readings[j].ToDisplayString() + Resources2.FeatureFlags.GetString2(44);
						}
						FaultSummary = summary;
					}
				}
				else
				{
					FaultSummary = "";
				}
				if (App.Diagnostics2.TraceLogger.IsEnabled && App.Diagnostics2.TraceLogger.Records.Count > 0)
				{
					// The sample is stamped with Retries, the start time of this cycle.
					App.Diagnostics2.TraceLogger.CurrentRecord().AddSample(App.Diagnostics2.TraceLogger.Retries, FaultSummary);
				}
				HasNewData = true;
				// elapsed is this cycle's duration. When IsEnabled, Mode keeps the longest cycle
				// seen. When not, Mode and Threshold follow the latest cycle: a 120 ms cycle makes
				// the next one wait 120 ms after this one's start.
				int elapsed = App.Diagnostics2.TraceLogger.ElapsedMillis() - App.Diagnostics2.TraceLogger.Retries;
				if (elapsed > App.Diagnostics2.TraceLogger.Mode)
				{
					App.Diagnostics2.TraceLogger.Mode = elapsed;
				}
				if (!App.Diagnostics2.TraceLogger.IsEnabled)
				{
					if (elapsed < App.Diagnostics2.TraceLogger.Mode)
					{
						App.Diagnostics2.TraceLogger.Mode = elapsed;
					}
					App.Diagnostics2.TraceLogger.Threshold = App.Diagnostics2.TraceLogger.Mode;
				}
			}
			App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(524), 1);
		}

		/// <summary>
		/// Every 20 ms it checks that the selected transport still exists, returning if not. Once
		/// keepAliveInterval ms have passed since LastActivity and IsBusy is clear, it sends
		/// keepAliveRequest through Transact.
		/// </summary>
		private void KeepAliveLoop()
		{
			App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(528), 1);
			while (!StopRequested)
			{
				System.Threading.Thread.Sleep(20);
				if (Preferences.AppSettings.IsTaggedCode())
				{
					if (TcpSocket == null)
					{
						App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(532), 1);
						return;
					}
				}
				else if (Preferences.AppSettings.IsRawCode())
				{
					if (BleDevice == null || BleService == null)
					{
						App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(532), 1);
						return;
					}
				}
				else if (Port == null || !Port.IsOpen)
				{
					App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(532), 1);
					return;
				}
				// SendCommand updates LastActivity, so any traffic postpones the keep-alive.
				if (App.Diagnostics2.TraceLogger.ElapsedMillis() > LastActivity + keepAliveInterval && !IsBusy)
				{
					byte[] reply = Transact(keepAliveRequest);
					if (reply.Length < 1)
					{
						App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(536), 1);
						// One empty reply is only logged. The disconnect waits until ErrorCount
						// exceeds 1.
						if (reply.Length == 0 && ErrorCount > 1)
						{
							App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(540), 1);
							Disconnect(true);
						}
					}
				}
			}
			App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(544), 1);
		}
	}
}
