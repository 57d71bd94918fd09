// Stand-in for the vendor's web API and blob store: the console program that runs WebServiceServer.
// Usage: mono WebService.exe <port> [dataFolder]   (data folder defaults to the "data" folder beside the exe)
using System;
using System.IO;
using System.Threading;

namespace RalneFen.Stubs.WebService
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: WebService.exe <port> [dataFolder]");
                return 2;
            }
            string dataFolder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            WebServiceServer server = new WebServiceServer(port, dataFolder) { Log = Console.WriteLine };
            server.Start();
            Console.WriteLine($"WebService listening on {server.BaseUrl} (data: {server.DataFolder})");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
