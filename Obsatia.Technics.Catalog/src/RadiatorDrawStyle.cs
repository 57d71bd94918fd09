/*
 * Drawing detail levels; Simple is 0 and thus the default value.
 */
namespace Obsatia.Technics.Catalog
{
    public enum RadiatorDrawStyle
    {
        Simple,
        SimpleHatched,
        Detailed
    }
}
