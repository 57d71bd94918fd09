/*
 * Builds an exception whose message is suffixed with the source name, a version and optionally an
 * AutoCAD version. The exception can log itself to the event log, show a plain message box, or
 * show a SQL Server ExceptionMessageBox. The message-taking constructors pass their text through
 * Init first. GetDescription builds the single-line text used for logging and the plain box,
 * including a stack trace.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using System.Configuration.Install;
using Microsoft.SqlServer.MessageBox;

namespace Obsatia.Technics.Exceptions
{

    public class TechnicsException : System.ApplicationException
    {
        string m_source = TechnicsEventLogInstaller.Source;
        string m_logName = TechnicsEventLogInstaller.LogName;
        public TechnicsException()
        {
        }

        static string Init(string message, string autocadVersion)
        {
            string version_and_source = TechnicsEventLogInstaller.Source + " " + Getversion();
            if (autocadVersion != null)
                version_and_source += ", " + Resource.Autocad + " " + autocadVersion;

            if (message != null && message != "")
                return message + "  " + version_and_source;
            return version_and_source;
        }

        public TechnicsException(string message)
            : base(Init(message, null))
        {
        }
        
        /// <summary>
        /// Deserialization bypasses Init, so the stored message is kept without another suffix.
        /// </summary>
        protected TechnicsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public TechnicsException(string message, System.Exception innerException)
            : base(Init(message, null), innerException)
        {
        }
        public TechnicsException(string message, System.Exception innerException, string autocadVersion)
            : base(Init(message, autocadVersion), innerException)
        {
        }

        /// <summary>
        /// An explicitly set Version wins. Otherwise the version of the assembly containing this
        /// code is used.
        /// </summary>
        static string Getversion()
        {
            if (!string.IsNullOrEmpty(TechnicsEventLogInstaller.Version))
                return TechnicsEventLogInstaller.Version;
            else
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

        }

        /// <summary>
        /// Errors while creating the source or writing the entry give false instead of an
        /// exception.
        /// </summary>
        public bool WriteToEventLog()
        {
            EventLog myLog = new EventLog();
            try
            {
                if (!EventLog.SourceExists(m_source))
                {
                    EventLog.CreateEventSource(m_source, m_logName);
                }
                myLog.Source = m_source;
                string desc = GetDescription();
                myLog.WriteEntry(desc, EventLogEntryType.Error);
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        public void Show()
        {
            MessageBox.Show(GetDescription(), m_source, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        public void ShowExceptionMessageBox(IWin32Window owner)
        {
            // With Custom buttons, SetButtonText below supplies the only button, labelled
            // Resource.Close.
            ExceptionMessageBoxButtons buttons = ExceptionMessageBoxButtons.Custom;
            ExceptionMessageBoxSymbol symbol = ExceptionMessageBoxSymbol.Error;
            ExceptionMessageBoxDefaultButton defaultButton = ExceptionMessageBoxDefaultButton.Button1;
            ExceptionMessageBoxOptions options = ExceptionMessageBoxOptions.None;

            // The exception itself is handed to the box, which shows its message and any inner
            // exceptions.
            ExceptionMessageBox box = new ExceptionMessageBox(this, buttons, symbol, defaultButton, options);
            box.Caption = Resource.Error;
            box.SetButtonText(Resource.Close);
            box.Show(owner);

        }
    
        public void ShowExceptionMessageBox()
        {
            // MainWindowHandle is IntPtr.Zero when the process has no main window, so the box then
            // has no real owner.
            MainWindow win = new MainWindow();
            ShowExceptionMessageBox(win);
        }
    
        string GetDescription()
        {
            StringBuilder builder = new StringBuilder();
            // Parts are separated by three spaces instead of line breaks, keeping the description
            // on one line.
            builder.Append(Resource.Message + ": " + this.Message + "   ");
            System.Exception inner = this.InnerException;
            if (inner != null && inner.Message != this.Message)
            {
                builder.Append(inner.Message + "   ");
            }
            builder.Append("StackTrace: ");
            // The inner exception's stack trace is preferred because it points to the original
            // failure. This exception's own trace is empty if it was never thrown.
            if (inner != null)
            {
                builder.Append(inner.StackTrace + "   ");
            }
            else
            {
                builder.Append(this.StackTrace + "   ");
            }
            return builder.ToString();
        }

    }
}
