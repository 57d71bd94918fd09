/*
 * Declares the handler signature for events that carry PipeSystemEventArgs.
 */
namespace DecisionModel.PipeSystemEvent
{
    public delegate void PipeSystemEventHandler(object sender, PipeSystemEventArgs e);
}
