// Stand-in for SQL Server's ExceptionMessageBox (Microsoft.SqlServer.MessageBox; not served by any registry):
// a plain WinForms dialog showing an exception's message, with only the members the parts call.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.SqlServer.MessageBox
{
    public enum ExceptionMessageBoxButtons
    {
        OK,
        Custom
    }

    public enum ExceptionMessageBoxSymbol
    {
        None,
        Error
    }

    public enum ExceptionMessageBoxDefaultButton
    {
        Button1
    }

    [Flags]
    public enum ExceptionMessageBoxOptions
    {
        None = 0
    }

    public class ExceptionMessageBox
    {
        private readonly Exception m_message;
        private readonly ExceptionMessageBoxButtons m_buttons;
        private readonly ExceptionMessageBoxSymbol m_symbol;
        private string m_buttonText = "OK";

        public ExceptionMessageBox(Exception exception, ExceptionMessageBoxButtons buttons, ExceptionMessageBoxSymbol symbol,
            ExceptionMessageBoxDefaultButton defaultButton, ExceptionMessageBoxOptions options)
        {
            m_message = exception;
            m_buttons = buttons;
            m_symbol = symbol;
        }

        public string Caption { get; set; }

        /// <summary>Sets the text of the single custom button (Buttons = Custom).</summary>
        public void SetButtonText(string button1Text)
        {
            m_buttonText = button1Text;
        }

        public DialogResult Show(IWin32Window owner)
        {
            using (Form form = new Form())
            {
                form.Text = Caption ?? "";
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
                form.ClientSize = new Size(420, 160);

                PictureBox symbol = new PictureBox { Location = new Point(12, 12), Size = new Size(32, 32) };
                if (m_symbol == ExceptionMessageBoxSymbol.Error)
                    symbol.Image = SystemIcons.Error.ToBitmap();
                // Only the top exception's Message is shown here, whereas the library's box also
                // lists the inner exceptions beneath it.
                TextBox text = new TextBox
                {
                    Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical,
                    Location = new Point(56, 12), Size = new Size(352, 100),
                    Text = m_message == null ? "" : m_message.Message
                };
                Button button = new Button
                {
                    Text = m_buttons == ExceptionMessageBoxButtons.Custom ? m_buttonText : "OK",
                    DialogResult = DialogResult.OK, Location = new Point(328, 124), Size = new Size(80, 26)
                };
                form.Controls.AddRange(new Control[] { symbol, text, button });
                form.AcceptButton = form.CancelButton = button;

                if (owner != null && owner.Handle != IntPtr.Zero)
                    return form.ShowDialog(owner);
                return form.ShowDialog();
            }
        }
    }
}
