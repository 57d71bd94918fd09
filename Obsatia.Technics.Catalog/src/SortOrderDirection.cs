namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Sort positions passed as the OrderBy number of an OrderByField.
    /// </summary>
    public static class SortOrderDirection
    {
        public const int Ascending = 0;
        public const int Descending = 1;
    }
}
