/*
 * Fill modes with implicit values 0 to 3; None is 3, so an unset field defaults to Fixed.
 */
namespace Obsatia.Technics.Catalog.Prefab.TitleBlocks
{
    public enum TitleAttributeFillType
    {
        Fixed,
        Copy,
        Fill,
        None
    }
}
