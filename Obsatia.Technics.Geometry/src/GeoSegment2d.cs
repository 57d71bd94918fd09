namespace Obsatia.Technics.Geometry {
    /// <summary>
    /// A two-dimensional line segment with a key: a GeoSegment3d in the plane z = 0.
    /// </summary>
    public class GeoSegment2d : GeoSegment3d {

        public GeoSegment2d(double x1, double y1, double x2, double y2, string key)
            : base(x1, y1, 0.0, x2, y2, 0.0, key) {
        }

        /// <summary>
        /// Same result codes as the 3D test: '0' no intersection, '1' crossing, 'v' at an end
        /// point, 'e' collinear overlap.
        /// </summary>
        public char IntersectsWith(GeoSegment2d s, out double x, out double y) {
            double z;
            return IntersectsWith(s, out x, out y, out z);
        }
    }
}
