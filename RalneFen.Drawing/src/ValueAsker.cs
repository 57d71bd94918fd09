/*
 * Shows a fixed-size dialog with one radio button per SelectionOptions entry, above a numeric text
 * box and OK and Cancel. Assigning SelectionOptions rebuilds the buttons and checks the first,
 * which only records its key. Each later check copies that key's SelectionValues entry, if any,
 * into the box. After the dialog closes, the caller reads SelectedOption and SelectedValue.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace RalneFen.Drawing
{
    /// <summary>
    /// Asks one value together with the option it applies to: the options are shown as radio buttons
    /// (key -> text); choosing one puts its default value (SelectionValues) in the value box.
    /// </summary>
    public class ValueAsker : Form
    {
        private readonly FlowLayoutPanel m_options = new FlowLayoutPanel();
        private readonly TextBox m_value = new TextBox();
        private readonly Button m_ok = new Button();
        private readonly Button m_cancel = new Button();
        /// <summary>
        /// Never null: the SelectionOptions setter swaps a null for an empty dictionary.
        /// </summary>
        private Dictionary<string, string> m_selectionOptions = new Dictionary<string, string>();
        /// <summary>
        /// Stays null until a button is checked; OptionCheckedChanged takes null to mean the first
        /// check.
        /// </summary>
        private string m_selectedOption;

        public ValueAsker()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(360, 260);
            m_options.FlowDirection = FlowDirection.TopDown;
            m_options.SetBounds(8, 8, 344, 180);
            m_value.SetBounds(8, 196, 344, 20);
            m_ok.Text = "OK";
            m_ok.DialogResult = DialogResult.OK;
            m_ok.SetBounds(196, 226, 75, 26);
            m_cancel.Text = "Cancel";
            m_cancel.DialogResult = DialogResult.Cancel;
            m_cancel.SetBounds(277, 226, 75, 26);
            Controls.AddRange(new Control[] { m_options, m_value, m_ok, m_cancel });
            AcceptButton = m_ok;
            CancelButton = m_cancel;
            // Starts empty; a caller may still assign null, which OptionCheckedChanged checks for.
            SelectionValues = new Dictionary<string, double>();
        }

        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// Name of the option list (the group's title).
        /// </summary>
        public string OptionListName { get; set; }

        public Dictionary<string, string> SelectionOptions
        {
            get { return m_selectionOptions; }
            set
            {
                m_selectionOptions = value ?? new Dictionary<string, string>();
                m_options.Controls.Clear();
                foreach (KeyValuePair<string, string> option in m_selectionOptions)
                {
                    // The key rides in Tag and the shown text is the value; OptionCheckedChanged
                    // reads the key back from Tag.
                    RadioButton radioButton = new RadioButton { Text = option.Value, Tag = option.Key, AutoSize = true };
                    radioButton.CheckedChanged += OptionCheckedChanged;
                    m_options.Controls.Add(radioButton);
                }

                // Reset before checking the first button so that check counts as the first and
                // leaves the value box alone; e.g. with options a and b and values {a: 10, b: 20},
                // assigning the options selects a without changing the box, and a later click on b
                // puts 20 there.
                m_selectedOption = null;
                // With no options nothing is checked and SelectedOption stays null.
                if (m_options.Controls.Count > 0)
                {
                    ((RadioButton)m_options.Controls[0]).Checked = true;
                }
            }
        }

        public Dictionary<string, double> SelectionValues { get; set; }

        /// <summary>
        /// The key of the checked option; the first option until another is checked.
        /// </summary>
        public string SelectedOption
        {
            get { return m_selectedOption; }
        }

        /// <summary>
        /// The value in the box; 0 when it is no number.
        /// </summary>
        public double SelectedValue
        {
            get
            {
                double value;
                // Parsed with the current culture, the same one the setter formats with, so values
                // written by the setter read back alike.
                return double.TryParse(m_value.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : 0;
            }
            set { m_value.Text = value.ToString(CultureInfo.CurrentCulture); }
        }

        private void OptionCheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton radioButton = (RadioButton)sender;
            // Switching buttons raises this event for the one unchecked as well; only the newly
            // checked one is handled.
            if (!radioButton.Checked)
            {
                return;
            }

            bool first = m_selectedOption == null;
            m_selectedOption = (string)radioButton.Tag;
            double value;
            if (!first && SelectionValues != null && SelectionValues.TryGetValue(m_selectedOption, out value))
            {
                SelectedValue = value;
            }
        }
    }
}
