using M = System.Math;

namespace Obsatia.Technics.CompositeSolution.Path
{
    /// <summary>
    /// Slope of a run that has to climb verticalDistance over horizontalDistance while its
    /// eccentric fittings add an offset of excentricity measured across the sloped pipe (as
    /// LevelChanger computes it): horizontalDistance * slope + excentricity * cos(atan(slope))
    /// equals verticalDistance. Written for LevelChanger, its only caller.
    /// </summary>
    public class ExcentricReducerSlope
    {
        public double verticalDistance;
        public double horizontalDistance;
        public double excentricity;

        /// <summary>
        /// Solved by repeated substitution, starting from the flat offset; the offset's vertical
        /// part changes only slowly with the slope, so a few steps settle it.
        /// </summary>
        public double ComputeSlope()
        {
            double slope = (verticalDistance - excentricity) / horizontalDistance;
            for (int i = 0; i < 50; i++)
            {
                double next = (verticalDistance - excentricity * M.Cos(M.Atan(slope))) / horizontalDistance;
                if (M.Abs(next - slope) < 1.0e-12)
                {
                    return next;
                }
                slope = next;
            }
            return slope;
        }
    }
}
