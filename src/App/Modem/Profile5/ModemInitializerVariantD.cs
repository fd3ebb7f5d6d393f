/*
 * Builds and uploads an adapter command table and runs a start-up handshake for a variant whose
 * first slot is built from pieces of HeaderId. BuildCommandTable fills eight fixed slots and
 * appends each distinct trimmed single-frame request from Parameters and ActuatorCommands. It
 * rewrites those entries to three-byte slot references and packs the list with
 * DeviceLink2.BuildFramedPacket. Initialize returns at once when feature 1136 is enabled.
 * Otherwise it uploads the packet after resetting and configuring the adapter, then checks the
 * key, check and IdentifyECU replies, logging and rethrowing any failure with a fixed message.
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

namespace App.Modem.Profile5
{
    public sealed class ModemInitializerVariantD : Core.ChecksumBase
    {

        /// <summary>
        /// Slot 0 takes HeaderId.Substring(3, 3) and Substring(0, 3), so HeaderId shorter than six
        /// characters throws, and slot 1 needs at least three hex characters. Both run outside
        /// Initialize's try. The budget starts at 1600, and each new slot costs its length plus
        /// one.
        /// </summary>
        private List<byte> BuildCommandTable()
        {

            int limit = 1600;

            List<string> table = new List<string>();
            //+0
            table.Add(StringTable.GetString(182824) + HeaderId.Substring(3, 3) + StringTable.GetString(182863) + HeaderId.Substring(0, 3) + StringTable.GetString(182898) + HeaderId.Substring(0, 3) + StringTable.GetString(182905));
            //+ 1
            table.Add(EcuScanUtilities.BytesToHex(IdentifyRequest).Substring(3).Replace(FeatureFlags.GetString2(44), ""));  
            //+2
            table.Add(StringTable.GetString(182919));
            //+3
            table.Add(StringTable.GetString(182940));
            
            //+4
            table.Add(StringTable.GetString(182949));
            //+5
            table.Add(StringTable.GetString(182959));
            //+6
            table.Add(StringTable.GetString(182981));
            //+7
            table.Add(StringTable.GetString(182986));

            // Requests are indexed only when State is 0.
            if (this.State == 0)
            {
                foreach (CommandEntry entry in Parameters)
                {
                    // Parameters stop above 100 slots or below 80 characters of budget; actuators
                    // allow 250 slots and 10 characters.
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
                        // Empty hex is not skipped; it is stored once as an empty slot costing one
                        // character.
                        string request = EcuScanUtilities.BytesToHex(entry.Frames[0]);

                        // Hex longer than four characters loses three leading characters and the
                        // GetString2(44) separator; shorter hex is kept as is.
                        if (request.Length > 4)
                        {
                            request = request.Substring(3).Replace(FeatureFlags.GetString2(44), "");
                        }

                        int index = 7;
                        // A repeat request, or one equal to a fixed slot, reuses that index
                        // without touching the budget.
                        if (table.Contains(request))
                        {
                            index = table.IndexOf(request);
                        }
                        else
                        {
                            table.Add(request);

                            index = (byte)(table.Count - 1);
                            // Count is at most 251 after adding, so the byte cast keeps the index.
                            limit -= request.Length + 1;
                        }

                        // The entry's frames are replaced by a single frame of 0x02, 0xFF and the
                        // slot index.
                        entry.Frames = new byte[][] { new byte[] {
							0x02,
							0xFF
								,(byte)index
						}};
                    }
                }

                // Actuator commands go through the same steps with the shared table and budget.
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
            // Logs the budget left after both loops.
            TraceLogger.AppendLog(StringTable.GetString(183029) + limit.ToString(), 0);
            return DeviceLink2.BuildFramedPacket(table);
        }

        protected override void Initialize()
        {
            // When feature 1136 is enabled, the handshake is skipped entirely.
            if (FeatureFlags.IsEnabled(1136))
            {
                return;
            }

            // Built before the try, so failures here bypass the logging and LastError below.
            List<byte> data = BuildCommandTable();
            try {
                // The read timeout is 3500 until the adapter reply, then 2000 or 1800 depending on
                // HasExtendedMode; it is skipped when Port is null.
                ResetAdapter(); if (Port != null) { this.Port.ReadTimeout = 3500; }
            SendCommand(StringTable.GetString(183073)); SendCommand(StringTable.GetString(183111)); SendCommand(StringTable.GetString(183158)); SendCommand(StringTable.GetString(183173));
                WriteLine(FeatureFlags.GetString2(180)); ReceiveAdapterResponse();
                if (Port != null)
                {
                if (AppSettings.HasExtendedMode()) { this.Port.ReadTimeout = 2000; }
                else { this.Port.ReadTimeout = 1800; }
                }
                // The upload reply must contain the GetString2(484) text.
                string key = FeatureFlags.GetString2(484); if (!UploadCommandTable(data).Contains(FeatureFlags.GetString2(484))) { throw new Exception(StringTable.GetString(183194)); }
                    // key is replaced by this command's reply and must itself contain the
                    // GetString2(484) text.
                    SendCommand(StringTable.GetString(183215)); key = SendCommand(StringTable.GetString(183217));
                    string check = SendCommand(StringTable.GetString(183243));
                    // IdentifyECU is called once, with no retry.
                    byte[] bytes = IdentifyECU(EcuScanUtilities.HexToBytes(StringTable.GetString(183289)));
                    // Requires at least three bytes, with byte 1 equal to 80 and byte 2 equal to
                    // 146, plus the key and check texts; the length test guards the indexing.
                    if (((bytes.Length < 3) || ((bytes[1] != 80) || ((bytes[2] != 146) || (key.Contains(FeatureFlags.GetString2(484)) == false))) || (check.Contains(FeatureFlags.GetString2(3760)) == false)))
                    {
                        throw new Exception(StringTable.GetString(183315));
                    }
            }
            catch (Exception ex)
            {
                // The detail goes to the log and LastError, and the caller gets only the
                // GetString2(268) text.
                TraceLogger.AppendLog(ex.Message, 1); LastError = ex.Message; throw new Exception(FeatureFlags.GetString2(268));
            }
            // Logged only when every check passed.
            TraceLogger.AppendLog(StringTable.GetString(183335), 1);
        }
    } 
}
