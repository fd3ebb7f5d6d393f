/*
 * Compresses single-frame commands into an uploaded string table, then runs a short init exchange
 * that may mark the session ready. ArrayBufferTmp starts the table with fixed entries and, when
 * Live, replaces each single-frame command with a two-byte reference (255, index). PollDevice
 * builds that table, resets the adapter, uploads the table, sends a version query and one init
 * command chosen by InitSequence, and then tries fallbacks. _bReady is set before the final reply
 * check. Failures are logged, stored in LastError and rethrown as one generic exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Diagnostics2;
using App.Messages;
using EcuDiagnostics.Support;
using Resources2;
using Scanning;
using Sessions2;
using SerialProtocol;

namespace App.Sessions.Minimal
{
    public sealed class MinimalSession : ProtocolSession
    {
        /// <summary>
        /// Returns an existing index for a duplicate at no cost. A new entry is appended and
        /// charged its length plus one.
        /// </summary>
        private static int StoreEntry(List<string> table, string entry, ref int size)
        {
            if (table.Contains(entry))
            {
                return table.IndexOf(entry);
            }
            table.Add(entry);
            size -= entry.Length + 1;
            return table.Count - 1;
        }

        /// <summary>
        /// Frames longer than four hex characters lose their first three characters and one removed
        /// substring. The suffix is added only when the result starts with either prefix.
        /// </summary>
        private static string EncodeFrame(byte[] frame, string prefixA, string prefixB)
        {
            string entry = EcuScanUtilities.BytesToHex(frame);
            if (entry.Length > 4)
            {
                entry = entry.Substring(3).Replace(FeatureFlags.GetString2(44), "");
            }
            if (entry.StartsWith(prefixA) || entry.StartsWith(prefixB))
            {
                entry += FeatureFlags.GetString2(164);
            }
            return entry;
        }

        private List<byte> ArrayBufferTmp()
        {
            // The countdown budget for table characters, shared by both loops below.
            int AchivSize = 1600;
            string sPrefixA = FeatureFlags.GetString2(3764);
            string sPrefixB = FeatureFlags.GetString2(3768);
            List<string> TableAchiv = new List<string>();

            TableAchiv.Add(StringTable.GetString(197160) + EcuScanUtilities.ByteToHex(Address) + FeatureFlags.GetString2(248));
            TableAchiv.Add(StringTable.GetString(197209));
            TableAchiv.Add(StringTable.GetString(197235));
            TableAchiv.Add(StringTable.GetString(197247));
            TableAchiv.Add(StringTable.GetString(197266));
            TableAchiv.Add(StringTable.GetString(197293));
            TableAchiv.Add(StringTable.GetString(197333));
            TableAchiv.Add(FeatureFlags.GetString2(3772));

            // Without a Live session, only the fixed entries are uploaded.
            if (State == Devices.ConnectionState.Live)
            {
                foreach (CommandEntry cmd in Parameters)
                {
                    if (TableAchiv.Count > 100 || AchivSize < 80)
                    {
                        break;
                    }
                    // Any single-frame command qualifies, whatever its length.
                    if (cmd.Frames.Length == 1)
                    {
                        string entry = EncodeFrame(cmd.Frames[0], sPrefixA, sPrefixB);
                        int index = StoreEntry(TableAchiv, entry, ref AchivSize);
                        // Replaces the frame in place with a two-byte reference. The 250 limit in
                        // the actuator loop keeps the index within a byte.
                        cmd.Frames = new byte[][] { new byte[] { 255, (byte)index } };
                    }
                }
                foreach (CommandEntry cmd in ActuatorCommands)
                {
                    if (TableAchiv.Count > 250 || AchivSize < 10)
                    {
                        break;
                    }
                    if (cmd.Frames.Length == 1)
                    {
                        string entry = EncodeFrame(cmd.Frames[0], sPrefixA, sPrefixB);
                        int index = StoreEntry(TableAchiv, entry, ref AchivSize);
                        cmd.Frames = new byte[][] { new byte[] { 255, (byte)index } };
                    }
                }
            }

            TraceLogger.AppendLog(StringTable.GetString(197342) + AchivSize.ToString(), 0);
            return DeviceLink2.BuildFramedPacket(TableAchiv);
        }

        protected override void PollDevice()
        {
            // The method runs only when flag 1180 is enabled.
            if (!FeatureFlags.IsEnabled(1180)) return;

            List<byte> TApByte = ArrayBufferTmp();

            try
            {
                ResetAdapter();

                // Preset to the marker, so an init reply that lacks it is what fails the final
                // check.
                string _sStr = FeatureFlags.GetString2(484);
                if (UploadCommandTable(TApByte).Contains(FeatureFlags.GetString2(484)) == false)
                {
                    throw new Exception(StringTable.GetString(197351));
                }

                SendCommand(StringTable.GetString(197365));
                string _sVersion = SendCommand(StringTable.GetString(197370));

                // Every InitSequence value sends some command. Empty and unrecognised values fall
                // to the last branch, which appends the value to a generic command.
                if (InitSequence == FeatureFlags.GetString2(3964))
                {
                    _sStr = SendCommand(StringTable.GetString(197376));
                }
                else if (InitSequence == FeatureFlags.GetString2(452))
                {
                    _sStr = SendCommand(StringTable.GetString(197421));
                }
                else if (InitSequence == FeatureFlags.GetString2(3960))
                {
                    _sStr = SendCommand(StringTable.GetString(197442));
                }
                else if (InitSequence == FeatureFlags.GetString2(3968))
                {
                    _sStr = SendCommand(StringTable.GetString(197479));
                }
                else if (InitSequence == FeatureFlags.GetString2(3972))
                {
                    _sStr = SendCommand(StringTable.GetString(197493));
                }
                else
                {
                    _sStr = SendCommand(StringTable.GetString(197532) + InitSequence);
                }

                string _sAnswer = SendCommand(StringTable.GetString(197554));

                // Every fallback tests for the same marker. Each one runs only while Live and only
                // for the InitSequence values it does not exclude.
                if (State == Devices.ConnectionState.Live && !_sAnswer.Contains(FeatureFlags.GetString2(484)) && InitSequence != FeatureFlags.GetString2(3960) && InitSequence != "")
                {
                    _sStr = SendCommand(StringTable.GetString(197576));
                    _sAnswer = SendCommand(StringTable.GetString(197601));
                }
                if (State == Devices.ConnectionState.Live && !_sAnswer.Contains(FeatureFlags.GetString2(484)) && InitSequence != FeatureFlags.GetString2(3960) && InitSequence != FeatureFlags.GetString2(3964) && InitSequence != "")
                {
                    _sStr = SendCommand(StringTable.GetString(197638));
                    _sAnswer = SendCommand(StringTable.GetString(197641));
                }
                if (State == Devices.ConnectionState.Live && !_sAnswer.Contains(FeatureFlags.GetString2(484)) && InitSequence != FeatureFlags.GetString2(3960) && InitSequence != FeatureFlags.GetString2(3972) && InitSequence != "")
                {
                    _sStr = SendCommand(StringTable.GetString(197688));
                    _sAnswer = SendCommand(StringTable.GetString(197737));
                }
                if (State == Devices.ConnectionState.Live && !_sAnswer.Contains(FeatureFlags.GetString2(484)) && InitSequence != FeatureFlags.GetString2(3960) && InitSequence != FeatureFlags.GetString2(3968) && InitSequence != "")
                {
                    _sStr = SendCommand(StringTable.GetString(197754));
                    _sAnswer = SendCommand(StringTable.GetString(197764));
                }

                // The query is sent only when the answer already has the marker. _bReady is set
                // before the final check, so it stays true even if that check then throws.
                if (_sAnswer.Contains(FeatureFlags.GetString2(484))
                    && SendCommand(FeatureFlags.GetString2(748)).Replace(FeatureFlags.GetString2(44), "").Contains(FeatureFlags.GetString2(4040)))
                {
                    SendCommand(StringTable.GetString(197775) + EcuScanUtilities.ByteToHex(Address) + FeatureFlags.GetString2(248));
                    _bReady = true;
                }

                if (!_sAnswer.Contains(FeatureFlags.GetString2(484))
                    || !_sStr.Contains(FeatureFlags.GetString2(484))
                    || !_sVersion.Contains(FeatureFlags.GetString2(3760)))
                {
                    LastErrorResponse = _sAnswer.Replace(FeatureFlags.GetString2(1000), "").Replace(FeatureFlags.GetString2(1268), "").Replace(FeatureFlags.GetString2(496), "");
                    throw new Exception(StringTable.GetString(197788));
                }
            }
            catch (Exception ex)
            {
                // The original message is kept in LastError before it is wrapped in the generic
                // exception.
                TraceLogger.AppendLog(ex.Message, 1);
                LastError = ex.Message;
                throw new Exception(FeatureFlags.GetString2(268));
            }
            // Logged only when no exception was raised.
            TraceLogger.AppendLog(StringTable.GetString(197789), 1);
        }
    }
}
