using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using Preferences;
using Resources2;

namespace EcuDiagnostics.Support
{
    /// <summary>
    /// Conversions and small helpers shared by the sessions, the forms and the loaders.
    /// </summary>
    public static class EcuScanUtilities
    {
        /// <summary>
        /// Command-line words the start compares its argument with. Their texts are hidden
        /// strings that no id in the code names, so they stay unset.
        /// </summary>
        public static string AppTitle;

        public static string DefaultLabel;

        public static string DefaultValue;

        private static string fileHash = "";

        /// <summary>
        /// Two upper-case hex digits per byte, bytes separated by one space, as adapters take them.
        /// </summary>
        public static string BytesToHex(byte[] bytes)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                if (i > 0)
                {
                    text.Append(' ');
                }
                text.Append(bytes[i].ToString("X2"));
            }
            return text.ToString();
        }

        public static string ByteToHex(byte value)
        {
            return value.ToString("X2");
        }

        /// <summary>
        /// Takes the hex digits of the text in pairs and skips everything else (spaces, line ends,
        /// prompts, the '#' of a marker), so a text with no hex digits gives no bytes. A last
        /// unpaired digit is dropped.
        /// </summary>
        public static byte[] HexToBytes(string text)
        {
            List<byte> bytes = new List<byte>();
            int high = -1;
            foreach (char c in text)
            {
                int digit = Uri.IsHexDigit(c) ? Uri.FromHex(c) : -1;
                if (digit < 0)
                {
                    continue;
                }
                if (high < 0)
                {
                    high = digit;
                }
                else
                {
                    bytes.Add((byte)(high * 16 + digit));
                    high = -1;
                }
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// One frame per group; groups are parted by any character that is neither a hex digit nor
        /// white space.
        /// </summary>
        public static byte[][] ParseHexByteGroups(string text)
        {
            List<byte[]> groups = new List<byte[]>();
            StringBuilder group = new StringBuilder();
            foreach (char c in text + ",")
            {
                if (Uri.IsHexDigit(c) || char.IsWhiteSpace(c))
                {
                    group.Append(c);
                }
                else
                {
                    if (HexToBytes(group.ToString()).Length > 0)
                    {
                        groups.Add(HexToBytes(group.ToString()));
                    }
                    group.Length = 0;
                }
            }
            return groups.ToArray();
        }

        public static int ToIntOrZero(object value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static string ToStringOrEmpty(object value)
        {
            return ToStringOrDefault(value, "");
        }

        public static string ToStringOrDefault(object value, string defaultValue)
        {
            if (value == null)
            {
                return defaultValue;
            }
            return value.ToString();
        }

        /// <summary>
        /// Records of a decoded text field are parted by ';', short records by ','.
        /// </summary>
        public static string[] SplitDecodedRecords(string text)
        {
            return text.Split(';');
        }

        public static string[] SplitShortRecords(string text)
        {
            return text.Split(',');
        }

        /// <summary>
        /// True when the text starts with the pattern, where '?' in the pattern stands for any
        /// one character.
        /// </summary>
        public static bool MatchesWithWildcards(string text, string pattern)
        {
            if (text.Length < pattern.Length)
            {
                return false;
            }
            for (int i = 0; i < pattern.Length; i++)
            {
                if (pattern[i] != '?' && pattern[i] != text[i])
                {
                    return false;
                }
            }
            return true;
        }

        public static string DescribeFont(Font font)
        {
            return font.Name + " " + font.SizeInPoints.ToString() + " " + font.Style.ToString();
        }

        /// <summary>
        /// The component data files under the base path: each name is what lies between
        /// BasePath() + GetString2(5512) and the GetString2(5516) extension, in ordinal order.
        /// </summary>
        public static string[] GetComponentFileNames()
        {
            string full = Path.GetFullPath(AppSettings.BasePath() + FeatureFlags.GetString2(5512) + "x");
            string start = full.Substring(0, full.Length - 1);
            string extension = FeatureFlags.GetString2(5516);
            List<string> names = new List<string>();
            if (Directory.Exists(Path.GetDirectoryName(full)))
            {
                foreach (string file in Directory.GetFiles(Path.GetDirectoryName(full)))
                {
                    if (file.StartsWith(start) && file.EndsWith(extension) && file.Length > start.Length + extension.Length)
                    {
                        names.Add(file.Substring(start.Length, file.Length - start.Length - extension.Length));
                    }
                }
            }
            names.Sort(StringComparer.Ordinal);
            return names.ToArray();
        }

        /// <summary>
        /// MD5 of the text's ASCII bytes, as BytesToHex gives it.
        /// </summary>
        public static string HashAsciiText(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BytesToHex(md5.ComputeHash(Encoding.ASCII.GetBytes(text)));
            }
        }

        /// <summary>
        /// RC4 over the data in place; the same call decrypts.
        /// </summary>
        public static void ApplyRc4Cipher(ref byte[] data, byte[] key)
        {
            byte[] s = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                s[i] = (byte)i;
            }
            int j = 0;
            for (int i = 0; i < 256; i++)
            {
                j = (j + s[i] + key[i % key.Length]) & 255;
                byte swap = s[i];
                s[i] = s[j];
                s[j] = swap;
            }
            int x = 0;
            int y = 0;
            for (int k = 0; k < data.Length; k++)
            {
                x = (x + 1) & 255;
                y = (y + s[x]) & 255;
                byte swap = s[x];
                s[x] = s[y];
                s[y] = swap;
                data[k] ^= s[(s[x] + s[y]) & 255];
            }
        }

        public static string GetProcessModuleName()
        {
            return Process.GetCurrentProcess().MainModule.ModuleName;
        }

        /// <summary>
        /// A hex id of this machine from its name and the user's name, for when WMI gives none.
        /// </summary>
        public static string GetFallbackMachineId()
        {
            return HashAsciiText(Environment.MachineName + Environment.UserName);
        }

        /// <summary>
        /// A hex id of this machine from its processor id (WMI); Mono has no WMI, so the fallback
        /// id is taken there.
        /// </summary>
        public static string PrepareSessionToken()
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor"))
                {
                    foreach (ManagementBaseObject item in searcher.Get())
                    {
                        return HashAsciiText(ToStringOrEmpty(item["ProcessorId"]));
                    }
                }
            }
            catch (Exception)
            {
            }
            return GetFallbackMachineId();
        }

        /// <summary>
        /// Hash of the program file, taken once at the start.
        /// </summary>
        public static void ComputeFileHashes()
        {
            try
            {
                using (MD5 md5 = MD5.Create())
                {
                    fileHash = BytesToHex(md5.ComputeHash(File.ReadAllBytes(Process.GetCurrentProcess().MainModule.FileName)));
                }
            }
            catch (Exception)
            {
                fileHash = "";
            }
        }

        /// <summary>
        /// The counters of AppSettings.Indices are intact while each holds its own index.
        /// </summary>
        public static bool CheckIntegrityCounters()
        {
            for (int i = 0; i < AppSettings.Indices.Length; i++)
            {
                if (AppSettings.Indices[i] != i)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// No activation algorithm is known (DESIGN, Licence), so the code is salted with a new
        /// Guid on every call: no stored code or file block ever matches it, and no key passes.
        /// </summary>
        public static string BuildActivationCode(string token, string registrationCode)
        {
            return HashAsciiText(token + registrationCode + Guid.NewGuid().ToString());
        }

        public static string BuildSessionKey(string token, string registrationCode)
        {
            return HashAsciiText(registrationCode + token + Guid.NewGuid().ToString());
        }

        /// <summary>
        /// The text of a licence file under the base path, or "" when there is none.
        /// </summary>
        public static string ResolveBlockFromFile(string fileName, string activationCode)
        {
            string path = AppSettings.BasePath() + fileName;
            if (!File.Exists(path))
            {
                return "";
            }
            return File.ReadAllText(path);
        }

        /// <summary>
        /// Nothing is ever found valid (DESIGN, Licence), so the state SyncTraceState left stays.
        /// </summary>
        public static void ValidateLicenseState()
        {
        }

        /// <summary>
        /// No key algorithm is known (DESIGN, Licence): no key is made.
        /// </summary>
        public static void GenerateRandomKey()
        {
        }

        /// <summary>
        /// The maker's update server cannot be reached: a stand-in that finds no update.
        /// </summary>
        public static bool IsUpdateAvailable()
        {
            return false;
        }

        /// <summary>
        /// One grid row per entry, in the list's order.
        /// </summary>
        public static List<Diagnostics.Ui.TableDataRowP> ToTableRowsP(List<Sessions2.CommandEntry> entries)
        {
            return entries.ConvertAll(entry => new Diagnostics.Ui.TableDataRowP(entry));
        }

        public static List<Diagnostics.Ui.TableDataRowE> ToTableRowsE(List<Protocol2.Reading> readings)
        {
            return readings.ConvertAll(reading => new Diagnostics.Ui.TableDataRowE(reading));
        }
    }
}
