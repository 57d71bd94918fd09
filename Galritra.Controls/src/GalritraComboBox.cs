/*
 * Paints a flat border over the native combo box after each WM_PAINT and supplies a cue text: on
 * Windows NT through the native cue banner message, elsewhere by drawing it itself. The border
 * colour comes from the hover flag kept by the mouse enter and leave overrides, or from focus.
 * Each appearance setter invalidates, so the change shows at the next paint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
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
        /// <summary>
        /// Sent by SetCueText so Windows shows the cue text itself while the box is empty.
        /// </summary>
        private const int CB_SETCUEBANNER = 0x1703;

        private Color _borderColor = Color.Gray;
        private Color _highLightColor = Color.DarkGray;
        private ButtonBorderStyle _borderStyle = ButtonBorderStyle.Solid;
        /// <summary>
        /// True between OnMouseEnter and OnMouseLeave; together with Focused it selects
        /// HighLightColor for the border.
        /// </summary>
        private bool _hover;
        private string _cueText = string.Empty;

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam);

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

        /// <summary>
        /// The grey hint shown while nothing is chosen or typed.
        /// </summary>
        public string CueText
        {
            get { return _cueText; }
        }

        public void SetCueText(string cueText)
        {
            // Null becomes empty so the Length check in WndProc can't fail.
            _cueText = cueText ?? string.Empty;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SendMessage(Handle, CB_SETCUEBANNER, IntPtr.Zero, _cueText);
            }
            Invalidate();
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
            // Native painting runs first; the cue text and border are drawn on top of it, so the
            // native paint can't cover them.
            base.WndProc(ref m);
            // Off Windows there is no cue banner message: the cue text is drawn here.
            if (m.Msg == WM_PAINT && Environment.OSVersion.Platform != PlatformID.Win32NT && Text.Length == 0 && !Focused && _cueText.Length > 0)
            {
                using (Graphics g = Graphics.FromHwnd(Handle))
                {
                    TextRenderer.DrawText(g, _cueText, Font, ClientRectangle, SystemColors.GrayText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                }
            }
            // Only the Flat style gets the custom border; other styles keep the native one.
            if (m.Msg == WM_PAINT && FlatStyle == FlatStyle.Flat)
            {
                using (Graphics g = Graphics.FromHwnd(Handle))
                {
                    // With the defaults, a control that is neither hovered nor focused gets a
                    // solid Gray border and turns DarkGray on hover.
                    ControlPaint.DrawBorder(g, ClientRectangle, _hover || Focused ? _highLightColor : _borderColor, _borderStyle);
                }
            }
        }
    }
}
