/*
 * Finds the parametric family that belongs to a connector's connection method, together with the
 * parameter links that family carries, reading both from the default database connection. Two
 * select queries are built once and reused with their filters cleared on each fetch. Each query is
 * rendered to SQL, and the rendered text, prefixed with a shared label, serves as the cache key.
 * GetFamilyForConnectionMethod loads or reuses a family, then fills in the connector's port and
 * type name and adds default links; GetConnectionMethodFamiliesForPart repeats this for every
 * connector of a part. Database and read errors surface as TechnicsException carrying the original
 * exception text.
 */
using System;
using System.Data.Common;
using System.Data;

using Obsatia.Technics.Catalog;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.Catalog
{
    public class ConnectionMethodFamilyController : Controller
    {
        private IDatabaseConnection m_database;
        private Cache m_cache;
        private IQueryBuilder m_queryBuilder;
        private SqlQuery m_connectionMethodFamilyQuery;
        private SqlQuery m_parameterMappingQuery;

        public ConnectionMethodFamilyController()
        {
            // The connection, its query builder and the base class cache are captured once at
            // construction and used for every later query.
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_cache = Cache;
        }

        /// <summary>
        /// Always reports false, and assignments are ignored.
        /// </summary>
        protected override bool ReadAll
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Returns one query object per controller: the first read builds the select list and join,
        /// and later reads clear the where and order-by clauses left by the previous caller and
        /// hand back the same instance. Callers must therefore add their filters after fetching and
        /// render before fetching again. Distinct is not reset here, and callers set it themselves.
        /// </summary>
        protected SqlQuery ConnectionMethodFamilyQuery
        {
            get {
                if (m_connectionMethodFamilyQuery != null)
                {
                    m_connectionMethodFamilyQuery.Wheres.Clear();
                    m_connectionMethodFamilyQuery.OrderByFields.Clear();
                    return m_connectionMethodFamilyQuery;
                }
                else
                {
                    m_connectionMethodFamilyQuery = new SqlQuery(QueryType.Select, "R188_PARAMETRICFAMILIES");
                    m_connectionMethodFamilyQuery.Fields.Add(new Field("R188_PARAMETRICFAMILIES", "R188_ID"));
                    m_connectionMethodFamilyQuery.Fields.Add(new Field("R188_PARAMETRICFAMILIES", "R188_CODE"));
                    m_connectionMethodFamilyQuery.Fields.Add(new Field("R188_PARAMETRICFAMILIES", "R188_FAMILYNAME"));
                    m_connectionMethodFamilyQuery.Fields.Add(new Field("R188_PARAMETRICFAMILIES", "R188_PATH"));
                    m_connectionMethodFamilyQuery.Fields.Add(new Field("R188_PARAMETRICFAMILIES", "R188_ROTATEXYZ"));
                    m_connectionMethodFamilyQuery.Fields.Add(new Field("R188_PARAMETRICFAMILIES", "R188_FILTER_DPCODE"));
                    m_connectionMethodFamilyQuery.Fields.Add(new Field("R188_PARAMETRICFAMILIES", "R188_FILTER_DPVALUE"));
            
                    // The join to the connection methods table on the family id is what lets a
                    // filter on the connection method code pick families.
                    m_connectionMethodFamilyQuery.Joins.Add(new Join(new Field("C007_AANSLUITINGSMETHODES", "R188_ID"), new Field("R188_PARAMETRICFAMILIES", "R188_ID")));
            
                    return m_connectionMethodFamilyQuery;
                }
            }
        }

        /// <summary>
        /// Built once and reused the same way as ConnectionMethodFamilyQuery, with where and
        /// order-by clauses cleared on each read.
        /// </summary>
        protected SqlQuery ParameterMappingQuery
        {
            get
            {
                if (m_parameterMappingQuery != null)
                {
                    m_parameterMappingQuery.Wheres.Clear();
                    m_parameterMappingQuery.OrderByFields.Clear();
                    return m_parameterMappingQuery;
                }
                else
                {
                    m_parameterMappingQuery = new SqlQuery(QueryType.Select, "R189_FAMILYPARAMETERS");
                    m_parameterMappingQuery.Fields.Add(new Field("R189_FAMILYPARAMETERS", "R189_CODE"));
                    m_parameterMappingQuery.Fields.Add(new Field("R189_FAMILYPARAMETERS", "R189_NAAM"));
                    m_parameterMappingQuery.Fields.Add(new Field("R189_FAMILYPARAMETERS", "R189_PARAMETERTYPE"));
                    m_parameterMappingQuery.Fields.Add(new Field("R189_FAMILYPARAMETERS", "R189_FORMULA"));
                    m_parameterMappingQuery.Fields.Add(new Field("R189_FAMILYPARAMETERS", "R189_WAARDENUM"));
            
                    // Family parameters are reached through the mapping table, whose family id
                    // links on to the families table, so filters can name either a family id or a
                    // family code.
                    m_parameterMappingQuery.Joins.Add(new Join(new Field("R191_PARAMETERMAPPING", "R189_ID"), new Field("R189_FAMILYPARAMETERS", "R189_ID")));
                    m_parameterMappingQuery.Joins.Add(new Join(new Field("R188_PARAMETRICFAMILIES", "R188_ID"), new Field("R191_PARAMETERMAPPING", "R188_ID")));
            
                    return m_parameterMappingQuery;
                }
            }
        }

        /// <summary>
        /// Returns null, not an empty collection, when the part is null or has no connectors. For
        /// each connector that has a family, a copy carrying that connector's port and type name is
        /// added, unless the collection's Contains already reports it.
        /// </summary>
        public ConnectionMethodFamilyCollection GetConnectionMethodFamiliesForPart(Part part)
        {
            ConnectionMethodFamilyCollection availableConnectionMethodFamilies = null;
            
            if (part == null || part.GetConnectors().Count.Equals(0))
            {
                return availableConnectionMethodFamilies;
            }

            availableConnectionMethodFamilies = new ConnectionMethodFamilyCollection();
            foreach (Connector conn in part.GetConnectors())
            {
                ConnectionMethodFamily connectionMethodFamily = GetFamilyForConnectionMethod(conn);

                if (connectionMethodFamily != null)
                {
                    // Works on its own copy before setting the port and type names for this
                    // connector.
                    connectionMethodFamily = connectionMethodFamily.CloneValues();
                    connectionMethodFamily.Port = conn.Port;
                    connectionMethodFamily.TypeName = conn.ConnectionMethod.Description;
                    connectionMethodFamily.TypeNameLI = connectionMethodFamily.TypeName;

                    if (!availableConnectionMethodFamilies.Contains(connectionMethodFamily))
                    {
                        availableConnectionMethodFamilies.Add(connectionMethodFamily);
                    }
                }
            }
            return availableConnectionMethodFamilies;
        }

        /// <summary>
        /// Returns null when the connector or its connection method is missing, or when no family
        /// row matches the method code.
        /// </summary>
        public ConnectionMethodFamily GetFamilyForConnectionMethod(Connector connector)
        {
            ConnectionMethodFamily connectionMethodFamily = null;
            if ( connector == null || connector.ConnectionMethod == null )
            {
                return connectionMethodFamily;
            }

            try
            {
                string connectionMethodCode = connector.ConnectionMethod.Code;

                SqlQuery query = ConnectionMethodFamilyQuery;
                query.Wheres.Add(new Where(new Field("C007_AANSLUITINGSMETHODES", "C007_CODE", FieldType.Varchar, connectionMethodCode), Operator.Equal, true));
                query.OrderByFields.Add(new OrderByField(false, 0, new Field("R188_PARAMETRICFAMILIES", "R188_FILTER_DPCODE")));
                query.Distinct = true;

                // The rendered SQL text doubles as the cache key, so connectors whose queries
                // render to the same SQL share one cache entry.
                string sql = m_queryBuilder.RenderSql(query);
                if (m_cache.Contains("ConnectionMethodFamilyCollection:" + sql))
                {
                    // A cache hit is cloned so that the per-connector changes made below don't
                    // alter the cached family.
                    connectionMethodFamily = ((ConnectionMethodFamily)m_cache["ConnectionMethodFamilyCollection:" + sql]).CloneValues();
                }

                if (connectionMethodFamily == null)
                {
                    DbCommand cmd = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(cmd);
                    cmd.Dispose();

                    if (dataReader.HasRows)
                    {
                        bool looping = false;

                        // Every returned row builds a new family, so the family built from the
                        // last row read is the one kept.
                        while (dataReader.Read() && !looping)
                        {
                            connectionMethodFamily = CreateConnectionMethodFamily(dataReader, connector);
                        }
                    }

                    dataReader.Close();

                    if (connectionMethodFamily != null)
                    {
                        // A copy is cached, so the per-connector port, type name and default links
                        // set below never reach the cached object.
                        m_cache.Set("ConnectionMethodFamilyCollection:" + sql, connectionMethodFamily.CloneValues());
                    }
                }

                // Runs for both cache hits and fresh reads, so every returned family carries this
                // connector's port, the method description as both type names, and the default
                // links.
                if (connectionMethodFamily != null)
                {
                    connectionMethodFamily.Port = connector.Port;
                    connectionMethodFamily.TypeName = connector.ConnectionMethod.Description;
                    connectionMethodFamily.TypeNameLI = connectionMethodFamily.TypeName;
                    AddDefaultConnectionMethodParamLinks(connectionMethodFamily, connector);
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }

            return connectionMethodFamily;
        }

        /// <summary>
        /// Gives the family its own copy of its link collection, then adds an h1 length link and,
        /// for round connectors, two radius links whose formulas embed the port number. Each
        /// default is skipped when a link of that name is already present. Example: port 2 on a
        /// round connector yields the formulas LS2, HALF_D2_PLUS_WD2 and HALF_RD2.
        /// </summary>
        private void AddDefaultConnectionMethodParamLinks(ConnectionMethodFamily connectionMethodFamily, Connector connector)
        {
            if (connectionMethodFamily == null || connector == null) { return; }

            if (connectionMethodFamily.ParameterLinkCollection == null)
            {
                connectionMethodFamily.ParameterLinkCollection = new ParameterLinkCollection();
            }
            // The collection may be the very object GetParameterLinksForFamily stored in the
            // cache, so the defaults are added to a fresh copy and the cached one stays unchanged.
            connectionMethodFamily.ParameterLinkCollection = CopyParameterLinks(connectionMethodFamily.ParameterLinkCollection);

            int port = connector.Port;
            string asmKeyStart = string.Format("ASM_", connector.Port);

            AddParameterLink(connectionMethodFamily.ParameterLinkCollection, asmKeyStart + "H1", "h1", string.Format("LS{0}", port), RvtParameterType.doubleValue);
            if (connector.Shape.Value == (int)ConnectorShape.Round)
            {
                AddParameterLink(connectionMethodFamily.ParameterLinkCollection, asmKeyStart + "R2", "r2", string.Format("HALF_D{0}_PLUS_WD{0}", port), RvtParameterType.doubleValue);
                AddParameterLink(connectionMethodFamily.ParameterLinkCollection, asmKeyStart + "R3", "r3", string.Format("HALF_RD{0}", port), RvtParameterType.elementId);
            }
        }

        /// <summary>
        /// Nothing is added when the collection's Contains reports the given name as present.
        /// </summary>
        private void AddParameterLink(ParameterLinkCollection linkCollection, string code, string name, string formula, RvtParameterType parameterType)
        {
            if (linkCollection.Contains(name)) { return; }

            ParameterLink link = new ParameterLink(code, name, formula, parameterType);
            linkCollection.Add(link);
        }

        /// <summary>
        /// Builds a new collection holding the same link objects; the links themselves are not
        /// copied, so editing one also changes it in the source.
        /// </summary>
        private ParameterLinkCollection CopyParameterLinks(ParameterLinkCollection source)
        {
            ParameterLinkCollection copy = new ParameterLinkCollection();
            foreach (ParameterLink link in source)
            {
                copy.Add(link);
            }
            return copy;
        }

        /// <summary>
        /// Read errors are rethrown as a TechnicsException, so no partly filled family comes back.
        /// Port starts at 0 until the caller sets it.
        /// </summary>
        private ConnectionMethodFamily CreateConnectionMethodFamily(DbDataReaderHelper dataReader, Connector connector)
        {
            ConnectionMethodFamily connectionMethodFamily = new ConnectionMethodFamily();

            try
            {
                int connectionMethodFamilyID = dataReader.GetInt("R188_ID");

                connectionMethodFamily.Port = 0;
                connectionMethodFamily.Code = dataReader.GetString("R188_CODE");
                connectionMethodFamily.Name = dataReader.GetString("R188_FAMILYNAME");
                connectionMethodFamily.Path = dataReader.GetString("R188_PATH");
                connectionMethodFamily.RotationXYZ = dataReader.GetString("R188_ROTATEXYZ");
                // Links are loaded by family id, so the code argument is passed empty; with an id
                // of 0 this yields null.
                connectionMethodFamily.ParameterLinkCollection = GetParameterLinksForFamily(connectionMethodFamilyID, string.Empty);
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }

            return connectionMethodFamily;
        }

        /// <summary>
        /// Filters by family id when it is non-zero and otherwise by family code; with neither it
        /// returns null. Results are cached only when at least one link was found, so an empty
        /// result queries the database again on the next call. A cache hit returns the cached
        /// collection itself, shared with every other caller.
        /// </summary>
        public ParameterLinkCollection GetParameterLinksForFamily(int id, string code)
        {
            ParameterLinkCollection parameterLinkCollection = null;

            if (id.Equals(0) && string.IsNullOrEmpty(code))
            {
                return parameterLinkCollection;
            }

            try
            {
                SqlQuery query = ParameterMappingQuery;

                if (!id.Equals(0))
                {
                    query.Wheres.Add(new Where(new Field("R191_PARAMETERMAPPING", "R188_ID", FieldType.Number, id.ToString()), Operator.Equal, true));
                }
                else if (!string.IsNullOrEmpty(code))
                {
                    query.Wheres.Add(new Where(new Field("R188_PARAMETRICFAMILIES", "R188_CODE", FieldType.Varchar, code), Operator.Equal, true));
                }
                query.Distinct = true;

                string sql = m_queryBuilder.RenderSql(query);
                if (m_cache.Contains("ConnectionMethodFamilyCollection:" + sql))
                {
                    parameterLinkCollection = (ParameterLinkCollection)m_cache["ConnectionMethodFamilyCollection:" + sql];
                }

                if (parameterLinkCollection == null)
                {
                    DbCommand cmd = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(cmd);
                    cmd.Dispose();

                    parameterLinkCollection = new ParameterLinkCollection();
                    if (dataReader.HasRows)
                    {
                        while (dataReader.Read())
                        {
                            ParameterLink paramLink = CreateParameterLink(dataReader);
                            // Rows whose code is already collected are skipped, so the first row
                            // for each code is kept; Distinct alone doesn't ensure this, since the
                            // other selected columns can differ.
                            if (!parameterLinkCollection.Contains(paramLink.Code))
                            {
                                parameterLinkCollection.Add(paramLink);
                            }
                        }
                    }

                    dataReader.Close();

                    if (parameterLinkCollection.Count > 0)
                    {
                        m_cache.Set("ConnectionMethodFamilyCollection:" + sql, parameterLinkCollection);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }

            return parameterLinkCollection;
        }

        /// <summary>
        /// Maps one row to a link; the stored integer type is cast straight to RvtParameterType, so
        /// a number with no named member still yields a value of that enum type.
        /// </summary>
        private ParameterLink CreateParameterLink(DbDataReaderHelper dataReader)
        {
            ParameterLink paramLink = new ParameterLink();
            paramLink.Code = dataReader.GetString("R189_CODE");
            paramLink.ParameterNaam = dataReader.GetString("R189_NAAM");
            paramLink.Formula = dataReader.GetString("R189_FORMULA");
            int pType = dataReader.GetInt("R189_PARAMETERTYPE");
            paramLink.ParameterType = (RvtParameterType)pType;
            paramLink.NumValue = dataReader.GetDouble("R189_WAARDENUM");
            return paramLink;
        }
    }
}
