/*
 * Appends one tab-separated line per log call to a text file: timestamp, application name, a
 * session id fixed per instance, the entry kind and the text. Every logging method ends in Write;
 * the formatted variants call string.Format first and pass the result on. Entries below Level, and
 * every entry while LogFileName is empty, are dropped.
 */
using System;
using System.IO;

namespace Galritra.Core
{
    /// <summary>
    /// Writes log entries as lines to LogFileName; entries below Level are skipped.
    /// </summary>
    public sealed class FileLoggingEndPoint : ILoggingEndPoint
    {
        /// <summary>
        /// Static, so all instances share one lock and lines written from different threads in this
        /// process don't interleave.
        /// </summary>
        private static readonly object _lock = new object();

        public FileLoggingEndPoint(string applicationName, string logFileName, LoggingEndPointLevel level = LoggingEndPointLevel.Message)
        {
            ApplicationName = applicationName;
            LogFileName = logFileName;
            Level = level;
            // A new GUID per instance lets the lines of one end point be grouped in a shared file.
            SessionId = Guid.NewGuid().ToString();
        }

        public LoggingEndPointLevel Level { get; set; }
        public string SessionId { get; set; }
        public string ApplicationName { get; set; }
        public string LogFileName { get; set; }
        public string Connections { get; set; }

        public void EnterMethod(LoggingEndPointLevel level, string name) { Write(level, "Enter", name); }
        public void LeaveMethod(LoggingEndPointLevel level, string name) { Write(level, "Leave", name); }
        public void LogMessage(LoggingEndPointLevel level, string message) { Write(level, "Message", message); }
        public void LogMessageFormatted(LoggingEndPointLevel level, string format, params object[] args) { LogMessage(level, string.Format(format, args)); }
        /// <summary>
        /// Warnings, errors and exceptions are written at Message level, so they are dropped only
        /// when Level is set above Message.
        /// </summary>
        public void LogWarning(string message) { Write(LoggingEndPointLevel.Message, "Warning", message); }
        public void LogWarningFormatted(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public void LogError(string message) { Write(LoggingEndPointLevel.Message, "Error", message); }
        public void LogErrorFormatted(string format, params object[] args) { LogError(string.Format(format, args)); }
        public void LogException(Exception ex, string title) { Write(LoggingEndPointLevel.Message, "Exception", title + Environment.NewLine + ex); }
        public void LogExceptionFormatted(Exception ex, string format, params object[] args) { LogException(ex, string.Format(format, args)); }

        public void ChangeLoggingFileName(string name)
        {
            LogFileName = name;
        }

        private void Write(LoggingEndPointLevel level, string kind, string text)
        {
            if (level < Level || string.IsNullOrEmpty(LogFileName))
            {
                return;
            }
            lock (_lock)
            {
                // The folder is created on each write, so logging still works after it was
                // deleted; GetFullPath gives a relative name a directory.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(LogFileName)));
                // A line reads timestamp, application name, session id, kind and text, separated
                // by tabs, e.g. "2020-01-02 03:04:05.678", name, id, "Error", message.
                File.AppendAllText(LogFileName, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff}\t{1}\t{2}\t{3}\t{4}{5}", DateTime.Now, ApplicationName, SessionId, kind, text, Environment.NewLine));
            }
        }
    }
}
