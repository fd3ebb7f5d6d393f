/*
 * Uploads an uncompressed command table, then runs a setup exchange that includes a timed raw read
 * of a reply. ArrayBufferTmp adds one table entry per qualifying single-byte command, with no
 * deduplication. It replaces each such command's frame with a five-byte reference (4, 255, 255,
 * 255, index). RunDeviceSetup uploads the table and sends the setup commands. It then collects
 * reply characters for up to 12 s from a TCP socket, the receive buffer or the serial port,
 * depending on settings, and parses the reply into _sTrans. A final reply check decides success,
 * and any failure becomes one generic exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using App.Diagnostics2;
using App.Messages;
using App.Serial;
using EcuDiagnostics.Support;
using Preferences;
using Resources2;
using Scanning;
using Sessions2;

namespace App.Sessions.Scan
{
    public sealed class ScanSession : SerialSession
    {
        /// <summary>
        /// Hex-encodes the frame, removes one substring and appends a suffix. No checksum or prefix
        /// test is applied.
        /// </summary>
        private static string EncodeFrame(byte[] frame)
        {
            return EcuScanUtilities.BytesToHex(frame).Replace(FeatureFlags.GetString2(44), "") + FeatureFlags.GetString2(164);
        }

        private List<byte> ArrayBufferTmp()
        {
            int AchivSize = 1600;
            List<string> TableAchiv = new List<string>();

            TableAchiv.Add(StringTable.GetString(193704) + EcuScanUtilities.ByteToHex(Address) + StringTable.GetString(193719));
            TableAchiv.Add(StringTable.GetString(193740));
            TableAchiv.Add(StringTable.GetString(193784));
            TableAchiv.Add(StringTable.GetString(193810));
            TableAchiv.Add(FeatureFlags.GetString2(4020));
            TableAchiv.Add(FeatureFlags.GetString2(4024));
            TableAchiv.Add(StringTable.GetString(193846));
            TableAchiv.Add(FeatureFlags.GetString2(4028));
            TableAchiv.Add(StringTable.GetString(193891));

            if (State == Devices.ConnectionState.Live)
            {
                foreach (CommandEntry cmd in Parameters)
                {
                    if (TableAchiv.Count > 100 || AchivSize < 80)
                    {
                        break;
                    }
                    // Parameters must be one frame of exactly one nonzero byte. Each one gets its
                    // own entry even if its text is a repeat.
                    if (cmd.Frames.Length == 1 && cmd.Frames[0].Length == 1 && cmd.Frames[0][0] != 0)
                    {
                        string entry = EncodeFrame(cmd.Frames[0]);
                        TableAchiv.Add(entry);
                        AchivSize -= entry.Length + 1;
                        // The index is the position just appended. The actuator loop's 250 check
                        // keeps it at or below 250.
                        cmd.Frames = new byte[][] { new byte[] { 4, 255, 255, 255, (byte)(TableAchiv.Count - 1) } };
                    }
                }
                foreach (CommandEntry cmd in ActuatorCommands)
                {
                    if (TableAchiv.Count > 250 || AchivSize < 10)
                    {
                        break;
                    }
                    // Actuator commands use the same single-byte rule, but a zero byte is allowed.
                    if (cmd.Frames.Length == 1 && cmd.Frames[0].Length == 1)
                    {
                        string entry = EncodeFrame(cmd.Frames[0]);
                        TableAchiv.Add(entry);
                        AchivSize -= entry.Length + 1;
                        cmd.Frames = new byte[][] { new byte[] { 4, 255, 255, 255, (byte)(TableAchiv.Count - 1) } };
                    }
                }
            }

            TraceLogger.AppendLog(StringTable.GetString(193902) + AchivSize.ToString(), 0);
            return DeviceLink2.BuildFramedPacket(TableAchiv);
        }

        /// <summary>
        /// Busy-waits without sleeping, so the thread stays occupied for the whole period. It
        /// overwrites _tStart.
        /// </summary>
        private void SpinWait(int millis)
        {
            _tStart = TraceLogger.ElapsedMillis();
            while (TraceLogger.ElapsedMillis() < _tStart + millis)
            {
            }
        }

        protected override void RunDeviceSetup()
        {
            // When flag 1172 is enabled, the method returns without doing anything.
            if (FeatureFlags.IsEnabled(1172)) return;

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

                string _sStr = FeatureFlags.GetString2(484);
                if (UploadCommandTable(TApByte).Contains(FeatureFlags.GetString2(484)) == false)
                {
                    throw new Exception(StringTable.GetString(193947));
                }

                SendCommand(StringTable.GetString(193949));
                // A missing marker here is only recorded in LastError. The final check then fails on
                // the same _sStr.
                _sStr = SendCommand(StringTable.GetString(193985));
                if (!_sStr.Contains(FeatureFlags.GetString2(484)))
                {
                    LastError = StringTable.GetString(194021);
                }

                string _sVersion = SendCommand(StringTable.GetString(194068));
                Thread.Sleep(100);
                SendCommand(StringTable.GetString(194108));
                // Written without waiting for a reply. The loop below reads the response directly.
                WriteLine(StringTable.GetString(194142));

                _tStart = TraceLogger.ElapsedMillis();
                string _sAnswer = "";
                bool bDone = false;
                _sTrans = "";
                // Reads one character per pass until the completion test passes, 12 s elapse, or
                // the logger is flagged. Read errors are swallowed, so a silent device simply runs
                // into the timeout.
                while (!bDone && TraceLogger.ElapsedMillis() < _tStart + 12000)
                {
                    if (TraceLogger.IsDirty)
                    {
                        break;
                    }
                    try
                    {
                        if (AppSettings.IsTaggedCode())
                        {
                            if (TcpSocket.Client.Available > 0)
                            {
                                int rx = TcpSocket.GetStream().ReadByte();
                                // Bytes of 32 or below, which are control characters and space,
                                // are logged but not kept in the answer.
                                if (rx > 32)
                                {
                                    _sAnswer += ((char)rx).ToString();
                                }
                                TraceLogger.AppendLog(StringTable.GetString(194174) + EcuScanUtilities.ByteToHex((byte)rx), 0);
                            }
                            else
                            {
                                Thread.Sleep(1);
                            }
                        }
                        else if (AppSettings.IsRawCode())
                        {
                            if (ReceiveBuffer.Length > 0)
                            {
                                lock (ReceiveBuffer)
                                {
                                    _sAnswer += ReceiveBuffer[0].ToString();
                                    ReceiveBuffer.Remove(0, 1);
                                }
                            }
                            else
                            {
                                Thread.Sleep(1);
                            }
                        }
                        else
                        {
                            byte rx = (byte)Port.ReadByte();
                            if (rx > 32)
                            {
                                _sAnswer += ((char)rx).ToString();
                            }
                            TraceLogger.AppendLog(StringTable.GetString(194183) + EcuScanUtilities.ByteToHex(rx), 0);
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Once at least 12 characters have arrived, two characters starting 12 from
                    // the end are compared. For length 14 that is Substring(2, 2).
                    if (_sAnswer.Length > 11)
                    {
                        if (_sAnswer.Substring(_sAnswer.Length - 12, 2) == FeatureFlags.GetString2(4032))
                        {
                            bDone = true;
                        }
                        TraceLogger.AppendLog(StringTable.GetString(194210) + _sAnswer, 0);
                        try
                        {
                            // Skips the first two characters and keeps the last reply that parsed.
                            // A parse failure leaves the previous _sTrans in place.
                            _sTrans = EcuScanUtilities.BytesToHex(EcuScanUtilities.HexToBytes(_sAnswer.Substring(2)));
                            TraceLogger.AppendLog(StringTable.GetString(194235) + _sTrans, 0);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                SendCommand("");
                SendCommand(StringTable.GetString(194237));
                // An abortable 0.5 s pause, checked every 100 ms.
                for (int i = 0; i < 5; i++)
                {
                    if (TraceLogger.IsDirty)
                    {
                        throw new Exception(FeatureFlags.GetString2(144));
                    }
                    Thread.Sleep(100);
                }
                SendCommand(StringTable.GetString(194245));
                SpinWait(100);
                SendCommand(StringTable.GetString(194294));
                SpinWait(100);
                SendCommand(FeatureFlags.GetString2(4036));
                SendCommand(StringTable.GetString(194322));
                Thread.Sleep(120);

                // Unlike the other checks, this one fails when the reply does contain the text, or
                // when the earlier marker or the version text is missing.
                if (SendCommand(FeatureFlags.GetString2(4028)).Contains(StringTable.GetString(194341))
                    || !_sStr.Contains(FeatureFlags.GetString2(484))
                    || !_sVersion.Contains(FeatureFlags.GetString2(3760)))
                {
                    throw new Exception(StringTable.GetString(194371));
                }
                Thread.Sleep(100);
            }
            catch (Exception ex)
            {
                TraceLogger.AppendLog(ex.Message, 1);
                throw new Exception(FeatureFlags.GetString2(268));
            }
            TraceLogger.AppendLog(StringTable.GetString(194409), 1);
        }
    }
}
