/*
 * Fetches family, part, configuration, view-template and category data from a web service under
 * the api/family route and turns the JSON replies into the program's model types. Most public
 * methods block on a private async partner: they run it on the thread pool with Task.Run and wait
 * on Result, while the partner gets an HttpClient from GalritraAuthentication, puts pipe-separated
 * KEY=value pairs into the request path, and deserializes the body with Json.NET. Failure usually
 * shows as null, zero or an empty collection, and some paths also write text into the shared
 * static ErrorMessage. Two methods use WebClient and log exceptions instead of letting them
 * surface, one of them caching per brand in a static dictionary. One method also writes a lookup
 * CSV to disk, and another loads an image from a cloud store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Obsatia.Technics.Catalog;

using RalneFen.Definitions;
using RalneFen.General;

namespace RalneFen.CloudServices
{
	/// <summary>
	/// Holds no instance state; the only shared state is the ErrorMessage property and the
	/// per-brand culture cache, both static and visible to every caller.
	/// </summary>
	public static class FamilyProvider
	{
		/// <summary>
		/// Relative route prefix used by the GET requests; the two POST methods declare a local of
		/// the same name that holds the full action path with a trailing slash.
		/// </summary>
		static string controller = "api/family";
		/// <summary>
		/// Used as the Content-Type header on WebClient requests and as the media type of the JSON
		/// bodies sent by POST.
		/// </summary>
		static string mediatype = "application/json";

		#region Public static Properties

		/// <summary>
		/// Methods set this without clearing it first, so a value can remain from an earlier call;
		/// it is only meaningful when read right after a call that came back empty.
		/// </summary>
		public static string ErrorMessage
		{
			get;
			set;
		}
		#endregion

		/// <summary>
		/// Uses a WebClient from GalritraAuthentication and returns the container only when the
		/// reply carries an empty Status; a failure in the download or in either parse is logged
		/// and yields null with ErrorMessage untouched.
		/// </summary>
		public static FamilyContainer GetFamilyContainer(string familyName)
		{
			FamilyContainer returnValue = null;

			try
			{

				using (WebClient client = GalritraAuthentication.GetWebClient(false))
				{
					// BaseAddress lets the relative path below resolve against Global.WebUrl.
					client.BaseAddress = Global.WebUrl;
					client.Headers[HttpRequestHeader.ContentType] = mediatype;
					client.Headers.Add("Accept-Language", Global.Language);

					string webResult = client.DownloadString(string.Format("{0}/getfcresponse/{1}", controller, familyName));
					// The payload arrives as a JSON string literal that itself holds JSON, so the
					// body is decoded twice: first to the inner text, then into
					// FamilyContainerResponse.
					string dataresult = JsonConvert.DeserializeObject<string>(webResult);
					// An empty inner text ends the call with null and no ErrorMessage.
					if (string.IsNullOrEmpty(dataresult))
						return returnValue;

					FamilyContainerResponse response = JsonConvert.DeserializeObject<FamilyContainerResponse>(dataresult);

					// An empty Status marks success; otherwise Status and ErrorMessage are joined
					// on two lines, e.g. "NotFound" and "x" give "NotFound\nx", and null is
					// returned.
					if (String.IsNullOrEmpty(response.Status))
					{
						returnValue = response.FamilyContainer;
					}
					else
					{
						ErrorMessage = string.Format("{0}\n{1}", response.Status, response.ErrorMessage);
					}
				}
			}
			catch (Exception ex)
			{
				// Catches everything, including JSON errors, so callers see only a null result.
				RalneFen.Logging.Logging.ForApp("RalneFen").LogException(ex);
			}

			return returnValue;
		}


		/// <summary>
		/// Builds one filter segment from the non-empty arguments in a fixed order, joined by '|'
		/// and inserted into the path as given; e.g. partTypeCode "A", manufacturerCode "M",
		/// bIsSymbol true and no standard give "PT=A|MF=M|SB=1".
		/// </summary>
		public static RvtFamilyCollection GetRvtFamilies(string partTypeCode, string subTypeCode, string disciplineCode, string vakGebiedCode, string manufacturerCode, string nlSfbCode, bool bIsSymbol)
		{
			StringBuilder urlParams = new StringBuilder();

			if (!String.IsNullOrEmpty(partTypeCode))
			{
				urlParams.AppendFormat("PT={0}", partTypeCode);
			}

			if (!String.IsNullOrEmpty(subTypeCode))
			{
				// The separator is added only when a pair already precedes it, so the segment
				// never starts with '|'.
				if (urlParams.Length > 0)
					urlParams.Append("|");
				urlParams.AppendFormat("ST={0}", subTypeCode);
			}

			if (!String.IsNullOrEmpty(disciplineCode))
			{
				if (urlParams.Length > 0)
					urlParams.Append("|");
				urlParams.AppendFormat("DS={0}", disciplineCode);
			}

			if (!String.IsNullOrEmpty(vakGebiedCode))
			{
				if (urlParams.Length > 0)
					urlParams.Append("|");
				urlParams.AppendFormat("VG={0}", vakGebiedCode);
			}

			if (!String.IsNullOrEmpty(manufacturerCode))
			{
				if (urlParams.Length > 0)
					urlParams.Append("|");
				urlParams.AppendFormat("MF={0}", manufacturerCode);
			}

			if (!String.IsNullOrEmpty(nlSfbCode))
			{
				if (urlParams.Length > 0)
					urlParams.Append("|");
				urlParams.AppendFormat("SFB={0}", nlSfbCode);
			}

			// The pair is written only when the flag is true, so it is always SB=1; a false flag
			// leaves the key out entirely.
			if (bIsSymbol)
			{
				if (urlParams.Length > 0)
					urlParams.Append("|");
				urlParams.AppendFormat("SB={0}", bIsSymbol ? "1" : "0");
			}

			// The globally configured standard name is always the last pair when present.
			if (!string.IsNullOrEmpty(Global.StandardName))
			{
				if (urlParams.Length > 0)
					urlParams.Append("|");
				urlParams.Append("STD=" + Global.StandardName);
			}

			// Task.Run moves the async call to the thread pool and Result blocks until it
			// finishes; an exception inside it reaches the caller wrapped in an
			// AggregateException.
			return Task.Run(() => GetRvtFamiliesASync(urlParams.ToString())).Result;
		}

		/// <summary>
		/// Returns a collection only when the service answers with a success status and a non-empty
		/// JSON array; a failure status, an empty body or an empty array all give null.
		/// </summary>
		private async static Task<RvtFamilyCollection> GetRvtFamiliesASync(string urlParam )
		{
			using (HttpClient client = GalritraAuthentication.GetWebHttpClient(false))
			{
				RvtFamilyCollection returnValue = null;

				HttpResponseMessage response = await client.GetAsync(String.Format("{0}/getfamilies/{1}", controller, urlParam));

				// A failure status returns null without setting ErrorMessage.
				if (response.IsSuccessStatusCode)
				{
					Uri uri = response.Headers.Location;
					var result = await response.Content.ReadAsStringAsync();
					if (!string.IsNullOrEmpty(result))
					{
						// A body of JSON null deserializes to null and lands in the else branch
						// below.
						RvtFamily[] families = JsonConvert.DeserializeObject<RvtFamily[]>(result);
						if (families != null && families.Length > 0)
						{
							returnValue = new RvtFamilyCollection();
							foreach (var f in families)
							{
								returnValue.Add(f);
							}
						}
						else
						{
							// The status here is a success code, so the message reads like "OK"
							// and only tells the caller that nothing matched.
							ErrorMessage = response.StatusCode.ToString();
						}
					}
				}

				return returnValue;
			}
		}

		/// <summary>
		/// Blocks on the async lookup in the same way as GetRvtFamilies.
		/// </summary>
		public static RvtFamily GetRvtFamilyById(string id)
		{
			return Task.Run(() => GetRvtFamilyByIdASync(id)).Result;
		}

		/// <summary>
		/// Looks a family up by id with GET getrvtfamilybyid/{id}; null is returned on a failure
		/// status, an empty body or a JSON null body, and only the empty-body case sets
		/// ErrorMessage.
		/// </summary>
		private async static Task<RvtFamily> GetRvtFamilyByIdASync(string id)
		{
			using (HttpClient client = GalritraAuthentication.GetWebHttpClient(false))
			{
				RvtFamily returnValue = null;

				HttpResponseMessage response = await client.GetAsync(String.Format("{0}/getrvtfamilybyid/{1}", controller, id));

				if (response.IsSuccessStatusCode)
				{
					Uri uri = response.Headers.Location;
					var result = await response.Content.ReadAsStringAsync();
					if (!string.IsNullOrEmpty(result))
					{
						// A JSON null body yields null here, so the result stays null with no
						// message.
						RvtFamily values = JsonConvert.DeserializeObject<RvtFamily>(result);

						if (values != null)
						{
							returnValue = values;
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
		/// Blocks on the async lookup; the parameter is sent as the family code despite its name.
		/// </summary>
		public static RvtFamily GetRvtFamilyByCode(string id)
		{
			return Task.Run(() => GetRvtFamilyByCodeASync(id)).Result;
		}

		/// <summary>
		/// Same flow as the id lookup, but against getrvtfamilybycode; the value is inserted into
		/// the path as given.
		/// </summary>
		private async static Task<RvtFamily> GetRvtFamilyByCodeASync(string id)
		{
			using (HttpClient client = GalritraAuthentication.GetWebHttpClient(false))
			{
				RvtFamily returnValue = null;

				HttpResponseMessage response = await client.GetAsync(String.Format("{0}/getrvtfamilybycode/{1}", controller, id));

				if (response.IsSuccessStatusCode)
				{
					Uri uri = response.Headers.Location;
					var result = await response.Content.ReadAsStringAsync();
					if (!string.IsNullOrEmpty(result))
					{
						RvtFamily values = JsonConvert.DeserializeObject<RvtFamily>(result);

						if (values != null)
						{
							returnValue = values;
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
		/// Blocks on the async lookup by name.
		/// </summary>
		public static RvtFamily GetRvtFamilyByName(string name)
		{
			return Task.Run(() => GetRvtFamilyByNameASync(name)).Result;
		}
		/// <summary>
		/// Same flow as the id lookup, against getrvtfamilybyname with the name placed directly in
		/// the path.
		/// </summary>
		private async static Task<RvtFamily> GetRvtFamilyByNameASync(string name)
		{
			using (HttpClient client = GalritraAuthentication.GetWebHttpClient(false))
			{
				RvtFamily returnValue = null;

				HttpResponseMessage response = await client.GetAsync(String.Format("{0}/getrvtfamilybyname/{1}", controller, name));


				if (response.IsSuccessStatusCode)
				{
					Uri uri = response.Headers.Location;
					var result = await response.Content.ReadAsStringAsync();
					if (!string.IsNullOrEmpty(result))
					{
						RvtFamily values = JsonConvert.DeserializeObject<RvtFamily>(result);

						if (values != null)
						{
							returnValue = values;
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
		/// Fill familycontainer properties for each object in dictionary
		/// </summary>
		/// <param name="familyNames"></param>
		/// <returns></returns>
		public static Dictionary<string, FamilyContainer> GetRvtFamilyContainersByNames(IList<string> familyNames)
		{
			// Blocks on the POST below and returns its dictionary.
			return Task.Run(() => GetRvtFamilyContainersByNamesASync(familyNames)).Result;
		}

		/// <summary>
		/// Posts the names as a JSON array and returns the service's dictionary of containers keyed
		/// as the service sends them; any status other than 200, including other 2xx codes, gives
		/// an empty dictionary and puts the reason phrase in ErrorMessage.
		/// </summary>
		private async static Task<Dictionary<string, FamilyContainer>> GetRvtFamilyContainersByNamesASync(IList<string> familyNames)
		{
			Dictionary<string, FamilyContainer> returnValue = new Dictionary<string, FamilyContainer>();

			HttpContent postContent = new StringContent(JsonConvert.SerializeObject(familyNames), Encoding.UTF8, mediatype);

			using (HttpClient httpClient = GalritraAuthentication.GetWebHttpClient(false))
			{
				// The target is absolute and built by concatenation, so Global.WebUrl must end
				// with '/' for the action path to join correctly.
				string url = Global.WebUrl;

				// Language and version headers are added to this client's defaults so they travel
				// with the POST.
				httpClient.DefaultRequestHeaders.Add("Accept-Language", Global.Language);
				httpClient.DefaultRequestHeaders.Add("X-RvtVersion", Global.RevitVersion);
				
				string controller = "api/family/fillfamilycontainers/";
				HttpResponseMessage response = await httpClient.PostAsync(url + controller, postContent);

				if (response.StatusCode != System.Net.HttpStatusCode.OK)
				{
					ErrorMessage = response.ReasonPhrase;
					return returnValue;
				}
				if (response.Content != null)
				{
					string strResult = await response.Content.ReadAsStringAsync();
					if (!string.IsNullOrEmpty(strResult))
					{
						// A body of JSON null replaces the empty dictionary with null.
						returnValue = JsonConvert.DeserializeObject<Dictionary<string, FamilyContainer>>(strResult);
					}
				}
			}
			return returnValue;
		}


		/// <summary>
		/// Blocks on the async POST; it sends part keys to the same fillfamilycontainers action the
		/// by-names method uses.
		/// </summary>
		public static Dictionary<string, FamilyContainer> GetMIDENOFamilyContainers(IList<string> partKeys)
		{
			return Task.Run(() => GetMIDENOFamilyContainersASync(partKeys)).Result;
		}

		/// <summary>
		/// Identical in request, headers and result handling to GetRvtFamilyContainersByNamesASync;
		/// only the content of the posted list differs.
		/// </summary>
		private async static Task<Dictionary<string, FamilyContainer>> GetMIDENOFamilyContainersASync(IList<string> partKeys)
		{
			Dictionary<string, FamilyContainer> returnValue = new Dictionary<string, FamilyContainer>();

			HttpContent postContent = new StringContent(JsonConvert.SerializeObject(partKeys), Encoding.UTF8, mediatype);

			using (HttpClient httpClient = GalritraAuthentication.GetWebHttpClient(false))
			{
				httpClient.DefaultRequestHeaders.Add("Accept-Language", Global.Language);
				httpClient.DefaultRequestHeaders.Add("X-RvtVersion", Global.RevitVersion);

				string url = Global.WebUrl;
				string controller = "api/family/fillfamilycontainers/";
				HttpResponseMessage response = await httpClient.PostAsync(url + controller, postContent);

				if (response.StatusCode != System.Net.HttpStatusCode.OK)
				{
					ErrorMessage = response.ReasonPhrase;
					return returnValue;
				}
				if (response.Content != null)
				{
					string strResult = await response.Content.ReadAsStringAsync();
					if (!string.IsNullOrEmpty(strResult))
					{
						returnValue = JsonConvert.DeserializeObject<Dictionary<string, FamilyContainer>>(strResult);
					}
				}
			}
			return returnValue;
		}


		#region ViewTemplate information
		/// <summary>
		/// Blocks on the async view-template lookup.
		/// </summary>
		public static RvtViewTemplate GetViewTemplate(string templateName)
		{
			return Task.Run(() => GetViewTemplateASync(templateName)).Result;
		}

		/// <summary>
		/// GETs getviewtemplate/{templateName}; null on a failure status, an empty body or JSON
		/// null, with ErrorMessage set only for an empty body.
		/// </summary>
		private async static Task<RvtViewTemplate> GetViewTemplateASync(string templateName)
		{
			using (HttpClient client = GalritraAuthentication.GetWebHttpClient(false))
			{
				RvtViewTemplate returnValue = null;

				HttpResponseMessage response = await client.GetAsync(String.Format("{0}/getviewtemplate/{1}", controller, templateName));

				if (response.IsSuccessStatusCode)
				{
					Uri uri = response.Headers.Location;
					var result = await response.Content.ReadAsStringAsync();
					if (!string.IsNullOrEmpty(result))
					{
						RvtViewTemplate values = JsonConvert.DeserializeObject<RvtViewTemplate>(result);

						if (values != null)
						{
							returnValue = values;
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
		#endregion


		#region Configuration

		/// <summary>
		/// Blocks on the async configuration lookup.
		/// </summary>
		public static FamilyConfigurationSettings GetFamilyConfiguration(string familyname, string subtypeCode, string nodeImplementationNr)
		{
			return Task.Run(() => GetFamilyConfigurationASync(familyname, subtypeCode, nodeImplementationNr)).Result;
		}

		/// <summary>
		/// Builds getfamilyconfiguration/{name}[|SC=..|UC=..]|LANG=..[|STD=..]; e.g. familyname
		/// "Pump.rfa", subtype "S1", empty node number, language "en" and no standard give
		/// "api/family/getfamilyconfiguration/Pump|SC=S1|UC=|LANG=en".
		/// </summary>
		private async static Task<FamilyConfigurationSettings> GetFamilyConfigurationASync(string familyname, string subtypeCode, string nodeImplementationNr)
		{
			using (HttpClient client = GalritraAuthentication.GetWebHttpClient(false))
			{
				// Raises the timeout for this request to one minute.
				client.Timeout = new System.TimeSpan(0, 1, 0);
				FamilyConfigurationSettings returnValue = null;

				#region ensure removal of .rfa family extension

				// The extension is dropped case-insensitively; a null familyname throws here and
				// surfaces through the wrapper's Result.
				if (familyname.EndsWith(".rfa", StringComparison.InvariantCultureIgnoreCase))
				{
					familyname = familyname.Substring(0, familyname.Length - 4);
				}
				#endregion

				string urlParams = string.Empty;

				// SC and UC are written together whenever either is set, leaving the missing one
				// empty.
				if (!String.IsNullOrEmpty(subtypeCode) || !String.IsNullOrEmpty(nodeImplementationNr))
				{
					urlParams = string.Format("|SC={0}|UC={1}", subtypeCode, nodeImplementationNr);
				}
				// STD is appended only when a standard name is configured globally.
				var stdName = !String.IsNullOrEmpty(Global.StandardName) ? "|STD=" + Global.StandardName : string.Empty;

				HttpResponseMessage response = await client.GetAsync(String.Format("{0}/getfamilyconfiguration/{1}{2}|LANG={3}{4}", 
					controller, familyname, urlParams, Global.Language, stdName));				

				if (response.IsSuccessStatusCode)
				{
					Uri uri = response.Headers.Location;
					var result = await response.Content.ReadAsStringAsync();
					if (!string.IsNullOrEmpty(result))
					{
						FamilyConfigurationSettings values = JsonConvert.DeserializeObject<FamilyConfigurationSettings>(result);

						if (values != null)
						{
							returnValue = values;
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
		/// Blocks on the async configuration lookup by code.
		/// </summary>
		public static FamilyConfigurationSettings GetFamilyConfigurationByCode(string familycode)
		{
			return Task.Run(() => GetFamilyConfigurationByCodeASync(familycode)).Result;
		}

		/// <summary>
		/// Reuses the getfamilyconfiguration route with the fixed family segment dummyfamily and
		/// passes the code as FC, followed by LANG and the optional STD.
		/// </summary>
		private async static Task<FamilyConfigurationSettings> GetFamilyConfigurationByCodeASync(string familycode)
		{
			using (HttpClient client = GalritraAuthentication.GetWebHttpClient(false))
			{
				client.Timeout = new System.TimeSpan(0, 1, 0);
				FamilyConfigurationSettings returnValue = null;


				var stdName = !String.IsNullOrEmpty(Global.StandardName) ? "|STD=" + Global.StandardName : string.Empty;

				HttpResponseMessage response = await client.GetAsync(String.Format("{0}/getfamilyconfiguration/dummyfamily|FC={1}|LANG={2}{3}", 
					controller, familycode, Global.Language, stdName));

				if (response.IsSuccessStatusCode)
				{
					Uri uri = response.Headers.Location;
					var result = await response.Content.ReadAsStringAsync();
					if (!string.IsNullOrEmpty(result))
					{
						FamilyConfigurationSettings values = JsonConvert.DeserializeObject<FamilyConfigurationSettings>(result);

						if (values != null)
						{
							returnValue = values;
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
		#endregion


		/// <summary>
		/// Blocks on the async R188 lookup.
		/// </summary>
		public static FamilyContainer GetFamilyPathForR188Code(string familycode)
		{
			return Task.Run(() => GetFamilyPathForR188CodeASync(familycode)).Result;
		}

		/// <summary>
		/// Builds a FamilyContainer locally from the "path" and "familyName" fields of the reply
		/// rather than deserializing a container.
		/// </summary>
		private async static Task<FamilyContainer> GetFamilyPathForR188CodeASync(string familycode)
		{
			using (HttpClient client = GalritraAuthentication.GetWebHttpClient(false))
			{
				client.Timeout = new System.TimeSpan(0, 1, 0);

				FamilyContainer returnValue = null;

				var stdName = !String.IsNullOrEmpty(Global.StandardName) ? "|STD=" + Global.StandardName : string.Empty;

				HttpResponseMessage response = await client.GetAsync(String.Format("{0}/getfamilypathbyr188code/R188={1}|LANG={2}{3}", 
					controller, familycode, Global.Language, stdName));

				if (response.IsSuccessStatusCode)
				{
					Uri uri = response.Headers.Location;
					var result = await response.Content.ReadAsStringAsync();

					if (!string.IsNullOrEmpty(result))
					{
						// JObject.Parse needs the body to be a JSON object; anything else throws
						// and reaches the caller through Result.
						var resultFamilyConfiguration = JObject.Parse(result);
						if (resultFamilyConfiguration != null)
						{
                            string filePath = (string)resultFamilyConfiguration["path"];

                            string fileName = (string)resultFamilyConfiguration["familyName"];

                            // Path and name are joined without a separator, so "path" must end
                            // with one; e.g. "fam/pumps/" and "Pump" give "fam/pumps/Pump.rfa"
                            // after the extension check below.
                            filePath = (filePath + fileName).Trim();

							if (!filePath.ToLower().EndsWith(".rfa"))
								filePath += ".rfa";

                            string name = ((string)resultFamilyConfiguration["familyName"]).Trim();
							if (name.ToLower().EndsWith(".rfa"))
								name = name.Substring(0, name.Length - 4);

							// FamilyName keeps the raw field from the reply, and standard and
							// culture come from Global, not from the reply.
							returnValue = new FamilyContainer
							{
								FamilyCode = familycode,
								Path = filePath,
								FamilyName = (string)resultFamilyConfiguration["familyName"],
								StandardName = Global.StandardName,
								Culture = Global.Language
							};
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

		#region FamilyContainer info

		/// <summary>
		/// Blocks on the async lookup, which may take up to fifteen minutes.
		/// </summary>
		public static Uri GetFamilyContainersURI4Family(string familyname, bool forceRecreate, int pageNr, int pageSize)
		{
			return Task.Run(() => GetFamilyContainersURI4FamilyASync(familyname, forceRecreate, pageNr, pageSize)).Result;
		}

		/// <summary>
		/// Asks for a page of containers for one family and returns only the address mapped to that
		/// family's .rfa file name, or null when the status fails, the body is empty or the key is
		/// missing.
		/// </summary>
		private async static Task<Uri> GetFamilyContainersURI4FamilyASync(string familyname, bool forceRecreate, int pageNr, int pageSize)
		{
			using (HttpClient client = GalritraAuthentication.GetWebHttpClient(false))
			{
				// A fifteen-minute timeout, the longest used in this class.
				client.Timeout = new System.TimeSpan(0, 15, 0);

				Uri returnValue = null;

				#region ensure removal of .rfa family extension

				if (familyname.EndsWith(".rfa", StringComparison.InvariantCultureIgnoreCase))
				{
					familyname = familyname.Substring(0, familyname.Length - 4);
				}
				#endregion

				// PAGE and PS are always sent; FU=1 is added only when forceRecreate is set.
				string urlParams = string.Format("|PAGE={0}|PS={1}", pageNr, pageSize);
				if (forceRecreate)
				{
					urlParams += string.Format("|FU=1");
				}

				var stdName = !String.IsNullOrEmpty(Global.StandardName) ? "|STD=" + Global.StandardName : string.Empty;

				HttpResponseMessage response = await client.GetAsync(String.Format("{0}/getfamilycontainers4family/{1}{2}|LANG={3}{4}/", 
					controller, familyname, urlParams, Global.Language, stdName));

				if (response.IsSuccessStatusCode)
				{
					Uri uri = response.Headers.Location;
					var result = await response.Content.ReadAsStringAsync();
					if (!string.IsNullOrEmpty(result))
					{
						var dicFamilyContainers = JsonConvert.DeserializeObject<Dictionary<string, string>>(result);
						if (dicFamilyContainers != null)
						{
							// The key is the stripped name plus lower-case ".rfa" and the lookup
							// is case-sensitive, so "Pump.RFA" is looked up as "Pump.rfa".
							if (!dicFamilyContainers.ContainsKey(familyname + ".rfa"))
								return returnValue;
							// new Uri requires an absolute address; a relative path in the reply
							// throws UriFormatException.
							var path = dicFamilyContainers[familyname + ".rfa"];
							if (!string.IsNullOrEmpty(path))
								returnValue = new Uri(path);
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
		/// Blocks on the async count lookup.
		/// </summary>
		public static int GetArticleCount4Family(string familyname)
		{
			return Task.Run(() => GetArticleCount4FamilyASync(familyname)).Result;
		}

		/// <summary>
		/// Returns the article count for the family's .rfa key from the reply's name-to-count map;
		/// 0 is returned both for a real zero and for any failure or missing key.
		/// </summary>
		private async static Task<int> GetArticleCount4FamilyASync(string familyname)
		{
			using (HttpClient client = GalritraAuthentication.GetWebHttpClient(false))
			{
				// Uses a five-minute timeout.
				client.Timeout = new System.TimeSpan(0, 5, 0);

				int returnValue = 0;

				#region ensure removal of .rfa family extension

				if (familyname.EndsWith(".rfa", StringComparison.InvariantCultureIgnoreCase))
				{
					familyname = familyname.Substring(0, familyname.Length - 4);
				}
				#endregion
				var stdName = !String.IsNullOrEmpty(Global.StandardName) ? "|STD=" + Global.StandardName : string.Empty;

				HttpResponseMessage response = await client.GetAsync(String.Format("{0}/getarticlecount4family/{1}|LANG={2}{3}", 
					controller, familyname, Global.Language, stdName));

				if (response.IsSuccessStatusCode)
				{
					Uri uri = response.Headers.Location;
					var result = await response.Content.ReadAsStringAsync();
					if (!string.IsNullOrEmpty(result))
					{
						var dicArticleCount = JsonConvert.DeserializeObject<Dictionary<string, int>>(result);
						if (dicArticleCount != null)
						{
							if (!dicArticleCount.ContainsKey(familyname + ".rfa"))
								return returnValue;
							returnValue = dicArticleCount[familyname + ".rfa"];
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
		/// Blocks on the async lookup; brand defaults to "IDX".
		/// </summary>
		public static FamilyContainer GetFamilyContainerForPart(string partId, string manuCode, string articleNr, string brand = "IDX")
		{
			return Task.Run(() => GetFamilyContainerForPartASync(partId, manuCode, articleNr, brand)).Result;
		}

		/// <summary>
		/// GETs getfamilycontainer4part with LANG, BRD, PID, MC and ART from Global and the
		/// arguments; articleNr goes in as given, whereas GetPartForPartIdASync escapes it. No
		/// ErrorMessage is set on failure.
		/// </summary>
		private async static Task<FamilyContainer> GetFamilyContainerForPartASync(string partId, string manuCode, string articleNr, string brand)
		{
			using (HttpClient client = GalritraAuthentication.GetWebHttpClient(false))
			{

				FamilyContainer returnValue = null;

				// An explicit null or empty brand also falls back to "IDX", matching the parameter
				// default.
				if (String.IsNullOrEmpty(brand))
					brand = "IDX";
				var stdName = !String.IsNullOrEmpty(Global.StandardName) ? "|STD=" + Global.StandardName : string.Empty;

				HttpResponseMessage response = await client.GetAsync(String.Format("{0}/getfamilycontainer4part/LANG={1}|BRD={2}|PID={3}|MC={4}|ART={5}{6}/", 
					controller, Global.Language, brand, partId, manuCode, articleNr, stdName));

				if (response.IsSuccessStatusCode)
				{
					Uri uri = response.Headers.Location;
					var result = await response.Content.ReadAsStringAsync();

					if (!string.IsNullOrEmpty(result))
					{
						returnValue = JsonConvert.DeserializeObject<FamilyContainer>(result);

					}
				}

				return returnValue;
			}
		}

		/// <summary>
		/// Blocks on the async lookup; culture, standard and Revit version come from the arguments,
		/// not from Global.
		/// </summary>
		public static FamilyContainer GetFamilyContainerForProductID(string productId, string revitVersion, string style, string token, string culture, string standardName, string productVersion)
		{
			return Task.Run(() => GetFamilyContainerForProductASync(productId, revitVersion, style, token, culture, standardName, productVersion)).Result;
		}

		/// <summary>
		/// Sends the token as a Basic Authorization header as given, so it must already be in the
		/// encoded form the header expects.
		/// </summary>
		private async static Task<FamilyContainer> GetFamilyContainerForProductASync(string productId, string revitVersion, string style, string token, string culture, string standardName, string productVersion)
		{
			using (HttpClient client = GalritraAuthentication.GetWebHttpClient(false))
			{
				client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", token);
				FamilyContainer returnValue = null;

				if (String.IsNullOrEmpty(style))
					style = "IDX";

				var stdName = !String.IsNullOrEmpty(standardName) ? "|STD=" + standardName : string.Empty;
				string verPosOrExp = string.Empty;
				// Only styles other than IDX, DALRIVIK and FLX carry a version filter; for those three
				// the product version is ignored.
				if (!String.IsNullOrEmpty(productVersion) && !style.Equals("IDX") && !style.Equals("DALRIVIK") && !style.Equals("FLX"))
				{
					// Everything from the first capital T onward is cut off, leaving the date part
					// of a timestamp.
					if (productVersion.Contains("T"))
					{
						productVersion = productVersion.Substring(0, productVersion.IndexOf("T"));
					}

					// IsMatch is not anchored, so any text containing four digits, dash, two
					// digits, dash, two digits qualifies; otherwise VER is silently left out.
					Regex rg = new Regex(@"\d{4}-\d{2}-\d{2}");

					if (rg.IsMatch(productVersion))
					{
						verPosOrExp = string.Format("|VER={0}", productVersion);
					}
				}
				
				// Pair order is LANG, BRD, PID, RVT, then STD and VER when present, ending with a
				// slash.
				HttpResponseMessage response = 
					await client.GetAsync(String.Format("{0}/getfamilycontainer4productid/LANG={1}|BRD={2}|PID={3}|RVT={4}{5}{6}/", 
					controller, culture, style, productId, revitVersion, stdName, verPosOrExp));

				if (response.IsSuccessStatusCode)
				{
					Uri uri = response.Headers.Location;
					var result = await response.Content.ReadAsStringAsync();

					if (!string.IsNullOrEmpty(result))
					{
						returnValue = JsonConvert.DeserializeObject<FamilyContainer>(result);

					}
				}

				return returnValue;
			}
		}

		/// <summary>
		/// Blocks on the async lookup; isCLABFromRalneFen adds CFT=1 to the request.
		/// </summary>
		public static FamilyContainer GetFamilyContainerWithLookupForProduct(string productGUID, string manufacturerCode, string revitversion, string brand, string securityToken, string language, string standardName, string packageVersion, bool isCLABFromRalneFen = false)
		{
			return Task.Run(() => GetFamilyContainerWithLookupForProductASync(productGUID, manufacturerCode, revitversion, brand, securityToken, language, standardName, packageVersion, isCLABFromRalneFen)).Result;
		}

		/// <summary>
		/// Fetches a FamilyContainerDownload and returns its FamilyContainer; when the reply also
		/// carries lookup data, that data is written as a CSV file under the Pipe folder of
		/// Global.LookUpTableLocation before returning.
		/// </summary>
		private async static Task<FamilyContainer> GetFamilyContainerWithLookupForProductASync(string productId, string manufacturerCode, string revitVersion, string style, string token, string culture, string standardName, string productVersion, bool isCLABFromRalneFen = false)
		{
			using (HttpClient client = GalritraAuthentication.GetWebHttpClient(false))
			{
				FamilyContainer returnValue = null;

				if (String.IsNullOrEmpty(style))
					style = "IDX";
				var stdName = !String.IsNullOrEmpty(standardName) ? "|STD=" + standardName : string.Empty;

				string verPosOrExp = string.Empty;
				bool isManufacturerStyle = style.Equals("IDX") || style.Equals("DALRIVIK") || style.Equals("FLX");
				if (!String.IsNullOrEmpty(productVersion) && !isManufacturerStyle)
				{
					// The Basic token is only attached when a version is sent and the style is not
					// IDX, DALRIVIK or FLX; other requests from this method go out with whatever
					// headers the authentication client already carries.
					client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", token);


					// Same date trimming and pattern check as GetFamilyContainerForProductASync.
					if (productVersion.Contains("T"))
						productVersion = productVersion.Substring(0, productVersion.IndexOf("T"));

					Regex rg = new Regex(@"\d{4}-\d{2}-\d{2}");
					if (rg.IsMatch(productVersion))
					{
						verPosOrExp = string.Format("|VER={0}", productVersion);
					}
				}

				// PMC and CFT follow STD and VER in the path, each only when set.
				string manufacturerPart = string.IsNullOrEmpty(manufacturerCode) ? "" : "|PMC=" + manufacturerCode;
				string isCLABFromRalneFenPart = isCLABFromRalneFen ? "|CFT=1" : "";
				HttpResponseMessage response = 
					await client.GetAsync(String.Format("{0}/getfamilycontainerwithlookup4productid/LANG={1}|BRD={2}|PID={3}|RVT={4}{5}{6}{7}{8}/", controller, culture, style, productId, revitVersion, stdName, verPosOrExp, manufacturerPart, isCLABFromRalneFenPart));

				if (response.IsSuccessStatusCode)
				{
					Uri uri = response.Headers.Location;
					var result = await response.Content.ReadAsStringAsync();

					if (!string.IsNullOrEmpty(result))
					{
						FamilyContainerDownload familyContainerDownload = JsonConvert.DeserializeObject<FamilyContainerDownload>(result);

						if (familyContainerDownload != null)
						{
							returnValue = familyContainerDownload.FamilyContainer;

							//setting up the lut table if one is sent from the productstore
							if (!String.IsNullOrEmpty(familyContainerDownload.LookupData))
							{
								// The file name comes from LookupFileName, or else from the
								// container's "Lookup Table Name" parameter; with neither, the
								// container is returned and nothing is written.
								string fileNameOnDisk = !string.IsNullOrEmpty(familyContainerDownload.LookupFileName) ? familyContainerDownload.LookupFileName :
									returnValue.ParameterValues.ContainsKey("Lookup Table Name") ? returnValue.ParameterValues["Lookup Table Name"] : "";
								if (string.IsNullOrEmpty(fileNameOnDisk))
									return returnValue;
								// The check is case-sensitive, so "Table.CSV" becomes
								// "Table.CSV.csv".
								if (!fileNameOnDisk.EndsWith(".csv"))
									fileNameOnDisk += ".csv";
								string pipeLocationPath = Path.Combine(Global.LookUpTableLocation, "Pipe");
								string lookupContent = familyContainerDownload.LookupData;
								if (!String.IsNullOrEmpty(lookupContent))
								{
									string lookupCSVFile = Path.Combine(pipeLocationPath, fileNameOnDisk);
									// The folder prefix gets exactly one trailing separator so
									// that a sibling folder such as "Pipe2" cannot pass the prefix
									// test below.
									string pipeLocationFullPath = Path.GetFullPath(pipeLocationPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
									// A name that resolves outside the Pipe folder, e.g.
									// "..\x.csv", skips the write and returns the container.
									if (!Path.GetFullPath(lookupCSVFile).StartsWith(pipeLocationFullPath, StringComparison.OrdinalIgnoreCase))
										return returnValue;
									FileInfo fileInfo = new FileInfo(lookupCSVFile);

									// Overwrite the file if it exists.
									if (fileInfo.Exists)
									{
										fileInfo.Delete();
									}

									// Creates the Pipe folder on first use.
									if (!fileInfo.Directory.Exists)
									{
										fileInfo.Directory.Create();
									}

									// StreamWriter writes the text as UTF-8 by default.
									using (TextWriter tw = new StreamWriter(lookupCSVFile))
									{
										tw.Write(lookupContent);
										tw.Close();
									}

									// Creation time takes the service's lookup timestamp while
									// last-write time is set to now; both are left as the system
									// set them when no timestamp is sent.
									if (familyContainerDownload.LookupDateTime != null)
									{
										File.SetCreationTime(fileInfo.FullName, (DateTime)familyContainerDownload.LookupDateTime);
										File.SetLastWriteTime(fileInfo.FullName, DateTime.Now);
									}
								}
							}
						}
					}
				}

				return returnValue;
			}
		}

		/// <summary>
		/// Blocks on the async name search.
		/// </summary>
		public static IList<string> GetFamilyNamesForSyntax(string nameSyntax)
		{
			return Task.Run(() => GetFamilyNamesForSyntaxASync(nameSyntax)).Result;
		}
		/// <summary>
		/// GETs getallfamilynamesbysyntax/{nameSyntax}/ with a five-minute timeout; returns an
		/// empty list on failure, and null if the body is JSON null.
		/// </summary>
		private async static Task<IList<string>> GetFamilyNamesForSyntaxASync(string nameSyntax)
		{
			using (HttpClient client = GalritraAuthentication.GetWebHttpClient(false))
			{
				client.Timeout = new System.TimeSpan(0, 5, 0);

				IList<string> returnValue = new List<string>();
				var stdName = !String.IsNullOrEmpty(Global.StandardName) ? "|STD=" + Global.StandardName : string.Empty;

				HttpResponseMessage response = await client.GetAsync(String.Format("{0}/getallfamilynamesbysyntax/{1}/", controller, nameSyntax));

				if (response.IsSuccessStatusCode)
				{
					Uri uri = response.Headers.Location;
					var result = await response.Content.ReadAsStringAsync();
					if (!string.IsNullOrEmpty(result))
					{
						returnValue = JsonConvert.DeserializeObject<IList<string>>(result);
					}
					else
					{
						ErrorMessage = response.StatusCode.ToString();
					}
				}

				return returnValue;
			}
		}
		#endregion

		#region Part info

		/// <summary>
		/// Blocks on the async part lookup; brand defaults to "IDX".
		/// </summary>
		public static Part GetPartForPartId(string partId, string manuCode, string articleNr, string brand = "IDX")
		{
			return Task.Run(() => GetPartForPartIdASync(partId, manuCode, articleNr, brand)).Result;
		}

		/// <summary>
		/// Returns the deserialized Part or null; unlike the container-for-part lookup it escapes
		/// the article number, e.g. "A/1" is sent as "A%2F1" so it stays one path value.
		/// </summary>
		private async static Task<Part> GetPartForPartIdASync(string partId, string manuCode, string articleNr, string brand)
		{
			using (HttpClient client = GalritraAuthentication.GetWebHttpClient(false))
			{
				Part returnValue = null;

				if (String.IsNullOrEmpty(brand))
					brand = "IDX";
				var stdName = !String.IsNullOrEmpty(Global.StandardName) ? "|STD=" + Global.StandardName : string.Empty;

				HttpResponseMessage response = await client.GetAsync(String.Format("{0}/getpart4partid/LANG={1}|BRD={2}|PID={3}|MC={4}|ART={5}{6}/", 
					controller, Global.Language, brand, partId, manuCode, System.Uri.EscapeDataString(articleNr), stdName));

				if (response.IsSuccessStatusCode)
				{
					Uri uri = response.Headers.Location;
					var result = await response.Content.ReadAsStringAsync();

					if (!string.IsNullOrEmpty(result))
					{
						returnValue = JsonConvert.DeserializeObject<Part>(result);

					}
				}

				return returnValue;
			}
		}

		#endregion

		#region Blob FamilyContainers

		/// <summary>
		/// Builds a blob path without any network call: content root, the literal %rvtversion%
		/// token, the culture sub path, the sub path with '\' turned into '/' and every ".rfa"
		/// removed, then the family name plus ".rfa".
		/// </summary>
		public static FamilyContainer GetBlobFamilyContainer(string familyName, string subPath)
		{
			var famCont = new FamilyContainer()
			{
				FamilyName = familyName,
				Path = string.Format(Global.BlobSettings.ContentBlob + "%rvtversion%/{2}{0}/{1}.rfa", subPath.Replace("\\", "/").Replace(".rfa", ""), familyName, Global.GetCultureSubPath())
			};

			return famCont;
		}
		#endregion

		#region Image

		/// <summary>
		/// Returns null when either argument is empty or the cloud store yields no stream.
		/// </summary>
		public static System.Drawing.Image GetImage(string name, string path)
		{
			System.Drawing.Image returnValue = null;

			if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(path))
				return returnValue;

			// A new CloudStore is created and connected on every call.
			CloudStore cs = new CloudStore();
			cs.SetRalneFenConnection();
			Stream streamIm = cs.GetImageFromCloud(name, path);
			if (streamIm != null)
			{
				// The cloud stream is copied into memory and released; the memory copy stays open
				// for the lifetime of the returned image, as the image requires.
				using (streamIm)
				{
					MemoryStream imageData = new MemoryStream();
					// A blob read leaves the stream at its end, so it is copied from the start.
					streamIm.Position = 0;
					streamIm.CopyTo(imageData);
					imageData.Position = 0;
					// The true argument asks for the image's embedded color management data to be
					// applied.
					returnValue = System.Drawing.Image.FromStream(imageData, true);
				}
			}

			return returnValue;
		}
		#endregion

		/// <summary>
		/// Get list of accepted Culture SubPaths for the SetCurrentCulture
		/// </summary>
		/// <returns> sub path string with the \ as circuit splitter</returns>
		public static string GetAcceptedCultureSubPaths()
		{
			// An empty brand skips both the BRD pair and the cache.
			return GetAcceptedCultureSubPaths("");
		}

		/// <summary>
		/// Uses a plain WebClient rather than GalritraAuthentication, decodes a double-encoded JSON
		/// string, and caches non-empty results per non-empty brand; any exception is logged and an
		/// empty string is returned.
		/// </summary>
		public static string GetAcceptedCultureSubPaths(string brand)
		{
			string returnValue = string.Empty;

			try
			{
				// get from local cache if have been known before
				if (!string.IsNullOrEmpty(brand) && BrandCultureDict.ContainsKey(brand))
				{
					return BrandCultureDict[brand];
				}

				using (WebClient client = new WebClient())
				{
					client.BaseAddress = Global.WebUrl;
					client.Headers[HttpRequestHeader.ContentType] = mediatype;
					client.Headers.Add("Accept-Language", Global.Language);
					// BRD is appended only for a non-empty brand.
					string langbrandPart = (string.IsNullOrEmpty(brand) ? "" : "|BRD=" + brand);
					string webResult = client.DownloadString(string.Format("{0}/getacceptedculturesubpaths/LANG={1}{2}", controller, Global.Language, langbrandPart));
					string dataresult = JsonConvert.DeserializeObject<string>(webResult);
					// An empty answer is not cached, so the next call for that brand asks the
					// service again.
					if (string.IsNullOrEmpty(dataresult))
						return returnValue;

					returnValue = dataresult;

					// store result in local cache
					if (!string.IsNullOrEmpty(brand))
					{
						BrandCultureDict.Add(brand, returnValue);
					}
				}
			}
			catch (Exception ex)
			{
				// Errors from download, decoding or caching end here and leave an empty result.
				RalneFen.Logging.Logging.ForApp("RalneFen").LogException(ex);
			}

			return returnValue;
		}
		/// <summary>
		/// Local cache of accepted culture sub paths per brand
		/// </summary>
		static Dictionary<string, string> BrandCultureDict = new Dictionary<string, string>();

		/// <summary>
		/// Blocks on the async category lookup.
		/// </summary>
		public static IList<string> GetCategories(string elementType)
		{
			return Task.Run(() => GetCategoriesASync(elementType)).Result;
		}
		/// <summary>
		/// GETs getcategories/TYP={elementType}/ with a five-minute timeout; returns an empty list
		/// on failure and sets ErrorMessage only when a success status comes with an empty body.
		/// </summary>
		private async static Task<IList<string>> GetCategoriesASync(string elementType)
		{
			using (HttpClient client = GalritraAuthentication.GetWebHttpClient(false))
			{
				client.Timeout = new System.TimeSpan(0, 5, 0);

				IList<string> returnValue = new List<string>();

				HttpResponseMessage response = await client.GetAsync(String.Format("{0}/getcategories/TYP={1}/", controller, elementType));

				if (response.IsSuccessStatusCode)
				{
					var result = await response.Content.ReadAsStringAsync();
					if (!string.IsNullOrEmpty(result))
					{
						returnValue = JsonConvert.DeserializeObject<IList<string>>(result);
					}
					else
					{
						ErrorMessage = response.StatusCode.ToString();
					}
				}

				return returnValue;
			}
		}
	}
}
