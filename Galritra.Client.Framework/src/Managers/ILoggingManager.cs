/*
 * Contract for monitored logging: it supplies the execution context that starts blocks and records
 * success or an exception.
 */
using Galritra.Core;
using System;

namespace Galritra.Client.Framework.Managers
{
    public interface ILoggingManager
    {
        // Methods
        IGalritraExecutionContext GetExecutionContext();
        void OK(IMonitoredExecutionBlock monitoredExecutionBlock);
        void AddinException(IMonitoredExecutionBlock monitoredExecutionBlock, string message, Exception ex);
    }
}
