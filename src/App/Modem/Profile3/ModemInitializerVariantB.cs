/*
 * Builds and uploads an adapter command table and runs a start-up handshake whose set-up commands
 * depend on HeaderId. BuildCommandTable fills eight fixed slots and appends each distinct trimmed
 * single-frame request from Parameters and ActuatorCommands. It rewrites those entries' Frames to
 * three-byte slot references, then packs the list with DeviceLink2.BuildFramedPacket. Initialize
 * runs only when feature 1128 is not enabled. It resets the adapter, uploads the packet, sends
 * either four header-specific commands or one alternative, and then checks the key, check and ECU
 * replies, retrying the request once for most headers. Failures are logged, stored in LastError
 * and rethrown with a fixed message.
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

namespace App.Modem.Profile3
{
    public sealed class ModemInitializerVariantB : Core.FallbackStepBase
    {
        /// <summary>
        /// The budget starts at 1600, and each new slot costs its length plus one, so two new
        /// 6-character requests leave 1586. Requests start at index 8, after the fixed slots.
        /// </summary>
        private List<byte> BuildCommandTable()
        {

            int limit = 1600;

            // Slot 1 is IdentifyRequest as hex with three leading characters and the
            // GetString2(44) separator removed. Hex shorter than three characters makes Substring
            // throw before Initialize's try is entered.
            List<string> table = new List<string>();
            //+0
            table.Add(StringTable.GetString(180065) + HeaderId + EcuScanUtilities.ByteToHex(Address) + StringTable.GetString(180077) + EcuScanUtilities.ByteToHex(Address) + HeaderId + StringTable.GetString(180087));
            //+ 1
            table.Add(EcuScanUtilities.BytesToHex(IdentifyRequest).Substring(3).Replace(FeatureFlags.GetString2(44), ""));  
            //+2
            table.Add(StringTable.GetString(180092));
            //+3
            table.Add(StringTable.GetString(180095));
            
            //+4
            table.Add(StringTable.GetString(180135));
            //+5
            table.Add(StringTable.GetString(180148));
            //+6
            table.Add(StringTable.GetString(180178));
            //+7
            table.Add(StringTable.GetString(180225));

            // Requests are indexed and entries rewritten only when State is 0.
            if (this.State == 0)
            {
                foreach (CommandEntry entry in Parameters)
                {
                    // Parameters stop above 100 slots or below 80 characters of budget; actuators
                    // use 250 and 10.
                    if (table.Count > 100)
                    {
                        break;
                    }
                    if (limit < 80)
                    {
                        break;
                    }

                    // Only entries with exactly one frame are indexed.
                    if (entry.Frames.Length == 1)
                    {
                        // There is no empty-string test here. An empty hex string falls through,
                        // is stored once as an empty slot costing one character, and later empty
                        // requests reuse that slot.
                        string request = EcuScanUtilities.BytesToHex(entry.Frames[0]);

                        // Hex longer than four characters is trimmed the same way as slot 1;
                        // shorter hex is stored unchanged.
                        if (request.Length > 4)
                        {
                            request = request.Substring(3).Replace(FeatureFlags.GetString2(44), "");
                        }

                        int index = 7;
                        // Duplicates, including matches with the fixed slots, reuse the earlier
                        // index at no budget cost.
                        if (table.Contains(request))
                        {
                            index = table.IndexOf(request);
                        }
                        else
                        {
                            table.Add(request);

                            // Count is at most 251 after adding, so the byte cast does not wrap.
                            index = (byte)(table.Count - 1);
                            limit -= request.Length + 1;
                        }
                        // The entry's frames become one frame: 0x02, 0xFF and the slot index.
                        entry.Frames = new byte[][] { new byte[] {
							0x02,
							0xFF
								,(byte)index
						}};
                    }
                }

                // Actuator commands follow the same steps, empty-hex handling included, and share
                // the table and budget.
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
            // Logs the remaining budget.
            TraceLogger.AppendLog(StringTable.GetString(180226) + limit.ToString(), 0);
            return DeviceLink2.BuildFramedPacket(table);
        }

        protected override void Initialize()
        {
            // When feature 1128 is enabled, the method does nothing.
            if (!FeatureFlags.IsEnabled(1128))
            {

                // Built before the try, so its exceptions skip the logging and LastError below.
                List<byte> data = BuildCommandTable();
                try {
                    // The read timeout is 3500 for reset and set-up, then 2000 or 1800 depending
                    // on HasExtendedMode, and is left alone when Port is null.
                    ResetAdapter(); if (Port != null) { this.Port.ReadTimeout = 3500; }
                SendCommand(StringTable.GetString(180253)); SendCommand(StringTable.GetString(180287)); SendCommand(StringTable.GetString(180299)); SendCommand(StringTable.GetString(180342));
                    WriteLine(FeatureFlags.GetString2(180)); ReceiveAdapterResponse(); if (Port != null) { if (AppSettings.HasExtendedMode()) { this.Port.ReadTimeout = 2000; } else { this.Port.ReadTimeout = 1800; } }
                // The upload reply must contain the GetString2(484) text, or the handshake stops
                // here.
                string key = FeatureFlags.GetString2(484); if (!UploadCommandTable(data).Contains(FeatureFlags.GetString2(484))) { throw new Exception(StringTable.GetString(180385)); }
                    SendCommand(StringTable.GetString(180400));
                    // With HeaderId equal to GetString2(2316), four commands are sent, the second
                    // built from the address hex followed by HeaderId. Any other header gets a
                    // single command.
                    if (HeaderId == FeatureFlags.GetString2(2316))
                    {
                        SendCommand(StringTable.GetString(180422));
                        SendCommand(StringTable.GetString(180434) + EcuScanUtilities.ByteToHex(Address) + HeaderId);
                        SendCommand(StringTable.GetString(180455));
                        SendCommand(StringTable.GetString(180477));
                    }
                    else
                    {
                        SendCommand(StringTable.GetString(180502));
                    }

                    // key always comes from this reply, so its preset value only matters for the
                    // upload test.
                    key = SendCommand(StringTable.GetString(180510));
                    string check = SendCommand(StringTable.GetString(180516));
                    byte[] bytes = SendRequest(EcuScanUtilities.HexToBytes(StringTable.GetString(180562)));
                    // An empty reply under any header other than GetString2(2316) triggers one
                    // extra command and a second request.
                    if (bytes.Length == 0 && HeaderId != FeatureFlags.GetString2(2316))
                    {
                        SendCommand(StringTable.GetString(180640));
                        bytes = SendRequest(EcuScanUtilities.HexToBytes(StringTable.GetString(180670)));
                    }

                    // Accepts only replies of at least three bytes with byte 1 equal to 80 and
                    // byte 2 equal to 3, plus the key and check texts; the length test prevents
                    // out-of-range indexing.
                    if (((bytes.Length < 3) || ((bytes[1] != 80) || ((bytes[2] != 3) || (key.Contains(FeatureFlags.GetString2(484)) == false))) || (check.Contains(FeatureFlags.GetString2(3760)) == false)))
                    {
                        throw new Exception(StringTable.GetString(180711));
                    }
                }
                catch (Exception ex)
                {
                    // The caller sees only the GetString2(268) text; the original message is kept
                    // in the log and LastError.
                    TraceLogger.AppendLog(ex.Message, 1); LastError = ex.Message; throw new Exception(FeatureFlags.GetString2(268));
                }
                // Logged only after every check passed.
                TraceLogger.AppendLog(StringTable.GetString(180737), 1);
            }
        }
    } 
}
