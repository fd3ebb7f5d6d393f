/*
 * Runs one diagnostic session with a device. RunSession takes either the simulated start, when
 * TraceLogger.IsReady is set, or the subclass's ExecuteLive. It then picks request frames by
 * ModuleID and fills every ReplyCommands entry once. After that it reads or clears fault records,
 * or in the Live state starts KeepAliveLoop and MonitorLoop on their own threads. Every exchange
 * goes through Transmit, which uses SendFrame's port-dependent framing and collects follow-up
 * blocks. ExtractField slices reply bytes for FormatValue, and ReadRecords sends each module's
 * fault reply to a matching parser. The threads coordinate through IsBusy, LastActivity and
 * StopRequested.
 */
using Devices;
using App.Diagnostics2;
using Core;
using EcuDiagnostics.Support;
using Localization;
using Preferences;
using Protocol2;
using Resources2;
using Sessions2;
using System;
using System.Collections.Generic;
using System.Threading;

namespace App.Protocol
{
    public abstract class DeviceSession : SessionBase
	{
        private int startDelay = 100;

        private int responseDelay = 100;

        private int responseTimeout = 250;

        private int retryCount = 0;

        /// <summary>
        /// Minimum gap in milliseconds between LastActivity and the next write in SendFrame and
        /// SendStripped. In simulated mode MonitorLoop also sleeps this long after each entry.
        /// </summary>
        private int requestInterval = 50;

        private int errorCount = 0;

        /// <summary>
        /// Milliseconds of line silence, measured from LastActivity, after which KeepAliveLoop
        /// sends keepAliveRequest. RunSession sets it to 100 for three module IDs.
        /// </summary>
        private int keepAliveInterval = 100;

        /// <summary>
        /// Sent by KeepAliveLoop, and also by Transmit to fetch follow-up blocks. In the shown code
        /// it is assigned only in RunSession, for the modules matching strings 2548 and 2560.
        /// </summary>
        private byte[] keepAliveRequest;

        /// <summary>
        /// Reply that ParseDeviceTags and the generic ReadRecords path use instead of Transmit in
        /// simulated mode. Reset replaces it with {2, 252}, which passes the header checks and then
        /// holds no record.
        /// </summary>
        private byte[] simulatedTags;

        /// <summary>
        /// Simulated-mode reply for ParseDigitalInputs, used instead of sending readFaultsRequest.
        /// </summary>
        private byte[] simulatedInputs;

        /// <summary>
        /// Simulated-mode reply for the generic ReadRecords path, used only when ModuleID matches
        /// string 892.
        /// </summary>
        private byte[] simulatedContinentalRecords;

        /// <summary>
        /// Simulated-mode reply for ParseStatusBytes.
        /// </summary>
        private byte[] simulatedStatusBytes;

        /// <summary>
        /// Simulated-mode reply for ParseIndexedInputs.
        /// </summary>
        private byte[] simulatedIndexedInputs;

        /// <summary>
        /// Frame that every fault parser sends in live mode. RunSession picks it per module.
        /// </summary>
        private byte[] readFaultsRequest;

        /// <summary>
        /// Frame that Reset sends in live mode. RunSession picks it per module.
        /// </summary>
        private byte[] clearFaultsRequest;

        /// <summary>
        /// Indexed by the low five bits of a record's status byte. Only values 0 to 9 find an entry
        /// here; values 10 to 31 fall back to localized string 764.
        /// </summary>
        private string[] unitNames = new string[] { "0", "C", "V", "k", "l", "h", "°C", "bar", "°", "V" };

        /// <summary>
        /// bitMasks[j] equals 1 &lt;&lt; j, so j from 0 to 7 walks a byte from its lowest bit to
        /// its highest.
        /// </summary>
        private byte[] bitMasks = new byte[] { 1, 2, 4, 8, 16, 32, 64, 128 };

        /// <summary>
        /// Read only as activeOffsets[i] with i below storedOffsets.Length, which is 10. So only
        /// the first ten entries, 0 through 13, are used.
        /// </summary>
        private int[] activeOffsets = new int[] { 0, 1, 3, 4, 6, 7, 9, 10, 12, 13, 15, 16, 18, 19, 21, 22, 24, 25, 27, 28 };

        /// <summary>
        /// Every third byte from 2, one per group. They pair by index with pendingOffsets, which
        /// are every third byte from 30.
        /// </summary>
        private int[] storedOffsets = new int[] { 2, 5, 8, 11, 14, 17, 20, 23, 26, 29 };

        private int[] pendingOffsets = new int[] { 30, 33, 36, 39, 42, 45, 48, 51, 54, 57 };

        /// <summary>
        /// RunSession calls this instead of StartSimulatedSession when TraceLogger.IsReady is
        /// false. RunSession's own exchanges, starting with the module setup and entry fill, follow
        /// it.
        /// </summary>
        protected abstract void ExecuteLive();

        /// <summary>
        /// Stands in for a live connect. Unless flag 872 is set or TraceLogger is not ready, it
        /// waits two seconds and fills the entries from fixed data. It then starts MonitorLoop,
        /// raises OnConnected and ends by throwing the string-164 exception into RunSession's
        /// catch.
        /// </summary>
        protected void StartSimulatedSession()
		{
			if (!FeatureFlags.IsEnabled(872))
			{
				return;
			}
			if (TraceLogger.IsReady)
			{
				byte[][] cannedReplies = new byte[][]
				{
                    new byte[] { 0x1A, 0xF6, 0x5F, 0x44, 0x35, 0x68, 0x5F, 0x5F,  0x41, 0x38, 0x5F, 0x5F, 0x41, 0x30, 0x34, 0x36, 0x34, 0x37, 0x33, 0x39, 0x38, 0x34, 0x33, 0x32, 0x39, 0x36 },
                    new byte[] { 0x1A, 0xF6, 0x5F, 0x44, 0x35, 0x6D, 0x5F, 0x5F, 0x41, 0x44, 0x5F, 0x5F, 0x42, 0x30, 0x34, 0x36, 0x35, 0x33, 0x34, 0x37, 0x30, 0x34, 0x33, 0x39, 0x39, 0x37, 0x45 },
                    new byte[] { 0x0E, 0xF6, 0x14, 0x07, 0x03, 0x16, 0x10, 0x10, 0x06, 0x00, 0x51, 0x71, 0x18, 0x16, 0x4E }
                };
				// Twenty 100 ms sleeps make a two-second wait. IsDirty is polled before each one,
				// so a cancel is noticed within 100 ms and raises the string-144 exception.
				for (int i = 0; i < 20; i++)
				{
					if (TraceLogger.IsDirty)
					{
						throw new Exception(FeatureFlags.GetString2(144));
					}
					Thread.Sleep(100);
				}
				TraceLogger.AppendLog(FeatureFlags.GetString2(148), 1);
				EcuIdentifier = FeatureFlags.GetString2(724);
				// Entries with a nonzero first request byte are not sent. The module matching
				// string 2548 gets the bytes from string 2552, and every other module gets the
				// third canned reply.
				for (int j = 0; j < ReplyCommands.Count; j++)
				{
					CommandEntry entry = ReplyCommands[j];
					// Entries whose first request byte is 0 are not sent. Their value comes from
					// the hex of string 2544 followed by EcuIdentifier.
					if (entry.Frames[0][0] == 0)
					{
						entry.SetValue(this.ExtractField(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2544) + EcuIdentifier), entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
					}
					else
					{
						if (ModuleID == FeatureFlags.GetString2(2548))
						{
							entry.SetValue(this.ExtractField(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2552)), entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
						}
						else
						{
							 entry.SetValue(this.ExtractField(cannedReplies[2], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
						}
					}
				}
				// StopRequested must be false before the thread starts, or MonitorLoop's while
				// loop would end at once.
				StopRequested = false;
				IsConnected = true;
				new Thread(new ThreadStart(this.MonitorLoop))
				{
					Priority = ThreadPriority.Highest
				}.Start();
				this.OnConnected();
				// Once here, the method exits only by this throw. RunSession's catch does not log
				// the string-164 message as an error but still calls Disconnect(true, false).
				throw new Exception(FeatureFlags.GetString2(164));
			}
		}

		/// <summary>
		/// Connects, sets up module frames, fills entries once, then either handles fault reading
		/// or clearing and disconnects, or in the Live state starts the worker threads. A
		/// string-144 exception marks a cancel and sets LastError. Any exception ends in
		/// Disconnect.
		/// </summary>
		public override void RunSession()
		{
			if (FeatureFlags.IsEnabled(876))
			{
				return;
			}
			try
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(1292), 0);
				TraceLogger.AppendLog(FeatureFlags.GetString2(2556) + EcuScanUtilities.ByteToHex(Address), 0);
				// In the Live state, a wait of half a second, five 100 ms steps, comes before
				// connecting. A cancel through IsDirty aborts it.
				if (State == ConnectionState.Live)
				{
					for (int i = 0; i < 5; i++)
					{
						if (TraceLogger.IsDirty)
						{
							throw new Exception(FeatureFlags.GetString2(144));
						}
						Thread.Sleep(100);
					}
				}
				FormatValue(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(756)), FeatureFlags.GetString2(40), new string[]
				{
					""
				}, "");
				// In simulated mode StartSimulatedSession returns normally only when flag 872 is
				// set. Otherwise it throws, and control goes straight to the catch.
				if (TraceLogger.IsReady)
				{
					StartSimulatedSession();
				}
				else
				{
					ExecuteLive();
				}
				// A cancel raised during connect is noticed here, before any module frames are set
				// up.
				if (TraceLogger.IsDirty)
				{
					throw new Exception(FeatureFlags.GetString2(144));
				}
                // The modules matching strings 2548 and 2560 get all three frames. The module
                // matching 2576 gets only the fault frames, so its keepAliveRequest keeps whatever
                // it already held.
                if (ModuleID == FeatureFlags.GetString2(2548) || ModuleID == FeatureFlags.GetString2(2560))
				{
                    keepAliveRequest = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2564));
                    readFaultsRequest = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2568));
					clearFaultsRequest = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2572));
					keepAliveInterval = 100;
				}
				if (ModuleID == FeatureFlags.GetString2(2576))
				{
					this.readFaultsRequest = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2580));
					this.clearFaultsRequest = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2584));
					this.keepAliveInterval = 100;
				}
				// The worker threads start before the entry fill below, so in the Live state these
				// exchanges and the threads' exchanges take turns through IsBusy.
				if (State == ConnectionState.Live)
				{
					Thread keepAliveThread = new Thread(new ThreadStart(this.KeepAliveLoop));
					keepAliveThread.Priority = ThreadPriority.Highest;
					// StopRequested is cleared before the threads start. Otherwise both loops would exit on
					// their first check.
					this.StopRequested = false;
					keepAliveThread.Start();
					new Thread(new ThreadStart(MonitorLoop))
					{
						Priority = ThreadPriority.Highest
					}.Start();
				}
				// Each entry is filled once. An entry whose first request byte is 0 gets its value
				// from string 2544 plus EcuIdentifier. Any other entry costs one exchange of its
				// first frame through ParseResponse.
				for (int i = 0; i < ReplyCommands.Count; i++)
				{
					CommandEntry entry = ReplyCommands[i];
					if (entry.Frames[0][0] == 0)
					{
						entry.SetValue(this.ExtractField(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2544) + EcuIdentifier), entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
					}
					else
					{
						entry.SetValue(this.ParseResponse(entry.Frames[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
					}
				}
				// The 200 ms pause comes before reading faults. ReadRecords may return null when
				// the reply is short or has the wrong header.
				if (this.State == ConnectionState.ReadFaults)
				{
					Thread.Sleep(200);
					this.FaultCodes = this.ReadRecords();
				}
				// After a clear, faults are read again, so FaultCodes holds what the device still
				// reports.
				if (this.State == ConnectionState.ClearFaults)
				{
					Thread.Sleep(100);
					this.Reset();
					Thread.Sleep(100);
					this.FaultCodes = this.ReadRecords();
				}
				// Only the Live state keeps the session open. The fault states disconnect with
				// false as soon as they finish.
				if (State != ConnectionState.Live)
				{
					Disconnect(false);
					return;
				}
				IsConnected = true;
				OnConnected();
			}
			catch (Exception ex)
			{
				// Disconnect's first argument is false only for the string-268 message, and its
				// second is true only for a string-144 cancel. Messages 268 and 164 skip the error
				// log.
				if (ex.Message == FeatureFlags.GetString2(144))
				{
					this.LastError = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
				}
				if (ex.Message != FeatureFlags.GetString2(268) && ex.Message != FeatureFlags.GetString2(164))
				{
					TraceLogger.AppendLog(ex.Message, 2);
				}
				TraceLogger.AppendLog(FeatureFlags.GetString2(284), 1);
				this.Disconnect(ex.Message != FeatureFlags.GetString2(268), ex.Message == FeatureFlags.GetString2(144));
			}
		}

		/// <summary>
		/// Reads two 8-byte bitmaps, bytes 2-9 and 10-17, and makes one reading for each bit set in
		/// either. The reply needs at least 18 bytes and 0xFC as its second byte, or the method
		/// returns null.
		/// </summary>
		public List<Reading> ParseDigitalInputs()
		{
			List<Reading> readings = new List<Reading>();
			byte[] reply;
			if (TraceLogger.IsReady)
			{
				reply = this.simulatedInputs;
			}
			else
			{
				reply = this.Transmit(this.readFaultsRequest);
			}
			// A failed check returns null, not an empty list. MonitorLoop then keeps its last
			// summary, and RunSession stores the null in FaultCodes.
			if (reply.Length < 18 || reply[1] != 0xFC)
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
				return null;
			}
			for (int i = 0; i < 8; i++)
			{
				for (int j = 0; j < 8; j++)
				{
					if ((reply[2 + i] & this.bitMasks[j]) != 0 || (reply[10 + i] & this.bitMasks[j]) != 0)
					{
						try
						{
							Reading reading = new Reading();
							// The code number counts bits from 1. For example, bit 2 (j = 2) of
							// byte index 1 gives 1 * 8 + 3 = 11.
							byte code = (byte)(i * 8 + (j + 1));
							reading.Code = EcuScanUtilities.ByteToHex(code);
							// Status is 1 when only the second bitmap has the bit, 10 when only
							// the first does, and 11 when both do. For example, reply[3] = 0x04
							// and reply[11] = 0x04 give code 11 with status 11.
							reading.Status = (byte)((((reply[10 + i] & this.bitMasks[j]) != 0) ? 1 : 0) + (((reply[2 + i] & this.bitMasks[j]) != 0) ? 10 : 0));
							reading.Count = 32;
							reading.Category = "";
							reading.StatusText = "";
							reading.CountText = "";
							reading.DisplayCode = "";
							string statusText = "";
							if (reading.Status == 1)
							{
								statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364));
							}
							else
							{
								if (reading.Status == 10)
								{
									statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(656));
								}
								else
								{
									if (reading.Status == 11)
									{
										statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364)) + FeatureFlags.GetString2(32) + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(656));
									}
								}
							}
							string detailText = "";
							if (reading.Status == 1)
							{
								detailText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(320));
							}
							else
							{
								if (reading.Status == 10)
								{
									detailText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(632));
								}
								else
								{
									if (reading.Status == 11)
									{
										detailText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(324));
									}
								}
							}
							reading.StatusText = statusText;
							reading.Details = reading.Details + detailText + FeatureFlags.GetString2(772);
							readings.Add(reading);
						}
						catch (Exception)
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
						}
					}
				}
			}
			return readings;
		}

		/// <summary>
		/// Turns each nonzero byte from index 2 up to, but not including, the last byte into a
		/// reading, with that byte as its status. Only the length is checked; there is no header
		/// check.
		/// </summary>
		public List<Reading> ParseStatusBytes()
		{
			List<Reading> readings = new List<Reading>();
			byte[] reply;
			if (TraceLogger.IsReady)
			{
				reply = this.simulatedStatusBytes;
			}
			else
			{
				reply = this.Transmit(this.readFaultsRequest);
			}
			if (reply.Length < 2)
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
				return null;
			}
			for (int i = 2; i < reply.Length - 1; i++)
			{
				if (reply[i] != 0)
				{
					try
					{
						Reading reading = new Reading();
						// The code is the byte index minus one. Below 10 it is prefixed with
						// string 268. For example, a nonzero reply[3] gives the string-268 prefix
						// followed by "2".
						reading.Code = ((i - 1 < 10) ? FeatureFlags.GetString2(268) : "") + (i - 1).ToString();
						reading.Status = reply[i];
						reading.Count = 32;
						reading.Category = "";
						reading.StatusText = "";
						reading.CountText = "";
						reading.DisplayCode = "";
						// Status 1 gets text 360. Every other nonzero value keeps text 364.
						string statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364));
						if (reading.Status == 1)
						{
							statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(360));
						}
						reading.StatusText = statusText;
						readings.Add(reading);
					}
					catch (Exception)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
					}
				}
			}
			return readings;
		}

		/// <summary>
		/// Reads ten groups of three bitmap bytes, active, stored and pending, and reports each bit
		/// j of group i as code i followed by j + 1. For example, group 3 bit 4 gives "35". The
		/// reply needs at least 20 bytes and 0xAF as its second byte, or the method returns null.
		/// </summary>
		public List<Reading> ParseIndexedInputs()
		{
			List<Reading> readings = new List<Reading>();
			byte[] reply;
			if (TraceLogger.IsReady)
			{
				reply = this.simulatedIndexedInputs;
			}
			else
			{
				reply = this.Transmit(this.readFaultsRequest);
			}
			if (reply.Length < 20 || reply[1] != 0xAF)
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
				return null;
			}
			// storedOffsets[i] and pendingOffsets[i] describe the same group i. Offsets are
			// counted from index 2 of the reply. A reply that does not reach the last pending
			// offset, 57 (index 59), yields no readings at all, and the list comes back empty.
			for (int i = 0; i < this.storedOffsets.Length; i++)
			{
				if (reply.Length > 2 + this.pendingOffsets[this.pendingOffsets.Length - 1])
				{
					for (int j = 0; j < 8; j++)
					{
						// A reading is made only when the stored or pending byte has the bit. A
						// bit set only in the active byte makes no reading, although it still adds
						// 1 to Status.
						if ((reply[2 + this.storedOffsets[i]] & this.bitMasks[j]) != 0 || (reply[2 + this.pendingOffsets[i]] & this.bitMasks[j]) != 0)
						{
							try
							{
								Reading reading = new Reading();
								reading.Code = i.ToString() + (j + 1).ToString();
								// Status packs the three states into flags: active is 1, stored is 2,
								// pending is 4. The texts below give active priority over pending,
								// and pending over stored.
								reading.Status = (byte)((((reply[2 + this.activeOffsets[i]] & this.bitMasks[j]) != 0) ? 1 : 0) + (((reply[2 + this.storedOffsets[i]] & this.bitMasks[j]) != 0) ? 2 : 0) + (((reply[2 + this.pendingOffsets[i]] & this.bitMasks[j]) != 0) ? 4 : 0));
								reading.Count = 32;
								reading.Category = "";
								reading.StatusText = "";
								reading.CountText = "";
								reading.DisplayCode = "";
								string statusText = "";
								if ((reading.Status & 1) == 1)
								{
									statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364));
								}
								else
								{
									if ((reading.Status & 4) == 4)
									{
										statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(656));
									}
									else
									{
										if ((reading.Status & 2) == 2)
										{
											statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(360));
										}
									}
								}
								string detailText = "";
								if ((reading.Status & 1) == 1)
								{
									detailText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(324));
								}
								else
								{
									if ((reading.Status & 4) == 4)
									{
										detailText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(632));
									}
									else
									{
										if ((reading.Status & 2) == 2)
										{
											detailText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(628));
										}
									}
								}
								reading.StatusText = statusText;
								reading.Details = reading.Details + detailText + FeatureFlags.GetString2(772);
								readings.Add(reading);
							}
							catch (Exception)
							{
								TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
							}
						}
					}
				}
			}
			return readings;
		}

		/// <summary>
		/// Sends readFaultsRequest up to ten times and stops early once a reply is three bytes or
		/// shorter. The first reply is checked against simulatedTags only so the loop can start.
		/// Records are five bytes long, starting at index 2: the code, the status, two bytes not
		/// read here, and the count.
		/// </summary>
		public List<Reading> ParseDeviceTags()
		{
			List<Reading> readings = new List<Reading>();
			byte[] reply = this.simulatedTags;
			for (int i = 10; reply.Length > 3 && i > 0; i--)
			{
				if (TraceLogger.IsReady)
				{
					reply = this.simulatedTags;
				}
				else
				{
					reply = this.Transmit(this.readFaultsRequest);
				}
				// Only a short reply on the first pass returns null. Later short replies end the
				// loop, and the readings gathered so far are returned.
				if (reply.Length < 2 && i == 10)
				{
					TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
					return null;
				}
				// j + 4 stays inside the reply. For example, 12 bytes give records at j = 2 and j
				// = 7, and a trailing partial record is ignored.
				for (int j = 2; j <= reply.Length - 5; j += 5)
				{
					try
					{
						Reading reading = new Reading();
						reading.Code = EcuScanUtilities.BytesToHex(new byte[] { reply[j] }).Replace(FeatureFlags.GetString2(44), "");
						reading.Status = reply[j + 1];
						reading.Count = reply[j + 4];
						reading.Category = "";
						reading.StatusText = "";
						reading.CountText = "";
						reading.DisplayCode = EcuScanUtilities.BytesToHex(new byte[] { reply[j] }).Replace(FeatureFlags.GetString2(44), "");
						string category = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(764));
						// Status bits 0-4 pick a unit name. For example, status 0x26 has low bits
						// 6 and gives the seventh unitNames entry, and its bit 0x20 adds text 364
						// below.
						if ((int)(reading.Status & 31) < this.unitNames.Length)
						{
							category = this.unitNames[(int)(reading.Status & 31)];
						}
						reading.Category = category;
						reading.Details = reading.Details + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(768)) + FeatureFlags.GetString2(44) + category + FeatureFlags.GetString2(772);
						string statusText = "";
						// Flags 0x80, 0x40 and 0x20 each add a text, in that order, joined by
						// string 780.
						if ((reading.Status & 0x80) != 0)
						{
							statusText += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(776));
						}
						if ((reading.Status & 0x40) != 0)
						{
							statusText = statusText + ((statusText.Length > 0) ? FeatureFlags.GetString2(780) : "") + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(784));
						}
						if ((reading.Status & 0x20) != 0)
						{
							statusText = statusText + ((statusText.Length > 0) ? FeatureFlags.GetString2(780) : "") + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364));
						}
						reading.StatusText = statusText;
						reading.Details = reading.Details + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(788)) + FeatureFlags.GetString2(44) + statusText + FeatureFlags.GetString2(772);
						reading.Details = reading.Details + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(792)) + FeatureFlags.GetString2(44) + reading.Count.ToString() + FeatureFlags.GetString2(772);
						reading.CountText = reading.Count.ToString() ?? "";
						// Replies from later passes repeat codes already seen. Only the first
						// reading for each Code is kept, so in simulated mode ten identical passes
						// give one list.
						bool alreadyListed = false;
						foreach (Reading existing in readings)
						{
							if (existing.Code == reading.Code)
							{
								alreadyListed = true;
								break;
							}
						}
						if (!alreadyListed)
						{
							readings.Add(reading);
						}
					}
					catch (Exception)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(880), 0);
					}
				}
			}
			return readings;
		}

		/// <summary>
		/// Sends the fault read to a parser chosen by ModuleID. All other modules use the same
		/// five-byte record layout as ParseDeviceTags, but from a single reply and without dropping
		/// repeated codes. Any parser may return null on a bad reply.
		/// </summary>
		public override List<Reading> ReadRecords()
		{
			if (this.ModuleID == FeatureFlags.GetString2(884))
            {
				return this.ParseDigitalInputs();
            }
            else if (this.ModuleID == FeatureFlags.GetString2(888))
            {
				return this.ParseDeviceTags();
            }
            else if (this.ModuleID == FeatureFlags.GetString2(2548))
            {
                return this.ParseStatusBytes();
            }
            else if (this.ModuleID == FeatureFlags.GetString2(2560))
            {
                return this.ParseIndexedInputs();
            }
            else
            {
				List<Reading> readings = new List<Reading>();
				byte[] reply;
				// In simulated mode only the module matching string 892 uses its own canned reply.
				// All others use simulatedTags.
				if (TraceLogger.IsReady && this.ModuleID == FeatureFlags.GetString2(892))
				{
					reply = this.simulatedContinentalRecords;
				}
				else
				{
					if (TraceLogger.IsReady)
					{
						reply = this.simulatedTags;
					}
					else
					{
						reply = this.Transmit(this.readFaultsRequest);
					}
				}
				if (reply.Length < 2 || reply[1] != 0xFC)
				{
					TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
					return null;
				}
				// The condition i < Length - 4 keeps i + 4, the count byte, inside the reply.
				for (int i = 2; i < reply.Length - 4; i += 5)
				{
					try
					{
						Reading reading = new Reading();
						reading.Code = EcuScanUtilities.BytesToHex(new byte[] { reply[i] }).Replace(FeatureFlags.GetString2(44), "");
						reading.Status = reply[i + 1];
						reading.Count = reply[i + 4];
						reading.Category = "";
						reading.StatusText = "";
						reading.CountText = "";
						reading.DisplayCode = EcuScanUtilities.BytesToHex(new byte[] { reply[i] }).Replace(FeatureFlags.GetString2(44), "");
						string category = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(764));
						if ((int)(reading.Status & 31) < this.unitNames.Length)
						{
							category = this.unitNames[(int)(reading.Status & 31)];
						}
						reading.Category = category;
						reading.Details = reading.Details + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(768)) + FeatureFlags.GetString2(44) + category + FeatureFlags.GetString2(772);
						string statusText = "";
						if ((reading.Status & 0x80) != 0)
						{
							statusText += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(776));
						}
						if ((reading.Status & 0x40) != 0)
						{
							statusText = statusText + ((statusText.Length > 0) ? FeatureFlags.GetString2(780) : "") + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(784));
						}
						if ((reading.Status & 0x20) != 0)
						{
							statusText = statusText + ((statusText.Length > 0) ? FeatureFlags.GetString2(780) : "") + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364));
						}
						reading.StatusText = statusText;
						reading.Details = reading.Details + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(788)) + FeatureFlags.GetString2(44) + statusText + FeatureFlags.GetString2(772);
						reading.Details = reading.Details + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(792)) + FeatureFlags.GetString2(44) + reading.Count.ToString() + FeatureFlags.GetString2(772);
						reading.CountText = reading.Count.ToString() ?? "";
						readings.Add(reading);
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(2588) + ex.Message, 0);
					}
					// For the module matching string 892 each record is six bytes. The extra byte
					// is skipped, so records start at index 2, then 8, then 14.
					if (this.ModuleID == FeatureFlags.GetString2(892))
					{
						i++;
					}
				}
				return readings;
            }
		}

		/// <summary>
		/// Returns the text for the highest of the low four bits that is set, checking 8 before 4,
		/// 2 and 1. For example, 0x06 gives text 640. Returns "" when none of them is set.
		/// </summary>
		private string GetSeverityText(byte s)
		{
			string ret = "";
			if ((s & 8) != 0)
			{
				ret = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(636));
			}
			else
			{
				if ((s & 4) != 0)
				{
					ret = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(640));
				}
				else
				{
					if ((s & 2) != 0)
					{
						ret = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(644));
					}
					else
					{
						if ((s & 1) != 0)
						{
							ret = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(648));
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// In simulated mode it only empties simulatedTags, as described at that field. In live
		/// mode it sends clearFaultsRequest. A reply whose second byte is not 9 is only logged;
		/// nothing is thrown or returned.
		/// </summary>
		public override void Reset()
		{
			if (TraceLogger.IsReady)
			{
				this.simulatedTags = new byte[]
				{
					2, 252
				};
				return;
			}
			byte[] reply = this.Transmit(this.clearFaultsRequest);
			if (reply.Length < 2 || reply[1] != 9)
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(372), 1);
			}
		}

		/// <summary>
		/// In simulated mode it waits three seconds, unless the format contains string 1068, and
		/// reports the result from the format text alone. In live mode ExecuteCommand sends the
		/// frames.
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
				return;
			}
			this.ExecuteCommand(entry);
		}

		/// <summary>
		/// Sends the entry's first frame and decides whether it worked. It then sends any further
		/// frames after fixed waits and finally reports the text-380 result. A failure reports text
		/// 416 and waits up to 1.8 seconds.
		/// </summary>
		private void ExecuteCommand(CommandEntry entry)
		{
			if (FeatureFlags.IsEnabled(880))
			{
				return;
			}
			byte[] reply = this.Transmit(entry.Frames[0]);
			bool failed = false;
			if (reply == null || reply.Length == 0)
			{
				failed = true;
			}
			else
			{
				// A one-byte reply passes. A longer reply fails unless its second byte is 9 or 13.
				if (reply.Length > 1 && reply[1] != 9 && reply[1] != 13)
				{
					failed = true;
				}
			}
            // This one request and reply pair, compared as hex text, counts as success even when
            // the byte check above failed.
            if (EcuScanUtilities.BytesToHex(entry.Frames[0]) == FeatureFlags.GetString2(2592) && EcuScanUtilities.BytesToHex(reply) == FeatureFlags.GetString2(2596))
            {
                failed = false;
            }
			if (failed)
			{
				string detail = "";
				this.ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(416)), detail);
				// Each wait is made of 100 ms steps that are skipped while IsDirty is set, so a
				// cancel shortens every wait to almost nothing.
				for (int i = 0; i < 18; i++)
				{
					if (!TraceLogger.IsDirty)
					{
						Thread.Sleep(100);
					}
				}
				return;
			}
            // With three or more frames, each later frame follows a two-second wait. With exactly
            // two frames, the second follows eight seconds. A single frame is followed by a
            // ten-second wait.
            if (entry.Frames.Length > 2)
            {
                for (int j = 1; j < entry.Frames.Length; j++)
                {
                    for (int k = 0; k < 20; k++)
                    {
                        if (!TraceLogger.IsDirty)
                        {
                            Thread.Sleep(100);
                        }
                    }
                    this.Transmit(entry.Frames[j]);
                }
            }
            else if (entry.Frames.Length == 2)
			{
                for (int j = 1; j < entry.Frames.Length; j++)
				{
					for (int k = 0; k < 80; k++)
					{
						if (!TraceLogger.IsDirty)
						{
							Thread.Sleep(100);
						}
					}
					this.Transmit(entry.Frames[j]);
				}
			}
			else
			{
                for (int j = 0; j < 100; j++)
				{
					if (!TraceLogger.IsDirty)
					{
						Thread.Sleep(100);
					}
				}
			}
			this.ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
		}

		/// <summary>
		/// Sends the request once. Format string 1104 returns the whole reply as hex; any other
		/// format goes through ExtractField.
		/// </summary>
		public override string ParseResponse(byte[] request, string format, int offset, int length, string[] options, string defaultValue)
		{
			byte[] reply = Transmit(request);
			if (format == FeatureFlags.GetString2(1104))
			{
				return EcuScanUtilities.BytesToHex(reply);
			}
			return this.ExtractField(reply, format, offset, length, options, defaultValue);
		}

		/// <summary>
		/// Appends a one-byte sum of all bytes, modulo 256. For example, 01 02 FF becomes 01 02 FF
		/// 02, because 0x102 wraps to 0x02. It does not wait for requestInterval and does not set
		/// LastActivity; Transmit sets LastActivity.
		/// </summary>
		private byte[] SendChecksummed(byte[] s)
		{
			string reply = null;
			if (!FeatureFlags.IsEnabled(884))
			{
				byte[] frame = new byte[s.Length + 1];
				byte checksum = 0;
				for (int i = 0; i < s.Length; i++)
				{
					frame[i] = s[i];
					checksum += s[i];
				}
				frame[frame.Length - 1] = checksum;
				WriteLine(EcuScanUtilities.BytesToHex(frame));
				reply = ReceiveAdapterResponse();
			}
			// A reply containing string 440 or 444 becomes an empty array, which Transmit's
			// callers treat as no answer.
			if (reply.Contains(FeatureFlags.GetString2(440)) || reply.Contains(FeatureFlags.GetString2(444)))
			{
				return new byte[0];
			}
			int j = 0;
			// Only the text before the first CR, LF or '>' is read as hex. Anything after that is
			// dropped.
			for (; j < reply.Length; j++)
			{
				if (reply[j] == '\r' || reply[j] == '\n' || reply[j] == '>')
				{
					break;
				}
			}
			return EcuScanUtilities.HexToBytes(reply.Substring(0, j));
		}

		/// <summary>
		/// Waits until requestInterval milliseconds have passed since LastActivity. It then writes
		/// every byte but the first, followed by a checksum that still includes the first byte. For
		/// example, 03 10 20 writes 10 20 then 33. The modules matching strings 2548 and 2560 get
		/// no checksum.
		/// </summary>
		private byte[] SendStripped(byte[] s)
		{
			if (!FeatureFlags.IsEnabled(888))
			{
				while (TraceLogger.ElapsedMillis() < this.LastActivity + requestInterval)
				{
					Thread.Sleep(1);
				}
				byte checksum = 0;
				byte[] payload = new byte[s.Length - 1];
				for (int i = 0; i < s.Length; i++)
				{
					if (i > 0)
					{
						payload[i - 1] = s[i];
					}
					checksum += s[i];
				}
				if (!(ModuleID == FeatureFlags.GetString2(2548) || ModuleID == FeatureFlags.GetString2(2560)))
				{
					WriteLine(EcuScanUtilities.BytesToHex(payload) + EcuScanUtilities.ByteToHex(checksum));
				}
				else
				{
					WriteLine(EcuScanUtilities.BytesToHex(payload));
				}
			}
			string reply = ReceiveAdapterResponse();
			if (reply.Contains(FeatureFlags.GetString2(440)) || reply.Contains(FeatureFlags.GetString2(444)))
			{
				return new byte[0];
			}
			// Strings 1000 and 1268 are removed from the reply before it is cut at the first line
			// end or '>'.
			reply = reply.Replace(FeatureFlags.GetString2(1000), "").Replace(FeatureFlags.GetString2(1268), "");
			int i2 = 0;
			for (; i2 < reply.Length; i2++)
			{
				if (reply[i2] == '\r' || reply[i2] == '\n' || reply[i2] == '>')
				{
					break;
				}
			}
			string replyHex = reply.Substring(0, i2);
			this.LastActivity = TraceLogger.ElapsedMillis();
			return EcuScanUtilities.HexToBytes(replyHex);
		}

		/// <summary>
		/// Chooses the framing. Port indexes 4, 5 and 10 go to SendChecksummed, and 7 and 12 go to
		/// SendStripped. Other ports wait out requestInterval here. Flag 892 skips both the port
		/// routing and the wait, and always takes the checksum branch below.
		/// </summary>
		private byte[] SendFrame(byte[] s)
		{
			byte checksum = 0;
			bool checksumOnly = FeatureFlags.IsEnabled(892);
			if (!checksumOnly)
			{
				if (AppSettings.PortIndex() == 4 || AppSettings.PortIndex() == 5 || AppSettings.PortIndex() == 10)
				{
					return this.SendChecksummed(s);
				}
				if (AppSettings.PortIndex() == 7 || AppSettings.PortIndex() == 12)
				{
					return this.SendStripped(s);
				}
				while (TraceLogger.ElapsedMillis() < this.LastActivity + requestInterval)
				{
					Thread.Sleep(1);
				}
			}
			// In special mode B, a three-byte frame FF FF xx is sent as string 1248 plus the hex
			// of xx, and the frame 02 09 as string 1252.
			if (!checksumOnly && AppSettings.IsSpecialModeB() && s.Length == 3 && s[0] == 255 && s[1] == 255)
			{
				WriteLine(FeatureFlags.GetString2(1248) + EcuScanUtilities.ByteToHex(s[2]));
			}
			else
			{
                if (!checksumOnly && AppSettings.IsSpecialModeB() && s.Length == 2 && s[0] == 2 && s[1] == 9)
				{
					WriteLine(FeatureFlags.GetString2(1252));
				}
				else
				{
					// A checksum, the same modulo-256 sum as in SendChecksummed, is added before
					// the string-164 suffix, except for the modules matching strings 2548 and
					// 2560.
					if (checksumOnly || AppSettings.IsSpecialModeB())
					{
						for (int j = 0; j < s.Length; j++)
						{
							checksum += s[j];
						}
						if (ModuleID == FeatureFlags.GetString2(2548) || ModuleID == FeatureFlags.GetString2(2560))
						{
							WriteLine(EcuScanUtilities.BytesToHex(s) + FeatureFlags.GetString2(164));
						}
						else
						{
							WriteLine(EcuScanUtilities.BytesToHex(s) + EcuScanUtilities.ByteToHex(checksum) + FeatureFlags.GetString2(164));
						}
					}
					else
					{
						WriteLine(EcuScanUtilities.BytesToHex(s));
					}
				}
			}
			string reply = ReceiveAdapterResponse();
			if (reply.Contains(FeatureFlags.GetString2(440)) || reply.Contains(FeatureFlags.GetString2(444)))
			{
				return new byte[0];
			}
			int i = 0;
			for (; i < reply.Length; i++)
			{
				if (reply[i] == '\r' || reply[i] == '\n' || reply[i] == '>')
				{
					break;
				}
			}
			// Like the other send paths, only the text before the first line end or '>' becomes
			// bytes. Then LastActivity is stamped.
			string replyHex = reply.Substring(0, i);
			this.LastActivity = TraceLogger.ElapsedMillis();
			return EcuScanUtilities.HexToBytes(replyHex);
		}

		/// <summary>
		/// Only one exchange may be on the wire at a time. The IsBusy flag is the lock: it is spun on
		/// here, and MonitorLoop and KeepAliveLoop both skip their turn while it is set. Every exit
		/// path clears it again, and any failure returns an empty array, which callers treat as no
		/// answer.
		/// </summary>
		private byte[] Transmit(byte[] s)
		{
			List<byte> collected = new List<byte>();
			try
			{
				this.ClaimBusy();
				byte[] block = this.SendFrame(s);
				int count = block.Length;
				// The last byte of each block, or the last two for the module matching string
				// 2560, is not collected. For example, an 8-byte first block adds 7 bytes.
				if (ModuleID == FeatureFlags.GetString2(2560))
				{
					count -= 2;
				}
				else
				{
					count--;
				}
				for (int i = 0; i < count; i++)
				{
					collected.Add(block[i]);
				}
				// Follow-up blocks are requested with keepAliveRequest, up to ten of them, until a
				// block is empty or has 9 as its second byte. The module matching string 2548, and
				// any first block shorter than 6 bytes, request none.
				int blocksLeft = 10;
				if (ModuleID == FeatureFlags.GetString2(2548))
				{
					blocksLeft = 0;
				}
				if (block.Length < 6)
				{
					blocksLeft = 0;
				}
				else
				{
					while (block.Length != 0 && block[1] != 9 && blocksLeft > 0)
					{
						block = this.SendFrame(this.keepAliveRequest);
						count = block.Length;
						if (ModuleID == FeatureFlags.GetString2(2560))
						{
							count -= 2;
						}
						else
						{
							count--;
						}
						// Follow-up blocks also lose their first two bytes. For example, an 8-byte
						// block with 7 counted adds bytes 2 to 6, which is five bytes.
						if (count > 2)
						{
							for (int j = 2; j < count; j++)
							{
								collected.Add(block[j]);
							}
						}
						blocksLeft--;
					}
				}
				this.LastActivity = TraceLogger.ElapsedMillis();
				this.IsBusy = false;
				TraceLogger.AppendLog(FeatureFlags.GetString2(468) + EcuScanUtilities.BytesToHex(collected.ToArray()), 0);
				return collected.ToArray();
			}
			catch (Exception ex)
			{
				// While a stop is in progress, errors are dropped silently. Otherwise they are
				// logged and the session is disconnected.
				if (!StopRequested)
				{
					TraceLogger.AppendLog(ex.Message + FeatureFlags.GetString2(472), 1);
					this.IsBusy = false;
					TraceLogger.AppendLog(FeatureFlags.GetString2(476), 1);
					this.Disconnect(true);
				}
				this.IsBusy = false;
				return new byte[0];
			}
		}

		/// <summary>
		/// Offset counts from data[1], because it is raised by one first. At most length bytes are
		/// taken, fewer near the end. For example, data of 5 bytes with offset 2 and length 4
		/// passes data[3] and data[4] to FormatValue. Data that ends before the raised offset gives
		/// "".
		/// </summary>
		public override string ExtractField(byte[] data, string format, int offset, int length, string[] options, string defaultValue)
		{
			string ret = "";
			byte[] fieldBytes = null;
			if (!FeatureFlags.IsEnabled(896))
			{
				offset++;
				if (data.Length <= offset)
				{
					return ret;
				}
				int count = data.Length - offset;
				if (length < count)
				{
					count = length;
				}
				fieldBytes = new byte[count];
			}
			for (int j = 0; j < fieldBytes.Length; j++)
			{
				fieldBytes[j] = data[j + offset];
			}
			ret = this.FormatValue(fieldBytes, format, options, defaultValue);
			return ret;
		}

		/// <summary>
		/// Polls the selected parameters in cycles until StopRequested is set, or until the link
		/// object for the configured transport is gone, which the check skips in simulated mode. A
		/// cycle starts once Threshold milliseconds have passed since the last cycle start, held in
		/// TraceLogger.Retries, and the line is not busy.
		/// </summary>
		private void MonitorLoop()
		{
			if (FeatureFlags.IsEnabled(900))
			{
				return;
			}
			TraceLogger.AppendLog(FeatureFlags.GetString2(504), 1);
			TraceLogger.Retries = 0;
			int cycle = 0;
			SortedList<string, byte[]> replyCache = new SortedList<string, byte[]>();
            while (!this.StopRequested)
            {
                Thread.Sleep(40);
                if (!TraceLogger.IsReady && (!AppSettings.IsTaggedCode() && !AppSettings.IsRawCode() && (this.Port == null || !this.Port.IsOpen) || AppSettings.IsTaggedCode() && this.TcpSocket == null || !AppSettings.IsTaggedCode() && AppSettings.IsRawCode() && (this.BleDevice == null || this.BleService == null)))
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(508), 1);
                    return;
                }
                if (TraceLogger.ElapsedMillis() > TraceLogger.Retries + TraceLogger.Threshold && !this.IsBusy)
                {
                    TraceLogger.Retries = TraceLogger.ElapsedMillis();
                    cycle++;
                    // While TraceLogger is not running, no parameters are read and the cycle count
                    // stays at 0, so interval counting restarts when it resumes.
                    if (!TraceLogger.IsRunning)
                    {
                        cycle = 0;
                        Thread.Sleep(100);
                    }
                    else
                    {
                        for (int i = 0; i < this.Parameters.Count; i++)
                        {
                            CommandEntry entry = this.Parameters[i];
                            // With IsEnabled set, an entry is polled only on cycles whose count is
                            // a multiple of its Interval. Otherwise every flagged entry is polled on
                            // each cycle.
                            if (entry.IsSelected && (!TraceLogger.IsEnabled || cycle % entry.Interval == 0))
                            {
                                if (TraceLogger.IsReady)
                                {
                                    byte[][] cannedReplies = new byte[][]
                                    {
                                        new byte[]
                                        {
                                            4,
                                            251,
                                            0,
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
                                    // The random value is what remains for frames that are not
                                    // three bytes long, unless the format starts with string 800.
                                    // Three-byte frames pick a canned reply by their third byte: 1
                                    // to 6 pick the first six replies, and any other value reuses
                                    // the sixth.
                                    entry.SetValue(this.Random.Next(0, 100).ToString() ?? "");
                                    if (entry.Frames[0].Length == 3)
                                    {
                                        if (entry.Frames[0][2] == 1)
                                        {
                                            entry.SetValue(this.ExtractField(cannedReplies[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                        }
                                        else
                                        {
                                            if (entry.Frames[0][2] == 2)
                                            {
                                                entry.SetValue(this.ExtractField(cannedReplies[1], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                            }
                                            else
                                            {
                                                if (entry.Frames[0][2] == 3)
                                                {
                                                    entry.SetValue(this.ExtractField(cannedReplies[2], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                                }
                                                else
                                                {
                                                    if (entry.Frames[0][2] == 4)
                                                    {
                                                        entry.SetValue(this.ExtractField(cannedReplies[3], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                                    }
                                                    else
                                                    {
                                                        if (entry.Frames[0][2] == 5)
                                                        {
                                                            entry.SetValue(this.ExtractField(cannedReplies[4], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                                        }
                                                        else
                                                        {
                                                            if (entry.Frames[0][2] == 6)
                                                            {
                                                                entry.SetValue(this.ExtractField(cannedReplies[5], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                                            }
                                                            else
                                                            {
                                                                entry.SetValue(this.ExtractField(cannedReplies[5], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (entry.Format.StartsWith(FeatureFlags.GetString2(800)))
                                        {
                                            entry.SetValue(this.ExtractField(cannedReplies[0], entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                        }
                                    }
                                    Thread.Sleep(requestInterval);
                                }
                                else
                                {
                                    // The cache is keyed by the hex of the first frame. Entries
                                    // that share a request within one cycle cost a single
                                    // exchange. It is cleared at the end of each cycle, so the
                                    // next cycle fetches fresh values.
                                    if (replyCache.ContainsKey(EcuScanUtilities.BytesToHex(entry.Frames[0])))
                                    {
                                        byte[] reply = replyCache[EcuScanUtilities.BytesToHex(entry.Frames[0])];
                                        entry.SetValue(this.ExtractField(reply, entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                    }
                                    else
                                    {
                                        byte[] reply = this.Transmit(entry.Frames[0]);
                                        entry.SetValue(this.ExtractField(reply, entry.Format, entry.Offset, entry.Length, entry.Labels, entry.Unit));
                                        replyCache.Add(EcuScanUtilities.BytesToHex(entry.Frames[0]), reply);
                                    }
                                    // The stop flag is checked after each live exchange, so a stop
                                    // ends the loop without finishing the cycle.
                                    if (this.StopRequested)
                                    {
                                        TraceLogger.AppendLog(FeatureFlags.GetString2(520), 1);
                                        return;
                                    }
                                }
                            }
                        }
                        // While IsLocked is set, faults are re-read each cycle and joined with
                        // string 44. A null result keeps the previous FaultSummary.
                        if (TraceLogger.IsLocked)
                        {
                            List<Reading> faults = this.ReadRecords();
                            if (faults != null)
                            {
                                string summary = "";
                                for (int k = 0; k < faults.Count; k++)
                                {
                                    summary = summary + faults[k].ToDisplayString() + FeatureFlags.GetString2(44);
                                }
                                this.FaultSummary = summary;
                            }
                        }
                        else
                        {
                            this.FaultSummary = "";
                        }
                        if (TraceLogger.IsEnabled && TraceLogger.Records.Count > 0)
                        {
                            // The sample is stamped with this cycle's start time, not the time it
                            // ends.
                            TraceLogger.CurrentRecord().AddSample(TraceLogger.Retries, this.FaultSummary);
                        }
                        this.HasNewData = true;
                        // cycleTime is how long this cycle took, and Mode only grows while IsEnabled is
                        // set. When it is not set, Mode and Threshold follow the last cycle's
                        // duration. For example, a 180 ms cycle makes the next one wait at least
                        // 180 ms.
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
                        replyCache.Clear();
                    }
                }
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(524), 1);
		}

		/// <summary>
		/// Does any work only when flag 904 is set; otherwise it returns at once. Every 20 ms it
		/// checks the same link condition as MonitorLoop, with no simulated-mode exemption, and
		/// sends keepAliveRequest once the line has been idle for keepAliveInterval milliseconds.
		/// </summary>
		private void KeepAliveLoop()
		{
			if (FeatureFlags.IsEnabled(904))
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(528), 1);
				while (!this.StopRequested)
				{
					Thread.Sleep(20);
					if (!AppSettings.IsTaggedCode() && !AppSettings.IsRawCode() && (this.Port == null || !this.Port.IsOpen) || AppSettings.IsTaggedCode() && this.TcpSocket == null || !AppSettings.IsTaggedCode() && AppSettings.IsRawCode() && (this.BleDevice == null || this.BleService == null))
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(532), 1);
						return;
					}
					// Any exchange updates LastActivity, so traffic from other threads postpones the
					// keep-alive. A reply whose second byte is 9 counts as acknowledged.
					if (TraceLogger.ElapsedMillis() > this.LastActivity + this.keepAliveInterval && !this.IsBusy)
					{
                        byte[] reply = this.Transmit(this.keepAliveRequest);
						if (reply.Length < 2 || reply[1] != 9)
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(536), 1);
							// The link is dropped only when nothing came back and ErrorCount is above 1.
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
	}
}
