/*
 * One serializable page of a book, with a title, title block name and id, and an ordered array of
 * rows that starts empty.
 */
using System;

namespace RalneFen.Definitions
{
    [Serializable]
    public class Page
    {
        public string Title { get; set; }
        public string TitleBlock { get; set; }
        public int TitleBlockId { get; set; }

        public RowData[] Rows { get; set; }

        public Page()
        {
            this.Rows = new RowData[] { };
        }

        /// <summary>
        /// Returns null when no title has been set.
        /// </summary>
        public override string ToString()
        {
            return this.Title;
        }
    }
}
