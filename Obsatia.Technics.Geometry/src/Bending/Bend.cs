using System;

namespace Obsatia.Technics.Geometry.Bending
{
	/// <summary>
	/// A pipe bend in the XY plane with its origin where the two straight ends would meet. Port
	/// 1 points along -X; port 2 points along the X axis turned by the angle about Z. The cut
	/// length (zaagmaat) of each port is radius · tan(angle / 2), the distance from the origin to
	/// the port along its direction; Zm2 may be set shorter for a shortened bend.
	/// </summary>
	public class Bend
	{
		private double m_angle;
		private double m_radius;
		private double m_outerRadius;
		private double m_zm1;
		private double m_zm2;

		/// <param name="angle">bend angle in radians</param>
		/// <param name="radius">radius of the bend's centre line</param>
		/// <param name="outerRadius">outer radius of the pipe</param>
		public Bend(double angle, double radius, double outerRadius)
		{
			m_angle = angle;
			m_radius = radius;
			m_outerRadius = outerRadius;
			m_zm1 = radius * Math.Tan(0.5 * angle);
			m_zm2 = m_zm1;
		}

		public double Zm1
		{
			get { return m_zm1; }
		}

		public double Zm2
		{
			get { return m_zm2; }
			set { m_zm2 = value; }
		}

		public Vector D1
		{
			get { return new Vector(-1.0, 0.0, 0.0); }
		}

		public Vector D2
		{
			get { return new Vector(Math.Cos(m_angle), Math.Sin(m_angle), 0.0); }
		}

		public Point P1
		{
			get { return new Point(0.0, 0.0, 0.0) + D1.MultiplyBy(m_zm1); }
		}

		public Point P2
		{
			get { return new Point(0.0, 0.0, 0.0) + D2.MultiplyBy(m_zm2); }
		}

		/// <summary>
		/// Width directions as on a straight segment: +Y at port 1, and -Y turned with port 2.
		/// </summary>
		public Vector WD1
		{
			get { return new Vector(0.0, 1.0, 0.0); }
		}

		public Vector WD2
		{
			get { return new Vector(Math.Sin(m_angle), -Math.Cos(m_angle), 0.0); }
		}
	}
}
