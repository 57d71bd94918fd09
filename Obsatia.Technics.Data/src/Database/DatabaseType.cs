using System;

namespace Obsatia.Technics.Data.Database
{
	/// <summary>
	/// Enum that defines the types of Database Server
	/// </summary>
	[Serializable()]
	public enum DatabaseType
	{ 
		/// <summary>
		/// The numbers are explicit, so reordering the members does not change stored values.
		/// </summary>
		MSSQL          = 0,
		Oracle         = 1,
		SQLAnyWhere    = 2,
		Unknown        = 3,
		Access         = 4,
		SQLITE         = 5
	}
}
