/*
 * Holds one placed part: a copy of a Part, a Matrix mapping the part's local connector coordinates
 * into the model, and flags for id, segment, change and reversal state. Connector positions and
 * directions are read through the matrix. The positioning methods build a translation or rotation
 * from those world values and PreMultiPly it onto m_transform, so they move the whole part without
 * editing its connectors. SetSegment and StretchSegment are the exception: they also rescale
 * connector positions and rewrite the matrix columns. The coincidence checks compare world
 * connector positions and opposed directions, within this node or against another node.
 */
using System;
using System.Collections.Generic;

using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog.Preferences;

namespace DecisionModel.Resultaat
{
    public class PartNode
    {
        Part m_part;
        bool m_isSegment;

        /// <summary>
        /// Starts as a new Matrix, which the PartNode(Part) documentation describes as the
        /// identity. It stays that way unless a transform is passed in, assigned, or built by
        /// SetSegment.
        /// </summary>
        Matrix m_transform = new Matrix();

        /// <summary>
        /// The id starts at -1 with m_validId false, so HasId matches nothing until the Id setter
        /// or the five-argument constructor assigns one.
        /// </summary>
        int m_id = -1;
        bool m_validId;

        double m_length;

        bool m_existing;
        /// <summary>
        /// Only set to true when the constructor receives a non-null transform or SetSegment writes
        /// the matrix, unless assigned through TransformSet.
        /// </summary>
        bool m_transformSet;
        bool m_transformChanged;
        bool m_partChanged;
        bool m_partReversed;

        PipeSystem m_pipeSystem;
        bool m_skipPositionNew;
        public override string ToString()
        {
            if (m_part != null)
            {
                return m_part.ToString();
            }
            // A node without a part prints as an empty string, so list output shows nothing for
            // it.
            return "";
        }
        public Part Part
        {
            get
            {
                return m_part;
            }
            set
            {
                m_part = value;
            }
        }

        public bool IsSegment
        {
            get
            {
                return m_isSegment;
            }
            set
            {
                m_isSegment = value;
            }
        }

        public Matrix Transform
        {
            get
            {
                return m_transform;
            }
            set
            {
                m_transform = value;
            }
        }

        public int Id
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
                m_validId = true;
            }
        }

        public bool HasId(int id)
        {
            return m_validId && m_id == id;
        }

        public double Length
        {
            get
            {
                return m_length;
            }
            set
            {
                m_length = value;
            }
        }

        public bool Existing
        {
            get
            {
                return m_existing;
            }
            set
            {
                m_existing = value;
            }
        }

        public bool TransformSet
        {
            get
            {
                return m_transformSet;
            }
            set
            {
                m_transformSet = value;
            }
        }

        public bool TransformChanged
        {
            get
            {
                return m_transformChanged;
            }
            set
            {
                m_transformChanged = value;
            }
        }

        public bool PartChanged
        {
            get
            {
                return m_partChanged;
            }
            set
            {
                m_partChanged = value;
            }
        }

        public bool PartReversed
        {
            get
            {
                return m_partReversed;
            }
            set
            {
                m_partReversed = value;
            }
        }

        public PipeSystem PipeSystem
        {
            get
            {
                return m_pipeSystem;
            }
            set
            {
                m_pipeSystem = value;
            }
        }

        public bool SkipPositionNew
        {
            get
            {
                return m_skipPositionNew;
            }
            set
            {
                m_skipPositionNew = value;
            }
        }

        /// <summary>
        /// Keeps part.CloneValues() instead of the caller's instance, and wraps transform in a new
        /// Matrix, because the positioning methods later PreMultiPly onto m_transform and
        /// StretchConnectors edits connector positions. A null transform leaves the default matrix
        /// and TransformSet false. The given id is always marked valid, including 0.
        /// </summary>
        public PartNode(Part part, bool isSegment, Matrix transform, int id, double length)
        {
            if (part != null)
            {
                m_part = part.CloneValues();
            }
            m_isSegment = isSegment;
            if (transform != null)
            {
                m_transform = new Matrix(transform);
                m_transformSet = true;
            }
            m_id = id;
            m_validId = true;
            m_length = length;
        }

        /// <summary>
        /// A node for a part not yet placed: the part is copied, the transform stays the identity
        /// and no id is set.
        /// </summary>
        public PartNode(Part part)
        {
            if (part != null)
            {
                m_part = part.CloneValues();
            }
        }

        public PartNode CloneValues()
        {
            // MemberwiseClone copies the id, length and flags. The part, matrix and pipe system
            // are then replaced by their own copies, so later moves on the clone leave this node
            // unchanged. Members that are null stay null.
            PartNode result = MemberwiseClone() as PartNode;
            if (m_part != null)
            {
                result.Part = m_part.CloneValues();
            }
            if (m_transform != null)
            {
                result.Transform = new Matrix(m_transform);
            }
            if (m_pipeSystem != null)
            {
                result.PipeSystem = m_pipeSystem.CloneValues();
            }
            return result;
        }


        public Connector GetConnector(int port)
        {
            if (m_part == null)
            {
                return null;
            }
            return m_part.GetConnector(port);
        }

        /// <summary>
        /// Connector.Position is in the part's local frame. The result is a new Point carried
        /// through m_transform into model coordinates. A null connector gives null.
        /// </summary>
        public Point GetPosition(Connector connector)
        {
            if (connector == null)
            {
                return null;
            }
            Point result = new Point(connector.Position);
            result.TransformBy(m_transform);
            return result;
        }

        public Point GetSchematicPosition(Connector connector)
        {
            if (connector == null)
            {
                return null;
            }
            Point result = new Point(connector.SchematicPosition);
            result.TransformBy(m_transform);
            return result;
        }
        public Point GetPosition(int port)
        {
            Connector connector = GetConnector(port);
            return GetPosition(connector);
        }

        public Point GetSchematicPosition(int port)
        {
            Connector connector = GetConnector(port);
            return GetSchematicPosition(connector);
        }

        /// <summary>
        /// Unlike GetPosition, there is no null check here; the connector's Direction is copied
        /// into a new Vector and turned by m_transform.
        /// </summary>
        public Vector GetDirection(Connector connector)
        {
            Vector result = new Vector(connector.Direction);
            result.TransformBy(m_transform);
            return result;
        }

        public Vector GetDirection(int port)
        {
            Connector connector = GetConnector(port);
            return GetDirection(connector);
        }

        public Vector GetWidthDirection(Connector connector)
        {
            Vector result = new Vector(connector.WidthDirection);
            result.TransformBy(m_transform);
            return result;
        }

        public Vector GetWidthDirection(int port)
        {
            Connector connector = GetConnector(port);
            return GetWidthDirection(connector);
        }

        /// <summary>
        /// The translation is the world-space gap between where the connector is now and where it
        /// should be, so every connector of the part shifts by the same delta. Example: the
        /// connector at (0,0,0) and position (10,0,5) give a translation of (10,0,5).
        /// </summary>
        public void SetPosition(Connector connector, Point position)
        {
            Point oldPosition = GetPosition(connector);
            Vector delta = position - oldPosition;
            Matrix translation = new Matrix();
            translation.Translate(delta.X, delta.Y, delta.Z);
            m_transform.PreMultiPly(translation);
        }

        public void SetPosition(int port, Point position)
        {
            Connector connector = GetConnector(port);
            SetPosition(connector, position);
        }

        public void SetDirection(Connector connector, Vector direction)
        {
            Point oldPosition = GetPosition(connector);
            Vector oldDirection = GetDirection(connector);
            // Directions closer than 0.0001 count as equal, and the matrix is left untouched to
            // avoid building a rotation from nearly identical points.
            if ((direction - oldDirection).Length < 0.0001)
            {
                return;
            }
            Matrix directionRotation = new Matrix();
            // Rotate2 gets the connector's world position plus points 1000 units out along the old
            // and the new direction. The factor only spaces the points away from the position so
            // the three are distinct.
            directionRotation.Rotate2
                    (
                        oldPosition.X, oldPosition.Y, oldPosition.Z,
                        oldPosition.X + 1000d * oldDirection.X, oldPosition.Y + 1000d * oldDirection.Y, oldPosition.Z + 1000d * oldDirection.Z,
                        oldPosition.X + 1000d * direction.X, oldPosition.Y + 1000d * direction.Y, oldPosition.Z + 1000d * direction.Z
                    );
            m_transform.PreMultiPly(directionRotation);
        }

        public void SetDirection(int port, Vector direction)
        {
            Connector connector = GetConnector(port);
            SetDirection(connector, direction);
        }

        public void SetWidthDirection(Connector connector, Vector widthDirection)
        {
            Point oldPosition = GetPosition(connector);
            Vector oldDirection = GetDirection(connector);
            Vector oldWidthDirection = GetWidthDirection(connector);
            if ((widthDirection - oldWidthDirection).Length < 0.0001)
            {
                return;
            }
            Matrix widthRotation = new Matrix();
            // Compared with SetDirection, Rotate3 also receives a point along the connector's
            // current direction, followed by the points along the old and the new width direction.
            widthRotation.Rotate3
                    (
                        oldPosition.X, oldPosition.Y, oldPosition.Z,
                        oldPosition.X + 1000d * oldDirection.X, oldPosition.Y + 1000d * oldDirection.Y, oldPosition.Z + 1000d * oldDirection.Z,
                        oldPosition.X + 1000d * oldWidthDirection.X, oldPosition.Y + 1000d * oldWidthDirection.Y, oldPosition.Z + 1000d * oldWidthDirection.Z,
                        oldPosition.X + 1000d * widthDirection.X, oldPosition.Y + 1000d * widthDirection.Y, oldPosition.Z + 1000d * widthDirection.Z
                    );
            m_transform.PreMultiPly(widthRotation);
        }

        public void SetWidthDirection(int port, Vector widthDirection)
        {
            Connector connector = GetConnector(port);
            SetWidthDirection(connector, widthDirection);
        }

        public void SetNormal(Connector connector1, Connector connector2, Vector normal)
        {
            Point position1 = GetPosition(connector1);
            Vector direction1 = GetDirection(connector1);
            Point position2 = GetPosition(connector2);
            Vector direction2 = GetDirection(connector2);
            // The cross product of the two connector directions is the normal of the plane they
            // span. Below 0.01 the directions are nearly parallel and span no plane, so nothing is
            // rotated.
            Vector oldNormal = direction1.CrossProduct(direction2);
            double oldNormalLength = oldNormal.Length;
            if (oldNormalLength < 0.01)
            {
                return;
            }
            // For unit directions the cross product's length is the sine of the angle between
            // them, for example 0.5 at 30 degrees. It is normalised before comparing with normal,
            // which is expected to be of unit length.
            if (oldNormalLength < 0.99)
            {
                oldNormal = oldNormal.GetNormal();
            }
            if ((normal - oldNormal).Length < 0.0001)
            {
                return;
            }
            Matrix normalRotation = new Matrix();
            normalRotation.Rotate3
                    (
                        position1.X, position1.Y, position1.Z,
                        position1.X + 1000d * direction1.X, position1.Y + 1000d * direction1.Y, position1.Z + 1000d * direction1.Z,
                        position1.X + 1000d * oldNormal.X, position1.Y + 1000d * oldNormal.Y, position1.Z + 1000d * oldNormal.Z,
                        position1.X + 1000d * normal.X, position1.Y + 1000d * normal.Y, position1.Z + 1000d * normal.Z
                    );
            m_transform.PreMultiPly(normalRotation);
        }

        /// <summary>
        /// Turns the part about connector1's direction. If connector1 points along Z there is
        /// nothing to turn, and the method returns.
        /// </summary>
        public void SetUpwarts(Connector connector1, Connector connector2)
        {
            Point position1 = GetPosition(connector1);
            Vector direction1 = GetDirection(connector1);
            if (direction1.IsparallelTo(new Vector(0d, 0d, 1d)))
            {
                return;
            }
            Point position2 = GetPosition(connector2);
            double vertDist = position2.Z - position1.Z;
            Matrix rotation = new Matrix();
            // When connector2 lies more than 1 unit above or below connector1, its position is the
            // point passed to Rotate3 to be turned toward straight above connector1. Otherwise,
            // for example with a height difference of 0.5, the normal built from direction and
            // width direction is used in its place.
            if (Math.Abs(vertDist) > 1d)
            {
                rotation.Rotate3
                    (
                        position1.X, position1.Y, position1.Z,
                        position1.X + 1000d * direction1.X, position1.Y + 1000d * direction1.Y, position1.Z + 1000d * direction1.Z,
                        position2.X, position2.Y, position2.Z,
                        position1.X, position1.Y, position1.Z + 1000d
                    );
            }
            else
            {
                Vector oldWidth = GetWidthDirection(connector1);
                Vector oldNormal = direction1.CrossProduct(oldWidth);
                rotation.Rotate3
                    (
                        position1.X, position1.Y, position1.Z,
                        position1.X + 1000d * direction1.X, position1.Y + 1000d * direction1.Y, position1.Z + 1000d * direction1.Z,
                        position1.X + 1000d * oldNormal.X, position1.Y + 1000d * oldNormal.Y, position1.Z + 1000d * oldNormal.Z,
                        position1.X, position1.Y, position1.Z + 1000d
                    );
            }
            m_transform.PreMultiPly(rotation);
        }

        /// <summary>
        /// Rebuilds the matrix so the segment runs from startPoint to endPoint. Column 3 gets the
        /// midpoint, column 0 the start-to-end vector, and column 1 the width direction; Normalise
        /// is then called on the matrix. Example: (0,0,0) to (2000,0,0) gives length 2000,
        /// connectors stretched for 2000, translation (1000,0,0) and column 0 (2000,0,0) before
        /// Normalise. It also marks PartChanged, TransformChanged and TransformSet.
        /// </summary>
        public void SetSegment(Point startPoint, Point endPoint, Vector widthDirection)
        {
            Vector direction = endPoint - startPoint;

            m_length = direction.Length;
            StretchConnectors(m_length);
            m_partChanged = true;

            m_transform[0, 3] = 0.5 * (startPoint.X + endPoint.X);
            m_transform[1, 3] = 0.5 * (startPoint.Y + endPoint.Y);
            m_transform[2, 3] = 0.5 * (startPoint.Z + endPoint.Z);
            m_transform[0, 0] = endPoint.X - startPoint.X;
            m_transform[1, 0] = endPoint.Y - startPoint.Y;
            m_transform[2, 0] = endPoint.Z - startPoint.Z;
            m_transform[0, 1] = widthDirection.X;
            m_transform[1, 1] = widthDirection.Y;
            m_transform[2, 1] = widthDirection.Z;
            m_transform.Normalise();
            m_transformChanged = true;
            m_transformSet = true;
        }

        /// <summary>
        /// Scales every connector position by the new length over the current one. The current
        /// length is the part's "L" display parameter, or 1000 when there is none. Example: L 1000
        /// and length 2000 give ratio 2, so connectors at ±500 move to ±1000. A zero length, a part
        /// without connectors, or a ratio of exactly 1 changes nothing.
        /// </summary>
        private void StretchConnectors(double length)
        {
            if (length == 0d)
            {
                return;
            }
            ConnectorCollection connectors = Part.GetConnectors();
            if (connectors.Count == 0)
            {
                return;
            }
            double ratio = 1d;
            double oldLength = 1000d;
            DisplayParameter lParameter = Part.GetDisplayParameter("L");
            if (lParameter != null)
            {
                oldLength = lParameter.DoubleValue;
            }
            ratio = length / oldLength;
            if (ratio != 1d)
            {
                foreach (Connector connector in connectors)
                {
                    double[] position = connector.Position;
                    position[0] *= ratio;
                    position[1] *= ratio;
                    position[2] *= ratio;
                    connector.Position = position;
                }
                // Recording the new length in "L" makes the next call compute its ratio from this
                // length instead of the original one.
                if (lParameter != null)
                {
                    lParameter.DoubleValue = length;
                }
                else
                {
                    lParameter = new DisplayParameter();
                    lParameter.Code = "L";
                    lParameter.Description = "Huidige lengte";
                    lParameter.Type = ParameterType.Int;
                    lParameter.DoubleValue = length;
                    Part.AddDisplayParameter(lParameter);
                }
            }
        }

        /// <summary>
        /// True when two of this part's own connectors lie closer than maximalConnectorDistance and
        /// face each other. Ports are collected first, then each unordered pair is tested once:
        /// with three ports the pairs are (0,1), (0,2) and (1,2). No connectors or a single
        /// connector gives false.
        /// </summary>
        public bool ConnectorsCoincide(double maximalConnectorDistance)
        {
            List<int> portsList = new List<int>();
            foreach (Connector editConnector in Part.GetConnectors())
            {
                portsList.Add(editConnector.Port);
            }
            if (portsList.Count == 0)
            {
                return false;
            }
            for (int index = 0; index < portsList.Count - 1; index++)
            {
                int port1 = portsList[index];
                Connector connector1 = Part.GetConnector(port1);
                Point pos1 = GetPosition(connector1);
                Vector dir1 = GetDirection(connector1);
                Vector dir1Inv = dir1.MultiplyBy(-1d);
                for (int jIndex = index + 1; jIndex < portsList.Count; jIndex++)
                {
                    int port2 = portsList[jIndex];
                    Connector connector2 = Part.GetConnector(port2);
                    if (Coincide(this, maximalConnectorDistance, pos1, dir1Inv, connector2))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Both points are in model coordinates: pos1 and dir1Inv come from this node, pos2 and
        /// dir2 from other's matrix. Facing each other means the reversed first direction has the
        /// same orientation as the second. The distance test is strict.
        /// </summary>
        bool Coincide(PartNode other, double maximalConnectorDistance, Point pos1, Vector dir1Inv, Connector connectorTo)
        {
            Point pos2 = other.GetPosition(connectorTo);
            if ((pos2 - pos1).Length < maximalConnectorDistance)
            {
                Vector dir2 = other.GetDirection(connectorTo);
                if (dir1Inv.IsCodirectionalTo(dir2))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tests every connector of this node against one connector of another node. It returns the
        /// first matching port in portFrom, which stays 0 when nothing matches. Comparing a node
        /// with itself returns false at once.
        /// </summary>
        public bool ConnectorsCoincide(PartNode other, Connector connectorTo, double maximalConnectorDistance, out int portFrom)
        {
            portFrom = 0;
            if (other == this)
            {
                return false;
            }
            foreach (Connector connector in Part.GetConnectors())
            {
                Point pos = GetPosition(connector);
                Vector dir = GetDirection(connector);
                Vector dirInv = dir.MultiplyBy(-1d);
                if (Coincide(other, maximalConnectorDistance, pos, dirInv, connectorTo))
                {
                    portFrom = connector.Port;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Treats the node as a two-port segment. The opposite end is port 2 when portTo is 1, and
        /// port 1 otherwise. The far end stays fixed, and the portTo end moves to where fromPoint
        /// projects onto the segment's line. This happens only when fromPoint lies in fromDirection
        /// from that fixed end and both gaps exceed MinimalSegmentLength. Example: port 1 at
        /// (0,0,0), port 2 at (1000,0,0), portTo 2, fromPoint (1500,0,0) and fromDirection (-1,0,0)
        /// give a segment from (0,0,0) to (1500,0,0).
        /// </summary>
        public bool StretchSegment(Point fromPoint, Vector fromDirection, int portTo)
        {
            Connector connectorTo = GetConnector(portTo);
            if (connectorTo == null)
            {
                return false;
            }
            Point pointTo = GetPosition(connectorTo);
            Connector connectorFrom = GetConnector(portTo == 1 ? 2 : 1);
            if (connectorFrom == null)
            {
                return false;
            }
            Point pointFrom = GetPosition(connectorFrom);
            Vector segmentVector = pointFrom - fromPoint;
            if (segmentVector.Length < MinimalSegmentLength())
            {
                return false;
            }
            if (segmentVector.IsCodirectionalTo(fromDirection))
            {
                InfiniteLine line = new InfiniteLine(pointTo, pointFrom);
                Point tapPoint = line.GetNearestPoint(fromPoint);
                if ((tapPoint - pointFrom).Length > MinimalSegmentLength())
                {
                    // Both branches pass the port-1 end as the start point and take the width
                    // direction from port 1, so the segment keeps its orientation whichever end is
                    // moved.
                    if (portTo == 1)
                    {
                        Vector widthDirection = GetWidthDirection(connectorTo);
                        SetSegment(tapPoint, pointFrom, widthDirection);
                    }
                    else 
                    {
                        Vector widthDirection = GetWidthDirection(connectorFrom);
                        SetSegment(pointFrom, tapPoint, widthDirection);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A fixed tolerance of 0.01. It serves both as the minimal distance between fromPoint and
        /// the fixed end and as the minimal resulting segment length.
        /// </summary>
        double MinimalSegmentLength()
        {
            return 0.01;
        }

        /// <summary>
        /// Places the output connector at the input connector's position, offset along the input
        /// direction by the output's ZaagMaat plus InsteekMaat minus the input's. Example: sums of
        /// 20 on the input and 50 on the output put it 30 units out. It then turns the output to
        /// the input's direction.
        /// </summary>
        public void PutBackwarts(int inputPort, int outputPort)
        {
            Connector connectorInput = GetConnector(inputPort);
            Point pointInput = GetPosition(connectorInput);
            Vector dirInput = GetDirection(connectorInput);
            double cutAndInsertInput = connectorInput.ZaagMaat + connectorInput.InsteekMaat;

            Connector connectorOutput = GetConnector(outputPort);
            // dirOutput is read before any move, so normalInput describes the plane of the
            // original input and output directions; parallel directions give a near-zero normal
            // and SetNormal is skipped.
            Vector dirOutput = GetDirection(connectorOutput);
            double cutAndInsertOutput = connectorOutput.ZaagMaat + connectorOutput.InsteekMaat;
            Vector dirDif = dirInput.MultiplyBy(cutAndInsertOutput - cutAndInsertInput);
            Point pointOutput = pointInput + dirDif;
            // SetPosition runs first, so SetDirection reads the output connector's new position
            // when it builds its rotation.
            SetPosition(connectorOutput, pointOutput);
            SetDirection(connectorOutput, dirInput);
            Vector normalInput = dirInput.CrossProduct(dirOutput);
            if (normalInput.Length > 0.01)
            {
                SetNormal(connectorOutput, connectorInput, normalInput);
            }
        }
    }
}
