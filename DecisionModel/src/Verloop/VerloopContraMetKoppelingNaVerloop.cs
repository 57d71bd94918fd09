/*
 * Places a reducer followed by a coupling on the end of RESLIST. Reducer candidates come from
 * VerloopController and coupling candidates from KoppelingController. Each list passes the
 * material, two-port, pressure-increment and AppendageKoppeling filters and then a final dimension
 * and connection-method specification, and the first remaining part is kept. Parts is scratch
 * state that each query overwrites and each filter narrows. Both parts are chosen before anything
 * is appended, so if no coupling is found RESLIST stays untouched.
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
	public class VerloopContraMetKoppelingNaVerloop
	{
		public ShapeDimension DIA2;

		public ConnectionMethod AANSL2;

		public ConnectionMethod DFLTAANSL2;

		public NlSfb NLSFB1;

		public ApplicationCode APPCODE1;

		public PressureIncrement DT1;

		public Connector RESCONN;

		public ResultaatLijst RESLIST;

		public Part PART1;

		public PipeSystem LS2;

		public ConnectionMethod DFLTAANSL3;

		private PartCollection Parts;

		private Part VERLDEF;

		private Part KOPDEF;

		public bool AppendageKoppeling;

		public ReducerMaterialController FittingMaterialController;

		public KoppelingController KoppelingController;

		public VerloopController VerloopController;

		public DruktrapFilter DruktrapFilter;

		private PartSelector PartSelector;

		/// <summary>
		/// Copies the inputs from the given VerloopProcedure. DFLTAANSL3 and AppendageKoppeling are
		/// not copied and keep their defaults unless they are set afterwards.
		/// </summary>
		public VerloopContraMetKoppelingNaVerloop(VerloopProcedure verloopProcedure)
		{
			this.FittingMaterialController = new ReducerMaterialController();
			this.KoppelingController = new KoppelingController();
			this.VerloopController = new VerloopController();
			this.DruktrapFilter = new DruktrapFilter();
			this.PartSelector = new PartSelector();
			this.DIA2 = verloopProcedure.DIA2;
			this.AANSL2 = verloopProcedure.AANSL2;
			this.DFLTAANSL2 = verloopProcedure.DFLTAANSL2;
			this.NLSFB1 = verloopProcedure.NLSFB1;
			this.APPCODE1 = verloopProcedure.APPCODE1;
			this.DT1 = verloopProcedure.DT1;
			this.RESCONN = verloopProcedure.RESCONN;
			this.RESLIST = verloopProcedure.RESLIST;
			this.PART1 = verloopProcedure.PART1;
			this.LS2 = verloopProcedure.LS2;
		}

		public VerloopContraMetKoppelingNaVerloop()
		{
			this.FittingMaterialController = new ReducerMaterialController();
			this.KoppelingController = new KoppelingController();
			this.VerloopController = new VerloopController();
			this.DruktrapFilter = new DruktrapFilter();
			this.PartSelector = new PartSelector();
		}

		public void Run()
		{
			// Clearing both choices first makes Gevonden report only the outcome of this run.
			this.Reset();
			this.GetReducerParts();
			if (this.Parts.Count == 0)
			{
				return;
			}
			// The first candidate left after all filters is taken, with no further ranking applied
			// here.
			this.VERLDEF = this.Parts[0];
			this.GetCouplingParts();
			if (this.Parts.Count == 0)
			{
				return;
			}
			this.KOPDEF = this.Parts[0];
			// The reducer goes first. Each Put step moves RESCONN to RESLIST.EndConnector, so the
			// coupling is appended onto the reducer's end.
			this.PutReducer();
			this.PutCoupling();
		}

		private void Reset()
		{
			this.VERLDEF = null;
			this.KOPDEF = null;
		}

		private void GetReducerParts()
		{
			// Reducers are queried with DIA2 as Dimension and the current RESCONN dimension as the
			// controller's DIA2. They use AANSL2 when it is given and RESCONN's connection method
			// otherwise.
			this.VerloopController.Dimension = this.DIA2;
			this.VerloopController.DIA2 = this.RESCONN.Dimension;
			if (this.AANSL2 == null)
			{
				this.VerloopController.ConnectionMethod = this.RESCONN.ConnectionMethod;
			}
			else
			{
				this.VerloopController.ConnectionMethod = this.AANSL2;
			}
			this.VerloopController.PipeSystem = this.LS2;
			this.VerloopController.Manufacturer = ((this.LS2 == null) ? null : this.LS2.Manufacturer);
			this.Parts = this.VerloopController.GetParts();
			this.FilterMaterial();
			this.FilterNumberOfConnectors();
			this.FilterPressureIncrement();
			this.FilterAppendageKoppeling();
			// The final specification takes DIA2 together with AANSL2, or with RESCONN's method
			// when AANSL2 is null, and then RESCONN's dimension and method.
			if (this.AANSL2 == null)
			{
				this.PartSelector.Specification = new Dimension1ConnectionMethod1Dimension2FitsConnectionMethod2Specification(this.DIA2, this.RESCONN.ConnectionMethod, this.RESCONN.Dimension, this.RESCONN.ConnectionMethod);
			}
			else
			{
				this.PartSelector.Specification = new Dimension1ConnectionMethod1Dimension2FitsConnectionMethod2Specification(this.DIA2, this.AANSL2, this.RESCONN.Dimension, this.RESCONN.ConnectionMethod);
			}
			this.PartSelector.Parts = this.Parts;
			this.PartSelector.RemoveUnselected();
		}

		private void GetCouplingParts()
		{
			this.KoppelingController.Dimension = this.DIA2;
			// The controller's ConnectionMethod is assigned only when AANSL2 is null; otherwise it
			// keeps whatever value it held before.
			if (this.AANSL2 == null)
			{
				this.KoppelingController.ConnectionMethod = this.RESCONN.ConnectionMethod;
			}
			this.KoppelingController.PipeSystem = this.LS2;
			this.KoppelingController.Manufacturer = ((this.LS2 == null) ? null : this.LS2.Manufacturer);
			this.Parts = this.KoppelingController.GetParts();
			this.FilterMaterial();
			this.FilterNumberOfConnectors();
			this.FilterPressureIncrement();
			this.FilterAppendageKoppeling();
			// Without AANSL2 the specification pairs DIA2 with DFLTAANSL3. With AANSL2 it uses the
			// fits-style specification against AANSL2.
			if (this.AANSL2 == null)
			{
				this.PartSelector.Specification = new DimensionConnectionMethodSpecification(this.DIA2, this.DFLTAANSL3);
				this.PartSelector.Parts = this.Parts;
				this.PartSelector.RemoveUnselected();
				return;
			}
			this.PartSelector.Specification = new DimensionFitsConnectionMethodSpecification(this.DIA2, this.AANSL2);
			this.PartSelector.Parts = this.Parts;
			this.PartSelector.RemoveUnselected();
		}

		/// <summary>
		/// The material comes from GetFittingMaterial. A null result skips this filter and leaves
		/// Parts as it was.
		/// </summary>
		private void FilterMaterial()
		{
			Material fittingMaterial = this.GetFittingMaterial();
			if (fittingMaterial == null)
			{
				return;
			}
			this.PartSelector.Specification = new MaterialSpecification(fittingMaterial);
			this.PartSelector.Parts = this.Parts;
			this.PartSelector.RemoveUnselected();
		}

		/// <summary>
		/// The lookup always uses DIA2, whichever kind of part is being filtered.
		/// </summary>
		private Material GetFittingMaterial()
		{
			this.FittingMaterialController.PipeSystem = this.LS2;
			this.FittingMaterialController.NLSFB = this.NLSFB1;
			this.FittingMaterialController.APPCODE = this.APPCODE1;
			this.FittingMaterialController.Dimension = this.DIA2;
			return this.FittingMaterialController.GetFromPipeSystem();
		}

		private void FilterNumberOfConnectors()
		{
			this.PartSelector.Specification = new NumberOfPortsSpecification(2);
			this.PartSelector.Parts = this.Parts;
			this.PartSelector.RemoveUnselected();
		}

		/// <summary>
		/// Skips the call on an empty list. DTAPP is null when PART1 is null, and DIA falls back to
		/// ShapeDimension.Null when RESCONN is null.
		/// </summary>
		private void FilterPressureIncrement()
		{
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

		/// <summary>
		/// Unlike the other filters, this one uses RemoveSelected, and only when AppendageKoppeling
		/// is false. When the flag is true, no parts are dropped here.
		/// </summary>
		private void FilterAppendageKoppeling()
		{
			if (this.AppendageKoppeling)
			{
				return;
			}
			this.PartSelector.Specification = new AppendageKoppelingSpecification();
			this.PartSelector.Parts = this.Parts;
			this.PartSelector.RemoveSelected();
		}

		/// <summary>
		/// True only once both parts were chosen; it does not show whether PutReducer actually
		/// appended.
		/// </summary>
		public bool Gevonden()
		{
			return this.VERLDEF != null && this.KOPDEF != null;
		}

		/// <summary>
		/// After SetEqualDimensionNRAPP succeeds, the NRAPP and NRNOTAPP values become the first
		/// and last arguments of Append. On failure nothing is appended and RESCONN is left
		/// unchanged.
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
		/// Every coupling is appended with the fixed pair 1 and 2, and RESCONN then follows
		/// RESLIST.EndConnector.
		/// </summary>
		private void PutCoupling()
		{
			this.RESLIST.Append(1, this.KOPDEF, 2);
			this.RESCONN = this.RESLIST.EndConnector;
		}
	}
}
