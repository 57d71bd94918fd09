using System;

namespace Galritra.Core
{
    /// <summary>
    /// One execution context per correlation id; every monitored block it starts writes to the same
    /// logging end point.
    /// </summary>
    public sealed class GalritraExecutionContext : IGalritraExecutionContext
    {
        private readonly ILoggingEndPoint _loggingEndPoint;

        public GalritraExecutionContext(ILoggingEndPoint loggingEndPoint)
        {
            _loggingEndPoint = loggingEndPoint;
            CorrelationId = Guid.NewGuid();
        }

        public Guid CorrelationId { get; private set; }

        public IMonitoredExecutionBlock MonitorMethod<T>(string description)
        {
            return new MonitoredExecutionBlock(this, _loggingEndPoint, string.Format("{0}.{1}", typeof(T).Name, description));
        }

        public IMonitoredExecutionBlock MonitorConstructor<T>()
        {
            return new MonitoredExecutionBlock(LoggingEndPointLevel.Verbose, this, _loggingEndPoint, string.Format("{0}.ctor", typeof(T).Name));
        }
    }
}
