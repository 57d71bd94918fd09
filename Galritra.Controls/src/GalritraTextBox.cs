/*
 * A TextBox that paints its own border over the standard drawing and shows a hint text while it is
 * empty. Each paint message is first handled by the base control, and then the border and, when
 * needed, the hint are drawn on top. Changing the border colour or style invalidates the control,
 * so the next paint uses the new value. On Windows NT the hint is passed to the native control as
 * a cue banner; on other platforms WndProc draws it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Galritra.Controls
{
    /// <summary>
    /// A TextBox with a border of its own colour and style, and a cue text shown while it is empty.
    /// </summary>
    public class GalritraTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;
        private const int EM_SETCUEBANNER = 0x1501;

        private Color _borderColor = Color.Gray;
        private ButtonBorderStyle _buttonBorderStyle = ButtonBorderStyle.Solid;
        /// <summary>
        /// SetCueText turns null into an empty string, so WndProc can read its Length without a
        /// null check.
        /// </summary>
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
        public ButtonBorderStyle ButtonBorderStyle
        {
            get { return _buttonBorderStyle; }
            set { _buttonBorderStyle = value; Invalidate(); }
        }

        /// <summary>
        /// The grey hint shown while the box is empty.
        /// </summary>
        public string CueText
        {
            // The property has no setter, so every change goes through SetCueText, which also
            // updates the native banner.
            get { return _cueText; }
        }

        public void SetCueText(string cueText)
        {
            _cueText = cueText ?? string.Empty;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // Reading Handle creates the native window if it does not exist yet.
                SendMessage(Handle, EM_SETCUEBANNER, IntPtr.Zero, _cueText);
            }
            Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT)
            {
                using (Graphics g = Graphics.FromHwnd(Handle))
                {
                    // Off Windows there is no cue banner message: the cue text is drawn here.
                    if (Environment.OSVersion.Platform != PlatformID.Win32NT && TextLength == 0 && !Focused && _cueText.Length > 0)
                    {
                        TextRenderer.DrawText(g, _cueText, Font, ClientRectangle, SystemColors.GrayText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                    }
                    // The border is drawn only for FixedSingle; with any other BorderStyle,
                    // BorderColor and ButtonBorderStyle have no visible effect.
                    if (BorderStyle == BorderStyle.FixedSingle)
                    {
                        ControlPaint.DrawBorder(g, ClientRectangle, _borderColor, _buttonBorderStyle);
                    }
                }
            }
        }
    }
}
