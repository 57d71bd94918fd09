namespace RalneFen.Definitions
{
    /// <summary>
    /// Specifies the type of a sheet item in a sheet
    /// </summary>
    public enum SheetItemType
    {
        /// <summary>
        /// A default-initialised field reads as View, not Invalid.
        /// </summary>
        Invalid = -1,
        View = 0,
        Legend = 1,
        Schedule = 2,
    }
}
