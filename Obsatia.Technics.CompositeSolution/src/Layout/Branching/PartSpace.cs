/*
 * Describes the volume a part occupies, widened by a connector tolerance, so that a branch can be
 * placed on its surface or axis. Each public query forwards to a protected abstract Imp method
 * that the subclass implements. Create picks the subclass: first by whether connector 1 is round,
 * then by whether the node is a segment, and for round fittings by the part's type code. Each
 * subclass constructor must call Init to set Position and Extent. ComputeMillingCorrection is a
 * shared helper that pulls a surface point back along the branch direction for a milled
 * connection.
 */
using System;

using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Layout.Branching {

	public abstract class PartSpace {
		public Point Position { get { return m_position; } }
		public Double Extent { get { return m_extent; } }

		protected abstract Boolean ContainsImp( Point point );
		public Boolean Contains( Point point ) {
			return ContainsImp( point );
		}

		protected abstract Point GetNearestSurfacePointMilledImp(Point point, Vector branchDirection, Double branchOuterDiameter );
		public Point GetNearestSurfacePointMilled(Point point, Vector branchDirection, Double branchOuterDiameter) {
			return GetNearestSurfacePointMilledImp(point, branchDirection, branchOuterDiameter );
		}

		protected abstract Point GetNearestSurfacePointImp( Point point, Vector branchDirection );
		public Point GetNearestSurfacePoint( Point point, Vector branchDirection ) {
			return GetNearestSurfacePointImp( point, branchDirection );
		}

		protected abstract Point GetNearestAxisPointImp( Point point, Vector branchDirection );
		public Point GetNearestAxisPoint( Point point, Vector branchDirection ) {
			return GetNearestAxisPointImp( point, branchDirection );
		}

		/// <summary>
		/// Returns null when the node has no part or the part has no connector 1. Only connector
		/// 1's dimension decides between the round and rectangular variants.
		/// </summary>
		static public PartSpace Create(PartNode partNode, Double maximalConnectorDistance) {
			Part fitting = partNode.Part;
			if (fitting == null) return null;

			Connector portA = fitting.GetConnector( 1 );
			if (portA == null) return null;

			if (portA.Dimension.IsRound()) {
				if (partNode.IsSegment)
					return CreateRoundSegmentSpace(partNode, maximalConnectorDistance);
				else return CreateRoundFittingSpace(partNode, maximalConnectorDistance);
			} else {
				if (partNode.IsSegment)
					return CreateRectangularSegmentSpace(partNode, maximalConnectorDistance );
				else return CreateRectangularittingSpace(partNode, maximalConnectorDistance);
			}
		}

		static private PartSpace CreateRoundSegmentSpace(PartNode partNode, Double maximalConnectorDistance) {
			return new RoundSegmentSpace(partNode, maximalConnectorDistance);
		}

		static private PartSpace CreateRoundFittingSpace(PartNode partNode, Double maximalConnectorDistance) {
			// A null or empty type code returns null, and so does any code other than the four
			// handled below.
			String typeCode = partNode.Part.Type.Code;
			if (typeCode == null || typeCode == "")
				return null;
			else
				switch (typeCode) {
					case "B": return CreateRoundElbowSpace(partNode, maximalConnectorDistance);
					case "V": return CreateRoundReducerSpace(partNode, maximalConnectorDistance);
					case "EIND": return CreateRoundCapSpace(partNode, maximalConnectorDistance);
					case "T": return CreateRoundTeeSpace(partNode, maximalConnectorDistance);
				}
			return null;
		}

		static private PartSpace CreateRoundElbowSpace(PartNode partNode, Double maximalConnectorDistance) {
			return new RoundElbowSpace(partNode, maximalConnectorDistance);
		}
		static private PartSpace CreateRoundReducerSpace(PartNode partNode, Double maximalConnectorDistance) {
			return new RoundReducerSpace(partNode, maximalConnectorDistance);
		}
		static private PartSpace CreateRoundCapSpace(PartNode partNode, Double maximalConnectorDistance) {
			return new RoundEndcapSpace(partNode, maximalConnectorDistance);
		}
		static private PartSpace CreateRoundTeeSpace(PartNode partNode, Double maximalConnectorDistance) {
			return new RoundTeeSpace(partNode, maximalConnectorDistance);
		}
		static private PartSpace CreateRectangularSegmentSpace(PartNode partNode, Double maximalConnectorDistance) {
			return new RectangularSegmentSpace(partNode, maximalConnectorDistance);
		}
		static private PartSpace CreateRectangularittingSpace(PartNode partNode, Double maximalConnectorDistance) {
			return null;
		}


		/// <summary>
		/// Gets the base correction from MilledConnection using both radii. It divides by
		/// sin(alpha) only when the absolute InProduct of the two directions exceeds 0.01 and the
		/// angle exceeds 0.01 radians. For example, alpha = 30° gives sin 0.5, so the distance
		/// doubles. The result points opposite to branchDirection.
		/// </summary>
		protected Vector ComputeMillingCorrection(Double outerDiameter, Double branchOuterDiameter, Vector branchDirection, Vector mainDirection) {
			Double distance = new MilledConnection().DistanceCorrection(outerDiameter / 2, branchOuterDiameter / 2);
			// correct distance if brancht has an angle to main direction:
			if (System.Math.Abs(branchDirection.InProduct(mainDirection)) > 0.01) {
				Double alpha = branchDirection.GetAngleTo(mainDirection);
				if (alpha > 0.01) distance *= (1/System.Math.Sin(alpha));
			}
			return branchDirection.MultiplyBy(-distance);
		}

		/// <summary>
		/// Position and Extent keep their default values until a subclass calls this.
		/// </summary>
		protected void Init( Point position, Double extent ) {
			m_position = position;
			m_extent = extent;
		}

		#region fields
		private Point m_position;
		/// <summary>
		/// The subclasses set this to the radius of a sphere around Position that encloses the
		/// widened space.
		/// </summary>
		private Double m_extent;
		#endregion
	}
}
