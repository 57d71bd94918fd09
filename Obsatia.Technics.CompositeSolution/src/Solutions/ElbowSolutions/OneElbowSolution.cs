/*
 * An elbow made of a single part, the start node's part. The input and output lengths are read
 * from that part's connectors at the start and end ports, and the angle is taken from the part
 * itself.
 */
using Obsatia.Technics.CompositeSolution.Solutions.CompositeSolutions;
using Obsatia.Technics.Catalog;
using Geo = Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Solutions.ElbowSolutions
{
    public class OneElbowSolution : ElbowSolution
    {
        #region Read-only properties

        public override double InputLength()
        {
            int inputPort = StartPort;

            return GetLength(inputPort);
        }

        /// <summary>
        /// The length at a port is the connector's ZaagMaat plus its InsteekMaat.
        /// </summary>
        private double GetLength(int port)
        {
            Connector connector = StartNode.Value.Part.GetConnector(port);

            return connector.ZaagMaat + connector.InsteekMaat;
        }

        /// <summary>
        /// The end port is read from the same start part, since one part forms the whole elbow.
        /// </summary>
        public override double OutputLength()
        {
            int outputPort = EndPort;

            return GetLength(outputPort);
        }

        public override double Angle()
        {
            return StartNode.Value.Part.Angle;
        }

        #endregion

        public override ElbowSolution CloneValues()
        {
            return new OneElbowSolution(this);
        }

        public OneElbowSolution()
        {
        }

        public OneElbowSolution(Solution other)
            : base(other)
        {
        }

        /// <summary>
        /// The end port is the other of ports 1 and 2: start port 1 gives 2, and any other gives 1.
        /// </summary>
        public OneElbowSolution(
            Part startPart,
            int startPort)
            : base(startPart, startPort, false, startPort == 1 ? 2 : 1)
        {
        }
    }
}
