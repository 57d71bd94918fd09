/*
 * Base for data controllers, each owning a cache named by its ToString(); Flush empties that cache
 * and sets ReadAll to false.
 */
using Obsatia.Technics.Data.Cache;

namespace Obsatia.Technics.Data
{
	public abstract class Controller
	{
		private Cache.Cache m_cache;
		protected abstract bool ReadAll { get; set; }

		public Controller()
		{
			this.m_cache = new Cache.Cache(this.ToString());
		}

		internal virtual void Flush()
		{
			Cache.Flush();
			this.ReadAll = false;
		}

		protected Cache.Cache Cache
		{
			get { return this.m_cache; }
			set { this.m_cache = value; }
		}
	}
}
