using System.Collections.ObjectModel;

using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Solver.Planner
{
    /// <summary>
    /// A chain of directions. Rotation turns each direction onto the next one in order, so the
    /// combined matrix carries the first direction (and anything fixed to it) to the last.
    /// Written for DuctRotation, its only caller.
    /// </summary>
    public class VectorCollection : Collection<Vector>
    {
        public Matrix Rotation()
        {
            Matrix result = new Matrix();
            for (int i = 1; i < Count; ++i)
            {
                Vector from = this[i - 1];
                Vector to = this[i];
                Matrix step = new Matrix();
                step.Rotate2(0.0, 0.0, 0.0, from.X, from.Y, from.Z, to.X, to.Y, to.Z);
                // Pre-multiplying applies this step after the earlier ones.
                result.PreMultiPly(step);
            }
            return result;
        }
    }
}
