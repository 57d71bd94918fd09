/*
 * Reads host types from R157_HOSTTYPE through the default database connection, either all of them
 * sorted by description or a single one by id or code, and binds a collection to a WinForms combo
 * box. Both reads take the one shared query from HostTypeQuery, add their own sort or filter, and
 * render it to SQL. That SQL, prefixed with "HostTypeCollection:", is the cache key, so a repeated
 * call with the same filter is answered from the cache. Any failure during a read is rethrown as a
 * TechnicsException holding the original exception's text.
 */
using System;
using System.Linq;
using System.Data.Common;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog
{
	///<summary>Auto generated comment.</summary>
	public class RvtHostTypeController : Controller, IRvtHostTypeController
	{
		#region Private Members

		private IDatabaseConnection m_database;
		private Obsatia.Technics.Data.Cache.Cache m_hostTypeCache;
		private IQueryBuilder m_queryBuilder;
		/// <summary>
		/// Built on first use and then reused; each read changes its WHERE and ORDER BY lists, so
		/// reads on one controller must not overlap.
		/// </summary>
		private SqlQuery m_hostTypeQuery;

		#endregion

		#region Public Members
		/// <summary>Initializes a new instance of RvtHostTypeController.</summary>
		public RvtHostTypeController()
			: base()
		{
			m_database = Obsatia.Technics.Data.Database.DatabaseConnections.DefaultConnection;
			m_queryBuilder = m_database.QueryBuilder;
			m_hostTypeCache = this.Cache;
		}
		#endregion

		#region Protected Members

		/// <summary>Gets or sets the value that indicates whether a read all is necessary.</summary>
		protected override bool ReadAll
		{
			// Always false, and the setter discards its value.
			get { return false; }
			set { }
		}

		/// <summary>Gets the queryt.</summary>
		protected SqlQuery HostTypeQuery
		{
			get
			{
				// Reuse clears the previous call's filters and sort, so callers must add their own
				// clauses after this getter returns.
				if (m_hostTypeQuery != null)
				{
					m_hostTypeQuery.Wheres.Clear();
					m_hostTypeQuery.OrderByFields.Clear();
					return m_hostTypeQuery;
				}
				if (m_hostTypeQuery == null)
				{
					m_hostTypeQuery = new SqlQuery(QueryType.Select, "R157_HOSTTYPE");
					m_hostTypeQuery.Fields.Add(new Field("R157_HOSTTYPE", "R157_ID"));
					m_hostTypeQuery.Fields.Add(new Field("R157_HOSTTYPE", "R157_CODE"));
					m_hostTypeQuery.Fields.Add(new Field("R157_HOSTTYPE", "R157_OMSCHRIJVING"));
					m_hostTypeQuery.Fields.Add(new Field("R157_HOSTTYPE", "R157_PDF"));
				}
				return m_hostTypeQuery;
			}
		}
		#endregion

		#region IHostTypeController Members

		///<summary>Auto generated comment.</summary>
		public RvtHostTypeCollection getHostTypeCollection()
		{
			RvtHostTypeCollection hostTypeCollection = null;
			try
			{
				SqlQuery query = this.HostTypeQuery;
				query.OrderByFields.Add(new OrderByField(true, 0, new Field("R157_HOSTTYPE", "R157_OMSCHRIJVING")));
				// The same string is the command text and the cache key, so each sort or filter
				// gets its own cache entry.
				string key = m_queryBuilder.RenderSql(query);
				if (m_hostTypeCache.Contains("HostTypeCollection:" + key))
				{
					hostTypeCollection = m_hostTypeCache["HostTypeCollection:" + key] as RvtHostTypeCollection;
				}
				if (hostTypeCollection == null)
				{
					hostTypeCollection = new RvtHostTypeCollection();
					DbCommand command = m_database.CreateCommand(key);
					DbDataReaderHelper helper = m_database.ExecuteReader(command);
					command.Dispose();
					if (helper.HasRows)
					{
						while (helper.Read())
						{
							RvtHostType newHostType = CatalogDatabaseSource.CreateHostType(helper);
							// Items are keyed by Code, so two rows with the same code make
							// KeyedCollection throw, which surfaces as a TechnicsException.
							hostTypeCollection.Add(newHostType);
						}
					}
					helper.Close();
					m_hostTypeCache.Set("HostTypeCollection:" + key, hostTypeCollection, CacheType.Sliding);
				}
			}
			catch (Exception ex)
			{
				throw new Obsatia.Technics.Exceptions.TechnicsException(ex.ToString());
			}
			return hostTypeCollection;
		}
		///<summary>Auto generated comment.</summary>
		public RvtHostType getHostType(int id, string code)
		{
			RvtHostType hostType = null;
			// With neither an id nor a code there is nothing to filter on, so null is returned
			// without a query.
			if ((id == 0) && (string.IsNullOrEmpty(code)))
				return hostType;
			try
			{
				SqlQuery query = this.HostTypeQuery;
				Field field = null;
				// A non-zero id wins and the code is ignored: id 5 with code "A" filters on
				// R157_ID = 5 only.
				if (id != 0) field = new Field("R157_HOSTTYPE", "R157_ID", FieldType.Integer, id.ToString());
				else field = new Field("R157_HOSTTYPE", "R157_CODE", FieldType.String, code);
				if (field != null) query.Wheres.Add(new Where(field, Operator.Equals, true));
				string key = m_queryBuilder.RenderSql(query);
				if (m_hostTypeCache.Contains("HostTypeCollection:" + key))
				{
					hostType = m_hostTypeCache["HostTypeCollection:" + key] as RvtHostType;
				}
				if (hostType == null)
				{
					// If no row matches, this default RvtHostType (Id 0, empty Code) is returned
					// and cached instead of null.
					hostType = new RvtHostType();
					DbCommand command = m_database.CreateCommand(key);
					DbDataReaderHelper helper = m_database.ExecuteReader(command);
					command.Dispose();
					if (helper.Read())
					{
						hostType = CatalogDatabaseSource.CreateHostType(helper);
					}
					helper.Close();
					if (hostType != null)
						m_hostTypeCache.Set("HostTypeCollection:" + key, hostType, CacheType.Sliding);
				}
			}
			catch (Exception ex)
			{
				throw new Obsatia.Technics.Exceptions.TechnicsException(ex.ToString());
			}
			return hostType;
		}
		///<summary>Auto generated comment.</summary>
		public void HostTypeCollection2Combo(ComboBox cmbBox, RvtHostTypeCollection hostTypeCollection, string cSelected)
		{
			try
			{
				cmbBox.BeginUpdate();
				cmbBox.ValueMember = "Code";
				cmbBox.DisplayMember = "Description";
				cmbBox.DataSource = hostTypeCollection;
				cmbBox.EndUpdate();
				// The item found by its key is located in the combo's list by IndexOf; a null,
				// empty or unknown code leaves the default selection.
				if (cSelected != null && cSelected.Length > 0 && hostTypeCollection.Contains(cSelected))
				{
					cmbBox.SelectedIndex = cmbBox.Items.IndexOf(hostTypeCollection[cSelected]);
				}
			}
			catch
			{
			}
		}

		#endregion
	}
}
