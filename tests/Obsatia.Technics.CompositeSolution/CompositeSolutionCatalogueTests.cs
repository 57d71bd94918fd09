/*
 * Runs the composite decision model against the shared test catalogue after adding a 75 mm PVC
 * pipe system, its material recipe and one glued sleeve. Seeding happens once per process, after
 * the base catalogue exists. The single test asks the composite solver to change two butted 110 mm
 * pipes to 75 mm and checks that the catalogue sleeve is placed between them.
 */
using System.Linq;
using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Catalog.Preferences.MaterialTransition;
using Obsatia.Technics.CompositeSolution;
using Obsatia.Technics.Data.Database;
using Xunit;
using static RalneFen.Tests.ObsatiaTechnicsCompositeSolution.Network;

namespace RalneFen.Tests.ObsatiaTechnicsCompositeSolution
{
    /// <summary>
    /// The decision model on the catalogue: the Obsatia.Technics.Catalog test catalogue plus a PVC system of
    /// 75 mm (its material recipe and one glued sleeve) written here through the schema.
    /// </summary>
    [Collection("catalogue")]
    public class CompositeSolutionCatalogueTests
    {
        /// <summary>
        /// This lock is separate from the catalogue's own lock and guards only the extra seed
        /// below.
        /// </summary>
        private static readonly object s_lock = new object();
        /// <summary>
        /// Set once the rows are written, so a second call never inserts the same ids again.
        /// </summary>
        private static bool s_seeded;

        /// <summary>
        /// Ids start at 901, above the base seed's ids, and refer only to each other. The pipe
        /// system code 'PVC-75' is the one the solver asks for. The recipe line covers diameters 0
        /// to 200, so 75 falls inside. The sleeve RK75 has ports 1 and 2 at x -40 and 40, both with
        /// diameter 75.
        /// </summary>
        private const string Seed = @"
insert into C001_DOMEINEN values (901,'H','Hulpstuk');
insert into C002_INTERPRETATIES values (901,'B','Doorgaand');
insert into C003_TYPE (C003_ID,C001_ID,C002_ID,C003_CODE,C003_OMSCHRIJVING) values (901,901,901,'RK','Koppeling');
insert into C022_SUBTYPE (C022_ID,C003_ID,C022_CODE,C022_OMSCHRIJVING,C002_ID) values (901,901,'RK','Koppeling',901);
insert into C042_HULPSTUKFAMILIES (C042_ID,C042_CODE,C042_OMSCHRIJVING) values (901,'PVC75','PVC');
insert into C004_KNOOPUITVOERINGEN (C004_ID,C042_ID,C004_CODE,C004_OMSCHRIJVING,C004_FYSIEKHULPSTUK) values (901,901,'LM75','Lijmen',1);
insert into C006_WEERGAVES (C006_ID,C006_MODULE,C006_APPLICATIE,C006_CODE) values (901,'Coupling','C#','RK');
insert into C005_ONDERDELEN (C005_ID,C022_ID,C006_ID,C004_ID) values (901,901,901,901);
insert into C007_AANSLUITINGSMETHODES (C007_ID,C007_CODE,C007_OMSCHRIJVING,C007_PASTOPLEIDING) values (901,'MOF75','Lijmmof',1);
insert into C008_AANSLUITINGENPERONDERDELEN (C008_ID,C005_ID,C007_ID,C008_POORTNR,C008_VORM) values (901,901,901,1,0),(902,901,901,2,0);
insert into C009_HULPSTUKMATERIALEN (C009_ID,C009_CODE,C009_OMSCHRIJVING) values (901,'PVC75','PVC');
insert into C012_FABRIKANTEN_LEVERANCIERS (C012_ID,C012_CODE,C012_OMSCHRIJVING) values (901,'DYKA','Dyka');
insert into C010_HULPSTUKKEN (C010_ID,C010_ARTIKELNR,C010_OMSCHRIJVING,C010_OMSAFMETING,C010_HOEK,C005_ID,C009_ID,C012_ID,C010_IS_USERCONTENT) values
  (901,'RK75','Mof 75','75',0,901,901,901,0);
insert into C011_VERBINDINGEN (C011_ID,C010_ID,C008_ID,C011_DIAMETER,C011_ZAAGMAAT,C011_X,C011_XAFTAKX) values
  (901,901,901,75,0,-40,-1),(902,901,902,75,0,40,1);
insert into C034_LEIDINGMATERIALEN (C034_ID,C034_CODE,C034_OMSCHRIJVING) values (901,'PVC','PVC');
insert into qLeidingMateriaal (C034_ID,C034_CODE,C034_OMSCHRIJVING,C032_OMSCHRIJVING,C026_ID,C026_CODE) values (901,'PVC','PVC','PVC',901,'PVC-75');
insert into C124_AANSLUITMETHODESPERLEIDINGMAT (C124_ID,C007_ID,C034_ID) values (901,901,901);
insert into C032_MATERIAALRECEPTEN (C032_ID,C032_CODE,C032_OMSCHRIJVING) values (901,'R75','PVC');
insert into C033_MATERIAALRECEPTREGELS (C033_ID,C032_ID,C034_ID,C009_ID,C033_VANDIAMETER,C033_TMDIAMETER) values (901,901,901,901,0,200);
insert into C026_LEIDINGSYSTEMEN (C026_ID,C026_CODE,C032_ID,C026_OMSCHRIJVING) values (901,'PVC-75',901,'PVC 75');
insert into C097_VOORKEURUITVOERINGEN (C097_ID,C026_ID,C004_ID) values (901,901,901);
";

        private static void Catalogue()
        {
            // Read before taking the lock, so the base catalogue is created and seeded first and
            // the catalogue connection is made default again.
            IDatabaseConnection catalog = RalneFen.Tests.ObsatiaTechnicsCatalog.CatalogTestDatabase.Catalog;
            lock (s_lock)
            {
                if (s_seeded)
                    return;
                RalneFen.Tests.ObsatiaTechnicsCatalog.CatalogTestDatabase.Execute(catalog, Seed);
                s_seeded = true;
            }
        }

        [Fact]
        public void ChangeSizeMakesTheDecisionModelPutACatalogueSleeveBetweenThePipes()
        {
            Catalogue();
            // plain spigot ends: two pipes of the new size need a sleeve between them
            ConnectionMethod spigot = new ConnectionMethod { Code = "SPIE" };
            Solution input = new Solution();
            // Two pipes, each 1000 long, meet at x 1000 and get ids 1 and 2.
            input.Insert(Place(Pipe(110, "PVC", spigot), 0, 1000, 1));
            input.Insert(Place(Pipe(110, "PVC", spigot), 1000, 2000, 2));
            input.InitStartNode();
            TransitionCollection to75 = new TransitionCollection();
            // There is one transition, from PVC 110 to PVC 75; the material is the same on both
            // sides, so only the size changes.
            to75.Add(new Transition { PipeMaterialFrom = new Material { Code = "PVC" }, From = Round(110), PipeMaterialTo = new Material { Code = "PVC" }, To = Round(75) });
            // The code matches the 'PVC-75' pipe system row in the seed.
            SingleSolver solver = new SingleSolver { PipeSystem = new PipeSystem { Code = "PVC-75" } };

            CompositeSolver composite = new CompositeSolver();
            // Init must come before GetSilent.
            composite.Init(input, new SolutionType(to75), solver);
            Solution result = Assert.Single(composite.GetSilent());

            Assert.Empty(composite.CompositionErrors);
            // The only node that is not a segment is the fitting added between the pipes.
            GraphPartNode sleeve = result.Single(n => !n.Value.IsSegment);
            Assert.Equal("RK75", sleeve.Value.Part.ArticleNr);
            Assert.Equal(2, sleeve.NeighborsCount);
            // Both pipes are resized, so connector 1 of each now reads 75.
            Assert.All(result.Where(n => n.Value.IsSegment), n => Assert.Equal(Round(75), n.Value.Part.GetConnector(1).Dimension));
        }
    }
}
