using Galritra.Client.Framework.Models;
using Galritra.Core;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Windows.Forms;

namespace Galritra.Client.Framework.Managers
{
    internal class HttpManager : IHttpManager
    {
        #region Member Variables

        private ILoggingManager _loggingManager;


        #endregion

        #region Constructors

        public HttpManager(ILoggingManager loggingManager)
        {
            _loggingManager = loggingManager;
        }

        #endregion

        /// <summary>
        /// Handle browser result, based on received result and will instantiate given generic type.
        /// Warning: It is up to you to handle success or fail result!
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="monitoredExecutionBlock"></param>
        /// <param name="browserResult"></param>
        /// <returns></returns>
        public T HandleBrowserResult<T>(IMonitoredExecutionBlock monitoredExecutionBlock, object browserResult)
        {
            if (browserResult != null)
            {
                try
                {
                    // The result is converted to a string and parsed as JSON; null input gives
                    // default(T) without logging.
                    return JsonConvert.DeserializeObject<T>(Convert.ToString(browserResult));
                }
                catch (Exception ex)
                {
                    _loggingManager.AddinException(monitoredExecutionBlock, ex == null ? "ERROR" : ex.Message, ex);
                    // Deserialization errors are logged and then rethrown to the caller.
                    throw ex;
                }
            }
            return default(T);
        }

        public T HandleHttpResponse<T>(ClientApplication application, IMonitoredExecutionBlock monitoredExecutionBlock, HttpResponseMessage response, bool forceApiDataResult = false)
        {
            // Any non-success status is logged and raised as HttpRequestException with a localized
            // message.
            if (response.IsSuccessStatusCode)
            {
                try
                {
                    //first get the GalritraRestApiResult
                    GalritraRestApiResult galritraRestApiResult = JsonConvert.DeserializeObject<GalritraRestApiResult>(response.Content.ReadAsStringAsync().Result);

                    //Check the apiResult, if null or an unknown error occurred we should return default null value
                    if (galritraRestApiResult == null)
                    {
                        return default(T);
                    }

                    GalritraRestApiDataResult apiResult = null; 

                    // Payload is unwrapped as a data result when it already is one, or when
                    // forced; otherwise its text is used as Data.
                    if ((galritraRestApiResult.ApiResultData.GetType() == typeof(GalritraRestApiDataResult)) || forceApiDataResult)
                    { 
                        //JsonConvert will return a JObject so we should be able to convert this again into JSON text so it can be deserialized in a new object
                        apiResult = JsonConvert.DeserializeObject<GalritraRestApiDataResult>(galritraRestApiResult.ApiResultData.ToString());
                    }
                    else
                    {
                        apiResult = new GalritraRestApiDataResult() { Data = galritraRestApiResult.ApiResultData.ToString() };
                    }

                    if (apiResult == null || apiResult.Data == null)
                    {
                        return default(T);
                    }

                    //return the deserialization of the apiResult.Data
                    return JsonConvert.DeserializeObject<T>(apiResult.Data.ToString());
                }
                catch (Exception ex)
                {
                    _loggingManager.AddinException(monitoredExecutionBlock, ex == null ? "ERROR" : ex.Message, ex);
                    throw ex;
                }                
            }
            var responseFailedException = new HttpRequestException(Properties.Resources.ResourceManager.GetString("MessageHttpResponseFailed", new System.Globalization.CultureInfo(Globals.GetLanguage(application))));
            _loggingManager.AddinException(monitoredExecutionBlock, String.Format("Http response failed with Status: {0}", response.StatusCode), responseFailedException);
            throw responseFailedException;
        }
    }
}
