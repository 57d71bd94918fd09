/*
 * Checks that two caches made with the same id see one set of items, and that a second Set on a
 * key replaces its value.
 */
using Obsatia.Technics.Data.Cache;
using Xunit;

namespace RalneFen.Tests.ObsatiaTechnicsData
{
    public class CacheTests
    {
        [Fact]
        public void CachesWithOneIdShareItemsAndSetReplaces()
        {
            Cache first = new Cache("T020_cache");
            Cache second = new Cache("T020_cache");
            first.Set("a", 1);
            first.Set("a", 2, CacheType.Medium);
            // A null value counts toward Count, but Contains reports false for its key.
            first.Set("b", null);
            Assert.Equal(2, second["a"]);
            Assert.True(second.Contains("a"));
            Assert.False(second.Contains("b"));
            Assert.Equal(2, second.Count);
        }
    }
}
