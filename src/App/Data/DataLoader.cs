/*
 * Builds a set of in-memory DataTables when constructed and fills two of them from numbered string
 * resources. BuildTables runs first: it creates each table's columns, adds fixed id and text rows,
 * and replaces the decoding key. The loaders then read resource entries at ids that step by 4,
 * split each entry on '|' and add one typed row per entry. Script entries are hex-decoded with a
 * repeating XOR before they are split, while record entries are split as they are read. Each step
 * can be skipped by a feature flag checked at its start, and LoadScriptEntries and
 * LoadLinkMappings both rely on the tables that BuildTables created.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;

namespace App.Data
{
    public partial class DataLoader
    {
        /// <summary>
        /// Maps an int id to a display string. BuildTables adds rows for ids 1 to 6, 11 to 13, 21
        /// and 999.
        /// </summary>
        public DataTable LabelNames;
        public DataTable ScriptEntries;
        public DataTable MessageTexts;
        public DataTable RecordDetails;
        public DataTable LinkMappings;
        public DataTable ReserveTable;
        /// <summary>
        /// Holds a four-byte key when construction starts. BuildTables replaces it with
        /// TraceLogger.Seed before any script entry is decoded, so DecodeText normally uses the
        /// seed.
        /// </summary>
        private byte[] xorKey;
        /// <summary>
        /// This single '|' separator is shared by AddScriptRow and AddRecordRow.
        /// </summary>
        private char[] separators;
        public DataLoader()
        {
            xorKey = new byte[] { 0x00, 0x01, 0x02, 0x03 };
            separators = new char[] { '|' };
            // The order of these calls matters. BuildTables creates the tables and swaps the key,
            // and the loaders then write into those tables. If flag 1740 is off, the tables stay
            // null, and a loader whose own flag doesn't stop it fails at BeginLoadData.
            BuildTables(); LoadScriptEntries(); LoadLinkMappings(); LoadRecords();
        }
        /// <summary>
        /// Converts the hex text to bytes, XORs at most the first 13 bytes with the key and reads
        /// the result as ASCII. Any bytes after the 13th are left unchanged.
        /// </summary>
        private string DecodeText(string encoded)
        {
            byte[] bytes = EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(encoded);
            int keyIndex = 0;
            // The key index wraps around at the key length. With a 4-byte key, bytes 0 to 12 use
            // key indices 0,1,2,3,0,1,2,3,0,1,2,3,0. With a key of 13 bytes or more, each byte
            // uses its own key byte.
            for (int i = 0; i < bytes.Length && i < 13; i++) { bytes[i] ^= xorKey[keyIndex]; keyIndex++; if (keyIndex >= xorKey.Length) keyIndex = 0; }
            return Encoding.ASCII.GetString(bytes);
        }
        private void BuildTables()
        {
            // Returning here leaves every table field null.
            if (!Resources2.FeatureFlags.IsEnabled(1740)) return;
            // The id column name comes from resource 18608, which ScriptEntries also uses for its
            // second column.
            LabelNames = new DataTable(); LabelNames.Columns.Add(Resources2.FeatureFlags.GetString2(18608), typeof(int)); LabelNames.Columns.Add(Resources2.FeatureFlags.GetString2(18612), typeof(string));
            LabelNames.Rows.Add(new object[] { 1, Resources2.FeatureFlags.GetString2(18616) });
            LabelNames.Rows.Add(new object[] { 2, Resources2.FeatureFlags.GetString2(18620) });
            LabelNames.Rows.Add(new object[] { 3, Resources2.FeatureFlags.GetString2(18624) });
            LabelNames.Rows.Add(new object[] { 4, Resources2.FeatureFlags.GetString2(18628) });
            LabelNames.Rows.Add(new object[] { 5, Resources2.FeatureFlags.GetString2(18632) });
            LabelNames.Rows.Add(new object[] { 6, Resources2.FeatureFlags.GetString2(18636) });
            LabelNames.Rows.Add(new object[] { 11, Resources2.FeatureFlags.GetString2(18640) });
            LabelNames.Rows.Add(new object[] { 12, Resources2.FeatureFlags.GetString2(18644) });
            LabelNames.Rows.Add(new object[] { 13, Resources2.FeatureFlags.GetString2(18648) });
            LabelNames.Rows.Add(new object[] { 21, Resources2.FeatureFlags.GetString2(18652) });
            // Only the 999 row gets its label through the localized text table. The other labels
            // are raw resource strings.
            LabelNames.Rows.Add(new object[] { 999, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18656)) });
            ScriptEntries = new DataTable();
            ScriptEntries.Columns.Add(Resources2.FeatureFlags.GetString2(18660), typeof(int));
            ScriptEntries.Columns.Add(Resources2.FeatureFlags.GetString2(18608), typeof(int));
            ScriptEntries.Columns.Add(Resources2.FeatureFlags.GetString2(18664), typeof(string));
            ScriptEntries.Columns.Add(Resources2.FeatureFlags.GetString2(18668), typeof(string));
            MessageTexts = new DataTable();
            MessageTexts.Columns.Add(Resources2.FeatureFlags.GetString2(18672), typeof(int)); MessageTexts.Columns.Add(Resources2.FeatureFlags.GetString2(18676), typeof(string));
            // Every message text is localized. The ids are added in the order 1 to 8, then 11, 12,
            // 9, and rows keep that insertion order.
            MessageTexts.Rows.Add(new object[] { 1, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)) });
            MessageTexts.Rows.Add(new object[] { 2, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18684)) });
            MessageTexts.Rows.Add(new object[] { 3, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18688)) });
            MessageTexts.Rows.Add(new object[] { 4, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18692)) });
            MessageTexts.Rows.Add(new object[] { 5, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18696)) });
            MessageTexts.Rows.Add(new object[] { 6, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)) });
            MessageTexts.Rows.Add(new object[] { 7, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18704)) });
            MessageTexts.Rows.Add(new object[] { 8, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18708)) });
            MessageTexts.Rows.Add(new object[] { 11, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18712)) });
            MessageTexts.Rows.Add(new object[] { 12, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18716)) });
            MessageTexts.Rows.Add(new object[] { 9, Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)) });
            // MessageTexts has just received 11 rows, so this condition holds every time
            // BuildTables gets this far, and the seed always replaces the initial key.
            if (MessageTexts.Rows.Count > 2) xorKey = App.Diagnostics2.TraceLogger.Seed;
            RecordDetails = new DataTable();
            // The column order here, three ints, five strings and then three ints, must match the
            // order of the values in AddRecordRow.
            RecordDetails.Columns.Add(Resources2.FeatureFlags.GetString2(18724), typeof(int));
            RecordDetails.Columns.Add(Resources2.FeatureFlags.GetString2(18660), typeof(int));
            RecordDetails.Columns.Add(Resources2.FeatureFlags.GetString2(18672), typeof(int));
            RecordDetails.Columns.Add(Resources2.FeatureFlags.GetString2(18728), typeof(string));
            RecordDetails.Columns.Add(Resources2.FeatureFlags.GetString2(5456), typeof(string));
            RecordDetails.Columns.Add(Resources2.FeatureFlags.GetString2(18732), typeof(string));
            RecordDetails.Columns.Add(Resources2.FeatureFlags.GetString2(18736), typeof(string));
            RecordDetails.Columns.Add(Resources2.FeatureFlags.GetString2(18740), typeof(string));
            RecordDetails.Columns.Add(Resources2.FeatureFlags.GetString2(18744), typeof(int));
            RecordDetails.Columns.Add(Resources2.FeatureFlags.GetString2(18748), typeof(int));
            RecordDetails.Columns.Add(Resources2.FeatureFlags.GetString2(18752), typeof(int));
            LinkMappings = new DataTable();
            // BuildTables adds no rows to LinkMappings. Its first and third column names match
            // those of two RecordDetails columns.
            LinkMappings.Columns.Add(Resources2.FeatureFlags.GetString2(5456), typeof(string));
            LinkMappings.Columns.Add(Resources2.FeatureFlags.GetString2(18756), typeof(string));
            LinkMappings.Columns.Add(Resources2.FeatureFlags.GetString2(18752), typeof(int));
        }
        private void AddScriptRow(string line, int skipCount)
        {
            // When flag 1744 is on, the line is dropped without being parsed.
            if (Resources2.FeatureFlags.IsEnabled(1744)) return;
            // Split always returns at least one element, so callers pass 1 to skip an empty entry. A
            // line with two or three fields throws at fields[3].
            string[] fields = line.Split(separators); if (skipCount == fields.Length) return;
            // Fields 0 and 1 go through ToIntOrZero. Field 2 has two resource-defined substring
            // replacements applied, in this order, before ToStringOrEmpty. Any fields after index
            // 3 are ignored.
            ScriptEntries.Rows.Add(new object[] { EcuDiagnostics.Support.EcuScanUtilities.ToIntOrZero(fields[0]), EcuDiagnostics.Support.EcuScanUtilities.ToIntOrZero(fields[1]), EcuDiagnostics.Support.EcuScanUtilities.ToStringOrEmpty(fields[2].Replace(Resources2.FeatureFlags.GetString2(18760), Resources2.FeatureFlags.GetString2(18764)).Replace(Resources2.FeatureFlags.GetString2(18768), Resources2.FeatureFlags.GetString2(18772))), EcuDiagnostics.Support.EcuScanUtilities.ToStringOrEmpty(fields[3]) });
        }
        /// <summary>
        /// Script lines are decoded first, and skipCount 1 drops a decoded line that has no
        /// separator.
        /// </summary>
        private void AddScriptLine(string encoded) { AddScriptRow(DecodeText(encoded), 1); }
        private void LoadScriptEntries()
        {
            if (Resources2.FeatureFlags.IsEnabled(1748)) return;
            App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(18776), 0);
            // BeginLoadData suspends notifications, index maintenance and constraints until
            // EndLoadData, so a constraint problem appears when EndLoadData is called rather than
            // on the row that caused it.
            ScriptEntries.BeginLoadData();
            // Resource ids step by 4, so this reads (20856 - 18780) / 4 + 1 = 520 entries.
            const int firstEntryId = 18780;
            const int lastEntryId = 20856;
            for (int entryId = firstEntryId; entryId <= lastEntryId; entryId += 4)
            {
                AddScriptLine(Resources2.FeatureFlags.GetString2(entryId));
            }
            ScriptEntries.EndLoadData();
        }
        private void AddRecordRow(string line, int skipCount)
        {
            if (Resources2.FeatureFlags.IsEnabled(1752)) return;
            // A line with exactly one field is skipped. Any line with 2 to 10 fields throws when a
            // missing index is read below.
            string[] fields = line.Split(separators); if (skipCount == fields.Length) return;
            // Fields 0 to 2 and 8 to 10 become ints and fields 3 to 7 become strings, matching the
            // RecordDetails columns. Any field past index 10 is ignored.
            RecordDetails.Rows.Add(new object[] { EcuDiagnostics.Support.EcuScanUtilities.ToIntOrZero(fields[0]), EcuDiagnostics.Support.EcuScanUtilities.ToIntOrZero(fields[1]), EcuDiagnostics.Support.EcuScanUtilities.ToIntOrZero(fields[2]), EcuDiagnostics.Support.EcuScanUtilities.ToStringOrEmpty(fields[3]), EcuDiagnostics.Support.EcuScanUtilities.ToStringOrEmpty(fields[4]), EcuDiagnostics.Support.EcuScanUtilities.ToStringOrEmpty(fields[5]), EcuDiagnostics.Support.EcuScanUtilities.ToStringOrEmpty(fields[6]), EcuDiagnostics.Support.EcuScanUtilities.ToStringOrEmpty(fields[7]), EcuDiagnostics.Support.EcuScanUtilities.ToIntOrZero(fields[8]), EcuDiagnostics.Support.EcuScanUtilities.ToIntOrZero(fields[9]), EcuDiagnostics.Support.EcuScanUtilities.ToIntOrZero(fields[10]) });
        }
        /// <summary>
        /// Unlike script lines, record lines are split as read and not passed through DecodeText.
        /// </summary>
        private void AddRecordLine(string line) { AddRecordRow(line, 1); }
        private void LoadLinkMappings()
        {
            if (Resources2.FeatureFlags.IsEnabled(1756)) return;
            App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(20860), 0);
            // This method fills RecordDetails, not LinkMappings, and needs the RecordDetails table
            // from BuildTables.
            RecordDetails.BeginLoadData();
            // Resource ids step by 4, so this reads (49712 - 20864) / 4 + 1 = 7213 entries.
            for (int recordId = 20864; recordId <= 49712; recordId += 4)
            {
                AddRecordLine(Resources2.FeatureFlags.GetString2(recordId));
            }
            RecordDetails.EndLoadData();
        }
    }
}
