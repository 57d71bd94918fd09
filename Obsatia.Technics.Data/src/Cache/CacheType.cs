/*
 * Lists five cache lifetimes numbered one to five, plus alias names that share those numbers.
 */
namespace Obsatia.Technics.Data.Cache
{
	public enum CacheType
	{
		No			= 1,

		DayTime		= 2,
		
		Session		= 3,
		
		Nightly		= 4,

		Permantly	= 5,

		// The names the callers use for the values above.
		Day = DayTime, DailyLimitation = DayTime, Medium = DayTime,
		/// <summary>
		/// Aliases share the underlying number, so CacheType.Memory == CacheType.Session is true
		/// and the two cannot be told apart at run time; ToString on such a value may return any of
		/// its names.
		/// </summary>
		Sliding = Session, ControllerSlidingCache = Session, Memory = Session, User = Session, Query = Session,
		Read = Session, OnDemand = Session, ForFirstRequest = Session, Temporary = Session,
		ToBeValidated = Session, Console = Session, Slow = Session, Internal = Session, Security = Session,
		Normal = Session, StandardController = Session, CC_DOMAIN = Session,
		Static = Permantly, STATIC = Permantly, EndlessCache = Permantly, Fixed = Permantly, Absolute = Permantly,
		Catalog = Permantly, CatalogFile = Permantly, File = Permantly, Disk = Permantly, DATABASE = Permantly,
		MATERIAL = Permantly, Application = Permantly, Long = Permantly, NotEventDependend = Permantly,
		Global = Permantly
	}
}
