/*
 * Records a parameter rename, with the original and replacement names and values, plus its group,
 * type, instance flag and formula.
 */
namespace RalneFen.Definitions
{
    public class ParameterReplaceData
    {
        public string ParameterNameOriginal { get; set; }
        public string ParameterNameReplace { get; set; }
        public string ParameterGroup { get; set; }
        public string ParameterType { get; set; }
        public bool IsInst { get; set; }
        public string ValueOriginal { get; set; }
        public string ValueReplace { get; set; }
        public string Formula { get; set; }
    }

    
}
