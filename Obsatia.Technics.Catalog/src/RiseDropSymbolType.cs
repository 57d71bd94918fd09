/*
 * Eight symbol kinds, implicit values 0 to 7; VerticalBranch is the default.
 */
namespace Obsatia.Technics.Catalog
{
    public enum RiseDropSymbolType
    {
        VerticalBranch,
        Elbow90Down,
        ElbowObliqueUpDown,
        Top,
        Reducer,
        HorizontalBranch,
        Intersection,
        Venting
    }
}
