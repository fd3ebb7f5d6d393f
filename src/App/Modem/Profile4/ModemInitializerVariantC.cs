/*
 * Builds and uploads an adapter command table and runs a start-up handshake for a variant whose
 * first table slot is assembled from pieces of HeaderId. BuildCommandTable fills eight fixed slots
 * and appends each distinct trimmed single-frame request from Parameters and ActuatorCommands. It
 * rewrites those entries to three-byte slot references and packs the list. Initialize runs only
 * when feature 1132 is enabled. It resets and configures the adapter, uploads the packet, reads
 * the key and check replies, identifies the ECU through IdentifyECU and accepts only matching
 * replies, logging and rethrowing any failure with a fixed message.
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

namespace App.Modem.Profile4
{
    public sealed class ModemInitializerVariantC : Core.ExtendedSessionBase
    {
        
        /// <summary>
        /// Slot 0 uses HeaderId.Substring(3, 3) and Substring(0, 3), so HeaderId needs at least six
        /// characters. For a six-character id, the last three characters go in first and the first
        /// three appear twice. A shorter id throws here, outside Initialize's try.
        /// </summary>
        private List<byte> BuildCommandTable()
        {

            // The budget starts at 1600 characters, and each new slot costs its length plus one.
            int limit = 1600;

            List<string> table = new List<string>();
            //+0
            table.Add(StringTable.GetString(180978) + HeaderId.Substring(3, 3) + StringTable.GetString(181016) + HeaderId.Substring(0, 3) + StringTable.GetString(181052) + HeaderId.Substring(0, 3) + StringTable.GetString(181099));
            //+ 1
            table.Add(EcuScanUtilities.BytesToHex(IdentifyRequest).Substring(3).Replace(FeatureFlags.GetString2(44), ""));  
            //+2
            table.Add(StringTable.GetString(181122));
            //+3
            table.Add(StringTable.GetString(181144));
            
            //+4
            table.Add(StringTable.GetString(181157));
            //+5
            table.Add(StringTable.GetString(181202));
            //+6
            table.Add(StringTable.GetString(181218));
            //+7
            table.Add(StringTable.GetString(181262));

            // Only State 0 indexes requests and rewrites entries.
            if (this.State == 0)
            {
                foreach (CommandEntry entry in Parameters)
                {
                    // Parameters stop above 100 slots or below 80 characters; actuators stop above
                    // 250 slots or below 10.
                    if (table.Count > 100)
                    {
                        break;
                    }
                    if (limit < 80)
                    {
                        break;
                    }

                    if (entry.Frames.Length == 1)
                    {
                        // Empty hex is not skipped: it is stored once as an empty slot, and later
                        // empty requests reuse that slot.
                        string request = EcuScanUtilities.BytesToHex(entry.Frames[0]);

                        // Hex longer than four characters loses three leading characters and the
                        // GetString2(44) separator, matching slot 1.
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

                            // Count is at most 251 after adding, so the index fits in a byte.
                            index = (byte)(table.Count - 1);
                            limit -= request.Length + 1;
                        }
                        // The entry's frames are replaced by one frame of 0x02, 0xFF and the slot
                        // index.
                        entry.Frames = new byte[][] { new byte[] {
							0x02,
							0xFF
								,(byte)index
						}};
                    }
                }

                // Actuator commands share the same trim, lookup, rewrite, table and budget.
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
            TraceLogger.AppendLog(StringTable.GetString(181265) + limit.ToString(), 0);
            return DeviceLink2.BuildFramedPacket(table);
        }

        protected override void Initialize()
        {
            if (FeatureFlags.IsEnabled(1132))
            {

                // Built before the try, so its exceptions are not logged or stored in LastError.
                List<byte> data = BuildCommandTable();
                try {
                    // The read timeout is 3500 until the adapter reply, then 2000 or 1800
                    // depending on HasExtendedMode; it is skipped when Port is null.
                    ResetAdapter(); if (Port != null) { this.Port.ReadTimeout = 3500; }
                SendCommand(StringTable.GetString(181285)); SendCommand(StringTable.GetString(181302)); SendCommand(StringTable.GetString(181314)); SendCommand(StringTable.GetString(181343));
                    WriteLine(FeatureFlags.GetString2(180)); ReceiveAdapterResponse();
                if (Port != null)
                {
                if (AppSettings.HasExtendedMode()) { this.Port.ReadTimeout = 2000; }
                else { this.Port.ReadTimeout = 1800; }
                }
                // The upload reply must contain the GetString2(484) text.
                string key = FeatureFlags.GetString2(484); if (!UploadCommandTable(data).Contains(FeatureFlags.GetString2(484))) { throw new Exception(StringTable.GetString(181362)); }
                    // key is overwritten by this command's reply, so its preset text only serves
                    // the upload test.
                    SendCommand(StringTable.GetString(181400)); key = SendCommand(StringTable.GetString(181404));
                    string check = SendCommand(StringTable.GetString(181409));
                    // IdentifyECU is called once, with no retry.
                    byte[] bytes = IdentifyECU(EcuScanUtilities.HexToBytes(StringTable.GetString(181415)));
                    // Requires at least three bytes, with byte 1 equal to 80 and byte 2 equal to
                    // 3, plus the key and check texts; the length test comes first.
                    if (((bytes.Length < 3) || ((bytes[1] != 80) || ((bytes[2] != 3) || (key.Contains(FeatureFlags.GetString2(484)) == false))) || (check.Contains(FeatureFlags.GetString2(3760)) == false)))
                    {
                        throw new Exception(StringTable.GetString(181432));
                    }
                }
                catch (Exception ex)
                {
                    // Rethrows with only the GetString2(268) text after logging the detail and
                    // storing it in LastError.
                    TraceLogger.AppendLog(ex.Message, 1); LastError = ex.Message; throw new Exception(FeatureFlags.GetString2(268));
                }
                TraceLogger.AppendLog(StringTable.GetString(181434), 1);
            }
        }
    } 
}
