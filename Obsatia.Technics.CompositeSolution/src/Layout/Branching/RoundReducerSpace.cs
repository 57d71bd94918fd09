/*
 * Models a round reducer as a Reducer built from both connectors. Each connector supplies its
 * world position and direction, its ZaagMaat and its outer diameter widened by twice the
 * tolerance, so the two ends can differ in size. Every query calls ComputeBranch and then reads
 * the state the reducer keeps from that call: BranchPosition, AxisPoint, DiameterAtBranch and
 * MainDirection. A result is therefore valid only right after its own ComputeBranch. Extent is the
 * larger of the two bounding radii, one per connector, around the transform origin.
 */
using System;
using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Geometry.Part;

namespace Obsatia.Technics.CompositeSolution.Layout.Branching {
	public class RoundReducerSpace : PartSpace {
		public RoundReducerSpace(PartNode partNode, Double maximalConnectorDistance) {
			Part reducer = partNode.Part;
			Connector connector1 = reducer.GetConnector( 1 );
			Point position1 = partNode.GetPosition( connector1 );
			Vector direction1 = partNode.GetDirection( connector1 );
			Double zaagMaat1 = connector1.ZaagMaat;
			ShapeDimension d1 = connector1.Dimension;
			// Example: outer diameter 160 and tolerance 5 give a modelled diameter of 170.
			Double diameter1 = d1.OuterDiameter + 2.0 * maximalConnectorDistance;
			Connector connector2 = reducer.GetConnector( 2 );
			Point position2 = partNode.GetPosition( connector2 );
			Vector direction2 = partNode.GetDirection( connector2 );
			Double zaagMaat2 = connector2.ZaagMaat;
			ShapeDimension d2 = connector2.Dimension;
			Double diameter2 = d2.OuterDiameter + 2.0 * maximalConnectorDistance;

			m_reducer = new Reducer( position1, direction1, zaagMaat1, diameter1, position2, direction2, zaagMaat2, diameter2 );

			Point pos = partNode.Transform.Origin;
			// Each connector radius combines its distance from the origin with half its widened
			// diameter. The larger one is taken so that both ends fit inside the sphere.
			Double outerCircleRadius1 = System.Math.Sqrt( System.Math.Pow( new Vector( connector1.Position ).Length, 2 ) + System.Math.Pow( 0.5 * diameter1, 2 ) );
			Double outerCircleRadius2 = System.Math.Sqrt( System.Math.Pow( new Vector( connector2.Position ).Length, 2 ) + System.Math.Pow( 0.5 * diameter2, 2 ) );
			Double maximalOuterCircleRadius = System.Math.Max( outerCircleRadius1, outerCircleRadius2 );
			Init( pos, maximalOuterCircleRadius );
		}


		#region implementation of PartSpace:
		protected override Boolean ContainsImp( Point point ) {
			return m_reducer.Contains(point );
		}

		protected override Point GetNearestSurfacePointMilledImp( Point point, Vector branchDirection, Double branchOuterDiameter ) {
			m_reducer.ComputeBranch( point, branchDirection );
			// DiameterAtBranch is used instead of either end's diameter, since the reducer's
			// diameter changes along its length.
			Vector correction = ComputeMillingCorrection(m_reducer.DiameterAtBranch , branchOuterDiameter, branchDirection, m_reducer.MainDirection );
			return m_reducer.BranchPosition + correction;
		}

		protected override Point GetNearestSurfacePointImp( Point point, Vector branchDirection ) {
			m_reducer.ComputeBranch( point, branchDirection );
			return m_reducer.BranchPosition;
		}

		protected override Point GetNearestAxisPointImp( Point point, Vector branchDirection ) {
			m_reducer.ComputeBranch( point, branchDirection );
			return m_reducer.AxisPoint;
		}
		#endregion

		#region fields
		private Reducer m_reducer;
		#endregion
	}
}
