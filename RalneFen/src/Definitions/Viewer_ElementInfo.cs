/*
 * Flat, string-based description of a model element for display: ids, category, family, type and
 * instance names, level, room, and a list of name/value parameter pairs.
 */
namespace RalneFen.Definitions
{
    /// <summary>
    /// A single parameter as text, with lowercase property names.
    /// </summary>
    public class Viewer_ElementParameter
    {
        public string name { get; set; }
        public string value { get; set; }

        public Viewer_ElementParameter()
        {
        }
    }

    public class Viewer_ElementInfo
    {
        public string Id { get; set; }
        public string ElementId { get; set; }
        public string Category { get; set; }
        public string Family { get; set; }
        public string TypeName { get; set; }
        public string InstanceName { get; set; }
        public string Level { get; set; }
        public string Room { get; set; }
        public System.Collections.Generic.List<Viewer_ElementParameter> Parameters { get; set; }

        /// <summary>
        /// Leaves `Parameters` null, so callers must assign the list before adding to it.
        /// </summary>
        public Viewer_ElementInfo()
        {
        }
    }
}
