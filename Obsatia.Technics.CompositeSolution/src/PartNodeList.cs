/*
 * Thin list types for graph part nodes. PartNodeList adds a copy constructor that fills a new list
 * with the same node references in the same order, and PartNodeListCollection groups such lists.
 */
using System.Collections.ObjectModel;
using DecisionModel.Resultaat;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog;
using SGraphPartNodeCollection = DecisionModel.Resultaat.GraphPartNodeCollection;
using PartNodeCollection = DecisionModel.Resultaat.PartNodeCollection;

namespace Obsatia.Technics.CompositeSolution
{
	public class PartNodeList : SGraphPartNodeCollection
	{
		public PartNodeList()
		{}

		public PartNodeList(int initialSize)
		{}

		public PartNodeList(PartNodeList original)
		{
			for (int i = 0; i < original.Count; i++)
				Items.Add(original[i]);
		}
	}

	public class PartNodeListCollection : Collection<PartNodeList>
	{
		public PartNodeListCollection()
		{
		}
	}
}
