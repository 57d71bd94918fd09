/*
 * Shows the given type names in a list, with single selection unless AllowMultiSelect is set. On
 * close, the selection is turned into ElementUrls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RalneFen.Content
{
    /// <summary>
    /// Lets the user choose types of a family from a list; each choice comes back as "fileName|typeName".
    /// </summary>
    public class frmTypeList : Form
    {
        private readonly ListBox m_types = new ListBox { Dock = DockStyle.Fill };

        public string fileName { get; set; }
        public List<string> ElementUrls { get; private set; } = new List<string>();

        public bool AllowMultiSelect
        {
            get { return m_types.SelectionMode == SelectionMode.MultiExtended; }
            set { m_types.SelectionMode = value ? SelectionMode.MultiExtended : SelectionMode.One; }
        }

        public frmTypeList(List<string> types)
        {
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // The items are the strings themselves, so the selection casts back to string.
            m_types.Items.AddRange(types.Cast<object>().ToArray());
            Controls.Add(m_types);
            Controls.Add(ok);
            AcceptButton = ok;
            StartPosition = FormStartPosition.CenterParent;
            Width = 400;
            Height = 500;
            FormClosed += (sender, e) =>
            {
                // fileName must be set before the form closes. Each selected name becomes, for
                // example, "Door.rfa|800x2000", and a null fileName leaves just "|800x2000". Any
                // close other than OK gives an empty list.
                ElementUrls = DialogResult == DialogResult.OK
                    ? m_types.SelectedItems.Cast<string>().Select(type => string.Format("{0}|{1}", fileName, type)).ToList()
                    : new List<string>();
            };
        }
    }
}
