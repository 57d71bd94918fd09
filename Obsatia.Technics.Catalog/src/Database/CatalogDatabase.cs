using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Databases.SQLite;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Registers the catalogue (default connection), USER and SETTINGS connections against SQLite
    /// files and gives each the catalogue schema that ships with this assembly.
    /// </summary>
    public static class CatalogDatabase
    {
        public const string CatalogConnectionId = "CATALOG";
        public const string UserConnectionId = "USER";
        public const string SettingsConnectionId = "SETTINGS";
        public const string SchemaResourceName = "Obsatia.Technics.Catalog.Database.catalog.sqlite.sql";

        /// <summary>
        /// Registers the three connections (an id already registered is kept), creates the schema
        /// in each file and makes the catalogue the default connection.
        /// </summary>
        public static IDatabaseConnection RegisterSQLite(string catalogFile, string userFile, string settingsFile, string providerName = "Mono.Data.Sqlite")
        {
            Register(CatalogConnectionId, catalogFile, providerName);
            Register(UserConnectionId, userFile, providerName);
            Register(SettingsConnectionId, settingsFile, providerName);
            return DatabaseConnections.SetDefault(CatalogConnectionId);
        }

        private static void Register(string id, string file, string providerName)
        {
            if (DatabaseConnections.Has(id))
                return;
            // SQLite calls the attached file "main"; naming it lets CatalogDatabaseSource match a
            // transaction's database against this connection.
            DatabaseConnectionInfo info = new DatabaseConnectionInfo("Data Source=" + file + ";Database=main", providerName, "");
            SQLiteDatabase database = new SQLiteDatabase(id, DatabaseType.SQLITE);
            database.DatabaseConnection = info;
            DatabaseConnections.Register(database);
            CreateSchema(database);
        }

        /// <summary>
        /// The plain SQL schema of the tables and columns the controllers read and write.
        /// </summary>
        public static string GetSchema()
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(SchemaResourceName))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Creates the tables that do not exist yet.
        /// </summary>
        public static void CreateSchema(IDatabaseConnection connection)
        {
            foreach (string statement in GetSchema().Split(';'))
            {
                string sql = statement.Trim();
                if (sql.Length == 0)
                    continue;
                connection.ExecuteNonQuery(sql);
            }
        }
    }
}
