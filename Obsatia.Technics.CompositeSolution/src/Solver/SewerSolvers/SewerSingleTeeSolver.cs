/*
 * Finds tee parts for sewer work. The main and branch directions are classified against +Z as
 * vertical, oblique or neither. These flags choose the default branch angle and decide whether the
 * branch dimension or the main dimension is requested. GetSilent passes the request to
 * SilentSolution with the Tee part type.
 */
using Geometry = Obsatia.Technics.Geometry;
using Catalog = Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution.Solver.SewerSolvers
{
    public class SewerSingleTeeSolver : SingleSolver
    {
        /// <summary>
        /// All flags start as false. A main or branch direction shorter than 0.01 is ignored, so
        /// the flags keep their current values.
        /// </summary>
        bool m_verticalMain;
        bool m_verticalBranch;
        bool m_obliqueBranch;
        bool m_branchDirectionSet;

        public SewerSingleTeeSolver(Geometry.Vector direction, Geometry.Vector branchDirection)
        {
            // The main direction is classified first, because the branch classification reads
            // m_verticalMain.
            SetMainDirection(direction);
            SetBranchDirection(branchDirection);
        }

        void SetMainDirection(Geometry.Vector direction)
        {
            if (direction.Length < 0.01)
            {
                return;
            }
            // A main within 45 degrees of straight up or straight down counts as vertical, for
            // example 30 or 160 degrees. A main at 90 degrees does not.
            double angle = direction.GetAngleTo(new Geometry.Vector(0.0, 0.0, 1000.0));
            if ((angle < System.Math.PI / 4.0) || (angle > 3.0 * System.Math.PI / 4.0))
            {
                m_verticalMain = true;
                m_verticalBranch = false;
            }
            else
            {
                m_verticalMain = false;
            }
        }

        public SewerSingleTeeSolver(bool verticalMain)
        {
            m_verticalMain = verticalMain;
            m_verticalBranch = false;
            m_obliqueBranch = false;
            m_branchDirectionSet = false;
        }

        public SewerSingleTeeSolver(bool verticalMain, Geometry.Vector branchDirection)
            : this(verticalMain)
        {
            SetBranchDirection(branchDirection);
        }

        void SetBranchDirection(Geometry.Vector direction)
        {
            if (direction.Length < 0.01)
            {
                m_branchDirectionSet = false;
                return;
            }
            double angle = direction.GetAngleTo(new Geometry.Vector(0.0, 0.0, 1000.0));
            // A branch counts as vertical only when it is within 45 degrees of upward and the main
            // is not vertical. Otherwise a branch under 60 degrees is oblique, for example 50
            // degrees on a vertical main. A branch pointing downward is neither.
            if ((angle < System.Math.PI / 4.0) && !m_verticalMain)
            {
                m_verticalBranch = true;
                m_obliqueBranch = false;
            }
            else
            {
                m_verticalBranch = false;
                if (angle < System.Math.PI / 3.0)
                {
                    m_obliqueBranch = true;
                }
                else
                {
                    m_obliqueBranch = false;
                }
            }
            m_branchDirectionSet = true;
        }

        public override bool GetSilent(Catalog.PartCollection parts, SolutionType type)
        {
            // In unit tests a clone of returnPart is returned and the catalog is never queried.
            if (unitTest)
            {
                parts.Add(returnPart.CloneValues());
                return true;
            }
            // Any request that is not for a tee part is refused with false.
            if (!type.IsPartType || type.PartType.Code != Catalog.PartType.Tee.Code)
            {
                return false;
            }
            Catalog.Solution.SilentSolution ss = new Catalog.Solution.SilentSolution();
            return ss.GetSilent(
                parts,
                Catalog.PartType.Tee,
                type.ConnectionMethod,
                type.ContraMethod,
                type.Dimension,
                Catalog.Solution.SplittingSort.Unknown,
                null,
                GetBranchAngleInDegree(type),
                PipeSystem,
                PartFamily,
                GetBranchDimension(type),
                type.Dimension,
                PipeMaterial,
                false,
                false,
                false,
                null);
        }

        double GetBranchAngleInDegree(SolutionType type)
        {
            // An angle of 0 means none was given. The default is 90 degrees for a vertical main
            // and 45 degrees otherwise.
            if (type.Angle == 0.0)
            {
                if (m_verticalMain)
                {
                    return 90.0;
                }
                return 45.0;
            }
            return type.Angle;
        }

        Catalog.ShapeDimension GetBranchDimension(SolutionType type)
        {
            // Only a branch direction that was set, on a horizontal main and neither vertical nor
            // oblique, uses the main dimension. Every other case uses BranchDimension.
            if (m_branchDirectionSet)
            {
                if (m_verticalMain || m_verticalBranch || m_obliqueBranch)
                {
                    return type.BranchDimension;
                }
                return type.Dimension;
            }
            return type.BranchDimension;
        }

        public bool AskBranchDimension()
        {
            // Applies the same conditions as GetBranchDimension and returns true exactly when that
            // method would return BranchDimension.
            if (m_branchDirectionSet)
            {
                if (m_verticalMain || m_verticalBranch || m_obliqueBranch)
                {
                    return true;
                }
                return false;
            }
            return true;
        }
    }
}
