/*
 * Groups a layout name with two id-to-name maps, one for views and one for sheets. Both maps start
 * empty.
 */
using System.Collections.Generic;

namespace RalneFen.Definitions
{
    public class ViewData
    {
        public string LayoutName { get; set; }
        public Dictionary<int, string> ViewIDs { get; set; }
        public Dictionary<int, string> SheetIDs { get; set; }

        public ViewData()
        {
            LayoutName = null;
            ViewIDs = new Dictionary<int, string>();
            SheetIDs = new Dictionary<int, string>();
        }
    }
}
