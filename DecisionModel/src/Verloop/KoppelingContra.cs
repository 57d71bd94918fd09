/*
 * Finds a two-port coupling for the open connector RESCONN and appends it to RESLIST. The
 * constructor copies the procedure's fields. Run then clears KOPDEF, and GetCouplingParts fetches
 * candidates from KoppelingController. Filters for material, port count, pressure increment and
 * appendage use narrow the shared Parts list in place, followed by two connection-method passes.
 * The first part left becomes KOPDEF and is appended. Gevonden reports whether KOPDEF is set, and
 * ShowError builds the failure message.
 */
using DecisionModel.Selectie;
using Obsatia.Technics.Catalog;
using Preferences = Obsatia.Technics.Catalog.Preferences;

namespace DecisionModel.Verloop
{
    /// <summary>
    /// Counterpart of KoppelingGeenContra that handles the no-AANSL2 case by matching the pipe
    /// material MAT2 instead. Unlike the other class, it does not move RESCONN after appending.
    /// </summary>
    public class KoppelingContra
    {
        public ReducerMaterialController FittingMaterialController = new ReducerMaterialController();
        public KoppelingController KoppelingController = new KoppelingController();
        public DruktrapFilter DruktrapFilter = new DruktrapFilter();
        public ShapeDimension DIA2;
        public Preferences::PipeMaterial MAT2;
        public ConnectionMethod AANSL2, DFLTAANSL2;
        public NlSfb NLSFB1;
        public Preferences::ApplicationCode APPCODE1;
        public PressureIncrement DT1;
        public Connector RESCONN;
        public Resultaat.ResultaatLijst RESLIST;
        public ErrorEvent.ErrorAsker ErrorAsker;
        public Part PART1;
        public Preferences::PipeSystem LS2;
        /// <summary>
        /// One PartSelector serves every filter, so each step sets Parts and Specification before
        /// it removes anything. Otherwise the previous step's specification would still apply.
        /// </summary>
        PartSelector PartSelector = new PartSelector();
        PartCollection Parts;
        Part KOPDEF;
        public bool AppendageKoppeling = false;

        /// <summary>
        /// Only the references are copied. If the procedure later assigns a new object to one of
        /// its fields, this instance keeps the old one.
        /// </summary>
        public KoppelingContra(VerloopProcedure verloopProcedure)
        {
            DIA2 = verloopProcedure.DIA2;
            MAT2 = verloopProcedure.MAT2;
            AANSL2 = verloopProcedure.AANSL2;
            DFLTAANSL2 = verloopProcedure.DFLTAANSL2;
            NLSFB1 = verloopProcedure.NLSFB1;
            APPCODE1 = verloopProcedure.APPCODE1;
            DT1 = verloopProcedure.DT1;
            RESCONN = verloopProcedure.RESCONN;
            RESLIST = verloopProcedure.RESLIST;
            ErrorAsker = verloopProcedure.ErrorAsker;
            PART1 = verloopProcedure.PART1;
            LS2 = verloopProcedure.LS2;
        }
        /// <summary>
        /// This leaves every copied field null. RESCONN, RESLIST, ErrorAsker and LS2 must be
        /// assigned before Run, because GetCouplingParts reads RESCONN.Dimension.
        /// </summary>
        public KoppelingContra()
        {

        }

        public void Run()
        {
            // KOPDEF is cleared on every run, so Gevonden reflects only this run's result and not
            // an earlier success.
            Reset();
            GetCouplingParts();
            if (Parts.Count == 0)
            {
                return;
            }
            // Parts[0] is taken with no further ranking.
            KOPDEF = Parts[0];
            PutCoupling();
        }

        void Reset()
        {
            KOPDEF = null;
        }

        void GetCouplingParts()
        {
            // Candidates are fetched at RESCONN's size, not DIA2. With no pipe system, the
            // manufacturer is passed as null.
            KoppelingController.Dimension = RESCONN.Dimension;
            KoppelingController.PipeSystem = LS2;
            KoppelingController.Manufacturer = LS2 != null ? LS2.Manufacturer : null;
            Parts = KoppelingController.GetParts();
            FilterMaterial();
            FilterNumberOfConnectors();
            FilterPressureIncrement();
            FilterAppendageKoppeling();

            PartSelector.Parts = Parts;

            // This pass keeps only parts that fit the open connector's own method at its size.
            PartSelector.Specification = new DimensionFitsConnectionMethodSpecification(RESCONN.Dimension, RESCONN.ConnectionMethod);
            PartSelector.RemoveUnselected();

            // Once the first pass empties the list, the second specification is not built.
            if (Parts.Count == 0)
            {
                return;
            }

            // With a known target method, the part must also fit AANSL2. Without one, it must at
            // least fit onto pipe of material MAT2.
            if (AANSL2 != null)
            {
                PartSelector.Specification = new DimensionFitsConnectionMethodSpecification(
                    RESCONN.Dimension,
                    AANSL2);
            }
            else
            {
                PartSelector.Specification = new FitsOnPipeMaterialSpecification(
                    MAT2);
            }

            // This runs with whichever specification the branch above chose.
            PartSelector.RemoveUnselected();
        }

        void FilterMaterial()
        {
            // A null material skips this filter, so the list is not narrowed at all.
            Material fittingMaterial = GetFittingMaterial();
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
            // The material is looked up at DIA2, while the candidates were fetched at
            // RESCONN.Dimension.
            FittingMaterialController.Dimension = DIA2;
            return FittingMaterialController.GetFromPipeSystem();
        }

        void FilterNumberOfConnectors()
        {
            // Only parts with exactly two ports stay, which matches the port numbers 1 and 2 used
            // in PutCoupling.
            PartSelector.Specification = new NumberOfPortsSpecification(2);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        void FilterPressureIncrement()
        {
            // This is skipped when earlier filters have already emptied Parts.
            if (Parts.Count == 0)
            {
                return;
            }

            DruktrapFilter.DTSYS = DT1;
            // With no PART1, DTAPP is passed as null, so the filter has only DT1 as the system
            // value.
            DruktrapFilter.DTAPP = PART1 != null ? PART1.PressureIncrement : null;
            DruktrapFilter.AANSL = RESCONN != null ? RESCONN.ConnectionMethod : null;
            DruktrapFilter.DIA = RESCONN != null ? RESCONN.Dimension : ShapeDimension.Null;
            DruktrapFilter.Parts = Parts;
            DruktrapFilter.FilterPressureIncrement();
        }

        void FilterAppendageKoppeling()
        {
            // Appendage couplings are kept only when the caller sets the flag. Otherwise
            // RemoveSelected drops every part that matches the specification.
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
            // Port 1 is joined to the run and port 2 becomes the free end. RESCONN is not updated
            // here.
            RESLIST.Append(1, KOPDEF, 2);
        }

        /// <summary>
        /// KOPDEF starts null, so this is false before Run. It is also false after a run whose
        /// filters left nothing.
        /// </summary>
        public bool Gevonden()
        {
            return KOPDEF != null;
        }
        public void ShowError()
        {
            // Only the single-method message is used, whatever AANSL2 holds.
            string message = string.Format(Resources.NoCouplingForConnectionMethodSizeFound,
                RESCONN.ConnectionMethod.Description,
                DIA2.ToString());
            ErrorAsker.ShowMessage(message);
        }
    }
}
