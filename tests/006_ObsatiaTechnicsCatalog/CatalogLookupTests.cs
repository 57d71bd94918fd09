using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Etim;
using Xunit;

namespace RalneFen.Tests._006
{
    /// <summary>
    /// Lookups by component part and ETIM value.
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

        [Fact]
        public void EtimValueDescriptionIsFoundByCodeAndLanguage()
        {
            CatalogTestDatabase.Execute(CatalogTestDatabase.Catalog, "insert into ETIM_Value values ('EV000080','Wit','nl-NL'),('EV000080','White','en-GB')");

            Assert.Equal("Wit", new EtEtimValueController().GetEtimValueDescription("EV000080", "nl-NL"));
        }
    }
}
