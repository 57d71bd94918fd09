/*
 * Runs Oracle work on top of the shared connection base. Setting DatabaseConnection builds an
 * OracleQueryParser from the connection's schema and an OracleQueryBuilder on that parser,
 * replacing both on each assignment, so QueryBuilder stays null until a connection is set.
 */
using System;
using System.Data.Common;
using System.Drawing.Imaging;

namespace Obsatia.Technics.Data.Database.Databases.Oracle
{
	internal class OracleDatabase : DatabaseConnectionBase, IDatabaseConnection
	{
		OracleQueryBuilder _queryBuilder;

		/// <summary>
		/// The parameterless constructor uses the id "OracleDatabase" and DatabaseType.Oracle.
		/// </summary>
		internal OracleDatabase():this("OracleDatabase", DatabaseType.Oracle)
		{
		}

		public override int ExecuteInsert(DbCommand command)
		{
			throw new NotImplementedException("ExecuteInsert");
		}

		internal OracleDatabase(string id, DatabaseType type) : base(id, type) {}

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
				QueryParser = new OracleQueryParser(value.Schema);
				_queryBuilder = new OracleQueryBuilder(QueryParser);
			}
		}

		protected override void AddOleParameter(DbCommand command, StatementParameter parameter)
		{
		
			throw new NotImplementedException();
		}
	}
}
