using System;
using System.Linq;
using System.Data.Common;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;
using Obsatia.Technics.Catalog.Preferences;

namespace Obsatia.Technics.Catalog
{
	///<summary>Auto generated for MaterialController.</summary>
	public class RvtMaterialController : Controller, IRvtMaterialController
	{
		#region Private Members

		private IDatabaseConnection m_database;
		private Obsatia.Technics.Data.Cache.Cache m_materialCache;
		private IQueryBuilder m_queryBuilder;
		private SqlQuery m_materialQuery;

		#endregion

		#region Public Members
		/// <summary>Initializes a new instance of RvtMaterialController.</summary>
		public RvtMaterialController()
			: base()
		{
			m_database = Obsatia.Technics.Data.Database.DatabaseConnections.DefaultConnection;
			m_queryBuilder = m_database.QueryBuilder;
			m_materialCache = this.Cache;
		}
		#endregion

		#region Protected Members

		/// <summary>Gets or sets the value that indicates whether a read all is necessary.</summary>
		protected override bool ReadAll
		{
			get { return false; }
			set { }
		}

		/// <summary>Gets the queryt.</summary>
		protected SqlQuery MaterialQuery
		{
			get
			{
				if (m_materialQuery != null)
				{
					// The shared query is cleared of earlier filters and sort orders before each
					// use.
					m_materialQuery.Wheres.Clear();
					m_materialQuery.OrderByFields.Clear();
					return m_materialQuery;
				}
				if (m_materialQuery == null)
				{
					m_materialQuery = new SqlQuery(QueryType.Select, "R137_MATERIALS");
					m_materialQuery.Fields.Add(new Field("R137_MATERIALS", "R137_ID"));
					m_materialQuery.Fields.Add(new Field("R137_MATERIALS", "R137_CODE"));
					m_materialQuery.Fields.Add(new Field("R137_MATERIALS", "R137_OMSCHRIJVING"));
					m_materialQuery.Fields.Add(new Field("R137_MATERIALS", "R137_RGB"));
					m_materialQuery.Fields.Add(new Field("R137_MATERIALS", "R137_SURFACE_RGB"));
					m_materialQuery.Fields.Add(new Field("R137_MATERIALS", "R137_CUTPATTERN_RGB"));
					m_materialQuery.Fields.Add(new Field("R137_MATERIALS", "R137_TRANSPARANTIE"));
					m_materialQuery.Fields.Add(new Field("R137_MATERIALS", "R137_SHININESS"));
					m_materialQuery.Fields.Add(new Field("R137_MATERIALS", "R137_SMOOTHNESS"));
					m_materialQuery.Fields.Add(new Field("R137_MATERIALS", "R137_GLOW"));
					//Join for filtering
					m_materialQuery.Joins.Add(new Join(new Field("C009_HULPSTUKMATERIALEN", "R137_ID"), new Field("R137_MATERIALS", "R137_ID")));
					m_materialQuery.Joins.Add(new Join(new Field("C034_LEIDINGMATERIALEN", "R137_ID"), new Field("R137_MATERIALS", "R137_ID")));
					// The joins give a row per fitting or pipe material using a material; each
					// material is read once.
					m_materialQuery.Distinct = true;
				}
				return m_materialQuery;
			}
		}
		#endregion

		#region IMaterialController Members

		///<summary>Auto generated comment.</summary>
		public RvtMaterialCollection getMaterialCollection()
		{
			RvtMaterialCollection materialCollection = null;
			try
			{
				SqlQuery query = this.MaterialQuery;
				query.OrderByFields.Add(new OrderByField(true, 0, new Field("R137_MATERIALS", "R137_OMSCHRIJVING")));
				string key = m_queryBuilder.RenderSql(query);
				if (m_materialCache.Contains("MaterialCollection:" + key))
				{
					// Collections and single materials are stored under the same
					// "MaterialCollection:" prefix; the as-cast yields null for an entry of the
					// other kind, which then triggers a fresh read.
					materialCollection = m_materialCache["MaterialCollection:" + key] as RvtMaterialCollection;
				}
				if (materialCollection == null)
				{
					materialCollection = new RvtMaterialCollection();
					DbCommand command = m_database.CreateCommand(key);
					DbDataReaderHelper helper = m_database.ExecuteReader(command);
					command.Dispose();
					try
					{
					if (helper.HasRows)
					{
						while (helper.Read())
						{
							RvtMaterial newMaterial = CatalogDatabaseSource.CreateRvtMaterial(helper);
							// Materials are keyed by code, so duplicate codes make Add throw,
							// which surfaces as a TechnicsException.
							materialCollection.Add(newMaterial);
						}
					}
					}
					finally
					{
						helper.Close();
					}
					// An empty result is cached too, so the database is not queried again while
					// the entry lives.
					m_materialCache.Set("MaterialCollection:" + key, materialCollection, CacheType.Sliding);
				}
			}
			catch (Exception ex)
			{
				throw new Obsatia.Technics.Exceptions.TechnicsException(ex.ToString());
			}
			return materialCollection;
		}
		///<summary>Auto generated comment.</summary>
		public RvtMaterial getMaterial(int id, string code)
		{
			RvtMaterial material = null;
			if ((id == 0) && (string.IsNullOrEmpty(code)))
				return material;
			try
			{
				SqlQuery query = this.MaterialQuery;
				Field field = null;
				if (id != 0) field = new Field("R137_MATERIALS", "R137_ID", FieldType.Integer, id.ToString());
				else field = new Field("R137_MATERIALS", "R137_CODE", FieldType.String, code);
				if (field != null) query.Wheres.Add(new Where(field, Operator.Equals, true));
				string key = m_queryBuilder.RenderSql(query);
				if (m_materialCache.Contains("MaterialCollection:" + key))
				{
					material = m_materialCache["MaterialCollection:" + key] as RvtMaterial;
				}
				if (material == null)
				{
					// When no row matches, this default material is returned and cached, so a miss
					// never returns null.
					material = new RvtMaterial();
					DbCommand command = m_database.CreateCommand(key);
					DbDataReaderHelper helper = m_database.ExecuteReader(command);
					command.Dispose();
					if (helper.Read())
					{
						material = CatalogDatabaseSource.CreateRvtMaterial(helper);
					}
					helper.Close();
					if (material != null)
						m_materialCache.Set("MaterialCollection:" + key, material, CacheType.Sliding);
				}
			}
			catch (Exception ex)
			{
				throw new Obsatia.Technics.Exceptions.TechnicsException(ex.ToString());
			}
			return material;
		}

		/// <summary>Gets or creates an RvtMaterial instance for the specified HSMaterial instance.</summary>
		/// <param name="hsMaterial">An instance of the HSMaterial class.</param>
		/// <returns>Returns an RvtMaterial instance for the specified HSMaterial instance.</returns>
		/// <remarks>We assume that every HSMaterial has an associated RvtMaterial (the client should
		/// make sure this is the case).</remarks>
		public RvtMaterial getMaterialForHSMaterial(Material hsMaterial)
		{
			return this.getMaterialForTLMaterial("C009_HULPSTUKMATERIALEN", hsMaterial.Id, hsMaterial.Code);
		}

		/// <summary>Gets or creates an RvtMaterial instance for the specified PipeMaterial instance.</summary>
		/// <param name="pipeMaterial">An instance of the PipeMaterial class.</param>
		/// <returns>Returns an RvtMaterial instance for the specified PipeMaterial instance or null
		/// if no material was found.</returns>
		public RvtMaterial getMaterialForPipeMaterial(PipeMaterial pipeMaterial)
		{
			return this.getMaterialForTLMaterial("C034_LEIDINGMATERIALEN", pipeMaterial.Id, pipeMaterial.Code);
		}

		/// <summary>Gets or creates an RvtMaterial instance for the specified material code.</summary>
		/// <param name="materialCode">The code of a material that can be found in table C034_LEIDINGMATERIALEN.</param>
		/// <returns>Returns an RvtMaterial instance for the specified material code or null
		/// if no material was found.</returns>
		public RvtMaterial getMaterialForPipeMaterial(string materialCode)
		{
			return this.getMaterialForTLMaterial("C034_LEIDINGMATERIALEN", 0, materialCode);
		}

		/// <summary>Gets the RvtMaterial from the specified TL material (which is either a pipe
		/// or a fitting material).</summary>
		/// <param name="materialTableName">The name of the TL table.</param>
		/// <param name="id">The table primary key.</param>
		/// <param name="code">The table's material code.</param>
		private RvtMaterial getMaterialForTLMaterial(string materialTableName, int id, string code)
		{
			RvtMaterial material = null;
			// && binds tighter than ||, so this returns null when both id and code are missing, or
			// when no table name is given.
			if ((id == 0) && string.IsNullOrEmpty(code) || string.IsNullOrEmpty(materialTableName))
				return material;
			try
			{
				SqlQuery query = this.MaterialQuery;
				Field field = null;
				// The first four characters of the table name are its column prefix:
				// "C034_LEIDINGMATERIALEN" gives C034_ID and C034_CODE. A name shorter than four
				// characters throws, which is rethrown as a TechnicsException.
				string materialIdField = materialTableName.Substring(0, 4);
				if (id != 0) field = new Field(materialTableName, materialIdField + "_ID", FieldType.Integer, id.ToString());
				else field = new Field(materialTableName, materialIdField + "_CODE", FieldType.String, code);
				if (field != null) query.Wheres.Add(new Where(field, Operator.Equals, true));
				string key = m_queryBuilder.RenderSql(query);
				if (m_materialCache.Contains("MaterialCollection:" + key))
				{
					material = m_materialCache["MaterialCollection:" + key] as RvtMaterial;
				}
				// Unlike getMaterial, no default instance is created, so a miss returns null and
				// nothing is cached.
				if (material == null)
				{
					DbCommand command = m_database.CreateCommand(key);
					DbDataReaderHelper helper = m_database.ExecuteReader(command);
					command.Dispose();
					if (helper.Read())
					{
						material = CatalogDatabaseSource.CreateRvtMaterial(helper);
					}
					helper.Close();
					if (material != null)
						m_materialCache.Set("MaterialCollection:" + key, material, CacheType.Sliding);
				}
			}
			catch (Exception ex)
			{
				throw new Obsatia.Technics.Exceptions.TechnicsException(ex.ToString());
			}
			return material;
		}

		#endregion
	}
}
