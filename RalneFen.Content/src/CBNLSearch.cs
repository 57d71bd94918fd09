/*
 * Lets the user pick a CBNL class in a browser dialog, then translates the chosen URL into an ETIM
 * class via the CBNL-Etim.xml mapping file in the user folder. GetEtimClass records the URL on
 * CBNLClass and in the registry before calling the lookup. An empty string comes back on cancel,
 * on an empty URL, or when no mapping entry matches.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.IO;


namespace RalneFen.Content
{
    public class CBNLSearch
    {
        public string CBNLClass { get; set; }

        public string GetEtimClass()
        {
            string etimClass = string.Empty;

            CBNLBrowser browser = new CBNLBrowser();
            // Reset before the dialog so that a cancelled dialog leaves CBNLClass empty rather
            // than holding an earlier pick.
            CBNLClass = string.Empty;

            DialogResult result = browser.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                string url = browser.CBNLurl;

                CBNLClass = url;

#pragma warning disable CS0618 // 'dalrivikRegistry.SetRegValue(string, string, object)' is obsolete: 'Use the SettingsManager class to store application settings that are not related to the Add-In architecture for Autodesk Revit.'
                RalneFen.WinRegistry.dalrivikRegistry.SetRegValue("ETIM", "CBNLClass", url);
#pragma warning restore CS0618 // 'dalrivikRegistry.SetRegValue(string, string, object)' is obsolete: 'Use the SettingsManager class to store application settings that are not related to the Add-In architecture for Autodesk Revit.'

                etimClass = GetEtimClassForCBNL(url);
            }

            return etimClass;
        }

        private string GetEtimClassForCBNL(string cbNLUrl)
        {
            string etimClass = string.Empty;

            if (string.IsNullOrEmpty(cbNLUrl))
            {
                return etimClass;
            }

            // This default is returned only when the file has no CBNL element at all; a file whose
            // CBNL element has no matching entry yields an empty string instead.
            etimClass = "EC011343";

            System.Xml.XmlDocument mappingDoc = new System.Xml.XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched
            // while loading.
            mappingDoc.XmlResolver = null;
            mappingDoc.Load(Path.Combine(ContentGlobal.GetUserFolder(), "CBNL-Etim.xml"));

            System.Xml.XmlNode cNode = mappingDoc.SelectSingleNode("//CBNL");
            if (cNode == null)
            {
                return etimClass;
            }

            System.Xml.XmlNode node = null;
            // The value attribute must equal the URL exactly, including case; the first match wins
            // and any later duplicates are ignored.
            foreach (System.Xml.XmlNode candidate in cNode.SelectNodes("cbclass"))
            {
                if (candidate.Attributes != null && candidate.Attributes["value"] != null && candidate.Attributes["value"].Value == cbNLUrl)
                {
                    node = candidate;
                    break;
                }
            }

            if (node == null)
            {
                return string.Empty;
            }
            etimClass = node.InnerText;

            return etimClass;
        }

    }
}
