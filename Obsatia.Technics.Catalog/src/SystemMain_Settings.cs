/*
 * Reads the database version and the FL database version, with each call creating a new
 * SystemMain_SettingsController to fetch the value.
 */
using System;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Catalog
{
	public class SystemMain_Settings
	{
		public Version GetDatabaseVersion()
		{
			return new SystemMain_SettingsController().getDatabaseVersion();
		}

        public Version GetFLDatabaseVersion()
        {
            return new SystemMain_SettingsController().getFLDatabaseVersion();
        }
    }
}
