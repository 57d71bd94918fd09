/*
 * Disposable scope for a monitored method or constructor: logs within it, adds parameters or
 * timing fluently, and exposes ElapsedTime.
 */
using System;

namespace Galritra.Core
{
    public interface IMonitoredExecutionBlock : IDisposable
    {
        long ElapsedTime { get; }

        void LogMessage(string message);

        void LogWarning(string message);

        void LogError(string message);

        void LogException(Exception ex);

        IMonitoredExecutionBlock WithParameter(string name, object value);

        IMonitoredExecutionBlock WithTiming();
    }
}
