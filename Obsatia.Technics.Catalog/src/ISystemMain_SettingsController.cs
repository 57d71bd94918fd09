using System;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Reads the catalogue database version and the separate FittingLine version.
    /// </summary>
    public interface ISystemMain_SettingsController
    {
        /// <summary>
        /// Haalt de versie van de catalogusdatabase op.
        /// </summary>
        Version getDatabaseVersion();

        /// <summary>
        /// Haalt de FittingLine-versie van de catalogusdatabase op.
        /// </summary>
        Version getFLDatabaseVersion();

    }
}
