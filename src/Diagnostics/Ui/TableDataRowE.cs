using System;
using App.Messages;
using Protocol2;

namespace Diagnostics.Ui
{
    /// <summary>
    /// A grid row that shows one fault code. checkGrid binds its columns by their DataPropertyName
    /// markers, so the row offers its fault's text, code, state and lamp text under those markers.
    /// </summary>
    public class TableDataRowE
    {
        private Reading dataItem;

        static TableDataRowE()
        {
            MarkerColumns.Register(
                new MarkerColumns.Column<TableDataRowE>(StringTable.GetString(138998), typeof(string), row => row.dataItem.Details),
                new MarkerColumns.Column<TableDataRowE>(StringTable.GetString(139087), typeof(string), row => row.dataItem.ToDisplayString()),
                new MarkerColumns.Column<TableDataRowE>(StringTable.GetString(139150), typeof(string), row => row.dataItem.StatusText),
                new MarkerColumns.Column<TableDataRowE>(StringTable.GetString(139179), typeof(string), row => row.dataItem.CountText));
        }

        public TableDataRowE(Reading dataItem)
        {
            this.dataItem = dataItem;
        }

        public Reading getDataItem()
        {
            return this.dataItem;
        }
    }
}
