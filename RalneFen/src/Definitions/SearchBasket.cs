/*
 * Three plain records form a basket: SearchBasket holds request settings and a list of
 * SearchBasketItem entries, and each item holds its own list of SearchBasketAddonItem entries.
 * None of them has a constructor, so Results and AddonItems stay null until assigned.
 */
using System.Collections.Generic;

namespace RalneFen.Definitions
{
    public class SearchBasket
    {
        #region Properties

        public string Culture { get; set; }
        public IList<SearchBasketItem> Results { get; set; }
        public string RevitVersion { get; set; }
        public string StandardName { get; set; }
        public int RequestType { get; set; }

        #endregion
    }
    
    public class SearchBasketItem
    {
        #region Properties

        public string ArticleID { get; set; }
        public string Style { get; set; }
        public string ManufacturerCode { get; set; }
        public string LastVersion { get; set; }
        public string ImageURL { get; set; }

        public IList<SearchBasketAddonItem> AddonItems { get; set; }
        #endregion
    }

    public class SearchBasketAddonItem
    {
        #region Properties

        public bool IsSelected { get; set; }
        public int SequenceNumber { get; set; }
        /// <summary>
        /// Requirement is a plain int here, unlike the AddonRequirement enum on AddonProduct;
        /// nothing in this file converts between the two.
        /// </summary>
        public int Requirement { get; set; }
        public string ManufacturerCode { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        #endregion

    }
}
