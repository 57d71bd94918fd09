/*
 * Correction that checks each connected pair of part nodes in a candidate and, when their
 * connectors cannot be joined directly, has a Decider add fitting couplings between them. A pair
 * is left alone when the dimensions agree and either the methods fit each other or one side is a
 * pipe segment that suits the other side's method, provided no welding space is needed. Decider
 * settings and test parts are copied from the SingleSolver before AddCouplings runs.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.CompositeSolution.Decision;
using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution
{
    public class DecisionCorrection : Correction
    {
        public DecisionCorrection(Specification specification, SingleSolver singleSolver)
            : base(specification, singleSolver)
        {
        }

        public override void Modify(Solution candidate)
        {
            ModifyPairWise(candidate, true);
        }

        protected override void ModifyPair(Solution candidate, GraphPartNode from, int portFrom, GraphPartNode to, int portTo)
        {
            Part fromPart = from.Value.Part;
            Part toPart = to.Value.Part;
            Connector fromConnector = fromPart.GetConnector(portFrom);
            // If the connector on either side is missing, the pair cannot be judged and is skipped
            // without adding anything.
            if (fromConnector == null)
            {
                return;
            }
            ShapeDimension fromDimension = fromConnector.Dimension;
            ConnectionMethod fromMethod = fromConnector.ConnectionMethod;
            Connector toConnector = toPart.GetConnector(portTo);
            if (toConnector == null)
            {
                return;
            }
            // The neighbour's dimension is compared only after Specification.SwapDimension has
            // mapped it for this from/to pair and these connectors.
            ShapeDimension toDimension = Specification.SwapDimension(from, to, fromConnector, toConnector, toConnector.Dimension);
            ConnectionMethod toMethod = toConnector.ConnectionMethod;
            // Unequal dimensions always lead to couplings. Equal ones still do when the methods
            // clash or welding space is missing.
            if (fromDimension == toDimension)
            {
                // A null method on the from side counts as fitting anything.
                if ((fromMethod == null) || fromMethod.Fits(toMethod))
                {
                    if (!WeldingSpaceNeeded(fromPart, fromConnector, toPart, toConnector))
                    {
                        return;
                    }
                }
                // The methods do not fit directly, but the from method may still sit straight on a
                // to-side pipe segment of suitable material.
                if ((fromMethod != null) &&
                    to.Value.IsSegment &&
                    fromMethod.FitsOnSegment &&
                    fromMethod.FitsOnMaterial(toPart.Material) &&
                    !WeldingSpaceNeeded(fromPart, fromConnector, toPart, toConnector))
                {
                    return;
                }
                if ((toMethod != null) &&
                    from.Value.IsSegment &&
                    toMethod.FitsOnSegment &&
                    toMethod.FitsOnMaterial(fromPart.Material) &&
                    !WeldingSpaceNeeded(fromPart, fromConnector, toPart, toConnector))
                {
                    return;
                }
            }
            AddFittingCouplings(candidate, from, portFrom, to, portTo);
        }

        private void AddFittingCouplings(Solution candidate, GraphPartNode from, int portFrom, GraphPartNode to, int portTo)
        {
            Decider decider = new Decider();
            decider.Candidate = candidate;
            decider.From = from;
            decider.PortFrom = portFrom;
            decider.To = to;
            decider.PortTo = portTo;
            decider.PipeSystem = SingleSolver.PipeSystem;
            decider.CompositionErrors = Specification.CompositionErrors;
            decider.AddWeldingSpace = SingleSolver.AddWeldingSpace;
            SetUnitTest(decider);
            decider.AddCouplings();
        }

        private bool WeldingSpaceNeeded(Part fromPart, Connector fromConnector, Part toPart, Connector toConnector)
        {
            // When welding space is switched off in the solver, no connector counts as needing it.
            if (!SingleSolver.AddWeldingSpace)
            {
                return false;
            }
            if (WeldingSpaceNeeded(fromPart, fromConnector))
            {
                return true;
            }
            if (WeldingSpaceNeeded(toPart, toConnector))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A connector needs welding space when its method asks for it, unless the part is already
        /// a welding space part, judged by comparing its subtype code with SubType.WeldSpace's.
        /// </summary>
        private bool WeldingSpaceNeeded(Part part, Connector connector)
        {
            return (connector.ConnectionMethod != null) &&
                connector.ConnectionMethod.WeldSpace &&
                part.SubType.Code != SubType.WeldSpace.Code;
        }

        /// <summary>
        /// Copies the solver's unit-test flag and its reducer, coupling and return test parts onto
        /// the decider.
        /// </summary>
        private void SetUnitTest(Decider decider)
        {
            decider.unitTest = SingleSolver.unitTest;
            decider.reducerPart = SingleSolver.reducerPart;
            decider.couplingPart = SingleSolver.couplingPart;
            decider.returnPart = SingleSolver.returnPart;
        }
    }
}
