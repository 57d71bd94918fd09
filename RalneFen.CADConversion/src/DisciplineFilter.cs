namespace RalneFen.CADConversion
{
    /// <summary>
    /// Discipline of the MEP system types offered; the values are the discipline prefixes of the system
    /// type names ("53_..."). None offers every type, Undefined only those without a discipline prefix.
    /// </summary>
    public enum DisciplineFilter
    {
        Undefined = -1,
        None = 0,
        Sewage = 52,
        Water = 53,
        Gas = 54,
        Cooling = 55,
        Heating = 56,
        Air = 57,
        Sprinkler = 65
    }
}
