/*
 * Renders Access joins and boolean literals on top of the shared query builder. Each join is
 * wrapped in parentheses: RenderJoinStart writes the opening one and RenderJoin ends with the
 * closing one.
 */
using System.IO;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Data.Database.Databases.Access
{
	internal class AccessQueryBuilder : QueryBuilderBase, IQueryBuilder
	{
		internal AccessQueryBuilder(IQueryParser queryParser) : base(queryParser) {}

		protected override void RenderJoinStart(TextWriter sql, Query.Join join)
		{
			sql.Write("( ");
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
			// With an alias, the joined field is written directly as alias.name; otherwise
			// RenderField writes it.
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
			sql.Write( " )" );
		}

		protected override void RenderLogicValue(TextWriter sql, string value)
		{
			// After lowering case, "-1" becomes "true" and "0" becomes "false", so "-1" is written
			// as " true ".
			string valor = value.ToLower().Replace("-1","true");
			valor = valor.ToLower().Replace("0","false");
			sql.Write(" " + valor + " ");
		}
	}
}
