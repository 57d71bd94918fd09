/*
 * Fills a list from the value attributes of the cbclass elements in the user's mapping file and,
 * when the form closes, stores the selected value in CBNLurl.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace RalneFen.Content
{
    /// <summary>
    /// Lets the user pick a BIM-Cloud-NL class: the classes (their URLs) the user's CBNL-Etim.xml mapping
    /// knows. OK hands back the chosen class URL in CBNLurl.
    /// </summary>
    internal class CBNLBrowser : Form
    {
        private readonly ListBox m_classes = new ListBox { Dock = DockStyle.Fill };

        public string CBNLurl { get; private set; }

        public CBNLBrowser()
        {
            Text = "BIM-Cloud-NL";
            Width = 600;
            Height = 500;
            StartPosition = FormStartPosition.CenterParent;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(m_classes);
            Controls.Add(ok);
            AcceptButton = ok;

            string mappingFile = Path.Combine(ContentGlobal.GetUserFolder(), "CBNL-Etim.xml");
            if (File.Exists(mappingFile))
            {
                // Empty values are skipped and duplicates removed; a missing mapping file leaves
                // the list empty.
                m_classes.Items.AddRange(XDocument.Load(mappingFile).Descendants("cbclass").Select(item => (string)item.Attribute("value")).Where(item => !string.IsNullOrEmpty(item)).Distinct().Cast<object>().ToArray());
            }
            // A double-click works like OK: the button's DialogResult closes the form with OK.
            m_classes.DoubleClick += (sender, e) => ok.PerformClick();
            // Closing any other way gives an empty string, while OK with nothing selected gives
            // null.
            FormClosing += (sender, e) => CBNLurl = DialogResult == DialogResult.OK ? m_classes.SelectedItem as string : string.Empty;
        }
    }
}
