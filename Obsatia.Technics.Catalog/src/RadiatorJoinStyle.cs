/*
 * Join variants with implicit values 0 to 3; OffsetUp is the default.
 */
namespace Obsatia.Technics.Catalog
{
    public enum RadiatorJoinStyle
    {
        OffsetUp,
        OffsetDown,
        HorizontalToConnection,
        VerticalToConnection
    }
}
