/*
 * Stores pipe parts as a graph of GraphPartNode objects and wires up their connections as parts
 * are inserted. Each connector's distance from one fixed reference point is recorded in one of
 * three distance lists: ordinary, drilled or supporting. Two connectors that coincide within a
 * tolerance have reference distances that differ by no more than that tolerance, so only nodes
 * filed near a given distance are checked. Ordinary connectors are joined during Insert. Drilled
 * and supporting branches are joined later by AddDrilledConnections and AddSupportConnections,
 * which need every segment to be present already. The rest of the class finds the chain ends,
 * looks up nodes by id, removes nodes while bridging their neighbours, and reports mismatches
 * through MismatchLayout.
 */
using System;

using Obsatia.Technics.Catalog;
using Obsatia.Technics.CompositeSolution.Solutions;
using Obsatia.Technics.CompositeSolution.Layout.PartFigures;
using Obsatia.Technics.CompositeSolution.Layout.Branching;

using DecisionModel.Resultaat;

using Obsatia.Technics.Geometry;

using Point = Obsatia.Technics.Geometry.Point;

namespace Obsatia.Technics.CompositeSolution
{
	public class Solution: ResultaatLijst
	{
		private MismatchCollection m_mismatches = new MismatchCollection();
		internal MismatchCollection Mismatches {
			get { return m_mismatches; }
		}
		
		/// <summary>
		/// Runs a MismatchLayout over this solution and returns the collection held here, which the
		/// layout reaches through the internal Mismatches property. Nothing here clears the
		/// collection between calls.
		/// </summary>
		public MismatchCollection GetMismatches() {
			MismatchLayout layout = new MismatchLayout();
			layout.MakeLayoutOf(this);
			return m_mismatches;
		}

		/// <summary>
		/// Works like GetMismatches, but with Reposition switched on in the layout.
		/// </summary>
		public MismatchCollection AdaptMismatches() {
			MismatchLayout layout = new MismatchLayout();
			layout.Reposition = true;
			layout.MakeLayoutOf(this);
			return m_mismatches;
		}
	
		// Distances to the end of a node.
		private DistanceList m_distances = new DistanceList();
		/// <summary>
		/// Every distance in the three lists is measured from this one point, which keeps the lists
		/// comparable. Example: connectors at distances 10.0 and 10.4 differ by 0.4, so with a
		/// tolerance of 1.0 each is a candidate for the other.
		/// </summary>
		private Point m_distancePoint = new Point();
		
		// Distances to connection positions of nodes.
		private DistanceList m_drilledDistances = new DistanceList();
		private DistanceList m_supportDistances = new DistanceList();
		
		#region Constructors
		
		public Solution() {
		}
		
		public Solution(Part startPart, int startPort, bool startIsSegment, int endPort)
			: base(startPart, startPort, startIsSegment, endPort) {
		}

		
		public Solution(int startPort, Part startPart, int fromStart, bool startIsSegment, int toEnd, Part endPart, int endPort, bool endIsSegment, bool connected)
			: base(startPort, startPart, fromStart, startIsSegment, toEnd, endPart, endPort, endIsSegment, connected) {
		}
		
		
		/// <summary>
		/// The port numbers are also passed as the base constructor's fromStart and toEnd values.
		/// </summary>
		public Solution(Part startPart, int startPort, bool startIsSegment, Part endPart, int endPort, bool endIsSegment, bool connected)
			: base(startPort, startPart, startPort, startIsSegment, endPort, endPart, endPort, endIsSegment, connected) {
		}
		
		
		public Solution(Solution other)
			: base(other) {			
		}
		
		#endregion Constructors

		#region Inserting

		/// <summary>
		/// Insert a piece in the result.
		/// If possible, the piece is connected with its neighbors.
		/// </summary>
		/// <param name="partNode">The piece to insert</param>
		public GraphPartNode Insert(PartNode partNode) {
			// Uses the layout's default tolerance.
			return Insert(partNode, LayoutBase.MaximalConnectorDistance());
		}
		
		/// <summary>
		/// Each ordinary connector is first matched against nodes already in the list and then
		/// added itself. A node may be in the list from an earlier connector of the same part, and
		/// CheckCoincidence skips such self matches.
		/// </summary>
		public GraphPartNode Insert(PartNode partNode, double maximalConnectorDistance) {
			GraphPartNode newNode = AddNewNode(partNode);
			// The tolerance is set again here because AddBranchingConnections replaces it with a
			// part space extent.
			m_distances.SetmaximalConnectorDistance(maximalConnectorDistance);
			foreach (Connector connector in newNode.Value.Part.GetConnectors()) {
				Vector vector = partNode.GetPosition(connector) - m_distancePoint;
				double connectorDistance = vector.Length;
				BranchConnection branchConnection = new BranchConnection(connector);
				// Drilled and supporting connectors are only filed here. Their edges are made by
				// AddDrilledConnections or AddSupportConnections.
				if (branchConnection.IsDrilled) {
					m_drilledDistances.AddNode(connectorDistance, newNode);
				}
				else if (branchConnection.IsSupporting) {
					m_supportDistances.AddNode(connectorDistance, newNode);
				}
				else {
					FindConnection(maximalConnectorDistance, newNode, connector, connectorDistance);
					m_distances.AddNode(connectorDistance, newNode);
				}
			}
			return newNode;
		}				
		
		private GraphPartNode AddNewNode(PartNode partNode) {
			// An empty graph means the lists hold only stale nodes, so all three are cleared
			// before the first insert.
			if (Count == 0) {
				m_distances.Clear();
				m_drilledDistances.Clear();
				m_supportDistances.Clear();
			}
	
			GraphPartNode newNode = new GraphPartNode(partNode);
			AddNode(newNode);
			return newNode;
		}
		
		private void FindConnection(double maximalConnectorDistance, GraphPartNode newNode, Connector newConnector, double newConnectorDistance) {
			m_distances.SetmaximalConnectorDistance(maximalConnectorDistance);
			// The loop stops at the first coinciding node, so each connector gets at most one
			// edge.
			foreach (GraphPartNode nearNode in m_distances.GetNearNodes(newConnectorDistance)) {
				if (CheckCoincidence(maximalConnectorDistance, newNode, newConnector, nearNode)) {
					return;
				}
			}		
		}

		private bool CheckCoincidence(double maximalConnectorDistance, GraphPartNode newNode, Connector newConnector, GraphPartNode nearNode) {
			int nearConnector;
			// Nodes that were removed from the graph stay in the distance lists, so Contains
			// filters them out.
			if (nearNode != newNode && Contains(nearNode)) {
				if (nearNode.Value.ConnectorsCoincide(newNode.Value, newConnector, maximalConnectorDistance, out nearConnector)) {
					int newPort = newConnector.Port;
					AddUndirectedEdge(nearNode, newNode, nearConnector, newPort);
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Call after every part has been inserted. Each node is tried as a segment against all
		/// drilled connectors filed within its part space.
		/// </summary>
		public void AddDrilledConnections(double maximalConnectorDistance) {
			if (m_drilledDistances.IsEmpty()) {
				return;
			}
			foreach (GraphPartNode segmentNode in this) {
				AddBranchingConnections(segmentNode, maximalConnectorDistance, false);
			}
		}
		
		public void AddSupportConnections(double maximalConnectorDistance) {
			if (m_supportDistances.IsEmpty()) {
				return;
			}
			foreach (GraphPartNode segmentNode in this) {
				AddBranchingConnections(segmentNode, maximalConnectorDistance, true);	
			}
		}

		/// <summary>
		/// A null PartSpace means the node offers no space for branches. When the space has no
		/// position, its distance falls back to 0.0. The list's tolerance becomes the space extent,
		/// and later Insert calls reset it.
		/// </summary>
		private void AddBranchingConnections(GraphPartNode segmentNode, double maximalConnectorDistance, bool supporting) {
			PartSpace partSpace = PartSpace.Create(segmentNode.Value, maximalConnectorDistance);
			if (partSpace == null) {
				return;
			}
			double partSpaceDistance = 0.0;
			if (partSpace.Position != null) {
				partSpaceDistance = (partSpace.Position - m_distancePoint).Length;
			}
			DistanceList distances = m_drilledDistances;
			if (supporting) {
				distances = m_supportDistances;
			}
			distances.SetmaximalConnectorDistance(partSpace.Extent);
			foreach (GraphPartNode nearNode in distances.GetNearNodes(partSpaceDistance)) {
				if (nearNode != segmentNode && Contains(nearNode)) {
					CheckBranchingConnection(segmentNode, partSpace, nearNode, supporting);
				}
			}
		}

		/// <summary>
		/// Only the first connector of the right kind that lies inside the space is connected,
		/// always to port 0 of the segment.
		/// </summary>
		private void CheckBranchingConnection(GraphPartNode segmentNode, PartSpace partSpace, GraphPartNode nearNode, bool supporting) {
			foreach (Connector connector in nearNode.Value.Part.GetConnectors()) {
				BranchConnection branchConnection = new BranchConnection(connector);
				if ((!supporting && branchConnection.IsDrilled)
				|| (supporting && branchConnection.IsSupporting)) {
					Point connectorPoint = nearNode.Value.GetPosition(connector);
					if (partSpace.Contains(connectorPoint)) {
						int connectorPort = connector.Port;
						int segmentPort = 0;
						AddUndirectedEdge(nearNode, segmentNode, connectorPort, segmentPort);
						return;
					}
				}
			}
		}
		
		#endregion Inserting
		
		/// <summary>
		/// Finds the two ends of the chain with two depth-first passes. Example: in the chain a-b-c
		/// with b first in the list, the pass from b ends at c, so EndNode is c. The pass from c
		/// ends at a, so StartNode is a. With no neighbours, EndNode stays null and StartNode stays
		/// this[0].
		/// </summary>
		public void InitStartNode() {
			StartNode = null;
			EndNode = null;
			if (Count == 0) {
				return;
			}
			StartNode = this[0];
			if (Count == 1) {
				return;
			}
			ResetVisited();
			SetRecursiveEndNode(StartNode);
			if (EndNode != null) {
				ResetVisited();
				SetRecursiveStartNode(EndNode);
			}
			// Visited flags are cleared afterwards so that other traversals start clean.
			ResetVisited();
		}
		
		/// <summary>
		/// EndNode ends up as the last node visited. The recursion depth grows with the length of
		/// the chain.
		/// </summary>
		private void SetRecursiveEndNode(GraphPartNode from) {
			from.Visited = true;
			for (int i = 0; i < from.NeighborsCount; ++i) {
				GraphPartNode neighbor = from.Neighbors(i);
				if (!neighbor.Visited) {
					EndNode = neighbor;
					SetRecursiveEndNode(neighbor);
				}
			}
		}
		
		private void SetRecursiveStartNode(GraphPartNode from) {
			from.Visited = true;
			for (int i = 0; i < from.NeighborsCount; ++i) {
				GraphPartNode neighbor = from.Neighbors(i);
				if (!neighbor.Visited) {
					StartNode = neighbor;
					SetRecursiveStartNode(neighbor);
				}
			}
		}
		
		/// <summary>
		/// The id lookups scan the graph in order and use the first node whose HasId matches.
		/// </summary>
		public bool ContainsId(int id) {
			foreach (GraphPartNode node in this) {
				if (node.Value.HasId(id)) {
					return true;
				}
			}
			return false;
		}
		
		public PartNode GetById(int id) {
			foreach (GraphPartNode node in this) {
				if (node.Value.HasId(id)) {
					return node.Value;
				}
			}
			return null;
		}
		
		public GraphPartNode GetGraphPartNodeById(int id) {
			foreach (GraphPartNode node in this) {
				if (node.Value.HasId(id)) {
					return node;
				}
			}
			return null;
		}
		
		public void ResetExisting() {
			foreach (GraphPartNode node in this) {
				node.Value.Existing = false;
			}
		}
		
		/// <summary>
		/// Works with ResetExisting and GetNotExisiting: after a reset, only the nodes marked here
		/// are left out of GetNotExisiting. Only the first matching node is marked.
		/// </summary>
		public void SetExistingById(int id) {
			foreach (GraphPartNode node in this) {
				if (node.Value.HasId(id)) {
					node.Value.Existing = true;
					return;
				}
			}
		}
		
		public PartNodeCollection GetNotExisiting() {
			PartNodeCollection nodes = new PartNodeCollection();
			foreach (GraphPartNode node in this) {
				if (!node.Value.Existing) {
					nodes.Add(node.Value);
				}
			}
			return nodes;
		}
		
		/// <summary>
		/// Matching nodes are collected first so the graph is not changed while it is being
		/// enumerated.
		/// </summary>
		public void RemovePartType(PartType partType) {
			PartNodeList removeNodes = new PartNodeList();
			foreach (GraphPartNode node in this) {
				if (node.Value.Part.Type.Code == partType.Code) {
					removeNodes.Add(node);
				}
			}
			RemoveNodes(removeNodes);
		}
		
		public void RemoveNodes(PartNodeList removeNodes) {
			foreach (GraphPartNode node in removeNodes) {
				Part part = node.Value.Part;
				// An output port of 0 counts as no port, so the branch port is used in its place.
				int inputPort = part.Interpretation.InputPort;
				int outputPort = part.Interpretation.OutputPort;
				if (outputPort == 0) {
					outputPort = part.Interpretation.BranchPort;
				}
				// When both sides are connected, the neighbours and their ports are read before
				// removal and then joined directly. Example: removing R from a-R-b leaves a-b,
				// using the ports that a and b had toward R.
				if (node.PortsContains(inputPort)
				&& node.PortsContains(outputPort)) {
					int indexIn = node.PortsIndexOf(inputPort);
					int indexOut = node.PortsIndexOf(outputPort);
					GraphPartNode neighborIn = node.Neighbors(indexIn);
					GraphPartNode neighborOut = node.Neighbors(indexOut);
					int neighborPortIn = node.NeighborPorts(indexIn);
					int neighborPortOut = node.NeighborPorts(indexOut);
					RemoveNode(node);
					if (neighborIn != null && neighborOut != null
					&& Contains(neighborIn) && Contains(neighborOut)) {
						AddUndirectedEdge(neighborIn, neighborOut, neighborPortIn, neighborPortOut);
					}
				} else {
					RemoveNode(node);
				}
			}
		}
		
		#region Coinciding coordinates
		
		/// <summary>
		/// Handles a part whose connectors lie within the tolerance of each other. Each pair is
		/// checked once. Example: connectors at (0,0,0) and (0,0,0.4) with a tolerance of 1.0 give
		/// the centre (0,0,0.2). The loop stops at the first pair that ChangeConnections accepts.
		/// </summary>
		internal void InsertCoinciding(PartNode partNode, double maximalConnectorDistance) {
			m_distances.SetmaximalConnectorDistance(maximalConnectorDistance);
			ConnectorCollection connectors = partNode.Part.GetConnectors();
			for (int index = 0; index < connectors.Count; ++index) {
				Connector connector = connectors[index];
				Point position = partNode.GetPosition(connector);
				for(int otherIndex = index + 1; otherIndex < connectors.Count; ++otherIndex) {
					Connector otherConnector = connectors[otherIndex];
					Vector vector = partNode.GetPosition(otherConnector) - position;
					if (vector.Length < maximalConnectorDistance) {
						Point center = position + vector.MultiplyBy(0.5);
						if (ChangeConnections(partNode, maximalConnectorDistance, connector.Port, otherConnector.Port, center)) {
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Looks for a port of a graph node within the tolerance of the centre, skipping port 0.
		/// The direction at that port is reversed, and whichever port of the part then points the
		/// same way is placed against that node, with its other port facing the node's former
		/// neighbour. The method returns true at the first port within tolerance, even if neither
		/// direction matches.
		/// </summary>
		private bool ChangeConnections(PartNode partNode, double maximalConnectorDistance, int port1, int port2, Point position) {
			double centerDistance = (position - m_distancePoint).Length;
			foreach (GraphPartNode nearNode in m_distances.GetNearNodes(centerDistance)) {
				if (!Contains(nearNode)) {
					continue;
				}
				for (int i = 0; i < nearNode.PortsCount; ++i) {
					int nearPort = nearNode.Ports(i);
					if (nearPort == 0) {
						continue;
					}
					Point nearConnector = nearNode.Value.GetPosition(nearPort);
					if ((position - nearConnector).Length < maximalConnectorDistance) {
						GraphPartNode nodeAtPort = nearNode.Neighbors(i);
						int portAtPort = nearNode.NeighborPorts(i);
						Vector direction = nearNode.Value.GetDirection(nearPort).MultiplyBy(-1.0);
						if (direction.IsCodirectionalTo(partNode.GetDirection(port1))) {
							AddBetween(nearNode, nearPort, port1, partNode, port2, portAtPort, nodeAtPort);
						} else if (direction.IsCodirectionalTo(partNode.GetDirection(port2))) {
							AddBetween(nearNode, nearPort, port2, partNode, port1, portAtPort, nodeAtPort);
						}
						return true;
					}
				}
			}
			return false;
		}

		#endregion Coinciding coordinates
	
	}	
}
