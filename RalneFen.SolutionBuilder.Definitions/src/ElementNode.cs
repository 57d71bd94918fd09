/*
 * Describes one node of an element graph: its ids, a 4x4 transform, its connectors, and references
 * for part, lightweight part, segment and general node data, all null until assigned. The flags
 * record existence and whether the transform or part was set, changed or reversed.
 */
using RalneFen.Definitions;

namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	public class ElementNode
	// Definitions for a element node in a ElementGraph
	{
		public int 							ElementId;
		/// <summary>
		/// Starts at -1 until set; FindByNodeId in the node collection matches on this value.
		/// </summary>
		public int 							NodeId = -1;
		public double[,] 					Transform = new double[4,4];
		public ElementPartNode				ElementPartNode;
		public ElementLWPartNode 			ElementLWPartNode;
		public ElementSegmentNode			ElementSegmentNode;
		public ElementGeneralNode			ElementGeneralNode;
		public bool							Existing;
        public bool							TransformSet;
        public bool							TransformChanged;
        public bool							PartChanged;
       	public bool 						PartReversed;
       	public ElementConnectorCollection	ElementConnectors = new ElementConnectorCollection();
        public int							FamilyContainerId = -1;

    }
}
