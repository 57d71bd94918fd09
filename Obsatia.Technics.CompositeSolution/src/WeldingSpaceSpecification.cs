using System.Linq;

using DecisionModel.Resultaat;

using Geom = Obsatia.Technics.Geometry;
using Cat = Obsatia.Technics.Catalog;
using DM = DecisionModel;

namespace Obsatia.Technics.CompositeSolution
{
    ///<summary>
    /// Specification of minimal welding room
    ///</summary>
    public class WeldingSpaceSpecification : Specification
    {
        ///<summary>
        /// Check if the composition of this node has the minimal welding space
        ///</summary>
        /// <param name="candidate">The composition to check.</param>
        public override bool IsSatisfiedBy(Solution candidate)
        {
            // Checks the whole graph, including parts not reachable from the start node, so every
            // joint gets a weld space check.
            return IsSatisfiedBy(candidate, true);
        }

        ///<summary>
        /// Check if the connection between 2 neighbour nodes has the minimal welding space
        ///</summary>
        ///<returns>true only if the integrity of the composition can be guaranteed.</returns>
        /// <param name="from">The start node of the connection</param>
        /// <param name="portFrom">The start port of the connection</param>
        /// <param name="to">The end node of the connection</param>
        ///<param name="portTo">The end port of the connection</param>
        protected override bool CheckNeighbor(DM::Resultaat.GraphPartNode from, int portFrom, DM::Resultaat.GraphPartNode to, int portTo)
        {
            // Fails as soon as a joint needs weld space, so any weld joint met during the
            // traversal makes the check false.
            return WeldSpaceNotNeeded(from, portFrom, to, portTo);
        }

        /// <summary>
        /// Method <c>WeldSpaceNotNeeded</c> verifies if a welding space check is required on the connection between node <paramref name="from"/> 
        /// and node <paramref name="to"/>.
        /// </summary>
        /// <returns> true if no welding space constraint needs to be verified.</returns>
        /// <param name="from">The node we come from.</param>
        /// <param name="portFrom">The connector where we '"come from".</param>
        /// <param name="to">The node we travel to.</param>
        /// <param name="portTo">The connector where we travel to.</param>
        public static bool WeldSpaceNotNeeded(DM::Resultaat.GraphPartNode from, int portFrom, DM::Resultaat.GraphPartNode to, int portTo)
        {
            // Check if a weldspace check is needed on the combination From node with the To node if the part on both nodes is not a segment: if the connectors have a connectionmethod than a weldspace check is needed
            if (portFrom == 0) // Coming from a segment
                return true;

            if (portTo == 0) // Going to a segment
                return true;

            Cat::Part fromPart = from.Value.Part;

            // Check on SubType
            if (fromPart.SubType.Code == Cat::SubType.WeldSpace.Code)
                return true;

            Cat::Part toPart = to.Value.Part;

            // Check on SubType
            if (toPart.SubType.Code == Cat::SubType.WeldSpace.Code)
                return true;

            Cat::Connector fromConnector = fromPart.GetConnector(portFrom);
            // A missing connector or connection method gives no evidence of welding, so the joint
            // is accepted.
            if (fromConnector == null)
                return true;

            if (fromConnector.ConnectionMethod == null)
                return true;

            Cat::Connector toConnector = toPart.GetConnector(portTo);
            if (toConnector == null)
                return true;

            if (toConnector.ConnectionMethod == null)
                return true;

            // One welded side is enough to require weld space; both sides must be non-welded to
            // pass.
            if (!fromConnector.ConnectionMethod.WeldSpace && !toConnector.ConnectionMethod.WeldSpace)
                return true;

            // Weldspace needed whenever one of the connectors has WeldSpace defined
            return false;
        }  // WeldSpaceNotNeeded
    }
}
