using System;

namespace Obsatia.Technics.Geometry.Topology._3d
{
	/// <summary>
	/// Solid box centred on the origin of a transform: length along its X axis, width along Y and
	/// height along Z. Surface points and directions are taken on the four long faces.
	/// </summary>
	public class GeoBox
	{
		private Matrix m_transform;
		private Matrix m_inverse;
		private double m_width;
		private double m_height;
		private double m_length;

		public GeoBox(Matrix transform, double width, double height, double length)
		{
			m_transform = new Matrix(transform);
			m_inverse = new Matrix(transform);
			m_inverse.Invert();
			m_width = width;
			m_height = height;
			m_length = length;
		}

		public bool Contains(Point point)
		{
			Point local = ToLocal(point);
			return Math.Abs(local.X) <= 0.5 * m_length
				&& Math.Abs(local.Y) <= 0.5 * m_width
				&& Math.Abs(local.Z) <= 0.5 * m_height;
		}

		/// <summary>
		/// Inside the cross-section the point moves to the nearer side face; outside it is clamped
		/// onto the rectangle. Along the length it is clamped to the box.
		/// </summary>
		public Point GetNearestSurfacePoint(Point point)
		{
			Point local = ToLocal(point);
			local.X = Clamp(local.X, 0.5 * m_length);
			if (Math.Abs(local.Y) <= 0.5 * m_width && Math.Abs(local.Z) <= 0.5 * m_height)
			{
				if (NearerToWidthFace(local))
					local.Y = Sign(local.Y) * 0.5 * m_width;
				else
					local.Z = Sign(local.Z) * 0.5 * m_height;
			}
			else
			{
				local.Y = Clamp(local.Y, 0.5 * m_width);
				local.Z = Clamp(local.Z, 0.5 * m_height);
			}
			return ToWorld(local);
		}

		public Point GetNearestAxisPoint(Point point)
		{
			Point local = ToLocal(point);
			return ToWorld(new Point(Clamp(local.X, 0.5 * m_length), 0, 0));
		}

		/// <summary>
		/// Outward unit normal of the side face nearest to the point.
		/// </summary>
		public Vector GetNearestSurfaceDirection(Point pointOnSurface)
		{
			Point local = ToLocal(pointOnSurface);
			if (NearerToWidthFace(local))
				return m_transform.YAxis.GetNormal().MultiplyBy(Sign(local.Y));
			return m_transform.ZAxis.GetNormal().MultiplyBy(Sign(local.Z));
		}

		private bool NearerToWidthFace(Point local)
		{
			return 0.5 * m_width - Math.Abs(local.Y) <= 0.5 * m_height - Math.Abs(local.Z);
		}

		private Point ToLocal(Point point)
		{
			Point local = new Point(point);
			local.TransformBy(m_inverse);
			return local;
		}

		private Point ToWorld(Point local)
		{
			local.TransformBy(m_transform);
			return local;
		}

		private static double Clamp(double value, double half)
		{
			return Math.Max(-half, Math.Min(half, value));
		}

		private static double Sign(double value)
		{
			return value < 0 ? -1.0 : 1.0;
		}
	}
}
