/*
 * Returns a pump's diameter and queries the database only on a cache miss. GetDiameter forms a key
 * from the manufacturer code and article number and checks the inherited cache. Otherwise it gets
 * a select from GetDiameterCommand that filters on both values and walks from the fitting table
 * through the manufacturer, component and pump tables to the diameter column. The value read, or 0
 * when nothing matches, is stored under that key before returning.
 */
using System;
using System.Data.Common;
using System.Text;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Catalog
{
	/// <summary>
	/// Looks up a pump's diameter by manufacturer code and article number, with the results kept in
	/// the controller cache.
	/// </summary>
	public class PumpDiameterController : Controller
	{
		private IDatabaseConnection m_database;

		private IQueryBuilder m_queryBuilder;

		/// <summary>
		/// Always false; the setter discards whatever is assigned.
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

		public PumpDiameterController()
		{
			// The connection and its query builder are captured once here and reused by every
			// later lookup.
			this.m_database = DatabaseConnections.DefaultConnection;
			this.m_queryBuilder = this.m_database.QueryBuilder;
		}

		public double GetDiameter(Part pumpPart)
		{
			// Cache key, for example "Diameter:ABC;12345".
			StringBuilder stringBuilder = new StringBuilder("Diameter:");
			// pumpPart and its Manufacturer must not be null.
			stringBuilder.Append(pumpPart.Manufacturer.Code);
			stringBuilder.Append(";");
			stringBuilder.Append(pumpPart.ArticleNr);
			string cacheKey = stringBuilder.ToString();
			if (base.Cache.Contains(cacheKey))
			{
				// The cast holds because the only value stored under these keys is the double set
				// below.
				return (double)base.Cache[cacheKey];
			}
			double diameter = 0.0;
			using (DbCommand diameterCommand = this.GetDiameterCommand(pumpPart.Manufacturer, pumpPart.ArticleNr))
			{
				DbDataReaderHelper dbDataReaderHelper = this.m_database.ExecuteReader(diameterCommand);
				// Only the first row is read. With several matches and no ordering in the query,
				// which diameter comes back is not fixed.
				if (dbDataReaderHelper.Read())
				{
					diameter = dbDataReaderHelper.GetDouble("C072_DIAMETER");
				}
			}
			// A pump with no match is cached as 0, so later calls for it do not query again.
			base.Cache.Set(cacheKey, diameter, Obsatia.Technics.Data.Cache.CacheType.NotEventDependend);
			return diameter;
		}

		private DbCommand GetDiameterCommand(Manufacturer manufacturer, string articleNr)
		{
			// The fitting table is the base, each join adds one table, and only the pump diameter
			// is selected.
			SqlQuery sqlQuery = new SqlQuery(QueryType.Select, "C010_HULPSTUKKEN");
			Field field = new Field("C010_HULPSTUKKEN", "C010_ARTIKELNR", FieldType.Text, articleNr);
			sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));
			Join manufacturerJoin = new Join(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_ID"), new Field("C010_HULPSTUKKEN", "C012_ID"));
			sqlQuery.Joins.Add(manufacturerJoin);
			field = new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE", FieldType.Text, manufacturer.Code);
			sqlQuery.Wheres.Add(new Where(field, Operator.Equal, true));
			Join componentJoin = new Join(new Field("C064_COMPONENTEN", "C010_ID"), new Field("C010_HULPSTUKKEN", "C010_ID"));
			sqlQuery.Joins.Add(componentJoin);
			Join pumpJoin = new Join(new Field("C072_POMPEN", "C064_ID"), new Field("C064_COMPONENTEN", "C064_ID"));
			sqlQuery.Joins.Add(pumpJoin);
			sqlQuery.Fields.Add(new Field("C072_POMPEN", "C072_DIAMETER"));
			string query = this.m_queryBuilder.RenderSql(sqlQuery);
			return this.m_database.CreateCommand(query);
		}
	}
}
