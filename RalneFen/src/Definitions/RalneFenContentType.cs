namespace RalneFen.Definitions
{
    /// <summary>
    /// Values 4 to 8 are unused, so PipeDefinition stays at 9.
    /// </summary>
    public enum RalneFenContentType
    {
        Invalid = -1,
        Family = 0,
        Group = 1,
        FamilyContainer = 2,
        GalritraFamily = 3,
        // Arbitrary offset
        PipeDefinition = 9,
        // The kinds of the user content library (RalneFen.UserContent), numbered on from 10.
        None = 10,
        RvtFamily,
        UserRvtFamily,
        RevitGroup,
        MIDENO,
        MIDENORfaFamily,
        Model,
        user,
        rlm,
        group
    }
}
