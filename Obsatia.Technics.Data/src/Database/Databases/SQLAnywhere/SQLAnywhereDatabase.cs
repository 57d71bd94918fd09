/*
 * Runs SQL Anywhere work on top of the shared connection base. Setting DatabaseConnection creates
 * a SQLAnyWhereQueryParser from the connection's schema and a SQLAnywhereQueryBuilder on it,
 * replacing both each time, so QueryBuilder returns null until a connection has been set.
 */
using System;
using System.Data.Common;
using System.Drawing.Imaging;

namespace Obsatia.Technics.Data.Database.Databases.SQLAnywhere
{
	public class SQLAnywhereDatabase : DatabaseConnectionBase, IDatabaseConnection
	{
		SQLAnywhereQueryBuilder _queryBuilder;

		/// <summary>
		/// The parameterless constructor uses the id "SQLAnywhereDatabase" and
		/// DatabaseType.SQLAnyWhere.
		/// </summary>
		internal SQLAnywhereDatabase():this("SQLAnywhereDatabase", DatabaseType.SQLAnyWhere)
		{
		}

		public override int ExecuteInsert(DbCommand command)
		{
			throw new NotImplementedException("ExecuteInsert");
		}
		public SQLAnywhereDatabase(string id, DatabaseType type) : base(id, type) {}

		public override IQueryBuilder QueryBuilder
		{
			get
			{
				return _queryBuilder;
			}
		}

		// Clase para representar la conexion a
		// la base de datos SQLAnyWhere
		public override DatabaseConnectionInfo DatabaseConnection
		{
			get
			{
				return base.DatabaseConnection;
			}
			set
			{
				base.DatabaseConnection = value;
				QueryParser = new SQLAnyWhereQueryParser(value.Schema);
				_queryBuilder = new SQLAnywhereQueryBuilder(QueryParser);
			}
		}

		protected override void AddOleParameter(DbCommand command, StatementParameter parameter)
		{
		
			throw new NotImplementedException();
		}
	}
}
