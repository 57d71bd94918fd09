using System.Collections.ObjectModel;
using RalneFen.Util;

namespace RalneFen.Visualisation
{
    /// <summary>
    /// A vertex of a polyline profile with the bulge of the segment that starts at it; 0 makes
    /// that segment straight.
    /// </summary>
    public class BulgeVertex
    {
        public BulgeVertex(mUV vertex, double bulge)
        {
            Vertex = vertex;
            Bulge = bulge;
        }

        public mUV Vertex { get; set; }

        public double Bulge { get; set; }
    }

    /// <summary>
    /// The vertices of a closed polyline profile, in order.
    /// </summary>
    public class BulgeVertexCollection : Collection<BulgeVertex>
    {
    }
}
