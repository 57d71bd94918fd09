// Stand-in for Galritra.Cloud.MIDENODataProvider (the vendor's MIDENO cloud service for CAD product
// containers, which can't be had here): only the members RalneFen.MEP calls. Plain: the service holds
// no CAD product containers, so every request answers "none" and the caller goes on with its own
// conversion of the part.
using RalneFen.Definitions;

namespace Galritra.Cloud.MIDENODataProvider
{
    public class DataProvider
    {
        /// <summary>
        /// The CAD product container the service holds for a manufacturer (GLN) and its product code;
        /// null when it holds none.
        /// </summary>
        public FamilyContainer RequestCADProductContainer(string manufacturerGLN, string productCode)
        {
            return null;
        }
    }
}
