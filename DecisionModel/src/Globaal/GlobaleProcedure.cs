/*
 * Drives the whole decision run. Init fills in missing inputs through a fixed chain of
 * DefaultMechanisme subclasses, each bound to this object and writing its public fields. It then
 * derives DFLTAANSL1 and DFLTAANSL2, and it returns false only when no pipe system is found. Run
 * relies on that state: it calls the sub-procedures in a fixed order, and most Run* methods copy
 * the procedure's RESCONN back for the next one. Run stops once DirecteAansluiting or
 * TegenKoppeling is Done. CheckVoorlasOpening reruns the opening procedure whenever RESLIST
 * changes in size.
 */
using System;
using System.Linq;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using DecisionModel.ErrorEvent;
using DecisionModel.ImplementationEvent;
using DecisionModel.PipeSystemEvent;
using DecisionModel.RechteBuisOpBuisVerbinding;
using DecisionModel.Resultaat;

namespace DecisionModel.Globaal
{
    /// <summary>
    /// This GlobaleProcedure class is some kind of master class that coordinates the main DecisionModel.
    /// </summary>
    public class GlobaleProcedure
    {

        /// <summary>
        /// Passed to AppendageKoppelingProcedure; when true, LS1AndLS2NietBepaald skips the
        /// pipe-system prompt, so a missing LS1 and LS2 then makes Init return false.
        /// </summary>
        public bool SILENT;
        public PipeSystem LS1;
        /// <summary>
        /// Overwritten by Init with the port of RESCONN, so the initial 1 only holds until Init
        /// runs.
        /// </summary>
        public int NR = 1;
        /// <summary>
        /// Null means not given; when set, DIA2NietBepaald uses it as the fallback for DIA2 ahead
        /// of the RESCONN dimension.
        /// </summary>
        public ShapeDimension DSDIA = ShapeDimension.Null;
        public PressureIncrement DT1;
        public PipeSystem LS2;
        /// <summary>
        /// Null means not given; Init then fills it from DSDIA or the RESCONN dimension and records
        /// that in DIA2IsDefault.
        /// </summary>
        public ShapeDimension DIA2 = ShapeDimension.Null;
        public PipeMaterial MAT2;
        public ConnectionMethod AANSL2;
        public Part PART1;
        public NlSfb NLSFB1;
        public ApplicationCode APPCODE1;
        public SubType SUBTPAK;
        /// <summary>
        /// Passed unchanged to OvergangsKoppelingProcedure only.
        /// </summary>
        public int VARIANT = 1;
        /// <summary>
        /// When false, InitVoorlasOpeningProcedure sets the opening procedure to null, so every
        /// opening run in Run does nothing.
        /// </summary>
        public bool VoorlasOpening;

        /// <summary>
        /// KoppelingProcedure
        /// </summary>
        public KoppelingProcedure KoppelingProcedure = new KoppelingProcedure();

        /// <summary>
        /// PakkingProcedure
        /// </summary>
        public Pakking.PakkingProcedure PakkingProcedure = new Pakking.PakkingProcedure();

        /// <summary>
        /// VoorlasOpeningProcedure
        /// </summary>
        public VoorlasOpening.VoorlasOpeningProcedure VoorlasOpeningProcedure = new VoorlasOpening.VoorlasOpeningProcedure();

        /// <summary>
        /// AppendageKoppelingProcedure
        /// </summary>
        public AppendageKoppeling.AppendageKoppelingProcedure AppendageKoppelingProcedure = new AppendageKoppeling.AppendageKoppelingProcedure();

        /// <summary>
        /// DirekteAansluitingProcedure
        /// </summary>
        public DirecteAansluiting.DirecteAansluitingProcedure DirecteAansluitingProcedure = new DirecteAansluiting.DirecteAansluitingProcedure();

        /// <summary>
        /// TegenKoppelingProcedure
        /// </summary>
        public TegenKoppeling.TegenKoppelingProcedure TegenKoppelingProcedure = new TegenKoppeling.TegenKoppelingProcedure();

        /// <summary>
        /// OvergangsKoppelingProcedure
        /// </summary>
        public OvergangsKoppeling.OvergangsKoppelingProcedure OvergangsKoppelingProcedure = new OvergangsKoppeling.OvergangsKoppelingProcedure();

        /// <summary>
        /// VerloopProcedure
        /// </summary>
        public Verloop.VerloopProcedure VerloopProcedure = new Verloop.VerloopProcedure();

        /// <summary>
        /// PipeSystemAsker
        /// </summary>
        public PipeSystemAsker PipeSystemAsker = new PipeSystemAsker();

        /// <summary>
        /// ErrorAsker
        /// </summary>
        public ErrorAsker ErrorAsker = new ErrorAsker();

        /// <summary>
        /// ImplementationAsker
        /// </summary>
        public ImplementationAsker ImplementationAsker = new ImplementationAsker();

        /// <summary>
        /// RESLIST
        /// </summary>
        public ResultaatLijst RESLIST = new ResultaatLijst();

        /// <summary>
        /// RESCONN
        /// </summary>
        public Connector RESCONN = new Connector();

        /// <summary>
        /// DFLTAANSL1
        /// </summary>
        public ConnectionMethod DFLTAANSL1 = new ConnectionMethod();

        /// <summary>
        /// DFLTAANSL2
        /// </summary>
        public ConnectionMethod DFLTAANSL2 = new ConnectionMethod();
        /// <summary>
        /// Replaced with an empty collection at the start of each Init.
        /// </summary>
        public DefaultMechanismeCollection DefaultMechanismes = new DefaultMechanismeCollection();

        //Testing
        public ConnectionMethod TestDFLTAANSL1;
        /// <summary>
        /// When non-null, TestDFLTAANSL1, TestDFLTAANSL2 and TestMAT2 replace the values Init would
        /// otherwise derive from the catalogue.
        /// </summary>
        public ConnectionMethod TestDFLTAANSL2;
        public PipeMaterial TestMAT2;
        /// <summary>
        /// When true, Init skips the DSDIA mechanism and Run skips adding display parameters.
        /// </summary>
        public bool Testing;
        /// <summary>
        /// Written on every Init by DIA2NietBepaald: true only when DIA2 was Null and has just been
        /// filled in; handed to AppendageKoppelingProcedure.
        /// </summary>
        public bool DIA2IsDefault;

        /// <summary>
        /// Mechanisms that Init checks in a fixed order; each holds this object and reads and
        /// writes its fields directly.
        /// </summary>
        private LS1AndLS2NietBepaald LS1AndLS2NietBepaald;
        private LS1NietBepaald LS1NietBepaald;
        private LS2NietBepaaldEnAansluitmethodeNietDFLTAANSL1 LS2NietBepaaldEnAansluitmethodeNietDFLTAANSL1;
        private LS2NietBepaald LS2NietBepaald;
        private DIA2NietBepaald DIA2NietBepaald;
        private MAT2NietBepaald MAT2NietBepaald;
        private DSDIANietBepaald DSDIANietBepaald;
        private PART1Segment PART1Segment;

        public GlobaleProcedure()
        {
            LS1AndLS2NietBepaald = new LS1AndLS2NietBepaald(this);
            LS1NietBepaald = new LS1NietBepaald(this);
            LS2NietBepaaldEnAansluitmethodeNietDFLTAANSL1 = new LS2NietBepaaldEnAansluitmethodeNietDFLTAANSL1(this);
            LS2NietBepaald = new LS2NietBepaald(this);
            DIA2NietBepaald = new DIA2NietBepaald(this);
            MAT2NietBepaald = new MAT2NietBepaald(this);
            DSDIANietBepaald = new DSDIANietBepaald(this);
            PART1Segment = new PART1Segment(this);

            // One filter instance is shared by the AppendageKoppeling, OvergangsKoppeling and
            // Verloop procedures, so all three filter with the same object.
            DruktrapFilter druktrapFilter = new DruktrapFilter();
            //particuliere instellingen
            AppendageKoppelingProcedure.DruktrapFilter = druktrapFilter;
            OvergangsKoppelingProcedure.DruktrapFilter = druktrapFilter;
            //algemene instellingen
            VerloopProcedure.DruktrapFilter = druktrapFilter;
        }

        /// <summary>
        /// RESLIST count at the last opening run; Run sets it to -1 so the first
        /// CheckVoorlasOpening always runs, since a count is never negative.
        /// </summary>
        private int m_reslistCount;

        /// <summary>
        /// PakkingProcedure runs before AppendageKoppeling, OvergangsKoppeling and Verloop because
        /// RunPakkingProcedure hands them its PAKDEF. The second AppendageKoppeling pass and the
        /// repeated DirecteAansluiting only happen when neither DirecteAansluiting nor
        /// TegenKoppeling was Done the first time.
        /// </summary>
        public void Run()
        {
            this.m_reslistCount = -1;

            // KoppelingProcedure
            InitKoppelingProcedure();
            // RESCONN now holds the procedure's result, so every Init after this passes the
            // updated connector on.
            this.RunKoppelingProcedure();
            // With the count reset to -1, this first check always prepares and runs the opening
            // procedure.
            CheckVoorlasOpening();

            //PakkingProcedure
            InitPakkingProcedure();
            RunPakkingProcedure();

            //VoorlasOpeningProcedure
            RunVoorlasOpeningProcedure();

            // AppendageKoppelingProcedure
            InitAppendageKoppelingProcedure();
            // First appendage pass without the direct-coupling preference; the same procedure runs
            // again with true further down when no earlier step is Done.
            RunAppendageKoppelingProcedure(false);

            //DirekteAansluitingProcedure
            InitDirecteAansluitingProcedure();
            RunDirecteAansluitingProcedure();

            // Done ends the run early; the opening check and display parameters are still applied
            // before returning.
            if (DirecteAansluitingProcedure.Done)
            {
                CheckVoorlasOpening();
                AddDisplayParameters();
                return;
            }

            //TegenKoppelingProcedure
            InitTegenKoppelingProcedure();
            RunTegenKoppelingProcedure();

            if (TegenKoppelingProcedure.Done)
            {
                CheckVoorlasOpening();
                AddDisplayParameters();
                return;
            }

            // AppendageKoppelingProcedure
            InitAppendageKoppelingProcedure();
            RunAppendageKoppelingProcedure(true);

            //DirekteAansluitingProcedure
            InitDirecteAansluitingProcedure();
            RunDirecteAansluitingProcedure();

            if (DirecteAansluitingProcedure.Done)
            {
                CheckVoorlasOpening();
                AddDisplayParameters();
                return;
            }
            
            //OvergangsKoppelingProcedure
            InitOvergangsKoppelingProcedure();
            // Last fallback: OvergangsKoppeling and Verloop both always run here, with no Done
            // check, and the opening check follows each.
            RunOvergangsKoppelingProcedure();
            CheckVoorlasOpening();

            //VerloopProcedure
            InitVerloopProcedure();
            RunVerloopProcedure();
            CheckVoorlasOpening();
            AddDisplayParameters();

        }

        /// <summary>
        /// Prepares a fresh opening procedure and runs it only when the RESLIST size differs from
        /// the recorded one. E.g. with 2 recorded, a step that adds one node gives 3, which
        /// triggers a run and stores 3, while a step that adds nothing causes no run.
        /// </summary>
        private void CheckVoorlasOpening()
        {
            if (this.m_reslistCount != RESLIST.Count)
            {
                InitVoorlasOpeningProcedure();
                RunVoorlasOpeningProcedure();
                this.m_reslistCount = RESLIST.Count;
            }

        }

        /// <summary>
        /// Returns false only when LS1AndLS2NietBepaald fails, since every other mechanism returns
        /// true. The order matters: LS1 is filled before GetDFLTAANSL1 reads it, DFLTAANSL1 is
        /// needed by the LS2 check that follows, and LS2 and DIA2 are settled before MAT2 and
        /// DFLTAANSL2 are derived. DIA2NietBepaald reads DSDIA as it stands before the DSDIA
        /// mechanism runs.
        /// </summary>
        public bool Init()
        {
            // A new list on each Init; the procedures' Init* methods all receive this one instance
            // and so share it.
            RESLIST = new ResultaatLijst();
            NR = RESCONN.Port;
            DefaultMechanismes = new DefaultMechanismeCollection();

            if (!LS1AndLS2NietBepaald.Check())
            {
                return false; //nog niets gedaan, vervangprocedure kan nog
            }

            LS1NietBepaald.Check();

            //GetDFLTAANSL1, op basis van LS1 or LS2 (indien LS1 = null)
            GetDFLTAANSL1();

            LS2NietBepaaldEnAansluitmethodeNietDFLTAANSL1.Check();

            LS2NietBepaald.Check();

            DIA2NietBepaald.Check();

            MAT2NietBepaald.Check();

            //DSDIA
            CheckDSDIANietBepaald();

            //GetDFLTAANSL2
            GetDFLTAANSL2();

            // Runs last, after LS1, LS2, DIA2, MAT2, DSDIA and both default methods are settled.
            PART1Segment.Check();

            return true;
        }

        /// <summary>
        /// Derives the default from LS1 and the RESCONN dimension, unless a test value is supplied;
        /// LS1 has already been copied from LS2 when it was missing.
        /// </summary>
        private void GetDFLTAANSL1()
        {
            if (TestDFLTAANSL1 == null)
            {
                DefaultConnectionMethod defaultApplication = new DefaultConnectionMethod(LS1, RESCONN.Dimension); //Tbv DFLTAANSL1
                DFLTAANSL1 = defaultApplication.Get();
            }
            else
            {
                DFLTAANSL1 = TestDFLTAANSL1;
            }
        }

        /// <summary>
        /// Skipped under Testing, leaving DSDIA as supplied.
        /// </summary>
        private void CheckDSDIANietBepaald()
        {
            if (!Testing)
                DSDIANietBepaald.Check();
        }

        /// <summary>
        /// Precedence: TestDFLTAANSL2, then an explicitly given AANSL2, otherwise the default for
        /// LS2 at DIA2.
        /// </summary>
        private void GetDFLTAANSL2()
        {
            if (TestDFLTAANSL2 == null)
            {
                if (AANSL2 == null)
                {
                    DefaultConnectionMethod defaultApplication = new DefaultConnectionMethod(LS2, DIA2);
                    DFLTAANSL2 = defaultApplication.Get();
                }
                else
                {
                    DFLTAANSL2 = AANSL2;
                }
            }
            else
            {
                DFLTAANSL2 = TestDFLTAANSL2;
            }
        }

        //KoppelingProcedure
        public void InitKoppelingProcedure()
        {
            //KoppelingProcedure
            KoppelingProcedure.DIA2 = DIA2;
            KoppelingProcedure.MAT2 = MAT2;
            KoppelingProcedure.AANSL2 = AANSL2;
            KoppelingProcedure.DT1 = DT1;
            KoppelingProcedure.NLSFB1 = NLSFB1;
            KoppelingProcedure.APPCODE1 = APPCODE1;
            KoppelingProcedure.LS1 = LS1;
            KoppelingProcedure.RESCONN = RESCONN;
            KoppelingProcedure.RESLIST = RESLIST;
            KoppelingProcedure.ErrorAsker = this.ErrorAsker;
            KoppelingProcedure.PART1 = PART1;
        }

        public void RunKoppelingProcedure()
        {
            KoppelingProcedure.Run();
            RESCONN = KoppelingProcedure.RESCONN;

        }

        //PakkingProcedure
        public void InitPakkingProcedure()
        {
            PakkingProcedure.RESCONN = RESCONN;
            PakkingProcedure.DT1 = DT1;
            PakkingProcedure.SUBTPAK = SUBTPAK;
            // Cleared so the PAKDEF handed on afterwards is only what this Run produces.
            PakkingProcedure.PAKDEF = null;
        }

        public void RunPakkingProcedure()
        {
            PakkingProcedure.Run();
            //overzetten naar AppendageKoppelingProcedure, OvergangsKoppelingProcedure en VerloopProcedure
            this.AppendageKoppelingProcedure.PAKDEF = PakkingProcedure.PAKDEF;
            this.OvergangsKoppelingProcedure.PAKDEF = PakkingProcedure.PAKDEF;
            this.VerloopProcedure.PAKDEF = PakkingProcedure.PAKDEF;
        }

        //VoorlasOpeningProcedure
        public void InitVoorlasOpeningProcedure()
        {
            // A new instance each time, so the opening procedure starts from the current RESLIST,
            // RESCONN, DIA2, MAT2 and PART1.
            if (this.VoorlasOpening)
            {
                VoorlasOpeningProcedure = new VoorlasOpening.VoorlasOpeningProcedure();
                this.VoorlasOpeningProcedure.RESLIST = this.RESLIST;
                this.VoorlasOpeningProcedure.RESCONN = this.RESCONN;
                this.VoorlasOpeningProcedure.DIA2 = this.DIA2;
                this.VoorlasOpeningProcedure.MAT2 = this.MAT2;
                this.VoorlasOpeningProcedure.PART1 = this.PART1;
            }
            else
            {
                VoorlasOpeningProcedure = null;
            }
        }

        public void RunVoorlasOpeningProcedure()
        {
            if (this.VoorlasOpeningProcedure != null)
            {
                this.VoorlasOpeningProcedure.Run();
            }
        }

        //AppendageKoppelingProcedure
        public void InitAppendageKoppelingProcedure()
        {
            this.AppendageKoppelingProcedure.RESLIST = this.RESLIST;
            this.AppendageKoppelingProcedure.RESCONN = this.RESCONN;
            this.AppendageKoppelingProcedure.SILENT = this.SILENT;
            this.AppendageKoppelingProcedure.PART1 = this.PART1;
            this.AppendageKoppelingProcedure.DT1 = this.DT1;
            this.AppendageKoppelingProcedure.DSDIA = this.DSDIA;
            this.AppendageKoppelingProcedure.DIA2 = this.DIA2;
            this.AppendageKoppelingProcedure.MAT2 = this.MAT2;
            this.AppendageKoppelingProcedure.DFLTAANSL2 = this.DFLTAANSL2;
            this.AppendageKoppelingProcedure.DIA2IsDefault = this.DIA2IsDefault;
            this.AppendageKoppelingProcedure.ImplementationAsker = this.ImplementationAsker;
        }

        public void RunAppendageKoppelingProcedure(bool VOORKEURDIRECTEKOP)
        {
            // The preference is set here rather than in the Init method, so the two passes in Run
            // can pass false and true after the same Init.
            this.AppendageKoppelingProcedure.VOORKEURDIRECTEKOP = VOORKEURDIRECTEKOP;
            this.AppendageKoppelingProcedure.Run();
            RESCONN = this.AppendageKoppelingProcedure.RESCONN;
        }

        //DirecteAansluitingProcedure
        public void InitDirecteAansluitingProcedure()
        {
            //DirecteAansluitingProcedure
            this.DirecteAansluitingProcedure.RESLIST = this.RESLIST;
            this.DirecteAansluitingProcedure.RESCONN = this.RESCONN;
            this.DirecteAansluitingProcedure.PAKDEF = this.PakkingProcedure.PAKDEF;
            this.DirecteAansluitingProcedure.DIA2 = this.DIA2;
            this.DirecteAansluitingProcedure.MAT2 = this.MAT2;
            this.DirecteAansluitingProcedure.AANSL2 = this.AANSL2;
        }

        public void RunDirecteAansluitingProcedure()
        {
            this.DirecteAansluitingProcedure.Run();
            RESCONN = this.DirecteAansluitingProcedure.RESCONN;
        }

        public void InitTegenKoppelingProcedure()
        {
            this.TegenKoppelingProcedure.RESLIST = this.RESLIST;
            this.TegenKoppelingProcedure.RESCONN = this.RESCONN;
            this.TegenKoppelingProcedure.PAKDEF = this.PakkingProcedure.PAKDEF;
            this.TegenKoppelingProcedure.DIA2 = this.DIA2;
            this.TegenKoppelingProcedure.MAT2 = this.MAT2;
            this.TegenKoppelingProcedure.AANSL2 = this.AANSL2;
            this.TegenKoppelingProcedure.PART1 = this.PART1;
        }

        public void RunTegenKoppelingProcedure()
        {
            this.TegenKoppelingProcedure.Run();
            RESCONN = this.TegenKoppelingProcedure.RESCONN;
        }

        //OvergangsKoppelingProcedure
        public void InitOvergangsKoppelingProcedure()
        {
            this.OvergangsKoppelingProcedure.RESLIST = this.RESLIST;
            this.OvergangsKoppelingProcedure.RESCONN = this.RESCONN;
            this.OvergangsKoppelingProcedure.DT1 = this.DT1;
            this.OvergangsKoppelingProcedure.DIA2 = this.DIA2;
            this.OvergangsKoppelingProcedure.MAT2 = this.MAT2;
            this.OvergangsKoppelingProcedure.DFLTAANSL1 = this.DFLTAANSL1;
            this.OvergangsKoppelingProcedure.DFLTAANSL2 = this.DFLTAANSL2;
            this.OvergangsKoppelingProcedure.ErrorAsker = this.ErrorAsker;
            this.OvergangsKoppelingProcedure.PART1 = this.PART1;
            this.OvergangsKoppelingProcedure.VARIANT = this.VARIANT;
            this.OvergangsKoppelingProcedure.LS1 = this.LS1;
            this.OvergangsKoppelingProcedure.LS2 = this.LS2;
            this.OvergangsKoppelingProcedure.NLSFB1 = this.NLSFB1;
            this.OvergangsKoppelingProcedure.APPCODE1 = this.APPCODE1;
        }

        public void RunOvergangsKoppelingProcedure()
        {
            this.OvergangsKoppelingProcedure.Run();
            RESCONN = this.OvergangsKoppelingProcedure.RESCONN;
        }

        public void InitVerloopProcedure()
        {
            this.VerloopProcedure.RESLIST = this.RESLIST;
            this.VerloopProcedure.RESCONN = this.RESCONN;
            this.VerloopProcedure.DT1 = this.DT1;
            this.VerloopProcedure.LS2 = this.LS2;
            this.VerloopProcedure.DIA2 = this.DIA2;
            this.VerloopProcedure.MAT2 = this.MAT2;
            this.VerloopProcedure.AANSL2 = this.AANSL2;
            this.VerloopProcedure.DFLTAANSL2 = this.DFLTAANSL2;
            // DFLTAANSL3 is always cleared before the Verloop run.
            this.VerloopProcedure.DFLTAANSL3 = null;
            this.VerloopProcedure.ErrorAsker = this.ErrorAsker;
            this.VerloopProcedure.PART1 = this.PART1;
        }

        public void RunVerloopProcedure()
        {
            this.VerloopProcedure.Run();
            RESCONN = this.VerloopProcedure.RESCONN;
        }

        /// <summary>
        /// Adds display parameters to the part of each node in RESLIST; skipped entirely under
        /// Testing.
        /// </summary>
        private void AddDisplayParameters()
        {
            if (Testing) return;
            PartController pCon = new PartController();
            foreach (GraphPartNode gnod in RESLIST)
            {
                pCon.AddDisplayParameters(gnod.Value.Part);
            }
        }
    }

    /// <summary>
    /// Mechanism a: applies when neither pipe system is known. It records itself, asks for LS2
    /// unless SILENT, and fails when LS2 is still null afterwards, which under SILENT is always the
    /// case.
    /// </summary>
    public class LS1AndLS2NietBepaald:DefaultMechanisme
    {
        public LS1AndLS2NietBepaald(GlobaleProcedure globaleProcedure)
            : base(globaleProcedure)
        {

        }

        protected override string GetCode()
        {
            return "a";
        }

        protected override string GetDescription()
        {
            return Resources.LS1AndLS2NietBepaald;
        }
        
        /// <summary>
        /// Returns false only after the error message has been shown; when the mechanism does not
        /// apply it returns true without changes.
        /// </summary>
        public override bool Check()
        {
            if (Applies())
            {
                AddDefaultMechanisme();
                Ask();
                if (SetError()) return false;
            }

            return true;
        }

        private bool Applies()
        {
            return (globaleProcedure.LS1 == null && globaleProcedure.LS2 == null);
        }

        private void Ask()
        {
            if (!globaleProcedure.SILENT)
            {
                globaleProcedure.LS2 = globaleProcedure.PipeSystemAsker.AskPipeSystem();
            }
        }

        private bool SetError()
        {
            if (globaleProcedure.LS2 == null)
            {
                globaleProcedure.ErrorAsker.ShowMessage(Resources.NoPipeSystem); //nothing else to do, terminated by error
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Mechanism b: copies LS2 into a missing LS1. Mechanism a runs first and stops Init when both
    /// are null, so LS2 is set whenever this applies.
    /// </summary>
    internal class LS1NietBepaald : DefaultMechanisme
    {

        public LS1NietBepaald(GlobaleProcedure globaleProcedure)
            : base(globaleProcedure)
        {

        }

        protected override string GetCode()
        {
            return "b";
        }

        protected override string GetDescription()
        {
            return Resources.LS1NietBepaald;
        }

        public override bool Check()
        {
            if (Applies())
            {
                AddDefaultMechanisme();
                SetLS1();
            }

            return true;
        }

        private bool Applies()
        {
            return (globaleProcedure.LS1 == null);
        }

        private void SetLS1()
        {
            globaleProcedure.LS1 = globaleProcedure.LS2;
        }
    }

    /// <summary>
    /// Mechanism c: when LS2 is missing or has an empty code and the RESCONN method differs from
    /// DFLTAANSL1 and its contra method, LS2 is asked through a new PipeSystemAsker, independent of
    /// SILENT.
    /// </summary>
    internal class LS2NietBepaaldEnAansluitmethodeNietDFLTAANSL1 : DefaultMechanisme
    {

        public LS2NietBepaaldEnAansluitmethodeNietDFLTAANSL1(GlobaleProcedure globaleProcedure)
            : base(globaleProcedure)
        {

        }

        protected override string GetCode()
        {
            return "c";
        }

        protected override string GetDescription()
        {
            return Resources.LS2NietBepaaldEnAansluitmethodeNietDFLTAANSL1;
        }
        
        public override bool Check()
        {
            if (Applies())
            {
                AddDefaultMechanisme();
                Ask();
            }

            return true;
        }

        /// <summary>
        /// E.g. with RESCONN method X and DFLTAANSL1 Y whose contra method is X, this gives false;
        /// with contra Z or none, it gives true. A null RESCONN method or a null DFLTAANSL1 gives
        /// false.
        /// </summary>
        private bool Applies()
        {
            if (globaleProcedure.LS2 == null || globaleProcedure.LS2.Code == "")
            {
                if (globaleProcedure.RESCONN.ConnectionMethod != null
                    && globaleProcedure.DFLTAANSL1 != null
                    && globaleProcedure.RESCONN.ConnectionMethod.Code != globaleProcedure.DFLTAANSL1.Code)
                {
                    if (globaleProcedure.DFLTAANSL1.ContraMethod == null)
                    {
                        return true;
                    }

                    return (globaleProcedure.RESCONN.ConnectionMethod.Code != globaleProcedure.DFLTAANSL1.ContraMethod.Code);
                }
            }
            return false;
        }

        private void Ask()
        {
            PipeSystemAsker pipeSystemAsker = new PipeSystemAsker(); //Er is geen mechanisme van onderuit via LS1
            globaleProcedure.LS2 = pipeSystemAsker.AskPipeSystem();
        }
    }

    /// <summary>
    /// Mechanism d: an LS2 that is still missing or empty takes LS1, e.g. when mechanism c did not
    /// apply or its prompt returned null.
    /// </summary>
    internal class LS2NietBepaald : DefaultMechanisme
    {

        public LS2NietBepaald(GlobaleProcedure globaleProcedure)
            : base(globaleProcedure)
        {
        }

        protected override string GetCode()
        {
            return "d";
        }

        protected override string GetDescription()
        {
            return Resources.LSNietBepaald;
        }
       
        public override bool Check()
        {
            if (Applies())
            {
                SetLS2();
                AddDefaultMechanisme();
            }

            return true;
        }

        private bool Applies()
        {
            return (globaleProcedure.LS2 == null || globaleProcedure.LS2.Code == "");
        }

        private void SetLS2()
        {
            globaleProcedure.LS2 = globaleProcedure.LS1;
        }
    }

    /// <summary>
    /// Mechanism e: a Null DIA2 becomes DSDIA when that is set, else the RESCONN dimension.
    /// DIA2IsDefault is written in both branches, so it never keeps a value from an earlier Init.
    /// </summary>
    internal class DIA2NietBepaald : DefaultMechanisme
    {

        public DIA2NietBepaald(GlobaleProcedure globaleProcedure)
            : base(globaleProcedure)
        {
        }

        protected override string GetCode()
        {
            return "e";
        }

        protected override string GetDescription()
        {
            return Resources.DIA2NietBepaald;
        }
      
        public override bool Check()
        {
            if (Applies())
            {
                AddDefaultMechanisme();
                SetDIA2();
                SetDIA2IsDefault(true);
            }
            else
            {
                SetDIA2IsDefault(false);
            }

            return true;
        }

        private bool Applies()
        {
            return globaleProcedure.DIA2.IsNull();
        }

        private void SetDIA2()
        {
            if (globaleProcedure.DSDIA.IsNull())
            {
                globaleProcedure.DIA2 = globaleProcedure.RESCONN.Dimension;
            }
            else
            {
                globaleProcedure.DIA2 = globaleProcedure.DSDIA;
            }
        }

        private void SetDIA2IsDefault(bool value)
        {
            globaleProcedure.DIA2IsDefault = value;
        }
    }

    /// <summary>
    /// Mechanism f: a missing MAT2 is taken from TestMAT2 or looked up from material recipes for
    /// LS2 at the RESCONN dimension, and it stays null when no recipe matches.
    /// </summary>
    internal class MAT2NietBepaald : DefaultMechanisme
    {

        public MAT2NietBepaald(GlobaleProcedure globaleProcedure)
            : base(globaleProcedure)
        {
        }

        protected override string GetCode()
        {
            return "f";
        }

        protected override string GetDescription()
        {
            return Resources.MAT2NietBepaald;
        }
        
        public override bool Check()
        {
            if (Applies())
            {
                AddDefaultMechanisme();
                GetMAT2();
            }

            return true;
        }

        private bool Applies()
        {
            return (globaleProcedure.MAT2 == null);
        }

        private void GetMAT2()
        {
            if (globaleProcedure.TestMAT2 == null)
            {
                globaleProcedure.MAT2 = GetPipeMaterial(globaleProcedure.LS2, globaleProcedure.RESCONN.Dimension);
            }
            else
            {
                globaleProcedure.MAT2 = globaleProcedure.TestMAT2;
            }
        }

        /// <summary>
        /// Fetches recipes for the pipe system code, passing the NLSFB1 and APPCODE1 codes or null
        /// when those are absent. Returns the material of the first recipe with an item for the
        /// dimension's size, or null when there are no recipes or no match.
        /// </summary>
        private PipeMaterial GetPipeMaterial(PipeSystem pipeSystem, ShapeDimension dimension)
        {
            MaterialRecipeController con = new MaterialRecipeController();
            
            String nlsfb = (globaleProcedure.NLSFB1 == null) ? null : globaleProcedure.NLSFB1.Code;
            String appcode = (globaleProcedure.APPCODE1 == null) ? null : globaleProcedure.APPCODE1.Code;
          
            MaterialRecipeCollection recipeCol = con.GetRecipes(pipeSystem.Code, nlsfb, appcode);

            if (recipeCol == null || recipeCol.Count == 0)
            {
                return null;
            }

            foreach (MaterialRecipe recipe in recipeCol )
            {
                MaterialRecipeItem recipeItem = recipe.Find(dimension.GetSize());

                if (recipeItem != null)
                {
                    PipeMaterialController con2 = new PipeMaterialController();
                    return con2.getPipeMaterial(0, recipeItem.Material.Code );
                }
            }
            
            return null;
        }

    }

}
