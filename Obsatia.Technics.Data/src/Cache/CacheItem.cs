/*
 * A key and value pair; because it is a struct, reads return copies.
 */
namespace Obsatia.Technics.Data.Cache
{
	internal struct CacheItem
	{
		public string Key;

		public object Value;
	}
}
