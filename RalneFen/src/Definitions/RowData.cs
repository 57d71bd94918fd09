/*
 * One row on a page: its layout settings and the items placed in it, in order.
 */
using System;
using System.Linq;

namespace RalneFen.Definitions
{
    [Serializable]
    public class RowData
    {
        public RowSettingsData RowSettings { get; set; }
        public DragItemData[] Items { get; set; }

        /// <summary>
        /// Leaves `Items` null, and `ToString` then throws, so `Items` must be set before it is
        /// called.
        /// </summary>
        public RowData() { }

        public RowData(RowSettingsData rowSettings, params DragItemData[] items)
        {
            this.RowSettings = rowSettings;
            this.Items = items;
        }

        public override string ToString()
        {
            // Counts the entries equal by value to `DragItemData.NullValue`. When every entry
            // matches, including an empty array (0 == 0), the result is "empty value". Otherwise
            // the same count is printed; for example, 3 items with 1 placeholder give "contains 1
            // items".
            var count = this.Items.Where(i => i == DragItemData.NullValue).Count();
            return count == this.Items.Length ? "empty value" : string.Format("contains {0} items", count);
        }
    }
}
