/*
 * Computes the sideways shift between the two ends of a reducer and stores it as display
 * parameters. SB holds the width offset and SH the height offset, each half the difference between
 * the end dimensions. SwapDimension exchanges which dimension feeds which parameter, and
 * m_underRight picks the sign. Callers set the direction either from a pipe alignment point with
 * SetOffset, or explicitly with SetWidthOffset and SetHeightOffset. The results go into the
 * DisplayParameterCollection given to the constructor, replacing earlier SB or SH values.
 */
namespace Obsatia.Technics.Catalog
{
	public class ReducerOffset
	{
		private Obsatia.Technics.Catalog.ShapeDimension m_dimensionFrom;

		private Obsatia.Technics.Catalog.ShapeDimension m_dimensionTo;

		private bool m_swapDimension;

		/// <summary>
		/// Offsets are written into this collection, and both DisplayParameters properties return
		/// it.
		/// </summary>
		private Obsatia.Technics.Catalog.DisplayParameterCollection m_displayParameters;

		/// <summary>
		/// Sign for the next Add*Offset call: true makes the offset negative.
		/// </summary>
		private bool m_underRight;

		public Obsatia.Technics.Catalog.ShapeDimension DimensionFrom
		{
			get
			{
				return this.m_dimensionFrom;
			}
			set
			{
				this.m_dimensionFrom = value;
			}
		}

		public Obsatia.Technics.Catalog.ShapeDimension DimensionTo
		{
			get
			{
				return this.m_dimensionTo;
			}
			set
			{
				this.m_dimensionTo = value;
			}
		}

		public bool SwapDimension
		{
			get
			{
				return this.m_swapDimension;
			}
			set
			{
				this.m_swapDimension = value;
			}
		}

		public Obsatia.Technics.Catalog.DisplayParameterCollection DisplayParameters1
		{
			get
			{
				return this.m_displayParameters;
			}
			set
			{
				this.m_displayParameters = value;
			}
		}

		public Obsatia.Technics.Catalog.DisplayParameterCollection DisplayParameters
		{
			get
			{
				return this.m_displayParameters;
			}
		}

		public ReducerOffset(Obsatia.Technics.Catalog.ShapeDimension dimensionFrom, Obsatia.Technics.Catalog.ShapeDimension dimensionTo, bool swapDimension, Obsatia.Technics.Catalog.DisplayParameterCollection displayParameters)
		{
			this.m_dimensionFrom = dimensionFrom;
			this.m_dimensionTo = dimensionTo;
			this.m_swapDimension = swapDimension;
			this.m_displayParameters = displayParameters;
		}

		/// <summary>
		/// Top alignments get a positive height offset and a negative width offset, and bottom
		/// alignments the reverse. An alignment outside the six top and bottom values matches
		/// neither switch and leaves the parameters untouched.
		/// </summary>
		public void SetOffset(Obsatia.Technics.Catalog.PipeAlignmentPoint alignment)
		{
			switch (alignment)
			{
				case Obsatia.Technics.Catalog.PipeAlignmentPoint.TopLeft:
				case Obsatia.Technics.Catalog.PipeAlignmentPoint.TopCenter:
				case Obsatia.Technics.Catalog.PipeAlignmentPoint.TopRight:
				{
					this.m_underRight = false;
					this.AddHeightOffset();
					break;
				}
				case Obsatia.Technics.Catalog.PipeAlignmentPoint.BottomLeft:
				case Obsatia.Technics.Catalog.PipeAlignmentPoint.BottomCenter:
				case Obsatia.Technics.Catalog.PipeAlignmentPoint.BottomRight:
				{
					this.m_underRight = true;
					this.AddHeightOffset();
					break;
				}
			}

			switch (alignment)
			{
				case Obsatia.Technics.Catalog.PipeAlignmentPoint.TopLeft:
				case Obsatia.Technics.Catalog.PipeAlignmentPoint.TopCenter:
				case Obsatia.Technics.Catalog.PipeAlignmentPoint.TopRight:
				{
					this.m_underRight = true;
					this.AddWidthOffset();
					return;
				}
				case Obsatia.Technics.Catalog.PipeAlignmentPoint.BottomLeft:
				case Obsatia.Technics.Catalog.PipeAlignmentPoint.BottomCenter:
				case Obsatia.Technics.Catalog.PipeAlignmentPoint.BottomRight:
				{
					this.m_underRight = false;
					this.AddWidthOffset();
					return;
				}
			}
		}

		/// <summary>
		/// Only under sets the sign. When SwapDimension is set, the value is computed from heights
		/// and written as SH.
		/// </summary>
		public void SetWidthOffset(bool above, bool under)
		{
			this.m_underRight = under;
			this.AddWidthOffset();
		}

		/// <summary>
		/// Only under sets the sign. When SwapDimension is set, the value is computed from widths
		/// and written as SB.
		/// </summary>
		public void SetHeightOffset(bool above, bool under)
		{
			this.m_underRight = under;
			this.AddHeightOffset();
		}

		/// <summary>
		/// With SwapDimension, a width offset request is served from heights, and a height request
		/// from widths.
		/// </summary>
		private void AddWidthOffset()
		{
			if (!this.m_swapDimension)
			{
				this.AddWidthOffsetUnswapped();
				return;
			}
			this.AddHeightOffsetUnswapped();
		}

		private void AddHeightOffset()
		{
			if (this.m_swapDimension)
			{
				this.AddWidthOffsetUnswapped();
				return;
			}
			this.AddHeightOffsetUnswapped();
		}

		private void AddWidthOffsetUnswapped()
		{
			// Half the absolute width difference. For example, going from width 100 to 60 gives
			// 20, stored as -20 when m_underRight is true.
			double offset = System.Math.Abs(0.5 * (this.DimensionTo.Width - this.DimensionFrom.Width));
			if (this.m_underRight)
			{
				offset = -offset;
			}
			Obsatia.Technics.Catalog.DisplayParameter displayParameter = new Obsatia.Technics.Catalog.DisplayParameter("SB", Obsatia.Technics.Catalog.ParameterType.Numerical, offset);
			this.m_displayParameters.AddOrReplace(displayParameter);
		}

		private void AddHeightOffsetUnswapped()
		{
			// Half the absolute height difference. For example, going from height 80 to 50 gives
			// 15, stored as -15 when m_underRight is true.
			double offset = System.Math.Abs(0.5 * (this.DimensionTo.Height - this.DimensionFrom.Height));
			if (this.m_underRight)
			{
				offset = -offset;
			}
			Obsatia.Technics.Catalog.DisplayParameter displayParameter = new Obsatia.Technics.Catalog.DisplayParameter("SH", Obsatia.Technics.Catalog.ParameterType.Numerical, offset);
			this.m_displayParameters.AddOrReplace(displayParameter);
		}
	}
}
