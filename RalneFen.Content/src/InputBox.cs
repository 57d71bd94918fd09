/*
 * Builds a fixed-size modal prompt in code: a label, the text box behind Value, and OK and Cancel
 * buttons.
 */
using System.Windows.Forms;

namespace RalneFen.Content
{
    /// <summary>Asks for one line of text: a prompt, a caption, and the text (Value) typed.</summary>
    internal class InputBox : Form
    {
        private readonly TextBox m_value = new TextBox { Left = 12, Top = 36, Width = 296 };

        public string Value
        {
            get { return m_value.Text; }
            // Value reads and writes the text box directly, so setting it before showing prefills
            // the box.
            set { m_value.Text = value; }
        }

        public InputBox(string prompt, string caption)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 100);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 152, Top = 66 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 233, Top = 66 };
            Controls.AddRange(new Control[] { new Label { Text = prompt, Left = 12, Top = 12, Width = 296 }, m_value, ok, cancel });
            // Enter and Escape press OK and Cancel. Their DialogResult closes the dialog and is
            // what ShowDialog returns.
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
