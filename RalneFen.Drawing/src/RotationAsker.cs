using System.Globalization;
using System.Windows.Forms;

namespace RalneFen.Drawing
{
    /// <summary>
    /// Asks the rotation step in degrees. Rotate (OK) previews one more step, Ready (Cancel) keeps the
    /// rotation, Undo (Abort) drops it; with allowMultiple the user can ask to rotate again after this one.
    /// </summary>
    public class RotationAsker : Form
    {
        private readonly TextBox m_angle = new TextBox();
        private readonly CheckBox m_multiple = new CheckBox();

        public RotationAsker(bool allowMultiple)
        {
            Text = "Rotate";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(300, 110);
            Label label = new Label { Text = "Angle (°)", AutoSize = true };
            label.SetBounds(8, 12, 80, 20);
            m_angle.SetBounds(96, 8, 196, 20);
            m_multiple.Text = "Rotate more";
            m_multiple.SetBounds(8, 40, 284, 20);
            m_multiple.Visible = allowMultiple;
            Button rotate = new Button { Text = "Rotate", DialogResult = DialogResult.OK };
            rotate.SetBounds(54, 74, 75, 26);
            Button ready = new Button { Text = "Ready", DialogResult = DialogResult.Cancel };
            ready.SetBounds(135, 74, 75, 26);
            Button undo = new Button { Text = "Undo", DialogResult = DialogResult.Abort };
            undo.SetBounds(216, 74, 75, 26);
            Controls.AddRange(new Control[] { label, m_angle, m_multiple, rotate, ready, undo });
            AcceptButton = rotate;
            CancelButton = ready;
            Angle = 90.0;
        }

        /// <summary>
        /// The step in degrees; 0 when the box holds no number.
        /// </summary>
        public double Angle
        {
            get
            {
                double angle;
                return double.TryParse(m_angle.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out angle) ? angle : 0;
            }
            set { m_angle.Text = value.ToString(CultureInfo.CurrentCulture); }
        }

        public bool AngleEnabled
        {
            get { return m_angle.Enabled; }
            set { m_angle.Enabled = value; }
        }

        public bool DoMultiple
        {
            get { return m_multiple.Checked; }
        }
    }
}
