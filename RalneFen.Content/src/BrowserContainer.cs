using System.Collections.Generic;
using System.Windows.Forms;
using RalneFen.Definitions;

namespace RalneFen.Content
{
    /// <summary>
    /// The product-search window ContentSearch keeps (ContentGlobal.browserContainer): the component browser
    /// with the product it filters on, shown as a dialog that answers true when the page handed back a choice.
    /// </summary>
    public class BrowserContainer : ComponentBrowser
    {
        public Product FilterProduct { get; set; }

        public BrowserContainer()
        {
        }

        public BrowserContainer(List<string> types) : base(types)
        {
        }

        public new bool? ShowDialog()
        {
            return base.ShowDialog() == DialogResult.OK;
        }

        /// <summary>The window is kept for the next search: closing it after its dialog hides it, not disposes it.</summary>
        public new void Close()
        {
            Hide();
        }
    }

    /// <summary>The modeless component browser SearchObject keeps (ContentGlobal.componentBrowser).</summary>
    public class frmComponentBrowser : ComponentBrowser
    {
    }
}
