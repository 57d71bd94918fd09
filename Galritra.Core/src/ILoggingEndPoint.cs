/*
 * Logging sink contract: session, application, log file and connection settings, plus methods for
 * method entry and exit, messages, warnings, errors and exceptions, each with a format-string
 * variant taking params arguments. Only method entry, exit and plain messages carry a level.
 */
using System;

namespace Galritra.Core
{
    /// <summary>
    /// Levels carry explicit values, from Debug at 0 up to Message at 2.
    /// </summary>
    public enum LoggingEndPointLevel
    {
        Debug = 0,
        Verbose = 1,
        Message = 2
    }

    public interface ILoggingEndPoint
    {
        string SessionId { get; set; }
        string ApplicationName { get; set; }
        string LogFileName { get; set; }
        string Connections { get; set; }
        // message and method
        void EnterMethod(LoggingEndPointLevel level, string name);
        void LeaveMethod(LoggingEndPointLevel level, string name);
        void LogMessage(LoggingEndPointLevel level, string message);
        void LogMessageFormatted(LoggingEndPointLevel level, string format, params object[] args);
        // warning
        void LogWarning(string message);
        void LogWarningFormatted(string format, params object[] args);
        //error
        void LogError(string message);
        void LogErrorFormatted(string format, params object[] args);
        // exception
        void LogException(Exception ex, string title);
        void LogExceptionFormatted(Exception ex, string format, params object[] args);

        void ChangeLoggingFileName(string name);
    }
}
