/*
 * Plain data shapes for classification results. They cover a colour per element, a value with a
 * usage count, a feature with unit details, a usage range and a list of values, and a root class
 * holding features, synonyms and a version.
 */
using System;
using System.Collections.Generic;

namespace RalneFen
{
    namespace Definitions
    {
        public class ElementColor
        {
            public string ElementId { get; set; }
            public string Color { get; set; }
        }

        public class EtimValue
        {
            public string Description { get; set; }
            public string ID { get; set; }
            public int UsageCount { get; set; }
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
            /// Values is typed object, so entries can be of any type; the constructor makes it
            /// empty rather than null.
            /// </summary>
            public List<object> Values { get; set; }

            public Feature()
            {
                this.Values = new List<object>();
            }
        }

        public class RootEtimClass
        {
            public string Description { get; set; }
            public List<Feature> Features { get; set; }
            public string ID { get; set; }
            public List<string> Synonyms { get; set; }
            public int Version { get; set; }


            public string GroupDescription { get; set; }

            /// <summary>
            /// Both lists start empty, so Features and Synonyms can be added to without null
            /// checks; Version stays zero until set.
            /// </summary>
            public RootEtimClass()
            {
                this.Features = new List<Feature>();
                this.Synonyms = new List<string>();
            }
        }

    }
}
