/*
 * Reads rows of the ET05_VERTAALAANSLUITMETHODE table into EtAansluitMethode objects. It can load
 * the whole table as a collection keyed by Aansluiting, or filter by GrenswaardeCode, Aansluiting
 * or C007_CODE, with optional extra filters on other columns. Each public lookup takes the shared
 * SqlQuery from AansluitMethodeQuery, which comes back with its where and order clauses emptied,
 * adds its own conditions and renders the query to SQL. The rendered SQL, prefixed with
 * CollectionCacheKey and a colon, is the cache key, so a repeated call with the same filters is
 * answered from the controller cache. On a miss the SQL is run, each row read goes through
 * CreateAansluitMethode, the result is cached, and any exception is rethrown as a
 * TechnicsException.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog.Etim
{
    /// <summary>
    /// One instance keeps one SqlQuery object that every lookup changes in turn, so a lookup must
    /// finish rendering its SQL before another lookup on the same instance reads
    /// AansluitMethodeQuery.
    /// </summary>
    public class EtAansluitMethodeController : Controller, IEtAansluitMethodeController
    {
        /// <summary>
        /// Prefix for every cache entry this controller writes, whether the entry holds a
        /// collection, a list or a single object; the rendered SQL after the colon tells the
        /// entries apart.
        /// </summary>
        private const string CollectionCacheKey = "AansluitMethodeCollection";

        private IDatabaseConnection m_database;
        private Cache m_aansluitMethodeCache;
        private IQueryBuilder m_queryBuilder;

        /// <summary>
        /// Null until AansluitMethodeQuery first builds it, then reused for the life of the
        /// controller.
        /// </summary>
        private SqlQuery m_aansluitMethodeQuery;

        public EtAansluitMethodeController()
        {
            // The connection, its query builder and the base class's Cache are captured once here,
            // so every lookup on this instance uses the same database and cache.
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_aansluitMethodeCache = Cache;
        }

        #region Properties

        /// <summary>
        /// Always reports false; the empty setter discards any assignment.
        /// </summary>
        protected override bool ReadAll
        {
            get
            {
                return false;
            }
            set
            {
                //nothing
            }
        }

        protected SqlQuery AansluitMethodeQuery
        {
            get
            {
                // Reuse path: conditions and ordering left by the previous caller are removed so
                // each caller starts from the bare column list; without this, an earlier lookup's
                // filters would leak into the next SQL and into its cache key.
                if (m_aansluitMethodeQuery != null)
                {
                    m_aansluitMethodeQuery.Wheres.Clear();
                    m_aansluitMethodeQuery.OrderByFields.Clear();
                    return m_aansluitMethodeQuery;
                }

                if (m_aansluitMethodeQuery == null)
                {
                    // First-use path: these nine columns are exactly the ones
                    // CreateAansluitMethode reads by name, so the two lists must stay in step.
                    m_aansluitMethodeQuery = new SqlQuery(QueryType.Select, "ET05_VERTAALAANSLUITMETHODE");
                    m_aansluitMethodeQuery.Fields.Add(new Field("ET05_VERTAALAANSLUITMETHODE", "ET05_ID"));
                    m_aansluitMethodeQuery.Fields.Add(new Field("ET05_VERTAALAANSLUITMETHODE", "ET05_AANSLUITING"));
                    m_aansluitMethodeQuery.Fields.Add(new Field("ET05_VERTAALAANSLUITMETHODE", "C007_CODE"));
                    m_aansluitMethodeQuery.Fields.Add(new Field("ET05_VERTAALAANSLUITMETHODE", "C012_CODE"));
                    m_aansluitMethodeQuery.Fields.Add(new Field("ET05_VERTAALAANSLUITMETHODE", "C009_CODE"));
                    m_aansluitMethodeQuery.Fields.Add(new Field("ET05_VERTAALAANSLUITMETHODE", "C042_CODE"));
                    m_aansluitMethodeQuery.Fields.Add(new Field("ET05_VERTAALAANSLUITMETHODE", "ET05_GRENSWAARDECODE"));
                    m_aansluitMethodeQuery.Fields.Add(new Field("ET05_VERTAALAANSLUITMETHODE", "ET05_PRODUCTSERIE"));
                    m_aansluitMethodeQuery.Fields.Add(new Field("ET05_VERTAALAANSLUITMETHODE", "ET05_ETIMSERIES"));
                }

                return m_aansluitMethodeQuery;
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Loads the whole table without filters, ordered on ET05_AANSLUITING, and returns it keyed
        /// by Aansluiting; because the SQL never varies, later calls are served from one cache
        /// entry for as long as it stays in the cache.
        /// </summary>
        public EtAansluitMethodeCollection getAansluitMethodeCollection()
        {
            EtAansluitMethodeCollection collection = null;

            try
            {
                SqlQuery myQuery = AansluitMethodeQuery;

                myQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("ET05_VERTAALAANSLUITMETHODE", "ET05_AANSLUITING")));

                // Get an renderd the select query
                string selectQry = m_queryBuilder.RenderSql(myQuery);

                // Check if object is in cache
                if (m_aansluitMethodeCache.Contains(CollectionCacheKey + ":" + selectQry))
                {
                    // A hit casts the stored object back to the collection type this method stored
                    // under the key and skips the database.
                    collection = (EtAansluitMethodeCollection)m_aansluitMethodeCache[CollectionCacheKey + ":" + selectQry];
                }

                // Still null here means a miss, so the rows are read and mapped afresh.
                if (collection == null)
                {
                    collection = new EtAansluitMethodeCollection();

                    System.Data.Common.DbCommand command = m_database.CreateCommand(selectQry);
                    DbDataReaderHelper reader = m_database.ExecuteReader(command);
                    command.Dispose();

                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            EtAansluitMethode methode = CreateAansluitMethode(reader);

                            // The collection is keyed by Aansluiting, so only the first row with
                            // a given value is kept.
                            if (methode.Aansluiting == null || !collection.Contains(methode.Aansluiting))
                            {
                                // Rows with a null Aansluiting skip the Contains test and are all
                                // added; KeyedCollection stores such items without putting them in
                                // its key index.
                                collection.Add(methode);
                            }
                        }
                    }

                    reader.Close();

                    // The collection is cached even when the table returned no rows.
                    m_aansluitMethodeCache.Set(CollectionCacheKey + ":" + selectQry, collection, CacheType.ControllerSlidingCache);
                }
            }
            catch (Exception exc)
            {
                // The original exception's ToString text, which includes its type, message and
                // stack trace, becomes the message of the TechnicsException.
                throw (new TechnicsException(exc.ToString()));
            }

            return collection;
        }

        /// <summary>
        /// Get EtAansluitMethode of the specified ETIM name
        /// </summary>
        /// <param name="code">ETIM name</param>
        /// <returns>EtAansluitMethode object</returns>
        public EtAansluitMethode getAansluitMethode(string grenswaardeCode, string code)
        {
            EtAansluitMethode Methode = null;

            // With neither code supplied there is nothing to filter on, so null is returned
            // without a query.
            if (string.IsNullOrEmpty(grenswaardeCode) && string.IsNullOrEmpty(code))
            {
                return Methode;
            }

            try
            {
                SqlQuery myQuery = AansluitMethodeQuery;

                Field field;
                // GrenswaardeCode takes precedence: for ("G1", "K") the query filters on
                // ET05_GRENSWAARDECODE = G1 and "K" is ignored; code is used only when
                // grenswaardeCode is null or empty.
                if (!string.IsNullOrEmpty(grenswaardeCode))
                {
                    field = new Field("ET05_VERTAALAANSLUITMETHODE", "ET05_GRENSWAARDECODE", FieldType.Normal, grenswaardeCode);
                }
                else
                {
                    field = new Field("ET05_VERTAALAANSLUITMETHODE", "ET05_AANSLUITING", FieldType.Normal, code);
                }

                if (field != null)
                {
                    myQuery.Wheres.Add(new Where(field, Operator.Equal, true));
                }

                // Get an renderd the select query
                string selectQry = m_queryBuilder.RenderSql(myQuery);

                // Check if object is in cache
                if (m_aansluitMethodeCache.Contains(CollectionCacheKey + ":" + selectQry))
                {
                    // A hit returns the object cached under this exact SQL, without querying.
                    Methode = (EtAansluitMethode)m_aansluitMethodeCache[CollectionCacheKey + ":" + selectQry];
                }

                if (Methode == null)
                {
                    // When no row matches, this empty object remains the result and is cached like
                    // a real match, so later identical calls get it back from the cache; when
                    // several rows match, only the first is used.
                    Methode = new EtAansluitMethode();

                    System.Data.Common.DbCommand command = m_database.CreateCommand(selectQry);
                    DbDataReaderHelper reader = m_database.ExecuteReader(command);
                    command.Dispose();

                    if (reader.Read())
                    {
                        Methode = CreateAansluitMethode(reader);

                    }
                    reader.Close();

                    if (Methode != null)
                    {
                        m_aansluitMethodeCache.Set(CollectionCacheKey + ":" + selectQry, Methode, CacheType.ControllerSlidingCache);
                    }
                }
            }
            catch (Exception exc)
            {
                throw (new TechnicsException(exc.ToString()));
            }

            return Methode;
        }

        /// <summary>
        /// Get EtAansluitMethodes of the specified ETIM name
        /// </summary>
        /// <param name="code">ETIM name</param>
        /// <returns>List of EtAansluitMethode objects</returns>
        public IList<EtAansluitMethode> getAansluitMethodes(string grenswaardeCode, string code, Manufacturer manufacturer, Material material, string productSerie, string etimSeries)
        {
            IList<EtAansluitMethode> Methode = null;

            // Returns null before any query when both codes are empty; otherwise returns a list
            // that may be empty.
            if (string.IsNullOrEmpty(grenswaardeCode) && string.IsNullOrEmpty(code))
            {
                return Methode;
            }

            try
            {
                SqlQuery myQuery = AansluitMethodeQuery;

                Field field;
                // Same precedence as getAansluitMethode: grenswaardeCode is used when given,
                // otherwise code.
                if (!string.IsNullOrEmpty(grenswaardeCode))
                {
                    field = new Field("ET05_VERTAALAANSLUITMETHODE", "ET05_GRENSWAARDECODE", FieldType.Normal, grenswaardeCode);
                }
                else
                {
                    field = new Field("ET05_VERTAALAANSLUITMETHODE", "ET05_AANSLUITING", FieldType.Normal, code);
                }

                if (field != null)
                {
                    myQuery.Wheres.Add(new Where(field, Operator.Equal, true));
                }

                // Each optional filter below is added only when its value is present; an absent
                // manufacturer, material, product series or ETIM series leaves that column
                // unconstrained. Each filter is a Where on the column's value, with a nested
                // is-null Where on the same column.
                if (manufacturer != null && !string.IsNullOrEmpty(manufacturer.Code))
                {
                    Where manwhere = null;
                    //volgorde is belangrijk hier!! 
                    manwhere = new Where(new Field("ET05_VERTAALAANSLUITMETHODE", "C012_CODE", FieldType.Normal, manufacturer.Code), Operator.Equal, true);
                    manwhere.Wheres.Add(new Where(new Field("ET05_VERTAALAANSLUITMETHODE", "C012_CODE", FieldType.Expression, " is null"), Operator.Is, false));

                    myQuery.Wheres.Add(manwhere);

                }

                if (material != null && !string.IsNullOrEmpty(material.Code))
                {
                    Where maatwhere = null;                    
                    maatwhere = new Where(new Field("ET05_VERTAALAANSLUITMETHODE", "C009_CODE", FieldType.Normal, material.Code.ToString()), Operator.Equal, true);
                    maatwhere.Wheres.Add(new Where(new Field("ET05_VERTAALAANSLUITMETHODE", "C009_CODE", FieldType.Expression, " is null"), Operator.Is, false));

                    myQuery.Wheres.Add(maatwhere);

                }

                // productSerie and etimSeries are plain strings, so only a null or empty value
                // skips their filter.
                if (!string.IsNullOrEmpty(productSerie))
                {
                    Where serieWhere = null;                    
                    serieWhere = new Where(new Field("ET05_VERTAALAANSLUITMETHODE", "ET05_PRODUCTSERIE", FieldType.Normal, productSerie), Operator.Equal, true);
                    serieWhere.Wheres.Add(new Where(new Field("ET05_VERTAALAANSLUITMETHODE", "ET05_PRODUCTSERIE", FieldType.Expression, " is null"), Operator.Is, false));

                    myQuery.Wheres.Add(serieWhere);

                }

                if (!string.IsNullOrEmpty(etimSeries))
                {
                    Where eWhere = null;                    
                    eWhere = new Where(new Field("ET05_VERTAALAANSLUITMETHODE", "ET05_ETIMSERIES", FieldType.Normal, etimSeries), Operator.Equal, true);
                    eWhere.Wheres.Add(new Where(new Field("ET05_VERTAALAANSLUITMETHODE", "ET05_ETIMSERIES", FieldType.Expression, " is null"), Operator.Is, false));

                    myQuery.Wheres.Add(eWhere);

                }

                //order by
                myQuery.OrderByFields.Add(new OrderByField(false, 0, new Field("ET05_VERTAALAANSLUITMETHODE", "ET05_ETIMSERIES")));
                // Rows are ordered on ETIM series, then product series, then C012_CODE, then
                // C009_CODE, so a caller taking the first list entry gets the row that sorts first
                // on these columns.
                myQuery.OrderByFields.Add(new OrderByField(false, 0, new Field("ET05_VERTAALAANSLUITMETHODE", "ET05_PRODUCTSERIE")));

                myQuery.OrderByFields.Add(new OrderByField(false, 1, new Field("ET05_VERTAALAANSLUITMETHODE", "C012_CODE")));
                myQuery.OrderByFields.Add(new OrderByField(false, 2, new Field("ET05_VERTAALAANSLUITMETHODE", "C009_CODE")));

                // Get an renderd the select query
                string selectQry = m_queryBuilder.RenderSql(myQuery);

                // Check if object is in cache
                if (m_aansluitMethodeCache.Contains(CollectionCacheKey + ":" + selectQry))
                {
                    // A hit returns the list cached under this exact SQL.
                    Methode = (IList<EtAansluitMethode>)m_aansluitMethodeCache[CollectionCacheKey + ":" + selectQry];
                }

                if (Methode == null)
                {
                    Methode = new List<EtAansluitMethode>();

                    System.Data.Common.DbCommand command = m_database.CreateCommand(selectQry);
                    DbDataReaderHelper reader = m_database.ExecuteReader(command);
                    command.Dispose();

                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            EtAansluitMethode methode = CreateAansluitMethode(reader);

                            // List.Contains compares with EtAansluitMethode's Equals, and each row
                            // is a new object from CreateAansluitMethode, so a row is skipped only
                            // when that Equals reports it equal to one already in the list.
                            if (!Methode.Contains(methode))
                            {
                                Methode.Add(methode);
                            }
                        }

                    }
                    reader.Close();

                    // Empty results are not cached, so a filter that matches nothing queries the
                    // database again on every call.
                    if (Methode != null && Methode.Count > 0)
                    {
                        m_aansluitMethodeCache.Set(CollectionCacheKey + ":" + selectQry, Methode, CacheType.ControllerSlidingCache);
                    }
                }
            }
            catch (Exception exc)
            {
                throw (new TechnicsException(exc.ToString()));
            }

            return Methode;
        }

        /// <summary>
        /// Looks up one row by exact C007_CODE and returns null when the argument is null or empty.
        /// The argument is compared with the stored value as given; CreateAansluitMethode strips a
        /// trailing x only for the connection-method lookup, so "AB12x" matches a row stored as
        /// AB12x and resolves connection method AB12.
        /// </summary>
        public EtAansluitMethode getEtAansluitMethode(string c007_code)
        {
            EtAansluitMethode methode = null;

            if (string.IsNullOrEmpty(c007_code))
            {
                return methode;
            }

            try
            {
                SqlQuery myQuery = AansluitMethodeQuery;

                Field field = new Field("ET05_VERTAALAANSLUITMETHODE", "C007_CODE", FieldType.Normal, c007_code);

                if (field != null)
                {
                    myQuery.Wheres.Add(new Where(field, Operator.Equal, true));
                }

                // Get an renderd the select query
                string selectQry = m_queryBuilder.RenderSql(myQuery);

                // Check if object is in cache
                if (m_aansluitMethodeCache.Contains(CollectionCacheKey + ":" + selectQry))
                {
                    methode = (EtAansluitMethode)m_aansluitMethodeCache[CollectionCacheKey + ":" + selectQry];
                }

                if (methode == null)
                {
                    // As in getAansluitMethode, this empty object is returned and cached when no
                    // row matches, and only the first matching row is used.
                    methode = new EtAansluitMethode();

                    System.Data.Common.DbCommand command = m_database.CreateCommand(selectQry);
                    DbDataReaderHelper reader = m_database.ExecuteReader(command);
                    command.Dispose();

                    if (reader.Read())
                    {
                        methode = CreateAansluitMethode(reader);
                    }
                    reader.Close();

                    if (methode != null)
                    {
                        m_aansluitMethodeCache.Set(CollectionCacheKey + ":" + selectQry, methode, CacheType.ControllerSlidingCache);
                    }
                }
            }
            catch (Exception exc)
            {
                throw (new TechnicsException(exc.ToString()));
            }

            return methode;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Maps the current reader row, so the reader must already be positioned on a row by Read.
        /// For each row, a new ConnectionMethodController, ManufacturerController and
        /// MaterialController are created, each called with 0 as its first argument and the row's
        /// code.
        /// </summary>
        private EtAansluitMethode CreateAansluitMethode(DbDataReaderHelper reader)
        {
            int id = reader.GetInt("ET05_ID");
            string aansluiting = reader.GetString("ET05_AANSLUITING");
            string code = reader.GetString("C007_CODE");
            // A trailing lowercase x is cut off before the connection-method lookup: "AB12x"
            // becomes "AB12". EndsWith compares case-sensitively here, so "AB12X" is left
            // unchanged.
            if(code.EndsWith("x"))
            {
                code = code.Substring(0, code.Length - 1);
            }

            EtAansluitMethode methode = new EtAansluitMethode()
            {
                Id = id,
                GrenswaardeCode = reader.GetString("ET05_GRENSWAARDECODE"),
                Aansluiting = aansluiting,
                ConnectionMethod = new ConnectionMethodController().getConnectionMethod(0, code, false),
                Manufacturer = new ManufacturerController().getManufacturer(0, reader.GetString("C012_CODE")),
                Material = new MaterialController().getHSMaterial(0, reader.GetString("C009_CODE")),
                PartFamilyCode = reader.GetString("C042_CODE") + string.Empty,
                ProductSerie = reader.GetString("ET05_PRODUCTSERIE") + string.Empty,
                EtimSeries = reader.GetString("ET05_ETIMSERIES") + string.Empty
            };
            return methode;

        }
        #endregion
    }
    #region collections
    /// <summary>
    /// Items are indexed by Aansluiting; adding a second item with the same non-null Aansluiting
    /// makes Add throw ArgumentException, so callers check Contains first, as
    /// getAansluitMethodeCollection does.
    /// </summary>
    public class EtAansluitMethodeCollection : System.Collections.ObjectModel.KeyedCollection<string, EtAansluitMethode>
    {
        public EtAansluitMethodeCollection() { }
        public EtAansluitMethodeCollection(EtAansluitMethode[] array)
        {
            // A null array gives an empty collection; otherwise items are added in array order,
            // and a repeated Aansluiting in the array throws.
            if (array == null)
                return;
            for (int i = 0; i < array.Length; i++)
            {
                Add(array[i]);
            }
        }
        protected override string GetKeyForItem(EtAansluitMethode item)
        {
            // A null Aansluiting yields a null key, which KeyedCollection accepts without indexing
            // the item.
            return (item.Aansluiting);
        }
    }
    #endregion
}
