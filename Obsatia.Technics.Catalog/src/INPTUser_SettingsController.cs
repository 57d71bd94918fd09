/*
 * Contract to flush a cache and report the database Version.
 */
using System;

namespace Obsatia.Technics.Catalog
{
    public interface INPTUser_SettingsController
    {
        void FlushCache();
        Version getDatabaseVersion();
    }
}
