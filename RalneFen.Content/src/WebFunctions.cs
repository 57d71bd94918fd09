/*
 * Acts as a COM-visible bridge that a web page inside the search browser form can call. Through it
 * the page reads the current search filter as JSON, marks a filter as a favourite, and hands back
 * a product basket, which closes the form with OK. Every call goes through the stored form cast to
 * frmSearchBrowser.
 */
using System.Windows.Forms;
using RalneFen.Definitions;
using Newtonsoft.Json;

namespace RalneFen.Content
{
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public  class WebFunctions
    {
        private const int _FunctionVersion = 2;

        /// <summary>
        /// Typed as Form, but every method casts it to frmSearchBrowser, so any other form type
        /// throws InvalidCastException.
        /// </summary>
        private Form _frm;
        private bool _external = true;

        public WebFunctions(Form frm)
        {
            this._frm = frm;
        }


        public bool IsExternal
        {
            get { return _external; }
            private set { _external = value; }
        }

		public int FunctionVersion
		{
			get { return _FunctionVersion; }
		}

        /// <summary>
        /// The page's object arrives as dynamic; its basket member becomes the form's Result before
        /// the form closes with DialogResult.OK. A null argument leaves the form open.
        /// </summary>
        public void GetBasket(dynamic productBasket)
        {
            if (productBasket == null)
            {
                return;
            }

            ((frmSearchBrowser)_frm).Result = productBasket.basket;
            _frm.DialogResult = System.Windows.Forms.DialogResult.OK;
            _frm.Close();
        }

		/// <summary>
		/// Returns an AzureSearchFilter object to the webpage.
		/// </summary>
		public RalneFen.Definitions.AzureSearchFilter AzureSearchFilter { get; set; }

		/// <summary>
		/// Returns a JSON object of the AzureSearchFilter used in the search browser.
		/// </summary>
		public string GetSearchFilter()
        {
			// Serializes the form's AzureSearchFilter, not the AzureSearchFilter property of this
			// class.
			return JsonConvert.SerializeObject(((frmSearchBrowser)_frm).AzureSearchFilter);
		}

        public void SetFilterFavorite(dynamic searchFilter)
        {
            if (searchFilter == null)
            {
                return;
            }

            ((frmSearchBrowser)_frm).SetFilterAsFavorite(searchFilter.filterFavorite);
        }
    }
}
