using System;
using App.Messages;
using Sessions2;

namespace Diagnostics.Ui
{
    /// <summary>
    /// A grid row that shows one entry. The grids bind its check, name and value columns by the
    /// DataPropertyName markers of GridOne's columns (marker-forms.tsv gives the other grids' ids
    /// the same), so the row offers its members under those markers.
    /// </summary>
    public class TableDataRowP
    {
        private CommandEntry dataItem;

        static TableDataRowP()
        {
            MarkerColumns.Register(
                new MarkerColumns.Column<TableDataRowP>(StringTable.GetString(138440), typeof(bool), row => row.Selected, (row, value) => row.Selected = (bool)value),
                new MarkerColumns.Column<TableDataRowP>(StringTable.GetString(138497), typeof(string), row => row.dataItem.Name),
                new MarkerColumns.Column<TableDataRowP>(StringTable.GetString(138534), typeof(string), row => row.dataItem.GetValue()));
        }

        public TableDataRowP(CommandEntry dataItem)
        {
            this.dataItem = dataItem;
        }

        /// <summary>
        /// The entry's selection, shown in the row's check column.
        /// </summary>
        public bool Selected
        {
            get { return this.dataItem.IsSelected; }
            set { this.dataItem.IsSelected = value; }
        }

        public CommandEntry getDataItem()
        {
            return this.dataItem;
        }
    }
}
