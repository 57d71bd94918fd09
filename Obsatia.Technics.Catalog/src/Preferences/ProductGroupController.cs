/*
 * Reads product groups, each with its part family, from the qProductgroep source. Groups can be
 * filtered by part family or by a pipe system's manufacturer, and are sorted by description. Both
 * public lookups reset one shared SqlQuery, add their filter and sort, render it to SQL, and pass
 * the SQL text to a private loader. The loader caches any non-empty result under that SQL text.
 * Helpers bind a collection to a ComboBox and map a description back to a code.
 */
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;
using System;
using System.Data.Common;
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog.Preferences
{
	public class ProductGroupController : Controller, IProductGroupController
	{
		private IDatabaseConnection m_database;
		private IQueryBuilder m_queryBuilder;
		private SqlQuery m_productGroupQuery = null;
		private Cache productGroupCache;

		/// <summary></summary>
		public ProductGroupController()
			: base()
		{
			m_database = DatabaseConnections.DefaultConnection;
			m_queryBuilder = m_database.QueryBuilder;
			// Keeps a reference to the base controller's Cache, and every cached collection goes
			// through it.
			productGroupCache = this.Cache;
		}

		#region SqlQueries
		
		/// <summary></summary>
		protected SqlQuery ProductGroupQuery
		{
			get{
				// Reusing the query means the Wheres and the order-by fields left by the previous
				// caller must be cleared. Without this, filters would build up from call to call.
				if (m_productGroupQuery != null)
				{
					m_productGroupQuery.Wheres.Clear();
					m_productGroupQuery.OrderByFields.Clear();
					return m_productGroupQuery;
				}

				// This branch is reached only on the first use, when the query has not been built
				// yet.
				if (m_productGroupQuery == null)
				{
					m_productGroupQuery = new SqlQuery(QueryType.Select, "qProductgroep");
					m_productGroupQuery.Fields.Add(new Field("qProductgroep", "C099_ID"));
					m_productGroupQuery.Fields.Add(new Field("qProductgroep", "C099_CODE"));
					m_productGroupQuery.Fields.Add(new Field("qProductgroep", "C099_OMSCHRIJVING"));
					m_productGroupQuery.Fields.Add(new Field("qProductgroep", "C042_ID"));
					m_productGroupQuery.Fields.Add(new Field("qProductgroep", "C042_CODE"));
					m_productGroupQuery.Fields.Add(new Field("qProductgroep", "C042_OMSCHRIJVING"));
				}
				return m_productGroupQuery;
			}
		}
		#endregion
		
		/// <summary></summary>
		public void ProductGroupCollection2Combo(ComboBox cmbBox, ProductGroupCollection productGroupCollection, string cSelected)
		{
			try
			{
				cmbBox.ValueMember = "Code";
				cmbBox.DisplayMember = "Description";
				cmbBox.DataSource = productGroupCollection;

				// A selection is made only for a non-empty code that is present as a key in the
				// collection. Otherwise the ComboBox keeps whatever selection the data binding
				// gave it.
				if ((cSelected != null && cSelected.Length > 0)
					&&(productGroupCollection != null && productGroupCollection.Contains(cSelected)))
				{
					cmbBox.SelectedIndex = cmbBox.Items.IndexOf(productGroupCollection[cSelected]);
				}

				// A null or empty collection disables the ComboBox, which prevents a selection
				// from an empty list.
				if (productGroupCollection == null || productGroupCollection.Count == 0)
				{
					cmbBox.Enabled = false;		
				}
				else
				{
					cmbBox.Enabled = true;
				}
			}
			catch{;}
		}		

		/// <summary></summary>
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

		/// <summary></summary>
		public ProductGroupCollection getProductGroupCollection(PartFamily partFamily)
		{
			// A null part family returns null rather than an empty collection.
			if(partFamily == null)
			{
				return null;
			}

			// The ProductGroupQuery getter has already cleared the previous filter. Distinct is
			// set again here because it stays set on the shared query.
			SqlQuery query = this.ProductGroupQuery;
			query.Distinct = true;
			query.Wheres.Add(new Where(new Field("qProductgroep", "C042_ID", FieldType.Number, partFamily.Id.ToString()), Operator.Equal, true));
			query.OrderByFields.Add(new OrderByField(true, 0, new Field("qProductgroep", "C099_OMSCHRIJVING")));
			
			string sqlCommand = m_queryBuilder.RenderSql(query);
			return getProductGroupCollection(sqlCommand);
		}
		

		/// <summary></summary>
		public ProductGroupCollection getProductGroupCollection(PipeSystem pipeSystem)
		{
			
			// Returns null when there is no pipe system or it has no manufacturer. The filter uses
			// the manufacturer's id through the C012_ID column.
			if(pipeSystem == null || pipeSystem.Manufacturer == null)
			{
				return null;
			}

			SqlQuery query = this.ProductGroupQuery;
			query.Distinct = true;
		
			query.Wheres.Add(new Where(new Field("qProductgroep", "C012_ID", FieldType.Number, pipeSystem.Manufacturer.Id.ToString()), Operator.Equal, true));
			query.OrderByFields.Add(new OrderByField(true, 0, new Field("qProductgroep", "C099_OMSCHRIJVING")));

			string sqlCommand = m_queryBuilder.RenderSql(query);
			return getProductGroupCollection(sqlCommand);
		}

		/// <summary></summary>
		private ProductGroupCollection getProductGroupCollection(string sqlCommand)
		{
			ProductGroupCollection productGroupCollection = null;
			try
			{
				// The cache key is the rendered SQL text, so each different filter value gets its
				// own entry. For example, family 3 and family 4 are cached separately.
				if(productGroupCache.Contains("productGroupCollection:" + sqlCommand))
				{
					productGroupCollection = (ProductGroupCollection) productGroupCache["productGroupCollection:" + sqlCommand];
				}

				if (productGroupCollection == null)
				{
					productGroupCollection = new ProductGroupCollection();
					DbCommand dbCommand = m_database.CreateCommand(sqlCommand);
					DbDataReaderHelper reader = m_database.ExecuteReader(dbCommand);

					dbCommand.Dispose();
					
					while(reader.Read())
					{
						ProductGroup productGroup = new ProductGroup();
							productGroup.Id = reader.GetInt("C099_ID");
							productGroup.Code = reader.GetValue("C099_CODE").ToString();
							productGroup.Description  = reader.GetValue("C099_OMSCHRIJVING").ToString();
						
						PartFamily partFamily = new PartFamily();
							partFamily.Id = reader.GetInt("C042_ID");
							partFamily.Code = reader.GetValue("C042_CODE").ToString();
							partFamily.Description  = reader.GetValue("C042_OMSCHRIJVING").ToString();
							productGroup.PartFamily = partFamily;
						// The collection is keyed by Code, so a product group code must be unique
						// across the rows that are returned.
						productGroupCollection.Add(productGroup);
					}
					reader.Close();

					// Empty results are not cached, so a filter that matches nothing queries the
					// database again on every call.
					if (productGroupCollection != null && productGroupCollection.Count > 0)
					{
						productGroupCache.Set("productGroupCollection:" + sqlCommand, productGroupCollection, CacheType.Long);
					}
				}
			}
			catch (Exception excep)
			{
				throw new TechnicsException(excep.ToString());
			}
			return productGroupCollection;
		}

		/// <summary></summary>
		public string GetCodeFromDescription(ProductGroupCollection productGroupCollection, string description)
		{
			// Returns an empty string when the description is null or nothing matches. When
			// several groups share the description, the code of the last one wins. A non-null
			// description requires a non-null collection.
			string cCode = "";

			if (description != null)
			{
				foreach (ProductGroup productGroup in productGroupCollection)
				{
					if (productGroup.Description == description)
					{
						cCode = productGroup.Code;
					}
				}
			}
			return cCode;
		}
	}
}
