/*
 * Looks up a two-port fitting from the open connector RESCONN to dimension DIA2 and appends it to
 * RESLIST, preceded by the gasket PAKDEF when both sides call for one. The first-end connection
 * method is RESCONN's contra method if it has one, otherwise its own method. GetParts queries
 * VerloopController with that method and applies strict filters: material, port count, pressure
 * increment, appendage coupling and connection methods. It then applies subtype and outer-diameter
 * preferences that never empty the list. Run takes the first remaining part, has AppConnector
 * number its connectors, and appends only when a part and both numbers exist. VerloopProcedure
 * creates it, injects its shared controllers, reads Gevonden and RESCONN, and calls ShowError on
 * failure.
 */
using System.Linq;
using DecisionModel.Controlling;
using DecisionModel.ErrorEvent;
using DecisionModel.Resultaat;
using DecisionModel.Selectie;
using DecisionModel.Toekenning;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using Part = Obsatia.Technics.Catalog.Part;

namespace DecisionModel.Verloop
{
    public class VerloopGeenContra
    {
        public ReducerMaterialController FittingMaterialController = new ReducerMaterialController();
        public ReducerSubTypeController ReducerSubtypeController = new ReducerSubTypeController();
        public VerloopController VerloopController = new VerloopController();
        public ConnectionMethod DFLTAANSL2;
        public ShapeDimension DIA2;
        public ConnectionMethod AANSL2;
        public PressureIncrement DT1;
        public NlSfb NLSFB1;
        public ApplicationCode APPCODE1;
        public PipeSystem LS2;
        /// <summary>
        /// PAKDEF is the gasket part that PutGasket appends ahead of the fitting. Null disables
        /// that step.
        /// </summary>
        public Part PAKDEF;
        public Connector RESCONN;
        public ResultaatLijst RESLIST;
        public ErrorAsker ErrorAsker;
        public Part PART1;
        private Part VERLDEF;
        private PartCollection Parts;
        /// <summary>
        /// NRVERL1 and NRVERL2 hold the fitting's connector numbers from AppConnector. A value of 0
        /// means not determined and makes Gevonden false.
        /// </summary>
        private int NRVERL1;
        private int NRVERL2;
        /// <summary>
        /// When false, parts matching AppendageKoppelingSpecification are removed. VerloopProcedure
        /// sets this per pass.
        /// </summary>
        public bool AppendageKoppeling;
        public DruktrapFilter DruktrapFilter = new DruktrapFilter();
        private PartSelector PartSelector = new PartSelector();
        private PartAssigner PartAssigner = new PartAssigner();

        /// <summary>
        /// Copies the search inputs, including DFLTAANSL2 and PAKDEF, from the procedure. The
        /// controllers and AppendageKoppeling are set by the caller afterwards.
        /// </summary>
        public VerloopGeenContra(VerloopProcedure verloopProcedure)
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

        public VerloopGeenContra()
        {
        }

        /// <summary>
        /// The order matters. SetVERLDEF needs a non-empty Parts, SetNRVERL needs VERLDEF, and the
        /// gasket is appended to RESLIST before the fitting.
        /// </summary>
        public void Run()
        {
            Reset();
            GetParts();
            if (Parts.Count == 0)
                return;
            SetVERLDEF();
            SetNRVERL();
            if (!Gevonden())
                return;
            PutGasket();
            PutReducer();
        }

        /// <summary>
        /// Parts is not cleared here because GetParts always reassigns it from VerloopController.
        /// </summary>
        private void Reset()
        {
            NRVERL1 = 0;
            NRVERL2 = 0;
            VERLDEF = null;
        }

        /// <summary>
        /// All three conditions must hold: a part was chosen, and AppConnector produced a non-zero
        /// number for both ends.
        /// </summary>
        public bool Gevonden()
        {
            return VERLDEF != null && NRVERL1 != 0 && NRVERL2 != 0;
        }

        /// <summary>
        /// The strict filters run before the subtype and outer-diameter preferences, so those
        /// preferences only choose among parts that already match the dimensions and methods.
        /// </summary>
        private void GetParts()
        {
            VerloopController.Dimension = RESCONN.Dimension;
            VerloopController.DIA2 = DIA2;
            VerloopController.PipeSystem = LS2;
            VerloopController.ConnectionMethod = GetConnectionMethod1();
            VerloopController.Manufacturer = LS2 != null ? LS2.Manufacturer : null;
            Parts = VerloopController.GetParts();
            FilterMaterial();
            FilterNumberOfConnectors();
            FilterPressureIncrement();
            FilterAppendageKoppeling();

            ConnectionMethod connectionMethod1 = GetConnectionMethod1();
            // Without AANSL2, the second end gets RESCONN's contra method when it has one, and
            // RESCONN's own method otherwise. With AANSL2, the second end at DIA2 must fit AANSL2.
            // Example: a method M with contra C gives C as both the first-end method and the
            // fourth argument; a method M without contra gives M for both.
            if (AANSL2 == null)
            {
                if (RESCONN.ConnectionMethod.HasContraMethod())
                    PartSelector.Specification =
                        new Dimension1ConnectionMethod1Dimension2ContraMethod2Specification(RESCONN.Dimension,
                                                                                             connectionMethod1, DIA2,
                                                                                             RESCONN.ConnectionMethod.ContraMethod);
                else
                    PartSelector.Specification = new DimensionConnectionMethodPairSpecification(RESCONN.Dimension,
                                                                                                connectionMethod1, DIA2,
                                                                                                RESCONN.ConnectionMethod);
            }
            else
                PartSelector.Specification =
                    new Dimension1ConnectionMethod1Dimension2FitsConnectionMethod2Specification(RESCONN.Dimension,
                                                                                                connectionMethod1, DIA2,
                                                                                                AANSL2);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
            FilterSubType();
            FilterOuterDiameter();
        }

        /// <summary>
        /// Example: a RESCONN method with contra method C yields C, and one without yields
        /// RESCONN's method unchanged. GetParts calls this twice with the same inputs.
        /// </summary>
        private ConnectionMethod GetConnectionMethod1()
        {
            ConnectionMethod connectionMethod1;
            if (RESCONN.ConnectionMethod.HasContraMethod())
                connectionMethod1 = RESCONN.ConnectionMethod.ContraMethod;
            else
                connectionMethod1 = RESCONN.ConnectionMethod;

            return connectionMethod1;
        }

        /// <summary>
        /// A null fitting material from the pipe system leaves the candidates unfiltered.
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
        /// Skipped on an empty list. Missing PART1 or RESCONN give null or ShapeDimension.Null
        /// inputs to DruktrapFilter.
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
        /// RemoveSelected drops the matching parts, so appendage couplings are excluded unless the
        /// flag is set.
        /// </summary>
        private void FilterAppendageKoppeling()
        {
            if (AppendageKoppeling)
                return;
            PartSelector.Specification = new AppendageKoppelingSpecification();
            PartSelector.Parts = Parts;
            PartSelector.RemoveSelected();
        }

        /// <summary>
        /// This is a preference, not a requirement. With fewer than two parts nothing changes, and
        /// when no part has the subtype returned for both dimensions the list is kept. Example:
        /// three parts with none matching stay three; three with one matching become one.
        /// </summary>
        private void FilterSubType()
        {
            if (Parts.Count < 2)
                return;
            SubType subType = GetSubType();

            PartSelector.Specification = new SubTypeSpecification(subType);
            PartSelector.Parts = Parts;
            PartCollection levelOneList = PartSelector.GetSelected();
            if (levelOneList.Count == 0)
                return;
            Parts = levelOneList;
        }

        /// <summary>
        /// RESCONN's dimension and DIA2 are passed as the two dimensions, together with the pipe
        /// system LS2.
        /// </summary>
        private SubType GetSubType()
        {
            ReducerSubtypeController.PipeSystem = LS2;
            ReducerSubtypeController.Dimension1 = RESCONN.Dimension;
            ReducerSubtypeController.Dimension2 = DIA2;
            return ReducerSubtypeController.GetFromPipeSystem();
        }

        /// <summary>
        /// Uses the same keep-if-empty fallback as FilterSubType. It is also skipped when RESCONN's
        /// OuterDiameter is 0.
        /// </summary>
        private void FilterOuterDiameter()
        {
            if (Parts.Count < 2)
                return;
            if (RESCONN.OuterDiameter == 0)
                return;
            PartSelector.Specification = new FitsOuterDiameterSpecification(RESCONN, DIA2);
            PartSelector.Parts = Parts;
            PartCollection levelOneList = PartSelector.GetSelected();
            if (levelOneList.Count == 0)
                return;
            Parts = levelOneList;
        }

        /// <summary>
        /// Parts is non-empty here because Run returns earlier on an empty list. The first part
        /// left after all filters is taken.
        /// </summary>
        private void SetVERLDEF()
        {
            VERLDEF = Parts[0];
        }

        /// <summary>
        /// Both numbers are reset first, so a false result from SetFittingNRAPP leaves them 0 and
        /// Gevonden false.
        /// </summary>
        private void SetNRVERL()
        {
            NRVERL1 = 0;
            NRVERL2 = 0;
            AppConnector appConnector = new AppConnector();
            appConnector.RESCONN = RESCONN;
            appConnector.PART = VERLDEF;
            if (appConnector.SetFittingNRAPP())
            {
                NRVERL1 = appConnector.NRAPP;
                NRVERL2 = appConnector.NRNOTAPP;
            }
        }

        /// <summary>
        /// Three conditions must hold: a gasket part is configured, the open connector has a
        /// gasket, and connector NRVERL1 of the fitting has one. The gasket is appended from
        /// connector 1 to 2 and RESCONN moves to its connector 2, which PutReducer then replaces.
        /// </summary>
        private void PutGasket()
        {
            if (PAKDEF == null)
                return;
            if (!RESCONN.Gasket)
                return;
            if (!VERLDEF.GetConnector(NRVERL1).Gasket)
                return;
            RESLIST.Append(1, PAKDEF, 2);
            RESCONN = PAKDEF.GetConnector(2);
        }

        /// <summary>
        /// RESCONN becomes the list's end connector, which VerloopProcedure copies back after a
        /// successful Run.
        /// </summary>
        private void PutReducer()
        {
            RESLIST.Append(NRVERL1, VERLDEF, NRVERL2);
            RESCONN = RESLIST.EndConnector;
        }

        /// <summary>
        /// AANSL1 is the first-end method, chosen as in GetConnectionMethod1. AANSL12 is RESCONN's
        /// method when AANSL2 is null, otherwise AANSL2's contra method or AANSL2 itself. Equal
        /// codes select the message that names one method and both sizes; different codes select
        /// the message that names both methods.
        /// </summary>
        public void ShowError()
        {
            string txt;
            ShapeDimension DIA1 = RESCONN.Dimension;
            ConnectionMethod AANSL1;
            ConnectionMethod AANSL12;

            if (RESCONN.ConnectionMethod.HasContraMethod())
                AANSL1 = RESCONN.ConnectionMethod.ContraMethod;
            else
                AANSL1 = RESCONN.ConnectionMethod;

            ShapeDimension DIA12 = DIA2;

            if (AANSL2 == null)
                AANSL12 = RESCONN.ConnectionMethod;
            else if (AANSL2.HasContraMethod())
                AANSL12 = AANSL2.ContraMethod;
            else
                AANSL12 = AANSL2;

            if (AANSL1.Code == AANSL12.Code)
                txt = string.Format(Resources.ReducerConnMethodSizeNotFound, AANSL1.Description, DIA1.ToString(), DIA12.ToString());
            else
                txt = string.Format(Resources.ReducerConnMethodsSizeNotFound, AANSL1.Description, AANSL12.Description, DIA1.ToString(), DIA12.ToString());

            ErrorAsker.ShowMessage(txt);
        }
    }
}
