/*
 * Attribute flags on distinct single bits 1 to 0x20, so they combine with bitwise OR.
 */
namespace Obsatia.Technics.Catalog
{
    [global::System.Serializable]
    public enum AttFlags
    {
        None = 0,
        Constant = 2,
        Invisible = 1,
        LockPosition = 0x10,
        MultiLine = 0x20,
        Preset = 8,
        Verification = 4
    }
}
