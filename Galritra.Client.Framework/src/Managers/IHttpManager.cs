/*
 * Contract for turning an HTTP response or a browser result into a typed value, reporting through
 * the given monitored block.
 */
using Galritra.Core;
using System.Net.Http;

namespace Galritra.Client.Framework.Managers
{
    public interface IHttpManager
    {
        // Methods
        T HandleBrowserResult<T>(IMonitoredExecutionBlock monitoredExecutionBlock, object browserResult);
        T HandleHttpResponse<T>(ClientApplication application, IMonitoredExecutionBlock monitoredExecutionBlock, HttpResponseMessage response, bool forceApiDataResult = false);
    }
}
