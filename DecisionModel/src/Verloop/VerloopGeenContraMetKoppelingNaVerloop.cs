/*
 * Continues a run from RESCONN with a two-port part from VerloopController followed by one part
 * from KoppelingController at DIA2. For each piece, Run fills the shared Parts list and narrows it
 * with material, port-count, pressure, appendage and connection-method filters, then keeps the
 * first survivor. An empty list stops Run before anything is appended. The two-port part is
 * appended first and the coupling second, and each append moves RESCONN to RESLIST's end
 * connector.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using DecisionModel.Resultaat;
using DecisionModel.ErrorEvent;
using DecisionModel.Selectie;

namespace DecisionModel.Verloop
{
    public class VerloopGeenContraMetKoppelingNaVerloop
    {
        #region Fields.

        /// <summary>
        /// One selector is reused by every filter; each step sets both Specification and Parts
        /// before calling it.
        /// </summary>
        private PartSelector PartSelector = new PartSelector();
        public KoppelingController KoppelingController = new KoppelingController();
        public VerloopController VerloopController = new VerloopController();
        public DruktrapFilter DruktrapFilter = new DruktrapFilter();
        public ReducerMaterialController FittingMaterialController = new ReducerMaterialController();
        // IN
        public ConnectionMethod DFLTAANSL2, DFLTAANSL3, AANSL2;
        public ShapeDimension DIA2;
        public PressureIncrement DT1;
        public NlSfb NLSFB1;
        public ApplicationCode APPCODE1;
        public PipeSystem LS2;
        public Part PAKDEF;
        public Connector RESCONN;
        /// <summary>
        /// Not assigned by the constructor and a bool defaults to false, so appendage parts are
        /// removed unless a caller sets this to true.
        /// </summary>
        public bool AppendageKoppeling;
        // IO
        public ResultaatLijst RESLIST;
        public ErrorAsker ErrorAsker;
        public Part PART1;
        // Locals
        private PartCollection Parts;
        /// <summary>
        /// Set only when Run reaches them; Run does not clear them first, so they can hold values
        /// from an earlier Run on the same instance.
        /// </summary>
        private Part VERLDEF, KOPDEF;

        #endregion

        public VerloopGeenContraMetKoppelingNaVerloop(VerloopProcedure verloopProcedure)
        {
            DFLTAANSL2 = verloopProcedure.DFLTAANSL2;
            DIA2 = verloopProcedure.DIA2;
            AANSL2 = verloopProcedure.AANSL2;
            DT1 = verloopProcedure.DT1;
            NLSFB1 = verloopProcedure.NLSFB1;
            APPCODE1 = verloopProcedure.APPCODE1;
            LS2 = verloopProcedure.LS2;
            PAKDEF = verloopProcedure.PAKDEF;
            RESCONN = verloopProcedure.RESCONN;
            RESLIST = verloopProcedure.RESLIST;
            ErrorAsker = verloopProcedure.ErrorAsker;
            PART1 = verloopProcedure.PART1;
            DFLTAANSL3 = verloopProcedure.DFLTAANSL3;
        }

        public VerloopGeenContraMetKoppelingNaVerloop() { }

        /// <summary>
        /// Both selections finish before either Put call, since PutReducer replaces RESCONN and
        /// GetCouplingParts still reads the original connection method.
        /// </summary>
        public void Run()
        {
            GetReducerParts();

            if (Parts.Count == 0)
                return;

            VERLDEF = Parts[0];
            GetCouplingParts();

            if (Parts.Count == 0)
                return;

            KOPDEF = Parts[0];

            PutReducer();
            PutCoupling();
        }

        private void GetReducerParts()
        {
            // Dimension gets DIA2 and DIA2 gets RESCONN's dimension, so the query asks for a part
            // running from the target size back to the current end's size.
            VerloopController.Dimension = DIA2;
            VerloopController.DIA2 = RESCONN.Dimension;
            if (AANSL2 == null)
                VerloopController.ConnectionMethod = DFLTAANSL3;
            else
                VerloopController.ConnectionMethod = AANSL2;
            VerloopController.PipeSystem = LS2;
            VerloopController.Manufacturer = LS2?.Manufacturer;
            Parts = VerloopController.GetParts();
            FilterMaterial();
            FilterNumberOfConnectors();
            FilterPressureIncrement();
            FilterAppendageKoppeling();

            // With neither AANSL2 nor DFLTAANSL3 there is no method for the DIA2 side, so the list
            // is emptied and Run stops after this step.
            if (AANSL2 == null)
            {
                if (DFLTAANSL3 == null)
                {
                    Parts.Clear();
                    return;
                }
                // Requires DIA2 with the chosen method on the first side and, on the second,
                // RESCONN's dimension with a method that fits RESCONN's.
                PartSelector.Specification = new Dimension1ConnectionMethod1Dimension2FitsConnectionMethod2Specification(DIA2, DFLTAANSL3, RESCONN.Dimension, RESCONN.ConnectionMethod);
                PartSelector.Parts = Parts;
                PartSelector.RemoveUnselected();
            }
            else
            {
                PartSelector.Specification = new Dimension1ConnectionMethod1Dimension2FitsConnectionMethod2Specification(DIA2, AANSL2, RESCONN.Dimension, RESCONN.ConnectionMethod);
                PartSelector.Parts = Parts;
                PartSelector.RemoveUnselected();
            }
        }

        private void GetCouplingParts()
        {
            KoppelingController.Dimension = DIA2;
            // When AANSL2 is set, ConnectionMethod is not assigned here, so the query uses
            // whatever value the controller already holds.
            if (AANSL2 == null)
                KoppelingController.ConnectionMethod = RESCONN.ConnectionMethod;
            KoppelingController.PipeSystem = LS2;
            KoppelingController.Manufacturer = LS2?.Manufacturer;
            Parts = KoppelingController.GetParts();
            FilterMaterial();
            FilterNumberOfConnectors();
            FilterPressureIncrement();
            FilterAppendageKoppeling();

            if (AANSL2 == null)
            {
                PartSelector.Specification = new DimensionConnectionMethodSpecification(DIA2, RESCONN.ConnectionMethod);
                PartSelector.Parts = Parts;
                PartSelector.RemoveUnselected();
            }
            else
            {
                PartSelector.Specification = new DimensionFitsConnectionMethodSpecification(DIA2, AANSL2);
                PartSelector.Parts = Parts;
                PartSelector.RemoveUnselected();
            }
        }

        /// <summary>
        /// A null material leaves the candidates unfiltered rather than emptying them.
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

        private Material GetFittingMaterial()
        {
            FittingMaterialController.PipeSystem = LS2;
            FittingMaterialController.NLSFB = NLSFB1;
            FittingMaterialController.APPCODE = APPCODE1;
            // Material is looked up for DIA2 for both candidate lists.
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
        /// Skipped on an empty list; without RESCONN the method is null and the dimension falls
        /// back to ShapeDimension.Null.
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
        /// RemoveSelected drops the matching parts, the reverse of the other filters.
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
            // True once both parts were chosen, even if PutReducer returned without appending.
            return (VERLDEF != null && KOPDEF != null);
        }

        private void PutReducer()
        {
            int NRAPP = 0;
            int NRNOTAPP = 0;
            AppConnector AppConnector = new AppConnector();
            AppConnector.RESCONN = RESCONN;
            AppConnector.PART = VERLDEF;

            // On false nothing is appended and RESCONN stays at the original end, so PutCoupling
            // then attaches the coupling there.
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

        private void PutCoupling()
        {
            // The coupling is appended with fixed numbers 1 and 2.
            RESLIST.Append(1, KOPDEF, 2);
            RESCONN = RESLIST.EndConnector;
        }
    }
}
