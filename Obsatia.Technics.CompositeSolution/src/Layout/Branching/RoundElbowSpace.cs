/*
 * Models a round elbow as a Geometry.Part.Elbow built from both connectors. Each connector
 * supplies its world position and direction, its ZaagMaat and its outer diameter widened by twice
 * the tolerance. The elbow angle is also passed in, in radians. Every query first calls
 * ComputeBranch and then reads results that the elbow object keeps, such as BranchPosition,
 * AxisPoint, DiameterAtBranch and MainDirection. Those values therefore belong to the most recent
 * query only. Extent is the larger of two connector-based bounding radii around the transform
 * origin.
 */
using System;
using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Geometry.Part;

namespace Obsatia.Technics.CompositeSolution.Layout.Branching {
	public class RoundElbowSpace : PartSpace {
		public RoundElbowSpace(PartNode partNode, Double maximalConnectorDistance) {
			Part elbow = partNode.Part;
			Connector connector1 = elbow.GetConnector( 1 );
			Point position1 = partNode.GetPosition( connector1 );
			Vector direction1 = partNode.GetDirection( connector1 );
			Double zaagMaat1 = connector1.ZaagMaat;
			ShapeDimension d1 = connector1.Dimension;
			Double diameter1 = d1.OuterDiameter + 2.0 * maximalConnectorDistance;
			Connector connector2 = elbow.GetConnector( 2 );
			Point position2 = partNode.GetPosition( connector2 );
			Vector direction2 = partNode.GetDirection( connector2 );
			Double zaagMaat2 = connector2.ZaagMaat;
			ShapeDimension d2 = connector2.Dimension;
			Double diameter2 = d2.OuterDiameter + 2.0 * maximalConnectorDistance;
			// Part.Angle is in degrees; for example, 90 becomes π/2.
			Double angle = elbow.Angle * Math.PI / 180;

			m_elbow = new Geometry.Part.Elbow( position1, direction1, zaagMaat1, diameter1, position2, direction2, zaagMaat2, diameter2, angle );

			Point pos = partNode.Transform.Origin;
			// Combines connector 1's distance from the origin with half the widened diameter. For
			// example, a distance of 100 and a diameter of 110 give sqrt(10000 + 3025) ≈ 114.1.
			Double outerCircleRadius1 = System.Math.Sqrt( System.Math.Pow( new Vector( connector1.Position ).Length , 2 ) + System.Math.Pow( 0.5 * diameter1, 2 ) );
			Double outerCircleRadius2 = System.Math.Sqrt( System.Math.Pow( new Vector( connector2.Position ).Length, 2 ) + System.Math.Pow( 0.5 * diameter2, 2 ) );
			Double maximalOuterCircleRadius = System.Math.Max( outerCircleRadius1, outerCircleRadius2 );
			Init( pos, maximalOuterCircleRadius );
		}


		#region implementation of PartSpace:
		protected override Boolean ContainsImp( Point point ) {
			return m_elbow.Contains(point );
		}

		protected override Point GetNearestSurfacePointMilledImp( Point point, Vector branchDirection, Double branchOuterDiameter ) {
			// ComputeBranch must run first, because DiameterAtBranch and MainDirection come from
			// that call.
			m_elbow.ComputeBranch( point, branchDirection );
			Vector correction = ComputeMillingCorrection(m_elbow.DiameterAtBranch , branchOuterDiameter, branchDirection, m_elbow.MainDirection );
			return m_elbow.BranchPosition + correction;
		}

		protected override Point GetNearestSurfacePointImp( Point point, Vector branchDirection ) {
			m_elbow.ComputeBranch( point, branchDirection );
			return m_elbow.BranchPosition;
		}

		protected override Point GetNearestAxisPointImp( Point point, Vector branchDirection ) {
			m_elbow.ComputeBranch( point, branchDirection );
			return m_elbow.AxisPoint;
		}
		#endregion

		#region fields
		private Geometry.Part.Elbow m_elbow;
		#endregion
	}
}
