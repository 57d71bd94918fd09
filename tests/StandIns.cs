using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Autodesk.Revit.UI;
using RalneFen.Stubs.RevitHost;
using RalneFen.Stubs.WebService;
using Xunit;

namespace RalneFen.Tests
{
    /// <summary>
    /// The stand-ins as the tests of every part start them: the web stand-in on a free 127.0.0.1 port (with its
    /// data folder, copied beside the tests with the WebService project) and the add-in started in the host against it.
    /// </summary>
    internal static class StandIns
    {
        public static readonly string DataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
        public static readonly string Manifest = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RalneFen.Content.addin");

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static WebServiceServer StartWebService(string dataFolder = null)
        {
            WebServiceServer server = new WebServiceServer(FreePort(), dataFolder ?? DataFolder);
            server.Start();
            return server;
        }

        /// <summary>The add-in's configuration pointed at the web URL, Revit's profile in place, and OnStartup run (it must succeed).</summary>
        public static AddinHost StartAddin(string webUrl)
        {
            AddinHost.WriteAddinConfiguration(webUrl);
            AddinHost.PrepareRevitProfile();
            AddinHost host = new AddinHost(Manifest);
            Assert.Equal(Result.Succeeded, host.Startup());
            return host;
        }
    }
}
