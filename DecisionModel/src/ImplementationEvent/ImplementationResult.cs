/*
 * The subtype and node implementation chosen by the ImplementationEvent handler.
 */
using Obsatia.Technics.Catalog;

namespace DecisionModel.ImplementationEvent
{
    public class ImplementationResult
    {
        public SubType SubType;
        public NodeImplementation NodeImplementation;
    }
}
