/*
 * Builds and uploads an adapter command table and runs a start-up handshake for a variant that
 * prefixes requests with the address hex instead of trimming them. BuildCommandTable fills eight
 * fixed slots and appends each distinct single-frame request from Parameters and ActuatorCommands.
 * It adds a suffix to requests whose payload starts with either of two prefixes, and rewrites each
 * indexed entry's Frames to a two-byte slot reference. Initialize returns at once when feature
 * 1124 is enabled. Otherwise it builds the packet, resets and configures the adapter, uploads the
 * table, identifies the ECU through IdentifyECU and checks the replies, logging and rethrowing any
 * failure with a fixed message.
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

namespace App.Modem.Profile2
{
    public sealed class AlternateModemInitializer : Core.ArchiveStep
    {
        /// <summary>
        /// The budget starts at 1600 characters, and each new slot costs its full stored length
        /// plus one, address prefix and any suffix included. For example, a 6-character request
        /// with a 2-character address hex and no suffix costs 9.
        /// </summary>
        private List<byte> BuildCommandTable()
        {

            int limit = 1600;
        // Computed once and reused for slot 1 and for every indexed request.
        string addressHex = EcuScanUtilities.ByteToHex(Address);
        string firstPrefix = FeatureFlags.GetString2(3764);
        string secondPrefix = FeatureFlags.GetString2(3768);
            // Slot 1 is the address hex followed by IdentifyRequest as hex with the GetString2(44)
            // separator removed; nothing is trimmed from its start.
            List<string> table = new List<string>();
            //+0
            table.Add(StringTable.GetString(177930) + HeaderId + StringTable.GetString(177942));
            //+ 1
            table.Add(addressHex + EcuScanUtilities.BytesToHex(IdentifyRequest).Replace(FeatureFlags.GetString2(44), ""));  
            //+2
            table.Add(StringTable.GetString(177957));
            //+3
            table.Add(StringTable.GetString(177991));
            
            //+4
            table.Add(StringTable.GetString(178014));
            //+5
            table.Add(StringTable.GetString(178015));
            //+6
            table.Add(StringTable.GetString(178034));
            //+7
            table.Add(FeatureFlags.GetString2(3772));

            // Only State 0 indexes requests; otherwise just the eight fixed slots are packed.
            if (this.State == 0)
            {
                foreach (CommandEntry entry in Parameters)
                {
                    // The parameter loop stops above 100 slots or below 80 characters of budget;
                    // the actuator loop allows up to 250 slots and 10 characters.
                    if (table.Count > 100)
                    {
                        break;
                    }
                    if (limit < 80)
                    {
                        break;
                    }

                    // Entries with any frame count other than one keep their frames.
                    if (entry.Frames.Length == 1)
                    {
                        string request = EcuScanUtilities.BytesToHex(entry.Frames[0]);

                        if (request == "")
                        {
                            continue;
                        }

                        
                        // Taken from the raw hex before the address prefix is added, so the prefix
                        // tests look at the original request. Shorter hex strings leave it empty.
                        string payload = request.Length > 3 ? request.Substring(3) : "";
                        // Hex longer than four characters is stored as the address hex plus the
                        // request with separators removed. Four characters or fewer stay raw,
                        // without the prefix.
                        if (request.Length > 4)
                        {
                            request = addressHex + request.Replace(FeatureFlags.GetString2(44), "");
                        }

                        // The suffix is appended after prefixing, so it is part of the stored
                        // string and of the duplicate test. A request of four characters or fewer
                        // is not prefixed, but it is still tested against whatever payload
                        // Substring(3) left.
                        if((payload.StartsWith(firstPrefix) || payload.StartsWith(secondPrefix)))
                        {
                            request += FeatureFlags.GetString2(164);
                        }

                        int index = 7;
                        // A request whose final string equals a fixed slot, or an earlier request,
                        // reuses that index at no budget cost.
                        if (table.Contains(request))
                        {
                            index = table.IndexOf(request);
                        }
                        else
                        {
                            table.Add(request);

                            // Count is at most 251 after adding, so the index fits in a byte.
                            index = (byte)(table.Count - 1);
                            limit -= request.Length + 1;
                        }
                        // Here the rewritten frame is two bytes, 0xFF and the slot index, with no
                        // leading 0x02.
                        entry.Frames = new byte[][] { new byte[] {
							0xFF
								,(byte)index
						}};
                    }
                }

                // Actuator commands use the same prefix, suffix, lookup and rewrite steps, sharing
                // the table and the remaining budget.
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

                        string payload = request.Length > 3 ? request.Substring(3) : "";
                        if (request.Length > 4)
                        {
                            request = addressHex + request.Replace(FeatureFlags.GetString2(44), "");
                        }

                        if ((payload.StartsWith(firstPrefix) || payload.StartsWith(secondPrefix)))
                        {
                            request += FeatureFlags.GetString2(164);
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
							0xFF
								,(byte)index
						}};

                         

                    }
                }
            }
            // Logs the budget left after both loops.
            TraceLogger.AppendLog(StringTable.GetString(178068) + limit.ToString(), 0);
            return DeviceLink2.BuildFramedPacket(table);
        }

        protected override void Initialize()
        {
            // When feature 1124 is enabled, the whole handshake is skipped and neither the port
            // nor LastError is touched.
            if (FeatureFlags.IsEnabled(1124))
            {
                return;
            }

            // Built outside the try, so exceptions here are neither logged nor stored in
            // LastError.
            List<byte> data = BuildCommandTable();
            try {
                // The read timeout is 3500 during reset and set-up, then 2000 or 1800 depending on
                // HasExtendedMode; each change is skipped when Port is null.
                ResetAdapter(); if (Port != null) { this.Port.ReadTimeout = 3500; }
            SendCommand(StringTable.GetString(178083)); SendCommand(StringTable.GetString(178132)); SendCommand(StringTable.GetString(178146)); SendCommand(StringTable.GetString(178158));
                WriteLine(FeatureFlags.GetString2(180)); ReceiveAdapterResponse(); if (Port != null) { if (AppSettings.HasExtendedMode()) { this.Port.ReadTimeout = 2000; } else { this.Port.ReadTimeout = 1800; } }
                // The upload reply must contain the GetString2(484) text, which is also key's
                // starting value.
                string key = FeatureFlags.GetString2(484); if (!UploadCommandTable(data).Contains(FeatureFlags.GetString2(484))) { throw new Exception(StringTable.GetString(178165)); }
                SendCommand(StringTable.GetString(178169));
                // For InitSequence equal to GetString2(3776), an extra command is sent but its
                // reply is discarded, so key keeps the expected text. Otherwise the reply becomes
                // key.
                if (InitSequence == FeatureFlags.GetString2(3776)) {SendCommand(StringTable.GetString(178170));} else{ key = SendCommand(StringTable.GetString(178217)); }
                
                string check = SendCommand(StringTable.GetString(178264));
                // ResponseHeader is assigned before the next command and before IdentifyECU is
                // called.
                ResponseHeader = StringTable.GetString(178285);
                SendCommand(StringTable.GetString(178323));
                // No retry follows here: an empty result fails the length test below.
                byte[] bytes = IdentifyECU(EcuScanUtilities.HexToBytes(StringTable.GetString(178337)));
                // Requires at least three bytes, with byte 1 equal to 80 and byte 2 equal to 129,
                // plus the key and check texts. The length test guards the indexing.
                if (((bytes.Length < 3) || ((bytes[1] != 80) || ((bytes[2] != 129) || (key.Contains(FeatureFlags.GetString2(484)) == false))) || (check.Contains(FeatureFlags.GetString2(3760)) == false)))
                {
                    throw new Exception(StringTable.GetString(178346));
                }
            }
            catch (Exception ex)
            {
                // The log and LastError keep the detailed message; the rethrown exception carries
                // only the GetString2(268) text.
                TraceLogger.AppendLog(ex.Message, 1); LastError = ex.Message; throw new Exception(FeatureFlags.GetString2(268));
            }
            TraceLogger.AppendLog(StringTable.GetString(178352), 1);
        }
    } 
}
