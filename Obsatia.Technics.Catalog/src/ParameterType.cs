/*
 * Serializable parameter kinds with five distinct values, 0 to 4; every later name is an alias.
 */
namespace Obsatia.Technics.Catalog
{
    [global::System.Serializable]
    [global::SmartAssembly.Attributes.DoNotPruneType]
    public enum ParameterType
    {
        Boolean = 2,
        Numerical = 0,
        NumericalList = 3,
        Text = 1,
        TextList = 4,
        Double = Numerical,
        String = Text,
        Bool = Boolean,
        DoubleList = NumericalList,
        StringList = TextList,
        /// <summary>
        /// Int and Double both equal Numerical (0), and Polygon equals TextList (4), so these
        /// cannot be told apart at run time.
        /// </summary>
        Int = Numerical,
        Polygon = TextList
    }
}
