/*
 * Two plain data holders: one pairs a name with a list of child strings, the other carries an
 * element id, a parameter name and an untyped value.
 */
using System.Collections.Generic;

namespace RalneFen
{
    namespace Definitions
    {
        public class CC_Association
        {
            public string FPNaam { get; set; }
            public List<string> Childs { get; set; }
        }

        public class CC_Parameter
        {
            public string ElementId { get; set; }
            public string Parametername { get; set; }
            public object Parametervalue { get; set; }
        }
    }
}
