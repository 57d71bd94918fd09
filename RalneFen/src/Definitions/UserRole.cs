namespace RalneFen.Definitions
{
    /// <summary>
    /// Specifies the role of a user in a system.
    /// Higher enum-values are superior to lower enum-values.
    /// </summary>
    public enum UserRole
    {
        /// <summary>
        /// Roles are compared by numeric value, so a new role must be placed by rank; gaps of ten
        /// leave room between ranks.
        /// </summary>
        TrialUser = 00,
        User = 10,
        BIMManager = 20,
        Administrator = 30,
        GalritraConsultant = 40,
        GalritraFunctionalManager = 50,
        GalritraAdministrator = 90,
    }
}
