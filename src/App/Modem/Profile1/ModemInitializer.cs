/*
 * Builds a table of hex command strings for the adapter and runs the start-up handshake that
 * uploads it. BuildCommandTable fills eight fixed slots and then appends each distinct
 * single-frame request from Parameters and ActuatorCommands. It rewrites each of those entries'
 * Frames in place to a short frame that carries the slot number, and packs the list through
 * DeviceLink2.BuildFramedPacket. Initialize builds this packet before any adapter traffic, then
 * resets the adapter, sends set-up commands, uploads the packet and accepts the link only if the
 * replies match expected values. Failures are logged, stored in LastError and rethrown with a
 * fixed message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using App.Messages;
using App.Diagnostics2;
using EcuDiagnostics.Support;
using Preferences;
using Resources2;
using Scanning;
using Sessions2;

namespace App.Modem.Profile1
{
    public sealed class ModemInitializer : Core.FallbackStepBase
    {
        /// <summary>
        /// limit is a character budget that starts at 1600. Each newly added request subtracts its
        /// length plus one, so one 6-character request takes it to 1593, while a duplicate reuses
        /// its slot at no cost. Slots 0 to 7 are fixed, so the first added request lands at index
        /// 8.
        /// </summary>
        private List<byte> BuildCommandTable()
        {

            int limit = 1600;
            // Slot 1 holds IdentifyRequest as hex with its first three characters dropped and the
            // GetString2(44) separator removed. Hex shorter than three characters makes Substring
            // throw, and because this method runs outside Initialize's try, that exception is not
            // converted there.
            List<string> table = new List<string>();
            //+0
            table.Add(StringTable.GetString(175531) + HeaderId + EcuScanUtilities.ByteToHex(Address) + StringTable.GetString(175557) + EcuScanUtilities.ByteToHex(Address) + HeaderId + StringTable.GetString(175596));
            //+ 1
            table.Add(EcuScanUtilities.BytesToHex(IdentifyRequest).Substring(3).Replace(FeatureFlags.GetString2(44), ""));  
            //+2
            table.Add(StringTable.GetString(175616));
            //+3
            table.Add(StringTable.GetString(175641));
            
            //+4
            table.Add(StringTable.GetString(175668));
            //+5
            table.Add(StringTable.GetString(175692));
            //+6
            table.Add(StringTable.GetString(175701));
            //+7
            table.Add(StringTable.GetString(175728));

            // Requests are indexed only when State is 0; otherwise the packet holds just the eight
            // fixed slots and no entry is rewritten.
            if (this.State == 0)
            {
                foreach (CommandEntry entry in Parameters)
                {
                    // The parameter loop stops at more than 100 slots or under 80 characters of
                    // budget, which leaves room for actuator commands; their loop uses the looser
                    // caps of 250 slots and 10 characters.
                    if (table.Count > 100)
                    {
                        break;
                    }
                    if (limit < 80)
                    {
                        break;
                    }

                    // Only entries with exactly one frame are indexed; entries with several frames
                    // keep their frames unchanged.
                    if (entry.Frames.Length == 1)
                    {
                        string request = EcuScanUtilities.BytesToHex(entry.Frames[0]);

                        // An empty hex string is skipped, and its entry keeps its original frame.
                        if (request == "")
                        {
                            continue;
                        }

                        // Hex longer than four characters gets the same trim as slot 1, so equal
                        // requests collapse onto one slot; shorter strings are stored as they are.
                        if (request.Length > 4)
                        {
                            request = request.Substring(3).Replace(FeatureFlags.GetString2(44), "");
                        }

                        int index = 7;
                        // The lookup compares the trimmed string, so a request equal to a fixed
                        // slot reuses that slot's index.
                        if (table.Contains(request))
                        {
                            index = table.IndexOf(request);
                        }
                        else
                        {
                            table.Add(request);

                            // A slot is added only while Count is at most 250, so the new index is
                            // at most 250 and the byte cast keeps it intact.
                            index = (byte)(table.Count - 1);
                            limit -= request.Length + 1;
                        }
                        // The entry's frames become a single three-byte frame 0x02, 0xFF, index,
                        // which replaces the full request with its table slot.
                        entry.Frames = new byte[][] { new byte[] {
							0x02,
							0xFF
								,(byte)index
						}};
                    }
                }

                // Actuator commands go through the same trim, lookup and rewrite as parameters,
                // sharing the table and the remaining budget.
                foreach (CommandEntry entry in ActuatorCommands)
                {
                    if (table.Count > 250)
                    {
                        break;
                    }
                    if (limit < 10)
                    {
                        break;
                    }

                    if (entry.Frames.Length == 1)
                    {
                        string request = EcuScanUtilities.BytesToHex(entry.Frames[0]);

                        if (request == "")
                        {
                            continue;
                        }

                        if (request.Length > 4)
                        {
                            request = request.Substring(3).Replace(FeatureFlags.GetString2(44), "");
                        }

                        int index = 7;
                        if (table.Contains(request))
                        {
                            index = table.IndexOf(request);
                        }
                        else
                        {
                            table.Add(request);

                            index = (byte)(table.Count - 1);
                            limit -= request.Length + 1;
                        }
                        entry.Frames = new byte[][] { new byte[] {
							0x02,
							0xFF
								,(byte)index
						}};



                    }
                }
            }
            // Logs the budget left over, for example 1593 after one 6-character request.
            TraceLogger.AppendLog(StringTable.GetString(175765) + limit.ToString(), 0);
            return DeviceLink2.BuildFramedPacket(table);
        }

        protected override void Initialize()
        {
            if (FeatureFlags.IsEnabled(1120))
            {

                // The packet is built before the try block, so exceptions from BuildCommandTable
                // propagate without logging and without setting LastError.
                List<byte> data = BuildCommandTable();
                try
                {
                    // Reset and set-up run with a read timeout of 3500. After the adapter reply
                    // the timeout drops to 2000 when HasExtendedMode is true, and to 1800
                    // otherwise. Each change is skipped when Port is null.
                    ResetAdapter(); if (Port != null) { this.Port.ReadTimeout = 3500; }
                    SendCommand(StringTable.GetString(175787)); SendCommand(StringTable.GetString(175818)); SendCommand(StringTable.GetString(175823)); SendCommand(StringTable.GetString(175860));
                    // This line is written with WriteLine and its reply is read separately by
                    // ReceiveAdapterResponse, instead of going through SendCommand.
                    WriteLine(FeatureFlags.GetString2(180)); ReceiveAdapterResponse(); if (Port != null) { if (AppSettings.HasExtendedMode()) { this.Port.ReadTimeout = 2000; } else { this.Port.ReadTimeout = 1800; } }
                    // key starts as the GetString2(484) text. The upload reply must contain that
                    // same text, or the handshake fails before any further command.
                    string key = FeatureFlags.GetString2(484); if (!UploadCommandTable(data).Contains(FeatureFlags.GetString2(484))) { throw new Exception(StringTable.GetString(175885)); }
                    SendCommand(StringTable.GetString(175906));
                    SendCommand(StringTable.GetString(175923));
                    // When InitSequence equals GetString2(3756), no command is sent and key keeps
                    // the expected text, so the final key test passes. Otherwise this command's
                    // reply becomes key and must contain that text.
                    if (InitSequence == FeatureFlags.GetString2(3756)) { key = FeatureFlags.GetString2(484); } else { key = SendCommand(StringTable.GetString(175926)); }
                    string check = SendCommand(StringTable.GetString(175963));
                    // If the first request returns no bytes and HeaderId is not GetString2(2316),
                    // one extra command is sent and a second request replaces the empty result.
                    // With that header, an empty reply goes straight to the final test and fails.
                    byte[] bytes = SendRequest(EcuScanUtilities.HexToBytes(StringTable.GetString(176008)));
                    if (bytes.Length == 0 && HeaderId != FeatureFlags.GetString2(2316))
                    {
                        SendCommand(StringTable.GetString(176074));
                        bytes = SendRequest(EcuScanUtilities.HexToBytes(StringTable.GetString(176120)));
                    }

                    // Success needs at least three reply bytes, with byte 1 equal to 80 and byte 2
                    // equal to 3. key must contain the GetString2(484) text and check must contain
                    // the GetString2(3760) text. The length test comes first, so a short reply
                    // fails without indexing past its end.
                    if (((bytes.Length < 3) || ((bytes[1] != 80) || ((bytes[2] != 3) || (key.Contains(FeatureFlags.GetString2(484)) == false))) || (check.Contains(FeatureFlags.GetString2(3760)) == false)))
                    {
                        throw new Exception(StringTable.GetString(176162));
                    }
                }
                catch (Exception ex)
                {
                    // The detailed message goes to the log and to LastError. The caller receives a
                    // new exception that has only the GetString2(268) text and no inner exception.
                    TraceLogger.AppendLog(ex.Message, 1); LastError = ex.Message; throw new Exception(FeatureFlags.GetString2(268));
                }
                // Reached only when every step in the try block succeeded.
                TraceLogger.AppendLog(StringTable.GetString(176182), 1);
            }
        }
    } 
}
