/*
 * Checks that PipeSettingsHelper creates pipe, flexible pipe and duct types from
 * PipeSettingsDefinition objects, and that exporting a created type gives the same definition
 * back. Creation runs inside an open transaction. The helper finds an existing type by name and
 * does not add a second one. It builds each new type from template types already in the document:
 * "Default" pipe and "Standard" schedule types, and one duct type per shape. Routing rules name
 * materials, schedules and fitting families, and their size ranges are given and exported in
 * millimetres. MepSystemController is checked as well: it creates piping and mechanical system
 * types, and it fills their description, abbreviation and classification.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using RalneFen.Definitions;
using RalneFen.RevitLayer;
using Xunit;

namespace RalneFen.Tests.RalneFenRevitLayer
{
    /// <summary>Pipe and duct types created from catalogue definitions and exported back; system types.</summary>
    [Collection("RevitLayerGlobal")]
    public class PipeSettingsTests
    {
        /// <summary>
        /// The name, material and schedule can be swapped so that two separate types can be built
        /// from one shape of definition. The definition holds three sizes (15, 22 and 28) and one
        /// segment rule covering 15 to 28.
        /// </summary>
        private static PipeSettingsDefinition Definition(string name = "XPress RVS", string material = "RVS", string schedule = "XPress") => new PipeSettingsDefinition
        {
            PipeTypeName = name,
            Manufacturer = "Obnenia",
            PreferredJunctionType = TMJunctionType.Tap,
            PipeSegmentDefinition = new PipeSegmentDefinition
            {
                MaterialName = material,
                PipeScheduleTypeName = schedule,
                RoughNess = 0.05,
                MepSizeDefinitions = new List<MepSizeDefinition> { new MepSizeDefinition(15, 15, 13), new MepSizeDefinition(22, 22, 19.6), new MepSizeDefinition(28, 28, 25.6) },
            },
            MaterialDefinition = new MaterialDefinition { MaterialName = material, RGBColor = "82,82,81", Shininess = 128, Smoothness = 90 },
            RoutingRules = new List<RoutingRuleDefinition> { new RoutingRuleDefinition(TMRoutingPreferenceRuleGroupType.Segments, material, schedule, 15, 28) },
        };

        [Fact]
        public void CreatesAPipeTypeFromADefinitionAndExportsItBack()
        {
            Document doc = new Document("Building");
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1" });
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));
            // The template's own pipe type and schedule type; the created types are built from
            // these, so they must exist before the helper runs.
            doc.AddElement(new PipeType { Name = "Default" });
            doc.AddElement(new PipeScheduleType { Name = "Standard" });
            PipeSettingsHelper helper = new PipeSettingsHelper(doc);

            MEPCurveType pipeType;
            using (Transaction t = new Transaction(doc, "Create PipeType"))
            {
                t.Start();
                // The first definition uses the default name, material RVS and schedule XPress.
                pipeType = helper.GetOrCreatePipeType(Definition());
                // a second type duplicated from the same template, with rules of its own
                helper.GetOrCreatePipeType(Definition("Sanpress", "Koper", "Sanpress"));
                t.Commit();
            }

            Assert.Equal("XPress RVS", pipeType.Name);
            // Three pipe types in all: the template's "Default" plus the two created.
            Assert.Equal(3, new FilteredElementCollector(doc).OfClass(typeof(PipeType)).Count());
            // Exports the type back to a definition; the false argument is passed through as
            // given.
            PipeSettingsDefinition exported = helper.GetPipeSettingsDefinition(pipeType, false);
            Assert.Equal("XPress RVS", exported.PipeTypeName);
            Assert.Equal("Obnenia", exported.Manufacturer);
            Assert.Equal(TMJunctionType.Tap, exported.PreferredJunctionType);
            // Only the one segment rule comes back, so exporting adds no rules of its own for this
            // type.
            RoutingRuleDefinition segment = Assert.Single(exported.RoutingRules);
            Assert.Equal(TMRoutingPreferenceRuleGroupType.Segments, segment.GroupType);
            Assert.Equal("RVS", exported.PipeSegmentDefinition.MaterialName);
            Assert.Equal("XPress", exported.PipeSegmentDefinition.PipeScheduleTypeName);
            // Sizes are compared after rounding to three decimals, so only differences larger than
            // that fail the check.
            Assert.Equal(new double[] { 15, 22, 28 }, exported.PipeSegmentDefinition.MepSizeDefinitions.Select(s => System.Math.Round(s.NominalDiameter, 3)));
            Assert.Equal("RVS", exported.MaterialDefinition.MaterialName);

            // A second run finds the type by name and adds none.
            using (Transaction t = new Transaction(doc, "Create PipeType"))
            {
                t.Start();
                // Called again with the same name inside a new transaction, the helper returns the
                // same type object.
                Assert.Same(pipeType, helper.GetOrCreatePipeType(Definition()));
                t.Commit();
            }
            // The count stays at three, so the second call added nothing.
            Assert.Equal(3, new FilteredElementCollector(doc).OfClass(typeof(PipeType)).Count());
        }

        [Fact]
        public void CreatesADuctTypeOfItsShapeAndExportsItWithShapeAndSizes()
        {
            Document doc = new Document("Building");
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));
            // the template's duct types, one per shape
            doc.AddElement(new DuctType { Name = "Default", Shape = ConnectorProfileType.Round });
            DuctType rectangular = doc.AddElement(new DuctType { Name = "Radiused Elbows", Shape = ConnectorProfileType.Rectangular });
            PipeSettingsHelper helper = new PipeSettingsHelper(doc);
            // The definition's Shape is stored as an int cast from ConnectorProfileType, and duct
            // sizes are plain size values instead of nominal, inner and outer diameters.
            PipeSettingsDefinition definition = new PipeSettingsDefinition
            {
                PipeTypeName = "Kanaal rechthoekig", IsDuct = true, Shape = (int)ConnectorProfileType.Rectangular, RoutingRules = new List<RoutingRuleDefinition>(),
                DuctSizeDefinitions = new List<DuctSizeDefinition> { new DuctSizeDefinition(200, 1), new DuctSizeDefinition(300, 1), new DuctSizeDefinition(400, 1) },
            };

            MEPCurveType ductType;
            using (Transaction t = new Transaction(doc, "Create DuctType"))
            {
                t.Start();
                ductType = helper.GetOrCreateDuctType(definition);
                t.Commit();
            }

            // made from the template's rectangular type
            Assert.Equal("Kanaal rechthoekig", ductType.Name);
            // The new type keeps the rectangular shape it took from the template.
            Assert.Equal(ConnectorProfileType.Rectangular, ductType.Shape);
            PipeSettingsDefinition exported = helper.GetPipeSettingsDefinition(ductType, false);
            Assert.True(exported.IsDuct);
            Assert.Equal((int)ConnectorProfileType.Rectangular, exported.Shape);
            // Exporting marks the definition as a duct and lists the three sizes in the order they
            // were given.
            Assert.Equal(new double[] { 200, 300, 400 }, exported.DuctSizeDefinitions.Select(s => s.Size));
            // GetDuctType finds a type by both name and shape.
            Assert.Same(rectangular, helper.GetDuctType("Radiused Elbows", (int)ConnectorProfileType.Rectangular));
        }

        [Fact]
        public void CreatesPipingAndMechanicalSystemTypesWithTheirDescriptions()
        {
            Document doc = new Document("Building");
            MepSystemController controller = new MepSystemController(doc);
            PipingSystemType heating;
            MechanicalSystemType supply;
            using (Transaction t = new Transaction(doc, "System types"))
            {
                t.Start();
                // Arguments are name, abbreviation-like code, description and classification as an
                // int cast from MEPSystemClassification.
                heating = controller.GetOrCreatePipingSystemType("CV aanvoer", "CVA", "Verwarming aanvoer", (int)MEPSystemClassification.SupplyHydronic);
                supply = controller.GetOrCreateMechanicalSystemType("Toevoer", "TOE", "", (int)MEPSystemClassification.SupplyAir);
                // A lookup with the name in lower case and other arguments changed returns the
                // existing type, so the name match ignores case and the later arguments do not
                // create a new type.
                Assert.Same(heating, controller.GetOrCreatePipingSystemType("cv aanvoer", "CVA", "", 0));
                t.Commit();
            }

            // the name goes into the type's description, the description (else the name) into its abbreviation
            Assert.Equal("CV aanvoer", ParameterHelper.GetParameterValue(heating, RevitBuiltInParameter.ALL_MODEL_TYPE_DESCRIPTION));
            Assert.Equal("Verwarming aanvoer", heating.Abbreviation);
            Assert.Equal(MEPSystemClassification.SupplyHydronic, heating.SystemClassification);
            Assert.Equal("Toevoer", ParameterHelper.GetParameterValue(supply, RevitBuiltInParameter.ALL_MODEL_TYPE_DESCRIPTION));
            // With an empty description the name is also used as the abbreviation.
            Assert.Equal("Toevoer", supply.Abbreviation);
            Assert.Equal(MEPSystemClassification.SupplyAir, supply.SystemClassification);
        }

        [Fact]
        public void ADuctSystemTypeWithoutAnAirClassificationGetsOtherAir()
        {
            Document doc = new Document("Building");
            MepSystemController controller = new MepSystemController(doc);
            MechanicalSystemType undefined, hydronic;
            using (Transaction t = new Transaction(doc, "System types"))
            {
                t.Start();
                // An Undefined classification is passed in for a duct system type.
                undefined = controller.GetOrCreateMechanicalSystemType("Afzuiging", "AFZ", "", (int)MEPSystemClassification.Undefined);
                // A hydronic classification is also not an air class for a mechanical system type.
                hydronic = controller.GetOrCreateMechanicalSystemType("Naverwarming", "NVW", "", (int)MEPSystemClassification.SupplyHydronic);
                t.Commit();
            }

            // Both end up as OtherAir, so any classification outside the air group is replaced.
            Assert.Equal(MEPSystemClassification.OtherAir, undefined.SystemClassification);
            Assert.Equal(MEPSystemClassification.OtherAir, hydronic.SystemClassification);
        }

        /// <summary>
        /// Creates a family in the pipe fitting category and one type of it, so that routing rules
        /// can find the fitting by family and type name.
        /// </summary>
        private static FamilySymbol Fitting(Document doc, string family, string type) =>
            doc.AddElement(new FamilySymbol { Name = type, Family = doc.AddElement(new Family { Name = family, Category = Category.GetCategory(doc, BuiltInCategory.OST_PipeFitting) }) });

        [Fact]
        public void AFittingsSizeRangeIsExportedInMillimetres()
        {
            Document doc = new Document("Building");
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1" });
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));
            doc.AddElement(new PipeType { Name = "Default" });
            doc.AddElement(new PipeScheduleType { Name = "Standard" });
            Fitting(doc, "Knie XPress", "Standaard");
            PipeSettingsHelper helper = new PipeSettingsHelper(doc);
            PipeSettingsDefinition definition = Definition();
            // Adds an elbow rule naming the fitting created above, for sizes 15 to 28.
            definition.RoutingRules.Add(new RoutingRuleDefinition(TMRoutingPreferenceRuleGroupType.Elbows, "Knie XPress", "Standaard", 15, 28));

            MEPCurveType pipeType;
            using (Transaction t = new Transaction(doc, "Create PipeType"))
            {
                t.Start();
                pipeType = helper.GetOrCreatePipeType(definition);
                t.Commit();
            }

            // the definition's range in mm, as the import reads it
            RoutingRuleDefinition elbow = Assert.Single(helper.GetPipeSettingsDefinition(pipeType, false).RoutingRules, r => r.GroupType == TMRoutingPreferenceRuleGroupType.Elbows);
            // The rule exported back gives 15 and 28 again, in the same millimetres the definition
            // used.
            Assert.Equal(15, elbow.PrimarySizeCriterion.MinimumSize, 6);
            Assert.Equal(28, elbow.PrimarySizeCriterion.MaximumSize, 6);
        }

        [Fact]
        public void AFlexiblePipeTypeWithoutAMaterialGetsOnlyItsOwnFittings()
        {
            Document doc = new Document("Building");
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1" });
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));
            // the template's flexible type, with an elbow and a tee of its own
            FlexPipeType template = doc.AddElement(new FlexPipeType { Name = "Flex Default" });
            template.Elbow = Fitting(doc, "Bocht standaard", "Standaard");
            template.Tee = Fitting(doc, "T-stuk standaard", "Standaard");
            // The fitting the definition's Elbow rule names by family "Bocht flex" and type
            // "DN20".
            FamilySymbol flexElbow = Fitting(doc, "Bocht flex", "DN20");
            PipeSettingsHelper helper = new PipeSettingsHelper(doc);
            // IsFlex makes GetOrCreatePipeType build a FlexPipeType; the definition has no segment
            // or material.
            PipeSettingsDefinition definition = new PipeSettingsDefinition
            {
                PipeTypeName = "Flex RVS", IsFlex = true,
                RoutingRules = new List<RoutingRuleDefinition> { new RoutingRuleDefinition(TMRoutingPreferenceRuleGroupType.Elbow, "Bocht flex", "DN20") },
            };

            MEPCurveType flexType;
            using (Transaction t = new Transaction(doc, "Create FlexPipeType"))
            {
                t.Start();
                flexType = helper.GetOrCreatePipeType(definition);
                t.Commit();
            }

            Assert.Equal("Flex RVS", flexType.Name);
            // The new type gets only the elbow its rule names; it has no tee, and the template
            // keeps its own tee.
            Assert.Same(flexElbow, flexType.Elbow);
            Assert.Null(flexType.Tee);
            Assert.NotNull(template.Tee);
        }
    }
}
