/*
 * Builds a placement matrix from a position, a normal and a rotation angle. If the normal is not
 * close to +Z, two matrices derived from it are combined into rmTerug, and GetRotationFromNormal
 * adds an angle to the rotation. GetTransform then premultiplies, in order, a Z rotation, the
 * inverse of r2, the inverse of r1 and a translation.
 */
using System;

namespace Obsatia.Technics.Geometry.Block
	{
	/// <summary>
	/// het berekenen van de noodzakelijke rotaties met de neutrale as als nulroatie.
	/// </summary>
	public class AttributeTransform
		{
		public AttributeTransform(Point position, Vector normal, double rotation)
			{
			this.m_position = position;
			this.m_normal = normal;
			this.m_rotation = rotation;
			}

		private Point m_position;
		private Vector m_normal;
		private double m_rotation;

		public Matrix GetTransform()
			{
			double rotation = this.m_rotation;

			Matrix r1 = new Matrix();
			Matrix r2 = new Matrix();
			// A Z component within 0.015625 (1/64) of 1 counts as the default normal, so (0,0,1)
			// skips both the extra rotation and the inverse matrices below.
			bool normalAan = Math.Abs(this.m_normal.Z - 1) > 0.015625;
			if (normalAan)
				{
				double x = this.m_normal.X;
				double y = this.m_normal.Y;
				double z = this.m_normal.Z;
				r1.R1(y, z);
				r2.R2(x, y, z);

				Matrix rmTerug = new Matrix();
				rmTerug.PreMultiPly(r1);
				rmTerug.PreMultiPly(r2);

				rotation += this.GetRotationFromNormal(rmTerug);
				}
			// C# % keeps the sign of the dividend, so the result lies in (-2π, 2π); for example -7
			// becomes about -0.717.
			rotation %= Math.PI * 2.0;

			Matrix rmOut = new Matrix(); // an identity matrix

			if (Math.Abs(rotation) > 0.0001)
				{
				Matrix rmRot = new Matrix();
				rmRot.RotateAroundZ(rotation);
				rmOut.PreMultiPly( rmRot);
				}

			// The inverses are premultiplied in the reverse of the order r1 and r2 were combined
			// into rmTerug.
			if (normalAan)
				{
				Matrix r2Inv = new Matrix(r2);
				r2Inv.Invert();
				rmOut.PreMultiPly(r2Inv);
				Matrix r1Inv = new Matrix(r1);
				r1Inv.Invert();
				rmOut.PreMultiPly(r1Inv);
				}

			// A translation is added only when at least one coordinate exceeds 0.0001 in
			// magnitude.
			if (!(Math.Abs(this.m_position.X) <= 0.0001
				&& Math.Abs(this.m_position.Y) <= 0.0001
				&& Math.Abs(this.m_position.Z) <= 0.0001))
				{
				Matrix translationMatrix = new Matrix();
				translationMatrix.Translate(this.m_position.X,this.m_position.Y,this.m_position.Z);
				rmOut.PreMultiPly(translationMatrix);
				}

			return rmOut;
			}

		/// <summary>
		/// Transforms the arbitrary x-axis of the normal by rmTerug and returns its angle in the XY
		/// plane, in the range -π to π.
		/// </summary>
		private double GetRotationFromNormal(Matrix rmTerug)
			{
			double rotation = 0;

			// punt in het vlak i/d normaal loodrecht op x-as
			double xind, yind, zind;
			Angle.GetArbitraryXAxis(this.m_normal.X, this.m_normal.Y, this.m_normal.Z, out xind, out yind, out zind);

			Normal punt = new Normal();
			punt.Set(xind, yind, zind);
			Vector neutraal = new Vector(punt.X, punt.Y, punt.Z);
			neutraal.TransformBy(rmTerug);

			rotation = System.Math.Atan2(neutraal.Y, neutraal.X);

			return rotation;
			}
		}
	}
