/*
 * Mutable 3D point with copies to and from three-element arrays, transformation by a Matrix, and
 * arithmetic with Vector.
 */
namespace Obsatia.Technics.Geometry
{
	public class Point
	{
		private double m_x;
		private double m_y;
		private double m_z;
		public Point()
		{
			m_x = 0.0;
			m_y = 0.0;
			m_z = 0.0;
		}
		public Point(double x, double y, double z)
		{
			m_x = x;
			m_y = y;
			m_z = z;
		}
		public Point(Point point)
		{
			m_x = point.X;
			m_y = point.Y;
			m_z = point.Z;
		}

		/// <summary>
		/// Reads the first three elements; any further elements are ignored.
		/// </summary>
		public Point(double[] array)
		{
			m_x = array[0];
			m_y = array[1];
			m_z = array[2];
		}

		public double[] ToArray()
		{
			return new double[3] { m_x, m_y, m_z };
		}

		public double X
		{
			get
			{
				return m_x;
			}
			set
			{
				m_x = value;
			}
		}
		public double Y
		{
			get
			{
				return m_y;
			}
			set
			{
				m_y = value;
			}
		}
		public double Z
		{
			get
			{
				return m_z;
			}
			set
			{
				m_z = value;
			}
		}

		public void TransformBy(Matrix matrix)
		{
			// The point is extended to (x, y, z, 1) so the translation in column 3 of the matrix
			// is applied; the fourth result component is dropped.
			colvector from = new colvector(4);
			from.set(0, m_x);
			from.set(1, m_y);
			from.set(2, m_z);
			from.set(3, 1.0);
			colvector to = new colvector(4);
			from.premultiply(matrix.m_matrix, to);
			m_x = to.get(0);
			m_y = to.get(1);
			m_z = to.get(2);
		}

		/// <summary>
		/// Subtracts two points
		/// </summary>
		/// <returns>Point to point distance as a vector</returns>
		public static Vector operator- (Point a, Point b)
		{
			// A null operand counts as the origin: null − b gives −b, a − null gives a, and null −
			// null gives the default Vector.
			if(a == null || b == null)
			{
				if(a == null && b == null)
					return new Vector();
				if(a == null && b != null)
					return new Vector(-b.X, -b.Y, -b.Z);
				if(a != null && b == null)
					return new Vector(a.ToArray());
			}
			return new Vector(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		}

		/// <summary>
		/// Adds a point and a vector
		/// </summary>
		public static Point operator+(Point point, Vector vector)
		{
			// No null handling here, unlike subtraction: either operand is dereferenced directly.
			return new Point(point.X + vector.X, point.Y + vector.Y, point.Z + vector.Z);
		}
	}
}
