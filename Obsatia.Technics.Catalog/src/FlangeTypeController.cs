/*
 * Loads flange types from the C120_FLENSSOORTEN table and returns them as single objects, as whole
 * collections or as ComboBox items. Each read takes one of two lazily built SqlQuery objects, adds
 * its own filters and ordering, and renders the SQL. That text, with a prefix, becomes the key
 * into flangeTypeCache, so the database is queried only on a cache miss. Collection reads attach a
 * subtype looked up by code, while single reads do not. The database connection and query builder
 * come from the default connection at construction.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using NPQ.T.W32;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Component;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;
using System.Text;
using Obsatia.Technics.Graphics;

namespace Obsatia.Technics.Catalog
{
	public class FlangeTypeController : Controller, IFlangeTypeController
	{
        #region Constructors

        /// <summary>
        /// Binds once to the default connection and its query builder; flangeTypeCache is the store
        /// that every get method below checks first and fills after a database read.
        /// </summary>
        public FlangeTypeController()
        {
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;

            flangeTypeCache = Cache;
        }

        /// <summary>
        /// Whatever the base class does with ReadAll, this controller always reports false and
        /// discards any assignment.
        /// </summary>
        protected override bool ReadAll
        {
            get
            {
                // do not read all
                return false;
            }

            set
            {
                // ignore
            }
        }

        #endregion

		#region IFlangeTypeController Members
        /// <summary>
        /// Vullen van een ComboBox vanuit een FlangeTypeCollection met behulp van een SelectedIndex
        /// </summary>
        /// <param name="cmbBox"></param>
        /// <param name="flangeTypeCollection"></param>
        /// <param name="cSelected"></param>
        public void FlangeTypeCollection2Combo(ComboBox cmbBox, global::Obsatia.Technics.Catalog.FlangeTypeCollection flangeTypeCollection, string cSelected)
        {
            // Any exception during binding or selection is swallowed, leaving the ComboBox in
            // whatever state it had reached.
            try
            {
                // Items bind Code as the value and Description as the display text; both are set
                // before DataSource so the binding picks them up when the data arrives.
                cmbBox.ValueMember   = "Code";
                cmbBox.DisplayMember = "Description";

                cmbBox.DataSource    = flangeTypeCollection;

                // Selection changes only for a non-empty cSelected that the collection contains;
                // otherwise the ComboBox keeps the index chosen by data binding. The matching item
                // is fetched from the collection and its position found among the bound Items.
                if ((cSelected != null) && (cSelected.Length > 0) && flangeTypeCollection.Contains(cSelected))
                {
                    cmbBox.SelectedIndex = cmbBox.Items.IndexOf(flangeTypeCollection[cSelected]);
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Query

        protected SqlQuery FlangeTypeQuery
        {
            get
            {
                // The query is built once and reused; each get strips the previous caller's where
                // clauses and ordering. Distinct and the field list stay as last set, so each
                // caller sets what it needs itself.
                if (m_flangeTypeQuery != null)
                {
                    m_flangeTypeQuery.Wheres.Clear();
                    m_flangeTypeQuery.OrderByFields.Clear();
                    return m_flangeTypeQuery;
                }

                if (m_flangeTypeQuery == null)
                {
                    m_flangeTypeQuery = new SqlQuery(QueryType.Select, "C120_FLENSSOORTEN");
                    AddFlangeTypeFields(m_flangeTypeQuery);
                }

                return m_flangeTypeQuery;
            }
        }

        /// <summary>
        /// Query voor FlangeTypes die voorkomen in C005_ONDERDELEN en die een C003_TYPE met RK hebben
        /// </summary>
        protected SqlQuery PartFlangeTypeQuery
        {
            get
            {
                if (m_partFlangeTypeQuery != null)
                {
                    m_partFlangeTypeQuery.Wheres.Clear();
                    m_partFlangeTypeQuery.OrderByFields.Clear();
                    return m_partFlangeTypeQuery;
                }

                if (m_partFlangeTypeQuery == null)
                {
                    m_partFlangeTypeQuery = new SqlQuery(QueryType.Select, "C120_FLENSSOORTEN");
                    AddFlangeTypeFields(m_partFlangeTypeQuery);
                    // Three joins link flange types to parts: the flange code to
                    // C022_SUBTYPE.C022_CODE, then C005_ONDERDELEN and C003_TYPE through the
                    // subtype's C022_ID and C003_ID. The joins survive reuse because only wheres
                    // and ordering are cleared.
                    m_partFlangeTypeQuery.Joins.Add(new Join(new Field("C022_SUBTYPE", "C022_CODE"), new Field("C120_FLENSSOORTEN", "C120_CODE")));
                    m_partFlangeTypeQuery.Joins.Add(new Join(new Field("C005_ONDERDELEN", "C022_ID"), new Field("C022_SUBTYPE", "C022_ID")));
                    m_partFlangeTypeQuery.Joins.Add(new Join(new Field("C003_TYPE", "C003_ID"), new Field("C022_SUBTYPE", "C003_ID")));
                }
                return m_partFlangeTypeQuery;
            }
        }

        /// <summary>
        /// Selects five C120 columns; the readers in this class use only C120_ID, C120_CODE and
        /// C120_OMSCHRIJVING.
        /// </summary>
        protected void AddFlangeTypeFields(SqlQuery sqlQuery)
		{
            string tableName = "C120_FLENSSOORTEN"; 
			sqlQuery.Fields.Add(new Field(tableName, "C120_ID"));
			sqlQuery.Fields.Add(new Field(tableName, "C120_CODE"));
			sqlQuery.Fields.Add(new Field(tableName, "C120_OMSCHRIJVING"));
			sqlQuery.Fields.Add(new Field(tableName, "C120_SOORT"));
			sqlQuery.Fields.Add(new Field(tableName, "C120_MODULE"));
		}
		#endregion

		#region Get
		/// <summary>
		/// Geeft een standaard FlangeTypeCollection terug
		/// </summary>
		/// <returns></returns>
		public FlangeTypeCollection getFlangeTypeCollection()
		{
			FlangeTypeCollection flangeTypeCollection = null;

			try
			{
				SqlQuery flangeTypequery = FlangeTypeQuery;
                flangeTypequery.Distinct = true;
				flangeTypequery.OrderByFields.Add(new OrderByField(true, 0, new Field("C120_FLENSSOORTEN", "C120_OMSCHRIJVING")));

				// The rendered SQL doubles as the cache key, so identical queries share one cached
				// collection.
				String sql      = m_queryBuilder.RenderSql(flangeTypequery);
				
				if (flangeTypeCache.Contains("FlangeTypeCollection:" + sql))
				{
					flangeTypeCollection = (FlangeTypeCollection)flangeTypeCache["FlangeTypeCollection:" + sql];
				}

				if (flangeTypeCollection == null)
				{
					flangeTypeCollection = new FlangeTypeCollection();
					// The command is disposed right after the reader is opened; rows are then read
					// from the reader alone.
					DbCommand dbCommand  = m_database.CreateCommand(sql);
					DbDataReaderHelper dataReader  = m_database.ExecuteReader(dbCommand);
					dbCommand.Dispose();
					while (dataReader.Read())
					{
                        FlangeType flangeType = new FlangeType();

                        flangeType.Id = dataReader.GetInt("C120_ID");
                        flangeType.Code = dataReader.GetString("C120_CODE");

                        // A new SubTypeController per row looks up the subtype by the flange code
                        // with id 0, so each row costs one extra lookup.
                        SubTypeController subTypeController = new SubTypeController();
                        flangeType.SubType = subTypeController.getSubType(0, flangeType.Code);

                        flangeType.Description = dataReader.GetString("C120_OMSCHRIJVING");

                        flangeTypeCollection.Add(flangeType);
					}
					dataReader.Close();
					// Only non-empty results are cached; when the query returns no rows, the
					// database is queried again on every call.
					if ((flangeTypeCollection != null) && (flangeTypeCollection.Count > 0))
					{
						flangeTypeCache.Set("FlangeTypeCollection:" + sql, flangeTypeCollection, CacheType.Internal);
					}
				}
			}
			catch (Exception err)
			{
				// Every failure, including SQL and cast errors, reaches callers as a
				// TechnicsException that carries the full text of the original exception.
				throw new TechnicsException(err.ToString());
			}

			return flangeTypeCollection;
		}

    public FlangeTypeCollection getPartFlangeTypeCollection()
    {
      FlangeTypeCollection flangeTypeCollection = null;

      try
      {
        SqlQuery flangeTypequery = PartFlangeTypeQuery;
        flangeTypequery.Distinct = true;
        // Keeps only rows that have a code and whose joined C003_TYPE has code RK; the result is
        // distinct and ordered by description.
        Field field = new Field("C120_FLENSSOORTEN", "C120_CODE", FieldType.Value, "IS NOT NULL");
        flangeTypequery.Wheres.Add(new Where(field, Operator.Is, true));
        field = new Field("C003_TYPE", "C003_CODE", FieldType.Text, "RK");
        flangeTypequery.Wheres.Add(new Where(field, Operator.Equals, true));
        flangeTypequery.OrderByFields.Add(new OrderByField(true, 0, new Field("C120_FLENSSOORTEN", "C120_OMSCHRIJVING")));

        String sql = m_queryBuilder.RenderSql(flangeTypequery);

        // This uses the same FlangeTypeCollection: prefix as getFlangeTypeCollection, but the
        // different SQL keeps the two keys apart.
        if (flangeTypeCache.Contains("FlangeTypeCollection:" + sql))
        {
          flangeTypeCollection = (FlangeTypeCollection)flangeTypeCache["FlangeTypeCollection:" + sql];
        }

        if (flangeTypeCollection == null)
        {
          flangeTypeCollection = new FlangeTypeCollection();
          DbCommand dbCommand = m_database.CreateCommand(sql);
          DbDataReaderHelper dataReader = m_database.ExecuteReader(dbCommand);
          dbCommand.Dispose();
          while (dataReader.Read())
          {
            FlangeType flangeType = new FlangeType();

            flangeType.Id = dataReader.GetInt("C120_ID");
            flangeType.Code = dataReader.GetString("C120_CODE");

            SubTypeController subTypeController = new SubTypeController();
            flangeType.SubType = subTypeController.getSubType(0, flangeType.Code);

            flangeType.Description = dataReader.GetString("C120_OMSCHRIJVING");

            flangeTypeCollection.Add(flangeType);
          }
          dataReader.Close();
          if ((flangeTypeCollection != null) && (flangeTypeCollection.Count > 0))
          {
            flangeTypeCache.Set("FlangeTypeCollection:" + sql, flangeTypeCollection, CacheType.Internal);
          }
        }
      }
      catch (Exception err)
      {
        throw new TechnicsException(err.ToString());
      }

      return flangeTypeCollection;
    }

		/// <summary>
		/// Geeft een FlangeType terug
		/// </summary>
		/// <param name="id"></param>
		/// <param name="code"></param>
		/// <returns></returns>
		public FlangeType getFlangeType(int id, string code)
		{
			FlangeType flangeType = null;

			// With neither an id nor a code there is nothing to filter on, so null is returned
			// without a query.
			if ((id == 0) && (string.IsNullOrEmpty(code)))
				return flangeType;

			try
			{
                SqlQuery flangeTypeQuery = FlangeTypeQuery;
                flangeTypeQuery.Distinct = true;

                Field field;

                // The id wins over the code: getFlangeType(5, "X") filters only on C120_ID = 5 and
                // ignores "X".
                if (id != 0)
				{
					field = new Field("C120_FLENSSOORTEN", "C120_ID", FieldType.Value, id.ToString());
					flangeTypeQuery.Wheres.Add(new Where(field, Operator.Equals, true));
				}
                else if (!(string.IsNullOrEmpty(code)))
				{
					field = new Field("C120_FLENSSOORTEN", "C120_CODE", FieldType.Text, code);
					flangeTypeQuery.Wheres.Add(new Where(field, Operator.Equals, true));
				}
                
                String sql = m_queryBuilder.RenderSql(flangeTypeQuery);
				
				if (flangeTypeCache.Contains("FlangeType:" + sql))
				{
                    flangeType = (FlangeType)flangeTypeCache["FlangeType:" + sql];
				}

                if (flangeType == null)
				{
                    // This placeholder is kept when no row matches. An unknown id or code
                    // therefore yields an empty FlangeType rather than null, and that empty object
                    // is cached under its key as well.
                    flangeType = new FlangeType();
					DbCommand dbCommand  = m_database.CreateCommand(sql);
					DbDataReaderHelper dataReader  = m_database.ExecuteReader(dbCommand);
					dbCommand.Dispose();
					if (dataReader.HasRows)
					{
						dataReader.Read();
                        // Only the first row is read; unlike the collection methods,
                        // createFlangeType leaves SubType unset.
                        flangeType = createFlangeType(dataReader);
					}
					dataReader.Close();
                    if (flangeType != null)
					{
						flangeTypeCache.Set("FlangeType:" + sql, flangeType, CacheType.Internal);
					}
				}
			}
			catch (Exception err)
			{
				throw new TechnicsException(err.ToString());
			}

            return flangeType;
		}

		#endregion

		#region Helpers
		/// <summary>
		/// Creeert een FlangeType object
		/// </summary>
		/// <param name="dataReader"></param>
		/// <returns></returns>
		private FlangeType createFlangeType(DbDataReaderHelper dataReader)
		{
            return new FlangeType()
            {
                Id = dataReader.GetInt("C120_ID"),
                Code = dataReader.GetString("C120_CODE"),
                Description = dataReader.GetString("C120_OMSCHRIJVING"),
            };
		}
		#endregion

		#region Members
        private IDatabaseConnection m_database;
        private IQueryBuilder m_queryBuilder;
        /// <summary>
        /// These hold the reused queries built by FlangeTypeQuery and PartFlangeTypeQuery.
        /// </summary>
        private SqlQuery m_flangeTypeQuery;
        private SqlQuery m_partFlangeTypeQuery;
        private Cache flangeTypeCache;

        /// <summary>
        /// Scans the whole collection and returns the Code of the last item whose Description
        /// matches exactly. With no match, or a null description, it returns an empty string.
        /// </summary>
        public string GetCodeFromDescription(FlangeTypeCollection flangeTypeCollection, string description)
        {
            string code = "";
            if (description != null)
            {
                foreach (FlangeType flangeType in flangeTypeCollection)
                {
                    if (flangeType.Description == description)
                    {
                        code = flangeType.Code;
                    }
                }
            }
            return code;
        }

        #endregion
    }
}
