/*
 * Places a coupling followed by a reducer on the end of RESLIST, choosing both parts first.
 * Reducers run from RESCONN's dimension and method to DIA2. When AANSL2 is given and several
 * reducers still fit, those that also match the plain specification are preferred, as long as that
 * narrows the list without emptying it. Couplings are sought at RESCONN's dimension and kept only
 * if they fit RESCONN's connection method. Each candidate list passes the material, two-port,
 * pressure-increment and AppendageKoppeling filters in the shared Parts, and the first survivor is
 * kept.
 */
using System;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using DecisionModel.Common.Query;
using DecisionModel.ErrorEvent;
using DecisionModel.Extensions;
using DecisionModel.MaterialController;
using DecisionModel.Resultaat;
using DecisionModel.Selectie;




namespace DecisionModel.Verloop
{
	public class VerloopGeenContraMetKoppelingVoorVerloop
	{
		public ConnectionMethod DFLTAANSL2;

		public ShapeDimension DIA2;

		public ConnectionMethod AANSL2;

		public PressureIncrement DT1;

		public NlSfb NLSFB1;

		public ApplicationCode APPCODE1;

		public PipeSystem LS2;

		public Part PAKDEF;

		public Connector RESCONN;

		public ResultaatLijst RESLIST;

		public ErrorAsker ErrorAsker;

		public Part PART1;

		public ConnectionMethod DFLTAANSL3;

		private PartCollection Parts;

		private Part VERLDEF;

		private Part KOPDEF;

		public bool AppendageKoppeling;

		public KoppelingController KoppelingController;

		public VerloopController VerloopController;

		public DruktrapFilter DruktrapFilter;

		public ReducerMaterialController FittingMaterialController;

		private PartSelector PartSelector;

		/// <summary>
		/// Copies the inputs, including PAKDEF and ErrorAsker, from VerloopProcedure. DFLTAANSL3
		/// and AppendageKoppeling are left for the caller to set.
		/// </summary>
		public VerloopGeenContraMetKoppelingVoorVerloop(VerloopProcedure verloopProcedure)
		{
			this.KoppelingController = new KoppelingController();
			this.VerloopController = new VerloopController();
			this.DruktrapFilter = new DruktrapFilter();
			this.FittingMaterialController = new ReducerMaterialController();
			this.PartSelector = new PartSelector();
			this.DFLTAANSL2 = verloopProcedure.DFLTAANSL2;
			this.DIA2 = verloopProcedure.DIA2;
			this.AANSL2 = verloopProcedure.AANSL2;
			this.DT1 = verloopProcedure.DT1;
			this.NLSFB1 = verloopProcedure.NLSFB1;
			this.APPCODE1 = verloopProcedure.APPCODE1;
			this.LS2 = verloopProcedure.LS2;
			this.PAKDEF = verloopProcedure.PAKDEF;
			this.RESCONN = verloopProcedure.RESCONN;
			this.RESLIST = verloopProcedure.RESLIST;
			this.ErrorAsker = verloopProcedure.ErrorAsker;
			this.PART1 = verloopProcedure.PART1;
		}

		public VerloopGeenContraMetKoppelingVoorVerloop()
		{
			this.KoppelingController = new KoppelingController();
			this.VerloopController = new VerloopController();
			this.DruktrapFilter = new DruktrapFilter();
			this.FittingMaterialController = new ReducerMaterialController();
			this.PartSelector = new PartSelector();
		}

		public void Run()
		{
			this.GetReducerParts();
			if (this.Parts.Count == 0)
			{
				return;
			}
			this.VERLDEF = this.Parts[0];
			// When no coupling is found, VERLDEF is already set but nothing is appended.
			this.GetCouplingParts();
			if (this.Parts.Count == 0)
			{
				return;
			}
			this.KOPDEF = this.Parts[0];
			// The coupling goes first. Its Put step moves RESCONN to RESLIST.EndConnector, which
			// PutReducer then uses with VERLDEF.
			this.PutCoupling();
			this.PutReducer();
		}

		private void GetReducerParts()
		{
			// Reducers are queried from RESCONN's dimension and connection method towards DIA2;
			// AANSL2 only affects the final selection.
			this.VerloopController.Dimension = this.RESCONN.Dimension;
			this.VerloopController.DIA2 = this.DIA2;
			this.VerloopController.ConnectionMethod = this.RESCONN.ConnectionMethod;
			this.VerloopController.PipeSystem = this.LS2;
			this.VerloopController.Manufacturer = ((this.LS2 == null) ? null : this.LS2.Manufacturer);
			this.Parts = this.VerloopController.GetParts();
			this.FilterMaterial();
			this.FilterNumberOfConnectors();
			this.FilterPressureIncrement();
			this.FilterAppendageKoppeling();
			// Without AANSL2 the plain specification decides alone, with both boolean options
			// false.
			if (this.AANSL2 == null)
			{
				this.PartSelector.Specification = new Dimension1ConnectionMethod2Dimension2Specification(this.RESCONN.Dimension, this.RESCONN.ConnectionMethod, this.DIA2, false, false);
				this.PartSelector.Parts = this.Parts;
				this.PartSelector.RemoveUnselected();
				return;
			}
			this.PartSelector.Specification = new Dimension1ConnectionMethod1Dimension2FitsConnectionMethod2Specification(this.RESCONN.Dimension, this.RESCONN.ConnectionMethod, this.DIA2, this.AANSL2);
			this.PartSelector.Parts = this.Parts;
			this.PartSelector.RemoveUnselected();
			// When more than one reducer fits AANSL2, the plain specification is tried as a
			// preference. With 4 left and 1 selected, Parts becomes that 1; with 0 or all 4
			// selected, all 4 stay.
			if (this.Parts.Count > 1)
			{
				this.PartSelector.Specification = new Dimension1ConnectionMethod2Dimension2Specification(this.RESCONN.Dimension, this.RESCONN.ConnectionMethod, this.DIA2, false, false);
				PartCollection selected = this.PartSelector.GetSelected();
				if (selected.Count > 0 && selected.Count < this.Parts.Count)
				{
					// Clear and Add refill the same collection that Run reads afterwards, instead
					// of replacing Parts.
					this.Parts.Clear();
					this.Parts.Add(selected);
				}
			}
		}

		private void GetCouplingParts()
		{
			// Couplings are queried at RESCONN's dimension with no connection method assigned
			// here. They are then kept only if the fits specification with RESCONN's method
			// selects them.
			this.KoppelingController.Dimension = this.RESCONN.Dimension;
			this.KoppelingController.PipeSystem = this.LS2;
			this.KoppelingController.Manufacturer = ((this.LS2 == null) ? null : this.LS2.Manufacturer);
			this.Parts = this.KoppelingController.GetParts();
			this.FilterMaterial();
			this.FilterNumberOfConnectors();
			this.FilterPressureIncrement();
			this.FilterAppendageKoppeling();
			this.PartSelector.Specification = new DimensionFitsConnectionMethodSpecification(this.RESCONN.Dimension, this.RESCONN.ConnectionMethod);
			this.PartSelector.Parts = this.Parts;
			this.PartSelector.RemoveUnselected();
		}

		private void FilterMaterial()
		{
			// A null material skips this filter.
			Material fittingMaterial = this.GetFittingMaterial();
			if (fittingMaterial == null)
			{
				return;
			}
			this.PartSelector.Specification = new MaterialSpecification(fittingMaterial);
			this.PartSelector.Parts = this.Parts;
			this.PartSelector.RemoveUnselected();
		}

		private Material GetFittingMaterial()
		{
			this.FittingMaterialController.PipeSystem = this.LS2;
			this.FittingMaterialController.NLSFB = this.NLSFB1;
			this.FittingMaterialController.APPCODE = this.APPCODE1;
			// The material is looked up by DIA2 for both reducers and couplings.
			this.FittingMaterialController.Dimension = this.DIA2;
			return this.FittingMaterialController.GetFromPipeSystem();
		}

		private void FilterNumberOfConnectors()
		{
			// Both kinds of part must satisfy NumberOfPortsSpecification(2).
			this.PartSelector.Specification = new NumberOfPortsSpecification(2);
			this.PartSelector.Parts = this.Parts;
			this.PartSelector.RemoveUnselected();
		}

		private void FilterPressureIncrement()
		{
			// Skipped on an empty list. DTAPP falls back to null without PART1, and DIA to
			// ShapeDimension.Null without RESCONN.
			if (this.Parts.Count == 0)
			{
				return;
			}
			this.DruktrapFilter.DTSYS = this.DT1;
			this.DruktrapFilter.DTAPP = ((this.PART1 == null) ? null : this.PART1.PressureIncrement);
			this.DruktrapFilter.AANSL = ((this.RESCONN == null) ? null : this.RESCONN.ConnectionMethod);
			this.DruktrapFilter.DIA = ((this.RESCONN == null) ? ShapeDimension.Null : this.RESCONN.Dimension);
			this.DruktrapFilter.Parts = this.Parts;
			this.DruktrapFilter.FilterPressureIncrement();
		}

		private void FilterAppendageKoppeling()
		{
			// When AppendageKoppeling is true nothing is dropped; otherwise the parts the
			// specification selects are removed.
			if (this.AppendageKoppeling)
			{
				return;
			}
			this.PartSelector.Specification = new AppendageKoppelingSpecification();
			this.PartSelector.Parts = this.Parts;
			this.PartSelector.RemoveSelected();
		}

		/// <summary>
		/// True once both parts were chosen, even if PutReducer later appended nothing.
		/// </summary>
		public bool Gevonden()
		{
			return this.VERLDEF != null && this.KOPDEF != null;
		}

		/// <summary>
		/// Only a successful SetEqualDimensionNRAPP lets NRAPP and NRNOTAPP reach Append. On
		/// failure, RESLIST and RESCONN stay at the coupling's end.
		/// </summary>
		private void PutReducer()
		{
			int nrapp = 0;
			int nrnotapp = 0;
			AppConnector appConnector = new AppConnector();
			appConnector.RESCONN = this.RESCONN;
			appConnector.PART = this.VERLDEF;
			if (!appConnector.SetEqualDimensionNRAPP())
			{
				return;
			}
			nrapp = appConnector.NRAPP;
			nrnotapp = appConnector.NRNOTAPP;
			this.RESLIST.Append(nrapp, this.VERLDEF, nrnotapp);
			this.RESCONN = this.RESLIST.EndConnector;
		}

		/// <summary>
		/// Appends KOPDEF with the fixed pair 1 and 2, then follows RESLIST.EndConnector.
		/// </summary>
		private void PutCoupling()
		{
			this.RESLIST.Append(1, this.KOPDEF, 2);
			this.RESCONN = this.RESLIST.EndConnector;
		}
	}
}
