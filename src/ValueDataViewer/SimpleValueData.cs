using System;
using App.Messages;
using Diagnostics.Ui;
using Resources2;

namespace ValueDataViewer
{
    /// <summary>
    /// One numbered text, a row of the value list. The value list and the main window's list of
    /// value texts bind its number and text by their columns' DataPropertyName markers
    /// (marker-forms.tsv gives both text columns one marker), so it offers them under those.
    /// </summary>
    public class SimpleValueData
    {
        public int Key { get; private set; }
        public string Value { get; private set; }

        static SimpleValueData()
        {
            MarkerColumns.Register(
                new MarkerColumns.Column<SimpleValueData>(FeatureFlags.GetString2(67404), typeof(int), row => row.Key),
                new MarkerColumns.Column<SimpleValueData>(StringTable.GetString(160757), typeof(string), row => row.Value));
        }

        public SimpleValueData(int key, string value)
        {
            this.Key = key;
            this.Value = value;
        }
    }
}
