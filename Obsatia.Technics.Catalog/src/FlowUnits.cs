/*
 * Flow unit choices with implicit values 0 to 3 in declaration order.
 */
namespace Obsatia.Technics.Catalog
{
    public enum FlowUnits
    {
        m3h,
        ls,
        TE,
        SE
    }
}
