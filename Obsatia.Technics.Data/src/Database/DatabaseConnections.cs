/*
 * Keeps one process-wide registry of IDatabaseConnection objects keyed by ID, plus the ID of the
 * default connection. The registry is created on first access to Collection and starts with one
 * MSSQLDatabase built by its parameterless constructor; all static members work on that instance.
 * The default is stored as an ID and looked up on every read, so removing that connection makes
 * DefaultConnection return null.
 */
using System;
using System.Collections.ObjectModel;

using Obsatia.Technics.Exceptions;
using Obsatia.Technics.Data.Database.Databases.MSSQL;
using Obsatia.Technics.Data.Database.Databases.Access;
using Obsatia.Technics.Data.Database.Databases.SQLAnywhere;
using Obsatia.Technics.Data.Database.Databases.Oracle;
using Obsatia.Technics.Data.Database.Databases.SQLite;


namespace Obsatia.Technics.Data.Database
{
	public class DatabaseConnections
	{
		private DatabaseConnectionCollection _databases;
		private string _defaultCollectionID;

		private static DatabaseConnections _collection;

		private DatabaseConnections()
		{
			this._databases = new DatabaseConnectionCollection();
			this._defaultCollectionID = null;
			this._databases.Add(new MSSQLDatabase());
		}

		public static DatabaseConnections Collection
		{
			get
			{
				if (DatabaseConnections._collection == null)
				{
					DatabaseConnections._collection = new DatabaseConnections();
				}
				
				return DatabaseConnections._collection;
			}
		}

		public IDatabaseConnection this[int index] { get { return this._databases[index]; } }

		public IDatabaseConnection this[string id] { get { return this._databases[id]; } }

		public static IDatabaseConnection DefaultConnection
		{
			get 
			{
				// Null when no default was set or when its ID is no longer registered.
				if (DatabaseConnections.Collection._defaultCollectionID != null && DatabaseConnections.Collection._databases.Contains(DatabaseConnections.Collection._defaultCollectionID))
				{
					return DatabaseConnections.Collection._databases[DatabaseConnections.Collection._defaultCollectionID];
				}

				return null;
			}
		}

		public static void Register(IDatabaseConnection databaseConnection)
		{
			if (databaseConnection == null)
			{
				throw new TechnicsException("Can not register empty IDatabaseConnection.");
			}
			else if (DatabaseConnections.Collection._databases.Contains(databaseConnection.ID))
			{
				throw new TechnicsException("DatabaseConnection with the ID '" + databaseConnection.ID + "' already registered.");
			}

			DatabaseConnections.Collection._databases.Add(databaseConnection);
		}

		public static void UnRegister(IDatabaseConnection databaseConnection)
		{
			// Removes by ID without checking. KeyedCollection.Remove returns false for an unknown
			// key, so this overload ignores a missing ID, while the string overload throws.
			DatabaseConnections.Collection._databases.Remove(databaseConnection.ID);
		}

		public static void UnRegister(string id)
		{
			if (!DatabaseConnections.Collection._databases.Contains(id))
			{
				throw new TechnicsException("DatabaseConnection with the id '" + id + "' does not exists.");
			}
			DatabaseConnections.Collection._databases.Remove(id);
		}

		public static bool Has(string id)
		{
			if (DatabaseConnections.Collection._databases.Contains(id))
			{
				return true;
			}

			return false;
		}

		public static IDatabaseConnection SetDefault(string id)
		{
			IDatabaseConnection connection = null;

			// An unknown ID leaves the current default unchanged and returns null.
			if (DatabaseConnections.Collection._databases.Contains(id))
			{
				DatabaseConnections.Collection._defaultCollectionID = id;
				connection = DatabaseConnections.Collection[id];
			}

			return connection;
		}

		public static void SetDefault(DatabaseType type)
		{
			DatabaseConnections.SetDefault(type, null);
		}

		/// <summary>
		/// Picks the first registered connection of the given type, in collection order, as the
		/// default. The connection info is assigned only when given, and only then is the
		/// connection returned. For example, SetDefault(DatabaseType.MSSQL, null) sets the default
		/// yet returns null.
		/// </summary>
		public static IDatabaseConnection SetDefault(DatabaseType type, DatabaseConnectionInfo connection)
		{
			IDatabaseConnection assignedDatabase = null;

			foreach (IDatabaseConnection database in DatabaseConnections.Collection._databases)
			{
				if (database.Type == type)
				{
					DatabaseConnections.Collection._defaultCollectionID = database.ID;

					if (connection != null)
					{
						database.DatabaseConnection = connection;
						assignedDatabase = database;
					}

					break;
				}
			}

			return assignedDatabase;
		}

		/// <summary>
		/// Types with no case add nothing. The connection info is assigned before the connection
		/// joins the registry, so a setter that rejects it stops the add. A duplicate ID makes
		/// KeyedCollection throw an ArgumentException.
		/// </summary>
		public static void Add(DatabaseType type, DatabaseConnectionInfo connection, string id)
		{
			IDatabaseConnection database = null;

			switch (type)
			{
				case DatabaseType.Oracle:
					database = new OracleDatabase(id, type);
					break;
				case DatabaseType.MSSQL:
					database = new MSSQLDatabase(id, type);
					break;
				case DatabaseType.SQLAnyWhere:
					database = new SQLAnywhereDatabase(id, type);
					break;
				case DatabaseType.Access:
					database = new AccessDatabase(id, type);
					break;
				case DatabaseType.SQLITE:
					database = new SQLiteDatabase(id, type);
					break;
			}

			if (database != null)
			{
				database.DatabaseConnection = connection;
				DatabaseConnections.Collection._databases.Add(database);
			}
		}
	}
}
