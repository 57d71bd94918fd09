using System;

namespace Obsatia.Technics.Geometry
{
	/// <summary>
	/// Free vector (direction with length). Operations that return a Vector return a new one;
	/// TransformBy changes this vector in place.
	/// </summary>
	public class Vector
	{
		private double m_x;
		private double m_y;
		private double m_z;

		public Vector()
		{
			m_x = 0.0;
			m_y = 0.0;
			m_z = 0.0;
		}

		public Vector(double x, double y, double z)
		{
			m_x = x;
			m_y = y;
			m_z = z;
		}

		public Vector(Vector vector)
		{
			m_x = vector.X;
			m_y = vector.Y;
			m_z = vector.Z;
		}

		public Vector(double[] array)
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

		public double Length
		{
			get
			{
				return Math.Sqrt(m_x * m_x + m_y * m_y + m_z * m_z);
			}
		}

		public Vector MultiplyBy(double factor)
		{
			return new Vector(m_x * factor, m_y * factor, m_z * factor);
		}

		/// <summary>
		/// Unit vector in the same direction; a zero vector comes back as a zero vector.
		/// </summary>
		public Vector GetNormal()
		{
			double length = Length;
			if (length == 0.0)
				return new Vector();
			return new Vector(m_x / length, m_y / length, m_z / length);
		}

		/// <summary>
		/// Inner (dot) product.
		/// </summary>
		public double InProduct(Vector vector)
		{
			return m_x * vector.X + m_y * vector.Y + m_z * vector.Z;
		}

		public Vector CrossProduct(Vector vector)
		{
			return new Vector(
				m_y * vector.Z - m_z * vector.Y,
				m_z * vector.X - m_x * vector.Z,
				m_x * vector.Y - m_y * vector.X);
		}

		/// <summary>
		/// Angle in radians between 0 and π.
		/// </summary>
		public double GetAngleTo(Vector vector)
		{
			double lengths = Length * vector.Length;
			// A zero-length vector has no direction, so 0 is returned instead of dividing by zero.
			if (lengths == 0.0)
				return 0.0;
			double cos = InProduct(vector) / lengths;
			// Rounding can push the quotient just past ±1 for parallel vectors, and Math.Acos
			// would then return NaN.
			if (cos > 1.0) cos = 1.0;
			if (cos < -1.0) cos = -1.0;
			return Math.Acos(cos);
		}

		/// <summary>
		/// Parallel or anti-parallel: the sine of the angle between the unit vectors is below
		/// Tolerance.EqualParam.
		/// </summary>
		public bool IsparallelTo(Vector vector)
		{
			// A zero vector normalizes to zero, so its cross product is zero and it counts as
			// parallel to every vector.
			return GetNormal().CrossProduct(vector.GetNormal()).Length < Tolerance.EqualParam;
		}

		/// <summary>
		/// Parallel and pointing the same way.
		/// </summary>
		public bool IsCodirectionalTo(Vector vector)
		{
			// The dot product with a zero vector is 0, so a zero vector is never codirectional.
			return IsparallelTo(vector) && InProduct(vector) > 0.0;
		}

		/// <summary>
		/// Applied as a direction (w = 0), so only the rotation part of the matrix acts.
		/// </summary>
		public void TransformBy(Matrix matrix)
		{
			colvector from = new colvector(4);
			from.set(0, m_x);
			from.set(1, m_y);
			from.set(2, m_z);
			// With w = 1 the matrix translation would be added, and a direction must not move.
			from.set(3, 0.0);
			colvector to = new colvector(4);
			from.premultiply(matrix.m_matrix, to);
			m_x = to.get(0);
			m_y = to.get(1);
			m_z = to.get(2);
		}

		/// <summary>
		/// Returns this vector turned by angle (radians, right-hand rule) about axis.
		/// </summary>
		public Vector RotateBy(double angle, Vector axis)
		{
			// Rodrigues needs a unit axis; a zero axis gives k = 0, so the result is just this
			// vector times cos(angle).
			Vector k = axis.GetNormal();
			double cos = Math.Cos(angle);
			double sin = Math.Sin(angle);
			// Rodrigues: v cos + (k × v) sin + k (k·v)(1 − cos)
			return MultiplyBy(cos) + k.CrossProduct(this).MultiplyBy(sin) + k.MultiplyBy(k.InProduct(this) * (1.0 - cos));
		}

		public static Vector operator +(Vector a, Vector b)
		{
			return new Vector(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
		}

		public static Vector operator -(Vector a, Vector b)
		{
			return new Vector(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		}

		public static Vector operator -(Vector a)
		{
			return new Vector(-a.X, -a.Y, -a.Z);
		}
	}
}
