using System;
using Obsatia.Technics.Catalog.Preferences;

using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Bevat methoden en properties waarmee gegevens uit de NPTUser-tabelen bestand kunnen worden opgevraagd.
    /// </summary>
    public class NPTUser_Settings
    {

        /// <summary>
        /// Geeft de in de database herkende versie van de onderliggende gebruikerstabellen.
        /// </summary>
        /// <returns>De in de database herkende versie van de onderliggende gebruikerstabellen.</returns>
        public Version GetDatabaseVersion()
        {
            var controller = new NPTUser_SettingsController();
            return controller.getDatabaseVersion();
        }

    }

}
