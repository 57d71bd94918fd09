/*
 * Passes an error text to subscribers of ErrorMessageEvent; with no subscriber the message is
 * dropped.
 */
namespace DecisionModel.ErrorEvent
{
    public class ErrorAsker
    {
        #region Events...

        public event ErrorMessageEventHandler ErrorMessageEvent;

        #endregion

        #region Methods...

        public void ShowMessage(string message)
        {
            // Target is also null when the last handler is a static method, so that handler is
            // skipped too.
            if ((ErrorMessageEvent == null) || (ErrorMessageEvent.Target == null))
                return;

            ErrorMessageEventArgs e = new ErrorMessageEventArgs();
            e.Message = message;
            ErrorMessageEvent(this, e);
        }

        #endregion
    }
}
