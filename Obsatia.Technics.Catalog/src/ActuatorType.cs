/*
 * Serializable actuator kinds with explicit values 0 to 7; Unknown (0), not None (1), is the
 * default value.
 */
namespace Obsatia.Technics.Catalog
{
    [global::System.Serializable]
    [global::SmartAssembly.Attributes.DoNotPruneType]
    public enum ActuatorType
    {
        Unknown = 0,
        None = 1,
        Handle = 2,
        Motor = 3,
        Pneumatic = 4,
        MagnetCoil = 5,
        Flange = 6,
        Pipe = 7
    }
}
