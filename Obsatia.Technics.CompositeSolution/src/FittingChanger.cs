/*
 * Swaps each fitting in a candidate solution for a catalog part that matches the sizes its
 * connectors map to under a material transition table, and removes fittings whose result has no
 * display module. ChangeFittings walks the candidate and calls ChangeFitting for each fitting.
 * ChangeFitting maps every connector dimension through the TransitionCollection and asks the
 * shared SingleSolver, through GetReplacement, for a part with the same type, pressure increment
 * and angle, keeping the one with the same port interpretation. Failures do not throw; they go
 * into Errors, which is cleared at the start of each ChangeFittings call. Mapping an input
 * connector also sets the solver's PipeMaterial, which remains on the solver after the call.
 */
using System;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences.MaterialTransition;
using DecisionModel.Resultaat;
using Obsatia.Technics.CompositeSolution.Solutions;
using Obsatia.Technics.CompositeSolution.Solutions.TeeSolutions;

namespace Obsatia.Technics.CompositeSolution
{
    public class FittingChanger
    {
        /// <summary>
        /// Solver that supplies replacement parts; its PipeMaterial is overwritten while fittings
        /// are changed, so any other code holding this solver sees that setting.
        /// </summary>
        private SingleSolver m_singleSolver;

        public SingleSolver SingleSolver
        {
            get { return m_singleSolver; }
            set { m_singleSolver = value; }
        }

        /// <summary>
        /// Table that maps an old connector dimension to a Transition, which gives the new
        /// dimension and pipe material.
        /// </summary>
        private TransitionCollection m_pipeMaterialSizes;
        /// <summary>
        /// Created once and only cleared, never replaced, so a reference taken from Errors stays
        /// valid across runs.
        /// </summary>
        private CompositionErrorCollection m_errors = new CompositionErrorCollection();

        public FittingChanger(SingleSolver singleSolver, TransitionCollection pipeMaterialSizes)
        {
            m_singleSolver = singleSolver;
            m_pipeMaterialSizes = pipeMaterialSizes;
        }

        //replaces fittings according to the material transitions
        public virtual void ChangeFittings(Solution candidate)
        {
            // Errors from a previous run are dropped here, so callers must read Errors before
            // calling again.
            m_errors.Clear();
            // Nodes to delete are gathered first and removed after the loop, so the candidate is
            // not altered while it is being enumerated.
            PartNodeList removeList = new PartNodeList();
            foreach (GraphPartNode node in candidate)
            {
                if (node.Value.IsSegment) { continue; } // no fitting
                if (node.Value.Part.Domain.Code != Domain.Hulpstuk.Code) { continue; } // no fitting
                ChangeFitting(node.Value);
                // Checked after ChangeFitting, so it looks at the replacement part when one was
                // assigned and at the original part otherwise.
                if (String.IsNullOrEmpty(node.Value.Part.DisplayModule))
                { // no physical part, if displaymodule is empty
                    removeList.Add(node);
                }
            }
            foreach (GraphPartNode node in removeList)
            {
                RemoveNonPhysicalPart(candidate, node);
            }
        }

        public CompositionErrorCollection Errors
        {
            get { return m_errors; }
        }

        /// <summary>
        /// Builds new input, branch and output dimensions for one fitting and replaces its part.
        /// Every failure adds one FittingError carrying the dimensions gathered so far and leaves
        /// node.Part unchanged.
        /// </summary>
        private void ChangeFitting(PartNode node)
        {
            Part part = node.Part;
            PartType partType = part.Type;
            PressureIncrement pi = part.PressureIncrement;
            ShapeDimension inputDimension = ShapeDimension.Null;
            ShapeDimension branchDimension = ShapeDimension.Null;
            ShapeDimension outputDimension = ShapeDimension.Null;
            double angle = part.Angle;
            Interpretation portInterpretation = part.Interpretation;
            NodeImplementation implementation = part.NodeImplementation;

            // A fitting whose implementation is already General is reported and left alone before
            // any connector is examined, so its error carries only null dimensions.
            if (implementation != null && implementation.General)
            {
                    FittingError fittingError = new FittingError(
                            FittingErrorType.GeneralReplacement,
                            partType, pi, inputDimension,
                            branchDimension, outputDimension,
                            angle, portInterpretation);
                    fittingError.Position = node.Transform.Origin;
                    fittingError.Node = node;
                    m_errors.Add(fittingError);
                    return;
            }

            foreach (Connector connector in part.Connectors)
            {
                ShapeDimension dimension = connector.Dimension;
                // A connector without a dimension leaves its port's dimension null and is not
                // looked up in the transition table.
                if (dimension.IsNull())
                { // hulpstuk
                    int port = connector.Port;
                    if (port == portInterpretation.InputPort) { inputDimension = dimension; }
                    else if (port == portInterpretation.BranchPort) { branchDimension = dimension; }
                    else if (port == portInterpretation.OutputPort) { outputDimension = dimension; }
                    continue;
                }

                // hoofdstuk
                if (!m_pipeMaterialSizes.HasMapped(dimension))
                {
                    FittingError fittingError = new FittingError(
                            FittingErrorType.DimensionNotMapped,
                            partType, pi, inputDimension,
                            branchDimension, outputDimension,
                            angle, portInterpretation);
                    fittingError.Position = node.GetPosition(connector);
                    fittingError.Node = node;
                    m_errors.Add(fittingError);
                    return;
                }

                Transition transition = m_pipeMaterialSizes.FindMapped(dimension);

                // A mapped entry that yields no transition leaves this port null, but the other
                // connectors are still processed.
                if (transition == null) { continue; }

                int port2 = connector.Port;
                // Ports are matched against the interpretation, and a connector on any other port
                // is ignored. For example, if InputPort is 1 and dimension D maps to D', a
                // connector at port 1 sets inputDimension to D'.
                if (port2 == portInterpretation.InputPort)
                {
                    inputDimension = transition.To;
                    // The input port decides which pipe material the solver searches with;
                    // GetReplacement runs after the loop, so this value is in place before the
                    // search.
                    this.SingleSolver.PipeMaterial = transition.PipeMaterialTo;
                }
                else if (port2 == portInterpretation.BranchPort)
                {
                    branchDimension = transition.To;
                }
                else if (port2 == portInterpretation.OutputPort)
                {
                    outputDimension = transition.To;
                }
            }
            // If no connector produced a dimension, there is nothing to search the catalog with.
            if (inputDimension.IsNull() && branchDimension.IsNull() && outputDimension.IsNull())
            {
                FittingError fittingError = new FittingError(
                        FittingErrorType.NoConnectorDimension,
                        partType, pi, inputDimension,
                        branchDimension, outputDimension,
                        angle, portInterpretation);
                fittingError.Position = node.Transform.Origin;
                fittingError.Node = node;
                m_errors.Add(fittingError);
                return;
            }

            Part replacement = GetReplacement(partType, pi, inputDimension,
                        branchDimension, outputDimension, angle,
                        portInterpretation);

            if (replacement != null)
            {
                // A replacement is accepted only if it has a NodeImplementation that is not
                // General, the same rule that turned General fittings into an error above.
                if (replacement.NodeImplementation != null
                        && !replacement.NodeImplementation.General)
                {
                    // PositionTwoElbowLayout only repositions elbow pairs in which at least one
                    // node has PartChanged set.
                    node.Part = replacement;
                    node.PartChanged = true;
                }
                else
                {
                    FittingError fittingError = new FittingError(
                        FittingErrorType.ReplacementGeneral,
                        partType, pi, inputDimension,
                        branchDimension, outputDimension,
                        angle, portInterpretation);
                    fittingError.Position = node.Transform.Origin;
                    fittingError.Node = node;
                    m_errors.Add(fittingError);
                }
            }
            else
            {
                FittingError fittingError = new FittingError(
                        FittingErrorType.NoReplacementFound,
                        partType, pi, inputDimension,
                        branchDimension, outputDimension,
                        angle, portInterpretation);
                fittingError.Position = node.Transform.Origin;
                fittingError.Node = node;
                m_errors.Add(fittingError);
            }
        }

        /// <summary>
        /// Queries the solver with the new dimensions and returns the first listed part whose
        /// interpretation code equals the original's. It returns null if the query fails or no part
        /// matches.
        /// </summary>
        private Part GetReplacement(PartType partType, PressureIncrement pi,
                    ShapeDimension inputDimension, ShapeDimension branchDimension,
                    ShapeDimension outputDimension, double angle,
                    Interpretation portInterpretation)
        {
            PartCollection partList = new PartCollection();
            SolutionType solutionType = new SolutionType(partType);
            solutionType.PressureIncrement = pi;
            solutionType.Dimension = inputDimension;
            solutionType.BranchDimension = branchDimension;
            solutionType.OutputDimension = outputDimension;
            solutionType.Angle = angle;
            // Marked as rectangular-to-round only when the input is rectangular and the output is
            // round.
            solutionType.RectangularToRound = inputDimension.IsRectangular() && outputDimension.IsRound();

            // GetSilent fills partList and reports success; a false result yields null, which
            // ChangeFitting reports as NoReplacementFound.
            if (!this.SingleSolver.GetSilent(partList, solutionType)) { return null; }

            foreach (Part part in partList)
            {
                if (part.Interpretation.Code == portInterpretation.Code)
                {
                    return part;
                }
            }
            return null;
        }

        /// <summary>
        /// For a node whose part type code is "A", ChangeBranch rewires its neighbours first; in
        /// every case the node is then removed from the candidate.
        /// </summary>
        private void RemoveNonPhysicalPart(Solution candidate, GraphPartNode pipeNode)
        {
            if (pipeNode.Value.Part.Type.Code == "A")
            {
                ChangeBranch(pipeNode);
            }
            RemoveNode(candidate, pipeNode);
        }

        /// <summary>
        /// Finds the neighbour attached at its port 0 (output) and the other neighbour (branch).
        /// When the branch neighbour is a segment, the removed part is recorded as drilled into it
        /// through BranchSegmentSolution. If more than one neighbour fits a role, the last one seen
        /// wins.
        /// </summary>
        private void ChangeBranch(GraphPartNode pipeNode)
        {
            GraphPartNode nodeOut = null;
            int inputPortOut = 1;
            GraphPartNode nodeBranch = null;
            int inputPortBranch = 2;
            int fromPortOut = 1;
            for (int p = 0; p < pipeNode.NeighborPortsCount; p++)
            {
                int port = pipeNode.NeighborPorts(p);
                if (port == 0)
                { //output
                    nodeOut = pipeNode.Neighbors(p);
                    fromPortOut = pipeNode.Ports(p);
                }
                else
                {
                    nodeBranch = pipeNode.Neighbors(p);
                    inputPortBranch = port;
                }
            }

            // Both roles are required; otherwise the node is removed without any rewiring.
            if (nodeOut == null || nodeBranch == null) { return; }
            
            if (nodeBranch.Value.IsSegment)
            {//drilled in segment
                BranchSegmentSolution solution = new BranchSegmentSolution(
                        nodeBranch.Value, inputPortBranch,
                        nodeOut.Value, inputPortOut);
                solution.SetDrilled(
                        fromPortOut, pipeNode.Value.Part,
                        nodeBranch.Value, inputPortBranch);
                nodeBranch.Value.PartChanged = true;
            }
        }

        private static void RemoveNode(Solution candidate, GraphPartNode pipeNode)
        {
            // RemoveNodes takes a list, so the single node is wrapped in one.
            PartNodeList removeList = new PartNodeList();
            removeList.Add(pipeNode);
            candidate.RemoveNodes(removeList);
        }
    }
}
