/*
 * Reads category rows from R144_CATEGORIES, turns each row into an RvtCategory and keeps the
 * results in a memory cache keyed by the rendered SQL. Every read starts from the shared
 * CategoryQuery, which is reset on each access. The caller then adds its filter or ordering,
 * renders the SQL, and checks the cache before running the command. Results can be bound to a
 * WinForms ComboBox by code and description. A failure while querying is rethrown as a
 * TechnicsException.
 */
namespace Obsatia.Technics.Catalog
{
    using System;
    using System.Windows.Forms;
    using Obsatia.Technics.Data;
    using Obsatia.Technics.Data.Cache;
    using Obsatia.Technics.Data.Database;
    using Obsatia.Technics.Data.Database.Query;
    using Obsatia.Technics.Exceptions;

    public class RvtCategoryController : Controller, IRvtCategoryController
    {
        private IDatabaseConnection m_database;
        // Cache
        private Cache m_categoryCache;
        // Queries
        private IQueryBuilder m_queryBuilder;
        /// <summary>
        /// Built once, on first access to CategoryQuery, and reused afterwards; only its Wheres and
        /// OrderByFields change between calls.
        /// </summary>
        private SqlQuery m_categoryQuery = null;

        // Constructors
        public RvtCategoryController() :
            base()
        {
            // The connection supplies both the query builder that renders SQL and the commands
            // that run it.
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_categoryCache = Cache;
        }

        /// <summary>
        /// The getter always returns false and the setter discards any value assigned to it.
        /// </summary>
        protected override bool ReadAll
        {
            get { return false; }

            set { }
        }

        // Properties
        protected SqlQuery CategoryQuery
        {
            get
            {
                // Filters and ordering are cleared on every access, so each caller starts from the
                // bare column list. Callers must read this property first and add their own
                // conditions afterwards, before rendering.
                if (m_categoryQuery != null)
                {
                    m_categoryQuery.Wheres.Clear();
                    m_categoryQuery.OrderByFields.Clear();
                    return m_categoryQuery;
                }

                if (m_categoryQuery == null)
                {
                    m_categoryQuery = new SqlQuery(QueryType.Select, "R144_CATEGORIES");
                    m_categoryQuery.Fields.Add(new Field("R144_CATEGORIES", "R144_ID"));
                    m_categoryQuery.Fields.Add(new Field("R144_CATEGORIES", "R144_CODE"));
                    m_categoryQuery.Fields.Add(new Field("R144_CATEGORIES", "R144_OMSCHRIJVING"));
                    m_categoryQuery.Fields.Add(new Field("R144_CATEGORIES", "R144_CATEGORYNAME"));
                }
                return m_categoryQuery;
            }
        }

        #region IRvtCategoryController Members

        public RvtCategoryCollection getCategoryCollection()
        {
            RvtCategoryCollection tmpCollection = null;

            try
            {
                SqlQuery tmpQuery = CategoryQuery;
                // The ordering is part of the rendered SQL, so it is also part of the cache key.
                tmpQuery.OrderByFields.Add(new OrderByField(true, 0, new Field("R144_CATEGORIES", "R144_OMSCHRIJVING")));
                string sqlString = m_queryBuilder.RenderSql(tmpQuery);

                // The key is the prefix plus the full SQL text, so a query that renders
                // differently, such as one with another ordering, gets its own cache entry.
                if (m_categoryCache.Contains("CategoryCollection:" + sqlString))
                    tmpCollection = (RvtCategoryCollection)m_categoryCache["CategoryCollection:" + sqlString];

                if (tmpCollection == null)
                {
                    tmpCollection = new RvtCategoryCollection();
                    // Get Data using the Data class
                    System.Data.Common.DbCommand tmpCommand = m_database.CreateCommand(sqlString);
                    DbDataReaderHelper tmpReader = m_database.ExecuteReader(tmpCommand);
                    // The command is disposed as soon as the reader exists; the rows are still
                    // read through the reader afterwards.
                    tmpCommand.Dispose();
                    if (tmpReader.HasRows)
                    {
                        while (tmpReader.Read())
                        {
                            RvtCategory tmpCategory = CatalogDatabaseSource.CreateCategory(tmpReader);

                            tmpCollection.Add(tmpCategory);
                        }
                    }
                    tmpReader.Close();
                    // An empty result is cached too, as an empty collection, so later calls with
                    // the same SQL do not query again.
                    m_categoryCache.Set("CategoryCollection:" + sqlString, tmpCollection, CacheType.Memory);
                }

            }
            catch (Exception ex)
            {
                // The full text of the caught exception, stack trace included, becomes the message
                // of the new exception.
                throw new TechnicsException(ex.ToString());
            }

            return tmpCollection;
        }

        // Methods
        public RvtCategory getCategory(int id, string code)
        {
            RvtCategory returnCategory = null;

            // With neither an id nor a code there is nothing to filter on, so null is returned
            // without touching the database or the cache.
            if (id == 0 && string.IsNullOrEmpty(code))
            {
                return returnCategory;
            }

            try
            {
                SqlQuery tmpQuery = CategoryQuery;
                Field tmpField = null;

                // A non-zero id takes precedence: for id 5 and code "A1" the filter is R144_ID =
                // 5, and the code is ignored.
                if (id != 0)
                    tmpField = new Field("R144_CATEGORIES", "R144_ID", FieldType.Numeric, id.ToString());
                else
                    tmpField = new Field("R144_CATEGORIES", "R144_CODE", FieldType.Text, code);

                if (tmpField != null)
                {
                    tmpQuery.Wheres.Add(new Where(tmpField, Operator.Equals, true));
                }

                string sqlString = m_queryBuilder.RenderSql(tmpQuery);

                // Single categories share the CategoryCollection prefix with the collections;
                // their keys differ only through the rendered SQL.
                if (m_categoryCache.Contains("CategoryCollection:" + sqlString))
                    returnCategory = (RvtCategory)m_categoryCache["CategoryCollection:" + sqlString];

                if (returnCategory == null)
                {
                    // If the reader returns no row, this empty RvtCategory is cached and returned
                    // instead of null.
                    returnCategory = new RvtCategory();
                    // Get Data using the Data class
                    System.Data.Common.DbCommand tmpCommand = m_database.CreateCommand(sqlString);
                    DbDataReaderHelper tmpReader = m_database.ExecuteReader(tmpCommand);
                    tmpCommand.Dispose();
                    // Only the first row of the result is used.
                    if (tmpReader.Read())
                    {
                        returnCategory = CatalogDatabaseSource.CreateCategory(tmpReader);
                    }
                    tmpReader.Close();

                    if(returnCategory != null)
                    m_categoryCache.Set("CategoryCollection:" + sqlString, returnCategory, CacheType.Memory);
                }

            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString());
            }

            return returnCategory;
        }
        #endregion

        #region methods
        // Fill ComboBox with Categories
        public void CategoryCollection2Combo(System.Windows.Forms.ComboBox cmbBox, RvtCategoryCollection categoryCollection, string cSelected)
        {
            // Any exception during binding or selection is swallowed, so the caller gets no signal
            // that the combo was not filled.
            try
            {
                // Fill combo with categories
                cmbBox.BeginUpdate();
                // The combo reads the Code and Description properties of each bound RvtCategory by
                // name, so renaming those properties breaks the binding.
                cmbBox.ValueMember = "Code";
                cmbBox.DisplayMember = "Description";
                cmbBox.DataSource = categoryCollection;
                cmbBox.EndUpdate();

                // A selection is made only for a non-empty code that is a key of the collection.
                // Otherwise SelectedIndex stays as the binding left it.
                if ((cSelected != null) && (cSelected.Length > 0) && (categoryCollection.Contains(cSelected)))
                    cmbBox.SelectedIndex = cmbBox.Items.IndexOf(categoryCollection[cSelected]);
            }
            catch
            {
                // Let it go
            }
        }

        #endregion
    }
}
