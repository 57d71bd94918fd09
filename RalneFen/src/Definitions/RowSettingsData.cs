/*
 * Layout settings for one row: top and left margins and whether the row is centered.
 */
using System;

namespace RalneFen.Definitions
{
    [Serializable]
    public class RowSettingsData
    {
        public int TopMargin { get; set; }
        public int LeftMargin { get; set; }
        public bool Centered { get; set; }

        public RowSettingsData()
        {
        }

        public RowSettingsData(int topMargin, int leftMargin, bool centered)
        {
            this.TopMargin = topMargin;
            this.LeftMargin = leftMargin;
            this.Centered = centered;
        }
    }
}
