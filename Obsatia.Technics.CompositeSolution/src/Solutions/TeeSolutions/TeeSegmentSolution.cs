using Obsatia.Technics.Catalog;

using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution.Solutions.TeeSolutions
{
    /// <summary>
    /// Holds (part of) a solution for a tee: the main run from StartNode to EndNode and the branch
    /// node that the tee serves. Written for BranchSegmentSolution, which takes over the sizes and
    /// the branch of a tee solution; only the members it reads are here.
    /// </summary>
    public class TeeSegmentSolution : PathSolution
    {
        public ShapeDimension InputDimension { get { return m_inputDimension; } }
        public ShapeDimension OutputDimension { get { return m_outputDimension; } }
        public ShapeDimension BranchDimension { get { return m_branchDimension; } }
        public GraphPartNode BranchNode { get { return m_branchNode; } }
        public int BranchPort { get { return m_branchPort; } }

        private ShapeDimension m_inputDimension;
        private ShapeDimension m_outputDimension;
        private ShapeDimension m_branchDimension;
        private GraphPartNode m_branchNode;
        private int m_branchPort;

        public TeeSegmentSolution(PartNode branchNode, int endBranchPort, PartNode endNode, int endPort)
            : this(branchNode, endBranchPort, 0, null, endNode, endPort)
        {
        }

        /// <summary>
        /// As in BranchSegmentSolution: without a start node the end node is both start and end.
        /// </summary>
        public TeeSegmentSolution(PartNode branchNode, int endBranchPort, int startPort, PartNode startNode, PartNode endNode, int endPort)
        {
            EndNode = Insert(endNode);
            EndPort = endPort;
            StartNode = startNode == null ? EndNode : Insert(startNode);
            StartPort = startNode == null ? (endPort == 2 ? 1 : 2) : startPort;
            m_branchNode = Insert(branchNode);
            m_branchPort = endBranchPort;

            m_inputDimension = StartNode.Value.Part.GetConnector(StartPort).Dimension;
            m_outputDimension = EndNode.Value.Part.GetConnector(EndPort).Dimension;
            m_branchDimension = m_branchNode.Value.Part.GetConnector(m_branchPort).Dimension;
        }
    }
}
