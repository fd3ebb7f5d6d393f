/*
 * Builds an in-memory DataTable of thirteen typed columns and fills it either with a fixed set of
 * built-in rows or with records read from component files under AppSettings.BasePath().
 * CreateColumns must run first in both constructors, because it creates Table and also sets the
 * key that DecodeText uses. The file loaders walk the names from
 * EcuScanUtilities.GetComponentFileNames(), choose files by counting names with a given prefix,
 * and read each record from a scrambled header of 16-bit lengths followed by that many blocks.
 * Each block goes through Cipher.Decrypt, and some also go through DecodeText. TraceLogger and
 * AppSettings hold shared state that the loaders read and change.
 */
using App.Diagnostics2;
using EcuDiagnostics.Support;
using Localization;
using Preferences;
using Resources2;
using Security2;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace GameData
{
    public class ItemDatabase
    {
        /// <summary>
        /// Public, and replaced by a new DataTable each time CreateColumns runs; every row added by
        /// this class follows the column order set there.
        /// </summary>
        public DataTable Table;

        /// <summary>
        /// Repeating XOR key that DecodeText applies byte by byte. Its length sets the cycle, so
        /// any non-empty array works.
        /// </summary>
        private byte[] key;

        /// <summary>
        /// Gives a table filled only from AddBuiltInRows, with no file access. The key assigned
        /// first is replaced inside CreateColumns, as explained there.
        /// </summary>
        public ItemDatabase()
        {
            key = new byte[6] { 5, 4, 3, 2, 1, 0 };
            CreateColumns();
            AddBuiltInRows();
        }

        /// <summary>
        /// Loads only the file records whose second block, decoded as UTF-16, equals e exactly. If
        /// no record matches, the table is left with columns and no rows.
        /// </summary>
        public ItemDatabase(string e)
        {
            key = new byte[6] { 5, 4, 3, 2, 1, 0 };
            CreateColumns();
            LoadFromFiles(e);
        }

        /// <summary>
        /// Defines the schema in a fixed order: int, string, string, int, int, six strings, int,
        /// int. Rows.Add calls elsewhere pass values in this order, so moving a column shifts every
        /// loader's mapping. Column names come from FeatureFlags.GetString2 by number.
        /// </summary>
        private void CreateColumns()
        {
            Table = new DataTable();
            Table.Columns.Add(FeatureFlags.GetString2(5452), typeof(int));
            Table.Columns.Add(FeatureFlags.GetString2(5456), typeof(string));
            Table.Columns.Add(FeatureFlags.GetString2(5460), typeof(string));
            Table.Columns.Add(FeatureFlags.GetString2(5464), typeof(int));
            Table.Columns.Add(FeatureFlags.GetString2(5468), typeof(int));
            Table.Columns.Add(FeatureFlags.GetString2(5472), typeof(string));
            Table.Columns.Add(FeatureFlags.GetString2(5476), typeof(string));
            Table.Columns.Add(FeatureFlags.GetString2(5480), typeof(string));
            Table.Columns.Add(FeatureFlags.GetString2(5484), typeof(string));
            Table.Columns.Add(FeatureFlags.GetString2(5488), typeof(string));
            Table.Columns.Add(FeatureFlags.GetString2(5492), typeof(string));
            Table.Columns.Add(FeatureFlags.GetString2(5496), typeof(int));
            Table.Columns.Add(FeatureFlags.GetString2(5500), typeof(int));
            // Thirteen columns were just added, so this test passes on every call and key becomes
            // TraceLogger.Seed; DecodeText then depends on that shared value.
            if (Table.Columns.Count > 8)
            {
                key = TraceLogger.Seed;
            }
        }

        /// <summary>
        /// Reverses a two-stage encoding and returns the text. It changes the caller's array in
        /// place, so the input cannot be reused after the call. The array must hold at least one
        /// byte, and every offset it lists must point inside it.
        /// </summary>
        private string DecodeText(byte[] data)
        {
            // A byte counter is enough while the key is at most 255 bytes long; it wraps to 0 at
            // key.Length.
            byte keyIndex = 0;
            // Stage one XORs each byte with the key, cycling through it. With a six-byte key, byte
            // 6 uses key[0] again.
            for (int i = 0; i < data.Length; i++)
            {
                data[i] ^= key[keyIndex];
                keyIndex++;
                if (keyIndex >= key.Length)
                {
                    keyIndex = 0;
                }
            }
            List<byte> result = new List<byte>();
            // Stage two treats data[0] as a count: the offset list starts at data[0] + 2. Each
            // listed byte is an offset o, and the pair at o+1 and o+2 is copied out. Example after
            // the XOR: {1, 0x41, 0x00, 0} starts at j = 3, reads offset 0, copies bytes 1 and 2,
            // and yields "A".
            for (int j = data[0] + 2; j < data.Length; j++)
            {
                result.Add(data[data[j] + 1]);
                result.Add(data[data[j] + 2]);
            }
            // Each copied pair becomes one little-endian UTF-16 code unit, so the output holds one
            // character per listed offset.
            return Encoding.Unicode.GetString(result.ToArray());
        }

        /// <summary>
        /// For every selected file, checks a 12-byte marker, then reads records until the end of
        /// the stream. Only records whose second block equals filter become rows. Blocks from
        /// non-matching records are still read so that the stream stays aligned on record
        /// boundaries.
        /// </summary>
        private void LoadFromFiles(string filter)
        {
            // Counts how many names seen so far start with the GetString2(5504) prefix. Which
            // files are opened depends only on this running count.
            int componentCount = 0;
            // Allocated once and refilled for every file, because the marker read always has the
            // same size.
            byte[] header = new byte[12];
            // When IsTraceEnabled is already false, the first entry of GetSecondaryKeys is passed
            // to AppSettings.SecondLabel before any file is opened.
            if (!TraceLogger.IsTraceEnabled)
            {
                AppSettings.SetSecondLabel(LocalizedTextLoader.GetSecondaryKeys()[0]);
            }
            // The order of the returned names matters, because the running count decides which
            // files are opened.
            string[] fileNames = EcuScanUtilities.GetComponentFileNames();
            foreach (string text in fileNames)
            {
                if (text.StartsWith(FeatureFlags.GetString2(5504)))
                {
                    componentCount++;
                }
                // The middle test reduces to componentCount == 2. A file is opened only while the
                // count is 1 or at least 4 and its name lacks the GetString2(5508) prefix.
                // Example: names P, a, P, P, P, b with P prefixed give counts 1, 1, 2, 3, 4, 4, so
                // the first two and the last two are read.
                if (componentCount == 0 || (componentCount == 2 && componentCount <= 3) || componentCount == 3 || text.StartsWith(FeatureFlags.GetString2(5508)))
                {
                    continue;
                }
                // The path is the base path, a fixed piece, the name and a fixed suffix joined
                // with no separator checks. The file is opened for reading only, and a missing
                // file throws out of the loop, leaving later files unread.
                FileStream fileStream = new FileStream(AppSettings.BasePath() + FeatureFlags.GetString2(5512) + text + FeatureFlags.GetString2(5516), FileMode.Open, FileAccess.Read);
                // Logs the literal 1 and the file's byte length at level 0.
                TraceLogger.AppendLog(FeatureFlags.GetString2(5520) + 1.ToString() + FeatureFlags.GetString2(1344) + fileStream.Length.ToString(), 0);
                // The marker sits at offset TraceLogger.LineLimit, while records begin at
                // TraceLogger.BufferLimit. The second Seek puts the stream at the first record
                // whatever the marker's position is.
                fileStream.Seek(TraceLogger.LineLimit, SeekOrigin.Begin);
                fileStream.Read(header, 0, header.Length);
                fileStream.Seek(TraceLogger.BufferLimit, SeekOrigin.Begin);
                // Each marker byte is stored XOR 173. Applying the same XOR again restores it
                // before the hex comparison.
                for (int j = 0; j < header.Length; j++)
                {
                    header[j] ^= 173;
                }
                // A mismatch clears TraceLogger.IsTraceEnabled unless IsSuspended is set. Records
                // are still loaded either way; the flag is read by the check at the top of this
                // method and of LoadFromFilesChecked on later calls.
                if (EcuScanUtilities.BytesToHex(header) != TraceLogger.Status && !TraceLogger.IsSuspended)
                {
                    TraceLogger.IsTraceEnabled = false;
                }
                // Each record opens with 28 header bytes that hold fourteen 16-bit lengths once
                // unscrambled. Both arrays are reused for every record of the file.
                byte[] recordHeader = new byte[28];
                int[] lengths = new int[14];
                // Runs until the position reaches the length. A record header or block that ends
                // early leaves the loop to stop on that test.
                while (fileStream.Position < fileStream.Length)
                {
                    fileStream.Read(recordHeader, 0, recordHeader.Length);
                    // Undoes the header scrambling with in-place XORs. Many steps read a byte that
                    // an earlier step has already changed ([2] reads [3] before [3] is changed,
                    // and [3] is changed last), so the order must be kept exactly, and any new
                    // writer must apply the inverse in reverse order.
                    recordHeader[27] ^= recordHeader[1];
                    recordHeader[26] ^= recordHeader[0];
                    recordHeader[25] ^= recordHeader[2];
                    recordHeader[24] ^= recordHeader[1];
                    recordHeader[14] ^= recordHeader[15];
                    recordHeader[21] ^= recordHeader[15];
                    recordHeader[19] ^= recordHeader[14];
                    recordHeader[18] ^= recordHeader[14];
                    recordHeader[23] ^= recordHeader[12];
                    recordHeader[16] ^= recordHeader[13];
                    recordHeader[23] ^= recordHeader[22];
                    recordHeader[20] ^= recordHeader[21];
                    recordHeader[17] ^= recordHeader[20];
                    recordHeader[15] ^= recordHeader[13];
                    recordHeader[15] ^= recordHeader[12];
                    recordHeader[2] ^= recordHeader[3];
                    recordHeader[9] ^= recordHeader[3];
                    recordHeader[7] ^= recordHeader[2];
                    recordHeader[6] ^= recordHeader[2];
                    recordHeader[11] ^= recordHeader[0];
                    recordHeader[4] ^= recordHeader[1];
                    recordHeader[11] ^= recordHeader[10];
                    recordHeader[8] ^= recordHeader[9];
                    recordHeader[5] ^= recordHeader[8];
                    recordHeader[3] ^= recordHeader[1];
                    recordHeader[3] ^= recordHeader[0];
                    // Each length is the low byte plus 256 times the high byte, so it ranges from
                    // 0 to 65535. For example, a low byte of 16 and a high byte of 1 give 272. The
                    // pairs are not adjacent; each one uses the byte positions shown.
                    lengths[0] = recordHeader[8] + 256 * recordHeader[0];
                    lengths[1] = recordHeader[3] + 256 * recordHeader[2];
                    lengths[2] = recordHeader[6] + 256 * recordHeader[10];
                    lengths[3] = recordHeader[1] + 256 * recordHeader[7];
                    lengths[4] = recordHeader[11] + 256 * recordHeader[5];
                    lengths[5] = recordHeader[9] + 256 * recordHeader[4];
                    lengths[6] = recordHeader[20] + 256 * recordHeader[12];
                    lengths[7] = recordHeader[15] + 256 * recordHeader[14];
                    lengths[8] = recordHeader[18] + 256 * recordHeader[22];
                    lengths[9] = recordHeader[13] + 256 * recordHeader[19];
                    lengths[10] = recordHeader[23] + 256 * recordHeader[17];
                    lengths[11] = recordHeader[21] + 256 * recordHeader[16];
                    lengths[12] = recordHeader[24] + 256 * recordHeader[25];
                    lengths[13] = recordHeader[26] + 256 * recordHeader[27];
                    // The thirteen blocks use lengths[1] through lengths[13] in this order. A zero
                    // length gives an empty block that reads nothing.
                    byte[] column0 = new byte[lengths[1]];
                    byte[] column1 = new byte[lengths[2]];
                    byte[] column2 = new byte[lengths[3]];
                    byte[] column3 = new byte[lengths[4]];
                    byte[] column4 = new byte[lengths[5]];
                    byte[] column5 = new byte[lengths[6]];
                    byte[] column6 = new byte[lengths[7]];
                    byte[] column7 = new byte[lengths[8]];
                    byte[] column8 = new byte[lengths[9]];
                    byte[] column9 = new byte[lengths[10]];
                    byte[] column10 = new byte[lengths[11]];
                    byte[] column11 = new byte[lengths[12]];
                    byte[] column12 = new byte[lengths[13]];
                    // Blocks must be read in file order, because each Read continues from where
                    // the previous one stopped.
                    fileStream.Read(column0, 0, column0.Length);
                    fileStream.Read(column1, 0, column1.Length);
                    // Only the second block is decrypted before the filter test, so non-matching
                    // records skip the other twelve decryptions.
                    column1 = Cipher.Decrypt(column1);
                    fileStream.Read(column2, 0, column2.Length);
                    fileStream.Read(column3, 0, column3.Length);
                    fileStream.Read(column4, 0, column4.Length);
                    fileStream.Read(column5, 0, column5.Length);
                    fileStream.Read(column6, 0, column6.Length);
                    fileStream.Read(column7, 0, column7.Length);
                    fileStream.Read(column8, 0, column8.Length);
                    fileStream.Read(column9, 0, column9.Length);
                    fileStream.Read(column10, 0, column10.Length);
                    fileStream.Read(column11, 0, column11.Length);
                    fileStream.Read(column12, 0, column12.Length);
                    // An ordinal, case-sensitive comparison of the whole decoded block against
                    // filter.
                    if (Encoding.Unicode.GetString(column1) != filter)
                    {
                        // Moving to the next record here is safe because every block of this
                        // record has already been consumed.
                        continue;
                    }
                    // Decryption happens after the filter test; each result replaces the raw block
                    // before decoding.
                    column0 = Cipher.Decrypt(column0);
                    column2 = Cipher.Decrypt(column2);
                    column3 = Cipher.Decrypt(column3);
                    column4 = Cipher.Decrypt(column4);
                    column5 = Cipher.Decrypt(column5);
                    column6 = Cipher.Decrypt(column6);
                    column7 = Cipher.Decrypt(column7);
                    column8 = Cipher.Decrypt(column8);
                    column9 = Cipher.Decrypt(column9);
                    column10 = Cipher.Decrypt(column10);
                    column11 = Cipher.Decrypt(column11);
                    column12 = Cipher.Decrypt(column12);
                    // Blocks 0, 3, 4, 11 and 12 are parsed with ToIntOrZero for the int columns.
                    // Blocks 2, 5, 6, 7, 9 and 10 pass through DecodeText after decryption. Blocks
                    // 1 and 8 are plain UTF-16 text. Values go into the table's thirteen columns
                    // in order.
                    Table.Rows.Add(EcuScanUtilities.ToIntOrZero(Encoding.Unicode.GetString(column0)), Encoding.Unicode.GetString(column1), DecodeText(column2), EcuScanUtilities.ToIntOrZero(Encoding.Unicode.GetString(column3)), EcuScanUtilities.ToIntOrZero(Encoding.Unicode.GetString(column4)), DecodeText(column5), DecodeText(column6), DecodeText(column7), Encoding.Unicode.GetString(column8), DecodeText(column9), DecodeText(column10), EcuScanUtilities.ToIntOrZero(Encoding.Unicode.GetString(column11)), EcuScanUtilities.ToIntOrZero(Encoding.Unicode.GetString(column12)));
                }
                // Closes the stream once its records are exhausted, before the next name is
                // examined.
                fileStream.Close();
            }
        }

        /// <summary>
        /// Follows the same file selection and record loop as LoadFromFiles, but without the marker
        /// check, the log line or the initial Seek, so records start at byte 0. Records carry
        /// twelve blocks and no DecodeText stage. A matching record can also end processing of the
        /// current file.
        /// </summary>
        private void LoadFromFilesChecked(string filter, string extra)
        {
            // Index into LocalizedTextLoader.GetSecondaryKeys(), tracked alongside the file count.
            // It starts at -1 after the decrement below.
            int keyIndex = 0;
            int componentCount = 0;
            if (!TraceLogger.IsTraceEnabled)
            {
                AppSettings.SetSecondLabel(LocalizedTextLoader.GetSecondaryKeys()[0]);
            }
            keyIndex--;
            string[] fileNames = EcuScanUtilities.GetComponentFileNames();
            foreach (string text in fileNames)
            {
                if (text.StartsWith(FeatureFlags.GetString2(5504)))
                {
                    componentCount++;
                }
                // While the count is 1, the index rises by one per name; above 1 it is count + 1,
                // and at 0 it is -2. Example: names P, a, P, P, P give index 0, 1, 3, 4, 5 with
                // counts 1, 1, 2, 3, 4.
                if (componentCount == 1)
                {
                    keyIndex++;
                }
                if (componentCount > 1)
                {
                    keyIndex = componentCount + 1;
                }
                if (componentCount == 0)
                {
                    keyIndex = componentCount - 2;
                }
                // Same selection rule as in LoadFromFiles, so the index is only used in files
                // where the count is 1 or at least 4.
                if (componentCount == 0 || (componentCount == 2 && componentCount <= 3) || componentCount == 3 || text.StartsWith(FeatureFlags.GetString2(5508)))
                {
                    continue;
                }
                FileStream fileStream = new FileStream(AppSettings.BasePath() + FeatureFlags.GetString2(5512) + text + FeatureFlags.GetString2(5516), FileMode.Open, FileAccess.Read);
                // Twenty-six header bytes give thirteen lengths. This matches the 28-byte layout
                // without its last two bytes and their two XOR steps.
                byte[] recordHeader = new byte[26];
                int[] lengths = new int[13];
                while (fileStream.Position < fileStream.Length)
                {
                    fileStream.Read(recordHeader, 0, recordHeader.Length);
                    // Uses the same XOR sequence as LoadFromFiles without the steps for bytes 26
                    // and 27, and it is just as dependent on order.
                    recordHeader[25] ^= recordHeader[2];
                    recordHeader[24] ^= recordHeader[1];
                    recordHeader[14] ^= recordHeader[15];
                    recordHeader[21] ^= recordHeader[15];
                    recordHeader[19] ^= recordHeader[14];
                    recordHeader[18] ^= recordHeader[14];
                    recordHeader[23] ^= recordHeader[12];
                    recordHeader[16] ^= recordHeader[13];
                    recordHeader[23] ^= recordHeader[22];
                    recordHeader[20] ^= recordHeader[21];
                    recordHeader[17] ^= recordHeader[20];
                    recordHeader[15] ^= recordHeader[13];
                    recordHeader[15] ^= recordHeader[12];
                    recordHeader[2] ^= recordHeader[3];
                    recordHeader[9] ^= recordHeader[3];
                    recordHeader[7] ^= recordHeader[2];
                    recordHeader[6] ^= recordHeader[2];
                    recordHeader[11] ^= recordHeader[0];
                    recordHeader[4] ^= recordHeader[1];
                    recordHeader[11] ^= recordHeader[10];
                    recordHeader[8] ^= recordHeader[9];
                    recordHeader[5] ^= recordHeader[8];
                    recordHeader[3] ^= recordHeader[1];
                    recordHeader[3] ^= recordHeader[0];
                    lengths[0] = recordHeader[8] + 256 * recordHeader[0];
                    lengths[1] = recordHeader[3] + 256 * recordHeader[2];
                    lengths[2] = recordHeader[6] + 256 * recordHeader[10];
                    lengths[3] = recordHeader[1] + 256 * recordHeader[7];
                    lengths[4] = recordHeader[11] + 256 * recordHeader[5];
                    lengths[5] = recordHeader[9] + 256 * recordHeader[4];
                    lengths[6] = recordHeader[20] + 256 * recordHeader[12];
                    lengths[7] = recordHeader[15] + 256 * recordHeader[14];
                    lengths[8] = recordHeader[18] + 256 * recordHeader[22];
                    lengths[9] = recordHeader[13] + 256 * recordHeader[19];
                    lengths[10] = recordHeader[23] + 256 * recordHeader[17];
                    lengths[11] = recordHeader[21] + 256 * recordHeader[16];
                    lengths[12] = recordHeader[24] + 256 * recordHeader[25];
                    // Twelve blocks sized from lengths[1] through lengths[12]; lengths[0] is
                    // computed but sizes no block.
                    byte[] column0 = new byte[lengths[1]];
                    byte[] column1 = new byte[lengths[2]];
                    byte[] column2 = new byte[lengths[3]];
                    byte[] column3 = new byte[lengths[4]];
                    byte[] column4 = new byte[lengths[5]];
                    byte[] column5 = new byte[lengths[6]];
                    byte[] column6 = new byte[lengths[7]];
                    byte[] column7 = new byte[lengths[8]];
                    byte[] column8 = new byte[lengths[9]];
                    byte[] column9 = new byte[lengths[10]];
                    byte[] column10 = new byte[lengths[11]];
                    byte[] column11 = new byte[lengths[12]];
                    fileStream.Read(column0, 0, column0.Length);
                    fileStream.Read(column1, 0, column1.Length);
                    column1 = Cipher.Decrypt(column1);
                    fileStream.Read(column2, 0, column2.Length);
                    fileStream.Read(column3, 0, column3.Length);
                    fileStream.Read(column4, 0, column4.Length);
                    fileStream.Read(column5, 0, column5.Length);
                    fileStream.Read(column6, 0, column6.Length);
                    fileStream.Read(column7, 0, column7.Length);
                    fileStream.Read(column8, 0, column8.Length);
                    fileStream.Read(column9, 0, column9.Length);
                    fileStream.Read(column10, 0, column10.Length);
                    fileStream.Read(column11, 0, column11.Length);
                    // Non-matching records are skipped after being fully read, as in
                    // LoadFromFiles.
                    if (Encoding.Unicode.GetString(column1) != filter)
                    {
                        continue;
                    }
                    // A matching record continues only while the secondary key at keyIndex equals
                    // AppSettings.SecondLabel(). Otherwise the loop ends and the rest of this file
                    // is not read, but later files are still examined.
                    if (LocalizedTextLoader.GetSecondaryKeys()[keyIndex] != AppSettings.SecondLabel())
                    {
                        break;
                    }
                    column0 = Cipher.Decrypt(column0);
                    column2 = Cipher.Decrypt(column2);
                    column3 = Cipher.Decrypt(column3);
                    column4 = Cipher.Decrypt(column4);
                    column5 = Cipher.Decrypt(column5);
                    column6 = Cipher.Decrypt(column6);
                    column7 = Cipher.Decrypt(column7);
                    column8 = Cipher.Decrypt(column8);
                    column9 = Cipher.Decrypt(column9);
                    column10 = Cipher.Decrypt(column10);
                    column11 = Cipher.Decrypt(column11);
                    // Every string block is plain UTF-16 after Cipher.Decrypt. The call supplies
                    // twelve values, one fewer than the table's thirteen columns, mapped in order
                    // from the first column.
                    Table.Rows.Add(EcuScanUtilities.ToIntOrZero(Encoding.Unicode.GetString(column0)), Encoding.Unicode.GetString(column1), Encoding.Unicode.GetString(column2), EcuScanUtilities.ToIntOrZero(Encoding.Unicode.GetString(column3)), EcuScanUtilities.ToIntOrZero(Encoding.Unicode.GetString(column4)), Encoding.Unicode.GetString(column5), Encoding.Unicode.GetString(column6), Encoding.Unicode.GetString(column7), Encoding.Unicode.GetString(column8), Encoding.Unicode.GetString(column9), Encoding.Unicode.GetString(column10), EcuScanUtilities.ToIntOrZero(Encoding.Unicode.GetString(column11)));
                }
                fileStream.Close();
            }
        }

        /// <summary>
        /// Fills the table with fixed rows grouped by the first value: 1, then 2, then 3. Every row
        /// shares the same second value. Most rows pass twelve values, and the trailing integer
        /// lands in the twelfth column (int). The table sets no key or unique constraint, so
        /// repeated trailing integers such as 1430 or 1638 are all kept.
        /// </summary>
        private void AddBuiltInRows()
        {
            // The only row with thirteen values: a GetString2 result goes into the twelfth column
            // (int) and 1816 into the thirteenth.
            Table.Rows.Add(1, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5528), 1, 5, FeatureFlags.GetString2(5532), FeatureFlags.GetString2(36), "", "", "", FeatureFlags.GetString2(5536), FeatureFlags.GetString2(5540), 1816);
            Table.Rows.Add(1, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5544), 1, 11, FeatureFlags.GetString2(5548), FeatureFlags.GetString2(24), "", "", "", FeatureFlags.GetString2(5536), 1817);
            Table.Rows.Add(1, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5552), 1, 11, FeatureFlags.GetString2(5556), FeatureFlags.GetString2(24), "", "", "", FeatureFlags.GetString2(5536), 1840);
            Table.Rows.Add(1, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5560), 1, 1, FeatureFlags.GetString2(5564), FeatureFlags.GetString2(40), "", "", "", FeatureFlags.GetString2(5536), 1781);
            Table.Rows.Add(1, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5568), 1, 11, FeatureFlags.GetString2(5572), FeatureFlags.GetString2(24), "", "", "", FeatureFlags.GetString2(5536), 1841);
            Table.Rows.Add(1, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5576), 1, 2, FeatureFlags.GetString2(5580), FeatureFlags.GetString2(40), "", "", "", FeatureFlags.GetString2(5536), 1782);
            Table.Rows.Add(1, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5584), 1, 6, FeatureFlags.GetString2(5588), FeatureFlags.GetString2(24), "", "", "", FeatureFlags.GetString2(5536), 1818);
            // From here to the rows tagged 3, the rows carry 2 in the first column; several of
            // them give a non-empty eighth value, unlike the rows tagged 1.
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5592), 1, 2, FeatureFlags.GetString2(5596), FeatureFlags.GetString2(5600), FeatureFlags.GetString2(5604), "", "", FeatureFlags.GetString2(5608), 1809);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5612), 1, 2, FeatureFlags.GetString2(5616), FeatureFlags.GetString2(5600), FeatureFlags.GetString2(5604), "", "", FeatureFlags.GetString2(5620), 1808);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5624), 1, 2, FeatureFlags.GetString2(5628), FeatureFlags.GetString2(5632), FeatureFlags.GetString2(5636), "", "", FeatureFlags.GetString2(5640), 1744);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5644), 1, 2, FeatureFlags.GetString2(5648), FeatureFlags.GetString2(5652), FeatureFlags.GetString2(512), "", "", FeatureFlags.GetString2(5656), 1667);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5660), 1, 2, FeatureFlags.GetString2(5664), FeatureFlags.GetString2(5668), FeatureFlags.GetString2(512), "", "", FeatureFlags.GetString2(5672), 1812);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5676), 1, 2, FeatureFlags.GetString2(5680), FeatureFlags.GetString2(5668), FeatureFlags.GetString2(512), "", "", FeatureFlags.GetString2(5672), 1813);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5684), 1, 2, FeatureFlags.GetString2(5688), FeatureFlags.GetString2(5632), FeatureFlags.GetString2(68), "", "", FeatureFlags.GetString2(5692), 1988);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5696), 1, 2, FeatureFlags.GetString2(5700), FeatureFlags.GetString2(5704), FeatureFlags.GetString2(5708), "", "", FeatureFlags.GetString2(5712), 2003);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5716), 1, 2, FeatureFlags.GetString2(5720), FeatureFlags.GetString2(5668), FeatureFlags.GetString2(512), "", "", FeatureFlags.GetString2(5724), 1765);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5728), 1, 2, FeatureFlags.GetString2(5732), FeatureFlags.GetString2(5600), FeatureFlags.GetString2(5604), "", "", FeatureFlags.GetString2(5736), 1771);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5740), 1, 2, FeatureFlags.GetString2(5744), FeatureFlags.GetString2(5668), FeatureFlags.GetString2(512), "", "", FeatureFlags.GetString2(5748), 1787);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5752), 1, 2, FeatureFlags.GetString2(5756), FeatureFlags.GetString2(5668), FeatureFlags.GetString2(512), "", "", FeatureFlags.GetString2(5760), 1764);
            // Rows like this one put 2 and 1 in the two int columns, the reverse of the 1, 2
            // pattern used above.
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5764), 2, 1, FeatureFlags.GetString2(5768), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5772), FeatureFlags.GetString2(5776), 2085);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5780), 1, 2, FeatureFlags.GetString2(5784), FeatureFlags.GetString2(5788), FeatureFlags.GetString2(512), "", "", FeatureFlags.GetString2(5792), 1557);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5796), 2, 1, FeatureFlags.GetString2(5800), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5804), FeatureFlags.GetString2(5808), 2110);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5796), 2, 1, FeatureFlags.GetString2(5812), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5816), FeatureFlags.GetString2(5808), 2111);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5796), 2, 1, FeatureFlags.GetString2(5820), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5824), FeatureFlags.GetString2(5808), 2112);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5796), 2, 1, FeatureFlags.GetString2(5828), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5832), FeatureFlags.GetString2(5808), 2113);
            // Same text values as the four rows before it, but the fourth column is 1 instead of
            // 2, and it has its own trailing integer.
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5796), 1, 1, FeatureFlags.GetString2(5836), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5840), FeatureFlags.GetString2(5808), 2114);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5844), 1, 1, FeatureFlags.GetString2(5848), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5772), FeatureFlags.GetString2(5852), 1833);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5844), 1, 1, FeatureFlags.GetString2(5856), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5860), FeatureFlags.GetString2(5852), 1834);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5864), 1, 1, FeatureFlags.GetString2(5868), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5872), FeatureFlags.GetString2(5876), 1795);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5880), 1, 1, FeatureFlags.GetString2(5884), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5872), FeatureFlags.GetString2(5888), 1638);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5892), 1, 1, FeatureFlags.GetString2(5896), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5872), FeatureFlags.GetString2(5900), 2143);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5904), 1, 1, FeatureFlags.GetString2(5908), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5912), FeatureFlags.GetString2(5916), 1430);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5920), 1, 1, FeatureFlags.GetString2(5924), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5912), FeatureFlags.GetString2(5928), 1829);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5932), 1, 1, FeatureFlags.GetString2(5936), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5912), FeatureFlags.GetString2(5928), 1830);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5940), 1, 1, FeatureFlags.GetString2(5944), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5912), FeatureFlags.GetString2(5948), 2022);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5844), 1, 1, FeatureFlags.GetString2(5952), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5956), FeatureFlags.GetString2(5960), 2099);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5844), 1, 1, FeatureFlags.GetString2(5964), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5968), FeatureFlags.GetString2(5972), 1745);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5844), 2, 1, FeatureFlags.GetString2(5976), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5956), FeatureFlags.GetString2(5980), 1789);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5844), 2, 1, FeatureFlags.GetString2(5984), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5988), FeatureFlags.GetString2(5992), 1749);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5764), 2, 1, FeatureFlags.GetString2(5996), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(6000), FeatureFlags.GetString2(6004), 1794);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6008), 1, 1, FeatureFlags.GetString2(6012), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(6016), FeatureFlags.GetString2(6020), 1756);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6008), 1, 1, FeatureFlags.GetString2(6024), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(6028), FeatureFlags.GetString2(6032), 2021);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6036), 1, 2, FeatureFlags.GetString2(6040), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5912), FeatureFlags.GetString2(6044), 2033);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5844), 1, 1, FeatureFlags.GetString2(6048), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(6052), FeatureFlags.GetString2(5808), 1815);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5844), 2, 1, FeatureFlags.GetString2(6056), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(6060), FeatureFlags.GetString2(6064), 1857);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5844), 2, 1, FeatureFlags.GetString2(6068), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(6072), FeatureFlags.GetString2(6076), 1859);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5844), 2, 1, FeatureFlags.GetString2(6080), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(6084), FeatureFlags.GetString2(6088), 1860);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5844), 2, 1, FeatureFlags.GetString2(6092), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(6096), FeatureFlags.GetString2(6100), 1858);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5764), 2, 1, FeatureFlags.GetString2(6104), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(6108), FeatureFlags.GetString2(5808), 1220);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6112), 1, 1, FeatureFlags.GetString2(6116), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5872), FeatureFlags.GetString2(6120), 1421);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6124), 2, 1, FeatureFlags.GetString2(6128), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5872), FeatureFlags.GetString2(5808), 1873);
            // One of the few rows tagged 2 that fill both the eighth and the tenth value.
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6132), 1, 2, FeatureFlags.GetString2(6136), FeatureFlags.GetString2(5632), FeatureFlags.GetString2(68), "", FeatureFlags.GetString2(5872), FeatureFlags.GetString2(5808), 1869);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6140), 1, 2, FeatureFlags.GetString2(6144), FeatureFlags.GetString2(6148), FeatureFlags.GetString2(6152), "", "", FeatureFlags.GetString2(6156), 1870);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5844), 1, 1, FeatureFlags.GetString2(6160), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(6164), FeatureFlags.GetString2(5808), 1922);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6168), 1, 1, FeatureFlags.GetString2(6172), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5872), FeatureFlags.GetString2(5808), 2145);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5844), 1, 1, FeatureFlags.GetString2(6176), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(6180), FeatureFlags.GetString2(5808), 1974);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6184), 1, 1, FeatureFlags.GetString2(6188), FeatureFlags.GetString2(80), "", "", FeatureFlags.GetString2(5872), FeatureFlags.GetString2(5808), 1970);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(5920), 1, 1, FeatureFlags.GetString2(6192), FeatureFlags.GetString2(5632), FeatureFlags.GetString2(5636), "", "", FeatureFlags.GetString2(5808), 2037);
            Table.Rows.Add(2, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6196), 1, 1, FeatureFlags.GetString2(6200), FeatureFlags.GetString2(6204), FeatureFlags.GetString2(6208), "", "", FeatureFlags.GetString2(5808), 2062);
            // From here to the end, the rows are tagged 3. They fill the ninth value instead of
            // the eighth or tenth, and they use 1 and 2 in the int columns.
            Table.Rows.Add(3, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6212), 1, 2, FeatureFlags.GetString2(5908), FeatureFlags.GetString2(24), "", FeatureFlags.GetString2(6216), "", FeatureFlags.GetString2(6220), 1430);
            Table.Rows.Add(3, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6224), 1, 2, FeatureFlags.GetString2(6228), FeatureFlags.GetString2(24), "", FeatureFlags.GetString2(6232), "", FeatureFlags.GetString2(6220), 2168);
            Table.Rows.Add(3, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6236), 1, 2, FeatureFlags.GetString2(6240), FeatureFlags.GetString2(24), "", FeatureFlags.GetString2(6244), "", FeatureFlags.GetString2(6220), 2160);
            Table.Rows.Add(3, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6248), 1, 2, FeatureFlags.GetString2(6252), FeatureFlags.GetString2(24), "", FeatureFlags.GetString2(6244), "", FeatureFlags.GetString2(6220), 1729);
            Table.Rows.Add(3, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6256), 1, 2, FeatureFlags.GetString2(6260), FeatureFlags.GetString2(24), "", FeatureFlags.GetString2(6244), "", FeatureFlags.GetString2(6220), 1961);
            Table.Rows.Add(3, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6264), 1, 2, FeatureFlags.GetString2(6268), FeatureFlags.GetString2(24), "", FeatureFlags.GetString2(6272), "", FeatureFlags.GetString2(6220), 1232);
            Table.Rows.Add(3, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6276), 1, 2, FeatureFlags.GetString2(5924), FeatureFlags.GetString2(24), "", FeatureFlags.GetString2(6280), "", FeatureFlags.GetString2(6284), 2117);
            Table.Rows.Add(3, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6288), 1, 2, FeatureFlags.GetString2(6292), FeatureFlags.GetString2(24), "", FeatureFlags.GetString2(6272), "", FeatureFlags.GetString2(6296), 2101);
            Table.Rows.Add(3, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6300), 1, 2, FeatureFlags.GetString2(6304), FeatureFlags.GetString2(6308), "", FeatureFlags.GetString2(6312), "", FeatureFlags.GetString2(6316), 1638);
            Table.Rows.Add(3, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6320), 1, 2, FeatureFlags.GetString2(6324), FeatureFlags.GetString2(6308), "", FeatureFlags.GetString2(6328), "", FeatureFlags.GetString2(6220), 2132);
            Table.Rows.Add(3, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6332), 1, 2, FeatureFlags.GetString2(6336), FeatureFlags.GetString2(6308), "", FeatureFlags.GetString2(6272), "", FeatureFlags.GetString2(6220), 1421);
            Table.Rows.Add(3, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6340), 1, 2, FeatureFlags.GetString2(6344), FeatureFlags.GetString2(6308), "", FeatureFlags.GetString2(6272), "", FeatureFlags.GetString2(6220), 1624);
            Table.Rows.Add(3, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6348), 1, 2, FeatureFlags.GetString2(6352), FeatureFlags.GetString2(6308), "", FeatureFlags.GetString2(6272), "", FeatureFlags.GetString2(6220), 1970);
            Table.Rows.Add(3, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6356), 1, 2, FeatureFlags.GetString2(6360), FeatureFlags.GetString2(6308), "", FeatureFlags.GetString2(6364), "", FeatureFlags.GetString2(6220), 1874);
            Table.Rows.Add(3, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6368), 1, 2, FeatureFlags.GetString2(6372), FeatureFlags.GetString2(24), "", FeatureFlags.GetString2(6272), "", FeatureFlags.GetString2(6220), 2094);
            Table.Rows.Add(3, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6376), 1, 2, FeatureFlags.GetString2(5936), FeatureFlags.GetString2(24), "", FeatureFlags.GetString2(6380), "", FeatureFlags.GetString2(6384), 2118);
            // The last built-in row reuses the sixth and eleventh values of an earlier row
            // (GetString2(6040) and GetString2(6044)), but its trailing integer is different.
            Table.Rows.Add(3, FeatureFlags.GetString2(5524), FeatureFlags.GetString2(6388), 1, 2, FeatureFlags.GetString2(6040), FeatureFlags.GetString2(24), "", FeatureFlags.GetString2(6232), "", FeatureFlags.GetString2(6044), 1925);
        }
    }
}
