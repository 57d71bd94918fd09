/*
 * Reads Revit object styles from R138_OBJECTSTYLES through the default database connection, either
 * all of them sorted by description or a single one by id or code. Each read takes the shared
 * query from ObjectStyleQuery, adds its own ORDER BY or WHERE clause, and renders it to SQL with
 * the connection's query builder. That SQL, prefixed with "ObjectStyleCollection:", keys the
 * controller's cache, so a repeated identical request does not reach the database.
 * CatalogDatabaseSource.CreateRvtObjectStyle turns each row into an object, and any failure is
 * rethrown as a TechnicsException with the original exception's text.
 */
using System;
using System.Linq;
using System.Data.Common;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog
{
	///<summary>Auto generated for ObjectStyleController.</summary>
	public class RvtObjectStyleController : Controller, IRvtObjectStyleController
	{
		#region Private Members

		private IDatabaseConnection m_database;
        /// <summary>
        /// The base Controller's cache. Collections and single styles share it under one prefix and
        /// differ only by their rendered SQL.
        /// </summary>
        private Obsatia.Technics.Data.Cache.Cache m_objectStyleCache;
		private IQueryBuilder m_queryBuilder;
		private SqlQuery m_objectStyleQuery;

		#endregion

		#region Public Members
		/// <summary>Initializes a new instance of RvtObjectStyleController.</summary>
		public RvtObjectStyleController()
			: base()
		{
			m_database = Obsatia.Technics.Data.Database.DatabaseConnections.DefaultConnection;
			// The builder comes from the connection, so the connection has to be assigned first.
			m_queryBuilder = m_database.QueryBuilder;
			m_objectStyleCache = this.Cache;
		}
		#endregion

		#region Protected Members.

		/// <summary>Gets or sets the value that indicates whether a read all is necessary.</summary>
		protected override bool ReadAll
		{
			get { return false; }
			set { }
		}

		/// <summary>Gets the queryt.</summary>
		protected SqlQuery ObjectStyleQuery
		{
			get
			{
				// A reused query keeps its fields but loses the last caller's clauses, so each
				// read starts from the plain select.
				if (m_objectStyleQuery != null)
				{
					m_objectStyleQuery.Wheres.Clear();
					m_objectStyleQuery.OrderByFields.Clear();
					return m_objectStyleQuery;
				}
				if (m_objectStyleQuery == null)
				{
					m_objectStyleQuery = new SqlQuery(QueryType.Select, "R138_OBJECTSTYLES");
					m_objectStyleQuery.Fields.Add(new Field("R138_OBJECTSTYLES", "R138_ID"));
					m_objectStyleQuery.Fields.Add(new Field("R138_OBJECTSTYLES", "R138_CODE"));
					m_objectStyleQuery.Fields.Add(new Field("R138_OBJECTSTYLES", "R138_OMSCHRIJVING"));
					m_objectStyleQuery.Fields.Add(new Field("R138_OBJECTSTYLES", "R138_LINEWEIGHT"));
					m_objectStyleQuery.Fields.Add(new Field("R138_OBJECTSTYLES", "R138_KLEUR"));
					m_objectStyleQuery.Fields.Add(new Field("R138_OBJECTSTYLES", "R138_PATTERN"));
                    //Field that references a Revit material.
                    m_objectStyleQuery.Fields.Add(new Field("R138_OBJECTSTYLES", "R137_ID"));
				}
				return m_objectStyleQuery;
			}
		}
		#endregion

		#region IObjectStyleController Members

		///<summary>Auto generated comment.</summary>
		public RvtObjectStyleCollection getObjectStyleCollection()
		{
            RvtObjectStyleCollection objectStyleCollection = null;
			try
			{
				SqlQuery query = this.ObjectStyleQuery;
				query.OrderByFields.Add(new OrderByField(true, 0, new Field("R138_OBJECTSTYLES", "R138_OMSCHRIJVING")));
				// The rendered SQL doubles as the cache key, so a different sort or filter never
				// hits another request's entry.
				string key = m_queryBuilder.RenderSql(query);
				if (m_objectStyleCache.Contains("ObjectStyleCollection:" + key))
				{
					// If the cached entry is not a collection, the cast gives null and the rows
					// are read again.
					objectStyleCollection = m_objectStyleCache["ObjectStyleCollection:" + key] as RvtObjectStyleCollection;
				}
				if (objectStyleCollection == null)
				{
					objectStyleCollection = new RvtObjectStyleCollection();
					DbCommand command = m_database.CreateCommand(key);
					DbDataReaderHelper helper = m_database.ExecuteReader(command);
					command.Dispose();
					if (helper.HasRows)
					{
						while (helper.Read())
						{
							RvtObjectStyle newObjectStyle = CatalogDatabaseSource.CreateRvtObjectStyle(helper);
							// Each style is keyed by its Code; a duplicate code makes the add
							// throw, and the read fails as a TechnicsException.
							objectStyleCollection.Add(newObjectStyle);
						}
					}
					helper.Close();
					// An empty result is still cached as an empty collection.
					m_objectStyleCache.Set("ObjectStyleCollection:" + key, objectStyleCollection, CacheType.Sliding);
				}
			}
			catch (Exception ex)
			{
				throw new Obsatia.Technics.Exceptions.TechnicsException(ex.ToString());
			}
			return objectStyleCollection;
		}
		///<summary>Auto generated comment.</summary>
		public RvtObjectStyle getObjectStyle(int id, string code)
		{
            RvtObjectStyle objectStyle = null;
			// Without an id or a code there is no filter, so the method returns null before
			// building a query.
			if ((id == 0) && (string.IsNullOrEmpty(code)))
				return objectStyle;
			try
			{
				SqlQuery query = this.ObjectStyleQuery;
				Field field = null;
				// The id takes precedence: id 3 with code "B" filters on R138_ID = 3 and ignores
				// the code.
				if (id != 0) field = new Field("R138_OBJECTSTYLES", "R138_ID", FieldType.Integer, id.ToString());
				else field = new Field("R138_OBJECTSTYLES", "R138_CODE", FieldType.String, code);
				if (field != null) query.Wheres.Add(new Where(field, Operator.Equals, true));
				string key = m_queryBuilder.RenderSql(query);
                if (m_objectStyleCache.Contains("ObjectStyleCollection:" + key))
				{
                    objectStyle = m_objectStyleCache["ObjectStyleCollection:" + key] as RvtObjectStyle;
				}
                if (objectStyle == null)
				{
                    // When no row is read, this default instance (Id 0, empty Code, LineWeight
                    // "1", color "0,0,0") is returned and cached.
                    objectStyle = new RvtObjectStyle();
					DbCommand command = m_database.CreateCommand(key);
					DbDataReaderHelper helper = m_database.ExecuteReader(command);
					command.Dispose();
					// Only the first row is used if several match.
					if (helper.Read())
					{
                        objectStyle = CatalogDatabaseSource.CreateRvtObjectStyle(helper);
					}
					helper.Close();
                    if (objectStyle != null)
                        m_objectStyleCache.Set("ObjectStyleCollection:" + key, objectStyle, CacheType.Sliding);
				}
			}
			catch (Exception ex)
			{
				throw new Obsatia.Technics.Exceptions.TechnicsException(ex.ToString());
			}
            return objectStyle;
		}

		#endregion
	}
}
