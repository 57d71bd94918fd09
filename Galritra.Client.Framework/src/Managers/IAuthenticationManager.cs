/*
 * Contract for per-application authentication. It covers logging in and out through dialogs sized
 * by width and height, switching tenant, checking the token through a monitored block, reporting
 * whether a user is logged in, and supplying an HttpClient or bearer string for API calls.
 */
using Galritra.Core;
using System.Net.Http;
using System.Windows.Forms;

namespace Galritra.Client.Framework.Managers
{
    public interface IAuthenticationManager
    {
        // Methods
        void ChangeTenant(ClientApplication application, int width, int height);
        void CheckToken(ClientApplication application, IMonitoredExecutionBlock monitoredExecutionBlock);
        HttpClient GetHttpClient(ClientApplication application);
        void GetUserInfo(ClientApplication application, bool login = true, bool forceRefresh = false, IWin32Window window = null);
        bool UserLoggedIn(ClientApplication application, bool login = true);
        bool Login(ClientApplication application, IWin32Window window = null, int width = 1024, int height = 768, bool scrollable = false);
        DialogResult LoginDialogResult { get; set; }
        bool Logout(ClientApplication application, int width = 0, int height = 0, bool callback = false);
        string GetBearer(ClientApplication application);
    }
}
