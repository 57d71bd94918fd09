/*
 * Adds welding space between joined nodes. ModifyPairWise passes each pair to ModifyPair, which
 * skips pairs that WeldingSpaceSpecification marks as not needing weld space. For every other
 * pair, a Decider adds couplings.
 */
using DecisionModel.Resultaat;
using Obsatia.Technics.CompositeSolution.Decision;
using Obsatia.Technics.CompositeSolution.JointLayout;

namespace Obsatia.Technics.CompositeSolution
{
	public class WeldingSpaceCorrection : Correction
	{
		public WeldingSpaceCorrection(Specification specification, SingleSolver singleSolver)
			: base(specification, singleSolver)
		{
		}

		public override void Modify(Solution candidate)
		{
			ModifyPairWise(candidate, true);
		}

		protected override void ModifyPair(Solution candidate, GraphPartNode from, int portFrom, GraphPartNode to, int portTo)
		{
			if (WeldingSpaceSpecification.WeldSpaceNotNeeded(from, portFrom, to, portTo))
			{
				return;
			}
			AddWeldSpace(candidate, from, portFrom, to, portTo);
		}

		private void AddWeldSpace(Solution candidate, GraphPartNode from, int portFrom, GraphPartNode to, int portTo)
		{
			// The Decider gets the pair, the solver's pipe system and weld setting, and the
			// specification's error list.
			var decider = new Decider
			{
				Candidate = candidate,
				From = from,
				PortFrom = portFrom,
				To = to,
				PortTo = portTo,
				PipeSystem = SingleSolver.PipeSystem,
				CompositionErrors = Specification.CompositionErrors,
				AddWeldingSpace = SingleSolver.AddWeldingSpace,
			};
			decider.AddCouplings();
		}
	}
}
