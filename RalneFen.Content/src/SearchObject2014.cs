/*
 * Shows one of several selection dialogs and keeps what the user picked in Result or ResultUrls.
 * Two constructors share the ComponentBrowser stored in ContentGlobal.componentBrowseruc, creating
 * or replacing it as needed and disposing it after a modal run. The other two use their own forms
 * inside using blocks. The type catalog constructor returns each picked type as fileName|type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RalneFen.Content;
using RalneFen.Definitions;
using RalneFen.RevitLayer;
using RalneFen.General;
using Obsatia.Technics.Catalog;
using RalneFen.Util;
using RalneFen.Logging;

namespace RalneFen.Content
{
    public class SearchObject2014
    {
        public string Result { get; set; }
        public FamilyContainer FamilyContainer { get; set; }
        public List<FamilyContainer> FamilyContainerList { get; set; }
        public List<string> ResultUrls { get; set; }
        private string m_securityToken { get; set; }
        public Boolean ForUserContent { get; set; }


        public SearchObject2014(Uri browserUrl)
        {
            // A browser that is still undisposed is reused; a missing or disposed one is replaced,
            // since a disposed form cannot be shown again.
            if (ContentGlobal.componentBrowseruc != null)
            {
                if (ContentGlobal.componentBrowseruc.IsDisposed)
                {
                    ContentGlobal.componentBrowseruc = new ComponentBrowser();
                }
            }
            else
            {
                ContentGlobal.componentBrowseruc = new ComponentBrowser();
            }
            ContentGlobal.componentBrowseruc.browserUrl = browserUrl;
            ContentGlobal.componentBrowseruc.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication));
            // Only the first picked URL is kept; when nothing was picked, Result is an empty
            // string.
            Result = ContentGlobal.componentBrowseruc.ElementUrls.Count() == 0 ? "" : ContentGlobal.componentBrowseruc.ElementUrls[0];

            // Don't reuse it anymore!
            ContentGlobal.componentBrowseruc.Dispose();
        }





        public SearchObject2014(string fileName, List<string> types)
        {
            if (ContentGlobal.componentBrowseruc != null)
            {
                // Unlike the first constructor, this one always replaces an existing browser so
                // that the new type list is passed at creation.
                if (!ContentGlobal.componentBrowseruc.IsDisposed) { ContentGlobal.componentBrowseruc.Dispose(); }
                ContentGlobal.componentBrowseruc = new ComponentBrowser(types);
            }
            else { ContentGlobal.componentBrowseruc = new ComponentBrowser(types); }
            ContentGlobal.componentBrowseruc.fileName = fileName;
            // Revit versions are compared as strings: 2014 and later show the browser modally and
            // dispose it afterwards. Earlier versions show it modeless and keep it, so ResultUrls
            // is read right after Show returns while the browser is still open.
            if (Global.RevitVersion.CompareTo("2014") >= 0)
            {
                ContentGlobal.componentBrowseruc.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication));
            }
            else
            {
                ContentGlobal.componentBrowseruc.Show();
            }
            ResultUrls = ContentGlobal.componentBrowseruc.ElementUrls;


            if (Global.RevitVersion.CompareTo("2014") >= 0)
            {
                // Don't reuse it anymore!
                ContentGlobal.componentBrowseruc.Dispose();
            }
        }

        /// <summary>
        /// allowMultiselect defaults to true, letting the user pick several types; the form is
        /// disposed when the using block ends.
        /// </summary>
        public SearchObject2014(string familyName, string fileName, List<string> types, bool allowMultiselect = true)
        {
            using (frmTypeList frm = new frmTypeList(types))
            {
                frm.Text = familyName;
                frm.AllowMultiSelect = allowMultiselect;
                frm.fileName = fileName;
                frm.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication));
                ResultUrls = frm.ElementUrls;
            }
        }

        public SearchObject2014(string familyName, string fileName)
        {
            using (RevitLayer.FamilyTypes2Add frm = new RevitLayer.FamilyTypes2Add())
            {
                frm.Text = familyName;
                frm.ucFamilyTypes.CurrentFileFullPath = CloudStorageHelper.GetTypeCatalog(fileName);

                // Cancelling leaves an empty list rather than null.
                if (frm.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication)) != DialogResult.OK)
                {
                    ResultUrls = new List<string>();
                    return;
                }

                //Now add the results to the url's
                List<string> _types = new List<string>();
                foreach (string s in frm.ucFamilyTypes.SelectedTypes)
                {
                    // Each chosen type is stored as fileName|type, e.g. file F and type T1 give
                    // F|T1.
                    _types.Add(string.Format("{0}|{1}", fileName, s));
                }
                ResultUrls = _types;
            }
        }
    }
}
