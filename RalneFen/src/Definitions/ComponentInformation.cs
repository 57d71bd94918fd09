using System;

namespace RalneFen.Definitions
{
    /// <summary>
    /// One component of a project record (keyed by ComponentId in the Component_Parameter table).
    /// </summary>
    [Serializable]
    public class ComponentInformation
    {
        public string ComponentId { get; set; }

        public string ComponentName { get; set; }
    }
}
