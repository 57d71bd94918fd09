using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Drawing.Imaging;

namespace Obsatia.Technics.Data.Database.Databases.Access
{
	internal class AccessDatabase : DatabaseConnectionBase, IDatabaseConnection
	{
		AccessQueryBuilder _queryBuilder;

		internal AccessDatabase():this("AccessDatabase", DatabaseType.Access)
		{
		}

		public override int ExecuteInsert(DbCommand command)
		{
			// Save the transaction of the original command.
			DbTransaction trans	= command.Transaction;

			// Executes the query.
			ExecuteNonQuery(command);

			// Gets the new autonumber of the inserted.
			DbCommand cmd = CreateCommand("SELECT @@IDENTITY");

			// If the original command has a transaction.
			// The command that will return the autonumber should have the same transaction.
			if(trans != null)
			{
				// The identity query must run on the same transaction and connection as the
				// insert, or @@IDENTITY may not return this insert's value.
				cmd.Transaction	= trans;
			}
			// Returns the autonumber.
			return (Int32) ExecuteScalar(cmd);
		}

		public AccessDatabase(string id, DatabaseType type) : base(id, type) {}

		public override IQueryBuilder QueryBuilder
		{
			get
			{
				return _queryBuilder;
			}
		}

		// Clase para representar la conexion a
		// la base de datos Access
		public override DatabaseConnectionInfo DatabaseConnection
		{
			get
			{
				return base.DatabaseConnection;
			}
			set
			{
				base.DatabaseConnection = value;
				QueryParser = new AccessQueryParser(value.Schema);
				_queryBuilder = new AccessQueryBuilder(QueryParser);
			}
		}

		protected override void AddOleParameter(DbCommand command, StatementParameter parameter)
		{
		
			throw new NotImplementedException();
		}
	}
}
