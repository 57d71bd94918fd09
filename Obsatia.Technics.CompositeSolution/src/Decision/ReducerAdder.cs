/*
 * Inserts a reducer between connector PortFrom of From and connector PortTo of To in Candidate.
 * AddReducer reads both connector dimensions and stops silently if either connector is missing. It
 * then builds a Reducer request with the From dimension as input and the To dimension as output,
 * and sets the pipe material on the shared SingleSolver. The first candidate whose connector
 * dimensions match in either orientation is added. The node is not positioned here: it is added
 * with TransformSet false and PartChanged true.
 */
using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Decision
{
    public class ReducerAdder 
    {
        public Solution Candidate;
        public GraphPartNode From;
        public int PortFrom;
        public GraphPartNode To;
        public int PortTo;
        public SingleSolver SingleSolver;
 
        private ShapeDimension fromDimension;
        private ShapeDimension toDimension;
        private SolutionType type;
        private Part reducerPart;
        private int port1;
        private int port2;
        private PartNode reducerNode;
        public Part TestPart;

        public void AddReducer()
        {
            // This method implements the decision of which reducer to choose for a given solution that needs a reducer

            if (!SetFromDimension())
                return;
            if (!SetToDimension())
                return;
            SetType();
            SetPipeMaterial();
            Add();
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

        private void SetType()
        {
            type = new SolutionType(PartType.Reducer);
            type.Dimension = fromDimension;
            type.OutputDimension = toDimension;
        }

        private void SetPipeMaterial()
        {
            // TestPart bypasses GetSilent, so the solver is left untouched. Otherwise PipeMaterial
            // stays set on SingleSolver after this call. It is set before Add, which is where
            // GetSilent runs, and is the From part's material only when From is a segment;
            // otherwise it is null.
            if (TestPart != null)
                return;
            if (From.Value.IsSegment)
                SingleSolver.PipeMaterial = From.Value.Part.Material;
            else
                SingleSolver.PipeMaterial = null;
        }

        private void Add()
        {
            var partList = new PartCollection();
            if (TestPart != null)
                partList.Add(TestPart);
            else
                if (!SingleSolver.GetSilent(partList, type))
                    return;
            foreach (var part in partList)
            {
                reducerPart = part;
                // Tries connector 1 on the From side first, then swapped. For example, with From
                // 110 and To 75, a reducer whose connector 1 is 75 and connector 2 is 110 fails
                // the first check and is accepted with port1 = 2 and port2 = 1.
                port1 = 1;
                port2 = 2;
                if (CheckReducer())
                {
                    AddToSolution();
                    return;
                }
                port1 = 2;
                port2 = 1;
                if (CheckReducer())
                {
                    AddToSolution();
                    return;
                }
            }
            return;
        }

        private void AddToSolution()
        {
            // Unlike CouplingAdder, no transform is applied here, so the node is marked as having
            // none.
            reducerNode = new PartNode(reducerPart) {TransformSet = false, PartChanged = true};
            Candidate.AddBetween(From, PortFrom, port1, reducerNode, port2, PortTo, To).Visited = true;
        }

        private bool CheckReducer()
        {
            var fromConnector = reducerPart.GetConnector(port1);
            if (fromConnector == null)
                return false;
            // Each connector's dimension must match its own side under ShapeDimension's !=
            // operator; materials are not checked.
            if (fromConnector.Dimension != fromDimension)
                return false;
            var toConnector = reducerPart.GetConnector(port2);
            if (toConnector == null)
                return false;
            if (toConnector.Dimension != toDimension)
                return false;
            return true;
        }


    }
}
