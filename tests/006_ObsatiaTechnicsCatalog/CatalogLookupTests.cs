using Obsatia.Technics.Catalog;
using Xunit;

namespace RalneFen.Tests._006
{
    /// <summary>
    /// Lookups by component part.
    /// </summary>
    [Collection("006 catalogue")]
    public class CatalogLookupTests
    {
        [Fact]
        public void ConnectionMethodOnAPortOfAComponentPartIsFound()
        {
            Assert.NotNull(CatalogTestDatabase.Catalog);

            ConnectionMethod method = new ConnectionMethodController().getConnectionMethod(new ComponentPart { Id = 2 }, 3);

            Assert.Equal("LM", method.Code);
        }
    }
}
