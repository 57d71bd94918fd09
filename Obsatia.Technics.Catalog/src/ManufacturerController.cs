/*
 * Loads manufacturer records from the C012 table for lists and single lookups, caches the results
 * under keys built from the rendered SQL text, and writes new or changed manufacturers back. Two
 * reusable SqlQuery objects hold the shared field list and joins. Most read methods take one of
 * them through a property that clears its conditions and ordering, then add their own filters,
 * render the SQL and check the cache before going to the database. PartTypeFilter, SubTypeFilter
 * and AddAllOption must be set before a collection call, since they shape both the query and the
 * cache key. A successful save flushes the cache so later reads see the change.
 */
using Obsatia.Technics.Exceptions;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using Obsatia.Technics.Catalog.Preferences;
namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// De controller die zorgt voor de data naar de gebruiker toe.
    /// </summary>
    public class ManufacturerController : Controller, IManufacturerController
    {
        /// <summary>
        /// De database verbinding
        /// </summary>
        private IDatabaseConnection m_database;

        /// <summary>
        /// De query builder
        /// </summary>
        private IQueryBuilder m_queryBuilder;

        /// <summary>
        /// Both are built lazily and reused between calls. The plain query joins only the
        /// classification and discipline tables, while the part-type query also joins the part,
        /// subtype and type tables so type and subtype codes can be filtered. On reuse, Joins and
        /// Distinct carry over from the previous call; only Wheres and OrderByFields are reset.
        /// </summary>
        private SqlQuery m_manufacturerQuery = null;
        private SqlQuery m_manufacturerPartTypeQuery = null;
        /// <summary>
        /// Taken from the inherited Cache when constructed. It holds collections, single
        /// manufacturers and bare int ids side by side, told apart by the "ManufacturerCollection:"
        /// or "Manufacturer:" prefix in front of the SQL text.
        /// </summary>
        private Cache m_manufacturerCache;

        /// <summary>
        /// When either filter is non-null, collection calls switch to the part-type query with its
        /// extra joins, even if the filter's Code is empty and no condition on it is added.
        /// </summary>
        private PartType m_partType;
        private SubType m_subType;
        /// <summary>
        /// Read only when a collection is filled. A collection built with it set starts with the
        /// "all" placeholder and is cached under a different key from one built without it.
        /// </summary>
        private bool m_addAllOption = false;

        /// <summary>
        /// De constructor.
        /// </summary>
        public ManufacturerController()
        {
            // The query builder is taken from the same connection that runs the commands, so SQL
            // is always rendered by the builder belonging to the connection that executes it.
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_manufacturerCache = Cache;
        }

        /// <summary>
        /// De constructor.
        /// </summary>
        public ManufacturerController(IDatabaseConnection databaseConnection)
        {
            // A null argument falls back to the default connection, so this constructor never
            // leaves m_database null before QueryBuilder is read.
            if (databaseConnection != null)
            {
                m_database = databaseConnection;
            }
            else
            {
                m_database = DatabaseConnections.DefaultConnection;
            }
            m_queryBuilder = m_database.QueryBuilder;
            m_manufacturerCache = Cache;
        }


        #region properties
        /// <summary>
        /// set PartTypefilter for filtering manufacturers
        /// </summary>
        public PartType PartTypeFilter
        {
            set { this.m_partType = value; }
            get { return m_partType; }
        }
        /// <summary>
        /// set Subtypefilter ofr filtering manufacturers
        /// </summary>
        public SubType SubTypeFilter
        {
            set { this.m_subType = value; }
            get { return m_subType; }
        }
        /// <summary>
        /// Set direct when getManufacturercollection, to add an empty manufacturer at the top of the collection
        /// </summary>
        public bool AddAllOption
        {
            set { this.m_addAllOption = value; }
            get { return m_addAllOption; }
        }
        /// <summary>
        /// ManufacturerQuery
        /// </summary>
        protected SqlQuery ManufacturerQuery
        {
            get
            {
                // The existing object is returned after clearing only its conditions and ordering,
                // so the field list and joins built below are kept. Because Distinct survives from
                // the last caller, every caller sets it explicitly.
                if (m_manufacturerQuery != null)
                {
                    m_manufacturerQuery.Wheres.Clear();
                    m_manufacturerQuery.OrderByFields.Clear();
                    return m_manufacturerQuery;
                }

                if (m_manufacturerQuery == null)
                {
                    // The seven columns selected here are exactly the ones CreateManufacturer
                    // reads by name. A column added there must also be added here and in
                    // ManufacturerPartTypeQuery, or the lookup by name fails and surfaces as a
                    // TechnicsException.
                    m_manufacturerQuery = new SqlQuery(QueryType.Select, "C012_FABRIKANTEN_LEVERANCIERS");
                    m_manufacturerQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_ID"));
                    m_manufacturerQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE"));
                    m_manufacturerQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_OMSCHRIJVING"));
                    m_manufacturerQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_GLN"));
                    m_manufacturerQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_TIJDELIJK"));
                    m_manufacturerQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_IS_USERCONTENT"));
                    m_manufacturerQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_APPENDAGES"));
                    //Join plus discipline
                    m_manufacturerQuery.Joins.Add(new Join(new Field("C134_ASSORTIMENTCLASSIFICATIE", "C012_ID"), new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_ID")));
                    // These two joins link each manufacturer to its assortment classification and
                    // its discipline, which the discipline condition in the collection methods
                    // filters on.
                    m_manufacturerQuery.Joins.Add(new Join(new Field("C105_DISCIPLINES", "C105_ID"), new Field("C134_ASSORTIMENTCLASSIFICATIE", "C105_ID")));
                }
                return m_manufacturerQuery;
            }
        }

        /// <summary>
        /// manufacturerquery
        /// </summary>
        protected SqlQuery ManufacturerPartTypeQuery
        {
            get
            {
                // Same reuse rule as ManufacturerQuery: only Wheres and OrderByFields are cleared.
                // A join a caller adds to this object stays on it unless the field is set back to
                // null.
                if (m_manufacturerPartTypeQuery != null)
                {
                    m_manufacturerPartTypeQuery.Wheres.Clear();
                    m_manufacturerPartTypeQuery.OrderByFields.Clear();
                    return m_manufacturerPartTypeQuery;
                }

                if (m_manufacturerPartTypeQuery == null)
                {
                    m_manufacturerPartTypeQuery = new SqlQuery(QueryType.Select, "C012_FABRIKANTEN_LEVERANCIERS");
                    m_manufacturerPartTypeQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_ID"));
                    m_manufacturerPartTypeQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE"));
                    m_manufacturerPartTypeQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_OMSCHRIJVING"));
                    m_manufacturerPartTypeQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_GLN"));
                    m_manufacturerPartTypeQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_TIJDELIJK"));
                    m_manufacturerPartTypeQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_IS_USERCONTENT"));
                    m_manufacturerPartTypeQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_APPENDAGES"));
                    //Join plus discipline
                    m_manufacturerPartTypeQuery.Joins.Add(new Join(new Field("C134_ASSORTIMENTCLASSIFICATIE", "C012_ID"), new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_ID")));
                    m_manufacturerPartTypeQuery.Joins.Add(new Join(new Field("C105_DISCIPLINES", "C105_ID"), new Field("C134_ASSORTIMENTCLASSIFICATIE", "C105_ID")));
                    //add to retrieve manufacturers per part type and subtype
                    m_manufacturerPartTypeQuery.Joins.Add(new Join(new Field("C010_HULPSTUKKEN", "C012_ID"), new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_ID")));
                    // The chain runs from C010 through C005 and C022 to C003, so the C003_CODE and
                    // C022_CODE conditions added by the collection methods have their tables in
                    // the query.
                    m_manufacturerPartTypeQuery.Joins.Add(new Join(new Field("C005_ONDERDELEN", "C005_ID"), new Field("C010_HULPSTUKKEN", "C005_ID")));
                    m_manufacturerPartTypeQuery.Joins.Add(new Join(new Field("C022_SUBTYPE", "C022_ID"), new Field("C005_ONDERDELEN", "C022_ID")));
                    m_manufacturerPartTypeQuery.Joins.Add(new Join(new Field("C003_TYPE", "C003_ID"), new Field("C022_SUBTYPE", "C003_ID")));
                }
                return m_manufacturerPartTypeQuery;
            }
        }
        /// <summary>
        /// Read all fields.
        /// </summary>
        protected override bool ReadAll
        {
            get
            {
                // Always false; any value assigned is accepted and discarded.
                return false;
            }
            set
            {
            }
        }

        #endregion

        public ManufacturerCollection getManufacturerCollection()
        {
            // Passing null skips the discipline condition, so only the type and subtype filters,
            // if set, restrict the list.
            return getManufacturerCollection(null);
        }

        /// <summary>
        /// Get all manufacturers for specified discipline
        /// </summary>
        public ManufacturerCollection getManufacturerCollection(Discipline discipline)
        {
            ManufacturerCollection manufacturerCollection = null;
            try
            {
                SqlQuery manufacturerQuery = null;
                // The shorter query is used only when neither filter object is set. Any non-null
                // filter, even one with an empty Code, brings in the part and type joins.
                if (PartTypeFilter == null && SubTypeFilter == null)
                {
                    manufacturerQuery = ManufacturerQuery;
                }
                else
                {
                    manufacturerQuery = ManufacturerPartTypeQuery;
                }

                if (discipline != null && !string.IsNullOrEmpty(discipline.Code))
                {
                    Where whereDiscipline = new Where(new Field("C105_DISCIPLINES", "C105_CODE", FieldType.Text, discipline.Code),
                                                        Operator.Equals, true);
                    // A second condition on the same discipline column, using the static text " is
                    // null", is nested inside the equality condition instead of being added to the
                    // query separately, so the query builder renders the two together.
                    whereDiscipline.Wheres.Add(new Where(new Field("C105_DISCIPLINES", "C105_CODE", FieldType.Static, " is null"),
                                                        Operator.Like, false));
                    manufacturerQuery.Wheres.Add(whereDiscipline);
                }
                // A filter whose Code is null or empty adds no condition, though it still selected
                // the extended query above.
                if (PartTypeFilter != null && !string.IsNullOrEmpty(PartTypeFilter.Code))
                {
                    manufacturerQuery.Wheres.Add(new Where(new Field("C003_TYPE", "C003_CODE", FieldType.Text, PartTypeFilter.Code),
                                                        Operator.Equals, true));
                }
                if (SubTypeFilter != null && !string.IsNullOrEmpty(SubTypeFilter.Code))
                {
                    manufacturerQuery.Wheres.Add(new Where(new Field("C022_SUBTYPE", "C022_CODE", FieldType.Text, SubTypeFilter.Code),
                                                        Operator.Equals, true));
                }

                // Set on every call because the reused query object keeps whatever Distinct the
                // last caller left, and the single lookups set it to false. The joins can return a
                // manufacturer once per matching classification or part row, which Distinct
                // collapses.
                manufacturerQuery.Distinct = true;

                // The list is ordered by description, so a combo bound to it shows manufacturers
                // in that order.
                manufacturerQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_OMSCHRIJVING")));

                // The SQL is rendered before the cache lookup because the text is the cache key.
                // With filter values embedded in it, discipline codes "A" and "B" give two
                // different strings and therefore two separate entries.
                string query = m_queryBuilder.RenderSql(manufacturerQuery);

                // The cache key is the rendered SQL plus the "all" option marker, so each mix of
                // discipline, part type and subtype filters gets its own entry, and a change in the
                // filter values always produces a different key.
                if (m_manufacturerCache.Contains("ManufacturerCollection:" + (m_addAllOption ? "All:" : "") + query))
                {
                    manufacturerCollection = (ManufacturerCollection)m_manufacturerCache["ManufacturerCollection:" + (m_addAllOption ? "All:" : "") + query];
                }
                // Reached on a cache miss and also when the cached value is null; only then is the
                // database queried.
                if (manufacturerCollection == null)
                {
                    manufacturerCollection = new ManufacturerCollection();
                    //Create database command.
                    DbCommand databaseCommand = m_database.CreateCommand(query);
                    //Execute the command and get the reader with the records.
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(databaseCommand);
                    databaseCommand.Dispose();
                    // The placeholder is added before any rows are read, so it is always first. It
                    // has Id 0 and an empty Code, which the row loop below never adds, so it is
                    // the only entry with an empty code.
                    if (m_addAllOption)
                    {
                        Manufacturer manufacturerAll = new Manufacturer();
                        manufacturerAll.Id = 0;
                        manufacturerAll.Code = "";
                        manufacturerAll.Description = "<" + Resource.All + ">";
                        manufacturerCollection.Add(manufacturerAll);
                    }
                    //Read all lines.
                    while (dataReader.Read())
                    {
                        Manufacturer manufacturer = CreateManufacturer(dataReader);
                        // Rows whose code is null or empty are dropped from the list.
                        if (manufacturer != null && !string.IsNullOrEmpty(manufacturer.Code))
                        {
                            manufacturerCollection.Add(manufacturer);
                        }
                    }
                    dataReader.Close();
                    if (manufacturerCollection != null && manufacturerCollection.Count > 0)
                    {
                        // Only non-empty results are cached, so an empty lookup hits the database
                        // again on the next call. The cached collection includes the "all" entry
                        // when AddAllOption was set at fill time. Each setting of that option is
                        // stored under its own key.
                        m_manufacturerCache.Set("ManufacturerCollection:" + (m_addAllOption ? "All:" : "") + query, manufacturerCollection,
                                                CacheType.Application);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including reader and cache errors, is rethrown as a
                // TechnicsException carrying the full text of the original exception, so callers
                // deal with a single exception type.
                throw new TechnicsException(ex.ToString());
            }
            return manufacturerCollection;
        }

        /// <summary>
        /// Get all manufacturers for specified discipline, only those manufacturers for wich families are avaiable
        /// </summary>
        public ManufacturerCollection getFamilyManufacturerCollection(Discipline discipline)
        {
            ManufacturerCollection manufacturerCollection = null;
            try
            {
                SqlQuery manufacturerQuery = null;
                // The filter and discipline handling matches getManufacturerCollection step for
                // step. The difference is the family join and condition added below.
                if (PartTypeFilter == null && SubTypeFilter == null)
                {
                    manufacturerQuery = ManufacturerQuery;
                }
                else
                {
                    manufacturerQuery = ManufacturerPartTypeQuery;
                }

                if (discipline != null && !string.IsNullOrEmpty(discipline.Code))
                {
                    Where whereDiscipline = new Where(new Field("C105_DISCIPLINES", "C105_CODE", FieldType.Text, discipline.Code),
                                                        Operator.Equals, true);
                    whereDiscipline.Wheres.Add(new Where(new Field("C105_DISCIPLINES", "C105_CODE", FieldType.Static, " is null"),
                                                        Operator.Like, false));
                    manufacturerQuery.Wheres.Add(whereDiscipline);
                }
                if (PartTypeFilter != null && !string.IsNullOrEmpty(PartTypeFilter.Code))
                {
                    manufacturerQuery.Wheres.Add(new Where(new Field("C003_TYPE", "C003_CODE", FieldType.Text, PartTypeFilter.Code),
                                                        Operator.Equals, true));
                }
                if (SubTypeFilter != null && !string.IsNullOrEmpty(SubTypeFilter.Code))
                {
                    manufacturerQuery.Wheres.Add(new Where(new Field("C022_SUBTYPE", "C022_CODE", FieldType.Text, SubTypeFilter.Code),
                                                        Operator.Equals, true));
                }

                // Both stored query objects are dropped after manufacturerQuery already holds a
                // reference to one of them. The R140 join added next goes onto that detached
                // object, and the next property access builds a fresh query without it. Without
                // this reset the family join would stay on the shared query and restrict every
                // later lookup.
                m_manufacturerQuery = null;
                m_manufacturerPartTypeQuery = null;
                manufacturerQuery.Joins.Add(new Join(new Field("R140_FAMILIES", "C012_ID"), 
                                                     new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_ID")));
                // Keeps only manufacturers with a matching row in R140_FAMILIES, by testing the
                // family id with the static text " is not null".
                manufacturerQuery.Wheres.Add(new Where(new Field("R140_FAMILIES", "R140_ID", FieldType.Static, " is not null"),
                                                        Operator.Like, true));

                manufacturerQuery.Distinct = true;

                manufacturerQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_OMSCHRIJVING")));

                string query = m_queryBuilder.RenderSql(manufacturerQuery);

                // The family join and condition are part of the rendered SQL. This entry therefore
                // never shares a key with the plain collection for the same filters, even though
                // both use the "ManufacturerCollection:" prefix.
                if (m_manufacturerCache.Contains("ManufacturerCollection:" + (m_addAllOption ? "All:" : "") + query))
                {
                    manufacturerCollection = (ManufacturerCollection)m_manufacturerCache["ManufacturerCollection:" + (m_addAllOption ? "All:" : "") + query];
                }
                if (manufacturerCollection == null)
                {
                    manufacturerCollection = new ManufacturerCollection();
                    //Create database command.
                    DbCommand databaseCommand = m_database.CreateCommand(query);
                    //Execute the command and get the reader with the records.
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(databaseCommand);
                    databaseCommand.Dispose();
                    if (m_addAllOption)
                    {
                        Manufacturer manufacturerAll = new Manufacturer();
                        manufacturerAll.Id = 0;
                        manufacturerAll.Code = "";
                        manufacturerAll.Description = "<" + Resource.All + ">";
                        manufacturerCollection.Add(manufacturerAll);
                    }
                    //Read all lines.
                    while (dataReader.Read())
                    {
                        Manufacturer manufacturer = CreateManufacturer(dataReader);
                        if (manufacturer != null && !string.IsNullOrEmpty(manufacturer.Code))
                        {
                            manufacturerCollection.Add(manufacturer);
                        }
                    }
                    dataReader.Close();
                    if (manufacturerCollection != null && manufacturerCollection.Count > 0)
                    {
                        // As in getManufacturerCollection, only non-empty results are stored, and
                        // the stored collection includes the placeholder when AddAllOption was
                        // set.
                        m_manufacturerCache.Set("ManufacturerCollection:" + (m_addAllOption ? "All:" : "") + query, manufacturerCollection,
                                                CacheType.Application);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
            return manufacturerCollection;
        }

        /// <summary>
        /// Looks up one manufacturer by id, or by code when id is 0. It returns null when neither
        /// is given or no row matches.
        /// </summary>
        public Manufacturer getManufacturer(int id, string code)
        {
            Manufacturer manufacturer = null;
            // An id of 0 means "no id", so 0 with an empty code returns null without running a
            // query.
            if (id == 0 && string.IsNullOrEmpty(code))
            {
                return manufacturer;
            }
            try
            {
                SqlQuery manufacturerQuery = ManufacturerQuery;
                // Single lookups turn Distinct off on the shared query object. The collection
                // methods set it back to true on their next call.
                manufacturerQuery.Distinct = false;
                // A non-zero id wins: a call with id 7 and code "X" filters only on C012_ID = 7
                // and ignores the code. The id goes into the SQL as static text from
                // id.ToString().
                if (id != 0)
                {
                    manufacturerQuery.Wheres.Add(new Where(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_ID", FieldType.Static, id.ToString()),
                                                            Operator.Equals, true));
                }
                else
                {
                    manufacturerQuery.Wheres.Add(new Where(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE", FieldType.Text, code),
                                                            Operator.Equals, true));
                }

                string query = m_queryBuilder.RenderSql(manufacturerQuery);
                // Single manufacturers are cached under "Manufacturer:" plus the SQL, so a lookup
                // by id and a lookup by code for the same row become two separate entries.
                if (m_manufacturerCache.Contains("Manufacturer:" + query))
                {
                    manufacturer = (Manufacturer)m_manufacturerCache["Manufacturer:" + query];
                }

                if (manufacturer == null)
                {
                    //Create database command.
                    DbCommand databaseCommand = m_database.CreateCommand(query);
                    //Execute the command and get the reader with the records.
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(databaseCommand);
                    databaseCommand.Dispose();
                    // Only the first returned row is used. Ordering was cleared, so when several
                    // rows match, the database decides which one comes first.
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        manufacturer = CreateManufacturer(dataReader);
                    }
                    dataReader.Close();
                    // A miss is not cached, so a later lookup for the same id or code queries
                    // again and finds a row added in the meantime.
                    if (manufacturer != null)
                    {
                        m_manufacturerCache.Set("Manufacturer:" + query, manufacturer, CacheType.Application);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }

            return manufacturer;
        }

        /// <summary>
        /// Works like getManufacturer but matches the exact description text. A null or empty
        /// description returns null without running a query.
        /// </summary>
        public Manufacturer getManufacturerFromDescription(string description)
        {
            Manufacturer manufacturer = null;
            if (string.IsNullOrEmpty(description))
            {
                return manufacturer;
            }
            try
            {
                SqlQuery manufacturerQuery = ManufacturerQuery;
                // If several manufacturers share this description, the first row read is returned.
                manufacturerQuery.Distinct = false;
                manufacturerQuery.Wheres.Add(new Where(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_OMSCHRIJVING", FieldType.Text, description),
                                                        Operator.Equals, true));
                string query = m_queryBuilder.RenderSql(manufacturerQuery);
                if (m_manufacturerCache.Contains("Manufacturer:" + query))
                {
                    manufacturer = (Manufacturer)m_manufacturerCache["Manufacturer:" + query];
                }

                if (manufacturer == null)
                {
                    //Create database command.
                    DbCommand databaseCommand = m_database.CreateCommand(query);
                    //Execute the command and get the reader with the records.
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(databaseCommand);
                    databaseCommand.Dispose();
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        manufacturer = CreateManufacturer(dataReader);
                    }
                    dataReader.Close();
                    if (manufacturer != null)
                    {
                        m_manufacturerCache.Set("Manufacturer:" + query, manufacturer, CacheType.Application);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
            return manufacturer;
        }

        /// <summary>
        /// Gets the Id of the Manufacturer by the Code
        /// </summary>
        public int GetIdForManufacturer(Manufacturer manufacturer)
        {
            // A null manufacturer, or one without a code, gives 0, the same value returned when no
            // row matches.
            if (manufacturer == null || string.IsNullOrEmpty(manufacturer.Code))
            {
                return 0;
            }
            return GetIdForCode(manufacturer.Code);
        }

        /// <summary>
        /// Gets the Id of the manufacturer by its Code
        /// </summary>
        public int GetIdForCode(string code)
        {
            int id = 0;
            if (string.IsNullOrEmpty(code))
            {
                return id;
            }
            // Built fresh instead of from the shared queries, selecting only C012_ID with no
            // joins. There is no try block here, so database errors reach the caller as thrown
            // rather than as a TechnicsException.
            SqlQuery manufacturerQuery = new SqlQuery(QueryType.Select, "C012_FABRIKANTEN_LEVERANCIERS");
            manufacturerQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_ID"));
            manufacturerQuery.Wheres.Add(new Where(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE", FieldType.Text, code),
                                                    Operator.Equals, true));
            string query = m_queryBuilder.RenderSql(manufacturerQuery);
            // The cached value under this key is a boxed int, which is why it is cast to int
            // rather than to Manufacturer.
            if (m_manufacturerCache.Contains("Manufacturer:" + query))
            {
                id = (int)m_manufacturerCache["Manufacturer:" + query];
            }

            // 0 stands for "not found". A 0 is never stored below, so a 0 here always leads to a
            // database read.
            if (id.Equals(0))
            {
                //Create database command.
                DbCommand databaseCommand = m_database.CreateCommand(query);
                //Execute the command and get the reader with the records.
                DbDataReaderHelper dataReader = m_database.ExecuteReader(databaseCommand);
                databaseCommand.Dispose();
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    id = dataReader.GetInt("C012_ID");
                }
                dataReader.Close();
                // Only real ids are stored, so a code with no row is looked up in the database
                // again on every call.
                if (!id.Equals(0))
                {
                    m_manufacturerCache.Set("Manufacturer:" + query, id, CacheType.Application);
                }
            }
            return id;
        }

        /// <summary>
        /// Create the manufacturer.
        /// </summary>
        private Manufacturer CreateManufacturer(DbDataReaderHelper dataReader)
        {
            // Each of the seven columns is read by name. A missing column, or a value the helper
            // cannot convert, is rethrown as a TechnicsException, so callers never receive a
            // half-filled object.
            Manufacturer component = new Manufacturer();
            try
            {
                component.Id = dataReader.GetInt("C012_ID");
                component.Code = dataReader.GetString("C012_CODE");
                component.Description = dataReader.GetString("C012_OMSCHRIJVING");
                component.GLN = dataReader.GetString("C012_GLN");
                component.Appendages = dataReader.GetBoolean("C012_APPENDAGES");
                component.Temporary = dataReader.GetBoolean("C012_TIJDELIJK");
                component.IsUserItem = dataReader.GetBoolean("C012_IS_USERCONTENT");
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }
            return component;
        }


        public void ManufacturerCollection2Combo(ComboBox cmbBox,
                        ManufacturerCollection manufacturerCollection, string cSelected)
        {
            try
            {
                // BeginUpdate and EndUpdate bracket the member and data source changes. Code is
                // the value member and Description the display member, so SelectedValue yields a
                // manufacturer code, and the "all" placeholder yields an empty code.
                cmbBox.BeginUpdate();
                cmbBox.ValueMember = "Code";
                cmbBox.DisplayMember = "Description";
                cmbBox.DataSource = manufacturerCollection;
                cmbBox.EndUpdate();
                // A selection is made only for a non-empty code that the collection contains. The
                // collection's string indexer finds that manufacturer, and its position in Items
                // becomes SelectedIndex. Any exception from binding or selecting is caught and
                // discarded.
                if (cSelected != null && cSelected.Length > 0 && manufacturerCollection.Contains(cSelected))
                {
                    cmbBox.SelectedIndex = cmbBox.Items.IndexOf(manufacturerCollection[cSelected]);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Save (or update) a manufacturer.
        /// </summary>
        public bool SaveOrUpdateManufacturer(Manufacturer manufacturer)
        {
            bool saved = false;
            int noRows = 0;

            // One transaction covers the single update or insert below. The code allows it to be
            // null, in which case the command runs without a transaction.
            DbTransaction databaseTransaction = m_database.BeginTransaction();

            try
            {
                // The existing row is found by code, since an id of 0 forces the code path in
                // getManufacturer. The Id on the object passed in plays no part in choosing
                // between update and insert.
                Manufacturer currentManufacturer = getManufacturer(0, manufacturer.Code);
                string table = "C012_FABRIKANTEN_LEVERANCIERS";
                SqlQuery componentSqlQuery = null;
                string insertQuery = null;
                DbCommand command = null;
                if (currentManufacturer != null)
                {
                    componentSqlQuery = new SqlQuery(QueryType.Update, table);
                    componentSqlQuery.Fields.Add(new Field(table, "C012_OMSCHRIJVING", FieldType.Text, manufacturer.Description));
                    componentSqlQuery.Fields.Add(new Field(table, "C012_GLN", FieldType.Text, manufacturer.GLN));
                    // C012_TIJDELIJK is written only when the flag differs from the stored value,
                    // while the other columns are always written. The code itself appears only in
                    // the condition and is never changed by an update.
                    if (manufacturer.Temporary != currentManufacturer.Temporary)    //value has been changed
                    {
                        componentSqlQuery.Fields.Add(new Field(table, "C012_TIJDELIJK", FieldType.Boolean, manufacturer.Temporary.ToString()));
                    }
                    componentSqlQuery.Fields.Add(new Field(table, "C012_IS_USERCONTENT", FieldType.Boolean, manufacturer.IsUserItem.ToString()));
                    componentSqlQuery.Fields.Add(new Field(table, "C012_APPENDAGES", FieldType.Boolean, manufacturer.Appendages.ToString()));
                    componentSqlQuery.Wheres.Add(new Where(new Field(table, "C012_CODE", FieldType.Text, manufacturer.Code),
                                                            Operator.Equals, true));
                    insertQuery = m_queryBuilder.RenderSql(componentSqlQuery);

                    command = m_database.CreateCommand(insertQuery);
                    if (databaseTransaction != null)
                    {
                        command.Transaction = databaseTransaction;
                    }
                    noRows = m_database.ExecuteNonQuery(command);
                    // The caller's object takes the stored id, so after an update manufacturer.Id
                    // matches the row even if it was 0 on entry.
                    manufacturer.Id = currentManufacturer.Id;
                }
                else
                {
                    componentSqlQuery = new SqlQuery(QueryType.Insert, table);
                    componentSqlQuery.Fields.Add(new Field(table, "C012_CODE", FieldType.Text, manufacturer.Code));
                    componentSqlQuery.Fields.Add(new Field(table, "C012_OMSCHRIJVING", FieldType.Text, manufacturer.Description));
                    componentSqlQuery.Fields.Add(new Field(table, "C012_GLN", FieldType.Text, manufacturer.GLN));
                    componentSqlQuery.Fields.Add(new Field(table, "C012_TIJDELIJK", FieldType.Boolean, manufacturer.Temporary.ToString()));
                    componentSqlQuery.Fields.Add(new Field(table, "C012_IS_USERCONTENT", FieldType.Boolean, manufacturer.IsUserItem.ToString()));
                    componentSqlQuery.Fields.Add(new Field(table, "C012_APPENDAGES", FieldType.Boolean, manufacturer.Appendages.ToString()));
                    insertQuery = m_queryBuilder.RenderSql(componentSqlQuery);

                    command = m_database.CreateCommand(insertQuery);
                    if (databaseTransaction != null)
                    {
                        command.Transaction = databaseTransaction;
                    }
                    noRows = m_database.ExecuteInsert(command);
                    // The value returned by ExecuteInsert is taken as the new row's id. A return
                    // of 0 leaves manufacturer.Id as it was.
                    if (noRows != 0)
                    {
                        manufacturer.Id = noRows;
                    }
                }

                //all done commit
                if (databaseTransaction != null)
                {
                    databaseTransaction.Commit();
                }
                saved = true;
                // Flushing the cache after the commit drops the cached collections, manufacturers
                // and ids, so the next reads go to the database and include the saved values.
                m_manufacturerCache.Flush();
            }
            catch (Exception ex)
            {
                // Any failure, including one from the lookup or the commit, ends here with saved
                // still false. The exception is not rethrown, so the return value is the caller's
                // only signal, and the finally block disposes the transaction either way.
                string test = ex.ToString();
            }
            finally
            {
                if (databaseTransaction != null)
                {
                    databaseTransaction.Dispose();
                }
            }
            return saved;
        }
    }
}
