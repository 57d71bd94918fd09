/*
 * Picks a coupling part to attach after the current end connector of RESLIST and appends it there,
 * with a gasket first when needed. Run tries four strategies in a fixed order and stops at the
 * first one that appends. The order is default parts filtered on MAT2 or AANSL2, then alternative
 * reducer and coupling parts with the same filter, then both again without that filter. Each
 * strategy resets the shared Parts, KOPDEF and port numbers, narrows Parts through filters and
 * preferences, and lets PutCoupling take the first remaining part. The default strategies record a
 * subtype and connection method that the alternative strategies reuse.
 */
using System;
using System.Linq;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using DecisionModel.Selectie;
using DecisionModel.Vergelijking;
using DecisionModel.Resultaat;
using DecisionModel.Toekenning;
using DecisionModel.PipeSystemEvent;
using DecisionModel.ErrorEvent;
using DecisionModel.ImplementationEvent;
using DecisionModel.AppendageKoppeling;

namespace DecisionModel.AppendageKoppeling
{
    public class AppendageKoppelingProcedure
    {
        /// <summary>
        /// Has no storage of its own; reads and writes the flag on DruktrapFilter.
        /// </summary>
        public bool Testing
        {
            get { return DruktrapFilter.Testing; }
            set { DruktrapFilter.Testing = value; }
        }
        public DruktrapFilter DruktrapFilter = new DruktrapFilter();
        public bool SILENT;

        /// <summary>
        /// Gasket part placed before the coupling; null means no gasket is ever appended.
        /// </summary>
        public Part PAKDEF;
        public Part PART1;
        public PressureIncrement DT1;
        /// <summary>
        /// When not null, PreferDIA2 ranks candidates against this dimension instead of DIA2.
        /// </summary>
        public ShapeDimension DSDIA;
        public ShapeDimension DIA2;
        public PipeMaterial MAT2;
        public ConnectionMethod AANSL2;
        public ConnectionMethod DFLTAANSL2;
        /// <summary>
        /// When true and DSDIA is null, PreferDIA2 applies no dimension preference at all.
        /// </summary>
        public bool DIA2IsDefault;
        public bool VOORKEURDIRECTEKOP;

        /// <summary>
        /// Chosen coupling, with NRAPP as its port facing RESCONN and NRNOTAPP as its other port.
        /// </summary>
        public Part KOPDEF;
        public int NRAPP;
        public int NRNOTAPP;
        public ResultaatLijst RESLIST;
        /// <summary>
        /// Current end connector of RESLIST; each append moves it to the new end, so later steps
        /// attach behind the last part.
        /// </summary>
        public Connector RESCONN;

        /// <summary>
        /// Candidate list shared by every filter step; a controller query replaces it outright.
        /// </summary>
        private PartCollection Parts = new PartCollection();
        private PartSelector PartSelector = new PartSelector();
        private PartAssigner PartAssigner = new PartAssigner();

        /// <summary>
        /// Only consulted when the candidates span more than one implementation.
        /// </summary>
        public ImplementationAsker ImplementationAsker;

        /// <summary>
        /// Reset leaves these two fields alone, so values recorded by a default strategy carry over
        /// to the alternative strategies and to later Run calls.
        /// </summary>
        private SubType m_defaultSubtype;
        private ConnectionMethod m_defaultConnectionMethod;

        public AppendageKoppelingController appendageKoppelingController = new AppendageKoppelingController();
        public VerloopKoppelingController verloopKoppelingController = new VerloopKoppelingController();

        #region Run

        /// <summary>
        /// The result of the last strategy is ignored because no further fallback follows it.
        /// </summary>
        public void Run()
        {
            if (GetDefaultMaterialCoupling())
                return;
            if (GetAlternativeMaterialCoupling())
                return;
            if (GetDefaultCoupling())
                return;
            GetAlternativeCoupling();
        }

        #endregion Run

        #region Default

        private bool GetDefaultMaterialCoupling()
        {
            Reset();
            GetDefaultParts();
            // With no default coupling in the catalog at all, returning true ends Run without
            // trying the other strategies, and nothing is appended.
            if (Parts.Count == 0)
                return true;
            FilterNumberOfConnectors();
            FilterPressureIncrement();
            FilterMAT2OrAANSL2();
            PreferDIA2();
            return PutCoupling();
        }

        private bool GetAlternativeMaterialCoupling()
        {
            Reset();
            GetAlternativeParts();
            // Alternative candidates pass this subtype specification before the same port,
            // pressure and material filters as the default path.
            FilterSubtypeAppendageKoppeling();
            FilterNumberOfConnectors();
            FilterPressureIncrement();
            FilterMAT2OrAANSL2();
            PreferDIA2();
            PreferDefaultSubtype();
            return PutCoupling();
        }

        /// <summary>
        /// Same as GetDefaultMaterialCoupling but without the empty-list stop and without the MAT2
        /// or AANSL2 filter.
        /// </summary>
        private bool GetDefaultCoupling()
        {
            Reset();
            GetDefaultParts();
            FilterNumberOfConnectors();
            FilterPressureIncrement();
            PreferDIA2();
            return PutCoupling();
        }

        /// <summary>
        /// Same as GetAlternativeMaterialCoupling without FilterMAT2OrAANSL2.
        /// </summary>
        private bool GetAlternativeCoupling()
        {
            Reset();
            GetAlternativeParts();
            FilterSubtypeAppendageKoppeling();
            FilterNumberOfConnectors();
            FilterPressureIncrement();
            PreferDIA2();
            PreferDefaultSubtype();
            return PutCoupling();
        }

        private void Reset()
        {
            Parts.Clear();
            KOPDEF = null;
            NRAPP = 0;
            NRNOTAPP = 0;
        }

        /// <summary>
        /// The query targets PART1's type and RESCONN's connection method, port and dimension.
        /// </summary>
        public void GetDefaultParts()
        {
            appendageKoppelingController.ToType = PART1.Type;
            appendageKoppelingController.ToConnectionMethod = RESCONN.ConnectionMethod;
            appendageKoppelingController.ToPort = RESCONN.Port;
            appendageKoppelingController.VOORKEURDIRECTEKOP = VOORKEURDIRECTEKOP;
            appendageKoppelingController.DefaultDimension = RESCONN.Dimension;
            appendageKoppelingController.DefaultDIA2 = DIA2;
            Parts = appendageKoppelingController.GetParts();
            // If nothing matches the specific port, the query is repeated once with ToPort set to
            // 0.
            if (Parts.Count == 0)
            {
                appendageKoppelingController.ToPort = 0;
                Parts = appendageKoppelingController.GetParts();
            }
            // The subtype and connection method are recorded only when parts were found, so
            // otherwise earlier values stay in place.
            if (Parts.Count != 0)
            {
                StoreSubtype();
                StoreConnectionMethod();
            }
        }

        private void FilterSubtypeAppendageKoppeling()
        {
            PartSelector.Specification = new SubtypeAppendageKoppelingSpecification();
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        /// <summary>
        /// Takes the first non-null subtype in collection order.
        /// </summary>
        private void StoreSubtype()
        {
            foreach (Part part in Parts)
            {
                if (part.SubType != null)
                {
                    m_defaultSubtype = part.SubType;
                    return;
                }
            }
        }

        /// <summary>
        /// Takes the first connector method, across all parts in order, that fits RESCONN's method.
        /// </summary>
        private void StoreConnectionMethod()
        {
            foreach (Part part in Parts)
            {
                foreach (Connector connector in part.GetConnectors())
                {
                    if (connector.ConnectionMethod != null)
                    {
                        if (connector.ConnectionMethod.Fits(RESCONN.ConnectionMethod))
                        {
                            m_defaultConnectionMethod = connector.ConnectionMethod;
                            return;
                        }
                    }
                }
            }
        }

        #endregion Default

        #region FilterDefault

        /// <summary>
        /// AANSL2 takes priority, and MAT2 is used only when AANSL2 is null.
        /// </summary>
        public void FilterMAT2OrAANSL2()
        {
            if (AANSL2 == null)
                PartSelector.Specification = new FitsConnector1FitsOnMaterial2Specification(RESCONN, MAT2);
            else
                PartSelector.Specification = new FitsConnector1FitsConnectionMethod2Specification(RESCONN, AANSL2);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        /// <summary>
        /// Keeps only two-port parts, since a coupling joins exactly two ends.
        /// </summary>
        private void FilterNumberOfConnectors()
        {
            PartSelector.Specification = new NumberOfPortsSpecification(2);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }

        private void FilterPressureIncrement()
        {
            // Skips the pressure check when nothing is left to filter.
            if (Parts.Count == 0)
                return;
            DruktrapFilter.DTSYS = DT1;
            // Compares the system pressure DT1 with PART1's own increment, for RESCONN's method
            // and dimension.
            DruktrapFilter.DTAPP = PART1 == null ? null : PART1.PressureIncrement;
            DruktrapFilter.AANSL = RESCONN == null ? null : RESCONN.ConnectionMethod;
            DruktrapFilter.DIA = RESCONN == null ? ShapeDimension.Null : RESCONN.Dimension;
            DruktrapFilter.Parts = Parts;
            DruktrapFilter.FilterPressureIncrement();
        }

        private void PreferDIA2()
        {
            PartComparer partComparer = new PartComparer();
            partComparer.Parts = Parts;
            if (!DSDIA.IsNull())
                partComparer.Comparison = new FitsConnector1NearerToDimension2Comparison(RESCONN, DSDIA);
            else if (DIA2IsDefault)
                return;
            else
                partComparer.Comparison = new FitsConnector1NearerToDimension2Comparison(RESCONN, DIA2);
            partComparer.RemoveUnpreferred();
        }

        /// <summary>
        /// A subtype preference, not a filter: with no matching candidate, Parts is left unchanged
        /// rather than emptied.
        /// </summary>
        private void PreferDefaultSubtype()
        {
            if (m_defaultSubtype == null)
                return;
            PartSelector.Specification = new SubTypeSpecification(m_defaultSubtype);
            PartSelector.Parts = Parts;
            if (PartSelector.HasSelected())
                PartSelector.RemoveUnselected();
        }

        #endregion FilterDefault

        #region Put

        /// <summary>
        /// Returns false when no candidate remains or no port pair fits, which makes Run try the
        /// next strategy. The gasket is appended before the coupling so the coupling attaches to
        /// the gasket's end connector.
        /// </summary>
        private bool PutCoupling()
        {
            if (!SetKOPDEF()) return false;
            if (!SetNRAPP()) return false;
            PutGasket();
            PutKOPDEF();
            return true;
        }

        private bool SetKOPDEF()
        {
            if (Parts.Count != 0)
            {
                AskImplementation();
                FilterNearestDia();
                // After the implementation choice and nearest-diameter narrowing, the first
                // remaining part is taken.
                KOPDEF = Parts[0];
                return true;
            }
            return false;
        }

        private void AskImplementation()
        {
            ImplementationCollection implementationCollection = new ImplementationCollection();
            implementationCollection.AddParts(Parts);
            // With one implementation or none, no question is asked and Parts stays as is.
            if (implementationCollection.Count > 1)
            {
                ImplementationResult result = ImplementationAsker.AskImplementation(implementationCollection);
                // A null answer keeps every candidate.
                if (result == null) return;
                PartSelector.Parts = Parts;
                PartSelector.Specification = new SubTypeNodeImplementationSpecification(result.SubType, result.NodeImplementation);
                PartSelector.RemoveUnselected();
            }
        }

        /// <summary>
        /// Always compares against DIA2, even when DSDIA was set.
        /// </summary>
        private void FilterNearestDia()
        {
            if (Parts.Count < 2)
                return;
            new PartComparer()
            {
                Parts = Parts,
                Comparison = new FitsConnector1NearerToDimension2Comparison(RESCONN, DIA2)
            }.RemoveUnpreferred();
        }

        /// <summary>
        /// AppConnector works out which KOPDEF port fits RESCONN; without a fit, KOPDEF stays set
        /// but nothing is appended.
        /// </summary>
        private bool SetNRAPP()
        {
            AppConnector appConnector = new AppConnector();
            appConnector.RESCONN = RESCONN;
            appConnector.PART = KOPDEF;
            if (!appConnector.SetFittingNRAPP())
                return false;
            NRAPP = appConnector.NRAPP;
            NRNOTAPP = appConnector.NRNOTAPP;
            return true;
        }

        #endregion Put

        #region Alternative

        public void GetAlternativeParts()
        {
            // Without a recorded connection method, Parts stays empty from Reset, so the calling
            // strategy returns false.
            if (m_defaultConnectionMethod == null)
                return;
            verloopKoppelingController.ConnectionMethod = m_defaultConnectionMethod;
            verloopKoppelingController.Dimension = RESCONN.Dimension;
            verloopKoppelingController.DefaultDIA2 = DIA2;
            Parts = verloopKoppelingController.GetParts();
        }

        #endregion Alternative

        #region Destination
        /// <summary>
        /// Appended from port 1 to port 2 only when PAKDEF is set and both RESCONN and the
        /// coupling's NRAPP connector take a gasket.
        /// </summary>
        private void PutGasket()
        {
            if (PAKDEF == null)
                return;
            if (!RESCONN.Gasket)
                return;
            if (!KOPDEF.GetConnector(NRAPP).Gasket)
                return;
            RESLIST.Append(1, PAKDEF, 2);
            RESCONN = RESLIST.EndConnector;
        }

        private void PutKOPDEF()
        {
            RESLIST.Append(NRAPP, KOPDEF, NRNOTAPP);
            RESCONN = RESLIST.EndConnector;
        }

        #endregion Destination
    }
}
