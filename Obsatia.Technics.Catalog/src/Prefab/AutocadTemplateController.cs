/*
 * Loads a single AutoCAD template row from the C058_AUTOCADTEMPLATES table, looked up either by
 * code or by id, and maps its columns onto an AutocadTemplate. Each lookup first checks the
 * controller's Cache under a key made from the code or the id, and only runs a query on a miss.
 * The value read, null included when no row matched, is then stored in that cache with
 * CacheType.Long.
 */
using System.Data.Common;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Catalog.Prefab
{
	///<summary></summary>
	public class AutocadTemplateController : Controller, IAutocadTemplateController
	{
		private IDatabaseConnection m_database;
		private IQueryBuilder m_queryBuilder;
		private SqlQuery m_autocadTemplateQuery = null;

		/// <summary></summary>
		public AutocadTemplateController()
			: base()
		{
			m_database = DatabaseConnections.DefaultConnection;
			m_queryBuilder = m_database.QueryBuilder;
		}

		/// <summary></summary>
		protected override bool ReadAll
		{
			get { return false; }
			set { }
		}

		///<summary></summary>
		public AutocadTemplate GetAutocadTemplate(int id, string code)
		{
			// The code takes precedence over the id. For example, id 5 with code "X" is keyed and
			// filtered on "X", while id 5 with a null code is keyed on "5".
			string key;
			if (code != null)
			{
				key = code;
			}
			else
			{
				key = id.ToString();
			}

			if (Cache.Contains(key))
			{
				return Cache[key] as AutocadTemplate;
			}

			// The query is rebuilt on every cache miss, so no Where from an earlier call carries
			// over into this one.
			m_autocadTemplateQuery = new SqlQuery(QueryType.Select, "C058_AUTOCADTEMPLATES");
			m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_ID"));
			m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_CODE"));
			m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_OMSCHRIJVING"));
			m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_X"));
			m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_Y"));
			m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_X2"));
			m_autocadTemplateQuery.Fields.Add(new Field("C058_AUTOCADTEMPLATES", "C058_Y2"));

			if (code != null)
			{
				m_autocadTemplateQuery.Wheres.Add(new Where(
					new Field("C058_AUTOCADTEMPLATES", "C058_CODE", FieldType.Text, code),
					Operator.Equal, true));
			}
			else
			{
				m_autocadTemplateQuery.Wheres.Add(new Where(
					new Field("C058_AUTOCADTEMPLATES", "C058_ID", FieldType.Number, id.ToString()),
					Operator.Equal, true));
			}

			string sqlCommand = m_queryBuilder.RenderSql(m_autocadTemplateQuery);
			DbCommand dbCommand = m_database.CreateCommand(sqlCommand);
			DbDataReaderHelper reader = m_database.ExecuteReader(dbCommand);
			AutocadTemplate result = null;
			// Only the first matching row is used; any further rows are ignored.
			if (reader.Read())
			{
				result = CreateAutocadTemplate(reader);
			}

			reader.Close();
			// The result is cached under the key before it is returned, even when it is null.
			Cache.Set(key, result, CacheType.Long);
			return result;
		}

		/// <summary>
		/// Expects the reader to be positioned on a row that holds all seven selected C058 columns.
		/// </summary>
		private AutocadTemplate CreateAutocadTemplate(DbDataReaderHelper reader)
		{
			AutocadTemplate autocadTemplate = new AutocadTemplate
			{
				Id = reader.GetInt("C058_ID"),
				Code = reader.GetString("C058_CODE"),
				Description = reader.GetString("C058_OMSCHRIJVING"),
				X = reader.GetDouble("C058_X"),
				Y = reader.GetDouble("C058_Y"),
				X2 = reader.GetDouble("C058_X2"),
				Y2 = reader.GetDouble("C058_Y2")
			};

			return autocadTemplate;
		}
	}
}
