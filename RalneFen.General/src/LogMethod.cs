using System;
using System.Diagnostics;
using RalneFen.Logging;

namespace RalneFen.General
{
    /// <summary>
    /// Logs the start of a method when created and its end, with the elapsed time, when disposed.
    /// </summary>
    public sealed class LogMethod : IDisposable
    {
        private readonly string _appName;
        private readonly string _methodName;
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

        public LogMethod(string appName, string methodName)
        {
            _appName = appName;
            _methodName = methodName;
            Logging.Logging.ForApp(_appName).LogText(LogEntryType.Verbose, _methodName, "start");
        }

        public void Dispose()
        {
            Logging.Logging.ForApp(_appName).LogText(LogEntryType.Verbose, _methodName, string.Format("end ({0} ms)", _stopwatch.ElapsedMilliseconds));
        }
    }
}
