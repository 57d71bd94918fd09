/*
 * Links a host element id and a child element id to a list of parameter names, which starts empty.
 */
using System.Collections.Generic;

namespace RalneFen.Definitions
{
    public class PS_Parameter
    {
        public int HostElement { get; set; }
        public int ChildElement { get; set; }
        public List<string> ParameterNames { get; set; }

        public PS_Parameter()
        {
            this.HostElement = 0;
            this.ChildElement = 0;
            this.ParameterNames = new List<string>();
        }
    }
}
