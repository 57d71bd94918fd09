/*
 * Loads the ET08_AANVULLENKENMERKEN rows that match one GLN code and one product code, and returns
 * them as an EtAanvullenKenmerkenCollection keyed by EcCode. getAanvullenKenmerkenCollection takes
 * the shared SqlQuery from AanvullenKenmerkenQuery, which comes back with its where and order
 * clauses cleared, adds an equality condition for each code and renders the query to SQL. That
 * SQL, prefixed with CollectionCacheKey and a colon, keys the controller cache. On a miss each row
 * is mapped by CreateAanvullenKenmerk and the collection is cached, even when empty. Failures are
 * rethrown as TechnicsException.
 */
using System;
using System.Text;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog.Etim
{
    /// <summary>
    /// Calls on one instance share a single SqlQuery object, so each lookup must render its SQL
    /// before another lookup reads AanvullenKenmerkenQuery.
    /// </summary>
    public class EtAanvullenKenmerkenController : Controller, IEtAanvullenKenmerkenController
    {
        private const string CollectionCacheKey = "AanvullenKenmerkenCollection";

        private IDatabaseConnection m_database;
        private Cache m_aanvullenKenmerkenCache;
        private IQueryBuilder m_queryBuilder;

        private SqlQuery m_aanvullenKenmerkenQuery;

        public EtAanvullenKenmerkenController()
        {
            // The connection, its query builder and the base class's Cache are fixed at
            // construction and shared by every lookup on this instance.
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_aanvullenKenmerkenCache = Cache;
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

        protected SqlQuery AanvullenKenmerkenQuery
        {
            get
            {
                // Clearing on reuse keeps a previous lookup's GLN and product conditions out of
                // the next query and out of its cache key.
                if (m_aanvullenKenmerkenQuery != null)
                {
                    m_aanvullenKenmerkenQuery.Wheres.Clear();
                    m_aanvullenKenmerkenQuery.OrderByFields.Clear();
                    return m_aanvullenKenmerkenQuery;
                }

                if (m_aanvullenKenmerkenQuery == null)
                {
                    // The GLN and product code columns are selected, but CreateAanvullenKenmerk
                    // does not copy them into the object.
                    m_aanvullenKenmerkenQuery = new SqlQuery(QueryType.Select, "ET08_AANVULLENKENMERKEN");
                    m_aanvullenKenmerkenQuery.Fields.Add(new Field("ET08_AANVULLENKENMERKEN", "ET08_ID"));
                    m_aanvullenKenmerkenQuery.Fields.Add(new Field("ET08_AANVULLENKENMERKEN", "ET08_POSNR"));
                    m_aanvullenKenmerkenQuery.Fields.Add(new Field("ET08_AANVULLENKENMERKEN", "ET08_GLNCODE"));
                    m_aanvullenKenmerkenQuery.Fields.Add(new Field("ET08_AANVULLENKENMERKEN", "ET08_PRODUCTCODE"));
                    m_aanvullenKenmerkenQuery.Fields.Add(new Field("ET08_AANVULLENKENMERKEN", "ET08_ECCODE"));
                    m_aanvullenKenmerkenQuery.Fields.Add(new Field("ET08_AANVULLENKENMERKEN", "ET08_GRENSWAARDECODE"));
                    m_aanvullenKenmerkenQuery.Fields.Add(new Field("ET08_AANVULLENKENMERKEN", "ET08_WAARDENUM"));
                    m_aanvullenKenmerkenQuery.Fields.Add(new Field("ET08_AANVULLENKENMERKEN", "ET08_WAARDEALFA"));
                }

                return m_aanvullenKenmerkenQuery;
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Both codes are required: if either is null or empty, the method returns null without
        /// querying. For ("G", "P") the SQL filters on ET08_GLNCODE = G and ET08_PRODUCTCODE = P.
        /// No ordering is added, so rows arrive in whatever order the database returns them.
        /// </summary>
        public EtAanvullenKenmerkenCollection getAanvullenKenmerkenCollection(string glnCode, string productCode)
        {
            EtAanvullenKenmerkenCollection collection = null;
            if (string.IsNullOrEmpty(glnCode) || string.IsNullOrEmpty(productCode))
            {
                return collection;
            }

            try
            {
                SqlQuery myQuery = AanvullenKenmerkenQuery;

                Field field;

                if (!string.IsNullOrEmpty(glnCode))
                {
                    field = new Field("ET08_AANVULLENKENMERKEN", "ET08_GLNCODE", FieldType.Normal, glnCode);
                    myQuery.Wheres.Add(new Where(field, Operator.Equal, true));
                }

                if (!string.IsNullOrEmpty(productCode))
                {
                    field = new Field("ET08_AANVULLENKENMERKEN", "ET08_PRODUCTCODE", FieldType.Normal, productCode);
                    myQuery.Wheres.Add(new Where(field, Operator.Equal, true));
                }

                // Get an renderd the select query
                string selectQry = m_queryBuilder.RenderSql(myQuery);

                // Check if object is in cache
                if (m_aanvullenKenmerkenCache.Contains(CollectionCacheKey + ":" + selectQry))
                {
                    // A hit returns the collection cached under this exact SQL, without querying.
                    collection = (EtAanvullenKenmerkenCollection)m_aanvullenKenmerkenCache[CollectionCacheKey + ":" + selectQry];
                }

                if (collection == null)
                {
                    collection = new EtAanvullenKenmerkenCollection();

                    System.Data.Common.DbCommand command = m_database.CreateCommand(selectQry);
                    DbDataReaderHelper reader = m_database.ExecuteReader(command);
                    command.Dispose();

                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            EtAanvullenKenmerk kenmerk = CreateAanvullenKenmerk(reader);

                            // If two rows for one product share an EcCode, Add throws
                            // ArgumentException and the catch turns it into a TechnicsException;
                            // rows whose EcCode is null are kept without a key.
                            collection.Add(kenmerk);
                        }
                    }

                    reader.Close();

                    // An empty collection is cached too, so a product without rows is not queried
                    // again while the entry stays in the cache.
                    m_aanvullenKenmerkenCache.Set(CollectionCacheKey + ":" + selectQry, collection, CacheType.ControllerSlidingCache);
                }
            }
            catch (Exception exc)
            {
                // The original exception's ToString text, with its type, message and stack trace,
                // becomes the TechnicsException message.
                throw (new TechnicsException(exc.ToString()));
            }

            return collection;
        }
        #endregion

        #region private methods
        private EtAanvullenKenmerk CreateAanvullenKenmerk(DbDataReaderHelper reader)
        {
            // Maps the current row, so the reader must already be positioned on it. NumValue and
            // StringValue are both filled from their own columns, whichever of the two the row
            // actually uses.
            EtAanvullenKenmerk kenmerk = new EtAanvullenKenmerk()
            {
                Id = reader.GetInt("ET08_ID"),
                PosNr = reader.GetInt("ET08_POSNR"),
                EcCode = reader.GetString("ET08_ECCODE"),
                GrenswaardeCode = reader.GetString("ET08_GRENSWAARDECODE"),
                NumValue = reader.GetDouble("ET08_WAARDENUM"),
                StringValue = reader.GetString("ET08_WAARDEALFA")
            };
            return kenmerk;

        }
        #endregion
    }
    #region collections
    /// <summary>
    /// Items are indexed by EcCode. The array constructor leaves the collection empty for a null
    /// array, and a repeated non-null EcCode makes Add throw.
    /// </summary>
    public class EtAanvullenKenmerkenCollection : System.Collections.ObjectModel.KeyedCollection<string, EtAanvullenKenmerk>
    {
        public EtAanvullenKenmerkenCollection() { }
        public EtAanvullenKenmerkenCollection(EtAanvullenKenmerk[] array)
        {
            if (array == null)
                return;
            for (int i = 0; i < array.Length; i++)
            {
                Add(array[i]);
            }
        }
        protected override string GetKeyForItem(EtAanvullenKenmerk item)
        {
            return (item.EcCode);
        }
    }
    #endregion
}
