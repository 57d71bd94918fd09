/*
 * Adapts an IGalritraExecutionContext to the ILoggingManager calls the managers make, writing
 * success messages, exceptions or error text into a monitored execution block.
 */
using Galritra.Core;
using System;

namespace Galritra.Client.Framework.Managers
{
    internal class LoggingManager : ILoggingManager
    {
        #region Member Variables


        private IGalritraExecutionContext _executionContext;

        #endregion

        #region Constructors

        public LoggingManager(IGalritraExecutionContext executionContext)
        {
            // The constructor records its own construction inside a monitored block of the
            // context.
            using (executionContext.MonitorConstructor<LoggingManager>())
            {
                _executionContext = executionContext;
            }
        }

        #endregion

        public IGalritraExecutionContext GetExecutionContext()
        {
            return _executionContext;
        }

        public void OK(IMonitoredExecutionBlock monitoredExecutionBlock)
        {
            monitoredExecutionBlock.LogMessage("Operation succeeded!");
        }

        public void AddinException(IMonitoredExecutionBlock monitoredExecutionBlock, string message, Exception ex)
        {
            // When an exception is given, only the exception is logged and message is ignored.
            // Callers pass ex.Message alongside it, so message counts only when ex is null, and
            // "Error" replaces a null or empty message.
            if (ex!=null)
            {
                monitoredExecutionBlock.LogException(ex);
                return;
            }
            monitoredExecutionBlock.LogError(String.IsNullOrEmpty(message) ? "Error" : message);            
        }
    }
}
