/*
 * Uses the shared parser with the given schema and returns date-time function text unchanged.
 */
namespace Obsatia.Technics.Data.Database.Databases.SQLAnywhere
{
	public class SQLAnyWhereQueryParser : QueryParserBase, IQueryParser
	{
		internal SQLAnyWhereQueryParser(string schema) : base(schema) {}

		protected override string ParseDateTimeFunction(string statement)
		{
			return statement;
		}
	}
}
