/*
 * Holds a list of RFAInfo entries, each a name, description, Uri, class code and category, beside
 * an NofRFA count. NofRFA is set separately and is not tied to RFAs.Count.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using RalneFen.Technical;
using System;



namespace RalneFen.Definitions
{
    public class RFAObject
    {
        public List<RFAInfo> RFAs { get; set; }
        public int NofRFA { get; set; }
        public RFAObject()
        {
            RFAs = new List<RFAInfo>();
        }
    }

    public class RFAInfo
    {
        public string RFAName { get; set; }
        public string RFADescription { get; set; }
        public Uri RFAUri { get; set; }
        public string ClassCode { get; set; }
        public string Category { get; set; }

    }
}
