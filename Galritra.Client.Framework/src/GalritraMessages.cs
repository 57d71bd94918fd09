/*
 * The dialog is fully built and shown modally inside the constructor, so `new
 * GalritraMessages(...)` blocks until the user answers, and the caller only reads DialogResult
 * from the returned instance.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Galritra.Client.Framework
{
    /// <summary>
    /// The update question: shows the message with a link to the release notes and Yes/No buttons;
    /// the answer is in DialogResult once the constructor returns.
    /// </summary>
    public class GalritraMessages : Form
    {
        public GalritraMessages(ClientApplication application, IWin32Window owner, string title, string message, string releaseNotesUrl)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // CenterParent needs an owner, so without one the dialog is centred on the screen
            // instead.
            StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(420, 160);

            var label = new Label { Text = message, Location = new Point(12, 12), Size = new Size(396, 80) };
            Controls.Add(label);

            // The link is added only for a non-empty URL; clicking it hands the URL to
            // Process.Start.
            if (!string.IsNullOrEmpty(releaseNotesUrl))
            {
                var link = new LinkLabel { Text = "Release notes", Location = new Point(12, 96), AutoSize = true };
                link.LinkClicked += (s, e) => Process.Start(releaseNotesUrl);
                Controls.Add(link);
            }

            // Buttons with a DialogResult close the modal dialog with that value; Accept/Cancel
            // map Enter to Yes and Esc to No.
            var yes = new Button { Text = "Yes", DialogResult = DialogResult.Yes, Location = new Point(252, 124) };
            var no = new Button { Text = "No", DialogResult = DialogResult.No, Location = new Point(333, 124) };
            Controls.Add(yes);
            Controls.Add(no);
            AcceptButton = yes;
            CancelButton = no;

            // ShowDialog must come last, after every control is added, because nothing after it
            // runs until the dialog has closed.
            ShowDialog(owner);
        }
    }
}
