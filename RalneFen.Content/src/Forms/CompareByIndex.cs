/*
 * Compares ListView items by their index in the given list view, so a sort using it keeps the
 * current item order.
 */
using System.Collections;
using System.Windows.Forms;

namespace RalneFen.Content.Forms {
    class CompareByIndex : IComparer {
        ListView _listView;
        public CompareByIndex(System.Windows.Forms.ListView listView) {
            _listView = listView;
        }
        public int Compare(object x, object y) {
            int point1 = _listView.Items.IndexOf((ListViewItem)x);
            int point2 = _listView.Items.IndexOf((ListViewItem)y);
            // An item not in the list has index -1 and so sorts first.
            return point1 - point2;
        }
    }
}
