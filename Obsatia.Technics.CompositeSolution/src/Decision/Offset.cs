/*
 * Sets the offset of each general reducer in a result list from how two pipe ends sit against each
 * other. A caller fills From, PortFrom, To, PortTo and RESLIST and then calls AddOffset().
 * AddOffset checks that both ends are placed and parallel, then runs every node through the same
 * steps: pick a "V" part with a general node implementation, read the end dimensions, decide
 * Forward, build a cross-section frame, measure the offset, map it to an alignment and hand that
 * to ReducerOffset. The private fields hold the state of the reducer being handled and are
 * overwritten for each node, so the steps must run in this order.
 */
using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Decision
{
    /// <summary>
    /// Sets the offset of general reducers, type "V", from how the connected pipes are placed
    /// against each other.
    /// </summary>
    public class Offset
    {
        /// <summary>
        /// From and To name the two pipe ends, each with its port number; a port of 0 counts as
        /// unset and stops AddOffset.
        /// </summary>
        public GraphPartNode From;
        public int PortFrom;
        public GraphPartNode To;
        public int PortTo;
        /// <summary>
        /// The nodes to examine; any part that is not a general "V" reducer is skipped without
        /// change.
        /// </summary>
        public ResultaatLijst RESLIST;
        private Part part;
        private ShapeDimension fromDimension;
        private ShapeDimension toDimension;
        private bool Forward;
        private Vector offset;
        private Vector direction;
        private Vector widthDirection;
        private Vector heightDirection;
        private PipeAlignmentPoint alignment;

        public void AddOffset()
        {
            // Zero ports, missing nodes or unplaced ends, and ends that are not parallel, leave
            // every reducer untouched.
            if (From == null || PortFrom == 0 || To == null || PortTo == 0 || !From.Value.TransformSet || !To.Value.TransformSet)
                return;
            if (!DirectionsParallel())
                return;

            foreach (var gnode in RESLIST)
                AddOffset(gnode);
        }

        private bool DirectionsParallel()
        {
            var fromConnector = From.Value.GetConnector(PortFrom);
            if (fromConnector == null)
                return false;
            var toConnector = To.Value.GetConnector(PortTo);
            if (toConnector == null)
                return false;
                // A missing connector on either end counts as not parallel, so nothing is changed.
                return From.Value.GetDirection(fromConnector).IsparallelTo(To.Value.GetDirection(toConnector));

        }

        /// <summary>
        /// Handles one node. Called directly, it centres the reducer when an end is unplaced, where
        /// AddOffset would return without changes.
        /// </summary>
        public void AddOffset(GraphPartNode gnode)
        {
            if (!GetPart(gnode)) return;

            if (! GenericPart()) return;

            SetDimensions();
            SetForward();
            // With an end still unplaced the reducer is centred.
            if (!TransformSet())
            {
                alignment = PipeAlignmentPoint.Middle;
                SetReducerOffset();
                return;
            }
            GetDirections();
            if (!DirectionsParallel())
                return;
            GetOffset();
            GetPipeAlignment();
            SetReducerOffset();
        }

        private bool GetPart(GraphPartNode gnode)
        {
            var partNode = gnode.Value;
            part = partNode.Part;
            // Also stores the part in the shared field, which the later steps read.
            if (part.Type.Code != "V")
                return false;
            return true;
        }

        private bool GenericPart()
        {
            var nodeImpl = part.NodeImplementation;
            if (nodeImpl == null || !nodeImpl.General)
                return false;
            return true;
        }

        private void SetDimensions()
        {

            // These dimensions come from the pipe ends, not the reducer; SetForward then compares
            // the From one with the reducer's connector 1.
            fromDimension = From.Value.GetConnector(PortFrom).Dimension;
            toDimension = To.Value.GetConnector(PortTo).Dimension;
         }

        private void SetForward()
        {
            // Forward means the reducer's connector 1 matches the From side; directions, offset
            // and the dimension order all follow this.
            Forward = fromDimension == part.GetConnector(1).Dimension;
        }

        private bool TransformSet()
        {
            return From.Value.TransformSet && To.Value.TransformSet;
        }

        private void GetDirections()
        {
            if (Forward)
            {
                // The width direction is negated, so in GetPipeAlignment a positive component
                // along it reads as right and a negative one as left.
                direction = From.Value.GetDirection(PortFrom);
                widthDirection = From.Value.GetWidthDirection(PortFrom).MultiplyBy(-1);
            }
            else
            {
                direction = To.Value.GetDirection(PortTo);
                widthDirection = To.Value.GetWidthDirection(PortTo).MultiplyBy(-1);
            }
            // Width and height directions give the cross-section frame the offset is measured in.
            heightDirection = direction.CrossProduct(widthDirection);
        }

        private void GetOffset()
        {
            // The offset always runs from the end matching connector 1 to the other end. For
            // example, with Forward true, From at (0,0,0) and To at (0,5,0), the offset is
            // (0,5,0).
            if (Forward)
                offset = To.Value.GetPosition(PortTo) - From.Value.GetPosition(PortFrom);
            else
                offset = From.Value.GetPosition(PortFrom) - To.Value.GetPosition(PortTo);

        }

        private void GetPipeAlignment() 
        {
            const double tolerance = 0.01;
            // Offsets shorter than 0.01 count as none and keep the centred alignment.
            alignment = PipeAlignmentPoint.Middle;
            if (offset.Length < tolerance)
                return;
            // Offsets within 1 unit on an axis count as centred on it; e.g. a width component of
            // -3 means left.
            const double centreTolerance = 1.0;
            // For example, a width component of 0.5 and a height component of 2 give only top, so
            // the result is TopMiddle.
            var widthOffset = offset.InProduct(widthDirection);
            var left = widthOffset < -centreTolerance;
            var right = widthOffset > centreTolerance;
            var heightOffset = offset.InProduct(heightDirection);
            var top = heightOffset > centreTolerance;
            var bottom = heightOffset < -centreTolerance;
            GetAlignment(left, right, top, bottom);
        }

        private void GetAlignment(bool left, bool right, bool top, bool bottom)
        {
            // Height picks the row first and width then picks the column. Top and bottom cannot
            // both hold, because one needs a component above 1 and the other below -1.
            if (top)
                GetTopAlignment(left, right);
            else if (bottom)
                GetBottomAlignment(left, right);
            else
                GetMiddleAlignment(left, right);
        }

        private void GetTopAlignment(bool left, bool right)
        {
            if (left)
            {
                alignment = PipeAlignmentPoint.TopLeft;
                return;
            }
            if (right)
            {
                alignment = PipeAlignmentPoint.TopRight;
                return;
            }
            alignment = PipeAlignmentPoint.TopMiddle;
        }

        private void GetBottomAlignment(bool left, bool right)
        {
            if (left)
            {
                alignment = PipeAlignmentPoint.BottomLeft;
                return;
            }
            if (right)
            {
                alignment = PipeAlignmentPoint.BottomRight;
                return;
            }
            alignment = PipeAlignmentPoint.BottomMiddle;
        }

        private void GetMiddleAlignment(bool left, bool right)
        {
            if (left)
            {
                alignment = PipeAlignmentPoint.Left;
                return;
            }
            if (right)
            {
                alignment = PipeAlignmentPoint.Right;
                return;
            }
            alignment = PipeAlignmentPoint.Middle;
        }

        private void SetReducerOffset()
        {
            // ReducerOffset always takes the larger-side dimension in its connector-1 order, and
            // the part is then evaluated again.
            const bool influence = false;
            ReducerOffset reducerOffset;
            if (Forward)
            {
                reducerOffset = new ReducerOffset
                    (fromDimension, toDimension,
                    influence, part.GetDisplayParameters());
            }
            else
            {
                reducerOffset = new ReducerOffset
                    (toDimension, fromDimension,
                    influence, part.GetDisplayParameters());
            }
            // The chosen alignment, or Middle from the unplaced case, is passed to ReducerOffset
            // before the part is evaluated.
            reducerOffset.SetOffset(alignment);
            var eval = new PartEvaluator();
            eval.Evaluate(part);
        }
    }
}
