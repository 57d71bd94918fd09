using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using RalneFen.WinRegistry;

namespace RalneFen.General
{
    /// <summary>
    /// Shared handlers for the add-in's forms and controls: dialog position and size kept per form
    /// in the registry (Forms\&lt;form name&gt;), combo box filling, and small value helpers.
    /// </summary>
    public static class ControlHandlers
    {
        public static void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            Form form = sender as Form;
            if (form != null)
            {
                saveDialogPosition(form);
            }
        }

        /// <summary>
        /// Puts the form where it was last closed, when that place is on a screen.
        /// </summary>
        public static void getDialogPosition(Form form)
        {
            string section = @"Forms\" + form.Name;
            int left, top, width, height;
            if (!int.TryParse(DalrivikRegistry.GetRegValue(section, "Left", string.Empty), out left) ||
                !int.TryParse(DalrivikRegistry.GetRegValue(section, "Top", string.Empty), out top))
            {
                return;
            }
            var location = new Point(left, top);
            if (!Screen.AllScreens.Any(screen => screen.WorkingArea.Contains(location)))
            {
                return;
            }
            form.StartPosition = FormStartPosition.Manual;
            form.Location = location;
            if (form.FormBorderStyle == FormBorderStyle.Sizable || form.FormBorderStyle == FormBorderStyle.SizableToolWindow)
            {
                if (int.TryParse(DalrivikRegistry.GetRegValue(section, "Width", string.Empty), out width) &&
                    int.TryParse(DalrivikRegistry.GetRegValue(section, "Height", string.Empty), out height))
                {
                    form.Size = new Size(width, height);
                }
            }
        }

        public static void saveDialogPosition(Form form)
        {
            if (form.WindowState != FormWindowState.Normal)
            {
                return;
            }
            string section = @"Forms\" + form.Name;
            DalrivikRegistry.SetRegValue(section, "Left", form.Left.ToString(CultureInfo.InvariantCulture));
            DalrivikRegistry.SetRegValue(section, "Top", form.Top.ToString(CultureInfo.InvariantCulture));
            DalrivikRegistry.SetRegValue(section, "Width", form.Width.ToString(CultureInfo.InvariantCulture));
            DalrivikRegistry.SetRegValue(section, "Height", form.Height.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Fills the combo box with the pairs (shown by value, read back as KeyValuePair) and
        /// selects the one whose key is selectedKey, else the first.
        /// </summary>
        public static void FillComboBox<TValue>(ComboBox comboBox, Dictionary<string, TValue> items, string selectedKey)
        {
            comboBox.BeginUpdate();
            comboBox.Items.Clear();
            comboBox.DisplayMember = "Value";
            comboBox.ValueMember = "Key";
            int selectedIndex = 0;
            foreach (KeyValuePair<string, TValue> item in items)
            {
                int index = comboBox.Items.Add(item);
                if (item.Key.Equals(selectedKey ?? string.Empty, StringComparison.InvariantCultureIgnoreCase))
                {
                    selectedIndex = index;
                }
            }
            comboBox.EndUpdate();
            if (comboBox.Items.Count > 0)
            {
                comboBox.SelectedIndex = selectedIndex;
            }
        }

        public static bool isNumeric(string value)
        {
            double result;
            return double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result);
        }

        /// <summary>
        /// The next value in sequence, keeping the width: "009" gives "010", "A" gives "B", "Az"
        /// gives "Ba", "Z" gives "AA"; any other character ends the sequence and "1" is appended.
        /// </summary>
        public static string GetNextHigherValue(string value)
        {
            char[] chars = (value ?? string.Empty).ToCharArray();
            for (int i = chars.Length - 1; i >= 0; i--)
            {
                char c = chars[i];
                if (c == '9') { chars[i] = '0'; }
                else if (c == 'z') { chars[i] = 'a'; }
                else if (c == 'Z') { chars[i] = 'A'; }
                else if (char.IsDigit(c) || (c >= 'a' && c < 'z') || (c >= 'A' && c < 'Z'))
                {
                    chars[i] = (char)(c + 1);
                    return new string(chars);
                }
                else
                {
                    return (value ?? string.Empty) + "1";
                }
            }
            // Every position wrapped: one more position in front ("99" to "100", "Z" to "AA").
            char first = chars.Length == 0 ? '1' : (chars[0] == '0' ? '1' : chars[0]);
            return first + new string(chars);
        }
    }
}
