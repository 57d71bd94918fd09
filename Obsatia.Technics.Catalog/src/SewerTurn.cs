/*
 * Classifies the incoming and outgoing directions of a sewer turn by slope angle: horizontal,
 * oblique up or down, or vertical up or down. It then answers which fitting combinations apply.
 * Every direction setter ends in its Vector overload. The from and to flag sets are independent
 * and default to horizontal. The collection-pipe flags are set separately and only affect
 * Angle90IsTwo45ElbowsAndPipe.
 */
namespace Obsatia.Technics.Catalog
{
	public class SewerTurn
	{
		/// <summary>
		/// Both ends start as horizontal with no other flag set, the same state a near-zero
		/// direction vector produces.
		/// </summary>
		private bool m_fromHorizontal = true;

		private bool m_fromObliqueUp;

		private bool m_fromObliqueDown;

		private bool m_fromVerticalUp;

		private bool m_fromVerticalDown;

		private bool m_toHorizontal = true;

		private bool m_toObliqueUp;

		private bool m_toObliqueDown;

		private bool m_toVerticalUp;

		private bool m_toVerticalDown;

		private bool m_fromCollectionPipe;

		private bool m_toCollectionPipe;

		public void SetFromDirection(double x, double y, double z)
		{
			Obsatia.Technics.Geometry.Vector xyz = new Obsatia.Technics.Geometry.Vector(x, y, z);
			this.SetFromDirection(xyz);
		}

		public void SetFromDirection(double[] coordinates)
		{
			Obsatia.Technics.Geometry.Vector xyz = new Obsatia.Technics.Geometry.Vector(coordinates);
			this.SetFromDirection(xyz);
		}

		/// <summary>
		/// A vector shorter than 0.01 counts as no direction and resets this end to horizontal.
		/// </summary>
		public void SetFromDirection(Obsatia.Technics.Geometry.Vector xyz)
		{
			if (xyz.Length < 0.01)
			{
				this.m_fromHorizontal = true;
				this.m_fromObliqueUp = false;
				this.m_fromObliqueDown = false;
				this.m_fromVerticalUp = false;
				this.m_fromVerticalDown = false;
				return;
			}
			Obsatia.Technics.Geometry.Vector vector = xyz.GetNormal();
			Obsatia.Technics.Geometry.Vector xy = new Obsatia.Technics.Geometry.Vector(vector.X, vector.Y, 0.0);
			double length = xy.Length;
			// For the normalised vector, a horizontal part under 0.01 means the direction is
			// within about 0.6° of vertical; up or down follows the sign of Z.
			if (length < 0.01)
			{
				this.m_fromHorizontal = false;
				this.m_fromObliqueUp = false;
				this.m_fromObliqueDown = false;
				this.m_fromVerticalUp = (vector.Z > 0.0);
				this.m_fromVerticalDown = (vector.Z < 0.0);
				return;
			}
			// The angle is atan2(z, xy length) in degrees, the slope of the direction above the
			// horizontal plane. For example, z=0.5 with xy≈0.866 gives 30°, which is oblique up.
			double slopeAngle = System.Math.Atan2(vector.Z, length) * 180.0 / System.Math.PI;
			// The bands are: above 45° vertical, 30° to 45° inclusive oblique, and strictly
			// between -30° and 30° horizontal. Exactly one flag ends up true.
			this.m_fromVerticalUp = (slopeAngle > 45.0);
			this.m_fromObliqueUp = (slopeAngle <= 45.0 && slopeAngle >= 30.0);
			this.m_fromHorizontal = (slopeAngle < 30.0 && slopeAngle > -30.0);
			this.m_fromObliqueDown = (slopeAngle <= -30.0 && slopeAngle >= -45.0);
			this.m_fromVerticalDown = (slopeAngle < -45.0);
		}

		public void SetToDirection(double x, double y, double z)
		{
			Obsatia.Technics.Geometry.Vector xyz = new Obsatia.Technics.Geometry.Vector(x, y, z);
			this.SetToDirection(xyz);
		}

		public void SetToDirection(double[] coordinates)
		{
			Obsatia.Technics.Geometry.Vector xyz = new Obsatia.Technics.Geometry.Vector(coordinates);
			this.SetToDirection(xyz);
		}

		public void SetToDirection(Obsatia.Technics.Geometry.Vector xyz)
		{
			if (xyz.Length < 0.01)
			{
				this.m_toHorizontal = true;
				this.m_toObliqueUp = false;
				this.m_toObliqueDown = false;
				this.m_toVerticalUp = false;
				this.m_toVerticalDown = false;
				return;
			}
			Obsatia.Technics.Geometry.Vector vector = xyz.GetNormal();
			Obsatia.Technics.Geometry.Vector xy = new Obsatia.Technics.Geometry.Vector(vector.X, vector.Y, 0.0);
			double length = xy.Length;
			if (length < 0.01)
			{
				this.m_toHorizontal = false;
				this.m_toObliqueUp = false;
				this.m_toObliqueDown = false;
				this.m_toVerticalUp = (vector.Z > 0.0);
				this.m_toVerticalDown = (vector.Z < 0.0);
				return;
			}
			// Same classification as SetFromDirection.
			double slopeAngle = System.Math.Atan2(vector.Z, length) * 180.0 / System.Math.PI;
			this.m_toVerticalUp = (slopeAngle > 45.0);
			this.m_toObliqueUp = (slopeAngle <= 45.0 && slopeAngle >= 30.0);
			this.m_toHorizontal = (slopeAngle < 30.0 && slopeAngle > -30.0);
			this.m_toObliqueDown = (slopeAngle <= -30.0 && slopeAngle >= -45.0);
			this.m_toVerticalDown = (slopeAngle < -45.0);
		}

		public void SetFromCollectionPipe(bool value)
		{
			this.m_fromCollectionPipe = value;
		}

		public void SetToCollectionPipe(bool value)
		{
			this.m_toCollectionPipe = value;
		}

		/// <summary>
		/// Same test as FromHorizontalToHorizontal: true only when both ends are horizontal.
		/// </summary>
		public bool Angle90IsTwo45Elbows()
		{
			return this.FromHorizontalToHorizontal();
		}

		public bool FromHorizontalToHorizontal()
		{
			return this.m_fromHorizontal && this.m_toHorizontal;
		}

		public bool Angle90IsTwo45ElbowsAndPipe()
		{
			// True only when both collection-pipe flags are set and either horizontal in with
			// vertical up out, or vertical down in with horizontal out. Oblique ends never
			// qualify. For example, from (1,0,0) to (0,0,1) with both flags set gives true.
			return (this.m_fromHorizontal && this.m_toVerticalUp && this.m_fromCollectionPipe && this.m_toCollectionPipe) || (this.m_fromVerticalDown && this.m_toHorizontal && this.m_fromCollectionPipe && this.m_toCollectionPipe);
		}
	}
}
