/*
 * Places the new node of a BranchSegmentSolution. Candidates of any other type are ignored. The
 * first overload copies the nodes and ports from the solution into fields, and the second overload
 * reads them from there, so the fields are overwritten on every call. BranchPosition decides
 * between two placements. In one, the new node's input port is set at a computed point with a
 * normal. In the other, the new node's output port is aligned with the branch segment's port.
 */
using System;
using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.CompositeSolution.Solutions.TeeSolutions;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Geometry.Topology._3d;

namespace Obsatia.Technics.CompositeSolution.Layout.Branching {
	/// <summary>
	/// Positions a branch using space objects and connection types
	/// </summary>
	public class PositionBranchLayout : LayoutBase {
		public override void MakeLayoutOf(Solution candidate) {
			if (candidate is BranchSegmentSolution) PositionBranch((BranchSegmentSolution)candidate);
		}

		private void PositionBranch(BranchSegmentSolution branchSolution) {
			GraphPartNode newNode = branchSolution.NewNode;
			// With no new node, nothing is read or changed.
			if (newNode == null) return;
			mainSegment = branchSolution.EndNode.Value;
			endPort = branchSolution.EndPort;
			newBranchNode = newNode.Value;
			inputPort = branchSolution.NewNodeInputPort;
			outputPort = branchSolution.NewNodeOutputPort;
			branchPort = branchSolution.BranchPort;
			branchSegment = branchSolution.BranchNode.Value;
			PositionBranch();
		}

		private void PositionBranch() {
			BranchPosition branchPosition = new BranchPosition(mainSegment, branchSegment, branchPort, newBranchNode, inputPort);
			// When this is true, the input port is placed at BranchPosition.Position and faces
			// opposite BranchPosition.Direction.
			Boolean milling = branchPosition.GetPosition();
			if (milling) {
				Point position = branchPosition.Position;
				newBranchNode.SetPosition(inputPort, position);
				Vector direction = branchPosition.Direction.MultiplyBy(-1);
				newBranchNode.SetDirection(inputPort, direction);
				Vector mainDirection = branchSegment.GetDirection(branchPort).MultiplyBy(-1);
				Vector segmentDirection = mainSegment.GetDirection(endPort);
				// The normal is perpendicular to both the main segment's end direction and the
				// reversed branch-port direction.
				Vector normal = segmentDirection.CrossProduct(mainDirection);
				// When the two directions are nearly parallel there is no usable normal. The
				// method then returns after setting position and direction, but before the
				// Transform flags are set.
				if (normal.Length < 0.01)
					return;
				// The normal is flipped when the directions oppose each other, so its side is
				// chosen consistently.
				if (segmentDirection.InProduct(mainDirection) < 0)
					normal = normal.MultiplyBy(-1);
				newBranchNode.SetNormal(newBranchNode.GetConnector(inputPort), newBranchNode.GetConnector(outputPort), normal);
			} else {
				// The new node's output port is put on the branch segment's port, facing against
				// that port's direction.
				Point positionFitting = branchSegment.GetPosition(branchPort);
				newBranchNode.SetPosition(outputPort, positionFitting);
				Vector directionFitting = branchSegment.GetDirection(branchPort).MultiplyBy(-1);
				newBranchNode.SetDirection(outputPort, directionFitting);
			}
			// Later layouts such as PositionLastLayout only move nodes whose TransformSet is true.
			newBranchNode.TransformSet = true;
			newBranchNode.TransformChanged = true;
		}

		#region fields
		private PartNode mainSegment;
		private int endPort;
		private PartNode newBranchNode;
		private int inputPort;
		private int outputPort;
		private int branchPort;
		private PartNode branchSegment;
		#endregion
	}
}
