/*
 * Fixed-size flat button, 62 by 64 pixels, that draws its own icon above a centered caption.
 * Hovering shows a single border and turns the caption green, and leaving restores the plain look.
 * OnPaint uses the assigned Image or a default icon from the shared resources. When the control is
 * disabled, it draws that icon through MakeGrayscale3 and then MakeBrighter, with a gray caption.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using RalneFen.General.Resources;

namespace RalneFen.UI
{
   public class FlatButton : Panel
   {
      public Image Image { get; set; }
      /// <summary>
      /// Brushes are cached per caption color, so each paint reuses one SolidBrush per color
      /// instead of creating a new one.
      /// </summary>
      readonly Dictionary<Color, Brush> _brushes = new Dictionary<Color, Brush>();

      public FlatButton()
      {
         MinimumSize = new Size(62, 64);
         MaximumSize = MinimumSize;

         MouseEnter += (o, a) =>
         {
            BorderStyle = BorderStyle.FixedSingle;
            ForeColor = Color.Green;
         };
         MouseLeave += (o, a) =>
         {
            BorderStyle = BorderStyle.None;
            ForeColor = Color.Black;
         };
      }

      public void SetToolTip(string ToolTipText)
      {
         // Null or empty text adds no tooltip.
         if (!string.IsNullOrEmpty(ToolTipText))
         {
            var tt = new ToolTip { InitialDelay = 100, ReshowDelay = 100, ShowAlways = true };
            tt.SetToolTip(this, ToolTipText);
         }
      }

      protected override void OnPaint(PaintEventArgs e)
      {
         e.Graphics.Clear(BackColor);

         if (!_brushes.ContainsKey(ForeColor))
            _brushes.Add(ForeColor, new SolidBrush(ForeColor));

         // The resource manager and default icon are fetched on every paint, even when Image is
         // set.
         var RM = new System.Resources.ResourceManager("RalneFen.General.Resources.RalneFenResources", typeof(RalneFenResources).Assembly);

         Image DefaultIcon = (Image)RM.GetObject("Accessoiry32");

         var img = Image ?? DefaultIcon;

         // The icon is centered horizontally one pixel from the top: a 32-pixel icon on a 62-pixel
         // button starts at x = 15.
         e.Graphics.DrawImage(Enabled ? img : MakeBrighter(MakeGrayscale3(img)), new Point((Width - img.Width) / 2, 1));
         // The caption is centered in a 40-pixel band starting at y = 35, five pixels narrower
         // than the button.
         e.Graphics.DrawString(Text, Font, Enabled ? _brushes[ForeColor] : Brushes.Gray, new Rectangle(0, 35, Width - 5, 40), new StringFormat
         {
            Alignment = StringAlignment.Center
         });
      }

      public static Bitmap MakeGrayscale3(System.Drawing.Image original)
      {
         Bitmap newBitmap = new Bitmap(original.Width, original.Height);
         Graphics g = Graphics.FromImage(newBitmap);
         // Each output channel becomes 0.3 R + 0.59 G + 0.11 B, so a pure red pixel (1, 0, 0)
         // turns into gray 0.3 on all three channels; alpha is kept.
         ColorMatrix colorMatrix = new ColorMatrix(
            new float[][]
            {
               new float[] {.3f, .3f, .3f, 0, 0},
               new float[] {.59f, .59f, .59f, 0, 0},
               new float[] {.11f, .11f, .11f, 0, 0},
               new float[] {0, 0, 0, 1, 0},
               new float[] {0, 0, 0, 0, 1}
            });

         ImageAttributes attributes = new ImageAttributes();
         attributes.SetColorMatrix(colorMatrix);
         g.DrawImage(original, new System.Drawing.Rectangle(0, 0, original.Width, original.Height),
                     0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);
         g.Dispose();
         return newBitmap;
      }

      public static Bitmap MakeBrighter(Bitmap originalImage)
      {
         Bitmap newMap = new Bitmap(originalImage.Width, originalImage.Height);
         float brightness = 1.4f;
         float red = 1f; // no change in red
         float green = 1f; // no change in green
         float blue = 1f; // no change in blue
         float brightnessAmount = 1.0f;
         // The bottom matrix row adds delta, 0.4 on the 0-to-1 scale, to red, green and blue: a
         // channel at 0.5 becomes 0.9, and values past 1 are clipped.
         float delta = brightness - 1.0f;

         float[][] colorMatrixElements = {
                                            new float[]{red,0,0,0,0},
                                            new float[]{0,green,0,0,0},
                                            new float[]{0,0,blue,0,0},
                                            new float[]{0,0,0,1,0},
                                            new float[]{delta,delta,delta,0,1}
                                         };

         ImageAttributes imageAttributes = new ImageAttributes();
         imageAttributes.ClearColorMatrix();
         imageAttributes.SetColorMatrix(new System.Drawing.Imaging.ColorMatrix(colorMatrixElements), ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
         // A gamma of 1.0 leaves the brightened colors unchanged.
         imageAttributes.SetGamma(brightnessAmount, ColorAdjustType.Bitmap);
         Graphics gfxGraphicsContext = Graphics.FromImage(newMap);
         gfxGraphicsContext.DrawImage(originalImage, new System.Drawing.Rectangle(0, 0, newMap.Width, newMap.Height), 0, 0, originalImage.Width, originalImage.Height, GraphicsUnit.Pixel, imageAttributes);
         gfxGraphicsContext.Dispose();
         return newMap;
      }

   }
}
