/*
 * Describes a product change order with its identity, customer, flags, sequence number and lists
 * of product ids and changed files, for JSON serialization.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace RalneFen.Definitions
{
    public class ProductChangeOrder
    {
        public int ID { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public string CustomerName { get; set; }

        public string Description { get; set; }

        public bool StructureOnly { get; set; }

        public int SequenceNr { get; set; }

        public bool DataOnly { get; set; }

        public bool IsClosed { get; set; }

        public IList<string> ProductIds { get; set; }
        public IList<string> SkippedProductIds { get; set; }
        public IList<string> ChangedFiles { get; set; }

        /// <summary>
        /// Newtonsoft skips this property in both directions, so the in-memory model never reaches
        /// the JSON.
        /// </summary>
        [JsonIgnore]
        public object ProductChangeModel { get; set; }

        /// <summary>
        /// Sequence numbering starts at 1, and the three lists start empty rather than null, so
        /// callers can add to them straight away.
        /// </summary>
        public ProductChangeOrder()
        {
            this.SequenceNr = 1;
            this.IsClosed = false;
            this.StructureOnly = false;
            this.DataOnly = false;
            this.ProductIds = new List<string>();
            this.SkippedProductIds = new List<string>();
            this.ChangedFiles = new List<string>();
        }

    }
}
