/*
 * Bottom box options; None is 0, so it is the default.
 */
namespace Obsatia.Technics.Catalog
{
    public enum RadiatorBottomBoxType
    {
        None,
        Floor,
        Wall,
        HBlock
    }
}
