/*
 * Models a rectangular segment as a GeoBox, widened by the connector tolerance on each side, and
 * forwards every query to that box. The milled and plain surface queries return the same nearest
 * box point, and both ignore the branch direction and diameter. The axis query also ignores the
 * direction. Extent is the half-diagonal of the box's length and its larger cross-section side.
 */
using System;
using DecisionModel.Resultaat;

using Obsatia.Technics.Geometry;
using Obsatia.Technics.Geometry.Topology._3d;

namespace Obsatia.Technics.CompositeSolution.Layout.Branching {
	public class RectangularSegmentSpace : PartSpace {
		public RectangularSegmentSpace(PartNode partNode, Double maximalConnectorDistance) {
			var connector = partNode.Part.GetConnector( 1 );
			// The tolerance is added on both sides. For example, width 200 with tolerance 5 gives
			// 210.
			Double width = connector.Dimension.Width + 2.0 * maximalConnectorDistance;
			Double heigth = connector.Dimension.Height + 2.0 * maximalConnectorDistance;
			m_box = new GeoBox( partNode.Transform, width, heigth, partNode.Length );

			Double maximalWidthHeight = System.Math.Max( width, heigth );
			// Example: length 1000 and larger side 210 give sqrt(500² + 105²) ≈ 510.9.
			Double outerCircleRadius = System.Math.Sqrt( System.Math.Pow( 0.5 * partNode.Length, 2 ) + System.Math.Pow( 0.5 * maximalWidthHeight, 2 ) );
			Init( partNode.Transform.Origin, outerCircleRadius );
		}

		public Vector GetNearestSurfaceDirection( Point pointOnSurface ) {
			return m_box.GetNearestSurfaceDirection( pointOnSurface );
		}

		#region implementation of PartSpace:
		protected override Boolean ContainsImp(Point point ) {
			return m_box.Contains(point );
		}

		protected override Point GetNearestSurfacePointMilledImp(Point point, Vector branchDirection, Double branchOuterDiameter) {
			return m_box.GetNearestSurfacePoint(point );
		}

		protected override Point GetNearestSurfacePointImp(Point point, Vector branchDirection) {
			return m_box.GetNearestSurfacePoint(point );
		}

		protected override Point GetNearestAxisPointImp(Point point, Vector branchDirection) {
			return m_box.GetNearestAxisPoint( point );
		}
		#endregion

		#region fields
		private GeoBox m_box;
		#endregion
	}
}
