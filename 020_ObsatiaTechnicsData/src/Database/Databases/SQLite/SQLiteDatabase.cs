using System;
using System.Data.Common;

namespace Obsatia.Technics.Data.Database.Databases.SQLite
{
	/// <summary>
	/// SQLite connection through the provider named in the connection info (Mono.Data.Sqlite under
	/// Mono, System.Data.SQLite on .NET); reads new ids with last_insert_rowid().
	/// </summary>
	public class SQLiteDatabase : DatabaseConnectionBase, IDatabaseConnection
	{
		SQLiteQueryBuilder _queryBuilder;

		public SQLiteDatabase(string id, DatabaseType type) : base(id, type) {}

		/// <summary>
		/// Returns the rowid of the inserted row.
		/// </summary>
		public override int ExecuteInsert(DbCommand command)
		{
			// Both statements run in one command on the same connection, so last_insert_rowid()
			// sees this insert.
			command.CommandText += ";select last_insert_rowid()";
			object id = ExecuteScalar(command);
			return id == null ? 0 : Convert.ToInt32(id);
		}

		public override IQueryBuilder QueryBuilder
		{
			get
			{
				return _queryBuilder;
			}
		}

		public override DatabaseConnectionInfo DatabaseConnection
		{
			get
			{
				return base.DatabaseConnection;
			}
			set
			{
				base.DatabaseConnection = value;
				QueryParser = new SQLiteQueryParser(value.Schema);
				_queryBuilder = new SQLiteQueryBuilder(QueryParser);
			}
		}

		protected override void AddOleParameter(DbCommand command, StatementParameter parameter)
		{
			throw new NotImplementedException();
		}
	}
}
