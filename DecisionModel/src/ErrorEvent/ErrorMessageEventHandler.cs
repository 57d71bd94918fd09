/*
 * Declares the handler signature for events that carry ErrorMessageEventArgs.
 */
namespace DecisionModel.ErrorEvent
{
    public delegate void ErrorMessageEventHandler(object sender, ErrorMessageEventArgs e);
}
