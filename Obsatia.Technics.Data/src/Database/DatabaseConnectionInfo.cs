/*
 * Holds a connection string with its provider name, schema and warning threshold, and extracts
 * server, database, credentials and login flags from that string. The extraction runs once, on the
 * first Get* or Is* call, and its results are cached. The flag that records this is not cleared
 * when ConnectionString is changed later, so those methods keep returning values from the string
 * present at the first call.
 */
using System;

using Obsatia.Technics.Exceptions;


namespace Obsatia.Technics.Data.Database
{
	public class DatabaseConnectionInfo
	{
		private string _databaseConnection;
		private string _providerName;
		private string _schema;
		private int _warningSeconds;

		private string		m_serverName		= "";
		private string		m_databaseName		= "";
		private string		m_userName			= "";
		private string		m_password			= "";
		
		private bool		m_connectionInfoSplitted;
		private bool		m_isIntegrated;
		private bool		m_isUserInstance;

		/// <summary>
		/// A null connection string or provider name throws, while schema may be null.
		/// WarningSeconds starts at 5.
		/// </summary>
		public DatabaseConnectionInfo(string connectionString, string providerName, string schema)
		{
			if (connectionString == null)
			{
				throw new TechnicsException("ConnectionString can not be NULL.");
			}

			if (providerName == null)
			{
				throw new TechnicsException("ProviderName can not be NULL.");
			}

			_databaseConnection = connectionString;
			_providerName = providerName;
			_schema = schema;

			_warningSeconds = 5;
		}

		public string ConnectionString
		{
			get { return _databaseConnection;}
			set
			{
				if (value == null)
				{
					throw new TechnicsException("ConnectionString can not be NULL.");
				}
				else
				{
					_databaseConnection = value;
				}
			}
		}

		public string ProviderName
		{
			get { return _providerName;}
			set
			{
				if (value == null)
				{
					throw new TechnicsException("ProviderName can not be NULL.");
				}
				else
				{
					_providerName = value;
				}
			}
		}

		public string Schema
		{
			get { return _schema;}
			set{_schema = value;}
		}

		public int WarningSeconds
		{
			get { return _warningSeconds;}
			set { _warningSeconds = value;}
		}

		public string GetServerName()
		{
			if (!this.m_connectionInfoSplitted)
				this.SplitConnectionInfo();
			return m_serverName;
		}

		public string GetDatabaseName()
		{
			if (!this.m_connectionInfoSplitted)
				this.SplitConnectionInfo();
			return this.m_databaseName;
		}

		public bool IsIntegratedLogin()
		{
			if (!this.m_connectionInfoSplitted)
				this.SplitConnectionInfo();
			return this.m_isIntegrated;
		}

		public bool IsUserInstance()
		{
			if (!this.m_connectionInfoSplitted)
				this.SplitConnectionInfo();
			return this.m_isUserInstance;
		}

		public string GetUserName()
		{
			if (!this.m_connectionInfoSplitted)
				this.SplitConnectionInfo();
			return this.m_userName;
		}

		public string GetPassword()
		{
			if (!this.m_connectionInfoSplitted)
				this.SplitConnectionInfo();
			return this.m_password;
		}

		private string GetConnectionProperty(string propertyName)
		{
			// Returns an empty string when there is no connection string and null when the key is
			// absent. Keys match case-insensitively, but neither side of "=" is trimmed, so
			// "Initial Catalog =x" does not match "initial catalog".
			if (string.IsNullOrEmpty(this._databaseConnection)) return "";

			string[] properties = this._databaseConnection.Split(new string[]{";"}, StringSplitOptions.RemoveEmptyEntries);

			foreach (string property in properties)
			{
				// Splitting on the first "=" only keeps a value containing "=" whole, e.g.
				// "Password=a=b" yields "a=b".
				string[] parts = property.Trim().Split(new string[]{"="}, 2, StringSplitOptions.RemoveEmptyEntries);
				if (parts != null && parts.Length > 1 && parts[0].ToLower() == propertyName.ToLower())
					return parts[1];
			}
			
			return null;
		}

		private void SplitConnectionInfo()
		{
			// With no connection string the flag stays unset, so every getter retries and returns
			// the field defaults: empty strings and false.
			if (string.IsNullOrEmpty(this._databaseConnection)) return;
			string[] properties = this._databaseConnection.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

			foreach (string property in properties)
			{
				// Entries without "=", or with nothing after it, are skipped because
				// RemoveEmptyEntries leaves one part. For example, "Password=" keeps the password
				// empty.
				string[] parts = property.Trim().Split(new string[] { "=" }, 2, StringSplitOptions.RemoveEmptyEntries);
				if (parts != null && parts.Length > 1 )
				{
					string value = parts[1].Trim();
					switch (parts[0].Trim().ToLower())
					{
						case "server":
							this.m_serverName = value;
							break;
						// Both "server" and "provider" fill the server name, as do "initial
						// catalog" and "attachdbfilename" the database name, so whichever comes
						// last in the string wins. "data source" names the server beside either of
						// those (SQL Server), and the database file without them.
						case "provider":
							this.m_serverName = value;
							break;
						case "initial catalog":
							this.m_databaseName = value;
							break;
						case "attachdbfilename":
							this.m_databaseName = value;
							break;
						case "data source":
							// GetConnectionProperty rescans the whole string, so this choice holds
							// whatever the order of the entries.
							if (this.GetConnectionProperty("initial catalog") != null || this.GetConnectionProperty("attachdbfilename") != null)
								this.m_serverName = value;
							else
								this.m_databaseName = value;
							break;
						case "user id":
							this.m_userName = value;
							break;
						case "password":
							this.m_password = value;
							break;
						case "integrated security":
							// Compared case-insensitively: "True" and "SSPI" give true, and any
							// other value, such as "yes", gives false.
							this.m_isIntegrated = (value.ToLower().Equals("true") || value.ToLower().Equals("sspi"));
							break;
						case "user instance":
							// Only "true", in any case, sets this flag.
							this.m_isUserInstance = value.ToLower().Equals("true");
							break;
						default:
							break;
					}
				}
			}

			this.m_connectionInfoSplitted = true;
		}
	}
}
