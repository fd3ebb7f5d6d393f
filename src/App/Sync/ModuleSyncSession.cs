/*
 * Reads a module's configuration block and two companion blocks, turns their component bitmasks
 * into a per-component state list, and can write the configuration block back to each present
 * component. RunSession copies Parameters and ReplyCommands into sourceParameters and readValues.
 * It then reads the blocks up to three times through sessions made by SessionBase.Create, extracts
 * the mask arrays, adjusts ConfigBlock and rebuilds ReplyCommands from the copies. ProcessItem
 * sends entries either to ApplyEntry, which edits bits of ConfigBlock, or to WriteConfiguration,
 * which sends the whole block in one frame. WriteConfiguration relies on presentMask and
 * sourceParameters, so it needs a completed RunSession first. ParseResponse and ExtractField read
 * display fields out of ConfigBlock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using App.Diagnostics;
using App.Diagnostics2;
using Core;
using EcuDiagnostics.Support;
using Localization;
using Preferences;
using Protocol2;
using Resources2;
using Scanning;
using Sessions2;
namespace App.Sync
{
	/// <summary>
	/// Results leave the class through ReportResult, ReportProgress, LastError, WriteSucceeded and
	/// the public counters and flags set in RunSession.
	/// </summary>
	public sealed class ModuleSyncSession : SessionBase
	{
		/// <summary>
		/// Entries copied from Parameters by RunSession. Each one's Offset and the first two hex
		/// digits of Labels[0] pick a mask bit, and its Format carries the target address and
		/// command suffix used by WriteConfiguration.
		/// </summary>
		private List<CommandEntry> sourceParameters = new List<CommandEntry>();
		/// <summary>
		/// readValues receives values from every ReadParameters call and is matched by Key. Each
		/// mask array holds 16 bytes, but the 8-byte layout in RunSession fills only the first 8.
		/// The counters and BlocksMatch and HasFlaggedEntry are set by RunSession. checksumBits
		/// maps a bit position 0..7 to its single-bit mask.
		/// </summary>
		private List<CommandEntry> readValues;private byte[] blockB;private byte[] blockC;private byte[] detectedMask = new byte[16];private byte[] configuredMask = new byte[16];private byte[] presentMask = new byte[16];private byte[] configuredMaskB = new byte[16];private byte[] presentMaskB = new byte[16];public int AddedCount;public int RemovedCount;public bool BlocksMatch;public bool HasFlaggedEntry;private byte[] checksumBits = { 1, 2, 4, 8, 16, 32, 64, 128 };
		/// <summary>
		/// Protocol, header and init sequence are kept so that RunSession can open its read
		/// sessions with the same settings. readValues starts empty and is filled later.
		/// </summary>
		public ModuleSyncSession(string protocol, byte address, string header, List<CommandEntry> identification, List<CommandEntry> parameters, string initSequence) : base(address, identification, parameters)
		{
			this.ProtocolID = protocol;
			this.HeaderId = header;
			this.InitSequence = initSequence;
			this.readValues = new List<CommandEntry>();
		}
		/// <summary>
		/// Only redraws the view; error is ignored.
		/// </summary>
		public override void Disconnect(bool error, bool cancelled)
		{
			OnDisconnected(cancelled);
		}
		/// <summary>
		/// Builds one write frame from ConfigBlock and sends it separately to every component whose
		/// present bit is set. For each one it picks a protocol from the component's Format,
		/// prompts the user when the protocol kind changes, retries once on a short status and
		/// reports the outcome. It ends by uploading the log and reporting overall success or the
		/// first error.
		/// </summary>
		private void WriteConfiguration(CommandEntry entry)
		{
			// When FeatureFlags.IsEnabled(1632) returns true the method does nothing at all, not
			// even a final report.
			if (FeatureFlags.IsEnabled(1632))
			{
			}
			else
			{
				Thread.Sleep(500);
				TraceLogger.AppendLog(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5044)), 2);
				SessionBase session;
				// Frame layout: byte 0 holds the frame length minus one, bytes 1 to 3 are fixed,
				// and ConfigBlock follows from byte 4. For example, a 60-byte ConfigBlock gives a
				// 64-byte frame with frame[0] = 63.
				byte[] frame = new byte[this.ConfigBlock.Length + 4];
				frame[0] = (byte)(frame.Length - 1);
				frame[1] = 46;
				frame[2] = 32;
				frame[3] = 35;
				CommandEntry writeEntry;
				bool allOk;
				bool preferPrimary;
				string firstError;
				int protocolKind;
				int currentKind;
				for (int i = 0; i < this.ConfigBlock.Length; i++)
				{
					frame[i + 4] = this.ConfigBlock[i];
				}
				// One entry with a single frame is built once and queued unchanged to every
				// component's session.
				writeEntry = new CommandEntry();
				writeEntry.Frames = new byte[][]
				{
					frame
				};
				writeEntry.Offset = 1;
				writeEntry.Length = 1;
				writeEntry.Name = FeatureFlags.GetString2(5048);
				writeEntry.Format = FeatureFlags.GetString2(36);
				writeEntry.DisplayUnit = "";
				writeEntry.Description = "";
				writeEntry.Labels = new string[]
				{
					""
				};
				writeEntry.Key = "";
				writeEntry.Id = 10455;
				// For these modules a 16-bit checksum is computed over frame bytes from the last
				// one down to index 29. The register starts at 1 and shifts right once per bit,
				// XORed with 33800 whenever the bit shifted out was 1. Each set bit of a frame
				// byte XORs the current register value into the checksum. Frame bytes 10 to 14 are
				// outside that range, so stamping them does not change the input.
				if (this.ModuleID.StartsWith(FeatureFlags.GetString2(2096)))
				{
					ushort checksum = 0;
					ushort lfsr = 1;
					int index;
					for (index = frame.Length - 1; index > 28; index--)
					{
						for (int bit = 0; bit < 8; bit++)
						{
							bool carry = (lfsr & 1) == 1;
							lfsr >>= 1;
							if (carry)
							{
								lfsr ^= 33800;
							}
							if ((frame[index] & this.checksumBits[bit]) != 0)
							{
								checksum ^= lfsr;
							}
						}
					}
					// The checksum is appended in decimal to a prefix text, and the last five
					// characters go into frame bytes 10 to 14 as character codes. For a checksum
					// such as 1234, the first of those five bytes is the prefix's last character,
					// followed by '1', '2', '3' and '4'. The stamp is written only when
					// TraceState.Alias equals TraceState.Signature.
					string checksumText = FeatureFlags.GetString2(5052) + checksum;
					if (TraceState.Alias == TraceState.Signature)
					{
						frame[10] = Convert.ToByte(checksumText[checksumText.Length - 5]);
						frame[11] = Convert.ToByte(checksumText[checksumText.Length - 4]);
						frame[12] = Convert.ToByte(checksumText[checksumText.Length - 3]);
						frame[13] = Convert.ToByte(checksumText[checksumText.Length - 2]);
						frame[14] = Convert.ToByte(checksumText[checksumText.Length - 1]);
					}
				}
				// Loop state: allOk drops on any failure, preferPrimary picks the init sequence
				// for protocol kind 6, firstError keeps the first failure text, and currentKind of
				// -1 means no component has been handled yet.
				allOk = true;
				preferPrimary = true;
				firstError = "";
				protocolKind = 0;
				currentKind = -1;
				// The finished frame, including any checksum stamp, is logged in hex before the
				// first component is written.
				TraceLogger.AppendLog(FeatureFlags.GetString2(5056), 0);
				TraceLogger.AppendLog(EcuScanUtilities.BytesToHex(frame), 0);
				int p;
				for (p = 0; p < this.sourceParameters.Count; p++)
				{
					CommandEntry parameter = this.sourceParameters[p];
					// Uses the same mask rule as RunSession, so a component is written only if it
					// was marked present when the blocks were read.
					byte mask = byte.Parse(parameter.Labels[0].Substring(0, 2), NumberStyles.HexNumber);
					bool ok = true;
					// Only components whose present bit is set are written, using the same mask
					// and Offset rule as RunSession.
					if ((this.presentMask[parameter.Offset - 1] & mask) != 0)
					{
						// The first two hex digits of Format give the target address. The rest is
						// a suffix that selects the protocol and init sequence: three known
						// suffixes give kinds 3, 0 and 5, and any other suffix gives kind 6.
						byte address = byte.Parse(parameter.Format.Substring(0, 2), NumberStyles.HexNumber);
						string commandSuffix = parameter.Format.Substring(2);
						string status = "";
						byte[] response = new byte[0];
						if (commandSuffix == FeatureFlags.GetString2(5060))
						{
							protocolKind = 3;
							session = SessionBase.Create(FeatureFlags.GetString2(16), this.HeaderId, address, this.readValues, this.Parameters, FeatureFlags.GetString2(3776), null);
						}
						else
						{
							if (commandSuffix == FeatureFlags.GetString2(5064))
							{
								protocolKind = 0;
								session = SessionBase.Create(FeatureFlags.GetString2(20), this.HeaderId, address, this.readValues, this.Parameters, FeatureFlags.GetString2(3756), null);
							}
							else
							{
								if (commandSuffix == FeatureFlags.GetString2(5068))
								{
									protocolKind = 5;
									session = SessionBase.Create(FeatureFlags.GetString2(2308), this.HeaderId, address, this.readValues, this.Parameters, FeatureFlags.GetString2(5072), null);
								}
								else
								{
									protocolKind = 6;
									if (preferPrimary)
									{
										session = SessionBase.Create(FeatureFlags.GetString2(20), this.HeaderId, address, this.readValues, this.Parameters, FeatureFlags.GetString2(3936), null);
									}
									else
									{
										session = SessionBase.Create(FeatureFlags.GetString2(20), this.HeaderId, address, this.readValues, this.Parameters, FeatureFlags.GetString2(3756), null);
									}
								}
							}
						}
						session.ModuleID = this.ModuleID;
						// The first written component sets currentKind without prompting; later
						// components are compared against it.
						if (currentKind == -1)
						{
							currentKind = protocolKind;
						}
						// When the protocol kind changes and neither IsSpecialModeB nor port 15
						// applies, currentKind is updated and the user sees a kind-specific
						// prompt. With IsSpecialModeB, currentKind stays different, which is what
						// lets the retry below fire.
						if (currentKind != protocolKind)
						{
							if (!AppSettings.IsSpecialModeB())
							{
								if (AppSettings.PortIndex() != 15)
								{
									currentKind = protocolKind;
									string prompt = "";
									if (protocolKind == 0)
									{
										prompt = string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5076)), FeatureFlags.GetString2(5080));
									}
									else
									{
										if (protocolKind == 3)
										{
											prompt = string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5084)), FeatureFlags.GetString2(5088));
										}
										else
										{
											if (protocolKind == 5)
											{
												prompt = string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5092)), FeatureFlags.GetString2(5096));
											}
											else
											{
												if (protocolKind == 6)
												{
													prompt = string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(3940)), FeatureFlags.GetString2(5100));
												}
											}
										}
									}
									this.ReportResult(false, prompt, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(3944)));
									// The wait drops by 100 after each 100 ms sleep, so it polls
									// at most six times (about 0.6 s) for
									// TraceLogger.IsCollecting.
									int wait = 600;
									while (wait > 0 && !TraceLogger.IsCollecting)
									{
										Thread.Sleep(100);
										wait += -100;
									}
								}
							}
						}
						this.ReportResult(true, LocalizedTextLoader.GetTextTableValue(entry.Description), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5104)) + FeatureFlags.GetString2(44) + parameter.Name);
						session.QueueCommand(writeEntry);
						// The retry fires only when the response equals the text of
						// GetString2(1540), the kind still differs and the kind is 6 under
						// IsSpecialModeB. It then sets preferPrimary to false for the rest of the
						// loop, prompts, and requeues the frame on a session opened with the 3756
						// init sequence.
						if (session.GetResponse() == FeatureFlags.GetString2(1540) && currentKind != protocolKind)
						{
							if (protocolKind == 6)
							{
								if (AppSettings.IsSpecialModeB())
								{
									currentKind = protocolKind;
									preferPrimary = false;
									string retryPrompt = string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(3940)), FeatureFlags.GetString2(5100));
									this.ReportResult(false, retryPrompt, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(3944)));
									int retryWait = 600;
									while (retryWait > 0 && !TraceLogger.IsCollecting)
									{
										Thread.Sleep(100);
										retryWait += -100;
									}
									this.ReportResult(true, LocalizedTextLoader.GetTextTableValue(entry.Description), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5104)) + FeatureFlags.GetString2(44) + parameter.Name);
									session = SessionBase.Create(FeatureFlags.GetString2(20), this.HeaderId, address, this.readValues, this.Parameters, FeatureFlags.GetString2(3756), null);
									session.ModuleID = this.ModuleID;
									session.QueueCommand(writeEntry);
								}
							}
						}
						// A status shorter than five characters gets one more attempt after 2 s.
						// The attempt uses a fresh session built by the same suffix rules and
						// queues the entry through QueueCommandAt(writeEntry, 1).
						if (session.GetStatus().Length < 5)
						{
							Thread.Sleep(2000);
							if (commandSuffix == FeatureFlags.GetString2(5060))
							{
								session = SessionBase.Create(FeatureFlags.GetString2(16), this.HeaderId, address, this.readValues, this.Parameters, FeatureFlags.GetString2(3776), null);
							}
							else
							{
								if (commandSuffix == FeatureFlags.GetString2(5064))
								{
									session = SessionBase.Create(FeatureFlags.GetString2(20), this.HeaderId, address, this.readValues, this.Parameters, FeatureFlags.GetString2(3756), null);
								}
								else
								{
									if (commandSuffix == FeatureFlags.GetString2(5068))
									{
										session = SessionBase.Create(FeatureFlags.GetString2(2308), this.HeaderId, address, this.readValues, this.Parameters, FeatureFlags.GetString2(5072), null);
									}
									else
									{
										if (preferPrimary)
										{
											session = SessionBase.Create(FeatureFlags.GetString2(20), this.HeaderId, address, this.readValues, this.Parameters, FeatureFlags.GetString2(3936), null);
										}
										else
										{
											session = SessionBase.Create(FeatureFlags.GetString2(20), this.HeaderId, address, this.readValues, this.Parameters, FeatureFlags.GetString2(3756), null);
										}
									}
								}
							}
							session.ModuleID = this.ModuleID;
							session.QueueCommandAt(writeEntry, 1);
						}
						// The component fails if the status is still short or contains the 5108
						// marker, unless it also contains the 5112 marker. The status is kept only
						// when longer than four characters, and a response that does not parse as
						// hex becomes empty.
						if (session.GetStatus().Length < 5 || session.GetStatus().Contains(FeatureFlags.GetString2(5108)))
						{
							if (!session.GetStatus().Contains(FeatureFlags.GetString2(5112)))
							{
								if (status == "" && session.GetStatus().Length > 4)
								{
									status = session.GetStatus();
								}
								try
								{
									response = EcuScanUtilities.HexToBytes(session.GetResponse());
								}
								catch (Exception)
								{
									response = new byte[0];
								}
								ok = false;
								allOk = false;
							}
						}
						// The reason defaults to the 5116 text, and an empty status selects 1160.
						// Otherwise the first marker found, in this order, decides the reason, so
						// order matters when a status contains several markers.
						string reason = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5116));
						if (status == "")
						{
							reason = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1160));
						}
						else
						{
							if (status.Contains(FeatureFlags.GetString2(5120)))
							{
								reason = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1164));
							}
							else
							{
								if (status.Contains(FeatureFlags.GetString2(5124)))
								{
									reason = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1108));
								}
								else
								{
									if (status.Contains(FeatureFlags.GetString2(5128)))
									{
										reason = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1116));
									}
									else
									{
										if (status.Contains(FeatureFlags.GetString2(5132)))
										{
											reason = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5136));
										}
										else
										{
											if (status.Contains(FeatureFlags.GetString2(5140)))
											{
												reason = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1112));
											}
											else
											{
												if (status.Contains(FeatureFlags.GetString2(5144)))
												{
													reason = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5148));
												}
												else
												{
													if (status.Contains(FeatureFlags.GetString2(5152)))
													{
														reason = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5156));
													}
												}
											}
										}
									}
								}
							}
						}
						string resultText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5160));
						// Success is only logged, while a failure also builds a reason text for
						// the progress line.
						if (ok)
						{
							TraceLogger.AppendLog(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5104)) + FeatureFlags.GetString2(44) + parameter.Name + FeatureFlags.GetString2(44) + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5160)) + FeatureFlags.GetString2(5164), 2);
						}
						else
						{
							// Only the first failing component's text reaches ReportResult;
							// later failures are only logged.
							if (firstError == "")
							{
								firstError = parameter.Name + FeatureFlags.GetString2(44) + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5168)) + FeatureFlags.GetString2(5172) + reason;
							}
							resultText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5168)) + FeatureFlags.GetString2(5172) + reason;
							TraceLogger.AppendLog(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5104)) + FeatureFlags.GetString2(44) + parameter.Name + FeatureFlags.GetString2(44) + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5168)) + FeatureFlags.GetString2(5172) + reason, 2);
							string details = "";
							try
							{
								// Detail is decoded only from a 13-byte response with the three
								// fixed bytes at 1 to 3. Pairs (5,6), (8,9) and (11,12) each give
								// a 1-based ConfigBlock position and a byte XORed with that
								// position's current value. For example, position 3 with 0x04
								// against ConfigBlock[2] = 0x10 logs 3, 10 and 14. A position
								// outside ConfigBlock throws, which ends the detail through the
								// catch.
								if (response.Length == 13 && response[1] == 98 && response[2] == 16 && response[3] == 42)
								{
									if (response[5] != 0 && response[6] != 0)
									{
										byte firstValue = this.ConfigBlock[response[5] - 1];
										firstValue ^= response[6];
										details = details + FeatureFlags.GetString2(5176) + response[5] + FeatureFlags.GetString2(1344) + EcuScanUtilities.ByteToHex(this.ConfigBlock[response[5] - 1]) + FeatureFlags.GetString2(900) + EcuScanUtilities.ByteToHex(firstValue) + FeatureFlags.GetString2(44);
									}
									if (response[8] != 0 && response[9] != 0)
									{
										byte secondValue = this.ConfigBlock[response[8] - 1];
										secondValue ^= response[9];
										details = details + FeatureFlags.GetString2(5180) + response[8] + FeatureFlags.GetString2(1344) + EcuScanUtilities.ByteToHex(this.ConfigBlock[response[8] - 1]) + FeatureFlags.GetString2(900) + EcuScanUtilities.ByteToHex(secondValue) + FeatureFlags.GetString2(44);
									}
									if (response[11] != 0 && response[12] != 0)
									{
										byte thirdValue = this.ConfigBlock[response[11] - 1];
										thirdValue ^= response[12];
										details = details + FeatureFlags.GetString2(5180) + response[11] + FeatureFlags.GetString2(1344) + EcuScanUtilities.ByteToHex(this.ConfigBlock[response[11] - 1]) + FeatureFlags.GetString2(900) + EcuScanUtilities.ByteToHex(thirdValue) + FeatureFlags.GetString2(44);
									}
									if (details != "")
									{
										TraceLogger.AppendLog(details, 2);
									}
								}
							}
							catch (Exception)
							{
							}
						}
						// Each written component gets a progress line and then a 2.5 s pause
						// before the next one.
						this.ReportProgress(parameter.Name + FeatureFlags.GetString2(5184) + resultText);
						Thread.Sleep(2500);
					}
				}
				Thread.Sleep(1000);
				// If no component had its present bit set, nothing is sent and allOk stays true.
				this.WriteSucceeded = allOk;
				try
				{
					// The log is uploaded over FTP as UTF-16 text under a name built from a
					// timestamp and TraceLogger.Session. Any exception here is only logged and
					// does not change WriteSucceeded or the final report.
					string fileName = FeatureFlags.GetString2(5188) + DateTime.Now.ToString(FeatureFlags.GetString2(5192)) + FeatureFlags.GetString2(3320) + TraceLogger.Session + FeatureFlags.GetString2(5196);
					fileName = fileName.Replace(FeatureFlags.GetString2(32), "").Replace(FeatureFlags.GetString2(5200), "");
					FtpWebRequest request = (FtpWebRequest)WebRequest.Create(FeatureFlags.GetString2(5204) + fileName);
					request.Method = FeatureFlags.GetString2(5208);
					request.Credentials = new NetworkCredential(FeatureFlags.GetString2(5212), FeatureFlags.GetString2(5212));
					Stream stream = request.GetRequestStream();
					try
					{
						byte[] bytes = Encoding.Unicode.GetBytes(TraceLogger.GetLogText());
						stream.Write(bytes, 0, bytes.Length);
					}
					finally
					{
						stream.Close();
					}
				}
				catch (Exception ex)
				{
					TraceLogger.AppendLog(FeatureFlags.GetString2(5216) + ex.Message, 0);
				}
				// A failed run reports only firstError, the text of the first failing component.
				if (!allOk)
				{
					this.ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(416)), firstError);
					return;
				}
				this.ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
			}
		}
		public override void Reset()
		{
		}
		/// <summary>
		/// Runs only when FeatureFlags.IsEnabled(1640) is true. With TraceLogger.IsReady it reports
		/// completion without calling WriteConfiguration or ApplyEntry. Otherwise the 5220 marker
		/// in Format routes to WriteConfiguration ahead of the 392 marker routing to ApplyEntry,
		/// and an entry with neither marker does nothing.
		/// </summary>
		protected override void ProcessItem(CommandEntry entry)
		{
			if (FeatureFlags.IsEnabled(1640))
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
						return;
					}
					this.ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
					return;
				}
				else
				{
					if (entry.Format.Contains(FeatureFlags.GetString2(5220)))
					{
						this.WriteConfiguration(entry);
						return;
					}
					if (entry.Format.Contains(FeatureFlags.GetString2(392)))
					{
						this.ApplyEntry(entry);
						return;
					}
				}
			}
		}
		/// <summary>
		/// For each 1-based position from Offset to Offset + Length - 1, the method clears the
		/// Labels[0] mask bits in ConfigBlock and ORs in the byte at index + 3 of Frames[1]. The
		/// same mask is used for every byte in the range. For example, current 0xFF, mask 0x0C and
		/// new 0x04 give 0xF3 | 0x04 = 0xF7. New bits outside the mask are not filtered out.
		/// </summary>
		private void ApplyEntry(CommandEntry entry)
		{
			if (FeatureFlags.IsEnabled(1644))
			{
				for (int index = entry.Offset - 1; index < entry.Offset + entry.Length - 1; index++)
				{
					byte current = 0;
					if (this.ConfigBlock.Length > index)
					{
						current = this.ConfigBlock[index];
					}
					byte newBits = entry.Frames[1][index + 3];
					byte keepMask = byte.Parse(entry.Labels[0].Substring(0, 2), NumberStyles.HexNumber);
					keepMask ^= 255;
					current &= keepMask;
					current |= newBits;
					this.ConfigBlock[index] = current;
				}
				Thread.Sleep(1000);
				this.ReportResult(false, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)), "");
			}
		}
		/// <summary>
		/// Reads and checks the module blocks, derives masks and state text, and sets IsConnected
		/// only when every step succeeds. Any exception goes to the catch, which logs it and
		/// disconnects.
		/// </summary>
		public override void RunSession()
		{
			if (FeatureFlags.IsEnabled(1648))
			{
			}
			else
			{
				Thread.Sleep(500);
				// Copies are kept because Parameters and ReplyCommands are cleared later in the load and
				// rebuilt from these.
				foreach (CommandEntry parameter in this.Parameters)
				{
					this.sourceParameters.Add(parameter);
				}
				foreach (CommandEntry value in this.ReplyCommands)
				{
					this.readValues.Add(value);
				}
				// Ports 4, 5 and 10 open the default serial link before reading.
				if (AppSettings.PortIndex() == 4 || AppSettings.PortIndex() == 5 || AppSettings.PortIndex() == 10)
				{
					DeviceLink2.ConnectDefaultSerial(false);
				}
				TraceLogger.AppendLog(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5224)), 2);
				try
				{
					// On port 5 there is a 4 s settle delay in 100 ms steps. It aborts with the
					// 144 message if TraceLogger.IsDirty turns true, and the catch maps that
					// message to a localized LastError.
					if (AppSettings.PortIndex() == 5)
					{
						for (int i = 0; i < 40; i++)
						{
							Thread.Sleep(100);
							if (TraceLogger.IsDirty)
							{
								throw new Exception(FeatureFlags.GetString2(144));
							}
						}
					}
					// ReadParameters fills readValues, which is passed into the new session. The
					// loop below then picks out the three blocks by Key.
					SessionBase session = SessionBase.Create(this.ProtocolID, this.HeaderId, this.Address, this.readValues, this.Parameters, this.InitSequence, null);
					session.ModuleID = this.ModuleID;
					session.ReadParameters();
					if (TraceLogger.IsDirty)
					{
						throw new Exception(FeatureFlags.GetString2(144));
					}
					for (int i = 0; i < this.readValues.Count; i++)
					{
						if (this.readValues[i].Key == FeatureFlags.GetString2(5228))
						{
							this.ConfigBlock = EcuScanUtilities.HexToBytes(this.readValues[i].GetValue());
						}
						else
						{
							if (this.readValues[i].Key == FeatureFlags.GetString2(5232))
							{
								this.blockB = EcuScanUtilities.HexToBytes(this.readValues[i].GetValue());
							}
							else
							{
								if (this.readValues[i].Key == FeatureFlags.GetString2(5236))
								{
									this.blockC = EcuScanUtilities.HexToBytes(this.readValues[i].GetValue());
								}
							}
						}
					}
					// A configuration block counts as plausible only if it is longer than 25
					// bytes. allEmpty separates "nothing returned" from "too short" when choosing
					// the error below.
					bool valid = this.ConfigBlock.Length > 25;
					bool allEmpty = this.ConfigBlock.Length == 0 && this.blockB.Length == 0 && this.blockC.Length == 0;
					if (AppSettings.HasExtendedMode())
					{
						for (int i = 0; i < 40; i++)
						{
							Thread.Sleep(100);
							if (TraceLogger.IsDirty)
							{
								throw new Exception(FeatureFlags.GetString2(144));
							}
						}
					}
					// The second and third reads must return exactly the same hex for every block
					// as the first one. Any mismatch marks the read invalid, so three identical
					// reads are needed. In extended mode each re-read is preceded by a 4 s wait.
					if (valid)
					{
						SessionBase verifySession = SessionBase.Create(this.ProtocolID, this.HeaderId, this.Address, this.readValues, this.Parameters, this.InitSequence, null);
						verifySession.ModuleID = this.ModuleID;
						verifySession.ReadParameters();
						if (TraceLogger.IsDirty)
						{
							throw new Exception(FeatureFlags.GetString2(144));
						}
						for (int i = 0; i < this.readValues.Count; i++)
						{
							if (this.readValues[i].Key != FeatureFlags.GetString2(5228))
							{
								if (this.readValues[i].Key != FeatureFlags.GetString2(5232))
								{
									if (this.readValues[i].Key == FeatureFlags.GetString2(5236))
									{
										if (EcuScanUtilities.BytesToHex(this.blockC) != this.readValues[i].GetValue())
										{
											valid = false;
											break;
										}
									}
								}
								else
								{
									if (EcuScanUtilities.BytesToHex(this.blockB) != this.readValues[i].GetValue())
									{
										valid = false;
										break;
									}
								}
							}
							else
							{
								if (EcuScanUtilities.BytesToHex(this.ConfigBlock) != this.readValues[i].GetValue())
								{
									valid = false;
									break;
								}
							}
						}
					}
					if (valid)
					{
						if (AppSettings.HasExtendedMode())
						{
							for (int i = 0; i < 40; i++)
							{
								Thread.Sleep(100);
								if (TraceLogger.IsDirty)
								{
									throw new Exception(FeatureFlags.GetString2(144));
								}
							}
						}
						SessionBase confirmSession = SessionBase.Create(this.ProtocolID, this.HeaderId, this.Address, this.readValues, this.Parameters, this.InitSequence, null);
						confirmSession.ModuleID = this.ModuleID;
						confirmSession.ReadParameters();
						if (TraceLogger.IsDirty)
						{
							throw new Exception(FeatureFlags.GetString2(144));
						}
						for (int i = 0; i < this.readValues.Count; i++)
						{
							if (this.readValues[i].Key != FeatureFlags.GetString2(5228))
							{
								if (this.readValues[i].Key != FeatureFlags.GetString2(5232))
								{
									if (this.readValues[i].Key == FeatureFlags.GetString2(5236))
									{
										if (EcuScanUtilities.BytesToHex(this.blockC) != this.readValues[i].GetValue())
										{
											valid = false;
											break;
										}
									}
								}
								else
								{
									if (EcuScanUtilities.BytesToHex(this.blockB) != this.readValues[i].GetValue())
									{
										valid = false;
										break;
									}
								}
							}
							else
							{
								if (EcuScanUtilities.BytesToHex(this.ConfigBlock) != this.readValues[i].GetValue())
								{
									valid = false;
									break;
								}
							}
						}
					}
					// A short block (fewer than 26 bytes) read while TraceLogger.IsFrozen is
					// accepted after fixed hex from GetString2(5240) is appended to it.
					if (!valid && this.ConfigBlock.Length < 26 && TraceLogger.IsFrozen)
					{
						valid = true;
						this.ConfigBlock = EcuScanUtilities.HexToBytes(EcuScanUtilities.BytesToHex(this.ConfigBlock) + FeatureFlags.GetString2(5240));
					}
					// Error precedence: the module prefix on ports 2, 3 or 8 comes first, then a
					// block shorter than 10 bytes that is not fully empty, then all blocks empty,
					// then the localized general text. Each error is logged and also stored in
					// LastError.
					if (!valid)
					{
						if (this.ModuleID.StartsWith(FeatureFlags.GetString2(2096)) && (AppSettings.PortIndex() == 2 || AppSettings.PortIndex() == 3 || AppSettings.PortIndex() == 8))
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(5244), 2);
							this.LastError = FeatureFlags.GetString2(5244);
						}
						else
						{
							if (this.ConfigBlock.Length < 10 && !allEmpty)
							{
								TraceLogger.AppendLog(FeatureFlags.GetString2(5248), 2);
								this.LastError = FeatureFlags.GetString2(5248);
							}
							else
							{
								if (allEmpty)
								{
									TraceLogger.AppendLog(FeatureFlags.GetString2(5252), 2);
									this.LastError = FeatureFlags.GetString2(5252);
								}
								else
								{
									TraceLogger.AppendLog(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5256)), 2);
									this.LastError = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5256));
								}
							}
						}
						// LastError is already set by this point, so the catch block does not log
						// this message again.
						throw new Exception(FeatureFlags.GetString2(164));
					}
					TraceLogger.AppendLog(FeatureFlags.GetString2(5260), 2);
					TraceLogger.AppendLog(EcuScanUtilities.BytesToHex(this.blockB), 2);
					TraceLogger.AppendLog(EcuScanUtilities.BytesToHex(this.blockC), 2);
					TraceLogger.AppendLog(EcuScanUtilities.BytesToHex(this.ConfigBlock), 2);
					// 16-byte layout. Each mask is read backwards, so mask[0] is the highest byte
					// of its range: detected from blockC[32..47], present from [48..63], presentB
					// from [64..79], configured from ConfigBlock[25..40] and configuredB from
					// [41..56]. This needs blockC of at least 80 bytes and ConfigBlock of at least
					// 57; shorter blocks throw into the catch.
					if (this.ModuleID.StartsWith(FeatureFlags.GetString2(2096)))
					{
						for (int i = 0; i < 16; i++)
						{
							this.detectedMask[i] = this.blockC[47 - i];
							this.configuredMask[i] = this.ConfigBlock[40 - i];
							this.presentMask[i] = this.blockC[63 - i];
							this.presentMaskB[i] = this.blockC[79 - i];
							this.configuredMaskB[i] = this.ConfigBlock[56 - i];
						}
						// BlocksMatch is true only when both present ranges of blockC are equal,
						// match the second configured range, and the detected range equals the
						// first configured range.
						bool match = true;
						for (int i = 0; i < 16; i++)
						{
							if (this.blockC[48 + i] != this.blockC[64 + i] || this.blockC[48 + i] != this.ConfigBlock[41 + i] || this.blockC[32 + i] != this.ConfigBlock[25 + i])
							{
								match = false;
								break;
							}
						}
						this.BlocksMatch = match;
						// The detected and present ranges are copied over the configured ranges,
						// so a later write sends what was read back. The configured mask arrays
						// were filled before this copy and keep the old values.
						for (int i = 0; i < 16; i++)
						{
							this.ConfigBlock[25 + i] = this.blockC[32 + i];
							this.ConfigBlock[41 + i] = this.blockC[48 + i];
						}
					}
					else
					{
						// 8-byte layout with the same backward reading: detected from
						// blockC[16..23], present [24..31], presentB [32..39], configured
						// ConfigBlock[25..32] and configuredB [33..40]. Mask bytes 8 to 15 are not
						// filled by this branch.
						for (int i = 0; i < 8; i++)
						{
							this.detectedMask[i] = this.blockC[23 - i];
							this.configuredMask[i] = this.ConfigBlock[32 - i];
							this.presentMask[i] = this.blockC[31 - i];
							this.presentMaskB[i] = this.blockC[39 - i];
							this.configuredMaskB[i] = this.ConfigBlock[40 - i];
						}
						bool match = true;
						for (int i = 0; i < 8; i++)
						{
							if (this.blockC[24 + i] != this.blockC[32 + i] || this.blockC[24 + i] != this.ConfigBlock[33 + i] || this.blockC[16 + i] != this.ConfigBlock[25 + i])
							{
								match = false;
								break;
							}
						}
						this.BlocksMatch = match;
						for (int i = 0; i < 8; i++)
						{
							this.ConfigBlock[25 + i] = this.blockC[16 + i];
							this.ConfigBlock[33 + i] = this.blockC[24 + i];
						}
					}
					// Here ConfigBlock[29] and [37] are the bytes behind mask index 3 in the
					// 8-byte layout. A detected 0x10 sets 0x02 in both bytes, and the first prefix
					// sets 0x10 in [29] while the other prefix clears it in both. In the
					// configured masks byte 3, bit 0x02 moves to 0x10: 0x02 becomes 0x10, 0x12
					// becomes 0x10, and 0x10 becomes 0x00.
					if (this.ModuleID.StartsWith(FeatureFlags.GetString2(5264)) || this.ModuleID.StartsWith(FeatureFlags.GetString2(5268)))
					{
						byte bit4 = 16;
						byte clearBit4 = 239;
						byte bit1 = 2;
						byte clearBit1 = 253;
						byte setBit4 = 16;
						bool detectedBit4 = (this.detectedMask[3] & bit4) > 0;
						bool configuredBit1 = (this.configuredMask[3] & bit1) > 0;
						bool configuredBit1B = (this.configuredMaskB[3] & bit1) > 0;
						if (detectedBit4)
						{
							this.ConfigBlock[29] |= bit1;
							this.ConfigBlock[37] |= bit1;
						}
						if (this.ModuleID.StartsWith(FeatureFlags.GetString2(5264)))
						{
							this.ConfigBlock[29] |= setBit4;
						}
						else
						{
							this.ConfigBlock[29] &= clearBit4;
							this.ConfigBlock[37] &= clearBit4;
						}
						this.configuredMask[3] &= clearBit1;
						this.configuredMaskB[3] &= clearBit1;
						this.configuredMask[3] &= clearBit4;
						this.configuredMaskB[3] &= clearBit4;
						if (configuredBit1)
						{
							this.configuredMask[3] |= bit4;
						}
						if (configuredBit1B)
						{
							this.configuredMaskB[3] |= bit4;
						}
					}
					// In the 16-byte layout ConfigBlock[40 - i] equals detectedMask[i] after the
					// copy above. These edits therefore set the same bit in both places; for
					// example detectedMask[1] pairs with ConfigBlock[39].
					if (this.ModuleID.StartsWith(FeatureFlags.GetString2(5272)) || this.ModuleID.StartsWith(FeatureFlags.GetString2(5276)))
					{
						byte setBit = 1;
						byte testBit = 1;
						if ((this.detectedMask[15] & testBit) > 0)
						{
							this.detectedMask[1] |= setBit;
							this.ConfigBlock[39] |= setBit;
						}
					}
					if (this.ModuleID.StartsWith(FeatureFlags.GetString2(5276)))
					{
						byte testBit = 1;
						byte bit6 = 64;
						byte bit5 = 32;
						if ((this.detectedMask[7] & testBit) > 0)
						{
							this.detectedMask[0] |= bit5;
							this.detectedMask[7] |= bit6;
							this.ConfigBlock[40] |= bit5;
							this.ConfigBlock[33] |= bit6;
						}
					}
					// Same pairing as above: detectedMask[0], [5] and [7] pair with
					// ConfigBlock[40], [35] and [33].
					if (this.ModuleID.StartsWith(FeatureFlags.GetString2(5272)))
					{
						byte testBit = 4;
						byte bit6 = 64;
						byte bit5 = 32;
						byte bit6B = 64;
						if ((this.detectedMask[3] & testBit) > 0)
						{
							this.detectedMask[0] |= bit5;
							this.detectedMask[5] |= bit6B;
							this.detectedMask[7] |= bit6;
							this.ConfigBlock[40] |= bit5;
							this.ConfigBlock[35] |= bit6B;
							this.ConfigBlock[33] |= bit6;
						}
					}
					// ReplyCommands and Parameters are emptied and rebuilt from sourceParameters.
					// One display entry is added per component that has a bit set in any of the
					// four masks.
					this.ReplyCommands.Clear();
					this.Parameters.Clear();
					byte[][] emptyFrames = new byte[][]
					{
						new byte[1]
					};
					string[] noMasks = new string[0];
					string stateText = "";
					int p;
					for (p = 0; p < this.sourceParameters.Count; p++)
					{
						CommandEntry parameter = this.sourceParameters[p];
						// Offset is 1-based into the masks, and the first two hex digits of
						// Labels[0] select the bits. For example, Offset 2 with "08" tests bit
						// 0x08 of mask byte 1.
						byte mask = byte.Parse(parameter.Labels[0].Substring(0, 2), NumberStyles.HexNumber);
						bool configured = (this.configuredMask[parameter.Offset - 1] & mask) > 0;
						bool detected = (this.detectedMask[parameter.Offset - 1] & mask) > 0;
						bool present = (this.presentMask[parameter.Offset - 1] & mask) > 0;
						bool presentB = (this.presentMaskB[parameter.Offset - 1] & mask) > 0;
						// State table. Configured and detected gives 5284 when both present bits
						// are set, 5288 (marked) when only the first is set, and 5292 otherwise.
						// Detected only gives 5296 (marked, AddedCount++) plus any presence
						// suffix. Configured only gives 5300 (marked, RemovedCount++). Neither
						// keeps the 2152 default. Marking means setting Format to the 444 text.
						if (configured || detected || present || presentB)
						{
							this.ReplyCommands.Add(new CommandEntry(emptyFrames, 1, 1, parameter.Name, "", "", "", noMasks, ""));
							// HasFlaggedEntry is set only for detected components whose name
							// contains the 5280 marker; it is never reset here.
							if (parameter.Name.Contains(FeatureFlags.GetString2(5280)) & detected)
							{
								this.HasFlaggedEntry = true;
							}
							stateText = FeatureFlags.GetString2(2152);
							if (configured && detected)
							{
								if (present && presentB)
								{
									stateText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5284));
								}
								else
								{
									if (present && !presentB)
									{
										stateText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5288));
										this.ReplyCommands[this.ReplyCommands.Count - 1].Format = FeatureFlags.GetString2(444);
									}
									else
									{
										stateText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5292));
									}
								}
							}
							else
							{
								if (!configured && detected)
								{
									stateText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5296));
									this.AddedCount++;
									if (present && presentB)
									{
										stateText = stateText + FeatureFlags.GetString2(780) + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5284));
									}
									else
									{
										if (present && !presentB)
										{
											stateText = stateText + FeatureFlags.GetString2(780) + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5288));
										}
									}
									this.ReplyCommands[this.ReplyCommands.Count - 1].Format = FeatureFlags.GetString2(444);
								}
								else
								{
									if (configured && !detected)
									{
										stateText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5300));
										this.RemovedCount++;
										this.ReplyCommands[this.ReplyCommands.Count - 1].Format = FeatureFlags.GetString2(444);
									}
								}
							}
							this.ReplyCommands[this.ReplyCommands.Count - 1].SetValue(stateText);
							TraceLogger.AppendLog(parameter.Name, 2);
						}
					}
					if (TraceLogger.IsDirty)
					{
						throw new Exception(FeatureFlags.GetString2(144));
					}
					// The connected state is set only after the list is built and the final
					// IsDirty check has passed.
					this.IsConnected = true;
					this.OnConnected();
				}
				catch (Exception ex)
				{
					// The abort message 144 becomes a localized LastError, messages 268 and 164
					// are not logged a second time, and every path ends in Disconnect(false).
					if (ex.Message == FeatureFlags.GetString2(144))
					{
						this.LastError = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
					}
					if (ex.Message != FeatureFlags.GetString2(268) && ex.Message != FeatureFlags.GetString2(164))
					{
						TraceLogger.AppendLog(ex.Message, 2);
					}
					TraceLogger.AppendLog(FeatureFlags.GetString2(284), 1);
					this.Disconnect(false);
				}
			}
		}
		/// <summary>
		/// This session produces no readings; its results are carried in ReplyCommands.
		/// </summary>
		public override List<Reading> ReadRecords()
		{
			return new List<Reading>();
		}
		/// <summary>
		/// The data argument is ignored, and fields are always read from the current ConfigBlock.
		/// </summary>
		public override string ParseResponse(byte[] data, string format, int start, int length, string[] options, string unit)
		{
			return this.ExtractField(this.ConfigBlock, format, start, length, options, unit);
		}
		/// <summary>
		/// start is 1-based, and the slice is clipped to the bytes that remain. For example, 10
		/// bytes with start 9 and length 4 give index 8 and a 2-byte slice. A start more than one
		/// past the end returns an empty string, while start = Length + 1 passes an empty slice to
		/// FormatValue.
		/// </summary>
		public override string ExtractField(byte[] data, string format, int start, int length, string[] options, string unit)
		{
			start--;
			int count = data.Length - start;
			if (count < 0)
			{
				return "";
			}
			if (length < count)
			{
				count = length;
			}
			byte[] slice = new byte[count];
			for (int i = 0; i < slice.Length; i++)
			{
				slice[i] = data[i + start];
			}
			return this.FormatValue(slice, format, options, unit);
		}
	}
}
