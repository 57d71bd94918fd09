using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using RalneFen.General;
using RalneFen.Stubs.WebService;

namespace RalneFen.Tests._030
{
    /// <summary>The web stand-in on a free 127.0.0.1 port, with Global pointed at it.</summary>
    internal static class CloudServer
    {
        // the web stand-in's data folder, copied beside the tests with the WebService project
        public static readonly string DataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        public static WebServiceServer Start(string language = "nl-NL", string standard = "")
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            WebServiceServer server = new WebServiceServer(port, DataFolder);
            server.Start();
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
