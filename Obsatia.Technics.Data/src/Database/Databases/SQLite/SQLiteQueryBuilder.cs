using System.IO;
using Obsatia.Technics.Data.Database.Databases.SQLAnywhere;

namespace Obsatia.Technics.Data.Database.Databases.SQLite
{
	/// <summary>
	/// ANSI joins as SQL Anywhere writes them; booleans are stored as 1 and 0.
	/// </summary>
	public class SQLiteQueryBuilder : SQLAnywhereQueryBuilder, IQueryBuilder
	{
		internal SQLiteQueryBuilder(IQueryParser queryParser) : base(queryParser) {}

		protected override void RenderLogicValue(TextWriter sql, string value)
		{
			string valor = value.ToLower().Replace("true", "1");
			valor = valor.Replace("false", "0");
			sql.Write(" " + valor + " ");
		}
	}
}
