/*
 * Seven view directions, values 0 to 6; Top is the default.
 */
namespace Obsatia.Technics.Catalog
{
    public enum ViewDirection
    {
        Top,
        Bottom,
        Left,
        Right,
        Front,
        Back,
        Model
    }
}
