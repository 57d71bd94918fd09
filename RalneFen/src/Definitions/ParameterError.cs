/*
 * Pairs a parameter name and a missing value with an error code.
 */
namespace RalneFen.Definitions
{
    public class ParameterError
    {
        public string ParameterName { get; set; }
        public string MissingValue { get; set; }
        public EnumParameterError ErrorCode { get; set; }
    }

    
}
