/*
 * Runs SQL Server work on top of the shared connection base. Assigning DatabaseConnection builds a
 * parser from the connection's schema and a query builder on that parser, so QueryBuilder returns
 * null until a connection is set. ExecuteInsert fetches the new identity in the same batch, and
 * AddOleParameter accepts only image values, which it sends as JPEG bytes.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Obsatia.Technics.Data.Database.Databases.MSSQL
{
	public class MSSQLDatabase : DatabaseConnectionBase, IDatabaseConnection
	{
		MSSQLQueryBuilder _queryBuilder;

		internal MSSQLDatabase():this("MSSQLDatabase", DatabaseType.MSSQL)
		{
		}

		/// <summary>
		/// Returns the ID of the last command executed
		/// </summary>
		/// <param name="command"></param>
		/// <returns></returns>
		public override int ExecuteInsert(DbCommand command)
		{
			int theID 	= 0;

			// The appended SELECT changes the caller's command text and makes the batch return the
			// identity created in the same scope; a null scalar yields 0.
			command.CommandText+=";SELECT InsertedID = SCOPE_IDENTITY()";
			object documentNumberResult = ExecuteScalar(command);
			if (documentNumberResult != null)
			{
				theID = Convert.ToInt32(documentNumberResult);
			}
			return theID;
		}

		public MSSQLDatabase(string id, DatabaseType type) : base(id, type) {}

		public override IQueryBuilder QueryBuilder
		{
			get
			{
				return _queryBuilder;
			}
		}

		// Clase para representar la conexion a
		// la base de datos SQLServer
		public override DatabaseConnectionInfo DatabaseConnection
		{
			get
			{
				return base.DatabaseConnection;
			}
			set
			{
				base.DatabaseConnection = value;
				QueryParser = new MSSQLQueryParser(value.Schema);
				_queryBuilder = new MSSQLQueryBuilder(QueryParser);
			}
		}

		protected override void AddOleParameter(DbCommand command, StatementParameter parameter)
		{
			SqlCommand sqlCmd = (SqlCommand) command;
			SqlParameter sqlParam;
			if (parameter.Value is Image)
			{
				Image image = (Image) parameter.Value;
				MemoryStream ms = new MemoryStream();
				image.Save(ms, ImageFormat.Jpeg);
				byte[] picture = ms.ToArray();
				// The parameter is named "@" plus the parameter name and sized to the exact byte
				// count of the encoded image.
				sqlParam = sqlCmd.Parameters.Add("@" + parameter.Name, SqlDbType.VarBinary, picture.Length);
				sqlParam.Value = picture;
			}
			else
			{
				throw new NotSupportedException(parameter.Value.GetType().FullName);
			}
			sqlParam.Direction = ParameterDirection.Input;
		}
	}
}
