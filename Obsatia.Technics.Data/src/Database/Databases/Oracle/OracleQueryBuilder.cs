/*
 * Renders Oracle joins, text and booleans on top of the shared query builder. Inner joins use the
 * join keyword. Outer joins become a comma-separated table in the FROM list plus a Where with the
 * "(+)" marker, which this builder adds to its own query while rendering.
 */
using System.IO;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Data.Database.Databases.Oracle
{
	public class OracleQueryBuilder : QueryBuilderBase, IQueryBuilder
	{
		internal OracleQueryBuilder(IQueryParser queryParser) : base(queryParser) {}

		protected override void RenderJoinStart(TextWriter sql, Query.Join join)
		{
		}

		protected override void RenderJoin(TextWriter sql, Query.Join join)
		{
			if (join.Inner)
			{
				Query.Field relatedField = join.RelatedField;
				sql.Write(" inner join ");
				RenderTableName(sql, join.Table);
				if (join.Alias != null)
				{
					sql.Write(" ");
					sql.Write(join.Alias);
				}
				sql.Write(" on ");
				RenderField(sql, relatedField, false, true);
				sql.Write(" = ");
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
			else
			{
				// The suffix is stored on the field itself, so this check keeps a second render of
				// the same join from writing "(+)(+)".
				if (!join.Field.Name.EndsWith("(+)"))
				{
					join.Field.Name = join.Field.Name + "(+)";
				}

				// Change that left Join for a where.

				Query.Where where = new Query.Where(join.Field , Obsatia.Technics.Data.Database.Query.Operator.Equals, join.RelatedField, true);
				
				// Duplicates are detected by Where.Key, which now includes the "(+)" name.
				if(!this.Query.Wheres.Contains(where))
				{
					this.Query.Wheres.Add(where);
				}

				RenderComma(sql);
				base.RenderTableName(sql, join.Table);
				if (join.Alias != null)
				{
					sql.Write(" ");
					sql.Write(join.Alias);
				}
			}
		}
		
		protected override void RenderTextValue(TextWriter sql, string value)
		{
			// Oracle reads an empty string literal as NULL, so an empty value is sent as a single
			// space.
			if(value == "")
			{
				sql.Write(" ' ' ");
			}
			else
			{
				sql.Write(" '" + value + "' ");
			}
		}
		
		protected override void RenderLogicValue(TextWriter sql, string value)
		{
			sql.Write(" " + value + " ");
		}
	}
}
