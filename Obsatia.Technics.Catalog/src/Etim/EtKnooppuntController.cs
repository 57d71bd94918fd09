/*
 * Reads filter products for connection nodes from ET11_KNOOPPUNTKLASSE and caches every result
 * under "Knooppunt:" plus the rendered SQL. Both public lookups take the reusable KnooppuntQuery
 * and filter it by connection feature value. GetFilterProductForConnection also filters by one
 * node code and turns the first row into a Product. GetFilterProductsForConnection also filters by
 * product type and builds a dictionary keyed by node code. Both turn a row into a product through
 * CreateFilterProduct, which sets the product class and at most one shape feature.
 */
using System;
using System.Collections.Generic;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Data
.Database;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Generic;
using Obsatia.Technics.Exceptions;
using RalneFen.Definitions;

namespace Obsatia.Technics.Catalog.Etim
{
    /// <summary>
    /// Controller which reads filter products for connection nodes.
    /// </summary>
    public class EtKnooppuntController : Controller
    {
        #region Fields
        private IDatabaseConnection m_database;
        private Cache m_knooppuntCache;
        private IQueryBuilder m_queryBuilder;
        #endregion

        #region Queries
        private SqlQuery m_knooppuntQuery;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the EtKnooppuntController class
        /// </summary>
        public EtKnooppuntController()
            : base()
        {
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_knooppuntCache = Cache;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a boolean value that indictes if the controller will read all records that match a query.
        /// </summary>
        protected override bool ReadAll
        {
            // Fixed to false; the setter discards whatever value it is given.
            get { return false; }
            set { }
        }

        /// <summary>
        /// Gets the SQL to lookup the connection node class.
        /// </summary>
        protected SqlQuery KnooppuntQuery
        {
            get
            {
                // The query object is shared by both lookups and reused across calls. Each read
                // clears its conditions and ordering, so it must be fetched here first and only
                // then given new conditions.
                if (m_knooppuntQuery != null)
                {
                    m_knooppuntQuery.Wheres.Clear();
                    m_knooppuntQuery.OrderByFields.Clear();
                }
                else if (m_knooppuntQuery == null)
                {
                    // Built on first use and selects every column that CreateFilterProduct and the
                    // dictionary lookup read, including C040_CODE for the dictionary key.
                    m_knooppuntQuery = new SqlQuery(QueryType.Select, "ET11_KNOOPPUNTKLASSE");
                    m_knooppuntQuery.Fields.Add(new Field("ET11_KNOOPPUNTKLASSE", "ET11_ID"));
                    m_knooppuntQuery.Fields.Add(new Field("ET11_KNOOPPUNTKLASSE", "ET11_AANSLUITFEATUREVALUE"));
                    m_knooppuntQuery.Fields.Add(new Field("ET11_KNOOPPUNTKLASSE", "C040_CODE"));
                    m_knooppuntQuery.Fields.Add(new Field("ET11_KNOOPPUNTKLASSE", "ET11_ECCLASS"));
                    m_knooppuntQuery.Fields.Add(new Field("ET11_KNOOPPUNTKLASSE", "ET11_VORMFEATUREVALUE"));
                    m_knooppuntQuery.Fields.Add(new Field("ET11_KNOOPPUNTKLASSE", "ET11_PRODUCTTYPE"));
                }
                return m_knooppuntQuery;
            }
        }
        #endregion

        #region Methods
        public Product GetFilterProductForConnection(string etConnectionCode, string knooppuntCode)
        {
            Product Result = null;

            // Both codes are required; if either is null or empty the result is null and no query
            // runs.
            if ((string.IsNullOrEmpty(etConnectionCode))||(string.IsNullOrEmpty(knooppuntCode))) { return Result; }

            try
            {
                SqlQuery query = this.KnooppuntQuery;

                // Both codes are bound as FieldType.Int values even though they arrive as strings.
                Field m_fieldConnectionCode = new Field("ET11_KNOOPPUNTKLASSE", "ET11_AANSLUITFEATUREVALUE", FieldType.Int, etConnectionCode);
                query.Wheres.Add(new Where(m_fieldConnectionCode, Operator.EqualTo, true));

                Field m_fieldKnooppuntCode = new Field("ET11_KNOOPPUNTKLASSE", "C040_CODE", FieldType.Int, knooppuntCode);
                query.Wheres.Add(new Where(m_fieldKnooppuntCode, Operator.EqualTo, true));

                string sql = m_queryBuilder.RenderSql(query);

                // Each connection and node pair renders different SQL, so each pair has its own
                // cache entry.
                if (m_knooppuntCache.Contains("Knooppunt:" + sql))
                {
                    Result = (Product)m_knooppuntCache["Knooppunt:" + sql];
                }

                if (Result == null)
                {
                    // When no row matches, this empty Product is what gets returned and cached,
                    // not null.
                    Result = new Product();

                    System.Data.Common.DbCommand command = this.m_database.CreateCommand(sql.ToString());
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();

                    // Only the first matching row becomes the result.
                    if (dataReader.Read())
                    {
                        Result = this.CreateFilterProduct(dataReader);
                    }

                    dataReader.Close();

                    if (Result != null)
                    {
                        m_knooppuntCache.Set("Knooppunt:" + sql, Result, CacheType.Slow);
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure is rethrown as a TechnicsException holding the original exception's
                // full text.
                throw new TechnicsException(exc.ToString());
            }

            return Result;
        }



        /// <summary>
        /// Returns the filterproducts with product-features and productclass for a connection code and a productionType.
        /// </summary>
        /// <param name="etConnectionCode">ETIM code of the connection i.e. EC000340</param>
        /// <param name="productType">ProductType of an accessory. When null or empty it returns filterproducts for normal products.</param>
        /// <returns>A dictonary with filterproducts where the key is the knooppunt code.</returns>
        public Dictionary<string, Product> GetFilterProductsForConnection(string etConnectionCode, string productType)
        {
            Dictionary<string, Product> Result = null;

            // Only the connection code is required; a null or empty productType changes the filter
            // instead of ending the call.
            if (string.IsNullOrEmpty(etConnectionCode)) { return Result; }

            try
            {
                SqlQuery query = this.KnooppuntQuery;

                Field m_fieldConnectionCode = new Field("ET11_KNOOPPUNTKLASSE", "ET11_AANSLUITFEATUREVALUE", FieldType.Int, etConnectionCode);
                query.Wheres.Add(new Where(m_fieldConnectionCode, Operator.EqualTo, true));

                if (string.IsNullOrEmpty(productType))
                {
                  // With no product type, an Is condition carrying the text " is null" is added on
                  // ET11_PRODUCTTYPE in place of an equality test.
                  Field m_fieldProductType = new Field("ET11_KNOOPPUNTKLASSE", "ET11_PRODUCTTYPE", FieldType.String, " is null");
                  query.Wheres.Add(new Where(m_fieldProductType, Operator.Is, true));
                }
                else
                {
                  // A given product type is matched by equality and bound as an Int, like the
                  // connection code.
                  Field m_fieldProductType = new Field("ET11_KNOOPPUNTKLASSE", "ET11_PRODUCTTYPE", FieldType.Int, productType);
                  query.Wheres.Add(new Where(m_fieldProductType, Operator.EqualTo, true));
                }

                string sql = m_queryBuilder.RenderSql(query);

                if (m_knooppuntCache.Contains("Knooppunt:" + sql))
                {
                  // A cache hit returns the dictionary stored by an earlier call with the same
                  // rendered SQL.
                  Result = (Dictionary<string, Product>)m_knooppuntCache["Knooppunt:" + sql];
                }

                if (Result == null)
                {
                  Result = new Dictionary<string, Product>();

                  System.Data.Common.DbCommand command = this.m_database.CreateCommand(sql.ToString());
                  DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                  command.Dispose();

                  // When no rows match, the loop is skipped and an empty dictionary is returned
                  // and cached.
                  if (dataReader.HasRows)
                  {
                    while (dataReader.Read())
                    {
                      Product filterProduct = this.CreateFilterProduct(dataReader);
                      if (filterProduct != null)
                      {
                        string knooppuntCode = dataReader.GetString("C040_CODE");
                        // Rows with an empty node code are dropped. For a repeated node code only
                        // the first row read is kept, and since no ordering is set, which row
                        // comes first depends on the database.
                        if ((!string.IsNullOrEmpty(knooppuntCode)) && (!Result.ContainsKey(knooppuntCode)))
                        {
                          Result.Add(knooppuntCode, filterProduct);
                        }
                      }
                    }
                  }

                  dataReader.Close();

                  if (Result != null)
                  {
                    // Even an empty dictionary is cached, so a connection with no nodes is not
                    // queried again for the same filter.
                    m_knooppuntCache.Set("Knooppunt:" + sql, Result, CacheType.Slow);
                  }
                }              
            }
            catch (Exception exc)
            {
                // Any failure is rethrown as a TechnicsException holding the original exception's
                // full text.
                throw new TechnicsException(exc.ToString());
            }

            return Result;
        }

        /// <summary>
        /// Reads the reader's current row, so it must be called only after a successful Read. It
        /// never returns null: the product always has its class set from ET11_ECCLASS.
        /// </summary>
        private Product CreateFilterProduct(DbDataReaderHelper reader)
        {
            Product filterProduct = new Product();
            filterProduct.ProductClassID = reader.GetString("ET11_ECCLASS");
            string filterValueID = reader.GetString("ET11_VORMFEATUREVALUE");
            if (!string.IsNullOrEmpty(filterValueID))
            {
                ProductFeature filterFeature = new ProductFeature();
                // The shape value is stored under the fixed feature id EF000051.
                filterFeature.ID = "EF000051";
                filterFeature.ValueID = filterValueID;
                // Features is replaced by a new list holding just this one feature; when the shape
                // value is empty, Features is not assigned here.
                filterProduct.Features = new List<ProductFeature>();
                filterProduct.Features.Add(filterFeature);
            }
            return filterProduct;
        }
        #endregion
    }
}
