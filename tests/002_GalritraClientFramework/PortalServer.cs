using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Net.Sockets;
using System.Security.Claims;
using System.Text;
using System.Threading;

namespace RalneFen.Tests._002
{
    /// <summary>
    /// Test double of the endpoints under test: an HttpListener on 127.0.0.1 (free port) answering
    /// each path (without query) with the handler the test gives; the requests are kept.
    /// </summary>
    public sealed class PortalServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Thread _thread;

        public PortalServer(IDictionary<string, Func<HttpListenerRequest, (int status, string body)>> routes)
        {
            Routes = routes;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true };
            _thread.Start();
        }

        public int Port { get; }
        public string BaseUrl => $"http://127.0.0.1:{Port}/";
        public IDictionary<string, Func<HttpListenerRequest, (int status, string body)>> Routes { get; }
        public ConcurrentQueue<HttpListenerRequest> Requests { get; } = new ConcurrentQueue<HttpListenerRequest>();

        /// <summary>
        /// An unsigned JWT that expires at the given time (only its expiry is read by the code).
        /// </summary>
        public static string Jwt(DateTime expires, string subject = "user@example.test")
        {
            var token = new JwtSecurityToken("portal", "addin", new[] { new Claim("sub", subject) }, expires.AddHours(-2), expires);
            return new JwtSecurityTokenHandler().WriteToken(token);
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            Requests.Enqueue(context.Request);
            var path = context.Request.Url.AbsolutePath.Trim('/');
            (int status, string body) answer = (404, "");
            foreach (var route in Routes)
            {
                if (path.StartsWith(route.Key, StringComparison.OrdinalIgnoreCase))
                {
                    answer = route.Value(context.Request);
                    break;
                }
            }
            var bytes = Encoding.UTF8.GetBytes(answer.body ?? "");
            context.Response.StatusCode = answer.status;
            if (answer.status == 401)
            {
                context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"portal\"");
            }
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}
