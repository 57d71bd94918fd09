using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Galritra.Client.Framework
{
    /// <summary>
    /// The object the portal pages call back into when they are done (window.external). A call hands
    /// the page's result to the browser dialog that hosts the page, which then closes with OK.
    /// </summary>
    [ComVisible(true)]
    public class WebFunctions
    {
        private readonly ClientApplication _application;

        public WebFunctions(ClientApplication application)
        {
            _application = application;
        }

        /// <summary>
        /// What the page is asked to do (for example "ChangeTenant"); the page reads it back.
        /// </summary>
        public string Action { get; set; }

        internal GalritraBrowser Browser { get; set; }

        public string GetAction()
        {
            return Action ?? string.Empty;
        }

        public string GetLanguage()
        {
            return Globals.GetLanguage(_application);
        }

        /// <summary>
        /// Called by the page with its result, under the callback name the dialog was opened with.
        /// </summary>
        public void Callback(string callbackName, string result)
        {
            if (Browser != null)
            {
                Browser.Complete(callbackName, result);
            }
        }
    }
}
