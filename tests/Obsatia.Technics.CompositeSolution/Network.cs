/*
 * Builds parts for the composite-solution tests: round sizes, connection methods, straight pipes
 * and two-port fittings, each wrapped in a part node placed on the X axis. Pipes get ports at x
 * -500 and 500, and fittings at minus and plus half their length. Place puts a part in world space
 * as a segment between two points, and PlaceFitting puts one there as a fitting moved along X.
 */
using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace RalneFen.Tests.ObsatiaTechnicsCompositeSolution
{
    /// <summary>
    /// Parts built by the tests: straight pipes placed along a line, and two-port fittings whose
    /// ports 1 and 2 lie Length apart on the local X axis.
    /// </summary>
    internal static class Network
    {
        public static ShapeDimension Round(double diameter)
        {
            // A round shape uses only the first size value; the other two stay 0.
            return new ShapeDimension(diameter, 0, 0, Shape.Round);
        }

        public static ConnectionMethod Method(string code, string material)
        {
            // Both segment flags are switched on, and exactly one pipe material is accepted.
            ConnectionMethod method = new ConnectionMethod { Code = code, FitsOnSegment = true, PassOnSegment = true };
            method.AddPipeMaterial(new Material { Code = material });
            return method;
        }

        /// <summary>
        /// Ports point away from the centre: x -500 gives direction -X, x 500 gives +X, and x 0
        /// would also give +X.
        /// </summary>
        private static Connector End(int port, double x, ShapeDimension dimension, ConnectionMethod method)
        {
            return new Connector
            {
                Port = port,
                Position = new[] { x, 0.0, 0.0 },
                Direction = new[] { x < 0 ? -1.0 : 1.0, 0.0, 0.0 },
                WidthDirection = new[] { 0.0, 1.0, 0.0 },
                Dimension = dimension,
                ConnectionMethod = method,
            };
        }

        public static Part Pipe(double diameter, string material, ConnectionMethod method)
        {
            Part pipe = new Part { Domain = Domain.Transport, Material = new Material { Code = material } };
            pipe.AddConnector(End(1, -500, Round(diameter), method));
            pipe.AddConnector(End(2, 500, Round(diameter), method));
            return pipe;
        }

        public static Part Fitting(PartType type, double length, ShapeDimension dimension1, ShapeDimension dimension2, ConnectionMethod method, string material)
        {
            Part fitting = new Part { Type = type, Domain = Domain.Hulpstuk, Material = new Material { Code = material } };
            // A length of 80 puts port 1 at x -40 and port 2 at x 40.
            fitting.AddConnector(End(1, -length / 2, dimension1, method));
            fitting.AddConnector(End(2, length / 2, dimension2, method));
            return fitting;
        }

        /// <summary>A pipe from x1 to x2 on the X axis.</summary>
        public static PartNode Place(Part pipe, double x1, double x2, int id)
        {
            // The flag passed here is true, where PlaceFitting passes false.
            PartNode node = new PartNode(pipe, true, null, id, 1000);
            // The +Y vector matches the width direction given to each connector.
            node.SetSegment(new Point(x1, 0, 0), new Point(x2, 0, 0), new Vector(0, 1, 0));
            return node;
        }

        /// <summary>A fitting with its centre at x on the X axis.</summary>
        public static PartNode PlaceFitting(Part fitting, double x, int id)
        {
            Matrix transform = new Matrix();
            // The transform is only a translation, so the ports keep their X-axis directions: a
            // fitting of length 80 at x 1000 has its ports at 960 and 1040.
            transform.Translate(x, 0, 0);
            return new PartNode(fitting, false, transform, id, 0);
        }
    }
}
