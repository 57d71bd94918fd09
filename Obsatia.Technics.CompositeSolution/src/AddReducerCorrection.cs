/*
 * Correction that gives each connected pair of part nodes in a candidate to a ReducerAdder, which
 * is asked to add a reducer between them. Modify starts the pairwise walk at the candidate's start
 * node.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.CompositeSolution.Decision;
using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution
{
    public class AddReducerCorrection : Correction
    {
        public AddReducerCorrection(Specification specification, SingleSolver singleSolver)
            : base(specification, singleSolver)
        {
        }

        public override void Modify(Solution candidate)
        {
            ModifyPairWise(candidate, candidate.StartNode);
        }

        protected override void ModifyPair(Solution candidate, GraphPartNode from, int portFrom, GraphPartNode to, int portTo)
        {
            // Each pair gets a new ReducerAdder, so no state carries over between pairs. Every
            // property is set before AddReducer runs.
            ReducerAdder ra = new ReducerAdder();
            ra.Candidate = candidate;
            ra.From = from;
            ra.PortFrom = portFrom;
            ra.To = to;
            ra.PortTo = portTo;
            ra.SingleSolver = SingleSolver;
            ra.AddReducer();
        }
    }
}
