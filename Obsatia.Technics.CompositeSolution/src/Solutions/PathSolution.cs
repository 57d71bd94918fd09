/*
 * Marks a solution as complete from start to finish and adds two routing settings, ElbowOption and
 * PathOption, with PathOption starting at Ortho. Only the PathSolution copy constructor carries
 * both settings over.
 */
using System.Linq;

using Obsatia.Technics.CompositeSolution.Solver.Planner;

namespace Obsatia.Technics.CompositeSolution.Solutions
{
    /// <summary>
    /// PathSolutions are completed solutions : from start to finish.
    /// </summary>
    public class PathSolution : Solution
    {
        public ElbowOption ElbowOption;
        public PathOption PathOption = PathOption.Ortho;
        public PathSolution()
        { }

        public PathSolution(Solution other)
            : base(other)
        {

        }

        public PathSolution(PathSolution other)
            : base(other)
        {
            this.PathOption = other.PathOption;
            this.ElbowOption = other.ElbowOption;
        }
    }
}
