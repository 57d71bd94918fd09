/*
 * Renders SQL Server joins, Unicode text literals and 1/0 booleans on top of the shared query
 * builder. RenderJoinStart writes nothing, so no parentheses wrap the joins.
 */
using System.IO;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Data.Database.Databases.MSSQL
{
	public class MSSQLQueryBuilder : QueryBuilderBase, IQueryBuilder
	{
		internal MSSQLQueryBuilder(IQueryParser queryParser) : base(queryParser) {}

		protected override void RenderJoinStart(TextWriter sql, Query.Join join)
		{
		}

		protected override void RenderJoin(TextWriter sql, Query.Join join)
		{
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
			int i = 0;
			Query.Join currJoin = join;

			// The first pass renders the join's own condition. Each entry of ExtraJoinFields then
			// adds one more condition after " and ", using that entry's fields and alias but not
			// its table. With one extra entry the output is " on r1 = f1 and r2 = f2".
			while(currJoin != null)
			{
				RenderField(sql, currJoin.RelatedField, false, true);
				sql.Write(" = ");
				if (currJoin.Alias != null)
				{
					sql.Write(" ");
					sql.Write(currJoin.Alias);
					sql.Write(".");
					sql.Write(currJoin.Field.Name);
				}
				else
				{
					RenderField(sql, currJoin.Field, false, true);
				}				

				currJoin = null;
				if (join.ExtraJoinFields != null && i < join.ExtraJoinFields.Count)
				{
					currJoin = join.ExtraJoinFields[i];
					i++;
					sql.Write(" and ");
				}
			}
		}

		protected override void RenderTextValue(TextWriter sql, string value)
		{
			// A null value is written as the text ''; RenderText has already doubled the quotes.
			sql.Write(" N'" + value + "' ");
		}

		protected override void RenderLogicValue(TextWriter sql, string value)
		{
			// Lowering case first means "True" and "TRUE" also become "1".
			string valor = value.ToLower().Replace("true","1");
			valor = valor.ToLower().Replace("false","0");
			sql.Write(" " + valor + " ");
		}
	}
}
