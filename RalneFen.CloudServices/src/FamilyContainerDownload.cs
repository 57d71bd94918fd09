using System;
using RalneFen.Definitions;

namespace RalneFen.CloudServices
{
    /// <summary>
    /// A family container as api/family/getfamilycontainerwithlookup4productid sends it: the container with
    /// the lookup table (CSV text) its family reads, the table's file name and its date.
    /// </summary>
    public class FamilyContainerDownload
    {
        public FamilyContainer FamilyContainer { get; set; }
        public string LookupData { get; set; }
        public string LookupFileName { get; set; }
        public DateTime? LookupDateTime { get; set; }
    }
}
