/*
 * Runs SQL through an ADO.NET provider chosen by the provider name in DatabaseConnectionInfo, with
 * subclasses supplying the query builder, insert execution and Ole parameter handling. The
 * provider factory and a single shared DbConnection are created lazily on first use and then
 * reused. Every string-based Execute* overload goes through CreateCommand, which opens the shared
 * connection and rewrites the statement through QueryParser, and then through the protected
 * execute switch, which runs the command and disposes it. Reader results differ: they run on their
 * own freshly opened connection, which is handed to the returned DbDataReaderHelper for the caller
 * to close.
 */
using System;
using System.Data;
using System.Data.Common;
using Obsatia.Technics.Exceptions;
using Obsatia.Technics.Data.Database.Query;


namespace Obsatia.Technics.Data.Database
{
	public abstract class DatabaseConnectionBase : IDatabaseConnection
	{
		private string m_id;
		private int m_warningNrOfSeconds;

		/// <summary>
		/// Shared connection used by every command type except Reader. The Connection getter
		/// creates it unopened, and Connect opens it.
		/// </summary>
		private DbConnection m_connection;
		private DatabaseConnectionInfo m_databaseConnection;
		private DbProviderFactory m_providerFactory;
		private IQueryParser m_queryParser;
		
		private DatabaseType m_type;
		public abstract IQueryBuilder QueryBuilder { get; }
		public abstract int ExecuteInsert(DbCommand command);
		protected abstract void AddOleParameter(DbCommand command, StatementParameter parameter);

		/// <summary>
		/// All collaborators start null. DatabaseConnection must be assigned before Connection or
		/// ProviderFactory is touched. QueryParser must be assigned before CreateCommand, which
		/// calls it directly.
		/// </summary>
		internal DatabaseConnectionBase(string id, DatabaseType type)
		{
			this.m_id					= id;
			this.m_type					= type;
			this.m_databaseConnection	= null;
			this.m_queryParser			= null;
			this.m_providerFactory		= null;
			this.m_connection			= null;
		}

		public string ID
		{
			get { return this.m_id; }
		}

		public DatabaseType Type
		{
			get { return this.m_type; }
		}

		public virtual DatabaseConnectionInfo DatabaseConnection
		{
			get { return this.m_databaseConnection; }
			// Null is rejected. Once the factory and connection exist they are not rebuilt here,
			// so they keep the provider and connection string of the info that was set when they
			// were created.
			set
			{
				if (value == null)
				{
					throw new TechnicsException("DatabaseConnection can not be NULL.");
				}
				else
				{
					this.m_databaseConnection = value;
					m_warningNrOfSeconds = m_databaseConnection.WarningSeconds;
				}
			}
		}  

		public virtual IQueryParser QueryParser
		{
			get { return this.m_queryParser; }
			set { this.m_queryParser = value;}
		}

		protected virtual DbConnection Connection
		{
			get 
			{
				// Created on first access with the current connection string but not opened;
				// Connect opens it.
				if (this.m_connection == null)
				{
					this.m_connection = this.ProviderFactory.CreateConnection();
					this.m_connection.ConnectionString = this.DatabaseConnection.ConnectionString;
				}

				return this.m_connection; 
			}
		}

		protected virtual DbProviderFactory ProviderFactory
		{
			get
			{
				if (this.m_providerFactory == null)
				{
					try
					{
						// GetFactory looks the name up among the registered ADO.NET providers, and
						// any failure is wrapped in a TechnicsException.
						this.m_providerFactory = DbProviderFactories.GetFactory(this.DatabaseConnection.ProviderName);
					}
					catch(Exception exception)
					{
						throw new TechnicsException("Unable to the Database Provider with the name '" + this.DatabaseConnection.ProviderName + "'. The Database connection is '" + this.DatabaseConnection.ConnectionString + "'.", exception);
					}
				}

				return this.m_providerFactory;
			}
		}

		/// <summary>
		/// The convenience overloads below fill in defaults, a text command (storedProcedure false)
		/// and an empty StatementParameters, then delegate to the fullest overload of their group.
		/// </summary>
		public virtual object ExecuteScalar(string statement)
		{
			return this.ExecuteScalar(statement, false);
		}

		public virtual object ExecuteScalar(string statement, bool storedProcedure)
		{
			return this.ExecuteScalar(statement, storedProcedure, new StatementParameters());
		}
		
		public virtual object ExecuteScalar(string statement, bool storedProcedure, StatementParameters parameters)
		{
			return this.execute(statement, storedProcedure, ExecuteType.Scalar, parameters);
		}

		/// <summary>
		/// Overloads taking a DbCommand skip CreateCommand, so the command's connection must
		/// already be open, except in Reader mode, which replaces the connection.
		/// </summary>
		public virtual object ExecuteScalar(DbCommand command)
		{
			return this.execute(command, ExecuteType.Scalar);
		}

		public virtual int ExecuteNonQuery(string statement)
		{
			return this.ExecuteNonQuery(statement, false);
		}

		public virtual int ExecuteNonQuery(string statement, StatementParameters parameters)
		{
			return this.ExecuteNonQuery(statement, false, parameters);
		}

		public virtual int ExecuteNonQuery(string statement, bool storedProcedure)
		{
			return this.ExecuteNonQuery(statement, storedProcedure, new StatementParameters());
		}

		public virtual int ExecuteNonQuery(string statement, bool storedProcedure, StatementParameters parameters)
		{
			return (int) this.execute(statement, storedProcedure, ExecuteType.NonQuery, parameters);
		}

		public virtual int ExecuteNonQuery(DbCommand command)
		{
			return (int) this.execute(command, ExecuteType.NonQuery);
		}

		public virtual DataTable ExecuteDataSetReader(string statement)
		{
			return this.ExecuteDataSetReader(statement, false);
		}

		/// <summary>
		/// Rows are loaded into the caller's table. The other overloads pass null, so execute
		/// creates a fresh one.
		/// </summary>
		public virtual DataTable ExecuteDataSetReader(string statement, DataTable data)
		{
			return (System.Data.DataTable) this.execute(statement, false, ExecuteType.DataSetReader, data);
		}

		public virtual DataTable ExecuteDataSetReader(string statement, bool storedProcedure)
		{
			return (System.Data.DataTable) this.execute(statement, storedProcedure, ExecuteType.DataSetReader);
		}
			
		public virtual DataTable ExecuteDataSetReader(DbCommand command)
		{
			return (System.Data.DataTable) this.execute(command, ExecuteType.DataSetReader);
		}

		public virtual DbDataReaderHelper ExecuteReader(string statement)
		{
			return this.ExecuteReader(statement, false);
		}

		/// <summary>
		/// The returned helper owns its own open connection, and the caller must call its Close to
		/// release it.
		/// </summary>
		public virtual DbDataReaderHelper ExecuteReader(string statement, bool storedProcedure)
		{
			return (DbDataReaderHelper) this.execute(statement, storedProcedure, ExecuteType.Reader);
		}

		public virtual DbDataReaderHelper ExecuteReader(DbCommand command)
		{
			return (DbDataReaderHelper) this.execute(command, ExecuteType.Reader);
		}

		public virtual DbCommand CreateCommand(string statement)
		{
			return this.CreateCommand(statement, false);
		}

		public virtual DbCommand CreateCommand(string statement, bool storedProcedure)
		{
			return this.CreateCommand(statement, storedProcedure, new StatementParameters());
		}

		/// <summary>
		/// Opens the shared connection first, so the command is ready to run. A parameter goes to
		/// the subclass's AddOleParameter when its Field has type Ole. Otherwise, including when
		/// Field is null, it goes to AddParameter.
		/// </summary>
		public virtual DbCommand CreateCommand(string statement, bool storedProcedure, StatementParameters parameters)
		{
			this.Connect();

			statement = this.m_queryParser.Parse(statement);

			DbCommand cmd = this.ProviderFactory.CreateCommand();
			cmd.Connection = this.Connection;
			cmd.CommandText = statement;
			cmd.CommandType = (storedProcedure ? CommandType.StoredProcedure : CommandType.Text);

			foreach (StatementParameter parameter in parameters)
			{
				if (parameter.Field != null && parameter.Field.Type == FieldType.Ole)
				{
					this.AddOleParameter(cmd, parameter);
				}
				else
				{
					this.AddParameter(cmd, parameter);
				}
			}

			return cmd;
		}

		private void AddParameter(DbCommand cmd, StatementParameter parameter)
		{
			DbParameter oleParameter = cmd.CreateParameter();
			// Names get an "@" prefix, so a parameter named Id becomes @Id; the direction is
			// always Input.
			oleParameter.ParameterName	= "@" + parameter.Name;
			// The type is taken from Field when set; otherwise the provider infers it from the value.
			if (parameter.Field != null)
			{
				oleParameter.DbType			= Utils.ConvertFieldType(parameter.Field.Type);
			}
			oleParameter.Value			= parameter.Value;
			oleParameter.Direction		= ParameterDirection.Input;

			cmd.Parameters.Add(oleParameter);
		}

		public virtual DbDataAdapter CreateDataAdapter(string statement)
		{
			// Besides being set as the SelectCommand, the statement is also run once through
			// ExecuteDataSetReader before the adapter is returned.
			DbDataAdapter adapter = this.ProviderFactory.CreateDataAdapter();
			adapter.SelectCommand = this.CreateCommand(statement);
			DataTable reader = this.ExecuteDataSetReader(statement);

			if (reader.HasErrors)
			{
				adapter.Fill(reader);
			}

			return adapter;
		}

		public virtual void Connect()
		{
			// Reading Connection creates the connection when needed, so m_connection is non-null
			// inside the try. Any state other than Open leads to an Open attempt.
			if (this.Connection.State != System.Data.ConnectionState.Open)
			{
				try
				{
					this.m_connection.Open();
				}
				catch(Exception exception)
				{
					throw new TechnicsException("Unable to open connection with database. The Database Provider is '" + this.DatabaseConnection.ProviderName + "'. The Database connection is '" + this.DatabaseConnection.ConnectionString + "'.", exception);
				}
			}
		}

		public virtual void Close()
		{
			// Only an Open connection is closed; any other state returns without action.
			if (this.Connection.State == System.Data.ConnectionState.Open)
			{
				try
				{
					this.m_connection.Close();
				}
				catch(Exception exception)
				{
					throw new TechnicsException("Unable to close connection with database. The Database Provider is '" + this.DatabaseConnection.ProviderName + "'. The Database connection is '" + this.DatabaseConnection.ConnectionString + "'.", exception);
				}
			}
		}

		/// <summary>
		/// The transaction uses ReadCommitted on the shared connection. Commands run in Reader mode
		/// move to a separate connection and drop their transaction, so they run outside it.
		/// </summary>
		public DbTransaction BeginTransaction()
		{
			this.Connect();
            if (this.Connection.State == ConnectionState.Open)
                return this.m_connection.BeginTransaction(IsolationLevel.ReadCommitted);
            else return null;
		}

		/// <summary>
		/// Returns an already opened connection that is independent of the shared one. The caller
		/// owns it, as DbDataReaderHelper does in Reader mode.
		/// </summary>
		protected DbConnection createNewConnection()
		{
			DbConnection connection = this.ProviderFactory.CreateConnection();
			connection.ConnectionString = this.DatabaseConnection.ConnectionString;
			connection.Open();
			return connection;
		}

		#region Protected

		protected virtual object execute(string statement, bool storedProcedure, ExecuteType type)
		{
			return this.execute(statement, storedProcedure, type, new StatementParameters());
		}

		protected virtual object execute(string statement, bool storedProcedure, ExecuteType type, StatementParameters parameters)
		{
			return this.execute(statement, storedProcedure, type, parameters, null);
		}

		protected virtual object execute(string statement, bool storedProcedure, ExecuteType type, DataTable data)
		{
			return this.execute(statement, storedProcedure, type, new StatementParameters(), data);
		}

		/// <summary>
		/// Every string-based execute overload ends here: the command is built on the shared
		/// connection, then run by the DbCommand overload.
		/// </summary>
		protected virtual object execute(string statement, bool storedProcedure, ExecuteType type, StatementParameters parameters, DataTable data)
		{
			DbCommand cmd = this.CreateCommand(statement, storedProcedure, parameters);
			return this.execute(cmd, type, data);
		}

		protected virtual object execute(DbCommand command, ExecuteType type)
		{
			return this.execute(command, type, null);
		}

		/// <summary>
		/// Each case disposes the command in its finally block; a type that matches no case returns
		/// null.
		/// </summary>
		protected virtual object execute(DbCommand command, ExecuteType type, DataTable dataTable)
		{
			DbDataReader reader;
			object obj = null;

			switch (type)
			{
				case ExecuteType.DataSetReader:
					if (dataTable == null)
					{
						dataTable = new System.Data.DataTable();
					}

					try
					{
						// If ExecuteReader throws, the command is still disposed and the error is
						// wrapped together with the statement text.
						reader = command.ExecuteReader();
					}
					catch(Exception exception)
					{
						throw new TechnicsException("The ExecuteReader '" + command.CommandText + "' failed.", exception);
					}
					finally
					{
						command.Dispose();
					}

					// Load consumes all rows, and the reader is closed only afterwards.
					dataTable.Load(reader);
					obj = dataTable;

					reader.Close();
					reader.Dispose();

					break;

				case ExecuteType.Reader:
					try
					{
						// The command is moved to a newly opened connection so the open reader
						// does not tie up the shared one. The transaction is cleared because it
						// belongs to the shared connection, not the new one.
						command.Connection = createNewConnection();
						if(command.Transaction != null)
						{
							command.Transaction=null;
						}
						// Only Reader commands get this 120-second timeout; the other types keep
						// the command's default.
						command.CommandTimeout = 120;

						obj = command.ExecuteReader();
						// The connection goes with the reader so that DbDataReaderHelper.Close can
						// close both.
						obj = new DbDataReaderHelper((System.Data.Common.DbDataReader)obj, command.Connection);
					}
					catch(Exception exception)
					{
						throw new TechnicsException("The ExecuteReader '" + command.CommandText + "' failed.", exception);
					}
					finally
					{
						command.Dispose();
					}
					break;

				case ExecuteType.Scalar:
					try
					{
						obj = command.ExecuteScalar();
					}
					catch(Exception exception)
					{
						throw new TechnicsException("The ExecuteScalar '" + command.CommandText + "' failed.", exception);
					}
					finally
					{
						command.Dispose();
					}

					break;

				case ExecuteType.NonQuery:
					try
					{
						// The affected-row count is boxed into obj, and the ExecuteNonQuery
						// overloads cast it back to int.
						obj = command.ExecuteNonQuery();

					}
					catch(Exception exception)
					{
						throw new TechnicsException("The ExecuteNonQuery '" + command.CommandText + "' failed.", exception);
					}
					finally
					{
						command.Dispose();
					}

					break;
			}

			return obj;
		}
		#endregion
	}
}
