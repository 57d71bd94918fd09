using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Galritra.Client.Framework
{
    /// <summary>
    /// The dialog that loads a portal page for the add-in (sign-in, sign-out, claims, change tenant).
    /// The page is requested over HTTP in the application's browser session (its cookies are kept per
    /// application, the bearer token is sent as NavigateWithAuthorization does). A page that answers
    /// is the callback: its body becomes Result and the dialog closes with OK. When the portal asks
    /// for a sign-in (401), the credentials stored for the application are sent; without stored
    /// credentials a visible dialog asks for them and stores them after a successful sign-in.
    /// Width or height 0 loads the page without showing the window.
    /// </summary>
    public class GalritraBrowser : Form
    {
        private static readonly Dictionary<ClientApplication, HttpClient> _sessions = new Dictionary<ClientApplication, HttpClient>();

        private readonly ClientApplication _application;
        private readonly string _url;
        private readonly string _callbackName;
        private readonly bool _hidden;
        private readonly WebFunctions _webFunctions;
        private readonly Label _status = new Label();
        private readonly TextBox _userName = new TextBox();
        private readonly TextBox _password = new TextBox { UseSystemPasswordChar = true };
        private readonly Button _signIn = new Button { Text = "OK" };

        public GalritraBrowser(ClientApplication application, string url, string callbackName, int width, int height, bool scrollable, string title, WebFunctions webFunctions, bool callback, bool modal)
        {
            _application = application;
            _url = url;
            _callbackName = callbackName;
            _webFunctions = webFunctions ?? new WebFunctions(application);
            _webFunctions.Browser = this;
            _hidden = width <= 0 || height <= 0;

            Text = string.IsNullOrEmpty(title) ? Globals.GetApplicationName(application) : title;
            AutoScroll = scrollable;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = _hidden ? new Size(1, 1) : new Size(Math.Min(width, 420), Math.Min(height, 160));
            if (_hidden)
            {
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                Opacity = 0;
            }

            _status.SetBounds(12, 12, 396, 20);
            _userName.SetBounds(12, 40, 250, 20);
            _password.SetBounds(12, 70, 250, 20);
            _signIn.SetBounds(12, 100, 75, 23);
            _userName.Visible = _password.Visible = _signIn.Visible = false;
            _signIn.Click += async (s, e) => await NavigateAsync(_userName.Text, _password.Text, true);
            Controls.AddRange(new Control[] { _status, _userName, _password, _signIn });
            AcceptButton = _signIn;
        }

        /// <summary>
        /// The page's answer (for the claims page the user info as JSON).
        /// </summary>
        public object Result { get; private set; }

        /// <summary>
        /// Ends the browser sessions of all applications (their cookies are dropped).
        /// </summary>
        public static void EndBrowserSession()
        {
            lock (_sessions)
            {
                foreach (var client in _sessions.Values)
                {
                    client.Dispose();
                }
                _sessions.Clear();
            }
        }

        internal void Complete(string callbackName, string result)
        {
            Result = result;
            DialogResult = DialogResult.OK;
        }

        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            List<string> credential = new CredentialManager().GetCredential(Globals.GetApplicationName(_application));
            await NavigateAsync(credential.Count == 3 ? credential[1] : null, credential.Count == 3 ? credential[2] : null, false);
        }

        private async Task NavigateAsync(string userName, string password, bool saveCredential)
        {
            _status.Text = _url;
            try
            {
                HttpResponseMessage response = await Send(null);
                if (response.StatusCode == HttpStatusCode.Unauthorized && !string.IsNullOrEmpty(userName))
                {
                    response = await Send("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password)));
                    if (response.IsSuccessStatusCode && saveCredential)
                    {
                        new CredentialManager().AddCredentials(Globals.GetApplicationName(_application), userName, password);
                    }
                }
                if (response.IsSuccessStatusCode)
                {
                    Complete(_callbackName, await response.Content.ReadAsStringAsync());
                }
                else if (response.StatusCode == HttpStatusCode.Unauthorized && !_hidden)
                {
                    _status.Text = response.ReasonPhrase;
                    _userName.Visible = _password.Visible = _signIn.Visible = true;
                }
                else
                {
                    DialogResult = DialogResult.Cancel;
                }
            }
            catch (Exception)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        private Task<HttpResponseMessage> Send(string authorization)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, _url);
            var userInfo = Globals.GetUserInfo(_application);
            request.Headers.TryAddWithoutValidation("Authorization", authorization ?? string.Format("Bearer {0}", userInfo == null ? string.Empty : userInfo.AccessToken));
            return GetSession().SendAsync(request);
        }

        private HttpClient GetSession()
        {
            lock (_sessions)
            {
                HttpClient client;
                if (!_sessions.TryGetValue(_application, out client))
                {
                    client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), UseCookies = true }) { Timeout = new TimeSpan(0, 0, 30) };
                    _sessions[_application] = client;
                }
                return client;
            }
        }
    }
}
