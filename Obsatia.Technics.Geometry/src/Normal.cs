/*
 * Stores a unit vector, (0, 0, 1) by default. Set divides by the length and throws
 * ArgumentException when it is below 1e-20; Compute stores the normalised cross product v1 × v2,
 * so (1, 0, 0) and (0, 1, 0) give (0, 0, 1) and parallel inputs throw.
 */
using System;

namespace Obsatia.Technics.Geometry
{
	public class Normal
	{
		private double m_dX;
		private double m_dY;
		private double m_dZ;

		public Normal()
			// normal = (0, 0, 1)
		{
			m_dX = 0.0;
			m_dY = 0.0;
			m_dZ = 1.0;
		}

		public double X
		{
			get
			{
				return m_dX;
			}
			set
			{
				m_dX = value;
			}
		}

		public double Y
		{
			get
			{
				return m_dY;
			}
			set
			{
				m_dY = value;
			}
		}

		public double Z
		{
			get
			{
				return m_dZ;
			}
			set
			{
				m_dZ = value;
			}
		}

		public void Compute(double v1x, double v1y, double v1z, double v2x, double v2y, double v2z)
		{
			double x = v1y * v2z - v1z * v2y;
			double y = v1z * v2x - v1x * v2z;
			double z = v1x * v2y - v1y * v2x;
			Set(x, y, z);
		}

		public void Set(double x, double y, double z)
		{
			double l = x * x + y * y + z * z;
			l = Math.Sqrt(l);

			if (l < 1e-20)
			{
				throw new ArgumentException("De waarde van de argumenten is te klein.");
			}
			if (l != 1.0)
			{
				x = x / l;
				y = y / l;
				z = z / l;
			}
			m_dX = x;
			m_dY = y;
			m_dZ = z;
		}
	}
}
