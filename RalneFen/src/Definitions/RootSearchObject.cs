/*
 * Holds a list of SearchProduct results, created empty, with a TotalFound count and a SkipCache
 * flag that are set independently of the list.
 */
using System;
using System.Collections.Generic;

namespace RalneFen.Definitions
{
    [Serializable()]
    public class RootSearchObject
    {
        public List<SearchProduct> Products { get; set; }

        public int TotalFound { get; set; }

        public bool SkipCache { get; set; }

        public RootSearchObject()
        {
            Products = new List<SearchProduct>();
        }
    }
}
