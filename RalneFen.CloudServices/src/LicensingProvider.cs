/*
 * Fetches licensing data from a web API under the "api/licensing" route and fills the process-wide
 * blob storage settings. Each public method wraps a private async worker in Task.Run and blocks on
 * Result, so callers get plain synchronous values. Each worker gets a new HttpClient from
 * GalritraAuthentication, sends one GET and deserializes the JSON body with Json.NET. A worker
 * returns an empty result when the status fails or the body is empty. FillBlobSettings writes
 * Global.BlobSettings and leaves it non-null, with every blob path filled and ending in a slash.
 */
namespace RalneFen.CloudServices
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    using RalneFen.Definitions;
    using RalneFen.General;
    using RalneFen.Licensing;
    using Newtonsoft.Json;
    using RalneFen.Logging;
    using System.Net.Cache;

    public static class LicensingProvider
    {
        /// <summary>
        /// Route prefix shared by every request; each worker appends its action segment to it.
        /// </summary>
        private static string controller = "api/licensing";
        private static string m_token = string.Empty;

        /// <summary>
        /// The workers set this only when a request succeeds but returns an empty body, and they
        /// set it to the status code text, for example "OK". This class never resets it, so it can
        /// still hold a value from an earlier call.
        /// </summary>
        public static string ErrorMessage { get; set; }

        /// <summary>
        /// Blocks the caller until the async lookup finishes. The returned dictionary maps service
        /// name to search engine type and is empty when the request fails.
        /// </summary>
        public static Dictionary<string,string> GetClabSearchTypes() 
        {
            // Task.Run unwraps the Task returned by the lambda, so Result gives the dictionary
            // itself. The worker runs on the thread pool, not on the caller's context.
            return Task.Run<Dictionary<string,string>>(() => 
            {
                return GetClabSearchTypesASync();
            }).Result;
        }


        private static async Task<Dictionary<string, string>> GetClabSearchTypesASync() 
        {
            Dictionary<string, string> returnValue = new Dictionary<string, string>();
            // The client is disposed when the method returns, so each call builds a new one.
            using (HttpClient client = GalritraAuthentication.GetWebHttpClient())
            {
                try
                {
                    // The literal "none" fills the single path parameter, giving the path
                    // api/licensing/getclabexternalservices/none.
                    HttpResponseMessage response = await client.GetAsync(string.Format("{0}/getclabexternalservices/{1}",controller,"none"));
                    if (response.IsSuccessStatusCode)
                    {
                        var id = await response.Content.ReadAsStringAsync();
                        if (!String.IsNullOrEmpty(id))
                        {
                            if (!String.IsNullOrEmpty(id))
                            {
                                var searchEngines = JsonConvert.DeserializeObject<List<ExternalService>>(id);
                                if (searchEngines != null)
                                {
                                    foreach (var searchEngine in searchEngines)
                                    {
                                        // Entries without a service name are skipped because the
                                        // name is the dictionary key. A null SearchEngineType is
                                        // still stored as the value.
                                        if (!string.IsNullOrEmpty(searchEngine.ServiceName))
                                        {
                                            // A repeated service name makes Add throw. The catch
                                            // below logs it, and the method returns the entries
                                            // added before the duplicate.
                                            returnValue.Add(searchEngine.ServiceName, searchEngine.SearchEngineType);
                                        }
                                    }

                                }
                            }
                        }
                        else 
                        {
                            ErrorMessage = response.StatusCode.ToString();
                        }
                        
                    }
                }
                catch (Exception ex)
                {
                    // Network, JSON and duplicate-key failures end here, so callers get whatever
                    // was filled so far instead of an exception.
                    Log4NetWrapper.ForApp("RalneFen").LogException(ex);
                }

            }

            return returnValue;
        }

        /// <summary>
        /// Unlike the search-type lookup, this has no catch, so a network or JSON failure surfaces
        /// from Result as an AggregateException.
        /// </summary>
        public static List<MenuRibbon> GetAddinMenuByVersion(string appType, int versionNumber)
        {
            return Task.Run<List<MenuRibbon>>(() =>
            {
                return GetAddinMenuByVersionASync(appType,versionNumber);
            }).Result;
        }

        private static async Task<List<MenuRibbon>> GetAddinMenuByVersionASync(string appType, int versionNumber)
        {

            using (HttpClient client = GalritraAuthentication.GetWebHttpClient())
            {
                List<MenuRibbon> returnValue = new List<MenuRibbon>();

                // All three values travel in one path segment separated by pipes. For appType X
                // and version 3, the segment reads AT=X|VER=3|LANG= followed by Global.Language.
                HttpResponseMessage response = await client.GetAsync(string.Format("{0}/getaddinmenubyversion/AT={1}|VER={2}|LANG={3}", controller,appType,versionNumber, RalneFen.General.Global.Language));
                if (response.IsSuccessStatusCode)
                {
                    var redirectLocation = response.Headers.Location;
                    var id = await response.Content.ReadAsStringAsync();
                    if (!String.IsNullOrEmpty(id))
                    {
                        // A JSON null body deserializes to null, which leaves the empty list in
                        // place.
                        var retrunStatus = JsonConvert.DeserializeObject<List<MenuRibbon>>(id);
                        if (retrunStatus != null)
                        {
                            returnValue = retrunStatus;
                        }
                    }
                    else 
                    {
                        ErrorMessage = response.StatusCode.ToString();
                        
                    }
                    
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Same blocking wrapper as the public methods; exceptions from the worker reach
        /// FillBlobSettings as an AggregateException.
        /// </summary>
        private static BlobSettings GetBlobSettings() 
        {
            return Task.Run<BlobSettings>(() => 
            { 
                return GetBlobSettingsASync(); 
            }).Result;
        }

        private static async Task<BlobSettings> GetBlobSettingsASync() 
        {
            using (HttpClient client = GalritraAuthentication.GetWebHttpClient())
            {
                // Starts with a new instance so callers get a non-null object even when the status
                // fails. FillBlobSettings then fills its empty properties with defaults.
                BlobSettings returnValue = new BlobSettings();

                HttpResponseMessage response = await client.GetAsync(string.Format("{0}/getblobsettings/LANG={1}", controller, Global.Language ));
                if (response.IsSuccessStatusCode)
                {
                    var redirectLocation = response.Headers.Location;
                    var id = await response.Content.ReadAsStringAsync();
                    if (!String.IsNullOrEmpty(id))
                    {
                        var retrunStatus = JsonConvert.DeserializeObject<BlobSettings>(id);
                        if (retrunStatus != null)
                        {
                            returnValue = retrunStatus;
                        }
                    }
                    else 
                    {
                        ErrorMessage = response.StatusCode.ToString();

                    }
                }
                else 
                {
                    // A failure status is logged with the server's reason phrase, and the empty
                    // instance is returned.
                    Log4NetWrapper.ForApp("RalneFen").LogText(LogEntryType.Error, "Error getting blobsettings", response.ReasonPhrase);
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Order matters here: remote fetch, null fallback, per-property defaults, BaseBlob
        /// derivation, then slash normalization.
        /// </summary>
        public static void FillBlobSettings() 
        {
            //in case we have an internet connection then we wil get the blobs from central
            if (IOHelper.HasConnection()) 
            {
                try
                {
                    // When this throws, Global.BlobSettings keeps its previous value, which may be
                    // null. Without a connection the fetch is skipped and the value is kept the
                    // same way.
                    Global.BlobSettings = GetBlobSettings();
                }
                catch (Exception ex)
                {

                    Log4NetWrapper.ForApp("RalneFen").LogText(LogEntryType.Error,"Error getting blobsettings",ex.ToString()); 
                }
            }
            // make sure we can se some values, as default
            if (Global.BlobSettings == null) 
            {
                Log4NetWrapper.ForApp("RalneFen").LogText(LogEntryType.Error, "Error getting blobsettings", "Blobsettings is null");
                // When Global.BlobSettings is null, a new instance is created so the defaults
                // and slashes below are applied to it.
                Global.BlobSettings = new BlobSettings();
               
            }
            // Each default applies only to a null or empty property, so values from the server are
            // kept.
            if (string.IsNullOrEmpty(Global.BlobSettings.BlobConnection)) 
            {
                Global.BlobSettings.BlobConnection = "DefaultEndpointsProtocol=https;AccountName=contentstore;AccountKey=<STORAGE_ACCOUNT_KEY>";
            }
            if (string.IsNullOrEmpty(Global.BlobSettings.ContentBlob))
            {
                Global.BlobSettings.ContentBlob = "https://contentstore.example/ralnefen2014/content/";
            }
            if (string.IsNullOrEmpty(Global.BlobSettings.MIDENOBlob))
            {
                Global.BlobSettings.MIDENOBlob = "https://contentstore.example/ralnefen2014/uobcdc/";
            }
            if (string.IsNullOrEmpty(Global.BlobSettings.CacheBlob))
            {
                Global.BlobSettings.CacheBlob = "https://contentstore.example/contentlab/";
            }
            if (string.IsNullOrEmpty(Global.BlobSettings.BaseBlob))
            {
                // Runs after the MIDENOBlob default, so it always has a source. A value ending in
                // /uobcdc/ loses that folder. A value without the trailing slash, such as
                // .../uobcdc, does not match, is copied unchanged, and only gains a slash below.
                Global.BlobSettings.BaseBlob = Global.BlobSettings.MIDENOBlob.Replace("/uobcdc/","/");
            }
            //new containername properties
            if (string.IsNullOrEmpty(Global.BlobSettings.CLABContainer))
            {
                Global.BlobSettings.CLABContainer = "contentlab";
            }
            if (string.IsNullOrEmpty(Global.BlobSettings.ContentContainer))
            {
                Global.BlobSettings.ContentContainer = "ralnefen2014";
            }
            // just make sure all ends with a slash
            if (!Global.BlobSettings.ContentBlob.EndsWith("/"))
            {
                Global.BlobSettings.ContentBlob += "/";
            }
            if (!Global.BlobSettings.MIDENOBlob.EndsWith("/"))
            {
                Global.BlobSettings.MIDENOBlob += "/";
            }
            if (!Global.BlobSettings.CacheBlob.EndsWith("/"))
            {
                Global.BlobSettings.CacheBlob+= "/";
            }
            if (!Global.BlobSettings.BaseBlob.EndsWith("/"))
            {
                Global.BlobSettings.BaseBlob += "/";
            }
            
        }
    }
}
