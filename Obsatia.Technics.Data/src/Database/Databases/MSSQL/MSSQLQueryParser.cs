/*
 * Uses the shared parser with the given schema and returns date-time function text unchanged.
 */
namespace Obsatia.Technics.Data.Database.Databases.MSSQL
{
	public class MSSQLQueryParser : QueryParserBase, IQueryParser
	{
		internal MSSQLQueryParser(string schema) : base(schema) {}

		protected override string ParseDateTimeFunction(string statement)
		{
			return statement;
		}
	}
}
