using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RalneFen.Content
{
    public class SearchObjectuc
    {
        /// <summary>
        /// Constructor of SearchObject which handles searching for Content on blob by initializing and showing ComponentBrowser
        /// </summary>
        /// <param name="browserUrl">The url (on blob) to open.</param>
        public SearchObjectuc(System.Uri browserUrl)
        {
            // When application runs not using the Launcher Tile Group, the ContentGlobal object
            // can be NULL and that breaks the invocation of a componentBrowser

            if (ContentGlobal.componentBrowseruc != null)
            {
                // A disposed browser is replaced rather than reused, while one that is still open
                // is kept, so all searches share the single browser held in ContentGlobal.
                if (ContentGlobal.componentBrowseruc.IsDisposed)
                {
                    ContentGlobal.componentBrowseruc = new ComponentBrowser();
                }
            }
            else
            {
                ContentGlobal.componentBrowseruc = new ComponentBrowser();
            }

            // The url is assigned on every call, so a reused open browser also receives the newly
            // requested url.
            ContentGlobal.componentBrowseruc.browserUrl = browserUrl;
            ContentGlobal.componentBrowseruc.Show();

            // This prevents that the ComponentBrowser is created "behind" the launcher, if the launcher has focus when starting Content
            ContentGlobal.componentBrowseruc.Activate();
        }
    }
}
