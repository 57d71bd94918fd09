/*
 * Runs the fitting-choice procedures against the shared SQLite test catalogue. Catalogue() adds
 * the seed rows once per process, guarded by a lock. Pipe() then builds a straight PVC pipe, and
 * Procedure() wraps it so that the pipe's port 2 is the open end. Each procedure's error event
 * writes into a list the test owns, so a test can assert the exact messages as well as the results
 * and the connector the procedure ends on.
 */
using System.Collections.Generic;
using System.Linq;
using DecisionModel.ErrorEvent;
using DecisionModel.Globaal;
using DecisionModel.Resultaat;
using DecisionModel.Verloop;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Data.Database;
using Xunit;

namespace RalneFen.Tests.DecisionModel
{
    /// <summary>
    /// The fitting chain for an open pipe end, chosen from a small SQLite catalogue (the Catalog
    /// tests' catalogue plus one PVC sleeve of 63 mm written here through the schema).
    /// </summary>
    [Collection("catalogue")]
    public class DecisionModelJobTests
    {
        /// <summary>
        /// Together with s_seeded, this makes the seeding happen once however many tests call
        /// Catalogue(). The seed uses fixed ids, so a second run would insert the same rows again.
        /// </summary>
        private static readonly object s_lock = new object();
        private static bool s_seeded;

        /// <summary>
        /// The one fitting chain the procedures can find: part 801 of subtype RK has ports 1 and 2,
        /// both with joining method MOF63. Article RK63 connects at 63 mm on each port. MOF63 is
        /// allowed on pipe material PVC, and pipe system PVC-63 prefers execution LM63, which part
        /// 801 uses.
        /// </summary>
        private const string Seed = @"
insert into C001_DOMEINEN values (801,'H','Hulpstuk');
insert into C002_INTERPRETATIES values (801,'B','Doorgaand');
insert into C003_TYPE (C003_ID,C001_ID,C002_ID,C003_CODE,C003_OMSCHRIJVING) values (801,801,801,'RK','Koppeling');
insert into C022_SUBTYPE (C022_ID,C003_ID,C022_CODE,C022_OMSCHRIJVING,C002_ID) values (801,801,'RK','Koppeling',801);
insert into C042_HULPSTUKFAMILIES (C042_ID,C042_CODE,C042_OMSCHRIJVING) values (801,'PVC63','PVC');
insert into C004_KNOOPUITVOERINGEN (C004_ID,C042_ID,C004_CODE,C004_OMSCHRIJVING,C004_FYSIEKHULPSTUK) values (801,801,'LM63','Lijmen',1);
insert into C006_WEERGAVES (C006_ID,C006_MODULE,C006_APPLICATIE,C006_CODE) values (801,'Coupling','C#','RK');
insert into C005_ONDERDELEN (C005_ID,C022_ID,C006_ID,C004_ID) values (801,801,801,801);
insert into C007_AANSLUITINGSMETHODES (C007_ID,C007_CODE,C007_OMSCHRIJVING,C007_PASTOPLEIDING) values (801,'MOF63','Lijmmof',1);
insert into C008_AANSLUITINGENPERONDERDELEN (C008_ID,C005_ID,C007_ID,C008_POORTNR,C008_VORM) values (801,801,801,1,0),(802,801,801,2,0);
insert into C009_HULPSTUKMATERIALEN (C009_ID,C009_CODE,C009_OMSCHRIJVING) values (801,'PVC63','PVC');
insert into C012_FABRIKANTEN_LEVERANCIERS (C012_ID,C012_CODE,C012_OMSCHRIJVING) values (801,'PIPELIFE','Pipelife');
insert into C010_HULPSTUKKEN (C010_ID,C010_ARTIKELNR,C010_OMSCHRIJVING,C010_OMSAFMETING,C010_HOEK,C005_ID,C009_ID,C012_ID,C010_IS_USERCONTENT) values
  (801,'RK63','Mof 63','63',0,801,801,801,0);
insert into C011_VERBINDINGEN (C011_ID,C010_ID,C008_ID,C011_DIAMETER,C011_ZAAGMAAT,C011_X,C011_XAFTAKX) values
  (801,801,801,63,0,-40,-1),(802,801,802,63,0,40,1);
insert into C034_LEIDINGMATERIALEN (C034_ID,C034_CODE,C034_OMSCHRIJVING) values (801,'PVC','PVC');
insert into C124_AANSLUITMETHODESPERLEIDINGMAT (C124_ID,C007_ID,C034_ID) values (801,801,801);
insert into C026_LEIDINGSYSTEMEN (C026_ID,C026_CODE,C026_OMSCHRIJVING) values (801,'PVC-63','PVC 63');
insert into C097_VOORKEURUITVOERINGEN (C097_ID,C026_ID,C004_ID) values (801,801,801);
";

        /// <summary>
        /// The catalogue is fetched outside the lock, but the flag is checked and set inside it.
        /// The flag is set only after Execute returns, so if Execute throws, the next test tries
        /// the seed again.
        /// </summary>
        private static void Catalogue()
        {
            IDatabaseConnection catalog = RalneFen.Tests.ObsatiaTechnicsCatalog.CatalogTestDatabase.Catalog;
            lock (s_lock)
            {
                if (s_seeded)
                    return;
                RalneFen.Tests.ObsatiaTechnicsCatalog.CatalogTestDatabase.Execute(catalog, Seed);
                s_seeded = true;
            }
        }

        /// <summary>
        /// A 1000-long pipe along x with ends at -500 and +500, each facing outward, both of the
        /// given round diameter, with spigot method SPIE63.
        /// </summary>
        private static Part Pipe(double diameter)
        {
            Part pipe = new Part { Domain = Domain.Transport, Material = new Material { Code = "PVC" } };
            ConnectionMethod spigot = new ConnectionMethod { Code = "SPIE63", FitsOnSegment = true };
            pipe.AddConnector(new Connector { Port = 1, Position = new[] { -500.0, 0, 0 }, Direction = new[] { -1.0, 0, 0 }, Dimension = new ShapeDimension(diameter, 0, 0, Shape.Round), ConnectionMethod = spigot });
            pipe.AddConnector(new Connector { Port = 2, Position = new[] { 500.0, 0, 0 }, Direction = new[] { 1.0, 0, 0 }, Dimension = new ShapeDimension(diameter, 0, 0, Shape.Round), ConnectionMethod = spigot });
            return pipe;
        }

        /// <summary>
        /// The open end is port 2, at +500. LS1 and LS2 share the PVC-63 system that the seed
        /// prefers for LM63, and DIA2 and MAT2 ask for 63 mm PVC. SILENT is set so that Init does
        /// not ask the user for anything.
        /// </summary>
        private static GlobaleProcedure Procedure(Part pipe, List<string> errors)
        {
            PipeSystem system = new PipeSystem { Code = "PVC-63" };
            GlobaleProcedure procedure = new GlobaleProcedure
            {
                SILENT = true,
                PART1 = pipe,
                RESCONN = pipe.GetConnector(2),
                LS1 = system,
                LS2 = system,
                DIA2 = new ShapeDimension(63, 0, 0, Shape.Round),
                MAT2 = new PipeMaterial { Code = "PVC" },
            };
            // Messages from this procedure go into the caller's list, so several procedures can
            // share one list.
            procedure.ErrorAsker.ErrorMessageEvent += (sender, e) => errors.Add(e.Message);
            return procedure;
        }

        [Fact]
        public void OpenPipeEndGetsTheCatalogueSleeveOfItsSizeAndMaterial()
        {
            Catalogue();
            List<string> errors = new List<string>();
            GlobaleProcedure procedure = Procedure(Pipe(63), errors);

            // Init must succeed before Run; Run then fills RESLIST.
            Assert.True(procedure.Init());
            procedure.Run();

            Assert.Empty(errors);
            Part sleeve = Assert.Single(procedure.RESLIST).Value.Part;
            // The only fitting whose connections are 63 mm and whose method is allowed on PVC.
            Assert.Equal("RK63", sleeve.ArticleNr);
            // the open end moves on to the sleeve's far socket
            Assert.Same(procedure.RESLIST.EndConnector, procedure.RESCONN);
            // Port 2 of the seeded sleeve carries MOF63 (the second port row of the seed), so the
            // new open end is the sleeve's far side.
            Assert.Equal(2, procedure.RESCONN.Port);
            Assert.Equal("MOF63", procedure.RESCONN.ConnectionMethod.Code);
        }

        [Fact]
        public void WithoutPipeSystemInitStopsWithTheErrorUnlessTheUserNamesOne()
        {
            Catalogue();
            List<string> errors = new List<string>();
            GlobaleProcedure silent = Procedure(Pipe(63), errors);
            // With neither system set, Init has no pipe system to work from.
            silent.LS1 = null;
            silent.LS2 = null;

            Assert.False(silent.Init());
            // The message is compared exactly as raised, including its {0}.
            Assert.Equal(new[] { "Geen leiding gevonden op locatie LocationID = {0} in het systeem!" }, errors);
            // After the failed Init, only mechanism "a" is listed and nothing has been placed.
            Assert.Equal(new[] { "a" }, silent.DefaultMechanismes.Select(m => m.Code));
            Assert.Empty(silent.RESLIST);

            // asked (not silent), the named system becomes LS2 and is copied to LS1
            PipeSystem named = new PipeSystem { Code = "PVC-63" };
            GlobaleProcedure asking = Procedure(Pipe(63), errors);
            asking.SILENT = false;
            asking.LS1 = null;
            asking.LS2 = null;
            // The event handler answers the question by setting e.PipeSystem; Init takes that
            // answer as LS2.
            asking.PipeSystemAsker.PipeSystemEvent += (sender, e) => e.PipeSystem = named;

            Assert.True(asking.Init());
            Assert.Same(named, asking.LS1);
            Assert.Same(named, asking.LS2);
            Assert.Equal(new[] { "a", "b" }, asking.DefaultMechanismes.Select(m => m.Code).Take(2));
            // The list is shared with the silent procedure, so its single entry is that
            // procedure's message: the asking procedure raised none.
            Assert.Single(errors);
        }

        [Fact]
        public void VerloopOfTheSameSizeToAnotherMethodWithoutContrasReportsThatNoCouplingJoinsThem()
        {
            Catalogue();
            List<string> errors = new List<string>();
            Part pipe = Pipe(63);
            // Glue LM63 fits on itself and on PVC, but the target method ES63 has no coupling in
            // the catalogue.
            ConnectionMethod glue = new ConnectionMethod { Code = "LM63", FitsOnSegment = true, FitsOnSelf = true };
            glue.AddPipeMaterial(new Material { Code = "PVC" });
            pipe.GetConnector(2).ConnectionMethod = glue;
            // Built directly, without GlobaleProcedure, so the result list and error asker must be
            // supplied here.
            VerloopProcedure procedure = new VerloopProcedure
            {
                PART1 = pipe,
                RESCONN = pipe.GetConnector(2),
                RESLIST = new ResultaatLijst(),
                LS2 = new PipeSystem { Code = "PVC-63" },
                DIA2 = new ShapeDimension(63, 0, 0, Shape.Round),
                MAT2 = new PipeMaterial { Code = "PVC" },
                AANSL2 = new ConnectionMethod { Code = "ES63" },
                ErrorAsker = new ErrorAsker(),
            };
            procedure.ErrorAsker.ErrorMessageEvent += (sender, e) => errors.Add(e.Message);

            procedure.Run();

            // One error, nothing placed, and the open end left on the pipe's own port 2.
            Assert.Single(errors);
            Assert.Empty(procedure.RESLIST);
            Assert.Same(pipe.GetConnector(2), procedure.RESCONN);
        }
    }
}
