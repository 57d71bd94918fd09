/*
 * ImplementationAsker fills Implementations; the handler sets SubType and NodeImplementation, or
 * Cancelled to decline.
 */
using Obsatia.Technics.Catalog;

namespace DecisionModel.ImplementationEvent
{
    public class ImplementationEventArgs
    {
        public ImplementationCollection Implementations;
        public SubType SubType;
        public NodeImplementation NodeImplementation;
        public bool Cancelled;
    }
}
