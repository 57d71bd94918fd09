/*
 * Finds where a branch node meets its main node and which way the branch points there. Either
 * constructor records the branch connector, a starting position and the reversed connector
 * direction. It then classifies the pair by which nodes are segments, by the round or rectangular
 * shape of both dimensions and by the branch part's implementation. Position and Direction keep
 * these starting values until GetPosition succeeds. GetPosition moves the position onto the main
 * part's space and, for pipe-part branches on round or rectangular segment spaces, replaces the
 * direction with the surface one.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.CompositeSolution.Layout.Branching;
using Obsatia.Technics.Geometry;
using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution
{
	public class BranchPosition
	{
		private PartNode m_mainNode;
		private PartNode m_branchNode;
		private int m_branchPort;
		private Connector m_branchConnector;
		private Point m_branchPosition;
		private Vector m_branchDirection;
		private BranchType m_branchType;
		private ShapeDimension m_dimension;
		private ShapeDimension m_branchDimension;
		private BranchShapeType m_branchShapeType;
		private NodeImplementation m_branchNodeImplementation;

		private Vector m_direction;

		public Point Position => m_branchPosition;

		public Vector Direction => m_direction;

		public BranchPosition(PartNode mainNode, PartNode branchNode, int branchPort)
		{
			m_mainNode = mainNode;
			m_branchNode = branchNode;
			m_branchPort = branchPort;
			m_branchConnector = m_branchNode.GetConnector(m_branchPort);
			m_branchPosition = m_branchNode.GetPosition(m_branchConnector);
			m_branchDirection = m_branchNode.GetDirection(m_branchConnector).MultiplyBy(-1.0);
			m_direction = new Vector(m_branchDirection);
			SetBranchType();
			SetMainDimension();
			SetBranchDimension();
			SetBranchShapeType();
			SetBranchNodeImplementation();
		}

		/// <summary>
		/// For a new branch node: the connector comes from newNode, while the position and reversed
		/// direction come from the segment's port.
		/// </summary>
		public BranchPosition(PartNode mainNode, PartNode branchSegmentNode, int branchSegmentPort, PartNode newNode, int newNodeInputPort)
		{
			m_mainNode = mainNode;
			m_branchNode = newNode;
			m_branchPort = newNodeInputPort;
			m_branchConnector = m_branchNode.GetConnector(m_branchPort);
			m_branchPosition = branchSegmentNode.GetPosition(branchSegmentPort);
			m_branchDirection = branchSegmentNode.GetDirection(branchSegmentPort).MultiplyBy(-1.0);
			m_direction = new Vector(m_branchDirection);
			SetBranchType();
			SetMainDimension();
			SetBranchDimension();
			SetBranchShapeType();
			SetBranchNodeImplementation();
		}

		private void SetBranchType()
		{
			if (m_mainNode.IsSegment)
			{
				if (m_branchNode.IsSegment)
				{
					m_branchType = BranchType.segmentOnSegment;
				}
				else
				{
					m_branchType = BranchType.fittingOnSegment;
				}
			}
			else if (m_branchNode.IsSegment)
			{
				m_branchType = BranchType.segmentOnFitting;
			}
			else
			{
				m_branchType = BranchType.fittingOnFitting;
			}
		}

		/// <summary>
		/// For fittingOnFitting and fittingOnSegment, the main dimension comes from connector 1.
		/// Otherwise it comes from the connector at the interpretation's input port, or is
		/// ShapeDimension.Null when that port has no connector.
		/// </summary>
		private void SetMainDimension()
		{
			if (m_branchType == BranchType.fittingOnFitting || m_branchType == BranchType.fittingOnSegment)
			{
				m_dimension = m_mainNode.GetConnector(1).Dimension;
				return;
			}
			int index = m_mainNode.Part.Interpretation.InputPort;
			Connector connector = m_mainNode.GetConnector(index);
			if (connector == null)
			{
				m_dimension = ShapeDimension.Null;
			}
			else
			{
				m_dimension = connector.Dimension;
			}
		}

		/// <summary>
		/// For fittingOnFitting and segmentOnFitting, the dimension comes from the branch node's
		/// connector 1. Otherwise the output port is tried, then the branch port, and
		/// ShapeDimension.Null is used when neither has a connector.
		/// </summary>
		private void SetBranchDimension()
		{
			if (m_branchType == BranchType.fittingOnFitting || m_branchType == BranchType.segmentOnFitting)
			{
				m_branchDimension = m_branchNode.GetConnector(1).Dimension;
				return;
			}
			int index = m_branchNode.Part.Interpretation.OutputPort;
			Connector connector = m_branchNode.GetConnector(index);
			if (connector == null)
			{
				index = m_branchNode.Part.Interpretation.BranchPort;
				connector = m_branchNode.GetConnector(index);
				if (connector == null)
				{
					m_branchDimension = ShapeDimension.Null;
				}
				else
				{
					m_branchDimension = connector.Dimension;
				}
			}
			else
			{
				m_branchDimension = connector.Dimension;
			}
		}

		/// <summary>
		/// Names read branch on main: roundOnRectangular is a round branch dimension on a
		/// rectangular main dimension.
		/// </summary>
		private void SetBranchShapeType()
		{
			if (m_dimension.IsRound())
			{
				if (m_branchDimension.IsRound())
				{
					m_branchShapeType = BranchShapeType.roundOnRound;
				}
				else
				{
					m_branchShapeType = BranchShapeType.rectangularOnRound;
				}
			}
			else if (m_branchDimension.IsRound())
			{
				m_branchShapeType = BranchShapeType.roundOnRectangular;
			}
			else
			{
				m_branchShapeType = BranchShapeType.rectangularOnRectangular;
			}
		}

		private void SetBranchNodeImplementation()
		{
			m_branchNodeImplementation = m_branchNode.Part.NodeImplementation;
		}

		/// <summary>
		/// Returns false when no position is found, leaving Position and Direction at their
		/// constructor values.
		/// </summary>
		public bool GetPosition()
		{
			switch (m_branchType)
			{
				case BranchType.fittingOnFitting:
					return GetFittingPosition();
				case BranchType.fittingOnSegment:
					return GetFittingPosition();
				case BranchType.segmentOnFitting:
					return GetSegmentPosition();
				case BranchType.segmentOnSegment:
					return GetSegmentPosition();
				default:
					return false;
			}
		}

		/// <summary>
		/// Pipe-part branches snap to the nearest surface point of the main part's space; the
		/// milled variant also uses the branch connector's outer diameter. A non-pipe round fitting
		/// on a round segment snaps to the nearest axis point and keeps its direction. Every other
		/// combination reports false.
		/// </summary>
		private bool GetFittingPosition()
		{
			if (m_branchNodeImplementation.PipePart)
			{
				PartSpace partSpace = PartSpace.Create(m_mainNode, 0.0);
				if (partSpace == null)
				{
					return false;
				}
				if (m_branchNodeImplementation.Milled)
				{
					m_branchPosition = partSpace.GetNearestSurfacePointMilled(m_branchPosition, m_branchDirection, m_branchConnector.OuterDiameter);
				}
				else
				{
					m_branchPosition = partSpace.GetNearestSurfacePoint(m_branchPosition, m_branchDirection);
				}
				GetFittingDirection(partSpace);
				return true;
			}
			if (m_branchType == BranchType.fittingOnSegment && m_branchShapeType == BranchShapeType.roundOnRound)
			{
				PartSpace partSpace2 = PartSpace.Create(m_mainNode, 0.0);
				m_branchPosition = partSpace2.GetNearestAxisPoint(m_branchPosition, m_branchDirection);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Other space types keep the reversed connector direction.
		/// </summary>
		private void GetFittingDirection(PartSpace partSpace)
		{
			if (partSpace is RoundSegmentSpace)
			{
				RoundSegmentSpace partSpace2 = (RoundSegmentSpace)partSpace;
				m_direction = partSpace2.GetNearestSurfaceDirection(m_branchPosition);
				return;
			}
			if (partSpace is RectangularSegmentSpace)
			{
				RectangularSegmentSpace partSpace3 = (RectangularSegmentSpace)partSpace;
				m_direction = partSpace3.GetNearestSurfaceDirection(m_branchPosition);
			}
		}

		/// <summary>
		/// Segment branches always use the milled surface point and keep their direction.
		/// </summary>
		private bool GetSegmentPosition()
		{
			PartSpace partSpace = PartSpace.Create(m_mainNode, 0.0);
			if (partSpace == null)
			{
				return false;
			}
			m_branchPosition = partSpace.GetNearestSurfacePointMilled(m_branchPosition, m_branchDirection, m_branchConnector.OuterDiameter);
			return true;
		}
	}
}
