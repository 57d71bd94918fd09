/*
 * Connector kinds, with -1 marking an invalid value and 0 marking no connector.
 */
namespace RalneFen.Util
{
    public enum RvtConnectorType
    {
        Invalid = -1,
        None = 0,
        Pipe = 1,
        Duct = 2,
        CableTray = 3,
        Electrical = 4,
        Conduit = 5
    }
}
