/*
 * Data holders for a class record with its features, synonyms and version, and a separate value
 * record with an id, description and usage count.
 */
using System.Collections.Generic;

namespace RalneFen.Web.JSon
{
    public class RootEtimClass
    {
        public string Description { get; set; }
        public List<Feature> Features { get; set; }
        public string ID { get; set; }
        public List<string> Synonyms { get; set; }
        public int Version { get; set; }
    }

    public class Feature
    {
        public string Description { get; set; }
        public string ID { get; set; }
        public string Type { get; set; }
        public string UnitOfMeasureDescription { get; set; }
        public string UnitOfMeasureEpistle { get; set; }
        public string UnitOfMeasureID { get; set; }
        public int UsageCount { get; set; }
        public double UsageMaxValue { get; set; }
        public double UsageMinValue { get; set; }
        /// <summary>
        /// Items are typed object, so a reader has to check each item's runtime type before use.
        /// </summary>
        public List<object> Values { get; set; }
    }

    public class EtimValue
    {
        public string Description { get; set; }
        public string ID { get; set; }
        public int UsageCount { get; set; }
    }
}
