/*
 * Turns a date-time token into an Oracle to_date call: '%' signs are removed, and the second
 * ';'-separated part is parsed as a date and written in the yyyyMMdd HH:mm:ss layout that matches
 * the mask.
 */
using System;

namespace Obsatia.Technics.Data.Database.Databases.Oracle
{
	public class OracleQueryParser : QueryParserBase, IQueryParser
	{
		internal OracleQueryParser(string schema) : base(schema) {}

		protected override string ParseDateTimeFunction(string word)
		{
			string statement = "to_date('";
			char semi		 = ';';

			word = word.Replace("%", "");

			string[] date_and_format	= word.Split(semi);
			statement += DateTime.Parse(date_and_format[1]).ToString("yyyyMMdd HH:mm:ss");
			statement += "', 'YYYYMMDD HH24:mi:ss'";
			statement += ")";
			return statement;
		}
	}
}
