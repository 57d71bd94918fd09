/*
 * Reads pipe materials from a database through reusable SqlQuery objects, turns each row into a
 * PipeMaterial, and caches the results under keys built from an id, a code or the rendered SQL
 * text. PipeMaterialController takes one connection and query builder from the default connection.
 * Each query property returns a shared SqlQuery after clearing its where and order clauses, so a
 * caller gets the query first, adds its filters, and only then renders it. The lookup methods
 * check the cache, run the query on a miss and store only non-empty results. PipeSystem is a
 * serializable settings object that loads its node implementations from a catalog database source
 * on demand, and PipeSystemCollection indexes pipe systems by code.
 */
#region Namespaces
using System;
using System.Windows.Forms;
using System.Data.Common;

using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Data.Cache;

using NPQ.T.W32;

using SmartAssembly.Attributes;
#endregion


namespace Obsatia.Technics.Catalog.Preferences
{
	/// <summary>
	/// Each instance holds its own connection, query builder, cache reference and three lazily
	/// built queries, and all lookups share them.
	/// </summary>
	public class PipeMaterialController : Controller, IPipeMaterialController
	{
		#region Private data

		/// <summary>
		/// Taken from DatabaseConnections.DefaultConnection in the constructor; it creates every
		/// command and supplies the connection string that the error handlers check.
		/// </summary>
		private IDatabaseConnection m_database = null;
		/// <summary>
		/// Renders the SqlQuery objects into the SQL text that is executed and, for collections,
		/// used in cache keys.
		/// </summary>
		private IQueryBuilder m_queryBuilder = null;
		#endregion

		#region Constructors

		/// <summary>
		/// The cache reference comes from the inherited Cache property, so it is bound once, at
		/// construction.
		/// </summary>
		public PipeMaterialController() : base()
		{
			m_database = DatabaseConnections.DefaultConnection;
			m_queryBuilder = m_database.QueryBuilder;

			pipeMaterialCache = Cache;

		}
		#endregion

		#region protected properties

		/// <summary>
		/// Holds the one select on the qLeidingMateriaal view; the getter builds it on first use
		/// and reuses it afterwards.
		/// </summary>
		private SqlQuery m_pipeMaterialReceptQuery = null;
		/// <summary>
		/// Only the where and order-by lists are cleared on reuse; the six fields and any Distinct
		/// flag set by an earlier caller stay on the shared instance.
		/// </summary>
		protected SqlQuery PipeMaterialReceptQuery
		{
			get
			{
				if (m_pipeMaterialReceptQuery != null)
				{
					m_pipeMaterialReceptQuery.Wheres.Clear();
					m_pipeMaterialReceptQuery.OrderByFields.Clear();
					return m_pipeMaterialReceptQuery;
				}

				if (m_pipeMaterialReceptQuery == null)
				{
					string viewClass = "qLeidingMateriaal";
					m_pipeMaterialReceptQuery = new SqlQuery(QueryType.SELECT, viewClass);

					m_pipeMaterialReceptQuery.Fields.Add(new Field(viewClass, "C034_ID"));
					m_pipeMaterialReceptQuery.Fields.Add(new Field(viewClass, "C034_CODE"));
					m_pipeMaterialReceptQuery.Fields.Add(new Field(viewClass, "C034_OMSCHRIJVING"));
					m_pipeMaterialReceptQuery.Fields.Add(new Field(viewClass, "C034_MATERIAAL"));
					m_pipeMaterialReceptQuery.Fields.Add(new Field(viewClass, "C034_RIBBELS"));
					m_pipeMaterialReceptQuery.Fields.Add(new Field(viewClass, "C034_FLEXIBEL"));
				}

				return m_pipeMaterialReceptQuery;

			}
		}

		/// <summary>
		/// Holds the select on the C034_LEIDINGMATERIALEN table, with the same six columns as the
		/// view query, so CreatePipeMaterial can read rows from either one.
		/// </summary>
		private SqlQuery m_pipeMaterialQuery = null;
		protected SqlQuery PipeMaterialQuery
		{
			get
			{
				if (m_pipeMaterialQuery != null)
				{
					m_pipeMaterialQuery.Wheres.Clear();
					m_pipeMaterialQuery.OrderByFields.Clear();
					return m_pipeMaterialQuery;
				}

				if (m_pipeMaterialQuery == null)
				{
					string viewClass = "C034_LEIDINGMATERIALEN";
					m_pipeMaterialQuery = new SqlQuery(QueryType.SELECT, viewClass);

					m_pipeMaterialQuery.Fields.Add(new Field(viewClass, "C034_ID"));
					m_pipeMaterialQuery.Fields.Add(new Field(viewClass, "C034_CODE"));
					m_pipeMaterialQuery.Fields.Add(new Field(viewClass, "C034_OMSCHRIJVING"));
					m_pipeMaterialQuery.Fields.Add(new Field(viewClass, "C034_MATERIAAL"));
					m_pipeMaterialQuery.Fields.Add(new Field(viewClass, "C034_RIBBELS"));
					m_pipeMaterialQuery.Fields.Add(new Field(viewClass, "C034_FLEXIBEL"));
				}

				return m_pipeMaterialQuery;

			}
		}

		/// <summary>
		/// Selects only C124_ID from the link table, inner-joined to the material and
		/// connection-method tables, so a row exists only where a material and a method are linked.
		/// </summary>
		private SqlQuery m_pipeMaterialConnectionMethodQuery = null;
		protected SqlQuery PipeMaterialConnectionMethodQuery
		{
			get
			{
				if (m_pipeMaterialConnectionMethodQuery != null)
				{
					m_pipeMaterialConnectionMethodQuery.Wheres.Clear();
					m_pipeMaterialConnectionMethodQuery.OrderByFields.Clear();
					return m_pipeMaterialConnectionMethodQuery;
				}

				if (m_pipeMaterialConnectionMethodQuery == null)
				{
					string viewClass = "C124_AANSLUITMETHODESPERLEIDINGMAT";
					m_pipeMaterialConnectionMethodQuery = new SqlQuery(QueryType.SELECT, viewClass);

					m_pipeMaterialConnectionMethodQuery.Fields.Add(new Field(viewClass, "C124_ID"));

					var join = new Join(new Field("C034_LEIDINGMATERIALEN", "C034_ID"), new Field(viewClass, "C034_ID"));
					join.Inner = true;
					m_pipeMaterialConnectionMethodQuery.Joins.Add(join);

					var joinCon = new Join(new Field("C007_AANSLUITINGSMETHODES", "C007_ID"), new Field(viewClass, "C007_ID"));
					joinCon.Inner = true;
					m_pipeMaterialConnectionMethodQuery.Joins.Add(joinCon);
				}

				return m_pipeMaterialConnectionMethodQuery;
			}
		}


		/// <summary>
		/// Reports false and ignores any assigned value, so this controller keeps that setting
		/// fixed whatever a caller sets.
		/// </summary>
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
		#endregion

		#region IPipeMaterialController Members

		/// <summary>
		/// Vul een combobox met de leidingmaterialen uit de collectie
		/// </summary>
		public void PipeMaterialCollection2Combo(ComboBox cmbBox, PipeMaterialCollection pipeMaterialCollection, string cSelected)
		{
			// Binds the combo box to the collection, with Code as the value and Description as the
			// display text. It preselects an item only when cSelected is non-empty and the
			// collection contains that key. Any exception is swallowed, which leaves the combo box
			// in whatever state it had reached.
			try
			{
				cmbBox.ValueMember = "Code";
				cmbBox.DisplayMember = "Description";
				cmbBox.DataSource = pipeMaterialCollection;
				if (cSelected != null && cSelected.Length > 0 && pipeMaterialCollection.Contains(cSelected))
				{
					cmbBox.SelectedIndex = cmbBox.Items.IndexOf(pipeMaterialCollection[cSelected]);
				}
			}
			catch { }
		}

		/// <summary>
		/// The id wins over the code: id 12 gives key "getPipeMaterial:12", while id 0 with code
		/// "ABC" gives "getPipeMaterial:ABC". It returns null when both are absent, when nothing
		/// matches, or when the query fails.
		/// </summary>
		public PipeMaterial getPipeMaterial(int id, string code)
		{
			PipeMaterial pipeMaterial = null;
			if (id == 0 && string.IsNullOrEmpty(code)) return null;
			string cacheKey;
			if (!id.Equals(0))
				cacheKey = "getPipeMaterial:" + id.ToString();
			else
				cacheKey = "getPipeMaterial:" + code;

			try
			{
				if (pipeMaterialCache.Contains(cacheKey))
				{
					pipeMaterial = (PipeMaterial)pipeMaterialCache[cacheKey];
				}
				if (pipeMaterial == null)
				{
					//Haal alle Recepten op die in deze gegevensbron een geldig record hebben
					SqlQuery sql = PipeMaterialReceptQuery;
					sql.Distinct = true;
					if (!id.Equals(0))
					{
						sql.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C034_ID", FieldType.Numeric, id.ToString()), Operator.Equals, true));
					}
					else if (!string.IsNullOrEmpty(code))
					{
						sql.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C034_CODE", FieldType.Alphanumeric, code), Operator.Equals, true));
					}

					// Several rows may match, and only the first is read, so ordering by
					// description decides which row is used.
					sql.OrderByFields.Add(new OrderByField(true, 0, new Field("qLeidingMateriaal", "C034_OMSCHRIJVING")));

					sql.Distinct = true;
					string query = m_queryBuilder.RenderSql(sql);

					DbCommand comm = m_database.CreateCommand(query);
					DbDataReaderHelper reader = m_database.ExecuteReader(comm);
					comm.Dispose();
					// Only the first row becomes the result; any further rows are ignored.
					if (reader.HasRows)
					{
						reader.Read();
						pipeMaterial = CreatePipeMaterial(reader);
					}
					reader.Close();
					// A miss is not cached, so a lookup that finds nothing queries the database
					// again on every call.
					if (pipeMaterial != null)
					{
						pipeMaterialCache.Set(cacheKey, pipeMaterial, CacheType.DATABASE);
					}
				}
			}
			catch (Exception e)
			{
				// The exception text is shown only when the connection string lacks "=tcp:";
				// otherwise the error is silently dropped and the method returns null.
				if (!m_database.DatabaseConnection.ConnectionString.Contains("=tcp:")) MessageBox.Show(e.ToString());
			}
			return pipeMaterial;

		}

		/// <summary>
		/// A null recipe or an empty description adds no filter, so the query returns every row of
		/// the view. When a description is given, the rows are filtered on the view's
		/// C032_OMSCHRIJVING column.
		/// </summary>
		public PipeMaterialCollection getPipeMaterialCollection(MaterialRecipe materialRecipe)
		{
			PipeMaterialCollection pipeMaterialCollection = null;
			try
			{
				//Haal the pipeMaterials  op uit de gegevensbron
				string query;
				SqlQuery sql = PipeMaterialReceptQuery;
				sql.Distinct = true;
				if (materialRecipe != null && !string.IsNullOrEmpty(materialRecipe.Description))
				{
					sql.Wheres.Add(new Where(new Field("qLeidingMateriaal", "C032_OMSCHRIJVING", FieldType.Alphanumeric, materialRecipe.Description), Operator.Equals, true));
				}
				sql.OrderByFields.Add(new OrderByField(true, 0, new Field("qLeidingMateriaal", "C034_OMSCHRIJVING")));

				sql.Distinct = true;
				query = m_queryBuilder.RenderSql(sql);
				// The key contains the rendered SQL, filter value included, so each description
				// gets its own cache entry.
				if (pipeMaterialCache.Contains("pipeMaterialReceptCollection:" + query))
				{
					pipeMaterialCollection = (PipeMaterialCollection)pipeMaterialCache["pipeMaterialReceptCollection:" + query];
				}
				if (pipeMaterialCollection == null)
				{
					pipeMaterialCollection = new PipeMaterialCollection();
					DbCommand comm = m_database.CreateCommand(query);
					DbDataReaderHelper reader = m_database.ExecuteReader(comm);
					comm.Dispose();
					// If reading fails partway through, the catch below returns the partly filled
					// collection without caching it.
					while (reader.Read())
					{
						PipeMaterial pipeMaterial = CreatePipeMaterial(reader);
						if (pipeMaterial != null)
						{
							pipeMaterialCollection.Add(pipeMaterial);
						}
					}
					reader.Close();
					// An empty result is not cached, so it is queried again on the next call.
					if (pipeMaterialCollection != null && pipeMaterialCollection.Count > 0)
					{
						pipeMaterialCache.Set("pipeMaterialReceptCollection:" + query, pipeMaterialCollection, CacheType.DATABASE);
					}
				}

			}
			catch (Exception e)
			{
				if (!m_database.DatabaseConnection.ConnectionString.Contains("=tcp:")) MessageBox.Show(e.ToString());
			}
			return pipeMaterialCollection;

		}

		/// <summary>
		/// Returns null without querying when id is null or empty, and returns null as well when
		/// the query fails before the collection is created.
		/// </summary>
		public PipeMaterialCollection getPipeMaterialCollection(int[] id)
		{
			PipeMaterialCollection pipeMaterialCollection = null;
			try
			{
				//Haal the pipeMaterials  op uit de gegevensbron
				string query;
				SqlQuery sql = PipeMaterialQuery;
				sql.Distinct = true;
				if (id != null && id.Length != 0)
				{
					// Builds the list text: ids {4, 7} produce "in (4,7)". The first flag keeps a
					// comma off the front of the list.
					string tst = "in (";
					bool first = false;
					for (int i = 0; i < id.Length; ++i)
					{
						if (first)
						{
							tst += ",";
						}
						tst += id[i].ToString();
						first = true;
					}
					tst += ")";
					// The whole parenthesised list is passed as the field value together with
					// Operator.In.
					sql.Wheres.Add(new Where(new Field("C034_LEIDINGMATERIALEN", "C034_ID", FieldType.Numeric, tst), Operator.In, true));
				}
				// The getter cleared the earlier where clauses, so the count is zero exactly when
				// no id list was added.
				if (sql.Wheres.Count == 0)
				{
					return pipeMaterialCollection;
				}
				sql.OrderByFields.Add(new OrderByField(true, 0, new Field("C034_LEIDINGMATERIALEN", "C034_OMSCHRIJVING")));
				query = m_queryBuilder.RenderSql(sql);
				// The key is the rendered SQL, so each distinct id list is cached separately. An
				// empty result is not stored, so the same query runs again next time.
				if (pipeMaterialCache.Contains("pipeMaterialCollection:" + query))
				{
					pipeMaterialCollection = (PipeMaterialCollection)pipeMaterialCache["pipeMaterialCollection:" + query];
				}
				else
				{
					pipeMaterialCollection = new PipeMaterialCollection();
					DbCommand comm = m_database.CreateCommand(query);
					DbDataReaderHelper reader = m_database.ExecuteReader(comm);
					comm.Dispose();

					while (reader.Read())
					{
						PipeMaterial pipeMaterial = CreatePipeMaterial(reader);
						if (pipeMaterial != null)
						{
							pipeMaterialCollection.Add(pipeMaterial);
						}
					}
					reader.Close();
					if (pipeMaterialCollection != null && pipeMaterialCollection.Count > 0)
					{
						pipeMaterialCache.Set("pipeMaterialCollection:" + query, pipeMaterialCollection, CacheType.DATABASE);
					}
				}
			}
			catch (Exception e)
			{
				if (!m_database.DatabaseConnection.ConnectionString.Contains("=tcp:")) MessageBox.Show(e.ToString());
			}
			return pipeMaterialCollection;

		}

		/// <summary>
		/// Maps the six C034 columns that both material queries select onto a new PipeMaterial.
		/// </summary>
		private PipeMaterial CreatePipeMaterial(DbDataReaderHelper dataReader)
		{
			return
				new PipeMaterial
				{
					Id = dataReader.GetInt("C034_ID"),
					Code = dataReader.GetString("C034_CODE"),
					Description = dataReader.GetString("C034_OMSCHRIJVING"),
					MaterialName = dataReader.GetString("C034_MATERIAAL"),
					Ribbels = dataReader.GetBoolean("C034_RIBBELS"),
					Flexible = dataReader.GetBoolean("C034_FLEXIBEL")
				};
		}

		#endregion

		#region Public functions

		/// <summary>
		/// Scans the whole collection, so when several materials share a description the last match
		/// wins. It returns "" when the description is null or nothing matches.
		/// </summary>
		public string GetCodeFromDescription(PipeMaterialCollection pipeMaterialCollection, string description)
		{
			string code = "";
			if (description != null)
			{
				foreach (PipeMaterial pipeMaterial in pipeMaterialCollection)
				{
					if (pipeMaterial.Description == description)
					{
						code = pipeMaterial.Code;
					}
				}
			}
			return code;
		}


		/// <summary>
		/// Returns true when either argument or either code is missing, so a missing piece never
		/// blocks a combination. Otherwise the result is whether at least one link row exists.
		/// </summary>
		public bool MaterialFitsConnectionMethod(Material pipeMaterial, ConnectionMethod connectionMethod)
		{
			bool result = true;
			if (pipeMaterial == null) return result;
			if (connectionMethod == null) return result;
			if (string.IsNullOrEmpty(pipeMaterial.Code)) return result;
			if (string.IsNullOrEmpty(connectionMethod.Code)) return result;

			// Codes "A" and "B" give "pipeMaterialConnectionMethod::A;B", because the prefix
			// already ends in a colon before another is appended.
			string cacheKey =
				new System.Text.StringBuilder().Append("pipeMaterialConnectionMethod:").Append(":").
					Append(pipeMaterial.Code).Append(";").Append(connectionMethod.Code).ToString();
			if (pipeMaterialCache != null && pipeMaterialCache.Contains(cacheKey))
			{
				result = (bool)pipeMaterialCache[cacheKey];
			}
			else
			{
				// The getter has cleared the earlier where clauses, so only this call's two code
				// filters apply.
				SqlQuery sql = PipeMaterialConnectionMethodQuery;

				sql.Wheres.Add(new Where(new Field("C034_LEIDINGMATERIALEN", "C034_CODE", FieldType.Alphanumeric, pipeMaterial.Code), Operator.Equals, true));
				sql.Wheres.Add(new Where(new Field("C007_AANSLUITINGSMETHODES", "C007_CODE", FieldType.Alphanumeric, connectionMethod.Code), Operator.Equals, true));

				string query = m_queryBuilder.RenderSql(sql);

				try
				{
					DbCommand comm = m_database.CreateCommand(query);
					DbDataReaderHelper reader = m_database.ExecuteReader(comm);
					comm.Dispose();
					// True when the joined query returns any row. False answers are cached as
					// well, so a missing link is not queried again.
					result = reader.Read();
					reader.Close();
					pipeMaterialCache.Set(cacheKey, result, CacheType.DATABASE);
				}
				catch (Exception e)
				{
					// On failure the result stays true and nothing is cached, so the next call
					// queries again.
					if (!m_database.DatabaseConnection.ConnectionString.Contains("=tcp:")) MessageBox.Show(e.ToString());
				}
			}
			return result;
		}

		#endregion

		#region Private data

		/// <summary>
		/// Shared by every lookup in this controller; all entries are stored with
		/// CacheType.DATABASE.
		/// </summary>
		private Cache pipeMaterialCache;
		#endregion

	}

	#region PipeSystem

	/// <summary>
	/// A serializable holder for one pipe system's settings and its related catalog objects,
	/// several of which are created or loaded on first read.
	/// </summary>
	[DoNotPruneType]
	[DoNotObfuscateType]
	[Serializable]
	public class PipeSystem
	{
		#region Constructors

		public PipeSystem()
		{
		}

		#endregion

		#region Public properties

		private int m_id = 0;
		public int Id { get { return m_id; } set { m_id = value; } }

		private string m_code = "";
		public string Code
		{
			get { return m_code; }
			set { m_code = value; }
		}

		/// <summary>
		/// Returns "" instead of null, so a null Code still shows as an empty string.
		/// </summary>
		public override string ToString()
		{
			if (m_code == null) { return ""; }
			return m_code;
		}

		private string m_description = "";
		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		private string m_revitPipeTypeName = "";
		public string RevitPipeTypeName
		{
			get { return m_revitPipeTypeName; }
			set { m_revitPipeTypeName = value; }
		}

		private bool m_milled = false;
		public bool Milled
		{
			get
			{
				return m_milled;
			}
			set
			{
				m_milled = value;
			}
		}


		private MaterialRecipeCollection m_materialRecipeCollection = null;

		public MaterialRecipeCollection MaterialRecipeCollection
		{
			get
			{
				return m_materialRecipeCollection;
			}
			set
			{
				m_materialRecipeCollection = value;
			}
		}

		/// <summary>
		/// Loaded on first read when null. If Code is empty, the loader assigns nothing and the
		/// getter returns null.
		/// </summary>
		private NodeImplementationCollection m_nodeImplementationCollection = null;
		public NodeImplementationCollection NodeImplementationCollection
		{
			get
			{
				if (m_nodeImplementationCollection == null)
				{
					GetPreferenceImplementations();
				}
				return m_nodeImplementationCollection;
			}
			set
			{
				m_nodeImplementationCollection = value;
			}
		}

		private Manufacturer m_manufacturer = null;

		/// <summary>
		/// Creates an empty Manufacturer on demand, so the getter never returns null, even after
		/// null is assigned.
		/// </summary>
		public Manufacturer Manufacturer
		{
			get
			{
				if (m_manufacturer == null)
				{
					m_manufacturer = new Manufacturer();
				}
				return m_manufacturer;
			}

			set
			{
				m_manufacturer = value;
			}
		}

		/// <summary>
		/// True als het pipe system rechthoekig is
		/// </summary>
		private bool m_rectangular = false;
		public bool Rectangular
		{
			set
			{
				m_rectangular = value;
			}
			get
			{
				return m_rectangular;
			}
		}

		/// <summary>
		/// True als er hulpstukken gebruikt kunnen worden die beleggingen
		/// hebben die variatie toelaten in deze richting.
		/// Dan kan aan het systeem een X en/of een Y-variatie worden toegewezen.
		/// </summary>
		private bool m_hasFlexible = false;
		public bool HasFlexible
		{
			set
			{
				m_hasFlexible = value;
			}
			get
			{
				return m_hasFlexible;
			}
		}

		private PipeDefinition m_parent;

		/// <summary>
		/// A missing parent is replaced by a new, empty PipeDefinition, so reading Parent never
		/// returns null.
		/// </summary>
		public PipeDefinition Parent
		{
			set
			{
				m_parent = value;
			}
			get
			{
				if (m_parent == null) { m_parent = new PipeDefinition(); }
				return m_parent;
			}
		}

		/// <summary>
		/// True only when the parent's Discipline has code "57". With a missing discipline, or a
		/// different code, the result is false.
		/// </summary>
		public bool UsedForDucts()
		{
			PipeDefinition pipeDefinition = this.Parent;
			if (pipeDefinition != null)
			{
				Discipline discipline = pipeDefinition.Parent;
				if (discipline != null)
				{
					return discipline.Code == "57";	
				}
			}
			return false;
		}

		private bool m_branchAsSewer = false;
		public bool BranchAsSewer
		{
			get
			{
				return m_branchAsSewer;
			}
			set
			{
				m_branchAsSewer = value;
			}
		}

		private bool m_alwaysAddPipeToTwo45 = false;
		public bool AlwaysAddPipeToTwo45
		{
			get
			{
				return m_alwaysAddPipeToTwo45;
			}
			set
			{
				m_alwaysAddPipeToTwo45 = value;
			}
		}
		private double m_slope = 0;
		public double Slope
		{
			get
			{
				return m_slope;
			}
			set
			{
				m_slope = value;
			}
		}

		private bool m_stopBijSprinklerKop = false;
		public bool StopBijSprinklerKop
		{
			get
			{
				return m_stopBijSprinklerKop;
			}
			set
			{
				m_stopBijSprinklerKop = value;
			}
		}


		private bool m_hulpstukIsKoppeling;

		/// <summary>
		/// Wanneer dit op true staat wordt bij het overnemen van het hulpstuk alleen het knooppunt overgenomen
		/// Kortom, dit hulpstuk wordt dan niet gebruikt bij het afvormen
		/// </summary>
		public bool HulpstukIsKoppeling
		{
			set
			{
				m_hulpstukIsKoppeling = value;
			}
			get
			{
				return m_hulpstukIsKoppeling;
			}
		}

		#endregion

		#region Public functions

		/// <summary>
		/// Returns null for a non-round dimension or when no implementation applies. Only
		/// implementations flagged Bent are considered, and the first qualifying one in collection
		/// order wins. An implementation qualifies when it has entries for the exact diameter or,
		/// failing that, when any entry returned for diameter 0 is larger. For example, a request
		/// for 50 with no exact entries but diameter-0 entries of 40 and 63 qualifies, because 63
		/// &gt; 50.
		/// </summary>
		public NodeImplementation GetBendingImplementation(ShapeDimension dimension)
		{
			if (!dimension.IsRound())
			{
				return null;
			}
			// Unlike the property getter, this reloads when the collection is empty as well as
			// when it is null, so each call against an empty collection queries the source again.
			if (m_nodeImplementationCollection == null || m_nodeImplementationCollection.Count.Equals(0))
			{
				GetPreferenceImplementations();
			}
			if (m_nodeImplementationCollection == null)
				return null;
			foreach (NodeImplementation implementation in m_nodeImplementationCollection)
			{
				if (implementation.Bent)
				{
					BendingDimensionCollection bendingDimensionCollection = implementation.GetBendingDimensions(dimension.Diameter);
					if (bendingDimensionCollection.Count > 0)
					{
						return implementation;
					}
					bendingDimensionCollection = implementation.GetBendingDimensions(0);
					if (bendingDimensionCollection.Count > 0)
					{
						foreach (BendingDimension bendingDimension in bendingDimensionCollection)
						{
							if (bendingDimension.Diameter > dimension.Diameter)
							{
								return implementation;
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Haalt de fittings op.
		/// </summary>
		private void GetPreferenceImplementations()
		{
			// Loads nothing while Code is empty. Without a database it stores an empty collection,
			// which stops the property getter from retrying.
			if (Code.Length > 0)
			{
				CatalogDatabaseSource database = new CatalogDatabaseSource();

				if (database.HasDatabase)
				{
					m_nodeImplementationCollection = database.GetNodeImplementations(this, null);
				}
				else
				{
					m_nodeImplementationCollection = new NodeImplementationCollection();
				}
			}
		}
		#endregion

		#region Public functions

		/// <summary>
		/// Controleer of het systeem bij het pipe type past
		/// </summary>
		public bool MatchesPipeType(PipeSystem ps)
		{
			// A null argument counts as a match; otherwise the decision is left to the two
			// parents' PipeDefinition.MatchesPipeType.
			if (ps == null) return true;
			if (this.Parent == null) { return true; }
			return this.Parent.MatchesPipeType(ps.Parent);
		}

		/// <summary>
		/// Controleer of het systeem bij het pipe type past
		/// </summary>
		public bool MatchesPipeType(string pipeType)
		{
			if (this.Parent == null) { return true; }
			return this.Parent.MatchesPipeType(pipeType);
		}

		/// <summary>
		/// MemberwiseClone copies the value and string fields, and then each referenced object that
		/// is set gets its own CloneValues copy. Reading the m_ fields rather than the properties
		/// avoids creating an empty parent or manufacturer, or triggering a load, just to clone.
		/// </summary>
		public virtual PipeSystem CloneValues()
		{
			PipeSystem clone = this.MemberwiseClone() as PipeSystem;
			if (m_parent != null)
			{
				clone.Parent = m_parent.CloneValues();
			}
			if (m_nodeImplementationCollection != null)
			{
				clone.NodeImplementationCollection = m_nodeImplementationCollection.CloneValues();
			}
			if (m_manufacturer != null)
			{
				clone.Manufacturer = m_manufacturer.CloneValues();
			}
			if (m_materialRecipeCollection != null)
			{
				clone.MaterialRecipeCollection = m_materialRecipeCollection.CloneValues();
			}
			return clone;
		}

		#endregion
	}


	#region Collection

	/// <summary>
	/// Indexes pipe systems by Code, so adding a second system with the same code throws.
	/// </summary>
	public class PipeSystemCollection : System.Collections.ObjectModel.KeyedCollection<string, PipeSystem>
	{
		/// Implementation of the GetKeyForItem abstract method
		protected override string GetKeyForItem(PipeSystem item)
		{
			return item.Code;
		}

		#region Constructors

		public PipeSystemCollection() : base() { }

		/// <summary>
		/// A null array leaves the collection empty; otherwise items are added in array order.
		/// </summary>
		public PipeSystemCollection(PipeSystem[] array)
		{
			if (array == null) return;
			foreach (PipeSystem pipeSys in array)
			{
				this.Add(pipeSys);
			}
		}

		#endregion
	}
	#endregion

	#endregion

}
