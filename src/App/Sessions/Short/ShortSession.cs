/*
 * Uploads a table of command payloads with their first byte dropped, then runs an init exchange, a
 * reply check and an ID read. ArrayBufferTmp adds one entry per qualifying single-frame command,
 * with no deduplication, and rewrites that command to a five-byte reference (4, 255, 255, 255,
 * index). InitializeSession uploads the table, sends one init command chosen by InitSequence, then
 * tries up to two fallbacks. The reply check comes before the ID is read and normalised into
 * _sTrans. Failures are logged and rethrown as one generic exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using App.Device.Session;
using App.Diagnostics2;
using App.Messages;
using EcuDiagnostics.Support;
using Preferences;
using Resources2;
using Scanning;
using Sessions2;

namespace App.Sessions.Short
{
    public sealed class ShortSession : DeviceSession
    {
        /// <summary>
        /// Drops the first frame byte before hex-encoding. The callers' length filters guarantee
        /// that at least two payload bytes remain.
        /// </summary>
        private static string EncodePayload(byte[] frame)
        {
            byte[] payload = new byte[frame.Length - 1];
            Array.Copy(frame, 1, payload, 0, payload.Length);
            return EcuScanUtilities.BytesToHex(payload).Replace(FeatureFlags.GetString2(44), "") + FeatureFlags.GetString2(164);
        }

        private List<byte> ArrayBufferTmp()
        {
            int AchivSize = 1600;
            List<string> TableAchiv = new List<string>();

            TableAchiv.Add(StringTable.GetString(196275) + EcuScanUtilities.ByteToHex(Address) + StringTable.GetString(196310));
            TableAchiv.Add(StringTable.GetString(196344));
            TableAchiv.Add(StringTable.GetString(196376));
            TableAchiv.Add(StringTable.GetString(196385));
            TableAchiv.Add(StringTable.GetString(196430));
            TableAchiv.Add(StringTable.GetString(196468));
            TableAchiv.Add(StringTable.GetString(196499));
            TableAchiv.Add(StringTable.GetString(196519));
            TableAchiv.Add(StringTable.GetString(196547));

            if (State == Devices.ConnectionState.Live)
            {
                foreach (CommandEntry cmd in Parameters)
                {
                    if (TableAchiv.Count > 100 || AchivSize < 80)
                    {
                        break;
                    }
                    // Parameters need a single frame longer than four bytes, while actuator
                    // commands below need one longer than two.
                    if (cmd.Frames.Length == 1 && cmd.Frames[0].Length > 4)
                    {
                        string entry = EncodePayload(cmd.Frames[0]);
                        TableAchiv.Add(entry);
                        AchivSize -= entry.Length + 1;
                        // Each command gets its own entry even when payloads repeat. The index
                        // stays at or below 250 under the actuator limit.
                        cmd.Frames = new byte[][] { new byte[] { 4, 255, 255, 255, (byte)(TableAchiv.Count - 1) } };
                    }
                }
                foreach (CommandEntry cmd in ActuatorCommands)
                {
                    if (TableAchiv.Count > 250 || AchivSize < 10)
                    {
                        break;
                    }
                    if (cmd.Frames.Length == 1 && cmd.Frames[0].Length > 2)
                    {
                        string entry = EncodePayload(cmd.Frames[0]);
                        TableAchiv.Add(entry);
                        AchivSize -= entry.Length + 1;
                        cmd.Frames = new byte[][] { new byte[] { 4, 255, 255, 255, (byte)(TableAchiv.Count - 1) } };
                    }
                }
            }

            TraceLogger.AppendLog(StringTable.GetString(196551) + AchivSize.ToString(), 0);
            return DeviceLink2.BuildFramedPacket(TableAchiv);
        }

        protected override void InitializeSession()
        {
            // The method runs only when flag 1176 is enabled.
            if (!FeatureFlags.IsEnabled(1176)) return;

            List<byte> TApByte = ArrayBufferTmp();

            try
            {
                ResetAdapter();
                if (Port != null)
                {
                    if (AppSettings.HasExtendedMode())
                    {
                        Port.ReadTimeout = 3000;
                    }
                    else
                    {
                        Port.ReadTimeout = 3000;
                    }
                }

                // Preset to the marker, so skipping init does not fail the final check.
                string _sStr = FeatureFlags.GetString2(484);
                if (UploadCommandTable(TApByte).Contains(FeatureFlags.GetString2(484)) == false)
                {
                    throw new Exception(StringTable.GetString(196582));
                }

                SendCommand(StringTable.GetString(196587));

                // No init command is sent when InitSequence is empty or equals the 3960 value.
                if (InitSequence != FeatureFlags.GetString2(3960) && InitSequence != "")
                {
                    if (InitSequence == FeatureFlags.GetString2(3964))
                    {
                        _sStr = SendCommand(StringTable.GetString(196602));
                    }
                    else if (InitSequence == FeatureFlags.GetString2(452))
                    {
                        _sStr = SendCommand(StringTable.GetString(196646));
                    }
                    else if (InitSequence == FeatureFlags.GetString2(3968))
                    {
                        _sStr = SendCommand(StringTable.GetString(196657));
                    }
                    else if (InitSequence == FeatureFlags.GetString2(3972))
                    {
                        _sStr = SendCommand(StringTable.GetString(196664));
                    }
                    else
                    {
                        _sStr = SendCommand(StringTable.GetString(196710) + InitSequence);
                    }
                }

                string _sVersion = SendCommand(StringTable.GetString(196716));
                Thread.Sleep(100);
                string _sAnswer = SendCommand(StringTable.GetString(196718));

                // Two fallbacks, each run only while Live, while the answer lacks its text and for
                // the InitSequence values not excluded. Each overwrites _sStr and _sAnswer.
                if (State == Devices.ConnectionState.Live && !_sAnswer.Contains(StringTable.GetString(196751)) && InitSequence != FeatureFlags.GetString2(3960) && InitSequence != "")
                {
                    Thread.Sleep(200);
                    _sStr = SendCommand(StringTable.GetString(196799));
                    Thread.Sleep(100);
                    _sAnswer = SendCommand(StringTable.GetString(196834));
                }
                if (State == Devices.ConnectionState.Live && !_sAnswer.Contains(StringTable.GetString(196851)) && InitSequence != FeatureFlags.GetString2(3960) && InitSequence != FeatureFlags.GetString2(452) && InitSequence != "")
                {
                    Thread.Sleep(200);
                    _sStr = SendCommand(StringTable.GetString(196873));
                    Thread.Sleep(100);
                    _sAnswer = SendCommand(StringTable.GetString(196921));
                }

                // Checked before the ID is read, so a failed init never reaches the ID step.
                if (!_sAnswer.Contains(StringTable.GetString(196953))
                    || !_sStr.Contains(FeatureFlags.GetString2(484))
                    || !_sVersion.Contains(FeatureFlags.GetString2(3760)))
                {
                    throw new Exception(StringTable.GetString(196991));
                }

                string _sId = SendCommand(StringTable.GetString(197036));
                _sTrans = _sId.Replace(FeatureFlags.GetString2(3992), "")
                              .Replace(FeatureFlags.GetString2(3996), "")
                              .Replace(FeatureFlags.GetString2(4000), "")
                              .Replace(FeatureFlags.GetString2(4004), "")
                              .Replace(FeatureFlags.GetString2(4008), "")
                              .Replace(FeatureFlags.GetString2(496), "")
                              .Replace(FeatureFlags.GetString2(1000), "")
                              .Replace(FeatureFlags.GetString2(1268), "");
                try
                {
                    // Normalises the hex text. On a parse failure the stripped text is kept
                    // unchanged.
                    _sTrans = EcuScanUtilities.BytesToHex(EcuScanUtilities.HexToBytes(_sTrans));
                }
                catch (Exception)
                {
                }
                TraceLogger.AppendLog(StringTable.GetString(197072) + _sTrans, 0);

                // Adds a 100 ms pause for every protocol except one.
                if (ProtocolID != StringTable.GetString(197074))
                {
                    Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
                TraceLogger.AppendLog(ex.Message, 1);
                throw new Exception(FeatureFlags.GetString2(268));
            }
            TraceLogger.AppendLog(StringTable.GetString(197088), 1);
        }
    }
}
