/*
 * Holds settings for one parameter: its name, two group names, whether it is an instance
 * parameter, visible and user-editable, a formula and a category binding. Every property starts at
 * its type's default.
 */
namespace RalneFen
{
    namespace Definitions
    {
        /// <summary>
        /// Represent an external parameter data item
        /// </summary>
        public class ExternalParameterData
        {
            // Member declarations
            public string ParameterName { get; set; }
            public string ParameterGroup { get; set; }
            public string RevitParameterGroup { get; set; }
            public bool AllowUserModify { get; set; }
            public bool Visible { get; set; }
            public bool IsInst { get; set; }
            public string Formula { get; set; }
            public BindCategory CategoryBounding { get; set; }
        }
    }
}
