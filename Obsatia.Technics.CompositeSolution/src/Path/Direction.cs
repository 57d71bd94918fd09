/*
 * Tilts a node about one of its ports so that the port's direction takes a given slope. The
 * constructor reads the port's direction once and derives its current angle to the horizontal from
 * the negated Z component. SetSlope turns a slope into a target angle, and Rotate applies the
 * difference as a rotation that is pre-multiplied into the node's transform.
 */
using System;
using Geo = Obsatia.Technics.Geometry;
using M = System.Math;
using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution.Path
{
    public class Direction
    {
        private GraphPartNode node;
        private int port;
        private Geo.Vector direction;
        /// <summary>
        /// Negated Z of the port direction, which is the sine of the angle to the horizontal when
        /// the direction has unit length.
        /// </summary>
        private double sine;
        private double currentRadianAngle;

        public Direction(GraphPartNode node, int port)
        {
            this.node = node;
            this.port = port;
            direction = node.Value.GetDirection(port);
            sine = -direction.Z;
            currentRadianAngle = M.Asin(sine);
        }

        public bool IsHorizontal()
        {
            // A sine below 0.2 in magnitude counts as horizontal, which is within about 11.5
            // degrees of level.
            return (M.Abs(sine) < 0.2);
        }

        public void SetSlope(double slope)
        {
            // A slope is rise over run, so atan turns it into an angle; a slope of 0.01 gives
            // about 0.01 radians.
            double radianAngle = M.Atan(slope);
            Rotate(radianAngle);
        }

        private void Rotate(double radianAngle)
        {
            double deltaAngle = radianAngle - currentRadianAngle;

            // Differences below 0.00001 radians are ignored, which leaves the transform untouched
            // for a slope it already has.
            if (M.Abs(deltaAngle) < 0.00001)
            {
                return;
            }

            Geo.Vector directionUp = new Geo.Vector(0.0, 0.0, 1.0);
            // Crossing the direction with straight up gives a horizontal axis perpendicular to the
            // port, so the rotation tilts the port up or down without swinging it sideways.
            Geo.Vector rotationAxis = direction.CrossProduct(directionUp);
            Geo.Point origin = node.Value.GetPosition(port);

            Geo.Matrix rotation = new Geo.Matrix();
            // The axis runs through the port position, to a second point 1000 units along the
            // axis.
            rotation.Rotate(
                origin.X,
                origin.Y,
                origin.Z,
                origin.X + 1000.0 * rotationAxis.X,
                origin.Y + 1000.0 * rotationAxis.Y,
                origin.Z + 1000.0 * rotationAxis.Z,
                deltaAngle);

            Geo.Matrix transform = node.Value.Transform;
            // The rotation is pre-multiplied into a copy that is then written back and flagged as
            // changed.
            transform.PreMultiPly(rotation);
            node.Value.Transform = transform;
            node.Value.TransformChanged = true;
        }
    }
}
