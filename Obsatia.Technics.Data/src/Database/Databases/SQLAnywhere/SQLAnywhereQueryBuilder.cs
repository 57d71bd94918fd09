/*
 * Renders each SQL Anywhere join as a single inner or left join with one equality condition,
 * writes no join prefix, and writes boolean values exactly as received.
 */
using System.IO;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Data.Database.Databases.SQLAnywhere
{
	public class SQLAnywhereQueryBuilder : QueryBuilderBase, IQueryBuilder
	{
		internal SQLAnywhereQueryBuilder(IQueryParser queryParser) : base(queryParser) {}

		protected override void RenderJoinStart(TextWriter sql, Query.Join join)
		{
		}

		protected override void RenderJoin(TextWriter sql, Query.Join join)
		{
			Query.Field relatedField = join.RelatedField;

			if (join.Inner)
			{
				sql.Write(" inner join ");
			}
			else
			{
				sql.Write(" left join ");
			}
			RenderTableName(sql, join.Table);
			if (join.Alias != null)
			{
				sql.Write(" ");
				sql.Write(join.Alias);
			}
			sql.Write(" on ");
			RenderField(sql, relatedField, false, true);
			sql.Write(" = ");
			// With an alias, the joined field is written as alias.name without RenderField;
			// otherwise RenderField writes it.
			if (join.Alias != null)
			{
				sql.Write(" ");
				sql.Write(join.Alias);
				sql.Write(".");
				sql.Write(join.Field.Name);
			}
			else
			{
				RenderField(sql, join.Field, false, true);
			}
		}

		protected override void RenderLogicValue(TextWriter sql, string value)
		{
			sql.Write(" " + value + " ");
		}
	}
}
