/*
 * Keyed collection of database connections, looked up by each connection's ID; adding a duplicate
 * ID throws ArgumentException.
 */
using System.Collections.ObjectModel;

using Obsatia.Technics.Data;


namespace Obsatia.Technics.Data.Database
{
	public class DatabaseConnectionCollection : KeyedCollection<string, IDatabaseConnection>
	{
		protected override string GetKeyForItem(IDatabaseConnection item)
		{
			return item.ID;
		}
	}
}
