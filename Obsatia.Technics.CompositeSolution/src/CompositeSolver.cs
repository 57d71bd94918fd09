/*
 * Builds candidate pipe solutions from a skeleton and checks them. Init must run first: it clears
 * earlier results and seeds the candidate list from the skeleton. It then either stops, splits or
 * unites segments, or strips couplings and reducers, changes material and builds the dimension,
 * connection and welding-space specifications. GetSilent then runs every candidate through those
 * specifications, letting each specification's corrections modify a failing candidate, and lays
 * out and returns the ones that pass. Errors from every step gather in one shared collection that
 * only Init clears.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.CompositeSolution.Layout;
using Obsatia.Technics.CompositeSolution.Solutions;

namespace Obsatia.Technics.CompositeSolution
{
    public class CompositeSolver
    {
        #region Member Variables

        /// <summary>
        /// Input graph kept from Init; AddCandidates wraps it in a new Solution rather than adding
        /// it as a candidate itself.
        /// </summary>
        private Solution m_skeleton;

        /// <summary>
        /// Working set shared by all steps: Init clears and seeds it, ChangeMaterial refills it
        /// with only the candidates whose material change succeeded, and GetSilent reads it.
        /// Corrections modify these objects in place, so after GetSilent it holds the modified
        /// candidates, including the rejected ones.
        /// </summary>
        private SolutionCollection m_candidates = new SolutionCollection();

        private SolutionType m_type;

        /// <summary>
        /// Replaced on each Init; it supplies the pipe system and the welding flag read below, and
        /// it is handed to every correction, changer and splitter built here.
        /// </summary>
        private SingleSolver m_singleSolver;

        // Candidate specifications
        public NextDimensionEqualSpecification NextDimensionEqualSpecification;
        public NextConnectionFitsSpecification NextConnectionFitsSpecification;
        public WeldingSpaceSpecification      WeldingSpaceSpecification;

        /// <summary>
        /// Cleared only at the start of Init; GetSilent appends to it without clearing, so errors
        /// from repeated GetSilent calls add up.
        /// </summary>
        private CompositionErrorCollection m_compositionErrors = new CompositionErrorCollection();

        #endregion

        #region Properties

        public SingleSolver SingleSolver
        {
            get { return m_singleSolver; }
            set { m_singleSolver = value; } 
        }
        /// <summary>
        /// Candidates
        /// </summary>
        public SolutionCollection Candidates 
        {
            get { return m_candidates; }
        }
        /// <summary>
        /// Skeleton
        /// </summary>
        public Solution Skeleton 
        {
            get { return m_skeleton; }
        }
        /// <summary>
        /// SolutionType
        /// </summary>
        public SolutionType SolutionType 
        {
            get { return m_type; }
        }
        /// <summary>
        /// CompositionErrors
        /// </summary>
        public CompositionErrorCollection CompositionErrors 
        {
            get { return m_compositionErrors; }
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// Resets errors and candidates, so every call starts fresh. The early returns are ordered:
        /// an empty candidate list, a connection check, a split or a unite each stop before any
        /// fittings are removed or material changed. Specifications are only rebuilt on the full
        /// path, so they are cleared first: after an early return no earlier request's
        /// specifications and corrections are left to run.
        /// </summary>
        public void Init(Solution skeleton, SolutionType type, SingleSolver solver)
        {
            m_compositionErrors.Clear();
            m_candidates.Clear();
            NextDimensionEqualSpecification = null;
            NextConnectionFitsSpecification = null;
            WeldingSpaceSpecification = null;

            m_skeleton = skeleton;
            m_type = type;
            m_singleSolver = solver;
            // Seeding comes before every type check, so even the early-return paths (connection
            // check, split, unite) work on the seeded candidates, and an override that seeds none
            // ends Init right here.
            AddCandidates();
            // Nothing found : return
            if (m_candidates.Count == 0) return;

            // Check connections : return
            if (type.IsCheckConnections) return;

            // Split the segments : split
            if (type.IsSplitSegments)
            {
                // Splitting reports per-candidate errors into the shared collection; after it
                // GetSilent only lays candidates out, since the specifications stay null.
                SplitSegments();
                return;
            }

            // Unite the segments : unite
            if (type.IsUniteSegments)
            {
                UniteSegments();
                return;
            }

            // Couplings go before reducers, and both go before ChangeMaterial, so the material and
            // fitting changers and the later corrections see candidates without them.
            if (type.RemoveExistingFittings)
            {
                RemoveCouplings();
                RemoveReducers();
            }
           
            // Change material
            ChangeMaterial();

            // AddSpecifications 
            AddSpecifications();
        }


        /// <summary>
        /// GetSilent
        /// </summary>
        /// <returns></returns>
        public SolutionCollection GetSilent()
        {
            // Each candidate must pass the dimension check, or be corrected until it passes,
            // before the connection check is tried, and that one before welding space and layout.
            // A candidate failing either of the first two is left out but keeps any changes the
            // corrections made.
            SolutionCollection collection = new SolutionCollection();
            // Prevent overwriting the collection while looping the collection
            foreach (Solution candidate in m_candidates)
            {
                // Check dimensions
                if (NextDimensionEqualSpecification == null || NextDimensionEqualSpecification.IsSatisfiedBy(candidate) ||
                    AdaptSolution(candidate, NextDimensionEqualSpecification))     // Correct dimensions if possible
                {
                    // Check the fitting connections
                    if (NextConnectionFitsSpecification == null || NextConnectionFitsSpecification.IsSatisfiedBy(candidate) ||
                        AdaptSolution(candidate, NextConnectionFitsSpecification)) // Correct the fittings if possible
                    {
                        // Check gas welding space
                        if (WeldingSpaceSpecification != null
                            && !WeldingSpaceSpecification.IsSatisfiedBy(candidate))
                        {
                            // The result is ignored: a candidate that still lacks welding space
                            // goes on to layout and can be returned, with the welding-space errors
                            // recorded.
                            AdaptSolution(candidate, WeldingSpaceSpecification);
                        }

                        // Adapt the layout
                        if (AdaptLayout(candidate))
                            collection.Add(candidate);
                    }
                }
            }
            return collection;
        }

        protected virtual void AddSpecifications()
        {
            // With no specifications requested all three stay null, so GetSilent accepts every
            // candidate that layout accepts.
            if (!m_type.AddSpecification)
            {
                NextDimensionEqualSpecification = null;
                NextConnectionFitsSpecification = null;
                WeldingSpaceSpecification = null;
                return;
            }

            // Corrections run in list order and AdaptSolution stops at the first one that makes
            // the specification hold, so the order sets priority. With IsDimension and a
            // BranchAsSewer pipe system the list is two-elbow replacement, fitting replacement,
            // decision, reducer; without IsDimension only decision and reducer remain.
            NextDimensionEqualSpecification = new NextDimensionEqualSpecification();
            if (m_type.IsDimension)
            {
                // If the pipesystem checks branching overdimensions : replace the two elbows instead of one T
                if (m_singleSolver.PipeSystem != null && m_singleSolver.PipeSystem.BranchAsSewer)
                    NextDimensionEqualSpecification.Corrections.Add(
                        new ReplaceTwoElbowDimensionCorrection(NextDimensionEqualSpecification, m_singleSolver, m_type.Dimension));
                NextDimensionEqualSpecification.Corrections.Add(
                        new ReplaceFittingDimensionCorrection(NextDimensionEqualSpecification, m_singleSolver, m_type.ElbowType));
            }
            NextDimensionEqualSpecification.Corrections.Add(new DecisionCorrection(NextDimensionEqualSpecification, m_singleSolver));
            NextDimensionEqualSpecification.Corrections.Add(new AddReducerCorrection(NextDimensionEqualSpecification, m_singleSolver));


            // The connection check first tries replacing the fitting, and only then the decision
            // correction.
            NextConnectionFitsSpecification = new NextConnectionFitsSpecification();
            NextConnectionFitsSpecification.Corrections.Add(new ReplaceFittingConnectionCorrection(NextConnectionFitsSpecification, m_singleSolver, m_type.ElbowType));
            NextConnectionFitsSpecification.Corrections.Add(new DecisionCorrection(NextConnectionFitsSpecification, m_singleSolver));

            // Gas welding
            if (m_singleSolver.AddWeldingSpace)
            {
                // Built only when the solver asks for welding space; otherwise the field is null
                // and GetSilent skips the check.
                WeldingSpaceSpecification = new WeldingSpaceSpecification();
                WeldingSpaceSpecification.Corrections.Add(new WeldingSpaceCorrection(WeldingSpaceSpecification, m_singleSolver));
            }
            else
                WeldingSpaceSpecification = null;
        }

        /// <summary>
        /// Seeds exactly one candidate from the skeleton; overrides can seed more or none, and none
        /// makes Init return right away.
        /// </summary>
        protected virtual void AddCandidates()
        {
            Solution solution = new Solution(m_skeleton);
            m_candidates.Add(solution);
        }

        protected virtual bool AdaptSolution(Solution candidate, Specification specification)
        {
            // Corrections act on the same candidate one after another, so a later correction sees
            // the changes of earlier ones, and nothing is undone when all of them fail. With an
            // empty list no check runs here and the result is false.
            foreach (Correction correction in specification.Corrections)
            {
                // Modify the candidate using the correction
                correction.Modify(candidate);
                // Specification is satisfied : no need to execute remaining correction methods
                if (specification.IsSatisfiedBy(candidate))
                    return true;
            }
            // Solution not possible : keep this combination in the composition result
            foreach (CompositionError error in specification.CompositionErrors)
            {
                // These are the errors the specification holds after its latest IsSatisfiedBy,
                // describing the failure that remained.
                m_compositionErrors.Add(error);
            }
            return false;
        }

        // Adject the layout for every candidate when specified
        protected virtual bool AdaptLayout(Solution candidate)
        {
            // The three layouts run in this fixed order on the same candidate, each starting from
            // the positions the previous one left.
            new PositionNewLayout().MakeLayoutOf(candidate);
            new StretchSegmentLayout().MakeLayoutOf(candidate);
            new PositionLastLayout().MakeLayoutOf(candidate);
            // Returns true unconditionally, so in this class every candidate reaching layout is
            // added; overrides can reject a candidate by returning false.
            return true;
        }

        protected virtual void RemoveCouplings()
        {
            foreach (Solution candidate in m_candidates)
            {
                candidate.RemovePartType(PartType.Coupling);
            }
        }
        protected virtual void RemoveReducers()
        {
            foreach (Solution candidate in m_candidates)
            {
                candidate.RemovePartType(PartType.Reducer);
            }
        }


        // Modify the material
        protected virtual void ChangeMaterial()
        {
            // Change the pipematerial
            if (m_type.IsMaterial)
            {
                // The manufacturer is read from the solver's pipe system, so a material change
                // needs a SingleSolver whose PipeSystem is set.
                MaterialChanger materialChanger = new MaterialChanger(m_type.MaterialSizeTransitions, m_singleSolver.PipeSystem.Manufacturer);
                FittingChanger fittingChanger = new FittingChanger(m_singleSolver, m_type.MaterialSizeTransitions);
                // The candidates are copied out first so m_candidates can be cleared and refilled
                // while the copy is looped.
                SolutionCollection newCandidates = new SolutionCollection();
                foreach (Solution candidate in m_candidates)
                {
                    newCandidates.Add(candidate);
                }
                m_candidates.Clear();
                foreach (Solution candidate in newCandidates)
                {
                    materialChanger.ChangePipeMaterial(candidate);
                    // A candidate with any material error is dropped from the working set; only
                    // its errors remain.
                    if (materialChanger.Errors.Count == 0)
                        m_candidates.Add(candidate);
                    else
                    {
                        foreach (CompositionError error in materialChanger.Errors)
                            m_compositionErrors.Add(error);
                    }
                }
                // Change the Fittings
                foreach (Solution candidate in m_candidates)
                {
                    // Fitting changes run only on candidates that survived the material change;
                    // fitting errors are recorded but never drop a candidate.
                    fittingChanger.ChangeFittings(candidate);
                    foreach (CompositionError error in fittingChanger.Errors)
                        m_compositionErrors.Add(error);
                }
            }
        }

        /// <summary>
        /// SplitSegments
        /// </summary>
        private void SplitSegments()
        {
            // One splitter serves all candidates; its Errors are read after each candidate and
            // copied into the shared collection.
            SegmentSplitter splitter = new SegmentSplitter(m_type.Division, m_singleSolver);
            foreach (Solution candidate in m_candidates)
            {
                splitter.SplitSegments(candidate);
                foreach (CompositionError error in splitter.Errors)
                    m_compositionErrors.Add(error);
            }
        }
        /// <summary>
        /// UniteSegments
        /// </summary>
        private void UniteSegments()
        {
            SegmentUniter uniter = new SegmentUniter();
            foreach (Solution candidate in m_candidates)
            {
                uniter.UniteSegments(candidate);
                foreach (CompositionError error in uniter.Errors)
                    m_compositionErrors.Add(error);
            }
        }

        #endregion
    }
}
