/*
 * Scans for control units through a text-driven adapter and collects their identity values and
 * fault records. RunSession waits briefly, sends setup commands and counts readable lines from a
 * probe. It then walks the EcuList entries that match the current HeaderId, probes each one, and
 * chooses a reply format through UseCompactFormat and UseExtendedFormat. For each unit that
 * answers, it runs ReplyCommands, optionally reads faults through ReadRecords or
 * ParseCompactEntries, and reports the unit with OnEcuFound. Every request goes through
 * SendPduWithRetry and ExchangeFrames, which read the format flags, so RunSession must set the
 * flags before the exchanges that depend on them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Devices;
using Core;
using ScanForms;
using Resources2;
using Localization;
using Preferences;
using Protocol2;
using Sessions2;
using App.Diagnostics2;
using EcuDiagnostics.Support;
namespace Modem.Protocol
{
    /// <summary>
    /// Subclasses supply SendInitCommands. Everything else, from the scan loop down to frame
    /// splitting and reply parsing, is handled here over the SessionBase I/O members.
    /// </summary>
    public abstract class ModemClientBase : SessionBase
    {
        /// <summary>
        /// When true, SendPduWithRetry, ExchangeFrames, ExtractField and ReadRecords each switch to
        /// their compact variant. RunSession clears it for every entry and sets it only when the
        /// first probe is refused.
        /// </summary>
        protected bool UseCompactFormat;
        /// <summary>
        /// In the shown code this flag only decides which ReplyCommands run in RunSession. It does
        /// not change framing or decoding.
        /// </summary>
        protected bool UseExtendedFormat;
        /// <summary>
        /// ReadRecords and ParseCompactEntries parse this array as the reply itself when
        /// TraceLogger.IsReady is true, and send no request.
        /// </summary>
        protected byte[] PrimaryInitCommand;
        /// <summary>
        /// Request that ReadRecords sends to get the 4-byte-per-record fault list.
        /// </summary>
        protected byte[] StoredListCommand;
        protected byte[] SecondaryInitCommand;
        /// <summary>
        /// Request that ParseCompactEntries sends to get the 3-byte-per-record fault list.
        /// </summary>
        protected byte[] CompactListCommand;
        /// <summary>
        /// Characters removed from the start of every adapter reply before it is split into lines.
        /// They are set in the constructor.
        /// </summary>
        char[] trimChars;
        /// <summary>
        /// Called once by RunSession after the start-up wait and before the shared setup commands.
        /// </summary>
        protected abstract void SendInitCommands();
        /// <summary>
        /// Runs one full scan. Any exception leaves the scan at the point where it was thrown, is
        /// logged in the catch, and then Disconnect(false) runs. TraceLogger.IsDirty is checked at
        /// several points and turned into the abort exception.
        /// </summary>
        public override void RunSession()
        {
            try
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(1292), 0);
                TraceLogger.AppendLog(FeatureFlags.GetString2(2420) + HeaderId + FeatureFlags.GetString2(32) + InitSequence, 0);
                // Waits up to 500 ms in 100 ms steps, aborting at once if IsDirty becomes true
                // during the wait.
                for (int i = 0; i < 5; i++)
                {
                    if (TraceLogger.IsDirty) { throw new Exception(FeatureFlags.GetString2(144)); }
                    Thread.Sleep(100);
                }
                // Device-specific initialisation runs first, then four shared setup commands, then
                // the probe line is written.
                SendInitCommands();
                SendCommand(FeatureFlags.GetString2(2284));
                SendCommand(FeatureFlags.GetString2(2288));
                SendCommand(FeatureFlags.GetString2(2292));
                SendCommand(FeatureFlags.GetString2(2320));
                WriteLine(FeatureFlags.GetString2(1420));
                string line = "";
                int validCount = 0;
                // Start time for the 5000 ms limit on the probe read loop below.
                int start = TraceLogger.ElapsedMillis();
                try
                {
                    // Reads at most five lines. A line counts as valid only if it is longer than 3
                    // characters and contains none of the three marker strings. A read exception
                    // stops the loop and keeps the count reached so far.
                    for (int i = 0; i < 5; i++)
                    {
                        line = ReadLine();
                        if (line.Length > 3 && !line.Contains(FeatureFlags.GetString2(444)) && !line.Contains(FeatureFlags.GetString2(2300)) && !line.Contains(FeatureFlags.GetString2(2304))) { validCount++; }
                        if (TraceLogger.ElapsedMillis() > start + 5000) { break; }
                    }
                }
                catch (Exception) { }
                // An empty line is written and one more response is read. Failures in that read
                // are ignored, so the count check below still runs.
                WriteLine("");
                try { ReceiveAdapterResponse(); }
                catch (Exception) { }
                if (TraceLogger.IsDirty) { throw new Exception(FeatureFlags.GetString2(144)); }
                // At least three valid probe lines are needed. With two or fewer, no entry is
                // scanned and the method goes straight to Disconnect(false).
                if (validCount > 2)
                {
                    SendCommand(FeatureFlags.GetString2(220));
                    SendCommand(FeatureFlags.GetString2(220));
                    // unitId keeps the HeaderId from the start of the scan, because HeaderId is
                    // overwritten with entry.Bus for each accepted entry. Filtering against unitId
                    // keeps later entries matching the original value.
                    string unitId = HeaderId;
                    // One extra command is sent only when HeaderId equals one of two specific
                    // strings; any other value sends nothing here.
                    if (HeaderId == FeatureFlags.GetString2(2424)) { SendCommand(FeatureFlags.GetString2(2428)); }
                    else if (HeaderId == FeatureFlags.GetString2(2432)) { SendCommand(FeatureFlags.GetString2(228)); }
                    foreach (ListEntry entry in EcuList)
                    {
                        // An entry must match unitId. An entry whose Interface differs from
                        // InitSequence passes only when IsSpecialModeB is false and PortIndex is
                        // 15.
                        if (entry.Protocol != unitId) { continue; }
                        if (entry.Interface != InitSequence && AppSettings.IsSpecialModeB()) { continue; }
                        if (entry.Protocol != unitId) { continue; }
                        if (entry.Interface != InitSequence && AppSettings.PortIndex() != 15) { continue; }
                        // Bus must have at least 6 characters. Otherwise Substring throws and the
                        // outer catch ends the whole session.
                        SendCommand(FeatureFlags.GetString2(600) + entry.Bus.Substring(3, 3));
                        SendCommand(FeatureFlags.GetString2(1416) + entry.Bus.Substring(0, 3));
                        SendCommand(FeatureFlags.GetString2(2320));
                        SendCommand(FeatureFlags.GetString2(2436) + entry.Bus.Substring(0, 3));
                        SendCommand(FeatureFlags.GetString2(2328));
                        SendCommand(FeatureFlags.GetString2(2332));
                        SendCommand(FeatureFlags.GetString2(548));
                        // Both flags are reset before the first probe so that the previous entry's
                        // format does not reroute this probe through the compact exchange path.
                        UseCompactFormat = false; UseExtendedFormat = false;
                        // response[0] is the length byte that ExchangeFrames puts first, so
                        // response[1] is the first reply byte and response[3] the third.
                        byte[] response = SendPduWithRetry(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2340)));
                        if (TraceLogger.IsDirty) { throw new Exception(FeatureFlags.GetString2(144)); }
                        // A refusal is 127 at index 1 with 18 at index 3. The first refusal
                        // switches to the compact format, and the second probe then goes through
                        // SendPduWithRetryAlt.
                        if (response.Length > 3 && response[1] == 127 && response[3] == 18)
                        {
                            UseCompactFormat = true;
                            response = SendPduWithRetry(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2344)));
                        }
                        // If the compact probe is also refused, the extended format is tried with
                        // a third probe on the standard path. If all three are refused, the check
                        // below rejects the entry.
                        if (response.Length > 3 && response[1] == 127 && response[3] == 18)
                        {
                            UseCompactFormat = false; UseExtendedFormat = true;
                            response = SendPduWithRetry(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2440)));
                        }
                        // The entry is accepted only when the last probe reply has more than 2
                        // bytes and byte 1 is 80. Otherwise HeaderId and Address stay as they are
                        // and the next entry is tried.
                        if (response.Length <= 2) { continue; }
                        if (response[1] != 80) { continue; }
                        // After the loop, HeaderId and Address hold the values of the last
                        // accepted entry, not the values from the start of the scan.
                        HeaderId = entry.Bus;
                        Address = entry.Address;
                        // Created fresh for each entry and keyed by the hex text of a command's
                        // first frame, so replies are never shared between units.
                        SortedList<string, byte[]> cache = new SortedList<string, byte[]>();
                        for (int i = 0; i < ReplyCommands.Count; i++)
                        {
                            CommandEntry command = ReplyCommands[i];
                            // Commands whose Name starts with GetString2(2448) run only for the
                            // unit whose Bus equals GetString2(2444). Those with the 2452 or 2456
                            // prefixes run only in the compact or the extended format
                            // respectively.
                            if (entry.Bus != FeatureFlags.GetString2(2444) && command.Name.StartsWith(FeatureFlags.GetString2(2448))) { continue; }
                            if (UseCompactFormat && !command.Name.StartsWith(FeatureFlags.GetString2(2452))) { continue; }
                            if (UseExtendedFormat && !command.Name.StartsWith(FeatureFlags.GetString2(2456))) { continue; }
                            if (!UseCompactFormat && command.Name.StartsWith(FeatureFlags.GetString2(2452))) { continue; }
                            if (!UseExtendedFormat && command.Name.StartsWith(FeatureFlags.GetString2(2456))) { continue; }
                            if (TraceLogger.IsDirty) { throw new Exception(FeatureFlags.GetString2(144)); }
                            // On a cache hit, no request is sent. The command decodes its own
                            // offset, length and format from the stored reply, so several commands
                            // can read different fields from one exchange. Only Frames[0] of any
                            // command is ever sent here.
                            if (cache.ContainsKey(EcuScanUtilities.BytesToHex(command.Frames[0])))
                            {
                                byte[] cached = cache[EcuScanUtilities.BytesToHex(command.Frames[0])];
                                command.SetValue(ExtractField(cached, command.Format, command.Offset, command.Length, command.Labels, command.Unit));
                            }
                            else
                            {
                                byte[] reply = SendPduWithRetry(command.Frames[0]);
                                command.SetValue(ExtractField(reply, command.Format, command.Offset, command.Length, command.Labels, command.Unit));
                                // The first reply is cached, so later commands with the same first
                                // request decode it and not a fallback reply of command 10455.
                                cache.Add(EcuScanUtilities.BytesToHex(command.Frames[0]), reply);
                                // A fallback chain for command 10455 in format GetString2(2376).
                                // Each test compares the most recent reply, so the steps can
                                // chain. For example, a reply matching 2060 triggers request 2064;
                                // if that reply matches 2380, request 2384 follows; a 2060 or 2036
                                // reply at that point triggers request 2388.
                                if (command.Id == 10455 && command.Format == FeatureFlags.GetString2(2376))
                                {
                                    if (EcuScanUtilities.BytesToHex(reply) == FeatureFlags.GetString2(2060) || EcuScanUtilities.BytesToHex(reply) == FeatureFlags.GetString2(2036))
                                    {
                                        reply = SendPduWithRetry(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2064)));
                                        command.SetValue(ExtractField(reply, FeatureFlags.GetString2(2376), 2, 2, command.Labels, command.Unit));
                                    }
                                    if (EcuScanUtilities.BytesToHex(reply) == FeatureFlags.GetString2(2380))
                                    {
                                        reply = SendPduWithRetry(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2384)));
                                        command.SetValue(ExtractField(reply, FeatureFlags.GetString2(24), 1, 10, command.Labels, command.Unit));
                                    }
                                    if (EcuScanUtilities.BytesToHex(reply) == FeatureFlags.GetString2(2060) || EcuScanUtilities.BytesToHex(reply) == FeatureFlags.GetString2(2036))
                                    {
                                        reply = SendPduWithRetry(EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(2388)));
                                        command.SetValue(ExtractField(reply, FeatureFlags.GetString2(2376), 5, 1, command.Labels, command.Unit));
                                    }
                                }
                            }
                            // EcuIdentifier takes the decoded value of the last command 10455 that passed
                            // the filters.
                            if (command.Id == 10455) { EcuIdentifier = command.GetValue(); }
                        }
                        // Faults are read only in ReadFaults state, after a 200 ms pause.
                        // ReadRecords can return null, and that null is stored as it is.
                        if (State == ConnectionState.ReadFaults)
                        {
                            Thread.Sleep(200);
                            entry.Faults = ReadRecords();
                        }
                        // EcuIdentifier is assigned only inside the command loop. If no command
                        // 10455 passed the filters for this entry, it still holds the value from
                        // an earlier entry.
                        entry.EcuCode = EcuIdentifier;
                        entry.Commands = ReplyCommands;
                        TraceLogger.AppendLog(FeatureFlags.GetString2(2348) + entry.Category + FeatureFlags.GetString2(780) + entry.Title, 0);
                        TraceLogger.AppendLog(unitId + FeatureFlags.GetString2(2352) + EcuScanUtilities.ByteToHex(entry.Address) + FeatureFlags.GetString2(2352) + entry.Bus, 0);
                        TraceLogger.AppendLog(FeatureFlags.GetString2(2356) + EcuIdentifier, 0);
                        // Called once for each accepted entry, after its values are stored and
                        // logged.
                        OnEcuFound(entry);
                    }
                }
            }
            catch (Exception ex)
            {
                // GetString2(144) is used as the abort message, and only that message sets LastError.
                // Disconnect(false) runs after both success and a caught failure.
                if (ex.Message == FeatureFlags.GetString2(144)) { LastError = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320)); }
                // Every caught exception is logged at level 2, followed by a fixed message at
                // level 1, whether or not it was the abort message.
                TraceLogger.AppendLog(ex.Message, 2);
                TraceLogger.AppendLog(FeatureFlags.GetString2(284), 1);
            }
            Disconnect(false);
        }
        /// <summary>
        /// Returns null when the reply is shorter than 3 bytes. Otherwise it returns one Reading
        /// per complete 4-byte record. The count byte only decides between an empty list and
        /// parsing every complete record, not how many records are parsed.
        /// </summary>
        public override List<Reading> ReadRecords()
        {
            if (UseCompactFormat) { return ParseCompactEntries(); }
            List<Reading> readings = new List<Reading>();
            // With IsReady true, the fixed PrimaryInitCommand array is parsed instead of a sent
            // reply.
            byte[] reply = TraceLogger.IsReady ? PrimaryInitCommand : SendPduWithRetry(StoredListCommand);
            if (reply.Length < 3)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                return null;
            }
            int count = reply[2];
            // Records are 4 bytes starting at index 4, and a count of 0 in reply[2] yields an empty
            // list. Byte j+2 is the status and j+3 holds the flags.
            for (int j = 4; count > 0 && j < reply.Length - 3; j += 4)
            {
                Reading reading = new Reading();
                // Code is the hex of the first two record bytes and FullCode the hex of the first
                // three. Every GetString2(44) occurrence is removed from both.
                reading.Code = EcuScanUtilities.BytesToHex(new byte[] { reply[j], reply[j + 1] }).Replace(FeatureFlags.GetString2(44), "");
                reading.FullCode = EcuScanUtilities.BytesToHex(new byte[] { reply[j], reply[j + 1], reply[j + 2] }).Replace(FeatureFlags.GetString2(44), "");
                reading.Status = reply[j + 3];
                byte statusByte = reply[j + 2];
                reading.Category = DescribeStatus(statusByte);
                reading.StatusText = DescribeFaultState(reading.Status);
                reading.CountText = DescribeLampState(reading.Status);
                // IsActive mirrors bit 0 of the status byte, which is the same bit the Details
                // text below tests.
                reading.IsActive = (reading.Status & 1) == 1;
                string prefix = "";
                // The top two bits of the first byte pick one of four prefixes, and DisplayCode
                // keeps only the low six bits. Example: bytes 0x81 0x23 give the prefix
                // GetString2(312) followed by the hex of 0x01 0x23.
                if ((reply[j] & 192) == 0) { prefix = FeatureFlags.GetString2(304); }
                else if ((reply[j] & 192) == 64) { prefix = FeatureFlags.GetString2(308); }
                else if ((reply[j] & 192) == 128) { prefix = FeatureFlags.GetString2(312); }
                else if ((reply[j] & 192) == 192) { prefix = FeatureFlags.GetString2(316); }
                reading.DisplayCode = prefix + EcuScanUtilities.BytesToHex(new byte[] { (byte)(reply[j] & 63), reply[j + 1] }).Replace(FeatureFlags.GetString2(44), "");
                // (Status & 9) == 8 means bit 3 is set and bit 0 is clear. Status 0x08 adds text
                // 320, 0x09 or 0x01 adds text 324, and 0x00 adds nothing. Bit 7 then always adds
                // one of two texts, each followed by GetString2(44).
                if ((reading.Status & 9) == 8) { reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(320)) + FeatureFlags.GetString2(44); }
                else if ((reading.Status & 1) == 1) { reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(324)) + FeatureFlags.GetString2(44); }
                if ((reading.Status & 128) == 0) { reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(328)) + FeatureFlags.GetString2(44); }
                else { reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(332)) + FeatureFlags.GetString2(44); }
                readings.Add(reading);
            }
            return readings;
        }
        /// <summary>
        /// Maps status values 17 to 22 to six localized texts. Any other value gives an empty
        /// string.
        /// </summary>
        string DescribeStatus(byte r)
        {
            string description = "";
            if (r == 17) { description = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(336)); }
            else if (r == 18) { description = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(340)); }
            else if (r == 19) { description = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(344)); }
            else if (r == 20) { description = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(348)); }
            else if (r == 21) { description = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(352)); }
            else if (r == 22) { description = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(356)); }
            return description;
        }
        /// <summary>
        /// Uses the same bit tests as the Details text in ReadRecords. For example, 0x08 gives text
        /// 360, 0x09 gives 364, and 0x00 gives an empty string.
        /// </summary>
        string DescribeFaultState(byte B)
        {
            string description = "";
            if ((B & 9) == 8) { description = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(360)); }
            else if ((B & 1) == 1) { description = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(364)); }
            return description;
        }
        /// <summary>
        /// Only bit 7 matters, and both record formats share this method. For example, 0x80 gives
        /// text 368 and 0x7F gives an empty string.
        /// </summary>
        string DescribeLampState(byte p)
        {
            string description = "";
            if ((p & 128) != 0) { description = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(368)); }
            return description;
        }
        /// <summary>
        /// Compact counterpart of ReadRecords. Records are 3 bytes starting at index 3: two code
        /// bytes and one status byte, with no FullCode. It returns null on a reply shorter than 3
        /// bytes and an empty list when the count byte is 0.
        /// </summary>
        public List<Reading> ParseCompactEntries()
        {
            List<Reading> readings = new List<Reading>();
            byte[] reply = TraceLogger.IsReady ? PrimaryInitCommand : SendPduWithRetry(CompactListCommand);
            if (reply.Length < 3)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(300), 1);
                return null;
            }
            int count = reply[2];
            // j < Length - 2 keeps j+2 in range, so a partial final record is skipped.
            for (int j = 3; count > 0 && j < reply.Length - 2; j += 3)
            {
                Reading reading = new Reading();
                reading.Code = EcuScanUtilities.BytesToHex(new byte[] { reply[j], reply[j + 1] }).Replace(FeatureFlags.GetString2(44), "");
                reading.Status = reply[j + 2];
                reading.Category = DescribeCompactStatus(reading.Status);
                reading.StatusText = DescribeCompactOrigin(reading.Status);
                reading.CountText = DescribeLampState(reading.Status);
                reading.IsActive = (reading.Status & 1) == 1;
                string prefix = "";
                if ((reply[j] & 192) == 0) { prefix = FeatureFlags.GetString2(304); }
                else if ((reply[j] & 192) == 64) { prefix = FeatureFlags.GetString2(308); }
                else if ((reply[j] & 192) == 128) { prefix = FeatureFlags.GetString2(312); }
                else if ((reply[j] & 192) == 192) { prefix = FeatureFlags.GetString2(316); }
                reading.DisplayCode = prefix + EcuScanUtilities.BytesToHex(new byte[] { (byte)(reply[j] & 63), reply[j + 1] }).Replace(FeatureFlags.GetString2(44), "");
                // Only the highest set bit among bits 3 to 0 adds text. For example, 0x0A adds
                // only text 612 and 0x03 adds only text 620.
                if ((reading.Status & 8) != 0) { reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(612)) + FeatureFlags.GetString2(44); }
                else if ((reading.Status & 4) != 0) { reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(616)) + FeatureFlags.GetString2(44); }
                else if ((reading.Status & 2) != 0) { reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(620)) + FeatureFlags.GetString2(44); }
                else if ((reading.Status & 1) != 0) { reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(624)) + FeatureFlags.GetString2(44); }
                // Bits 5 and 6 together have exactly four values, so one of these four texts is
                // always added. Together with the bit-7 pair below, every compact reading gets at
                // least two Details texts.
                if ((reading.Status & 96) == 0) { reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(628)) + FeatureFlags.GetString2(44); }
                else if ((reading.Status & 96) == 32) { reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(632)) + FeatureFlags.GetString2(44); }
                else if ((reading.Status & 96) == 64) { reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(320)) + FeatureFlags.GetString2(44); }
                else if ((reading.Status & 96) == 96) { reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(324)) + FeatureFlags.GetString2(44); }
                if ((reading.Status & 128) == 0) { reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(328)) + FeatureFlags.GetString2(44); }
                else { reading.Details += LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(332)) + FeatureFlags.GetString2(44); }
                readings.Add(reading);
            }
            return readings;
        }
        /// <summary>
        /// Applies the same priority as the compact Details: the highest set bit among bits 3 to 0
        /// wins, and a status with none of these bits set gives an empty string.
        /// </summary>
        string DescribeCompactStatus(byte s)
        {
            string description = "";
            if ((s & 8) != 0) { description = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(636)); }
            else if ((s & 4) != 0) { description = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(640)); }
            else if ((s & 2) != 0) { description = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(644)); }
            else if ((s & 1) != 0) { description = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(648)); }
            return description;
        }
        /// <summary>
        /// Maps bits 5 and 6 to four texts. Every byte matches one branch; for example, 0x40 gives
        /// text 360.
        /// </summary>
        string DescribeCompactOrigin(byte o)
        {
            string description = "";
            if ((o & 96) == 0) { description = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(652)); }
            else if ((o & 96) == 32) { description = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(656)); }
            else if ((o & 96) == 64) { description = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(360)); }
            else if ((o & 96) == 96) { description = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(660)); }
            return description;
        }
        /// <summary>
        /// This override and the next two do nothing in this class.
        /// </summary>
        public override void Reset() { }
        public override void ProcessResults(List<Reading> er, List<CommandEntry> ex) { }
        protected override void ProcessItem(CommandEntry s) { }
        /// <summary>
        /// Sends g and returns the raw reply hex when l equals GetString2(1104). Otherwise it
        /// passes the reply and the remaining arguments to ExtractField, which applies its own
        /// offset shift.
        /// </summary>
        public override string ParseResponse(byte[] g, string l, int y, int z, string[] d, string extra)
        {
            byte[] reply = SendPduWithRetry(g);
            if (l == FeatureFlags.GetString2(1104)) { return EcuScanUtilities.BytesToHex(reply); }
            return ExtractField(reply, l, y, z, d, extra);
        }
        /// <summary>
        /// Turns a request into adapter text lines, writes them, and parses the text reply into a
        /// byte array whose element 0 is a length byte. Requests under 9 bytes go out as one line
        /// of m[1..]. Longer ones become a first frame of 0x10 plus m[0..6], then sequence frames
        /// of up to 7 bytes each. Example: 20 bytes give 0x10+m[0..6], 0x21+m[7..13] and
        /// 0x22+m[14..19].
        /// </summary>
        byte[] ExchangeFrames(byte[] m)
        {
            if (UseCompactFormat) { return ExchangeFramesCompact(m); }
            // Discards bytes already waiting on Port so that they are not parsed as this reply.
            if (Port != null && Port.BytesToRead > 0) { Port.ReadExisting(); }
            List<byte> received = new List<byte>();
            // A request shorter than 2 bytes returns an empty array without writing anything.
            if (m.Length < 2) { return new byte[0]; }
            List<byte[]> frames = new List<byte[]>();
            // In the single-line form m[0] is never sent, so a 3-byte request writes only m[1] and
            // m[2].
            if (m.Length < 9)
            {
                frames.Add(new byte[m.Length - 1]);
                for (int i = 0; i < m.Length - 1; i++) { frames[0][i] = m[i + 1]; }
            }
            else
            {
                frames.Add(new byte[8]);
                frames[0][0] = (byte)0x10;
                int payloadLength = m.Length - 1;
                if (payloadLength > 0xff)
                {
                    payloadLength -= 0x100;
                    frames[0][0] = (byte)0x11;
                    // Payloads over 255 bytes are marked 0x11 and the low byte of the length goes
                    // into m[0], so the caller's array is changed. Example: 300 payload bytes
                    // gives payloadLength = 44 and a first byte of 0x11.
                    m[0] = (byte)payloadLength;
                }
                int x = 0;
                for (int i = 1; i < frames[0].Length && x < m.Length; x++, i++) { frames[0][i] = m[x]; }
                byte sequence = 0x21;
                while (x < m.Length)
                {
                    // A sequence frame is 8 bytes while more than 7 bytes remain; otherwise it is
                    // sized to the rest plus one header byte.
                    frames.Add(new byte[m.Length - x > 7 ? 8 : m.Length - x + 1]);
                    int last = frames.Count - 1;
                    frames[last][0] = sequence++;
                    // Sequence bytes run 0x21 to 0x2F and then wrap to 0x20.
                    if (sequence > 0x2f) { sequence = 0x20; }
                    for (int index = 1; index < frames[last].Length && x < m.Length; x++, index++) { frames[last][index] = m[x]; }
                }
            }
            // Multi-frame requests first send setup commands, with a different set in special mode
            // B, and then write only the first frame.
            if (frames.Count > 1)
            {
                if (AppSettings.IsSpecialModeB()) { SendCommand(FeatureFlags.GetString2(1512)); }
                else
                {
                    SendCommand(FeatureFlags.GetString2(428));
                    SendCommand(FeatureFlags.GetString2(1244));
                    SendCommand(FeatureFlags.GetString2(432));
                }
                WriteLine(EcuScanUtilities.BytesToHex(frames[0]));
            }
            else if (frames.Count == 1 && AppSettings.IsSpecialModeB() && frames[0].Length == 2 && frames[0][0] == 0xff) { WriteLine(FeatureFlags.GetString2(1248) + EcuScanUtilities.ByteToHex(frames[0][1])); }
            else if (frames.Count == 1 && AppSettings.IsSpecialModeB() && frames[0].Length == 2 && frames[0][0] == 0x3e && frames[0][1] == 0) { WriteLine(FeatureFlags.GetString2(1252)); }
            else { WriteLine(EcuScanUtilities.BytesToHex(frames[0])); }
            LastActivity = TraceLogger.ElapsedMillis();
            if (frames.Count > 1)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(436), 0);
                // If the first acknowledgment contains GetString2(440), the first frame is written
                // once more after commands and pauses. A reply that still has a marker, or that
                // does not start with GetString2(452), sends the closing commands and returns an
                // empty array.
                string ack = ReceiveAdapterResponse();
                if (ack.Contains(FeatureFlags.GetString2(440)))
                {
                    Thread.Sleep(150);
                    SendCommand(FeatureFlags.GetString2(572));
                    Thread.Sleep(100);
                    WriteLine(EcuScanUtilities.BytesToHex(frames[0]));
                    LastActivity = TraceLogger.ElapsedMillis();
                    TraceLogger.AppendLog(FeatureFlags.GetString2(2396), 0);
                    ack = ReceiveAdapterResponse();
                }
                if (ack.Contains(FeatureFlags.GetString2(440)) || ack.Contains(FeatureFlags.GetString2(444)) || ack.Contains(FeatureFlags.GetString2(448)) || !ack.StartsWith(FeatureFlags.GetString2(452)))
                {
                    SendCommand(FeatureFlags.GetString2(2400));
                    if (AppSettings.IsSpecialModeB()) { SendCommand(FeatureFlags.GetString2(1524)); }
                    else
                    {
                        SendCommand(FeatureFlags.GetString2(456));
                        SendCommand(FeatureFlags.GetString2(1244));
                    }
                    return new byte[0];
                }
                // The remaining frames follow. Command 2400 goes before the last one, and a
                // response is read after every frame except the last, whose reply is read below.
                for (int i = 1; i < frames.Count; i++)
                {
                    if (i == frames.Count - 1)
                    {
                        SendCommand(FeatureFlags.GetString2(2400));
                        WriteLine(EcuScanUtilities.BytesToHex(frames[i]));
                    }
                    else { WriteLine(EcuScanUtilities.BytesToHex(frames[i])); }
                    LastActivity = TraceLogger.ElapsedMillis();
                    if (i < frames.Count - 1) { ReceiveAdapterResponse(); }
                }
            }
            string reply = ReceiveAdapterResponse();
            reply = reply.TrimStart(trimChars);
            // After a multi-frame request, the same closing commands as in the failure path are
            // sent, once the reply has been read.
            if (frames.Count > 1)
            {
                if (AppSettings.IsSpecialModeB()) { SendCommand(FeatureFlags.GetString2(1524)); }
                else
                {
                    SendCommand(FeatureFlags.GetString2(456));
                    SendCommand(FeatureFlags.GetString2(1244));
                }
            }
            // A reply containing any of the three marker strings yields an empty array.
            if (reply.Contains(FeatureFlags.GetString2(440)) || reply.Contains(FeatureFlags.GetString2(444)) || reply.Contains(FeatureFlags.GetString2(448))) { return new byte[0]; }
            int end = 0;
            // Drops leading lines that start with any of ten prefixes. Each pass removes text up
            // to and including the first CR, LF or '>'.
            while (reply.StartsWith(FeatureFlags.GetString2(460)) || reply.StartsWith(FeatureFlags.GetString2(464)) || reply.StartsWith(FeatureFlags.GetString2(1076)) || reply.StartsWith(FeatureFlags.GetString2(1548)) || reply.StartsWith(FeatureFlags.GetString2(1556)) || reply.StartsWith(FeatureFlags.GetString2(1560)) || reply.StartsWith(FeatureFlags.GetString2(1564)) || reply.StartsWith(FeatureFlags.GetString2(1568)) || reply.StartsWith(FeatureFlags.GetString2(1572)) || reply.StartsWith(FeatureFlags.GetString2(1580)))
            {
                end = 0;
                for (; end < reply.Length && reply[end] != '\r' && reply[end] != '\n' && reply[end] != '>'; end++) { }
                reply = reply.Substring(end + 1);
            }
            end = 0;
            for (; end < reply.Length && reply[end] != '\r' && reply[end] != '\n' && reply[end] != '>'; end++) { }
            string line = reply.Substring(0, end).Trim();
            reply = reply.Substring(end + 1);
            // A three-character line starting with '0' or '1' is a header for a multi-line reply.
            // '0' takes the length from its last two characters and '1' forces 0xFF; a parse
            // failure leaves 0. The following lines with ':' at index 1 contribute their text
            // after index 2 as data.
            if (line.Length == 3)
            {
                if (line[0] == '0' || line[0] == '1')
                {
                    byte lengthByte = 0;
                    try
                    {
                        lengthByte = EcuScanUtilities.HexToBytes(line.Substring(1))[0];
                        if (line[0] != '0') { lengthByte = 0xff; }
                    }
                    catch (Exception) { }
                    received.Add(lengthByte);
                    while (reply.Length > 2 && reply[1] == ':')
                    {
                        end = 0;
                        for (; end < reply.Length && reply[end] != '\r' && reply[end] != '\n' && reply[end] != '>'; end++) { }
                        if (end > 2)
                        {
                            line = reply.Substring(2, end - 2);
                            byte[] bytes = EcuScanUtilities.HexToBytes(line);
                            for (int x = 0; x < bytes.Length; x++) { received.Add(bytes[x]); }
                        }
                        reply = reply.Substring(end + 1);
                    }
                }
                else
                {
                    byte[] bytes = EcuScanUtilities.HexToBytes(line);
                    received.Add((byte)bytes.Length);
                    for (int x = 0; x < bytes.Length; x++) { received.Add(bytes[x]); }
                }
            }
            else
            {
                // A single-line reply is stored as its byte count followed by its bytes. This is
                // why callers read the first reply byte at index 1.
                byte[] bytes = EcuScanUtilities.HexToBytes(line);
                received.Add((byte)bytes.Length);
                for (int x = 0; x < bytes.Length; x++) { received.Add(bytes[x]); }
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(468) + EcuScanUtilities.BytesToHex(received.ToArray()), 0);
            byte[] result = received.ToArray();
            // Trims trailing bytes when the length byte is 1..254 and shorter than the data.
            // Example: received[0] = 5 with 9 bytes in received gives a 6-byte result. A length byte of 0 or
            // 0xff leaves received unchanged.
            if (received.Count > 0 && received[0] > 0 && received[0] < 0xff && received[0] < received.Count - 1)
            {
                result = new byte[received[0] + 1];
                for (int x = 0; x <= received[0]; x++) { result[x] = received[x]; }
                TraceLogger.AppendLog(FeatureFlags.GetString2(1096) + EcuScanUtilities.BytesToHex(result), 0);
            }
            return result;
        }
        /// <summary>
        /// Same framing and reply parsing as ExchangeFrames, reached when UseCompactFormat is true.
        /// It differs in two ways: a bad first acknowledgment goes straight to the closing path
        /// with no resend of the first frame, and a different set of prefixes is skipped on leading
        /// lines.
        /// </summary>
        byte[] ExchangeFramesCompact(byte[] m)
        {
            // Bytes already waiting are discarded before the request, as in ExchangeFrames.
            if (Port != null && Port.BytesToRead > 0) { Port.ReadExisting(); }
            List<byte> received = new List<byte>();
            if (m.Length < 2) { return new byte[0]; }
            List<byte[]> frames = new List<byte[]>();
            if (m.Length < 9)
            {
                frames.Add(new byte[m.Length - 1]);
                for (int i = 0; i < m.Length - 1; i++) { frames[0][i] = m[i + 1]; }
            }
            else
            {
                frames.Add(new byte[8]);
                frames[0][0] = (byte)0x10;
                int payloadLength = m.Length - 1;
                if (payloadLength > 0xff)
                {
                    payloadLength -= 0x100;
                    frames[0][0] = (byte)0x11;
                    m[0] = (byte)payloadLength;
                }
                int x = 0;
                for (int i = 1; i < frames[0].Length && x < m.Length; x++, i++) { frames[0][i] = m[x]; }
                byte sequence = 0x21;
                while (x < m.Length)
                {
                    frames.Add(new byte[m.Length - x > 7 ? 8 : m.Length - x + 1]);
                    int last = frames.Count - 1;
                    frames[last][0] = sequence++;
                    if (sequence > 0x2f) { sequence = 0x20; }
                    for (int index = 1; index < frames[last].Length && x < m.Length; x++, index++) { frames[last][index] = m[x]; }
                }
            }
            if (frames.Count > 1)
            {
                if (AppSettings.IsSpecialModeB()) { SendCommand(FeatureFlags.GetString2(1512)); }
                else
                {
                    SendCommand(FeatureFlags.GetString2(428));
                    SendCommand(FeatureFlags.GetString2(1244));
                    SendCommand(FeatureFlags.GetString2(432));
                }
                WriteLine(EcuScanUtilities.BytesToHex(frames[0]));
            }
            else if (frames.Count == 1 && AppSettings.IsSpecialModeB() && frames[0].Length == 2 && frames[0][0] == 0xff) { WriteLine(FeatureFlags.GetString2(1248) + EcuScanUtilities.ByteToHex(frames[0][1])); }
            else if (frames.Count == 1 && AppSettings.IsSpecialModeB() && frames[0].Length == 2 && frames[0][0] == 0x3e && frames[0][1] == 0) { WriteLine(FeatureFlags.GetString2(1252)); }
            else { WriteLine(EcuScanUtilities.BytesToHex(frames[0])); }
            LastActivity = TraceLogger.ElapsedMillis();
            if (frames.Count > 1)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(436), 0);
                string ack = ReceiveAdapterResponse();
                // Any marker in the acknowledgment, or a reply not starting with GetString2(452),
                // ends the exchange at once with an empty array.
                if (ack.Contains(FeatureFlags.GetString2(440)) || ack.Contains(FeatureFlags.GetString2(444)) || ack.Contains(FeatureFlags.GetString2(448)) || !ack.StartsWith(FeatureFlags.GetString2(452)))
                {
                    SendCommand(FeatureFlags.GetString2(2400));
                    if (AppSettings.IsSpecialModeB()) { SendCommand(FeatureFlags.GetString2(1524)); }
                    else
                    {
                        SendCommand(FeatureFlags.GetString2(456));
                        SendCommand(FeatureFlags.GetString2(1244));
                    }
                    return new byte[0];
                }
                for (int i = 1; i < frames.Count; i++)
                {
                    if (i == frames.Count - 1)
                    {
                        SendCommand(FeatureFlags.GetString2(2400));
                        WriteLine(EcuScanUtilities.BytesToHex(frames[i]));
                    }
                    else { WriteLine(EcuScanUtilities.BytesToHex(frames[i])); }
                    LastActivity = TraceLogger.ElapsedMillis() ;
                    if (i < frames.Count - 1) { ReceiveAdapterResponse(); }
                }
            }
            string reply = ReceiveAdapterResponse();
            reply = reply.TrimStart(trimChars);
            if (frames.Count > 1)
            {
                if (AppSettings.IsSpecialModeB()) { SendCommand(FeatureFlags.GetString2(1524)); }
                else
                {
                    SendCommand(FeatureFlags.GetString2(456));
                    SendCommand(FeatureFlags.GetString2(1244));
                }
            }
            if (reply.Contains(FeatureFlags.GetString2(440)) || reply.Contains(FeatureFlags.GetString2(444)) || reply.Contains(FeatureFlags.GetString2(448))) { return new byte[0]; }
            int end = 0;
            // This list of skipped leading-line prefixes differs from the one in ExchangeFrames.
            while (reply.StartsWith(FeatureFlags.GetString2(1072)) || reply.StartsWith(FeatureFlags.GetString2(1084)) || reply.StartsWith(FeatureFlags.GetString2(1080)) || reply.StartsWith(FeatureFlags.GetString2(1076)) || reply.StartsWith(FeatureFlags.GetString2(1556)) || reply.StartsWith(FeatureFlags.GetString2(2408)) || reply.StartsWith(FeatureFlags.GetString2(2412)) || reply.StartsWith(FeatureFlags.GetString2(2416)) || reply.StartsWith(FeatureFlags.GetString2(1568)) || reply.StartsWith(FeatureFlags.GetString2(1580)))
            {
                end = 0;
                for (; end < reply.Length && reply[end] != '\r' && reply[end] != '\n' && reply[end] != '>'; end++) { }
                reply = reply.Substring(end + 1);
            }
            end = 0;
            for (; end < reply.Length && reply[end] != '\r' && reply[end] != '\n' && reply[end] != '>'; end++) { }
            string line = reply.Substring(0, end).Trim();
            reply = reply.Substring(end + 1);
            // The header-line and single-line parsing below matches ExchangeFrames.
            if (line.Length == 3)
            {
                if (line[0] == '0' || line[0] == '1')
                {
                    byte lengthByte = 0;
                    try
                    {
                        lengthByte = EcuScanUtilities.HexToBytes(line.Substring(1))[0];
                        if (line[0] != '0') { lengthByte = 0xff; }

                    }
                    catch (Exception) { }
                    received.Add(lengthByte);
                    while (reply.Length > 2 && reply[1] == ':')
                    {
                        end = 0;
                        for (; end < reply.Length && reply[end] != '\r' && reply[end] != '\n' && reply[end] != '>'; end++) { }
                        if (end > 2)
                        {
                            line = reply.Substring(2, end - 2);
                            byte[] bytes = EcuScanUtilities.HexToBytes(line);
                            for (int x = 0; x < bytes.Length; x++) { received.Add(bytes[x]); }
                        }
                        reply = reply.Substring(end + 1);
                    }
                }
                else
                {
                    byte[] bytes = EcuScanUtilities.HexToBytes(line);
                    received.Add((byte)bytes.Length);
                    for (int x = 0; x < bytes.Length; x++) { received.Add(bytes[x]); }
                }
            }
            else
            {
                byte[] bytes = EcuScanUtilities.HexToBytes(line);
                received.Add((byte)bytes.Length);
                for (int x = 0; x < bytes.Length; x++) { received.Add(bytes[x]); }
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(468) + EcuScanUtilities.BytesToHex(received.ToArray()), 0);
            byte[] result = received.ToArray();
            // Same length trimming as ExchangeFrames: a length byte of 1 to 254 cuts off the
            // trailing bytes.
            if (received.Count > 0 && received[0] > 0 && received[0] < 0xff && received[0] < received.Count - 1)
            {
                result = new byte[received[0] + 1];
                for (int x = 0; x <= received[0]; x++) { result[x] = received[x]; }
                TraceLogger.AppendLog(FeatureFlags.GetString2(1096) + EcuScanUtilities.BytesToHex(result), 0);
            }
            return result;
        }
        /// <summary>
        /// Always returns an array and never null. Failures give an empty array. Any exception from
        /// ExchangeFrames, including parse errors, ends up in the catch below.
        /// </summary>
        protected byte[] SendPduWithRetry(byte[] m)
        {
            if (UseCompactFormat) { return SendPduWithRetryAlt(m); }
            try
            {
                // IsBusy is spun on and then held for the whole exchange. It is cleared on success
                // and on every exception path, so a stuck true value would block all later sends.
                ClaimBusy();
                LastActivity = TraceLogger.ElapsedMillis() ;
                byte[] reply = ExchangeFrames(m);
                // && binds tighter than ||, so this retries when a request with m[1] of 20, 25 or
                // 34 got an empty reply, or when any reply is a refusal with 33 at index 3. The
                // second check retries only the empty case, so one request can be exchanged up to
                // three times.
                if (m.Length > 1 && (m[1] == 20 || m[1] == 25 || m[1] == 34) && reply.Length == 0 || reply.Length > 3 && reply[1] == 127 && reply[3] == 33)
                {
                    Thread.Sleep(100);
                    reply = ExchangeFrames(m);
                }
                if (m.Length > 1 && (m[1] == 20 || m[1] == 25 || m[1] == 34) && reply.Length == 0)
                {
                    Thread.Sleep(100);
                    reply = ExchangeFrames(m);
                }
                LastActivity = TraceLogger.ElapsedMillis();
                // A successful exchange resets the failure count, so only consecutive failures
                // lead to a disconnect.
                ErrorCount = 0;
                IsBusy = false;
                return reply;
            }
            catch (Exception ex)
            {
                // While a stop is requested, failures are neither logged nor counted. Otherwise
                // the fourth consecutive failure (ErrorCount > 3) calls Disconnect(true).
                if (!StopRequested)
                {
                    TraceLogger.AppendLog(ex.Message + FeatureFlags.GetString2(472), 1);
                    ErrorCount++;
                    IsBusy = false;
                    if (ErrorCount > 3)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(476), 1);
                        Disconnect(true);
                    }
                }
                IsBusy = false;
                return new byte[0];
            }
        }
        /// <summary>
        /// Compact-format counterpart, reached from SendPduWithRetry. An empty reply is retried for
        /// any request whose m[1] is not 0x10, and refusals with 33 are retried as well. The first
        /// retry is immediate and the second comes after 100 ms.
        /// </summary>
        protected byte[] SendPduWithRetryAlt(byte[] m)
        {
            try
            {
                ClaimBusy();
                LastActivity = TraceLogger.ElapsedMillis();
                byte[] reply = ExchangeFrames(m);
                if (reply.Length == 0 && m[1] != 0x10 || reply.Length > 3 && reply[1] == 127 && reply[3] == 33) { reply = ExchangeFrames(m); }
                if (reply.Length == 0 && m[1] != 0x10 || reply.Length > 3 && reply[1] == 127 && reply[3] == 33)
                {
                    Thread.Sleep(100);
                    reply = ExchangeFrames(m);
                }
                LastActivity = TraceLogger.ElapsedMillis();
                ErrorCount = 0;
                IsBusy = false;
                return reply;
            }
            catch (Exception ex)
            {
                if (!StopRequested)
                {
                    TraceLogger.AppendLog(ex.Message + FeatureFlags.GetString2(472), 1);
                    ErrorCount++;
                    IsBusy = false;
                    if (ErrorCount > 3)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(476), 1);
                        Disconnect(true);
                    }
                }
                IsBusy = false;
                return new byte[0];
            }
        }
        /// <summary>
        /// Data starts at index y + 3 of a reply from ExchangeFrames. The field is at most z bytes
        /// and is clipped to what exists. Example: y = 0, z = 10 with a 7-byte reply copies
        /// m[3..6], which is 4 bytes. A refusal with 0x7F at index 1 gives an empty string unless l
        /// equals GetString2(48).
        /// </summary>
        public override string ExtractField(byte[] m, string l, int y, int z, string[] d, string extra)
        {
            if (UseCompactFormat) { return DecodeTextShort(m, l, y, z, d, extra); }
            string result = "";
            y += 3;
            if (m.Length <= y) { return result; }
            if (m[1] == 0x7f && l != FeatureFlags.GetString2(48)) { return result; }
            int count = m.Length - y;
            if (z < count) { count = z; }
            byte[] field = new byte[count];
            for (int i = 0; i < field.Length; i++) { field[i] = m[i + y]; }
            result = FormatValue(field, l, d, extra);
            return result;
        }
        public string DecodeTextShort(byte[] m, string l, int y, int z, string[] d, string extra)
        {
            string result = "";
            // The compact format starts data one byte earlier than ExtractField.
            y += 2;
            // An offset at or past the end gives an empty string. Otherwise the clipping and the
            // refusal check match ExtractField. Example: y = 1 reads from index 3.
            if (m.Length <= y) { return result; }
            if (m[1] == 0x7f && l != FeatureFlags.GetString2(48)) { return result; }
            int count = m.Length - y;
            if (z < count) { count = z; }
            byte[] field = new byte[count];
            for (int i = 0; i < field.Length; i++) { field[i] = m[i + y]; }
            result = FormatValue(field, l, d, extra);
            return result;
        }
        /// <summary>
        /// Sets the fixed request arrays and trimChars. In each request array the element at index
        /// 1 is the byte SendPduWithRetry tests as m[1], and for requests under nine bytes
        /// ExchangeFrames never sends index 0.
        /// </summary>
        protected ModemClientBase()
        {
            PrimaryInitCommand = new byte[] { 7, 0x59, 2, 0xcf, 0x81, 0x10, 0x15, 0x0e };
            StoredListCommand = new byte[] { 3, 0x19, 2, 8 };
            SecondaryInitCommand = new byte[] { 4, 0x14, 0xff, 0xff, 0xff };
            CompactListCommand = new byte[] { 4, 0x18, 0, 0xff, 0 };
            trimChars = new char[] { '\r', '\n', ' ' };
        }
    }
}
