/*
 * SearchProduct is one search result with identifiers, classification, version and thumbnail data,
 * plus a list of SearchProductFeature name/value pairs. Both classes are marked [Serializable] and
 * rely on the runtime's default field-by-field serialization.
 */
using System;
using System.Collections.Generic;

namespace RalneFen.Definitions
{
    [Serializable()]
    public class SearchProductFeature
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    [Serializable()]
    public class SearchProduct
    {
        public int IndexId { get; set; }
        public string Description { get; set; }
        public List<SearchProductFeature> Features { get; set; }
        public string GTIN { get; set; }
        public string ID { get; set; }
        public string Manufacture { get; set; }
        public string ManufacturerGLN { get; set; }
        public string Model { get; set; }
        public string ProductClassDescription { get; set; }
        public string ProductClassID { get; set; }
        public string Productcode { get; set; }
        public int TradeItemCount { get; set; }
        public string Version { get; set; }
        public Uri ThumbnailUri { get; set; }
        public string Brand { get; set; }
        public string Series { get; set; }
        public string Type { get; set; }
        public string StatusCode { get; set; }

        /// <summary>
        /// Features starts as an empty list; every other reference property stays null until set.
        /// </summary>
        public SearchProduct()
        {
            Features = new List<SearchProductFeature>();
        }
    }
}
