/*
 * Reads version strings from the C000_SYSTEEM row with id 1 and returns them as System.Version
 * objects. Each method builds its select and renders it, then looks in the cache under
 * "ProjectSettings:" plus the rendered SQL. Only on a miss does it query the database, and it
 * stores any non-null result. Any failure, including text that Version cannot parse, is rethrown
 * as a TechnicsException carrying the original exception's text.
 */
using System;
using System.Data.Common;
using System.Text;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog
{
	/// <summary>
	/// Controller for retrieving data from the C000_SYSTEEM table in the Database.
	/// </summary>
	public class SystemMain_SettingsController : Controller, ISystemMain_SettingsController
	{
		private IDatabaseConnection m_database;
		private IQueryBuilder m_queryBuilder;
		/// <summary>
		/// The base class's Cache, taken once in the constructor. Keys include the SQL text, so the
		/// two version queries get separate entries.
		/// </summary>
		private Obsatia.Technics.Data.Cache.Cache m_settingsCache;

        public SystemMain_SettingsController()
        {
            m_database = DatabaseConnections.DefaultConnection;

            m_queryBuilder = m_database.QueryBuilder;
            m_settingsCache = Cache;
        }

        protected override bool ReadAll
        {
            get { return false; }
            set {} // To make the compiler happy.
        }

		public Version getDatabaseVersion()
		{
            Version version = null;

			try
			{
				SqlQuery query = new SqlQuery(QueryType.Select,"C000_SYSTEEM");
				query.Fields.Add(new Field("C000_SYSTEEM", "C000_VERSIE"));

				Field field = new Field("C000_SYSTEEM","C000_ID", FieldType.Numeric, "1");
				query.Wheres.Add(new Where(field, Operator.Equal, true));

				String sql = m_queryBuilder.RenderSql(query);

				// The key holds the rendered SQL, so a change in the query or its rendering misses
				// the earlier entry.
				if (m_settingsCache.Contains("ProjectSettings:" + sql))
				{
					version = (Version)m_settingsCache["ProjectSettings:" + sql];
				}

				if(version == null)
				{
					DbCommand command = m_database.CreateCommand(sql);
					DbDataReaderHelper reader = m_database.ExecuteReader(command);
					command.Dispose();

					if (reader.HasRows)
					{
						reader.Read();

						// Version needs text such as "2.1.0"; text it cannot parse throws and ends
						// in the catch below.
						version = new Version(reader.GetString("C000_VERSIE"));
					}

					reader.Close();

					// A missing row leaves version null, which is not cached, so the next call
					// queries the database again.
					if (version != null)
					{
						m_settingsCache.Set("ProjectSettings:" + sql, version, Obsatia.Technics.Data.Cache.CacheType.NotEventDependend);
					}
				}
			}
			catch (Exception exception)
			{
				// The new exception's message is the original exception's full ToString text.
				throw new TechnicsException(exception.ToString());
			}

			return version;
		}

        /// <summary>
        /// Same flow as getDatabaseVersion but reading C000_FLVERSIE. Its SQL differs, so it has
        /// its own cache entry.
        /// </summary>
        public Version getFLDatabaseVersion()
        {
            Version version = null;

            try
            {
                SqlQuery query = new SqlQuery(QueryType.Select, "C000_SYSTEEM");
                query.Fields.Add(new Field("C000_SYSTEEM", "C000_FLVERSIE"));

                Field field = new Field("C000_SYSTEEM", "C000_ID", FieldType.Numeric, "1");
                query.Wheres.Add(new Where(field, Operator.Equal, true));

                String sql = m_queryBuilder.RenderSql(query);

                if (m_settingsCache.Contains("ProjectSettings:" + sql))
                {
                    version = (Version)m_settingsCache["ProjectSettings:" + sql];
                }

                if (version == null)
                {
                    DbCommand command = m_database.CreateCommand(sql);
                    DbDataReaderHelper reader = m_database.ExecuteReader(command);
                    command.Dispose();

                    if (reader.HasRows)
                    {
                        reader.Read();

                        version = new Version(reader.GetString("C000_FLVERSIE"));
                    }

                    reader.Close();

                    if (version != null)
                    {
                        m_settingsCache.Set("ProjectSettings:" + sql, version, Obsatia.Technics.Data.Cache.CacheType.NotEventDependend);
                    }
                }
            }
            catch (Exception exception)
            {
                throw new TechnicsException(exception.ToString());
            }

            return version;
        }
	}
}
