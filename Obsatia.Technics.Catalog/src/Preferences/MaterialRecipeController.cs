/*
 * Loads material recipes from the database for a pipe system code, optionally narrowed by an NLSFB
 * code and an application code, and serves them to callers and combo boxes. Each recipe has a
 * code, a description and a list of items; each item holds a diameter range plus pipe, fitting and
 * flexible materials. One shared select query is built on first use, and its filters are cleared
 * on every access. getMaterialRecipeCollection adds the filters, renders the SQL, and uses that
 * SQL both as the cache key and as the command text. getMaterialRecipes retries with only the pipe
 * system code when the narrower search finds nothing, and GetRecipeItem and GetFromFitting then
 * pick an item by diameter.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Data.Cache;
using System.Data.Common;

namespace Obsatia.Technics.Catalog.Preferences
{
	public interface IMaterialRecipeController
	{
		void MaterialRecipeCollection2Combo(ComboBox cmbBox, MaterialRecipeCollection materialRecipeCollection, string cSelected);
		string GetCodeFromDescription(MaterialRecipeCollection materialRecipeCollection, string description);
		MaterialRecipeCollection GetRecipes(string pipeSystemCode, string nlsfbCode, string applicationCode);
		MaterialRecipeItem GetFromFitting(PipeSystem pipeSystem, ShapeDimension dimension);
	}

	public class MaterialRecipeController : Obsatia.Technics.Data.Controller, IMaterialRecipeController
	{
		private IDatabaseConnection m_database;
		private SqlQuery m_materialRecipeQuery;
		private IQueryBuilder m_queryBuilder;
		private Cache materialRecipeCache;

		public MaterialRecipeController()
		{
			this.m_database = DatabaseConnections.DefaultConnection;
			this.m_queryBuilder = this.m_database.QueryBuilder;
			// The cache comes from the base Controller, and every collection this class loads is
			// stored in it.
			this.materialRecipeCache = this.Cache;
		}

		protected SqlQuery MaterialRecipeQuery
		{
			get
			{
				// The query object is reused, so the filters and ordering from the previous call
				// are cleared here; each access drops the filters an earlier caller added.
				if (m_materialRecipeQuery != null)
				{
					m_materialRecipeQuery.Wheres.Clear();
					m_materialRecipeQuery.OrderByFields.Clear();
				}
				else if (m_materialRecipeQuery == null)
				{
					// Each result row is one recipe line, joined to its recipe header, its
					// materials and the pipe system, NLSFB and application code tables that the
					// filters use.
					m_materialRecipeQuery = new SqlQuery(QueryType.Select, "C033_MATERIAALRECEPTREGELS");

					m_materialRecipeQuery.Fields.Add(new Field("C032_MATERIAALRECEPTEN", "C032_ID"));
					m_materialRecipeQuery.Fields.Add(new Field("C032_MATERIAALRECEPTEN", "C032_OMSCHRIJVING"));
					m_materialRecipeQuery.Fields.Add(new Field("C032_MATERIAALRECEPTEN", "C032_CODE"));
					m_materialRecipeQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_ID"));
					m_materialRecipeQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_CODE"));
					m_materialRecipeQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_OMSCHRIJVING"));
					m_materialRecipeQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_MATERIAAL"));
					m_materialRecipeQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_RIBBELS"));
					m_materialRecipeQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_FLEXIBEL"));
					m_materialRecipeQuery.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_WANDRUWHEID"));
					m_materialRecipeQuery.Fields.Add(new Field("C033_MATERIAALRECEPTREGELS", "C033_VANDIAMETER"));
					m_materialRecipeQuery.Fields.Add(new Field("C033_MATERIAALRECEPTREGELS", "C033_TMDIAMETER"));

					m_materialRecipeQuery.Fields.Add(new Field("C009_HULPSTUKMATERIALEN", "C009_CODE"));
					m_materialRecipeQuery.Fields.Add(new Field("C009_HULPSTUKMATERIALEN", "C009_OMSCHRIJVING"));

					// The flexible materials come from second joins of the same tables under other
					// names, and get _FLEX_ output names so they don't clash with the pipe and
					// fitting columns.
					m_materialRecipeQuery.Fields.Add(new Field("C034_FLEXIBELMATERIALEN", "C034_CODE", "C034_FLEX_CODE", FieldType.Normal, null, true));
					m_materialRecipeQuery.Fields.Add(new Field("C034_FLEXIBELMATERIALEN", "C034_OMSCHRIJVING", "C034_FLEX_OMSCHRIJVING", FieldType.Normal, null, true));
					m_materialRecipeQuery.Fields.Add(new Field("C034_FLEXIBELMATERIALEN", "C034_RIBBELS", "C034_FLEX_RIBBELS", FieldType.Normal, null, true));
					m_materialRecipeQuery.Fields.Add(new Field("C034_FLEXIBELMATERIALEN", "C034_FLEXIBEL", "C034_FLEX_FLEXIBEL", FieldType.Normal, null, true));
					
					m_materialRecipeQuery.Fields.Add(new Field("C009_FLEXIBELMATERIALEN", "C009_CODE", "C009_FLEX_CODE", FieldType.Normal, null, true));
					m_materialRecipeQuery.Fields.Add(new Field("C009_FLEXIBELMATERIALEN", "C009_OMSCHRIJVING", "C009_FLEX_OMSCHRIJVING", FieldType.Normal, null, true));
					

					m_materialRecipeQuery.Joins.Add(new Join(new Field("C032_MATERIAALRECEPTEN", "C032_ID"), new Field("C033_MATERIAALRECEPTREGELS", "C032_ID")));
					m_materialRecipeQuery.Joins.Add(new Join(new Field("C034_LEIDINGMATERIALEN", "C034_ID"), new Field("C033_MATERIAALRECEPTREGELS", "C034_ID")));
					m_materialRecipeQuery.Joins.Add(new Join(new Field("C109_APPLICATIECODESPERNLSFB", "C109_ID"), new Field("C033_MATERIAALRECEPTREGELS", "C109_ID")));
					m_materialRecipeQuery.Joins.Add(new Join(new Field("C026_LEIDINGSYSTEMEN", "C032_ID"), new Field("C032_MATERIAALRECEPTEN", "C032_ID")));
					m_materialRecipeQuery.Joins.Add(new Join(new Field("C024_NLSFBCODES", "C024_ID"), new Field("C109_APPLICATIECODESPERNLSFB", "C024_ID")));
					m_materialRecipeQuery.Joins.Add(new Join(new Field("C107_APPLICATIECODES", "C107_ID"), new Field("C109_APPLICATIECODESPERNLSFB", "C107_ID")));

					m_materialRecipeQuery.Joins.Add(new Join(new Field("C009_HULPSTUKMATERIALEN", "C009_ID"), new Field("C033_MATERIAALRECEPTREGELS", "C009_ID")));
					
					// The third argument names this second copy of the table; it is linked through
					// the row's _FLEX id column rather than the ordinary id.
					m_materialRecipeQuery.Joins.Add(new Join(new Field("C034_LEIDINGMATERIALEN", "C034_ID"), new Field("C033_MATERIAALRECEPTREGELS", "C034_ID_FLEX"), "C034_FLEXIBELMATERIALEN"));
					m_materialRecipeQuery.Joins.Add(new Join(new Field("C009_HULPSTUKMATERIALEN", "C009_ID"), new Field("C033_MATERIAALRECEPTREGELS", "C009_ID_FLEX"), "C009_FLEXIBELMATERIALEN"));
				}

				return m_materialRecipeQuery;

			}
		}

		protected override bool ReadAll
		{
			get
			{
				// Always reports false, and the setter discards whatever value it is given.
				return false;
			}
			set
			{
				// Do nothing..
			}
		}

		#region IMaterialRecipeController Members

		/// <summary>
		/// Binds the collection with Description as the shown text and Code as the value, then
		/// selects cSelected if that code is present. Any exception is swallowed, which leaves the
		/// combo box as far as the binding got.
		/// </summary>
		public void MaterialRecipeCollection2Combo(ComboBox cmbBox, MaterialRecipeCollection materialRecipeCollection, string cSelected)
		{
			try
			{
				cmbBox.DisplayMember = "Description";
				cmbBox.ValueMember = "Code";
				cmbBox.DataSource = materialRecipeCollection;
				if (cSelected != null && cSelected.Length > 0 && materialRecipeCollection.Contains(cSelected))
				{
					cmbBox.SelectedIndex = cmbBox.Items.IndexOf(materialRecipeCollection[cSelected]);
				}
			}
			catch
			{
			}
		}

		#endregion

		private MaterialRecipeCollection getMaterialRecipeCollection(string pipeSystemCode, string nlsfbCode, string applicationCode)
		{
			MaterialRecipeCollection materialRecipeCollection = null;
			try
			{
				SqlQuery materialRecipeQ = this.MaterialRecipeQuery;
				// Set on every call because the shared query object may be handed out again.
				materialRecipeQ.Distinct = true;
				Field field = null;
				// Each non-empty argument adds one equality filter; null or empty arguments add
				// none, so passing all three empty returns the recipes of every pipe system.
				if (!string.IsNullOrEmpty(pipeSystemCode))
				{
					field = new Field("C026_LEIDINGSYSTEMEN", "C026_CODE", FieldType.Text, pipeSystemCode);
					materialRecipeQ.Wheres.Add(new Where(field, Operator.Equals, true));
				}

				if (!string.IsNullOrEmpty(nlsfbCode))
				{
					field = new Field("C024_NLSFBCODES", "C024_CODE", FieldType.Text, nlsfbCode);
					materialRecipeQ.Wheres.Add(new Where(field, Operator.Equals, true));
				}

				if (!string.IsNullOrEmpty(applicationCode))
				{
					field = new Field("C107_APPLICATIECODES", "C107_CODE", FieldType.Text, applicationCode);
					materialRecipeQ.Wheres.Add(new Where(field, Operator.Equals, true));
				}

				// Every distinct combination of filters renders different SQL, so each combination
				// gets its own cache entry under the prefixed key.
				String key = m_queryBuilder.RenderSql(materialRecipeQ);
				if (materialRecipeCache.Contains("MaterialRecipeCollection:" + key))
				{
					materialRecipeCollection = (MaterialRecipeCollection)materialRecipeCache["MaterialRecipeCollection:" + key];
				}

				if (materialRecipeCollection == null)
				{
					materialRecipeCollection = new MaterialRecipeCollection();
					DbCommand command = this.m_database.CreateCommand(key);
					DbDataReaderHelper dataReader = this.m_database.ExecuteReader(command);
					// The command is disposed straight after ExecuteReader, and the reader is
					// still read from afterwards.
					command.Dispose();
					MaterialRecipe materialRecipe = null;
					while (dataReader.Read())
					{
						materialRecipe = CreateMaterialRecipe(dataReader);
						// Rows whose recipe code is empty are skipped entirely.
						if (materialRecipe != null && !String.IsNullOrEmpty(materialRecipe.Code))
						{
							// Rows that share a recipe code merge into one recipe, and each row
							// adds one item to it. For example, rows with codes A, A, B give two
							// recipes, with A holding two items.
							if (!materialRecipeCollection.Contains(materialRecipe.Code))
							{
								materialRecipeCollection.Add(materialRecipe);
							}
							else
							{
								materialRecipe = materialRecipeCollection[materialRecipe.Code];
							}
							
							AddMaterialRecipeItem(dataReader, materialRecipe);
						}
					}
					dataReader.Close();
					// Only non-empty results are cached, so a search that finds nothing goes back
					// to the database every time.
					if (materialRecipeCollection != null && materialRecipeCollection.Count > 0)
					{
						materialRecipeCache.Set("MaterialRecipeCollection:" + key, materialRecipeCollection, CacheType.StandardController);
					}
				}
			}
			catch (System.Exception  e)
			{
				// The exception text is shown in a message box unless the connection string
				// contains "=tcp:". Either way the method returns null if the failure came before
				// the new collection was created, and otherwise the partly filled collection,
				// which is left out of the cache.
				if (!m_database.DatabaseConnection.ConnectionString.Contains("=tcp:"))
				{
					System.Windows.Forms.MessageBox.Show(e.ToString());
				}

			}

			return materialRecipeCollection;
		}

		private MaterialRecipe CreateMaterialRecipe(DbDataReaderHelper dataReader)
		{
			MaterialRecipe materialRecipe = new MaterialRecipe();

			// Only the recipe header columns are read here; the same row's item columns are read
			// by AddMaterialRecipeItem.
			materialRecipe.Id = dataReader.GetInt("C032_ID");
			materialRecipe.Code = dataReader.GetValue("C032_CODE").ToString();
			materialRecipe.Description = dataReader.GetValue("C032_OMSCHRIJVING").ToString();

			return materialRecipe;
		}

		private void AddMaterialRecipeItem(DbDataReaderHelper dataReader, MaterialRecipe materialRecipe)
		{
			MaterialRecipeItem materialRecipeItem = new MaterialRecipeItem();
			// The pipe, fitting and flexible materials are all built by CatalogDatabaseSource from
			// the same row, so they rely on the column names and aliases set up in
			// MaterialRecipeQuery.
			materialRecipeItem.Material = CatalogDatabaseSource.CreatePipeMaterial(dataReader);
			materialRecipeItem.DiameterFrom = dataReader.GetDouble("C033_VANDIAMETER");
			materialRecipeItem.DiameterUntil = dataReader.GetDouble("C033_TMDIAMETER");

			materialRecipeItem.FittingMaterial = CatalogDatabaseSource.CreateFittingMaterial(dataReader);
			materialRecipeItem.FlexibleMaterial = CatalogDatabaseSource.CreateFlexibleMaterial(dataReader);
			materialRecipeItem.FlexibleFittingMaterial = CatalogDatabaseSource.CreateFlexibleFittingMaterial(dataReader);

			materialRecipe.Add(materialRecipeItem);
		}

		public string GetCodeFromDescription(MaterialRecipeCollection materialRecipeCollection, string description)
		{
			string material = "";

			if (description != null)
			{
				// The loop never breaks, so the last recipe with the matching description wins.
				// For example, codes X then Y with the same description give Y. The result is ""
				// when nothing matches or description is null.
				foreach (MaterialRecipe recipe in materialRecipeCollection)
				{
					if (recipe.Description == description)
					{
						material = recipe.Code;
					}
				}
			}
			return material;
		}

		public MaterialRecipeItem GetFromFitting(PipeSystem pipeSystem, ShapeDimension dimension)
		{
			// A missing or empty pipe system code returns null without any database access.
			if(pipeSystem==null || pipeSystem.Code==null || pipeSystem.Code=="")
				return null;

			string pipeSystemCode=pipeSystem.Code;
			string nlsfbCode=null;
			string appliCode=null;
			
			// The NLSFB and application codes come from the parent; each stays null, and so adds
			// no filter, when the parent or that code is missing or empty.
			if(pipeSystem.Parent!=null)
			{
				if((pipeSystem.Parent.NlSFB!=null)&&(!string.IsNullOrEmpty(pipeSystem.Parent.NlSFB.Code)))
				{
					nlsfbCode=pipeSystem.Parent.NlSFB.Code;
				}
				if((pipeSystem.Parent.ApplicationCode!=null)&&(!string.IsNullOrEmpty(pipeSystem.Parent.ApplicationCode.Code)))
				{
				  appliCode=pipeSystem.Parent.ApplicationCode.Code;
				}
			}
			// A null or non-round dimension is looked up with diameter 0.0.
			double diameter=0.0;
			if(!dimension.IsNull()  && dimension.IsRound())
				diameter=dimension.Diameter;
			
			return GetRecipeItem(diameter, pipeSystemCode, nlsfbCode, appliCode);			
		}
		
		internal MaterialRecipeItem[] GetAllRecipeItems(string pipeSystemCode, string nlsfbCode, string appCode)
		{
			MaterialRecipeCollection recipes = getMaterialRecipes(pipeSystemCode, nlsfbCode, appCode);
			if (recipes == null || recipes.Count == 0)
			{
				// Returns an empty array rather than null when nothing is found, and otherwise
				// only the first recipe's items.
				return new MaterialRecipeItem[0];
			}
			return recipes[0].GetItems();
		}

		/// <summary>
		/// Returns the first recipe item which has a diameter interval containing 'diameter'
		/// </summary>
		public MaterialRecipeItem GetRecipeItem(double diameter, string pipeSystemCode, string nlsfbCode, string appCode)
		{
			MaterialRecipeCollection recipes = getMaterialRecipes(pipeSystemCode, nlsfbCode, appCode);
			if (recipes == null || recipes.Count == 0)
			{
				return null;
			}
			// Recipes are tried in collection order, and the first item that Find returns for the
			// diameter is used.
			foreach (MaterialRecipe recipe in recipes)
			{
				MaterialRecipeItem recipeItem = recipe.Find(diameter);
				if (recipeItem != null)
				{
					return recipeItem;
				}
			}
			return null;
		}

		private MaterialRecipeCollection getMaterialRecipes(string pipeSystemCode, string nlsfbCode, string applicationCode)
		{
			MaterialRecipeCollection recipes = getMaterialRecipeCollection(pipeSystemCode, nlsfbCode, applicationCode);
			if (recipes == null || recipes.Count == 0)
			{
				// The retry drops both extra filters, for example pipe system P with NLSFB code N
				// finding nothing becomes a search on P alone. An empty string is not null, so it
				// also causes the retry.
				if (nlsfbCode != null || applicationCode != null)
				{
					recipes = getMaterialRecipeCollection(pipeSystemCode, null, null);
				}
			}
			return recipes;
		}

		public MaterialRecipeCollection GetRecipes(string pipeSystemCode, string nlsfbCode, string applicationCode)
		{
			// Public callers get the same fallback to a search on the pipe system code alone.
			return getMaterialRecipes(pipeSystemCode, nlsfbCode, applicationCode);
		}
	}
}
