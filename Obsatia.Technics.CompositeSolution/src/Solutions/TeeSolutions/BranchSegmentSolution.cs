/*
 * Models one through-run of a branching part: a start node and an end node on the main line, plus
 * a branch node and port, with the connector dimension at each. An instance is built either from
 * nodes, which are inserted into this solution, or by copying a BranchSegmentSolution or
 * TeeSegmentSolution. ComputeAngle gives the angle between the branch and the main line. AddBranch
 * either links the branch directly to the main node on the larger side and sets up a drilled
 * connection, or inserts a new part node between them. ConnectStartToEnd then closes the main
 * line: it merges start and end when their dimensions match, and otherwise stretches both toward
 * the branch line with an offset.
 */
using System;
using System.Linq;

using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Exceptions;

using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution.Solutions.TeeSolutions
{
    /// <summary>
    /// Holds (part of) a solution for a branch like a Junction or TeeSeparator.
    /// Main flow runs from StartPoint through this branch to the endPoint with endPort.
    /// </summary>
    public class BranchSegmentSolution : PathSolution
    {
        /// <summary>
        /// Dimension is read at the start connector and OutputDimension at the end connector. When
        /// copied from a tee, the larger of the two is placed in Dimension.
        /// </summary>
        public ShapeDimension Dimension { get { return m_dimension; } }
        public ShapeDimension OutputDimension { get { return m_outputDimension; } }
        public GraphPartNode BranchNode { get { return m_branchNode; } }
        public int BranchPort { get { return m_branchPort; } }
        public ShapeDimension BranchDimension { get { return m_branchDimension; } }

        /// <summary>
        /// Set by AddBranch when it inserts a new node: the new part's input port and branch port.
        /// </summary>
        public int NewNodeInputPort { get { return m_newNodeInputPort; } set { m_newNodeInputPort = value; } }
        public int NewNodeOutputPort { get { return m_newNodeOutputPort; } set { m_newNodeOutputPort = value; } }

        public GraphPartNode NewNode { get { return m_newNode; } set { m_newNode = value; } }

        private ShapeDimension m_dimension;
        private ShapeDimension m_outputDimension;
        private GraphPartNode m_branchNode;
        private int m_branchPort;
        private ShapeDimension m_branchDimension;
        private int m_newNodeInputPort;
        private int m_newNodeOutputPort;
        private GraphPartNode m_newNode;

        #region Constructors
        /// <summary>
        /// Without a start node, the end node also serves as the start.
        /// </summary>
        public BranchSegmentSolution(PartNode branchNode, int endBranchPort, PartNode endNode, int endPort)
        {
            Init(branchNode, endBranchPort, 0, null, endNode, endPort);
        }

        public BranchSegmentSolution(PartNode branchNode, int endBranchPort, int startPort, PartNode startNode, PartNode endNode, int endPort)
        {
            Init(branchNode, endBranchPort, startPort, startNode, endNode, endPort);
        }

        /// <summary>
        /// SetWithOther finds the branch node by its index in other. This works only when the base
        /// copy keeps the nodes at the same indices.
        /// </summary>
        public BranchSegmentSolution(PathSolution other)
            : base(other)
        {
            Init(other);
        }

        /// <summary>
        /// Accepts only BranchSegmentSolution and TeeSegmentSolution sources; any other source
        /// throws TechnicsException.
        /// </summary>
        private void Init(Solution other)
        {
            if (other is BranchSegmentSolution)
            {
                var otherBranch = other as BranchSegmentSolution;
                var dimension = otherBranch.Dimension;
                var outputDimension = otherBranch.OutputDimension;
                var branchDimension = otherBranch.BranchDimension;
                var otherBranchNode = otherBranch.BranchNode;
                var branchPort = otherBranch.BranchPort;            
                SetWithOther(other, dimension, outputDimension, branchDimension, otherBranchNode, branchPort);
            }
            else if (other is TeeSegmentSolution)
            {
                var otherBranch = other as TeeSegmentSolution;
                ShapeDimension dimension, outputDimension;
                // The larger side becomes Dimension. An input of 200 and output of 160 give
                // Dimension 200 and OutputDimension 160; an input of 160 and output of 200 are
                // swapped to the same result.
                if (otherBranch.OutputDimension > otherBranch.InputDimension)
                {
                    dimension = otherBranch.OutputDimension;
                    outputDimension = otherBranch.InputDimension;
                }
                else
                {
                    dimension = otherBranch.InputDimension;
                    outputDimension = otherBranch.OutputDimension;
                }
                var branchDimension = otherBranch.BranchDimension;
                var otherBranchNode = otherBranch.BranchNode;
                var branchPort = otherBranch.BranchPort;
                SetWithOther(other, dimension, outputDimension, branchDimension, otherBranchNode, branchPort);
            }
            else
            {
                throw new TechnicsException("BranchSolution may not be initialised with the other object");
            }
        }

        private void SetWithOther(Solution other, ShapeDimension dimension, ShapeDimension outputDimension, ShapeDimension branchDimension, GraphPartNode otherBranchNode, int branchPort)
        {
            m_dimension = dimension;
            m_outputDimension = outputDimension;
            m_branchDimension = branchDimension;
            // Takes this solution's node at the index where other holds its branch node. If no
            // index matches, BranchNode stays null.
            for (int i = 0; i < other.Count; i++)
            {
                if (other[i] == otherBranchNode)
                {
                    m_branchNode = this[i];
                }
            }
            m_branchPort = branchPort;
        }


        private void Init(PartNode branchNode, int endBranchPort, int startPort, PartNode startNode, PartNode mainNode, int endPort)
        {
            // With no start node, the main node is inserted once and used as both start and end.
            // StartPort becomes the port opposite endPort (2 gives 1, any other gives 2), and
            // Dimension below is read from that opposite connector.
            if (startNode == null)
            {
                EndNode = Insert(mainNode);
                EndPort = endPort;
                StartNode = EndNode;
                StartPort = endPort == 2 ? 1 : 2; // dummy assignment, not really needed
            }
            else
            {
                StartNode = Insert(startNode);
                EndNode = Insert(mainNode);
                StartPort = startPort;
                EndPort = endPort;
            }
            m_branchNode = Insert(branchNode);
            m_branchPort = endBranchPort;

            // Connectors must exist at StartPort, EndPort and the branch port; a null connector
            // makes the Dimension read throw.
            m_dimension = StartNode.Value.Part.GetConnector(StartPort).Dimension;
            m_outputDimension = EndNode.Value.Part.GetConnector(EndPort).Dimension;
            // This reads the branch part's connector at the branch port.
            m_branchDimension = m_branchNode.Value.Part.GetConnector(m_branchPort).Dimension;
        }
        #endregion
        #region compute
        /// <summary>
        /// Takes the angle between the branch direction at the branch port and the main direction
        /// at EndPort, converts it to degrees and rounds it to two decimals. ReduceAngle then turns
        /// 135 into 45 and leaves 90 as 90.
        /// </summary>
        public double ComputeAngle()
        {
            var dirEndPoint = EndNode.Value.GetDirection(EndPort);
            var angleInDegr = System.Math.Round((m_branchNode.Value.GetDirection(m_branchPort).GetAngleTo(dirEndPoint))*180/Math.PI, 2);
            return ReduceAngle(angleInDegr);         
        }

        /// <summary>
        /// Angles above 91 are replaced by their supplement: 91 is returned as is, and 91.5 becomes
        /// 88.5.
        /// </summary>
        private double ReduceAngle(double totalAngle)
        {
            if (totalAngle > 91)
            {
                return 180 - totalAngle;
            }
            return totalAngle;
        }
        #endregion

        #region sharedBranchElements
        /// <summary>
        /// Does nothing unless newPart has a through-going node implementation and connectors at
        /// both the input port and the branch port of its interpretation.
        /// </summary>
        public void AddBranch(Part newPart, bool branchConnectionWithBranchPart)
        {
            if (newPart.NodeImplementation == null)
            {
                return;
            }
            if (!newPart.NodeImplementation.ThroughGoing)
            {
                return;
            }
            var inputPort = newPart.Interpretation.InputPort; // should be out port actually, but need to work with Closed Part Interpretation            
            var BranchingPort = newPart.Interpretation.BranchPort;
            if (newPart.GetConnector(inputPort) == null || newPart.GetConnector(BranchingPort) == null)
            {
                return;
            }

            // The branch attaches to EndNode when OutputDimension is greater than Dimension, and
            // to StartNode otherwise.
            var graphNode = m_outputDimension > m_dimension ? EndNode : StartNode;

            // A part that is not physical, when no connection through the branch part is asked
            // for, becomes a direct edge from port 0 of the main node to the branch port, plus a
            // drilled connection. Otherwise the part gets its own node between the main node and
            // the branch node, entering at its input port and leaving at its branch port.
            if (!newPart.NodeImplementation.FysicalPart && !branchConnectionWithBranchPart)
            {
                AddUndirectedEdge(graphNode, m_branchNode, 0, m_branchPort);
                SetDrilled(inputPort, newPart, m_branchNode.Value, m_branchPort);

            }
            else
            {
                m_newNode = new GraphPartNode(new PartNode(newPart, false, null, 0, 0));
                m_newNodeInputPort = inputPort;
                m_newNodeOutputPort = BranchingPort;
                AddBetween(graphNode, 0, inputPort, m_newNode, BranchingPort, m_branchPort, m_branchNode);
            }
        }

        /// <summary>
        /// Builds a drilled connection on the branch part. It counts as milled when the branch port
        /// is 1, and the milling and tapping-head needs come from the virtual part. The main end
        /// direction, re-expressed in the branch node's frame, is passed to Segment.SetDrilled
        /// together with BranchDimension and Dimension.
        /// </summary>
        public void SetDrilled(int virtualInputPort, Part virtualPart,  PartNode branchNode, int branchPort)
        {
            var newPart = branchNode.Part;
            bool milled = branchPort == 1;
            bool milledInConnection = virtualPart.NodeImplementation.Milled;
            bool tappingHeadRequired = virtualPart.GetConnector(virtualInputPort).ConnectionMethod.TakenOut;
            var connection = DrilledConnection.Create(milledInConnection, tappingHeadRequired, null);
            connection.SetFromConnector(virtualPart, virtualInputPort);
            var branchDirection = GetRelativeDirection(branchNode, EndNode.Value.GetDirection(EndPort));
            var newSegment = new Segment() { Dimension = BranchDimension };
            newSegment.SetDrilled(newPart, milled, Dimension, connection, branchDirection.ToArray());
        }

        /// <summary>
        /// Inverts a matrix built from the node's Transform and applies it to a new vector built
        /// from direction.
        /// </summary>
        private static Vector GetRelativeDirection(PartNode branchNode, Vector direction)
        {
            var invertedTransform = new Matrix(branchNode.Transform);
            invertedTransform.Invert();
            var result = new Vector(direction);
            result.TransformBy(invertedTransform);
            return result;
        }
        #endregion

        #region sharedElements

        /// <summary>
        /// There is nothing to join when start and end are one node (as after building without a
        /// start node), when there is no end, or when the end is not a segment. Different start and
        /// end dimensions need a reduction, so both segments are stretched toward the branch; equal
        /// dimensions are merged into one segment.
        /// </summary>
        internal void ConnectStartToEnd()
        {
            if (StartNode == EndNode)
            {
                return;
            }

            if (EndNode == null)
            {
                return;
            }

            if (!EndNode.Value.IsSegment)
            {
                return;
            }

            if (m_dimension != m_outputDimension)
            {
                ConnectSegments();
                return;
            }

            UniteSegments();
        }

        private void ConnectSegments()
        {
            if (StartNode == null)
            {
                return;
            }
            if (!StartNode.Value.IsSegment)
            {
                return;
            }
            // The ports opposite StartPort and EndPort (1 gives 2, any other gives 1) are used for
            // the new edge and for stretching.
            var neighboursStart = StartPort == 1 ? 2 : 1;
            var neighborsEnd = EndPort == 1 ? 2 : 1;
            // The edge is added before the direction test, so it stays even when stretching is
            // skipped.
            AddUndirectedEdge(StartNode, EndNode, neighboursStart, neighborsEnd);
            var origin = StartNode.Value.GetPosition(StartPort);
            var direction = StartNode.Value.GetDirection(StartPort);
            var endPoint = EndNode.Value.GetPosition(EndPort);
            var endDirection = EndNode.Value.GetDirection(EndPort);
            var oppositeDirection = direction.MultiplyBy(-1);
            // Stretching needs the two port directions to point against each other along one axis;
            // otherwise only the edge remains.
            if (!oppositeDirection.IsCodirectionalTo(endDirection))
            {
                return;
            }
            var startConnector = StartNode.Value.GetConnector(StartPort);
            var endConnector = EndNode.Value.GetConnector(EndPort);
            // True when the start side is the larger. It sets the sign of the displacement and
            // decides which segment gets SkipPositionNew.
            bool shrinkEndSegmentBegin = startConnector.Dimension > EndNode.Value.GetConnector(EndPort).Dimension;
            var branchPoint = BranchNode.Value.GetPosition(BranchPort);
            var branchDirection = BranchNode.Value.GetDirection(BranchPort);
            var branchWidthDirection = BranchNode.Value.GetWidthDirection(BranchPort);
            var branchLine = new InfiniteLine(branchPoint, branchDirection);
            Vector displacement = GetDisplacement(oppositeDirection, branchDirection, branchWidthDirection, shrinkEndSegmentBegin);

            Point[] intersection;
            // A round section stops on the branch axis itself; a rectangular one stops where the
            // branch line meets the segment's box, projected back onto its axis.
            if (startConnector.Dimension.IsRound())
            {
                intersection = GetRoundIntersection(origin, oppositeDirection, branchLine);
            }
            else
            {
                var widthDirection = StartNode.Value.GetWidthDirection(StartPort);
                intersection = GetRectangularIntersection(origin, oppositeDirection, widthDirection, endPoint, startConnector.Dimension, branchLine);
            }
            if (intersection.Length != 0)
            {
                // For round sections on one axis, both crossings are the same point, so both
                // segments end at that point moved by the same displacement.
                var startPoint = intersection[0] + displacement;
                StartNode.Value.StretchSegment(startPoint, direction, neighboursStart);
                // SkipPositionNew is true on the start when the start is not the larger side, and
                // on the end when it is.
                StartNode.Value.SkipPositionNew = !shrinkEndSegmentBegin;
            }
            Point[] endIntersection;
            if (endConnector.Dimension.IsRound())
            {
                endIntersection = GetRoundIntersection(endPoint, oppositeDirection, branchLine);
            }
            else
            {
                var widthDirection = EndNode.Value.GetWidthDirection(EndPort);
                endIntersection = GetRectangularIntersection(endPoint, oppositeDirection, widthDirection, origin, endConnector.Dimension, branchLine);
            }

            if (endIntersection.Length != 0)
            {
                var endPointNew = endIntersection[0] + displacement;
                EndNode.Value.StretchSegment(endPointNew, endDirection, neighborsEnd);
                EndNode.Value.SkipPositionNew = shrinkEndSegmentBegin;
            }
        }

        /// <summary>
        /// The callers skip stretching when the result is empty.
        /// </summary>
        private static Point[] GetRoundIntersection(Point position, Vector direction, InfiniteLine branchLine)
        {
            var startLine = new InfiniteLine(position, direction);
            return startLine.IntersectWith(branchLine);
        }

        /// <summary>
        /// Builds a box along the axis from position to the foot of endPoint on that axis, with the
        /// given section. It finds where the branch line meets the box and projects that point back
        /// onto the axis. The result is empty when the line misses the box.
        /// </summary>
        private Point[] GetRectangularIntersection(Point position, Vector direction, Vector widthDirection, Point endPoint, ShapeDimension dimension, InfiniteLine branchLine)
        {
            var connectLine = new InfiniteLine(position, direction);
            var connectPoint = connectLine.GetNearestPoint(endPoint);

            var startPoint = GetSurfacePoint(position, connectPoint, widthDirection, dimension, branchLine);
            if (startPoint.Length == 0)
            {
                return new Point[0];
            }
            var startRealPoint = connectLine.GetNearestPoint(startPoint[0]);
            return new Point[] { startRealPoint };
        }

        
        /// Returns the intersection of the branch line with the segment surface
        /// that lies nearest to the given position.
        

        private static Point[] GetSurfacePoint(Point position, Point endPosition, Vector widthDirection, ShapeDimension dimension, InfiniteLine branchLine)
        {
            var segment = new RectangularSegment(position, endPosition, widthDirection, dimension.Width, dimension.Height);
            var intersectingPoints = segment.IntersectionWithLine(branchLine);
            // Zero or one crossing is returned unchanged. With two, the one closer to position is
            // kept, and the second one on a tie.
            if (intersectingPoints.Length < 2)
            {
                return intersectingPoints;
            }
            var vector1 = intersectingPoints[0] - position;
            var vector2 = intersectingPoints[1] - position;
            Point[] nearestPoint;
            if (vector1.Length < vector2.Length)
            {
                nearestPoint = new Point[] { intersectingPoints[0] };
            }
            else
            {
                nearestPoint = new Point[] { intersectingPoints[1] };
            }
            return nearestPoint;
        }

        /// Determines the extension of the side that continues to the output flow.
        /// The input side the small reduction is made.
        /// The dimension of the other side of the branch determined the size of the reduction.

        private Vector GetDisplacement(Vector direction, Vector branchDirection, Vector branchWidthDirection, bool forward)
        {
            // size1 is the branch's extent along the main direction. For a round branch it is the
            // outer diameter. Otherwise it is the larger of width and height, each scaled by the
            // absolute cosine between the main direction and that side, where the height side is
            // branch direction cross width direction.
            double size1;
            if (m_branchDimension.IsRound())
            {
                size1 = m_branchDimension.OuterDiameter;
            }
            else
            {
                var cosineOfAngle = Math.Abs(direction.InProduct(branchWidthDirection));
                var height = m_branchDimension.Width * cosineOfAngle;
                var heightVector = branchDirection.CrossProduct(branchWidthDirection);
                var cosineOfAngle2 = Math.Abs(direction.InProduct(heightVector));
                var height2 = m_branchDimension.Height * cosineOfAngle2;
                size1 = Math.Max(height, height2);
            }
            // Half the extent plus three times it, with the second term capped at 150: a round
            // branch of diameter 40 gives 20 + 120 = 140, and one of 100 gives 50 + 150 = 200.
            var size = size1 * 0.5+ Math.Min(150, 3 * size1);
            // The shift runs along direction when forward is true, and against it otherwise.
            var reduction = forward ? size : -size;
            return direction.MultiplyBy(reduction);
        }        

        private void UniteSegments()
        {
            if (StartNode != null && StartNode.Value.IsSegment)
            {
                var startPoint = StartNode.Value.GetPosition(StartPort);
                var endPoint = EndNode.Value.GetPosition(EndPort);

                var endDirection = EndNode.Value.GetDirection(EndPort);
                var line = new InfiniteLine(endPoint, endDirection);

                // A start point more than 0.1 away from the end segment's axis counts as not
                // aligned. Both segments are then left as they are, and StartNode is not moved to
                // EndNode.
                if (line.GetDistanceTo(startPoint) > 0.1)
                {
                    return;
                }
                var endWidthDirection = EndNode.Value.GetWidthDirection(EndPort);
                // The end segment is reshaped to run from the start's port position to its own,
                // keeping its width direction, and the start node is removed from the solution.
                EndNode.Value.SetSegment(startPoint, endPoint, endWidthDirection);
                var nodesToRemove = new PartNodeList();
                nodesToRemove.Add(StartNode);
                RemoveNodes(nodesToRemove);
            }
            // Also reached when the start is not a segment. Afterwards start and end are one node,
            // so a later ConnectStartToEnd returns at once.
            StartNode = EndNode;
        }

        #endregion

    }
}
