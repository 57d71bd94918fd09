/*
 * Reads component parts from a catalog database and caches what it reads. Queries are built over
 * C005_ONDERDELEN and its joined lookup tables, rendered to SQL, and the result is cached under
 * "ComponentPartCollection:" plus that SQL. Three select queries are built once per instance and
 * reused. Their getters clear the where and order-by lists before returning, so a caller must add
 * its filters and render before the same getter is called again. Rows become ComponentPart objects
 * through CreateComponentPart, which calls CreateDisplay and CreateDisplayParameters; the latter
 * runs its own cached query. SaveComponentPartImage writes a C104_BITMAPS row and relinks the part
 * inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog
{
	/// <summary>
	/// Contains all the functions used to interact with the component part.
	/// </summary>
	public class ComponentPartController : Controller, IComponentPartController
	{
		/// <summary>
		/// The database connection used by new instances
		/// </summary>
		private IDatabaseConnection m_database;
		/// <summary>
		/// Cache for all the component parts
		/// </summary>
		private Cache m_componentPartCache;

		/// <summary>
		/// Renders SqlQuery objects to SQL text, and that text is also the suffix of every cache
		/// key this class uses, so identical filters map to the same cache entry.
		/// </summary>
		private IQueryBuilder m_queryBuilder;

		/// <summary>
		/// Built on first use by ComponentPartQuery and then kept for the life of this instance;
		/// each method that uses it refills its where list.
		/// </summary>
		private SqlQuery m_componentPartQuery;
		/// <summary>
		/// Built on first use by DefaultDisplayParameterQuery; it is separate from the part query,
		/// so CreateDisplayParameters can run while a part query's reader is still being read.
		/// </summary>
		private SqlQuery m_defaultDisplayParameterQuery;
		/// <summary>
		/// Built on first use by ComponentPartConnectionMethodQuery and used only by
		/// getComponentPartsForConnectionMethods.
		/// </summary>
		private SqlQuery m_componentPartConnectionMethodQuery;

		/// <summary>
		/// Only read by getComponentPartCollection, and only when both subtype and node
		/// implementation are null.
		/// </summary>
		private bool m_allowEmptyWhere = false;
		/// <summary>
		/// When true, getComponentPartCollection nests an extra C004_CODE = "NVT" condition inside
		/// its node implementation condition.
		/// </summary>
		private bool m_allowEmptyNodeImplementation = false;

		/// <summary>
		/// When not null or empty, both collection methods add an equality filter on
		/// C042_HULPSTUKFAMILIES.C042_CODE with this value.
		/// </summary>
		private string m_filterC042_CODE;

		/// <summary>
		/// Als dit op true staat, mogen onderdelen ook zonder subtype en
		/// nodeimplementation worden opgevraagd. Staat dit op false, dan
		/// worden bij een lege subtype en nodeimplementation geen resultaten
		/// teruggegeven.
		/// </summary>
		public bool AllowEmptyWhere
		{
			// Write-only; the value can be set but not read back through this property.
			set { m_allowEmptyWhere = value; }
		}

		/// <summary>
		/// Als dit op true staat, worden bij het opvragen op nodeimplementation
		/// ook de onderdelen met de knoopuitvoering "NVT" teruggegeven.
		/// </summary>
		public bool AllowEmptyNodeImplementation
		{
			get { return m_allowEmptyNodeImplementation; }
			set { m_allowEmptyNodeImplementation = value; }
		}

		/// <summary>
		/// Als dit is gezet, dan wordt deze filter ook gebruikt voor het filteren van de te retourneren resultaten.	
		/// </summary>
		public string FilterC042_CODE
		{
			get
			{
				return m_filterC042_CODE;
			}

			set
			{
				m_filterC042_CODE = value;
			}
		}

		/// <summary>
		/// Maakt een nieuwe instantie van de ComponentPartController aan, gebruik makende van de default connectie naar de database.
		/// </summary>
		public ComponentPartController()
		{
			// The query builder comes from the same connection, so the SQL it renders matches the
			// database the commands run on.
			m_database = DatabaseConnections.DefaultConnection;
			m_queryBuilder = m_database.QueryBuilder;
			// The cache is taken from the inherited Cache member; every lookup and store in this
			// class goes through this one reference.
			m_componentPartCache = Cache;
		}

		/// <summary>
		/// Maakt een nieuwe instantie van de ComponentPartController aan, gebruik makende van de opgegeven database connectie.
		/// </summary>
		/// <param name="databaseConnection">De te gebruiken database connectie.</param>
		public ComponentPartController(IDatabaseConnection databaseConnection)
		{
			// A null connection falls back to the default connection instead of failing, so both
			// constructors always end with a usable m_database.
			if (databaseConnection != null)
			{
				m_database = databaseConnection;
			}
			else
			{
				m_database = DatabaseConnections.DefaultConnection;
			}
			// Set after the connection is chosen, so the builder always belongs to the connection
			// actually used.
			m_queryBuilder = m_database.QueryBuilder;
			m_componentPartCache = Cache;
		}

		/// <summary>
		/// Indicator of the whole instance is loaded (suppressed)
		/// </summary>
		protected override bool ReadAll
		{
			// Always reports false and ignores assignments, so whatever the base class does with
			// ReadAll sees this instance as never fully loaded.
			get { return false; }
			set { }
		}

		/// <summary>
		/// The query used to select the component parts.
		/// </summary>
		protected SqlQuery ComponentPartQuery
		{
			get
			{
				// On reuse only the where and order-by lists are cleared; fields, joins and the
				// Distinct flag stay as the last call left them.
				if (m_componentPartQuery != null)
				{
					m_componentPartQuery.Wheres.Clear();
					m_componentPartQuery.OrderByFields.Clear();
					return m_componentPartQuery;
				}

				// Reached only on the first call, when the field is still null.
				if (m_componentPartQuery == null)
				{
					m_componentPartQuery = new SqlQuery(QueryType.Select, "C005_ONDERDELEN");
					AddComponentPartFields(m_componentPartQuery);

					// The join to C008_AANSLUITINGENPERONDERDELEN gives one row per connection of
					// a part, so a single part can come back in several rows; callers set Distinct
					// and skip repeated ids for that reason.
					m_componentPartQuery.Joins.Add(new Join(new Field("C022_SUBTYPE", "C022_ID"), new Field("C005_ONDERDELEN", "C022_ID")));
					m_componentPartQuery.Joins.Add(new Join(new Field("C004_KNOOPUITVOERINGEN", "C004_ID"), new Field("C005_ONDERDELEN", "C004_ID")));
					m_componentPartQuery.Joins.Add(new Join(new Field("C006_WEERGAVES", "C006_ID"), new Field("C005_ONDERDELEN", "C006_ID")));
					m_componentPartQuery.Joins.Add(new Join(new Field("C008_AANSLUITINGENPERONDERDELEN", "C005_ID"), new Field("C005_ONDERDELEN", "C005_ID")));
					// C042_HULPSTUKFAMILIES is reached through the node implementation, and the
					// manufacturer and material tables are reached in turn through C042.
					m_componentPartQuery.Joins.Add(new Join(new Field("C042_HULPSTUKFAMILIES", "C042_ID"), new Field("C004_KNOOPUITVOERINGEN", "C042_ID")));
					m_componentPartQuery.Joins.Add(new Join(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_ID"), new Field("C042_HULPSTUKFAMILIES", "C012_ID")));
					m_componentPartQuery.Joins.Add(new Join(new Field("C009_HULPSTUKMATERIALEN", "C009_ID"), new Field("C042_HULPSTUKFAMILIES", "C009_ID")));
				}
				return m_componentPartQuery;
			}
		}

		/// <summary>
		/// De query voor het ophalen van een onderdeel met aansluitingsmethodes.
		/// </summary>
		protected SqlQuery ComponentPartConnectionMethodQuery
		{
			get
			{
				// Same reuse rule as ComponentPartQuery: wheres and order-bys are cleared, fields
				// and joins are kept.
				if (m_componentPartConnectionMethodQuery != null)
				{
					m_componentPartConnectionMethodQuery.Wheres.Clear();
					m_componentPartConnectionMethodQuery.OrderByFields.Clear();
					return m_componentPartConnectionMethodQuery;
				}

				if (m_componentPartConnectionMethodQuery == null)
				{
					m_componentPartConnectionMethodQuery = new SqlQuery(QueryType.Select, "C005_ONDERDELEN");
					AddComponentPartFields(m_componentPartConnectionMethodQuery);

					m_componentPartConnectionMethodQuery.Joins.Add(new Join(new Field("C022_SUBTYPE", "C022_ID"), new Field("C005_ONDERDELEN", "C022_ID")));
					m_componentPartConnectionMethodQuery.Joins.Add(new Join(new Field("C004_KNOOPUITVOERINGEN", "C004_ID"), new Field("C005_ONDERDELEN", "C004_ID")));
					m_componentPartConnectionMethodQuery.Joins.Add(new Join(new Field("C006_WEERGAVES", "C006_ID"), new Field("C005_ONDERDELEN", "C006_ID")));
					m_componentPartConnectionMethodQuery.Joins.Add(new Join(new Field("C008_AANSLUITINGENPERONDERDELEN", "C005_ID"), new Field("C005_ONDERDELEN", "C005_ID")));
					m_componentPartConnectionMethodQuery.Joins.Add(new Join(new Field("C042_HULPSTUKFAMILIES", "C042_ID"), new Field("C004_KNOOPUITVOERINGEN", "C042_ID")));
					// Unlike ComponentPartQuery, this query adds C007_AANSLUITINGSMETHODES through
					// the per-part connection table so it can filter on method codes, and it has
					// no join to C012_FABRIKANTEN_LEVERANCIERS.
					m_componentPartConnectionMethodQuery.Joins.Add(new Join(new Field("C007_AANSLUITINGSMETHODES", "C007_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C007_ID")));
					m_componentPartConnectionMethodQuery.Joins.Add(new Join(new Field("C009_HULPSTUKMATERIALEN", "C009_ID"), new Field("C042_HULPSTUKFAMILIES", "C009_ID")));
				}
				return m_componentPartConnectionMethodQuery;
			}
		}

		/// <summary>
		/// De basis component part query + minimaal de velden uit tabel C005_ONDERDELEN  die nodig zijn on deze te gebruiken om een object van type componentPart te creeren met de standaard.
		/// </summary>
		protected void AddComponentPartFields(SqlQuery sqlQuery)
		{
			// These columns are the ones CreateComponentPart and CreateDisplay read by name;
			// dropping one breaks those reads for every query that uses this field list.
			sqlQuery.Fields.Add(new Field("C005_ONDERDELEN", "C005_ID"));
			sqlQuery.Fields.Add(new Field("C005_ONDERDELEN", "C104_ID_BITMAP"));
			sqlQuery.Fields.Add(new Field("C005_ONDERDELEN", "C104_ID_MAATV"));
			sqlQuery.Fields.Add(new Field("C022_SUBTYPE", "C022_ID"));
			sqlQuery.Fields.Add(new Field("C022_SUBTYPE", "C022_CODE"));
			sqlQuery.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_ID"));
			sqlQuery.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_CODE"));
			sqlQuery.Fields.Add(new Field("C006_WEERGAVES", "C006_ID"));
			sqlQuery.Fields.Add(new Field("C006_WEERGAVES", "C006_CODE"));
			sqlQuery.Fields.Add(new Field("C006_WEERGAVES", "C006_OMSCHRIJVING"));
			sqlQuery.Fields.Add(new Field("C006_WEERGAVES", "C006_APPLICATIE"));
			sqlQuery.Fields.Add(new Field("C006_WEERGAVES", "C006_MODULE"));
			// With Distinct on, C008_VORM in the select list keeps one row per distinct shape of a
			// part, which is why the readers still skip repeated ids.
			sqlQuery.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_VORM"));
		}

		/// <summary>
		/// De query voor het ophalen van de default display parameters van het component met onderliggende tabellen.
		/// </summary>
		protected SqlQuery DefaultDisplayParameterQuery
		{
			get
			{
				// The reused query keeps its fields and joins; only the filters from the previous
				// display are removed.
				if (m_defaultDisplayParameterQuery != null)
				{
					m_defaultDisplayParameterQuery.Wheres.Clear();
					m_defaultDisplayParameterQuery.OrderByFields.Clear();
					return m_defaultDisplayParameterQuery;
				}

				m_defaultDisplayParameterQuery = new SqlQuery(QueryType.Select, "C016_WEERGAVEEIGENSCHAPPEN");
				m_defaultDisplayParameterQuery.Fields.Add(new Field("C016_WEERGAVEEIGENSCHAPPEN", "C016_ID"));
				m_defaultDisplayParameterQuery.Fields.Add(new Field("C016_WEERGAVEEIGENSCHAPPEN", "C016_INVOER"));
				m_defaultDisplayParameterQuery.Fields.Add(new Field("C016_WEERGAVEEIGENSCHAPPEN", "C016_VERPLICHT"));
				m_defaultDisplayParameterQuery.Fields.Add(new Field("C016_WEERGAVEEIGENSCHAPPEN", "C016_WAARDENUM"));
				m_defaultDisplayParameterQuery.Fields.Add(new Field("C016_WEERGAVEEIGENSCHAPPEN", "C016_WAARDEALFA"));
				m_defaultDisplayParameterQuery.Fields.Add(new Field("C016_WEERGAVEEIGENSCHAPPEN", "C016_FORMULE"));
				m_defaultDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_CODE"));
				m_defaultDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_TYPE"));
				m_defaultDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_OMSCHRIJVING"));
				m_defaultDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_MAATSCHETSCODE"));
				m_defaultDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_ISOVERSCHUIF"));
				m_defaultDisplayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_ISINSTEEK"));
				m_defaultDisplayParameterQuery.Fields.Add(new Field("C080_KEUZELIJSTEN", "C080_ID"));

				// The display join links the parameters to a C006 id, which
				// CreateDisplayParameters filters on; the next two joins bring in the property
				// name and its choice list.
				m_defaultDisplayParameterQuery.Joins.Add(new Join(new Field("C006_WEERGAVES", "C006_ID"), new Field("C016_WEERGAVEEIGENSCHAPPEN", "C006_ID")));
				m_defaultDisplayParameterQuery.Joins.Add(new Join(new Field("C015_EIGENSCHAPNAMEN", "C015_ID"), new Field("C016_WEERGAVEEIGENSCHAPPEN", "C015_ID")));
				m_defaultDisplayParameterQuery.Joins.Add(new Join(new Field("C080_KEUZELIJSTEN", "C015_ID"), new Field("C015_EIGENSCHAPNAMEN", "C015_ID")));

				return m_defaultDisplayParameterQuery;
			}
		}

		/// <summary>
		/// Het opvragen van de beschikbare component parts dmv een verzameling met subtype + nodeimplementation code.
		/// </summary>
		public ComponentPartCollection getComponentPartCollection(SubType subType, NodeImplementation nodeImplementation)
		{
			// Passing a null shape means no shape filter is added.
			return getComponentPartCollection(subType, nodeImplementation, null);
		}

		/// <summary>
		/// Het opvragen van de beschikbare component parts dmv een verzameling met subtype + nodeimplementation code.
		/// </summary>
		public ComponentPartCollection getComponentPartCollection(SubType subType, NodeImplementation nodeImplementation, Shape shape)
		{
			ComponentPartCollection componentPartCollection = null;
			// Returns null, not an empty collection, when both filters are missing and
			// AllowEmptyWhere is false; with it true the query runs with only the optional shape
			// and C042 filters.
			if (subType == null && nodeImplementation == null && !m_allowEmptyWhere)
			{
				return componentPartCollection;
			}

			try
			{
				SqlQuery sqlQuery = ComponentPartQuery;

				// A non-zero Id is preferred over Code; a subtype with Id 0 and an empty code adds
				// no subtype filter at all.
				if (subType != null && subType.Id != 0)
				{
					sqlQuery.Wheres.Add(new Where(new Field("C005_ONDERDELEN", "C022_ID", FieldType.Number, subType.Id.ToString()), Operator.Equals, true));
				}
				else if (subType != null && !String.IsNullOrEmpty(subType.Code))
				{
					sqlQuery.Wheres.Add(new Where(new Field("C022_SUBTYPE", "C022_CODE", FieldType.Text, subType.Code), Operator.Equals, true));
				}

				if (nodeImplementation != null && nodeImplementation.Id != 0)
				{
					// Only a non-zero node implementation Id filters; a node implementation with
					// only a code adds nothing here.
					Where NVTWhere = new Where(new Field("C005_ONDERDELEN", "C004_ID", FieldType.Number, nodeImplementation.Id.ToString()), Operator.Equals, true);

					// Als het toestaan van een lege nodeimplementatin true is, dan moet worden gezocht op elementen met een NvT-e
					if (m_allowEmptyNodeImplementation)
					{
						Where emptyWhere = new Where(new Field("C004_KNOOPUITVOERINGEN", "C004_CODE", FieldType.Text, "NVT"), Operator.Equals, false);
						// The NVT condition is nested inside the Id condition rather than added to
						// the query's own list, so both are rendered together as one condition.
						NVTWhere.Wheres.Add(emptyWhere);
					}

					sqlQuery.Wheres.Add(NVTWhere);
				}

				if (shape != null)
				{
					// Filters on the shape's Value as a number against the per-connection shape
					// column.
					sqlQuery.Wheres.Add(new Where(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_VORM", FieldType.Number, shape.Value.ToString()), Operator.Equals, true));
				}

				if (!String.IsNullOrEmpty(m_filterC042_CODE))
				{
					sqlQuery.Wheres.Add(new Where(new Field("C042_HULPSTUKFAMILIES", "C042_CODE", FieldType.Text, m_filterC042_CODE), Operator.Equals, true));
				}

				// Set on every call because the reused query object keeps this flag and it is part
				// of the rendered SQL and so of the cache key.
				sqlQuery.Distinct = true;
				string sql = m_queryBuilder.RenderSql(sqlQuery);

				// A cache hit skips the database entirely; the stored object is cast back to a
				// ComponentPartCollection.
				if (m_componentPartCache.Contains("ComponentPartCollection:" + sql))
				{
					componentPartCollection = (ComponentPartCollection)m_componentPartCache["ComponentPartCollection:" + sql];
				}
				if (componentPartCollection == null)
				{
					// The using block disposes the command after the reader is closed and the
					// connection is closed below.
					using (DbCommand command = m_database.CreateCommand(sql))
					{
						DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
						componentPartCollection = new ComponentPartCollection();

						if (dataReader.HasRows)
						{
							while (dataReader.Read())
							{
								ComponentPart componentPart = CreateComponentPart(dataReader);

								// A part already in the collection, found by Id, is not added
								// again, so the first row for each C005_ID wins.
								if (componentPart != null && !componentPartCollection.Contains(componentPart.Id))
								{
									componentPartCollection.Add(componentPart);
								}
							}
						}
						dataReader.Close();

						// The connection is closed only if it is still open after the reader is
						// closed.
						if (command.Connection.State == ConnectionState.Open)
						{
							command.Connection.Close();
						}
					}

					// Empty results are not cached, so a repeated call with the same filters
					// queries the database again.
					if (componentPartCollection.Count > 0)
					{
						m_componentPartCache.Set("ComponentPartCollection:" + sql, componentPartCollection, CacheType.Sliding);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, including a failed cast of a cached entry, is rethrown as a
				// TechnicsException carrying the text of the original exception.
				throw new TechnicsException(ex.ToString());
			}
			return componentPartCollection;
		}

		/// <summary>
		/// Het opvragen van een component part op basis van het id.
		/// </summary>
		public ComponentPart GetComponentPart(int id)
		{
			ComponentPart componentPart = null;
			// Id 0 returns null without touching the cache or the database.
			if (id.Equals(0))
			{
				return componentPart;
			}

			try
			{
				SqlQuery sqlQuery = ComponentPartQuery;
				sqlQuery.Wheres.Add(new Where(new Field("C005_ONDERDELEN", "C005_ID", FieldType.Number, id.ToString()), Operator.Equals, true));
				sqlQuery.Distinct = true;
				string sql = m_queryBuilder.RenderSql(sqlQuery);

				// The key shares the collection prefix, but the C005_ID filter keeps the rendered
				// SQL, and so the key, distinct from the collection queries.
				if (m_componentPartCache.Contains("ComponentPartCollection:" + sql))
				{
					componentPart = (ComponentPart)m_componentPartCache["ComponentPartCollection:" + sql];
				}
				if (componentPart == null)
				{
					using (DbCommand command = m_database.CreateCommand(sql))
					{
						DbDataReaderHelper dataReader = m_database.ExecuteReader(command);

						if (dataReader.HasRows)
						{
							// Only the first row is read; further rows for the same part's other
							// connections are ignored.
							dataReader.Read();
							componentPart = CreateComponentPart(dataReader);

							if (componentPart != null)
							{
								m_componentPartCache.Set("ComponentPartCollection:" + sql, componentPart, CacheType.Sliding);
							}
						}
						dataReader.Close();

						if (command.Connection.State == ConnectionState.Open)
						{
							command.Connection.Close();
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw new TechnicsException(ex.ToString());
			}
			return componentPart;
		}

		/// <summary>
		/// Het opvragen van de beschikbare component parts dmv de aansluitingsmethodes met subtype code.
		/// </summary>
		public ComponentPartCollection getComponentPartsForConnectionMethods(SubType subType, Dictionary<int, ConnectionMethod> connectionMethodDict, Shape shape)
		{
			ComponentPartCollection componentPartCollection = null;
			// Returns null early only when the subtype is null and there are no connection
			// methods; a null subtype with methods still returns null at the check below.
			if (subType == null && (connectionMethodDict == null || connectionMethodDict.Count.Equals(0)))
			{
				return componentPartCollection;
			}

			try
			{
				SqlQuery sqlQuery = ComponentPartConnectionMethodQuery;

				Where subTypeWhere = null;

				if (subType != null && subType.Id != 0)
				{
					subTypeWhere = new Where(new Field("C005_ONDERDELEN", "C022_ID", FieldType.Number, subType.Id.ToString()), Operator.Equals, true);
				}
				else if (subType != null && !String.IsNullOrEmpty(subType.Code))
				{
					subTypeWhere = new Where(new Field("C022_SUBTYPE", "C022_CODE", FieldType.Text, subType.Code), Operator.Equals, true);
				}
				// Without a subtype Id or code no query runs, so a usable subtype is required in
				// practice.
				if (subTypeWhere == null)
				{
					return componentPartCollection;
				}
				sqlQuery.Wheres.Add(subTypeWhere);

				Where methodWhere = null;
				// Entries are taken in ascending port order; the first becomes the outer condition
				// with true as its last argument, and each later one is nested inside it with
				// false.
				foreach (KeyValuePair<int, ConnectionMethod> connectionMethod in (connectionMethodDict ?? new Dictionary<int, ConnectionMethod>()).OrderBy(item => item.Key))
				{
					Where tmpWhere = null;
					if (methodWhere == null)
					{
						methodWhere = new Where(new Field("C007_AANSLUITINGSMETHODES", "C007_CODE", FieldType.Text, connectionMethod.Value.Code), Operator.Equals, true);
					}
					else
					{
						tmpWhere = new Where(new Field("C007_AANSLUITINGSMETHODES", "C007_CODE", FieldType.Text, connectionMethod.Value.Code), Operator.Equals, false);
					}

					// poortnr only decides whether the port filter is added; the port numbers in
					// the filter come from the smallest and largest keys, not from this entry.
					int poortnr = connectionMethod.Key;
					// Example: keys {1, 2, 3} give Count 3, so each entry gets the port condition
					// C008_POORTNR = 1 with a nested C008_POORTNR = 3; with two or fewer entries
					// only the method codes are filtered, and an entry with key 0 never gets a
					// port condition.
					if (connectionMethodDict.Count > 2 && poortnr != 0)
					{
						if (poortnr.Equals(0))
						{
							poortnr = 1;
						}
						// Sorting the keys and taking the first gives the smallest port number;
						// Last below gives the largest.
						Where poortWhere = new Where(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_POORTNR", FieldType.Number, connectionMethodDict.Keys.OrderBy(item => item).FirstOrDefault().ToString()), Operator.Equals, true);
						poortWhere.Wheres.Add(new Where(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_POORTNR", FieldType.Number, connectionMethodDict.Keys.OrderBy(item => item).Last().ToString()), Operator.Equals, false));

						if (tmpWhere == null)
						{
							// For the first entry the port condition goes straight into the outer
							// method condition.
							methodWhere.Wheres.Add(poortWhere);
						}
						else
						{
							// For later entries the port condition is nested in that entry's own
							// method condition, which is then nested in the outer one.
							tmpWhere.Wheres.Add(poortWhere);

							methodWhere.Wheres.Add(tmpWhere);
						}
					}
					else if (tmpWhere != null)
					{
						methodWhere.Wheres.Add(tmpWhere);
					}
				}

				// Stays null when the dictionary is null or empty, and then no method filter is
				// added.
				if (methodWhere != null)
				{
					sqlQuery.Wheres.Add(methodWhere);

				}

				if (shape != null)
				{
					sqlQuery.Wheres.Add(new Where(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_VORM", FieldType.Number, shape.Value.ToString()), Operator.Equals, true));
				}

				if (!String.IsNullOrEmpty(m_filterC042_CODE))
				{
					sqlQuery.Wheres.Add(new Where(new Field("C042_HULPSTUKFAMILIES", "C042_CODE", FieldType.Text, m_filterC042_CODE), Operator.Equals, true));
				}

				sqlQuery.Distinct = true;
				string sql = m_queryBuilder.RenderSql(sqlQuery);

				if (m_componentPartCache.Contains("ComponentPartCollection:" + sql))
				{
					componentPartCollection = (ComponentPartCollection)m_componentPartCache["ComponentPartCollection:" + sql];
				}
				if (componentPartCollection == null)
				{
					// The command is disposed once the reader has been obtained; rows are still
					// read from the reader afterwards.
					DbCommand command = m_database.CreateCommand(sql);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();

					componentPartCollection = new ComponentPartCollection();

					if (dataReader.HasRows)
					{
						while (dataReader.Read())
						{
							ComponentPart componentPart = CreateComponentPart(dataReader);

							// Same first-row-wins rule as getComponentPartCollection: a part Id
							// already present is skipped.
							if (componentPart != null && !componentPartCollection.Contains(componentPart.Id))
							{
								componentPartCollection.Add(componentPart);
							}
						}
					}
					dataReader.Close();

					// Only non-empty results are cached.
					if (componentPartCollection.Count > 0)
					{
						m_componentPartCache.Set("ComponentPartCollection:" + sql, componentPartCollection, CacheType.Sliding);
					}
				}
			}
			catch (Exception ex)
			{
				throw new TechnicsException(ex.ToString());
			}
			return componentPartCollection;
		}

		/// <summary>
		/// Het opvragen van het onderdeel met een bepaalde subtype en nodeimplementation.
		/// </summary>
		public int GetIdForComponent(SubType subType, NodeImplementation nodeImplementation)
		{
			int id = 0;
			// Both codes are required; the Ids of the subtype and node implementation are not used
			// by this lookup.
			if (subType == null || String.IsNullOrEmpty(subType.Code) || nodeImplementation == null || String.IsNullOrEmpty(nodeImplementation.Code))
			{
				return id;
			}

			SqlQuery sqlQuery = ComponentPartQuery;
			// Filters through the joined lookup tables by code rather than by id columns on
			// C005_ONDERDELEN.
			sqlQuery.Wheres.Add(new Where(new Field("C004_KNOOPUITVOERINGEN", "C004_CODE", FieldType.Text, nodeImplementation.Code), Operator.Equals, true));
			sqlQuery.Wheres.Add(new Where(new Field("C022_SUBTYPE", "C022_CODE", FieldType.Text, subType.Code), Operator.Equals, true));

			// Distinct is not set here, so the rendered SQL keeps whatever Distinct value an
			// earlier call on this instance left on the shared query.
			string sql = m_queryBuilder.RenderSql(sqlQuery);

			if (m_componentPartCache.Contains("ComponentPartCollection:" + sql))
			{
				// The cached value is a boxed int and is unboxed here.
				id = (int)m_componentPartCache["ComponentPartCollection:" + sql];
			}
			// Zero is never stored in the cache, so zero after the lookup means a miss.
			if (id.Equals(0))
			{
				DbCommand command = m_database.CreateCommand(sql);
				DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
				command.Dispose();

				if (dataReader.HasRows)
				{
					dataReader.Read();
					// When several parts match, only the first row's C005_ID is returned.
					id = dataReader.GetInt("C005_ID");
				}
				dataReader.Close();

				// A result of zero is not cached, so a failed lookup is retried on the next call.
				if (!id.Equals(0))
				{
					m_componentPartCache.Set("ComponentPartCollection:" + sql, id, CacheType.Sliding);
				}
			}
			return id;
		}

		/// <summary>
		/// Het vragen van de aansluitvormen per poort van het gegeven onderdeel.
		/// </summary>
		public Dictionary<int, ShapeDimension> getConnectorShapesPerPortForComponentPart(ComponentPart componentPart)
		{
			// Returns null for a null part, a part with Id 0, or a part without connection rows.
			Dictionary<int, ShapeDimension> connectorShapePerPort = null;
			if (componentPart == null || componentPart.Id.Equals(0))
			{
				return connectorShapePerPort;
			}

			// Built fresh on each call, so it shares no state with the reused queries.
			SqlQuery sqlQuery = new SqlQuery(QueryType.Select, "C008_AANSLUITINGENPERONDERDELEN");
			sqlQuery.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_ID"));
			sqlQuery.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_POORTNR"));
			sqlQuery.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_VORM"));
			sqlQuery.Wheres.Add(new Where(new Field("C008_AANSLUITINGENPERONDERDELEN", "C005_ID", FieldType.Number, componentPart.Id.ToString()), Operator.Equals, true));

			string sql = m_queryBuilder.RenderSql(sqlQuery);
			if (m_componentPartCache.Contains("ComponentPartCollection:" + sql))
			{
				connectorShapePerPort = (Dictionary<int, ShapeDimension>)m_componentPartCache["ComponentPartCollection:" + sql];
			}
			if (connectorShapePerPort == null)
			{
				DbCommand command = m_database.CreateCommand(sql);
				DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
				command.Dispose();

				if (dataReader.HasRows)
				{
					// The dictionary is created only when rows exist, so a non-null result always
					// holds at least one port.
					connectorShapePerPort = new Dictionary<int, ShapeDimension>();
					while (dataReader.Read())
					{
						int port = dataReader.GetInt("C008_POORTNR");
						int shapeValue = dataReader.GetInt("C008_VORM");
						// The first row for each port wins; for example rows (port 1, shape 5),
						// (1, 7), (2, 5) give {1: 5, 2: 5}.
						if (!connectorShapePerPort.ContainsKey(port))
						{
							ShapeDimension shapeDimension = new ShapeDimension { ShapeValue = shapeValue };
							connectorShapePerPort.Add(port, shapeDimension);
						}
					}
				}
				dataReader.Close();

				// A non-null dictionary here always came from rows, so only non-empty results are
				// cached.
				if (connectorShapePerPort != null && !connectorShapePerPort.Equals(0))
				{
					m_componentPartCache.Set("ComponentPartCollection:" + sql, connectorShapePerPort, CacheType.Sliding);
				}
			}
			return connectorShapePerPort;
		}

		/// <summary>
		/// het vragen van de c008 id voor een gegeven aansluiting voor een onderdeel
		/// </summary>
		public int getC008_IDForComponentPart(ComponentPart componentPart, int portNr)
		{
			int id = 0;
			// Port 0 is treated like a missing part and returns 0 without querying.
			if (componentPart == null || componentPart.Id.Equals(0) || portNr.Equals(0))
			{
				return id;
			}

			SqlQuery sqlQuery = new SqlQuery(QueryType.Select, "C008_AANSLUITINGENPERONDERDELEN");
			sqlQuery.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_ID"));
			sqlQuery.Wheres.Add(new Where(new Field("C008_AANSLUITINGENPERONDERDELEN", "C005_ID", FieldType.Number, componentPart.Id.ToString()), Operator.Equals, true));
			sqlQuery.Wheres.Add(new Where(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_POORTNR", FieldType.Number, portNr.ToString()), Operator.Equals, true));

			string sql = m_queryBuilder.RenderSql(sqlQuery);
			if (m_componentPartCache.Contains("ComponentPartCollection:" + sql))
			{
				id = (int)m_componentPartCache["ComponentPartCollection:" + sql];
			}
			if (id.Equals(0))
			{
				DbCommand command = m_database.CreateCommand(sql);
				DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
				command.Dispose();

				if (dataReader.HasRows)
				{
					dataReader.Read();
					// If several rows match the part and port, the first C008_ID is returned.
					id = dataReader.GetInt("C008_ID");
				}
				dataReader.Close();

				// Zero is not cached, matching the zero-means-miss check above.
				if (!id.Equals(0))
				{
					m_componentPartCache.Set("ComponentPartCollection:" + sql, id, CacheType.Sliding);
				}
			}
			return id;
		}

		/// <summary>
		/// Creates a new instance of the ComponentPart for each row in the datareader.
		/// </summary>
		/// <param name="dataReader">The datareader, containing the columns needed to create a new instance</param>
		/// <returns>The created instance</returns>
		protected ComponentPart CreateComponentPart(DbDataReaderHelper dataReader)
		{
			ComponentPart componentPart = new ComponentPart();
			try
			{
				// Reads C005_ID twice; Code is the same number as text, so id 42 gives code "42".
				componentPart.Id = dataReader.GetInt("C005_ID");
				componentPart.Code = dataReader.GetInt("C005_ID").ToString();
				// Display is built from the same row first, because DisplayModule,
				// DisplayApplication and the display parameters below all come from it.
				componentPart.Display = CreateDisplay(dataReader);
				componentPart.DisplayModule = componentPart.Display.DisplayModule;
				componentPart.DisplayApplication = componentPart.Display.DisplayApplication;
				// Each row creates new sub-controllers on the same connection and looks up the
				// subtype and node implementation by id with an empty code.
				componentPart.SubType = new SubTypeController(m_database).getSubType(dataReader.GetInt("C022_ID"), "");
				componentPart.NodeImplementation = new NodeImplementationController(m_database, null).getNodeImplementation(dataReader.GetInt("C004_ID"), "");
				// CreateDisplayParameters runs its own cached query while the caller's reader is
				// still open, so it uses a separate query object.
				componentPart.AddDisplayParameters(CreateDisplayParameters(componentPart.Display));
			}
			catch (Exception ex)
			{
				ex.ToString();
				// Any failure while building the part, including a missing column, surfaces as a
				// TechnicsException with the original exception's text.
				throw new TechnicsException(ex.ToString());
			}
			return componentPart;
		}

		/// <summary>
		/// Creates a new instance of the Display for each row in the datareader.
		/// </summary>
		/// <param name="dataReader">The datareader, containing the columns needed to create a new instance</param>
		/// <returns>The created instance</returns>
		protected Display CreateDisplay(DbDataReaderHelper dataReader)
		{
			Display display = new Display();
			display.Id = dataReader.GetInt("C006_ID");
			display.Code = dataReader.GetString("C006_CODE");
			display.Description = dataReader.GetString("C006_OMSCHRIJVING");
			display.DisplayApplication = dataReader.GetString("C006_APPLICATIE");
			display.DisplayModule = dataReader.GetString("C006_MODULE");

			// One image controller serves both image lookups below; an id of 0 means there is no
			// image and no lookup is made.
			DisplayImageController displayImageController = new DisplayImageController();
			int id = 0;

			// C104_ID_BITMAP fills DisplayImage and C104_ID_MAATV fills DimensionImage, each with
			// the ImagePad of the found image.
			id = dataReader.GetInt("C104_ID_BITMAP");
			if (id != 0)
			{
				DisplayImage displayImage = displayImageController.GetDisplayImage(id, "");
				// If no image is found the display path stays unset rather than failing.
				if (displayImage != null)
				{
					display.DisplayImage = displayImage.ImagePad;
				}
			}

			id = dataReader.GetInt("C104_ID_MAATV");
			if (id != 0)
			{
				DisplayImage displayImage = displayImageController.GetDisplayImage(id, "");
				if (displayImage != null)
				{
					display.DimensionImage = displayImage.ImagePad;
				}
			}

			return display;
		}

		/// <summary>
		/// Het opvragen van de default display parameters van het component
		/// </summary>
		/// <param name="display">de weergave van het component</param>
		/// <returns>DisplayParameterCollection</returns>
		protected DisplayParameterCollection CreateDisplayParameters(Display display)
		{
			// A null display gives null, not an empty collection.
			if (display == null)
			{
				return null;
			}

			DisplayParameterCollection displayParameterCollection = null;

			try
			{
				SqlQuery sqlQuery = DefaultDisplayParameterQuery;
				// Filters on the display's C006 id; the getter has already removed the previous
				// display's filter.
				sqlQuery.Wheres.Add(new Where(new Field("C006_WEERGAVES", "C006_ID", FieldType.Number, display.Id.ToString()), Operator.Equals, true));
				sqlQuery.Distinct = true;
				string sql = m_queryBuilder.RenderSql(sqlQuery);


				if (m_componentPartCache.Contains("ComponentPartCollection:" + sql))
				{
					displayParameterCollection = (DisplayParameterCollection)m_componentPartCache["ComponentPartCollection:" + sql];
				}
				if (displayParameterCollection == null)
				{
					DbCommand command = m_database.CreateCommand(sql);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();

					displayParameterCollection = new DisplayParameterCollection();

					if (dataReader.HasRows)
					{
						while (dataReader.Read())
						{
							// Maps each row to a parameter through
							// CatalogDatabaseSource.CreateDefaultDisplayParameter.
							DisplayParameter displayParameter = CatalogDatabaseSource.CreateDefaultDisplayParameter(dataReader);

							// Parameters are deduplicated by Code, so the first row per property
							// code wins.
							if (displayParameter != null && !displayParameterCollection.Contains(displayParameter.Code))
							{
								displayParameterCollection.Add(displayParameter);
							}
						}
					}
					dataReader.Close();

					// Only non-empty parameter sets are cached.
					if (displayParameterCollection.Count > 0)
					{
						m_componentPartCache.Set("ComponentPartCollection:" + sql, displayParameterCollection, CacheType.Sliding);
					}
				}
			}
			catch (Exception ex)
			{
				throw new TechnicsException(ex.ToString());
			}
			return displayParameterCollection;
		}

		/// <summary>
		/// Replaces, rather than merges, the part's attribute definitions with those for its
		/// subtype and the given NlSfb; any failure, including a null part, is rethrown as
		/// TechnicsException.
		/// </summary>
		public void AddAttributeDefs(ComponentPart componentPart, NlSfb nlSfb)
		{
			try
			{
				// Cleared first so definitions from an earlier call do not remain next to the new
				// ones.
				componentPart.GetAttributeDefinitions().Clear();
				componentPart.AddAttributeDefs(GetAttributeDefs(componentPart.SubType, nlSfb));
			}
			catch (Exception ex)
			{
				throw new TechnicsException(ex.ToString());
			}
		}

		private AttributeDefCollection GetAttributeDefs(SubType subType, NlSfb nlSfb)
		{
			try
			{
				// Delegates to a new CatalogDatabaseSource on each call; this class does not cache
				// attribute definitions.
				return new CatalogDatabaseSource().GetAttributeDefs(subType, nlSfb);
			}
			catch (Exception ex)
			{
				throw new TechnicsException(ex.ToString());
			}
		}

		/// <summary>
		/// Het opslaan van de samengestelde afbeelding
		/// </summary>
		/// <param name="componentPart">de component</param>
		/// <returns>boolean</returns>
		public bool SaveComponentPartImage(ComponentPart componentPart)
		{
			bool isSaved = false;

			// The transaction is started before the try block, and every command below attaches it
			// only when it is not null.
			DbTransaction transaction = m_database.BeginTransaction();
			try
			{
				string code = componentPart.Display.Code;
				// The description is cut to at most 50 characters; an 80-character description
				// keeps its first 50.
				string omschrijving = componentPart.Display.Description.Substring(0, Math.Min(50, componentPart.Display.Description.Length));
				// The stored path is "images\" plus the display code plus ".png"; code "X1" gives
				// images\X1.png.
				string imagePad = "images\\" + code + ".png";

				string sql;
				// The part's link is rewritten at the end only when the bitmap id found differs
				// from this value.
				int iC105_ID_BITMAP = componentPart.Display.Id;
				int nC105_ID_BITMAP = 0;

				DisplayImageController displayImageController = new DisplayImageController();
				// An existing C104_BITMAPS row for the code, looked up with id 0 and the code, is
				// updated; otherwise a new row is inserted.
				if (displayImageController.GetDisplayImage(0, code) != null)
				{
					SqlQuery sqlQuery = new SqlQuery(QueryType.Update, "C104_BITMAPS");

					sqlQuery.Fields.Add(new Field("C104_BITMAPS", "C104_OMSCHRIJVING", FieldType.Text, omschrijving));
					sqlQuery.Fields.Add(new Field("C104_BITMAPS", "C104_PAD", FieldType.Text, imagePad));
					sqlQuery.Wheres.Add(new Where(new Field("C104_BITMAPS", "C104_CODE", FieldType.Text, code), Operator.Equals, true));

					sql = m_queryBuilder.RenderSql(sqlQuery);

					DbCommand updateCommand = m_database.CreateCommand(sql);
					if (transaction != null)
					{
						updateCommand.Transaction = transaction;
					}
					nC105_ID_BITMAP = m_database.ExecuteNonQuery(updateCommand);
					// The bitmap id is re-read by code, so the value returned by ExecuteNonQuery
					// is replaced.
					nC105_ID_BITMAP = displayImageController.GetDisplayImage(0, code).Id;
				}
				else
				{
					SqlQuery sqlQuery = new SqlQuery(QueryType.Insert, "C104_BITMAPS");

					sqlQuery.Fields.Add(new Field("C104_BITMAPS", "C104_CODE", FieldType.Text, code));
					sqlQuery.Fields.Add(new Field("C104_BITMAPS", "C104_OMSCHRIJVING", FieldType.Text, omschrijving));
					sqlQuery.Fields.Add(new Field("C104_BITMAPS", "C104_PAD", FieldType.Text, imagePad));

					sql = m_queryBuilder.RenderSql(sqlQuery);

					DbCommand updateCommand = m_database.CreateCommand(sql);
					if (transaction != null)
					{
						updateCommand.Transaction = transaction;
					}
					nC105_ID_BITMAP = m_database.ExecuteInsert(updateCommand);
					// When ExecuteInsert gives 0, the id is looked up by code instead.
					if(nC105_ID_BITMAP.Equals(0))
					{
						nC105_ID_BITMAP = displayImageController.GetDisplayImage(0, code).Id;
					}
				}

				// The part is relinked only when a bitmap id is known and differs from the
				// starting value.
				if (nC105_ID_BITMAP != 0 && nC105_ID_BITMAP != iC105_ID_BITMAP)
				{
					SqlQuery sqlQuery = new SqlQuery(QueryType.Update, "C005_ONDERDELEN");
					sqlQuery.Fields.Add(new Field("C005_ONDERDELEN", "C104_ID_BITMAP", FieldType.Number, nC105_ID_BITMAP.ToString()));
					sqlQuery.Wheres.Add(new Where(new Field("C005_ONDERDELEN", "C005_ID", FieldType.Number, componentPart.Id.ToString()), Operator.Equals, true));

					sql = m_queryBuilder.RenderSql(sqlQuery);

					DbCommand updateCommand = m_database.CreateCommand(sql);
					if (transaction != null)
					{
						updateCommand.Transaction = transaction;
					}

					m_database.ExecuteNonQuery(updateCommand);
				}

				if (transaction != null)
				{
					// Committed only after every statement has run; with a null transaction each
					// statement runs on its own.
					transaction.Commit();
				}
				// Reached only when no statement threw, so true means every step completed.
				isSaved = true;
			}
			catch (Exception ex)
			{
				// Failures are swallowed and only the false return reports them; the transaction
				// is disposed in finally without having been committed.
				ex.ToString();
			}
			finally
			{
				if (transaction != null)
				{
					// Disposal runs on both paths, after a commit or after a failure.
					transaction.Dispose();
				}
			}

			return isSaved;
		}
	}
}
