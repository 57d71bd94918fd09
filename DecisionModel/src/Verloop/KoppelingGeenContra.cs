/*
 * Looks for a two-port coupling that continues from the current result connector RESCONN. It then
 * appends the first match to the result list. The VerloopProcedure constructor copies its run
 * state into public fields, while the parameterless constructor leaves them for the caller to set.
 * Run calls GetCouplings, which queries KoppelingController with RESCONN's dimension and the pipe
 * system LS2. GetCouplings then narrows the shared Parts collection by fitting material, port
 * count, pressure increment and appendage couplings, and finally by connection methods. Gevonden
 * and ShowError read Parts and RESCONN, so they are meant to be used after Run.
 */
using DecisionModel.Selectie;
using DecisionModel.Toekenning;
using Obsatia.Technics.Catalog;
using Preferences = Obsatia.Technics.Catalog.Preferences;

namespace DecisionModel.Verloop
{
    public class KoppelingGeenContra
    {
        public ReducerMaterialController FittingMaterialController = new ReducerMaterialController();
        public KoppelingController KoppelingController = new KoppelingController();
        public DruktrapFilter DruktrapFilter = new DruktrapFilter();
        public ConnectionMethod DFLTAANSL2;
        public ShapeDimension DIA2;
        public ConnectionMethod AANSL2;
        public PressureIncrement DT1;
        public NlSfb NLSFB1;
        public Preferences::ApplicationCode APPCODE1;
        public Preferences::PipeSystem LS2;
        public Part PAKDEF;
        public Connector RESCONN;
        public Resultaat.ResultaatLijst RESLIST;
        public ErrorEvent.ErrorAsker ErrorAsker;
        public Part PART1;
        PartSelector PartSelector = new PartSelector();
        PartAssigner PartAssigner = new PartAssigner();
        PartCollection Parts;
        Part KOPDEF;
        int NRKOP1, NRKOP2;


        /// <summary>
        /// When false, parts that meet AppendageKoppelingSpecification are removed from the
        /// candidates.
        /// </summary>
        public bool AppendageKoppeling = false;


        public KoppelingGeenContra(VerloopProcedure verloopProcedure)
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


        public KoppelingGeenContra()
        {

        }

        public void Run()
        {
            GetCouplings();
            // With no candidates, nothing is appended and RESCONN keeps its old value.
            if (Parts.Count == 0)
            {
                return;
            }
            PutCoupling();
        }

        void GetCouplings()
        {
            KoppelingController.Dimension = RESCONN.Dimension;
            KoppelingController.PipeSystem = LS2;
            KoppelingController.Manufacturer = LS2 != null ? LS2.Manufacturer : null;
            Parts = KoppelingController.GetParts();
            // Each filter works on the same Parts instance through PartSelector or DruktrapFilter,
            // so later steps only see what earlier ones kept.
            FilterMaterial();
            FilterNumberOfConnectors();
            FilterPressureIncrement();
            FilterAppendageKoppeling();

            PartSelector.Parts = Parts;

            // The first pass checks that RESCONN's dimension fits RESCONN's own connection method.
            PartSelector.Specification = new DimensionFitsConnectionMethodSpecification(
                RESCONN.Dimension, RESCONN.ConnectionMethod);
            PartSelector.RemoveUnselected();

            // The second pass is skipped once nothing is left.
            if (Parts.Count == 0)
            {
                return;
            }

            // The second pass checks the same dimension against the target connection method
            // AANSL2, which may be null.
            PartSelector.Specification = new DimensionFitsConnectionMethodSpecification(
                RESCONN.Dimension,
                AANSL2);
            PartSelector.RemoveUnselected();
        }

        void FilterMaterial()
        {
            Material fittingMaterial = GetFittingMaterial();
            // Without a fitting material, the material filter is skipped and all parts are kept.
            if (fittingMaterial is null)
            {
                return;
            }

            PartSelector.Specification = new MaterialSpecification(fittingMaterial);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        Material GetFittingMaterial()
        {
            FittingMaterialController.PipeSystem = LS2;
            FittingMaterialController.NLSFB = NLSFB1;
            FittingMaterialController.APPCODE = APPCODE1;
            FittingMaterialController.Dimension = DIA2;
            return FittingMaterialController.GetFromPipeSystem();
        }

        void FilterNumberOfConnectors()
        {
            // Only parts with exactly two ports should remain, matching the single entry and exit
            // written by PutCoupling.
            PartSelector.Specification = new NumberOfPortsSpecification(2);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        void FilterPressureIncrement()
        {
            if (Parts.Count == 0)
            {
                return;
            }

            DruktrapFilter.DTSYS = DT1;
            // A missing PART1 or RESCONN yields null values, or ShapeDimension.Null for the
            // dimension, instead of an exception.
            DruktrapFilter.DTAPP = PART1 != null ?PART1.PressureIncrement : null;
            DruktrapFilter.AANSL = RESCONN != null ? RESCONN.ConnectionMethod : null;
            DruktrapFilter.DIA = RESCONN != null ? RESCONN.Dimension : ShapeDimension.Null;
            DruktrapFilter.Parts = Parts;
            DruktrapFilter.FilterPressureIncrement();
        }

        void FilterAppendageKoppeling()
        {
            if (AppendageKoppeling)
            {
                return;
            }

            PartSelector.Specification = new AppendageKoppelingSpecification();
            PartSelector.Parts = Parts;
            PartSelector.RemoveSelected();
        }

        void PutCoupling()
        {
            // The first remaining part is taken, so the order from KoppelingController and the
            // filters decides the choice.
            KOPDEF = Parts[0];
            NRKOP1 = 1;
            NRKOP2 = 2;
            RESLIST.Append(NRKOP1, KOPDEF, NRKOP2);
            // Later steps continue from the end connector of the list after the coupling was
            // appended.
            RESCONN = RESLIST.EndConnector;
        }

        public bool Gevonden()
        {
            return Parts.Count != 0;
        }
        public void ShowError()
        {
            string message;
            // A null AANSL2 selects the message naming one connection method; otherwise both
            // methods are named. The size shown is DIA2, not RESCONN's dimension.
            if (AANSL2 == null)
            {
                message = string.Format(Resources.NoCouplingForConnectionMethodSizeFound,
                    RESCONN.ConnectionMethod.Description,
                    DIA2.ToString());
            }
            else
            {
                message = string.Format(Resources.NoCouplingConnectingConnectionMethodsSizeFound,
                    RESCONN.ConnectionMethod.Description,
                    AANSL2.Description,
                    DIA2.ToString());
            }
            ErrorAsker.ShowMessage(message);
        }
    }
}
