/*
 * An empty base type shared by named and aliased query items.
 */
namespace Obsatia.Technics.Data.Database.Query
{
	public class QueryItem
	{
		public QueryItem()
		{
		}
	}
}
