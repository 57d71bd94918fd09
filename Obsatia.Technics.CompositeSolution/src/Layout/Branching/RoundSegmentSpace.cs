/*
 * Models a round segment as a GeoCylinder on the node's transform, using the widened diameter and
 * the segment length, and forwards queries to it. The milled query adds ComputeMillingCorrection
 * to the nearest surface point. For that correction it uses the cylinder diameter and the
 * transform's XAxis as the main direction. The axis query ignores the branch direction. Extent is
 * the half-diagonal of length and diameter.
 */
using System;

using DecisionModel.Resultaat;

using Obsatia.Technics.Geometry;
using Obsatia.Technics.Geometry.Topology._3d;

namespace Obsatia.Technics.CompositeSolution.Layout.Branching {
	public class RoundSegmentSpace : PartSpace {
		public RoundSegmentSpace(PartNode partNode, Double maximalConnectorDistance) {
			var connector = partNode.Part.GetConnector( 1 );
			Double diameter = connector.Dimension.OuterDiameter + 2.0 * maximalConnectorDistance;
			m_cylinder = new GeoCylinder( partNode.Transform, diameter, partNode.Length );
			Point pos = partNode.Transform.Origin;
			// Example: length 2000 and diameter 110 give sqrt(1000² + 55²) ≈ 1001.5.
			Double outerCircleRadius = System.Math.Sqrt( System.Math.Pow(0.5 * partNode.Length, 2 ) + System.Math.Pow( 0.5 * diameter, 2 ) );
			Init( pos, outerCircleRadius );
		}

		#region implementation of PartSpace:
		protected override Boolean ContainsImp( Point point ) {
			return m_cylinder.Contains( point );
		}

		protected override Point GetNearestSurfacePointMilledImp( Point point, Vector branchDirection, Double branchOuterDiameter ) {
			Point surfacePoint = m_cylinder.GetNearestSurfacePoint( point, branchDirection );
			// Radius * 2 gives back the widened diameter that was passed to the cylinder.
			Vector correction = ComputeMillingCorrection( m_cylinder.Radius * 2, branchOuterDiameter, branchDirection, m_cylinder.Transform.XAxis );
			return surfacePoint + correction;
		}

		protected override Point GetNearestSurfacePointImp( Point point, Vector branchDirection ) {
			return m_cylinder.GetNearestSurfacePoint( point, branchDirection );
		}

		protected override Point GetNearestAxisPointImp( Point point, Vector branchDirection ) {
			return m_cylinder.GetNearestAxisPoint( point );
		}
		#endregion

		public Vector GetNearestSurfaceDirection( Point pointOnSurface ) {
			return m_cylinder.GetNearestSurfaceDirection( pointOnSurface );
		}

		#region fields
		private GeoCylinder m_cylinder;
		#endregion
	}
}
