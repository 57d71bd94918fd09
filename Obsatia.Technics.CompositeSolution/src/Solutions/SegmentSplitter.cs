/*
 * Cuts long segment parts of a solution into several pieces laid end to end, optionally joined by
 * coupling parts, and splices the resulting chain back into the solution. SplitSegments collects
 * the segment nodes. For each one, Split reads the end connection methods, picks a coupling
 * through the single solver, asks the segment division for the piece lengths, clones the node once
 * per extra piece, positions the pieces along the segment and links them into m_subSolution.
 * AddSubSolution then keeps the original graph node as the first piece and inserts the rest after
 * it. All per-segment data lives in fields that Split resets and overwrites, so the steps must run
 * in the order Split gives and one segment is handled at a time.
 */
using System;

using Obsatia.Technics.Geometry;
using Obsatia.Technics.Geometry.Division;
using Obsatia.Technics.Catalog;
using DecisionModel.Resultaat;
using Obsatia.Technics.CompositeSolution.Decision;

namespace Obsatia.Technics.CompositeSolution.Solutions
{
    /// <summary>
    /// Creates new npc solutions for a give solution
    /// </summary>
    public class SegmentSplitter
    {
        #region Constructor

        /// <summary>
        /// The division object is reused for every segment; GetDivision sets its Length and
        /// CouplingLength on each split.
        /// </summary>
        public SegmentSplitter(SegmentDivision division, SingleSolver singleSolver)
        {
            m_division = division;
            m_singleSolver = singleSolver;
        }

        #endregion

        /// <summary>
        /// Splits the given candidate in sub solutions which are added nested
        /// </summary>
        /// <param name="candidate"></param>
        public void SplitSegments(Solution candidate)
        {
            m_errors.Clear();
            // Segment nodes are gathered first, so the candidate is not changed while it is being
            // enumerated and pieces added by a split are not split again.
            GraphPartNodeCollection gnodes = new GraphPartNodeCollection();
            foreach (GraphPartNode gnode in candidate)
            {
                if (gnode.Value.IsSegment)
                {
                    gnodes.Add(gnode);
                }
            }

            foreach (GraphPartNode gnode in gnodes)
            {
                // When Split returns false the segment stays as it was and nothing is added.
                if (Split(gnode))
                {
                    AddSubSolution(candidate, gnode);
                }
            }
        }

        /// <summary>
        /// Splits the giving part node in to segment based upon the segment division
        /// </summary>
        /// <param name="gnode"></param>
        /// <returns></returns>
        private bool Split(GraphPartNode gnode)
        {
            // Both collections are shared by all segments, so they are emptied before each split.
            m_partNodes.Clear();
            m_subSolution.Clear();

            PartNode partNode = gnode.Value;

            // StoreConnectionMethods must come before GetCoupling, because the coupling search
            // uses the stored end dimension and method. GetCoupling must come before GetDivision,
            // which needs the coupling length. Every step up to GetPosition only reads the node,
            // so an early false leaves it untouched. From RemoveConnectionMethods on, the node is
            // modified.
            StoreConnectionMethods(partNode);
            GetCoupling(partNode);

            // When no coupling was found, m_couplingPart is null at this point.
            m_segmentConnectionMethods = new SegmentConnectionMethods(m_couplingPart);

            if (!GetDivision(partNode))
            {
                return false;
            }

            if (!GetPosition(partNode))
            {
                return false;
            }

            RemoveConnectionMethods(partNode);
            Copy(partNode);
            SetPositions();
            RestoreConnectionMethods();
            SetConnections();
            return true;
        }

        /// <summary>
        /// Stores the connection dimensions
        /// </summary>
        /// <param name="partNode"></param>
        void StoreConnectionMethods(PartNode partNode)
        {
            // A missing connector falls back to ConnectionMethod.NotApplicable and
            // ShapeDimension.Null.
            Connector connectorStart = partNode.GetConnector(1);
            if (connectorStart != null)
            {
                m_startConnectionMethod = connectorStart.ConnectionMethod;
                m_startDimension = connectorStart.Dimension;
            }
            else
            {
                m_startConnectionMethod = ConnectionMethod.NotApplicable;
                m_startDimension = ShapeDimension.Null;
            }

            Connector connectorEnd = partNode.GetConnector(2);
            if (connectorEnd != null)
            {
                m_endConnectionMethod = connectorEnd.ConnectionMethod;
                m_endDimension = connectorEnd.Dimension;
            }
            else
            {
                m_endConnectionMethod = ConnectionMethod.NotApplicable;
                m_endDimension = ShapeDimension.Null;
            }
        }

        /// <summary>
        /// Gets the coupling length and part from the last connector size
        /// </summary>
        /// <param name="partNode"></param>
        private void GetCoupling(PartNode partNode)
        {
            // The fields are reset first, so a failed search leaves a length of 0 and no part. The
            // division then works without a gap between the pieces.
            m_couplingLength = 0;
            m_couplingPart = null;
            // The query asks for a coupling with the segment's end dimension on both sides.
            SolutionType solutionType = new SolutionType(PartType.Coupling);
            solutionType.Dimension = m_endDimension;
            solutionType.OutputDimension = m_endDimension;
            solutionType.ConnectionMethod = ConnectionMethod.AnyMethodToSegment;
            solutionType.ContraMethod = null;

            PartCollection couplingParts = new PartCollection();
            if (!m_singleSolver.GetSilent(couplingParts, solutionType))
            {
                // could not find a coupling
                return;
            }

            foreach (Part couplingPart in couplingParts)
            {
                int fromPort = 1;
                int toPort = 2;
                // Both segment flags are true, so CheckCoupling only tests each connector's method
                // against the pipe material, and the method arguments are not used. The first part
                // that passes and has both connectors is taken.
                if (CheckCoupling(couplingPart, fromPort, toPort, true, true, m_endConnectionMethod, m_endConnectionMethod, partNode.Part.Material, partNode.Part.Material))
                {
                    Connector c1 = couplingPart.GetConnector(1);
                    if (c1 == null)
                    {
                        continue;
                    }
                    Connector c2 = couplingPart.GetConnector(2);
                    if (c2 == null)
                    {
                        continue;
                    }
                    double[] direction1 = c1.Position;
                    double[] direction2 = c2.Position;
                    // The coupling length is the x position of connector 2 minus that of connector
                    // 1, rounded. For example, x positions of 0 and 52.6 give 53. Only the x
                    // coordinates are used.
                    m_couplingLength = System.Math.Round(direction2[0] - direction1[0]);
                    m_couplingPart = couplingPart;
                    return;
                }
            }
        }


        /// <summary>
        /// Checks if the coupling fits the criteria
        /// </summary>
        /// <param name="couplingPart"></param>
        /// <param name="port1"></param>
        /// <param name="port2"></param>
        /// <param name="fromSegment"></param>
        /// <param name="toSegment"></param>
        /// <param name="fromConnectionMethod"></param>
        /// <param name="toConnectionMethod"></param>
        /// <param name="fromMaterial"></param>
        /// <param name="toMaterial"></param>
        /// <returns></returns>
        private bool CheckCoupling(Part couplingPart, int port1, int port2, bool fromSegment, bool toSegment,
            ConnectionMethod fromConnectionMethod, ConnectionMethod toConnectionMethod, Material fromMaterial, Material toMaterial)
        {
            // Only parts with exactly two connectors count as couplings.
            if (couplingPart.GetConnectors().Count != 2)
            {
                return false;
            }

            // check from connection point
            int fromPort2 = port1;
            Connector fromConnector = couplingPart.GetConnector(fromPort2);
            if (fromConnector == null)
            {
                return false;
            }

            // check to connection point
            int toPort2 = port2;
            Connector toConnector = couplingPart.GetConnector(toPort2);
            if (toConnector == null)
            {
                return false;
            }

            // check from connection method
            if (fromSegment)
            {
                // A segment side is checked against the material, and any other side against the
                // given connection method. The to side below follows the same rule.
                if (!fromConnector.ConnectionMethod.FitsOnMaterial(fromMaterial))
                {
                    return false;
                }
            }
            else
            {
                if (!fromConnector.ConnectionMethod.Fits(fromConnectionMethod))
                {
                    return false;
                }
            }

            // check to connection method
            if (toSegment)
            {
                if (!toConnector.ConnectionMethod.FitsOnMaterial(toMaterial))
                {
                    return false;
                }
            }
            else
            {
                if (!toConnector.ConnectionMethod.Fits(toConnectionMethod))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Removes the connection methods so that we get the segment minimal nominal size
        /// </summary>
        /// <param name="partNode"></param>
        private void RemoveConnectionMethods(PartNode partNode)
        {
            Connector connector1 = partNode.GetConnector(1);
            if (connector1 != null)
            {
                // The connectors get the segment methods from SegmentConnectionMethods. Copy runs
                // after this, so the clones are taken while these methods are set.
                // RestoreConnectionMethods later puts the stored methods back on the two outer
                // ends only.
                connector1.ConnectionMethod = m_segmentConnectionMethods.StartSegmentMethod;
            }

            Connector connector2 = partNode.GetConnector(2);
            if (connector2 != null)
            {
                connector2.ConnectionMethod = m_segmentConnectionMethods.EndSegmentMethod;
            }
        }

        /// <summary>
        /// Do the division and get the list of lengths which are allowed.
        /// </summary>
        /// <param name="partNode"></param>
        /// <returns></returns>
        private bool GetDivision(PartNode partNode)
        {
            double splitLength = partNode.Length;
            // A segment shorter than the minimal rest length is not split.
            if (splitLength < m_division.MinimalRestLength)
            {
                return false;
            }

            // The loop returns false if the segment is shorter than any standard length, so it
            // must be at least as long as the longest one. For example, with standard lengths 3000
            // and 6000, a segment of 5000 is not split.
            foreach (double standardLength in m_division.StandardLengths)
            {
                if (splitLength < standardLength)
                {
                    return false;
                }
            }

            // The division holds state: Length and CouplingLength must be set before Optimize, and
            // Count and the indexer then read its result.
            m_division.Length = splitLength;
            m_division.CouplingLength = m_couplingLength;
            if (!m_division.Optimize())
            {
                return false;
            }

            if (m_division.Count < 2)
            {
                // a single piece is not split
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the start position and directions for all sub solutions
        /// </summary>
        /// <param name="partNode"></param>
        /// <returns></returns>
        private bool GetPosition(PartNode partNode)
        {
            // All piece positions are measured from connector 1 of the original node.
            Connector subConnector = partNode.GetConnector(1);
            if (subConnector == null)
            {
                return false;
            }

            // Get start point and directions
            m_startPoint = partNode.GetPosition(subConnector);
            m_widthDirection = partNode.GetWidthDirection(subConnector);

            // The direction is from previous to next node.
            m_direction = partNode.GetDirection(subConnector).MultiplyBy(-1);

            return true;
        }

        /// <summary>
        /// Copies the all parts nodes with the given length.
        /// </summary>
        /// <param name="partNode"></param>
        private void Copy(PartNode partNode)
        {
            // The original node is reused as the first piece, and one clone is added per extra
            // piece, so m_partNodes.Count equals m_division.Count. The clones are marked as not
            // existing.
            m_partNodes.Add(partNode);
            for (int i = 1; i < m_division.Count; i++)
            {
                PartNode p = partNode.CloneValues();
                p.Existing = false;
                m_partNodes.Add(p);
            }
        }

        private void SetPositions()
        {
            Point startPoint = m_startPoint;
            for (int index = 0; index < m_partNodes.Count; index++)
            {
                // Each piece starts where the previous one ended plus one coupling length. For
                // example, with lengths [6000, 4000] and a coupling of 10, the pieces run from 0
                // to 6000 and from 6010 to 10010 along m_direction.
                double length = m_division[index];
                Point endPoint = startPoint + m_direction.MultiplyBy(length);

                m_partNodes[index].SetSegment(startPoint, endPoint, m_widthDirection);
                startPoint = endPoint + m_direction.MultiplyBy(m_couplingLength);
            }
        }

        private void RestoreConnectionMethods()
        {
            // Only the outer ends get their original methods back; the inner ends keep the segment
            // methods.
            Connector connector1 = m_partNodes[0].GetConnector(1);
            if (connector1 != null)
            {
                connector1.ConnectionMethod = m_startConnectionMethod;
            }

            Connector connector2 = m_partNodes[m_partNodes.Count - 1].GetConnector(2);
            if (connector2 != null)
            {
                connector2.ConnectionMethod = m_endConnectionMethod;
            }
        }

        /// <summary>
        /// Sets the connections between the part nodes
        /// </summary>
        private void SetConnections()
        {
            // Adds the first part node.
            GraphPartNode gnode = new GraphPartNode(m_partNodes[0]);
            // The first piece is the sub-solution's start node, at port 1.
            m_subSolution.AddNode(gnode);
            m_subSolution.StartNode = gnode;
            m_subSolution.StartPort = 1;

            for (int i = 1; i < m_partNodes.Count; i++)
            {
                // When a coupling is inserted, each gap gets its own new PartNode built from the
                // same m_couplingPart. The chain is built with the same ports 2 and 1 used for
                // EndPort and StartPort.
                if (m_segmentConnectionMethods.InsertCoupling())
                {
                    GraphPartNode gnode1 = new GraphPartNode(new PartNode(m_couplingPart, false, null, 0, 0.0));
                    m_subSolution.AddAfter(gnode, 2, 1, gnode1, 2);
                    gnode = gnode1;
                }

                GraphPartNode gnode2 = new GraphPartNode(m_partNodes[i]);
                m_subSolution.AddAfter(gnode, 2, 1, gnode2, 2);
                gnode = gnode2;
                // The last piece becomes the end node, at port 2.
                if (i == m_partNodes.Count - 1)
                {
                    m_subSolution.EndNode = gnode2;
                    m_subSolution.EndPort = 2;
                }
            }
        }

        /// <summary>
        /// Adds the sub solutions to the original solution.
        /// </summary>
        /// <param name="candidate"></param>
        /// <param name="gnode"></param>
        private void AddSubSolution(Solution candidate, GraphPartNode gnode)
        {
            // Finds the port to connect with.
            int gnodePort = 2;
            // If nothing is attached to port 2, neighbor stays null and neighborPort stays 1 when
            // passed on.
            GraphPartNode neighbor = null;
            int neighborPort = 1;

            for (int i = 0; i < gnode.NeighborsCount; i++)
            {
                if (gnode.Ports(i) == gnodePort)
                {
                    neighbor = gnode.Neighbors(i);
                    neighborPort = gnode.NeighborPorts(i);
                    break;
                }
            }

            AddSubSolutionBetween(candidate, gnode, gnodePort, neighborPort, neighbor);
        }

        private void AddSubSolutionBetween(Solution candidate, GraphPartNode gnode, int port, int neighborPort, GraphPartNode neighbor)
        {
            // The start node is removed from the solution.
            GraphPartNode removeNode = m_subSolution.StartNode;
            // Split succeeds only with at least two pieces, so the start node has a next node,
            // either a coupling or the second piece, and Neighbors(0) is taken as that node.
            GraphPartNode newStartNode = removeNode.Neighbors(0);
            m_subSolution.StartNode = newStartNode;
            // The start node's value is m_partNodes[0], which is the original part node now
            // shortened to the first piece. The graph node in the candidate keeps it. The first
            // sub-solution node is dropped, and the rest of the chain is inserted between gnode's
            // port and the neighbor.
            gnode.Value = removeNode.Value;
            PartNodeList removeNodes = new PartNodeList();
            removeNodes.Add(removeNode);
            m_subSolution.RemoveNodes(removeNodes);

            candidate.AddNewSolutionBetween(gnode, port, m_subSolution, neighborPort, neighbor);
        }


        /// <summary>
        /// Gets the errors found which occurred in one of the sub-solution.
        /// </summary>
        public CompositionErrorCollection Errors
        {
            get
            {
                return m_errors;
            }
        }

        private SegmentDivision m_division;
        private SingleSolver m_singleSolver;
        private SegmentConnectionMethods m_segmentConnectionMethods;

        /// <summary>
        /// These are the connection methods of the original end connectors, read before they are
        /// replaced and put back afterwards.
        /// </summary>
        private ConnectionMethod m_startConnectionMethod;
        private ConnectionMethod m_endConnectionMethod;
        private ShapeDimension m_startDimension;
        private ShapeDimension m_endDimension;
        /// <summary>
        /// The coupling length is 0 when no coupling was found.
        /// </summary>
        private double m_couplingLength;
        private Part m_couplingPart;


        private Point m_startPoint;
        private Vector m_widthDirection;
        private Vector m_direction;
        /// <summary>
        /// Holds the pieces of the segment being split; the first entry is always the original part
        /// node.
        /// </summary>
        private PartNodeCollection m_partNodes = new PartNodeCollection();
        private Solution m_subSolution = new Solution();
        private CompositionErrorCollection m_errors = new CompositionErrorCollection();
    }
}
