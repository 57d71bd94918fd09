/*
 * A plain name and value pair for one parameter, both strings.
 */
namespace RalneFen.Definitions
{
    public class ParameterInfo
    {
        public string ParameterName { get; set; }
        public string ParameterValue { get; set; }
    }
}
