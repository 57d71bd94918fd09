using System;
using Autodesk.Revit.DB;
using RalneFen.SolutionBuilder.Definitions.Solution;

namespace RalneFen.Drawing
{
    /// <summary>
    /// A solution node and the drawing object it stands for in the model.
    /// </summary>
    public class NodeObject
    {
        public ElementNode Node;
        public DrawingObject Object;

        /// <summary>
        /// The port of the node's connector at the Revit connector's origin (positions in mm, within 1 mm);
        /// 0 when none lies there.
        /// </summary>
        public int GetPort(Connector revitConnector)
        {
            if (Node == null || revitConnector == null)
            {
                return 0;
            }

            XYZ origin = revitConnector.Origin;
            double[] position = { Util.Util.F2m(origin.X), Util.Util.F2m(origin.Y), Util.Util.F2m(origin.Z) };
            foreach (ElementConnector elementConnector in Node.ElementConnectors)
            {
                double dx = elementConnector.Position[0] - position[0];
                double dy = elementConnector.Position[1] - position[1];
                double dz = elementConnector.Position[2] - position[2];
                if (Math.Sqrt(dx * dx + dy * dy + dz * dz) < 1.0)
                {
                    return elementConnector.Port;
                }
            }

            return 0;
        }
    }
}
