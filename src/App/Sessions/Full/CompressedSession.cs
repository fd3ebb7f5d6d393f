/*
 * Prepares and brings up an adapter session in two phases: first it compresses command frames into
 * a string table, then it runs a scripted exchange with the adapter. ArrayBufferTmp starts the
 * table with fixed setup entries and, when the session is Live, adds encoded single-frame
 * commands. Each of those commands has its Frames replaced in place by a three-byte reference
 * (255, 255, index) into that table, so the uploaded table and the rewritten commands only make
 * sense together. ExecuteLive builds the table, resets the adapter and uploads the table, then
 * sends init, fallback, key and echo commands, checking the reply text at each stage. Any failure
 * inside the try, including an abort raised by SleepWithAbort, is logged and surfaces to the
 * caller as one generic exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using App.Diagnostics2;
using App.Messages;
using App.Protocol;
using EcuDiagnostics.Support;
using Preferences;
using Resources2;
using Scanning;
using Sessions2;

namespace App.Sessions.Full
{
    public sealed class CompressedSession : DeviceSession
    {
        /// <summary>
        /// Deduplicates entries: an entry already in the table returns its existing index and costs
        /// nothing. A new entry is appended and charged its length plus one against the remaining
        /// budget. For example, with size 1600, a new 10-character entry leaves 1589 and returns
        /// Count - 1.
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
        /// Encodes one frame as hex text. A one-byte additive checksum is appended unless
        /// ProtocolID equals either of the two strings named by skipA and skipB.
        /// </summary>
        private string EncodeFrame(byte[] frame, int skipA, int skipB)
        {
            byte checksum = 0;
            foreach (byte b in frame)
            {
                // Byte addition wraps modulo 256, so {0x01, 0x02, 0xFF} sums to 0x102 and the
                // checksum is 0x02.
                checksum += b;
            }
            string entry = EcuScanUtilities.BytesToHex(frame);
            if (ProtocolID != StringTable.GetString(skipA) && ProtocolID != StringTable.GetString(skipB))
            {
                entry += EcuScanUtilities.ByteToHex(checksum);
            }
            // Entries of four characters or fewer are returned as they are. Longer ones have every
            // occurrence of one string removed and another appended.
            if (entry.Length > 4)
            {
                entry = entry.Replace(FeatureFlags.GetString2(44), "") + FeatureFlags.GetString2(164);
            }
            return entry;
        }

        private List<byte> ArrayBufferTmp()
        {
            // This is a character budget that counts down as StoreEntry adds entries. Each loop
            // stops adding once its own threshold is crossed.
            int AchivSize = 1600;
            List<string> TableAchiv = new List<string>();

            // The first entry embeds the protocol class byte as hex, so the table depends on
            // Address at the time it is built.
            TableAchiv.Add(StringTable.GetString(190045) + EcuScanUtilities.ByteToHex(Address) + StringTable.GetString(190088));
            TableAchiv.Add(StringTable.GetString(190115));
            TableAchiv.Add(StringTable.GetString(190150));
            TableAchiv.Add(StringTable.GetString(190172));
            TableAchiv.Add(StringTable.GetString(190185));
            TableAchiv.Add(StringTable.GetString(190206));
            TableAchiv.Add(StringTable.GetString(190243));
            TableAchiv.Add(StringTable.GetString(190276));
            TableAchiv.Add(StringTable.GetString(190295));
            TableAchiv.Add(StringTable.GetString(190306));

            // Commands are only compressed while the session is Live. Otherwise the upload holds
            // just the fixed entries and no command frames are touched.
            if (State == Devices.ConnectionState.Live)
            {
                foreach (CommandEntry cmd in Parameters)
                {
                    // The limit is checked before the entry is added. Because duplicates do not
                    // grow the table, it can hold up to 101 entries after this loop.
                    if (TableAchiv.Count > 100 || AchivSize < 80)
                    {
                        break;
                    }
                    // Only a command with exactly one frame longer than two bytes is encoded.
                    // Multi-frame commands keep their original frames.
                    if (cmd.Frames.Length == 1 && cmd.Frames[0].Length > 2)
                    {
                        string entry = EncodeFrame(cmd.Frames[0], 190347, 190348);
                        int index = StoreEntry(TableAchiv, entry, ref AchivSize);
                        // Mutates the shared CommandEntry, so later code sends this reference
                        // instead of the raw frame. The 250 cap in the next loop keeps every index
                        // at or below 250, which fits the byte cast.
                        cmd.Frames = new byte[][] { new byte[] { 255, 255, (byte)index } };
                    }
                }
                // Continues with the same table and remaining budget, using looser limits. A table
                // holding 250 entries still gets one more, at index 250.
                foreach (CommandEntry cmd in ActuatorCommands)
                {
                    if (TableAchiv.Count > 250 || AchivSize < 10)
                    {
                        break;
                    }
                    if (cmd.Frames.Length == 1 && cmd.Frames[0].Length > 2)
                    {
                        string entry = EncodeFrame(cmd.Frames[0], 190354, 190385);
                        int index = StoreEntry(TableAchiv, entry, ref AchivSize);
                        cmd.Frames = new byte[][] { new byte[] { 255, 255, (byte)index } };
                    }
                }
            }

            // Logs the budget that is left after compression.
            TraceLogger.AppendLog(StringTable.GetString(190425) + AchivSize.ToString(), 0);
            return DeviceLink2.BuildFramedPacket(TableAchiv);
        }

        /// <summary>
        /// Waits steps × 100 ms, for example 20 steps ≈ 2 s. TraceLogger.IsDirty is checked before
        /// each sleep, and when it is set the method throws; ExecuteLive's catch then wraps that
        /// exception.
        /// </summary>
        private void SleepWithAbort(int steps)
        {
            for (int i = 0; i < steps; i++)
            {
                if (TraceLogger.IsDirty)
                {
                    throw new Exception(FeatureFlags.GetString2(144));
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Polls elapsed time in 10 ms sleeps until millis have passed. It overwrites the shared
        /// _tStart field with its own start time.
        /// </summary>
        private void WaitMillis(int millis)
        {
            _tStart = TraceLogger.ElapsedMillis();
            while (TraceLogger.ElapsedMillis() < _tStart + millis)
            {
                Thread.Sleep(10);
            }
        }

        private string SendWithSuffix(string prefix, int plainKey)
        {
            // The suffix depends on whether the prefix equals the string for plainKey, so one
            // prefix can be sent with either terminator.
            return SendCommand(prefix + (prefix == StringTable.GetString(plainKey) ? FeatureFlags.GetString2(164) : FeatureFlags.GetString2(4016)));
        }

        protected override void ExecuteLive()
        {
            // When flag 1168 is enabled, the method returns at once without building the table or
            // touching the adapter.
            if (FeatureFlags.IsEnabled(1168)) return;

            // The table is built before the try block, so an exception here is not wrapped in the
            // generic failure.
            List<byte> TApByte = ArrayBufferTmp();

            try
            {
                ResetAdapter();
                // Sets a 3000 ms read timeout on the port when a port exists.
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

                // Starts as the success marker, so if no init command runs, the final _sStr check
                // still passes.
                string _sStr = FeatureFlags.GetString2(484);
                // The upload reply must contain the marker before any further command is sent.
                if (UploadCommandTable(TApByte).Contains(FeatureFlags.GetString2(484)) == false)
                {
                    throw new Exception(StringTable.GetString(190427));
                }

                SendCommand(StringTable.GetString(190476));
                if (ProtocolID == StringTable.GetString(190507) || ProtocolID == StringTable.GetString(190541))
                {
                    SendCommand(StringTable.GetString(190579));
                }
                SendCommand(StringTable.GetString(190624));
                SendCommand(StringTable.GetString(190633));
                SendCommand(StringTable.GetString(190634));
                SendCommand(StringTable.GetString(190635));
                SendCommand(StringTable.GetString(190658));

                // Picks one init command from InitSequence. Empty or the 3960 value sends none. An
                // unrecognised value is appended to a generic command and sent.
                if (InitSequence != FeatureFlags.GetString2(3960) && InitSequence != "")
                {
                    if (InitSequence == FeatureFlags.GetString2(3964))
                    {
                        _sStr = SendCommand(StringTable.GetString(190674));
                    }
                    else if (InitSequence == FeatureFlags.GetString2(452))
                    {
                        _sStr = SendCommand(StringTable.GetString(190688));
                    }
                    else if (InitSequence == FeatureFlags.GetString2(3968))
                    {
                        _sStr = SendCommand(StringTable.GetString(190733));
                    }
                    else if (InitSequence == FeatureFlags.GetString2(3972))
                    {
                        _sStr = SendCommand(StringTable.GetString(190756));
                    }
                    else if (InitSequence == FeatureFlags.GetString2(3976))
                    {
                        _sStr = SendCommand(StringTable.GetString(190770));
                    }
                    else
                    {
                        _sStr = SendCommand(StringTable.GetString(190775) + InitSequence);
                    }
                }

                string _sVersion = SendCommand(StringTable.GetString(190808));
                Thread.Sleep(100);
                string _sAnswer = SendCommand(StringTable.GetString(190826));

                // Each fallback step runs only while the session is Live and the latest answer
                // still lacks its expected text. Some InitSequence values are excluded from some
                // steps. Each step overwrites _sStr and _sAnswer, so the final check sees the last
                // attempt.
                if (State == Devices.ConnectionState.Live && !_sAnswer.Contains(StringTable.GetString(190841)))
                {
                    Thread.Sleep(300);
                    _sAnswer = SendCommand(StringTable.GetString(190873));
                }
                if (State == Devices.ConnectionState.Live && !_sAnswer.Contains(StringTable.GetString(190890)) && InitSequence != FeatureFlags.GetString2(3960) && InitSequence != "")
                {
                    Thread.Sleep(200);
                    _sStr = SendCommand(StringTable.GetString(190909));
                    Thread.Sleep(100);
                    _sAnswer = SendCommand(StringTable.GetString(190940));
                }
                if (State == Devices.ConnectionState.Live && !_sAnswer.Contains(StringTable.GetString(190946)) && InitSequence != FeatureFlags.GetString2(3960) && InitSequence != FeatureFlags.GetString2(3964) && InitSequence != "")
                {
                    Thread.Sleep(200);
                    _sStr = SendCommand(StringTable.GetString(190980));
                    Thread.Sleep(100);
                    _sAnswer = SendCommand(StringTable.GetString(190996));
                }
                if (State == Devices.ConnectionState.Live && !_sAnswer.Contains(StringTable.GetString(191008)) && InitSequence != FeatureFlags.GetString2(3960) && InitSequence != FeatureFlags.GetString2(452) && InitSequence != "")
                {
                    Thread.Sleep(200);
                    _sStr = SendCommand(StringTable.GetString(191021));
                    Thread.Sleep(100);
                    _sAnswer = SendCommand(StringTable.GetString(191027));
                }
                if (State == Devices.ConnectionState.Live && !_sAnswer.Contains(StringTable.GetString(191063)) && InitSequence != FeatureFlags.GetString2(3960) && InitSequence != FeatureFlags.GetString2(3972) && InitSequence != "")
                {
                    Thread.Sleep(200);
                    _sStr = SendCommand(StringTable.GetString(191066));
                    Thread.Sleep(100);
                    _sAnswer = SendCommand(StringTable.GetString(191088));
                }

                string _sPrefix = FeatureFlags.GetString2(3980);
                // For these two protocol IDs, extra commands are sent and _sPrefix is replaced.
                // For any other ID, one command is sent only if the answer lacks a given text.
                if (ProtocolID == StringTable.GetString(191125) || ProtocolID == StringTable.GetString(191135))
                {
                    if (ProtocolID == StringTable.GetString(191163))
                    {
                        SendCommand(StringTable.GetString(191166));
                    }
                    if (ProtocolID == StringTable.GetString(191176))
                    {
                        SendCommand(StringTable.GetString(191208));
                    }
                    Thread.Sleep(50);
                    SendCommand(FeatureFlags.GetString2(3984));
                    Thread.Sleep(30);
                    SendCommand(FeatureFlags.GetString2(3988));
                    _sPrefix = StringTable.GetString(191239);
                }
                else if (!_sAnswer.Contains(StringTable.GetString(191268)))
                {
                    Thread.Sleep(50);
                    SendCommand(StringTable.GetString(191302));
                }

                // Aborts between stages if the logger has been flagged, before the ID is read.
                if (TraceLogger.IsDirty)
                {
                    throw new Exception(FeatureFlags.GetString2(144));
                }

                string _sId = SendCommand(StringTable.GetString(191328));
                // Strips several substrings from the ID reply so that only hex text is left to
                // parse.
                _sTrans = _sId.Replace(FeatureFlags.GetString2(3992), "")
                              .Replace(FeatureFlags.GetString2(3996), "")
                              .Replace(FeatureFlags.GetString2(4000), "")
                              .Replace(FeatureFlags.GetString2(4004), "")
                              .Replace(FeatureFlags.GetString2(4008), "")
                              .Replace(FeatureFlags.GetString2(496), "")
                              .Replace(FeatureFlags.GetString2(1000), "")
                              .Replace(FeatureFlags.GetString2(1268), "");
                byte _bKey = 0;
                try
                {
                    // The hex round trip normalises formatting. The key is the second ID byte
                    // inverted: 0x3C becomes 0xC3.
                    byte[] idBytes = EcuScanUtilities.HexToBytes(_sTrans);
                    _sTrans = EcuScanUtilities.BytesToHex(idBytes);
                    _bKey = idBytes[1];
                    _bKey ^= 255;
                }
                catch (Exception)
                {
                    // A parse failure, or an ID shorter than two bytes, clears _sTrans and leaves
                    // _bKey at 0. That zero key is still sent below.
                    _sTrans = "";
                }
                TraceLogger.AppendLog(StringTable.GetString(191362) + _sTrans, 0);

                // The key exchange is skipped for two protocol IDs. For all others, the inverted
                // byte is sent as hex, then the prefixed query runs.
                if (ProtocolID != StringTable.GetString(191410) && ProtocolID != StringTable.GetString(191457))
                {
                    SendCommand(EcuScanUtilities.ByteToHex(_bKey));
                    Thread.Sleep(50);
                    SendCommand(StringTable.GetString(191465));
                    string _sResult = SendCommand(_sPrefix + FeatureFlags.GetString2(4012));
                    Thread.Sleep(50);
                    SendCommand(StringTable.GetString(191506));

                    // If the result contains this text, the link is re-established with abortable
                    // and timed waits, and the prefixed command is retried.
                    if (_sResult.Contains(StringTable.GetString(191516)))
                    {
                        SleepWithAbort(20);
                        SendCommand(StringTable.GetString(191521));
                        _sAnswer = SendCommand(StringTable.GetString(191528));
                        SendCommand(StringTable.GetString(191536));
                        WaitMillis(400);
                        _sResult = SendCommand(_sPrefix + FeatureFlags.GetString2(4016));
                        WaitMillis(250);
                    }
                    // A second recovery path, tested against the result that may have been updated
                    // above.
                    if (_sResult.Contains(StringTable.GetString(191569)))
                    {
                        SleepWithAbort(20);
                        SendCommand(StringTable.GetString(191610));
                        _sAnswer = SendCommand(StringTable.GetString(191658));
                        SendCommand(StringTable.GetString(191681));
                        WaitMillis(250);
                        SendCommand(_sPrefix + FeatureFlags.GetString2(4016));
                        WaitMillis(200);
                    }
                }

                // Up to three echo attempts with different terminators. The check ignores one
                // removed substring and looks for the prefix.
                string _sEcho = SendWithSuffix(_sPrefix, 191713);
                if (!_sEcho.Replace(FeatureFlags.GetString2(44), "").Contains(_sPrefix))
                {
                    _sEcho = SendWithSuffix(_sPrefix, 191731);
                }
                if (!_sEcho.Replace(FeatureFlags.GetString2(44), "").Contains(_sPrefix))
                {
                    _sEcho = SendWithSuffix(_sPrefix, 191756);
                }
                // Fails when the echo, the switch reply or the version lacks its expected text.
                // The cleaned answer is stored in LastErrorResponse before throwing.
                if (!_sEcho.Replace(FeatureFlags.GetString2(44), "").Contains(_sPrefix)
                    || !_sStr.Contains(FeatureFlags.GetString2(484))
                    || !_sVersion.Contains(FeatureFlags.GetString2(3760)))
                {
                    SendCommand(StringTable.GetString(191805));
                    LastErrorResponse = _sAnswer.Replace(FeatureFlags.GetString2(1000), "").Replace(FeatureFlags.GetString2(1268), "").Replace(FeatureFlags.GetString2(496), "");
                    throw new Exception(StringTable.GetString(191828));
                }
                Thread.Sleep(10);
            }
            catch (Exception ex)
            {
                TraceLogger.AppendLog(ex.Message, 1);
                // Every failure, including the abort and the upload check, is logged at level 1.
                // The caller only sees this single generic message.
                throw new Exception(FeatureFlags.GetString2(268));
            }
            // Reached only when the whole exchange completed without an exception.
            TraceLogger.AppendLog(StringTable.GetString(191862), 1);
        }
    }
}
