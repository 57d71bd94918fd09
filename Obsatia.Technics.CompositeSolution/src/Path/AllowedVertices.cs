/*
 * An unordered list of node indices, used for membership checks and paths.
 */
using System.Collections.ObjectModel;
using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution.Path
{
    class AllowedVertices : Collection<int>
    {
    }
}
