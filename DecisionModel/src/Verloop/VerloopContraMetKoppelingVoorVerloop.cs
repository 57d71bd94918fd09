/*
 * Places a coupling followed by a reducer on the end of RESLIST, choosing both parts before either
 * is appended. The reducer is queried from RESCONN's dimension and method towards DIA2, and the
 * coupling at RESCONN's dimension with DFLTAANSL3. Both candidate lists pass the same material,
 * two-port, pressure-increment and AppendageKoppeling filters before a final specification, and
 * the first survivor is kept. Parts is scratch state reused by every query and filter.
 */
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
	public class VerloopContraMetKoppelingVoorVerloop
	{
		public ShapeDimension DIA2;

		public ConnectionMethod AANSL2;

		public PressureIncrement DT1;

		public NlSfb NLSFB1;

		public ApplicationCode APPCODE1;

		public Connector RESCONN;

		public ResultaatLijst RESLIST;

		public Part PART1;

		public PipeSystem LS2;

		public ConnectionMethod DFLTAANSL3;

		private PartCollection Parts;

		private Part VERLDEF;

		private Part KOPDEF;

		public bool AppendageKoppeling;

		public KoppelingController KoppelingController;

		public VerloopController VerloopController;

		public ReducerMaterialController FittingMaterialController;

		public DruktrapFilter DruktrapFilter;

		private PartSelector PartSelector;

		/// <summary>
		/// Copies the inputs from VerloopProcedure except DFLTAANSL3 and AppendageKoppeling, which
		/// must be set separately.
		/// </summary>
		public VerloopContraMetKoppelingVoorVerloop(VerloopProcedure verloopProcedure)
		{
			this.KoppelingController = new KoppelingController();
			this.VerloopController = new VerloopController();
			this.FittingMaterialController = new ReducerMaterialController();
			this.DruktrapFilter = new DruktrapFilter();
			this.PartSelector = new PartSelector();
			this.DIA2 = verloopProcedure.DIA2;
			this.AANSL2 = verloopProcedure.AANSL2;
			this.DT1 = verloopProcedure.DT1;
			this.NLSFB1 = verloopProcedure.NLSFB1;
			this.APPCODE1 = verloopProcedure.APPCODE1;
			this.RESCONN = verloopProcedure.RESCONN;
			this.RESLIST = verloopProcedure.RESLIST;
			this.PART1 = verloopProcedure.PART1;
			this.LS2 = verloopProcedure.LS2;
		}

		public VerloopContraMetKoppelingVoorVerloop()
		{
			this.KoppelingController = new KoppelingController();
			this.VerloopController = new VerloopController();
			this.FittingMaterialController = new ReducerMaterialController();
			this.DruktrapFilter = new DruktrapFilter();
			this.PartSelector = new PartSelector();
		}

		public void Run()
		{
			// Clears earlier choices so that Gevonden reflects this run only.
			this.Reset();
			this.GetReducerParts();
			if (this.Parts.Count == 0)
			{
				return;
			}
			this.VERLDEF = this.Parts[0];
			this.GetCouplingParts();
			if (this.Parts.Count == 0)
			{
				return;
			}
			this.KOPDEF = this.Parts[0];
			// The coupling is appended first and moves RESCONN to RESLIST.EndConnector, so
			// PutReducer attaches the reducer to the coupling's end. The reducer, however, was
			// selected against RESCONN as it was before the coupling was appended.
			this.PutCoupling();
			this.PutReducer();
		}

		private void Reset()
		{
			this.VERLDEF = null;
			this.KOPDEF = null;
		}

		private void GetReducerParts()
		{
			// Reducers are queried from RESCONN's dimension and connection method towards DIA2;
			// AANSL2 is not passed to the controller.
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
			// Without AANSL2, the pair specification combines RESCONN's dimension and method with
			// DIA2 and DFLTAANSL3. With AANSL2, the fits-style specification uses AANSL2 on the
			// DIA2 side.
			if (this.AANSL2 == null)
			{
				this.PartSelector.Specification = new DimensionConnectionMethodPairSpecification(this.RESCONN.Dimension, this.RESCONN.ConnectionMethod, this.DIA2, this.DFLTAANSL3);
			}
			else
			{
				this.PartSelector.Specification = new Dimension1ConnectionMethod1Dimension2FitsConnectionMethod2Specification(this.RESCONN.Dimension, this.RESCONN.ConnectionMethod, this.DIA2, this.AANSL2);
			}
			this.PartSelector.Parts = this.Parts;
			this.PartSelector.RemoveUnselected();
		}

		private void GetCouplingParts()
		{
			// Couplings are sought at RESCONN's dimension with DFLTAANSL3, both in the query and
			// in the final specification, regardless of AANSL2.
			this.KoppelingController.Dimension = this.RESCONN.Dimension;
			this.KoppelingController.ConnectionMethod = this.DFLTAANSL3;
			this.KoppelingController.PipeSystem = this.LS2;
			this.KoppelingController.Manufacturer = ((this.LS2 == null) ? null : this.LS2.Manufacturer);
			this.Parts = this.KoppelingController.GetParts();
			this.FilterMaterial();
			this.FilterNumberOfConnectors();
			this.FilterPressureIncrement();
			this.FilterAppendageKoppeling();
			this.PartSelector.Specification = new DimensionConnectionMethodSpecification(this.RESCONN.Dimension, this.DFLTAANSL3);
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
			// Uses DIA2 even when coupling candidates at RESCONN's dimension are being filtered.
			this.FittingMaterialController.Dimension = this.DIA2;
			return this.FittingMaterialController.GetFromPipeSystem();
		}

		private void FilterNumberOfConnectors()
		{
			this.PartSelector.Specification = new NumberOfPortsSpecification(2);
			this.PartSelector.Parts = this.Parts;
			this.PartSelector.RemoveUnselected();
		}

		private void FilterPressureIncrement()
		{
			// Returns at once on an empty list. DTAPP is null without PART1, and DIA is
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
			// Runs only when AppendageKoppeling is false, and removes what the specification
			// selects, the reverse of the other filters.
			if (this.AppendageKoppeling)
			{
				return;
			}
			this.PartSelector.Specification = new AppendageKoppelingSpecification();
			this.PartSelector.Parts = this.Parts;
			this.PartSelector.RemoveSelected();
		}

		/// <summary>
		/// True once both parts were chosen; it says nothing of whether PutReducer appended.
		/// </summary>
		public bool Gevonden()
		{
			return this.VERLDEF != null && this.KOPDEF != null;
		}

		/// <summary>
		/// Append receives NRAPP and NRNOTAPP from AppConnector only if SetEqualDimensionNRAPP
		/// succeeds. Otherwise nothing is appended and RESCONN stays at the coupling's end.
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
		/// Appends KOPDEF with the fixed pair 1 and 2 and advances RESCONN to RESLIST.EndConnector.
		/// </summary>
		private void PutCoupling()
		{
			this.RESLIST.Append(1, this.KOPDEF, 2);
			this.RESCONN = this.RESLIST.EndConnector;
		}
	}
}
