using System;

namespace Obsatia.Technics.Data.Database.Databases.SQLite
{
	public class SQLiteQueryParser : QueryParserBase, IQueryParser
	{
		internal SQLiteQueryParser(string schema) : base(schema) {}

		/// <summary>
		/// "%TO_DATE;date%" becomes the text 'yyyy-MM-dd HH:mm:ss' that SQLite's date functions read.
		/// </summary>
		protected override string ParseDateTimeFunction(string word)
		{
			string[] date_and_format = word.Replace("%", "").Split(';');
			return "'" + DateTime.Parse(date_and_format[1]).ToString("yyyy-MM-dd HH:mm:ss") + "'";
		}
	}
}
