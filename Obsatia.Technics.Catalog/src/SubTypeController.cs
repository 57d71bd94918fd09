/*
 * Loads catalog subtypes from the database as collections or single objects, and binds a
 * collection to a combo box. Most lookups take a query from one of the query properties or build a
 * fresh one, add their filters and ordering, render it to SQL text, and use a prefix plus that
 * text as the key into the controller's cache. On a miss they run the SQL, build a SubType per row
 * and store non-empty results in the cache as static entries. The query properties hand out one
 * shared SqlQuery per kind, so each lookup must finish rendering before the next lookup on the
 * same property. Most lookups rethrow any failure as TechnicsException carrying the full exception
 * text.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog
{	
	public class SubTypeController : Controller, ISubTypeController
	{	
		//database
		private IDatabaseConnection m_database;
		//SQL query builder
		private IQueryBuilder m_queryBuilder;
		
		//query for subtype
		private SqlQuery m_subTypeQuery;
		//query for table subtype
		private SqlQuery m_subTypeTableQuery;
		//query for table nlsfb subtype
		private SqlQuery m_subTypeNlSfbQuery;
		//query for segment subtype
		private SqlQuery m_segmentTypeQuery;
		//query for flexible type
		private SqlQuery m_flexibleTypeQuery;
		//query for component subtype
		protected SqlQuery m_componentTypeQuery;
		
		//cache
		private Obsatia.Technics.Data.Cache.Cache m_subTypeCache;
		
		//manufacturer filter
		private Manufacturer m_manufacturerFilter = null;
		/// <summary>
		/// Only the getSubTypeCollection overload that takes node implementations reads this
		/// filter; once set with a non-empty code, it stays in effect for every later call until it
		/// is reset.
		/// </summary>
		public Manufacturer ManufacturerFilter 
		{
			get { return m_manufacturerFilter; }
			set { m_manufacturerFilter = value; }
		}
		
		//view name for queries
		private string m_viewName = "qHulpstukken";
		
		//constructor
		public SubTypeController()
		{
			// The query builder is taken from the same connection, so rendered SQL matches the
			// connection the commands are sent to.
			m_database = DatabaseConnections.DefaultConnection;
			m_queryBuilder = m_database.QueryBuilder;
			m_subTypeCache = Cache;
		}
		
		//constructor
		public SubTypeController(IDatabaseConnection databaseConnection)
		{
			// A null argument falls back to the default connection, giving the same setup as the
			// parameterless constructor.
			if (databaseConnection != null) 
			{
				m_database = databaseConnection;
			}
			else
			{
				m_database = DatabaseConnections.DefaultConnection;
			}
			
			m_queryBuilder = m_database.QueryBuilder;
			m_subTypeCache = Cache;
		}
		
		//subtype query
		protected SqlQuery SubTypeQuery 
		{
			// Builds the query on first access; later accesses return the same instance with its
			// where and order-by lists emptied, while fields, joins and the Distinct flag are
			// kept. Filters a caller added are therefore dropped by the next access.
			get
			{
				if (m_subTypeQuery != null) 
				{
					m_subTypeQuery.Wheres.Clear();
					m_subTypeQuery.OrderByFields.Clear();
					return m_subTypeQuery;
				}
				
				// Reached only on first access, when the field is still null.
				if (m_subTypeQuery == null)
				{
					m_subTypeQuery = GetNewSubTypeQuery();	
				}
				
				return m_subTypeQuery;
			}
		}
		
		/// <summary>
		/// Selects only columns of the view, with no joins, so subtype, type and the C001/C002 code
		/// and description columns all come from one source.
		/// </summary>
		private SqlQuery GetNewSubTypeQuery()
		{
			SqlQuery sqlQuery = new SqlQuery(QueryType.Select, m_viewName);
	
			sqlQuery.Fields.Add(new Field(m_viewName, "C022_ID"));
			sqlQuery.Fields.Add(new Field(m_viewName, "C022_CODE"));
			sqlQuery.Fields.Add(new Field(m_viewName, "C022_OMSCHRIJVING"));
			sqlQuery.Fields.Add(new Field(m_viewName, "C003_ID"));
			sqlQuery.Fields.Add(new Field(m_viewName, "C003_CODE"));
			sqlQuery.Fields.Add(new Field(m_viewName, "C003_OMSCHRIJVING"));
			sqlQuery.Fields.Add(new Field(m_viewName, "C001_CODE"));
			sqlQuery.Fields.Add(new Field(m_viewName, "C001_OMSCHRIJVING"));
			sqlQuery.Fields.Add(new Field(m_viewName, "C002_CODE"));
			sqlQuery.Fields.Add(new Field(m_viewName, "C002_OMSCHRIJVING"));
			
			return sqlQuery;
		}
		
		//subtype table query
		protected SqlQuery SubTypeTableQuery 
		{
			// Same reuse rule as SubTypeQuery: one instance per controller, where and order-by
			// cleared on each access.
			get
			{
				if (m_subTypeTableQuery != null) 
				{
					m_subTypeTableQuery.Wheres.Clear();
					m_subTypeTableQuery.OrderByFields.Clear();
					return m_subTypeTableQuery;
				}
				
				if (m_subTypeTableQuery == null)
				{
					m_subTypeTableQuery = GetNewSubTypeTableQuery();	
				}
				
				return m_subTypeTableQuery;
			}
		}
		
		protected SqlQuery SubTypeNlSfbQuery
		{
			// Same reuse rule as the other query properties, built from the NL-SfB variant of the
			// table query.
			get
			{
				if (m_subTypeNlSfbQuery != null)
				{
					m_subTypeNlSfbQuery.Wheres.Clear();
					m_subTypeNlSfbQuery.OrderByFields.Clear();
					return m_subTypeNlSfbQuery;
				}
				
				if (m_subTypeNlSfbQuery == null)
				{
					m_subTypeNlSfbQuery = GetSubTypeNlSfbTableQuery();
				}
				
				return m_subTypeNlSfbQuery;
			}
		}
		
		/// <summary>
		/// Selects from C022_SUBTYPE joined to its type on C003_ID, to interpretations on the
		/// subtype's own C002_ID and to domains through the type's C001_ID, plus the symbol and
		/// table fields and joins added by CatalogDatabaseSource. Component, segment, flexible and
		/// family queries start from this and add one more join each.
		/// </summary>
		SqlQuery GetNewSubTypeTableQuery()
		{
			SqlQuery sqlQuery = new SqlQuery(QueryType.Select, "C022_SUBTYPE");
			
			sqlQuery.Fields.Add(new Field("C022_SUBTYPE", "C022_ID"));
			sqlQuery.Fields.Add(new Field("C022_SUBTYPE", "C022_CODE"));
			sqlQuery.Fields.Add(new Field("C022_SUBTYPE", "C022_OMSCHRIJVING"));
			sqlQuery.Fields.Add(new Field("C022_SUBTYPE", "C022_APPENDAGEKOPPELING"));
			sqlQuery.Fields.Add(new Field("C003_TYPE", "C003_ID"));
			sqlQuery.Fields.Add(new Field("C003_TYPE", "C003_CODE"));
			sqlQuery.Fields.Add(new Field("C003_TYPE", "C003_OMSCHRIJVING"));
			sqlQuery.Fields.Add(new Field("C025_TABELLEN", "C025_TABEL"));
			
			CatalogDatabaseSource.AddAutocadSymbolFields(sqlQuery);
			CatalogDatabaseSource.AddInterpretationFields(sqlQuery);
			CatalogDatabaseSource.AddDomainFields(sqlQuery);
                        
			sqlQuery.Joins.Add(new Join(new Field("C003_TYPE", "C003_ID"), new Field("C022_SUBTYPE", "C003_ID")));
			sqlQuery.Joins.Add(new Join(new Field("C002_INTERPRETATIES", "C002_ID"), new Field("C022_SUBTYPE", "C002_ID")));
			sqlQuery.Joins.Add(new Join(new Field("C001_DOMEINEN", "C001_ID"), new Field("C003_TYPE", "C001_ID")));
			
			CatalogDatabaseSource.AddAutocadSymbolJoin(sqlQuery);
			CatalogDatabaseSource.AddTableJoin(sqlQuery);
			
			return sqlQuery;
		}
		
		/// <summary>
		/// Differs from the table query in joining interpretations on the type's C002_ID instead of
		/// the subtype's, and in adding the chain C022_SUBTYPE to C180 to C109 to C024, plus
		/// C005_ONDERDELEN, so rows can be filtered by NL-SfB id or code and by the presence of
		/// parts.
		/// </summary>
		private SqlQuery GetSubTypeNlSfbTableQuery()
		{
			SqlQuery sqlQuery = new SqlQuery(QueryType.Select, "C022_SUBTYPE");
			
			sqlQuery.Fields.Add(new Field("C022_SUBTYPE", "C022_ID"));
			sqlQuery.Fields.Add(new Field("C022_SUBTYPE", "C022_CODE"));
			sqlQuery.Fields.Add(new Field("C022_SUBTYPE", "C022_OMSCHRIJVING"));
			sqlQuery.Fields.Add(new Field("C022_SUBTYPE", "C022_APPENDAGEKOPPELING"));
			sqlQuery.Fields.Add(new Field("C003_TYPE", "C003_ID"));
			sqlQuery.Fields.Add(new Field("C003_TYPE", "C003_CODE"));
			sqlQuery.Fields.Add(new Field("C003_TYPE", "C003_OMSCHRIJVING"));
			sqlQuery.Fields.Add(new Field("C025_TABELLEN", "C025_TABEL"));
			
			CatalogDatabaseSource.AddAutocadSymbolFields(sqlQuery);
			CatalogDatabaseSource.AddInterpretationFields(sqlQuery);
			CatalogDatabaseSource.AddDomainFields(sqlQuery);
			
			sqlQuery.Joins.Add(new Join(new Field("C003_TYPE", "C003_ID"), new Field("C022_SUBTYPE", "C003_ID")));
			sqlQuery.Joins.Add(new Join(new Field("C002_INTERPRETATIES", "C002_ID"), new Field("C003_TYPE", "C002_ID")));
			sqlQuery.Joins.Add(new Join(new Field("C001_DOMEINEN", "C001_ID"), new Field("C003_TYPE", "C001_ID")));
			sqlQuery.Joins.Add(new Join(new Field("C005_ONDERDELEN", "C022_ID"), new Field("C022_SUBTYPE", "C022_ID")));
			sqlQuery.Joins.Add(new Join(new Field("C180_TOEPASSINGSUBTYPE", "C022_ID"), new Field("C022_SUBTYPE", "C022_ID")));
			sqlQuery.Joins.Add(new Join(new Field("C109_APPLICATIECODESPERNLSFB", "C109_ID"), new Field("C180_TOEPASSINGSUBTYPE", "C109_ID")));
			sqlQuery.Joins.Add(new Join(new Field("C024_NLSFBCODES", "C024_ID"), new Field("C109_APPLICATIECODESPERNLSFB", "C024_ID")));
			
			CatalogDatabaseSource.AddAutocadSymbolJoin(sqlQuery);
			CatalogDatabaseSource.AddTableJoin(sqlQuery);
			
			return sqlQuery;
		}
		
		/// <summary>
		/// The C005_ONDERDELEN join is added once, when the query is built, so later accesses do
		/// not duplicate it.
		/// </summary>
		protected SqlQuery ComponentTypeQuery 
		{
			get
			{
				if (m_componentTypeQuery != null) 
				{
					m_componentTypeQuery.Wheres.Clear();
					m_componentTypeQuery.OrderByFields.Clear();
					return m_componentTypeQuery;
				}
				
				if (m_componentTypeQuery == null)
				{
					m_componentTypeQuery = GetNewSubTypeTableQuery();
					
					m_componentTypeQuery.Joins.Add(new Join(new Field ("C005_ONDERDELEN", "C022_ID"), new Field ("C022_SUBTYPE", "C022_ID")));	
				}
				
				return m_componentTypeQuery;
			}
		}
		
		protected SqlQuery SegmentTypeQuery 
		{
			get
			{
				if (m_segmentTypeQuery != null) 
				{
					m_segmentTypeQuery.Wheres.Clear();
					m_segmentTypeQuery.OrderByFields.Clear();
					return m_segmentTypeQuery;
				}
				
				if (m_segmentTypeQuery == null)
				{
					m_segmentTypeQuery = GetNewSubTypeTableQuery();
					
					// Links the subtype to a pipe definition through the definition's C022_ID
					// column.
					m_segmentTypeQuery.Joins.Add(new Join(new Field ("C038_LEIDINGDEFINITIES", "C022_ID"), new Field ("C022_SUBTYPE", "C022_ID")));
					
				}
				
				return m_segmentTypeQuery;
			}
		}
		
		protected SqlQuery FlexibleTypeQuery 
		{
			get
			{
				if (m_flexibleTypeQuery != null) 
				{
					m_flexibleTypeQuery.Wheres.Clear();
					m_flexibleTypeQuery.OrderByFields.Clear();
					return m_flexibleTypeQuery;
				}
				
				if (m_flexibleTypeQuery == null)
				{
					m_flexibleTypeQuery = GetNewSubTypeTableQuery();
					
					// Same as the segment query except the join uses C022_ID_FLEX, so a pipe
					// definition yields the subtype stored in that column instead of the one in
					// C022_ID.
					m_flexibleTypeQuery.Joins.Add(new Join (new Field ("C038_LEIDINGDEFINITIES", "C022_ID_FLEX"), new Field ("C022_SUBTYPE", "C022_ID")));
				}
				
				return m_flexibleTypeQuery;
			}
		}
		
		/// <summary>
		/// Always reports false; assignments are ignored.
		/// </summary>
		protected override bool ReadAll {
			get{ return false; }
			set{}
		}
		
		#region public methods
		/// <summary>
		/// Wraps the code in a PartType that has only its Code set and delegates to the view-based
		/// overload.
		/// </summary>
		public SubTypeCollection getSubTypeCollection(string partTypeCode, NodeImplementationCollection nodeImplementationCollection)
		{
			PartType partType = new PartType();
			partType.Code = partTypeCode;
			
			return getSubTypeCollection(partType, nodeImplementationCollection);
		}
		
		public SubTypeCollection getSubTypeCollection(PartType partType)
		{
			SubTypeCollection subTypeCollection = null;
			
			try 
			{
				SqlQuery sqlQuery = SubTypeTableQuery;
				
				// With no part type or an empty code no type filter is added, so subtypes of all
				// types are returned.
				if (partType != null && partType.Code.Length > 0) 
				{
					sqlQuery.Wheres.Add(new Where(new Field("C003_TYPE", "C003_CODE", FieldType.Text, partType.Code.ToString()), Obsatia.Technics.Data.Database.Query.Operator.Like));
				}
				
				// Distinct collapses duplicate rows produced by the joins.
				sqlQuery.Distinct = true;
				sqlQuery.OrderByFields.Add(new OrderByField(true, 0, new Field ("C022_SUBTYPE", "C022_OMSCHRIJVING")));
				
				// The rendered SQL includes every filter, so two calls with the same arguments map
				// to the same cache key while any differing filter gives a separate entry.
				string rendSql = m_queryBuilder.RenderSql(sqlQuery);
				if (m_subTypeCache.Contains("SubTypeCollection:" + rendSql)) 
				{
					subTypeCollection = (SubTypeCollection)m_subTypeCache["SubTypeCollection:" + rendSql];
				}
				
				if (subTypeCollection == null) 
				{
					subTypeCollection = new SubTypeCollection();
					
					DbCommand command = m_database.CreateCommand(rendSql);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();
					
					while (dataReader.Read()) 
					{
						// Rows that produce no subtype or a subtype without a code are skipped.
						SubType subType = CatalogDatabaseSource.CreateSubType(dataReader);
						
						if (subType != null && !String.IsNullOrEmpty(subType.Code)) 
						{
							//create parent based on partType or from datareader
							if (partType != null) 
							{
								subType.Parent = partType;
							}
							else
							{
								subType.Parent = CatalogDatabaseSource.CreatePartType(dataReader);
							}
							
							subTypeCollection.Add(subType);
						}
					}
					
					dataReader.Close();
					
					// Empty results are not cached, so a lookup that finds nothing queries the
					// database again on every call.
					if (subTypeCollection != null && subTypeCollection.Count > 0) {
						m_subTypeCache.Set("SubTypeCollection:" + rendSql, subTypeCollection, CacheType.Static);
					}
				}
			}
			catch (Exception ex) 
			{
				// The original exception type is lost; only its text, including the stack trace,
				// survives in the message.
				throw new TechnicsException(ex.ToString());
			}
			
			return subTypeCollection;
		}
		
		public SubTypeCollection getFamilySubTypeCollection(PartType partType)
		{
			return getFamilySubTypeCollection(null, partType);
		}
		/// <summary>
		/// Filters by domain code and part type code when each is given, and keeps only subtypes
		/// linked to a family through R140_FAMILIES.
		/// </summary>
		public SubTypeCollection getFamilySubTypeCollection(Domain domain, PartType partType)
		{
			SubTypeCollection subTypeCollection = null;
			
			try 
			{
				SqlQuery sqlQuery = GetNewSubTypeTableQuery();
				
				if (domain != null && domain.Code.Length > 0) 
				{
					sqlQuery.Wheres.Add(new Where(new Field("C001_DOMEINEN", "C001_CODE", FieldType.Text, domain.Code.ToString()), Obsatia.Technics.Data.Database.Query.Operator.Like));
				}
				
				if (partType != null && partType.Code.Length > 0) 
				{
					sqlQuery.Wheres.Add(new Where(new Field("C003_TYPE", "C003_CODE", FieldType.Text, partType.Code.ToString()), Obsatia.Technics.Data.Database.Query.Operator.Like));
				}
				
				// This join is added to a separate table query, so the shared table query does
				// not receive it.
				sqlQuery.Joins.Add(new Join(new Field ("R140_FAMILIES", "C022_ID"), new Field ("C022_SUBTYPE", "C022_ID")));
                                
                sqlQuery.Distinct = true;
                sqlQuery.OrderByFields.Add(new OrderByField(true, 0, new Field ("C022_SUBTYPE", "C022_OMSCHRIJVING")));
				
				// Keeps only rows that have an R140_FAMILIES id.
				sqlQuery.Wheres.Add(new Where(new Field("R140_FAMILIES", "R140_ID", FieldType.Integer, " is not null"), 
						                                   Obsatia.Technics.Data.Database.Query.Operator.IsNot));                

				string rendSql = m_queryBuilder.RenderSql(sqlQuery);
				if (m_subTypeCache.Contains("SubTypeCollection:" + rendSql)) 
				{
					subTypeCollection = (SubTypeCollection)m_subTypeCache["SubTypeCollection:" + rendSql];
				}
				
				if (subTypeCollection == null) 
				{
					subTypeCollection = new SubTypeCollection();
					
					DbCommand command = m_database.CreateCommand(rendSql);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();
					
					while (dataReader.Read()) 
					{
						SubType subType = CatalogDatabaseSource.CreateSubType(dataReader);
						
						if (subType != null && !String.IsNullOrEmpty(subType.Code)) 
						{
							// The parent is the argument as given, so it is null when no part type
							// was passed.
							subType.Parent = partType;
							subTypeCollection.Add(subType);
						}
					}
					
					dataReader.Close();
					
					if (subTypeCollection != null && subTypeCollection.Count > 0) {
						m_subTypeCache.Set("SubTypeCollection:" + rendSql, subTypeCollection, CacheType.Static);
					}
				}
			}
			catch (Exception ex) 
			{
				throw new TechnicsException(ex.ToString());
			}
			return subTypeCollection;
		}
		
		public SubTypeCollection getSubTypeNlSfbCollection(PartType partType, NlSfb nlSfb)
		{
			SubTypeCollection subTypeCollection = null;
			
			try 
			{
				// Unlike the other collection lookups, a null part type code is tolerated here
				// because String.IsNullOrEmpty is used.
				SqlQuery sqlQuery = SubTypeNlSfbQuery;
				
				if (partType != null && !String.IsNullOrEmpty(partType.Code)) 
				{
					sqlQuery.Wheres.Add(new Where(new Field("C003_TYPE", "C003_CODE", FieldType.Text, partType.Code.ToString()), Obsatia.Technics.Data.Database.Query.Operator.Like));
				}
				if (nlSfb != null) 
				{
					// A non-zero id takes precedence: it filters on C109's C024_ID; only with id 0
					// does the code filter on C024_NLSFBCODES apply. For example, an NlSfb with Id
					// 0 and a code is matched by code alone.
					if (!nlSfb.Id.Equals(0)) 
					{
						sqlQuery.Wheres.Add(new Where(new Field("C109_APPLICATIECODESPERNLSFB", "C024_ID", FieldType.Integer, nlSfb.Id.ToString()), Obsatia.Technics.Data.Database.Query.Operator.Like));
					}
					else
					{
						sqlQuery.Wheres.Add(new Where(new Field("C024_NLSFBCODES", "C024_CODE", FieldType.Text, nlSfb.Code), Obsatia.Technics.Data.Database.Query.Operator.Like));
					}
				}
				
				//filter for where there are appendages/elements
				sqlQuery.Wheres.Add(new Where(new Field("C005_ONDERDELEN", "C005_ID", FieldType.Integer, " is not null"), Obsatia.Technics.Data.Database.Query.Operator.IsNot));
				
				sqlQuery.Distinct = true;
				sqlQuery.OrderByFields.Add(new OrderByField(true, 0, new Field ("C022_SUBTYPE", "C022_OMSCHRIJVING")));
				
				string rendSql = m_queryBuilder.RenderSql(sqlQuery);
				if (m_subTypeCache.Contains("SubTypeCollection:" + rendSql)) 
				{
					subTypeCollection = (SubTypeCollection)m_subTypeCache["SubTypeCollection:" + rendSql];
				}
				
				if (subTypeCollection == null) 
				{
					subTypeCollection = new SubTypeCollection();
					
					DbCommand command = m_database.CreateCommand(rendSql);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();
					
					while (dataReader.Read()) 
					{
						SubType subType = CatalogDatabaseSource.CreateSubType(dataReader);
						
						if (subType != null && !String.IsNullOrEmpty(subType.Code)) 
						{
							subType.Parent = partType;
							subTypeCollection.Add(subType);
						}
					}
					
					dataReader.Close();
					
					if (subTypeCollection != null && subTypeCollection.Count > 0) {
						m_subTypeCache.Set("SubTypeCollection:" + rendSql, subTypeCollection, CacheType.Static);
					}
				}
			}
			catch (Exception ex) 
			{
				throw new TechnicsException(ex.ToString());
			}
			
			return subTypeCollection;
		}
		
		
		/// <summary>
		/// Returns the subtypes of a part type that have rows in C005_ONDERDELEN, one entry per
		/// subtype code.
		/// </summary>
		public SubTypeCollection getValidSubTypeCollection(PartType partType)
		{
			SubTypeCollection subTypeCollection = null;
			
			try 
			{
				SqlQuery sqlQuery = ComponentTypeQuery;
				
				if (partType != null && partType.Code.Length > 0) 
				{
					sqlQuery.Wheres.Add(new Where(new Field("C003_TYPE", "C003_CODE", FieldType.Text, partType.Code.ToString()), Obsatia.Technics.Data.Database.Query.Operator.Like));
				}
				
				//filter for where there are appendages/elements
				sqlQuery.Wheres.Add(new Where(new Field("C005_ONDERDELEN", "C005_ID", FieldType.Integer, " is not null"), Obsatia.Technics.Data.Database.Query.Operator.IsNot));
				
				sqlQuery.Distinct = true;
				sqlQuery.OrderByFields.Add(new OrderByField(true, 0, new Field ("C022_SUBTYPE", "C022_OMSCHRIJVING")));
				
				string rendSql = m_queryBuilder.RenderSql(sqlQuery);
				if (m_subTypeCache.Contains("SubTypeCollection:" + rendSql)) 
				{
					subTypeCollection = (SubTypeCollection)m_subTypeCache["SubTypeCollection:" + rendSql];
				}
				
				if (subTypeCollection == null) 
				{
					subTypeCollection = new SubTypeCollection();
					
					DbCommand command = m_database.CreateCommand(rendSql);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();
					
					while (dataReader.Read()) 
					{
						SubType subType = CatalogDatabaseSource.CreateSubType(dataReader);
						
						if (subType != null && !String.IsNullOrEmpty(subType.Code)) 
						{
							subType.Parent = partType;
							
							// Several rows can carry the same code; the first is kept and later
							// ones are dropped, so two rows with one code give a single entry.
							if (!subTypeCollection.Contains(subType.Code))
							{
								subTypeCollection.Add(subType);
							}
						}
					}
					
					dataReader.Close();
					
					if (subTypeCollection != null && subTypeCollection.Count > 0) {
						m_subTypeCache.Set("SubTypeCollection:" + rendSql, subTypeCollection, CacheType.Static);
					}
				}
			}
			catch (Exception ex) 
			{
				throw new TechnicsException(ex.ToString());
			}
			
			return subTypeCollection;
		}
		
		/// <summary>
		/// Reads from the view instead of the tables, which lets node implementations and the
		/// manufacturer filter apply as extra where clauses.
		/// </summary>
		public SubTypeCollection getSubTypeCollection(PartType partType, NodeImplementationCollection nodeImplementationCollection)
		{
			SubTypeCollection subTypeCollection = null;
			
			try 
			{
				SqlQuery sqlQuery = SubTypeQuery;
				
				if (partType != null && partType.Code.Length > 0) 
				{
					sqlQuery.Wheres.Add(new Where(new Field(m_viewName, "C003_CODE", FieldType.Text, partType.Code.ToString()), Obsatia.Technics.Data.Database.Query.Operator.Like));
				}
				
				if (nodeImplementationCollection != null && nodeImplementationCollection.Count > 0) 
				{
					// The collection builds its own where clause against the view.
					sqlQuery.Wheres.Add(nodeImplementationCollection.ToWhere(m_viewName));
				}
				
				//add manufacturer filter
				if (ManufacturerFilter != null && !String.IsNullOrEmpty(ManufacturerFilter.Code))
				{
					sqlQuery.Wheres.Add(new Where(new Field(m_viewName, "C012_CODE", FieldType.Text, ManufacturerFilter.Code), Obsatia.Technics.Data.Database.Query.Operator.Like));
				}
				
				sqlQuery.Distinct = true;
				sqlQuery.OrderByFields.Add(new OrderByField(true, 0, new Field (m_viewName, "C022_OMSCHRIJVING")));
				
				string rendSql = m_queryBuilder.RenderSql(sqlQuery);
				if (m_subTypeCache.Contains("SubTypeCollection:" + rendSql)) 
				{
					subTypeCollection = (SubTypeCollection)m_subTypeCache["SubTypeCollection:" + rendSql];
				}
				
				if (subTypeCollection == null) 
				{
					subTypeCollection = new SubTypeCollection();
					
					DbCommand command = m_database.CreateCommand(rendSql);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();
					
					while (dataReader.Read()) 
					{
						// Uses this class's CreateSubType, which already sets the parent from the
						// row's C003_ID.
						SubType subType = CreateSubType(dataReader);
						
						if (subType != null && !String.IsNullOrEmpty(subType.Code)) 
						{
							// The part type argument is used only when that lookup produced no
							// parent.
							if (subType.Parent == null) 
							{
								subType.Parent = partType;
							}
							subTypeCollection.Add(subType);
						}
					}
					
					dataReader.Close();
					
					if (subTypeCollection != null && subTypeCollection.Count > 0) {
						m_subTypeCache.Set("SubTypeCollection:" + rendSql, subTypeCollection, CacheType.Static);
					}
				}
			}
			catch (Exception ex) 
			{
				throw new TechnicsException(ex.ToString());
			}
			
			return subTypeCollection;
		}
		
		/// <summary>
		/// Returns null without querying when both id and code are empty. A non-zero id wins over
		/// the code: id 5 with any code filters on id 5 only.
		/// </summary>
		public SubType getSubType(int id, string code)
		{
			SubType subType = null;
			
			if (id == 0 && String.IsNullOrEmpty(code)) return subType;
			
			try
			{
				SqlQuery sqlQuery = SubTypeTableQuery;
				if (id != 0) 
				{
					sqlQuery.Wheres.Add(new Where(new Field("C022_SUBTYPE", "C022_ID", FieldType.Integer, id.ToString()), Obsatia.Technics.Data.Database.Query.Operator.Like));
				}
				else
				{
					sqlQuery.Wheres.Add(new Where(new Field("C022_SUBTYPE", "C022_CODE", FieldType.Text, code), Obsatia.Technics.Data.Database.Query.Operator.Like));
				}
				sqlQuery.Distinct = true;
				
				string rendSql = m_queryBuilder.RenderSql(sqlQuery);
				if (m_subTypeCache.Contains("SubType:" + rendSql)) 
				{
					subType = (SubType)m_subTypeCache["SubType:" + rendSql];
				}
				
				if (subType == null) 
				{
					DbCommand command = m_database.CreateCommand(rendSql);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();
					
					// Only the first row is read; with no ordering, which row that is for several
					// matches depends on the database.
					if (dataReader.HasRows) 
					{
						dataReader.Read();
						subType = CreateSubType(dataReader);
					}
					
					dataReader.Close();
					
					// A missing subtype is not cached, so a failed lookup repeats the query next
					// time.
					if (subType != null) {
						m_subTypeCache.Set("SubType:" + rendSql, subType, CacheType.Static);
					}
				}
			}
			catch (Exception ex) 
			{
				throw new TechnicsException(ex.ToString());
			}
			return subType;
		}
		
		/// <summary>
		/// Matches on the description column with the Like operator and returns the first matching
		/// row, or null for an empty description or no match.
		/// </summary>
		public  SubType getSubTypeFromDescription(string description)
		{
			SubType subType = null;
			
			if (String.IsNullOrEmpty(description)) return subType;
			
			try
			{
				SqlQuery sqlQuery = SubTypeTableQuery;
				sqlQuery.Wheres.Add(new Where(new Field("C022_SUBTYPE", "C022_OMSCHRIJVING", FieldType.Text, description), Obsatia.Technics.Data.Database.Query.Operator.Like));
				sqlQuery.Distinct = true;
				
				string rendSql = m_queryBuilder.RenderSql(sqlQuery);
				if (m_subTypeCache.Contains("SubType:" + rendSql)) 
				{
					subType = (SubType)m_subTypeCache["SubType:" + rendSql];
				}
				
				if (subType == null) 
				{
					DbCommand command = m_database.CreateCommand(rendSql);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();
					
					if (dataReader.HasRows) 
					{
						dataReader.Read();
						subType = CreateSubType(dataReader);
					}
					
					dataReader.Close();
					
					if (subType != null) {
						m_subTypeCache.Set("SubType:" + rendSql, subType, CacheType.Static);
					}
				}
			}
			catch (Exception ex) 
			{
				throw new TechnicsException(ex.ToString());
			}
			return subType;
		}
		
		/// <summary>
		/// Has no try block, so database errors reach the caller unwrapped instead of as
		/// TechnicsException.
		/// </summary>
		public  Interpretation GetSubTypeInterpretation(SubType subType)
		{
			Interpretation interpretation = null;

			if (subType == null) return interpretation;

			// Builds its own small query, so none of the shared query instances are touched.
			SqlQuery sqlQuery = new SqlQuery(QueryType.Select, "C022_SUBTYPE");
			sqlQuery.Fields.Add(new Field("C022_SUBTYPE", "C022_ID"));
			CatalogDatabaseSource.AddInterpretationFields(sqlQuery);
			
			sqlQuery.Joins.Add(new Join(new Field("C002_INTERPRETATIES", "C002_ID"), new Field("C022_SUBTYPE", "C002_ID")));

			sqlQuery.Wheres.Add(new Where(new Field("C022_SUBTYPE", "C022_CODE", FieldType.Text, subType.Code), Obsatia.Technics.Data.Database.Query.Operator.Like));

			string rendSql = m_queryBuilder.RenderSql(sqlQuery);
			// Shares the "SubType:" prefix with the single subtype lookups, but the rendered SQL
			// differs, so the keys stay apart.
			if (m_subTypeCache.Contains("SubType:" + rendSql)) 
			{
				interpretation = (Interpretation)m_subTypeCache["SubType:" + rendSql];
			}

			if (interpretation == null) 
			{
				DbCommand command = m_database.CreateCommand(rendSql);
				DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
				command.Dispose();

				if (dataReader.HasRows) 
				{
					dataReader.Read();
					interpretation = CatalogDatabaseSource.CreateInterpretation(dataReader);
				}

				dataReader.Close();

				if (interpretation != null) {
					m_subTypeCache.Set("SubType:" + rendSql, interpretation, CacheType.Static);
				}
			}
			return interpretation;
		}

		/// <summary>
		/// Creates a subtype from a datareader.
		/// 
		/// Sql should contain all subtype fields.
		/// </summary>
		/// <param name="dataReader"></param>
		/// <returns></returns>
		public static SubType CreateSubType(DbDataReaderHelper dataReader)
		{
			SubType subType = new SubType();
			
			try 
			{
				subType.Id = dataReader.GetInt("C022_ID");
				subType.Code = dataReader.GetString("C022_CODE");
				subType.Description = dataReader.GetString("C022_OMSCHRIJVING");
				subType.Interpretation = CatalogDatabaseSource.CreateInterpretation(dataReader);
				// Each row creates a PartTypeController and looks up the part type by id, so
				// building a collection runs one such lookup per row.
				subType.Parent = new PartTypeController().getPartType(dataReader.GetInt("C003_ID"), "");
			}
			catch (Exception ex) 
			{
				throw new TechnicsException(ex.ToString());
			}
			
			return subType;
		}
		#endregion
		
		#region observers
		/// <summary>Fill the combobox met de subtypecollection</summary>
		/// <param name="cmbBox">The combobox to fill</param>
		/// <param name="subTypeCollection">The subtype collection</param>
		/// <param name="cSelected">The code of the selected element</param>
		public void SubTypeCollection2Combo(ComboBox cmbBox, SubTypeCollection subTypeCollection, string cSelected)
		{ 
			try 
			{
				cmbBox.BeginUpdate();
				
				// ValueMember and DisplayMember are set before DataSource so the binding uses them
				// from the start.
				cmbBox.ValueMember = "Code";
				cmbBox.DisplayMember = "Description";
				
				cmbBox.DataSource = subTypeCollection;
				cmbBox.EndUpdate();
				
				// Selection happens after EndUpdate, once the items exist; the item is found
				// through the collection's code indexer, and an unknown code leaves the default
				// selection.
				if (cSelected != null && cSelected.Length > 0 && subTypeCollection.Contains(cSelected)) 
				{
					cmbBox.SelectedIndex = cmbBox.Items.IndexOf(subTypeCollection[cSelected]);
				}
			} 
			catch 
			{
				//don't report errors
			}
			
		}
		#endregion
		
		#region segment types
		/// <summary>
		/// Returns the subtype that a pipe definition points to, using the flexible column when
		/// flexible is true. The definition's id wins over its code, and both empty returns null
		/// without a query.
		/// </summary>
		public SubType getSegmentType(PipeDefinition pipeDefinition, bool flexible)
		{
			SubType subType = null;
			
			if (pipeDefinition.Id == 0 && String.IsNullOrEmpty(pipeDefinition.Code)) return subType;
			
			try
			{
				SqlQuery sqlQuery;

				if (flexible) 
				{
					sqlQuery = FlexibleTypeQuery;
				}
				else
				{
					sqlQuery = SegmentTypeQuery;
				}
				
				if (pipeDefinition.Id != 0)
				{
					sqlQuery.Wheres.Add(new Where(new Field("C038_LEIDINGDEFINITIES", "C038_ID", FieldType.Integer, pipeDefinition.Id.ToString()), Obsatia.Technics.Data.Database.Query.Operator.Like));
				}
				else
				{
					sqlQuery.Wheres.Add(new Where(new Field("C038_LEIDINGDEFINITIES", "C038_CODE", FieldType.Text, pipeDefinition.Code), Obsatia.Technics.Data.Database.Query.Operator.Like));
				}

				sqlQuery.Distinct = true;
				
				string rendSql = m_queryBuilder.RenderSql(sqlQuery);
				
				// Uses its own "SegmentType:" prefix, so a segment result never shares a key with
				// a plain subtype lookup.
				if (m_subTypeCache.Contains("SegmentType:" + rendSql)) 
				{
					subType = (SubType)m_subTypeCache["SegmentType:" + rendSql];
				}

				if (subType == null)
				{
					DbCommand command = m_database.CreateCommand(rendSql);
					DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
					command.Dispose();

					if (dataReader.HasRows)
					{
						// Only the first row is used; one pipe definition is expected to reference
						// a single subtype.
						dataReader.Read();
						subType = CreateSubType(dataReader);
					}

					dataReader.Close();
					
					if (subType != null) {
						m_subTypeCache.Set("SegmentType:" + rendSql, subType, CacheType.Static);
					}
				}
			}
			catch (Exception ex)
			{
				throw new TechnicsException(ex.ToString());
			}

			return subType;
		}
		#endregion
			
	}
}
