using System;
using Obsatia.Technics.Geometry.Part;

namespace Obsatia.Technics.Geometry.Topology._3d
{
	/// <summary>
	/// Solid cylinder around the X axis of a transform, centred on its origin.
	/// </summary>
	public class GeoCylinder
	{
		private Matrix m_transform;
		private double m_radius;
		private RoundArm m_arm;

		public GeoCylinder(Matrix transform, double diameter, double length)
		{
			m_transform = new Matrix(transform);
			m_radius = 0.5 * diameter;
			Vector half = m_transform.XAxis.GetNormal().MultiplyBy(0.5 * length);
			Point origin = m_transform.Origin;
			m_arm = new RoundArm(origin + (-half), half, length, m_radius, m_radius);
		}

		public double Radius
		{
			get { return m_radius; }
		}

		public Matrix Transform
		{
			get { return m_transform; }
		}

		public bool Contains(Point point)
		{
			return m_arm.Contains(point);
		}

		public Point GetNearestSurfacePoint(Point point, Vector branchDirection)
		{
			return m_arm.GetSurfacePoint(point, branchDirection);
		}

		public Point GetNearestAxisPoint(Point point)
		{
			return m_arm.GetAxisPoint(point);
		}

		/// <summary>
		/// Outward unit normal of the mantle: from the axis towards the point.
		/// </summary>
		public Vector GetNearestSurfaceDirection(Point pointOnSurface)
		{
			return m_arm.GetRadialDirection(pointOnSurface, m_transform.YAxis);
		}
	}
}
