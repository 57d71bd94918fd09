/*
 * Navigates a WinForms browser to a URI and sends the application's access token as a bearer
 * Authorization header, or an empty token when there is no user info.
 */
using System.Windows.Forms;

namespace Galritra.Client.Framework.Extensions
{
    internal static class WebBrowserExtensions
    {
        internal static void NavigateWithAuthorization(this System.Windows.Forms.WebBrowser browser, System.Uri uri, ClientApplication application)
        {
            string headers = string.Format("Authorization: Bearer {0}", Globals.GetUserInfo(application) == null ? string.Empty : Globals.GetUserInfo(application).AccessToken);

            browser.Navigate(uri, null, null, headers);
        }
    }
}
