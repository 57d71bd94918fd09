/*
 * Continues a run from RESCONN with three catalog parts. The first is a KoppelingController part
 * at RESCONN's dimension that uses the contra method of RESCONN's connection method. Next comes a
 * two-port VerloopController part from RESCONN's dimension to DIA2, then a KoppelingController
 * part at DIA2. Run fills the shared Parts list for each piece, filters it by material, two ports,
 * pressure, appendage and a connection-method specification, and keeps the first survivor. Only
 * when all three are found are they appended in the order coupling, two-port part, coupling, each
 * append moving RESCONN to RESLIST's end connector.
 */
using System;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using DecisionModel.Resultaat;
using DecisionModel.ErrorEvent;
using DecisionModel.Selectie;

namespace DecisionModel.Verloop
{
    public class VerloopGeenContraMetTweeKoppelingen
    {
        #region Fields

        /// <summary>
        /// One selector is reused by every filter; each step replaces Specification and Parts
        /// before calling it.
        /// </summary>
        private PartSelector PartSelector = new PartSelector();
        public KoppelingController KoppelingController = new KoppelingController();
        public VerloopController VerloopController = new VerloopController();
        public DruktrapFilter DruktrapFilter = new DruktrapFilter();
        public ReducerMaterialController FittingMaterialController = new ReducerMaterialController();
        // IN
        public ConnectionMethod DFLTAANSL2;
        public ShapeDimension DIA2;
        public ConnectionMethod AANSL2;
        public PressureIncrement DT1;
        public NlSfb NLSFB1;
        public ApplicationCode APPCODE1;
        public PipeSystem LS2;
        public Part PAKDEF;
        public Connector RESCONN;
        /// <summary>
        /// Defaults to false and the constructor leaves it alone, so appendage parts are removed
        /// unless it is set.
        /// </summary>
        public bool AppendageKoppeling;
        // IO
        public ResultaatLijst RESLIST;
        public ErrorAsker ErrorAsker;
        public Part PART1;
        // Locals
        private PartCollection Parts;
        private Part VERLDEF, KOPDEF1, KOPDEF2;
        /// <summary>
        /// Cleared at the start of each Run and set only after the three appends, so Gevonden is
        /// false whenever any selection came up empty.
        /// </summary>
        private bool m_gevonden;

        #endregion

        public VerloopGeenContraMetTweeKoppelingen(VerloopProcedure verloopProcedure)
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
        }

        public VerloopGeenContraMetTweeKoppelingen() { }

        /// <summary>
        /// All selection happens before the Put calls because each Put replaces RESCONN, which
        /// every Get step reads.
        /// </summary>
        public void Run()
        {
            m_gevonden = false;
            GetReducerParts();

            if (Parts.Count == 0)
                return;

            VERLDEF = Parts[0];
            GetCoupling1Parts();

            if (Parts.Count == 0)
                return;

            KOPDEF1 = Parts[0];
            GetCoupling2Parts();

            if (Parts.Count == 0)
                return;

            KOPDEF2 = Parts[0];

            PutCoupling1();
            PutReducer();
            PutCoupling2();
            // Set after all three Put calls whether or not PutReducer appended its part.
            m_gevonden = true;
        }

        public bool Gevonden()
        {
            return m_gevonden;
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

            // Without AANSL2, the second side must fit RESCONN's own method; with AANSL2, the part
            // is matched against AANSL2 instead.
            if (AANSL2 == null)
            {
                PartSelector.Specification = new Dimension1ConnectionMethod1Dimension2FitsConnectionMethod2Specification(RESCONN.Dimension, RESCONN.ConnectionMethod, DIA2, RESCONN.ConnectionMethod);
                PartSelector.Parts = Parts;
                PartSelector.RemoveUnselected(); 
            }
            else
            {
                PartSelector.Specification = new Dimension1ConnectionMethod2Dimension2Specification(RESCONN.Dimension, AANSL2, DIA2, false, false);
                PartSelector.Parts = Parts;
                PartSelector.RemoveUnselected();

                // With several candidates left, the code prefers those that also match RESCONN's
                // own connection method, but only when that narrows the list without emptying it.
                // For example, if 3 candidates remain and 1 matches, only that 1 stays; if 0 or
                // all 3 match, all 3 stay.
                if (Parts.Count > 1)
                {
                    PartSelector.Specification = new Dimension1ConnectionMethod2Dimension2Specification(RESCONN.Dimension, RESCONN.ConnectionMethod, DIA2, false, false);
                    // GetSelected returns the matches without touching Parts, so the list is
                    // replaced only after the count check passes.
                    PartCollection selected = PartSelector.GetSelected();
                    if (selected.Count > 0 && selected.Count < Parts.Count)
                    {
                        Parts.Clear();
                        Parts.Add(selected);
                    }
                }
            }
        }

        private void GetCoupling1Parts()
        {
            KoppelingController.Dimension = RESCONN.Dimension;
            // If RESCONN's method has no contra method, this first part cannot be found. Clearing
            // Parts, which still holds the reducer candidates, makes Run stop.
            if (!RESCONN.ConnectionMethod.HasContraMethod())
            {
                Parts.Clear();
                return;
            }
            // The lookup uses the contra method of RESCONN's connection method, and the
            // specification below requires the same method.
            KoppelingController.ConnectionMethod = RESCONN.ConnectionMethod.ContraMethod;
            KoppelingController.PipeSystem = LS2;
            KoppelingController.Manufacturer = LS2?.Manufacturer;
            Parts = KoppelingController.GetParts();
            FilterMaterial();
            FilterNumberOfConnectors();
            FilterPressureIncrement();
            FilterAppendageKoppeling();
            PartSelector.Specification = new DimensionConnectionMethodSpecification(RESCONN.Dimension, RESCONN.ConnectionMethod.ContraMethod);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        private void GetCoupling2Parts()
        {
            KoppelingController.Dimension = DIA2;
            // When AANSL2 is set, ConnectionMethod is not reassigned, so the query keeps the
            // contra method that GetCoupling1Parts just set.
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
        /// A null material leaves the list unfiltered.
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
            // Material is looked up for DIA2 for all three candidate lists.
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
        /// Skipped on an empty list; RESCONN here is still the original end, because no Put has run
        /// yet.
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
        /// RemoveSelected drops the parts that match, unlike the other filters.
        /// </summary>
        private void FilterAppendageKoppeling()
        {
            if (AppendageKoppeling)
                return;

            PartSelector.Specification = new AppendageKoppelingSpecification();
            PartSelector.Parts = Parts;
            PartSelector.RemoveSelected();
        }

        private void PutReducer()
        {
            int NRAPP = 0;
            int NRNOTAPP = 0;
            AppConnector AppConnector = new AppConnector();
            AppConnector.RESCONN = RESCONN;
            AppConnector.PART = VERLDEF;

            // On false nothing is appended and RESCONN keeps the first coupling's end connector,
            // where the second coupling then attaches.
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
            // Both couplings are appended with fixed numbers 1 and 2.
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
