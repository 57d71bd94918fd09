/*
 * Fetches a pipe definition setting from a web service. The synchronous entry point runs the async
 * POST on the thread pool and blocks until it finishes. The parameters are sent as JSON, and the
 * JSON string in the response is decoded. A non-OK status stores its reason phrase in ErrorMessage
 * and yields an empty string.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Catalog.Runtime.BusinessRules;
using RalneFen.AzureHelper;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.IO;
using RalneFen.Logging;
using Newtonsoft.Json;

namespace RalneFen.CloudServices
{
    public class PipeDefinitionProvider
    {
        private const  string controller = "api/pipedefinition";
        private const string _mediatype = "application/json";

        /// <summary>
        /// This is shared by all callers and is only set on failure, never cleared, so it can still
        /// hold a message from an earlier call.
        /// </summary>
        public static string ErrorMessage;

        public static string GetPipeDefinitionSetting(PipeDefinitionSettingParams pipeDefinitionSettingParams)
        {
            string returnValue = string.Empty;
            
            // Result blocks the caller and surfaces any failure wrapped in an AggregateException.
            Task<string> task = Task.Run(() => GetPipeDefinitionSettingASync(pipeDefinitionSettingParams));
            returnValue = task.Result;
            
            return returnValue;
        }

        private static async Task<string> GetPipeDefinitionSettingASync(PipeDefinitionSettingParams pipeDefinitionSettingParams)
        {
            string returnValue = string.Empty;
            string jsonstring = JsonConvert.SerializeObject(pipeDefinitionSettingParams);

            var content = new StringContent(jsonstring, Encoding.UTF8, _mediatype);

            using (HttpClient httpClient = GalritraAuthentication.GetWebHttpClient(false))
            {
                HttpResponseMessage httpResponseMessage;
                string url = "/getpipedefinitionsetting/";

            
                // The URL is joined by plain concatenation, so the base address has to end in a
                // slash.
                httpResponseMessage = await httpClient.PostAsync(httpClient.BaseAddress + controller + url, content);

                if (httpResponseMessage.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    ErrorMessage = httpResponseMessage.ReasonPhrase;
                    return returnValue;
                }
               
                if (httpResponseMessage.Content != null)
                {
                    string serverResponse = await httpResponseMessage.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(serverResponse))
                    {
                        // The body must be a JSON string literal; any other JSON throws here.
                        returnValue = JsonConvert.DeserializeObject<string>(serverResponse);
                    }
                }
            }
            return returnValue;
        }
    }
}
