/*
 * Choice enums for elbows and paths. PathOption starts at 1, so its default value of zero is
 * neither member.
 */
using DecisionModel.Resultaat;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog;


namespace Obsatia.Technics.CompositeSolution.Solver.Planner
{
    public enum ElbowOption
    {
        Default,
        Collection
    }

    public enum PathOption
    {
        Ortho = 1,
        Oblique = 2
    }
}
