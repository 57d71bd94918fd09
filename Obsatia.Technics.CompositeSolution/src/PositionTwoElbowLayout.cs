/*
 * Re-seats pairs of adjacent 45-degree elbows whose combined bend is 90 degrees but which are
 * separated by more than the connector tolerance. MakeLayoutOf walks the candidate's ordered node
 * list pairwise and filters each pair through a chain of checks that also fill the port fields. A
 * passing pair is merged into one Two45DegreeElbows part on the first node, placed from the stored
 * outer-end positions, then split back into two nodes and relinked. The checks, StoreLocation and
 * the placement methods share instance fields, so they must run in the order MakeLayoutOf and
 * PositionTwoElbows call them.
 */
using System;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.CompositeSolution.Layout;
using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution
{
    public class PositionTwoElbowLayout : LayoutBase
    {
        /// <summary>
        /// Ports of the elbow pair: the first elbow's outer and inner ports and the second elbow's
        /// inner and outer ports; 0 counts as unset.
        /// </summary>
        private int m_firstBeginPort;
        private int m_firstToSecondPort;
        private int m_secondtoFirstPort;
        private int m_secondEndPort;

        Solution m_candidate;
        GraphPartNode m_firstNode;
        GraphPartNode m_secondNode;

        /// <summary>
        /// Outer-end positions and outward directions saved by StoreLocation. MoveFirstElbow
        /// replaces the positions with corrected ones, which SetFirstNodeBack and SetSecondNodeBack
        /// then use.
        /// </summary>
        Geometry.Point m_inputPosition;
        Geometry.Vector m_inputDirection;
        double m_inputLength;
        Geometry.Point m_outputPosition;
        Geometry.Vector m_outputDirection;
        double m_outputLength;

        public override void MakeLayoutOf(Solution candidate)
        {
            m_candidate = candidate;

            GraphPartNodeCollection nodeList = candidate.GetOrderedNodeList();
            for (int i = 0; i < nodeList.Count - 1; i++)
            {
                m_firstNode = nodeList[i];
                m_secondNode = nodeList[i + 1];
                // Only consecutive list entries that are also graph neighbours form a pair.
                if (!m_firstNode.NeighborsContains(m_secondNode)) { continue; }
                // Pairs in which neither part changed are left as they are; at least one node must
                // have PartChanged set.
                if (!m_firstNode.Value.PartChanged
                        && !m_secondNode.Value.PartChanged)
                {
                    continue;
                }
                // Positions are read from both transforms, so both must already be set.
                if (!m_firstNode.Value.TransformSet
                        || !m_secondNode.Value.TransformSet)
                {
                    continue;
                }
                if (!TwoElbows()) { continue; }
                if (!Angle2x45()) { continue; }
                if (!SetPorts()) { continue; }
                if (!CorrectDirection()) { continue; }
                // A pair whose inner connectors already lie within tolerance needs no work and is
                // skipped.
                if (CorrectDistance()) { continue; }
                PositionTwoElbows();
                // Skips the second node of a repositioned pair so it does not start a new pair
                // with the next entry.
                i++;
            }
        }

        private bool TwoElbows()
        {
            if (m_firstNode.Value.Part.Type.Code == PartType.Elbow.Code
                    && m_secondNode.Value.Part.Type.Code == PartType.Elbow.Code)
            {
                return true;
            }
            return false;
        }

        private bool Angle2x45()
        {
            if (m_firstNode.Value.Part.Angle == 45.0
                    && m_secondNode.Value.Part.Angle == 45.0)
            {
                return true;
            }
            return false;
        }

        private bool SetPorts()
        {
            if (SetFirstPorts() && SetSecondPorts()) { return true; }
            return false;
        }

        private bool SetFirstPorts()
        {
            // Every port of the first elbow that faces the second node becomes the inner port, and
            // each other port becomes the outer one; both must end up nonzero.
            for (int p = 0; p < m_firstNode.PortsCount; p++)
            {
                if (m_firstNode.Neighbors(p) == m_secondNode)
                {
                    m_firstToSecondPort = m_firstNode.Ports(p);
                }
                else
                {
                    m_firstBeginPort = m_firstNode.Ports(p);
                }
            }
            return (m_firstToSecondPort != 0 && m_firstBeginPort != 0);
        }

        private bool SetSecondPorts()
        {
            for (int p = 0; p < m_secondNode.PortsCount; p++)
            {
                if (m_secondNode.Neighbors(p) == m_firstNode)
                {
                    m_secondtoFirstPort = m_secondNode.Ports(p);
                }
                else
                {
                    m_secondEndPort = m_secondNode.Ports(p);
                }
            }
            return (m_secondtoFirstPort != 0 && m_secondEndPort != 0);
        }

        // all directions point to the outside of the pieces
        private bool CorrectDirection()
        {
            // Two 45-degree bends total 90 degrees, so the outward directions at the outer ends
            // must be perpendicular within 0.01 radian. For example, (1,0,0) and (0,1,0) give π/2
            // and pass.
            Connector conBegin = m_firstNode.Value.GetConnector(m_firstBeginPort);
            Vector dirBegin = m_firstNode.Value.GetDirection(conBegin);

            Connector conEnd = m_secondNode.Value.GetConnector(m_secondEndPort);
            Vector dirEnd = m_secondNode.Value.GetDirection(conEnd);
            return (Math.Abs(dirEnd.GetAngleTo(dirBegin) - Math.PI / 2) < 0.01);
        }

        // these elbows might be mutually too far apart
        private bool CorrectDistance()
        {
            Connector conFirst = m_firstNode.Value.GetConnector(m_firstToSecondPort);
            Geometry.Point pFirst = m_firstNode.Value.GetPosition(conFirst);

            Connector conSecond = m_secondNode.Value.GetConnector(m_secondtoFirstPort);
            Geometry.Point pSecond = m_secondNode.Value.GetPosition(conSecond);
            return ((pSecond - pFirst).Length < LayoutBase.MaximalConnectorDistance());
        }

        private void PositionTwoElbows()
        {
            StoreLocation();
            ReplaceTwoElbowsByOneElbow();
            MoveFirstElbow();
            ReplaceOneElbowByTwoElbows();
        }

        private void StoreLocation()
        {
            PartNode firstElbow = m_firstNode.Value;
            Connector inputConnector = firstElbow.GetConnector(m_firstBeginPort);
            m_inputPosition = firstElbow.GetPosition(inputConnector);
            m_inputDirection = firstElbow.GetDirection(inputConnector);
            // MoveFirstElbow recomputes the input length from the merged part before using it.
            m_inputLength = inputConnector.ZaagMaat + inputConnector.InsteekMaat;
            PartNode secondElbow = m_secondNode.Value;
            Connector outputConnector = secondElbow.GetConnector(m_secondEndPort);
            m_outputPosition = secondElbow.GetPosition(outputConnector);
            m_outputDirection = secondElbow.GetDirection(outputConnector);
            m_outputLength = outputConnector.ZaagMaat + outputConnector.InsteekMaat;
        }

        private void ReplaceTwoElbowsByOneElbow()
        {
            // sort parts such that part 0 contains input, first port
            Part part0;
            Part part1;
            // The part whose outer port is 1 goes first in the merged part; when the first elbow's
            // outer port is not 1, the order is swapped.
            if (m_firstBeginPort == 1)
            {
                part0 = m_firstNode.Value.Part;
                part1 = m_secondNode.Value.Part;
            }
            else
            {
                part0 = m_secondNode.Value.Part;
                part1 = m_firstNode.Value.Part;
            }
            Two45DegreeElbows parts = new Two45DegreeElbows(part0);
            parts.SetSecondElbow(part1);
            // The first node now carries both elbows, and the second node leaves the graph until
            // SetSecondNodeBack adds it again.
            m_firstNode.Value.Part = parts;

            PartNodeList removeList = new PartNodeList();
            removeList.Add(m_secondNode);
            m_candidate.RemoveNodes(removeList);
        }

        private void MoveFirstElbow()
        {
            // Projects the stored output position onto the line through the input position along
            // the input direction. For example, input (0,0,0) along (1,0,0) with output (5,3,0)
            // gives (5,0,0).
            Geometry.Point inputPositionCorrected = new InfiniteLine(m_inputPosition, m_inputDirection).GetNearestPoint(m_outputPosition);

            PartNode elbow = m_firstNode.Value;
            Connector inputConnector = elbow.GetConnector(m_firstBeginPort);
            m_inputLength = inputConnector.ZaagMaat + inputConnector.InsteekMaat;
            // Offsets the point outward along the input direction by the merged part's input
            // connector length; with a length of 2, the example above becomes (7,0,0).
            m_inputPosition = inputPositionCorrected + m_inputDirection.MultiplyBy(m_inputLength);
            Connector outputConnector = elbow.GetConnector(m_firstToSecondPort);
            m_outputLength = outputConnector.ZaagMaat + outputConnector.InsteekMaat;
            elbow.SetPosition(inputConnector, m_inputPosition);
            elbow.SetDirection(inputConnector, m_inputDirection);
            Vector normal = m_inputDirection.CrossProduct(m_outputDirection);
            // The normal fixes the plane of the bend and is set only when the input and output
            // directions are not parallel, which the 90-degree check makes the usual case.
            if (normal.Length > 0.01)
            {
                elbow.SetNormal(inputConnector, outputConnector, normal);
            }
            // The merged part's inner-port position becomes the output position at which the
            // second elbow is placed.
            m_outputPosition = elbow.GetPosition(outputConnector);
        }

        private void ReplaceOneElbowByTwoElbows()
        {
            Two45DegreeElbows parts = m_firstNode.Value.Part as Two45DegreeElbows;
            // Splitting needs the merged part placed by ReplaceTwoElbowsByOneElbow.
            if (parts == null) { return; }
            SetFirstNodeBack(parts);
            SetSecondNodeBack(parts);
        }

        private void SetFirstNodeBack(Two45DegreeElbows parts)
        {
            int inPort = parts.InputPartInputPort(m_firstBeginPort);
            int outPort = parts.InputPartOutputPort(m_firstBeginPort);
            PartNode node = m_firstNode.Value;
            node.Part = parts.InputPart(m_firstBeginPort);
            node.SetPosition(inPort, m_inputPosition);
            node.SetDirection(inPort, m_inputDirection);
            Vector normal = m_inputDirection.CrossProduct(m_outputDirection);
            if (normal.Length > 0.01)
            {
                Connector inConnector = node.GetConnector(inPort);
                Connector outConnector = node.GetConnector(outPort);
                node.SetNormal(inConnector, outConnector, normal);
            }
            node.TransformChanged = true;
        }

        private void SetSecondNodeBack(Two45DegreeElbows parts)
        {
            int inPort = parts.OutputPartInputPort(m_firstToSecondPort);
            int outPort = parts.OutputPartOutputPort(m_firstToSecondPort);
            PartNode node = m_secondNode.Value;
            node.Part = parts.OutputPart(m_firstToSecondPort);
            // The second elbow is placed by its outer port at the corrected output position. Its
            // normal uses the reversed cross product and reversed connector order, mirroring the
            // first elbow.
            node.SetPosition(outPort, m_outputPosition);
            node.SetDirection(outPort, m_outputDirection);
            Vector normal = m_outputDirection.CrossProduct(m_inputDirection);
            if (normal.Length > 0.01)
            {
                Connector inConnector = node.GetConnector(inPort);
                Connector outConnector = node.GetConnector(outPort);
                node.SetNormal(outConnector, inConnector, normal);
            }
            node.TransformChanged = true;
            // Relinks the second node after the first with the original inner and outer ports,
            // undoing the earlier removal.
            m_candidate.AddAfter(m_firstNode, m_firstToSecondPort, m_secondtoFirstPort, m_secondNode, m_secondEndPort);
        }

    }
}
