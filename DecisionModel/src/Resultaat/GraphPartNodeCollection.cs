/*
 * Ordered list of graph nodes, which Graph extends with edge handling.
 */
using System.Collections.ObjectModel;

using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Resultaat
{
    public class GraphPartNodeCollection : Collection<GraphPartNode>
    {
    }
}
