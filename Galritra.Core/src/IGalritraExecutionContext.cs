/*
 * Execution context with a correlation id that opens monitored blocks for a method or constructor
 * of type T.
 */
using System;

namespace Galritra.Core
{
    public interface IGalritraExecutionContext
    {
        Guid CorrelationId { get; }
        IMonitoredExecutionBlock MonitorMethod<T>(string description);
        IMonitoredExecutionBlock MonitorConstructor<T>();
    }
}
