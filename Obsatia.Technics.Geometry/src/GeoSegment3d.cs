namespace Obsatia.Technics.Geometry {
    /// <summary>
    /// A three-dimensional line segment with a key.
    /// </summary>
    public class GeoSegment3d {

        #region data
        /// <summary>
        /// Shared by every instance. Changing it affects all intersection tests at once.
        /// </summary>
        public static double dTol = 1.0;
        private double start_x, start_y, start_z;
        private double eind_x, eind_y, eind_z;
        private string m_key = "";

        private bool m_extendThis = false;
        private bool m_extendOther = false;

        #endregion

        #region properties
        public double X1 { get { return start_x; } set { start_x = value; } }
        public double Y1 { get { return start_y; } set { start_y = value; } }
        public double Z1 { get { return start_z; } set { start_z = value; } }
        public double X2 { get { return eind_x; } set { eind_x = value; } }
        public double Y2 { get { return eind_y; } set { eind_y = value; } }
        public double Z2 { get { return eind_z; } set { eind_z = value; } }

        public string Key { get { return m_key; } set { m_key = value; } }
        public bool Extend { get { return m_extendThis; } set { m_extendThis = value; } }
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GeoSegment3d"/> class.
        /// </summary>
        /// <param name="x1">The X1.</param>
        /// <param name="y1">The Y1.</param>
        /// <param name="z1">The Z1.</param>
        /// <param name="x2">The X2.</param>
        /// <param name="y2">The Y2.</param>
        /// <param name="z2">The Z2.</param>
        /// <param name="key">The key.</param>
        public GeoSegment3d(double x1, double y1, double z1, double x2, double y2, double z2, string key) {
            start_x = x1;
            start_y = y1;
            start_z = z1;
            eind_x = x2;
            eind_y = y2;
            eind_z = z2;
            m_key = key;
        }
        #endregion

        #region to string
        /// <summary>
        /// F0 rounds the coordinates to whole numbers, so two segments that print alike can still
        /// differ.
        /// </summary>
        public override string ToString() {
            return string.Format("{0:F0}   {1:F0}   {2:F0}   -   {3:F0}   {4:F0}   {5:F0}   {6}", start_x, start_y, start_z, eind_x, eind_y, eind_z, m_key);
        }
        #endregion

        #region intersect

        /// <summary>
        /// Intersects with.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="z">The z.</param>
        /// <returns></returns>
        public char IntersectsWith(GeoSegment3d s, out double x, out double y, out double z) {
            // The extend flag of the other segment is copied into this instance before the test,
            // so every call on this object depends on the last segment passed in.
            m_extendOther = s.Extend;
            char ret;
            // Callers always get defined coordinates, even when there is no intersection.
            x = y = z = 0;

            // The test runs in the XY projection first. Each fallback swaps the argument order so
            // the projected plane changes to YZ and then XZ. The out parameters are permuted to
            // match, so x, y and z always come back in world order.
            ret = Intersect( start_x, start_y, eind_x, eind_y,
            s.start_x, s.start_y, s.eind_x, s.eind_y ,
            start_z, eind_z, s.start_z, s.eind_z ,
            out x, out y, out z);

            // 'p' here only means the two segments look parallel in this projection. For example,
            // both segments could be vertical and so degenerate to points in XY.
            if (ret == 'p') {
                ret = Intersect( start_y, start_z, eind_y , eind_z,
                s.start_y, s.start_z, s.eind_y , s.eind_z ,
                start_x, eind_x, s.start_x, s.eind_x ,
                out y, out z, out x);

                if (ret == 'p') {
                    ret = Intersect( start_x, start_z, eind_x, eind_z,
                    s.start_x, s.start_z, s.eind_x, s.eind_z ,
                    start_y, eind_y, s.start_y, s.eind_y ,
                    out x, out z, out y);
                    if (ret == 'p') {
                        // Only when the segments are parallel in all three projections is the
                        // collinear-overlap test used.
                        ret = ParallelInt(s, out x, out y, out z);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Intersects the specified s start_u.
        /// </summary>
        /// <param name="s1_start_u">The s1_start_u.</param>
        /// <param name="s1_start_v">The s1_start_v.</param>
        /// <param name="s1_eind_u">The s1_eind_u.</param>
        /// <param name="s1_eind_v">The s1_eind_v.</param>
        /// <param name="s2_start_u">The s2_start_u.</param>
        /// <param name="s2_start_v">The s2_start_v.</param>
        /// <param name="s2_eind_u">The s2_eind_u.</param>
        /// <param name="s2_eind_v">The s2_eind_v.</param>
        /// <param name="s1_start_w">The s1_start_w.</param>
        /// <param name="s1_eind_w">The s1_eind_w.</param>
        /// <param name="s2_start_w">The s2_start_w.</param>
        /// <param name="s2_eind_w">The s2_eind_w.</param>
        /// <param name="u">The u.</param>
        /// <param name="v">The v.</param>
        /// <param name="w">The w.</param>
        /// <returns></returns>
        private char Intersect( double s1_start_u , double s1_start_v , double s1_eind_u , double s1_eind_v, double s2_start_u , double s2_start_v ,double s2_eind_u , double s2_eind_v,
                                double s1_start_w , double s1_eind_w , double s2_start_w , double s2_eind_w,
            out double u, out double v , out double w) {

            double r, s, t, d ;
            char intersectType = '?' ;
            double extra;
            u = v = w = 0;
            //
            // bereken (vector)kruisproduct
            //
            d = s1_start_u * (s2_eind_v - s2_start_v) +
            s1_eind_u * (s2_start_v - s2_eind_v) +
            s2_eind_u * (s1_eind_v - s1_start_v) +
            s2_start_u * (s1_start_v - s1_eind_v);

            // parallel !
            if (System.Math.Abs(d) < dTol) {
                return 'p';
            }
            ///
            /// niet parallel lijnen kunnen :
            /// 1. snijden
            /// 2. Verlengd snijden
            /// 3. niet snijden
            /// op die volgorde komen we ze tegen

            // zijn r/d en t/d <0 --> geen snijpunt
            // zijn r/d en t/d >=1?? --> snijpunt verlengd

            r = s1_start_u * (s2_eind_v - s2_start_v) +
                s2_start_u * (s1_start_v - s2_eind_v) +
                s2_eind_u * (s2_start_v - s1_start_v);
            // A numerator near 0 or near d means the crossing lies at an end point of segment one.
            // That case is marked 'v'. A later block can still overwrite it with '1' or '0' unless
            // r is exactly 0 or 1.
            if (System.Math.Abs(r) < dTol || System.Math.Abs(r - d) < dTol) intersectType = 'v';                                                  ///
            r = r / d;                          /// percentage buiten of binnen lijn 1 binnen = tussen en incl eind punten
            ///
            t = -(s1_start_u * (s2_start_v - s1_eind_v) +
                s1_eind_u * (s1_start_v - s2_start_v) +
                s2_start_u * (s1_eind_v - s1_start_v));
            if (System.Math.Abs(t) < dTol || System.Math.Abs(t - d) < dTol) intersectType = 'v';
            t = t / d;                          /// percentage buiten of binnen lijn 2
            ///
            
            /// test of lijnen verlengd moeten worden
            if (m_extendThis) {
                if (m_extendOther) intersectType = '1';
                else {
                    if (0 < t && t < 1) intersectType = '1';
                    else {
                        if (0 > t || t > 1) intersectType = '0';
                    }
                }
            }
            else {
                if (m_extendOther) {
                    if (0 < r && r < 1) intersectType = '1';
                    else {
                        if (0 > r || r > 1) intersectType = '0';
                    }
                }
                else {
                    if (0 < r && r < 1 && 0 < t && t < 1) intersectType = '1';
                    else {
                        if (0 > r || r > 1 || 0 > t || t > 1) intersectType = '0';
                    }
                }
            }
            ///
            /// nu we het snijpunt weten uberhaupt:
            /// berekenen we het uit lijn1
            u = (s1_start_u) + (r * (s1_eind_u - s1_start_u));
            v = (s1_start_v) + (r * (s1_eind_v - s1_start_v));
            w = (s1_start_w) + (r * (s1_eind_w - s1_start_w));
            extra = (s2_start_w) + (t * (s2_eind_w - s2_start_w));

            if (System.Math.Abs(w - extra) > dTol) intersectType = '0';
            
            return intersectType ;
        }

        #endregion

        #region overlaps

        /// <summary>
        /// Determines whether the segment contains the specified point.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="z">The z.</param>
        /// <returns></returns>
        public bool Bevat(double x , double y , double z){
            // A point is on the segment only if it passes the collinearity check and also falls
            // within the end-point range.
            if (Collinear(this, x, y, z)) return Between(this, x, y, z);
            return false;
        }

        #endregion

        #region helper methods
        /// <summary>
        /// Parallels the int.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="z">The z.</param>
        /// <returns></returns>
		protected char ParallelInt(GeoSegment3d s,out double x,out double y,out double z){
            // When the segments are not collinear, the result is '0' but the coordinates still
            // hold the start of s.
            x = s.start_x ;
            y = s.start_y ;
            z = s.start_z ;
            if (!Collinear(this, s.start_x, s.start_y , s.start_z)) return '0' ;
            // check between this
            if (Between(this , s.start_x , s.start_y, s.start_z)){
                x = s.start_x ;
                y = s.start_y ;
                z = s.start_z ;
                return 'e';
            }
            if (Between(this , s.eind_x , s.eind_y , s.eind_z)){
                x = s.eind_x ;
                y = s.eind_y ;
                z = s.eind_z ;
                return 'e';
            }
            // check between s
            if (Between(s , start_x , start_y , start_z)){
                x = start_x ;
                y = start_y;
                z = start_z ;
                return 'e';
            }
            if (Between(s , eind_x , eind_y , eind_z)){
                x = eind_x ;
                y = eind_y;
                z = eind_z ;
                return 'e';
            }

            return '0' ;
        }


        /// <summary>
        /// Determines whether the point lies between the end points of the segment.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="z">The z.</param>
        /// <returns></returns>
		static protected bool Between(GeoSegment3d s, double x , double y , double z){
            // small foutjes cannot be avoided
            if (System.Math.Abs(s.start_x - s.eind_x) > 0.01) {
               return ((s.start_x <= x + 0.01 && x <= s.eind_x + 0.01 ) || (s.start_x >= x - 0.01  && x >= s.eind_x - 0.01)) ;
            }
            if (System.Math.Abs(s.start_y - s.eind_y) > 0.01) {
                return ((s.start_y <= y + 0.01 && y  <= s.eind_y + 0.01 ) || (s.start_y >= y - 0.01 && y  >= s.eind_y - 0.01));
            }
            // A segment shorter than 0.01 on every axis falls through to z. For a point-like
            // segment, this accepts any point within 0.01 of it in z.
            return ((s.start_z <= z + 0.01 && z <= s.eind_z + 0.01) || (s.start_z >= z - 0.01 && z  >= s.eind_z - 0.01));
        }


        /// <summary>
        /// Determines whether the point is collinear with the specified s.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="z">The z.</param>
        /// <returns></returns>
		static protected bool Collinear(GeoSegment3d s, double x , double y , double z){
            // solved with normal vector usong determinante of the vector n
            // and r - r1
            double a = s.eind_x - s.start_x;
            double b = s.eind_y - s.start_y;
            double c = s.eind_z - s.start_z;
            double d = x - s.start_x;
            double e = y - s.start_y;
            double f = z - s.start_z;
            double i = b * f - c * e;
            double j = -(a * f - c * d);
            double k = a * e - b * d;
            
            return System.Math.Sqrt((i*i)+(j*j)+(k*k)) <= .5 * System.Math.Sqrt((a*a)+(b*b)+(c*c))  ; 

        }
        /// <summary>
        /// Determines whether the specified s is equal.
        /// </summary>
        /// <param name="p">The p.</param>
        /// <param name="q">The q.</param>
        /// <param name="r">The r.</param>
        /// <param name="s">The s.</param>
        /// <returns>
        /// 	<c>true</c> if the specified s is equal; otherwise, <c>false</c>.
        /// </returns>
        private bool Equal(double p, double q, double r, double s) {
            // True only when q, r and s each lie within dTol of p. They are not compared with each
            // other, so q and r may differ by up to 2 * dTol.
            if (System.Math.Abs(p - q) > dTol) return false;
            if (System.Math.Abs(p - r) > dTol) return false;
            if (System.Math.Abs(p - s) > dTol) return false;
            return true;
        }
		#endregion

	}
}
