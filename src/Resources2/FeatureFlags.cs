using System;
using System.Collections.Generic;
using System.IO;

namespace Resources2
{
    /// <summary>
    /// The program's hidden strings and switches. GetString2 gives the marker "#" + id (or its form in
    /// marker-forms.tsv) for every id outside DataLoader's three record loops: the texts themselves
    /// are not part of this source.
    /// </summary>
    public static class FeatureFlags
    {
        // The ids whose guarded code is the program's real path; every other id is off.
        private static readonly HashSet<int> enabledIds = new HashSet<int>
        {
            160, 184, 188, 536, 540, 552, 632, 640, 648, 652, 684, 688, 840, 848, 860, 872, 904, 936,
            1120, 1132, 1176, 1180, 1340, 1360, 1532, 1540, 1640, 1644, 1736, 1740, 1832, 1844, 1852,
            1856, 1860, 1876, 1920, 1924, 1932, 1940, 1956, 1960, 1976, 1980, 1984, 1988, 1992, 1996,
            2004, 2008, 2012, 2132, 2140, 2144, 2148, 2156, 2160, 2208, 2212, 2268, 2284, 2288, 2300,
            2304, 2388, 2400, 2404, 2452, 2468, 2472, 2532, 2536, 2540, 2544, 2600
        };

        // The sample vehicle database beside the program: one id<TAB>record line per filled id of
        // DataLoader's record loops. An id of those loops that the file does not hold is empty.
        private static Dictionary<int, string> records;

        public static string GetString2(int id)
        {
            if ((id >= 18780 && id <= 20856) || (id >= 20864 && id <= 49712) || (id >= 49720 && id <= 60996))
            {
                if (records == null)
                {
                    Dictionary<int, string> loaded = new Dictionary<int, string>();
                    foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-db.tsv")))
                    {
                        string[] parts = line.Split('\t');
                        loaded[int.Parse(parts[0])] = parts[1];
                    }
                    records = loaded;
                }
                string value;
                return records.TryGetValue(id, out value) ? value : "";
            }
            return App.Messages.StringTable.GetMarker("G", id);
        }

        public static bool IsEnabled(int id)
        {
            return enabledIds.Contains(id);
        }
    }
}
