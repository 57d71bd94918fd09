/*
 * A small dialog that shows a message with either an OK button or No and Yes buttons, and
 * optionally a link that passes the stored type, version and manu to Updater.ShowReleaseNotes. One
 * of the three public Set methods must be called before it is shown. Each of them goes through
 * SetMessage, which stores the link values and clears the old buttons, and then adds its own
 * buttons.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RalneFen.UI
{
    /// <summary>
    /// The update message: a text with OK or Yes/No, and for a version a link to its release notes.
    /// </summary>
    public class frmMessageBox : Form
    {
        private readonly Label m_message = new Label { Dock = DockStyle.Fill, Padding = new Padding(10) };
        private readonly LinkLabel m_releaseNotes = new LinkLabel { Dock = DockStyle.Bottom, Height = 24, Padding = new Padding(10, 0, 0, 0), Visible = false };
        private readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
        private string m_type;
        private string m_version;
        private string m_manu;

        public frmMessageBox()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(420, 180);
            m_releaseNotes.Text = "Release notes";
            // The handler reads the fields only when the link is clicked, so it uses the values of
            // the latest Set call rather than those present at construction.
            m_releaseNotes.LinkClicked += (sender, e) => Updater.ShowReleaseNotes(m_type, m_version, m_manu);
            // WinForms docks the last added control first, so the buttons take the very bottom,
            // the link sits above them and the message fills what is left.
            Controls.Add(m_message);
            Controls.Add(m_releaseNotes);
            Controls.Add(m_buttons);
        }

        public void SetYesNoWithReleaseMessageBox(string message, string title, string type, string version, string manu)
        {
            SetMessage(message, title, type, version, manu);
            // The panel flows right to left, so No, which is added first, ends up rightmost with
            // Yes on its left.
            AddButton("No", DialogResult.No);
            AddButton("Yes", DialogResult.Yes);
        }

        public void SetOKWithReleaseMessageBox(string message, string title, string type, string version, string manu)
        {
            SetMessage(message, title, type, version, manu);
            AddButton("OK", DialogResult.OK);
        }

        public void SetOKMessageBox(string message, string title)
        {
            SetMessage(message, title, null, null, null);
            AddButton("OK", DialogResult.OK);
        }

        private void SetMessage(string message, string title, string type, string version, string manu)
        {
            m_message.Text = message;
            Text = title;
            m_type = type;
            m_version = version;
            m_manu = manu;
            m_releaseNotes.Visible = !string.IsNullOrEmpty(version);
            m_buttons.Controls.Clear();
        }

        private void AddButton(string text, DialogResult result)
        {
            Button button = new Button { Text = text, DialogResult = result };
            m_buttons.Controls.Add(button);
            // Enter presses Yes or OK, because No is never made the accept button.
            if (result != DialogResult.No)
            {
                AcceptButton = button;
            }
        }
    }
}
