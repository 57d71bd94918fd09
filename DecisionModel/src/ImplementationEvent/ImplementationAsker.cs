/*
 * Raises ImplementationEvent so a subscriber can pick one subtype and node implementation from an
 * ImplementationCollection, then returns that pick as an ImplementationResult.
 */
using Obsatia.Technics.Catalog;

namespace DecisionModel.ImplementationEvent
{
    public class ImplementationAsker
    {
        #region Events...

        public event ImplementationEventHandler ImplementationEvent;

        #endregion

        #region Methods...

        public ImplementationResult AskImplementation(ImplementationCollection implementations)
        {
            // With no subscriber there is no choice.
            if ((ImplementationEvent == null) || (ImplementationEvent.Target == null))
                return null;

            ImplementationEventArgs args = new ImplementationEventArgs();
            args.Implementations = implementations;
            ImplementationEvent(this, args);

            // Null is returned when the handler cancels or leaves either choice unset, so a caller
            // needs only one null check.
            if (args.Cancelled)
                return null;
            if (args.SubType == null)
                return null;
            if (args.NodeImplementation == null)
                return null;

            ImplementationResult result = new ImplementationResult();
            result.SubType = args.SubType;
            result.NodeImplementation = args.NodeImplementation;

            return result;
        }

        #endregion
    }
}
