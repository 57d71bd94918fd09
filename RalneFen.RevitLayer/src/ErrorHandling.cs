using Autodesk.Revit.UI;
using System;
using System.Windows;
using System.Windows.Forms;
using RalneFen.General.Resources;
using RalneFen.ExtensibleStorage;
using Galritra.Core;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Provides methods to show and log error dialogs
    /// </summary>
    public class ErrorHandling
    {
        /// <summary>
        /// Shows a default error dialog
        /// </summary>
        /// <param name="title">the dialog title</param>
        /// <param name="message">the message</param>
        /// <param name="ex">the exception</param>
        public static void ShowDefaultError(string title, string message, Exception ex)
        {
                // Passes no monitor block, so the error goes to the app log named "RalneFen".
                ShowDefaultError(title, message, ex, null, Guid.Empty);
        }

        /// <summary>
        /// Shows a default error dialog
        /// </summary>
        /// <param name="title">the dialog title</param>
        /// <param name="message">the message</param>
        /// <param name="ex">the exception</param>
        /// <param name="monitoredExecutionBlock">the performance monitor block</param>
        /// <param name="correlationId">the correlationId</param>
        public static void ShowDefaultError(string title, string message, Exception ex, IMonitoredExecutionBlock monitoredExecutionBlock, Guid correlationId)
        {
            if (string.IsNullOrEmpty(title))
            {
                // An empty title falls back to the localized "Error" resource string.
                title= RalneFenResourceManager.GetResourceString("Error");
            }

            // Literal backslash-n sequences are stripped from the title, since the dialog title is
            // shown on a single line.
            TaskDialog returnDialog = new TaskDialog(title.Replace("\\n", ""));

            returnDialog.MainInstruction = message;
            
            // Without an exception the dialog shows only the message: no icon, no log entry, no
            // clipboard copy.
            if (ex != null)
            {
                returnDialog.MainContent = ex.Message;

                // The full exception text is copied to the clipboard so the user can paste it into
                // a report.
                ErrorHandling.SetClipBoard(ex.ToString());

                if (monitoredExecutionBlock != null)
                {
                    // With a monitor block the error is logged through the global logging;
                    // otherwise it is logged to the "RalneFen" app log.
                    RalneFen.General.Global.GetLogging().AddinException(monitoredExecutionBlock, message, ex);

                    if (correlationId != Guid.Empty)
                    {
                        // The correlation id shown here is overwritten below by the exception
                        // text, so it never stays visible.
                        returnDialog.ExpandedContent = "CorrelationId: " + correlationId.ToString();
                    }
                }
                else
                {
                    Logging.Logging.ForApp("RalneFen").LogException(ex);
                }

                returnDialog.MainIcon = TaskDialogIcon.TaskDialogIconWarning;

                if (ex.InnerException != null)
                {
                    // Exception.ToString already contains the inner exception, so the inner text
                    // appears twice here.
                    returnDialog.ExpandedContent = ex.ToString() + "\n" + ex.InnerException.ToString();
                }
                else
                {
                    returnDialog.ExpandedContent = ex.ToString();
                }
            }

            returnDialog.Show();
        }

        /// <summary>
        /// Shows a default error dialog
        /// </summary>
        /// <param name="message">the message</param>
        /// <param name="ex">the exception</param>
        public static void ShowDefaultError(string message, Exception ex)
        {
            ErrorHandling.ShowDefaultError(message, ex, null, Guid.Empty);
        }

        /// <summary>
        /// Shows a default error dialog
        /// </summary>
        /// <param name="message">the message</param>
        /// <param name="ex">the exception</param>
        /// <param name="monitoredExecutionBlock">the performance monitor block</param>
        /// <param name="correlationId">the correlationId</param>
        public static void ShowDefaultError(string message, Exception ex, IMonitoredExecutionBlock monitoredExecutionBlock, Guid correlationId)
        {
            TaskDialog returnDialog = new TaskDialog(RalneFenResourceManager.GetResourceString("Error"));

            returnDialog.MainInstruction = message;
            // No null check; ex must not be null in this overload.
            returnDialog.MainContent = ex.Message;

            ErrorHandling.SetClipBoard(ex.ToString());

            if (monitoredExecutionBlock != null)
            {
                RalneFen.General.Global.GetLogging().AddinException(monitoredExecutionBlock, message, ex);

                if (correlationId != Guid.Empty)
                {
                    returnDialog.ExpandedContent = "CorrelationId: " + correlationId.ToString();
                }
            }
            else
            {
                Logging.Logging.ForApp("RalneFen").LogException(ex);
            }

            returnDialog.MainIcon = TaskDialogIcon.TaskDialogIconWarning;

            if (ex.InnerException != null)
            {
                returnDialog.ExpandedContent = ex.ToString() + "\n" + ex.InnerException.ToString();
            }
            else
            {
                returnDialog.ExpandedContent = ex.ToString();
            }

            returnDialog.Show();
        }

        /// <summary>
        /// Shows a default error dialog
        /// </summary>
        /// <param name="ex">the exception</param>
        public static void ShowDefaultError(Exception ex)
        {
            ShowDefaultError(ex, null, Guid.Empty);
        }

        /// <summary>
        /// Shows a default error dialog
        /// </summary>
        /// <param name="ex">the exception</param>
        /// <param name="monitoredExecutionBlock">the performance monitor block</param>
        public static void ShowDefaultError(Exception ex, IMonitoredExecutionBlock monitoredExecutionBlock)
        {
            ShowDefaultError(ex, monitoredExecutionBlock, Guid.Empty);
        }

        /// <summary>
        /// Shows a default error dialog
        /// </summary>
        /// <param name="ex">the exception</param>
        /// <param name="monitoredExecutionBlock">the performance monitor block</param>
        /// <param name="correlationId">the correlationId</param>
        public static void ShowDefaultError(Exception ex, IMonitoredExecutionBlock monitoredExecutionBlock, Guid correlationId)
        {
            // The whole exception text, stack trace included, becomes the dialog title.
            TaskDialog returnDialog = new TaskDialog(ex.ToString());

            returnDialog.MainInstruction = ex.Message;
            ErrorHandling.SetClipBoard(ex.ToString());

            if (monitoredExecutionBlock != null)
            {
                RalneFen.General.Global.GetLogging().AddinException(monitoredExecutionBlock, ex.Message, ex);

                if(correlationId != Guid.Empty)
                {
                    returnDialog.ExpandedContent = "CorrelationId: " + correlationId.ToString();
                }
            }
            else
            {
                Logging.Logging.ForApp("RalneFen").LogException(ex);
            }

            returnDialog.MainIcon = TaskDialogIcon.TaskDialogIconWarning;
            // The message is removed from the expanded text because it already stands as the main
            // instruction; the correlation id set above is replaced.
            returnDialog.ExpandedContent = ex.ToString().Replace(ex.Message, "");

            if (ex.InnerException != null)
            {
                returnDialog.ExpandedContent += "\n" + ex.InnerException.ToString();
            }

            returnDialog.Show();
        }

        /// <summary>
        /// Shows a default error dialog
        /// </summary>
        /// <param name="errormessage">the error meassage</param>
        public static void ShowDefaultError(string errormessage)
        {
            ShowDefaultError(errormessage, null, Guid.Empty);
        }

        /// <summary>
        /// Shows a default error dialog
        /// </summary>
        /// <param name="errormessage">the error meassage</param>
        /// <param name="monitoredExecutionBlock">the performance monitor block</param>
        /// <param name="correlationId">the correlationId</param>
        public static void ShowDefaultError(string errormessage, IMonitoredExecutionBlock monitoredExecutionBlock, Guid correlationId)
        {
            // Unlike the overloads taking an exception, this one loads the title in the configured
            // language.
            TaskDialog returnDialog = new TaskDialog(RalneFenResourceManager.GetResourceString("Error", RalneFen.General.Global.Language));

            returnDialog.MainInstruction = errormessage;

            // The plain message is copied, since there is no exception text here.
            ErrorHandling.SetClipBoard(errormessage);

            if (monitoredExecutionBlock != null)
            {
                // Passes a null exception, so the logger receives only the message.
                RalneFen.General.Global.GetLogging().AddinException(monitoredExecutionBlock, errormessage, null);

                if (correlationId != Guid.Empty)
                {
                    returnDialog.ExpandedContent = "CorrelationId: " + correlationId.ToString();
                }
            }
            else
            {
                Logging.Logging.ForApp("RalneFen").LogText(Logging.LogEntryType.Error, "Show Default Error", errormessage);
            }

            returnDialog.MainIcon = TaskDialogIcon.TaskDialogIconWarning;
            returnDialog.Show();
        }

        /// <summary>
        /// Shows an error dialog that asks whether to continue
        /// </summary>
        /// <param name="errormessage">the error meassage</param>
        public static TaskDialogResult ShowErrorAskContinue(string errormessage)
        {
            return ShowErrorAskContinue(errormessage, null, Guid.Empty);
        }

        /// <summary>
        /// Shows an error dialog that asks whether to continue
        /// </summary>
        /// <param name="errormessage">the error meassage</param>
        /// <param name="monitoredExecutionBlock">the performance monitor block</param>
        /// <param name="correlationId">the correlationId</param>
        public static TaskDialogResult ShowErrorAskContinue(string errormessage, IMonitoredExecutionBlock monitoredExecutionBlock, Guid correlationId)
        {
            TaskDialog returnDialog = new TaskDialog(RalneFenResourceManager.GetResourceString("Error", RalneFen.General.Global.Language));

            // The localized question about continuing is added below the message, after a blank
            // line.
            returnDialog.MainInstruction = errormessage + "\n\n" + RalneFenResourceManager.GetResourceString("MessageContinueAnyway");

            ErrorHandling.SetClipBoard(errormessage);

            if (monitoredExecutionBlock != null)
            {
                RalneFen.General.Global.GetLogging().AddinException(monitoredExecutionBlock, errormessage, null);

                if (correlationId != Guid.Empty)
                {
                    returnDialog.ExpandedContent = "CorrelationId: " + correlationId.ToString();
                }
            }
            else
            {
                Logging.Logging.ForApp("RalneFen").LogText(Logging.LogEntryType.Error, "Show Error with Continue option", errormessage);
            }

            returnDialog.MainIcon = TaskDialogIcon.TaskDialogIconWarning;
            returnDialog.CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;
            // No is the default, so pressing Enter does not continue after an error.
            returnDialog.DefaultButton = TaskDialogResult.No;
            // Returns Yes or No, or Cancel if the dialog is closed.
            return returnDialog.Show();
        }

        /// <summary>
        /// Copies the given string to the clipboard
        /// </summary>
        /// <param name="text">string to copy</param>
        private static void SetClipBoard(string text)
        {
            // This is the WPF clipboard; it needs an STA thread, and it can throw if another
            // process holds the clipboard.
            System.Windows.Forms.Clipboard.SetText(text);
        }
    }
}
