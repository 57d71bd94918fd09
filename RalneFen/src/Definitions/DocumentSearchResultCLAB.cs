using System;
using System.Collections.Generic;

namespace RalneFen.Definitions
{
    /// <summary>
    /// Products keeps each hit as a loosely typed name-to-value map.
    /// </summary>
    public class DocumentSearchResultCLAB
    {
        public IList<Dictionary<string, object>> Products { get; set; }

        public IList<FacetCLAB> Facets { get; set; }

        /// <summary>
        /// The sum of the item counts across all facets.
        /// </summary>
        public long? Count { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>
        /// Empty Serializable class to build the JSON
        /// </summary>
        public DocumentSearchResultCLAB()
        {
            Products = new List<Dictionary<string, object>>();
            Facets = new List<FacetCLAB>();
            // Count starts at 0, not null, so a result that was never filled in reads as zero hits
            // rather than as unknown.
            Count = 0;
        }

    }

}
