namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Values are explicit and not in declaration order; boolValue is 10, not 4.
    /// </summary>
    public enum RvtParameterType
    {
        boolValue = 10,
        doubleValue = 1,
        elementId = 3,
        intValue = 0,
        stringValue = 2
    }
}
