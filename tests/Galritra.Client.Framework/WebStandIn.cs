using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Galritra.Client.Framework;
using RalneFen.Stubs.WebService;

namespace RalneFen.Tests.GalritraClientFramework
{
    /// <summary>
    /// Starts the web stand-in (stubs/WebService, its data copied beside the tests) on a free 127.0.0.1 port;
    /// the user of its data/portal/users.json and a token helper.
    /// </summary>
    public static class WebStandIn
    {
        public const string User = "user@example.test";
        public const string Password = "secret";

        public static WebServiceServer Start(Action<string> log = null)
        {
            var server = StandIns.StartWebService();
            server.Log = log ?? (s => { });
            GalritraBrowser.EndBrowserSession();
            return server;
        }

        public static void StoreCredential(ClientApplication application, string password = Password)
        {
            new CredentialManagement.Credential(User, password, Globals.GetApplicationName(application), CredentialManagement.CredentialType.Generic).Save();
        }

        /// <summary>
        /// An unsigned JWT that expires at the given time (a token the stand-in did not issue).
        /// </summary>
        public static string Jwt(DateTime expires)
        {
            var token = new JwtSecurityToken("portal", "addin", new[] { new Claim("email", User) }, expires.AddHours(-2), expires);
            return new JwtSecurityTokenHandler().WriteToken(token);
        }
    }
}
