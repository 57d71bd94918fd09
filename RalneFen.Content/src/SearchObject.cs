/*
 * Keeps a single shared component browser window in ContentGlobal, creating a new one only when
 * none exists or the old one was disposed, then points it at the URL and brings it forward.
 */
using System;
using System.Windows.Forms;

namespace RalneFen.Content
{
    public class SearchObject
    {
        public SearchObject(Uri browserUrl)
        {
            if (ContentGlobal.componentBrowser != null)
            {
                if (ContentGlobal.componentBrowser.IsDisposed)
                {
                    ContentGlobal.componentBrowser = new frmComponentBrowser();
                }
            }
            else
            {
                ContentGlobal.componentBrowser = new frmComponentBrowser();
            }

            ContentGlobal.componentBrowser.browserUrl = browserUrl;
            ContentGlobal.componentBrowser.Show();
            ContentGlobal.componentBrowser.Activate();
        }
    }
}
