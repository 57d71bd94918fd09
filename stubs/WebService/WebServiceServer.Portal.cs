// Stand-in for the vendor's portal / sign-in service (Global.AppUrl) and the user context of the web API
// (see WebServiceServer.cs): signs in the users of data/portal/users.json with HTTP Basic credentials (a session
// cookie), hands the signed-in user an unsigned JWT (one hour), and computes the user context from the user
// and its selected tenant. Licence check-out stays refused (WebServiceServer.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RalneFen.Stubs.WebService
{
    public partial class WebServiceServer
    {
        private const string SessionCookie = "PortalSession";
        private readonly Dictionary<string, string> m_sessions = new Dictionary<string, string>();
        private readonly Dictionary<string, string> m_selectedTenants = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private void RegisterPortalRoutes()
        {
            m_routes["Account/Login"] = r => SignedIn(r) == null ? Unauthorized() : Response.Text(200, "Signed in");
            m_routes["Account/Logout"] = SignOut;
            m_routes["portal"] = r => SignedIn(r) is JObject user ? Response.Json(new { AccessToken = Token((string)user["email"]) }) : Unauthorized();
            m_routes["api/licensing/getclientcontextviewmodel"] = r => TokenUser(r) is JObject user ? Response.Json(ClientContext(user)) : Unauthorized();
            m_routes["api/user"] = PutUser;
        }

        private JObject Users() => JObject.Parse(ReadData("portal/users.json") ?? "{}");

        private JObject FindUser(string email) => Users()["users"]?.OfType<JObject>().FirstOrDefault(u => string.Equals((string)u["email"], email, StringComparison.OrdinalIgnoreCase));

        private static Response Unauthorized()
        {
            Response response = Response.Text(401, "Sign in required");
            response.Headers["WWW-Authenticate"] = "Basic realm=\"portal\"";
            return response;
        }

        // The user of the session cookie, else of valid Basic credentials (which open a session).
        private JObject SignedIn(Request request)
        {
            string email;
            lock (m_sessions)
            {
                if (request.Cookie(SessionCookie) is string session && m_sessions.TryGetValue(session, out email))
                {
                    return FindUser(email);
                }
            }
            string authorization = request.Headers["Authorization"] ?? string.Empty;
            if (!authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            string[] credentials = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim())).Split(new[] { ':' }, 2);
            JObject user = FindUser(credentials[0]);
            if (user == null || credentials.Length < 2 || (string)user["password"] != credentials[1])
            {
                return null;
            }
            string id = Guid.NewGuid().ToString("N");
            lock (m_sessions)
            {
                m_sessions[id] = (string)user["email"];
            }
            request.SetCookie = $"{SessionCookie}={id}; Path=/";
            return user;
        }

        private Response SignOut(Request request)
        {
            lock (m_sessions)
            {
                if (request.Cookie(SessionCookie) is string session)
                {
                    m_sessions.Remove(session);
                }
            }
            Response response = Response.Text(200, "Signed out");
            response.Headers["Set-Cookie"] = $"{SessionCookie}=; Path=/; Expires=Thu, 01 Jan 1970 00:00:00 GMT";
            return response;
        }

        // An unsigned JWT for the user, valid for one hour (the add-in reads only its expiry).
        private static string Token(string email)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            return Base64Url("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + Base64Url(JsonConvert.SerializeObject(new { sub = email, email, nbf = now, iat = now, exp = now + 3600 })) + ".";
        }

        private static string Base64Url(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        // The user of a bearer token this stand-in issued and that has not expired.
        private JObject TokenUser(Request request)
        {
            string authorization = request.Headers["Authorization"] ?? string.Empty;
            string[] parts = authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? authorization.Substring(7).Trim().Split('.') : new string[0];
            if (parts.Length != 3)
            {
                return null;
            }
            try
            {
                string payload = parts[1].Replace('-', '+').Replace('_', '/');
                JObject claims = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '='))));
                return (long)claims["exp"] > DateTimeOffset.UtcNow.ToUnixTimeSeconds() ? FindUser((string)claims["email"]) : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private string SelectedTenant(JObject user)
        {
            string selected;
            lock (m_selectedTenants)
            {
                return m_selectedTenants.TryGetValue((string)user["email"], out selected) ? selected : (string)user["selectedTenantId"];
            }
        }

        // The user context: the user, its tenants, the selected tenant and that tenant's products.
        private object ClientContext(JObject user)
        {
            string[] tenantIds = user["tenants"]?.Values<string>().ToArray() ?? new string[0];
            List<JObject> tenants = Users()["tenants"]?.OfType<JObject>().Where(t => tenantIds.Contains((string)t["id"], StringComparer.OrdinalIgnoreCase)).ToList() ?? new List<JObject>();
            string selectedId = SelectedTenant(user);
            JObject selected = tenants.FirstOrDefault(t => string.Equals((string)t["id"], selectedId, StringComparison.OrdinalIgnoreCase));
            Func<JObject, JObject> withoutProducts = t => { JObject copy = (JObject)t.DeepClone(); copy.Remove("Products"); return copy; };
            return new
            {
                availableTenants = tenants.Select(withoutProducts),
                isTenantUser = selected != null,
                isValid = selected != null,
                roles = new string[0],
                tenant = selected == null ? null : withoutProducts(selected),
                user = new
                {
                    id = (string)user["id"],
                    acceptedEULA = true,
                    displayName = (string)user["displayName"],
                    email = (string)user["email"],
                    preferredLanguage = (string)user["preferredLanguage"],
                    selectedTenantId = selected?["id"],
                },
                Products = selected?["Products"] ?? new JArray(),
            };
        }

        // PUT api/user: saves the signed-in user's selected tenant (one of its own tenants) and answers the user.
        private Response PutUser(Request request)
        {
            JObject user = TokenUser(request);
            if (request.Method != "PUT")
            {
                return Response.Text(405, "PUT only");
            }
            if (user == null)
            {
                return Unauthorized();
            }
            string tenant = (string)JObject.Parse(request.Body)["selectedTenantId"];
            if (user["tenants"]?.Values<string>().Contains(tenant, StringComparer.OrdinalIgnoreCase) != true)
            {
                return Response.Text(400, "Not a tenant of this user");
            }
            lock (m_selectedTenants)
            {
                m_selectedTenants[(string)user["email"]] = tenant;
            }
            return Response.Json(JObject.FromObject(ClientContext(user))["user"]);
        }
    }
}
