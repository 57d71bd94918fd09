/*
 * Builds a chain of three catalog parts that continues a run from the current end connector
 * RESCONN. The chain is a first part from KoppelingController at RESCONN's dimension, then a
 * two-port part from VerloopController spanning RESCONN's dimension to DIA2, then a second part
 * from KoppelingController at DIA2. Run fills the shared Parts field for each piece in turn,
 * narrows it through material, port-count, pressure and appendage filters plus a connection-method
 * specification, and keeps the first survivor. Only after all three are chosen does it append them
 * to RESLIST, and each append moves RESCONN to the list's new end connector.
 */
using System.Linq;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using DecisionModel.Resultaat;
using DecisionModel.Selectie;
using DecisionModel.Extensions;
using DecisionModel.ErrorEvent;

namespace DecisionModel.Verloop
{
	public class VerloopContraMetTweeKoppelingen
	{
		#region Fields.

        /// <summary>
        /// One selector is reused by every filter step; each step overwrites its Specification and
        /// Parts before calling it, so no setting carries over from one filter to the next.
        /// </summary>
        private PartSelector PartSelector = new PartSelector();
        public ReducerMaterialController FittingMaterialController = new ReducerMaterialController();
        public KoppelingController KoppelingController = new KoppelingController();
        public VerloopController VerloopController = new VerloopController();
        public DruktrapFilter DruktrapFilter = new DruktrapFilter();
        // IN
        public ShapeDimension DIA2;
        public ConnectionMethod AANSL2, DFLTAANSL2;
        public NlSfb NLSFB1;
        public ApplicationCode APPCODE1;
        public PressureIncrement DT1;
        public Connector RESCONN;
        // IO
        public ResultaatLijst RESLIST;
        public Part PART1;
        public PipeSystem LS2;
        // Locals
        private PartCollection Parts;
        /// <summary>
        /// Each holds the first element left in Parts after its Get step; Reset nulls them so that
        /// Gevonden is false when Run stops early.
        /// </summary>
        private Part VERLDEF, KOPDEF1, KOPDEF2;
        /// <summary>
        /// Not copied from the VerloopProcedure; whatever is assigned here is the connection method
        /// that both KoppelingController queries and the first coupling's specification use.
        /// </summary>
        public ConnectionMethod DFLTAANSL3;
        /// <summary>
        /// When false, FilterAppendageKoppeling drops parts matching
        /// AppendageKoppelingSpecification from every candidate list; when true those parts stay.
        /// </summary>
        public bool AppendageKoppeling;

        #endregion

		/// <summary>
		/// RESLIST and RESCONN are shared references, so appends land in the procedure's list,
		/// while later reassigning RESCONN on this object leaves the procedure's own field
		/// unchanged.
		/// </summary>
		public VerloopContraMetTweeKoppelingen(VerloopProcedure verloopProcedure)
		{
            DIA2 = verloopProcedure.DIA2;
            AANSL2 = verloopProcedure.AANSL2;
            DFLTAANSL2 = verloopProcedure.DFLTAANSL2;
            NLSFB1 = verloopProcedure.NLSFB1;
            APPCODE1 = verloopProcedure.APPCODE1;
            DT1 = verloopProcedure.DT1;
            RESCONN = verloopProcedure.RESCONN;
            RESLIST = verloopProcedure.RESLIST;
            PART1 = verloopProcedure.PART1;
            LS2 = verloopProcedure.LS2;
		}

        public VerloopContraMetTweeKoppelingen() { }

        /// <summary>
        /// All three selections finish before any Put call because the Put steps replace RESCONN,
        /// while the Get steps read its dimension and method. An empty list at any stage ends Run
        /// with nothing appended.
        /// </summary>
        public void Run()
        {
            Reset();
            GetReducerParts();

            if (Parts.Count == 0)
                return;

            VERLDEF = Parts[0];
            GetCouplingParts1();

            if (Parts.Count == 0)
                return;

            KOPDEF1 = Parts[0];
            GetCouplingParts2();

            if (Parts.Count == 0)
                return;

            KOPDEF2 = Parts[0];
 
            // The append order follows the chain: the coupling goes at the current end, the
            // two-port part attaches to the coupling's end connector, and the second coupling
            // attaches at the two-port part's end.
            PutCoupling1();
            PutReducer();
            PutCoupling2();
        }

        private void Reset()
        {
            VERLDEF = null;
            KOPDEF1 = null;
            KOPDEF2 = null;
        }

        private void GetReducerParts()
        {
            VerloopController.Dimension = RESCONN.Dimension;
            VerloopController.DIA2 = DIA2;
            VerloopController.ConnectionMethod = RESCONN.ConnectionMethod;
            VerloopController.PipeSystem = LS2;
            VerloopController.Manufacturer = LS2?.Manufacturer;
            Parts = VerloopController.GetParts();
            FilterMaterial();
            FilterNumberOfConnectors();
            FilterPressureIncrement();
            FilterAppendageKoppeling();

            // Without an explicit AANSL2, the part must carry RESCONN's own connection method in
            // the specification's method slot.
            if (AANSL2 == null) {
                PartSelector.Specification = new Dimension1ConnectionMethod2Dimension2Specification(RESCONN.Dimension, RESCONN.ConnectionMethod, DIA2, false, false); 
            } else {
                PartSelector.Specification = new Dimension1ConnectionMethod2Dimension2Specification(RESCONN.Dimension, AANSL2, DIA2, false, false);
            }

            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        private void GetCouplingParts1()
        {
            KoppelingController.Dimension = RESCONN.Dimension;
            KoppelingController.ConnectionMethod = DFLTAANSL3;
            KoppelingController.PipeSystem = LS2;
            KoppelingController.Manufacturer = LS2?.Manufacturer;
            Parts = KoppelingController.GetParts();
            FilterMaterial();
            FilterNumberOfConnectors();
            FilterPressureIncrement();
            FilterAppendageKoppeling();
            PartSelector.Specification = new DimensionConnectionMethodSpecification(RESCONN.Dimension, DFLTAANSL3);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        private void GetCouplingParts2()
        {
            KoppelingController.Dimension = DIA2;
            KoppelingController.ConnectionMethod = DFLTAANSL3;
            KoppelingController.PipeSystem = LS2;
            KoppelingController.Manufacturer = LS2?.Manufacturer;
            Parts = KoppelingController.GetParts();
            FilterMaterial();
            FilterNumberOfConnectors();
            FilterPressureIncrement();
            FilterAppendageKoppeling();

            if (AANSL2 == null)
            {
                PartSelector.Specification = new DimensionConnectionMethodSpecification(DIA2, DFLTAANSL3);
            }
            else
            {
                PartSelector.Specification = new DimensionFitsConnectionMethodSpecification(DIA2, AANSL2);
            }

            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        /// <summary>
        /// When no material is found for the pipe system, the candidates are left as they are
        /// rather than emptied.
        /// </summary>
        private void FilterMaterial()
        {
            Material fittingMaterial = GetFittingMaterial();
            
            if (fittingMaterial == null)
                return;

            PartSelector.Specification = new MaterialSpecification(fittingMaterial);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        /// <summary>
        /// Material is always looked up for DIA2, so all three candidate lists, including the first
        /// coupling at RESCONN's dimension, are filtered by the same material.
        /// </summary>
        private Material GetFittingMaterial()
        {
            FittingMaterialController.PipeSystem = LS2;
            FittingMaterialController.NLSFB = NLSFB1;
            FittingMaterialController.APPCODE = APPCODE1;
            FittingMaterialController.Dimension = DIA2;
            return FittingMaterialController.GetFromPipeSystem();
        }

        private void FilterNumberOfConnectors()
        {
            PartSelector.Specification = new NumberOfPortsSpecification(2);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        /// <summary>
        /// Skipped on an empty list. Otherwise it passes the system PressureIncrement DT1, PART1's
        /// increment (null without PART1), and RESCONN's method and dimension, falling back to
        /// ShapeDimension.Null without a RESCONN.
        /// </summary>
        private void FilterPressureIncrement()
        {
            if (Parts.Count == 0)
                return;
            DruktrapFilter.DTSYS = DT1;
            DruktrapFilter.DTAPP = PART1?.PressureIncrement;
            DruktrapFilter.AANSL = RESCONN?.ConnectionMethod;
            DruktrapFilter.DIA = RESCONN != null ? RESCONN.Dimension : ShapeDimension.Null;
            DruktrapFilter.Parts = Parts;
            DruktrapFilter.FilterPressureIncrement();
        }

        /// <summary>
        /// Uses RemoveSelected rather than RemoveUnselected, so it is the matching parts that are
        /// dropped.
        /// </summary>
        private void FilterAppendageKoppeling()
        {
            if (AppendageKoppeling)
                return;

            PartSelector.Specification = new AppendageKoppelingSpecification();
            PartSelector.Parts = Parts;
            PartSelector.RemoveSelected();
        }

        public bool Gevonden()
        {
            // Reports selection, not placement: it is true once all three parts were chosen, even
            // if PutReducer skipped its append.
            return (VERLDEF != null && KOPDEF1 != null && KOPDEF2 != null);
        }

        private void PutReducer()
        {
            int NRAPP = 0;
            int NRNOTAPP = 0;
            AppConnector AppConnector = new AppConnector();
            AppConnector.RESCONN = RESCONN;
            AppConnector.PART = VERLDEF;

            // SetEqualDimensionNRAPP works out the two numbers passed to Append from RESCONN and
            // the part. On false nothing is appended and RESCONN keeps the first coupling's end
            // connector, so the second coupling attaches there.
            if (AppConnector.SetEqualDimensionNRAPP())
            {
                NRAPP = AppConnector.NRAPP;
                NRNOTAPP = AppConnector.NRNOTAPP;
            }
            else
            {
                return;
            }

            RESLIST.Append(NRAPP, VERLDEF, NRNOTAPP);
            RESCONN = RESLIST.EndConnector;
        }

        private void PutCoupling1()
        {
            // Couplings are always appended with 1 and 2, the same way round whichever side
            // matched.
            RESLIST.Append(1, KOPDEF1, 2);
            RESCONN = RESLIST.EndConnector;
        }

        private void PutCoupling2()
        {
            RESLIST.Append(1, KOPDEF2, 2);
            RESCONN = RESLIST.EndConnector;
        }
    }
}
