/*
 * A tee segment for sewers that inserts the given path nodes, keeps insertion order and the total
 * angle unchanged, and picks tee angle and branch dimension from the geometry. A branch from a
 * near-vertical end port gets a 90-degree tee and the branch dimension. Otherwise the tee is 45
 * degrees, and the dimension depends on how far the branch direction lies from straight down.
 */
using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.CompositeSolution.Solutions.TeeSolutions;
using Geo = Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Solutions.SewerSolutions
{
    public class SewerTeeSegmentSolution : TeeSegmentSolution
    {
        /// <summary>
        /// The nodes passed in at construction, or a copy of them for a copied instance; null when
        /// none were given.
        /// </summary>
        private PartNodeCollection m_pathNodes;

        public SewerTeeSegmentSolution(
            PartNode branchNode,
            int endBranchPort,
            PartNode endNode,
            int endPort)
            : base(branchNode, endBranchPort, endNode, endPort)
        {
        }

        public SewerTeeSegmentSolution(
            PartNode branchNode,
            int endBranchPort,
            PartNode endNode,
            int endPort,
            PartNodeCollection pathNodes)
            : base(branchNode, endBranchPort, endNode, endPort)
        {
            InitPathNodes(pathNodes);
        }

        public SewerTeeSegmentSolution(
            PartNode branchNode,
            int endBranchPort,
            int startPort,
            PartNode startNode,
            PartNode endNode,
            int endPort,
            PartNodeCollection pathNodes)
            : base(branchNode, endBranchPort, startPort, startNode, endNode, endPort)
        {
            InitPathNodes(pathNodes);
        }

        /// <summary>
        /// Each node is inserted in collection order; a null collection stores null and inserts
        /// nothing.
        /// </summary>
        protected void InitPathNodes(PartNodeCollection pathNodes)
        {
            m_pathNodes = pathNodes;

            if (pathNodes != null)
            {
                foreach (PartNode node in pathNodes)
                {
                    Insert(node);
                }
            }
        }

        public SewerTeeSegmentSolution(PathSolution other)
            : base(other)
        {
            // Path nodes are copied only from another sewer tee segment, and only if it has any;
            // other sources leave them null.
            SewerTeeSegmentSolution sewerOther = other as SewerTeeSegmentSolution;

            if (sewerOther != null)
            {
                m_pathNodes = sewerOther.PathNodes != null ? sewerOther.PathNodes.CloneValues() : null;
                return;
            }

            m_pathNodes = null;
        }

        public PartNodeCollection PathNodes
        {
            get
            {
                return m_pathNodes;
            }
        }

        /// <summary>
        /// Returns the flag it is given, unchanged.
        /// </summary>
        protected override bool InsertForward(bool forward)
        {
            return forward;
        }

        /// <summary>
        /// Returns the total angle unchanged.
        /// </summary>
        protected override double ReduceTotalAngle(double totalAngle)
        {
            return totalAngle;
        }

        /// <summary>
        /// 90 degrees when the end port is a standpipe, otherwise 45.
        /// </summary>
        public override double ComputeTeeAngle()
        {
            if (BranchFromStandPipe())
            {
                return 90.0;
            }

            return 45.0;
        }

        private bool BranchFromStandPipe()
        {
            return IsStandPipe(EndNode.Value.GetDirection(EndPort));
        }

        private bool IsStandPipe(Geo.Vector direction)
        {
            Geo.Vector up = new Geo.Vector(0.0, 0.0, 1.0);
            // Angle to straight up in degrees; below 45 or above 135 means the direction is within
            // 45 degrees of vertical, up or down.
            double angle = direction.GetAngleTo(up) * 180.0 / System.Math.PI;

            return angle < 45.0 || angle > 135.0;
        }

        /// <summary>
        /// Away from a standpipe, a branch more than 60 degrees from straight down uses the input
        /// dimension.
        /// </summary>
        public override ShapeDimension GetTeeBranchDimension()
        {
            if (BranchFromStandPipe())
            {
                return BranchDimension;
            }

            if (GetBranchAngleToMinZ() > 60.0)
            {
                return InputDimension;
            }

            return BranchDimension;
        }

        /// <summary>
        /// Rounded to one decimal, so a horizontal branch gives 90.0 and a branch pointing straight
        /// down gives 0.0.
        /// </summary>
        public double GetBranchAngleToMinZ()
        {
            return System.Math.Round(
                GetBranchDirection().GetAngleTo(new Geo.Vector(0.0, 0.0, -1.0)) * 180.0 / System.Math.PI,
                1);
        }

        /// <summary>
        /// True for branches within 60 degrees of straight down, the same limit
        /// GetTeeBranchDimension uses.
        /// </summary>
        public bool ReducerIsCircleSymmetric()
        {
            if (GetBranchAngleToMinZ() > 60.0)
            {
                return false;
            }

            return true;
        }
    }
}
