using System;

namespace Obsatia.Technics.Geometry.Part
{
	/// <summary>
	/// Solid round body along a straight axis: a cylinder, or a cone when the radii differ. The
	/// shapes of round parts are built from these.
	/// </summary>
	internal class RoundArm
	{
		private Point m_start;
		private Vector m_axis;
		private double m_length;
		private double m_startRadius;
		private double m_endRadius;

		internal RoundArm(Point start, Vector axis, double length, double startRadius, double endRadius)
		{
			m_start = start;
			m_axis = axis.GetNormal();
			m_length = length;
			m_startRadius = startRadius;
			m_endRadius = endRadius;
		}

		internal Vector Direction
		{
			get { return m_axis; }
		}

		private double GetAxial(Point point)
		{
			return m_axis.InProduct(point - m_start);
		}

		private double Clamp(double axial)
		{
			return Math.Max(0.0, Math.Min(m_length, axial));
		}

		internal double GetRadius(Point point)
		{
			if (m_length <= 0.0) return m_startRadius;
			return m_startRadius + (m_endRadius - m_startRadius) * Clamp(GetAxial(point)) / m_length;
		}

		internal Point GetAxisPoint(Point point)
		{
			return m_start + m_axis.MultiplyBy(Clamp(GetAxial(point)));
		}

		internal bool Contains(Point point)
		{
			double axial = GetAxial(point);
			if (axial < -Tolerance.EqualPoint || axial > m_length + Tolerance.EqualPoint) return false;
			Vector radial = point - (m_start + m_axis.MultiplyBy(axial));
			return radial.Length <= GetRadius(point) + Tolerance.EqualPoint;
		}

		/// <summary>
		/// Distance from the point to the mantle; negative inside.
		/// </summary>
		internal double GetDistance(Point point)
		{
			return (point - GetAxisPoint(point)).Length - GetRadius(point);
		}

		/// <summary>
		/// Unit vector from the axis towards the point, square to the axis. A point on the axis
		/// takes the part of the fallback square to the axis.
		/// </summary>
		internal Vector GetRadialDirection(Point point, Vector fallback)
		{
			Vector offset = point - m_start;
			Vector radial = offset - m_axis.MultiplyBy(offset.InProduct(m_axis));
			if (radial.Length < Tolerance.EqualPoint)
			{
				radial = fallback - m_axis.MultiplyBy(fallback.InProduct(m_axis));
				if (radial.Length < Tolerance.EqualParam)
				{
					radial = m_axis.CrossProduct(Math.Abs(m_axis.Z) < 0.9 ? new Vector(0, 0, 1) : new Vector(1, 0, 0));
				}
			}
			return radial.GetNormal();
		}

		/// <summary>
		/// Where the branch line through the point leaves the mantle in the branch direction. When
		/// the line runs along the axis or misses the mantle, the point is moved square to the
		/// axis onto the mantle instead.
		/// </summary>
		internal Point GetSurfacePoint(Point point, Vector branchDirection)
		{
			double radius = GetRadius(point);
			Vector w = point - m_start;
			Vector wp = w - m_axis.MultiplyBy(w.InProduct(m_axis));
			Vector b = branchDirection.GetNormal();
			Vector bp = b - m_axis.MultiplyBy(b.InProduct(m_axis));
			double a = bp.InProduct(bp);
			if (a > Tolerance.EqualParam)
			{
				double half = wp.InProduct(bp);
				double discriminant = half * half - a * (wp.InProduct(wp) - radius * radius);
				if (discriminant >= 0.0)
				{
					double s = (-half + Math.Sqrt(discriminant)) / a;
					return point + b.MultiplyBy(s);
				}
			}
			return GetAxisPoint(point) + GetRadialDirection(point, branchDirection).MultiplyBy(radius);
		}
	}
}
