/*
 * One COM-visible search filter entry: the field it applies to, a type code, the chosen value and
 * its description, optional numeric bounds, and a lock flag.
 */
using System.Runtime.InteropServices;
namespace RalneFen.Definitions
{
    [ComVisible(true)]
    public class AzureFilterItem
    {
        public string FieldType { get; set; }
        public string FieldName { get; set; }
        public string FieldDescription { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }
        public double? MinValue { get; set; }
        public double? MaxValue { get; set; }
        public bool IsLocked { get; set; }
    }
}
