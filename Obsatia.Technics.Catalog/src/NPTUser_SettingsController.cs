using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;

using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;
using SmartAssembly.Attributes;
using Obsatia.Technics.Catalog.Preferences;



namespace Obsatia.Technics.Catalog
{
    public class NPTUser_SettingsController : Controller,INPTUser_SettingsController
    {

        #region fields
        private IDatabaseConnection m_database = null;
        private IQueryBuilder m_queryBuilder;
        private Cache m_settingsCache;

        #endregion

        #region constructors

        public NPTUser_SettingsController()
        {
            // Uses the connection registered under "USER", not the default catalog connection.
            m_database = DatabaseConnections.Collection["USER"];
            m_queryBuilder = m_database.QueryBuilder;
            m_settingsCache = this.Cache;
        }

        #endregion



        #region properties

        protected override bool ReadAll
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        
        #endregion


      
        #region methods

        /// <summary>
        /// Haalt de versie van de gebruikerstabellen op uit de database.
        /// </summary>
        /// <returns>De versie van de gebruikerstabellen.</returns>
        public Version getDatabaseVersion()
        {
            Version databaseVersion = null;

            try
            {
                var query = new SqlQuery(QueryType.SELECT, "U000_SYSTEEM");
                query.Fields.Add(new Field("U000_SYSTEEM", "U000_VERSIE"));
                query.Wheres.Add(new Where(new Field("U000_SYSTEEM", "U000_ID", FieldType.INT, "1"), Operator.EQUAL, true));
                string sqlStatement = m_queryBuilder.RenderSql(query);
                if (m_settingsCache.Contains("UserSettings:" + sqlStatement))
                {
                    databaseVersion = (Version)m_settingsCache["UserSettings:" + sqlStatement];
                }
                if (databaseVersion == null)
                {
                    DbCommand command = m_database.CreateCommand(sqlStatement);
                    DbDataReaderHelper reader = m_database.ExecuteReader(command);
                    command.Dispose();
                    if (reader.HasRows)
                    {
                        reader.Read();

                        // Version(string) needs two to four numeric parts: "2.1" parses, while "2"
                        // throws. That error is rethrown as a TechnicsException, since no
                        // SqlException is inside it.
                        databaseVersion = new Version(reader.GetString("U000_VERSIE"));
                    }
                    reader.Close();
                    // When no row exists the result is null and nothing is cached.
                    if (databaseVersion != null)
                    {
                        m_settingsCache.Set("UserSettings:" + sqlStatement, databaseVersion, CacheType.STATIC);
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null && ex.InnerException is SqlException)
                {
                    return new Version(1, 0, 0, 0);
                }
                throw new TechnicsException(ex.ToString());
            }
            return databaseVersion;
        }

        public void FlushCache()
        {
            this.Cache.Flush();
        }

        #endregion
    }
}
