using System;
using System.Data;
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

		/// <summary>
		/// Reads the rows into memory: callers dispose the command right after ExecuteReader, and
		/// Mono.Data.Sqlite closes a reader together with its command.
		/// </summary>
		public override DbDataReaderHelper ExecuteReader(DbCommand command)
		{
			DataSet set = new DataSet();
			set.EnforceConstraints = false;
			DataTable table = set.Tables.Add();
			DbConnection connection = createNewConnection();
			try
			{
				command.Connection = connection;
				command.Transaction = null;
				// Filled without key information: a join may repeat a key on several rows.
				DbDataAdapter adapter = ProviderFactory.CreateDataAdapter();
				adapter.SelectCommand = command;
				adapter.Fill(table);
			}
			catch (Exception exception)
			{
				throw new Obsatia.Technics.Exceptions.TechnicsException("The ExecuteReader '" + command.CommandText + "' failed.", exception);
			}
			finally
			{
				connection.Close();
			}
			return new DbDataReaderHelper(table.CreateDataReader(), connection);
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
