/*
 * Declares the handler signature for events that carry ImplementationEventArgs.
 */
namespace DecisionModel.ImplementationEvent
{
    public delegate void ImplementationEventHandler(object sender, ImplementationEventArgs e);
}
