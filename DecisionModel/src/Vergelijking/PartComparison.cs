/*
 * Rule deciding whether one part is strictly preferred to another.
 */
using Obsatia.Technics.Catalog;

namespace DecisionModel.Vergelijking
{
    public abstract class PartComparison
    {
        public abstract bool PartIsPreferredToOther( Part part, Part other );
    }
}
