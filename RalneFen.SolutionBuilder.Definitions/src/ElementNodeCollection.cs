using System.Collections.ObjectModel;
using System.Linq;

namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	public class ElementNodeCollection : Collection<ElementNode>
	// Definitions for a collection of ElemmentNodes in a ElememntGraph
	{
		// Get a node by its NodeId in this collection
		public ElementNode FindByNodeId(int nodeId)
		{
			
			foreach(ElementNode node in this)
			{
				if (node.NodeId == nodeId)
				{
					return node;
				}
			} 	
			
			return null;
		}
		
		// Get a node by its ElementId in this collection
		public ElementNode FindByElementId(int elementId)
		{
			
			// First throws InvalidOperationException when no node matches; call HasElementId
			// beforehand if absence is possible.
			return this.First<ElementNode>(item => item.ElementId == elementId);
		}
		
		// Check if RalneFen ElementId exists in this collection 
		public bool HasElementId(int elementId)
		{
			return this.Any<ElementNode>(item => item.ElementId == elementId);
		}
		
		
	}
}
