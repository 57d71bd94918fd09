/*
 * Serializable heat exchanger variants with implicit values 0 to 3; reordering changes the
 * serialized numbers.
 */
namespace Obsatia.Technics.Catalog
{
    [global::System.Serializable]
    [global::SmartAssembly.Attributes.DoNotPruneType]
    public enum HeatExchangerType
    {
        Compact,
        WithSupport,
        WithoutSupport,
        WithOneExtension
    }
}
