/*
 * Adapts the elbow path solver to sewer parts. In part-type mode it sets a placeholder sewer turn
 * and lets the base class build candidates. It then appends a Collection-flagged copy of each
 * candidate that has a 90-degree elbow qualifying for two 45s with a pipe. For every candidate,
 * each 90-degree elbow gets a part that suits its turn. Elbows that become two-45 parts are then
 * split with ElbowReplacer. Pipe-variant elbows are first shifted by SlopeShifter and then split
 * with a segment between them. Candidates for which no suitable part is found are dropped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Obsatia.Technics.CompositeSolution.Solutions;
using Geometry = Obsatia.Technics.Geometry;
using Catalog = Obsatia.Technics.Catalog;
using Res = DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution.Solver.SewerSolvers
{
    public class SewerElbowPathSolver : Planner.ElbowPathSolver
    {
        PathSolution m_candidate;
        Layout.Elbow.PositionElbowLayout m_elbowPositioner = new Layout.Elbow.PositionElbowLayout();
        Res.GraphPartNodeCollection m_2x45Nodes = new Res.GraphPartNodeCollection();
        Res.GraphPartNodeCollection m_2x45AndPipeNodes = new Res.GraphPartNodeCollection();
        SlopeShifter m_slopeShifter = new SlopeShifter();

        public SewerElbowPathSolver()
        {
            // Minimum-length checks are disabled before layout and slope adaptation is enabled for
            // this solver.
            CheckMinimumLengthBeforeLayout = false;
            AdaptSlope = true;
        }

        protected override void AddCandidates()
        {
            if (this.SolutionType.IsPartType)
            {
                // A fixed turn from +X to +Y is set before the base candidates are generated.
                Catalog.SewerTurn s = new Catalog.SewerTurn();
                s.SetFromDirection(1.0, 0.0, 0.0);
                s.SetToDirection(0.0, 1.0, 0.0);
                this.SolutionType.SewerTurn = s;
            }
            base.AddCandidates();
            if (this.SolutionType.IsPartType)
            {
                // The stand-pipe copies are built into a separate collection first, because adding
                // to Candidates while enumerating it would throw.
                foreach (var standPipeSolution in GetStandPipeSolutions())
                {
                    Candidates.Add(standPipeSolution);
                }

                // Failed candidates are collected and removed after the loop for the same reason.
                Collection<PathSolution> toRemove = new Collection<PathSolution>();
                foreach (PathSolution candidate in Candidates)
                {
                    // m_candidate is shared state read by Replace2x45, Position2x45 and
                    // Position2x45AndPipe, so it must be set before they run.
                    m_candidate = candidate;
                    if (Replace2x45())
                    {
                        // Plain two-45 nodes are split first. Pipe-variant nodes are shifted for
                        // slope and only then split.
                        Position2x45();
                        AddSlopeShift2x45AndPipe();
                        Position2x45AndPipe();
                    }
                    else
                    {
                        toRemove.Add(candidate);
                    }
                }

                foreach (PathSolution tr in toRemove)
                {
                    Candidates.Remove(tr);
                }
            }
        }

        /// <summary>
        /// Returns a copy of all Candidates with StandPipeSolutions
        /// </summary>
        Collection<PathSolution> GetStandPipeSolutions()
        {
            Collection < PathSolution > newCandidates = new Collection<PathSolution>();
            foreach (Solution solution in Candidates)
            {
                var standPipeSolution = GetStandPipeSolution((PathSolution)solution);
                if (standPipeSolution != null)
                {
                    newCandidates.Add(standPipeSolution);
                }
            }
            return newCandidates;
        }

        static PathSolution GetStandPipeSolution(PathSolution candidate)
        {
            // A candidate yields at most one copy, made at its first qualifying 90-degree elbow.
            // Without such an elbow it yields null.
            foreach (Res.GraphPartNode ngraph in candidate)
            {
                var partnode = ngraph.Value;
                if (IsElbow90(partnode))
                {
                    var sewerTurn = GetSewerTurn(partnode);
                    if (sewerTurn.Angle90IsTwo45ElbowsAndPipe())
                    {
                        return new PathSolution(candidate){
                            ElbowOption = Solver.Planner.ElbowOption.Collection,                            
                        };
                    }
                }
            }
            return null;
        }

        static bool IsElbow90(Res.PartNode partNode)
        {
            if (partNode.IsSegment)
            {
                return false;
            }
            var part = partNode.Part;
            if (part.Type.Code != "B") // Elbow
            {
                return false;
            }
            // The angle must equal 90.0 exactly.
            if (part.Angle != 90.0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each 90-degree elbow falls into one of three cases. In a Collection-flagged candidate
        /// where the turn allows two 45s with a pipe, it gets a two-45 part for the pipe variant.
        /// Where the turn allows plain two 45s, it keeps or gets a two-45 part. Otherwise an
        /// existing two-45 part is turned back into a single 90. The first failed lookup returns
        /// false, and elbows already changed earlier in the loop keep their new parts.
        /// </summary>
        bool Replace2x45()
        {
            m_2x45Nodes.Clear();
            m_2x45AndPipeNodes.Clear();
            foreach (Res.GraphPartNode ngraph in m_candidate)
            {
                var partnode = ngraph.Value;
                if (IsElbow90(partnode))
                {
                    var st = GetSewerTurn(partnode);
                    if (m_candidate.ElbowOption == Solver.Planner.ElbowOption.Collection && st.Angle90IsTwo45ElbowsAndPipe())
                    {
                        var elbow90 = GetTwo45DegreeElbows(st);
                        if (elbow90 == null)
                        {
                            return false;
                        }
                        else
                        {
                            partnode.Part = elbow90;
                            m_2x45AndPipeNodes.Add(ngraph);
                        }
                    }
                    else if(st.Angle90IsTwo45Elbows())
                    {
                        if (partnode.Part is Catalog.Two45DegreeElbows)
                        {
                            m_2x45Nodes.Add(ngraph);
                        }
                        else
                        {
                            var elbow90 = GetTwo45DegreeElbows(st);
                            if (elbow90 == null)
                            {
                                return false;
                            }
                            else
                            {
                                partnode.Part = elbow90;
                                m_2x45Nodes.Add(ngraph);
                            }
                        }                            
                    }
                    else if (partnode.Part is Catalog.Two45DegreeElbows)
                    {
                        var elbow90 = GetOne90DegreeElbow();
                        if (elbow90==null)
                        {
                            return false;
                        }
                        else
                        {
                            partnode.Part = elbow90;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes a fixed turn from +X to -Z without a collection pipe, and an angle of 90, into
        /// the shared SolutionType. It then accepts the solver's first result only if that result
        /// is not a two-45 part.
        /// </summary>
        Catalog.Part GetOne90DegreeElbow()
        {
            Catalog.SewerTurn st = new Catalog.SewerTurn();
            st.SetFromCollectionPipe(false);
            st.SetFromDirection(1.0, 0.0, 0.0);
            st.SetToDirection(0.0, 0.0, -1.0);
            this.SolutionType.SewerTurn = st;
            this.SolutionType.Angle = 90.0;

            Catalog.PartCollection oneElbow = new Catalog.PartCollection();
            this.SingleSolver.GetSilent(oneElbow, this.SolutionType);
            if (oneElbow.Count == 0)
            {
                return null;
            }
            if (oneElbow[0] is Catalog.Two45DegreeElbows)
            {
                return null;
            }
            return oneElbow[0];
        }

        static Catalog.SewerTurn GetSewerTurn(Res.PartNode partNode)
        {
            // Only the first two connectors are used. They define the turn's from and to sides.
            IList<Catalog.Connector> cons = partNode.Part.Connectors;
            var con0 = cons[0];
            var con1 = cons[1];
            return GetSewerTurn(partNode, con0, con1);
        }

        static Catalog.SewerTurn GetSewerTurn(Res.PartNode partNode, Catalog.Connector fromConnector, Catalog.Connector toConnector)
        {
            Catalog.SewerTurn st = new Catalog.SewerTurn();
            // The from direction is the reverse of the first connector's direction, while the to
            // direction is taken as is from the second.
            st.SetFromDirection(partNode.GetDirection(fromConnector).MultiplyBy(-1.0));
            st.SetToDirection(partNode.GetDirection(toConnector));
            st.SetFromCollectionPipe(true);
            st.SetToCollectionPipe(true);
            return st;
        }

        Catalog.Part GetTwo45DegreeElbows(Catalog.SewerTurn sewerTurn)
        {
            // This also overwrites the shared SolutionType. Only a first result of type
            // Two45DegreeElbows is accepted, and anything else gives null.
            this.SolutionType.SewerTurn = sewerTurn;
            this.SolutionType.Angle = 90.0;

            Catalog.PartCollection es = new Catalog.PartCollection();
            this.SingleSolver.GetSilent(es, this.SolutionType);
            if (es.Count == 0)
            {
                return null;
            }
            if(es[0] is Catalog.Two45DegreeElbows)
            {
                return es[0];
            }
            return null;
        }

        void Position2x45()
        {
            // One replacer, given this solver's Slope, handles all plain two-45 nodes of the
            // candidate.
            ElbowReplacer er = new ElbowReplacer(m_candidate);
            er.Slope = Slope;
            foreach (Res.GraphPartNode gnode in m_2x45Nodes)
            {
                er.ReplaceOneElbowByTwoElbows(gnode);
            }
        }

        void AddSlopeShift2x45AndPipe()
        {
            m_slopeShifter.Slope = Slope;
            foreach (Res.GraphPartNode gnode in m_2x45AndPipeNodes)
            {
                m_slopeShifter.ShiftElbow(gnode);
            }
        }

        void Position2x45AndPipe()
        {
            ElbowReplacer er = new ElbowReplacer(m_candidate);

            foreach (Res.GraphPartNode gnode in m_2x45AndPipeNodes)
            {
                // Each pipe-variant elbow gets its own new segment node, which is inserted between
                // its two elbows.
                var sfm = GetNewSegmentPartNode();
                er.ReplaceOneElbowByTwoElbowsAndPipe(gnode, sfm);
            }
        }
    }
}
