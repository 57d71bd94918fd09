/*
 * Wraps the REST routes under api/catalog as synchronous static calls that return catalog lookups:
 * pipe systems, pipe and CLAB definitions, materials, family rotations and mirroring, coupling
 * data, connection methods, modeling standards, disciplines and value descriptions. Each public
 * method runs its private async twin on the thread pool and blocks on the result. Each async twin
 * takes a fresh client from GalritraAuthentication, builds a route segment of pipe-separated
 * KEY=value pairs (often adding the shared Global.Language and Global.StandardName), sends a GET
 * (one call sends a POST), and deserializes the JSON body with Newtonsoft. A failed status usually
 * yields null, but a few methods return an empty collection or a fallback value instead. The
 * static ErrorMessage property is the only state these methods share.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.IO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Net.Http;
using System.Threading.Tasks;
using RalneFen.General;
using Newtonsoft.Json;
using RalneFen.Definitions;
using RalneFen.Log;


namespace RalneFen.CloudServices
{
    /// <summary>
    /// All members are static, so callers reach the service through this class without creating an
    /// instance. Every request reads the process-wide Global.Language and, in most cases,
    /// Global.StandardName at the moment it is sent.
    /// </summary>
    public static class CatalogProvider
    {
        /// <summary>
        /// Route prefix for every request. The combined path has no leading slash, so it is
        /// resolved against the base address of the client that GalritraAuthentication hands out.
        /// </summary>
        private static string controller = "api/catalog";

        /// <summary>
        /// Only GetConnectionMethodsForImplementation, GetEtimValueDesctiption and GetRGBForRAL
        /// write this property. Nothing here resets it, so it holds the most recent message set by
        /// any of those calls, even after later calls have succeeded.
        /// </summary>
        public static string ErrorMessage { get; set; }

        /// <summary>
        /// Returns the catalog NameValueCollection type, because System.Collections.Specialized is
        /// not imported here. Returns null when the service answers with a non-success status or
        /// with an empty or JSON null body.
        /// </summary>
        public static NameValueCollection GetPipeSystemsForShape(int shapeValue)
        {
            // Task.Run starts the async method on a thread-pool thread, so its awaits do not need
            // the calling thread, which stays blocked on Result. Any exception, including a client
            // timeout, reaches the caller wrapped in an AggregateException.
            return Task.Run(() => GetPipeSystemsForShapeASync(shapeValue)).Result;
        }

        /// <summary>
        /// A null or empty forRevitOnly is sent as "1", so omitting it selects the same list as
        /// passing "1".
        /// </summary>
        public static NameValueCollection GetPipeSystemsNV(string forRevitOnly)
        {
            return Task.Run(() => GetPipeSystemsNVASync(forRevitOnly)).Result;
        }

        /// <summary>
        /// Takes the language and the optional standard from Global, so the list can change after
        /// either setting changes.
        /// </summary>
        private static async Task<Obsatia.Technics.Catalog.NameValueCollection> GetPipeSystemsNVASync(string forRevitOnly)
        {
            // Each call creates and disposes its own client, so nothing set on it here (timeouts,
            // headers) affects later calls.
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                Obsatia.Technics.Catalog.NameValueCollection returnValue = null;

                // The substitution also keeps the first route segment from being empty.
                if (string.IsNullOrEmpty(forRevitOnly))
                    forRevitOnly = "1";

                // Adds the standard pair only when a standard name is set. With no standard, the
                // route simply ends after the language pair.
                string standard = string.IsNullOrEmpty(Global.StandardName) ? string.Empty : "|STD=" + Global.StandardName;
                // Example: forRevitOnly "1", Language "en" and StandardName "X" produce
                // api/catalog/getpipesystemsnv/1|LANG=en|STD=X, which is resolved against the
                // client's base address.
                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getpipesystemsnv" + "/" + "{0}|LANG={1}{2}", forRevitOnly, Global.Language, standard));
                // A non-success status skips deserialization and leaves returnValue null. No
                // exception is raised and ErrorMessage is not touched.
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            // A body of the literal null deserializes to null, and the check below
                            // then keeps returnValue null. Malformed JSON throws, and the
                            // exception surfaces through Result.
                            Obsatia.Technics.Catalog.NameValueCollection Astuff = JsonConvert.DeserializeObject<Obsatia.Technics.Catalog.NameValueCollection>(content);
                            if (Astuff != null)
                                returnValue = Astuff;
                        }
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Keeps whatever timeout the client from GetWebHttpClient carries, because this method
        /// does not set one. It sends neither language nor standard.
        /// </summary>
        private static async Task<Obsatia.Technics.Catalog.NameValueCollection> GetPipeSystemsForShapeASync(int shapeValue)
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                Obsatia.Technics.Catalog.NameValueCollection returnValue = null;

                // A fixed "-" fills the pipe-system slot, so the service receives no code filter
                // and only the shape selects the result.
                string pipeSystemCodes = "-";

                // Example: shapeValue 3 gives api/catalog/getpipesystemsforshape/-;3, which uses a
                // semicolon rather than the pipe-separated pairs used elsewhere.
                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getpipesystemsforshape" + "/" + "{0};{1}", pipeSystemCodes, shapeValue));
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            Obsatia.Technics.Catalog.NameValueCollection Astuff = JsonConvert.DeserializeObject<Obsatia.Technics.Catalog.NameValueCollection>(content);
                            if (Astuff != null)
                                returnValue = Astuff;
                        }
                    }
                }
                return returnValue;
            }
        }

        // ET-60131 Additional content for unpublished / published pipesystems
        public static Dictionary<string, PipeSystemDefinition> GetPipeSystemDefinitions(string pipeSystemCodes, string disciplineCodes, string contentFilter, bool forRevitOnly = false)
        {
            // Filters are optional. Empty codes become "PSC=-", and empty discipline codes or
            // content filters add no pair at all.
            return Task.Run(() => GetPipeSystemDefinitionsASync(pipeSystemCodes, disciplineCodes, contentFilter, forRevitOnly)).Result;
        }

        /// <summary>
        /// Builds the most complete filter in the class. The route order is PSC, LANG, dc,
        /// FORREVIT, STD, CF, and each optional pair carries its own leading pipe, so leaving one
        /// out never produces a double separator.
        /// </summary>
        private static async Task<Dictionary<string, PipeSystemDefinition>> GetPipeSystemDefinitionsASync(string pipeSystemCodes, string disciplineCodes, string contentFilter, bool forRevitOnly)
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                // Raises the client timeout to five minutes for this request only, because the
                // client is disposed afterwards. A timeout surfaces as an exception rather than as
                // a null result.
                client.Timeout = new TimeSpan(0, 5, 0);
                Dictionary<string, PipeSystemDefinition> returnValue = null;

                string filter = string.Empty;
                // The "-" placeholder keeps the PSC pair present even when no codes are given, so
                // the route always begins with PSC=.
                if (!string.IsNullOrEmpty(pipeSystemCodes))
                    filter = "PSC=" + pipeSystemCodes;
                else
                    filter = "PSC=-";

                string disciplineCodeFilter = string.Empty;
                // Lowercase dc is sent exactly as written. The casing of the keys is part of what
                // the service receives.
                if (!string.IsNullOrEmpty(disciplineCodes))
                    disciplineCodeFilter = "|dc=" + disciplineCodes;

                string forRevitFilter = string.Empty;
                // False adds nothing, so a FORREVIT=0 pair is never sent.
                if (forRevitOnly)
                    forRevitFilter = "|FORREVIT=1";

                string standard = string.IsNullOrEmpty(Global.StandardName) ? string.Empty : "|STD=" + Global.StandardName;

                // The parameter itself is rewritten into its route form. When it is null or empty
                // it stays as it is, and string.Format renders a null argument as empty text, so
                // no CF pair appears.
                if (!string.IsNullOrEmpty(contentFilter))
                    contentFilter = "|CF=" + contentFilter;

                // Example: codes "A;B", no disciplines, forRevitOnly true, Language "en", no
                // standard and content filter "x" give
                // api/catalog/getpipesystemsdefinition/PSC=A;B|LANG=en|FORREVIT=1|CF=x.
                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getpipesystemsdefinition" + "/" + "{0}|LANG={1}{2}{3}{4}{5}", filter, Global.Language, disciplineCodeFilter, forRevitFilter, standard, contentFilter));
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            Dictionary<string, PipeSystemDefinition> Astuff = JsonConvert.DeserializeObject<Dictionary<string, PipeSystemDefinition>>(content);
                            if (Astuff != null)
                                returnValue = Astuff;
                        }
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Returns a map from string keys to string values as the service supplies them, or null on
        /// a non-success status or an empty body.
        /// </summary>
        public static Dictionary<string, string> GetPipeSystemsWithShape(string pipeSystemCodes, bool forRevitOnly = false)
        {
            return Task.Run(() => GetPipeSystemsWithShapeASync(pipeSystemCodes, forRevitOnly)).Result;
        }

        /// <summary>
        /// Uses the same PSC and FORREVIT rules as GetPipeSystemDefinitionsASync, but sends no
        /// discipline or content filter.
        /// </summary>
        private static async Task<Dictionary<string, string>> GetPipeSystemsWithShapeASync(string pipeSystemCodes, bool forRevitOnly)
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                Dictionary<string, string> returnValue = null;

                string filter = string.Empty;
                // Empty codes become "PSC=-", so the first route pair is never blank.
                if (!string.IsNullOrEmpty(pipeSystemCodes))
                    filter = "PSC=" + pipeSystemCodes;
                else
                    filter = "PSC=-";

                string forRevitFilter = string.Empty;
                if (forRevitOnly)
                    forRevitFilter = "|FORREVIT=1";

                string standard = string.IsNullOrEmpty(Global.StandardName) ? string.Empty : "|STD=" + Global.StandardName;

                // Example: no codes, forRevitOnly false, Language "en" and StandardName "X" give
                // api/catalog/getpipesystemswithshape/PSC=-|LANG=en|STD=X.
                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getpipesystemswithshape" + "/" + "{0}|LANG={1}{2}{3}", filter, Global.Language, forRevitFilter, standard));
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            Dictionary<string, string> Astuff = JsonConvert.DeserializeObject<Dictionary<string, string>>(content);
                            if (Astuff != null)
                                returnValue = Astuff;
                        }
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Deserializes into the same PipeSystemDefinition map as GetPipeSystemDefinitions, but
        /// selects entries by brand through the getclabpipetypedefinitions route.
        /// </summary>
        public static Dictionary<string, PipeSystemDefinition> GetCLABPipeSystemDefinitions(string brand)
        {
            return Task.Run(() => GetCLABPipeSystemDefinitionsASync(brand)).Result;
        }

        /// <summary>
        /// Brand is inserted as given. A null brand becomes an empty BRD= value instead of a
        /// placeholder.
        /// </summary>
        private static async Task<Dictionary<string, PipeSystemDefinition>> GetCLABPipeSystemDefinitionsASync(string brand)
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                Dictionary<string, PipeSystemDefinition> returnValue = null;

                string standard = string.IsNullOrEmpty(Global.StandardName) ? string.Empty : "|STD=" + Global.StandardName;
                // Example: brand "B", Language "en" and no standard give
                // api/catalog/getclabpipetypedefinitions/BRD=B|LANG=en.
                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getclabpipetypedefinitions" + "/" + "BRD={0}|LANG={1}{2}", brand, Global.Language, standard));


                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            Dictionary<string, PipeSystemDefinition> Astuff = JsonConvert.DeserializeObject<Dictionary<string, PipeSystemDefinition>>(content);
                            if (Astuff != null)
                                returnValue = Astuff;
                        }
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Uses the same brand, language and standard route shape as GetCLABPipeSystemDefinitions,
        /// but calls getclabpipetypes and deserializes PipeDefinitionSettingParams values.
        /// </summary>
        public static Dictionary<string, PipeDefinitionSettingParams> GetCLABPipeDefinitions(string brand)
        {
            return Task.Run(() => GetCLABPipeDefinitionsASync(brand)).Result;
        }

        private static async Task<Dictionary<string, PipeDefinitionSettingParams>> GetCLABPipeDefinitionsASync(string brand)
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                Dictionary<string, PipeDefinitionSettingParams> returnValue = null;

                string standard = string.IsNullOrEmpty(Global.StandardName) ? string.Empty : "|STD=" + Global.StandardName;
                // Example: brand "B", Language "en" and StandardName "X" give
                // api/catalog/getclabpipetypes/BRD=B|LANG=en|STD=X.
                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getclabpipetypes" + "/" + "BRD={0}|LANG={1}{2}", brand, Global.Language, standard));
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            Dictionary<string, PipeDefinitionSettingParams> Astuff = JsonConvert.DeserializeObject<Dictionary<string, PipeDefinitionSettingParams>>(content);
                            if (Astuff != null)
                                returnValue = Astuff;
                        }
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Takes no filter and sends neither language nor standard, so the request is the same
        /// whatever the Global settings are.
        /// </summary>
        public static NameValueCollection GetPipeMaterialsNV()
        {
            return Task.Run(() => GetPipeMaterialsNVASync()).Result;
        }

        private static async Task<Obsatia.Technics.Catalog.NameValueCollection> GetPipeMaterialsNVASync()
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                Obsatia.Technics.Catalog.NameValueCollection returnValue = null;

                // A fixed "-" segment, giving api/catalog/getpipematerialsnv/-.
                string dummy = "-";

                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getpipematerialsnv" + "/" + "{0}", dummy));
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            Obsatia.Technics.Catalog.NameValueCollection Astuff = JsonConvert.DeserializeObject<Obsatia.Technics.Catalog.NameValueCollection>(content);
                            if (Astuff != null)
                                returnValue = Astuff;
                        }
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// A null or empty discipline code is sent as "-". The code otherwise goes into the route
        /// as a bare segment with no key.
        /// </summary>
        public static NameValueCollection GetPipeDefinitionsNV(string disciplineCode)
        {
            return Task.Run(() => GetPipeDefinitionsNVASync(disciplineCode)).Result;
        }

        private static async Task<Obsatia.Technics.Catalog.NameValueCollection> GetPipeDefinitionsNVASync(string disciplineCode)
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                Obsatia.Technics.Catalog.NameValueCollection returnValue = null;

                // Without this, an empty code would end the route with a trailing slash and no
                // segment.
                if (string.IsNullOrEmpty(disciplineCode))
                    disciplineCode = "-";

                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getpipedefinitionsnv" + "/" + "{0}", disciplineCode));
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            Obsatia.Technics.Catalog.NameValueCollection Astuff = JsonConvert.DeserializeObject<Obsatia.Technics.Catalog.NameValueCollection>(content);
                            if (Astuff != null)
                                returnValue = Astuff;
                        }
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Each value pairs a string with an int. Newtonsoft reads a KeyValuePair from an object
        /// with Key and Value members.
        /// </summary>
        public static Dictionary<string, KeyValuePair<string, int>> GetPipeDefinitionsDict(string standardCode)
        {
            return Task.Run(() => GetPipeDefinitionsDictASync(standardCode)).Result;
        }

        private static async Task<Dictionary<string, KeyValuePair<string, int>>> GetPipeDefinitionsDictASync(string standardCode)
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                Dictionary<string, KeyValuePair<string, int>> returnValue = null;

                // A null or empty standardCode falls back to the literal "TL", so the SC pair
                // always has a value.
                if (string.IsNullOrEmpty(standardCode))
                    standardCode = "TL";

                // Produces "SC=TL" for the default. This pair sits in front of LANG in the route.
                string standardCodeFilter = string.Format("SC={0}", standardCode);

                string standard = string.IsNullOrEmpty(Global.StandardName) ? string.Empty : "|STD=" + Global.StandardName;
                // Example: standardCode null, Language "en" and no standard give
                // api/catalog/getpipedefinitionsdict/SC=TL|LANG=en.
                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getpipedefinitionsdict" + "/" + "{0}|LANG={1}{2}", standardCodeFilter, Global.Language, standard));
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            // A body whose values lack the Key and Value shape fails here, and the
                            // exception reaches the caller through Result.
                            Dictionary<string, KeyValuePair<string, int>> Astuff = JsonConvert.DeserializeObject<Dictionary<string, KeyValuePair<string, int>>>(content);
                            if (Astuff != null)
                                returnValue = Astuff;
                        }
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Looks up data by family name alone. No language or standard is sent, and a non-success
        /// status yields null.
        /// </summary>
        public static Dictionary<string, string> GetFamilyPreRotations(string familyname)
        {
            return Task.Run(() => GetFamilyPreRotationsASync(familyname)).Result;
        }

        private static async Task<Dictionary<string, string>> GetFamilyPreRotationsASync(string familyname)
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                Dictionary<string, string> returnValue = null;

                // An empty name becomes "-", so the route always has a final segment:
                // api/catalog/getfamilyprerotations/-.
                if (string.IsNullOrEmpty(familyname))
                    familyname = "-";

                // The family name is placed in the path unencoded, so whatever text it holds
                // becomes part of the route segment.
                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getfamilyprerotations" + "/" + "{0}", familyname));
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            Dictionary<string, string> Astuff = JsonConvert.DeserializeObject<Dictionary<string, string>>(content);
                            if (Astuff != null)
                                returnValue = Astuff;
                        }
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Shares its logic with GetFamilyPreRotations. Only the route differs: getfamilymirroring.
        /// </summary>
        public static Dictionary<string, string> GetFamilyPreMirroring(string familyname)
        {
            return Task.Run(() => GetFamilyPreMirroringASync(familyname)).Result;
        }

        private static async Task<Dictionary<string, string>> GetFamilyPreMirroringASync(string familyname)
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                Dictionary<string, string> returnValue = null;

                if (string.IsNullOrEmpty(familyname))
                    familyname = "-";

                // An empty name is sent as "-" here as well, for example
                // api/catalog/getfamilymirroring/-.
                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getfamilymirroring" + "/" + "{0}", familyname));
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            Dictionary<string, string> Astuff = JsonConvert.DeserializeObject<Dictionary<string, string>>(content);
                            if (Astuff != null)
                                returnValue = Astuff;
                        }
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// The style is sent under the BRD key. forCouplingFitting adds an ISHS=1 pair at the end
        /// of the route.
        /// </summary>
        public static Dictionary<string, string> GetCouplingInfo(string style, bool forCouplingFitting)
        {
            return Task.Run(() => GetCouplingInfoASync(style, forCouplingFitting)).Result;
        }

        private static async Task<Dictionary<string, string>> GetCouplingInfoASync(string style, bool forCouplingFitting)
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                Dictionary<string, string> returnValue = null;

                string standard = string.IsNullOrEmpty(Global.StandardName) ? string.Empty : "|STD=" + Global.StandardName;

                // The pair comes after the standard pair, so with both present the route ends in
                // |STD=X|ISHS=1.
                string forCoupling = forCouplingFitting ? "|ISHS=1" : "";

                // Example: style "S", Language "en", no standard and forCouplingFitting true give
                // api/catalog/getcouplinginfo/BRD=S|LANG=en|ISHS=1.
                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getcouplinginfo" + "/" + "BRD={0}|LANG={1}{2}{3}", style, Global.Language, standard, forCoupling));
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            Dictionary<string, string> Astuff = JsonConvert.DeserializeObject<Dictionary<string, string>>(content);
                            if (Astuff != null)
                                returnValue = Astuff;
                        }
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Works like GetCouplingInfo with forCouplingFitting false, but calls the separate
        /// getfittingcouplinginfo route.
        /// </summary>
        public static Dictionary<string, string> GetFittingCouplingInfo(string style)
        {
            return Task.Run(() => GetFittingCouplingInfoASync(style)).Result;
        }

        private static async Task<Dictionary<string, string>> GetFittingCouplingInfoASync(string style)
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                Dictionary<string, string> returnValue = null;

                string standard = string.IsNullOrEmpty(Global.StandardName) ? string.Empty : "|STD=" + Global.StandardName;
                // Example: style "S", Language "en" and StandardName "X" give
                // api/catalog/getfittingcouplinginfo/BRD=S|LANG=en|STD=X.
                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getfittingcouplinginfo" + "/" + "BRD={0}|LANG={1}{2}", style, Global.Language, standard));
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            Dictionary<string, string> Astuff = JsonConvert.DeserializeObject<Dictionary<string, string>>(content);
                            if (Astuff != null)
                                returnValue = Astuff;
                        }
                    }
                }
                return returnValue;
            }
        }

        // ET-59865 Ability to select which connection methods you want
        public static Dictionary<string, ConnectionMethod> GetConnectionMethodsForImplementation(int implementationNumber, Dictionary<int, string> familyNames, Dictionary<int, string> typeNames)
        {
            // This is the only call in the class that sends its arguments as a JSON body rather
            // than in the route.
            return Task.Run(() => GetConnectionMethodsForImplementationASync(implementationNumber, familyNames, typeNames)).Result;
        }

        /// <summary>
        /// Starts from an empty dictionary, so a non-OK status returns an empty map instead of
        /// null. A body of the literal null still yields null.
        /// </summary>
        private static async Task<Dictionary<string, ConnectionMethod>> GetConnectionMethodsForImplementationASync(int implementationNumber, Dictionary<int, string> familyNames, Dictionary<int, string> typeNames)
        {
            Dictionary<string, ConnectionMethod> returnValue = new Dictionary<string, ConnectionMethod>();
            // The body is one JSON object with the keys implementationNumber, familyNames and
            // typeNames. The int-keyed dictionaries serialize with their keys written as JSON
            // property names.
            StringContent queryString = new StringContent(JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                { "implementationNumber", implementationNumber },
                { "familyNames", familyNames },
                { "typeNames", typeNames }
            }), Encoding.UTF8, "application/json");

            // This is the only request here that does not set a five-minute timeout. It keeps the
            // client's own timeout.
            using (HttpClient httpClient = GalritraAuthentication.GetWebHttpClient())
            {
                string url = Global.WebUrl;
                // Language travels as an Accept-Language header instead of a LANG pair. The header
                // is added to this client's defaults, and the client is disposed at the end of the
                // call.
                httpClient.DefaultRequestHeaders.Add("Accept-Language", Global.Language);

                // The address starts with Global.WebUrl and then the controller route, with a
                // trailing slash after the action name.
                HttpResponseMessage response = await httpClient.PostAsync(url + controller + @"/getconnectionmethodsforimplementation" + @"/", queryString);

                // Only status 200 counts as success here. Any other code, including another 2xx,
                // stores the reason phrase in ErrorMessage and returns the empty dictionary.
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    ErrorMessage = response.ReasonPhrase;
                    return returnValue;
                }

                // An empty body leaves the empty dictionary in place. Otherwise the deserialized
                // map replaces it.
                if (response.Content != null)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(content))
                        returnValue = JsonConvert.DeserializeObject<Dictionary<string, ConnectionMethod>>(content);
                }
            }

            return returnValue;
        }

        // ET-56404 Requirements for the redesigned Pipe Settings Dialog
        public static Dictionary<string, string> GetPipeSettingsDefinitionsDict(string style, List<string> pipeSystemCodes, int shapeValue, string culture, bool doCreateNew)
        {
            return Task.Run(() => GetPipeSettingsDefinitionsDictASync(style, pipeSystemCodes, shapeValue, culture, doCreateNew)).Result;
        }

        /// <summary>
        /// The culture argument does not appear in the request. The language always comes from
        /// Global.Language.
        /// </summary>
        private static async Task<Dictionary<string, string>> GetPipeSettingsDefinitionsDictASync(string style, List<string> pipeSystemCodes, int shapeValue, string culture, bool doCreateNew)
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                Dictionary<string, string> returnValue = new Dictionary<string, string>();

                // A null or empty code list returns an empty dictionary without contacting the
                // service. Aggregate below would throw on an empty list.
                if (pipeSystemCodes == null || pipeSystemCodes.Count.Equals(0))
                    return returnValue;

                int createNew = doCreateNew ? 1 : 0;

                string standard = string.IsNullOrEmpty(Global.StandardName) ? string.Empty : "|STD=" + Global.StandardName;

                // Codes are joined with semicolons. Example: style "S", Language "en", shape 2,
                // codes A and B, doCreateNew true give BRD=S|LANG=en|SHP=2|PSC=A;B|OVR=1.
                string parameters = string.Format("BRD={0}|LANG={1}|SHP={2}|PSC={3}|OVR={4}", style, Global.Language, shapeValue, pipeSystemCodes.Aggregate((s1, s2) => s1 + ";" + s2), createNew);
                // The standard pair is appended after OVR, and the route ends with a slash, for
                // example .../getpipesettingsdefinition/BRD=S|...|OVR=1|STD=X/.
                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getpipesettingsdefinition" + "/" + "{0}{1}/", parameters, standard));
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            Dictionary<string, string> Astuff = JsonConvert.DeserializeObject<Dictionary<string, string>>(content);
                            if (Astuff != null)
                                returnValue = Astuff;
                        }
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Uses the standardName argument rather than Global.StandardName. A null or empty name
        /// sends only the language pair.
        /// </summary>
        public static Dictionary<string, ModelingStandard> GetModelingStandardDict(string standardName)
        {
            return Task.Run(() => GetModelingStandardDictASync(standardName)).Result;
        }

        private static async Task<Dictionary<string, ModelingStandard>> GetModelingStandardDictASync(string standardName)
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                Dictionary<string, ModelingStandard> returnValue = null;

                // Example: standardName "X" and Language "en" give
                // api/catalog/getmodelingstandardsdict/LANG=en|STD=X.
                string standard = string.IsNullOrEmpty(standardName) ? string.Empty : "|STD=" + standardName;
                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getmodelingstandardsdict" + "/" + "LANG={0}{1}", Global.Language, standard));
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            Dictionary<string, ModelingStandard> Astuff = JsonConvert.DeserializeObject<Dictionary<string, ModelingStandard>>(content);
                            if (Astuff != null)
                                returnValue = Astuff;
                        }
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// The result is a DataSet built from JSON, or null on a non-success status or an empty
        /// body.
        /// </summary>
        public static DataSet GetComponentPartMapping()
        {
            return Task.Run(() => GetComponentPartMappingASync()).Result;
        }

        private static async Task<DataSet> GetComponentPartMappingASync()
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                DataSet returnValue = null;

                string standard = string.IsNullOrEmpty(Global.StandardName) ? string.Empty : "|STD=" + Global.StandardName;
                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getcomponentpartmapping" + "/" + "LANG={0}{1}", Global.Language, standard));
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            // Newtonsoft's DataSet converter expects an object whose properties
                            // are table names, each holding an array of row objects.
                            DataSet Astuff = JsonConvert.DeserializeObject<DataSet>(content);
                            if (Astuff != null)
                                returnValue = Astuff;
                        }
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// A generic passthrough. The caller supplies the action name and a preformatted parameter
        /// segment, and the result is read as a NameValueCollection.
        /// </summary>
        public static NameValueCollection GetCloudValuesNV(string restName, string restParams)
        {
            return Task.Run(() => GetCloudValuesNVASync(restName, restParams)).Result;
        }

        private static async Task<Obsatia.Technics.Catalog.NameValueCollection> GetCloudValuesNVASync(string restName, string restParams)
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                Obsatia.Technics.Catalog.NameValueCollection returnValue = null;

                // The action name is lowercased, and the parameters get a trailing slash. Example:
                // "GetX" with "A=1" gives api/catalog/getx/A=1/, and with empty parameters it
                // gives api/catalog/getx/. A null restName throws when ToLower is called.
                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/" + "{0}/{1}", restName.ToLower(), string.IsNullOrEmpty(restParams) ? "" : restParams + "/"));
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            Obsatia.Technics.Catalog.NameValueCollection Astuff = JsonConvert.DeserializeObject<Obsatia.Technics.Catalog.NameValueCollection>(content);
                            if (Astuff != null)
                                returnValue = Astuff;
                        }
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Takes no filter apart from the global language and standard. Returns null on a
        /// non-success status or an empty body.
        /// </summary>
        public static Dictionary<string, string> GetDisciplineDict()
        {
            return Task.Run(() => GetDisciplineDictASync()).Result;
        }

        private static async Task<Dictionary<string, string>> GetDisciplineDictASync()
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                Dictionary<string, string> returnValue = null;

                string standard = string.IsNullOrEmpty(Global.StandardName) ? string.Empty : "|STD=" + Global.StandardName;
                // Example: Language "en" and no standard give
                // api/catalog/getdisciplinedict/LANG=en.
                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getdisciplinedict" + "/" + "LANG={0}{1}", Global.Language, standard));
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            Dictionary<string, string> Astuff = JsonConvert.DeserializeObject<Dictionary<string, string>>(content);
                            if (Astuff != null)
                                returnValue = Astuff;
                        }
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Falls back to returning valueCode itself, so callers always get a string to display even
        /// when the lookup fails.
        /// </summary>
        public static string GetEtimValueDesctiption(string fieldType, string valueCode)
        {
            return Task.Run(() => GetEtimValueDesctiptionASync(fieldType, valueCode)).Result;
        }

        private static async Task<string> GetEtimValueDesctiptionASync(string fieldType, string valueCode)
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                // Starting from valueCode means that both a non-success status and a JSON null
                // body return the input code unchanged.
                string returnValue = valueCode;//if webcall fails, returns apriori inserted value

                // Sends no standard pair. Example: field type "F", code "C" and Language "en" give
                // FT=F|VC=C|LANG=en.
                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getetimvaluedescription" + "/" + "FT={0}|VC={1}|LANG={2}", fieldType, valueCode, Global.Language));
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            // The body must be a JSON string literal, quoted text. A bare word
                            // would fail to deserialize and throw through Result.
                            string value = JsonConvert.DeserializeObject<string>(content);
                            if (value != null)
                                returnValue = value;
                        }
                        else
                        {
                            // Reached only on a success status with an empty body, so ErrorMessage
                            // then holds the status name, such as NoContent. A failed status
                            // leaves ErrorMessage unchanged.
                            ErrorMessage = response.StatusCode.ToString();
                        }
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Returns an empty string when the lookup fails or the body is JSON null, so callers need
        /// to check for empty text rather than null.
        /// </summary>
        public static string GetRGBForRAL(int ralNumber)
        {
            return Task.Run(() => GetRGBForRALASync(ralNumber)).Result;
        }

        private static async Task<string> GetRGBForRALASync(int ralNumber)
        {
            using (var client = GalritraAuthentication.GetWebHttpClient())
            {
                string returnValue = string.Empty;

                // The format has only {0}, so the route carries just the number. For example, 1000
                // gives api/catalog/getrgbforral/RAL=1000.
                HttpResponseMessage response = await client.GetAsync(string.Format(controller + "/getrgbforral" + "/" + "RAL={0}", ralNumber, Global.Language));
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Headers.Location;
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(content))
                        {
                            string value = JsonConvert.DeserializeObject<string>(content);
                            if (value != null)
                                returnValue = value;
                        }
                        else
                        {
                            // As in the value-description lookup, ErrorMessage is set only when a
                            // success status comes with an empty body.
                            ErrorMessage = response.StatusCode.ToString();
                        }
                    }
                }
                return returnValue;
            }
        }
    }
}
