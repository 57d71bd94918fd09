using System;
using System.Diagnostics;

namespace Galritra.Core
{
    /// <summary>
    /// Writes an enter entry when constructed and a matching leave entry on Dispose, so a using
    /// block brackets the work in the log.
    /// </summary>
    internal sealed class MonitoredExecutionBlock : IMonitoredExecutionBlock
    {
        private readonly IGalritraExecutionContext _executionContext;
        private readonly ILoggingEndPoint _loggingEndPoint;
        private readonly string _description;

        /// <summary>
        /// Stays null until WithTiming is called. Calling WithTiming again restarts the
        /// measurement.
        /// </summary>
        private Stopwatch _stopwatch;
        private LoggingEndPointLevel _loggingEndPointLevel;
        private bool _disposed;

        /// <summary>
        /// Defaults to the Message level.
        /// </summary>
        internal MonitoredExecutionBlock(IGalritraExecutionContext executionContext, ILoggingEndPoint loggingEndPoint, string description) : 
            this(LoggingEndPointLevel.Message, executionContext, loggingEndPoint, description)
        {
        }

        internal MonitoredExecutionBlock(LoggingEndPointLevel level, IGalritraExecutionContext executionContext, ILoggingEndPoint loggingEndPoint, string description)
        {
            _executionContext = executionContext;
            _loggingEndPoint = loggingEndPoint;
            _description = description;
            _loggingEndPointLevel = level;

            // Start logging.
            _loggingEndPoint.EnterMethod(level, GetEnterLeaveMethodName());
        }

        ~MonitoredExecutionBlock()
        {
            // The finalizer path writes no leave entry, because the logging end point may already
            // be finalized.
            Dispose(false);
        }

        #region Public members

        /// <summary>
        /// Gets the elapsed time in milliseconds.
        /// </summary>
        public long ElapsedTime
        {
            get
            {
                if (_stopwatch != null)
                {
                    return _stopwatch.ElapsedMilliseconds;
                }
                else
                {
                    // Stays 0 when WithTiming was never called.
                    return 0;
                }
            }
        }

        /// <summary>
        /// Disposes the monitored execution block.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Logs the exception.
        /// </summary>
        /// <param name="ex">The exception to log.</param>
        public void LogException(Exception ex)
        {
            // Entries requested after Dispose are silently dropped.
            if (!_disposed)
                _loggingEndPoint.LogExceptionFormatted(ex, "With exception '{0}' with message '{1}' (Correlation Id = {2})", ex.GetType().ToString(), ex.Message, _executionContext.CorrelationId.ToString());
        }

        /// <summary>
        /// Logs the message.
        /// </summary>
        /// <param name="message">The message to log.</param>
        public void LogMessage(string message)
        {
            if (!_disposed)
                _loggingEndPoint.LogMessageFormatted(_loggingEndPointLevel, "With message '{0}' (Correlation Id = {1})", message, _executionContext.CorrelationId.ToString());
        }

        /// <summary>
        /// Logs the warning.
        /// </summary>
        /// <param name="message">The warning message to log.</param>
        public void LogWarning(string message)
        {
            if (!_disposed)
                _loggingEndPoint.LogWarningFormatted("With warning '{0}' (Correlation Id = {1})", message, _executionContext.CorrelationId.ToString());
        }

        /// <summary>
        /// Logs the error.
        /// </summary>
        /// <param name="message">The error message to log.</param>
        public void LogError(string message)
        {
            if (!_disposed)
                _loggingEndPoint.LogErrorFormatted("With error '{0}' (Correlation Id = {1})", message, _executionContext.CorrelationId.ToString());
        }

        /// <summary>
        /// Logs the parameter.
        /// </summary>
        /// <param name="name">The parameter name to log.</param>
        /// <param name="value">The parameter value to log.</param>
        /// <returns>The monitored execution block to continue with execution.</returns>
        public IMonitoredExecutionBlock WithParameter(string name, object value)
        {
            string parameterValue = string.Empty;
            try
            {
                // A null value, or a ToString that returns null, is logged as "null". If ToString
                // throws, an empty value is logged instead.
                parameterValue = ((value == null) ? null : value.ToString()) ?? "null";
            }
            catch
            {
                // Ignore any error.
            }
            _loggingEndPoint.LogMessage(_loggingEndPointLevel, string.Format("With Parameter {0} = {1} (Correlation Id = {2})", name, parameterValue, _executionContext.CorrelationId.ToString()));
            return this;
        }

        /// <summary>
        /// Logs the elapsed time.
        /// </summary>
        /// <returns>The monitored execution block to continue with execution.</returns>
        public IMonitoredExecutionBlock WithTiming()
        {
            // Start the time measurements.
            _stopwatch = Stopwatch.StartNew();
            return this;
        }

        #endregion Public members

        #region Private methods

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Set before LeaveMethod so the leave entry carries the elapsed time, and so a
                // second Dispose does nothing.
                _disposed = true;
                if (disposing)
                {
                    // No more logging possible
                    _loggingEndPoint.LeaveMethod(_loggingEndPointLevel, GetEnterLeaveMethodName());

                    // Stop the stopwatch
                    if (_stopwatch != null)
                        _stopwatch.Stop();
                }
            }
        }

        private string GetEnterLeaveMethodName()
        {
            // For example, description "Load" with 12 ms gives "Load (Correlation Id = <id> -
            // Elapsed time = 12 ms)". The enter entry never has the suffix.
            string elapsedTime = (_disposed && _stopwatch != null) ? string.Format(" - Elapsed time = {0} ms", _stopwatch.ElapsedMilliseconds) : "";

            return string.Format("{0} (Correlation Id = {1}{2})", _description, _executionContext.CorrelationId.ToString(), elapsedTime);
        }

        #endregion Private methods
    }
}
