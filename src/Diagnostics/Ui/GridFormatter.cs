using System.Collections.Generic;
using System.Linq;
using App.Charts;

namespace Diagnostics.Ui
{
    public static class GridFormatter
    {
        /// <summary>
        /// Orders by value, ascending; equal values keep their order.
        /// </summary>
        public static void Sort(List<IndexedValue> values)
        {
            List<IndexedValue> sorted = new List<IndexedValue>(values);
            sorted.Sort((a, b) => a.Value != b.Value ? a.Value.CompareTo(b.Value) : a.Index.CompareTo(b.Index));
            values.Clear();
            values.AddRange(sorted);
        }

        /// <summary>
        /// Orders the rows by their entry's name; equal names keep their order.
        /// </summary>
        public static void Sort(List<TableDataRowP> rows)
        {
            List<TableDataRowP> sorted = rows.OrderBy(row => row.getDataItem().Name).ToList();
            rows.Clear();
            rows.AddRange(sorted);
        }
    }
}
