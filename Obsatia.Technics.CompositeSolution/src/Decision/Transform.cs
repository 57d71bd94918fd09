/*
 * Places the parts of a result list in space by walking it depth-first from From's port. Each
 * node's entry port gets the position of the port it joins, the reversed direction, and the
 * reversed width direction. When To has its transform set and its port is parallel to From's but
 * offset from From's line, the placement is eccentric. Width directions of nodes whose other port
 * lies off their own axis are then rotated using that offset. GetExcentricity fills
 * excentricDirection once, while the rotation point fields are overwritten for each node, so
 * SetRotation must run just before GetRotatedWidthDirection.
 */
using DecisionModel.Resultaat;
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Decision
{
    public class Transform
    {
        public GraphPartNode From;
        public int PortFrom;
        public GraphPartNode To;
        public int PortTo;
        public DecisionModel.Resultaat.ResultaatLijst RESLIST;
        
        private bool excentric;
        private Vector excentricDirection;
        private Point rotationPoint;
        private Point orientationPoint;
        private Point excentricPoint;

        /// <summary>
        /// Set a transformation (line and direction) for all nodes of a RESLIST
        /// </summary>
        public void SetTransform()
        {
            // Nothing is placed when the list has no start node or port, or when From is not
            // placed yet.
            if (RESLIST.StartNode == null) return;
            if (RESLIST.StartPort == 0) return;

            if (From.Value.TransformSet)
            {
                if (To == null || PortTo == 0 || !To.Value.TransformSet)
                {
                    excentric = false;
                }
                else
                {
                    GetExcentricity();
                }
                // Visited flags are cleared first because the recursion uses them to stop at nodes
                // already placed.
                RESLIST.ResetVisited();
                SetTransformRecursive(From, PortFrom, RESLIST.StartPort, RESLIST.StartNode);
            }
        }

        private void GetExcentricity()
        {
            Point fromPoint = From.Value.GetPosition(PortFrom);
            Vector fromDirection = From.Value.GetDirection(PortFrom);
            Point toPoint = To.Value.GetPosition(PortTo);
            if (!To.Value.GetDirection(PortTo).IsparallelTo(fromDirection))
            {
                excentric = false;
                return;
            }

            // For example, with From at (0,0,0) pointing along x and To at (10,5,0), the nearest
            // point on From's line is (10,0,0), 5 away. That is eccentric, and excentricDirection
            // becomes (0,5,0).
            excentric = SetRotation(fromPoint, fromDirection, toPoint);
            if (excentric)
            {
                excentricDirection = excentricPoint - rotationPoint;
            }
        }

        private void SetTransformRecursive(GraphPartNode from, int portFrom, int port, GraphPartNode gnode)
        {
            if (gnode.Visited) return;

            gnode.Visited = true;

            SetTransform(from, portFrom, port, gnode);

            SetTransformNeighbors(port, gnode);
        }

        private void SetTransformNeighbors(int port, GraphPartNode gnode)
        {
            // Every neighbor except the one on the entry port, which is the already-placed parent,
            // is placed against gnode's port i and entered through its own NeighborPorts(i).
            for (int i = 0; i < gnode.NeighborsCount; i++)
            {

                if (gnode.Ports(i) != port)
                {
                    SetTransformRecursive(gnode, gnode.Ports(i), gnode.NeighborPorts(i), gnode.Neighbors(i));
                }
            }
        }

        private void SetTransform(GraphPartNode from, int portFrom, int port, GraphPartNode gnode)
        {
            Point fromPoint = from.Value.GetPosition(portFrom);
            Vector fromDirection = from.Value.GetDirection(portFrom);
            Vector fromWidthDirection = from.Value.GetWidthDirection(portFrom);

            // Position and direction must be set before the width direction, because the rotation
            // check reads this node's port position and direction.
            SetPosition(port, gnode, fromPoint);

            SetDirection(port, gnode, fromDirection);

            SetWidthDirection(port, gnode, fromWidthDirection);
            
            gnode.Value.TransformSet = true;
            gnode.Value.TransformChanged = true;
        }

        private void SetPosition(int port, GraphPartNode gnode, Point fromPoint)
        {
            gnode.Value.SetPosition(port, fromPoint);
        }

        private void SetDirection(int port, GraphPartNode gnode, Vector fromDirection)
        {
            gnode.Value.SetDirection(port, fromDirection.MultiplyBy(-1));
        }

        private void SetWidthDirection(int port, GraphPartNode gnode, Vector fromWidthDirection)
        {
            Vector toWidthDirection = GetWidthDirection(port, gnode, fromWidthDirection);
            gnode.Value.SetWidthDirection(port, toWidthDirection);
        }

        private Vector GetWidthDirection(int port, GraphPartNode gnode, Vector fromWidthDirection)
        {
            Vector toWidthDirection = fromWidthDirection.MultiplyBy(-1);
            // With no eccentricity, or when the node's other port lies within 0.01 of its axis,
            // the plain reversed width is used.
            if (!excentric) return toWidthDirection;
            if (! SetRotation(port, gnode)) return toWidthDirection;

            // The reversed width is stored first because GetRotatedWidthDirection reads it back
            // from the node before rotating.
            gnode.Value.SetWidthDirection(port, toWidthDirection);
            return GetRotatedWidthDirection(port, gnode);
        }

        /// <summary>
        /// Define the rotation line from the direction of a port.
        /// </summary>
        private bool SetRotation(int port, GraphPartNode gnode)
        {
            Point pointOnLine = gnode.Value.GetPosition(port);
            Vector lineDirection = gnode.Value.GetDirection(port).MultiplyBy(-1);
            // The other of ports 1 and 2 gives the off-axis point.
            Point secondPoint = gnode.Value.GetPosition(port == 1 ? 2 : 1);

            return SetRotation(pointOnLine,lineDirection,secondPoint);
        }

        private bool SetRotation(Point pointOnLine, Vector lineDirection, Point secondPoint)
        {
            SetRotationPoints(pointOnLine, lineDirection, secondPoint);
            // Returns true only when the second point lies more than 0.01 from the line. For
            // example, a line through the origin along x with a second point at (0,3,0) gives a
            // distance of 3, so it returns true.
            if ((secondPoint - rotationPoint).Length > 0.01) return true;
            return false;
        }

        private void SetRotationPoints(Point pointOnLine, Vector lineDirection, Point secondPoint)
        {
            InfiniteLine rotationLine = new InfiniteLine(pointOnLine, lineDirection);
            rotationPoint = rotationLine.GetNearestPoint(secondPoint);
            // A point 1000 units along the line marks the axis direction for the rotation matrix.
            orientationPoint = rotationPoint + lineDirection.MultiplyBy(1000);
            excentricPoint = secondPoint;
        }

        private Vector GetRotatedWidthDirection(int port, GraphPartNode gnode)
        {
            Vector width = gnode.Value.GetWidthDirection(port);

            Point sourcePlaneRotationPoint = excentricPoint;
            // The matrix is built from the node's axis points, the node's off-axis point, and a
            // point offset from rotationPoint by the From–To eccentric direction.
            Point sourcePlaneOrientationPoint = rotationPoint + excentricDirection;
            Matrix matrix = new Matrix();
            matrix.Rotate3(rotationPoint.X, rotationPoint.Y, rotationPoint.Z,
                orientationPoint.X, orientationPoint.Y, orientationPoint.Z,
                sourcePlaneRotationPoint.X, sourcePlaneRotationPoint.Y, sourcePlaneRotationPoint.Z,
                sourcePlaneOrientationPoint.X, sourcePlaneOrientationPoint.Y, sourcePlaneOrientationPoint.Z
                );

            width.TransformBy(matrix);
            return width;
        }
    }
}
