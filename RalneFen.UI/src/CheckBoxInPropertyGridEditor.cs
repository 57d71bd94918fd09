/*
 * Property-grid editor that paints a small check box beside a value: painting is always reported
 * as supported, and the box is drawn checked when the value's Cb flag is true and unchecked
 * otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace RalneFen.UI
{
   public class CheckBoxInPropertyGridEditor : UITypeEditor
   {
      public override System.Boolean GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
      {
         return true;
      }

      public override void PaintValue(PaintValueEventArgs e)
      {
         ControlPaint.DrawCheckBox(e.Graphics, e.Bounds,
             ((CheckBoxInPropertyGrid)e.Value).Cb ? ButtonState.Checked : ButtonState.Normal);
      }
   }
}
