using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Layout.Elbow
{
    public class PositionElbowLayout : LayoutBase
    {
        public override void MakeLayoutOf(Solution candidate)
        {
            // Elbows are the parts with type code "B"; every such node in the candidate is
            // handled.
            foreach (var gnode in candidate)
                if (gnode.Value.Part.Type.Code == "B")
                    PositionElbow(gnode);
        }

        private void PositionElbow(GraphPartNode gnode)
        {
            // Only an elbow with exactly two neighbours is placed.
            if (gnode.NeighborsCount != 2)
                return;
            // Fist adjacent part in RESLIST determines the position of the elbow
            SetPosition(gnode.Neighbors(0).Value, gnode.NeighborPorts(0), gnode.Ports(0), gnode.Value,
                                            gnode.Ports(1), gnode.NeighborPorts(1),
                                            gnode.Neighbors(1).Value);
        }

        private void SetPosition(PartNode fromNode, int fromPort, int inputPort, PartNode elbowNode, int outputPort, int toPort, PartNode toNode)
        {
            // this function belongs to the transformation of Elbow

            if (!fromNode.TransformSet) return;
            var fromConnector = fromNode.GetConnector(fromPort);
            if (fromConnector == null) return;
            if (!toNode.TransformSet) return;
            var toConnector = toNode.GetConnector(toPort);
            if (toConnector == null) return;

            // X on l1 (the extension of AB)
            var fromPosition = fromNode.GetPosition(fromConnector);
            var fromDirection = fromNode.GetDirection(fromConnector);
            var l1 = new InfiniteLine(fromPosition, fromDirection);

            // Y on l2 (the extension of CD)
            var toPosition = toNode.GetPosition(toConnector);
            var toDirection = toNode.GetDirection(toConnector);
            var l2 = new InfiniteLine(toPosition, toDirection);

            // The elbow corner is the single crossing of the two connector axes; parallel or skew
            // axes leave the elbow unplaced.
            var xy = l1.IntersectWith(l2);
            if (xy.Length != 1) return;

            // Complete elbow

            // first determine the input connector of the elbow

            var inputConnector = elbowNode.GetConnector(inputPort);
            if (inputConnector == null) return;
            var inputZaagma = new Vector(inputConnector.Position);
            var z4 = inputZaagma.Length;
            // A negative cut length means a connector set back behind the corner, so S moves
            // forward along the axis instead of back.
            if (inputConnector.ZaagMaat < 0)
                z4 = -z4;

            // Given the length z4 of AS, we obtain the position of S
            var s = xy[0] + fromDirection.MultiplyBy(-z4);
            elbowNode.SetPosition(inputConnector, s);

            // set direction of the input connector equal to AB               
            var inverseFromDir = fromDirection.MultiplyBy(-1);
            elbowNode.SetDirection(inputConnector, inverseFromDir);

            // Orient the shape of the elbow
            var direction = fromDirection.CrossProduct(toDirection);
            // Parallel in and out directions give no bend plane; the position is set but the
            // transform is not marked as set.
            if (direction.Length < 0.01) return;

            var outputConnector = elbowNode.GetConnector(outputPort);
            if (outputConnector == null) return;
            elbowNode.SetNormal(inputConnector, outputConnector, direction);


            elbowNode.TransformSet = true;
            elbowNode.TransformChanged = true;
        }
    }
}
