/*
 * Checks the rules that catalogue jobs rely on: part selection filters, deep cloning of parts,
 * formula evaluation, radiator port renumbering, attribute ordering, tank feet defaults, part type
 * and Revit family listings, sewer turn classification, the XML round trip of a heat exchanger and
 * segment divisions kept in the registry. Part and type lookups run against
 * CatalogTestDatabase.Catalog, so the class joins the "catalogue" collection. The heat exchanger
 * test writes a temporary file with a unique name and deletes it, and the division test points
 * cgaRegistry at a fresh key so it sees no divisions from other runs.
 */
using System;
using System.IO;
using System.Linq;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Catalog.SegmentDivision;
using Obsatia.Technics.W32;
using Xunit;

namespace RalneFen.Tests.ObsatiaTechnicsCatalog
{
    /// <summary>
    /// The rules the catalogue jobs rest on: part filters, radiator port numbering, the XML form of
    /// heat exchangers and segment divisions in the registry.
    /// </summary>
    [Collection("catalogue")]
    public class CatalogRuleTests
    {
        /// <summary>
        /// The round 110 size that every part lookup and division test here uses; the other two
        /// measures are left at zero.
        /// </summary>
        private static readonly ShapeDimension D110 = new ShapeDimension(110, 0, 0, Shape.Round);

        /// <summary>
        /// Article numbers are sorted so that the asserts do not depend on the order in which the
        /// controller returns parts.
        /// </summary>
        private static string[] Articles(PartCollection parts)
        {
            return parts.Select(p => p.ArticleNr).OrderBy(a => a).ToArray();
        }

        [Fact]
        public void PartsAreFilteredByNodeImplementationPipeSystemAndAngle()
        {
            PartController controller = new PartController(CatalogTestDatabase.Catalog);
            NodeImplementationCollection glued = new NodeImplementationCollection();
            glued.Add(new NodeImplementation { Code = "LM" });
            NodeImplementationCollection bent = new NodeImplementationCollection();
            bent.Add(new NodeImplementation { Code = "BU" });

            // The first two calls differ only in the node implementation and the first and third
            // only in the angle: the 110 elbow B110 matches LM at 90 degrees, and neither BU nor
            // 45 degrees finds a part.
            Assert.Equal(new[] { "B110" }, Articles(controller.GetParts(1, D110, null, 90, PartType.Elbow, null, null, false, null, glued, null, null)));
            Assert.Empty(controller.GetParts(1, D110, null, 90, PartType.Elbow, null, null, false, null, bent, null, null));
            Assert.Empty(controller.GetParts(1, D110, null, 45, PartType.Elbow, null, null, false, null, glued, null, null));

            // without node implementations those the pipe system prefers are used
            Assert.Equal(new[] { "B110" }, Articles(controller.GetParts(1, D110, null, 90, PartType.Elbow, new PipeSystem { Code = "PVC-LM" }, null, false, null, null, null, null)));
            // The pipe system PVC-BU finds no elbow, just as the explicit BU list above finds
            // none.
            Assert.Empty(controller.GetParts(1, D110, null, 90, PartType.Elbow, new PipeSystem { Code = "PVC-BU" }, null, false, null, null, null, null));
        }

        [Fact]
        public void ClonedPartsDoNotShareConnectorsOrParameters()
        {
            PartController controller = new PartController(CatalogTestDatabase.Catalog);
            PartCollection parts = controller.GetParts(1, D110, null, 90, PartType.Tee, null, null, false, null, null, null, null);
            PartCollection clones = parts.CloneValues();

            // Changing a connector diameter and adding a parameter on the clone must leave the
            // original with 110 and without "L"; the clone still has the tee's three connectors.
            clones[0].GetConnector(1).Diameter = 40;
            clones[0].AddDisplayParameter(new DisplayParameter("L", ParameterType.Double, 5.0));

            Assert.Equal(110, parts[0].GetConnector(1).Diameter);
            Assert.Null(parts[0].GetDisplayParameter("L"));
            Assert.Equal(3, clones[0].GetConnectors().Count);
        }

        [Fact]
        public void PartEvaluatorWorksOutParameterAndConnectorFormulas()
        {
            Part part = new Part();
            part.AddConnector(new Connector { Port = 1, Diameter = 110 });
            part.AddConnector(new Connector { Port = 2, Diameter = 90, FormulaDiameter = "HALF_D1" });
            part.AddDisplayParameter(new DisplayParameter("R", ParameterType.Double, 1.0) { Formula = "HALF_D1" });
            part.AddDisplayParameter(new DisplayParameter("T", ParameterType.String, "x") { Formula = "HALF_D1" });

            // Going by the asserts, HALF_D1 yields 55, half of connector 1's 110. The double
            // parameter R takes that value and is flagged FromFormula, and connector 2's 90 is
            // replaced. The string parameter T keeps "x" despite its formula, and connector 1,
            // which has no formula, keeps 110.
            new PartEvaluator().Evaluate(part);

            Assert.Equal(55, part.GetDisplayParameter("R").DoubleValue);
            Assert.True(part.GetDisplayParameter("R").FromFormula);
            Assert.Equal("x", part.GetDisplayParameter("T").StringValue);
            Assert.Equal(55, part.GetConnector(2).Diameter);
            Assert.Equal(110, part.GetConnector(1).Diameter);
        }

        /// <summary>
        /// Builds a radiator whose connectors all point along +x and carry the given port numbers,
        /// in the given order.
        /// </summary>
        private static Radiator RadiatorWith(params int[] ports)
        {
            Radiator radiator = new Radiator();
            foreach (int port in ports)
                radiator.AddConnector(new Connector { Port = port, Direction = new[] { 1.0, 0.0, 0.0 } });
            return radiator;
        }

        [Fact]
        public void OldRadiatorPortNumbersAreRenumberedOnlyWithAPortOne()
        {
            Radiator old = RadiatorWith(1, 8);
            old.CheckOldDefinition();
            // With port 1 present the old numbering is converted: port 1 becomes 3 and port 8
            // becomes 1, and the connectors keep their order.
            Assert.Equal(new[] { 3, 1 }, old.GetConnectors().Select(c => c.Port).ToArray());

            // port 3 pointing in +x also marks the old numbering, but without port 1 nothing moves
            Radiator noPortOne = RadiatorWith(3, 4);
            // CheckOldDefinition returns false here and the ports stay 3 and 4.
            Assert.False(noPortOne.CheckOldDefinition());
            Assert.Equal(new[] { 3, 4 }, noPortOne.GetConnectors().Select(c => c.Port).ToArray());
        }

        [Fact]
        public void AttributesWithTheSameSortOrderAreAllListedInCollectionOrder()
        {
            AttributeDefCollection attributes = new AttributeDefCollection();
            attributes.Add(new AttributeDef { Tag = "A" });
            attributes.Add(new AttributeDef { Tag = "B" });
            // A and B keep the same default SortOrder and C is set to -1 and comes first. The two
            // equal entries must both be listed, in the order they were added, so the ordered list
            // cannot drop or reorder duplicate sort keys.
            attributes.Add(new AttributeDef { Tag = "C", SortOrder = -1 });

            Assert.Equal(new[] { "C", "A", "B" }, attributes.GetOrderedList().Values.Cast<AttributeDef>().Select(a => a.Tag).ToArray());
        }

        [Fact]
        public void TanksWithoutFeetShowNoFeetThroughTank()
        {
            foreach (Tank tank in new Tank[] { new HairCollector(), new ShellHeatExchanger() })
            {
                Assert.Equal(0, tank.FootCount);
                // The foot types are compared by Value, not by instance.
                Assert.Equal(FootType.None.Value, tank.FootType.Value);
                Assert.Equal(0, tank.FootHeight);
            }
        }

        [Fact]
        public void FamilyPartTypesCanBeListedTwice()
        {
            PartTypeController controller = new PartTypeController(CatalogTestDatabase.Catalog);
            Domain fittings = new Domain { Code = "H" };

            // Asking twice must give the same empty result both times.
            Assert.Empty(controller.getFamilyPartTypeCollection(fittings));
            Assert.Empty(controller.getFamilyPartTypeCollection(fittings));
            // The ordinary listing still finds part types B and T for the same domain, so the
            // empty family list is not due to an empty domain.
            Assert.Equal(new[] { "B", "T" }, controller.getPartTypeCollection(fittings).Select(t => t.Code).OrderBy(c => c).ToArray());
        }

        [Fact]
        public void FamilySavedAgainAfterItsDeleteIsStoredAndListed()
        {
            Assert.NotNull(CatalogTestDatabase.Catalog);
            RvtFamilyController controller = new RvtFamilyController();
            VakGebied trade = new VakGebied { Code = "W" };
            Assert.True(controller.SaveOrUpdateFamily(new RvtFamily { Code = "FAM-1", Description = "First" }, trade, null, null, null));
            // The family is looked up again by code with id 0, so the delete gets the stored
            // instance.
            Assert.True(controller.DeleteFamily(controller.getFamily(0, "FAM-1")));
            Assert.DoesNotContain(controller.getFamilyCollection(), f => f.Code == "FAM-1");

            // Saving the same code again after the delete must store a new row with the new
            // description, and the family must appear in the listing again.
            Assert.True(controller.SaveOrUpdateFamily(new RvtFamily { Code = "FAM-1", Description = "Again" }, trade, null, null, null));

            Assert.Equal("Again", controller.getFamily(0, "FAM-1").Description);
            Assert.Contains(controller.getFamilyCollection(), f => f.Code == "FAM-1");
        }

        [Fact]
        public void SewerTurnClassesSteepAndGentleSlopesByTheirAngle()
        {
            SewerTurn turn = new SewerTurn();
            turn.SetFromCollectionPipe(true);
            turn.SetToCollectionPipe(true);
            turn.SetFromDirection(1, 0, 0);

            // 63 degrees up counts as vertical
            turn.SetToDirection(1, 0, 2);
            // Rising 2 for every 1 forward is atan(2/1), about 63.4 degrees above horizontal.
            Assert.True(turn.Angle90IsTwo45ElbowsAndPipe());

            // 27 degrees up is still horizontal
            turn.SetToDirection(2, 0, 1);
            // Rising 1 for every 2 forward is atan(1/2), about 26.6 degrees, so the boundary
            // between vertical and horizontal lies between these two slopes.
            Assert.True(turn.FromHorizontalToHorizontal());
        }

        [Fact]
        public void HeatExchangerWrittenAsXmlIsReadBack()
        {
            HeatExchanger exchanger = new HeatExchanger
            {
                Description = "WW 1",
                Type = HeatExchangerType.WithOneExtension,
                Width = 400.5,
                ConnectorsInUse = new[] { true, false, true },
                PressureIncrement = new PressureIncrement { Code = "PN16" }
            };
            // A fresh GUID in the name keeps runs from sharing the file, and the finally block
            // removes it even when an assert fails.
            string file = Path.Combine(Path.GetTempPath(), "t006_" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                new Obsatia.Technics.Serialization.XmlSerializer().Serialize(exchanger, file);
                HeatExchanger read = new HeatExchanger().DeSerialize(file);

                Assert.Equal("WW 1", read.Description);
                Assert.Equal(HeatExchangerType.WithOneExtension, read.Type);
                Assert.Equal(400.5, read.Width);
                Assert.Equal(new[] { true, false, true }, read.ConnectorsInUse);
                Assert.Equal("PN16", read.PressureIncrement.Code);
                // Reading a path with no file returns null rather than throwing.
                Assert.Null(new HeatExchanger().DeSerialize(file + ".missing"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SavedDivisionIsReadBackAndLosesLengthsDroppedLater()
        {
            // Every run gets a new registry root, so GetDivisionsFromRegistry sees only the
            // division saved below.
            cgaRegistry.RootKey = @"Software\RalneFenTests\t006_" + Guid.NewGuid().ToString("N");
            DivisionController controller = new DivisionController();
            Division division = controller.GetDefault(D110);
            division.Code = "PVC";
            division.StandardLengths.Add(6000);
            division.MinimumLength.Value = 250;
            controller.SaveDivision(division);

            // The default division already holds one standard length (the 3000 that the last
            // assert expects), so index 1 is the 6000 just added. Saving again must drop it from
            // the stored division instead of keeping the earlier entry.
            division.StandardLengths.RemoveAt(1);
            controller.SaveDivision(division);

            // Assert.Single shows that the second save replaced the division under the same code
            // rather than adding another one.
            Division read = Assert.Single(controller.GetDivisionsFromRegistry(D110));
            Assert.Equal("PVC", read.Code, ignoreCase: true); // Mono's registry keeps key names in lower case
            Assert.Equal(250, read.MinimumLength.Value);
            Assert.Equal(new[] { 3000.0 }, read.StandardLengths.Select(l => l.Value).ToArray());

            controller.RemoveDivision(read);
            Assert.Empty(controller.GetDivisionsFromRegistry(D110));
        }
    }
}
