/*
 * Holds an error message that can write itself to the Windows event log as an Error entry or show
 * itself in a message box. Both outputs use the same text from GetDescription. Both do nothing
 * when the message is empty. The event source and log name come from TechnicsEventLogInstaller's
 * static properties.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using System.Configuration.Install;

namespace Obsatia.Technics.Exceptions
{
    public class LException : System.ApplicationException
    {
        /// <summary>
        /// Copied when the exception is created, so a later change to
        /// TechnicsEventLogInstaller.Source does not affect exceptions that already exist.
        /// </summary>
        string m_source = TechnicsEventLogInstaller.Source;
        string m_logName = TechnicsEventLogInstaller.LogName;
        public LException()
        {
        }
        public LException(string message)
            : base(message)
        {
        }

        protected LException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
            base(info, context) { }

        public LException(string message, System.Exception innerException) : base(message, innerException) { }

        public bool WriteToEventLog()
        {
            // An empty message counts as success: nothing is written and true is returned.
            if (this.Message == "")
                return true;

            EventLog myLog = new EventLog();
            try
            {
                // Any failure here, such as missing rights to create the source, is caught below
                // and reported as false rather than thrown.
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
            if (this.Message == "")
                return;

            MessageBox.Show(GetDescription(), m_source, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        string GetDescription()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(Resource.Message + ": " + this.Message + "\n");
            System.Exception inner = this.InnerException;
            // The inner message is added only when it differs, so a wrapper that reuses its inner
            // exception's text shows that text once: "<Resource.Message>: X\n".
            if (inner != null && inner.Message != this.Message)
            {
                builder.Append(inner.Message + "\n");
            }
            return builder.ToString();
        }

    }
}
