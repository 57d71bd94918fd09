/*
 * Posts the JSON-serialized SolutionRequest to the solutions endpoint under Global.WebUrl and
 * turns the response body into a SolutionResult. Set SolutionRequest before calling
 * GetSolutionResult, which blocks until the server answers and lets WebClient errors propagate.
 */
using System.Net;
using Newtonsoft.Json;
using RalneFen.General;
using RalneFen.SolutionBuilder.Definitions.Solution;

namespace RalneFen.CloudServices
{
    public class SolutionProvider
    {
        string controller = "api/solutions";
        string mediatype = "application/json";

        public SolutionRequest SolutionRequest { get; set; }

        public SolutionResult GetSolutionResult()
        {
            return RunSync();
        }
        private SolutionResult RunSync()
        {
            using (WebClient client = new WebClient())
            {
                client.BaseAddress = Global.WebUrl;
                client.Headers[HttpRequestHeader.ContentType] = mediatype;
                client.Headers.Add("Accept-Language", Global.Language);

                string request = JsonConvert.SerializeObject(SolutionRequest);
                // The relative controller path is resolved against BaseAddress.
                return JsonConvert.DeserializeObject<SolutionResult>(client.UploadString(controller, "POST", request));

            }
        }
    }
}
