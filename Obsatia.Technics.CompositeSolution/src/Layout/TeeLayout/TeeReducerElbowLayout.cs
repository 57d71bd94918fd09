/*
 * Positions the tee of a TeeSegmentSolution and then the parts chained on its branch port.
 * PositionTee combines the solution's intersection point, lengths, reducer asymmetry and tee,
 * total and elbow angles into a signed distance p along the end direction. It places the tee's
 * start connector there, facing back along that direction, and orients the tee by a normal. A walk
 * from the tee's branch port then places each neighbor connector to connector until it reaches the
 * branch node or a visited node.
 */
using DecisionModel.Resultaat;
using Obsatia.Technics.CompositeSolution.Solutions.TeeSolutions;
using Obsatia.Technics.Geometry;
using System;
using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution.Layout.TeeLayout
{
    class TeeReducerElbowLayout : LayoutBase
    {
        public override void MakeLayoutOf(Solution candidate)
        {
            if (candidate is TeeSegmentSolution)
                PositionTee((TeeSegmentSolution)candidate);
        }

        private void PositionTee(TeeSegmentSolution teeSolution)
        {
            // This operation implements the positioning of a tee.

            var X = teeSolution.GetIntersection();
            var ZP = teeSolution.GetTeeInputZaagmaat();
            var AA = teeSolution.GetTeeBranchZaagmaat();
            var ZQ = teeSolution.GetElbowInputZaagmaat();
            var ZV = teeSolution.GetReducerLength();
            // c sums the tee branch ZaagMaat, the reducer length and the elbow input ZaagMaat, and
            // is the side length passed to ComputeDistanceFromNodeToIntersection.
            var c = AA + ZV + ZQ;

            var B = teeSolution.GetTeeAngle();
            var totalAngle = teeSolution.ComputeTotalAngle();
            var C = teeSolution.GetElbowAngle();

            var ZL = teeSolution.GetElbowOutputZaagmaat();
            var V = teeSolution.GetReducerAsymmetry();
            var dir1 = teeSolution.GetBranchDirection();
            var dir2 = teeSolution.GetEndDirection().GetNormal();
            var normal = dir2.CrossProduct(dir1);
            if (normal.Length < 0.01) // branch is parallel to end direction
                return;

            // p takes the triangle distance, adds the elbow shift, and subtracts the asymmetry
            // shift and the tee input ZaagMaat, giving the start connector's offset from X along
            // dir2.
            var p = ComputeDistanceFromNodeToIntersection(c, B, totalAngle)
                  + ComputeInexactElbowShift(ZL, C, B, totalAngle)
                  - ComputeReducerAsymmetryShift( V, dir2, normal, B, C)
                  - ZP;
            var a = X + dir2.MultiplyBy(p);
            var teeNode = teeSolution.TeeNode.Value;
            teeNode.SetPosition(teeSolution.TeeStartPort, a);
            teeNode.SetDirection(teeSolution.TeeStartPort, dir2.MultiplyBy(-1));
            normal = normal.GetNormal().MultiplyBy(-1);
            teeNode.SetNormal(teeNode.GetConnector(teeSolution.TeeEndPort), teeNode.GetConnector(teeSolution.TeeBranchPort), normal);
            teeNode.TransformSet = true;
            teeNode.TransformChanged = true;
            var n3 = teeNode.GetDirection(teeSolution.TeeBranchPort).CrossProduct(dir1);
            // n3 is normalized only when the tee's branch direction and dir1 are not parallel. A
            // short n3 makes PositionNode skip SetNormal, since that call needs normal.Length >
            // 0.01.
            if (n3.Length > 0.01)
                n3 = n3.GetNormal().MultiplyBy(-1);
            PositionReducerOrElbow(teeSolution, n3);
        }

        private double ComputeReducerAsymmetryShift(double reducerAsymmetry, 
            Vector endDirection, Vector normal,
            double degreeAngleT, double degreeAngleElbow)
        {
            if (Math.Abs(reducerAsymmetry) < 0.01)
                return 0;
            var angle = (degreeAngleT * Math.PI / 180);
            if (Math.Abs(angle) < 0.01)
                return 0;

            // yAngle is the angle from the z axis to the end direction: within 45° the shift keeps
            // its sign, beyond 135° it is reversed, and in between it is 0.
            var direction = 1.0;
            var yAngle = new Vector(0.0, 0.0, 1.0).GetAngleTo(endDirection);
            if (Math.Abs(yAngle) > 0.25 * Math.PI)
            {
                if (Math.Abs(yAngle) < 0.75 * Math.PI)
                    return 0;
                direction = -1.0;
            }
            double shift;
            // With an elbow angle under 1° the asymmetry is divided by sin of the tee angle;
            // otherwise it is multiplied. For V = 10, a tee angle of 45° and the end direction
            // along z, that gives 14.14 or 7.07.
            if (degreeAngleElbow < 1 && Math.Abs(Math.Sin(angle)) > 0.01)
                shift = direction * reducerAsymmetry / Math.Sin(angle);
            else
                shift = direction * reducerAsymmetry * Math.Sin(angle);
            return shift;
        }

        /// <summary>
        /// Computes the distance from node to intersection of axis tee and T-branch, when parallel p a = p b.
        /// </summary>
        /// <param name="c">length</param>
        /// <param name="B">Angle of T-branch</param>
        /// <param name="C">Total angle</param>
        private double ComputeDistanceFromNodeToIntersection(double c, double B, double C)
        {
            if (Math.Abs(B - C) < 0.01)
                return 0;
            if (Math.Abs(B) < 0.01)
                return 0;
            if (Math.Abs(C) < 0.01)
                return 0;
            // The law of sines gives a, then the law of cosines with angle C − B gives the third
            // side. For c = 100, B = 45 and C = 90: a = 70.71 and the result is sqrt(5000 + 10000
            // − 10000) = 70.71, positive because C − B > 0.
            var a = c *  (Math.Sin(B * Math.PI / 180) / Math.Sin(C * Math.PI / 180));
            var angle = C - B;
            var distanceToProjection = Math.Sqrt(a * a + c * c - 2 * a * c * Math.Cos(angle * Math.PI / 180));
            if (angle > 0)
                return distanceToProjection;
            return (-distanceToProjection);
        }

        /// <summary>
        /// Compensate for the shift of the elbow light angle is not equal T angle. In this case the shift is small.
        /// </summary>
        private double ComputeInexactElbowShift(double zaagMaatElbow, double degreeAngleElbow, double B, double C)
        {
            if (degreeAngleElbow < 0.01)
                return 0;

            if (zaagMaatElbow < 0.01)
                return 0;

            // The caller passes the tee angle as B and the total angle as C. For ZL 50, tee 45°,
            // total 92° and elbow 45°, diffAngle is 2° and the shift is 50·tan 2° ≈ 1.75;
            // differences over 45° give 0.
            var inexactness = C - B;
            if (Math.Abs(inexactness) < 0.01)
                return 0;

            var diffAngle = inexactness - degreeAngleElbow;
            if (Math.Abs(diffAngle) < 0.01 || Math.Abs(diffAngle) > 45)
                return 0;
            return zaagMaatElbow * Math.Tan(diffAngle * Math.PI / 180);
        }

        private void PositionReducerOrElbow(TeeSegmentSolution teeSolution, Vector normal)
        {
            var tee = teeSolution.TeeNode;
            var teePort = teeSolution.TeeBranchPort;
            var branch = teeSolution.BranchNode;
            var branchPort = teeSolution.BranchPort;

            // Visited flags are cleared first so that flags left by earlier passes do not stop the
            // walk.
            teeSolution.ResetVisited();
            RecursivePositionNeighborOf(tee, teePort, branchPort, branch, normal);
        }

        private void RecursivePositionNeighborOf(GraphPartNode gnode, int port, int branchPort,
                GraphPartNode branchNode, Vector normal)
        {
            gnode.Visited = true;
            // Only the first port entry equal to port is followed. The walk stops at the branch
            // node or at any node already visited.
            for (var i = 0; i < gnode.PortsCount; i++)
            {
                if (gnode.Ports(i) != port)
                    continue;
                var neighborNode = gnode.Neighbors(i);
                if (!neighborNode.Visited && neighborNode != branchNode && neighborNode != branchNode)
                {
                    var neighborPort = gnode.NeighborPorts(i);
                    PositionReducerAndElbow(gnode, port, branchPort, branchNode, normal, neighborNode, neighborPort);
                }
                break;
            }
        }

        private void PositionReducerAndElbow(GraphPartNode gnode, int port, int branchPort,
                GraphPartNode branchNode, Vector normal, GraphPartNode neighborNode, int neighborPort)
        {
            PositionNode(gnode, port, neighborPort, neighborNode, normal);
            // The walk leaves through the first port other than the entry port, so for a part with
            // more than two ports only that one is followed.
            for (var j = 0; j < neighborNode.PortsCount; j++)
            {
                if (neighborNode.Ports(j) == neighborPort)
                    continue;
                var nextPort = neighborNode.Ports(j);
                RecursivePositionNeighborOf(neighborNode, nextPort, branchPort, branchNode, normal);
                break;
            }
        }

        private void PositionNode(GraphPartNode fixedNode, int fixedPort, int movePort,
            GraphPartNode moveNode, Vector normal)
        {
            var position = fixedNode.Value.GetPosition(fixedPort);
            moveNode.Value.SetPosition(movePort, position);
            var direction = fixedNode.Value.GetDirection(fixedPort);
            moveNode.Value.SetDirection(movePort, direction.MultiplyBy(-1));
            // Maps 1 to 2 and every other port to 1, so the moved node is handled as having
            // connectors 1 and 2.
            var opposite = movePort == 1 ? 2 : 1;

            // When the other connector is not parallel to the incoming direction, the node is
            // oriented by the reversed normal. Otherwise only a reducer is adjusted, through
            // SetUpwarts.
            if (!moveNode.Value.GetDirection(opposite).IsparallelTo(direction) && normal.Length > 0.01)
                moveNode.Value.SetNormal(moveNode.Value.GetConnector(movePort),
                moveNode.Value.GetConnector(opposite), normal.MultiplyBy(-1));
            else if (moveNode.Value.Part.Type.Code == PartType.Reducer.Code)
                moveNode.Value.SetUpwarts(moveNode.Value.GetConnector(movePort), moveNode.Value.GetConnector(opposite));

            moveNode.Value.TransformSet = true;
            moveNode.Value.TransformChanged = true;
        }
    }
}
