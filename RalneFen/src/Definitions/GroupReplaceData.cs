/*
 * Carries a parameter name, its group, a replacement group and a value, with no logic.
 */
namespace RalneFen.Definitions
{
    public class GroupReplaceData
    {
        public string ParameterName { get; set; }
        public string ParameterGroup { get; set; }
        public string ParameterGroupReplace { get; set; }
        public string Value { get; set; }
    }
}
