/*
 * Reads rows of ET03_VERTAALDRUKTRAP from the default database connection and turns them into
 * EtDruktrap objects. It returns either the whole list ordered by ET03_DRUKTRAP or one row matched
 * on ET03_GRENSWAARDECODE, ET03_DRUKTRAP or C117_CODE. Each public method takes the shared query
 * from DruktrapQuery, adds its own condition or ordering and renders it to SQL. It then uses
 * "DruktrapCollection:" plus that SQL as the cache key, so a repeat call with the same arguments
 * is answered from the cache. On a miss, CreateDruktrap maps the rows and the result is stored;
 * any failure is rethrown as a TechnicsException carrying the original exception's full text.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.Common;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Data.Query;
using Obsatia.Technics.Exceptions;
using NPQ.T.XmlSerializer.Attributes;
using Obsatia.Technics.Data;

namespace Obsatia.Technics.Catalog.Etim
{
    public class EtDruktrapController : Controller
    {
        #region Fields

        private IDatabaseConnection m_database;
        /// <summary>
        /// Taken from the base Controller's Cache in the constructor; the list and the single-row
        /// lookups all write keys with the same "DruktrapCollection:" prefix.
        /// </summary>
        private Data.Cache.Cache m_druktrapCache;

        private IQueryBuilder m_queryBuilder;
        /// <summary>
        /// Built once per controller and reused by every call; see DruktrapQuery.
        /// </summary>
        private SqlQuery m_druktrapQuery = null;

        #endregion

        #region Properties

        #region QueriesAndCommands

        /// <summary>
        /// Always reports false and ignores any value assigned.
        /// </summary>
        protected override bool ReadAll
        {
            get { return false; }
            set { }
        }

        protected SqlQuery DruktrapQuery
        {
            get
            {
                // On reuse, the conditions and ordering left by the previous call are removed.
                // Each method must therefore read this property first and add its own clauses
                // afterwards, and must not hold an earlier reference across another call; the
                // selected columns stay as built.
                if (m_druktrapQuery != null)
                {
                    m_druktrapQuery.Wheres.Clear();
                    m_druktrapQuery.OrderByFields.Clear();

                    return m_druktrapQuery;
                }

                if (m_druktrapQuery == null)
                {
                    m_druktrapQuery = new SqlQuery(QueryType.SELECT, "ET03_VERTAALDRUKTRAP");

                    m_druktrapQuery.Fields.Add(new Field("ET03_VERTAALDRUKTRAP", "ET03_ID"));
                    m_druktrapQuery.Fields.Add(new Field("ET03_VERTAALDRUKTRAP", "ET03_DRUKTRAP"));
                    m_druktrapQuery.Fields.Add(new Field("ET03_VERTAALDRUKTRAP", "C117_CODE"));
                    m_druktrapQuery.Fields.Add(new Field("ET03_VERTAALDRUKTRAP", "ET03_GRENSWAARDECODE"));
                }

                return m_druktrapQuery;
            }
        }

        #endregion

        #endregion

        #region Constructor

        public EtDruktrapController() : base()
        {
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_druktrapCache = Cache;
        }

        #endregion

        #region Methods

        public EtDruktrapCollection gEtDruktrapCollection()
        {
            EtDruktrapCollection d = null;

            try
            {
                SqlQuery q = DruktrapQuery;

                q.OrderByFields.Add(new OrderByField(true, 0, new Field("ET03_VERTAALDRUKTRAP", "ET03_DRUKTRAP")));

                String sql = m_queryBuilder.RenderSql(q);

                // The list and the single-row lookups share one key prefix and stay apart only
                // because their rendered SQL differs; the cast assumes that the entry for this
                // exact SQL was stored by this method.
                if (m_druktrapCache.Contains("DruktrapCollection:" + sql))
                {
                    d = (EtDruktrapCollection)m_druktrapCache["DruktrapCollection:" + sql];
                }

                if (d == null)
                {
                    d = new EtDruktrapCollection();

                    DbCommand dbCommand = m_database.CreateCommand(sql);
                    DbDataReaderHelper reader = m_database.ExecuteReader(dbCommand);
                    dbCommand.Dispose();

                    if (reader.HasRows)
                    {
                        // Each row is keyed by its ET03_DRUKTRAP value, so two rows with the same
                        // value make Add throw, which surfaces as a TechnicsException and leaves
                        // nothing cached.
                        while (reader.Read())
                        {
                            EtDruktrap lsd = CreateDruktrap(reader);

                            d.Add(lsd);
                        }
                    }

                    reader.Close();

                    // An empty result is cached as well, so later calls get the same empty
                    // collection without querying.
                    m_druktrapCache.Set("DruktrapCollection:" + sql, d, Data.Cache.CacheType.Static);
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }

            return d;
        }

        public EtDruktrap getDruktrap(string grenswaardeCode, string code)
        {            
            EtDruktrap d = null;

            // With both arguments null or empty, no query runs and null is returned.
            if (string.IsNullOrEmpty(grenswaardeCode) && string.IsNullOrEmpty(code))
            {
                return d;
            }

            try
            {
               SqlQuery q = DruktrapQuery;

                string sql = null;
                Field wf;

                // A non-empty grenswaardeCode wins and code is used only when it is empty: ("",
                // "X") filters ET03_DRUKTRAP = "X", while ("G", "X") filters ET03_GRENSWAARDECODE
                // = "G" and ignores "X".
                if (!string.IsNullOrEmpty(grenswaardeCode))
                {
                    wf = new Field("ET03_VERTAALDRUKTRAP", "ET03_GRENSWAARDECODE", FieldType.STRING, grenswaardeCode);
                }
                else
                {
                    wf = new Field("ET03_VERTAALDRUKTRAP", "ET03_DRUKTRAP", FieldType.STRING, code);
                }

                if (wf != null)
                {
                    q.Wheres.Add(new Where(wf, Operator.EQUAL, true));
                }

                sql = m_queryBuilder.RenderSql(q);

                if (m_druktrapCache.Contains("DruktrapCollection:" + sql))
                {
                    d = (EtDruktrap)m_druktrapCache["DruktrapCollection:" + sql];
                }

                if (d == null)
                {
                    // Because d starts as a new EtDruktrap, a query with no rows returns and
                    // caches that default object rather than null.
                    d = new EtDruktrap();

                    DbCommand dbCommand = m_database.CreateCommand(sql);                    
                    DbDataReaderHelper reader = m_database.ExecuteReader(dbCommand);
                    dbCommand.Dispose();

                    // Only the first row is used; any further matches are ignored.
                    if (reader.Read())
                    {
                        d = CreateDruktrap(reader);
                    }

                    reader.Close();

                    if (d != null)
                    {
                        m_druktrapCache.Set("DruktrapCollection:" + sql, d, Data.Cache.CacheType.Static);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }

            return d;
        }

        public EtDruktrap getEtDruktrap(string c117_code)
        {
            EtDruktrap d = null;

            // A null or empty code returns null without querying.
            if (string.IsNullOrEmpty(c117_code))
            {
                return d;
            }

            try
            {
                SqlQuery q = DruktrapQuery;

                string sql = null;
                Field wf;

                wf = new Field("ET03_VERTAALDRUKTRAP", "C117_CODE", FieldType.STRING, c117_code);               

                if (wf != null)
                {
                    q.Wheres.Add(new Where(wf, Operator.EQUAL, true));
                }

                sql = m_queryBuilder.RenderSql(q);

                if (m_druktrapCache.Contains("DruktrapCollection:" + sql))
                {
                    d = (EtDruktrap)m_druktrapCache["DruktrapCollection:" + sql];
                }

                if (d == null)
                {
                    // As in getDruktrap, no matching row yields a cached default EtDruktrap rather
                    // than null.
                    d = new EtDruktrap();

                    DbCommand dbCommand = m_database.CreateCommand(sql);
                    DbDataReaderHelper reader = m_database.ExecuteReader(dbCommand);
                    dbCommand.Dispose();

                    if (reader.Read())
                    {
                        d = CreateDruktrap(reader);
                    }

                    reader.Close();

                    if (d != null)
                    {
                        m_druktrapCache.Set("DruktrapCollection:" + sql, d, Data.Cache.CacheType.Static);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }

            return d;
        }

        private EtDruktrap CreateDruktrap(DbDataReaderHelper reader)
        {
            int id = reader.GetInt("ET03_ID");
            string druktrap = reader.GetString("ET03_DRUKTRAP");
            string code = reader.GetString("C117_CODE");

            
            // C117_CODE is not kept on the result; each mapped row makes its own
            // PressureIncrementController lookup with 0 and that code, so the list method makes
            // one such call per row.
            EtDruktrap d = new EtDruktrap
            {
                Id = id,
                GrenswaardeCode = reader.GetString("ET03_GRENSWAARDECODE"),
                Druktrap = druktrap,
                PressureIncrement = new PressureIncrementController().getPressureIncrement(0, code),
            };
            
            return d;
        }

        #endregion
    }
}
