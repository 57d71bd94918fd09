/*
 * Draws a drag insertion line over the list after each native paint, placed by the LineBefore and
 * LineAfter indexes; their setters invalidate so a new value shows at once.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Galritra.Controls
{
    /// <summary>
    /// A ListView that draws an insertion line while items are dragged: before the item at index
    /// LineBefore or after the item at LineAfter (-1: no line).
    /// </summary>
    public class GalritraListView : ListView
    {
        private const int WM_PAINT = 0x000F;

        private int _lineBefore = -1;
        private int _lineAfter = -1;

        public GalritraListView()
        {
            DoubleBuffered = true;
        }

        public int LineBefore
        {
            get { return _lineBefore; }
            set { _lineBefore = value; Invalidate(); }
        }

        public int LineAfter
        {
            get { return _lineAfter; }
            set { _lineAfter = value; Invalidate(); }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT)
            {
                DrawInsertionLine();
            }
        }

        private void DrawInsertionLine()
        {
            // LineBefore wins when both are set: before 2 and after 5 draws the line at the top of
            // item 2.
            int index = _lineBefore >= 0 ? _lineBefore : _lineAfter;
            // An index outside the items, for example after items were removed, draws nothing,
            // which keeps GetItemRect from getting a bad index.
            if (index < 0 || index >= Items.Count)
            {
                return;
            }
            Rectangle bounds = GetItemRect(index);
            int y = _lineBefore >= 0 ? bounds.Top : bounds.Bottom;
            // A 2-pixel line in ForeColor spans the item's width.
            using (Graphics g = CreateGraphics())
            using (Pen pen = new Pen(ForeColor, 2))
            {
                g.DrawLine(pen, bounds.Left, y, bounds.Right, y);
            }
        }
    }
}
