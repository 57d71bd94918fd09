namespace RalneFen.Definitions
{
    /// <summary>
    /// Specifies the type of the criterium of a viewfilter that is used by TMParameterValueFilters
    /// </summary>
    public enum ViewFilterCriterium
    {
        /// <summary>
        /// Invalid is 0, so a default-initialised criterium reads as Invalid rather than as a real
        /// comparison.
        /// </summary>
        Invalid = 0,
        HasParameter = 1,
        /// <summary>
        /// Each negated criterium is the one after its positive form, pairing odd with even from
        /// Equal onward.
        /// </summary>
        Equal = 2,
        NotEqual = 3,
        GreaterThan = 4,
        GreaterThanOrEqual = 5,
        LessThan = 6,
        LessThanOrEqual = 7,
        Contains = 8,
        NotContains = 9,
        BeginsWith = 10,
        NotBeginsWith = 11,
        EndsWith = 12,
        NotEndsWith = 13,
        // The names the view repository (Galritra.Revit) uses for the same criteria.
        None = Invalid,
        Greater = GreaterThan,
        GreaterOrEqual = GreaterThanOrEqual,
        Lower = LessThan,
        LowerOrEqual = LessThanOrEqual,
        StartsWith = BeginsWith,
        NotStartsWith = NotBeginsWith,
    }
}
