using Protocol2;

namespace Diagnostics.Ui
{
    /// <summary>
    /// A grid row that shows one fault code.
    /// </summary>
    public class TableDataRowE
    {
        private Reading dataItem;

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
