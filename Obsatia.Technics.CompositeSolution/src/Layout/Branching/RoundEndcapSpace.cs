/*
 * Models a round end cap as an Endcap built from connector 1's world position and direction, its
 * widened outer diameter and a height. The height comes from the part's display parameter "H".
 * Queries call ComputeBranch and then read the branch results stored on m_endcap, so each result
 * reflects only the latest call. Extent is computed from the height and half the diameter.
 */
using System;
using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Geometry.Part;

namespace Obsatia.Technics.CompositeSolution.Layout.Branching {
	public class RoundEndcapSpace : PartSpace {
		public RoundEndcapSpace(PartNode partNode, Double maximalConnectorDistance) {
			Part endcap = partNode.Part;
			Connector connector = endcap.GetConnector( 1 );
			Point position = partNode.GetPosition( connector );
			Vector direction = partNode.GetDirection( connector );
			Double zaagMaat = connector.ZaagMaat;
			ShapeDimension d = connector.Dimension;
			// The diameter gains twice the tolerance, but the height below gains it only once.
			Double diameter = d.OuterDiameter + 2.0 * maximalConnectorDistance;
			Double height;
			DisplayParameter paramH = endcap.GetDisplayParameter("H");
			if (paramH != null) {
				height = paramH.DoubleValue + maximalConnectorDistance;
			} else {
				// Without an "H" parameter the height is 0, so Extent shrinks to half the
				// diameter.
				height = 0.0;
			}

			m_endcap = new Endcap( position, direction, diameter, height );

			Point pos = partNode.Transform.Origin;
			// Example: height 50 and diameter 110 give sqrt(2500 + 3025) ≈ 74.3.
			Double outerCircleRadius = System.Math.Sqrt(System.Math.Pow(height, 2) + System.Math.Pow(0.5 * diameter, 2));
			Init( pos, outerCircleRadius );
		}



		#region implementation of PartSpace:
		protected override Boolean ContainsImp( Point point ) {
			return m_endcap.Contains( point );
		}

		protected override Point GetNearestSurfacePointMilledImp( Point point, Vector branchDirection, Double branchOuterDiameter ) {
			// The correction uses DiameterAtBranch and MainDirection as set by this ComputeBranch
			// call.
			m_endcap.ComputeBranch( point, branchDirection );
			Vector correction = ComputeMillingCorrection( m_endcap.DiameterAtBranch, branchOuterDiameter, branchDirection, m_endcap.MainDirection );
			return m_endcap.BranchPosition + correction;
		}

		protected override Point GetNearestSurfacePointImp( Point point, Vector branchDirection ) {
			m_endcap.ComputeBranch( point, branchDirection );
			return m_endcap.BranchPosition;
		}

		protected override Point GetNearestAxisPointImp( Point point, Vector branchDirection ) {
			m_endcap.ComputeBranch( point, branchDirection );
			return m_endcap.AxisPoint;
		}
		#endregion

		#region fields
		private Endcap m_endcap;
		#endregion
	}
}
