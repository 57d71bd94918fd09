/*
 * Looks up connection methods in the catalog database and turns each result row into a
 * ConnectionMethod object. Every public lookup takes one of several reusable SqlQuery templates,
 * adds filters for its arguments and for the controller's filter properties, and renders the SQL.
 * It then uses that SQL text, with a prefix, as the key into the shared Cache, and queries the
 * database only on a miss. Rows are mapped by CreateConnectionMethod, which calls
 * getConnectionMethod by id to attach the contra method, so mapping and lookup depend on each
 * other. All lookups on one instance share the same template objects, so each lookup must finish
 * rendering its SQL before another lookup on that instance begins.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using System.Linq;

using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Holds one database connection, its query builder and a set of lazily built query templates
    /// per instance. The SupportConnection, FitsOnSegment, PartType and Shape properties keep their
    /// values between calls and narrow every later lookup that reads them. Only SupportConnection
    /// is used by more than one lookup.
    /// </summary>
    public class ConnectionMethodController : Controller, IConnectionMethodController
    {
        /// <summary>
        /// Taken from DatabaseConnections.DefaultConnection in the constructor; every command in
        /// this class is created and executed on it.
        /// </summary>
        private IDatabaseConnection m_database;
        /// <summary>
        /// Refers to the same object as the inherited Cache property. Entries are keyed by a prefix
        /// plus the rendered SQL, so any two calls that render identical SQL with the same prefix
        /// share one entry for the life of that cache.
        /// </summary>
        private Cache m_ConnectionMethodCache;
        private IQueryBuilder m_queryBuilder;
        /// <summary>
        /// Name of the view read by ConnectionMethodViewQuery. View-based lookups filter on columns
        /// such as C004_CODE, C022_CODE, C011_DIAMETER and C008_POORTNR directly on this view, so
        /// the view must expose them alongside the columns selected by AddConnectionMethodFields.
        /// </summary>
        private string m_viewName = "qHulpstukMetConnector";

        /// <summary>
        /// Each template is built on first access through its matching property and then reused.
        /// The getters clear Wheres and OrderByFields but keep Fields, Joins and the Distinct flag,
        /// so every caller sets Distinct itself when the value matters.
        /// </summary>
        private SqlQuery m_connectionMethodQuery;
        private SqlQuery m_connectionMethodQuery2;
        private SqlQuery m_connectionMethodViewQuery;
        private SqlQuery m_connectionMethodMaterialQuery;
        private SqlQuery m_connectionMethodFamilyQuery;
        private SqlQuery m_defaultConnectionMethodQuery;
        private SqlQuery m_partBaseConnectionMethodQuery;
        private SqlQuery m_connectionMethodComponentQuery;
        /// <summary>
        /// When true, several lookups add a filter on C007_STEUNPUNT. When false, no filter is
        /// added at all, so non-supporting methods are not excluded either.
        /// </summary>
        private bool m_supportConnection = false;
        /// <summary>
        /// Read only by the NodeImplementationCollection overload. True adds a C007_PASTOPLEIDING
        /// filter on the view; false adds nothing.
        /// </summary>
        private bool m_fitsOnSegment = false;
        /// <summary>
        /// Null until assigned. When set, the NodeImplementationCollection overload filters the
        /// view's C003_CODE column on its Code.
        /// </summary>
        private PartType m_partType;
        /// <summary>
        /// Needed because m_shape starts as Shape.Round, so the value alone cannot show whether a
        /// caller chose a shape. The C008_VORM filter is applied only after Shape has been
        /// assigned.
        /// </summary>
        private bool m_shapeSet = false;
        private Shape m_shape = Shape.Round;

        /// <summary>
        /// Binds the controller to the default connection and that connection's query builder, so
        /// the rendered SQL follows the builder's dialect.
        /// </summary>
        public ConnectionMethodController()
        {
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_ConnectionMethodCache = Cache;
        }

        public bool SupportConnection
        {
            get { return m_supportConnection; }
            set { m_supportConnection = value;}
        }

        public bool FitsOnSegment
        {
            get { return m_fitsOnSegment; }
            set { m_fitsOnSegment = value; }
        }

        public PartType PartType
        {
            get { return m_partType; }
            set { m_partType = value; }
        }

        /// <summary>
        /// Assigning any value, including Round, sets m_shapeSet. As a result, an explicit Round
        /// adds a shape filter while the untouched default adds none.
        /// </summary>
        public Shape Shape
        {
            get { return m_shape; }
            set { m_shape = value;  m_shapeSet = true; }
        }

        /// <summary>
        /// Always reports false, and assignments are ignored, so callers of the base class always
        /// see false here.
        /// </summary>
        protected override bool ReadAll
        {
            get { return false; }
            set {}
        }

        /// <summary>
        /// Template over C007 joined to C100, C008 and C120, which are the tables
        /// AddConnectionMethodFields reads in non-view mode. It is used by the id, code and
        /// description lookups. Through the C008 join a method can return one row per part port,
        /// which is why its callers set Distinct.
        /// </summary>
        protected SqlQuery ConnectionMethodQuery
        {
            get
            {
                if ((m_connectionMethodQuery != null))
                {
                    // Clearing here keeps filters from an earlier lookup out of the next one.
                    // Joins and Fields added at creation stay in place.
                    m_connectionMethodQuery.Wheres.Clear();
                    m_connectionMethodQuery.OrderByFields.Clear();
                    return m_connectionMethodQuery;
                }
                else if (m_connectionMethodQuery == null)
                {
                    m_connectionMethodQuery = new SqlQuery(QueryType.Select, "C007_AANSLUITINGSMETHODES");
                    AddConnectionMethodFields(m_connectionMethodQuery, false);
                    m_connectionMethodQuery.Joins.Add(new Join(new Field("C100_AANSLUITWEERGAVES", "C100_ID"), new Field("C007_AANSLUITINGSMETHODES", "C100_ID")));
                    m_connectionMethodQuery.Joins.Add(new Join(new Field("C008_AANSLUITINGENPERONDERDELEN", "C007_ID"), new Field("C007_AANSLUITINGSMETHODES", "C007_ID")));
                    m_connectionMethodQuery.Joins.Add(new Join(new Field("C120_FLENSSOORTEN", "C120_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C120_ID")));
                }
                return m_connectionMethodQuery;
            }
        }

        /// <summary>
        /// Like ConnectionMethodQuery but also joins C011 through C008_ID, so that
        /// getConnectionMethodCollection(double) can filter on C011_DIAMETER. The join order puts
        /// C008 before C011 because C011 is joined on a C008 column.
        /// </summary>
        protected SqlQuery ConnectionMethodQuery2
        {
            get
            {
                if ((m_connectionMethodQuery2 != null))
                {
                    m_connectionMethodQuery2.Wheres.Clear();
                    m_connectionMethodQuery2.OrderByFields.Clear();
                    return m_connectionMethodQuery2;
                }
                else if (m_connectionMethodQuery2 == null)
                {
                    m_connectionMethodQuery2 = new SqlQuery(QueryType.Select, "C007_AANSLUITINGSMETHODES");
                    AddConnectionMethodFields(m_connectionMethodQuery2, false);
                    m_connectionMethodQuery2.Joins.Add(new Join(new Field("C008_AANSLUITINGENPERONDERDELEN", "C007_ID"), new Field("C007_AANSLUITINGSMETHODES", "C007_ID")));
                    m_connectionMethodQuery2.Joins.Add(new Join(new Field("C011_VERBINDINGEN", "C008_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_ID")));
                    m_connectionMethodQuery2.Joins.Add(new Join(new Field("C100_AANSLUITWEERGAVES", "C100_ID"), new Field("C007_AANSLUITINGSMETHODES", "C100_ID")));
                    m_connectionMethodQuery2.Joins.Add(new Join(new Field("C120_FLENSSOORTEN", "C120_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C120_ID")));
                }
                return m_connectionMethodQuery2;
            }
        }

        /// <summary>
        /// Links methods to pipe materials through C124 and C034, so they can be filtered by
        /// C034_CODE. It also joins C008 and C011 so the material overload can add a diameter
        /// filter. C120 is joined through C008 to supply the flange columns.
        /// </summary>
        protected SqlQuery ConnectionMethodMaterialQuery
        {
            get
            {
                if ((m_connectionMethodMaterialQuery != null))
                {
                    m_connectionMethodMaterialQuery.Wheres.Clear();
                    m_connectionMethodMaterialQuery.OrderByFields.Clear();
                    return m_connectionMethodMaterialQuery;
                }
                else if (m_connectionMethodMaterialQuery == null)
                {
                    m_connectionMethodMaterialQuery = new SqlQuery(QueryType.Select, "C007_AANSLUITINGSMETHODES");
                    AddConnectionMethodFields(m_connectionMethodMaterialQuery, false);
                    m_connectionMethodMaterialQuery.Joins.Add(new Join(new Field("C124_AANSLUITMETHODESPERLEIDINGMAT", "C007_ID"), new Field("C007_AANSLUITINGSMETHODES", "C007_ID")));
                    m_connectionMethodMaterialQuery.Joins.Add(new Join(new Field("C034_LEIDINGMATERIALEN", "C034_ID"), new Field("C124_AANSLUITMETHODESPERLEIDINGMAT", "C034_ID")));
                    m_connectionMethodMaterialQuery.Joins.Add(new Join(new Field("C100_AANSLUITWEERGAVES", "C100_ID"), new Field("C007_AANSLUITINGSMETHODES", "C100_ID")));
                    m_connectionMethodMaterialQuery.Joins.Add(new Join(new Field("C008_AANSLUITINGENPERONDERDELEN", "C007_ID"), new Field("C007_AANSLUITINGSMETHODES", "C007_ID")));
                    m_connectionMethodMaterialQuery.Joins.Add(new Join(new Field("C011_VERBINDINGEN", "C008_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_ID")));
                    m_connectionMethodMaterialQuery.Joins.Add(new Join(new Field("C120_FLENSSOORTEN", "C120_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C120_ID")));
                }
                return m_connectionMethodMaterialQuery;
            }
        }

        /// <summary>
        /// Selects every mapped column from the view, plus C008_POORTNR. The extra column lets the
        /// dictionary overloads key their results by port number.
        /// </summary>
        protected SqlQuery ConnectionMethodViewQuery
        {
            get
            {
                if ((m_connectionMethodViewQuery != null))
                {
                    m_connectionMethodViewQuery.Wheres.Clear();
                    m_connectionMethodViewQuery.OrderByFields.Clear();
                    return m_connectionMethodViewQuery;
                }
                else if (m_connectionMethodViewQuery == null)
                {
                    // No joins are added, because the view already carries the C100, C120 and
                    // filter columns that are read from it.
                    m_connectionMethodViewQuery = new SqlQuery(QueryType.Select, m_viewName);
                    AddConnectionMethodFields(m_connectionMethodViewQuery, true);
                    m_connectionMethodViewQuery.Fields.Add(new Field(m_viewName, "C008_POORTNR"));
                }
                return m_connectionMethodViewQuery;
            }
        }

        /// <summary>
        /// Template for lookups by component part, node implementation or subtype. It joins C005,
        /// C022 and C004 through C008 and also selects C008_POORTNR, which the callers read from
        /// each row to key results by port.
        /// </summary>
        protected SqlQuery ConnectionMethodComponentQuery
        {
            get
            {
                if ((m_connectionMethodComponentQuery != null))
                {
                    m_connectionMethodComponentQuery.Wheres.Clear();
                    m_connectionMethodComponentQuery.OrderByFields.Clear();
                    return m_connectionMethodComponentQuery;
                }
                else if (m_connectionMethodComponentQuery == null)
                {
                    m_connectionMethodComponentQuery = new SqlQuery(QueryType.Select, "C007_AANSLUITINGSMETHODES");
                    AddConnectionMethodFields(m_connectionMethodComponentQuery, false);

                    m_connectionMethodComponentQuery.Joins.Add(new Join(new Field("C100_AANSLUITWEERGAVES", "C100_ID"), new Field("C007_AANSLUITINGSMETHODES", "C100_ID")));
                    m_connectionMethodComponentQuery.Joins.Add(new Join(new Field("C008_AANSLUITINGENPERONDERDELEN", "C007_ID"), new Field("C007_AANSLUITINGSMETHODES", "C007_ID")));
                    m_connectionMethodComponentQuery.Joins.Add(new Join(new Field("C120_FLENSSOORTEN", "C120_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C120_ID")));
                    m_connectionMethodComponentQuery.Joins.Add(new Join(new Field("C005_ONDERDELEN", "C005_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C005_ID")));
                    // The port column is added after the common fields and between joins. Field
                    // order has no effect here, because the reader is accessed by column name.
                    m_connectionMethodComponentQuery.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_POORTNR")); 
                    m_connectionMethodComponentQuery.Joins.Add(new Join(new Field("C022_SUBTYPE", "C022_ID"), new Field("C005_ONDERDELEN", "C022_ID")));
                    m_connectionMethodComponentQuery.Joins.Add(new Join(new Field("C004_KNOOPUITVOERINGEN", "C004_ID"), new Field("C005_ONDERDELEN", "C004_ID")));
                }
                return m_connectionMethodComponentQuery;
            }
        }

        /// <summary>
        /// Template for lookups by implementation number and family. It selects C008_POORTNR and
        /// R188_FAMILYNAME ahead of the common fields and joins R188 through C007's R188_ID, so
        /// each row carries the family name that the family filters compare against.
        /// </summary>
        protected SqlQuery ConnectionMethodFamilyQuery
        {
            get
            {
                if ((m_connectionMethodFamilyQuery != null))
                {
                    m_connectionMethodFamilyQuery.Wheres.Clear();
                    m_connectionMethodFamilyQuery.OrderByFields.Clear();
                    return m_connectionMethodFamilyQuery;
                }
                else if (m_connectionMethodFamilyQuery == null)
                {
                    m_connectionMethodFamilyQuery = new SqlQuery(QueryType.Select, "C007_AANSLUITINGSMETHODES");
                    m_connectionMethodFamilyQuery.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_POORTNR"));
                    m_connectionMethodFamilyQuery.Fields.Add(new Field("R188_PARAMETRICFAMILIES", "R188_FAMILYNAME"));
                    AddConnectionMethodFields(m_connectionMethodFamilyQuery, false);
                    m_connectionMethodFamilyQuery.Joins.Add(new Join(new Field("C100_AANSLUITWEERGAVES", "C100_ID"), new Field("C007_AANSLUITINGSMETHODES", "C100_ID")));
                    m_connectionMethodFamilyQuery.Joins.Add(new Join(new Field("C008_AANSLUITINGENPERONDERDELEN", "C007_ID"), new Field("C007_AANSLUITINGSMETHODES", "C007_ID")));
                    m_connectionMethodFamilyQuery.Joins.Add(new Join(new Field("C005_ONDERDELEN", "C005_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C005_ID")));
                    m_connectionMethodFamilyQuery.Joins.Add(new Join(new Field("C004_KNOOPUITVOERINGEN", "C004_ID"), new Field("C005_ONDERDELEN", "C004_ID")));
                    m_connectionMethodFamilyQuery.Joins.Add(new Join(new Field("C120_FLENSSOORTEN", "C120_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C120_ID")));
                    m_connectionMethodFamilyQuery.Joins.Add(new Join(new Field("R188_PARAMETRICFAMILIES", "R188_ID"), new Field("C007_AANSLUITINGSMETHODES", "R188_ID")));
                }
                return m_connectionMethodFamilyQuery;
            }
        }

        /// <summary>
        /// Adds the 25 columns that CreateConnectionMethod and createConnectorDisplay read: 19 C007
        /// columns, then 3 C100 and 3 C120 columns. With useView false the source switches C007 to
        /// C100 to C120, so the query must join both C100 and C120. With useView true all 25 come
        /// from the view.
        /// </summary>
        protected void AddConnectionMethodFields(SqlQuery sqlQuery, bool useView)
        {
            string tableName = "C007_AANSLUITINGSMETHODES";
            if (useView)
            {
                tableName = m_viewName;
            }
            sqlQuery.Fields.Add(new Field(tableName, "C007_ID"));
            sqlQuery.Fields.Add(new Field(tableName, "C007_CODE"));
            sqlQuery.Fields.Add(new Field(tableName, "C007_OMSCHRIJVING"));
            sqlQuery.Fields.Add(new Field(tableName, "C007_PASTOPLEIDING"));
            sqlQuery.Fields.Add(new Field(tableName, "C007_IDCONTRA"));
            sqlQuery.Fields.Add(new Field(tableName, "C007_ISBEDIENING"));
            sqlQuery.Fields.Add(new Field(tableName, "C007_OVERNEMENOPLEIDING"));
            sqlQuery.Fields.Add(new Field(tableName, "C007_AANTAL"));
            sqlQuery.Fields.Add(new Field(tableName, "C007_BOREN"));
            sqlQuery.Fields.Add(new Field(tableName, "C007_UITHALEN"));
            sqlQuery.Fields.Add(new Field(tableName, "C007_UITSNIJDEN"));
            sqlQuery.Fields.Add(new Field(tableName, "C007_STEUNPUNT"));
            sqlQuery.Fields.Add(new Field(tableName, "C007_PASTOPZICHZELF"));
            sqlQuery.Fields.Add(new Field(tableName, "C007_KOPPELISSTANDAARD"));
            sqlQuery.Fields.Add(new Field(tableName, "C007_KANPREFKOPZIJN"));
            sqlQuery.Fields.Add(new Field(tableName, "C007_VOORLASOPENING"));
            sqlQuery.Fields.Add(new Field(tableName, "C007_SPIEVERLENGBAAR"));
            sqlQuery.Fields.Add(new Field(tableName, "C007_SMELTLAS"));
            sqlQuery.Fields.Add(new Field(tableName, "C007_CONNECTOROPSPIE"));

            // In view mode tableName is left as the view name, so the C100 and C120 columns below
            // are also read from the view.
            if (!useView)
            {
                tableName = "C100_AANSLUITWEERGAVES";
            }
            sqlQuery.Fields.Add(new Field(tableName, "C100_CODE"));
            sqlQuery.Fields.Add(new Field(tableName, "C100_MODULE"));
            sqlQuery.Fields.Add(new Field(tableName, "C100_OMSCHRIJVING"));

            if (!useView)
            {
                tableName = "C120_FLENSSOORTEN";
            }
            sqlQuery.Fields.Add(new Field(tableName, "C120_ID"));
            sqlQuery.Fields.Add(new Field(tableName, "C120_CODE"));
            sqlQuery.Fields.Add(new Field(tableName, "C120_OMSCHRIJVING"));
        }

        /// <summary>
        /// Callers use this only when m_supportConnection is true, so the Boolean field value
        /// always renders from "True". The field is addressed on C007, so it only fits queries that
        /// include that table.
        /// </summary>
        protected Where CreateSupportConnectionWhere()
        {
            return new Where(new Field("C007_AANSLUITINGSMETHODES", "C007_STEUNPUNT", FieldType.Boolean, m_supportConnection.ToString()),
                                  Operator.Equal, true);
        }

        /// <summary>
        /// Returns the methods for a diameter, with 0 meaning any diameter, restricted to
        /// C007_DUMMY = 0 and, when SupportConnection is set, to supporting methods. Results are
        /// ordered by C007_OMSCHRIJVING and made unique by Code. The method can return a cached
        /// collection instead of reading the database.
        /// </summary>
        public ConnectionMethodCollection getConnectionMethodCollection(double diameter)
        {
            ConnectionMethodCollection connectionMethodCollection = null;

                   
            Field field;
            try
            {
                SqlQuery sqlQuery = ConnectionMethodQuery2;
                // The C008 and C011 joins can repeat a method once per connection row, and
                // Distinct collapses rows that are identical in all selected columns.
                sqlQuery.Distinct = true;
                // A diameter of 0 adds no filter. For example, 50.0 renders the value "50" into an
                // Int-typed field, while 0 lists methods of every diameter.
                if (diameter != 0)
                {
                    field = new Field("C011_VERBINDINGEN", "C011_DIAMETER", FieldType.Int, diameter.ToString());
                    sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));

                }
                // Restricts the result to methods whose C007_DUMMY column equals 0.
                field = new Field("C007_AANSLUITINGSMETHODES", "C007_DUMMY", FieldType.Int, "0");
                sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));
                if (m_supportConnection == true)
                {
                    sqlQuery.Wheres.Add(CreateSupportConnectionWhere());
                }
                sqlQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("C007_AANSLUITINGSMETHODES", "C007_OMSCHRIJVING")));
                // The rendered SQL also serves as the cache key, so the same diameter and the same
                // SupportConnection value reuse one cached collection.
                string sql = m_queryBuilder.RenderSql(sqlQuery);
                if ((m_ConnectionMethodCache.Contains("ConnectionMethodCollection:" + sql)))
                {
                    connectionMethodCollection = (ConnectionMethodCollection) m_ConnectionMethodCache["ConnectionMethodCollection:" + sql];
                }
                if (connectionMethodCollection == null)
                {
                    connectionMethodCollection = new ConnectionMethodCollection();
                    DbCommand command = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    // The command is disposed right after the reader is obtained. The reader stays
                    // open until the loop ends and is closed explicitly.
                    command.Dispose();
                    while (dataReader.Read())
                    {
                        ConnectionMethod connectionMethod = CreateConnectionMethod(dataReader, true);
                        // Rows for different flange types can share a Code. Only the first one
                        // read is kept, so each method appears once in the collection.
                        if (!connectionMethodCollection.Contains(connectionMethod.Code)) connectionMethodCollection.Add(connectionMethod);
                    }
                    dataReader.Close();
                    // An empty result is not cached, so a diameter with no matches queries the
                    // database again on every call.
                    if ((connectionMethodCollection != null && connectionMethodCollection.Count> 0))
                    {
                        m_ConnectionMethodCache.Set("ConnectionMethodCollection:" + sql, connectionMethodCollection, CacheType.Catalog);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether in the query, the mapping or the nested contra lookup,
                // reaches the caller as a TechnicsException carrying the original exception's full
                // text.
                throw new TechnicsException(ex.ToString());
            }
            return connectionMethodCollection;
        }

        /// <summary>
        /// Shortcut with no subtype filter; it resolves to port 1 through the next overload.
        /// </summary>
        public ConnectionMethod getConnectionMethod(NodeImplementation nodeImplementation, double diameter)
        {
            return getConnectionMethod(nodeImplementation, diameter, null);
        }

        public ConnectionMethod getConnectionMethod(NodeImplementation nodeImplementation, double diameter, SubType subType)
        {
            // Port number 1 is passed explicitly, so both shorter overloads look up port 1.
            return getConnectionMethod(nodeImplementation, 1, diameter, subType);
        }

        /// <summary>
        /// Returns the first view row matching the node implementation code, the port, an optional
        /// subtype code and an optional diameter, mapped with its contra method. Returns null when
        /// nodeImplementation is null or no row matches.
        /// </summary>
        public ConnectionMethod getConnectionMethod(NodeImplementation nodeImplementation, int portNr, double diameter, SubType subType)
        {
            ConnectionMethod connectionMethod = null;
            Field field;
            if (nodeImplementation == null)
            {
                return connectionMethod;
            }
            // Non-positive ports are treated as port 1; for example, 0 or -2 becomes 1.
            if (portNr <= 0) portNr = 1;
            try
            {
                SqlQuery sqlQuery = ConnectionMethodViewQuery;
                sqlQuery.Distinct = true;
                field =
                    new Field(m_viewName, "C004_CODE", FieldType.String, nodeImplementation.Code);
                sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));

                sqlQuery.Wheres.Add(new Where(new Field(m_viewName, "C008_POORTNR", FieldType.Int, portNr.ToString()), Operator.Equal, true));
                
                // A subtype with a null or empty Code adds no subtype filter, so it behaves the
                // same as passing null.
                if (subType != null && !string.IsNullOrEmpty(subType.Code))
                {
                    field = new Field(m_viewName, "C022_CODE", FieldType.String, subType.Code);
                    sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));
                }

                if (diameter != 0)
                {
                    field =
                        new Field(m_viewName, "C011_DIAMETER", FieldType.Int, diameter.ToString());
                    sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));

                }
                // As in the other lookups, only rows whose C007_DUMMY is 0 are returned.
                field = new Field(m_viewName, "C007_DUMMY", FieldType.Int, "0");
                sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));

                sqlQuery.Distinct = true;
                string sql = m_queryBuilder.RenderSql(sqlQuery);
                
                if ((m_ConnectionMethodCache.Contains("ConnectionMethodCollection:" + sql)))
                {
                    connectionMethod = (ConnectionMethod)m_ConnectionMethodCache["ConnectionMethodCollection:" + sql];
                }
                
                if (connectionMethod == null)
                {
                    DbCommand command = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();
                    // Only the first row is mapped, because the loop breaks after one pass. With
                    // no ORDER BY, which row comes first is left to the database.
                    while (dataReader.Read())
                    {
                        connectionMethod = CreateConnectionMethod(dataReader, true);
                        break;
                    }
                    dataReader.Close();
                    // A miss is not cached, so a lookup that finds nothing reaches the database
                    // every time.
                    if ((connectionMethod != null))
                    {
                        m_ConnectionMethodCache.Set("ConnectionMethodCollection:" + sql, connectionMethod, CacheType.Catalog);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
            return connectionMethod;
        }


        /// <summary>
        /// Returns the methods of a node implementation keyed by port number, optionally narrowed
        /// by subtype and diameter. Returns null for a null node implementation.
        /// </summary>
        public Dictionary<int, ConnectionMethod> getConnectionMethods(NodeImplementation nodeImplementation, double diameter, SubType subType)
        {
            Dictionary<int, ConnectionMethod> connectionMethodList = null;
            Field field;
            if (nodeImplementation == null)
            {
                return connectionMethodList;
            }
            try
            {
                SqlQuery sqlQuery = ConnectionMethodViewQuery;
                sqlQuery.Distinct = true;
                field =
                    new Field(m_viewName, "C004_CODE", FieldType.String, nodeImplementation.Code);
                sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));

                if (subType != null && !string.IsNullOrEmpty(subType.Code))
                {
                    field = new Field(m_viewName, "C022_CODE", FieldType.String, subType.Code);
                    sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));
                }

                if (diameter != 0)
                {
                    field =
                        new Field(m_viewName, "C011_DIAMETER", FieldType.Int, diameter.ToString());
                    sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));

                }
                field = new Field(m_viewName, "C007_DUMMY", FieldType.Int, "0");
                sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));

                sqlQuery.Distinct = true;
                string sql = m_queryBuilder.RenderSql(sqlQuery);
                
                if ((m_ConnectionMethodCache.Contains("ConnectionMethodCollection:" + sql)))
                {
                    connectionMethodList = (Dictionary<int, ConnectionMethod>)m_ConnectionMethodCache["ConnectionMethodCollection:" + sql];
                }
                
                if (connectionMethodList == null)
                {
                    connectionMethodList = new Dictionary<int, ConnectionMethod>();
                    DbCommand command = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();
                    while (dataReader.Read())
                    {
                        ConnectionMethod connectionMethod = CreateConnectionMethod(dataReader, true);
                        // The port comes from the C008_POORTNR column that
                        // ConnectionMethodViewQuery adds to the common fields.
                        int portNr = dataReader.GetInt("C008_POORTNR");
                        // The first row read for each port wins. For example, rows (1,A), (1,B),
                        // (2,C) give {1:A, 2:C}.
                        if (!connectionMethodList.ContainsKey(portNr))
                        {
                            connectionMethodList.Add(portNr, connectionMethod);
                        }
                    }
                    dataReader.Close();
                    // The dictionary is never null at this point, so an empty result is cached too
                    // and later identical calls skip the database.
                    if ((connectionMethodList != null))
                    {
                        m_ConnectionMethodCache.Set("ConnectionMethodCollection:" + sql, connectionMethodList, CacheType.Catalog);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
            return connectionMethodList;
        }

        /// <summary>
        /// Same port-keyed result as the view-based overload, but built over the component tables
        /// through C004 and C022 and without a diameter filter. An empty dictionary is cached as
        /// well.
        /// </summary>
        public Dictionary<int, ConnectionMethod> getConnectionMethods(NodeImplementation nodeImplementation, SubType subType)
        {
            Dictionary<int, ConnectionMethod> connectionMethodList = null;
            Field field;
            if (nodeImplementation == null)
            {
                return connectionMethodList;
            }
            try
            {
                SqlQuery sqlQuery = ConnectionMethodComponentQuery;
                sqlQuery.Distinct = true;
                field =
                    new Field("C004_KNOOPUITVOERINGEN", "C004_CODE", FieldType.String, nodeImplementation.Code);
                sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));

                if (subType != null && !string.IsNullOrEmpty(subType.Code))
                {
                    field = new Field("C022_SUBTYPE", "C022_CODE", FieldType.String, subType.Code);
                    sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));
                }

                field = new Field("C007_AANSLUITINGSMETHODES", "C007_DUMMY", FieldType.Int, "0");
                sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));

                sqlQuery.Distinct = true;
                string sql = m_queryBuilder.RenderSql(sqlQuery);
                
                if ((m_ConnectionMethodCache.Contains("ConnectionMethodCollection:" + sql)))
                {
                    connectionMethodList = (Dictionary<int, ConnectionMethod>)m_ConnectionMethodCache["ConnectionMethodCollection:" + sql];
                }

                if (connectionMethodList == null)
                {
                    connectionMethodList = new Dictionary<int, ConnectionMethod>();
                    DbCommand command = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();
                    while (dataReader.Read())
                    {
                        ConnectionMethod connectionMethod = CreateConnectionMethod(dataReader, true);
                        int portNr = dataReader.GetInt("C008_POORTNR");
                        if (!connectionMethodList.ContainsKey(portNr))
                        {
                            connectionMethodList.Add(portNr, connectionMethod);
                        }
                    }
                    dataReader.Close();
                    if ((connectionMethodList != null))
                    {
                        m_ConnectionMethodCache.Set("ConnectionMethodCollection:" + sql, connectionMethodList, CacheType.Catalog);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
            return connectionMethodList;
        }

         /// <summary>
         /// Finds the default method for a pipe system, diameter and shape value in C194, then
         /// loads that method with its contra by id. The cache key is built from the arguments, for
         /// example "getConnectionMethod:" + code + ";50;1", rather than from the SQL.
         /// </summary>
         public ConnectionMethod getConnectionMethod(PipeSystem pipeSystem, double diameter, int shapeValue)
         {
             if (pipeSystem == null) return null;

             string key = "getConnectionMethod:" + pipeSystem.Code + ";" + diameter.ToString() +";" + shapeValue.ToString();
             // On a hit, a stored ConnectionMethod is returned as CloneValues(), and any other
             // stored object yields null without a database query. The first, uncached call
             // returns the instance it stores.
             if (Cache.Contains(key))
             {
                 object o = Cache[key];
                 if (o is ConnectionMethod)
                 {
                     return ((ConnectionMethod)o).CloneValues();
                 }
                 else
                 {
                     return null;
                 }
             }
             try
             {
                 SqlQuery sqlQuery = new SqlQuery(QueryType.Select, "C194_DEFAULTAANSLUITMETHODES");
                 sqlQuery.Fields.Add(new Field("C194_DEFAULTAANSLUITMETHODES", "C007_ID"));
                 sqlQuery.Joins.Add(new Join(new Field("C026_LEIDINGSYSTEMEN", "C026_ID"), new Field("C194_DEFAULTAANSLUITMETHODES", "C026_ID")));
                 sqlQuery.Wheres.Add(new Where(new Field("C026_LEIDINGSYSTEMEN", "C026_CODE", FieldType.String, pipeSystem.Code), Operator.Equal, true));
                 sqlQuery.Wheres.Add(new Where(new Field("C194_DEFAULTAANSLUITMETHODES", "C194_DIAMETER", FieldType.Int, diameter.ToString()), Operator.Equal, true));
                 sqlQuery.Wheres.Add(new Where(new Field("C194_DEFAULTAANSLUITMETHODES", "C194_VORM", FieldType.Int, shapeValue.ToString()), Operator.Equal, true));
                 
                 string sql = m_queryBuilder.RenderSql(sqlQuery);
                 DbCommand command = m_database.CreateCommand(sql);
                 DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                 command.Dispose();

                 ConnectionMethod connectionMethod = null;
                 if (dataReader.Read())
                 {
                     int id = dataReader.GetInt("C007_ID");
                     // This call also applies the current SupportConnection filter. When that
                     // filter is on, a default method that is not supporting comes back as null.
                     connectionMethod = getConnectionMethod(id, null, true);
                 }
                 dataReader.Close();
                 if (connectionMethod != null)
                 {
                     Cache.Set(key, connectionMethod, CacheType.Catalog);
                 }
                 else
                 {
                     // Storing the key string itself marks "no default found", so repeated misses
                     // are answered by the check above without querying.
                     Cache.Set(key, key, CacheType.Catalog);
                 }
                 return connectionMethod;
             }
             catch (Exception ex)
             {
                 throw new TechnicsException(ex.ToString());
             }
         }


        /// <summary>
        /// Same as the material overload with diameter 0, which means no diameter or dummy filter.
        /// </summary>
        public ConnectionMethodCollection getConnectionMethodCollection(Material material)
        {
            return getConnectionMethodCollection(material, 0);
        }


        /// <summary>
        /// Returns the methods linked to a pipe material, unique by Code and ordered by method
        /// description and then by flange code. Returns null for a null material.
        /// </summary>
        public ConnectionMethodCollection getConnectionMethodCollection(Material material, double diameter)
        {
            ConnectionMethodCollection connectionMethodCollection = null;
            Field field;
            if (material == null)
            {
                return connectionMethodCollection;
            }
            try
            {
                SqlQuery sqlQuery = ConnectionMethodMaterialQuery;
                sqlQuery.Distinct = true;
                field =
                    new Field("C034_LEIDINGMATERIALEN", "C034_CODE", FieldType.String, material.Code);
                sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));
                if (m_supportConnection == true) sqlQuery.Wheres.Add(CreateSupportConnectionWhere());
                
                // The diameter filter and the C007_DUMMY = 0 filter are both added only when a
                // diameter is given. With diameter 0, rows with any dummy value are included.
                if (diameter != 0)
                {
                    field = new Field("C011_VERBINDINGEN", "C011_DIAMETER", FieldType.Int, diameter.ToString());
                    sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));
                    field = new Field("C007_AANSLUITINGSMETHODES", "C007_DUMMY", FieldType.Int, "0");
                    sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));
                }
                sqlQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("C007_AANSLUITINGSMETHODES", "C007_OMSCHRIJVING")));
                // The second sort key decides which flange type's row comes first for a method,
                // and that row's values are what the de-duplication below keeps.
                sqlQuery.OrderByFields.Add(new OrderByField(false, 0, new Field("C120_FLENSSOORTEN", "C120_CODE")));
                string sql = m_queryBuilder.RenderSql(sqlQuery);
                if ((m_ConnectionMethodCache.Contains("ConnectionMethodCollection:" + sql)))
                {
                    connectionMethodCollection = (ConnectionMethodCollection) m_ConnectionMethodCache["ConnectionMethodCollection:" + sql];
                }
                if (connectionMethodCollection == null)
                {
                    connectionMethodCollection = new ConnectionMethodCollection();
                    ConnectionMethod connectionMethod = null;
                    DbCommand command = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();
                    while (dataReader.Read())
                    {
                        connectionMethod = CreateConnectionMethod(dataReader, true);
                        if (!connectionMethodCollection.Contains(connectionMethod.Code)) connectionMethodCollection.Add(connectionMethod);
                    }
                    dataReader.Close();
                    if ((connectionMethodCollection != null && connectionMethodCollection.Count > 0))
                    {
                        m_ConnectionMethodCache.Set("ConnectionMethodCollection:" + sql, connectionMethodCollection, CacheType.Catalog);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
            return connectionMethodCollection;
        }

        /// <summary>
        /// Takes the pipe system's node implementations, loading them through
        /// NodeImplementationController when the system has none attached. A null pipe system
        /// passes null on, which means no node filter.
        /// </summary>
        public ConnectionMethodCollection getConnectionMethodCollection(PipeSystem pipeSystem)
        {
            NodeImplementationCollection nodeImplementationCollection = null;
            if (pipeSystem != null)
            {
                nodeImplementationCollection = pipeSystem.NodeImplementationCollection;
                if (nodeImplementationCollection == null)
                {
                    nodeImplementationCollection = new NodeImplementationController().getNodeImplementationCollection(pipeSystem);
                }
            }

            return getConnectionMethodCollection(nodeImplementationCollection);
        }
    

        /// <summary>
        /// Returns the distinct methods in the view for a set of node implementations, narrowed by
        /// every filter property that is set. It orders by method description and then flange
        /// description and keeps one entry per Code.
        /// </summary>
        public ConnectionMethodCollection getConnectionMethodCollection(NodeImplementationCollection nodeImplementationCollection)
        {
            ConnectionMethodCollection connectionMethodCollection = null;
            try
            {
                 SqlQuery sqlQuery = ConnectionMethodViewQuery;
                 // A null or empty collection adds no node filter, so the query then covers every
                 // node implementation in the view.
                 if (nodeImplementationCollection != null && nodeImplementationCollection.Count > 0)
                     sqlQuery.Wheres.Add(nodeImplementationCollection.ToWhere(m_viewName));
                
                // This condition is built on the view's C007_STEUNPUNT column, because
                // CreateSupportConnectionWhere addresses the C007 table, which this query does not
                // read from.
                if (m_supportConnection == true)
                    sqlQuery.Wheres.Add(new Where(new Field(m_viewName, "C007_STEUNPUNT", FieldType.Boolean, true.ToString()), Operator.Equal, true));
                
                if (m_fitsOnSegment == true)
                    sqlQuery.Wheres.Add(new Where(new Field(m_viewName, "C007_PASTOPLEIDING", FieldType.Boolean, m_fitsOnSegment.ToString()), Operator.Equal, true));

                if (m_partType != null)
                    sqlQuery.Wheres.Add(new Where(new Field(m_viewName, "C003_CODE", FieldType.String, m_partType.Code), Operator.Equal, true));
                
                if(m_shapeSet)
                    sqlQuery.Wheres.Add(new Where(new Field(m_viewName, "C008_VORM", FieldType.Int, m_shape.Value.ToString()), Operator.Equal, true));
                
                // Drops view rows without a method code, so every mapped row has a Code to
                // de-duplicate on.
                sqlQuery.Wheres.Add(new Where(new Field(m_viewName, "C007_CODE", FieldType.Int, " is not null"), Operator.NotNull, true));
                // Here the dummy condition is a Boolean false, whereas the table-based lookups
                // compare C007_DUMMY with the integer 0.
                sqlQuery.Wheres.Add(new Where(new Field(m_viewName, "C007_DUMMY", FieldType.Boolean, false.ToString()), Operator.Equal, true));
                sqlQuery.OrderByFields.Add(new OrderByField(true, 0, new Field(m_viewName , "C007_OMSCHRIJVING")));
                sqlQuery.OrderByFields.Add(new OrderByField(false, 1, new Field(m_viewName, "C120_OMSCHRIJVING")));

                sqlQuery.Distinct = true;
                string sql = m_queryBuilder.RenderSql(sqlQuery);
                if ((m_ConnectionMethodCache.Contains("ConnectionMethodCollection:" + sql)))
                {
                    connectionMethodCollection = (ConnectionMethodCollection) m_ConnectionMethodCache["ConnectionMethodCollection:" + sql];
                }
                if (connectionMethodCollection == null)
                {
                    connectionMethodCollection = new ConnectionMethodCollection();
                    ConnectionMethod connectionMethod = null;
                    DbCommand command = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();
                    while (dataReader.Read())
                    {
                        
                        connectionMethod = CreateConnectionMethod(dataReader, true);
                        // A method can arrive once per flange type. The first row in the sort
                        // order is kept, so its FlangeType is the one the method carries.
                        if (!connectionMethodCollection.Contains(connectionMethod.Code))
                        { 
                            connectionMethodCollection.Add(connectionMethod);
                        }
                    }
                    dataReader.Close();
                    if ((connectionMethodCollection != null && connectionMethodCollection.Count > 0))
                    {
                        m_ConnectionMethodCache.Set("ConnectionMethodCollection:" + sql, connectionMethodCollection, CacheType.Catalog);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown here. A message box is shown unless the connection
                // string contains "=tcp:", and the method then returns null or the collection
                // built up to the failure.
                if (!m_database.DatabaseConnection.ConnectionString.Contains("=tcp:"))
            {
                MessageBox.Show(ex.ToString());
            }
            }
            return connectionMethodCollection;
        }

        /// <summary>
        /// Returns the C007_RVTCONTYPE value for a method found by id, or by code when id is 0.
        /// Returns -1 when neither is given, no row matches or the column is NULL.
        /// </summary>
        public int getRvtConTypeForConnectionMethod(int id, string code)
        {
            // -1 is the "not found" value; any stored value of 0 or above counts as found.
            int revitConType = -1; // Ok > konnektor met id >= 0

            if (id == 0 && string.IsNullOrEmpty(code))
            {
                return revitConType;
            }
            try
            {
                SqlQuery sqlQuery = new SqlQuery(QueryType.Select,"C007_AANSLUITINGSMETHODES");
                sqlQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES","C007_RVTCONTYPE"));

                // If both are given, the id is used and the code is ignored.
                if (id != 0)
                {
                    sqlQuery.Wheres.Add(new Where(new Field("C007_AANSLUITINGSMETHODES","C007_ID", FieldType.Int, id.ToString()),
                        Operator.Equal, true));
                }
                else if (!string.IsNullOrEmpty(code))
                {
                    sqlQuery.Wheres.Add(new Where(new Field("C007_AANSLUITINGSMETHODES","C007_CODE", FieldType.String, code),
                        Operator.Equal, true));
                }
                sqlQuery.Distinct = true;

                string sql = m_queryBuilder.RenderSql(sqlQuery);
                if ((m_ConnectionMethodCache.Contains("RvtConType:" + sql)))
                {
                    revitConType = (int)m_ConnectionMethodCache["RvtConType:" + sql];
                }

                // A cached value is always 0 or above, so a hit skips the query. A miss keeps the
                // value at -1 and reads from the database.
                if (revitConType < 0)
                {
                    DbCommand command = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        // A NULL column leaves -1, which is not cached, so such methods are
                        // queried again on each call.
                        if (!dataReader.IsDBNull("C007_RVTCONTYPE"))
                        {
                            revitConType = dataReader.GetInt("C007_RVTCONTYPE");
                        }
                    }
                    dataReader.Close();
                    if ((revitConType >= 0))
                    {
                        m_ConnectionMethodCache.Set("RvtConType:" + sql, revitConType, CacheType.Catalog);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
            return revitConType;
        }


        /// <summary>
        /// Loads one method by id, or by code when id is 0, optionally with its contra method. When
        /// SupportConnection is set, only supporting methods qualify. Returns null when nothing
        /// matches.
        /// </summary>
        public ConnectionMethod getConnectionMethod(int id, string code, bool getContraMethod)
        {
            ConnectionMethod connectionMethod = null;
            // With SupportConnection set, a call without id or code still runs the query, filtered
            // only on C007_STEUNPUNT, and returns the first row found.
            if (id == 0 && string.IsNullOrEmpty(code) && !m_supportConnection)
            {
                return connectionMethod;
            }
            try
            {
                SqlQuery sqlQuery = ConnectionMethodQuery;

                if (id != 0)
                {
                    sqlQuery.Wheres.Add(new Where(new Field("C007_AANSLUITINGSMETHODES",
                                                            "C007_ID", FieldType.Int, id.ToString()),
                                                  Operator.Equal, true));
                }
                else if (! string.IsNullOrEmpty(code))
                {
                    sqlQuery.Wheres.Add(new Where(new Field("C007_AANSLUITINGSMETHODES",
                                                            "C007_CODE", FieldType.String, code),
                                                  Operator.Equal, true));
                }

                if (m_supportConnection == true)
                {
                    // This filter uses a String field with the lower-case value "true", unlike
                    // CreateSupportConnectionWhere, which uses a Boolean field with "True".
                    sqlQuery.Wheres.Add(new Where(new Field("C007_AANSLUITINGSMETHODES",
                                                            "C007_STEUNPUNT", FieldType.String, m_supportConnection.ToString().ToLower()),
                                                  Operator.Equal, true));
                }

                sqlQuery.Distinct = true;
                string sql = m_queryBuilder.RenderSql(sqlQuery);
                if ((m_ConnectionMethodCache.Contains("ConnectionMethod:" + sql)))
                {
                    connectionMethod = (ConnectionMethod) m_ConnectionMethodCache["ConnectionMethod:" + sql];
                }
                if (connectionMethod == null)
                {
                    DbCommand command = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();
                    // Only the first row is mapped. Distinct can still leave several rows, for
                    // example one per flange type on C008.
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        // Passing getContraMethod through lets CreateConnectionMethod's nested
                        // call use false, so contra loading stops after one level.
                        connectionMethod = CreateConnectionMethod(dataReader, getContraMethod);
                    }
                    dataReader.Close();
                    if ((connectionMethod != null))
                    {
                        m_ConnectionMethodCache.Set("ConnectionMethod:" + sql, connectionMethod, CacheType.Catalog);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
            return connectionMethod;
        }

        /// <summary>
        /// Finds a method by an exact C007_OMSCHRIJVING match and maps the first row without a
        /// contra method. Returns null for a null or empty description.
        /// </summary>
        public ConnectionMethod getConnectionMethodFromDescription(string description)
        {
            ConnectionMethod connectionMethod = null;
            if (string.IsNullOrEmpty(description))
            {
                return connectionMethod;
            }
            try
            {
                SqlQuery sqlQuery = ConnectionMethodQuery;

                sqlQuery.Wheres.Add(new Where(new Field("C007_AANSLUITINGSMETHODES",
                                                            "C007_OMSCHRIJVING", FieldType.String, description),
                                                  Operator.Equal, true)); 

                sqlQuery.Distinct = true;
                string sql = m_queryBuilder.RenderSql(sqlQuery);
                if ((m_ConnectionMethodCache.Contains("ConnectionMethod:" + sql)))
                {
                    connectionMethod = (ConnectionMethod) m_ConnectionMethodCache["ConnectionMethod:" + sql];
                }
                if (connectionMethod == null)
                {
                    DbCommand command = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        connectionMethod = CreateConnectionMethod(dataReader, false);
                    }
                    dataReader.Close();
                    if ((connectionMethod != null))
                    {
                        m_ConnectionMethodCache.Set("ConnectionMethod:" + sql, connectionMethod, CacheType.Catalog);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
            return connectionMethod;
        }

        /// <summary>
        /// Returns the method on one port of a component part, with its contra method. Returns null
        /// when the part is null, its Id is 0 or no row matches.
        /// </summary>
        public ConnectionMethod getConnectionMethod(ComponentPart componentPart, int portNr)
        {
            ConnectionMethod connectionMethod = null;
            if (componentPart == null || componentPart.Id == 0)
            {
                return connectionMethod;
            }
            try
            {
                SqlQuery sqlQuery = ConnectionMethodComponentQuery;
                
                sqlQuery.Wheres.Add(new Where(new Field("C005_ONDERDELEN",
                                                        "C005_ID", FieldType.Int, componentPart.Id.ToString()),
                                              Operator.Equal, true));

                sqlQuery.Wheres.Add(new Where(new Field("C008_AANSLUITINGENPERONDERDELEN",
                        "C008_POORTNR", FieldType.Int, portNr.ToString()),
                        Operator.Equal, true));

                sqlQuery.Distinct = true;
                string sql = m_queryBuilder.RenderSql(sqlQuery);
                if ((m_ConnectionMethodCache.Contains("ConnectionMethod:" + sql)))
                {
                    connectionMethod = (ConnectionMethod) m_ConnectionMethodCache["ConnectionMethod:" + sql];
                }
                if (connectionMethod == null)
                {
                    DbCommand command = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        connectionMethod = CreateConnectionMethod(dataReader, true);
                    }
                    dataReader.Close();
                    if ((connectionMethod != null))
                    {
                        m_ConnectionMethodCache.Set("ConnectionMethod:" + sql, connectionMethod, CacheType.Catalog);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
            return connectionMethod;
        }

        /// <summary>
        /// Returns a component part's methods keyed by port number. Distinct is turned off for this
        /// query, and each row read is added under its C008_POORTNR. Null is returned for a missing
        /// part or a part with Id 0.
        /// </summary>
        public Dictionary<int, ConnectionMethod> getConnectionMethodDict(ComponentPart componentPart)
        {
            Dictionary<int,ConnectionMethod> connectionMethods = null;
            if (componentPart == null || componentPart.Id == 0)
            {
                return connectionMethods;
            }
            try
            {
                SqlQuery sqlQuery = ConnectionMethodComponentQuery;

                sqlQuery.Wheres.Add(new Where(new Field("C005_ONDERDELEN",
                                                        "C005_ID", FieldType.Int, componentPart.Id.ToString()),
                                              Operator.Equal, true));

                sqlQuery.Distinct = false;
                string sql = m_queryBuilder.RenderSql(sqlQuery);
                if ((m_ConnectionMethodCache.Contains("ConnectionMethodCollection:" + sql)))
                {
                    connectionMethods = (Dictionary<int,ConnectionMethod>)m_ConnectionMethodCache["ConnectionMethodCollection:" + sql];
                }
                if (connectionMethods == null)
                {
                    connectionMethods = new Dictionary<int,ConnectionMethod>();
                    DbCommand command = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();
                    while (dataReader.Read())
                    {
                        ConnectionMethod connectionMethod = CreateConnectionMethod(dataReader, true);
                        int portNr = dataReader.GetInt("C008_POORTNR");
                        connectionMethods.Add(portNr, connectionMethod);

                    }
                    dataReader.Close();
                    // Only a non-empty dictionary is cached, so a part without any ports is
                    // queried again on every call.
                    if ((connectionMethods != null && connectionMethods.Count > 0))
                    {
                        m_ConnectionMethodCache.Set("ConnectionMethodCollection:" + sql, connectionMethods, CacheType.Catalog);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
            return connectionMethods;
        }

        /// <summary>
        /// Finds the method for a Revit implementation number and port, optionally matched against
        /// a family file name and a type name compared with the method description. Returns null
        /// when the number or port is 0, or when no row passes the checks.
        /// </summary>
        public ConnectionMethod getConnectionMethodForFamily(int uitvoeringsNr, int portNr, string familyName,
                                                             string typeName, string culture)
        {
            ConnectionMethod connectionMethod = null;
            if (uitvoeringsNr == 0 || portNr == 0)
            {
                return connectionMethod;
            }
            // Family names are normalised to end in ".rfa". For example, "Tee" becomes "Tee.rfa",
            // while "Tee.RFA" stays as it is because the check ignores case.
            if (! string.IsNullOrEmpty(familyName) && 
                ! familyName.EndsWith(".rfa", StringComparison.InvariantCultureIgnoreCase))
            { familyName += ".rfa";}
            try
            {
                SqlQuery sqlQuery = ConnectionMethodFamilyQuery;

                sqlQuery.Wheres.Add(new Where(new Field("C004_KNOOPUITVOERINGEN",
                                                        "C004_REVITUITVNR", FieldType.Int, uitvoeringsNr.ToString()),
                                              Operator.Equal, true));
                sqlQuery.Wheres.Add(new Where(new Field("C008_AANSLUITINGENPERONDERDELEN",
                                                        "C008_POORTNR", FieldType.Int, portNr.ToString()),
                                              Operator.Equal, true));

                if (! string.IsNullOrEmpty(familyName))
                {
                    sqlQuery.Wheres.Add(new Where(new Field("R188_PARAMETRICFAMILIES",
                                                            "R188_FAMILYNAME", FieldType.String, familyName),
                                                  Operator.Equal, true));
                }

                sqlQuery.Distinct = true;
                string sql = m_queryBuilder.RenderSql(sqlQuery);
                if ((m_ConnectionMethodCache.Contains("ConnectionMethodCollection:" + sql)))
                {
                    connectionMethod = (ConnectionMethod)m_ConnectionMethodCache["ConnectionMethodCollection:" + sql];
                }
                if (connectionMethod == null)
                {
                    DbCommand command = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();
                    if (dataReader.HasRows)
                    {
                        while (dataReader.Read())
                        {
                            // With a family name, a row must match it by case-sensitive Equals
                            // and, when typeName is given, its C007_OMSCHRIJVING must equal
                            // typeName. Without a family name, the first row is taken.
                            if (!string.IsNullOrEmpty(familyName))
                            {
                               if(dataReader.GetString("R188_FAMILYNAME").Equals(familyName))
                               {
                                   ConnectionMethod cm = CreateConnectionMethod(dataReader, true);
                                   if (! string.IsNullOrEmpty(typeName))
                                   {
                                       if (cm.Description.Equals(typeName)) connectionMethod = cm;
                                   }
                                   else { connectionMethod = cm; }
                               }
                            }
                            else
                            {
                                connectionMethod = CreateConnectionMethod(dataReader, true);
                            }
                            // The loop ends at the first accepted row. Rows that fail the checks
                            // are skipped, and their mapping is never built.
                            if (connectionMethod != null)  break;
                        }
                    }
                    dataReader.Close();
                    if ((connectionMethod != null))
                    {
                        m_ConnectionMethodCache.Set("ConnectionMethodCollection:" + sql, connectionMethod, CacheType.Catalog);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
            return connectionMethod;
        }

        /// <summary>
        /// Returns the methods for a Revit implementation number keyed as "port;family". The keys
        /// are narrowed to the family names in familyNameDict when it has entries. Returns null
        /// when the number is 0 or no row matches.
        /// </summary>
        public Dictionary<string, ConnectionMethod> GetConnectionMethodsForImplementationNumber(int uitvoeringsNr, Dictionary<int, string> familyNameDict, Dictionary<int, string> typeNameDict)
        {
            Dictionary<string, ConnectionMethod> connectionMethods = null;
            if (uitvoeringsNr == 0)
            {
                return connectionMethods;
            }

            try
            {
                SqlQuery sqlQuery = ConnectionMethodFamilyQuery;

                sqlQuery.Wheres.Add(new Where(new Field("C004_KNOOPUITVOERINGEN",
                                                        "C004_REVITUITVNR", FieldType.Int, uitvoeringsNr.ToString()),
                                              Operator.Equal, true));

                if (familyNameDict != null && familyNameDict.Count > 0)
                {
                    // When every entry names the same family, the filter is done in SQL. Several
                    // names, an empty name or no dictionary add only a not-null family condition,
                    // and the rows are filtered in memory below.
                    if(familyNameDict.Values.Distinct().Count().Equals(1))
                    {
                        string familyName = familyNameDict.Values.Distinct().FirstOrDefault();
                        if (!string.IsNullOrEmpty(familyName))
                        {
                            sqlQuery.Wheres.Add(new Where(new Field("R188_PARAMETRICFAMILIES",
                                                                    "R188_FAMILYNAME", FieldType.String, familyName),
                                                          Operator.Equal, true));
                        }
                        else
                        {
                            sqlQuery.Wheres.Add(new Where(new Field("R188_PARAMETRICFAMILIES",
                                               "R188_FAMILYNAME", FieldType.Int, " is not null"),
                                     Operator.NotNull, true));
                        }
                    }
                    else
                    {
                        sqlQuery.Wheres.Add(new Where(new Field("R188_PARAMETRICFAMILIES",
                                               "R188_FAMILYNAME", FieldType.Int, " is not null"),
                                     Operator.NotNull, true));
                    }
                }
                else
                {
                    sqlQuery.Wheres.Add(new Where(new Field("R188_PARAMETRICFAMILIES",
                                                            "R188_FAMILYNAME", FieldType.Int, " is not null"),
                                                  Operator.NotNull, true));
                }
                sqlQuery.Distinct = true;
                string sql = m_queryBuilder.RenderSql(sqlQuery);
                if ((m_ConnectionMethodCache.Contains("ConnectionMethodCollection:" + sql)))
                {
                    connectionMethods = (Dictionary<string, ConnectionMethod>) m_ConnectionMethodCache["ConnectionMethodCollection:" + sql];
                }
                if (connectionMethods == null)
                {
                    DbCommand command = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();
                    if (dataReader.HasRows)
                    {
                        // The dictionary is created only when rows exist, so a query without rows
                        // returns null and nothing is cached.
                        connectionMethods = new Dictionary<string, ConnectionMethod>();
                        while (dataReader.Read())
                        {
                            int portNr = dataReader.GetInt("C008_POORTNR");
                            string familyName = dataReader.GetString("R188_FAMILYNAME");
                            // This filter covers the case of several family names. Names are
                            // compared as stored, because no ".rfa" suffix is added here.
                            if (familyNameDict == null || familyNameDict.Count <= 0 || familyNameDict.Values.Contains(familyName))
                            {
                                // For example, port 2 of family "Tee.rfa" gives the key
                                // "2;Tee.rfa". Later rows with the same key are skipped.
                                string key = string.Format("{0};{1}", portNr, familyName);
                                if (!connectionMethods.ContainsKey(key))
                                {
                                    ConnectionMethod cm = CreateConnectionMethod(dataReader, true);
                                    connectionMethods.Add(key, cm);
                                }
                            }
                        }
                    }
                    dataReader.Close();
                    if ((connectionMethods != null && connectionMethods.Count > 0))
                    {
                        m_ConnectionMethodCache.Set("ConnectionMethodCollection:" + sql, connectionMethods, CacheType.Catalog);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
            return connectionMethods;
        }

        /// <summary>
        /// Builds one ConnectionMethod from the current reader row. Any exception during mapping is
        /// rethrown as a TechnicsException, so no partly filled object is returned. The reader must
        /// expose every column that AddConnectionMethodFields selects, plus C007_IDCONTRA when
        /// getContraMethod is true.
        /// </summary>
        protected ConnectionMethod CreateConnectionMethod(DbDataReaderHelper dataReader, bool getContraMethod)
        {
            ConnectionMethod connectionMethod = new ConnectionMethod();
            try
            {
                // Every column is read by name, so the order of fields in the query does not
                // matter. A column missing from the query fails the whole mapping.
                connectionMethod.Id = dataReader.GetInt("C007_ID");
                connectionMethod.Code = dataReader.GetString("C007_CODE");
                connectionMethod.Description = dataReader.GetString("C007_OMSCHRIJVING");
                connectionMethod.FitsOnSegment = dataReader.GetBoolean("C007_PASTOPLEIDING");
                connectionMethod.IsControl = dataReader.GetBoolean("C007_ISBEDIENING");
                connectionMethod.PassOnSegment = dataReader.GetBoolean("C007_OVERNEMENOPLEIDING");
                connectionMethod.Number = dataReader.GetInt("C007_AANTAL");
                connectionMethod.Drilled = dataReader.GetBoolean("C007_BOREN");
                connectionMethod.TakenOut = dataReader.GetBoolean("C007_UITHALEN");
                connectionMethod.CutOut = dataReader.GetBoolean("C007_UITSNIJDEN");
                connectionMethod.Supporting = dataReader.GetBoolean("C007_STEUNPUNT");
                connectionMethod.FitsOnSelf = dataReader.GetBoolean("C007_PASTOPZICHZELF");
                connectionMethod.CouplingIsStandard = dataReader.GetBoolean("C007_KOPPELISSTANDAARD");
                // Unlike the neighbouring flags, C007_KANPREFKOPZIJN is read as a string.
                connectionMethod.CanBePrefabCoupling = dataReader.GetString("C007_KANPREFKOPZIJN");
                connectionMethod.WeldSpace = dataReader.GetBoolean("C007_VOORLASOPENING");
                connectionMethod.Extendable = dataReader.GetBoolean("C007_SPIEVERLENGBAAR");
                connectionMethod.Heatseal = dataReader.GetBoolean("C007_SMELTLAS");
                connectionMethod.ConnectorOnSpie = dataReader.GetBoolean("C007_CONNECTOROPSPIE");
                connectionMethod.ConnectorDisplay = createConnectorDisplay(dataReader);
                
                // DisplayModule is copied from C100_MODULE through the connector display, so both
                // properties hold the same value.
                connectionMethod.DisplayModule = connectionMethod.ConnectorDisplay.DisplayModule;
                // A new FlangeTypeController is created for each mapped row, and the flange type
                // is resolved from the C120_ID and C120_CODE values of that row.
                FlangeTypeController flangeTypeController = new FlangeTypeController();
                connectionMethod.FlangeType = 
                    flangeTypeController.getFlangeType(dataReader.GetInt("C120_ID"),
                                                       dataReader.GetString("C120_CODE"));
                if (getContraMethod == true)
                {
                    ConnectionMethod contraMethod = new ConnectionMethod();
                    // The nested lookup passes false, so the contra method is loaded without its
                    // own contra. For example, if A's contra is B and B's contra is A, loading A
                    // stops at B. If C007_IDCONTRA is 0 and SupportConnection is off, ContraMethod
                    // is null.
                    connectionMethod.ContraMethod = getConnectionMethod(dataReader.GetInt("C007_IDCONTRA"),null, false);
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
            return connectionMethod;
        }

        /// <summary>
        /// Builds the connector display from the three C100 columns that AddConnectionMethodFields
        /// always selects.
        /// </summary>
        private ConnectorDisplay createConnectorDisplay(DbDataReaderHelper dataReader)
        {
            return new ConnectorDisplay()
            {
                Code = dataReader.GetString("C100_CODE"),
                Description = dataReader.GetString("C100_OMSCHRIJVING"),
                DisplayModule = dataReader.GetString("C100_MODULE")
            };
        }

        /// <summary>
        /// Binds the collection to a combo box, showing Description and using Code as the value. It
        /// preselects cSelected when the collection contains that code. Any exception during
        /// binding is caught and discarded.
        /// </summary>
        public void ConnectionMethodCollection2Combo(ComboBox cmbBox, ConnectionMethodCollection connectionMethodCollection, string cSelected)
        {
            try
            {
                cmbBox.ValueMember = "Code";
                cmbBox.DataSource = connectionMethodCollection;
                cmbBox.DisplayMember = "Description";
                // A null or empty cSelected, or a code that is not in the collection, leaves
                // whatever selection the binding produced.
                if (cSelected != null)
                {
                    if (cSelected.Length > 0)
                    {
                        if (connectionMethodCollection.Contains(cSelected)) cmbBox.SelectedValue = cSelected;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the default method for a pipe material as a collection with at most one entry. A
        /// null material yields an empty collection rather than null.
        /// </summary>
        public ConnectionMethodCollection getDefaultConnectionMethod(Material material)
        {
            
            if (material == null)
            {
                return new ConnectionMethodCollection();
            }

            try
            {
                SqlQuery sqlQuery = DefaultConnectionMethodQuery;
                sqlQuery.Distinct = true;

                Field field = new Field("C034_LEIDINGMATERIALEN", "C034_CODE", FieldType.String, material.Code);
                sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));

                string sql = m_queryBuilder.RenderSql(sqlQuery);
                string key = "DefaultConnectionMethod:" + sql;
                ConnectionMethodCollection connectionMethods = null;
                if ((m_ConnectionMethodCache.Contains(key)))
                {
                    connectionMethods = (ConnectionMethodCollection)m_ConnectionMethodCache[key];
                }
                if (connectionMethods == null)
                {
                    connectionMethods = new ConnectionMethodCollection();
                    DbCommand command = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();
                    // Only the first row is read, so at most one method is added even if the
                    // material joins to several rows.
                    if (dataReader.Read())
                    {
                        ConnectionMethod connectionMethod = CreateConnectionMethod(dataReader,true);
                        if (connectionMethod != null)
                            if (!connectionMethods.Contains(connectionMethod.Code)) connectionMethods.Add(connectionMethod);     
                    }
                    dataReader.Close();
                    // An empty result is not cached, so a material without a default is looked up
                    // again on every call.
                    if ((connectionMethods != null && connectionMethods.Count > 0))
                    {
                        m_ConnectionMethodCache.Set(key, connectionMethods, CacheType.Catalog);
                    }
                }
                return connectionMethods;
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
        }


        /// <summary>
        /// Template starting from C034 with an inner join to C007 on C034's own C007_ID, so only
        /// materials with a default method produce rows. It then joins C100, C008 and C120 for the
        /// common fields.
        /// </summary>
        protected SqlQuery DefaultConnectionMethodQuery
        {
            get
            {
                if ((m_defaultConnectionMethodQuery != null))
                {
                    m_defaultConnectionMethodQuery.Wheres.Clear();
                    m_defaultConnectionMethodQuery.OrderByFields.Clear();
                    return m_defaultConnectionMethodQuery;
                }
                else if (m_defaultConnectionMethodQuery == null)
                {
                    m_defaultConnectionMethodQuery = new SqlQuery(QueryType.Select, "C034_LEIDINGMATERIALEN");
                    AddConnectionMethodFields(m_defaultConnectionMethodQuery, false);
                  
                    Join join = new Join(new Field("C007_AANSLUITINGSMETHODES", "C007_ID"), new Field("C034_LEIDINGMATERIALEN", "C007_ID"));
                    join.Inner = true;
                    m_defaultConnectionMethodQuery.Joins.Add(join);

                    m_defaultConnectionMethodQuery.Joins.Add(new Join(new Field("C100_AANSLUITWEERGAVES", "C100_ID"), new Field("C007_AANSLUITINGSMETHODES", "C100_ID")));
                    m_defaultConnectionMethodQuery.Joins.Add(new Join(new Field("C008_AANSLUITINGENPERONDERDELEN", "C007_ID"), new Field("C007_AANSLUITINGSMETHODES", "C007_ID")));
                    m_defaultConnectionMethodQuery.Joins.Add(new Join(new Field("C120_FLENSSOORTEN", "C120_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C120_ID")));
                }
                return m_defaultConnectionMethodQuery;
            }
        }

        /// <summary>
        /// Template starting from C008, the part-port rows, joined out to C005, C004, C022, C007,
        /// C100 and C120. It is filtered either by part id or by node implementation and subtype
        /// codes.
        /// </summary>
        protected SqlQuery PartBaseConnectionMethodQuery
        {
            get
            {
                if ((m_partBaseConnectionMethodQuery != null))
                {
                    m_partBaseConnectionMethodQuery.Wheres.Clear();
                    m_partBaseConnectionMethodQuery.OrderByFields.Clear();
                    return m_partBaseConnectionMethodQuery;
                }
                else if (m_partBaseConnectionMethodQuery == null)
                {
                    m_partBaseConnectionMethodQuery = new SqlQuery(QueryType.Select, "C008_AANSLUITINGENPERONDERDELEN");
                    AddConnectionMethodFields(m_partBaseConnectionMethodQuery, false);

                    m_partBaseConnectionMethodQuery.Joins.Add(new Join(new Field("C005_ONDERDELEN", "C005_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C005_ID")));
                    m_partBaseConnectionMethodQuery.Joins.Add(new Join(new Field("C004_KNOOPUITVOERINGEN", "C004_ID"), new Field("C005_ONDERDELEN", "C004_ID")));
                    m_partBaseConnectionMethodQuery.Joins.Add(new Join(new Field("C022_SUBTYPE", "C022_ID"), new Field("C005_ONDERDELEN", "C022_ID")));
                    m_partBaseConnectionMethodQuery.Joins.Add(new Join(new Field("C007_AANSLUITINGSMETHODES", "C007_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C007_ID")));
                    m_partBaseConnectionMethodQuery.Joins.Add(new Join(new Field("C100_AANSLUITWEERGAVES", "C100_ID"), new Field("C007_AANSLUITINGSMETHODES", "C100_ID")));
                    m_partBaseConnectionMethodQuery.Joins.Add(new Join(new Field("C120_FLENSSOORTEN", "C120_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C120_ID")));

                }
                return m_partBaseConnectionMethodQuery;
            }
        }

        /// <summary>
        /// Returns the method on a port of a part base, found by its Id or, when Id is 0, by its
        /// NodeImplementation code and Parent code. partBase must not be null, and exceptions reach
        /// the caller unwrapped. Distinct is never set, so the query uses SqlQuery's default.
        /// </summary>
        public ConnectionMethod  getPartBaseConnectionMethod(int port, PartBase partBase)
        {
            ConnectionMethod  connectionMethod = null;
            SqlQuery sqlQuery = PartBaseConnectionMethodQuery;

            sqlQuery.Wheres.Add(new Where(new Field("C008_AANSLUITINGENPERONDERDELEN",
                    "C008_POORTNR", FieldType.Int, port.ToString()),
                Operator.Equal, true));

            if (partBase.Id != 0)
            {
                sqlQuery.Wheres.Add(new Where(new Field("C005_ONDERDELEN", "C005_ID", FieldType.Int, partBase.Id.ToString()), Operator.Equal, true));
            }
            else
            {
                // When Id is 0, both NodeImplementation and Parent must be set, because their Code
                // values are read directly.
                sqlQuery.Wheres.Add(new Where(new Field("C004_KNOOPUITVOERINGEN", "C004_CODE", FieldType.String, partBase.NodeImplementation.Code), Operator.Equal, true));
                sqlQuery.Wheres.Add(new Where(new Field("C022_SUBTYPE", "C022_CODE", FieldType.String, partBase.Parent.Code), Operator.Equal, true));
            }
            string sql = m_queryBuilder.RenderSql(sqlQuery);
            string key = "ConnectionMethod:" + sql;
            // A cache hit returns the stored method. On a miss the first row is mapped, and only a
            // found method is stored, under the same "ConnectionMethod:" prefix that the id and
            // component lookups use.
            if ((m_ConnectionMethodCache.Contains(key)))
            {
                connectionMethod = (ConnectionMethod)m_ConnectionMethodCache[key];
            }
            else
            {
                DbCommand command = m_database.CreateCommand(sql);
                DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                command.Dispose();
                if (dataReader.Read())
                {
                    connectionMethod = CreateConnectionMethod(dataReader, true);
                }
                dataReader.Close();
                if ((connectionMethod != null))
                {
                    m_ConnectionMethodCache.Set(key, connectionMethod, CacheType.Catalog);
                }
            }
            return connectionMethod;
        }
    }
}
