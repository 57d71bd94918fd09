/*
 * Places one node at a running level and slope. Set first tilts the node: a segment is tilted
 * about its rotation port, and any other node is tilted about its rotation port or else its
 * orientation port. Set then lifts the rotation port to Value and advances Value for the next
 * node. Callers fill the public fields before each Set, and Value carries over between calls,
 * which lets one instance walk a chain.
 */
using DecisionModel.Resultaat;
using Geo = Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Path
{
    public class Level
    {
        public GraphPartNode Node;
        public double Value;
        /// <summary>
        /// Port that is tilted and put at height Value.
        /// </summary>
        public int RotationPort;
        /// <summary>
        /// Port toward the next node, or 0 for none; it also feeds the horizontal length and the
        /// next level.
        /// </summary>
        public int OrientationPort;
        public double Slope;
        /// <summary>
        /// When false, nothing is tilted, but the node is still moved to Value.
        /// </summary>
        public bool ChangeSlope = true;
        private GraphPartNodeCollection nodeCollection = new GraphPartNodeCollection();
        private HorizontalDistance horizontalDistance = new HorizontalDistance();
        /// <summary>
        /// Horizontal length of a segment, measured before it is tilted and used to advance Value.
        /// </summary>
        private double currentHorizontalDistance;
        private Direction direction;

        public void Set()
        {
            GetDirection();

            if (Node.Value.IsSegment)
            {
                RotateSegment();
            }
            else
            {
                RotateNonSegment();
            }

            MoveNode();
            UpdateLevel();
        }

        private void GetDirection()
        {
            direction = new Direction(Node, RotationPort);
        }

        private void GetCurrentHorizontalDistance()
        {
            nodeCollection.Clear();
            nodeCollection.Add(Node);
            currentHorizontalDistance = horizontalDistance.GetDistance(nodeCollection, RotationPort, OrientationPort);
        }

        private void RotateSegment()
        {
            // Only a near-horizontal segment is measured and tilted; a steep segment keeps its
            // angle.
            if (direction.IsHorizontal())
            {
                GetCurrentHorizontalDistance();

                if (ChangeSlope)
                {
                    direction.SetSlope(Slope);
                }
            }
        }

        private void RotateNonSegment()
        {
            // Non-segments skip all work here when ChangeSlope is false, whereas segments are
            // still measured.
            if (!ChangeSlope) return;

            if (direction.IsHorizontal())
            {
                direction.SetSlope(Slope);
                return;
            }
            
            if (OrientationPort != 0)
            {
                direction = new Direction(Node, OrientationPort);

                if (direction.IsHorizontal())
                {
                    // The orientation port faces the other way, so the slope is negated to tilt
                    // the part the same way along the run.
                    direction.SetSlope(-Slope);
                }
            }
        }

        private void MoveNode()
        {
            // The direction is rebuilt after tilting, so a port that is no longer horizontal is
            // left at its current height.
            if (new Direction(Node, RotationPort).IsHorizontal())
            {
                Geo.Point pos = Node.Value.GetPosition(RotationPort);
                pos.Z = Value;
                Node.Value.SetPosition(RotationPort, pos);
            }
        }

        private void UpdateLevel()
        {
            // direction was captured before the tilt, so this test uses the orientation the node
            // had on entry.
            if (IsHorizontalSegment())
            {
                if (Slope != 0.0)
                {
                    // A 2000-long horizontal segment at slope 0.01 raises Value by 20 for the next
                    // node.
                    Value += currentHorizontalDistance*Slope;
                }
            }
            else
            {
                // For other nodes, the next level is taken from where the orientation port
                // actually ended up.
                if (OrientationPort != 0)
                {
                    Value = Node.Value.GetPosition(OrientationPort).Z;
                }
            }
        }

        private bool IsHorizontalSegment()
        {
            return direction.IsHorizontal() && Node.Value.IsSegment;
        }
    }
}
