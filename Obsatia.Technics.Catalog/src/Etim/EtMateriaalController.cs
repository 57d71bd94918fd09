/*
 * Reads rows from ET04_VERTAALMATERIAAL, joined to the C009 and C012 tables, and turns each row
 * into an EtMateriaal whose Material is fetched through a MaterialController. The three public
 * lookups share one reused SqlQuery. Each adds its own filter and order, renders the query to SQL
 * and uses that SQL text, with a prefix, as the cache key. On a cache miss the query runs on the
 * default connection, rows pass through CreateMateriaal, and the result is stored in the cache.
 * Failures are rethrown as TechnicsException carrying the full exception text.
 */
using System;
using System.Data.Common;
using System.Text;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog.Etim {
    public class EtMateriaalController : Controller, IEtMateriaalController {
        private IDatabaseConnection m_database;
        /// <summary>
        /// Cache taken from the base Controller; every entry written here is keyed by
        /// "MateriaalCollection:" plus the rendered SQL.
        /// </summary>
        private Cache m_materiaalCache;
        private IQueryBuilder m_queryBuilder;
        /// <summary>
        /// Built once by MateriaalQuery and reused by every lookup, so a lookup's filters and order
        /// only last until the next get of that property.
        /// </summary>
        private SqlQuery m_materiaalQuery;

        public EtMateriaalController() {
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_materiaalCache = this.Cache;
        }

        /// <summary>
        /// Fixed at false; the empty setter discards any assigned value.
        /// </summary>
        protected override bool ReadAll {
            get { return false; }

            set { }
        }

        protected SqlQuery MateriaalQuery {
            get {
                // On reuse, the old filters and order are cleared so one lookup's conditions never
                // leak into the next, while the fields and joins stay.
                if(m_materiaalQuery != null) {
                    this.m_materiaalQuery.Wheres.Clear();
                    this.m_materiaalQuery.OrderByFields.Clear();

                    return this.m_materiaalQuery;
                }

                if(m_materiaalQuery == null) {
                    // First use builds the select. It takes four ET04 columns, C012_ID from
                    // C009_HULPSTUKMATERIALEN and C012_CODE from C012_FABRIKANTEN_LEVERANCIERS,
                    // reached by joins on C009_CODE and C012_ID.
                    this.m_materiaalQuery = new SqlQuery(QueryType.Select, "ET04_VERTAALMATERIAAL");

                    this.m_materiaalQuery.Fields.Add(new Field("ET04_VERTAALMATERIAAL", "ET04_ID"));
                    this.m_materiaalQuery.Fields.Add(new Field("ET04_VERTAALMATERIAAL", "ET04_MATERIAAL"));
                    this.m_materiaalQuery.Fields.Add(new Field("ET04_VERTAALMATERIAAL", "C009_CODE"));
                    this.m_materiaalQuery.Fields.Add(new Field("ET04_VERTAALMATERIAAL", "ET04_GRENSWAARDECODE"));
                    this.m_materiaalQuery.Fields.Add(new Field("C009_HULPSTUKMATERIALEN", "C012_ID"));
                    this.m_materiaalQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE"));

                    this.m_materiaalQuery.Joins.Add(new Join(new Field("C009_HULPSTUKMATERIALEN", "C009_CODE"), new Field("ET04_VERTAALMATERIAAL", "C009_CODE")));
                    this.m_materiaalQuery.Joins.Add(new Join(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_ID"), new Field("C009_HULPSTUKMATERIALEN", "C012_ID")));
                }

                return this.m_materiaalQuery;
            }
        }

        /// <summary>
        /// Returns every row, ordered by ET04_MATERIAAL. The collection is cached under its SQL, so
        /// later calls get the same instance back, even when it is empty.
        /// </summary>
        public EtMateriaalCollection getMateriaalCollection() {
            EtMateriaalCollection collection = null;

            try {
                SqlQuery query = MateriaalQuery;
                // Writes through the field rather than the local, but both point at the same
                // object returned by MateriaalQuery.
                this.m_materiaalQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("ET04_VERTAALMATERIAAL", "ET04_MATERIAAL")));

                string sql = m_queryBuilder.RenderSql(query);

                if(m_materiaalCache.Contains("MateriaalCollection:" + sql)) {
                    collection = (EtMateriaalCollection)this.m_materiaalCache["MateriaalCollection:" + sql];
                }

                if(collection == null) {
                    collection = new EtMateriaalCollection();
                    DbCommand cmd = this.m_database.CreateCommand(sql);
                    DbDataReaderHelper helper = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();
                    if(helper.HasRows) {
                        while(helper.Read()) {
                            EtMateriaal etMateriaal = CreateMateriaal(helper);
                            // The collection keys on Materiaal, so two rows with the same
                            // ET04_MATERIAAL make Add throw, which surfaces as a
                            // TechnicsException.
                            collection.Add(etMateriaal);
                        }
                    }

                    helper.Close();

                    this.m_materiaalCache.Set("MateriaalCollection:" + sql, collection, CacheType.Normal);
                }
            }
            catch(Exception exc) {
                // Wraps any failure, including a cached entry of the wrong type failing the cast,
                // into a TechnicsException whose message holds the full exception text with its
                // stack trace.
                throw new TechnicsException(exc.ToString());
            }

            return collection;
        }

        /// <summary>
        /// Finds one material by GrenswaardeCode, or by Materiaal text when no GrenswaardeCode is
        /// given; returns null only when both are empty.
        /// </summary>
        public EtMateriaal getMateriaal(string grenswaardeCode, string code, Manufacturer manufacturer) {
            EtMateriaal etMateriaal = null;

            if(string.IsNullOrEmpty(grenswaardeCode) && string.IsNullOrEmpty(code)) {
                return etMateriaal;
            }

            try {
                SqlQuery query = MateriaalQuery;

                Field field = null;

                if(!string.IsNullOrEmpty(grenswaardeCode)) {
                    field = new Field("ET04_VERTAALMATERIAAL", "ET04_GRENSWAARDECODE", FieldType.String, grenswaardeCode);
                } else {
                    field = new Field("ET04_VERTAALMATERIAAL", "ET04_MATERIAAL", FieldType.String, code);
                }

                if(field != null) {
                    query.Wheres.Add(new Where(field, Operator.EqualTo, true));
                }

                // With a manufacturer code, adds a C012_CODE equality condition with a nested
                // condition holding the raw text " is null" for C012_ID; how the two combine is
                // left to the query builder's rendering.
                if(manufacturer != null && !string.IsNullOrEmpty(manufacturer.Code)) {
                    Where subWhere = null;

                    subWhere = new Where(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE", FieldType.String, manufacturer.Code), Operator.EqualTo, true);
                    subWhere.Wheres.Add(new Where(new Field("C009_HULPSTUKMATERIALEN", "C012_ID", FieldType.Stuff, " is null"), Operator.In, false));

                    query.Wheres.Add(subWhere);
                }

                // Only the first row is read, so this order on C012_CODE decides which match wins
                // when several rows qualify.
                query.OrderByFields.Add(new OrderByField(false, 0, new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE")));

                string sql = m_queryBuilder.RenderSql(query);

                // This key prefix matches the collection's; the WHERE part of the SQL keeps the
                // entries apart, and the cast depends on that.
                if(m_materiaalCache.Contains("MateriaalCollection:" + sql)) {
                    etMateriaal = (EtMateriaal)this.m_materiaalCache["MateriaalCollection:" + sql];
                }

                if(etMateriaal == null) {
                    // If no row is read, this empty EtMateriaal survives. A miss therefore returns
                    // and caches an object with Id 0 and empty Materiaal rather than null.
                    etMateriaal = new EtMateriaal();
                    DbCommand cmd = this.m_database.CreateCommand(sql);
                    DbDataReaderHelper helper = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();
                    
                    if(helper.Read()) {
                        etMateriaal = CreateMateriaal(helper);
                    }

                    helper.Close();

                    if(etMateriaal != null) {
                        this.m_materiaalCache.Set("MateriaalCollection:" + sql, etMateriaal, CacheType.Normal);
                    }
                }
            }
            catch(Exception exc) {
                throw new TechnicsException(exc.ToString());
            }

            return etMateriaal;
        }

        /// <summary>
        /// Finds one material by its C009_CODE with no ordering, so the first row the database
        /// returns is used; no match gives the same empty object as getMateriaal.
        /// </summary>
        public EtMateriaal getEtMateriaal(string c009_code) {
            EtMateriaal etMateriaal = null;

            if(string.IsNullOrEmpty(c009_code)) {
                return etMateriaal;
            }

            try {
                SqlQuery query = MateriaalQuery;

                Field field = new Field("ET04_VERTAALMATERIAAL", "C009_CODE", FieldType.String, c009_code);

                if(field != null) {
                    query.Wheres.Add(new Where(field, Operator.EqualTo, true));
                }

                string sql = m_queryBuilder.RenderSql(query);

                if(m_materiaalCache.Contains("MateriaalCollection:" + sql)) {
                    etMateriaal = (EtMateriaal)this.m_materiaalCache["MateriaalCollection:" + sql];
                }

                if(etMateriaal == null) {
                    etMateriaal = new EtMateriaal();
                    DbCommand cmd = this.m_database.CreateCommand(sql);
                    DbDataReaderHelper helper = this.m_database.ExecuteReader(cmd);
                    cmd.Dispose();

                    if(helper.Read()) {
                        etMateriaal = CreateMateriaal(helper);
                    }

                    helper.Close();

                    if(etMateriaal != null) {
                        this.m_materiaalCache.Set("MateriaalCollection:" + sql, etMateriaal, CacheType.Normal);
                    }
                }
            }
            catch(Exception exc) {
                throw new TechnicsException(exc.ToString());
            }

            return etMateriaal;
        }

        /// <summary>
        /// Maps the current reader row by column name; the ET04_GRENSWAARDECODE read happens inside
        /// the object initializer.
        /// </summary>
        private EtMateriaal CreateMateriaal(DbDataReaderHelper reader) {
            int id = reader.GetInt("ET04_ID");
            string materiaal = reader.GetString("ET04_MATERIAAL");
            string c009Code = reader.GetString("C009_CODE");

            // Creates a new MaterialController for each row, and each one calls getHSMaterial with
            // 0 and the row's C009_CODE, so loading the full collection makes one such lookup per
            // row.
            MaterialController materialController = new MaterialController();

            EtMateriaal etMateriaal = new EtMateriaal() {
                Id = id,
                GrenswaardeCode = reader.GetString("ET04_GRENSWAARDECODE"),
                Materiaal = materiaal,
                Material = materialController.getHSMaterial(Convert.ToInt32(0), c009Code)
            };
            
            return etMateriaal;
        }
    }
}
