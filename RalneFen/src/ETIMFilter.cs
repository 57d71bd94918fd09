/*
 * Carries the criteria for a product search: a free-text query, string filters for manufacturers,
 * models, types, class, group and four feature kinds, a sort key, a page size and a facet flag,
 * plus a string list for each of those filters. Unlike the other types here it has no
 * ISerializable code and relies on default serialization, which writes every auto-property's
 * backing field.
 */
using System;
using System.Collections.Generic;

namespace RalneFen
{
    namespace Definitions
    {
        [Serializable]
        public class EtimFilter
        {
            public string query { get; set; }
            public string manufactures { get; set; }
            public string models { get; set; }
            public string types { get; set; }
            public string productClassID { get; set; }
            public string productGroupID { get; set; }
            public string featuresA { get; set; }
            public string featuresN { get; set; }
            public string featuresL { get; set; }
            public string featuresR { get; set; }
            public string suppliers { get; set; }
            public string sortBy { get; set; }
            public int pageSize { get; set; }

            /// <summary>
            /// Each list parallels one of the string filters above; the class keeps no link between
            /// a list and its string.
            /// </summary>
            public List<string> manuList { get; set; }
            public List<string> modelList { get; set; }
            public List<string> typeList { get; set; }
            public List<string> groupList { get; set; }
            public List<string> classList { get; set; }
            public List<string> featAList { get; set; }
            public List<string> featNList { get; set; }
            public List<string> featLList { get; set; }
            public List<string> featRList { get; set; }
            public bool useFacet { get; set; }

            public EtimFilter()
            {
                // Defaults are facets off, 50 results per page, every list empty and every string
                // filter null, so callers can add to the lists at once.
                this.useFacet = false;
                this.pageSize = 50;
                this.manuList = new List<string>();
                this.modelList = new List<string>();
                this.typeList = new List<string>();
                this.groupList = new List<string>();
                this.classList = new List<string>();
                this.featAList = new List<string>();
                this.featNList = new List<string>();
                this.featLList = new List<string>();
                this.featRList = new List<string>();
            }

        }
    }
}
