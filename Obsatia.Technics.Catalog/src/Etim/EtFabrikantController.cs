/*
 * Reads rows of ET02_VERTAALFABRIKANT from the default database connection and turns them into
 * EtFabrikant objects. It returns either a list ordered by ET02_GLNCODE or one row matched on
 * C012_CODE, ET02_ID or ET02_GLNCODE. Each public method takes the shared query from
 * FabrikantQuery, adds its own condition or ordering, renders it, and checks the cache under
 * "FabrikantCollection:" plus that SQL before going to the database. Misses are mapped through
 * CreateFabrikant, which also resolves the Manufacturer through ManufacturerController, and are
 * then cached; any failure is rethrown as a TechnicsException holding the original exception's
 * full text.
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
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog.Etim
{
    public class EtFabrikantController : Controller, IEtFabrikantController
    {
        #region Fields

        private IDatabaseConnection m_database;
        /// <summary>
        /// Set from the base Controller's Cache; single items and the list share the
        /// "FabrikantCollection:" key prefix and differ only by their SQL text.
        /// </summary>
        private Data.Cache.Cache m_fabrikantCache;

        private IQueryBuilder m_queryBuilder;
        private SqlQuery m_fabrikantQuery = null;

        #endregion

        #region Properties

        #region QueriesAndCommands

        /// <summary>
        /// Always false; assignments are ignored.
        /// </summary>
        protected override bool ReadAll
        {
            get { return false; }
            set { }
        }

        protected SqlQuery FabrikantQuery
        {
            get
            {
                if (m_fabrikantQuery != null)
                {
                    // Clearing here makes every call start from the bare three-column SELECT.
                    // Callers must fetch this property before adding clauses and must not keep an
                    // earlier reference across another call.
                    m_fabrikantQuery.Wheres.Clear();
                    m_fabrikantQuery.OrderByFields.Clear();
                    
                    return m_fabrikantQuery;
                }

                if (m_fabrikantQuery == null)
                {
                    m_fabrikantQuery = new SqlQuery(QueryType.SELECT, "ET02_VERTAALFABRIKANT");

                    m_fabrikantQuery.Fields.Add(new Field("ET02_VERTAALFABRIKANT", "ET02_ID"));
                    m_fabrikantQuery.Fields.Add(new Field("ET02_VERTAALFABRIKANT", "ET02_GLNCODE"));
                    m_fabrikantQuery.Fields.Add(new Field("ET02_VERTAALFABRIKANT", "C012_CODE"));
                }
                
                return m_fabrikantQuery;
            }
        }

        #endregion

        #endregion

        #region Constructor

        public EtFabrikantController()
            : base()
        {
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_fabrikantCache = Cache;
        }

        #endregion

        #region Methods

        public EtFabrikant getEtFabrikant(string c012_code)
        {
            EtFabrikant e = null;

            // A null or empty code returns null with no query.
            if (string.IsNullOrEmpty(c012_code))
            {
                return e;
            }

            try
            {
                SqlQuery q = FabrikantQuery;

                string sql = null;
                Field wf;
                
                wf = new Field("ET02_VERTAALFABRIKANT", "C012_CODE", FieldType.STRING, c012_code);
                   
                if (wf != null)
                {
                    q.Wheres.Add(new Where(wf, Operator.EQUAL, true));
                }

                sql = m_queryBuilder.RenderSql(q);

                if (m_fabrikantCache.Contains("FabrikantCollection:" + sql))
                {
                    e = (EtFabrikant)m_fabrikantCache["FabrikantCollection:" + sql];
                }

                if (e == null)
                {
                    // Starting from a new EtFabrikant means a code with no matching row returns
                    // and caches a default object instead of null.
                    e = new EtFabrikant();

                    DbCommand dbCommand = m_database.CreateCommand(sql);
                    
                    DbDataReaderHelper reader = m_database.ExecuteReader(dbCommand);
                    dbCommand.Dispose();

                    // Only the first matching row is read.
                    if (reader.Read())
                    {
                        e = CreateFabrikant(reader);
                    }

                    reader.Close();

                    if (e != null)
                    {
                        m_fabrikantCache.Set("FabrikantCollection:" + sql, e, Data.Cache.CacheType.Static);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }

            return e;
        }

        public EtFabrikantCollection getFabrikantCollection()
        {
            EtFabrikantCollection e = null;

            try
            {
                SqlQuery q = FabrikantQuery;

                q.OrderByFields.Add(new OrderByField(true, 0, new Field("ET02_VERTAALFABRIKANT", "ET02_GLNCODE")));

                string sql = m_queryBuilder.RenderSql(q);

                if (m_fabrikantCache.Contains("FabrikantCollection:" + sql))
                {
                    // The cast relies on this SQL key having been stored by this method, since the
                    // prefix is shared with the single-item lookups.
                    e = (EtFabrikantCollection)m_fabrikantCache["FabrikantCollection:" + sql];
                }

                if (e == null)
                {
                    e = new EtFabrikantCollection();

                    DbCommand dbCommand = m_database.CreateCommand(sql);
                    DbDataReaderHelper reader = m_database.ExecuteReader(dbCommand);
                    dbCommand.Dispose();

                    if (reader.HasRows)
                    {
                        // Rows are keyed by GLN code, so duplicate ET02_GLNCODE values make Add
                        // throw; the error comes out as a TechnicsException and nothing is cached.
                        while (reader.Read())
                        {
                            EtFabrikant lsd = CreateFabrikant(reader);

                            e.Add(lsd);
                        }
                    }

                    reader.Close();

                    // An empty result is cached as an empty collection.
                    m_fabrikantCache.Set("FabrikantCollection:" + sql, e, Data.Cache.CacheType.Static);
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }

            return e;
        }

        public EtFabrikant getFabrikant(int id, string code)
        {
            EtFabrikant e = null;

            // Returns null without querying when id is 0 and code is null or empty.
            if (id == 0 && string.IsNullOrEmpty(code))
            {
                return e;
            }

            try
            {
               SqlQuery q = FabrikantQuery;

                string sql = null;
                Field wf;

                // A non-zero id wins and code is ignored: (5, "X") matches ET02_ID = 5, while (0,
                // "X") matches ET02_GLNCODE = "X".
                if (id != 0)
                {
                    wf = new Field("ET02_VERTAALFABRIKANT", "ET02_ID", FieldType.NUMERIC, id.ToString());
                }
                else
                {
                    wf = new Field("ET02_VERTAALFABRIKANT", "ET02_GLNCODE", FieldType.STRING, code);
                }

                if (wf != null)
                {
                    q.Wheres.Add(new Where(wf, Operator.EQUAL, true));
                }

                sql = m_queryBuilder.RenderSql(q);

                if (m_fabrikantCache.Contains("FabrikantCollection:" + sql))
                {
                    e = (EtFabrikant)m_fabrikantCache["FabrikantCollection:" + sql];
                }

                if (e == null)
                {
                    // As in getEtFabrikant, no match gives a cached default EtFabrikant, not null.
                    e = new EtFabrikant();

                    DbCommand dbCommand = m_database.CreateCommand(sql);
                    DbDataReaderHelper reader = m_database.ExecuteReader(dbCommand);
                    dbCommand.Dispose();

                    if (reader.Read())
                    {
                        e = CreateFabrikant(reader);
                    }

                    reader.Close();

                    if (e != null)
                    {
                        m_fabrikantCache.Set("FabrikantCollection:" + sql, e, Data.Cache.CacheType.Static);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }

            return e;
        }

        private EtFabrikant CreateFabrikant(DbDataReaderHelper reader)
        {
            int id = reader.GetInt("ET02_ID");
            string code = reader.GetString("ET02_GLNCODE");
            string c012code = reader.GetString("C012_CODE");
            
            EtFabrikant e = new EtFabrikant();

            e.Id = id;
            e.GlnCode = code;
            // Each row triggers its own ManufacturerController lookup with 0 and the row's
            // C012_CODE. When a manufacturer is found, its GLN is overwritten with this row's
            // ET02_GLNCODE on whatever object getManufacturer returned; when none is found,
            // Manufacturer stays null.
            e.Manufacturer = new ManufacturerController().getManufacturer(0, c012code);

            if (e.Manufacturer != null)
            {
                e.Manufacturer.GLN = code;
            }            
            
            return e;
        }

        #endregion
    }
}
