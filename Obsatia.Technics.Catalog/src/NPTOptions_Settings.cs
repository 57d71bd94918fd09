/*
 * Reads the database version by creating a fresh settings controller on each call and delegating
 * to it.
 */
namespace Obsatia.Technics.Catalog
{
    public class NPTOptions_Settings 
    {
        public System.Version GetDatabaseVersion()
        {
            NPTOptions_SettingsController controller = new NPTOptions_SettingsController();
            return controller.getDatabaseVersion();
        }
    }
}
