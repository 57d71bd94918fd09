/*
 * Starts the web service and points Global's web URL, language and standard at it, and makes
 * unique temp folders for downloads. Callers dispose the returned server when the test ends.
 */
using System;
using System.IO;
using RalneFen.General;
using RalneFen.Stubs.WebService;

namespace RalneFen.Tests.RalneFenCloudServices
{
    /// <summary>The web stand-in on a free 127.0.0.1 port, with Global pointed at it.</summary>
    internal static class CloudServer
    {
        /// <summary>
        /// The standard defaults to empty.
        /// </summary>
        public static WebServiceServer Start(string language = "nl-NL", string standard = "")
        {
            WebServiceServer server = StandIns.StartWebService();
            Global.WebUrl = server.BaseUrl;
            Global.Language = language;
            Global.StandardName = standard;
            return server;
        }

        public static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "rf030_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
