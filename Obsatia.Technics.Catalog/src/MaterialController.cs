/*
 * Reads material records from the C034_LEIDINGMATERIALEN, C009_HULPSTUKMATERIALEN and
 * C135_AUTOCADMATERIALEN tables, and from the C124_AANSLUITMETHODESPERLEIDINGMAT link table, and
 * turns each row into a Material or CADMaterial through CatalogDatabaseSource. Most lookups take
 * one of four lazily built SqlQuery templates, add their own filter or ordering, render the query
 * to SQL with the connection's query builder and use that text, behind a prefix, as the cache key.
 * On a cache miss the SQL is run, the rows are mapped, and only non-null or non-empty results are
 * stored, so a lookup that finds nothing queries the database again on every call. The templates
 * are shared instances whose filters are cleared each time the property is read, so a caller must
 * finish adding clauses and rendering before that template is read again. Most lookups rethrow
 * failures as TechnicsException, and one helper binds a collection to a WinForms ComboBox.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Data.Database.Credentials;
using Obsatia.Technics.Data.Database.Parameter;
using Obsatia.Technics.Exceptions;
using Obsatia.Technics.Interfaces;

namespace Obsatia.Technics.Catalog
{
    public class MaterialController : Obsatia.Technics.Data.Controller, IMaterialController
    {
        #region Private Variables

        /// <summary>
        /// Connection that creates and executes every command here; it is also where m_queryBuilder
        /// comes from, so both always refer to the same database.
        /// </summary>
        private IDatabaseConnection m_database;
        /// <summary>
        /// Cache obtained from the base Controller. Keys are a prefix plus the rendered SQL, so two
        /// calls share an entry only when their queries render to identical text; single materials,
        /// collections and integer ids all live under the same prefix and differ only in the SQL
        /// part.
        /// </summary>
        private Cache m_materialCache;
        /// <summary>
        /// Turns a SqlQuery into SQL text; that text is both executed and used as the cache key, so
        /// any change in rendering also changes which cached entries are found.
        /// </summary>
        private IQueryBuilder m_queryBuilder;
        /// <summary>
        /// Query templates backing the four properties below. Each is built on first read and
        /// reused afterwards, with its Wheres and OrderByFields emptied on every later read while
        /// its Fields and Joins are kept.
        /// </summary>
        private SqlQuery m_pipeMaterialQuery;
        private SqlQuery m_hsMaterialQuery;
        private SqlQuery m_acMaterialQuery;
        private SqlQuery m_materialForConnectionMethodQuery;

        #endregion

        #region Constructors

        /// <summary>
        /// Uses the default connection from DatabaseConnections and takes the query builder and
        /// cache from it and from the base class, in that order, because m_queryBuilder is read off
        /// m_database.
        /// </summary>
        public MaterialController()
        {
            this.m_database = DatabaseConnections.DefaultConnection;
            this.m_queryBuilder = this.m_database.QueryBuilder;
            this.m_materialCache = base.Cache;
        }

        /// <summary>
        /// A null argument falls back to DatabaseConnections.DefaultConnection, so passing null
        /// behaves like the parameterless constructor.
        /// </summary>
        public MaterialController(IDatabaseConnection databaseConnection)
        {
            if (databaseConnection != null)
                this.m_database = databaseConnection;
            else
                this.m_database = DatabaseConnections.DefaultConnection;

            this.m_queryBuilder = this.m_database.QueryBuilder;
            this.m_materialCache = base.Cache;
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Always reports false to the base Controller; the setter ignores any value assigned to
        /// it.
        /// </summary>
        protected override bool ReadAll
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Select on C034_LEIDINGMATERIALEN with seven columns. Callers get the same object on each
        /// read, already stripped of earlier filters and ordering, and add their own before
        /// rendering.
        /// </summary>
        protected SqlQuery PipeMaterialQuery
        {
            get
            {
                if (this.m_pipeMaterialQuery != null)
                {
                    // Clearing here is what keeps a WHERE from getPipeMaterial from leaking into
                    // the next getPipeMaterialCollection call, which would otherwise return a
                    // filtered list under a different cache key.
                    this.m_pipeMaterialQuery.Wheres.Clear();
                    this.m_pipeMaterialQuery.OrderByFields.Clear();
                    return this.m_pipeMaterialQuery;
                }

                if (this.m_pipeMaterialQuery == null)
                {
                    // Column set read by CatalogDatabaseSource.CreatePipeMaterial; adding or
                    // removing a field here changes what that mapper finds in the reader.
                    this.m_pipeMaterialQuery = new SqlQuery(QueryType.Select, "C034_LEIDINGMATERIALEN");
                    this.m_pipeMaterialQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_ID"));
                    this.m_pipeMaterialQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_CODE"));
                    this.m_pipeMaterialQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_OMSCHRIJVING"));
                    this.m_pipeMaterialQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_MATERIAAL"));
                    this.m_pipeMaterialQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_WANDRUWHEID"));
                    this.m_pipeMaterialQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_RIBBELS"));
                    this.m_pipeMaterialQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_FLEXIBEL"));
                }

                return this.m_pipeMaterialQuery;
            }
        }

        /// <summary>
        /// Select on C009_HULPSTUKMATERIALEN with only the ID, CODE and OMSCHRIJVING columns, reset
        /// the same way as the pipe template before it is returned.
        /// </summary>
        protected SqlQuery HSMaterialQuery
        {
            get
            {
                if (this.m_hsMaterialQuery != null)
                {
                    this.m_hsMaterialQuery.Wheres.Clear();
                    this.m_hsMaterialQuery.OrderByFields.Clear();
                    return this.m_hsMaterialQuery;
                }

                if (this.m_hsMaterialQuery == null)
                {
                    this.m_hsMaterialQuery = new SqlQuery(QueryType.Select, "C009_HULPSTUKMATERIALEN");
                    this.m_hsMaterialQuery.Fields.Add(new Field("C009_HULPSTUKMATERIALEN", "C009_ID"));
                    this.m_hsMaterialQuery.Fields.Add(new Field("C009_HULPSTUKMATERIALEN", "C009_CODE"));
                    this.m_hsMaterialQuery.Fields.Add(new Field("C009_HULPSTUKMATERIALEN", "C009_OMSCHRIJVING"));
                }

                return this.m_hsMaterialQuery;
            }
        }

        /// <summary>
        /// Select on C135_AUTOCADMATERIALEN with its display columns, joined to both material
        /// tables so that getCADMaterial can filter either by a C135 column or by a C034 or C009
        /// material code.
        /// </summary>
        protected SqlQuery CADMaterialQuery
        {
            get
            {
                if (this.m_acMaterialQuery != null)
                {
                    this.m_acMaterialQuery.Wheres.Clear();
                    this.m_acMaterialQuery.OrderByFields.Clear();
                    return this.m_acMaterialQuery;
                }

                if (this.m_acMaterialQuery == null)
                {
                    this.m_acMaterialQuery = new SqlQuery(QueryType.Select, "C135_AUTOCADMATERIALEN");
                    this.m_acMaterialQuery.Fields.Add(new Field("C135_AUTOCADMATERIALEN", "C135_ID"));
                    this.m_acMaterialQuery.Fields.Add(new Field("C135_AUTOCADMATERIALEN", "C135_CODE"));
                    this.m_acMaterialQuery.Fields.Add(new Field("C135_AUTOCADMATERIALEN", "C135_OMSCHRIJVING"));
                    this.m_acMaterialQuery.Fields.Add(new Field("C135_AUTOCADMATERIALEN", "C135_TEXTURE"));
                    this.m_acMaterialQuery.Fields.Add(new Field("C135_AUTOCADMATERIALEN", "C135_RGBKLEUR"));
                    this.m_acMaterialQuery.Fields.Add(new Field("C135_AUTOCADMATERIALEN", "C135_RGB_AMBIENT"));
                    this.m_acMaterialQuery.Fields.Add(new Field("C135_AUTOCADMATERIALEN", "C135_OPACITY"));
                    this.m_acMaterialQuery.Fields.Add(new Field("C135_AUTOCADMATERIALEN", "C135_REFLECTIVITY"));
                    this.m_acMaterialQuery.Fields.Add(new Field("C135_AUTOCADMATERIALEN", "C135_ACADMATNAME"));
                    // Both joins link a material table's C135_ID column to C135_ID, which is what
                    // lets a C034_CODE or C009_CODE condition pick a CAD row.
                    this.m_acMaterialQuery.Joins.Add(new Join(new Field("C009_HULPSTUKMATERIALEN", "C135_ID"), new Field("C135_AUTOCADMATERIALEN", "C135_ID")));
                    this.m_acMaterialQuery.Joins.Add(new Join(new Field("C034_LEIDINGMATERIALEN", "C135_ID"), new Field("C135_AUTOCADMATERIALEN", "C135_ID")));
                }

                return this.m_acMaterialQuery;
            }
        }

        /// <summary>
        /// Reads pipe and C009 material columns through the C124_AANSLUITMETHODESPERLEIDINGMAT link
        /// table; no column of C007_AANSLUITINGSMETHODES is selected, that table only serves the
        /// filter and the ordering.
        /// </summary>
        protected SqlQuery MaterialForConnectionMethodQuery
        {
            get
            {
                if (this.m_materialForConnectionMethodQuery != null)
                {
                    this.m_materialForConnectionMethodQuery.Wheres.Clear();
                    this.m_materialForConnectionMethodQuery.OrderByFields.Clear();
                    return this.m_materialForConnectionMethodQuery;
                }

                if (this.m_materialForConnectionMethodQuery == null)
                {
                    this.m_materialForConnectionMethodQuery = new SqlQuery(QueryType.Select, "C124_AANSLUITMETHODESPERLEIDINGMAT");
                    this.m_materialForConnectionMethodQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_ID"));
                    this.m_materialForConnectionMethodQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_CODE"));
                    this.m_materialForConnectionMethodQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_OMSCHRIJVING"));
                    this.m_materialForConnectionMethodQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_MATERIAAL"));
                    this.m_materialForConnectionMethodQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_RIBBELS"));
                    this.m_materialForConnectionMethodQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_FLEXIBEL"));
                    this.m_materialForConnectionMethodQuery.Fields.Add(new Field("C009_HULPSTUKMATERIALEN", "C009_ID"));
                    this.m_materialForConnectionMethodQuery.Fields.Add(new Field("C009_HULPSTUKMATERIALEN", "C009_CODE"));
                    this.m_materialForConnectionMethodQuery.Fields.Add(new Field("C009_HULPSTUKMATERIALEN", "C009_OMSCHRIJVING"));
                    // The three joins tie C007, C034 and C009 rows to the link table by their IDs,
                    // so each result row is one link-table row carrying a pipe material and a C009
                    // material.
                    this.m_materialForConnectionMethodQuery.Joins.Add(new Join(new Field("C007_AANSLUITINGSMETHODES", "C007_ID"), new Field("C124_AANSLUITMETHODESPERLEIDINGMAT", "C007_ID")));
                    this.m_materialForConnectionMethodQuery.Joins.Add(new Join(new Field("C034_LEIDINGMATERIALEN", "C034_ID"), new Field("C124_AANSLUITMETHODESPERLEIDINGMAT", "C034_ID")));
                    this.m_materialForConnectionMethodQuery.Joins.Add(new Join(new Field("C009_HULPSTUKMATERIALEN", "C009_ID"), new Field("C124_AANSLUITMETHODESPERLEIDINGMAT", "C009_ID")));
                }

                return this.m_materialForConnectionMethodQuery;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns every pipe material ordered by C034_OMSCHRIJVING. A cached collection is
        /// returned as the same instance to every caller. When the table is empty a new empty
        /// collection is returned but not cached.
        /// </summary>
        public MaterialCollection getPipeMaterialCollection()
        {
            MaterialCollection materialCollection = null;

            try
            {
                SqlQuery sqlQuery = this.PipeMaterialQuery;
                // The ordering becomes part of the rendered SQL and so of the cache key; a
                // different ordering would be stored as a separate entry.
                sqlQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("C034_LEIDINGMATERIALEN", "C034_OMSCHRIJVING")));
                string query = this.m_queryBuilder.RenderSql(sqlQuery);

                // Contains is checked first and the entry is then read by key; a hit skips the
                // database entirely.
                if (this.m_materialCache.Contains("MaterialCollection:" + query))
                    materialCollection = (MaterialCollection)this.m_materialCache["MaterialCollection:" + query];

                if (materialCollection == null)
                {
                    materialCollection = new MaterialCollection();
                    DbCommand cmd = this.m_database.CreateCommand(query);
                    DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();

                    // HasRows guards the loop, so zero rows leave the new collection empty rather
                    // than null.
                    if (dataReader.HasRows)
                    {
                        while (dataReader.Read())
                        {
                            Material item = CatalogDatabaseSource.CreatePipeMaterial(dataReader);
                            materialCollection.Add(item);
                        }
                    }

                    dataReader.Close();
                    // Only non-empty results are stored, so an empty table is queried again on
                    // each call.
                    if (materialCollection != null && materialCollection.Count > 0)
                        this.m_materialCache.Set("MaterialCollection:" + query, materialCollection, CacheType.Day);
                }
            }
            catch (Exception e)
            {
                // Every exception, including a failed cast of a cached entry, is rethrown as
                // TechnicsException carrying e.ToString() as its message, and the original
                // exception object is not passed on.
                throw new TechnicsException(e.ToString());
            }

            return materialCollection;
        }

        /// <summary>
        /// Looks up one pipe material by id, or by code when id is 0. Returns null without a query
        /// when both are missing, and null when no row matches.
        /// </summary>
        public Material getPipeMaterial(int id, string code)
        {
            Material material = null;
            // Guard for id 0 with a null or empty code; no query is rendered and nothing is
            // cached.
            if (id == 0 && string.IsNullOrEmpty(code))
                return material;

            try
            {
                SqlQuery sqlQuery = this.PipeMaterialQuery;
                Field field = null;
                // Id wins over code: id 12 with code "X" filters C034_ID = 12, written without
                // quotes through FieldType.NoQuotes, and ignores "X"; id 0 with code "X" filters
                // C034_CODE as a quoted string.
                if (id != 0)
                    field = new Field("C034_LEIDINGMATERIALEN", "C034_ID", FieldType.NoQuotes, id.ToString());
                else
                    field = new Field("C034_LEIDINGMATERIALEN", "C034_CODE", FieldType.String, code);

                if (field != null)
                    sqlQuery.Wheres.Add(new Where(field, Operator.Equals, true));

                string query = this.m_queryBuilder.RenderSql(sqlQuery);

                // Uses the same "MaterialCollection:" prefix as the collection methods; the WHERE
                // in the rendered SQL is what keeps this entry apart from the list entry.
                if (this.m_materialCache.Contains("MaterialCollection:" + query))
                    material = (Material)this.m_materialCache["MaterialCollection:" + query];

                if (material == null)
                {
                    // The placeholder Material is always replaced: either by the mapped first row
                    // or by null when the reader has no row.
                    material = new Material();
                    DbCommand cmd = this.m_database.CreateCommand(query);
                    DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();

                    if (dataReader.Read())
                    {
                        material = CatalogDatabaseSource.CreatePipeMaterial(dataReader);
                    }
                    else
                        material = null;

                    dataReader.Close();
                    // Only a found material is cached, so lookups of unknown ids or codes reach
                    // the database every time.
                    if (material != null)
                        this.m_materialCache.Set("MaterialCollection:" + query, material, CacheType.Day);
                }
            }
            catch (Exception e)
            {
                throw new TechnicsException(e.ToString());
            }

            return material;
        }

        /// <summary>
        /// Finds the first pipe material whose C034_MATERIAAL column equals the given text. Returns
        /// null for null or empty input and when nothing matches; the row order is whatever the
        /// database returns, since no ordering is added.
        /// </summary>
        public Material getPipeMaterialFromDescription(string description)
        {
            Material material = null;
            if (string.IsNullOrEmpty(description))
                return material;

            try
            {
                SqlQuery sqlQuery = this.PipeMaterialQuery;
                Field field = new Field("C034_LEIDINGMATERIALEN", "C034_MATERIAAL", FieldType.String, description);
                if (field != null)
                    sqlQuery.Wheres.Add(new Where(field, Operator.Equals, true));

                string query = this.m_queryBuilder.RenderSql(sqlQuery);

                if (this.m_materialCache.Contains("MaterialCollection:" + query))
                    material = (Material)this.m_materialCache["MaterialCollection:" + query];

                // Unlike getPipeMaterial no placeholder object is created; material stays null
                // unless Read returns a row.
                if (material == null)
                {
                    DbCommand cmd = this.m_database.CreateCommand(query);
                    DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();

                    if (dataReader.Read())
                    {
                        material = CatalogDatabaseSource.CreatePipeMaterial(dataReader);
                    }

                    dataReader.Close();
                    if (material != null)
                        this.m_materialCache.Set("MaterialCollection:" + query, material, CacheType.Day);
                }
            }
            catch (Exception e)
            {
                throw new TechnicsException(e.ToString());
            }

            return material;
        }

        /// <summary>
        /// Same flow as getPipeMaterialCollection, but on the C009 template, ordered by
        /// C009_OMSCHRIJVING and mapped with CreateHSMaterial.
        /// </summary>
        public MaterialCollection getHSMaterialCollection()
        {
            MaterialCollection materialCollection = null;

            try
            {
                SqlQuery sqlQuery = this.HSMaterialQuery;
                sqlQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("C009_HULPSTUKMATERIALEN", "C009_OMSCHRIJVING")));
                string query = this.m_queryBuilder.RenderSql(sqlQuery);

                if (this.m_materialCache.Contains("MaterialCollection:" + query))
                    materialCollection = (MaterialCollection)this.m_materialCache["MaterialCollection:" + query];

                if (materialCollection == null)
                {
                    materialCollection = new MaterialCollection();
                    DbCommand cmd = this.m_database.CreateCommand(query);
                    DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();

                    if (dataReader.HasRows)
                    {
                        while (dataReader.Read())
                        {
                            Material item = CatalogDatabaseSource.CreateHSMaterial(dataReader);
                            materialCollection.Add(item);
                        }
                    }

                    dataReader.Close();
                    if (materialCollection != null && materialCollection.Count > 0)
                        this.m_materialCache.Set("MaterialCollection:" + query, materialCollection, CacheType.Day);
                }
            }
            catch (Exception e)
            {
                throw new TechnicsException(e.ToString());
            }

            return materialCollection;
        }

        /// <summary>
        /// C009 counterpart of getPipeMaterial: id 5 filters C009_ID = 5, and id 0 with a code
        /// filters C009_CODE; with neither it returns null without a query.
        /// </summary>
        public Material getHSMaterial(int id, string code)
        {
            Material material = null;
            if (id == 0 && string.IsNullOrEmpty(code))
                return material;

            try
            {
                SqlQuery sqlQuery = this.HSMaterialQuery;
                Field field = null;
                if (id != 0)
                    field = new Field("C009_HULPSTUKMATERIALEN", "C009_ID", FieldType.NoQuotes, id.ToString());
                else
                    field = new Field("C009_HULPSTUKMATERIALEN", "C009_CODE", FieldType.String, code);

                if (field != null)
                    sqlQuery.Wheres.Add(new Where(field, Operator.Equals, true));

                string query = this.m_queryBuilder.RenderSql(sqlQuery);

                if (this.m_materialCache.Contains("MaterialCollection:" + query))
                    material = (Material)this.m_materialCache["MaterialCollection:" + query];

                if (material == null)
                {
                    material = new Material();
                    DbCommand cmd = this.m_database.CreateCommand(query);
                    DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();

                    // Only the first row is mapped; if several rows match, the rest are ignored.
                    if (dataReader.Read())
                    {
                        material = CatalogDatabaseSource.CreateHSMaterial(dataReader);
                    }
                    else
                        material = null;

                    dataReader.Close();
                    if (material != null)
                        this.m_materialCache.Set("MaterialCollection:" + query, material, CacheType.Day);
                }
            }
            catch (Exception e)
            {
                throw new TechnicsException(e.ToString());
            }

            return material;
        }

        /// <summary>
        /// Finds the first C009 material whose C009_OMSCHRIJVING equals the given text exactly;
        /// null or empty input returns null without a query, and a miss is not cached.
        /// </summary>
        public Material getHSMaterialFromDescription(string description)
        {
            Material material = null;
            if (string.IsNullOrEmpty(description))
                return material;

            try
            {
                SqlQuery sqlQuery = this.HSMaterialQuery;
                Field field = new Field("C009_HULPSTUKMATERIALEN", "C009_OMSCHRIJVING", FieldType.String, description);
                sqlQuery.Wheres.Add(new Where(field, Operator.Equals, true));

                string query = this.m_queryBuilder.RenderSql(sqlQuery);

                if (this.m_materialCache.Contains("MaterialCollection:" + query))
                    material = (Material)this.m_materialCache["MaterialCollection:" + query];

                if (material == null)
                {
                    material = new Material();
                    DbCommand cmd = this.m_database.CreateCommand(query);
                    DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();

                    if (dataReader.Read())
                    {
                        material = CatalogDatabaseSource.CreateHSMaterial(dataReader);
                    }
                    else
                        material = null;

                    dataReader.Close();
                    if (material != null)
                        this.m_materialCache.Set("MaterialCollection:" + query, material, CacheType.Day);
                }
            }
            catch (Exception e)
            {
                throw new TechnicsException(e.ToString());
            }

            return material;
        }

        /// <summary>
        /// Returns 0 for a null material or one without a code, otherwise the id that GetIdForCode
        /// finds for its code.
        /// </summary>
        public int GetIdForMaterial(Material material)
        {
            if (material == null || string.IsNullOrEmpty(material.Code))
                return 0;

            return this.GetIdForCode(material.Code);
        }

        /// <summary>
        /// Looks up C009_ID for a code in C009_HULPSTUKMATERIALEN only, whatever kind of material
        /// the code came from. Returns 0 when the code is empty or unknown. It builds its own query
        /// instead of using a template, and it has no try block, so database errors reach the
        /// caller unwrapped.
        /// </summary>
        public int GetIdForCode(string code)
        {
            int materialId = 0;

            if (string.IsNullOrEmpty(code))
                return materialId;

            SqlQuery sqlQuery = new SqlQuery(QueryType.Select, "C009_HULPSTUKMATERIALEN");
            sqlQuery.Fields.Add(new Field("C009_HULPSTUKMATERIALEN", "C009_ID"));
            sqlQuery.Wheres.Add(new Where(new Field("C009_HULPSTUKMATERIALEN", "C009_CODE", FieldType.String, code), Operator.Equals, true));
            string query = this.m_queryBuilder.RenderSql(sqlQuery);

            // The cached value is a boxed int stored further down; 0 doubles as the "not found"
            // signal, which is why the next check treats 0 as a cache miss.
            if (this.m_materialCache.Contains("MaterialCollection:" + query))
                materialId = (int)this.m_materialCache["MaterialCollection:" + query];

            if (materialId.Equals(0))
            {
                DbCommand cmd = this.m_database.CreateCommand(query);
                DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
                cmd.Dispose();

                // With no rows materialId stays 0; with several rows only the first one's C009_ID
                // is taken.
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    materialId = dataReader.GetInt("C009_ID");
                }

                dataReader.Close();
                // A 0 result is never cached, so unknown codes are queried again each time.
                if (!materialId.Equals(0))
                {
                    this.m_materialCache.Set("MaterialCollection:" + query, materialId, CacheType.Day);
                }
            }

            return materialId;
        }

        /// <summary>
        /// Returns the distinct pipe materials linked to a connection method code through the link
        /// table, one entry per material code. A null method or one without a code yields a new
        /// empty collection rather than null; a query with no rows also yields an empty collection,
        /// which is not cached.
        /// </summary>
        public MaterialCollection getMaterialsForConnectionMethod(ConnectionMethod connectionMethod)
        {
            MaterialCollection materialCollection = null;

            if (connectionMethod == null || string.IsNullOrEmpty(connectionMethod.Code))
                return new MaterialCollection();

            try
            {
                SqlQuery sqlQuery = this.MaterialForConnectionMethodQuery;
                // Filtered on the given connection method code and ordered by connection method
                // code.
                sqlQuery.Wheres.Add(new Where(new Field("C007_AANSLUITINGSMETHODES", "C007_CODE", FieldType.String, connectionMethod.Code), Operator.Equals, true));
                // Every row already shares the filtered C007_CODE, so this ordering leaves the row
                // order to the database; it does, however, become part of the rendered SQL and so
                // of the cache key.
                sqlQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("C007_AANSLUITINGSMETHODES", "C007_CODE")));
                string query = this.m_queryBuilder.RenderSql(sqlQuery);

                if (this.m_materialCache.Contains("MaterialCollection:" + query))
                    materialCollection = (MaterialCollection)this.m_materialCache["MaterialCollection:" + query];

                if (materialCollection == null)
                {
                    materialCollection = new MaterialCollection();
                    DbCommand cmd = this.m_database.CreateCommand(query);
                    DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();

                    if (dataReader.HasRows)
                    {
                        // A pipe material linked once for each of several C009 materials appears
                        // in several rows; the Contains check on Code keeps only the first of
                        // them.
                        while (dataReader.Read())
                        {
                            // Rows also carry C009 columns, but only the pipe material is mapped
                            // from each one.
                            Material item = CatalogDatabaseSource.CreatePipeMaterial(dataReader);
                            if (item != null && !materialCollection.Contains(item.Code))
                                materialCollection.Add(item);
                        }
                    }

                    dataReader.Close();
                    if (materialCollection != null && materialCollection.Count > 0)
                        this.m_materialCache.Set("MaterialCollection:" + query, materialCollection, CacheType.Day);
                }
            }
            catch (Exception e)
            {
                throw new TechnicsException(e.ToString());
            }

            return materialCollection;
        }

        /// <summary>
        /// Finds a CAD material by C135_ID, or by C135_CODE when id is 0. Returns null when both
        /// are missing or no row matches; found entries are cached under a "CADMaterialCollection:"
        /// prefix, apart from the pipe and C009 entries.
        /// </summary>
        public CADMaterial getCADMaterial(int id, string code)
        {
            CADMaterial cADMaterial = null;
            if (id == 0 && string.IsNullOrEmpty(code))
                return cADMaterial;

            try
            {
                SqlQuery sqlQuery = this.CADMaterialQuery;
                Field field = null;
                if (id != 0)
                    field = new Field("C135_AUTOCADMATERIALEN", "C135_ID", FieldType.NoQuotes, id.ToString());
                else
                    field = new Field("C135_AUTOCADMATERIALEN", "C135_CODE", FieldType.String, code);

                if (field != null)
                    sqlQuery.Wheres.Add(new Where(field, Operator.Equals, true));

                string query = this.m_queryBuilder.RenderSql(sqlQuery);

                if (this.m_materialCache.Contains("CADMaterialCollection:" + query))
                    cADMaterial = (CADMaterial)this.m_materialCache["CADMaterialCollection:" + query];

                if (cADMaterial == null)
                {
                    cADMaterial = new CADMaterial();
                    DbCommand cmd = this.m_database.CreateCommand(query);
                    DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();

                    // The joins can yield more than one row; only the first is mapped into the
                    // result.
                    if (dataReader.Read())
                    {
                        cADMaterial = CatalogDatabaseSource.CreateCADMaterial(dataReader);
                    }
                    else
                        cADMaterial = null;

                    dataReader.Close();
                    if (cADMaterial != null)
                        this.m_materialCache.Set("CADMaterialCollection:" + query, cADMaterial, CacheType.Day);
                }
            }
            catch (Exception e)
            {
                throw new TechnicsException(e.ToString());
            }

            return cADMaterial;
        }

        /// <summary>
        /// Finds the CAD material linked to a material code through the joins in CADMaterialQuery;
        /// null or empty codes return null without a query.
        /// </summary>
        public CADMaterial getCADMaterial(string materialCode, bool isSegment)
        {
            CADMaterial cADMaterial = null;
            if (string.IsNullOrEmpty(materialCode))
                return cADMaterial;

            try
            {
                SqlQuery sqlQuery = this.CADMaterialQuery;
                Field field = null;
                // isSegment picks the material table whose code is matched: ("X", true) filters
                // C034_LEIDINGMATERIALEN.C034_CODE = 'X', while ("X", false) filters
                // C009_HULPSTUKMATERIALEN.C009_CODE = 'X'. The two render different SQL and so get
                // separate cache entries.
                if (isSegment)
                    field = new Field("C034_LEIDINGMATERIALEN", "C034_CODE", FieldType.String, materialCode);
                else
                    field = new Field("C009_HULPSTUKMATERIALEN", "C009_CODE", FieldType.String, materialCode);

                if (field != null)
                    sqlQuery.Wheres.Add(new Where(field, Operator.Equals, true));

                string query = this.m_queryBuilder.RenderSql(sqlQuery);

                if (this.m_materialCache.Contains("CADMaterialCollection:" + query))
                    cADMaterial = (CADMaterial)this.m_materialCache["CADMaterialCollection:" + query];

                if (cADMaterial == null)
                {
                    cADMaterial = new CADMaterial();
                    DbCommand cmd = this.m_database.CreateCommand(query);
                    DbDataReaderHelper dataReader = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();

                    if (dataReader.Read())
                    {
                        cADMaterial = CatalogDatabaseSource.CreateCADMaterial(dataReader);
                    }
                    else
                        cADMaterial = null;

                    dataReader.Close();
                    if (cADMaterial != null)
                        this.m_materialCache.Set("CADMaterialCollection:" + query, cADMaterial, CacheType.Day);
                }
            }
            catch (Exception e)
            {
                throw new TechnicsException(e.ToString());
            }

            return cADMaterial;
        }

        /// <summary>
        /// Binds the collection as the combo's data source, showing Description and using Code as
        /// value, and selects the entry for cSelected when the collection contains it. Any
        /// exception is caught and discarded, so a failure leaves the combo in whatever state the
        /// binding had reached.
        /// </summary>
        public void PipeMaterialCollection2Combo(ComboBox cmbBox, MaterialCollection materialCollection, string cSelected)
        {
            try
            {
                // ValueMember and DisplayMember are set before DataSource, so the control already
                // knows which properties to use when the data is bound.
                cmbBox.ValueMember = "Code";
                cmbBox.DisplayMember = "Description";
                cmbBox.DataSource = materialCollection;
                // Null or empty cSelected leaves the default selection; otherwise the material
                // found by the code indexer is located in Items and its index is selected.
                if (cSelected != null && cSelected.Length > 0 && materialCollection.Contains(cSelected))
                    cmbBox.SelectedIndex = cmbBox.Items.IndexOf(materialCollection[cSelected]);
            }
            catch
            {

            }
        }
        #endregion
    }
}
