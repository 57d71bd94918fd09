/*
 * Supplies candidate parts for one SolutionType by adding them to a PartCollection and reporting
 * whether any were added. There are two modes. In test mode it returns one of the preset public
 * part fields, chosen by part type code. Otherwise it builds a SilentSolution and passes it the
 * type's settings along with this solver's pipe system, part family and pipe material. Set those
 * properties before calling GetSilent, since the solver hands them over unchanged.
 */
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Solution;
using Obsatia.Technics.CompositeSolution.Layout.Branching;
using Preferences = Obsatia.Technics.Catalog.Preferences;

namespace Obsatia.Technics.CompositeSolution {
	/// <summary>
	/// Solves one part
	/// </summary>
	public class SingleSolver {
		
		/// <summary>
		/// Preset parts that GetSilent reads only when unitTest is true. A field left null means
		/// that type is not served, and the lookup falls through to returnPart.
		/// </summary>
		public Part returnPart;
		public Part couplingPart;
		public Part reducerPart;
		public Part elbowPart;
		public Part teePart;
		public bool unitTest;
		
		private Preferences.PipeSystem m_pipeSystem;
		private Preferences.PartFamily m_partFamily;
		private Material m_pipeMaterial;
		private bool m_addWeldingSpace;
		
		public Preferences.PipeSystem PipeSystem {
			get { return m_pipeSystem; }
			set { m_pipeSystem = value; }
		}

		public Preferences.PartFamily PartFamily {
			get { return m_partFamily; }
			set { m_partFamily = value; }
		}

		public Material PipeMaterial {
			get { return m_pipeMaterial; }
			set { m_pipeMaterial = value; }
		}

		public bool AddWeldingSpace {
			get { return m_addWeldingSpace; }
			set { m_addWeldingSpace = value; }
		}
		
		public virtual bool GetSilent(PartCollection parts, SolutionType type) {
			if (unitTest) {
				// The checks run in order coupling, reducer, elbow, tee, comparing codes rather
				// than objects. Only the first match adds a part, so at most one part is added per
				// call.
				if (couplingPart != null && type.IsPartType && type.PartType.Code == PartType.Coupling.Code) {
					parts.Add(couplingPart.CloneValues());
					return true;
				}
				if (reducerPart != null && type.IsPartType && type.PartType.Code == PartType.Reducer.Code) {
					parts.Add(reducerPart.CloneValues());
					return true;
				}
				if (elbowPart != null && type.IsPartType && type.PartType.Code == PartType.Elbow.Code) {
					parts.Add(elbowPart.CloneValues());
					return true;
				}
				if (teePart != null && type.IsPartType && type.PartType.Code == PartType.Tee.Code) {
					parts.Add(teePart.CloneValues());
					return true;
				}
				// This is the fallback for any other type, including types where IsPartType is
				// false.
				if (returnPart != null) {
					parts.Add(returnPart.CloneValues());
					return true;
				}
				return false;
			} else {
				// A fresh SilentSolution and a new SplittingSort are created on every call, so no
				// state carries over between calls.
				return new SilentSolution()
					.GetSilent(parts,
						   type.PartType, type.ConnectionMethod,
						   type.ContraMethod,
						   type.Dimension,
						   new SplittingSort(),
						   type.PressureIncrement, type.Angle,
						   m_pipeSystem,
						   m_partFamily,
						   type.BranchDimension, type.OutputDimension,
						   m_pipeMaterial,
						   type.VerticalPart, type.RisingPart,
						   type.RectangularToRound, type.SewerTurn);
			}
		}
	} // SingleSolver
	
} // Obsatia.Technics.CompositeSolution
