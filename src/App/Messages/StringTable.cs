using System;
using System.Collections.Generic;
using System.IO;

namespace App.Messages
{
    /// <summary>
    /// The program's hidden message texts: GetString gives the marker "#" + id for every id, or the
    /// marker form that marker-forms.tsv beside the program lists for it (S ids here, G ids for
    /// Resources2.FeatureFlags).
    /// </summary>
    public static class StringTable
    {
        private static Dictionary<string, string> markerForms;

        public static string GetString(int id)
        {
            return GetMarker("S", id);
        }

        internal static string GetMarker(string kind, int id)
        {
            if (markerForms == null)
            {
                Dictionary<string, string> loaded = new Dictionary<string, string>();
                foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "marker-forms.tsv")))
                {
                    string[] parts = line.Split('\t');
                    loaded[parts[0]] = parts[1];
                }
                markerForms = loaded;
            }
            string marker;
            return markerForms.TryGetValue(kind + id, out marker) ? marker : "#" + id;
        }
    }
}
