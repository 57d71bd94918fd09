/*
 * Reads, filters, caches, saves and deletes rows of the R140_FAMILIES table through the default
 * database connection and that connection's query builder. Every read starts from the shared
 * FamilyQuery select, which joins the family table to the host type, category, C012, C022, C003,
 * C105, C106 and C024 tables. The read adds where clauses and renders the query to SQL. The
 * rendered SQL text, prefixed with "FamilyCollection:", is the cache key, so a repeated identical
 * filter is answered from the cache without touching the database. Result rows become RvtFamily
 * objects through CatalogDatabaseSource.CreateFamily. SaveOrUpdateFamily and DeleteFamily write
 * inside a transaction and flush the whole cache after a successful write, so later reads query
 * the database again.
 */
namespace Obsatia.Technics.Catalog
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Linq;
    using System.Windows.Forms;
    using Obsatia.Technics.Catalog.Preferences;
    using Obsatia.Technics.Data;
    using Obsatia.Technics.Data.Cache;
    using Obsatia.Technics.Data.Database;
    using Obsatia.Technics.Data.Database.Query;
    using Obsatia.Technics.Exceptions;
    using Obsatia.Technics.Plix;

    using Operator = Obsatia.Technics.Data.Database.Query.Operator;
    #endregion Using

    /// <summary>
    /// RvtFamilycontroller
    /// </summary>
    public class RvtFamilyController : Controller, IRvtFamilyController
    {
        #region Fields

        /// <summary>
        /// database object
        /// </summary>
        private IDatabaseConnection m_database;

        /// <summary>
        /// cach object
        /// </summary>
        private Cache m_familyCache;

        /// <summary>
        /// querybuilder
        /// </summary>
        private IQueryBuilder m_queryBuilder;
        
        /// <summary> The family query. </summary>
        private SqlQuery m_familyQuery = null;

        /// <summary> The outer transaction, if any. </summary>
        private DbTransaction m_dbta;
        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the RvtFamilyController class
        /// </summary>
        public RvtFamilyController()
        {
            // The query builder is taken from the same connection that later runs the commands, so
            // the rendered SQL and its executor belong together. m_familyCache refers to the Cache
            // of the Controller base class.
            this.m_database = DatabaseConnections.DefaultConnection;
            this.m_queryBuilder = this.m_database.QueryBuilder;
            this.m_familyCache = base.Cache;
        }

        /// <summary>
        /// Use this constructor to run SaveOrUpdateFamily inside a caller's transaction. That
        /// method then neither commits, rolls back nor disposes the transaction; the caller owns
        /// it. DeleteFamily ignores m_dbta and always opens its own transaction.
        /// </summary>
        public RvtFamilyController(DbTransaction dbTransaction)
        {
            this.m_database = DatabaseConnections.DefaultConnection;
            this.m_queryBuilder = this.m_database.QueryBuilder;
            this.m_familyCache = base.Cache;
            m_dbta = dbTransaction;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether ReadAll
        /// </summary>
        protected override bool ReadAll
        {
            // The override always reports false, and its setter discards any value assigned to it.
            get { return false; }
            set { }
        }
        
        /// <summary>
        /// Gets the family query.
        /// </summary>
        protected SqlQuery FamilyQuery
        {
            get
            {
                // The query object is built once and reused on every later access. Its where and
                // order-by lists are emptied here so that filters from a previous call do not
                // carry into the next one. The select fields and joins are kept. Because the
                // object is shared, a caller must render its SQL before anything reads FamilyQuery
                // again, or its filters are cleared.
                if (m_familyQuery != null)
                {
                    m_familyQuery.Wheres.Clear();
                    m_familyQuery.OrderByFields.Clear();
                    return m_familyQuery;
                }

                // This is reached only on the first access, when no query has been built yet.
                if (m_familyQuery == null)
                {
                    // The columns of the family row come first. They include the foreign key ids
                    // C106_ID, C105_ID, C004_ID and C024_ID, whose related tables are joined only
                    // for filtering.
                    m_familyQuery = new SqlQuery(Data.Database.Query.QueryType.Select, TableNameList.R140_FAMILIES);
                    m_familyQuery.Fields.Add(new Field(TableNameList.R140_FAMILIES, "R140_ID"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R140_FAMILIES, "R140_CODE"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R140_FAMILIES, "R140_OMSCHRIJVING"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R140_FAMILIES, "R140_FAMILYNAME"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R140_FAMILIES, "R140_VERSIE"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R140_FAMILIES, "R140_PDF"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R140_FAMILIES, "R140_PAD"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R140_FAMILIES, "R140_IMAGE"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R140_FAMILIES, "R140_SYMBOOL"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R140_FAMILIES, "R140_KEYNAME"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R140_FAMILIES, "R140_TXTBESTAND"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R140_FAMILIES, "R140_IS_USERCONTENT"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R140_FAMILIES, "C106_ID"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R140_FAMILIES, "C105_ID"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R140_FAMILIES, "C004_ID"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R140_FAMILIES, "C024_ID"));
                    
                    // The category columns come from the R144 join on R144_ID.
                    m_familyQuery.Fields.Add(new Field(TableNameList.R144_CATEGORIES, "R144_ID"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R144_CATEGORIES, "R144_CODE"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R144_CATEGORIES, "R144_OMSCHRIJVING"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R144_CATEGORIES, "R144_CATEGORYNAME"));
                    
                    // The host type columns come from the R157 join on R157_ID.
                    m_familyQuery.Fields.Add(new Field(TableNameList.R157_HOSTTYPE, "R157_ID"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R157_HOSTTYPE, "R157_CODE"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R157_HOSTTYPE, "R157_OMSCHRIJVING"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R157_HOSTTYPE, "R157_PDF"));

                    // The C022_ID and C012_ID keys are read from the family row, and the
                    // descriptive C012 columns come from the joined C012 table.
                    m_familyQuery.Fields.Add(new Field(TableNameList.R140_FAMILIES, "C022_ID"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.R140_FAMILIES, "C012_ID"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.C012_FABRIKANTEN_LEVERANCIERS, "C012_CODE"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.C012_FABRIKANTEN_LEVERANCIERS, "C012_OMSCHRIJVING"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.C012_FABRIKANTEN_LEVERANCIERS, "C012_GLN"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.C012_FABRIKANTEN_LEVERANCIERS, "C012_TIJDELIJK"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.C012_FABRIKANTEN_LEVERANCIERS, "C012_IS_USERCONTENT"));
                    m_familyQuery.Fields.Add(new Field(TableNameList.C012_FABRIKANTEN_LEVERANCIERS, "C012_APPENDAGES"));

                    // Each join pairs a key of the related table with the same-named column of the
                    // family table. The one exception is the C003 join, which goes through
                    // C022_SUBTYPE, so a part type filter only matches families that have a
                    // subtype linked to that C003 row.
                    m_familyQuery.Joins.Add(new Join(new Field(TableNameList.R157_HOSTTYPE, "R157_ID"), new Field(TableNameList.R140_FAMILIES, "R157_ID")));
                    m_familyQuery.Joins.Add(new Join(new Field(TableNameList.R144_CATEGORIES, "R144_ID"), new Field(TableNameList.R140_FAMILIES, "R144_ID")));
                    m_familyQuery.Joins.Add(new Join(new Field(TableNameList.C012_FABRIKANTEN_LEVERANCIERS, "C012_ID"), new Field(TableNameList.R140_FAMILIES, "C012_ID")));
                    m_familyQuery.Joins.Add(new Join(new Field(TableNameList.C022_SUBTYPE, "C022_ID"), new Field(TableNameList.R140_FAMILIES, "C022_ID")));
                    m_familyQuery.Joins.Add(new Join(new Field(TableNameList.C003_TYPE, "C003_ID"), new Field(TableNameList.C022_SUBTYPE, "C003_ID")));
                    m_familyQuery.Joins.Add(new Join(new Field(TableNameList.C105_DISCIPLINES, "C105_ID"), new Field(TableNameList.R140_FAMILIES, "C105_ID")));
                    m_familyQuery.Joins.Add(new Join(new Field(TableNameList.C106_VAKGEBIEDEN, "C106_ID"), new Field(TableNameList.R140_FAMILIES, "C106_ID")));
                    m_familyQuery.Joins.Add(new Join(new Field(TableNameList.C024_NLSFBCODES, "C024_ID"), new Field(TableNameList.R140_FAMILIES, "C024_ID")));
                }

                return m_familyQuery;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// collection of Rvtfamily
        /// </summary>
        /// <returns>Rvtfamily</returns>
        public RvtFamilyCollection getFamilyCollection()
        {
            // Returns every family, ordered by R140_OMSCHRIJVING, with no where clause.
            RvtFamilyCollection rvtFamilyCollection = null;
            try
            {
                SqlQuery families = FamilyQuery;
                families.OrderByFields.Add(new OrderByField(true, 0, new Field(TableNameList.R140_FAMILIES, "R140_OMSCHRIJVING")));

                // The rendered SQL serves both as the statement to execute and as part of the
                // cache key.
                string cSQL = this.m_queryBuilder.RenderSql(families);

                if (m_familyCache.Contains("FamilyCollection:" + cSQL))
                {
                    rvtFamilyCollection = (RvtFamilyCollection)this.m_familyCache["FamilyCollection:" + cSQL];
                }

                // This is reached on a cache miss, or when the cache held null under that key.
                if (rvtFamilyCollection == null)
                {
                    rvtFamilyCollection = new RvtFamilyCollection();

                    DbCommand cmd = this.m_database.CreateCommand(cSQL);
                    DbDataReaderHelper dr = this.m_database.ExecuteReader(cmd);
                    // The command is disposed as soon as the reader helper is returned, and rows
                    // are then read through the helper.
                    cmd.Dispose();

                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            RvtFamily newFamily = CatalogDatabaseSource.CreateFamily(dr);
                            rvtFamilyCollection.Add(newFamily);
                        }
                    }

                    dr.Close();
                    // The collection is stored even when the query returned no rows. That empty
                    // result keeps being returned from the cache until something flushes it.
                    this.m_familyCache.Set("FamilyCollection:" + cSQL, rvtFamilyCollection, CacheType.OnDemand);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from the cache or the row mapping, is rethrown as a
                // TechnicsException. Its message carries the original exception's type, message
                // and stack trace as text.
                throw new TechnicsException(ex.ToString());
            }

            return rvtFamilyCollection;
        }
        
        /// <param name="familyIds">
        /// The family ids.
        /// </param>
        /// <returns>
        /// The <see cref="RvtFamilyCollection"/>.
        /// </returns>
        public RvtFamilyCollection getFamilyCollection(IList<string> familyIds)
        {
            // The method returns null, not an empty collection, for a null or empty id list and
            // for a list with no parseable ids.
            RvtFamilyCollection rvtFamilyCollection = null;

            if (familyIds == null || familyIds.Count.Equals(0))
            {
                return rvtFamilyCollection;
            }

            // Only entries that int.TryParse accepts are kept, and they keep their original text.
            // For example, {"12", "abc", "7"} becomes ["12", "7"].
            IList<string> validIds = familyIds.Where(familyId => { int parsedId; return int.TryParse(familyId, out parsedId); }).ToList();
            if (validIds.Count.Equals(0))
            {
                return rvtFamilyCollection;
            }

            try
            {
                SqlQuery families = FamilyQuery;

                // A single id is used as is. Several ids are joined with ", ", so ["12", "7"]
                // gives "12, 7".
                string familieIds = (validIds.Count.Equals(1)? validIds[0] : validIds.Aggregate((s1, s2) => s1 + ", " + s2));
                // The id list travels in the field value as the text " in (12, 7)". How that value
                // appears in the SQL is decided by the query builder.
                Field nFiled = new Field(TableNameList.R140_FAMILIES, "R140_ID", FieldType.Integer, string.Format(" in ({0})", familieIds));
                families.Wheres.Add(new Where(nFiled, Operator.Equal, true));
                families.OrderByFields.Add(new OrderByField(true, 0, new Field(TableNameList.R140_FAMILIES, "R140_OMSCHRIJVING")));

                string cSQL = this.m_queryBuilder.RenderSql(families);

                // The key contains the ids in the order given, so "12, 7" and "7, 12" are cached
                // as separate entries even though they select the same rows.
                if (m_familyCache.Contains("FamilyCollection:" + cSQL))
                {
                    rvtFamilyCollection = (RvtFamilyCollection)this.m_familyCache["FamilyCollection:" + cSQL];
                }

                if (rvtFamilyCollection == null)
                {
                    rvtFamilyCollection = new RvtFamilyCollection();

                    DbCommand cmd = this.m_database.CreateCommand(cSQL);
                    DbDataReaderHelper dr = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();

                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            RvtFamily newFamily = CatalogDatabaseSource.CreateFamily(dr);
                            rvtFamilyCollection.Add(newFamily);
                        }
                    }

                    dr.Close();
                    this.m_familyCache.Set("FamilyCollection:" + cSQL, rvtFamilyCollection, CacheType.OnDemand);
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }

            return rvtFamilyCollection;
        }

        /// <param name="code">The code.</param>
        public RvtFamily getFamily(int id, string code)
        {
            // The method returns null without a query when neither an id nor a code is given.
            RvtFamily rvtFamily = null;
            if (id == 0 && string.IsNullOrEmpty(code))
            {
                return rvtFamily;
            }

            try
            {
                SqlQuery families = FamilyQuery;

                Field field = null;
                // A nonzero id takes precedence and the code is then ignored. For example, id 5
                // with code "X" filters on R140_ID = 5 only. An id of 0 falls back to R140_CODE.
                if (id != 0)
                {
                    field = new Field(TableNameList.R140_FAMILIES, "R140_ID", FieldType.Integer, id.ToString());
                }
                else
                {
                    field = new Field(TableNameList.R140_FAMILIES, "R140_CODE", FieldType.String, code);
                }

                if (field != null)
                {
                    families.Wheres.Add(new Where(field, Operator.Equal, true));
                }

                string cSql = this.m_queryBuilder.RenderSql(families);
                // This uses the same "FamilyCollection:" key prefix as the collection reads, but
                // the cached value here is a single RvtFamily. The query has no order-by, so its
                // rendered SQL differs from the collection queries.
                if (m_familyCache.Contains("FamilyCollection:" + cSql))
                {
                    rvtFamily = (RvtFamily)this.m_familyCache["FamilyCollection:" + cSql];
                }

                if (rvtFamily == null)
                {
                    DbCommand cmd = this.m_database.CreateCommand(cSql);
                    DbDataReaderHelper dr = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();

                    // Only the first row is read. No order-by is added, so if several rows match,
                    // which one comes first is up to the database.
                    if (dr.Read())
                    {
                        rvtFamily = CatalogDatabaseSource.CreateFamily(dr);
                    }

                    dr.Close();

                    // A family is cached only when one was found. A lookup that finds nothing
                    // queries the database again on every call.
                    if (rvtFamily != null)
                    {
                        this.m_familyCache.Set("FamilyCollection:" + cSql, rvtFamily, CacheType.OnDemand);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }

            return rvtFamily;
        }

        /// <param name="name">The name.</param>
        public RvtFamily getFamilyByName(string name)
        {
            // A null or empty name returns null without querying.
            RvtFamily rvtFamily = null;
            if (string.IsNullOrEmpty(name))
            {
                return rvtFamily;
            }

            try
            {
                SqlQuery families = FamilyQuery;
                // The match is on R140_FAMILYNAME, not on the code or the description.
                Field field = new Field(TableNameList.R140_FAMILIES, "R140_FAMILYNAME", FieldType.String, name);
                families.Wheres.Add(new Where(field, Operator.Equal, true));

                string cSql = this.m_queryBuilder.RenderSql(families);
                if (m_familyCache.Contains("FamilyCollection:" + cSql))
                {
                    rvtFamily = (RvtFamily)this.m_familyCache["FamilyCollection:" + cSql];
                }

                if (rvtFamily == null)
                {
                    DbCommand cmd = this.m_database.CreateCommand(cSql);
                    DbDataReaderHelper dr = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();

                    // Only the first matching row is turned into a family. Without an order-by,
                    // the database decides which row that is when names repeat.
                    if (dr.Read())
                    {
                        rvtFamily = CatalogDatabaseSource.CreateFamily(dr);
                    }

                    dr.Close();

                    // As in getFamily, a miss is not cached, so an unknown name is looked up in
                    // the database each time.
                    if (rvtFamily != null)
                    {
                        this.m_familyCache.Set("FamilyCollection:" + cSql, rvtFamily, CacheType.OnDemand);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }

            return rvtFamily;
        }
        /// <summary>
        /// collection of RvtFamily
        /// </summary>
        /// <param name="subType">
        /// The sub Type.
        /// </param>
        /// <param name="discipline">
        /// The discipline.
        /// </param>
        /// <returns>
        /// si
        /// </returns>
        public RvtFamilyCollection getFamilyCollection(SubType subType, Discipline discipline, VakGebied vakGebied, bool bIsSymbol)
        {
            // The part type is the subtype's Parent. A null subType leaves both part type and
            // subtype unfiltered, and manufacturer and NlSfb are passed as null, meaning no filter
            // on them.
            PartType partType = subType != null ? subType.Parent : null;
            return this.getFamilyCollection(partType, subType, discipline, vakGebied, null, null, bIsSymbol);
        }

        /// <summary>
        /// collection of RvtFamily
        /// </summary>
        /// <param name="subType">
        /// The sub Type.
        /// </param>
        /// <param name="discipline">
        /// The discipline.
        /// </param>
        /// <returns>
        /// si
        /// </returns>
        public RvtFamilyCollection getFamilyCollection(SubType subType, Discipline discipline, VakGebied vakGebied, Manufacturer manufacturer, bool bIsSymbol)
        {
            // This matches the previous overload but also filters by manufacturer; only NlSfb is
            // passed as null.
            PartType partType = subType != null ? subType.Parent : null;
            return this.getFamilyCollection(partType, subType, discipline, vakGebied, manufacturer, null, bIsSymbol);
        }

        /// <summary>
        /// The get family collection.
        /// </summary>
        /// <param name="partType">
        /// The part type.
        /// </param>
        /// <param name="subType">
        /// The sub type.
        /// </param>
        /// <param name="discipline">
        /// The discipline.
        /// </param>
        /// <param name="vakGebied">
        /// The vak gebied.
        /// </param>
        /// <param name="manufacturer">
        /// The manufacturer.
        /// </param>
        /// <param name="nlSfb">
        /// The nl sfb.
        /// </param>
        /// <param name="bIsSymbol">
        /// The b is symbol.
        /// </param>
        /// <returns>
        /// The <see cref="RvtFamilyCollection"/>.
        /// </returns>
        public RvtFamilyCollection getFamilyCollection(
            PartType partType, 
            SubType subType, 
            Discipline discipline, 
            VakGebied vakGebied, 
            Manufacturer manufacturer, 
            NlSfb nlSfb, 
            bool bIsSymbol)
        {
            // Passing false for user content means no filter on R140_IS_USERCONTENT, so user
            // content and non-user content are both returned.
            return getFamilyCollection(partType, subType, discipline, vakGebied, manufacturer, nlSfb, bIsSymbol, false);
        }


        /// <summary>
        /// The get family collection.
        /// </summary>
        /// <param name="partType">
        /// The part type.
        /// </param>
        /// <param name="subType">
        /// The sub type.
        /// </param>
        /// <param name="discipline">
        /// The discipline.
        /// </param>
        /// <param name="vakGebied">
        /// The vak gebied.
        /// </param>
        /// <param name="manufacturer">
        /// The manufacturer.
        /// </param>
        /// <param name="nlSfb">
        /// The nl sfb.
        /// </param>
        /// <param name="bIsSymbol">
        /// The b is symbol.
        /// </param>
        /// <param name="bIsUserContent">
        /// The b is User content.
        /// </param>
        /// <returns>
        /// The <see cref="RvtFamilyCollection"/>.
        /// </returns>
        public RvtFamilyCollection getFamilyCollection(
            PartType partType, 
            SubType subType, 
            Discipline discipline, 
            VakGebied vakGebied, 
            Manufacturer manufacturer, 
            NlSfb nlSfb, 
            bool bIsSymbol,
            bool bIsUserContent)
        {
            // Each object is reduced to its Code. A null object or an empty code stays null, and
            // the string overload treats that as no filter for that criterion.
            string cPartType = null;
            string cSubType = null;
            string cDiscipline = null;
            string cCharacteristics = null;
            string cManufacturer = null;
            string cNlSfb = null;

            if (partType != null && !string.IsNullOrEmpty(partType.Code))
            {
                cPartType = partType.Code;
            }

            if (subType != null && !string.IsNullOrEmpty(subType.Code))
            {
                cSubType = subType.Code;
            }

            if (vakGebied != null && !string.IsNullOrEmpty(vakGebied.Code))
            {
                // The vakGebied code is handed on as the vakGebiedCode argument of the string
                // overload.
                cCharacteristics = vakGebied.Code;
            }

            if (discipline != null && !string.IsNullOrEmpty(discipline.Code))
            {
                cDiscipline = discipline.Code;
            }

            if (manufacturer != null && !string.IsNullOrEmpty(manufacturer.Code))
            {
                cManufacturer = manufacturer.Code;
            }

            if (nlSfb != null && !string.IsNullOrEmpty(nlSfb.Code))
            {
                cNlSfb = nlSfb.Code;
            }

            return this.getFamilyCollection(cPartType, cSubType, cDiscipline, cCharacteristics, cManufacturer, cNlSfb, bIsSymbol, bIsUserContent);
        }

        /// <summary>
        /// collection of RvtFamily
        /// </summary>
        /// <param name="partTypeCode">
        /// The part type.
        /// </param>
        /// <param name="subTypeCode">
        /// The sub type.
        /// </param>
        /// <param name="disciplineCode">
        /// The discipline.
        /// </param>
        /// <returns>
        /// RvtFamilyCollection type
        /// </returns>
        public RvtFamilyCollection getFamilyCollection(
            string partTypeCode, 
            string subTypeCode, 
            string disciplineCode, 
            string vakGebiedCode, 
            string manufacturerCode, 
            string nlSfbCode, 
            bool bIsSymbol, 
            bool bIsUserContent)
        {
            // Each non-empty code adds one where clause to the shared query. Null or empty codes
            // add nothing, so calling with all codes empty filters only on the symbol flag.
            RvtFamilyCollection rvtFamilyCollection = null;

            try
            {
                SqlQuery families = FamilyQuery;
                
                Field nFiled = null;
                if (!string.IsNullOrEmpty(partTypeCode))
                {
                    // The part type filter works on C003_CODE, which is reachable only through the
                    // C022 subtype join.
                    nFiled = new Field(TableNameList.C003_TYPE, "C003_CODE", FieldType.String, partTypeCode);
                    families.Wheres.Add(new Where(nFiled, Operator.Equal, true));
                }

                if (!string.IsNullOrEmpty(subTypeCode))
                {
                    nFiled = new Field(TableNameList.C022_SUBTYPE, "C022_CODE", FieldType.String, subTypeCode);
                    families.Wheres.Add(new Where(nFiled, Operator.Equal, true));
                }

                    // omdat er issues waren met disciplines we hergebruiken we welbewust disciplines
                if (!string.IsNullOrEmpty(vakGebiedCode) && !string.IsNullOrEmpty(disciplineCode))
                {
                    // When both a discipline and a vakGebied code are given, one grouped where is
                    // built. The group holds C105_CODE equal to the discipline code with a nested
                    // C106_CODE equal to the vakGebied code. It also holds a subgroup of C105_CODE
                    // IS NULL with the same C106_CODE condition. How the nested conditions combine
                    // is rendered by the query builder.
                    Where groupWhere = null;
                    nFiled = new Field(TableNameList.C105_DISCIPLINES, "C105_CODE", FieldType.String, disciplineCode);
                    groupWhere = new Where(nFiled, Operator.Equal, true);

                    nFiled = new Field(TableNameList.C106_VAKGEBIEDEN, "C106_CODE", FieldType.String, vakGebiedCode);
                    groupWhere.Wheres.Add(new Where(nFiled, Operator.Equal, true));
                    
                    // The IS NULL condition is built from Operator.IsNull with the literal value
                    // "is null". Unlike the other wheres, its Where is constructed with false as
                    // the third argument.
                    nFiled = new Field(TableNameList.C105_DISCIPLINES, "C105_CODE", FieldType.Integer, "is null");
                    Where subGroupWhere = new Where(nFiled, Operator.IsNull, false);

                    nFiled = new Field(TableNameList.C106_VAKGEBIEDEN, "C106_CODE", FieldType.String, vakGebiedCode);
                    subGroupWhere.Wheres.Add(new Where(nFiled, Operator.Equal, true));

                    groupWhere.Wheres.Add(subGroupWhere);
                    families.Wheres.Add(groupWhere);
                }
                else if (!string.IsNullOrEmpty(vakGebiedCode))
                {
                    // When only a vakGebied code is given, the filter is a plain equality on
                    // C106_CODE.
                    nFiled = new Field(TableNameList.C106_VAKGEBIEDEN, "C106_CODE", FieldType.String, vakGebiedCode);
                    families.Wheres.Add(new Where(nFiled, Operator.Equal, true));
                }
                else if (!string.IsNullOrEmpty(disciplineCode))
                {
                    // When only a discipline code is given, the filter is a plain equality on
                    // C105_CODE.
                    nFiled = new Field(TableNameList.C105_DISCIPLINES, "C105_CODE", FieldType.String, disciplineCode);
                    families.Wheres.Add(new Where(nFiled, Operator.Equal, true));
                }

                if (!string.IsNullOrEmpty(manufacturerCode))
                {
                    // The manufacturer code is matched against C012_CODE from the joined C012
                    // table.
                    nFiled = new Field(TableNameList.C012_FABRIKANTEN_LEVERANCIERS, "C012_CODE", FieldType.String, manufacturerCode);
                    families.Wheres.Add(new Where(nFiled, Operator.Equal, true));
                }

                if (!string.IsNullOrEmpty(nlSfbCode))
                {
                    // The NlSfb code is matched against C024_CODE from the joined C024 table.
                    nFiled = new Field(TableNameList.C024_NLSFBCODES, "C024_CODE", FieldType.String, nlSfbCode);
                    families.Wheres.Add(new Where(nFiled, Operator.Equal, true));
                }

                // The symbol filter is always added, with the value "True" or "False" from
                // bool.ToString. A call therefore returns either only symbols or only non-symbols,
                // never both.
                nFiled = new Field(TableNameList.R140_FAMILIES, "R140_SYMBOOL", FieldType.Logical, bIsSymbol.ToString());
                families.Wheres.Add(new Where(nFiled, Operator.Equal, true));

                // The user content filter is added only when true. False does not restrict to
                // non-user content; it leaves the column unfiltered.
                if (bIsUserContent)
                {
                    nFiled = new Field(TableNameList.R140_FAMILIES, "R140_IS_USERCONTENT", FieldType.Logical, bIsUserContent.ToString());
                    families.Wheres.Add(new Where(nFiled, Operator.Equal, true));
                }
                
                // The results are ordered by R140_OMSCHRIJVING, and the order-by is part of the
                // rendered SQL and therefore of the cache key.
                families.OrderByFields.Add(new OrderByField(true, 0, new Field(TableNameList.R140_FAMILIES, "R140_OMSCHRIJVING")));

                string strSql = this.m_queryBuilder.RenderSql(families);

                if (m_familyCache.Contains("FamilyCollection:" + strSql))
                {
                    rvtFamilyCollection = (RvtFamilyCollection)this.m_familyCache["FamilyCollection:" + strSql];
                }

                if (rvtFamilyCollection == null)
                {
                    rvtFamilyCollection = new RvtFamilyCollection();

                    DbCommand cmd = this.m_database.CreateCommand(strSql);
                    DbDataReaderHelper dr = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();

                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            RvtFamily newFamily = CatalogDatabaseSource.CreateFamily(dr);
                            rvtFamilyCollection.Add(newFamily);
                        }
                    }

                    dr.Close();
                    // The collection is cached even when empty, under a key made of the full
                    // filtered SQL.
                    this.m_familyCache.Set("FamilyCollection:" + strSql, rvtFamilyCollection, CacheType.OnDemand);
                }
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }

            return rvtFamilyCollection;
        }

        /// <param name="cmbBox">The comboboc.</param>
        /// <param name="familyCollection">The family collection.</param>
        /// <param name="cSelected">The selected Familycode</param>
        public void FamilyCollection2Combo(ComboBox cmbBox, RvtFamilyCollection familyCollection, string cSelected)
        {
            try
            {
                // Member names are set before DataSource is assigned, and BeginUpdate/EndUpdate
                // surround the binding so the control is not redrawn for each change.
                cmbBox.BeginUpdate();
                cmbBox.ValueMember = RvtFamily.FieldNameList.Code;
                cmbBox.DisplayMember = RvtFamily.FieldNameList.Description;
                cmbBox.DataSource = familyCollection;
                cmbBox.EndUpdate();

                // A selection is made only for a non-empty cSelected that the collection contains.
                // The family is fetched from the collection by that string, and its position is
                // then looked up among the combo items. If either check fails, the combo keeps the
                // selection that the binding gave it.
                if (cSelected != null && cSelected.Length > 0)
                {
                    if (familyCollection.Contains(cSelected))
                    {
                        cmbBox.SelectedIndex = cmbBox.Items.IndexOf(familyCollection[cSelected]);
                    }
                }
            }
            catch
            {
            }
        }

        public bool SaveOrUpdateFamily(RvtFamily rvtFamily, VakGebied vakGebied, Discipline discipline, NodeImplementation nodeImplementation, NlSfb nlSfb)
        {
            // result becomes true only after every step has succeeded. On failure the exception
            // propagates instead of returning false.
            bool result = false;
            int value = 0;

            // An outer transaction from the constructor is reused; otherwise a new one is opened
            // here. Only a transaction opened here is committed, rolled back and disposed by this
            // method.
            DbTransaction dbta = null;
            if (m_dbta != null)
            {
                dbta = m_dbta;
            }
            else
            {
                dbta = this.m_database.BeginTransaction();
            }
            try
            {
                // Whether to update or insert is decided by looking the family up by code through
                // getFamily. That read may be answered from the cache, and its command is not
                // given the transaction. A null rvtFamily fails here and goes through the rollback
                // path.
                RvtFamily check = getFamily(0, rvtFamily.Code);
                string tableName = TableNameList.R140_FAMILIES;

                if (check != null)
                {
                    // The update writes every column except R140_CODE, which serves as the key in
                    // the where clause.
                    SqlQuery query = new SqlQuery(Data.Database.Query.QueryType.Update, tableName);

                    query.Fields.Add(new Field(tableName, "R140_OMSCHRIJVING", FieldType.String, rvtFamily.Description));
                    query.Fields.Add(new Field(tableName, "R140_FAMILYNAME", FieldType.String, rvtFamily.FamilyName));
                    query.Fields.Add(new Field(tableName, "R140_VERSIE", FieldType.String, rvtFamily.Version));
                    query.Fields.Add(new Field(tableName, "R140_PDF", FieldType.String, rvtFamily.PDF));
                    query.Fields.Add(new Field(tableName, "R140_PAD", FieldType.String, rvtFamily.Path));
                    query.Fields.Add(new Field(tableName, "R140_IMAGE", FieldType.String, rvtFamily.Image));
                    query.Fields.Add(new Field(tableName, "R140_SYMBOOL", FieldType.Logical, rvtFamily.Symbol.ToString()));
                    query.Fields.Add(new Field(tableName, "R140_KEYNAME", FieldType.String, rvtFamily.SearchKey));
                    query.Fields.Add(new Field(tableName, "R140_TXTBESTAND", FieldType.String, rvtFamily.TxtFile));
                    query.Fields.Add(new Field(tableName, "R140_IS_USERCONTENT", FieldType.Logical, rvtFamily.IsUserContent.ToString()));

                    // For each reference, a null object or an id of 0 writes the text "null", so
                    // saving a family without a category clears any category it had. The same
                    // pattern repeats for host type, subtype, manufacturer, discipline, node
                    // implementation and NlSfb.
                    if (rvtFamily.Category != null)
                    {
                        if (!rvtFamily.Category.Id.Equals(0))
                        {
                            query.Fields.Add(new Field(tableName, "R144_ID", FieldType.Integer, rvtFamily.Category.Id.ToString()));
                        }
                        else
                        {
                            query.Fields.Add(new Field(tableName, "R144_ID", FieldType.Integer, "null"));
                        }
                    }
                    else
                    {
                        query.Fields.Add(new Field(tableName, "R144_ID", FieldType.Integer, "null"));
                    }

                    if (rvtFamily.HostType != null)
                    {
                        if (!rvtFamily.HostType.Id.Equals(0))
                        {
                            query.Fields.Add(new Field(tableName, "R157_ID", FieldType.Integer, rvtFamily.HostType.Id.ToString()));
                        }
                        else
                        {
                            query.Fields.Add(new Field(tableName, "R157_ID", FieldType.Integer, "null"));
                        }
                    }
                    else
                    {
                        query.Fields.Add(new Field(tableName, "R157_ID", FieldType.Integer, "null"));
                    }

                    if (rvtFamily.SubType != null)
                    {
                        if (!rvtFamily.SubType.Id.Equals(0))
                        {
                            query.Fields.Add(new Field(tableName, "C022_ID", FieldType.Integer, rvtFamily.SubType.Id.ToString()));
                        }
                        else
                        {
                            query.Fields.Add(new Field(tableName, "C022_ID", FieldType.Integer, "null"));
                        }
                    }
                    else
                    {
                        query.Fields.Add(new Field(tableName, "C022_ID", FieldType.Integer, "null"));
                    }

                    if (rvtFamily.Manufacturer != null)
                    {
                        if (!rvtFamily.Manufacturer.Id.Equals(0))
                        {
                            query.Fields.Add(new Field(tableName, "C012_ID", FieldType.Integer, rvtFamily.Manufacturer.Id.ToString()));
                        }
                        else
                        {
                            query.Fields.Add(new Field(tableName, "C012_ID", FieldType.Integer, "null"));
                        }
                    }
                    else
                    {
                        query.Fields.Add(new Field(tableName, "C012_ID", FieldType.Integer, "null"));
                    }

                    // The C106 id is looked up from vakGebied.Code through a new
                    // VakGebiedController, not taken from an id on the object. vakGebied must
                    // therefore be non-null, unlike the other reference arguments. A returned id
                    // of 0 is written as null.
                    int vakGebiedId = (new VakGebiedController()).GetIdForCode(vakGebied.Code);
                    if (!vakGebiedId.Equals(0))
                    {
                        query.Fields.Add(new Field(tableName, "C106_ID", FieldType.Integer, vakGebiedId.ToString()));
                    }
                    else
                    {
                        query.Fields.Add(new Field(tableName, "C106_ID", FieldType.Integer, "null"));
                    }

                    if (discipline != null)
                    {
                        if (!discipline.Id.Equals(0))
                        {
                            query.Fields.Add(new Field(tableName, "C105_ID", FieldType.Integer, discipline.Id.ToString()));
                        }
                        else
                        {
                            query.Fields.Add(new Field(tableName, "C105_ID", FieldType.Integer, "null"));
                        }
                    }
                    else
                    {
                        query.Fields.Add(new Field(tableName, "C105_ID", FieldType.Integer, "null"));
                    }

                    if (nodeImplementation != null)
                    {
                        if (!nodeImplementation.Id.Equals(0))
                        {
                            query.Fields.Add(new Field(tableName, "C004_ID", FieldType.Integer, nodeImplementation.Id.ToString()));
                        }
                        else
                        {
                            query.Fields.Add(new Field(tableName, "C004_ID", FieldType.Integer, "null"));
                        }
                    }
                    else
                    {
                        query.Fields.Add(new Field(tableName, "C004_ID", FieldType.Integer, "null"));
                    }

                    if (nlSfb != null)
                    {
                        if (!nlSfb.Id.Equals(0))
                        {
                            query.Fields.Add(new Field(tableName, "C024_ID", FieldType.Integer, nlSfb.Id.ToString()));
                        }
                        else
                        {
                            query.Fields.Add(new Field(tableName, "C024_ID", FieldType.Integer, "null"));
                        }
                    }
                    else
                    {
                        query.Fields.Add(new Field(tableName, "C024_ID", FieldType.Integer, "null"));
                    }
                    
                    // Rows are matched on R140_CODE, the same key used for the existence check.
                    query.Wheres.Add(new Where(new Field(tableName, "R140_CODE", FieldType.String, rvtFamily.Code), Operator.Equal, true));
                    string strSql = this.m_queryBuilder.RenderSql(query);
                    DbCommand cmd = this.m_database.CreateCommand(strSql);
                    if (dbta != null)
                    {
                        cmd.Transaction = dbta;
                    }

                    // The number of affected rows is stored in value but does not change the
                    // result.
                    value = this.m_database.ExecuteNonQuery(cmd);
                    // The passed object takes the id of the existing row, so after an update it
                    // carries the database id even if it arrived without one.
                    rvtFamily.Id = check.Id;
                }
                else
                {
                    // The insert writes R140_CODE together with the same data columns as the
                    // update.
                    SqlQuery query = new SqlQuery(Data.Database.Query.QueryType.Insert, tableName);
                    query.Fields.Add(new Field(tableName, "R140_CODE", FieldType.String, rvtFamily.Code));
                    query.Fields.Add(new Field(tableName, "R140_OMSCHRIJVING", FieldType.String, rvtFamily.Description));
                    query.Fields.Add(new Field(tableName, "R140_FAMILYNAME", FieldType.String, rvtFamily.FamilyName));
                    query.Fields.Add(new Field(tableName, "R140_VERSIE", FieldType.String, rvtFamily.Version));
                    query.Fields.Add(new Field(tableName, "R140_PDF", FieldType.String, rvtFamily.PDF));
                    query.Fields.Add(new Field(tableName, "R140_PAD", FieldType.String, rvtFamily.Path));
                    query.Fields.Add(new Field(tableName, "R140_IMAGE", FieldType.String, rvtFamily.Image));
                    query.Fields.Add(new Field(tableName, "R140_SYMBOOL", FieldType.Logical, rvtFamily.Symbol.ToString()));
                    query.Fields.Add(new Field(tableName, "R140_KEYNAME", FieldType.String, rvtFamily.SearchKey));
                    query.Fields.Add(new Field(tableName, "R140_TXTBESTAND", FieldType.String, rvtFamily.TxtFile));
                    query.Fields.Add(new Field(tableName, "R140_IS_USERCONTENT", FieldType.Logical, rvtFamily.IsUserContent.ToString()));

                    // On insert, a reference with a null object or an id of 0 is left out of the
                    // column list entirely instead of being written as null. The column then gets
                    // whatever the database assigns when it is omitted.
                    if (rvtFamily.Category != null)
                    {
                        if (!rvtFamily.Category.Id.Equals(0))
                        {
                            query.Fields.Add(new Field(tableName, "R144_ID", FieldType.Integer, rvtFamily.Category.Id.ToString()));
                        }
                    }

                    if (rvtFamily.HostType != null)
                    {
                        if (!rvtFamily.HostType.Id.Equals(0))
                        {
                            query.Fields.Add(new Field(tableName, "R157_ID", FieldType.Integer, rvtFamily.HostType.Id.ToString()));
                        }
                    }

                    if (rvtFamily.SubType != null)
                    {
                        if (!rvtFamily.SubType.Id.Equals(0))
                        {
                            query.Fields.Add(new Field(tableName, "C022_ID", FieldType.Integer, rvtFamily.SubType.Id.ToString()));
                        }
                    }

                    if (rvtFamily.Manufacturer != null)
                    {
                        if (!rvtFamily.Manufacturer.Id.Equals(0))
                        {
                            query.Fields.Add(new Field(tableName, "C012_ID", FieldType.Integer, rvtFamily.Manufacturer.Id.ToString()));
                        }
                    }

                    // As in the update branch, the vakGebied id comes from a code lookup,
                    // vakGebied must be non-null, and an id of 0 leaves C106_ID out of the insert.
                    int vakGebiedId = (new VakGebiedController()).GetIdForCode(vakGebied.Code);
                    if (!vakGebiedId.Equals(0))
                    {
                        query.Fields.Add(new Field(tableName, "C106_ID", FieldType.Integer, vakGebiedId.ToString()));
                    }

                    if (discipline != null)
                    {
                        if (!discipline.Id.Equals(0))
                        {
                            query.Fields.Add(new Field(tableName, "C105_ID", FieldType.Integer, discipline.Id.ToString()));
                        }
                    }

                    if (nodeImplementation != null)
                    {
                        if (!nodeImplementation.Id.Equals(0))
                        {
                            query.Fields.Add(new Field(tableName, "C004_ID", FieldType.Integer, nodeImplementation.Id.ToString()));
                        }
                    }

                    if (nlSfb != null)
                    {
                        if (!nlSfb.Id.Equals(0))
                        {
                            query.Fields.Add(new Field(tableName, "C024_ID", FieldType.Integer, nlSfb.Id.ToString()));
                        }
                    }

                    string strSql = this.m_queryBuilder.RenderSql(query);
                    DbCommand cmd = this.m_database.CreateCommand(strSql);
                    if (dbta != null)
                    {
                        cmd.Transaction = dbta;
                    }

                    // When ExecuteInsert returns a nonzero value, it becomes the family's Id. A
                    // zero leaves the Id the object already had.
                    value = this.m_database.ExecuteInsert(cmd);
                    if (!value.Equals(0))
                    {
                        rvtFamily.Id = value;
                    }
                }

                // Only a transaction this method opened itself is committed here; an outer
                // transaction is left for its owner to commit.
                if (dbta != null && m_dbta == null)
                {
                    dbta.Commit();
                }
                result = true;
                // The whole cache is flushed, not just family entries, so every cached read,
                // including the existence check, goes back to the database next time.
                this.m_familyCache.Flush();
            }
            catch (Exception e)
            {
                // A transaction this method opened is rolled back on any failure. An outer
                // transaction is left untouched for its owner to handle.
                if (dbta != null && m_dbta == null)
                {
                    dbta.Rollback();
                }

                // The exception reaches the caller as is, not wrapped in TechnicsException as the
                // read methods do.
                throw e;
            }
            finally
            {
                // The transaction is disposed only when this method opened it, both after success
                // and after failure.
                if (m_dbta == null)
                {
                    dbta.Dispose();
                    dbta = null;
                }
            }

            return result;
        }

        public bool DeleteFamily(RvtFamily rvtFamily)
        {
            // result is false unless the delete removed at least one row.
            bool result = false;

            // A null family or an Id of 0 returns false without opening a transaction.
            if (rvtFamily == null || rvtFamily.Id.Equals(0))
            {
                return result;
            }
            string tableName = TableNameList.R140_FAMILIES;

            SqlQuery query = new SqlQuery(Data.Database.Query.QueryType.Delete, tableName);

            // The row is deleted by R140_ID, so the family must already carry its database id, for
            // example one set by SaveOrUpdateFamily.
            Field nField = new Field(tableName, "R140_ID", FieldType.Integer, rvtFamily.Id.ToString());
            query.Wheres.Add(new Where(nField, Operator.Equal, true));

            // This method always opens its own transaction, even when the controller was built
            // with an outer one.
            DbTransaction dbta = this.m_database.BeginTransaction();

            string cSql = this.m_queryBuilder.RenderSql(query);
            DbCommand cmd = this.m_database.CreateCommand(cSql);
            cmd.Transaction = dbta;
            int value = 0;
            try
            {
                value = this.m_database.ExecuteNonQuery(cmd);
                // result is true when the command reports a nonzero row count. A family id that
                // matches no row gives 0 and therefore false.
                result = !value.Equals(0);
                // The commit and the cache flush happen only when rows were deleted. With no rows
                // affected, the transaction is disposed in finally without a commit.
                if (result && dbta != null)
                {
                    dbta.Commit();
                    this.m_familyCache.Flush();
                }
            }
            catch (Exception ex)
            {
                // On failure the transaction is rolled back, and the exception is rethrown to the
                // caller unwrapped.
                if (dbta != null)
                {
                    dbta.Rollback();
                }

                throw ex;
            }
            finally
            {
                // The transaction is disposed in every path, after commit, after rollback, or when
                // no row was deleted.
                dbta.Dispose();
                dbta = null;
            }

            return result;
        }

        #endregion Methods
    }
}
