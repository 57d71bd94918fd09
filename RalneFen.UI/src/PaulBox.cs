using System.Windows.Forms;
using System.Drawing;

namespace RalneFen.UI
{
    /// <summary>
    /// HelperClass
    /// Groupbox whose title is drawn in the control's own colors.
    /// </summary>
    public class PaulBox : System.Windows.Forms.GroupBox
    {
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {            
            base.OnPaint(e);
            Size textSize = TextRenderer.MeasureText(this.Text, this.Font);

            // The caption rectangle starts from the client rectangle, so it always sits at the top-left.
            Rectangle borderRect = this.ClientRectangle;
            borderRect.X += 6;
            borderRect.Width = textSize.Width + 5;
            borderRect.Height = textSize.Height;
            // The background is painted first to hide the frame line behind the caption.
            e.Graphics.FillRectangle(new SolidBrush(BackColor), borderRect);
            e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(ForeColor), borderRect);
        }
    }
}
