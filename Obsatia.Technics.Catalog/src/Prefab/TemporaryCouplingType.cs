/*
 * Coupling kinds Start, Computed and Stop, with implicit values 0, 1, 2.
 */
namespace Obsatia.Technics.Catalog.Prefab
{
    public enum TemporaryCouplingType
    {
        Start,
        Computed,
        Stop
    }
}
