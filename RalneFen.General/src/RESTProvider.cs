using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RalneFen.Models;

namespace RalneFen.General
{
    /// <summary>
    /// Licence check-out and release against the web API (api/licensing), for the signed-in user
    /// and the tenant selected in the user's context. Each call blocks on its async counterpart
    /// through Task.Run, as LicensingProvider does.
    /// </summary>
    public static class RESTProvider
    {
        private static string controller = "api/licensing";

        /// <summary>
        /// Checks out the user's licences: one LicensingResult per product (IsLicensed, or the
        /// Status that tells why not). Empty when the request fails; a failed status is kept in
        /// GalritraAuthentication.ErrorMessage.
        /// </summary>
        public static List<LicensingResult> CheckOutLicense()
        {
            return Task.Run<List<LicensingResult>>(() =>
            {
                return CheckOutLicenseASync();
            }).Result;
        }

        /// <summary>
        /// Hands the user's licences back (before the tenant is switched).
        /// </summary>
        public static bool ReleaseLicense()
        {
            return Task.Run<bool>(() =>
            {
                return ReleaseLicenseASync();
            }).Result;
        }

        private static async Task<List<LicensingResult>> CheckOutLicenseASync()
        {
            List<LicensingResult> returnValue = new List<LicensingResult>();
            using (HttpClient client = GalritraAuthentication.GetWebHttpClient())
            {
                try
                {
                    HttpResponseMessage response = await client.GetAsync(string.Format("{0}/checkoutlicense/V={1}/", controller, InfoHelper.GetAssemblyVersion()));
                    string content = await response.Content.ReadAsStringAsync();
                    if (response.IsSuccessStatusCode)
                    {
                        if (!String.IsNullOrEmpty(content))
                        {
                            returnValue = JsonConvert.DeserializeObject<List<LicensingResult>>(content) ?? returnValue;
                        }
                    }
                    else
                    {
                        GalritraAuthentication.ErrorMessage = response.ReasonPhrase;
                        Logging.Logging.ForApp("RalneFen").LogText(Logging.LogEntryType.Error, "CheckOutLicense", string.Format("{0} {1}", (int)response.StatusCode, content));
                    }
                }
                catch (Exception ex)
                {
                    Logging.Logging.ForApp("RalneFen").LogException(ex);
                }
            }
            return returnValue;
        }

        private static async Task<bool> ReleaseLicenseASync()
        {
            using (HttpClient client = GalritraAuthentication.GetWebHttpClient())
            {
                try
                {
                    HttpResponseMessage response = await client.GetAsync(string.Format("{0}/releaselicense/V={1}/", controller, InfoHelper.GetAssemblyVersion()));
                    return response.IsSuccessStatusCode;
                }
                catch (Exception ex)
                {
                    Logging.Logging.ForApp("RalneFen").LogException(ex);
                    return false;
                }
            }
        }
    }
}
