/*
 * Reads NlSfb codes and their links to disciplines, vakgebieden and application codes from the
 * default database connection. Each lookup fetches one of two reused SqlQuery objects, adds its
 * filters and ordering, and renders it to SQL. That SQL, behind a prefix naming the result kind,
 * is the key into the inherited cache, and results are stored there as EndlessCache entries so
 * repeated calls with the same filters skip the database. The Create* helpers map the selected
 * columns of the current reader row into objects. Because every lookup clears and refills the same
 * query instance, calls on one controller must not overlap.
 */
using System;
using System.Data.Common;

using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Data.Cache;

using Obsatia.Technics.Catalog;
using Obsatia.Technics.Exceptions;


namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Summary description for NlSfbController.
    /// </summary>
    public class NlSfbController : Controller, INlSfbController
    {
        #region Members

        /// <summary>
        /// Connection used for every command and reader; taken once from
        /// DatabaseConnections.DefaultConnection.
        /// </summary>
        private IDatabaseConnection m_database;
        /// <summary>
        /// Holds single NlSfb objects, lists and pairings under keys of a prefix plus rendered SQL,
        /// or plus the code pair in the string GetNlSfbByApplication.
        /// </summary>
        private Data.Cache.Cache m_nlSfbCache;
        /// <summary>
        /// Renders SqlQuery objects to SQL text; that text is both what runs and part of the cache
        /// key.
        /// </summary>
        private IQueryBuilder m_queryBuilder;

        #endregion

        #region Constructors
		
        /// <summary>
        /// The connection must be assigned first, because the query builder is read from it.
        /// </summary>
        public NlSfbController()
        {
            // Get the default database connection.
            this.m_database = DatabaseConnections.DefaultConnection;
            // Get the query builder from the database object.
            this.m_queryBuilder = m_database.QueryBuilder;
            // The cache comes from the Controller base class; this field only shortens access to
            // it.
            this.m_nlSfbCache = this.Cache;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Always reports false, and the setter discards any value.
        /// </summary>
        protected override bool ReadAll
        {
            get { return false; }
            set { }
        }

        #endregion

        #region Queries

        /// <summary>
        /// Null until first read of NlSfbQuery, and set back to null by each family lookup.
        /// </summary>
        private SqlQuery m_nlSfbQuery;

        protected SqlQuery NlSfbQuery
        {
            get
            {
                // The same SqlQuery instance is reused by the lookups until a family lookup takes
                // it for its extra join and Distinct, after which a fresh one is built. Each read clears its
                // filters and ordering, so callers must add their own filters after fetching it,
                // never before.
                if (m_nlSfbQuery != null) {
                    m_nlSfbQuery.Wheres.Clear();
                    m_nlSfbQuery.OrderByFields.Clear();
                    return m_nlSfbQuery;
                }

                if (m_nlSfbQuery == null) {
                    // Rooted at C024_NLSFBCODES and joined through C105_DISCIPLINES to
                    // C106_VAKGEBIEDEN, so each row carries every column CreateNlSfb,
                    // CreateDiscipline and CreateVakgebied read.
                    m_nlSfbQuery = new SqlQuery(QueryType.Select, "C024_NLSFBCODES");

                    #region SELECT [Fields]
                    // We need all fields from the table

                    m_nlSfbQuery.Fields.Add(new Field("C024_NLSFBCODES", "C024_ID")); 
                    m_nlSfbQuery.Fields.Add(new Field("C024_NLSFBCODES", "C024_CODE"));
                    m_nlSfbQuery.Fields.Add(new Field("C024_NLSFBCODES", "C024_OMSCHRIJVING"));
                    m_nlSfbQuery.Fields.Add(new Field("C024_NLSFBCODES", "C024_NLSFB"));		
                    m_nlSfbQuery.Fields.Add(new Field("C024_NLSFBCODES", "C105_ID"));		
                   
                    m_nlSfbQuery.Fields.Add(new Field("C105_DISCIPLINES", "C105_CODE"));
                    m_nlSfbQuery.Fields.Add(new Field("C105_DISCIPLINES", "C105_OMSCHRIJVING"));
                    m_nlSfbQuery.Fields.Add(new Field("C105_DISCIPLINES", "C105_NLSFB"));
                    m_nlSfbQuery.Fields.Add(new Field("C105_DISCIPLINES", "C106_ID"));

                    m_nlSfbQuery.Fields.Add(new Field("C106_VAKGEBIEDEN", "C106_CODE"));
                    m_nlSfbQuery.Fields.Add(new Field("C106_VAKGEBIEDEN", "C106_OMSCHRIJVING"));
                    #endregion

                    #region JOINS

                    // Relation to Discipline table
                    m_nlSfbQuery.Joins.Add(
                        new Join(new Field("C105_DISCIPLINES", "C105_ID"),
                        new Field("C024_NLSFBCODES", "C105_ID")));

                    // Relation to VakGebied table
                    m_nlSfbQuery.Joins.Add(
                        new Join(new Field("C106_VAKGEBIEDEN", "C106_ID"),
                        new Field("C105_DISCIPLINES", "C106_ID")));

                    #endregion
                }
                return m_nlSfbQuery;
            }
        }

        #endregion

        #region public

        /// <summary>
        /// Filters on C024_ID when id is non-zero and on C024_CODE only when id is 0; for example
        /// getNlSfb(5, "X") ignores "X" and matches C024_ID = 5. Returns null only when id is 0 and
        /// code is null or empty.
        /// </summary>
        public NlSfb getNlSfb(int id, string code) {
            NlSfb nlsfb = null;

            if (id == 0 && string.IsNullOrEmpty(code))
                return nlsfb;

            try {
                SqlQuery query = this.NlSfbQuery;
                string sql;

                Field f;
                if (id != 0) {
                    f = new Field("C024_NLSFBCODES", "C024_ID", FieldType.Numeric, id.ToString());
                }
                else {
                    f = new Field("C024_NLSFBCODES", "C024_CODE", FieldType.Text, code);
                }

                // Added after reading NlSfbQuery, whose getter clears Wheres, so this is the only
                // filter.
                query.Wheres.Add(new Where(f, Operator.Equal, true));
                sql = this.m_queryBuilder.RenderSql(query);

                // The "NlSfb:" prefix keeps single-code entries apart from list entries built from
                // similar SQL.
                if (m_nlSfbCache.Contains("NlSfb:" + sql))
                    nlsfb = (NlSfb)m_nlSfbCache["NlSfb:" + sql];

                if (nlsfb == null) {

                    // When no row matches, this blank NlSfb is what gets returned and cached, so
                    // later calls with the same filter get the blank object without querying
                    // again.
                    nlsfb = new NlSfb();

                    DbCommand cmd = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(cmd);

                    cmd.Dispose();

                    if (dataReader.HasRows) {
                        // Only the first matching row is used, even if the filter matches several.
                        dataReader.Read();
                        nlsfb = CreateNlSfb(dataReader);
                    }

                    dataReader.Close();

                    if (nlsfb != null)
                        m_nlSfbCache.Set("NlSfb:" + sql, nlsfb, CacheType.EndlessCache);

                }
            }
            catch (Exception E) {
                throw new TechnicsException(E.ToString());
            }
            return nlsfb;
        }

        /// <summary>
        /// Same flow as getNlSfb, but matches the C024_NLSFB column; the different column gives
        /// different SQL, so the two never share a cache entry.
        /// </summary>
        public NlSfb getNlSfbByCodeValue(string nlSfbCode) {
            NlSfb n = null;

            // Null or empty input returns null without touching the database or cache.
            if (string.IsNullOrEmpty(nlSfbCode))
                return n;

            try {
                SqlQuery query = this.NlSfbQuery;
                string sql;

                Field f = new Field("C024_NLSFBCODES", "C024_NLSFB", FieldType.Text, nlSfbCode);
                query.Wheres.Add(new Where(f, Operator.Equal, true));
                sql = this.m_queryBuilder.RenderSql(query);

                if (m_nlSfbCache.Contains("NlSfb:" + sql))
                    n = (NlSfb)m_nlSfbCache["NlSfb:" + sql];

                if (n == null) {

                    // As in getNlSfb, a lookup without a match returns and caches this blank
                    // NlSfb.
                    n = new NlSfb();

                    DbCommand cmd = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(cmd);

                    cmd.Dispose();

                    if (dataReader.HasRows) {
                        dataReader.Read();
                        n = CreateNlSfb(dataReader);
                    }

                    dataReader.Close();

                    if (n != null)
                        m_nlSfbCache.Set("NlSfb:" + sql, n, CacheType.EndlessCache);
                }
            }
            catch (Exception E) {
                throw new TechnicsException(E.ToString());
            }
            return n;
        }


        /// <summary>
        /// Returns null for a null discipline. Filters on the discipline Id when non-zero, else on
        /// its Code; when Id is 0 and Code is empty there is no filter and every NlSfb row comes
        /// back.
        /// </summary>
        public NlsfbByApplicationCollection GetNlSfbCollection(Catalog.Preferences.Discipline discipline) {
            NlsfbByApplicationCollection NlsfbByApplicationCollection = null;

            try {

                // Read before the null check, so its filters are cleared even when the method
                // returns early.
                SqlQuery query = this.NlSfbQuery;
                string sql;

                Field f = null;
                if (discipline == null)
                    return NlsfbByApplicationCollection;

                if (discipline.Id != 0) {
                    f = new Field("C105_DISCIPLINES", "C105_ID", FieldType.Numeric, discipline.Id.ToString());
                }
                else if (!string.IsNullOrEmpty(discipline.Code)) {
                    f = new Field("C105_DISCIPLINES", "C105_CODE", FieldType.Text, discipline.Code);
                }

                if (f != null)
                    query.Wheres.Add(new Where(f, Operator.Equal, true));

                // Ordered on the C024_NLSFB column.
                query.OrderByFields.Add(new OrderByField(true, 0, new Field("C024_NLSFBCODES", "C024_NLSFB")));

                sql = this.m_queryBuilder.RenderSql(query);

                // List results use the "NlSfbCollection:" prefix, shared with the family lookups,
                // whose SQL differs by the extra join and Distinct.
                if (m_nlSfbCache.Contains("NlSfbCollection:" + sql))
                    NlsfbByApplicationCollection = (NlsfbByApplicationCollection)m_nlSfbCache["NlSfbCollection:" + sql];

                if (NlsfbByApplicationCollection == null) {

                    NlsfbByApplicationCollection = new NlsfbByApplicationCollection();

                    DbCommand cmd = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(cmd);

                    cmd.Dispose();

                    while (dataReader.Read()) {
                        // One entry per row; the collection is keyed on Id, so a repeated C024_ID
                        // would make Add throw, and that ends in the TechnicsException below.
                        NlSfbByApplication nlSfbByApplication = new NlSfbByApplication();
                        nlSfbByApplication.VakGebied = CreateVakgebied(dataReader);
                        nlSfbByApplication.Discipline = CreateDiscipline(dataReader);
                        nlSfbByApplication.Nlsfb = CreateNlSfb(dataReader);
                        // Id is the NlSfb id here, not a pairing row id as in
                        // CreateNlSfbByApplication.
                        nlSfbByApplication.Id = nlSfbByApplication.Nlsfb.Id;
                        NlsfbByApplicationCollection.Add(nlSfbByApplication);
                    }

                    dataReader.Close();

                    // Empty results aren't cached, so a filter with no matches queries the
                    // database on every call.
                    if (NlsfbByApplicationCollection != null && NlsfbByApplicationCollection.Count > 0)
                        m_nlSfbCache.Set("NlSfbCollection:" + sql, NlsfbByApplicationCollection, CacheType.EndlessCache);

                }
            }
            catch (Exception E) {
                throw new TechnicsException(E.ToString());
            }
            return NlsfbByApplicationCollection;
        }

        /// <summary>
        /// Unlike the discipline overload, a null vakgebied or empty Code returns all rows instead
        /// of null; only C106_CODE is ever used as a filter.
        /// </summary>
        public NlsfbByApplicationCollection GetNlSfbCollection(VakGebied vakgebied)
        {
            NlsfbByApplicationCollection NlsfbByApplicationCollection = null;

            try {

                SqlQuery query = this.NlSfbQuery;
                string sql;

                if (vakgebied != null && !string.IsNullOrEmpty(vakgebied.Code)) {
                    Field f = new Field("C106_VAKGEBIEDEN", "C106_CODE", FieldType.Text, vakgebied.Code);
                    query.Wheres.Add(new Where(f, Operator.Equal, true));
                }
                // Same ordering and caching as the discipline overload.
                query.OrderByFields.Add(new OrderByField(true, 0, new Field("C024_NLSFBCODES", "C024_NLSFB")));

                sql = m_queryBuilder.RenderSql(query);

                if (m_nlSfbCache.Contains("NlSfbCollection:" + sql))
                    NlsfbByApplicationCollection = (NlsfbByApplicationCollection)m_nlSfbCache["NlSfbCollection:" + sql];

                if (NlsfbByApplicationCollection == null)
                {

                    NlsfbByApplicationCollection = new NlsfbByApplicationCollection();

                    DbCommand cmd = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(cmd);

                    cmd.Dispose();

                    while (dataReader.Read()) {
                        NlSfbByApplication nlSfbByApplication = new NlSfbByApplication();
                        nlSfbByApplication.VakGebied = CreateVakgebied(dataReader);
                        nlSfbByApplication.Discipline = CreateDiscipline(dataReader);
                        nlSfbByApplication.Nlsfb = CreateNlSfb(dataReader);
                        nlSfbByApplication.Id = nlSfbByApplication.Nlsfb.Id;
                        NlsfbByApplicationCollection.Add(nlSfbByApplication);
                    }

                    dataReader.Close();

                    if (NlsfbByApplicationCollection != null && NlsfbByApplicationCollection.Count > 0)
                        m_nlSfbCache.Set("NlSfbCollection:" + sql, NlsfbByApplicationCollection, CacheType.EndlessCache);

                }
            }
            catch (Exception E) {
                throw new TechnicsException(E.ToString());
            }
            return NlsfbByApplicationCollection;
        }

        /// <summary>
        /// Lists only NlSfb codes with at least one R140_FAMILIES row, sorted by description, as an
        /// NlSfbCollection without discipline or vakgebied data.
        /// </summary>
        public NlSfbCollection GetFamilyNlSfbCollection(Catalog.Preferences.Discipline discipline)
        {
            NlSfbCollection NlsfbByApplicationCollection = null;

            try
            {

                SqlQuery query = this.NlSfbQuery;
                // Done right after the fetch, so the join and Distinct added below stay on this
                // detached instance only; the next NlSfbQuery read builds a fresh query.
                m_nlSfbQuery = null;
                string sql;

                Field f = null;
                // Returns null for a null discipline; Id 0 with an empty Code applies no
                // discipline filter.
                if (discipline == null)
                    return NlsfbByApplicationCollection;

                if (discipline.Id != 0)
                {
                    f = new Field("C105_DISCIPLINES", "C105_ID", FieldType.Numeric, discipline.Id.ToString());
                }
                else if (!string.IsNullOrEmpty(discipline.Code))
                {
                    f = new Field("C105_DISCIPLINES", "C105_CODE", FieldType.Text, discipline.Code);
                }

                if (f != null)
                    query.Wheres.Add(new Where(f, Operator.Equal, true));

                // Only show all families in the combobox.
                query.Joins.Add(new Join(new Field("R140_FAMILIES", "C024_ID"), new Field("C024_NLSFBCODES", "C024_ID")));
                // As with the id list in GetNlSfbByApplication, the field value carries the
                // comparison text itself, here " is not null", used with Operator.In.
                query.Wheres.Add(new Where(new Field("R140_FAMILIES", "R140_ID", FieldType.Numeric, " is not null"), Operator.In, true));

                // The join gives one row per family row, so Distinct collapses repeats of the same
                // NlSfb columns.
                query.Distinct = true;

                query.OrderByFields.Add(new OrderByField(true, 0, new Field("C024_NLSFBCODES", "C024_OMSCHRIJVING")));

                sql = this.m_queryBuilder.RenderSql(query);

                if (m_nlSfbCache.Contains("NlSfbCollection:" + sql))
                    NlsfbByApplicationCollection = (NlSfbCollection)m_nlSfbCache["NlSfbCollection:" + sql];

                if (NlsfbByApplicationCollection == null)
                {

                    NlsfbByApplicationCollection = new NlSfbCollection();

                    DbCommand cmd = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(cmd);

                    cmd.Dispose();

                    // A row is skipped when Contains already reports its NlSfbCode, so two C024
                    // rows with the same NlSfb value give one entry, the first in description
                    // order.
                    while (dataReader.Read()) {
                        NlSfb nlSfb = CreateNlSfb(dataReader);
                        if (!NlsfbByApplicationCollection.Contains(nlSfb.NlSfbCode))
                            NlsfbByApplicationCollection.Add(nlSfb);
                    }

                    dataReader.Close();

                    // Empty results aren't cached, matching the other list lookups.
                    if (NlsfbByApplicationCollection != null && NlsfbByApplicationCollection.Count > 0)
                        m_nlSfbCache.Set("NlSfbCollection:" + sql, NlsfbByApplicationCollection, CacheType.EndlessCache);

                }
            }
            catch (Exception E)
            {
                throw new TechnicsException(E.ToString());
            }
            return NlsfbByApplicationCollection;
        }

        /// <summary>
        /// Same as the discipline overload, but a null vakgebied or empty Code means no filter
        /// instead of a null result.
        /// </summary>
        public NlSfbCollection GetFamilyNlSfbCollection(VakGebied vakgebied)
        {
            NlSfbCollection NlsfbByApplicationCollection = null;

            try
            {

                SqlQuery query = this.NlSfbQuery;
                // Detaches the shared query for the same reason as in the discipline overload.
                m_nlSfbQuery = null;
                string sql;

                if (vakgebied != null && !string.IsNullOrEmpty(vakgebied.Code))
                {
                    Field f = new Field("C106_VAKGEBIEDEN", "C106_CODE", FieldType.Text, vakgebied.Code);
                    query.Wheres.Add(new Where(f, Operator.Equal, true));
                }

                // Ordering may be added before the join; both are collected on the query and only
                // take effect when it is rendered.
                query.OrderByFields.Add(new OrderByField(true, 0, new Field("C024_NLSFBCODES", "C024_OMSCHRIJVING")));

                // Only show all families in the combobox.
                query.Joins.Add(new Join(new Field("R140_FAMILIES", "C024_ID"), new Field("C024_NLSFBCODES", "C024_ID")));
                query.Wheres.Add(new Where(new Field("R140_FAMILIES", "R140_ID", FieldType.Numeric, " is not null"), Operator.In, true));

                query.Distinct = true;

                sql = m_queryBuilder.RenderSql(query);

                if (m_nlSfbCache.Contains("NlSfbCollection:" + sql))
                    NlsfbByApplicationCollection = (NlSfbCollection)m_nlSfbCache["NlSfbCollection:" + sql];

                if (NlsfbByApplicationCollection == null)
                {

                    NlsfbByApplicationCollection = new NlSfbCollection();

                    DbCommand cmd = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(cmd);

                    cmd.Dispose();

                    // Same NlSfbCode dedup as the discipline overload.
                    while (dataReader.Read()) {
                        NlSfb nlSfb = CreateNlSfb(dataReader);
                        if (!NlsfbByApplicationCollection.Contains(nlSfb.NlSfbCode))
                            NlsfbByApplicationCollection.Add(nlSfb);
                    }

                    dataReader.Close();

                    if (NlsfbByApplicationCollection != null && NlsfbByApplicationCollection.Count > 0)
                        m_nlSfbCache.Set("NlSfbCollection:" + sql, NlsfbByApplicationCollection, CacheType.EndlessCache);

                }
            }
            catch (Exception E)
            {
                throw new TechnicsException(E.ToString());
            }
            return NlsfbByApplicationCollection;
        }

        /// <summary>
        /// Reads the four C024 columns of the current row. An exception while reading is caught and
        /// discarded, so the object comes back with whatever was set before the failure; the method
        /// never returns null.
        /// </summary>
        private NlSfb CreateNlSfb(DbDataReaderHelper dataReader)
        {
            NlSfb nlSfb = new NlSfb();
            try
            {
                nlSfb.Id = dataReader.GetInt("C024_ID");
                nlSfb.Code = dataReader.GetString("C024_CODE");
                nlSfb.Description = dataReader.GetString("C024_OMSCHRIJVING");
                nlSfb.NlSfbCode = dataReader.GetString("C024_NLSFB");
            }
            catch (Exception e) {
                e.ToString();
            }
            return nlSfb;
        }
		
        #region Querring specific NLSFBCODE & application codes
        /// <summary>
        /// gets the SQLQuery with all tables and fields which should be selected in its select
        /// </summary>
        private SqlQuery m_nlSfbByApplicationQuery;

        /// <summary>
        /// Same reuse rule as NlSfbQuery: each read clears filters and ordering, so filters go on
        /// afterwards. Nothing resets this field, so the instance lives as long as the controller.
        /// </summary>
        protected SqlQuery NlSfbByApplicationQuery
        {
            get
            {
                if (m_nlSfbByApplicationQuery != null) {
                    m_nlSfbByApplicationQuery.Wheres.Clear();
                    m_nlSfbByApplicationQuery.OrderByFields.Clear();
                    return m_nlSfbByApplicationQuery;
                }

                if (m_nlSfbByApplicationQuery == null) {
                    // Rooted at C109_APPLICATIECODESPERNLSFB, so each row is one pairing of an
                    // NlSfb code with an application code, joined to its discipline and vakgebied,
                    // and selecting every column CreateNlSfbByApplication reads.
                    m_nlSfbByApplicationQuery = new SqlQuery(QueryType.Select, "C109_APPLICATIECODESPERNLSFB");

                    #region SELECT [Fields]
                    // We need all fields from the table
                    m_nlSfbByApplicationQuery.Fields.Add(new Field("C109_APPLICATIECODESPERNLSFB", "C109_ID"));

                    m_nlSfbByApplicationQuery.Fields.Add(new Field("C024_NLSFBCODES", "C024_ID"));
                    m_nlSfbByApplicationQuery.Fields.Add(new Field("C024_NLSFBCODES", "C024_CODE"));
                    m_nlSfbByApplicationQuery.Fields.Add(new Field("C024_NLSFBCODES", "C024_OMSCHRIJVING"));
                    m_nlSfbByApplicationQuery.Fields.Add(new Field("C024_NLSFBCODES", "C024_NLSFB"));

                    m_nlSfbByApplicationQuery.Fields.Add(new Field("C105_DISCIPLINES", "C105_CODE"));
                    m_nlSfbByApplicationQuery.Fields.Add(new Field("C105_DISCIPLINES", "C105_OMSCHRIJVING"));
                    
                    m_nlSfbByApplicationQuery.Fields.Add(new Field("C106_VAKGEBIEDEN", "C106_CODE"));
                    m_nlSfbByApplicationQuery.Fields.Add(new Field("C106_VAKGEBIEDEN", "C106_OMSCHRIJVING"));
                    
                    m_nlSfbByApplicationQuery.Fields.Add(new Field("C107_APPLICATIECODES", "C107_CODE"));
                    m_nlSfbByApplicationQuery.Fields.Add(new Field("C107_APPLICATIECODES", "C107_OMSCHRIJVING"));


                    #endregion

                    #region JOINS
                    m_nlSfbByApplicationQuery.Joins.Add(
                        new Join(new Field("C024_NLSFBCODES", "C024_ID"),
                        new Field("C109_APPLICATIECODESPERNLSFB", "C024_ID")));
                    // Relation to Discipline table
                    m_nlSfbByApplicationQuery.Joins.Add(
                        new Join(new Field("C105_DISCIPLINES", "C105_ID"),
                        new Field("C024_NLSFBCODES", "C105_ID")));

                    // Relation to VakGebied table
                    m_nlSfbByApplicationQuery.Joins.Add(
                        new Join(new Field("C106_VAKGEBIEDEN", "C106_ID"),
                        new Field("C105_DISCIPLINES", "C106_ID")));

                    // Relation to Application table
                    m_nlSfbByApplicationQuery.Joins.Add(
                        new Join(new Field("C107_APPLICATIECODES", "C107_ID"),
                        new Field("C109_APPLICATIECODESPERNLSFB", "C107_ID")));

                    #endregion
                }
                return m_nlSfbByApplicationQuery;
            }
        }
        #endregion
        /// <summary>
        /// Gets NlsfbByApplicaton based on Id's of their respective NlSfb/Application codes
        /// </summary>
        /// <param name="id">either NlSfb, application code, or both respective id's</param>
        /// <returns>collection of NlSfb - application combinations</returns>
        public NlsfbByApplicationCollection GetNlSfbByApplication(int[] id)
        {
            // Starts as an empty collection, so this method returns an empty collection rather
            // than null when nothing matches.
            NlsfbByApplicationCollection NlsfbByApplicationCollection = new NlsfbByApplicationCollection();

            try
            {

                SqlQuery query = this.NlSfbByApplicationQuery;
                string sql;

                // A null or empty array applies no filter and returns every pairing.
                if (id != null && id.Length !=0 )
                {
                    // Builds the IN list text; for ids {3, 7, 9}, first is false on the first pass
                    // so no comma goes in, giving " in (3,7,9)".
                    string ids = " in (";
                    bool first = false;
                    for (int idx = 0; idx < id.Length; idx++)
                    {
                        if (first)
                            ids += ",";
                        ids += id[idx].ToString();
                        first = true;
                    }
                    ids += ")";

                    // The whole list text is the field value, filtered on the C109_ID pairing row
                    // id.
                    Field f = new Field("C109_APPLICATIECODESPERNLSFB", "C109_ID", FieldType.Numeric, ids);
                    
                    query.Wheres.Add(new Where(f, Operator.In, true));
                }

                sql = this.m_queryBuilder.RenderSql(query);
                // The key includes the rendered SQL, so the same ids in another order give a
                // separate entry.
                string cacheName = "NlSfbByApplication:" + sql;

                if (m_nlSfbCache.Contains(cacheName))
                    NlsfbByApplicationCollection = (NlsfbByApplicationCollection)m_nlSfbCache[cacheName];

                else
                {


                    DbCommand cmd = m_database.CreateCommand(sql);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(cmd);

                    cmd.Dispose();

                    while (dataReader.Read()) {
                        NlsfbByApplicationCollection.Add(CreateNlSfbByApplication(dataReader));
                    }

                    dataReader.Close();

                    // Empty results aren't cached.
                    if (NlsfbByApplicationCollection != null && NlsfbByApplicationCollection.Count > 0)
                        m_nlSfbCache.Set(cacheName, NlsfbByApplicationCollection, CacheType.EndlessCache);
                }
            }
            catch (Exception E)
            {
                throw new TechnicsException(E.ToString());
            }
            return NlsfbByApplicationCollection;
        }

        /// <summary>
        /// The cache key comes from the two codes, not the SQL, and is checked before any query is
        /// built; for ("A", null) the key is "NlSfbByApplication:A;" and only C024_CODE is
        /// filtered.
        /// </summary>
        public NlSfbByApplication GetNlSfbByApplication(string nlsfbCode, string applicationCode) {
            try {
                string cacheName = "NlSfbByApplication:" + nlsfbCode + ";" + applicationCode;
                NlSfbByApplication nlSfbByApplication = null;

                if (m_nlSfbCache.Contains(cacheName)) {
                    nlSfbByApplication = (NlSfbByApplication)m_nlSfbCache[cacheName];
                    return nlSfbByApplication;
                }

                SqlQuery query = this.NlSfbByApplicationQuery;
                // A null code adds no filter on that side, so one null argument matches on the
                // other code alone.
                if (nlsfbCode != null) {
                    Field f = new Field("C024_NLSFBCODES", "C024_CODE", FieldType.Text, nlsfbCode);
                    query.Wheres.Add(new Where(f, Operator.Equal, true));
                }
                if (applicationCode != null) {
                    Field f = new Field("C107_APPLICATIECODES", "C107_CODE", FieldType.Text, applicationCode);
                    query.Wheres.Add(new Where(f, Operator.Equal, true));
                }

                string sql = this.m_queryBuilder.RenderSql(query);

                DbCommand cmd = m_database.CreateCommand(sql);
                DbDataReaderHelper dataReader = m_database.ExecuteReader(cmd);

                cmd.Dispose();

                // Only the first matching row is used; with none, the result stays null.
                if (dataReader.Read() == true) {
                    nlSfbByApplication = CreateNlSfbByApplication(dataReader);
                }

                dataReader.Close();

                // Set is called even when no row matched, with a null value.
                m_nlSfbCache.Set(cacheName, nlSfbByApplication, CacheType.EndlessCache);

                return nlSfbByApplication;
            }
            catch (Exception e) {
                throw new TechnicsException(e.ToString());
            }
        }

        /// <summary>
        /// Helper to create nlSfbByApplication for sql Readers
        /// </summary>
        /// <param name="dataReader">datareader to pull from</param>
        /// <returns>NlSfbByApplication</returns>
        private NlSfbByApplication CreateNlSfbByApplication(DbDataReaderHelper dataReader)
        {
            // Maps the current reader row to a pairing, with Id taken from the C109_ID pairing row
            // id.
            NlSfbByApplication nlSfbByApplication = new NlSfbByApplication();
            nlSfbByApplication.Id = dataReader.GetInt("C109_ID");
            nlSfbByApplication.Nlsfb = CreateNlSfb(dataReader);
            nlSfbByApplication.Discipline = CreateDiscipline(dataReader);
            nlSfbByApplication.VakGebied = CreateVakgebied(dataReader);
            nlSfbByApplication.ApplicationCode = CreateApplicationCode(dataReader);

            return nlSfbByApplication;
        }

        /// <summary>
        /// Only Code and Description are read; Id isn't set here.
        /// </summary>
        Catalog.Preferences.Discipline CreateDiscipline(DbDataReaderHelper dataReader) {
            Catalog.Preferences.Discipline discipline = new Preferences.Discipline();
            discipline.Code = dataReader.GetString("C105_CODE");
            discipline.Description = dataReader.GetString("C105_OMSCHRIJVING");
            return discipline;
        }

        /// <summary>
        /// Only Code and Description are read from the C106 columns.
        /// </summary>
        VakGebied CreateVakgebied(DbDataReaderHelper dataReader) {
            VakGebied vakGebied = new VakGebied();
            vakGebied.Code = dataReader.GetString("C106_CODE");
            vakGebied.Description = dataReader.GetString("C106_OMSCHRIJVING");
            return vakGebied;
        }
        /// <summary>
        /// Only Code and Description are read from the C107 columns.
        /// </summary>
        Catalog.Preferences.ApplicationCode CreateApplicationCode(DbDataReaderHelper dataReader) {
            Catalog.Preferences.ApplicationCode applcationCode = new Preferences.ApplicationCode();
            applcationCode.Code = dataReader.GetString("C107_CODE");
            applcationCode.Description = dataReader.GetString("C107_OMSCHRIJVING");
            return applcationCode;
        }
        #endregion

        #region discipline helper extension

        /// <summary>
        /// Binds the collection with Code as value and Description as display text, then selects
        /// the entry that nlSfbCollection's string lookup returns for cSelected, by finding its
        /// index in Items. An empty or absent cSelected leaves the default selection. Any
        /// exception, including from a null box or collection, is caught and dropped.
        /// </summary>
        public void NlSfbCollection2Combo(System.Windows.Forms.ComboBox cmbBox, NlSfbCollection nlSfbCollection, string cSelected)
        {
            try
            {
                cmbBox.ValueMember = "Code";
                cmbBox.DisplayMember = "Description";
                cmbBox.DataSource = nlSfbCollection;
                if (cSelected != null && cSelected.Length > 0 && nlSfbCollection.Contains(cSelected))
                    cmbBox.SelectedIndex = cmbBox.Items.IndexOf(nlSfbCollection[cSelected]);
            }
            catch
            {
            }
        }

        #endregion
    }
}
