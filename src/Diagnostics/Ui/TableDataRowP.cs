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

        public CommandEntry getDataItem()
        {
            return this.dataItem;
        }
    }
}
