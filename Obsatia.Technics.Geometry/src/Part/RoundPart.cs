using System;

namespace Obsatia.Technics.Geometry.Part
{
	/// <summary>
	/// A round fitting as a set of arms. ComputeBranch picks the arm nearest to a point and sets
	/// BranchPosition, AxisPoint, DiameterAtBranch and MainDirection for it.
	/// </summary>
	public abstract class RoundPart
	{
		internal RoundArm[] m_arms;

		private Point m_branchPosition;
		private Point m_axisPoint;
		private double m_diameterAtBranch;
		private Vector m_mainDirection;

		public bool Contains(Point point)
		{
			foreach (RoundArm arm in m_arms)
			{
				if (arm.Contains(point)) return true;
			}
			return false;
		}

		public void ComputeBranch(Point point, Vector branchDirection)
		{
			RoundArm nearest = m_arms[0];
			foreach (RoundArm arm in m_arms)
			{
				if (arm.GetDistance(point) < nearest.GetDistance(point)) nearest = arm;
			}
			m_axisPoint = nearest.GetAxisPoint(point);
			m_branchPosition = nearest.GetSurfacePoint(point, branchDirection);
			m_diameterAtBranch = 2.0 * nearest.GetRadius(m_branchPosition);
			m_mainDirection = nearest.Direction;
		}

		public Point BranchPosition
		{
			get { return m_branchPosition; }
		}

		public Point AxisPoint
		{
			get { return m_axisPoint; }
		}

		public double DiameterAtBranch
		{
			get { return m_diameterAtBranch; }
		}

		public Vector MainDirection
		{
			get { return m_mainDirection; }
		}

		/// <summary>
		/// Arm from a connector inwards over its cut length (zaagmaat), the connector direction
		/// pointing out of the part.
		/// </summary>
		internal static RoundArm ConnectorArm(Point position, Vector direction, double zaagMaat, double diameter)
		{
			return new RoundArm(position, direction.MultiplyBy(-1.0), zaagMaat, 0.5 * diameter, 0.5 * diameter);
		}
	}
}
