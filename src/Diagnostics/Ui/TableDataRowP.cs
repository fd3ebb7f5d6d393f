using Sessions2;

namespace Diagnostics.Ui
{
    /// <summary>
    /// A grid row that shows one entry.
    /// </summary>
    public class TableDataRowP
    {
        private CommandEntry dataItem;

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
