/*
 * Picks a contrasting color for an RGB input. The input is split into three opponent channels
 * (black-white, red-green, yellow-blue), each scaled to about -1..1. The channels are then
 * negated, and the first one whose value exceeds 0.5 in magnitude picks a color built from
 * minContrast and maxContrast. Red-green is tested first, then yellow-blue, then black-white. The
 * Set methods share m_rgbColor and m_colorChannel and must run in that order. Every call returns
 * the same m_rgbContrast instance, so a later call overwrites the earlier result.
 */
namespace Obsatia.Technics.Geometry.Color
	{
	public class RGBtoContrastConverter
		{
		public RGBColor GetContrastColor(RGBColor rgbColor)
			{
            m_rgbColor = rgbColor;
			this.SetBlackWhite();
			this.SetRedGreen();
			this.SetYellowBlue();
			this.SetContrastColor();
			return this.m_rgbContrast;
			}

		private ColorChannel m_colorChannel = new ColorChannel();
		private RGBColor m_rgbContrast = new RGBColor();
		private RGBColor m_rgbColor;
		/// <summary>
		/// Channel levels used for the strong and weak components of the contrast color.
		/// </summary>
		public byte maxContrast = 245;
		public byte minContrast = 10;

		private void SetBlackWhite()
			{
			double colorChannel = this.m_rgbColor.Red + this.m_rgbColor.Green + this.m_rgbColor.Blue;
			// The byte sum ranges 0..765, so the result runs from -1 for black to +1 for white.
			double blackWhite = (colorChannel - 382.5) / 382.5;
			this.m_colorChannel.BlackWhite = blackWhite;
			}

		private void SetRedGreen()
			{
			double color = this.m_rgbColor.Red;
			double otherColor = this.m_rgbColor.Green;
			// Ranges -1..1; for example pure red (255,0,0) gives 1.
			double redGreen = (color - otherColor) / 255.0;
			this.m_colorChannel.RedGreen = redGreen;
			}

		private void SetYellowBlue()
			{
			double color = this.m_rgbColor.Red;
			double otherColor = this.m_rgbColor.Green;
			double colorPart = (color + otherColor) / 2.0;
			double blue = this.m_rgbColor.Blue;

			// The average of red and green is compared with blue; for example pure blue (0,0,255)
			// gives -1.
			double yellowBlue = (colorPart - blue) / 255.0;
			this.m_colorChannel.YellowBlue = yellowBlue;
			}

		private void SetContrastColor()
			{
			ColorChannel invColorChannel = this.m_colorChannel.Invert();

			// Worked case: red (255,0,0) gives RedGreen 1, which inverts to -1, so the result is
			// green (10,245,10) with the default levels. White gives BlackWhite 1, which inverts
			// to -1, so the result is (10,10,10).
			if (System.Math.Abs(invColorChannel.RedGreen) > 0.5)
				{
				if (invColorChannel.RedGreen > 0)
					{
					this.m_rgbContrast.Red = this.maxContrast;
					this.m_rgbContrast.Green = this.minContrast;
					this.m_rgbContrast.Blue = this.minContrast;
					}
				else
					{
					this.m_rgbContrast.Red = this.minContrast;
					this.m_rgbContrast.Green = this.maxContrast;
					this.m_rgbContrast.Blue = this.minContrast;
					}
				return;
				}
			if (System.Math.Abs(invColorChannel.YellowBlue) > 0.5)
				{
				if (invColorChannel.YellowBlue > 0)
					{
					this.m_rgbContrast.Red = this.maxContrast;
					this.m_rgbContrast.Green = this.maxContrast;
					this.m_rgbContrast.Blue = this.minContrast;
					}
				else
					{
					this.m_rgbContrast.Red = this.minContrast;
					this.m_rgbContrast.Green = this.minContrast;
					this.m_rgbContrast.Blue = this.maxContrast;
					}
				return;
				}
			// If no inverted channel exceeds 0.5 in magnitude, m_rgbContrast is left as the
			// previous call set it, or (0,0,0) on a fresh converter. Mid-grey (128,128,128) is
			// such a case, with BlackWhite about 0.004.
			if (System.Math.Abs(invColorChannel.BlackWhite) > 0.5)
				{
				if (invColorChannel.BlackWhite > 0)
					{
					this.m_rgbContrast.Red = this.maxContrast;
					this.m_rgbContrast.Green = this.maxContrast;
					this.m_rgbContrast.Blue = this.maxContrast;
					}
				else
					{
					this.m_rgbContrast.Red = this.minContrast;
					this.m_rgbContrast.Green = this.minContrast;
					this.m_rgbContrast.Blue = this.minContrast;
					}
				}
			}
		}

	public class RGBColor
		{
		public byte Red;
		public byte Green;
		public byte Blue;
		}

	public class ColorChannel
		{
		public double BlackWhite;
		public double RedGreen;
		public double YellowBlue;

		/// <summary>
		/// Returns a new instance with every channel negated and leaves this one unchanged.
		/// </summary>
		public ColorChannel Invert()
			{
			ColorChannel colorChannel = new ColorChannel();
			colorChannel.BlackWhite = -this.BlackWhite;
			colorChannel.RedGreen = -this.RedGreen;
			colorChannel.YellowBlue = -this.YellowBlue;
			return colorChannel;
			}
		}
	}
