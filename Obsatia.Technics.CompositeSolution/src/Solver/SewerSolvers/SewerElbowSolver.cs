/*
 * Sets a sewer turn from the skeleton's start and end directions and lets the base elbow solver
 * build candidates. It then splits every two-45 elbow node in each candidate into two elbow nodes
 * with ElbowReplacer. It also supplies the turn angle in degrees, measured after RemoveSlope has
 * been applied to both end directions.
 */
using Obsatia.Technics.CompositeSolution.Solutions;
using Geometry = Obsatia.Technics.Geometry;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog;

using Math = System.Math;
using Res = DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution.Solver.SewerSolvers
{
    public class SewerElbowSolver : Planner.ElbowSolver
    {
        Solution m_candidate;

        protected override void AddCandidates()
        {
            SetSewerTurn();
            base.AddCandidates();
            foreach (Solution candidate in Candidates)
            {
                Replace2x45(candidate);
            }
        }

        protected override double GetDegreeAngle()
        {
            Geometry.Orthogonizer orth = new Geometry.Orthogonizer();
            Geometry.Vector startDir = Skeleton.StartNode.Value.GetDirection(Skeleton.StartPort);
            // The start direction is reversed before the angle is measured. SetSewerTurn does not
            // reverse it.
            startDir = startDir.MultiplyBy(-1.0);
            startDir = orth.RemoveSlope(startDir);
            Geometry.Vector endDir = Skeleton.EndNode.Value.GetDirection(Skeleton.EndPort);
            endDir = orth.RemoveSlope(endDir);
            // The angle is converted to degrees and rounded to one decimal. Angles above 91 are
            // folded, for example 135 becomes 45, while 90.5 stays as it is.
            double degreeAngle = Math.Round(endDir.GetAngleTo(startDir) * 180.0 / Math.PI, 1);
            if (degreeAngle > 91.0)
            {
                degreeAngle = 180.0 - degreeAngle;
            }
            return degreeAngle;
        }

        void SetSewerTurn()
        {
            Catalog.SewerTurn t = new Catalog.SewerTurn();
            t.SetFromDirection(Skeleton.StartNode.Value.GetDirection(Skeleton.StartPort));
            t.SetToDirection(Skeleton.EndNode.Value.GetDirection(Skeleton.EndPort));
            this.SolutionType.SewerTurn = t;
        }

        void Replace2x45(Solution candidate)
        {
            m_candidate = candidate;
            // The nodes are gathered before any replacement, because replacing adds new nodes to
            // the graph being enumerated.
            var m_2x45Nodes = new Res.GraphPartNodeCollection();
            foreach (Res.GraphPartNode ngraph in candidate)
            {
                Res.PartNode partnode = ngraph.Value;
                if (!partnode.IsSegment && partnode.Part is Catalog.Two45DegreeElbows)
                {
                    m_2x45Nodes.Add(ngraph);
                }
            }
            Replace2x45(m_2x45Nodes);
        }

        void Replace2x45(Res.GraphPartNodeCollection gnodes)
        {
            ElbowReplacer er = new ElbowReplacer(m_candidate);

            foreach (Res.GraphPartNode gnode in gnodes)
            {
                er.ReplaceOneElbowByTwoElbows(gnode);
            }
        }
    }
}
