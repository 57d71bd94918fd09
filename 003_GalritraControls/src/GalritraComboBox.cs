using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Galritra.Controls
{
    /// <summary>
    /// A ComboBox with a flat border of its own colour; the border takes HighLightColor while the
    /// mouse is over the control or it has the focus.
    /// </summary>
    public class GalritraComboBox : ComboBox
    {
        private const int WM_PAINT = 0x000F;

        private Color _borderColor = Color.Gray;
        private Color _highLightColor = Color.DarkGray;
        private ButtonBorderStyle _borderStyle = ButtonBorderStyle.Solid;
        private bool _hover;

        [Category("Appearance")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; Invalidate(); }
        }

        [Category("Appearance")]
        public Color HighLightColor
        {
            get { return _highLightColor; }
            set { _highLightColor = value; Invalidate(); }
        }

        [Category("Appearance")]
        public ButtonBorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; Invalidate(); }
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            _hover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            _hover = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && FlatStyle == FlatStyle.Flat)
            {
                using (Graphics g = Graphics.FromHwnd(Handle))
                {
                    ControlPaint.DrawBorder(g, ClientRectangle, _hover || Focused ? _highLightColor : _borderColor, _borderStyle);
                }
            }
        }
    }
}
