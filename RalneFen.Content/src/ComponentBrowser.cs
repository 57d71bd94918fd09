using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RalneFen.Definitions;

namespace RalneFen.Content
{
    /// <summary>
    /// The component browser window: the content store's search page (browserUrl) in a web browser. The
    /// page hands back the chosen element URLs through the window's scripting object (ElementUrls) and
    /// closes it with OK. With a type list it opens on those types of fileName.
    /// </summary>
    public class ComponentBrowser : Form, IComponentBrowser
    {
        private readonly WebBrowser m_webBrowser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };

        public string Brand { get; set; }
        public bool DoAutoSearch { get; set; }
        public string IDXDomainFilter { get; set; }
        public string EtimClassFilter { get; set; }
        public Uri browserUrl { get; set; }
        public string EtimGroupFilter { get; set; }
        public string fileName { get; set; }
        public List<string> ElementUrls { get; set; } = new List<string>();
        public Product EtimProduct { get; set; }
        public string LastCriteria { get; set; }
        public string PreSetSearchCriteria { get; set; }
        public string ProductGuid { get; set; }
        public List<string> ProductList { get; set; } = new List<string>();
        public string SearchLanguage { get; set; }

        /// <summary>The family types the window offers (empty for a product search).</summary>
        public List<string> Types { get; }

        public ComponentBrowser() : this(new List<string>())
        {
        }

        public ComponentBrowser(List<string> types)
        {
            Types = types ?? new List<string>();
            Width = 1024;
            Height = 768;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(m_webBrowser);
            m_webBrowser.ObjectForScripting = new BrowserFunctions(this);
            Load += (sender, e) =>
            {
                ElementUrls = new List<string>();
                if (browserUrl != null)
                {
                    m_webBrowser.Navigate(browserUrl);
                }
            };
        }

        /// <summary>What the page calls (window.external) to hand back its choice.</summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public class BrowserFunctions
        {
            private readonly ComponentBrowser m_browser;

            public BrowserFunctions(ComponentBrowser browser)
            {
                m_browser = browser;
            }

            public string GetTypes()
            {
                return string.Join(";", m_browser.Types);
            }

            public void SetElementUrls(string elementUrls)
            {
                m_browser.ElementUrls = new List<string>((elementUrls ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
                m_browser.DialogResult = DialogResult.OK;
                m_browser.Close();
            }

            /// <summary>The product chosen ("brand|id" or the id), with the class filter and criteria the page ended on.</summary>
            public void SetProduct(string productGuid, string etimClassFilter, string lastCriteria)
            {
                m_browser.ProductGuid = productGuid;
                m_browser.EtimClassFilter = etimClassFilter;
                m_browser.LastCriteria = lastCriteria;
                m_browser.DialogResult = DialogResult.OK;
                m_browser.Close();
            }

            /// <summary>Several products chosen at once (';'-separated "brand|id" values).</summary>
            public void SetProductList(string products)
            {
                m_browser.ProductGuid = string.Empty;
                m_browser.ProductList = new List<string>((products ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
                m_browser.DialogResult = DialogResult.OK;
                m_browser.Close();
            }
        }
    }
}
