/*
 * Reads the system version from the connection registered as SETTINGS and keeps it in the
 * controller's cache. The constructor binds that connection, its query builder and the inherited
 * Cache. getDatabaseVersion builds a one-field SELECT, renders it to SQL and uses that SQL
 * prefixed with "ProjectSettings:" as the cache key, so only a miss reaches the database.
 * FlushCache empties the inherited cache, and the next call then reads the database again.
 */
namespace Obsatia.Technics.Catalog
{
    public class NPTOptions_SettingsController 
        : Obsatia.Technics.Data.Controller , INPTOptions_SettingsController
    {
        #region Private Members
        private Obsatia.Technics.Data.Database.IDatabaseConnection m_database;
        private Obsatia.Technics.Data.Database.IQueryBuilder m_queryBuilder;        
        private Obsatia.Technics.Data.Cache.Cache m_settingsCache;
        #endregion
        public NPTOptions_SettingsController()
            : base()
        {
            // initiate database connection and query builder
            this.m_database = Obsatia.Technics.Data.Database.DatabaseConnections.Collection["SETTINGS"];
            this.m_queryBuilder = m_database.QueryBuilder;
            // getDatabaseVersion reads and writes through this field, which is taken from Cache
            // once here, while FlushCache calls this.Cache directly.
            this.m_settingsCache = this.Cache;
        }
        protected override bool ReadAll
        {
            get
            {
                // Always false; the setter discards any assignment.
                return false;
            }
            set
            {
                // do nothing, we cannot readall for one record
            }
        }
        public System.Version getDatabaseVersion()
        {
            System.Version dbVersion = null;
            try
            {
                // SELECT S000_VERSIE FROM S000_SYSTEEM WHERE S000_ID = 1
                Obsatia.Technics.Data.Database.Query.SqlQuery query
                    = new Obsatia.Technics.Data.Database.Query.SqlQuery(
                        Obsatia.Technics.Data.Database.Query.QueryType.SELECT, "S000_SYSTEEM");

                query.Fields.Add(
                    new Obsatia.Technics.Data.Database.Query.Field("S000_SYSTEEM", "S000_VERSIE"));

                query.Wheres.Add(
                    new Obsatia.Technics.Data.Database.Query.Where(
                        new Obsatia.Technics.Data.Database.Query.Field("S000_SYSTEEM"
                            , "S000_ID", Obsatia.Technics.Data.Database.Query.FieldType.FIELD, "1")
                        , Obsatia.Technics.Data.Database.Query.Operator.EQUALS, true));

                string sqlStatement = this.m_queryBuilder.RenderSql(query);


                // The key embeds the full rendered SQL, so it only repeats across calls while the
                // query builder renders this query the same way.
                if (m_settingsCache.Contains("ProjectSettings:" + sqlStatement))
                {
                    dbVersion = (System.Version)this.m_settingsCache["ProjectSettings:" + sqlStatement];
                }
                if (dbVersion == null)
                {
                    // Collect the data from the database
                    System.Data.Common.DbCommand sqlCommand =
                        this.m_database.CreateCommand(sqlStatement);
                    Obsatia.Technics.Data.Database.DbDataReaderHelper settings =
                        this.m_database.ExecuteReader(sqlCommand);
                    // The command is disposed straight after ExecuteReader; the rows are then read
                    // from the returned helper.
                    sqlCommand.Dispose();

                    if (settings.HasRows)
                    {
                        settings.Read();
                        // Version parsing needs two to four numeric parts: "2.5.1" gives major 2,
                        // minor 5 and build 1, while "2" or non-numeric text throws, and the catch
                        // below rewraps that error.
                        dbVersion = new System.Version(settings.GetString("S000_VERSIE"));
                    }
                    settings.Close();

                    // Add the project settings to the cache
                    if (dbVersion != null)
                    {
                        // Only a parsed version is cached; when the table has no row, nothing is
                        // stored and every call queries the database again.
                        m_settingsCache.Set("ProjectSettings:" + sqlStatement, dbVersion,
                            Obsatia.Technics.Data.Cache.CacheType.Absolute);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, including cache or SQL rendering errors, reaches callers as
                // TechnicsException whose message is the full text of the original exception.
                throw new Obsatia.Technics.Exceptions.TechnicsException(ex.ToString());
            }
            return dbVersion;
        }
        public void FlushCache()
        {
            this.Cache.Flush();
        }
    }
}
