/*
 * Chooses and runs the fitting layout that carries the open connector RESCONN on to dimension DIA2
 * and connection method AANSL2, leaving RESCONN at the new end. Run makes up to two passes through
 * Gevonden: the first excludes appendage couplings and the second allows them. Error messages are
 * shown only on the second pass. Gevonden branches on NotContraMethod: one branch tries the
 * VerloopGeenContra layouts or KoppelingGeenContra. The other first fixes candidate methods
 * through ContraMethodAdapter and tries each VerloopContra layout per candidate, or
 * KoppelingContra. Each attempt is constructed with this object, given its shared controllers and
 * filter, and on success its RESCONN is copied back.
 */
using DecisionModel.Controlling;
using DecisionModel.ErrorEvent;
using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using Part = Obsatia.Technics.Catalog.Part;

namespace DecisionModel.Verloop
{
    public class VerloopProcedure
    {
        /// <summary>
        /// One adapter instance is kept, so the candidate loops read the MainConnectionMethods that
        /// BepaalDFLTAANSL3 prepared on it.
        /// </summary>
        public ContraMethodAdapter ContraMethodAdapter = new ContraMethodAdapter();
        /// <summary>
        /// This and the following controllers and filter are handed to every subprocedure,
        /// replacing the instances the subprocedure creates itself.
        /// </summary>
        public ReducerMaterialController FittingMaterialController = new ReducerMaterialController();
        public VerloopController VerloopController = new VerloopController();
        public KoppelingController KoppelingController = new KoppelingController();
        public ReducerSubTypeController ReducerSubtypeController = new ReducerSubTypeController();
        public DruktrapFilter DruktrapFilter = new DruktrapFilter();

        public ResultaatLijst RESLIST;
        public Connector RESCONN;
        public PressureIncrement DT1;
        public Part PAKDEF;
        public PipeSystem LS2;
        public ShapeDimension DIA2;
        public PipeMaterial MAT2;
        public ConnectionMethod AANSL2;
        public ConnectionMethod DFLTAANSL2;
        public NlSfb NLSFB1;
        public ApplicationCode APPCODE1;
        public Part PART1;
        public ErrorAsker ErrorAsker;
        /// <summary>
        /// Set by NotContraGevonden to RESCONN's contra method and by the candidate loops to the
        /// method being tried. After a loop it holds the successful method or the last one tried.
        /// </summary>
        public ConnectionMethod DFLTAANSL3;

        public VerloopProcedure()
        {
        }

        /// <summary>
        /// False on Run's first pass and true on its retry. It is passed to each attempt as
        /// AppendageKoppeling and also decides whether error messages are shown.
        /// </summary>
        private bool m_appendageKoppeling;

        /// <summary>
        /// The second pass runs only when the first returned false, and its result is discarded, so
        /// any error message comes from that pass. A true from ContraGevonden after a failed
        /// BepaalDFLTAANSL3 also ends Run after the first pass.
        /// </summary>
        public void Run()
        {
            m_appendageKoppeling = false;
            if (Gevonden())
                return;
            m_appendageKoppeling = true;
            Gevonden();
        }

        /// <summary>
        /// Returns true when a layout succeeded, and also when ContraGevonden has already reported
        /// a failed method lookup.
        /// </summary>
        private bool Gevonden()
        {
            if (NotContraMethod())
                return NotContraGevonden(); //Contra is niet aanwezig op de koppeling
            //Contra is wel aanwezig op de koppeling
            return ContraGevonden();
        }

        /// <summary>
        /// A null method or an empty code gives false, which sends the search to ContraGevonden.
        /// Otherwise a non-empty contra code, FitsOnSelf or FitsOnSegment gives true.
        /// </summary>
        private bool NotContraMethod()
        {
            ConnectionMethod NCM = RESCONN.ConnectionMethod;
            if (NCM == null || NCM.Code == "")
                return false;
            //andere aanslkoppeling bij verloop?
            if ((NCM.ContraMethod != null) && NCM.ContraMethod.Code != "")
                return true;
            //tussenstuk vormt aanslkoppeling?
            if (NCM.FitsOnSelf)
                return true;
            //als verloop tussenstuk vormt?
            if (NCM.FitsOnSegment)
                return true;
            return false;
        }

        /// <summary>
        /// There are two cases; anything else returns false with no message. In the first, the
        /// method fits MAT2 and the dimension changes, so the reducer layouts are tried. In the
        /// second, the dimension is unchanged and AANSL2 is set but not fitted by RESCONN's method,
        /// so KoppelingGeenContra is tried.
        /// </summary>
        private bool NotContraGevonden()
        {
            // Null when the method qualified only through FitsOnSelf or FitsOnSegment without a
            // contra method.
            DFLTAANSL3 = RESCONN.ConnectionMethod.ContraMethod;
            // In the second condition, AANSL2.ContraMethod is read only when RESCONN's method has
            // a contra method. The equal HasContraMethod test before it means AANSL2 reports one
            // too.
            if (RESCONN.ConnectionMethod.FitsOnMaterial(MAT2) && RESCONN.Dimension != DIA2)
            {
                // Created here so that, after all four layouts fail on the second pass, its
                // ShowError reports the not-found message.
                VerloopGeenContra vergc = new VerloopGeenContra(this);
                if (VerloopGeenContraGevonden(vergc))
                    return true;
                if (m_appendageKoppeling)
                    vergc.ShowError();
            }
            else if (RESCONN.ConnectionMethod.FitsOnMaterial(MAT2) && RESCONN.Dimension == DIA2 &&
                     AANSL2 != null && !RESCONN.ConnectionMethod.Fits(AANSL2) &&
                     RESCONN.ConnectionMethod.HasContraMethod() == AANSL2.HasContraMethod()
                     &&
                     (!RESCONN.ConnectionMethod.HasContraMethod() || RESCONN.ConnectionMethod.ContraMethod.Code == AANSL2.ContraMethod.Code)
                )
            {
                KoppelingGeenContra kpgc = new KoppelingGeenContra(this);
                if (KoppelingGeenContraGevonden(kpgc))
                    return true;
                if (m_appendageKoppeling)
                    kpgc.ShowError();
            }
            return false;
        }

        /// <summary>
        /// Layouts are tried in a fixed order and the first success wins: VerloopGeenContra, then
        /// VerloopGeenContraMetKoppelingVoorVerloop, VerloopGeenContraMetTweeKoppelingen and
        /// VerloopGeenContraMetKoppelingNaVerloop.
        /// </summary>
        private bool VerloopGeenContraGevonden(VerloopGeenContra verloopGeenContra)
        {
            if (VerloopGeenContraZonderKoppelingGevonden(verloopGeenContra))
                return true;
            if (VerloopGeenContraMetKoppelingVoorVerloopGevonden())
                return true;
            if (VerloopGeenContraMetTweeKoppelingenGevonden())
                return true;
            return VerloopGeenContraMetKoppelingNaVerloopGevonden();
        }

        /// <summary>
        /// RESCONN is copied back only on success, so a failed attempt leaves this procedure's
        /// connector for the next layout.
        /// </summary>
        private bool VerloopGeenContraZonderKoppelingGevonden(VerloopGeenContra verloopGeenContra)
        {
            verloopGeenContra.FittingMaterialController = FittingMaterialController;
            verloopGeenContra.VerloopController = VerloopController;
            verloopGeenContra.ReducerSubtypeController = ReducerSubtypeController;
            verloopGeenContra.DruktrapFilter = DruktrapFilter;
            verloopGeenContra.AppendageKoppeling = m_appendageKoppeling;
            verloopGeenContra.Run();
            if (verloopGeenContra.Gevonden())
            {
                RESCONN = verloopGeenContra.RESCONN;
                return true;
            }
            return false;
        }

        private bool VerloopGeenContraMetKoppelingVoorVerloopGevonden()
        {
            VerloopGeenContraMetKoppelingVoorVerloop vergc = new VerloopGeenContraMetKoppelingVoorVerloop(this);
            vergc.FittingMaterialController = FittingMaterialController;
            vergc.VerloopController = VerloopController;
            vergc.DruktrapFilter = DruktrapFilter;
            vergc.KoppelingController = KoppelingController;
            vergc.AppendageKoppeling = m_appendageKoppeling;
            vergc.Run();
            if (vergc.Gevonden())
            {
                RESCONN = vergc.RESCONN;
                return true;
            }
            return false;
        }

        private bool VerloopGeenContraMetTweeKoppelingenGevonden()
        {
            VerloopGeenContraMetTweeKoppelingen vergc = new VerloopGeenContraMetTweeKoppelingen(this);
            vergc.FittingMaterialController = FittingMaterialController;
            vergc.VerloopController = VerloopController;
            vergc.DruktrapFilter = DruktrapFilter;
            vergc.KoppelingController = KoppelingController;
            vergc.AppendageKoppeling = m_appendageKoppeling;
            vergc.Run();
            if (vergc.Gevonden())
            {
                RESCONN = vergc.RESCONN;
                return true;
            }
            return false;
        }

        private bool VerloopGeenContraMetKoppelingNaVerloopGevonden()
        {
            VerloopGeenContraMetKoppelingNaVerloop vergc = new VerloopGeenContraMetKoppelingNaVerloop(this);
            vergc.FittingMaterialController = FittingMaterialController;
            vergc.VerloopController = VerloopController;
            vergc.DruktrapFilter = DruktrapFilter;
            vergc.KoppelingController = KoppelingController;
            vergc.AppendageKoppeling = m_appendageKoppeling;
            vergc.Run();
            if (vergc.Gevonden())
            {
                RESCONN = vergc.RESCONN;
                return true;
            }
            return false;
        }

        /// <summary>
        /// RESCONN is copied from the subprocedure before the success test, so it takes the
        /// subprocedure's value even when Gevonden is false.
        /// </summary>
        private bool KoppelingGeenContraGevonden(KoppelingGeenContra koppelingGeenContra)
        {
            koppelingGeenContra.FittingMaterialController = FittingMaterialController;
            koppelingGeenContra.KoppelingController = KoppelingController;
            koppelingGeenContra.DruktrapFilter = DruktrapFilter;
            koppelingGeenContra.AppendageKoppeling = m_appendageKoppeling;
            koppelingGeenContra.Run();
            RESCONN = koppelingGeenContra.RESCONN;
            if (koppelingGeenContra.Gevonden())
            {
                RESCONN = koppelingGeenContra.RESCONN;
                return true;
            }
            return false;
        }

        /// <summary>
        /// A failed BepaalDFLTAANSL3 shows the adapter's message and returns true, which stops Run
        /// from a second pass. Different dimensions try the four VerloopContra layouts, each over
        /// every candidate method. Equal dimensions try KoppelingContra only when AANSL2 is missing
        /// or not fitted by RESCONN's method; otherwise the method returns false without a message.
        /// </summary>
        private bool ContraGevonden()
        {
            if (!BepaalDFLTAANSL3())
            {
                ContraMethodAdapter.ShowErrorDfltAansl();
                return true;
            }
            if (RESCONN.Dimension != DIA2)
            {
                if (VerloopContraGevonden())
                    return true;
                if (VerloopContraMetKoppelingVoorVerloopGevonden())
                    return true;
                if (VerloopContraMetTweeKoppelingenGevonden())
                    return true;
                // When this last layout succeeds, the method returns true, like the earlier
                // layouts. No error message is shown in that case.
                if (VerloopContraMetKoppelingNaVerloopGevonden())
                    return true;
                if (m_appendageKoppeling) ShowError();
                return false;
            }
            if (RESCONN.Dimension == DIA2)
            {
                if ((AANSL2 != null && !RESCONN.ConnectionMethod.Fits(AANSL2))
                    || AANSL2 == null)
                {
                    KoppelingContra kpc = new KoppelingContra(this);
                    if (KoppelingContraGevonden(kpc))
                        return true;
                    if (m_appendageKoppeling) kpc.ShowError();
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Must run before the candidate loops, which read
        /// ContraMethodAdapter.MainConnectionMethods afterwards. RESCONN's method is passed as the
        /// adapter's ContraMethod, and DFLTAANSL2 as the preferred method.
        /// </summary>
        private bool BepaalDFLTAANSL3()
        {
            ContraMethodAdapter.Material = MAT2;
            ContraMethodAdapter.Dimension = RESCONN.Dimension;
            ContraMethodAdapter.ContraMethod = RESCONN.ConnectionMethod;
            ContraMethodAdapter.PreferredConnectionmethod = DFLTAANSL2;
            ContraMethodAdapter.ErrorAsker = ErrorAsker;
            return ContraMethodAdapter.BepaalDFLTAANSL3();
        }

        /// <summary>
        /// One VerloopContra is reused for each candidate, in MainConnectionMethods order. Its Run
        /// resets Parts and VERLDEF, so nothing from a previous candidate carries over. An empty
        /// candidate list returns false without running. Example: with candidates A and B, A is
        /// tried first and B only if A yields no part.
        /// </summary>
        private bool VerloopContraGevonden()
        {
            VerloopContra vercon = new VerloopContra(this);
            vercon.FittingMaterialController = FittingMaterialController;
            vercon.VerloopController = VerloopController;
            vercon.DruktrapFilter = DruktrapFilter;
            vercon.AppendageKoppeling = m_appendageKoppeling;
            for (int i = 0; i < ContraMethodAdapter.MainConnectionMethods.Count; i++)
            {
                Obsatia.Technics.Catalog.ConnectionMethod DFLTAANSL3 = ContraMethodAdapter.MainConnectionMethods[i];
                this.DFLTAANSL3 = DFLTAANSL3;
                vercon.DFLTAANSL3 = DFLTAANSL3;
                vercon.Run();
                if (vercon.Gevonden())
                {
                    RESCONN = vercon.RESCONN;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same candidate loop as VerloopContraGevonden, with one
        /// VerloopContraMetKoppelingVoorVerloop instance reused for every candidate.
        /// </summary>
        private bool VerloopContraMetKoppelingVoorVerloopGevonden()
        {
            VerloopContraMetKoppelingVoorVerloop vercon = new VerloopContraMetKoppelingVoorVerloop(this);
            vercon.FittingMaterialController = FittingMaterialController;
            vercon.VerloopController = VerloopController;
            vercon.KoppelingController = KoppelingController;
            vercon.DruktrapFilter = DruktrapFilter;
            vercon.AppendageKoppeling = m_appendageKoppeling;
            for (int i = 0; i < ContraMethodAdapter.MainConnectionMethods.Count; i++)
            {
                Obsatia.Technics.Catalog.ConnectionMethod DFLTAANSL3 = ContraMethodAdapter.MainConnectionMethods[i];
                this.DFLTAANSL3 = DFLTAANSL3;
                vercon.DFLTAANSL3 = DFLTAANSL3;
                vercon.Run();
                if (vercon.Gevonden())
                {
                    RESCONN = vercon.RESCONN;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same candidate loop, with one VerloopContraMetTweeKoppelingen instance rerun
        /// per candidate.
        /// </summary>
        private bool VerloopContraMetTweeKoppelingenGevonden()
        {
            VerloopContraMetTweeKoppelingen vercon = new VerloopContraMetTweeKoppelingen(this);
            vercon.FittingMaterialController = FittingMaterialController;
            vercon.VerloopController = VerloopController;
            vercon.KoppelingController = KoppelingController;
            vercon.DruktrapFilter = DruktrapFilter;
            vercon.AppendageKoppeling = m_appendageKoppeling;
            for (int i = 0; i < ContraMethodAdapter.MainConnectionMethods.Count; i++)
            {
                Obsatia.Technics.Catalog.ConnectionMethod DFLTAANSL3 = ContraMethodAdapter.MainConnectionMethods[i];
                vercon.DFLTAANSL3 = DFLTAANSL3;
                this.DFLTAANSL3 = DFLTAANSL3;
                vercon.Run();
                if (vercon.Gevonden())
                {
                    RESCONN = vercon.RESCONN;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same candidate loop for VerloopContraMetKoppelingNaVerloop, the last layout
        /// tried before the error message.
        /// </summary>
        private bool VerloopContraMetKoppelingNaVerloopGevonden()
        {
            VerloopContraMetKoppelingNaVerloop vercon = new VerloopContraMetKoppelingNaVerloop(this);
            vercon.FittingMaterialController = FittingMaterialController;
            vercon.VerloopController = VerloopController;
            vercon.KoppelingController = KoppelingController;
            vercon.DruktrapFilter = DruktrapFilter;
            vercon.AppendageKoppeling = m_appendageKoppeling;
            for (int i = 0; i < ContraMethodAdapter.MainConnectionMethods.Count; i++)
            {
                ConnectionMethod DFLTAANSL3 = ContraMethodAdapter.MainConnectionMethods[i];
                vercon.DFLTAANSL3 = DFLTAANSL3;
                this.DFLTAANSL3 = DFLTAANSL3;
                vercon.Run();
                if (vercon.Gevonden())
                {
                    RESCONN = vercon.RESCONN;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs once, without the candidate loop over MainConnectionMethods. RESCONN is copied back
        /// only when Gevonden is true.
        /// </summary>
        private bool KoppelingContraGevonden(KoppelingContra koppelingContra)
        {
            koppelingContra.FittingMaterialController = FittingMaterialController;
            koppelingContra.KoppelingController = KoppelingController;
            koppelingContra.FittingMaterialController = FittingMaterialController;
            koppelingContra.DruktrapFilter = DruktrapFilter;
            koppelingContra.AppendageKoppeling = m_appendageKoppeling;
            koppelingContra.Run();
            if (koppelingContra.Gevonden())
            {
                RESCONN = koppelingContra.RESCONN;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the same message as VerloopContra.ShowError from RESCONN's method description,
        /// its dimension and DIA2. It is shown only on the second pass, after every reducer layout
        /// has failed.
        /// </summary>
        private void ShowError()
        {
            string txt = string.Format(Resources.ReducerConnectionMethodSizeNotFound,
                                       RESCONN.ConnectionMethod.Description, RESCONN.Dimension.ToString(),
                                       DIA2.ToString());
            ErrorAsker.ShowMessage(txt);
        }
    }
}
