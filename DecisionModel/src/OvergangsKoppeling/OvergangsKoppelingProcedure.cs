/*
 * Finds and places a transition coupling when the connection method of the current end connector
 * RESCONN does not fit material MAT2. Run first tests whether a transition is needed. It then
 * searches reducer couplings, first without and then with appendage couplings. Each of these
 * passes matches first on DFLTAANSL2 and then on MAT2, after filtering on two ports, pressure
 * increment and appendage kind. The chosen part is appended to RESLIST, with a gasket and loose
 * coupling where they apply, and RESCONN moves to each new end connector. If nothing is found,
 * OvergangsKoppelingKoppeling is run and the search is repeated before an error message is shown.
 */
using DecisionModel.Resultaat;

namespace DecisionModel.OvergangsKoppeling
{
    public class OvergangsKoppelingProcedure
    {
        /// <summary>
        /// Chooses what the second side of a candidate must match: the default connection method
        /// DFLTAANSL2 or the material MAT2.
        /// </summary>
        private enum FilterCriterium
        {
            DFLTAANSL2, Mat2
        }

        /// <summary>
        /// Sets the direction of the comparison in GetIncludeBigger. Value 1 uses RESCONN.Dimension
        /// &gt;= DIA2, and any other value uses &lt;=.
        /// </summary>
        public int VARIANT = 1;
        public DruktrapFilter DruktrapFilter = new DruktrapFilter();
        public Obsatia.Technics.Catalog.PressureIncrement DT1;
        public Obsatia.Technics.Catalog.Part PAKDEF;
        public Obsatia.Technics.Catalog.ShapeDimension DIA2;
        public Obsatia.Technics.Catalog.Preferences.PipeMaterial MAT2;
        public Obsatia.Technics.Catalog.ConnectionMethod DFLTAANSL1;
        public Obsatia.Technics.Catalog.ConnectionMethod DFLTAANSL2;
        public Obsatia.Technics.Catalog.Part PART1;
        public Obsatia.Technics.Catalog.Preferences.PipeSystem LS1;
        public Obsatia.Technics.Catalog.Preferences.PipeSystem LS2;
        public Obsatia.Technics.Catalog.NlSfb NLSFB1;
        public Obsatia.Technics.Catalog.Preferences.ApplicationCode APPCODE1;
        public AppendageKoppeling.VerloopKoppelingController VerloopKoppelingController = new AppendageKoppeling.VerloopKoppelingController();
        public ContraMethodAdapter ContraMethodAdapter = new ContraMethodAdapter();
        public ContraKoppelingController ContraKoppelingController = new ContraKoppelingController();
        public OvergangsKoppelingKoppeling OvergangsKoppelingKoppeling = new OvergangsKoppelingKoppeling();
        public ResultaatLijst RESLIST;
        public Obsatia.Technics.Catalog.Connector RESCONN;
        public Obsatia.Technics.Catalog.Part OVKDEF;
        /// <summary>
        /// Connector numbers on OVKDEF that PlaatsOVKDEF passes to RESLIST.Append. AppConnector
        /// sets them, and Reset puts both back to 0 before each search pass.
        /// </summary>
        public int NRAPP, NRNOTAPP;

        private Selectie.PartSelector PartSelector = new Selectie.PartSelector();
        private Toekenning.PartAssigner PartAssigner = new Toekenning.PartAssigner();

        /// <summary>
        /// Current candidate list. Each search step replaces it, and the filters work on it through
        /// PartSelector. The code then reads its Count, so the filters change this same collection.
        /// </summary>
        private Obsatia.Technics.Catalog.PartCollection Parts;
        /// <summary>
        /// Loose couplings for the loose-coupling route only. The field is null until
        /// GetLosseKoppelingen runs, and Reset sets it back to null.
        /// </summary>
        private Obsatia.Technics.Catalog.PartCollection LosseKoppelingen;
        /// <summary>
        /// The flag is stored on DruktrapFilter, so the pressure filter and IsNodig read the same
        /// value.
        /// </summary>
        public bool Testing
        {
            get
            {
                return DruktrapFilter.Testing;
            }
            set
            {
                DruktrapFilter.Testing = value;
            }
        }

        public ErrorEvent.ErrorAsker ErrorAsker;
        /// <summary>
        /// Set by Gevonden(bool) for a whole pass. When it is false, FilterAppendageKoppeling
        /// removes appendage couplings; when it is true, they are kept.
        /// </summary>
        private bool m_appendageKoppeling;

        /// <summary>
        /// A direct transition is searched before PutCoupling. Only when PutCoupling reports a
        /// placed coupling is the search run again, from the RESCONN it returned. The error message
        /// reads RESCONN after PutCoupling has replaced it.
        /// </summary>
        public void Run()
        {
            if (!IsNodig())
            {
                return;
            }
            if (Gevonden())
            {
                return;
            }
            if (PutCoupling() && Gevonden())
            {
                return;
            }
            if (ErrorAsker != null)
            {
                ErrorAsker.ShowMessage(string.Format(Resources.TransitionNotFound, RESCONN.ConnectionMethod.Description, DFLTAANSL2.Description));
            }
            return;
        }

        /// <summary>
        /// Hands the first-side state to OvergangsKoppelingKoppeling and runs it. RESCONN is taken
        /// back even when nothing was put, and IsPut reports whether a coupling was placed.
        /// </summary>
        private bool PutCoupling()
        {
      OvergangsKoppelingKoppeling.DFLTAANSL1 = DFLTAANSL1;
            OvergangsKoppelingKoppeling.DT1 = DT1;
            OvergangsKoppelingKoppeling.NLSFB1 = NLSFB1;
            OvergangsKoppelingKoppeling.APPCODE1 = APPCODE1;
            OvergangsKoppelingKoppeling.LS1 = LS1;
            OvergangsKoppelingKoppeling.RESCONN = RESCONN;
            OvergangsKoppelingKoppeling.RESLIST = RESLIST;
            OvergangsKoppelingKoppeling.ErrorAsker = ErrorAsker;
            OvergangsKoppelingKoppeling.PART1 = PART1;
            OvergangsKoppelingKoppeling.Run();

            RESCONN = OvergangsKoppelingKoppeling.RESCONN;
            return OvergangsKoppelingKoppeling.IsPut;
        }

        /// <summary>
        /// Tries without appendage couplings first and then with them, so a plain coupling is
        /// chosen when both kinds would match.
        /// </summary>
        private bool Gevonden()
        {
            if (Gevonden(false))
            {
                return true;
            }
            if (Gevonden(true))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Within one pass the DFLTAANSL2 match is tried before the MAT2 match, and the first one
        /// that places a part ends the pass.
        /// </summary>
        private bool Gevonden(bool appendageKoppeling)
        {
            m_appendageKoppeling = appendageKoppeling;
            if (ProbeerMet(FilterCriterium.DFLTAANSL2))
            {
                return true;
            }
            if (ProbeerMet(FilterCriterium.Mat2))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Picks a route from RESCONN's connection method. With a contra method, reducers for that
        /// contra method are searched. A method that fits on itself or on a segment is searched
        /// directly. Otherwise BepaalHoofdAansluitMethode supplies main methods, which are tried in
        /// turn. If the method fits neither on itself nor on a segment and the adapter holds
        /// entries, a reducer plus a loose coupling is tried last.
        /// </summary>
        private bool ProbeerMet(FilterCriterium filterCriterium)
        {
            // Clears the previous pass, so a failed pass leaves OVKDEF null and both connector
            // numbers at 0.
            Reset();
            if (RESCONN.ConnectionMethod.HasContraMethod())
            {
                GetVerloopKoppelingen(RESCONN.ConnectionMethod.ContraMethod);
                Filter(filterCriterium);
                if (Parts.Count != 0)
                {
                    PlaatsOvergangsKoppeling(true);
                    return true;
                }
            }
            else if (NotContraMethod())
            {
                GetVerloopKoppelingen(RESCONN.ConnectionMethod);
                Filter(filterCriterium);
                if (Parts.Count != 0)
                {
                    PlaatsOvergangsKoppeling(true);
                    return true;
                }
            }
            else
            {
                if (!BepaalHoofdAansluitMethode())
                {
                    return false;
                }
                foreach (var item in ContraMethodAdapter.MainConnectionMethods)
                {
                    GetVerloopKoppelingen(item);
                    Filter(filterCriterium);
                    if (Parts.Count != 0)
                    {
                        // The loop stops at the first method that leaves candidates. If none does,
                        // Parts holds the empty result of the last method tried.
                        break;
                    }
                }
                if (Parts.Count != 0)
                {
                    PlaatsOvergangsKoppeling(true);
                    return true;
                }
            }
            if (!NotContraMethod())
            {
                if (ContraMethodAdapter.Count != 0)
                {
                    // Reached also after the contra-method route found nothing, as long as the
                    // method fits neither on itself nor on a segment. Parts placed here use
                    // equal-dimension connector numbers because fits is false.
                    GetVerloopMetLosseKoppelingen(filterCriterium);
                    if (Parts.Count != 0)
                    {
                        PlaatsOvergangsKoppeling(false);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A transition is not needed when RESCONN has no method or its method already fits MAT2.
        /// In testing mode the contra check is skipped and a transition is always sought. Otherwise
        /// none is needed when the contra method built from RESCONN's method fits MAT2.
        /// </summary>
        private bool IsNodig()
        {
            if (RESCONN.ConnectionMethod == null)
            {
                return false;
            }
            if (RESCONN.ConnectionMethod.FitsOnMaterial(MAT2))
            {
                return false;
            }
            if (Testing)
            {
                return true;
            }

            var contraAansluitMethode = new ContraAansluitMethode(RESCONN.ConnectionMethod);
            if (contraAansluitMethode.PastOpMateriaal(MAT2))
            {
                return false;
            }
            return true;
        }

        private void Reset()
        {
            OVKDEF = null;
            NRAPP = 0;
            NRNOTAPP = 0;
            ContraMethodAdapter.Reset();
            LosseKoppelingen = null;
        }

        /// <summary>
        /// Replaces Parts with reducer couplings for the given method at RESCONN's dimension, with
        /// DIA2 as the default second dimension, in pipe system LS2.
        /// </summary>
        private void GetVerloopKoppelingen(Obsatia.Technics.Catalog.ConnectionMethod connectionMethod)
        {
            VerloopKoppelingController.ConnectionMethod = connectionMethod;
            VerloopKoppelingController.Dimension = RESCONN.Dimension;
            VerloopKoppelingController.DefaultDIA2 = DIA2;
            VerloopKoppelingController.PipeSystem = LS2;
            this.Parts = VerloopKoppelingController.GetParts();
        }

        /// <summary>
        /// The common filters (two ports, pressure increment, appendage kind) run first. If nothing
        /// remains, the criterion filter is skipped.
        /// </summary>
        private void Filter(FilterCriterium i)
        {
            FilterNumberOfConnectors();
            FilterPressureIncrement(this.Parts);
            FilterAppendageKoppeling();
            if (this.Parts.Count == 0)
            {
                return;
            }
            switch (i)
            {
                case FilterCriterium.DFLTAANSL2:
                    FilterConnectionMethod();
                    break;
                case FilterCriterium.Mat2:
                    FilterMaterial();
                    break;

                default:
                    break;
            }
        }

        private void FilterAppendageKoppeling()
        {
            if (m_appendageKoppeling)
            {
                return;
            }
            PartSelector.Specification = new Selectie.AppendageKoppelingSpecification();
            PartSelector.Parts = Parts;
            PartSelector.RemoveSelected();
        }

        /// <summary>
        /// includeEqual is always the opposite of includeBigger, so a candidate is filtered either
        /// with larger or with equal second dimensions allowed, never both.
        /// </summary>
        private void FilterConnectionMethod()
        {
            var includeBigger = GetIncludeBigger();
            bool includeEqual = !includeBigger;
            PartSelector.Specification = new Selectie.FitsConnector1ConnectionMethod2Dimension2Specification(this.RESCONN, this.DFLTAANSL2, this.DIA2, includeBigger, includeEqual);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        private void FilterMaterial()
        {
            var includeBigger = GetIncludeBigger();
            bool includeEqual = !includeBigger;
            PartSelector.Specification = new Selectie.FitsConnector1Material2Dimension2Specification(this.RESCONN, this.MAT2, this.DIA2, includeBigger, includeEqual);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        /// <summary>
        /// Example: with VARIANT 1 and RESCONN.Dimension &gt;= DIA2 holding, includeBigger is true
        /// and the specification filters run with includeEqual false. With VARIANT 2 and the same
        /// dimensions, includeBigger is true only if &lt;= also holds.
        /// </summary>
        private bool GetIncludeBigger()
        {
            bool includeBigger;
            if (VARIANT == 1)
            {
                includeBigger = RESCONN.Dimension >= DIA2;
            }
            else
            {
                includeBigger = RESCONN.Dimension <= DIA2;
            }
            return includeBigger;
        }

        private void FilterNumberOfConnectors()
        {
            PartSelector.Specification = new Selectie.NumberOfPortsSpecification(2);
            PartSelector.Parts = this.Parts;
            PartSelector.RemoveUnselected();
        }

        /// <summary>
        /// Takes the list as a parameter so it serves both Parts and LosseKoppelingen, and an empty
        /// list skips the filter. A null PART1 or RESCONN gives the filter null, or
        /// ShapeDimension.Null, for the matching input.
        /// </summary>
        private void FilterPressureIncrement(Obsatia.Technics.Catalog.PartCollection koppelingen)
        {
            if (koppelingen.Count == 0)
            {
                return;
            }
            this.DruktrapFilter.DTSYS = this.DT1;
            this.DruktrapFilter.DTAPP = (this.PART1 != null) ? this.PART1.PressureIncrement : null;
            this.DruktrapFilter.AANSL = (this.RESCONN != null) ? this.RESCONN.ConnectionMethod : null;
            this.DruktrapFilter.DIA = (this.RESCONN != null) ? this.RESCONN.Dimension : Obsatia.Technics.Catalog.ShapeDimension.Null;
            this.DruktrapFilter.Parts = koppelingen;
            this.DruktrapFilter.FilterPressureIncrement();
        }

        /// <summary>
        /// Loose-coupling route. Reducers for RESCONN's own method are filtered on their first side
        /// by RESCONN's dimension rather than its connector. Loose couplings for that method are
        /// then fetched and filtered. If no loose coupling survives, Parts is cleared so the caller
        /// sees no result.
        /// </summary>
        private void GetVerloopMetLosseKoppelingen(FilterCriterium filterCriterium)
        {
            GetVerloopKoppelingen(RESCONN.ConnectionMethod);
            FilterContraKoppelingen(filterCriterium);
            if (Parts.Count != 0)
            {
                GetLosseKoppelingen(RESCONN.ConnectionMethod);
                FilterLosseKoppelingen();
                if (LosseKoppelingen.Count == 0)
                {
                    Parts.Clear();
                }
            }
        }

        private void FilterContraKoppelingen(FilterCriterium filterCriterium)
        {
            FilterNumberOfConnectors();
            FilterPressureIncrement(this.Parts);
            FilterAppendageKoppeling();
            if (Parts.Count == 0)
            {
                return;
            }
            switch (filterCriterium)
            {
                case FilterCriterium.DFLTAANSL2:
                    FilterContraKoppelingenDimension();
                    break;
                case FilterCriterium.Mat2:
                    FilterContraKoppelingenMaterial();
                    break;

                default:
                    break;
            }
        }

        private void FilterContraKoppelingenDimension()
        {
            var includeBigger = GetIncludeBigger();
            bool includeEqual = !includeBigger;
            PartSelector.Specification = new Selectie.Dimension1ConnectionMethod2Dimension2Specification(this.RESCONN.Dimension, this.DFLTAANSL2, this.DIA2, includeBigger, includeEqual);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        private void FilterContraKoppelingenMaterial()
        {
            var includeBigger = GetIncludeBigger();
            bool includeEqual = !includeBigger;
            PartSelector.Specification = new Selectie.Dimension1Material2Dimension2Specification(this.RESCONN.Dimension, this.MAT2, this.DIA2, includeBigger, includeEqual);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        /// <summary>
        /// Sets up the adapter with RESCONN's dimension and method, no material, and DFLTAANSL1 as
        /// the preferred method. Its result tells whether MainConnectionMethods can be tried.
        /// </summary>
        private bool BepaalHoofdAansluitMethode()
        {
            ContraMethodAdapter.Material = null;
            ContraMethodAdapter.Dimension = RESCONN.Dimension;
            ContraMethodAdapter.ContraMethod = RESCONN.ConnectionMethod;
            ContraMethodAdapter.PreferredConnectionmethod = DFLTAANSL1;
            ContraMethodAdapter.ErrorAsker = ErrorAsker;
            return ContraMethodAdapter.BepaalDFLTAANSL3();
        }

        /// <summary>
        /// fits true uses AppConnector.SetFittingNRAPP; false, from the loose-coupling route, uses
        /// SetEqualDimensionNRAPP. The gasket goes first, then the loose coupling, then OVKDEF.
        /// Each step moves RESCONN to RESLIST.EndConnector, so the next part joins the new end.
        /// </summary>
        private void PlaatsOvergangsKoppeling(bool fits)
        {
            if (!SetOVKDEF())
            {
                return;
            }
            if (!SetNRAPP(fits))
            {
                return;
            }
            PlaatsPakking();
            PlaatsLosseKoppeling();
            PlaatsOVKDEF();
        }

        private bool SetOVKDEF()
        {
            if (Parts.Count == 0)
            {
                return false;
            }
            // With several candidates, PartComparer drops those it ranks lower on fitting RESCONN
            // and nearness to DIA2. The first one left is then taken.
            if (Parts.Count > 1)
            {
                new Vergelijking.PartComparer()
                {
                    Parts = this.Parts,
                    Comparison = new Vergelijking.FitsConnector1NearerToDimension2Comparison(this.RESCONN, this.DIA2)
                }.RemoveUnpreferred();
            }
            OVKDEF = Parts[0];
            return true;
        }

        private bool SetNRAPP(bool fits)
        {
            AppConnector appConnector = new AppConnector();
            appConnector.RESCONN = RESCONN;
            appConnector.PART = OVKDEF;
            if (fits)
            {
                if (!appConnector.SetFittingNRAPP())
                {
                    return false;
                }
            }
            else
            {
                if (!appConnector.SetEqualDimensionNRAPP())
                {
                    return false;
                }
            }
            NRAPP = appConnector.NRAPP;
            NRNOTAPP = appConnector.NRNOTAPP;
            return true;
        }

        /// <summary>
        /// A gasket is added only when PAKDEF is set, a connector number was chosen, that connector
        /// on OVKDEF needs a gasket, and RESLIST is still empty.
        /// </summary>
        private void PlaatsPakking()
        {
            if (PAKDEF == null)
            {
                return;
            }
            if (OVKDEF == null)
            {
                return;
            }
            if (NRAPP == 0)
            {
                return;
            }
            if (!OVKDEF.GetConnector(NRAPP).Gasket)
            {
                return;
            }
            if (RESLIST.Count == 0)
            {
                RESLIST.Append(1, PAKDEF, 2);
                RESCONN = RESLIST.EndConnector;
            }
        }

        /// <summary>
        /// Only the first loose coupling is used. It is appended on connectors 1 and 2, and RESCONN
        /// moves to its free end.
        /// </summary>
        private void PlaatsLosseKoppeling()
        {
            if (LosseKoppelingen == null)
            {
                return;
            }
            if (LosseKoppelingen.Count == 0)
            {
                return;
            }
            var losseKoppeling = LosseKoppelingen[0];
            RESLIST.Append(1, losseKoppeling, 2);
            RESCONN = RESLIST.EndConnector;
        }

        private void PlaatsOVKDEF()
        {
            RESLIST.Append(NRAPP, OVKDEF, NRNOTAPP);
            RESCONN = RESLIST.EndConnector;
        }

        /// <summary>
        /// True when RESCONN's method fits on itself or on a segment. A null method gives false.
        /// </summary>
        private bool NotContraMethod()
        {
            var connectionMethod = this.RESCONN.ConnectionMethod;
            if (connectionMethod == null)
            {
                return false;
            }
            if (connectionMethod.FitsOnSelf)
            {
                return true;
            }
            if (connectionMethod.FitsOnSegment)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// PartFamily is set only when PART1 and its NodeImplementation exist. Otherwise the
        /// controller, a field reused across calls, keeps the family from an earlier call.
        /// </summary>
        private void GetLosseKoppelingen(Obsatia.Technics.Catalog.ConnectionMethod contraMethod)
        {
            ContraKoppelingController.Dimension = RESCONN.Dimension;
            ContraKoppelingController.ContraMethod = contraMethod;
            if (this.PART1 != null)
            {
                if (this.PART1.NodeImplementation != null)
                {
                    ContraKoppelingController.PartFamily = this.PART1.NodeImplementation.PartFamily;
                }
            }
            ContraKoppelingController.PipeSystem = LS1;
            this.LosseKoppelingen = ContraKoppelingController.GetParts();
        }

        /// <summary>
        /// Loose couplings get only the two-port and pressure filters, not the appendage or
        /// criterion filters.
        /// </summary>
        private void FilterLosseKoppelingen()
        {
            PartSelector.Specification = new Selectie.NumberOfPortsSpecification(2);
            PartSelector.Parts = this.LosseKoppelingen;
            PartSelector.RemoveUnselected();
            FilterPressureIncrement(this.LosseKoppelingen);
        }
    }
}
