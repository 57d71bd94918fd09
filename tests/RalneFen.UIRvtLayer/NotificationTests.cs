using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;
using ControlledApplication = Autodesk.Revit.ApplicationServices.ControlledApplication;
using Autodesk.Revit.UI;
using RalneFen.Revit20xx;
using RalneFen.Stubs.RevitHost;
using RalneFen.UIRvtLayer;
using RalneFen.WinRegistry;
using Xunit;

namespace RalneFen.Tests.RalneFenUIRvtLayer
{
    /// <summary>The news feed read at start-up and shown, at most once a week.</summary>
    public class NotificationTests
    {
        /// <summary>
        /// Writes the older item first and the newer one last, so the newest-first order expected
        /// in the window proves the items were sorted. Dates use the "r" format, RFC 1123, which
        /// fits RSS pubDate.
        /// </summary>
        private static string Rss(DateTime newest) =>
            "<?xml version=\"1.0\"?><rss version=\"2.0\"><channel><title>RalneFen news</title><link>http://127.0.0.1/</link><description>news</description>" +
            "<item><title>Older release</title><link>http://127.0.0.1/older</link><description>Fixes</description><pubDate>" + newest.AddDays(-20).ToString("r") + "</pubDate></item>" +
            "<item><title>New pipe systems</title><link>http://127.0.0.1/new</link><description>&lt;b&gt;Press&lt;/b&gt; fittings</description><pubDate>" + newest.ToString("r") + "</pubDate></item>" +
            "</channel></rss>";

        /// <summary>A feed server on 127.0.0.1 answering every request with the feed; returns its URL.</summary>
        private static string ServeFeed(string rss, out HttpListener listener)
        {
            string url = "http://127.0.0.1:" + StandIns.FreePort() + "/";
            HttpListener server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            // Serves requests on a pool thread; stopping the listener makes the blocked GetContext
            // throw, and the catch then ends the loop.
            Task.Run(() =>
            {
                while (server.IsListening)
                {
                    try
                    {
                        HttpListenerContext context = server.GetContext();
                        byte[] body = Encoding.UTF8.GetBytes(rss);
                        context.Response.ContentType = "application/rss+xml";
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
            });
            listener = server;
            // Every path gets the same feed, so the path added here is never checked by the
            // server.
            return url + "nl-NL/news.rss";
        }

        [Fact]
        public void ShowsTheFeedAtStartUpOncePerWeek()
        {
            RvtVersion.SetRevitVersion("2022");
            // An empty last-notification value means the feed has never been shown, so the first
            // call opens the window.
            DalrivikRegistry.SetRegValue("Settings", "LastNotification", string.Empty);
            // The host's main window owns the news window.
            UIControlledApplication host = new AddinHost(StandIns.Manifest).UIControlledApplication;
            // The newest item is dated yesterday, so it counts as new against the empty stored
            // date.
            string url = ServeFeed(Rss(DateTime.Now.AddDays(-1)), out HttpListener server);
            try
            {
                NotificationHelper.ShowNotification(url, host);

                Notifications shown = Application.OpenForms.OfType<Notifications>().Single();
                Assert.Equal("RalneFen news", shown.Text);
                Assert.Equal(host.MainWindowHandle, shown.Owner.Handle);
                // centred on the host window, on the screen
                Assert.True(Screen.PrimaryScreen.Bounds.Contains(shown.Bounds), shown.Bounds.ToString());
                Assert.Equal(new[] { "New pipe systems", "Older release" }, shown.Items.Select(i => i.Title));
                // The stored value is today's date as DateTime.ToString() writes it, and the next
                // call reads it back.
                Assert.Equal(DateTime.Now.Date.ToString(), DalrivikRegistry.GetRegValue("Settings", "LastNotification", string.Empty));
                shown.Close();

                // Shown today: the next start-up within the week shows nothing.
                NotificationHelper.ShowNotification(url, host);
                Assert.Empty(Application.OpenForms.OfType<Notifications>());
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void ShowsNothingWhenNoItemIsNewerThanTheLastShown()
        {
            RvtVersion.SetRevitVersion("2022");
            // The last-shown date is ten days back, outside the one-week gap, and the newest item
            // falls later on that same day. Since no window opens, an item from the last-shown day
            // does not count as newer.
            DalrivikRegistry.SetRegValue("Settings", "LastNotification", DateTime.Now.AddDays(-10).Date.ToString());
            string url = ServeFeed(Rss(DateTime.Now.AddDays(-10)), out HttpListener server);
            try
            {
                // A bare UIControlledApplication with no main window is enough here, because no
                // window is expected.
                NotificationHelper.ShowNotification(url, new UIControlledApplication(new ControlledApplication(new RevitApplication())));

                Assert.Empty(Application.OpenForms.OfType<Notifications>());
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
