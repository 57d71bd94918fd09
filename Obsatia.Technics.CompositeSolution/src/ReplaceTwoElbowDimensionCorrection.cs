/*
 * Resizes pairs of joined 45 degree elbows to a new dimension while keeping where the run enters
 * and leaves. Modify walks the ordered node list and, for each adjacent connected pair, tests the
 * part types, angles and dimensions. It then looks up the ports and checks that the outer
 * directions form a 90 degree turn of two 45s. A qualifying pair first has its outer connector
 * locations stored. The two elbows are merged into one Two45DegreeElbows part on the first node,
 * the second node is removed, and the base ModifyNode adapts the node to the turn. The merged part
 * is placed on the input line, then split back into two nodes and reconnected. All of these steps
 * share the per-pair fields, so they must run in this order.
 */
using System;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.CompositeSolution.Connection;
using Obsatia.Technics.Geometry;
using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution
{
	public class ReplaceTwoElbowDimensionCorrection : ReplaceFittingDimensionCorrection
	{
		private ShapeDimension m_dimension;

		private int m_firstBeginPort;
		private int m_firstToSecondPort;
		private int m_secondtoFirstPort;
		private int m_secondEndPort;

		private Solution m_candidate;

		private GraphPartNode m_firstNode;
		private GraphPartNode m_secondNode;

		private SewerTurn m_sewerTurn = new SewerTurn();
		private Point m_inputPosition;
		private Vector m_inputDirection;
		private double m_inputLength;
		private Point m_outputPosition;
		private Vector m_outputDirection;
		private double m_outputLength;

		public ReplaceTwoElbowDimensionCorrection(Specification specification, SingleSolver singleSolver, ShapeDimension newDimension)
			: base(specification, singleSolver, null)
		{
			m_dimension = newDimension;
		}

		/// <summary>
		/// i++ after a replacement skips the second elbow, so it is not paired again with the next
		/// node. The &amp;&amp; chain runs the type, angle and dimension checks before any port
		/// lookup or change.
		/// </summary>
		public override void Modify(Solution candidate)
		{
			m_candidate = candidate;
			GraphPartNodeCollection vector = candidate.GetOrderedNodeList();
			for (int i = 0; i < vector.Count-1; i++)
			{
				m_firstNode = vector[i];
				m_secondNode = vector[i+1];
				if (m_firstNode.NeighborsContains(m_secondNode) && TwoElbows() && Angle45() && OtherDimension() && ModifyTwoElbows())
				{
					i++;
				}
			}
		}

		private bool TwoElbows()
		{
			if (m_firstNode.Value.Part.Type.Code == PartType.Elbow.Code && m_secondNode.Value.Part.Type.Code == PartType.Elbow.Code)
			{
				return true;
			}
			return false;
		}

		private bool Angle45()
		{
			if (m_firstNode.Value.Part.Angle == 45 && m_secondNode.Value.Part.Angle == 45)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// True when any connector of either elbow differs from the target dimension; pairs already
		/// fully at that dimension are left alone.
		/// </summary>
		private bool OtherDimension()
		{
			foreach (var connector in m_firstNode.Value.Part.Connectors)
			{
				if (connector.Dimension != m_dimension)
				{
					return true;
				}
			}
			foreach (var connector in m_secondNode.Value.Part.Connectors)
			{
				if (connector.Dimension != m_dimension)
				{
					return true;
				}
			}
			return false;
		}

		private bool ModifyTwoElbows()
		{
			if (!SetPorts())
			{
				return false;
			}
			SetSewerTurn();
			if (m_sewerTurn.Angle90IsTwo45Elbows())
			{
				ReplaceTwoElbows();
				return true;
			}
			return false;
		}

		private bool SetPorts()
		{
			if (SetFirstPorts() && SetSecondPorts())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Every port that does not lead to the second node becomes the begin port, so the last one
		/// wins. A port number of 0 counts as not found.
		/// </summary>
		private bool SetFirstPorts()
		{
			for (int port = 0; port < m_firstNode.PortsCount; port++)
			{
				if (m_firstNode.Neighbors(port) != m_secondNode)
				{
					m_firstBeginPort = m_firstNode.Ports(port);
				}
				else
				{
					m_firstToSecondPort = m_firstNode.Ports(port);
				}
			}
			return m_firstToSecondPort != 0 && m_firstBeginPort != 0;
		}

		private bool SetSecondPorts()
		{
			for (int port = 0; port < m_secondNode.PortsCount; port++)
			{
				if (m_secondNode.Neighbors(port) != m_firstNode)
				{
					m_secondEndPort = m_secondNode.Ports(port);
				}
				else
				{
					m_secondtoFirstPort = m_secondNode.Ports(port);
				}
			}
			return m_secondtoFirstPort != 0 && m_secondEndPort != 0;
		}

		/// <summary>
		/// Uses only the outer ports, so the turn covers the whole pair.
		/// </summary>
		private void SetSewerTurn()
		{
			Vector inVector = m_firstNode.Value.GetDirection(m_firstBeginPort);
			m_sewerTurn.SetFromDirection(inVector);
			Vector outVector = m_secondNode.Value.GetDirection(m_secondEndPort);
			m_sewerTurn.SetToDirection(outVector);
		}

		private void ReplaceTwoElbows()
		{
			StoreLocation();
			ReplaceTwoElbowsByOneElbow();
			MoveFirstElbow();
			ReplaceOneElbowByTwoElbows();
		}

		private void StoreLocation()
		{
			PartNode partNode = m_firstNode.Value;
			Connector connector = partNode.GetConnector(m_firstBeginPort);
			m_inputPosition = partNode.GetPosition(connector);
			m_inputDirection = partNode.GetDirection(connector);
			// This connector length is used when stepping the input point along its direction.
			m_inputLength = connector.ZaagMaat + connector.InsteekMaat;

			partNode = m_secondNode.Value;
			connector = partNode.GetConnector(m_secondEndPort);
			m_outputPosition = partNode.GetPosition(connector);
			m_outputDirection = partNode.GetDirection(connector);
			m_outputLength = connector.ZaagMaat + connector.InsteekMaat;
		}

		/// <summary>
		/// A begin port of 1 decides which elbow is the input part of the combined part.
		/// </summary>
		private void ReplaceTwoElbowsByOneElbow()
		{
			Part firstInput;
			Part secondOutput;
			if (m_firstBeginPort == 1)
			{
				firstInput = m_firstNode.Value.Part;
				secondOutput = m_secondNode.Value.Part;
			}
			else
			{
				firstInput = m_secondNode.Value.Part;
				secondOutput = m_firstNode.Value.Part;
			}

			var elbow = new Two45DegreeElbows(firstInput);
			elbow.SetSecondElbow(secondOutput);
			m_firstNode.Value.Part = elbow;
			// remove node
			PartNodeList p = new PartNodeList();
			p.Add(m_secondNode);
			m_candidate.RemoveNodes(p);

			// fix node
			ModifyNode(m_candidate, m_firstNode, m_sewerTurn);
		}

		private void MoveFirstElbow()
		{
			// Projects the old output point onto the input line, then offsets it by the merged
			// part's input connector length. Example: foot (0,0,0), direction (1,0,0) and length
			// 50 give input (50,0,0).
			Point outputPosition = new InfiniteLine(m_inputPosition, m_inputDirection).GetNearestPoint(m_outputPosition);
			PartNode partNode = m_firstNode.Value;
			Connector connector2 = partNode.GetConnector(m_firstBeginPort);
			m_inputLength = connector2.ZaagMaat + connector2.InsteekMaat;

			m_inputPosition = outputPosition + m_inputDirection.MultiplyBy(m_inputLength);
			Connector connector = partNode.GetConnector(m_firstToSecondPort);
			m_outputLength = connector.ZaagMaat + connector.InsteekMaat;
			partNode.SetPosition(connector2, m_inputPosition);
			partNode.SetDirection(connector2, m_inputDirection);
			
			// A normal is set only when the directions are not parallel (cross product longer than
			// 0.01), which fixes the plane of the turn.
			Vector normal = m_inputDirection.CrossProduct(m_outputDirection);
			if (normal.Length > 0.01)
			{
				partNode.SetNormal(connector2, connector, normal);
			}
			// The merged part's output point becomes the anchor for the second elbow.
			m_outputPosition = partNode.GetPosition(connector);
		}

		private void ReplaceOneElbowByTwoElbows()
		{
			var parts = m_firstNode.Value.Part as Two45DegreeElbows;
			if (parts == null)
			{
				return;
			}

			SetFirstNodeBack(parts);
			SetSecondNodeBack(parts);
		}

		/// <summary>
		/// Restores the input elbow on the first node through the combined part's port mapping and
		/// anchors it at the new input position.
		/// </summary>
		private void SetFirstNodeBack(Two45DegreeElbows parts)
		{
			int firstFirst = parts.InputPartInputPort(m_firstBeginPort);
			int firstSecond = parts.InputPartOutputPort(m_firstBeginPort);
			PartNode firstPartNode = m_firstNode.Value;
			firstPartNode.Part = parts.InputPart(m_firstBeginPort);
			firstPartNode.SetPosition(firstFirst, m_inputPosition);
			firstPartNode.SetDirection(firstFirst, m_inputDirection);
			Vector normal = m_inputDirection.CrossProduct(m_outputDirection);
			if (normal.Length > 0.01)
			{
				Connector firstIn = firstPartNode.GetConnector(firstFirst);
				Connector firstOut = firstPartNode.GetConnector(firstSecond);
				firstPartNode.SetNormal(firstIn, firstOut, normal);
			}
			firstPartNode.TransformSet = true;
			firstPartNode.TransformChanged = true;
			firstPartNode.PartChanged = true;
		}

		private void SetSecondNodeBack(Two45DegreeElbows parts)
		{
			int lastFirst = parts.OutputPartInputPort(m_firstToSecondPort);
			int lastSecond = parts.OutputPartOutputPort(m_firstToSecondPort);
			PartNode lastPartNode = m_secondNode.Value;
			lastPartNode.Part = parts.OutputPart(m_firstToSecondPort);
			lastPartNode.SetPosition(lastSecond, m_outputPosition);
			lastPartNode.SetDirection(lastSecond, m_outputDirection);
			
			// The cross product and the connector order are both reversed relative to the first
			// node.
			Vector normal = m_outputDirection.CrossProduct(m_inputDirection);
			if (normal.Length > 0.01)
			{
				Connector lastIn = lastPartNode.GetConnector(lastFirst);
				Connector lastOut = lastPartNode.GetConnector(lastSecond);
				lastPartNode.SetNormal(lastOut, lastIn, normal);
			}

			lastPartNode.TransformSet = true;
			lastPartNode.TransformChanged = true;
			lastPartNode.PartChanged = true;

			// Re-inserts the second node after the first, using the original connecting and end
			// ports.
			m_candidate.AddAfter(m_firstNode, m_firstToSecondPort, m_secondtoFirstPort, m_secondNode, m_secondEndPort);
		}
	}
}
