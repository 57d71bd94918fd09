/*
 * A dialog with a combo box for the standard and a text box for the search keys. Its OK and Cancel
 * buttons set DialogResult, so ShowDialog returns the one that was pressed. The caller sets
 * StandardName and SearchKeys before showing it and reads them back afterwards.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using RalneFen.General.Resources;

namespace RalneFen.UserContent
{
    /// <summary>
    /// Edits the user's search keys of a library item and its standard (one of the known standards, or a
    /// new one typed in).
    /// </summary>
    public class frmEditKeys : Form
    {
        private readonly ComboBox cmbStandard = new ComboBox();
        private readonly TextBox tbSearchKeys = new TextBox();

        public frmEditKeys(IList<string> standards)
        {
            Text = RalneFenResourceManager.GetResourceString("RalneFenCustomerLibrary");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(380, 160);
            // The DropDown style lets the user type a standard that is not in the list as well as
            // pick one from it.
            cmbStandard.DropDownStyle = ComboBoxStyle.DropDown;
            cmbStandard.SetBounds(8, 8, 364, 22);
            if (standards != null)
            {
                foreach (string standard in standards)
                {
                    cmbStandard.Items.Add(standard);
                }
            }

            // AcceptsReturn stays off, so Enter in this text box presses OK instead of adding a
            // line.
            tbSearchKeys.Multiline = true;
            tbSearchKeys.SetBounds(8, 38, 364, 80);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(216, 126, 75, 26);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(297, 126, 75, 26);
            Controls.AddRange(new Control[] { cmbStandard, tbSearchKeys, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string StandardName
        {
            // The getters trim, so a typed " abc " comes back as "abc", and the setters turn null
            // into an empty text.
            get { return cmbStandard.Text.Trim(); }
            set { cmbStandard.Text = value ?? string.Empty; }
        }

        public string SearchKeys
        {
            get { return tbSearchKeys.Text.Trim(); }
            set { tbSearchKeys.Text = value ?? string.Empty; }
        }
    }
}
