// Stand-in for the vendor's web API and blob store (Global.WebUrl), which can't be had: a small HttpListener
// server on 127.0.0.1 answering only the endpoints the add-in calls, each answer computed from the JSON and
// files in its data folder and from the request's parameters. Licence check-out and licensed rights always
// refuse.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RalneFen.Stubs.WebService
{
    public partial class WebServiceServer : IDisposable
    {
        private readonly HttpListener m_listener = new HttpListener();
        private readonly Dictionary<string, Func<Request, Response>> m_routes = new Dictionary<string, Func<Request, Response>>(StringComparer.OrdinalIgnoreCase);
        private Thread m_thread;

        public int Port { get; }
        public string DataFolder { get; }
        public string BaseUrl => $"http://127.0.0.1:{Port}/";
        public Action<string> Log { get; set; } = s => { };

        public WebServiceServer(int port, string dataFolder)
        {
            Port = port;
            DataFolder = Path.GetFullPath(dataFolder);
            m_listener.Prefixes.Add(BaseUrl);

            m_routes["api/licensing/getblobsettings"] = GetBlobSettings;
            m_routes["api/licensing/getaddinmenubyversion"] = GetAddinMenuByVersion;
            m_routes["api/licensing/getclabexternalservices"] = GetClabExternalServices;
            m_routes["api/licensing/checkoutlicense"] = r => Response.Text(403, "No license available");
            m_routes["api/Update"] = GetUpdate;
            m_routes["api/licensing/releaselicense"] = r => Response.Json(true);
            m_routes["api/family/getacceptedculturesubpaths"] = GetAcceptedCultureSubPaths;
            m_routes["setups"] = r => DataFile(Path.Combine("setups", r.Rest));
            m_routes["blob"] = r => DataFile(Path.Combine("blob", r.Rest));
            m_routes["lookuptables"] = r => DataFile(Path.Combine("family", "lookuptables", r.Rest));
            RegisterPortalRoutes();
            RegisterCloudRoutes();
        }

        /// <summary>The catalogue, family, pipe-definition and solution endpoints (WebServiceServer.Cloud.cs).</summary>
        partial void RegisterCloudRoutes();

        public void Start()
        {
            m_listener.Start();
            m_thread = new Thread(Listen) { IsBackground = true, Name = "WebService" };
            m_thread.Start();
        }

        public void Stop()
        {
            if (m_listener.IsListening)
            {
                m_listener.Stop();
            }
            m_listener.Close();
        }

        public void Dispose()
        {
            Stop();
        }

        private void Listen()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            Response response;
            Request request = null;
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).Trim('/');
            try
            {
                // The longest route that starts the path wins; what follows it is the parameter part.
                string route = m_routes.Keys.Where(key => path.Equals(key, StringComparison.OrdinalIgnoreCase) || path.StartsWith(key + "/", StringComparison.OrdinalIgnoreCase))
                    .OrderByDescending(key => key.Length).FirstOrDefault();
                response = route == null
                    ? Response.Text(404, "No such endpoint")
                    : m_routes[route](request = new Request(context.Request, path.Substring(route.Length).Trim('/')));
            }
            catch (Exception ex)
            {
                response = Response.Text(500, ex.Message);
            }
            Log($"{context.Request.HttpMethod} /{path} -> {response.Status}");
            try
            {
                context.Response.StatusCode = response.Status;
                context.Response.ContentType = response.ContentType;
                context.Response.ContentLength64 = response.Body.Length;
                foreach (KeyValuePair<string, string> header in response.Headers)
                {
                    context.Response.AddHeader(header.Key, header.Value);
                }
                if (request?.SetCookie != null)
                {
                    context.Response.AddHeader("Set-Cookie", request.SetCookie);
                }
                if (response.LastModified.HasValue)
                {
                    context.Response.Headers[HttpResponseHeader.LastModified] = response.LastModified.Value.ToUniversalTime().ToString("R");
                }
                if (context.Request.HttpMethod != "HEAD")
                {
                    context.Response.OutputStream.Write(response.Body, 0, response.Body.Length);
                }
                context.Response.Close();
            }
            catch (Exception)
            {
                // the client went away
            }
        }

        // api/licensing/getblobsettings/LANG=xx: the blob URLs point at this server's blob store ({self}).
        private Response GetBlobSettings(Request request)
        {
            string text = ReadData("blobsettings.json");
            return text == null ? Response.Text(404, "No blob settings") : Response.JsonText(text.Replace("{self}", request.Self));
        }

        // api/licensing/getaddinmenubyversion/AT=..|VER=..|LANG=..: the menu of that add-in type (menus/<AT>.json,
        // or menus/<AT>.<LANG>.json when the language has its own), keeping the buttons whose version range holds VER.
        private Response GetAddinMenuByVersion(Request request)
        {
            string appType = request.Get("AT");
            string text = ReadData(Path.Combine("menus", $"{appType}.{request.Get("LANG")}.json")) ?? ReadData(Path.Combine("menus", $"{appType}.json"));
            if (string.IsNullOrEmpty(appType) || text == null)
            {
                return Response.Text(404, $"No menu for {appType}");
            }
            int version;
            int.TryParse(request.Get("VER"), out version);
            JArray ribbons = JArray.Parse(text);
            foreach (JToken panel in ribbons.SelectTokens("$[*].Panels[*]"))
            {
                FilterButtons((JArray)panel["Buttons"], version);
            }
            return Response.JsonText(ribbons.ToString(Formatting.None));
        }

        private static void FilterButtons(JArray buttons, int version)
        {
            if (buttons == null)
            {
                return;
            }
            foreach (JToken button in buttons.ToList())
            {
                if (!InRange(version, (string)button["StartVersion"], (string)button["EndVersion"]))
                {
                    button.Remove();
                    continue;
                }
                FilterButtons(button["ChildButtons"] as JArray, version);
            }
        }

        private static bool InRange(int version, string start, string end)
        {
            int from, to;
            return (!int.TryParse(start, out from) || version >= from) && (!int.TryParse(end, out to) || version <= to);
        }

        // api/licensing/getclabexternalservices/<name or none>: the external search services.
        private Response GetClabExternalServices(Request request)
        {
            JArray services = JArray.Parse(ReadData("externalservices.json") ?? "[]");
            if (!string.IsNullOrEmpty(request.Rest) && !request.Rest.Equals("none", StringComparison.OrdinalIgnoreCase))
            {
                services = new JArray(services.Where(item => request.Rest.Equals((string)item["ServiceName"], StringComparison.OrdinalIgnoreCase)));
            }
            return Response.JsonText(services.ToString(Formatting.None));
        }

        // api/Update?software=..&version=..: (in the portal's result envelope) the update of that software when its served version is newer
        // (Major, Minor or Fix by the first part that differs); no content when the client is up to date.
        private Response GetUpdate(Request request)
        {
            JObject updates = JObject.Parse(ReadData("portal/updates.json") ?? "{}");
            JToken update = updates[request.Get("software") ?? string.Empty];
            Version served, client;
            if (update == null || !Version.TryParse((string)update["Version"], out served) || !Version.TryParse(request.Get("version"), out client) || served <= client)
            {
                return new Response(204, "application/json", new byte[0]);
            }
            int updateType = served.Major != client.Major ? 0 : served.Minor != client.Minor ? 1 : 2;
            return Response.Json(new
            {
                ApiResultData = new
                {
                    UpdateType = updateType,
                    Url = ((string)update["Url"]).Replace("{self}", request.Self),
                    ReleaseNotesUrl = ((string)update["ReleaseNotesUrl"]).Replace("{self}", request.Self),
                }
            });
        }

        // api/family/getacceptedculturesubpaths/LANG=xx|BRD=..: the culture sub paths of the brand (or the
        // default ones), as a JSON string.
        private Response GetAcceptedCultureSubPaths(Request request)
        {
            JObject cultures = JObject.Parse(ReadData("culturesubpaths.json") ?? "{}");
            string brand = request.Get("BRD") ?? string.Empty;
            JToken value = cultures[brand] ?? cultures[string.Empty];
            return value == null ? Response.Text(404, "No culture sub paths") : Response.Json((string)value);
        }

        private Response DataFile(string relativePath)
        {
            string fullPath = Path.GetFullPath(Path.Combine(DataFolder, relativePath));
            if (!fullPath.StartsWith(DataFolder + Path.DirectorySeparatorChar) || !File.Exists(fullPath))
            {
                return Response.Text(404, "Not found");
            }
            return new Response(200, "application/octet-stream", File.ReadAllBytes(fullPath)) { LastModified = File.GetLastWriteTimeUtc(fullPath) };
        }

        private string ReadData(string relativePath)
        {
            string fullPath = Path.Combine(DataFolder, relativePath);
            return File.Exists(fullPath) ? File.ReadAllText(fullPath) : null;
        }

        public class Request
        {
            private readonly Dictionary<string, string> m_parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            public string Rest { get; }
            public string Self { get; }
            public string Method { get; }

            /// <summary>The request body (POST/PUT), empty when there is none.</summary>
            public string Body { get; }

            public System.Collections.Specialized.NameValueCollection Headers { get; }

            /// <summary>A session cookie the answer sets (the portal's sign-in).</summary>
            public string SetCookie { get; set; }

            public Request(HttpListenerRequest request, string rest)
            {
                Rest = rest;
                Headers = request.Headers;
                Self = $"{request.Url.Scheme}://{request.Url.Authority}/";
                Method = request.HttpMethod;
                using (StreamReader reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
                {
                    Body = request.HasEntityBody ? reader.ReadToEnd() : string.Empty;
                }
                // Parameters come as one path segment: KEY=value|KEY=value
                foreach (string part in rest.Split('|'))
                {
                    int index = part.IndexOf('=');
                    if (index > 0)
                    {
                        m_parameters[part.Substring(0, index)] = part.Substring(index + 1).TrimEnd('/');
                    }
                }
                foreach (string key in request.QueryString.AllKeys.Where(k => k != null))
                {
                    m_parameters[key] = request.QueryString[key];
                }
            }

            public string Cookie(string name)
            {
                return (Headers["Cookie"] ?? string.Empty).Split(';').Select(c => c.Trim().Split(new[] { '=' }, 2))
                    .Where(c => c.Length == 2 && c[0] == name).Select(c => c[1]).FirstOrDefault();
            }

            public string Get(string key)
            {
                string value;
                return m_parameters.TryGetValue(key, out value) ? value : null;
            }
        }

        public class Response
        {
            public int Status { get; }
            public string ContentType { get; }
            public byte[] Body { get; }
            public DateTime? LastModified { get; set; }
            public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();

            public Response(int status, string contentType, byte[] body)
            {
                Status = status;
                ContentType = contentType;
                Body = body;
            }

            public static Response Text(int status, string text) => new Response(status, "text/plain", Encoding.UTF8.GetBytes(text));
            public static Response JsonText(string json) => new Response(200, "application/json", Encoding.UTF8.GetBytes(json));
            public static Response Json(object value) => JsonText(JsonConvert.SerializeObject(value));
        }
    }
}
