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
            Size textSize = TextRenderer.MeasureText(this.Text, this.Font);

            // The caption rectangle starts from the clip rectangle, so it sits at the top-left
            // only when the whole control is repainted.
            Rectangle borderRect = e.ClipRectangle;
            borderRect.X += 6;
            borderRect.Width = textSize.Width + 5;
            borderRect.Height = textSize.Height;
            // The background is painted first to hide the frame line behind the caption.
            e.Graphics.FillRectangle(new SolidBrush(BackColor), borderRect);
            e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(ForeColor), borderRect);
        }
    }
}
