/*
 * Data holders for a search result: a product list with a total count, where each product's
 * features are plain name and value pairs.
 */
using System.Collections.Generic;

namespace RalneFen.Web.JSon
{
    public class RootSearchObject
    {
        public List<SearchProduct> Products { get; set; }
        /// <summary>
        /// TotalFound is a separate value, so it can differ from Products.Count.
        /// </summary>
        public int TotalFound { get; set; }
    }

    public class SearchProduct
    {
        public string Description { get; set; }
        public List<SearchProductFeature> Features { get; set; }
        public string GTIN { get; set; }
        public string ID { get; set; }
        public string Manufacture { get; set; }
        public string ManufacturerGLN { get; set; }
        public string Model { get; set; }
        public string ProductClassDescription { get; set; }
        public string Productcode { get; set; }
        public int TradeItemCount { get; set; }
        public string Version { get; set; }
    }

    public class SearchProductFeature
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
