/*
 * Inserts a two-connector fitting between connector PortFrom of From and connector PortTo of To in
 * Candidate. AddCoupling reads both connector dimensions and both part materials, then tries the
 * part types Coupling, Reducer and ReducerCoupling in that order. For each type it takes candidate
 * parts from SingleSolver, or only TestPart when that is set, and accepts the first part whose two
 * connectors fit the materials in either orientation. The chosen node is added with AddBetween,
 * and SetTransform is then called on a Transform built from From, To and a one-node
 * ResultaatLijst.
 */
using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution.Decision
{
    public class CouplingAdder 
    {
        public Solution Candidate;
        public GraphPartNode From;
        public int PortFrom;
        public GraphPartNode To;
        public int PortTo;
        public SingleSolver SingleSolver;
        private ShapeDimension fromDimension;
        private ShapeDimension toDimension;
        private Material fromMaterial;
        private Material toMaterial;
        private SolutionType type;
        private Part couplingPart;
        private int port1;
        private int port2;
        private PartNode couplingNode;
        public Part TestPart;

        /// <summary>
        /// Returns false without touching Candidate if either end connector is missing or no type
        /// yields an acceptable part. The first accepted part ends the search, so an earlier type
        /// in GetPartTypes wins over a later one.
        /// </summary>
        public bool AddCoupling()
        {
            if (!SetFromDimension())
                return false;
            if (!SetToDimension())
                return false;
            SetFromMaterial();
            SetToMaterial();

            var partTypes = GetPartTypes();
            foreach (var partType in partTypes)
            {
                SetType(partType);
                if (GetCoupling())
                {
                    couplingNode = new PartNode(couplingPart);
                    // port1 of the new node is joined to From and port2 to To, in the orientation
                    // CheckCoupling accepted; the object AddBetween returns is marked Visited.
                    Candidate.AddBetween(From, PortFrom, port1, couplingNode, port2, PortTo, To).Visited = true;
                    // Comes last because GetRESLIST reads couplingNode, port1 and port2, which
                    // hold the accepted choice only at this point.
                    SetTransform();
                    return true;
                }
            }
            return false;
        }

        private bool SetFromDimension()
        {
            // Get the diameter of the pipe
            var fromConnector = From.Value.Part.GetConnector(PortFrom);
            if (fromConnector == null)
                return false;
            fromDimension = fromConnector.Dimension;
            return true;
        }

        private bool SetToDimension()
        {
            // Get the diameter of the pipe
            var toConnector = To.Value.Part.GetConnector(PortTo);
            if (toConnector == null)
                return false;
            toDimension = toConnector.Dimension;
            return true;
        }

        private void SetFromMaterial()
        {
            var fromPart = From.Value.Part;
            fromMaterial = fromPart.Material;
        }

        private void SetToMaterial()
        {
            var toPart = To.Value.Part;
            toMaterial = toPart.Material;
        }

        private PartType[] GetPartTypes()
        {
            return new[] {PartType.Coupling, PartType.Reducer, PartType.ReducerCoupling};
        }

        private void SetType(PartType partType)
        {
            type = new SolutionType(partType);
            type.Dimension = fromDimension;
            type.OutputDimension = toDimension;
            type.ConnectionMethod = ConnectionMethod.AnyMethodToSegment;
            type.ContraMethod = null;
        }

        private bool GetCoupling()
        {
            var partList = new PartCollection();
            // With TestPart set, it is the only candidate and GetSilent is never called, so the
            // type built by SetType puts no limit on it. Otherwise a failed query returns false
            // for this type.
            if (TestPart != null)
                partList.Add(TestPart);
            else
                if (!SingleSolver.GetSilent(partList, type))
                    return false;
            foreach (var part in partList)
            {
                couplingPart = part;
                // Each part is tried with connector 1 toward From, then turned round. For example,
                // a part whose connector 1 fits only the To material fails the first check and is
                // accepted with port1 = 2 and port2 = 1.
                port1 = 1;
                port2 = 2;
                if (CheckCoupling())
                    return true;
                port1 = 2;
                port2 = 1;
                if (CheckCoupling())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Reads couplingPart, port1, port2, fromMaterial and toMaterial, so these must be set
        /// first. Dimensions are not compared here; they enter only through the type passed to
        /// GetSilent.
        /// </summary>
        public bool CheckCoupling()
        {
            if (couplingPart.GetConnectors().Count != 2)
                return false;
            var fromConnector = couplingPart.GetConnector(port1);
            if (fromConnector == null)
                return false;
            var toConnector = couplingPart.GetConnector(port2);
            if (toConnector == null)
                return false;
            if (fromConnector.ConnectionMethod.FitsOnMaterial(fromMaterial) == false)
                return false;
            if (toConnector.ConnectionMethod.FitsOnMaterial(toMaterial) == false)
                return false;
            return true;
        }

        private void SetTransform()
        {
            var transform = new Transform
            {
                From = From, PortFrom = PortFrom,
                To = To, PortTo = PortTo,
                RESLIST = GetRESLIST()
            };
            transform.SetTransform();
        }

        private ResultaatLijst GetRESLIST()
        {
            var reslist = new ResultaatLijst();
            reslist.AddNode(couplingNode);
            // The list holds just the coupling node, so start and end are the same node, entered
            // at port1 on the From side and left at port2 on the To side.
            reslist.StartNode = reslist[0];
            reslist.StartPort = port1;
            reslist.EndNode = reslist[0];
            reslist.EndPort = port2;
            return reslist;
        }
    }
}
