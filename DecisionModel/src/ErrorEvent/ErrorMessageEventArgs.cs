/*
 * Holds the message text that ErrorAsker.ShowMessage hands to its subscribers.
 */
namespace DecisionModel.ErrorEvent
{
    public class ErrorMessageEventArgs
    {
        public string Message;
    }
}
