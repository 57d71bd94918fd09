using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Lets the user tick the types of a family's type catalog (the .txt beside the .rfa) to load.
    /// </summary>
    public class FamilyTypes2Add : Form
    {
        public FamilyTypesControl ucFamilyTypes { get; } = new FamilyTypesControl { Dock = DockStyle.Fill };

        public FamilyTypes2Add()
        {
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(ucFamilyTypes);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            StartPosition = FormStartPosition.CenterParent;
            Width = 400;
            Height = 500;
        }
    }

    /// <summary>
    /// The types of a type catalog as a checked list: the first column of each line after the header.
    /// </summary>
    public class FamilyTypesControl : UserControl
    {
        private readonly CheckedListBox m_types = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private string m_currentFileFullPath;

        public FamilyTypesControl()
        {
            Controls.Add(m_types);
        }

        public string CurrentFileFullPath
        {
            get { return m_currentFileFullPath; }
            set
            {
                m_currentFileFullPath = value;
                m_types.Items.Clear();
                if (File.Exists(value))
                {
                    foreach (string line in File.ReadAllLines(value).Skip(1).Where(l => l.Trim().Length > 0))
                    {
                        m_types.Items.Add(line.Split(',')[0].Trim().Trim('"'));
                    }
                }
            }
        }

        public List<string> SelectedTypes => m_types.CheckedItems.Cast<string>().ToList();
    }
}
