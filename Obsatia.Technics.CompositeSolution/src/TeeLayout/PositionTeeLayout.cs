/*
 * Applies tee layouts after solving, in one of two modes. With AdaptMismatches set, it scans every
 * node for placed tees whose angle is not exactly 90 and that yield a TeeSegmentSolution with a
 * non-zero elbow angle. It runs MismatchLayout on each, with Reposition off, and re-lays out only
 * those that report mismatches. Otherwise it lays out the candidate itself: tee solutions with
 * TeeReducerElbowLayout and branch solutions with PositionBranchLayout. Any other candidate is
 * left unchanged.
 */
using System;
using Obsatia.Technics.Catalog;
using DecisionModel.Resultaat;
using Obsatia.Technics.CompositeSolution.Solutions.TeeSolutions;
using Obsatia.Technics.CompositeSolution.Layout.TeeLayout;
using Obsatia.Technics.CompositeSolution.Layout.Branching;


namespace Obsatia.Technics.CompositeSolution.TeeLayout {
	/// <summary>
	/// Positions parts of a found solution after finishing the algorithm.
	/// </summary>
	public class PositionTeeLayout : LayoutBase {
		public Boolean AdaptMismatches { get { return m_adaptMismatches; } set { m_adaptMismatches = value; } }

		public override void MakeLayoutOf(Solution candidate) {
			if (m_adaptMismatches) {
				SolutionCollection teeSolutions = GetMismatchTeeSolutions(candidate);
				foreach (TeeSegmentSolution teeSolution in teeSolutions)
					PositionTee(teeSolution);
			} else {
				TeeSegmentSolution teeSolution = candidate as TeeSegmentSolution;
				if (teeSolution != null) PositionTee(teeSolution);
				else {
					BranchSegmentSolution branchSolution = candidate as BranchSegmentSolution;
					if (branchSolution != null) PositionBranch(branchSolution);
				}
			}
		}

		/// <summary>
		/// One MismatchLayout is reused for every scan, and Reposition is reset to false at the
		/// start of each scan.
		/// </summary>
		private MismatchLayout m_mismatchLayout = new MismatchLayout();

		private Boolean m_adaptMismatches = false;

		private SolutionCollection GetMismatchTeeSolutions(Solution candidate) {
			m_mismatchLayout.Reposition = false;
			SolutionCollection result = new SolutionCollection();
			foreach (GraphPartNode node in candidate) {
				// The angle comparison is exact, so a tee at exactly 90.0 is skipped.
				if (node.Value.Part.Type.Code == PartType.Tee.Code && node.Value.Part.Angle != 90.0) {
					TeeSegmentSolution s = TeeSegmentSolution.GetFromTeeNode(node);
					if (s != null && s.GetElbowAngle() != 0 && node.Value.TransformSet == true) {
						m_mismatchLayout.MakeLayoutOf(s);
						// MismatchLayout runs first, so Mismatches is filled before it is checked
						// here.
						if (s.Mismatches.Count != 0) result.Add(s);
					}
				}
			}
			return result;
		}

		private void PositionTee(TeeSegmentSolution teeSolution) {
			// A fresh layout is created for each tee, so no state carries over between tees.
			TeeReducerElbowLayout layout = new TeeReducerElbowLayout();
			layout.MakeLayoutOf(teeSolution);
		}

		private void PositionBranch(BranchSegmentSolution branchSolution) {
			PositionBranchLayout layout = new PositionBranchLayout();
			layout.MakeLayoutOf(branchSolution);
		}
	}
}
