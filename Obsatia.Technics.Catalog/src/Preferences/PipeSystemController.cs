/*
 * Reads pipe-system records from the default database connection, builds PipeSystem objects from
 * the rows, and keeps results in the controller's cache so repeated lookups skip the database.
 * Three SQL query objects are built on first use and reused after that. Each getter clears the
 * query's where and order-by lists, and each lookup method then adds its own conditions, renders
 * the SQL and either returns a cached entry or runs the query and turns every row into a
 * PipeSystem through createPipeSystem. The PipeDefinition and NlSfb properties are state kept on
 * the controller that changes what the connection-method and id-based lookups return. A helper
 * also binds a collection to a ComboBox and finds a code by its description.
 */
using System;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Data;
using Database = Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Preferences;
using System.Text;
using Obsatia.Technics.Data.Database;
using System.Windows.Forms;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Data.Cache;
using System.Collections.Generic;

namespace Obsatia.Technics.Catalog.Preferences
{
    /// <summary>
    /// Lookups share the three query fields and the two state properties, so the result of a call
    /// can depend on properties set before it. Take a query from its property right before adding
    /// conditions, because the next property access on that query clears them.
    /// </summary>
    public class PipeSystemController : Controller, IPipeSystemController
    {
        /// <summary>
        /// The connection that every lookup renders SQL against and runs its commands on, taken
        /// once in the constructor.
        /// </summary>
        private readonly IDatabaseConnection m_database;
        private readonly IQueryBuilder m_queryBuilder;
        /// <summary>
        /// Built lazily by the properties below and reused for the lifetime of the controller. Only
        /// the where and order-by lists are reset between uses; fields, joins and the Distinct flag
        /// stay as they were last set.
        /// </summary>
        private SqlQuery m_pipeSystemQuery;
        private SqlQuery m_pipeSystemTableQuery;
        private SqlQuery m_pipeSystemConnectionMethodQuery;
        /// <summary>
        /// The cache inherited from the base controller. Collections are stored under keys starting
        /// with "PipeSystemCollection:" and single systems under keys starting with "PipeSystem:".
        /// </summary>
        private readonly Cache pipeSystemCache;

        private PipeDefinition m_pipeDefinition;
        /// <summary>
        /// Used by the connection-method overload of getPipeSystemCollection: it is passed on as
        /// the pipe-definition filter of the id lookup and is part of that overload's cache key.
        /// Set it before that call.
        /// </summary>
        public PipeDefinition PipeDefinition
        {
            get { return m_pipeDefinition; }
            set { m_pipeDefinition = value; }
        }

        private NlSfb m_nlsfb;
        /// <summary>
        /// When it has a non-empty code, the id-based lookup filters on that NL-SfB code instead of
        /// on a pipe definition. This applies to both the public int[] overload and the
        /// connection-method overload.
        /// </summary>
        public NlSfb NlSfb
        {
            get { return m_nlsfb; }
            set { m_nlsfb = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PipeSystemController"/> class.
        /// </summary>
        public PipeSystemController()
            : base()
        {
            // The query builder and the cache are taken from this connection and from the base
            // controller once, so later changes to the default connection do not reach an existing
            // controller.
            this.m_database = DatabaseConnections.DefaultConnection;
            this.m_queryBuilder = this.m_database.QueryBuilder;
            this.pipeSystemCache = this.Cache;
        }

        /// <summary>
        /// Select on qLeidingMateriaal with every column createPipeSystem reads; the
        /// getPipeSystemCollection overloads that take codes and both getPipeSystem overloads start
        /// from it.
        /// </summary>
        protected SqlQuery PipeSystemQuery
        {
            get
            {
                // On later calls the same object is returned with its conditions and ordering
                // cleared, so each caller starts from the bare field list. A caller that keeps the
                // object across another lookup will see its conditions removed.
                if (m_pipeSystemQuery != null)
                {
                    m_pipeSystemQuery.Wheres.Clear();
                    m_pipeSystemQuery.OrderByFields.Clear();
                    return m_pipeSystemQuery;
                }

                if (m_pipeSystemQuery == null)
                {
                    // The field list must keep every column that createPipeSystem reads by name
                    // (ids, codes, descriptions and the flag and slope columns), or row mapping
                    // fails when the reader is asked for a column that is not in the result.
                    m_pipeSystemQuery = new SqlQuery(QueryType.Select, "qLeidingMateriaal");
                    m_pipeSystemQuery.Fields.Add(new Field("qLeidingMateriaal", "C026_ID"));
                    m_pipeSystemQuery.Fields.Add(new Field("qLeidingMateriaal", "C026_CODE"));
                    m_pipeSystemQuery.Fields.Add(new Field("qLeidingMateriaal", "C026_OMSCHRIJVING"));
                    m_pipeSystemQuery.Fields.Add(new Field("qLeidingMateriaal", "C026_RECHTHOEKIG"));
                    m_pipeSystemQuery.Fields.Add(new Field("qLeidingMateriaal", "C026_FLEXIBELS"));
                    m_pipeSystemQuery.Fields.Add(new Field("qLeidingMateriaal", "C026_AFSCHOT"));
                    m_pipeSystemQuery.Fields.Add(new Field("qLeidingMateriaal", "C026_ALTIJDPIJPBIJ2x45"));
                    m_pipeSystemQuery.Fields.Add(new Field("qLeidingMateriaal", "C026_AFTAKALSAFVOER"));
                    m_pipeSystemQuery.Fields.Add(new Field("qLeidingMateriaal", "C026_HSISKOPPELING"));
                    m_pipeSystemQuery.Fields.Add(new Field("qLeidingMateriaal", "C026_PIPETYPENAME"));
                    m_pipeSystemQuery.Fields.Add(new Field("qLeidingMateriaal", "C026_STOPBIJSK"));
                    m_pipeSystemQuery.Fields.Add(new Field("qLeidingMateriaal", "C038_ID"));
                    m_pipeSystemQuery.Fields.Add(new Field("qLeidingMateriaal", "C038_CODE"));
                    m_pipeSystemQuery.Fields.Add(new Field("qLeidingMateriaal", "C012_ID"));
                    m_pipeSystemQuery.Fields.Add(new Field("qLeidingMateriaal", "C012_CODE"));
                    m_pipeSystemQuery.Fields.Add(new Field("qLeidingMateriaal", "C012_OMSCHRIJVING"));
                }

                return m_pipeSystemQuery;
            }
        }

        /// <summary>
        /// Select on the C026_LEIDINGSYSTEMEN table with the same columns as PipeSystemQuery, so
        /// createPipeSystem can read rows from either query. Only the id-based lookup uses it.
        /// </summary>
        protected SqlQuery PipeSystemTableQuery
        {
            get
            {
                if (m_pipeSystemTableQuery != null)
                {
                    m_pipeSystemTableQuery.Wheres.Clear();
                    m_pipeSystemTableQuery.OrderByFields.Clear();
                    return m_pipeSystemTableQuery;
                }

                if (m_pipeSystemTableQuery == null)
                {
                    m_pipeSystemTableQuery = new SqlQuery(QueryType.Select, "C026_LEIDINGSYSTEMEN");
                    m_pipeSystemTableQuery.Fields.Add(new Field("C026_LEIDINGSYSTEMEN", "C026_ID"));
                    m_pipeSystemTableQuery.Fields.Add(new Field("C026_LEIDINGSYSTEMEN", "C026_CODE"));
                    m_pipeSystemTableQuery.Fields.Add(new Field("C026_LEIDINGSYSTEMEN", "C026_OMSCHRIJVING"));
                    m_pipeSystemTableQuery.Fields.Add(new Field("C026_LEIDINGSYSTEMEN", "C026_RECHTHOEKIG"));
                    m_pipeSystemTableQuery.Fields.Add(new Field("C026_LEIDINGSYSTEMEN", "C026_FLEXIBELS"));
                    m_pipeSystemTableQuery.Fields.Add(new Field("C026_LEIDINGSYSTEMEN", "C026_AFSCHOT"));
                    m_pipeSystemTableQuery.Fields.Add(new Field("C026_LEIDINGSYSTEMEN", "C026_ALTIJDPIJPBIJ2x45"));
                    m_pipeSystemTableQuery.Fields.Add(new Field("C026_LEIDINGSYSTEMEN", "C026_AFTAKALSAFVOER"));
                    m_pipeSystemTableQuery.Fields.Add(new Field("C026_LEIDINGSYSTEMEN", "C026_HSISKOPPELING"));
                    m_pipeSystemTableQuery.Fields.Add(new Field("C026_LEIDINGSYSTEMEN", "C026_STOPBIJSK"));
                    m_pipeSystemTableQuery.Fields.Add(new Field("C026_LEIDINGSYSTEMEN", "C026_PIPETYPENAME"));
                    m_pipeSystemTableQuery.Fields.Add(new Field("C038_LEIDINGDEFINITIES", "C038_ID"));
                    m_pipeSystemTableQuery.Fields.Add(new Field("C038_LEIDINGDEFINITIES", "C038_CODE"));
                    m_pipeSystemTableQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_ID"));
                    m_pipeSystemTableQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE"));
                    m_pipeSystemTableQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_OMSCHRIJVING"));

                    // The joins chain C026 to C037 to C038 to C109 to C024, and C026 to C012. The
                    // C038 join allows the pipe-definition code filter, and the C024 join allows
                    // the NL-SfB code filter that the id lookup adds.
                    m_pipeSystemTableQuery.Joins.Add(new Join(new Field("C037_LEIDINGENPERLEIDINGSYSTEEM", "C026_ID"), new Field("C026_LEIDINGSYSTEMEN", "C026_ID")));
                    m_pipeSystemTableQuery.Joins.Add(new Join(new Field("C038_LEIDINGDEFINITIES", "C038_ID"), new Field("C037_LEIDINGENPERLEIDINGSYSTEEM", "C038_ID")));
                    m_pipeSystemTableQuery.Joins.Add(new Join(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_ID"), new Field("C026_LEIDINGSYSTEMEN", "C012_ID")));
                    m_pipeSystemTableQuery.Joins.Add(new Join(new Field("C109_APPLICATIECODESPERNLSFB", "C109_ID"),new Field("C038_LEIDINGDEFINITIES", "C109_ID")));
                    m_pipeSystemTableQuery.Joins.Add(new Join(new Field("C024_NLSFBCODES", "C024_ID"), new Field("C109_APPLICATIECODESPERNLSFB", "C024_ID")));
                }

                return m_pipeSystemTableQuery;
            }
        }
        /// <summary>
        /// Finds pipe-system ids reachable from parts (C005) through their connection methods
        /// (C007, via C008) and through C039 rules tied to a node kind (C040). It selects only
        /// C039's C026_ID column.
        /// </summary>
        protected SqlQuery PipeSystemIDsForConnectionMethodQuery
        {
            get
            {
                if (m_pipeSystemConnectionMethodQuery != null)
                {
                    m_pipeSystemConnectionMethodQuery.Wheres.Clear();
                    m_pipeSystemConnectionMethodQuery.OrderByFields.Clear();
                    return m_pipeSystemConnectionMethodQuery;
                }

                if (m_pipeSystemConnectionMethodQuery == null)
                {
                    // Same reuse pattern as the other query properties: built once, then handed
                    // out with where and order-by lists cleared.
                    m_pipeSystemConnectionMethodQuery = new SqlQuery(QueryType.Select, "C005_ONDERDELEN");
                    m_pipeSystemConnectionMethodQuery.Joins.Add(new Join(new Field("C008_AANSLUITINGENPERONDERDELEN", "C005_ID"), new Field("C005_ONDERDELEN", "C005_ID")));
                    m_pipeSystemConnectionMethodQuery.Joins.Add(new Join(new Field("C007_AANSLUITINGSMETHODES", "C007_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C007_ID")));
                    m_pipeSystemConnectionMethodQuery.Joins.Add(new Join(new Field("C039_UITVOERINGSREGELS", "C004_ID"), new Field("C005_ONDERDELEN", "C004_ID")));
                    m_pipeSystemConnectionMethodQuery.Joins.Add(new Join(new Field("C040_KNOOPPUNTSOORTEN", "C040_ID"), new Field("C039_UITVOERINGSREGELS", "C040_ID")));
                    m_pipeSystemConnectionMethodQuery.Fields.Add(new Field("C039_UITVOERINGSREGELS", "C026_ID"));
                }

                return m_pipeSystemConnectionMethodQuery;
            }
        }


        #region IController Members

        /// <summary>
        /// Always reports false, and any value assigned to it is discarded.
        /// </summary>
        protected override bool ReadAll
        {
            get { return false; }
            set { }
        }

	    #endregion

	    #region IPipeSystemController Members

        /// <summary>
        /// Gets the pipe system collection.
        /// </summary>
        /// <param name="pipeDefinition">The pipe definition.</param>
        /// <returns></returns>
        public PipeSystemCollection getPipeSystemCollection(PipeDefinition pipeDefinition, bool checkForRevit = false)
        {
            // Stays null when no pipe definition or no code is given; that null is what callers
            // get back in that case.
            PipeSystemCollection pipeSystemCollection = null;

            if (pipeDefinition == null || String.IsNullOrEmpty(pipeDefinition.Code))
            {
                return pipeSystemCollection;
            }

            try
            {
                SqlQuery sqlQuery = this.PipeSystemQuery;
                sqlQuery.Distinct = true;

                // Matches on the pipe-definition code; with checkForRevit set, a second condition
                // keeps only rows whose C026_VOORREVIT value equals "1".
                sqlQuery.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C038_CODE", FieldType.System, pipeDefinition.Code), Operator.Equal, true));

                if (checkForRevit)
                {
                    sqlQuery.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C026_VOORREVIT", FieldType.String, "1"), Operator.Equal, true));
                }

                // Ordering by description decides which row is kept when several rows share a
                // pipe-system code, because only the first row per code is added below.
                sqlQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("qLeidingMateriaal", "C026_OMSCHRIJVING")));

                string sql = this.m_queryBuilder.RenderSql(sqlQuery);

                // The key is built from the pipe-definition code and the Revit flag, not from the
                // SQL. For code "A1" with checkForRevit set the key is
                // "PipeSystemCollection:pipeDefinitionCode=A1:revit", and without the flag it is
                // the same text without ":revit". A cache hit returns the stored collection
                // itself, so changes made to it by a caller are seen by later callers.
                string cacheKey = "PipeSystemCollection:pipeDefinitionCode=" + pipeDefinition.Code + (checkForRevit ? ":revit" : "");
                if (this.pipeSystemCache.Contains(cacheKey))
                {
                    pipeSystemCollection = (PipeSystemCollection)this.pipeSystemCache[cacheKey];
                    return pipeSystemCollection;
                }

                pipeSystemCollection = new PipeSystemCollection();
                System.Data.Common.DbCommand cmd = this.m_database.CreateCommand(sql);
                Database.DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
                cmd.Dispose();
                // Joins and the distinct select can still return several rows for one pipe-system
                // code; the Contains check keeps only the first one met in description order.
                while (dataReader.Read())
                {
                    PipeSystem pipeSystem = this.createPipeSystem(dataReader);
                    // Replaces the parent that createPipeSystem loaded with the caller's own
                    // PipeDefinition object, and that object stays in the cached collection.
                    pipeSystem.Parent = pipeDefinition;
                    if (!pipeSystemCollection.Contains(pipeSystem.Code))
                    {
                        pipeSystemCollection.Add(pipeSystem);
                    }
                }
                dataReader.Close();
                
                // Empty collections are cached as well, so a definition with no pipe systems is
                // not queried again while the entry lasts.
                this.pipeSystemCache.Set(cacheKey, pipeSystemCollection, CacheType.Medium);
            }
            catch (Exception ex)
            {
                // Errors in this overload produce no message. If reading fails partway, the
                // collection built so far is returned and is not cached, because the cache write
                // comes after the loop.
                ex.ToString();
            }

            return pipeSystemCollection;
        }

        /// <summary>
        /// Gets the pipe system collection for material.
        /// </summary>
        /// <param name="materialCode">The material code.</param>
        /// <returns></returns>
        public PipeSystemCollection getPipeSystemCollectionForMaterial(string materialCode)
        {
            PipeSystemCollection pipeSystemCollection = null;

            // A null or empty material code returns null without touching the database.
            if (String.IsNullOrEmpty(materialCode))
            {
                return pipeSystemCollection;
            }

            try
            {
                SqlQuery sqlQuery = this.PipeSystemQuery;
                sqlQuery.Distinct = true;
                // Filters on C034_CODE; this overload has no Revit option and does not set the
                // parent of the returned systems, which keep the one createPipeSystem loaded.
                sqlQuery.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C034_CODE", FieldType.System, materialCode), Operator.Equal, true));
                sqlQuery.Distinct = true;
                sqlQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("qLeidingMateriaal", "C026_OMSCHRIJVING")));

                string sql = this.m_queryBuilder.RenderSql(sqlQuery);

                // Keyed by material code alone; for "M7" the key is
                // "PipeSystemCollection:materialCode=M7". Empty results are cached too.
                string cacheKey = "PipeSystemCollection:materialCode=" + materialCode;
                if (this.pipeSystemCache.Contains(cacheKey))
                {
                    pipeSystemCollection = (PipeSystemCollection)this.pipeSystemCache[cacheKey];
                    return pipeSystemCollection;
                }

                pipeSystemCollection = new PipeSystemCollection();
                System.Data.Common.DbCommand cmd = this.m_database.CreateCommand(sql);
                Database.DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
                cmd.Dispose();
                while (dataReader.Read())
                {
                    PipeSystem pipeSystem = this.createPipeSystem(dataReader);
                    if (!pipeSystemCollection.Contains(pipeSystem.Code))
                    {
                        pipeSystemCollection.Add(pipeSystem);
                    }
                }
                dataReader.Close();
                this.pipeSystemCache.Set(cacheKey, pipeSystemCollection, CacheType.Medium);
            }
            catch (Exception ex)
            {
                // The error is shown in a message box unless the connection string contains
                // "=tcp:", in which case it is dropped and the current value of
                // pipeSystemCollection is returned.
                if (!this.m_database.DatabaseConnection.ConnectionString.Contains("=tcp:"))
                {
                    MessageBox.Show(ex.ToString());
                }
            }

            return pipeSystemCollection;
        }

        /// <summary>
        /// Gets the pipe system collection.
        /// </summary>
        /// <param name="disciplineCode">The discipline code.</param>
        /// <returns></returns>
        public PipeSystemCollection getPipeSystemCollection(string disciplineCode, bool checkForRevit = false)
        {
            PipeSystemCollection pipeSystemCollection = null;
            try
            {
                SqlQuery sqlQuery = this.PipeSystemQuery;
                sqlQuery.Distinct = true;

                // An empty or null discipline code adds no discipline condition, so the query
                // returns every pipe system in qLeidingMateriaal, or only the Revit ones when
                // checkForRevit is set. That result is cached under the key with an empty code,
                // "PipeSystemCollection:disciplineCode=".
                if (!String.IsNullOrEmpty(disciplineCode))
                {
                    sqlQuery.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C105_CODE", FieldType.System, disciplineCode), Operator.Equal, true));
                }

                if (checkForRevit)
                {
                    sqlQuery.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C026_VOORREVIT", FieldType.String, "1"), Operator.Equal, true));
                }

                sqlQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("qLeidingMateriaal", "C026_OMSCHRIJVING")));
                
                sqlQuery.Distinct = true;
                string sql = this.m_queryBuilder.RenderSql(sqlQuery);

                // This key has its own prefix, so it stays apart from the entries of the pipe
                // definition overload even when a discipline code equals a pipe definition
                // code.
                string cacheKey = "PipeSystemCollection:disciplineCode=" + disciplineCode + (checkForRevit ? ":revit" : "");
                if (this.pipeSystemCache.Contains(cacheKey))
                {
                    pipeSystemCollection = (PipeSystemCollection)this.pipeSystemCache[cacheKey];
                    return pipeSystemCollection;
                }

                pipeSystemCollection = new PipeSystemCollection();
                System.Data.Common.DbCommand cmd = this.m_database.CreateCommand(sql);
                Database.DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
                cmd.Dispose();
                while (dataReader.Read())
                {
                    PipeSystem pipeSystem = this.createPipeSystem(dataReader);
                    if (!pipeSystemCollection.Contains(pipeSystem.Code))
                    {
                        pipeSystemCollection.Add(pipeSystem);
                    }
                }
                dataReader.Close();
                this.pipeSystemCache.Set(cacheKey, pipeSystemCollection, CacheType.Medium);
            }
            catch (Exception ex)
            {
                ex.ToString();
                // Errors stay silent when checkForRevit is set, as well as when the connection
                // string contains "=tcp:"; otherwise they are shown in a message box.
                if (!checkForRevit && !this.m_database.DatabaseConnection.ConnectionString.Contains("=tcp:"))
                {
                    MessageBox.Show(ex.ToString());
                }
            }
            return pipeSystemCollection;
        }

        /// <summary>
        /// Gets the pipe system collection.
        /// </summary>
        /// <param name="nlSFBCode">The nl SFB code.</param>
        /// <param name="fabrikantCode">The fabrikant code.</param>
        /// <returns></returns>
        public PipeSystemCollection getPipeSystemCollection(string nlSFBCode, string fabrikantCode)
        {
            PipeSystemCollection pipeSystemCollection = null;

            // At least one of the two codes must be non-empty; when both are empty, null is
            // returned without a query.
            if (string.IsNullOrEmpty(nlSFBCode) && string.IsNullOrEmpty(fabrikantCode))
            {
                return pipeSystemCollection;
            }

            try
            {

                SqlQuery sqlQuery = PipeSystemQuery;
                sqlQuery.Distinct = true;

                if (!String.IsNullOrEmpty(nlSFBCode))
                {
                    // Each non-empty code adds its own condition, so giving both codes narrows the
                    // result to systems matching both.
                    sqlQuery.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C024_NLSFB", FieldType.System, nlSFBCode), Operator.Equal, true));
                }
                if (!String.IsNullOrEmpty(fabrikantCode))
                {
                    sqlQuery.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C012_CODE", FieldType.System, fabrikantCode), Operator.Equal, true));
                }

                sqlQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("qLeidingMateriaal", "C026_OMSCHRIJVING")));
                
                string sql = this.m_queryBuilder.RenderSql(sqlQuery);

                // Unlike the code-keyed overloads, the key here is the rendered SQL, so the same
                // two codes always map to the same entry as long as the query builder renders the
                // same text.
                if (this.pipeSystemCache.Contains("PipeSystemCollection:" + sql))
                {
                    pipeSystemCollection = (PipeSystemCollection)this.pipeSystemCache["PipeSystemCollection:" + sql];
                }

                if (pipeSystemCollection == null)
                {
                    pipeSystemCollection = new PipeSystemCollection();
                    System.Data.Common.DbCommand cmd = this.m_database.CreateCommand(sql);
                    Database.DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();
                    while (dataReader.Read())
                    {
                        PipeSystem pipeSystem = this.createPipeSystem(dataReader);
                        if (!pipeSystemCollection.Contains(pipeSystem.Code))
                        {
                            pipeSystemCollection.Add(pipeSystem);
                        }
                    }
                    dataReader.Close();
                    // Only non-empty collections are cached, so a code pair with no matches
                    // queries the database again on every call.
                    if (pipeSystemCollection != null && pipeSystemCollection.Count > 0)
                    {
                        this.pipeSystemCache.Set("PipeSystemCollection:" + sql, pipeSystemCollection, CacheType.Medium);
                    }
                }
            }
            catch (Exception ex)
            {
                if (!this.m_database.DatabaseConnection.ConnectionString.Contains("=tcp:"))
                {
                    MessageBox.Show(ex.ToString());
                }
            }

            return pipeSystemCollection;
        }

        /// <summary>
        /// Gets the pipe system collection.
        /// </summary>
        /// <param name="connectionMethod">The connection method.</param>
        /// <param name="partType">Type of the part.</param>
        /// <returns></returns>
        public PipeSystemCollection getPipeSystemCollection(ConnectionMethod connectionMethod, PartType partType)
        {
            PipeSystemCollection pipeSystemCollection = null;

            if (connectionMethod == null || String.IsNullOrEmpty(connectionMethod.Code))
            {
                return pipeSystemCollection;
            }

            // A null part type falls back to PartType.Elbow, so callers that pass no part type get
            // results for elbows.
            if (partType == null)
            {
                partType = PartType.Elbow;
            }

            try
            {

                SqlQuery sqlQuery = PipeSystemIDsForConnectionMethodQuery;
                sqlQuery.Distinct = true;


                // The node-kind code comes from the part type and the connection-method code from
                // the connection method; both must match on the same part row.
                sqlQuery.Wheres.Add(new Where(new Field("C040_KNOOPPUNTSOORTEN", "C040_CODE", FieldType.System, partType.Code), Operator.Equal, true));
                sqlQuery.Wheres.Add(new Where(new Field("C007_AANSLUITINGSMETHODES", "C007_CODE", FieldType.System, connectionMethod.Code), Operator.Equal, true));
                // This condition and the id list in the private overload both pass a ready-made
                // SQL tail as the field value together with Operator.In.
                sqlQuery.Wheres.Add(new Where(new Field("C039_UITVOERINGSREGELS", "C026_ID", FieldType.String, " is not null"), Operator.In, true));

                string sql = this.m_queryBuilder.RenderSql(sqlQuery);
                // The key adds the controller's PipeDefinition and NlSfb codes to the SQL, because
                // the second query depends on them. With no definition and no NL-SfB set, the key
                // ends in ":pipeDefinitionCode=:nlsfb=".
                string cacheKey = "PipeSystemCollection:" + sql
                    + ":pipeDefinitionCode=" + (this.m_pipeDefinition != null ? this.m_pipeDefinition.Code : "")
                    + ":nlsfb=" + (this.m_nlsfb != null ? this.m_nlsfb.Code : "");

                if (this.pipeSystemCache.Contains(cacheKey))
                {
                    pipeSystemCollection = (PipeSystemCollection)this.pipeSystemCache[cacheKey];
                }
                if (pipeSystemCollection == null)
                {
                    pipeSystemCollection = new PipeSystemCollection();
                    System.Data.Common.DbCommand cmd = this.m_database.CreateCommand(sql);
                    Database.DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();
                    List<int> idList = new List<int>();
                    while (dataReader.Read())
                    {
                        // Zero ids are skipped. Duplicate ids are kept in the list and end up
                        // repeated in the in-list of the second query.
                        int id = dataReader.GetInt("C026_ID");
                        if (!id.Equals(0))
                        {
                            idList.Add(id);
                        }
                    }
                    dataReader.Close();

                    if (idList.Count > 0)
                    {
                        // The id lookup uses the PipeDefinition property set on this controller,
                        // and NlSfb when that is set. The same connection method and part type can
                        // therefore give different results depending on that state. The cache key
                        // combines the id query's SQL with that state.
                        pipeSystemCollection = this.getPipeSystemCollection(idList.ToArray(), this.m_pipeDefinition);
                    }
                    // When no ids were found, the empty collection created above is cached under
                    // this key, so the id query is not run again for the same inputs and state.
                    if (pipeSystemCollection != null)
                    {
                        this.pipeSystemCache.Set(cacheKey, pipeSystemCollection, CacheType.Medium);
                    }
                }
            }
            catch (Exception ex)
            {
                if (!this.m_database.DatabaseConnection.ConnectionString.Contains("=tcp:"))
                {
                    MessageBox.Show(ex.ToString());
                }
            }
            return pipeSystemCollection;
        }

        /// <summary>
        /// Gets the pipe system collection.
        /// </summary>
        /// <param name="ids">The id's.</param>
        /// <returns></returns>
        public PipeSystemCollection getPipeSystemCollection(int[] ids)
        {
            // Uses no pipe-definition filter, but the NlSfb property still applies when it has a
            // code.
            return getPipeSystemCollection(ids, null);
        }

        /// <summary>
        /// Gets the pipe system collection.
        /// </summary>
        /// <param name="pipeSystemIds">The pipe system ids.</param>
        /// <returns></returns>
        private PipeSystemCollection getPipeSystemCollection(int[] pipeSystemIds, PipeDefinition pipeDefinition)
        {
            // Private overload that does the second step of the connection-method lookup; it also
            // serves the public int[] overload.
            PipeSystemCollection pipeSystemCollection = null;

            // A null or empty id array returns null without a query.
            if (pipeSystemIds == null || pipeSystemIds.Length == 0)
            {
                return pipeSystemCollection;
            }

            try
            {
                SqlQuery sqlQuery = PipeSystemTableQuery;
                sqlQuery.Distinct = true;

                StringBuilder sbWhere = new StringBuilder();
                sbWhere.Append(" in (");

                // Builds the in-list text from the ids in their given order; for ids {12, 7, 30}
                // the value becomes " in (12,7,30)". Because the SQL is the cache key, the same
                // ids in another order get a separate entry.
                bool needComma = false;
                for (int i = 0; i < pipeSystemIds.Length; i++)
                {
                    if (needComma)
                    {
                        sbWhere.Append(",");
                    }
                    sbWhere.Append(pipeSystemIds[i].ToString());
                    needComma = true;
                }
                sbWhere.Append(")");

                sqlQuery.Wheres.Add(new Where(new Field("C026_LEIDINGSYSTEMEN", "C026_ID", FieldType.String, sbWhere.ToString()), Operator.In, true));
                // Only one extra filter is applied: a non-empty NlSfb code wins, and the
                // pipe-definition code is used only when no NL-SfB code is set.
                if (this.m_nlsfb != null && !String.IsNullOrEmpty(this.m_nlsfb.Code))
                {
                    sqlQuery.Wheres.Add(new Where(new Field("C024_NLSFBCODES", "C024_CODE", FieldType.System, this.m_nlsfb.Code), Operator.Equal, true));
                }
                else if (pipeDefinition != null && !string.IsNullOrEmpty(pipeDefinition.Code))
                {
                    sqlQuery.Wheres.Add(new Where(new Field("C038_LEIDINGDEFINITIES", "C038_CODE", FieldType.System, pipeDefinition.Code), Operator.Equal, true));

                }

                sqlQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("C026_LEIDINGSYSTEMEN", "C026_OMSCHRIJVING")));

                string sql = this.m_queryBuilder.RenderSql(sqlQuery);

                // Keyed by the full rendered SQL, which contains the id list and the chosen
                // filter.
                if (this.pipeSystemCache.Contains("PipeSystemCollection:" + sql))
                {
                    pipeSystemCollection = (PipeSystemCollection)this.pipeSystemCache["PipeSystemCollection:" + sql];
                }

                if (pipeSystemCollection == null)
                {
                    pipeSystemCollection = new PipeSystemCollection();
                    System.Data.Common.DbCommand cmd = this.m_database.CreateCommand(sql);
                    Database.DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();
                    while (dataReader.Read())
                    {
                        PipeSystem pipeSystem = this.createPipeSystem(dataReader);
                        if (!pipeSystemCollection.Contains(pipeSystem.Code))
                        {
                            pipeSystemCollection.Add(pipeSystem);
                        }
                    }
                    dataReader.Close();
                    // As in the code-pair overload, empty results are not cached, so an id set
                    // with no matches is queried again on each call.
                    if (pipeSystemCollection != null && pipeSystemCollection.Count > 0)
                    {
                        this.pipeSystemCache.Set("PipeSystemCollection:" + sql, pipeSystemCollection, CacheType.Medium);
                    }
                }
            }
            catch (Exception ex)
            {
                if (!this.m_database.DatabaseConnection.ConnectionString.Contains("=tcp:"))
                {
                    MessageBox.Show(ex.ToString());
                }
            }

            return pipeSystemCollection;
        }

        /// <summary>
        /// Maps the current reader row to a new PipeSystem. It expects every column it reads to be
        /// in the select list, which both PipeSystemQuery and PipeSystemTableQuery provide.
        /// </summary>
        private PipeSystem createPipeSystem(DbDataReaderHelper dataReader)
        {
            PipeSystem pipeSystem = new PipeSystem();
            pipeSystem.Id = dataReader.GetInt("C026_ID");
            pipeSystem.Code = dataReader.GetValue("C026_CODE").ToString();
            pipeSystem.Description = dataReader.GetValue("C026_OMSCHRIJVING").ToString();
            pipeSystem.RevitPipeTypeName = dataReader.GetValue("C026_PIPETYPENAME").ToString();
            pipeSystem.StopBijSprinklerKop = dataReader.GetBoolean("C026_STOPBIJSK");
            pipeSystem.HulpstukIsKoppeling = dataReader.GetBoolean("C026_HSISKOPPELING");
            pipeSystem.Rectangular = dataReader.GetBoolean("C026_RECHTHOEKIG");

            // A new ManufacturerController and PipeDefinitionController are created for every row,
            // and the manufacturer and parent come from their lookups by the row's id and code.
            ManufacturerController manufacturers = new ManufacturerController();
            pipeSystem.Manufacturer = manufacturers.getManufacturer(dataReader.GetInt("C012_ID"), dataReader.GetString("C012_CODE"));

            PipeDefinitionController pipeDefinitions = new PipeDefinitionController();
            pipeSystem.Parent = pipeDefinitions.getPipeDefinition(dataReader.GetInt("C038_ID"), dataReader.GetString("C038_CODE"), false);
            pipeSystem.HasFlexible = dataReader.GetBoolean("C026_FLEXIBELS");
            // The slope column stores a divider, not the slope itself. A value of 100 gives 1 /
            // 100.0 = 0.01, while 0 gives a slope of 0 and avoids dividing by zero.
            int slopeDivider = dataReader.GetInt("C026_AFSCHOT");

            if (slopeDivider == 0)
            {
                pipeSystem.Slope = 0;
            }
            else
            {
                pipeSystem.Slope = 1 / (double)slopeDivider;
            }

            pipeSystem.AlwaysAddPipeToTwo45 = dataReader.GetBoolean("C026_ALTIJDPIJPBIJ2x45");
            pipeSystem.BranchAsSewer = dataReader.GetBoolean("C026_AFTAKALSAFVOER");

            return pipeSystem;
        }

        /// <summary>
        /// Gets the pipe system.
        /// </summary>
        /// <param name="discipline">The discipline.</param>
        /// <param name="pipe">The pipe.</param>
        /// <param name="pipeSystemCode">The pipe system code.</param>
        /// <returns></returns>
        public PipeSystem getPipeSystem(Discipline discipline, PipeDefinition pipe, string pipeSystemCode)
        {
            // Returns the first matching pipe system, or null when nothing matches, no condition
            // could be set, or an error occurs.
            PipeSystem pipeSystem = null;


            try
            {


                SqlQuery sqlQuery = this.PipeSystemQuery;
                sqlQuery.Distinct = true;

                if (discipline != null && !String.IsNullOrEmpty(discipline.Code))
                {
                    if (pipe != null)
                    {
                        // Sets the discipline as the parent of the caller's PipeDefinition object
                        // before any query runs, including when the result then comes from the
                        // cache.
                        pipe.Parent = discipline;
                    }
                    sqlQuery.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C105_CODE", FieldType.System, discipline.Code), Operator.Equal, true));
                }
                if (pipe != null && !String.IsNullOrEmpty(pipe.Code))
                {
                    sqlQuery.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C038_CODE", FieldType.System, pipe.Code), Operator.Equal, true));
                }
                if (!string.IsNullOrEmpty(pipeSystemCode))
                {
                    sqlQuery.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C026_CODE", FieldType.System, pipeSystemCode), Operator.Equal, true));
                }
                // All three inputs are optional, but at least one must add a condition; with none,
                // null is returned rather than an arbitrary first row.
                if (sqlQuery.Wheres.Count == 0)
                {
                    //conditions are not set in the correct way
                    return pipeSystem;
                }
                string sql = this.m_queryBuilder.RenderSql(sqlQuery);

                // Keys are "PipeSystem:" plus the SQL and are shared with the id-and-code
                // overload, so identical SQL from either method uses the same entry. A cached
                // system keeps the parent set by the call that stored it.
                if (this.pipeSystemCache.Contains("PipeSystem:" + sql))
                {
                    pipeSystem = (PipeSystem)this.pipeSystemCache["PipeSystem:" + sql];
                }

                if (pipeSystem == null)
                {
                    System.Data.Common.DbCommand cmd = this.m_database.CreateCommand(sql);
                    Database.DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();
                    // Only the first row is read, and this query sets no ordering, so when several
                    // rows match, the database's row order decides which one is returned.
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        pipeSystem = this.createPipeSystem(dataReader);
                        if (pipe != null && !String.IsNullOrEmpty(pipe.Code))
                        {
                            // When the caller's definition has no description, a full definition
                            // is loaded by its id and code and used instead.
                            if (String.IsNullOrEmpty(pipe.Description))
                            {
                                if (!(pipe.Id == 0 && String.IsNullOrEmpty(pipe.Code)))
                                {
                                    PipeDefinitionController pipeDefinitions = new PipeDefinitionController();
                                    pipe = pipeDefinitions.getPipeDefinition(pipe.Id, pipe.Code, false);
                                }
                            }

                            // The caller's definition, or the one just loaded, replaces the parent
                            // that createPipeSystem set from the row.
                            pipeSystem.Parent = pipe;
                        }
                    }
                    dataReader.Close();
                    if (pipeSystem != null)
                    {
                        this.pipeSystemCache.Set("PipeSystem:" + sql, pipeSystem, CacheType.Medium);
                    }
                }

                
            }
            catch (Exception ex)
            {
                if (!this.m_database.DatabaseConnection.ConnectionString.Contains("=tcp:"))
                {
                    MessageBox.Show(ex.ToString());
                }
            }

            return pipeSystem;
        }


        /// <summary>
        /// Gets the pipe system.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public PipeSystem getPipeSystem(int id, string code)
        {
            // Returns null without a query when the id is zero and the code is empty.
            PipeSystem pipeSystem = null;

            if (id == 0 && String.IsNullOrEmpty(code))
            {
                return pipeSystem;
            }

            try
            {
                SqlQuery sqlQuery = this.PipeSystemQuery;
                sqlQuery.Distinct = true;

                // A non-zero id takes priority and the code is ignored; the code is used only when
                // the id is zero.
                if (id != 0)
                {
                    sqlQuery.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C026_ID", FieldType.String, id.ToString()), Operator.Equal, true));
                }
                else if (!String.IsNullOrEmpty(code))
                {
                    sqlQuery.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C026_CODE", FieldType.System, code), Operator.Equal, true));
                }
                if (sqlQuery.Wheres.Count == 0)
                {
                    //conditions are not set in the correct way
                    return pipeSystem;
                }
                string sql = this.m_queryBuilder.RenderSql(sqlQuery);


                // Shares the "PipeSystem:" key space with the other getPipeSystem overload; a call
                // by code alone renders the same SQL as that overload called with only a
                // pipe-system code, so both read the same entry.
                if (this.pipeSystemCache.Contains("PipeSystem:" + sql))
                {
                    pipeSystem = (PipeSystem)this.pipeSystemCache["PipeSystem:" + sql];
                }
                if (pipeSystem == null)
                {
                    System.Data.Common.DbCommand cmd = this.m_database.CreateCommand(sql);
                    Database.DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        // The first row alone is mapped, and the parent comes from the row's own
                        // pipe-definition id and code.
                        pipeSystem = this.createPipeSystem(dataReader);
                    }
                    dataReader.Close();
                    if (pipeSystem != null)
                    {
                        this.pipeSystemCache.Set("PipeSystem:" + sql, pipeSystem, CacheType.Medium);
                    }
                }
            }
            catch (Exception ex)
            {
                if (!this.m_database.DatabaseConnection.ConnectionString.Contains("=tcp:"))
                {
                    MessageBox.Show(ex.ToString());
                }
            }

            return pipeSystem;
        }

        /// <summary>
        /// Fills the combo box with the pipe system collection.
        /// </summary>
        /// <param name="cmbBox">The CMB box.</param>
        /// <param name="pipeSystemCollection">The pipe system collection.</param>
        /// <param name="cSelected">The c selected.</param>
        public void PipeSystemCollection2Combo(ComboBox cmbBox, PipeSystemCollection pipeSystemCollection, string cSelected)
        {
            try
            {
                // Items are bound by their Code property for the value and shown by their
                // Description property.
                cmbBox.ValueMember = "Code";
                cmbBox.DataSource = pipeSystemCollection;
                cmbBox.DisplayMember = "Description";

                // does the combobox have a selected item ?
                if (cSelected != null && cSelected.Length > 0)
                {
                    // The collection is looked up by code; when the code is found, the matching
                    // item's position in the combo box becomes the selection. When it is missing,
                    // the first item is selected if there is one. With no code given, no selection
                    // is set here.
                    if (pipeSystemCollection.Contains(cSelected))
                    {
                        cmbBox.SelectedIndex = cmbBox.Items.IndexOf(pipeSystemCollection[cSelected]);
                    }
                    // or is there at least one from kind
                    else if (pipeSystemCollection.Count > 0)
                    {
                        cmbBox.SelectedIndex = 0;
                    }
                }


            }
            catch
            {
            }

        }

        public string GetCodeFromDescription(PipeSystemCollection pipeSystemCollection,string description)
        {
            // Returns an empty string when the description is null or no system matches; when
            // several systems share the description, the code of the last match wins.
            string test = ""
            ;
            if (description != null)
            {
                // A null collection with a non-null description throws a NullReferenceException
                // here, since this method has no catch.
                foreach(PipeSystem pipeSystem in pipeSystemCollection)
                {
                    if(pipeSystem.Description == description)
                    {
                        test = pipeSystem.Code;
                    }
                }
            }
            return test;

        }
	    #endregion


    }
}
