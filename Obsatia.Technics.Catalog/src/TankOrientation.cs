/*
 * Tank orientation: Vertical is 0 and the default, Horizontal is 1.
 */
namespace Obsatia.Technics.Catalog
{
    public enum TankOrientation
    {
        Vertical,
        Horizontal
    }
}
