using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Preferences;
using Resources2;

namespace Localization
{
    /// <summary>
    /// Translation tables read from language files under the base path: one file per language,
    /// named as the language, holding "key=text" lines (UTF-8). No language files are shipped,
    /// so every lookup gives its key or default back until one is found.
    /// </summary>
    public static class LocalizedTextLoader
    {
        public static string defaultKey = "";

        public static string defaultTag = "";

        private static Dictionary<string, string> textTable = new Dictionary<string, string>();

        private static List<string> fileIndexes = new List<string>();

        public static void LoadTextTable(string language)
        {
            Dictionary<string, string> table = new Dictionary<string, string>();
            try
            {
                string path = AppSettings.BasePath() + FeatureFlags.GetString2(5200) + language;
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                    {
                        int separator = line.IndexOf('=');
                        if (separator > 0)
                        {
                            table[line.Substring(0, separator)] = line.Substring(separator + 1);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            textTable = table;
        }

        /// <summary>
        /// Loads the primary language's table on a background thread. The secondary language
        /// names the database texts, which ItemDatabase reads through GetSecondaryKeys.
        /// </summary>
        public static void LoadAsync(string primaryLanguage, string secondaryLanguage)
        {
            new Thread(() => LoadTextTable(primaryLanguage)) { IsBackground = true }.Start();
        }

        public static string GetTextTableValue(string key)
        {
            return GetTextOrDefault(key, key);
        }

        public static string GetTextOrDefault(string key, string defaultText)
        {
            string text;
            if (key != null && textTable.TryGetValue(key, out text))
            {
                return text;
            }
            return defaultText;
        }

        public static string GetCodedText(int textId, string defaultText)
        {
            return GetTextOrDefault(textId.ToString(), defaultText);
        }

        /// <summary>
        /// The languages the database texts come in; the first is the default (the settings'
        /// default language).
        /// </summary>
        public static string[] GetSecondaryKeys()
        {
            return new string[] { FeatureFlags.GetString2(68124) };
        }

        public static bool MatchText(string text, string expected, bool ignoreCase)
        {
            return string.Equals(text, expected, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        public static string SelectByMode(string text, string fallback)
        {
            return string.IsNullOrEmpty(text) ? fallback : text;
        }

        /// <summary>
        /// Notes the names of the files under the base path for FindMatchingText.
        /// </summary>
        public static void LoadFileIndexes()
        {
            fileIndexes.Clear();
            try
            {
                fileIndexes.AddRange(Directory.GetFiles(Path.GetFullPath(AppSettings.BasePath() + FeatureFlags.GetString2(5200) + ".")));
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// The first noted file name that starts with the prefix and holds the key, or "".
        /// </summary>
        public static string FindMatchingText(string prefix, string key)
        {
            foreach (string name in fileIndexes)
            {
                if (Path.GetFileName(name).StartsWith(prefix) && name.Contains(key))
                {
                    return name;
                }
            }
            return "";
        }
    }
}
