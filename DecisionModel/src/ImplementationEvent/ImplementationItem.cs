/*
 * One subtype and node implementation pair; its codes form the collection key, and ToString joins
 * both descriptions with a space.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;

namespace DecisionModel.ImplementationEvent
{
    public class ImplementationItem
    {
        public SubType SubType;
        public NodeImplementation NodeImplementation;

        public override string ToString()
        {
            return SubType.Description + " " + NodeImplementation.Description;
        }
    }
}
