/*
 * Uses the shared parser with the given schema and leaves date-time function text as it is.
 */
namespace Obsatia.Technics.Data.Database.Databases.Access
{
	public class AccessQueryParser : QueryParserBase, IQueryParser
	{
		internal AccessQueryParser(string schema) : base(schema) {}

		protected override string ParseDateTimeFunction(string statement)
		{
			return statement;
		}
	}
}
