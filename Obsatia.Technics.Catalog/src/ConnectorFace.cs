/*
 * Connector faces with implicit values Bottom 0, Side 1 and Top 2.
 */
namespace Obsatia.Technics.Catalog
{
    public enum ConnectorFace
    {
        Bottom,
        Side,
        Top
    }
}
