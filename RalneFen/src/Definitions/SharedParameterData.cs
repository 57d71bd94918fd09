/*
 * SharedParameterData is a plain record describing one parameter: name, description, two group
 * names, type, formula and flags for user editing, visibility and IsInst; it has no behavior.
 */
namespace RalneFen.Definitions
{
    public class SharedParameterData
    {
        public string ParameterName { get; set; }

        public string ParameterDescription { get; set; }

        public string ParameterGroup {get;set;}

        public string RevitParameterGroup { get; set; }

        public string ParameterType { get; set; }

        public bool AllowUserModify { get; set; }

        public bool Visible { get; set; }

        public bool IsInst { get; set; }

        public string Formula { get; set; }




    }
}
