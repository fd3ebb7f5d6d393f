/*
 * Builds a six-column DataTable of records read from component data files. Each file holds a run
 * of entries, and each entry starts with a 14-byte scrambled header that, once unmixed, gives the
 * byte lengths of six fields. Those fields are read, passed through Cipher, and added as one row.
 * InitializeColumns sets the key that DecodeText uses and creates the table, so it must run before
 * rows are loaded. Passing an expected name lets LoadFiles mark entries with a different name as
 * restricted when their fields are decrypted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using App.Diagnostics2;
using EcuDiagnostics.Support;
using Preferences;
using Resources2;
using Security2;

namespace App.Items
{
    public partial class DataRecordLoader
    {
        /// <summary>
        /// Four string columns are followed by two int columns, and LoadFiles adds row values in
        /// this same order.
        /// </summary>
        public System.Data.DataTable Records;
        /// <summary>
        /// Repeating key for DecodeText, replaced in InitializeColumns unless flag 1724 is enabled.
        /// </summary>
        private byte[] xorKey;
        public DataRecordLoader()
        {
            xorKey = new byte[] { 0, 0, 0, 0, 0, 0 };
            // The table must exist before rows are added, whether by PopulateItemRows or by
            // LoadFiles.
            InitializeColumns();
            PopulateItemRows();
        }
        public DataRecordLoader(string expectedName)
        {
            xorKey = new byte[] { 0, 0, 0, 0, 0, 0 };
            InitializeColumns();
            LoadFiles(expectedName);
        }
        private void InitializeColumns()
        {
            if (FeatureFlags.IsEnabled(1724))
            {
            }
            else
            {
                // The constructors set a six-byte array, so this check passes and the key becomes
                // TraceLogger.Seed.
                if (xorKey.Length < 512)
                {
                    xorKey = TraceLogger.Seed;
                }
                Records = new System.Data.DataTable();
                Records.Columns.Add(FeatureFlags.GetString2(5456), typeof(string));
                Records.Columns.Add(FeatureFlags.GetString2(6392), typeof(string));
                Records.Columns.Add(FeatureFlags.GetString2(6396), typeof(string));
                Records.Columns.Add(FeatureFlags.GetString2(5492), typeof(string));
                Records.Columns.Add(FeatureFlags.GetString2(5496), typeof(int));
                Records.Columns.Add(FeatureFlags.GetString2(5500), typeof(int));
            }
        }
        /// <summary>
        /// Changes the caller's array in place before reading from it, so the bytes passed in are
        /// no longer the raw file data afterwards.
        /// </summary>
        private string DecodeText(byte[] data)
        {
            if (FeatureFlags.IsEnabled(1728))
            {
            }
            else
            {
                int keyIndex = 0;
                for (int i = 0; i < data.Length; i++)
                {
                    // The key index wraps at the key's length, so with a six-byte key, data[6] is
                    // XORed with key[0] again.
                    data[i] ^= xorKey[keyIndex];
                    keyIndex++;
                    if (keyIndex >= xorKey.Length)
                    {
                        keyIndex = 0;
                    }
                }
            }
            List<byte> result = new List<byte>();
            // After the XOR, data[0] sets the start, and each byte from there on is an index to a
            // byte pair. For example, if data[0] is 3, reading starts at position 5, and if
            // data[5] is 7, data[8] and data[9] become one character.
            for (int position = data[0] + 2; position < data.Length; position++)
            {
                result.Add(data[data[position] + 1]);
                result.Add(data[data[position] + 2]);
            }
            // Each byte pair is read as one UTF-16 little-endian code unit.
            return System.Text.Encoding.Unicode.GetString(result.ToArray());
        }
        private void LoadFiles(string expectedName)
        {
            if (FeatureFlags.IsEnabled(1732))
            {
            }
            else
            {
                // Counts file names that start with the first prefix. The count rises before the
                // checks below, so a matching file is judged by the count it has just raised.
                int markerCount = 0;
                for (int fileIndex = 0; fileIndex < EcuScanUtilities.GetComponentFileNames().Length; fileIndex++)
                {
                    if (EcuScanUtilities.GetComponentFileNames()[fileIndex].StartsWith(FeatureFlags.GetString2(5504)))
                    {
                        markerCount += 1;
                    }
                    if (markerCount != 3)
                    {
                        if (markerCount != 2 || markerCount > 3)
                        {
                            // Together with the two checks above, a file is read only when the
                            // count is 0 or above 3 and its name does not start with the second
                            // prefix.
                            if ((markerCount != 1 && !EcuScanUtilities.GetComponentFileNames()[fileIndex].StartsWith(FeatureFlags.GetString2(5508))))
                            {
                                FileStream stream = new FileStream(AppSettings.BasePath() + FeatureFlags.GetString2(5512) + EcuScanUtilities.GetComponentFileNames()[fileIndex] + FeatureFlags.GetString2(5516), FileMode.Open, FileAccess.Read);
                                byte[] header = new byte[14];
                                // Each pass through this loop reads one complete entry: the
                                // header, then six fields in a fixed order.
                                while (stream.Position < stream.Length)
                                {
                                    stream.Read(header, 0, header.Length);
                                    // These XORs must run in this exact order, because later steps
                                    // read bytes that earlier steps have already changed. For
                                    // example, header[9] is changed before header[8] uses it.
                                    header[13] ^= header[9];
                                    header[12] ^= header[1];
                                    header[2] ^= header[3];
                                    header[9] ^= header[3];
                                    header[7] ^= header[2];
                                    header[6] ^= header[2];
                                    header[11] ^= header[0];
                                    header[4] ^= header[1];
                                    header[11] ^= header[10];
                                    header[8] ^= header[9];
                                    header[5] ^= header[8];
                                    header[3] ^= header[1];
                                    header[3] ^= header[0];
                                    // Each length is a low byte plus 256 times a high byte. For
                                    // example, header[3] = 16 and header[2] = 1 give 272.
                                    int nameLength = header[3] + 256 * header[2];
                                    int titleLength = header[6] + 256 * header[10];
                                    int firstTextLength = header[1] + 256 * header[7];
                                    int secondTextLength = header[11] + 256 * header[5];
                                    int firstNumberLength = header[9] + 256 * header[4];
                                    int secondNumberLength = header[13] + 256 * header[12];
                                    byte[] nameBytes = new byte[nameLength];
                                    byte[] titleBytes = new byte[titleLength];
                                    byte[] firstTextBytes = new byte[firstTextLength];
                                    byte[] secondTextBytes = new byte[secondTextLength];
                                    byte[] firstNumberBytes = new byte[firstNumberLength];
                                    byte[] secondNumberBytes = new byte[secondNumberLength];
                                    stream.Read(nameBytes, 0, nameBytes.Length);
                                    // The name is decrypted before the other fields, because the
                                    // restricted check below depends on it.
                                    nameBytes = Cipher.DecryptName(nameBytes);
                                    stream.Read(titleBytes, 0, titleBytes.Length);
                                    stream.Read(firstTextBytes, 0, firstTextBytes.Length);
                                    stream.Read(secondTextBytes, 0, secondTextBytes.Length);
                                    stream.Read(firstNumberBytes, 0, firstNumberBytes.Length);
                                    stream.Read(secondNumberBytes, 0, secondNumberBytes.Length);
                                    // An entry is restricted when its name matches neither the
                                    // expected name nor the fixed name.
                                    bool restricted = expectedName != System.Text.Encoding.Unicode.GetString(nameBytes) && System.Text.Encoding.Unicode.GetString(nameBytes) != FeatureFlags.GetString2(6400);
                                    titleBytes = Cipher.DecryptBlock(titleBytes, restricted);
                                    firstTextBytes = Cipher.DecryptBlock(firstTextBytes, restricted);
                                    secondTextBytes = Cipher.DecryptBlock(secondTextBytes, restricted);
                                    firstNumberBytes = Cipher.DecryptBlock(firstNumberBytes, restricted);
                                    secondNumberBytes = Cipher.DecryptBlock(secondNumberBytes, restricted);
                                    // An entry is added only when its title decrypts to a non-null
                                    // result.
                                    if (titleBytes != null)
                                    {
                                        // The text fields go through DecodeText, and the two
                                        // numeric fields go through ToIntOrZero.
                                        Records.Rows.Add(new object[]
                                        {
                                            System.Text.Encoding.Unicode.GetString(nameBytes),
                                            System.Text.Encoding.Unicode.GetString(titleBytes),
                                            DecodeText(firstTextBytes),
                                            DecodeText(secondTextBytes),
                                            EcuScanUtilities.ToIntOrZero(System.Text.Encoding.Unicode.GetString(firstNumberBytes)),
                                            EcuScanUtilities.ToIntOrZero(System.Text.Encoding.Unicode.GetString(secondNumberBytes))
                                        });
                                    }
                                }
                                // The stream is closed only after every entry in the file has been
                                // read.
                                stream.Close();
                            }
                        }
                    }
                }
            }
        }
    }
}
