/*
 * A progress window whose two labels are rebuilt from their description strings whenever a
 * description, a maximum or a current value changes. Every setter stores its value and then calls
 * Refill, which formats both labels and repaints the form when it is visible.
 */
using System;
using System.Windows.Forms;

namespace RalneFen.UserContent
{
    /// <summary>
    /// Modeless progress window with two bars: the overall steps and the items of the current step. Each
    /// description may hold {0}/{1}, filled with the bar's current and maximum value.
    /// </summary>
    public class ProgressDoubleForm : Form
    {
        private readonly Label m_overallLabel = new Label();
        private readonly ProgressBar m_overallBar = new ProgressBar();
        private readonly Label m_itemLabel = new Label();
        private readonly ProgressBar m_itemBar = new ProgressBar();
        private string m_overallDescription = string.Empty;
        private string m_itemDescription = string.Empty;

        public ProgressDoubleForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            // With no control box the user cannot close the window, so the caller has to close it
            // when the work ends.
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(400, 120);
            m_overallLabel.SetBounds(8, 8, 384, 18);
            m_overallBar.SetBounds(8, 28, 384, 20);
            m_itemLabel.SetBounds(8, 62, 384, 18);
            m_itemBar.SetBounds(8, 82, 384, 20);
            Controls.AddRange(new Control[] { m_overallLabel, m_overallBar, m_itemLabel, m_itemBar });
        }

        public string Caption { get { return Text; } set { Text = value; } }

        public string OverallProgressDescription
        {
            get { return m_overallDescription; }
            set { m_overallDescription = value ?? string.Empty; Refill(); }
        }

        public int OverallMaxValue
        {
            get { return m_overallBar.Maximum; }
            // ProgressBar rejects a negative maximum, so such a value is raised to 0; lowering the
            // maximum below the current value also lowers that value.
            set { m_overallBar.Maximum = Math.Max(0, value); Refill(); }
        }

        public int OverallCurrentValue
        {
            get { return m_overallBar.Value; }
            // The value is clamped into the bar's range because ProgressBar throws on a value
            // outside it; with a maximum of 10, a value of 12 shows as 10 and -3 shows as the
            // minimum.
            set { m_overallBar.Value = Math.Max(m_overallBar.Minimum, Math.Min(m_overallBar.Maximum, value)); Refill(); }
        }

        public string SpecificItemProgressDescription
        {
            get { return m_itemDescription; }
            set { m_itemDescription = value ?? string.Empty; Refill(); }
        }

        public int SpecificItemMaxValue
        {
            get { return m_itemBar.Maximum; }
            set { m_itemBar.Maximum = Math.Max(0, value); Refill(); }
        }

        public int SpecificItemCurrentValue
        {
            get { return m_itemBar.Value; }
            set { m_itemBar.Value = Math.Max(m_itemBar.Minimum, Math.Min(m_itemBar.Maximum, value)); Refill(); }
        }

        private void Refill()
        {
            // For example, "Step {0} of {1}" with a value of 2 and a maximum of 5 reads "Step 2 of
            // 5", and a description without placeholders is shown as it is.
            m_overallLabel.Text = string.Format(m_overallDescription, m_overallBar.Value, m_overallBar.Maximum);
            m_itemLabel.Text = string.Format(m_itemDescription, m_itemBar.Value, m_itemBar.Maximum);
            if (Visible)
            {
                // Refresh paints at once, so the labels and bars update even while the caller's
                // loop keeps the UI thread busy.
                Refresh();
            }
        }
    }
}
