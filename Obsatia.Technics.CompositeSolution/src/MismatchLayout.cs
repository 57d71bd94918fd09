/*
 * Checks, and optionally repairs, the gaps between connected parts of a candidate solution by
 * walking its graph depth-first and comparing connector positions on each link. Each link is
 * measured from the node already visited to the unvisited neighbour, and repairs either move or
 * stretch that neighbour or stretch the segment it is measured from. Gaps that stay larger than
 * the connector tolerance are recorded as Mismatch entries on the candidate. SetPositions stores
 * both positions, both directions, the branch flags and their difference in instance fields that
 * ChangePosition and AddMismatch then read, so it must run first on every link and again after any
 * repair. The walk starts either at the candidate's start node or at each node in sorted dimension
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.CompositeSolution.Layout;
using Obsatia.Technics.Catalog;
using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution
{
    public class MismatchLayout : LayoutBase
    {
        /// <summary>
        /// When false, gaps are only reported and never repaired.
        /// </summary>
        private bool m_reposition;
        private bool m_fromStartNode;
        /// <summary>
        /// Link state filled by SetPositions: pFrom and dFrom for the visited side, pNeighbor and
        /// dNeighbor for the neighbour side, flags for sides computed by BranchPosition, and
        /// difference = pNeighbor - pFrom.
        /// </summary>
        private Point pFrom;
        private Vector dFrom;
        private bool fromBranch;
        private Point pNeighbor;
        private Vector dNeighbor;
        private bool toBranch;
        private Vector difference;

        public bool Reposition
        {
            get { return m_reposition; }
            set { m_reposition = value; }
        }

        public bool FromStartNode
        {
            get { return m_fromStartNode; }
            set { m_fromStartNode = value; }
        }

        //Layout candidate.
        //Precondition: candidate contains lists of GraphPartNodes.
        public override void MakeLayoutOf(Solution candidate)
        {
            Graph graph = (Graph)candidate;

            // Visited flags are cleared before the walk so flags from an earlier pass do not cut
            // it short, and cleared again afterwards so later graph walks start clean.
            graph.ResetVisited();

            // Mismatches are rebuilt from scratch on every layout.
            candidate.Mismatches.Clear();
            if (FromStartNode)
            {
                MatchFromStartNode(candidate);
            }
            else
            {
                MatchFromBigToSmall(candidate);
            }

            graph.ResetVisited();
        }

        private void MatchFromStartNode(Solution candidate)
        {
            MatchRecursive(candidate, candidate.StartNode);
        }

        private void MatchFromBigToSmall(Solution candidate)
        {
            List<NodeDimension> dimensionList = GetSortedList(candidate);
            // The list is read from its last entry backwards, so the walk starts at whatever
            // NodeDimensionComparer sorts last. Each node not reached by an earlier walk starts
            // its own, which also covers parts of the graph that are not connected to the first
            // start node.
            for (int i = dimensionList.Count - 1; i >= 0; i--)
            {
                GraphPartNode node = dimensionList[i].Node;
                if (!node.Visited)
                {
                    MatchRecursive(candidate, node);
                }
            }
        }

        private List<NodeDimension> GetSortedList(Solution candidate)
        {
            List<global::Obsatia.Technics.CompositeSolution.Layout.NodeDimension> dimensionList = new List<global::Obsatia.Technics.CompositeSolution.Layout.NodeDimension>();
            foreach (GraphPartNode node in candidate)
            {
                NodeDimension pair = default(NodeDimension);
                pair.Node = node;
                pair.Dimension = GetDimension(node);
                dimensionList.Add(pair);
            }
            dimensionList.Sort(new NodeDimensionComparer());

            return dimensionList;
        }

        /// <summary>
        /// Returns the largest connector dimension according to ShapeDimension's &gt; operator, or
        /// ShapeDimension.Null for a node without a part. For a segment, only its first connector
        /// is considered.
        /// </summary>
        private ShapeDimension GetDimension(GraphPartNode gnode)
        {
            Part part = gnode.Value.Part;
            ShapeDimension dimension = ShapeDimension.Null;

            if (part != null)
            {
                foreach (Connector connector in part.Connectors)
                {
                    if (connector.Dimension > dimension)
                    {
                        dimension = connector.Dimension;
                    }
                    if (gnode.Value.IsSegment) { break; }
                }
            }

            return dimension;
        }

        private void MatchRecursive(Solution candidate, GraphPartNode gnode)
        {
            // The node is marked before its neighbours are visited so cycles end. A link to an
            // already visited node, such as the one closing a cycle, is never measured. Recursion
            // depth grows with the longest path walked.
            gnode.Visited = true;
            for (int i = 0; i < gnode.NeighborsCount; i++)
            {
                GraphPartNode neighbor = gnode.Neighbors(i);
                if (!neighbor.Visited)
                {
                    // Ports(i) is this node's port on the link and NeighborPorts(i) is the
                    // neighbour's port.
                    int port = gnode.Ports(i);
                    int neighborPort = gnode.NeighborPorts(i);
                    MatchNeighbor(candidate, gnode, port, neighbor, neighborPort);
                    MatchRecursive(candidate, neighbor);
                }
            }
        }

        private void MatchNeighbor(Solution candidate, GraphPartNode from, int portFrom, GraphPartNode neighbor, int neighborPort)
        {
            //sets pFrom, dFrom, fromBranch, pNeighbor, dNeighbor, toBranch, difference
            if (!SetPositions(from, portFrom, neighbor, neighborPort))
            {
                return;
            }

            // The gap must exceed the maximal connector distance by more than 1 percent to count.
            // With a maximum of 2 the limit is 2.02, so a gap of 2.01 passes and 2.03 does not.
            if (difference.Length > LayoutBase.MaximalConnectorDistance() * 1.01)
            {
                if (m_reposition)
                {
                    ChangePosition(from, portFrom, neighbor, neighborPort);
                    // Recomputes difference after the repair so the second check measures its
                    // result.
                    SetPositions(from, portFrom, neighbor, neighborPort);
                    if (difference.Length > LayoutBase.MaximalConnectorDistance() * 1.01)
                    {
                        AddMismatch(candidate, from, portFrom, neighbor, neighborPort);
                    }
                }
                else
                {
                    AddMismatch(candidate, from, portFrom, neighbor, neighborPort);
                }
            }
        }

        /// <summary>
        /// Chooses a repair from the shape of the link: neighbour port 0, neighbour a segment, or
        /// neither. Stretching the from-side segment is tried only when the gap runs along its
        /// direction and is shorter than the segment. StretchNeighbor is called with the roles
        /// swapped, so the from node is the one stretched toward pNeighbor.
        /// </summary>
        private void ChangePosition(GraphPartNode from, int portFrom, GraphPartNode neighbor, int neighborPort)
        {
            if (neighborPort == 0)
            {// from -- segment
                if (from.Value.IsSegment && difference.IsparallelTo(dFrom)
                        && difference.Length < from.Value.Length)
                {
                    //stretch part
                    StretchNeighbor(neighbor, from, portFrom, dNeighbor, pNeighbor);
                }
                else { return; } // don't know what to do
            }
            else if (neighbor.Value.IsSegment)
            { //part -- segment
                // If the neighbour segment can be neither stretched nor moved and stretched, the
                // whole neighbour is translated instead.
                if (!MoveOrStretchNeighbor(from, neighbor, dFrom, neighborPort, pFrom, pNeighbor))
                {// could not move or stretch
                    MoveNeighbor(neighbor, difference);
                }
            }
            else
            {
                // fromBranch rules out stretching when the from position came from BranchPosition
                // rather than from a connector.
                if (!fromBranch && from.Value.IsSegment
                        && difference.IsparallelTo(dFrom)
                        && difference.Length < from.Value.Length)
                {
                    //stretch pipe
                    StretchNeighbor(neighbor, from, portFrom, dNeighbor, pNeighbor);
                }
                else
                {
                    MoveNeighbor(neighbor, difference);
                }
            }
        }

        private void AddMismatch(Solution candidate, GraphPartNode from, int portFrom, GraphPartNode neighbor, int neighborPort)
        {
            // Records the gap at the from-side position with the current difference, so it must
            // follow SetPositions for this link.
            Mismatch mismatch = new Mismatch();
            mismatch.Position = pFrom;
            mismatch.Difference = difference;
            mismatch.Node = from.Value;
            mismatch.Port = portFrom;
            mismatch.NeighborNode = neighbor.Value;
            mismatch.NeighborPort = neighborPort;
            candidate.Mismatches.Add(mismatch);
        }

        #region Positions
        private bool SetPositions(GraphPartNode from, int portFrom, GraphPartNode neighbor, int neighborPort)
        {
            // The branch flags are reset on each link. On a false return the link is skipped by
            // MatchNeighbor.
            fromBranch = false;
            toBranch = false;
            if (!SetFromPosition(from, portFrom, neighbor, neighborPort)) { return false; }
            if (!SetNeighborPosition(from, portFrom, neighbor, neighborPort)) { return false; }
            difference = pNeighbor - pFrom;
            return true;
        }

        private bool SetNeighborPosition(GraphPartNode from, int portFrom, GraphPartNode neighbor, int neighborPort)
        {
            // Port 0 means this side has no connector of its own, so its position is derived by
            // BranchPosition from the other node and its port. If both ports are 0 there is
            // nothing to derive from, and the link is skipped.
            if (neighborPort != 0)
            {
                Connector connector = neighbor.Value.GetConnector(neighborPort);
                if (connector == null) { return false; }

                pNeighbor = neighbor.Value.GetPosition(connector);
                dNeighbor = neighbor.Value.GetDirection(connector);
            }
            else if (portFrom != 0)
            {// neighbor must be calculated from its context
                BranchPosition branchPosition = new BranchPosition(neighbor.Value, from.Value, portFrom);
                if (!branchPosition.GetPosition()) { return false; }
                pNeighbor = branchPosition.Position;
                dNeighbor = branchPosition.Direction;
                toBranch = true;
            }
            else { return false; }
            return true;
        }

        private bool SetFromPosition(GraphPartNode from, int portFrom, GraphPartNode neighbor, int neighborPort)
        {
            if (portFrom != 0)
            {
                Connector connector = from.Value.GetConnector(portFrom);
                if (connector == null) { return false; }
                pFrom = from.Value.GetPosition(connector);
                dFrom = from.Value.GetDirection(connector);
            }
            else
            {
                BranchPosition branchPosition = new BranchPosition(from.Value, neighbor.Value, neighborPort);
                if (!branchPosition.GetPosition()) { return false; }
                pFrom = branchPosition.Position;
                dFrom = branchPosition.Direction;
                fromBranch = true;
            }
            return true;
        }

        private static void MoveNeighbor(GraphPartNode neighbor, Vector difference)
        {
            // Translates by minus difference. For example, with pFrom (0,0,0) and pNeighbor
            // (10,0,0), difference is (10,0,0) and the neighbour's transform receives a shift of
            // (-10,0,0).
            Matrix transform = new Matrix();
            transform.Translate(-difference.X, -difference.Y, -difference.Z);
            neighbor.Value.Transform.PreMultiPly(transform);
            neighbor.Value.TransformChanged = true;
        }

        private bool MoveOrStretchNeighbor(GraphPartNode gnode, GraphPartNode neighbor,
                    Vector dNode, int neighborPort, Point pNode, Point pNeighbor)
        {
            // Uses the segment's other end (port 2 if neighborPort is 1, otherwise port 1) to find
            // its axis a. If the gap b lies along that axis, the segment is only stretched to
            // pNode; otherwise it is projected and then moved. Returns false for port 0 or a
            // missing connector.
            if (neighborPort == 0) return false;
            int neighborFromPort = (neighborPort == 1) ? 2 : 1;
            Connector connec = neighbor.Value.GetConnector(neighborFromPort);
            if (connec == null) { return false; }
            Point pNeighborOther = neighbor.Value.GetPosition(connec);
            Vector a = pNeighborOther - pNeighbor;
            Vector b = pNeighbor - pNode;
            if (a.IsparallelTo(b))
            {
                return StretchNeighbor(gnode, neighbor, neighborPort, dNode, pNode);
            }
            return MoveAndStretchNeighbor(gnode, neighbor, neighborPort, dNode, pNode, pNeighbor, pNeighborOther);
        }

        private bool StretchNeighbor(GraphPartNode gnode, GraphPartNode neighbor, int neighborPort, Vector dNode, Point pNode)
        {
            // StretchSegment decides success, and the change flags are set only when it reports a
            // change.
            if (neighbor.Value.StretchSegment(pNode, dNode, neighborPort))
            {
                neighbor.Value.TransformChanged = true;
                neighbor.Value.PartChanged = true;
                return true;
            }
            return false;
        }

        private bool MoveAndStretchNeighbor(GraphPartNode gnode, GraphPartNode neighbor,
                    int neighborPort, Vector dNode, Point pNode, Point pNeighbor, Point pNeighborOther)
        {
            // Projects pNode onto the segment's axis and stretches the segment to that point, then
            // removes any remaining offset from pNode by a translation when it exceeds the
            // tolerance. Returns false when the projected point is within tolerance of pNeighbor
            // or the stretch fails, leaving the caller to translate the whole neighbour.
            InfiniteLine neighborLine = new InfiniteLine(pNeighbor, pNeighborOther);
            Point newPNeighbor = neighborLine.GetNearestPoint(pNode);
            if ((pNeighbor - newPNeighbor).Length > LayoutBase.MaximalConnectorDistance() &&
                neighbor.Value.StretchSegment(newPNeighbor, dNode, neighborPort))
            {
                Vector diff = newPNeighbor - pNode;
                if (diff.Length > LayoutBase.MaximalConnectorDistance())
                {
                    MoveNeighbor(neighbor, diff);
                }
                return true;
            }
            return false;
        }
        #endregion
    }
}
