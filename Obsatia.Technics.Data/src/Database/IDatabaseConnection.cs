/*
 * Defines what a database connection offers callers: running statements for a scalar, an
 * affected-row count, a DataTable or a reader; building commands and data adapters; reporting its
 * ID, DatabaseType, query parser and builder; and connecting, closing and starting transactions.
 * Its DatabaseConnectionInfo settings can be both read and replaced.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using Obsatia.Technics.Data.Database.Query;


namespace Obsatia.Technics.Data.Database
{
  public interface IDatabaseConnection
  {
    DatabaseConnectionInfo DatabaseConnection { get; set; }

    /// <summary>
    /// The overloads in the execute groups differ in how the statement arrives: as text, as text
    /// flagged as a stored procedure, as text with StatementParameters, or as a ready DbCommand.
    /// </summary>
    object ExecuteScalar(string statement);
    object ExecuteScalar(string statement, bool storedProcedure);
    object ExecuteScalar(DbCommand command);

    int ExecuteNonQuery(string statement);
    int ExecuteNonQuery(string statement, StatementParameters parameters);
    int ExecuteNonQuery(string statement, bool storedProcedure);
    int ExecuteNonQuery(string statement, bool storedProcedure, StatementParameters parameters);
    int ExecuteNonQuery(DbCommand command);
    int ExecuteInsert(DbCommand command);

    DataTable ExecuteDataSetReader(string statement);
    DataTable ExecuteDataSetReader(string statement, DataTable data);
    DataTable ExecuteDataSetReader(string statement, bool storedProcedure);
    DataTable ExecuteDataSetReader(DbCommand command);

    DbDataReaderHelper ExecuteReader(string statement);
    DbDataReaderHelper ExecuteReader(string statement, bool storedProcedure);
    DbDataReaderHelper ExecuteReader(DbCommand command);

    DbCommand CreateCommand(string statement);
    DbCommand CreateCommand(string statement, bool storedProcedure);
    DbCommand CreateCommand(string statement, bool storedProcedure, StatementParameters parameters);
    DbDataAdapter CreateDataAdapter(string statement);

    string ID { get; }

    DatabaseType Type { get; }

    IQueryParser QueryParser { get; }

    IQueryBuilder QueryBuilder { get; }

    void Connect();

    void Close();

    DbTransaction BeginTransaction();
  }
}
