/*
 * Looks up a two-port fitting from the open connector RESCONN at its own dimension to DIA2, with
 * DFLTAANSL3 as the connection method for the first end, and appends the first remaining candidate
 * to RESLIST. Run clears its state and asks VerloopController for candidates. It then narrows them
 * through a fixed chain of filters that share one PartSelector, takes the first part left, and
 * lets AppConnector pick the connector numbers for the append. VerloopProcedure builds it from its
 * own fields, swaps in its shared controllers, sets DFLTAANSL3 and reads Gevonden and RESCONN
 * after each Run.
 */
using DecisionModel.ErrorEvent;
using DecisionModel.Resultaat;
using DecisionModel.Selectie;
using DecisionModel.Toekenning;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using Part = Obsatia.Technics.Catalog.Part;

namespace DecisionModel.Verloop
{
    public class VerloopContra
    {
        /// <summary>
        /// VerloopProcedure overwrites this and the other initialised controllers and filters with
        /// its own shared instances before calling Run.
        /// </summary>
        public VerloopController VerloopController = new VerloopController();
        public ReducerMaterialController FittingMaterialController = new ReducerMaterialController();

        public ShapeDimension DIA2;
        public ConnectionMethod AANSL2;
        public PressureIncrement DT1;
        public NlSfb NLSFB1;
        public ApplicationCode APPCODE1;
        /// <summary>
        /// RESCONN is the connector the fitting attaches to. After a successful PutReducer it moves
        /// to the end connector of RESLIST, and VerloopProcedure copies it back from here.
        /// </summary>
        public Connector RESCONN;
        public ResultaatLijst RESLIST;
        public ErrorAsker ErrorAsker;
        public Part PART1;
        public PipeSystem LS2;
        /// <summary>
        /// DFLTAANSL3 is not copied by the constructor and must be set before Run. It is the
        /// connection method given to VerloopController and to the final specification.
        /// </summary>
        public ConnectionMethod DFLTAANSL3;
        public DruktrapFilter DruktrapFilter = new DruktrapFilter();

        private PartCollection Parts;
        private Part VERLDEF;
        private PartSelector PartSelector = new PartSelector();
        /// <summary>
        /// When false, parts matching AppendageKoppelingSpecification are removed. VerloopProcedure
        /// passes false on its first pass and true on its retry.
        /// </summary>
        public bool AppendageKoppeling;

        /// <summary>
        /// Copies the search inputs from the procedure. DFLTAANSL3, AppendageKoppeling and the
        /// controllers are assigned separately by the caller.
        /// </summary>
        public VerloopContra(VerloopProcedure verloopProcedure)
        {
            DIA2 = verloopProcedure.DIA2;
            DT1 = verloopProcedure.DT1;
            NLSFB1 = verloopProcedure.NLSFB1;
            APPCODE1 = verloopProcedure.APPCODE1;
            RESCONN = verloopProcedure.RESCONN;
            RESLIST = verloopProcedure.RESLIST;
            ErrorAsker = verloopProcedure.ErrorAsker;
            PART1 = verloopProcedure.PART1;
            LS2 = verloopProcedure.LS2;
            AANSL2 = verloopProcedure.AANSL2;
        }

        public VerloopContra()
        {
        }

        /// <summary>
        /// Gevonden is true once a first candidate exists. When the filters leave none, VERLDEF
        /// stays null from Reset.
        /// </summary>
        public void Run()
        {
            Reset();
            GetReducerParts();
            if (Parts.Count != 0)
                VERLDEF = Parts[0];
            PutReducer();
        }

        private void Reset()
        {
            Parts = null;
            VERLDEF = null;
        }

        /// <summary>
        /// Filters run in this order: material, exactly two ports, pressure increment, appendage
        /// coupling, then the dimension and connection-method pair. With AANSL2 null, both ends are
        /// matched with DFLTAANSL3. Otherwise the second end at DIA2 must fit AANSL2.
        /// </summary>
        private void GetReducerParts()
        {
            VerloopController.Dimension = RESCONN.Dimension;
            VerloopController.DIA2 = DIA2;
            VerloopController.ConnectionMethod = DFLTAANSL3;
            VerloopController.Manufacturer = LS2 != null ? LS2.Manufacturer : null;
            VerloopController.PipeSystem = LS2;
            Parts = VerloopController.GetParts();
            FilterMaterial();
            FilterNumberOfConnectors();
            FilterPressureIncrement();
            FilterAppendageKoppeling();
            if (AANSL2 == null)
                PartSelector.Specification = new DimensionConnectionMethodPairSpecification(RESCONN.Dimension,
                                                                                            DFLTAANSL3, DIA2,
                                                                                            DFLTAANSL3);
            else
                PartSelector.Specification =
                    new Dimension1ConnectionMethod1Dimension2FitsConnectionMethod2Specification(RESCONN.Dimension,
                                                                                                DFLTAANSL3, DIA2,
                                                                                                AANSL2);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        /// <summary>
        /// A null fitting material from the pipe system leaves the candidates unfiltered instead of
        /// rejecting all of them.
        /// </summary>
        private void FilterMaterial()
        {
            Material FITMAT = GetFittingMaterial();
            if ((FITMAT == null))
                return;
            PartSelector.Specification = new MaterialSpecification(FITMAT);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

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
        /// Skipped on an empty list. PART1's pressure increment and RESCONN's method and dimension
        /// fall back to null or ShapeDimension.Null when those objects are missing.
        /// </summary>
        private void FilterPressureIncrement()
        {
            if (Parts.Count == 0)
                return;
            DruktrapFilter.DTSYS = DT1;
            DruktrapFilter.DTAPP = PART1 != null ? PART1.PressureIncrement : null;
            DruktrapFilter.AANSL = RESCONN != null ? RESCONN.ConnectionMethod : null;
            DruktrapFilter.DIA = RESCONN != null ? RESCONN.Dimension : ShapeDimension.Null;
            DruktrapFilter.Parts = Parts;
            DruktrapFilter.FilterPressureIncrement();
        }

        /// <summary>
        /// Uses RemoveSelected, the opposite of the other filters, so matching parts are dropped
        /// unless the flag is set.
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
            return VERLDEF != null;
        }

        private void ShowError()
        {
            string txt = string.Format(Resources.ReducerConnectionMethodSizeNotFound,
                                       RESCONN.ConnectionMethod.Description, RESCONN.Dimension.ToString(),
                                       DIA2.ToString());
            ErrorAsker.ShowMessage(txt);
        }

        /// <summary>
        /// AppConnector derives both connector numbers from RESCONN and VERLDEF. If SetFittingNRAPP
        /// returns false, nothing is appended and RESCONN keeps its value, while Gevonden still
        /// depends only on VERLDEF.
        /// </summary>
        private void PutReducer()
        {
            int NRAPP = 0;
            int NRNOTAPP = 0;

            AppConnector appConnector = new AppConnector();
            appConnector.RESCONN = RESCONN;
            appConnector.PART = VERLDEF;
            if (appConnector.SetFittingNRAPP())
            {
                NRAPP = appConnector.NRAPP;
                NRNOTAPP = appConnector.NRNOTAPP;
            }
            else
                return;

            RESLIST.Append(NRAPP, VERLDEF, NRNOTAPP);
            RESCONN = RESLIST.EndConnector;
        }
    }
}
