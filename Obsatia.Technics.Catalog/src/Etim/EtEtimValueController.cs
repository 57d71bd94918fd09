/*
 * Looks up the description of an ETIM value code in one language from the ETIM_Value table and
 * keeps each answer in the inherited cache. The constructor binds the default database connection
 * and its query builder. GetEtimValueDescription takes the reusable query from EtimValueQuery,
 * adds the code and language conditions, and renders SQL. That SQL, prefixed with "EtimValue:", is
 * the cache key. On a cache miss the query runs, and the first row's EVDESCRIPTION is stored under
 * that key.
 */
using System;
using System.Linq;
using System.Text;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Data.Database;
using System.Data;
using System.Data.Common;
using Obsatia.Technics.Data;
using Obsatia.Technics.Exceptions;
using Obsatia.Technics.Formula;
using Obsatia.Technics.PriceCalculation;
using System.Data.SqlClient;
using Obsatia.Technics.Data.Conversion;

namespace Obsatia.Technics.Catalog.Etim
{
    /// <summary>
    /// Controller which reads and creates ETIM Value domain objects.
    /// </summary>
    [Serializable, SmartAssembly.Attributes.DoNotPruneType, SmartAssembly.Attributes.DoNotObfuscateType]
    public class EtEtimValueController : Controller
    {
        #region Fields
        private IDatabaseConnection m_database;
        private Cache m_etimValueCache;
        private IQueryBuilder m_queryBuilder;
        #endregion

        #region Queries
        private SqlQuery m_etimValueQuery;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the EtEtimValueController class
        /// </summary>
        public EtEtimValueController()
            : base()
        {
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_etimValueCache = Cache;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a boolean value that indictes if the controller will read all records that match a query.
        /// </summary>
        protected override bool ReadAll
        {
            // Fixed to false; the setter discards whatever value it is given.
            get { return false; }
            set { }
        }

        /// <summary>
        /// Gets the SQL to lookup the ETIM value.
        /// </summary>
        protected SqlQuery EtimValueQuery
        {
            get
            {
                // One query object lives for the life of the controller and is reused: every read
                // of this property clears its conditions and ordering. A caller must take the
                // query from here before adding conditions, because a later read wipes them.
                if (m_etimValueQuery != null)
                {
                    m_etimValueQuery.Wheres.Clear();
                    m_etimValueQuery.OrderByFields.Clear();
                }
                else if (m_etimValueQuery == null)
                {
                    // Built only on the first read and selects only EVCODE and EVDESCRIPTION; the
                    // conditions are added per call.
                    m_etimValueQuery = new SqlQuery(QueryType.Select, "ETIM_Value");
                    m_etimValueQuery.Fields.Add(new Field("ETIM_Value", "EVCODE"));
                    m_etimValueQuery.Fields.Add(new Field("ETIM_Value", "EVDESCRIPTION"));
                }
                return m_etimValueQuery;
            }
        }
        #endregion

        #region Methods

        public string GetEtimValueDescription(string evCode, string language)
        {
            string Result = null;

            // A null or empty code returns null without touching the cache or the database.
            if (string.IsNullOrEmpty(evCode)) { return Result; }
            // A null or empty language falls back to "nl-NL".
            if (string.IsNullOrEmpty(language))
            { language = "nl-NL"; }


                try
                {
                    SqlQuery query = this.EtimValueQuery;

                    if (evCode != null)
                    {
                        Field m_fieldEvCode = new Field("ETIM_Value", "EVCODE", FieldType.String, evCode);
                        query.Wheres.Add(new Where(m_fieldEvCode, Operator.EqualTo, true));
                    }

                    Field m_fieldLanguage = new Field("ETIM_Value", "EVLanguage", FieldType.String, language);
                    query.Wheres.Add(new Where(m_fieldLanguage, Operator.EqualTo, true));

                    string sql = m_queryBuilder.RenderSql(query);

                    // The key is the rendered SQL, so every distinct code and language pair gets
                    // its own cache entry.
                    if (m_etimValueCache.Contains("EtimValue:" + sql))
                    {
                        Result = (string)m_etimValueCache["EtimValue:" + sql];
                    }

                    // A cache hit leaves Result non-null, so the database is queried only on a
                    // miss.
                    if (Result == null)
                    {
                        // Starting from the empty string means a code with no matching row returns
                        // "" and that "" is cached, so repeat calls answer from the cache.
                        Result = string.Empty;

                        System.Data.Common.DbCommand command = this.m_database.CreateCommand(sql.ToString());
                        DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                        command.Dispose();

                        // Only the first matching row is read; any further rows for the same code
                        // and language are ignored.
                        if (dataReader.Read())
                        {
                            Result = dataReader.GetString("EVDESCRIPTION");
                        }

                        dataReader.Close();

                        if (Result != null)
                        {
                            m_etimValueCache.Set("EtimValue:" + sql, Result, CacheType.Slow);
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Any failure in building, caching or reading is rethrown as a
                    // TechnicsException that carries the full text of the original exception.
                    throw new TechnicsException(exc.ToString());
                }

            return Result;
        }

        #endregion
    }
}
