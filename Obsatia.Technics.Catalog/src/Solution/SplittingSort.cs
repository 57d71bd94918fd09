/*
 * Names splitting kinds; default(SplittingSort) is TwoSided, not Unknown.
 */
namespace Obsatia.Technics.Catalog.Solution
{
    public enum SplittingSort
    {
        TwoSided,
        Peeling,
        UpperLeft,
        UpperRight,
        Round,
        Unknown,
    }
}
