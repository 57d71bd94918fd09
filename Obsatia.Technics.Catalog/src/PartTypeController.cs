/*
 * Loads part types from the catalog database, either one by id, code or description, or a list for
 * a domain, and can bind a list to a WinForms combo box. Each lookup takes one of two lazily built
 * SqlQuery objects that are reused across calls; their getters clear the previous filters and
 * ordering. The lookup then adds its own conditions, renders SQL through the connection's query
 * builder, and uses that SQL text with a "PartType:" or "PartTypeCollection:" prefix as the cache
 * key. On a miss it runs the SQL, maps rows through CatalogDatabaseSource.CreatePartType, and
 * caches only results that found something, so empty lookups reach the database on every call.
 * Failures are rethrown as TechnicsException.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;

using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.MSSql;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Data.Database.Query.FoxPro;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// An instance keeps mutable query objects that every lookup reuses, so overlapping calls on
    /// one instance would clear each other's conditions.
    /// </summary>
    public class PartTypeController : Controller, IPartTypeController
    {
        #region Constructors

        public PartTypeController()
        {
            // The connection, its query builder and the cache are captured once here. A later
            // change to DatabaseConnections.DefaultConnection does not reach an existing instance.
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_partTypeCache = Cache;
        }

        /// <param name="databaseConnection"></param>
        public PartTypeController(IDatabaseConnection databaseConnection)
        {
            // A null argument falls back to the default connection, the same as the parameterless
            // constructor.
            if (databaseConnection != null)
                m_database = databaseConnection;
            else
                m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_partTypeCache = Cache;
        }

        #endregion

        #region Private and protected members and methods

        IDatabaseConnection m_database;
        IQueryBuilder m_queryBuilder;

        ///
        /// This is the common query for part type queries based on the qHulpstukken view.
        /// 
        SqlQuery m_partTypeViewQuery = null;

        protected SqlQuery PartTypeViewQuery
        {
            get
            {
                // Built once with seven qHulpstukken fields and then kept. Later reads clear
                // Wheres and OrderByFields on the same object, but Fields, Joins and Distinct are
                // left as they were. A caller must render its SQL before the next read, because
                // that read wipes the conditions it added.
                if (m_partTypeViewQuery != null)
                {
                    m_partTypeViewQuery.Wheres.Clear();
                    m_partTypeViewQuery.OrderByFields.Clear();
                    return m_partTypeViewQuery;
                }
                if (m_partTypeViewQuery == null)
                {
                    m_partTypeViewQuery = new SqlQuery(QueryType.Select, "qHulpstukken");
                    m_partTypeViewQuery.Fields.Add(new Field("qHulpstukken", "C003_ID"));
                    m_partTypeViewQuery.Fields.Add(new Field("qHulpstukken", "C003_OMSCHRIJVING"));
                    m_partTypeViewQuery.Fields.Add(new Field("qHulpstukken", "C003_CODE"));
                    m_partTypeViewQuery.Fields.Add(new Field("qHulpstukken", "C001_CODE"));
                    m_partTypeViewQuery.Fields.Add(new Field("qHulpstukken", "C001_OMSCHRIJVING"));
                    m_partTypeViewQuery.Fields.Add(new Field("qHulpstukken", "C002_CODE"));
                    m_partTypeViewQuery.Fields.Add(new Field("qHulpstukken", "C002_OMSCHRIJVING"));
                }
                return m_partTypeViewQuery;
            }
        }

        SqlQuery m_partTypeQuery = null;

        protected SqlQuery PartTypeQuery
        {
            get
            {
                // Selects from C003_TYPE with type, interpretation and domain fields, joined to
                // C002_INTERPRETATIES and C001_DOMEINEN so that conditions on C001_CODE can refer
                // to the domain table. It is reused and cleared in the same way as
                // PartTypeViewQuery. Setting m_partTypeQuery to null makes the next read build a
                // fresh object.
                if (m_partTypeQuery != null)
                {
                    m_partTypeQuery.Wheres.Clear();
                    m_partTypeQuery.OrderByFields.Clear();
                    return m_partTypeQuery;
                }
                if (m_partTypeQuery == null)
                {
                    m_partTypeQuery = new SqlQuery(QueryType.Select, "C003_TYPE");
                    CatalogDatabaseSource.AddTypeFields(m_partTypeQuery);
                    CatalogDatabaseSource.AddInterpretationFields(m_partTypeQuery);
                    CatalogDatabaseSource.AddDomainFields(m_partTypeQuery);
                    m_partTypeQuery.Joins.Add(new Join(new Field("C002_INTERPRETATIES", "C002_ID"), new Field("C003_TYPE", "C002_ID")));
                    m_partTypeQuery.Joins.Add(new Join(new Field("C001_DOMEINEN", "C001_ID"), new Field("C003_TYPE", "C001_ID")));
                }
                return m_partTypeQuery;
            }
        }

        private Cache m_partTypeCache;

        protected override bool ReadAll
        {
            // Reading always gives false, and the setter discards whatever is assigned.
            get
            {
                return false;
            }
            set
            {
            }
        }

        #endregion

        #region Methods

        public PartType getPartType(int id, string code)
        {
            PartType partType = null;
            // No query runs when there is neither an id nor a code. A nonzero id takes precedence
            // and code is then ignored. Example: (7, "X") filters on C003_ID = 7 only, while (0,
            // "X") filters on C003_CODE = "X".
            if (id == 0 && string.IsNullOrEmpty(code))
            {
                return partType;
            }

            try
            {
                SqlQuery query = PartTypeQuery;
                if (id != 0)
                {
                    query.Wheres.Add(new Where(new Field("C003_TYPE", "C003_ID", FieldType.Integer, id.ToString()), Operator.Equals, true));
                }
                else
                {
                    query.Wheres.Add(new Where(new Field("C003_TYPE", "C003_CODE", FieldType.String, code), Operator.Equals, true));
                }
                query.Distinct = true;

                // The rendered SQL contains the filter value, so each id or code gets its own
                // cache entry.
                string strQuery = m_queryBuilder.RenderSql(query);

                if (m_partTypeCache.Contains("PartType:" + strQuery))
                {
                    partType = (PartType)m_partTypeCache["PartType:" + strQuery];
                }

                if (partType == null)
                {
                    DbCommand partTypeCommand = m_database.CreateCommand(strQuery);
                    DbDataReaderHelper ddrh = m_database.ExecuteReader(partTypeCommand);
                    partTypeCommand.Dispose();

                    if (ddrh.HasRows)
                    {
                        // Only the first row is mapped. Any further matching rows are never read.
                        ddrh.Read();

                        partType = CatalogDatabaseSource.CreatePartType(ddrh);
                    }

                    ddrh.Close();

                    // Only a found part type is cached, so an unknown id or code queries the
                    // database on every call.
                    if (partType != null)
                    {
                        m_partTypeCache.Set("PartType:" + strQuery, partType, CacheType.CC_DOMAIN);
                    }
                }
            }
            catch (Exception error)
            {
                // Only the original exception's ToString text, including its stack trace, is
                // passed to TechnicsException.
                throw new TechnicsException(error.ToString());
            }

            return partType;
        }

        public PartType getPartTypeFromDescription(string description)
        {
            PartType partType = null;

            // Same flow as getPartType, but filtered on C003_OMSCHRIJVING. When several types
            // share a description, the first row the database returns is used.
            if (string.IsNullOrEmpty(description))
            {
                return partType;
            }

            try
            {
                SqlQuery query = PartTypeQuery;
                query.Wheres.Add(new Where(new Field("C003_TYPE", "C003_OMSCHRIJVING", FieldType.String, description), Operator.Equals, true));
                query.Distinct = true;

                string strQuery = m_queryBuilder.RenderSql(query);

                if (m_partTypeCache.Contains("PartType:" + strQuery))
                {
                    partType = (PartType)m_partTypeCache["PartType:" + strQuery];
                }

                if (partType == null)
                {
                    DbCommand partTypeCommand = m_database.CreateCommand(strQuery);
                    DbDataReaderHelper ddrh = m_database.ExecuteReader(partTypeCommand);
                    partTypeCommand.Dispose();

                    if (ddrh.HasRows)
                    {
                        ddrh.Read();

                        partType = CatalogDatabaseSource.CreatePartType(ddrh);
                    }

                    ddrh.Close();

                    if (partType != null)
                    {
                        m_partTypeCache.Set("PartType:" + strQuery, partType, CacheType.CC_DOMAIN);
                    }
                }
            }
            catch (Exception error)
            {
                throw new TechnicsException(error.ToString());
            }

            return partType;
        }

        public PartTypeCollection getPartTypeCollection(Domain domain)
        {
            PartTypeCollection partTypeCollection = null;

            try
            {
                SqlQuery query = PartTypeQuery;
                // A null domain, or one with a null or empty Code, adds no domain filter, so every
                // part type is loaded.
                if (domain != null && !string.IsNullOrEmpty(domain.Code))
                {
                    query.Wheres.Add(new Where(new Field("C001_DOMEINEN", "C001_CODE", FieldType.String, domain.Code), Operator.Equals, true));
                }
                query.OrderByFields.Add(new OrderByField(true, 0, new Field("C003_TYPE", "C003_OMSCHRIJVING")));
                query.Distinct = true;

                string strQuery = m_queryBuilder.RenderSql(query);

                if (m_partTypeCache.Contains("PartTypeCollection:" + strQuery))
                {
                    // The cached collection instance itself is returned, so a caller that modifies
                    // it changes what later calls with the same SQL receive.
                    partTypeCollection = (PartTypeCollection)m_partTypeCache["PartTypeCollection:" + strQuery];
                }

                if (partTypeCollection == null)
                {
                    partTypeCollection = new PartTypeCollection();

                    DbCommand partTypeCommand = m_database.CreateCommand(strQuery);
                    DbDataReaderHelper ddrh = m_database.ExecuteReader(partTypeCommand);
                    partTypeCommand.Dispose();

                    while (ddrh.Read())
                    {
                        PartType partType = CatalogDatabaseSource.CreatePartType(ddrh);

                        if (partType != null)
                        {
                            partTypeCollection.Add(partType);
                        }
                    }
                    ddrh.Close();

                    // Zero rows gives an empty collection, not null. It is returned but not
                    // cached, so it is queried again next time.
                    if (partTypeCollection != null && partTypeCollection.Count > 0)
                    {
                        m_partTypeCache.Set("PartTypeCollection:" + strQuery, partTypeCollection, CacheType.CC_DOMAIN);
                    }
                }
            }
            catch (Exception error)
            {
                throw new TechnicsException(error.ToString());
            }

            return partTypeCollection;
        }

        /// <summary>
        /// Like getPartTypeCollection(Domain), but rows must also reach C022_SUBTYPE and
        /// R140_FAMILIES through the added joins and satisfy the R140_ID condition.
        /// </summary>
        public PartTypeCollection getFamilyPartTypeCollection(Domain domain)
        {
            PartTypeCollection partTypeCollection = null;

            try
            {

                SqlQuery query = PartTypeQuery;
                // This must come after the read above. Nulling first would make PartTypeQuery
                // build a new object and store it in the field, and the family joins would then be
                // added to that shared object.
                m_partTypeQuery = null;
                if (domain != null && !string.IsNullOrEmpty(domain.Code))
                {
                    query.Wheres.Add(new Where(new Field("C001_DOMEINEN", "C001_CODE", FieldType.String, domain.Code), Operator.Equals, true));
                }
                // The shared query object is detached above, so these joins stay on this query
                // only and the next PartTypeQuery access builds a fresh query without them.
                query.Joins.Add(new Join(new Field("C022_SUBTYPE", "C003_ID"), new Field("C003_TYPE", "C003_ID")));
                query.Joins.Add(new Join(new Field("R140_FAMILIES", "C022_ID"), new Field("C022_SUBTYPE", "C022_ID")));
                query.Wheres.Add(new Where(new Field("R140_FAMILIES", "R140_ID", FieldType.Integer, " is not null"), Operator.And, true));
                query.OrderByFields.Add(new OrderByField(true, 0, new Field("C003_TYPE", "C003_OMSCHRIJVING")));
                // Distinct merges the identical rows that the family join can produce when one
                // type is linked to several family rows.
                query.Distinct = true;

                string strQuery = m_queryBuilder.RenderSql(query);

                if (m_partTypeCache.Contains("PartTypeCollection:" + strQuery))
                {
                    partTypeCollection = (PartTypeCollection)m_partTypeCache["PartTypeCollection:" + strQuery];
                }

                if (partTypeCollection == null)
                {
                    partTypeCollection = new PartTypeCollection();

                    DbCommand partTypeCommand = m_database.CreateCommand(strQuery);
                    DbDataReaderHelper ddrh = m_database.ExecuteReader(partTypeCommand);
                    partTypeCommand.Dispose();

                    while (ddrh.Read())
                    {
                        PartType partType = CatalogDatabaseSource.CreatePartType(ddrh);

                        if (partType != null)
                        {
                            partTypeCollection.Add(partType);
                        }
                    }
                    ddrh.Close();

                    if (partTypeCollection != null && partTypeCollection.Count > 0)
                    {
                        m_partTypeCache.Set("PartTypeCollection:" + strQuery, partTypeCollection, CacheType.CC_DOMAIN);
                    }
                }
            }
            catch (Exception error)
            {
                throw new TechnicsException(error.ToString());
            }

            return partTypeCollection;
        }

		public PartTypeCollection getPartTypeCollection(Domain domain, NodeImplementationCollection nodeImplementationCollection)
		{
			PartTypeCollection partTypeCollection = null;

			try
			{
				// Unlike the single-argument overload, a null domain or an empty Code returns null
				// instead of every part type. A null Code throws inside the try and comes out as
				// TechnicsException.
				if (domain == null || domain.Code.Length == 0)
				{
					return partTypeCollection;
				}
                
                // Uses the qHulpstukken view query, so CreatePartType receives that query's seven
                // fields rather than the C003_TYPE join result.
                SqlQuery query = PartTypeViewQuery;
				query.Wheres.Add(new Where(new Field("qHulpstukken", "C001_CODE", FieldType.String, domain.Code), Operator.Equals, true));
					// The node implementations supply their own condition against the view. A null
					// or empty collection adds nothing, giving the same SQL and cache key as a
					// domain-only call.
					if (nodeImplementationCollection != null && nodeImplementationCollection.Count > 0)
					{
                    query.Wheres.Add(nodeImplementationCollection.ToWhere("qHulpstukken"));
                    }
				query.OrderByFields.Add(new OrderByField(true, 0, new Field("qHulpstukken", "C003_OMSCHRIJVING")));
				query.Distinct = true;

                string strQuery = m_queryBuilder.RenderSql(query);

				// The cache prefix is shared with the other list lookups, but this SQL names the
				// view, so their keys cannot coincide.
				if (m_partTypeCache.Contains("PartTypeCollection:" + strQuery))
				{
					partTypeCollection = (PartTypeCollection)m_partTypeCache["PartTypeCollection:" + strQuery];
				}

				if (partTypeCollection == null)
				{
					partTypeCollection = new PartTypeCollection();

					DbCommand partTypeCommand = m_database.CreateCommand(strQuery);
					DbDataReaderHelper ddrh = m_database.ExecuteReader(partTypeCommand);
					partTypeCommand.Dispose();

					while (ddrh.Read())
					{
						PartType partType = CatalogDatabaseSource.CreatePartType(ddrh);

						if (partType != null)
						{
							partTypeCollection.Add(partType);
						}
					}
					ddrh.Close();

						if (partTypeCollection != null && partTypeCollection.Count > 0)
						{
							m_partTypeCache.Set("PartTypeCollection:" + strQuery, partTypeCollection, CacheType.CC_DOMAIN);
						}
					}
                }
            catch (Exception error)
            {
                throw new TechnicsException(error.ToString());
            }

			return partTypeCollection;
		}

		public void PartTypeCollection2Combo(ComboBox cmbBox, PartTypeCollection partTypeCollection, string cSelected)
		{
			// Any exception, such as one from a null cmbBox or, with cSelected given, a null
			// partTypeCollection, is swallowed. The box is left in whatever state the completed
			// steps reached.
			try
			{
				// BeginUpdate and EndUpdate keep the box from repainting while the three binding
				// properties change. Items are shown by Description and carry Code as their value.
				cmbBox.BeginUpdate();
				cmbBox.ValueMember = "Code";
				cmbBox.DisplayMember = "Description";
				cmbBox.DataSource = partTypeCollection;
				cmbBox.EndUpdate();

				// When cSelected is null, empty or not in the collection, the selection stays
				// wherever data binding left it.
				if (cSelected != null && cSelected.Length > 0)
				{
				    if (partTypeCollection.Contains(cSelected))
				    {
				        // The item is fetched from the collection by cSelected, and IndexOf finds
				        // that same object's row in Items.
				        cmbBox.SelectedIndex = cmbBox.Items.IndexOf(partTypeCollection[cSelected]);
				    }
				}
			}
			catch
			{
			}
		}

		#endregion
	}
}
