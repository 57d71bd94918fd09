/*
 * A fixed-size progress window that does not block its caller. Its caption, two text lines and bar
 * range are set through properties that pass straight through to the form and its three controls.
 * Setting CurrentValue forces the value into the bar's range and repaints the bar at once.
 */
using System.Windows.Forms;

namespace RalneFen.CADConversion
{
    /// <summary>
    /// Modeless progress window: a caption, two description lines and a bar.
    /// </summary>
    internal class ProgressForm : Form
    {
        private readonly Label m_description = new Label();
        private readonly Label m_description2 = new Label();
        private readonly ProgressBar m_progressBar = new ProgressBar();

        public ProgressForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(380, 90);
            m_description.SetBounds(8, 8, 364, 18);
            m_description2.SetBounds(8, 30, 364, 18);
            m_progressBar.SetBounds(8, 56, 364, 22);
            Controls.AddRange(new Control[] { m_description, m_description2, m_progressBar });
        }

        public string Caption { get { return Text; } set { Text = value; } }
        public string Description { get { return m_description.Text; } set { m_description.Text = value; } }
        public string Description2 { get { return m_description2.Text; } set { m_description2.Text = value; } }
        public int MinValue { get { return m_progressBar.Minimum; } set { m_progressBar.Minimum = value; } }

        public int MaxValue
        {
            get { return m_progressBar.Maximum; }
            set { m_progressBar.Maximum = value; }
        }

        /// <summary>
        /// Kept within Min..Max on the bar.
        /// </summary>
        public int CurrentValue
        {
            get { return m_progressBar.Value; }
            set
            {
                // The value is kept in range because ProgressBar.Value throws outside
                // Minimum..Maximum. With a range of 0..100, 130 becomes 100 and -5 becomes 0.
                m_progressBar.Value = System.Math.Max(m_progressBar.Minimum, System.Math.Min(m_progressBar.Maximum, value));
                // Refresh repaints the bar now, so it moves even while the calling thread is busy
                // and is not processing messages.
                m_progressBar.Refresh();
            }
        }
    }
}
