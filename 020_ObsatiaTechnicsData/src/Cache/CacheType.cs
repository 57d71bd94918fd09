namespace Obsatia.Technics.Data.Cache
{
	/// <summary>
	/// Passed to Cache.Set but not used by it.
	/// </summary>
	public enum CacheType
	{
		No			= 1,

		DayTime		= 2,
		
		Session		= 3,
		
		Nightly		= 4,

		Permantly	= 5
	}
}
