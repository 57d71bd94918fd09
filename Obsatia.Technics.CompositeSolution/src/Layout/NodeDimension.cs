/*
 * Pairs a graph node with the shape dimension that goes with it.
 */
using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution.Layout
{
    internal struct NodeDimension
    {
        public GraphPartNode Node;
        public ShapeDimension Dimension;
    }
}
