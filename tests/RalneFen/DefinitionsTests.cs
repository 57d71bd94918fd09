/*
 * Exercises the definition classes that carry family, product, search, material, baseline, layout
 * and ribbon data. Clone tests edit the copy or the source and then check what the other still
 * holds, which shows which members are deep-copied and which are shared. Serialisation tests
 * round-trip JSON, BinaryFormatter with a restricting binder, and XML from a temporary file.
 * Together they fix the defaulting rules for missing input. Each test builds its own objects, so
 * none depends on another.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;
using RalneFen.Definitions;
using RalneFen.Licensing;
using Xunit;

namespace RalneFen.Tests
{
    public class DefinitionsTests
    {
        [Fact]
        public void ClonedFamilyContainerOwnsItsConnectionsAndProduct()
        {
            var product = new Product { Description = "Bocht 90" };
            product.Features.Add(new ProductFeature { DimensionCode = "MAT", Value = "Staal" });
            product.AddonProducts.Add(new AddonProduct { Code = "ADD1" });
            var container = new FamilyContainer
            {
                FamilyName = "Bocht",
                ParameterValues = new Dictionary<string, string> { { "Manufacturer", "Acme" } },
                FamilyConnections = new FamilyConnectionCollection { new FamilyConnection { PortNr = 1, TypeName = "DN20" } },
                ProductSource = product
            };

            // The clone gets its own connections, product, features and add-ons. The asserts below
            // show that edits to them do not reach the original.
            var clone = container.CloneValues();
            // The collection is indexed with 1 here; its only entry has PortNr 1.
            clone.FamilyConnections[1].TypeName = "DN25";
            clone.ProductSource.Features[0].Value = "RVS";
            clone.ProductSource.AddonProducts[0].Code = "ADD2";

            Assert.Equal("DN20", container.FamilyConnections[1].TypeName);
            Assert.Equal("Staal", product.Features[0].Value);
            Assert.Equal("ADD1", product.AddonProducts[0].Code);
            // ParameterValues is not copied, so both containers share one dictionary.
            Assert.Same(container.ParameterValues, clone.ParameterValues);
            // The description joins the Manufacturer value and the product description: "Acme" +
            // "Bocht 90".
            Assert.Equal("Acme Bocht 90", clone.GetDescription());
        }

        [Fact]
        public void FittingDescriptionSkipsMissingValuesZeroAngleAndStripsManufacturerPrefix()
        {
            var container = new FamilyContainer
            {
                IsFitting = true,
                ParameterValues = new Dictionary<string, string>
                {
                    { "Manufacturer", "Diversen Acme" }, { "Description", "Bocht" }, { "hoek", "0" },
                    { "druktrap_code", "16" }, { "artikelnummer", "A-1" }
                }
            };
            // "Diversen " is stripped from the manufacturer and the angle "0" is skipped. The
            // pressure code becomes "PN16", and the article number comes last.
            Assert.Equal("Acme Bocht PN16 A-1", container.GetDescription());
            container.IsMIDENO = false;
            container.FamilyName = " Bocht  kort ";
            // With IsMIDENO false, the description is taken from FamilyName, trimmed and with its
            // double space collapsed.
            Assert.Equal("Bocht kort", container.GetDescription());
        }

        [Fact]
        public void SearchFiltersMergeRepeatsByTheirRules()
        {
            var azure = new AzureSearchFilter();
            azure.AddFilter("EC000", "Klasse", "A", "x");
            azure.AddFilter("EC000", "Klasse", "A", "y");
            azure.AddFilter("Brand", "Merk", "S", "Acme", true);
            azure.AddFilter("Brand", "Merk", "S", "Other");
            // Unlocked repeats of a key join their values with ";". The locked "Brand" entry keeps
            // "Acme" and drops "Other".
            Assert.Equal(new[] { "x;y", "Acme" }, azure.Filters.Select(f => f.Value));
            Assert.True(azure.Filters[1].IsLocked);

            // TextFilter starts as null, so the first add must create the dictionary.
            var tm = new TMSearchFilter { TextFilter = null };
            tm.AddToTextFilter("EF001", "rood");
            tm.AddToTextFilter("EF001", "rood");
            tm.AddToTextFilter("EF001", null);
            tm.AddToRangeFilter("EF002", 10, 20);
            // The second range for the same key replaces the first, so MinValue is 15, not the
            // lower 10.
            tm.AddToRangeFilter("EF002", 15, 25);
            var json = JsonConvert.SerializeObject(tm);
            var back = JsonConvert.DeserializeObject<TMSearchFilter>(json);
            // The repeated "rood" is kept once, and the null value is stored as an empty string.
            Assert.Equal(new[] { "rood", "" }, back.TextFilter["EF001"]);
            Assert.Equal(15, back.RangeFilter["EF002"].MinValue);
            // Brand is never set, yet "TAS" comes back after the round trip.
            Assert.Equal("TAS", back.Brand);
        }

        [Fact]
        public void FavoritesSnapshotIsNotChangedByLaterEdits()
        {
            var favorites = new SearchFavorites();
            favorites.GroupDictionary.Add("Pompen", 10);
            favorites.Favorites.Add(new SearchFavorite { Name = "Circulatie", GroupName = "Pompen" });
            // The snapshot copies the favorites and the group dictionary. The renaming and adding
            // below leave it unchanged.
            var snapshot = favorites.CloneValues();

            favorites.Favorites[0].Name = "Hernoemd";
            favorites.Favorites.Add(new SearchFavorite { Name = "Nieuw", GroupName = "Kranen" });
            favorites.GroupDictionary.Add("Kranen", 20);

            Assert.Equal("Circulatie", snapshot.Favorites.Single().Name);
            Assert.Equal(new[] { "Pompen" }, snapshot.GroupDictionary.Keys);
        }

        [Fact]
        public void MaterialFromRgbIsNamedByPaddedChannelsAndClampsValues()
        {
            var material = MaterialDefinition.CreateFromRGB(5, 128, 255);
            // Each channel is padded to three digits after the "zz_" prefix: 5 becomes "005".
            Assert.Equal("zz_005_128_255", material.MaterialName);
            Assert.Equal(System.Drawing.Color.FromArgb(5, 128, 255), material.GetColor());
            material.Shininess = 200;
            material.Transparency = -5;
            // Setting 200 gives 128, and setting -5 for transparency gives 0, so both setters
            // clamp.
            Assert.Equal(128, material.Shininess);
            Assert.Equal(0, material.Transparency);

            var plain = new MaterialDefinition { RGBColor = "10,20,30" };
            Assert.Equal(System.Drawing.Color.FromArgb(10, 20, 30), plain.GetSurfaceColor());
            plain.RGBColor = "1,2";
            // An RGBColor with only two parts yields black.
            Assert.Equal(System.Drawing.Color.FromArgb(0, 0, 0), plain.GetColor());
        }

        [Fact]
        public void BaselineRoundTripsThroughTheBinderAndForeignTypesAreRefused()
        {
            var baseline = new Baseline { ClientId = "C1", ProjectId = 7, BaselineId = "B1" };
            baseline.AddRoom(new BaselineRoom { RoomId = 3, HostInstanceId = 5, RoomName = "Hal" });
            baseline.AddRoomBoundary(5, 3, "12");
            baseline.AddRoomBoundary(5, 3, "12");
            baseline.AddMaterial(new BaselineMaterial { MaterialId = 9, MaterialName = "Beton" });

            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, baseline);
            stream.Position = 0;
            // The binder limits deserialisation to the types it allows.
            var read = (Baseline)new BinaryFormatter { Binder = new BaselineDeserializationBinder() }.Deserialize(stream);

            Assert.True(read.EqualTo(baseline));
            // A boundary is stored as its id plus "_H" and the host instance id: "12" and 5 give
            // "12_H5".
            Assert.Equal(new[] { "12_H5" }, read.GetRooms.Single().GetRoomBoundary);
            Assert.Equal("Beton", read.GetMaterials.Single().MaterialName);

            var foreign = new MemoryStream();
            new BinaryFormatter().Serialize(foreign, new System.Collections.ArrayList { new System.Uri("http://127.0.0.1/") });
            foreign.Position = 0;
            // An ArrayList holding a Uri is refused with SerializationException.
            Assert.Throws<SerializationException>(() => new BinaryFormatter { Binder = new BaselineDeserializationBinder() }.Deserialize(foreign));
        }

        [Fact]
        public void BaselineDatasetAddsElementTablesOnlyWhenCompact()
        {
            using (DataSet full = BaselineHelper.CreateBaselineDataset())
            using (DataSet compact = BaselineHelper.CreateBaselineDataset(true))
            {
                // The element table is present only when the dataset is created with true.
                Assert.Null(full.Tables["Baseline_Element"]);
                Assert.NotNull(compact.Tables["Baseline_Element"]);
                var boundary = full.Tables["Baseline_RoomBoundary"];
                boundary.Rows.Add("u", "B1", "3", "12");
                // The same four values in a second row break a constraint on the boundary table.
                Assert.Throws<ConstraintException>(() => boundary.Rows.Add("u", "B1", "3", "12"));
                // In the full dataset the last three tables are Level, Material and RoomBoundary,
                // in that order.
                Assert.Equal(new[] { "Baseline_Level", "Baseline_Material", "Baseline_RoomBoundary" },
                    full.Tables.Cast<DataTable>().Skip(full.Tables.Count - 3).Select(t => t.TableName));
            }
        }

        [Fact]
        public void LayoutTemplateLoadsFromXmlKeepingDefaultsForMissingValues()
        {
            // A Guid in the file name keeps parallel runs apart; the finally block removes the
            // file.
            var path = Path.Combine(Path.GetTempPath(), "layout_" + System.Guid.NewGuid() + ".xml");
            File.WriteAllText(path, "<LayoutTemplate2015><LayoutName>Plattegrond</LayoutName><SheetmarginTop>12.5</SheetmarginTop>" +
                "<ViewSettings><ViewSettings2015><ViewName>Plan</ViewName><Rotation>90</Rotation></ViewSettings2015></ViewSettings></LayoutTemplate2015>");
            try
            {
                var template = LayoutTemplate2015.LoadFromFile(path);
                Assert.Equal("Plattegrond", template.LayoutName);
                Assert.Equal(12.5, template.SheetmarginTop);
                // NoSheets and ViewNamePrototype are absent from the XML, so these values are the
                // defaults.
                Assert.True(template.NoSheets);
                Assert.Equal("Project Name", template.ViewNamePrototype);
                Assert.Equal("Plan", template.ViewSettings.Single().ViewName);
                Assert.Equal(90, template.ViewSettings.Single().Rotation);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void RibbonMenuReadsFromJsonWithEmptyListsForMissingChildren()
        {
            var json = "[{\"RibbonName\":\"Galritra RalneFen\",\"Panels\":[{\"PanelName\":\"Content\",\"Buttons\":[" +
                "{\"Id\":\"1\",\"ButtonType\":\"Pulldown\",\"ChildButtons\":[{\"Id\":\"2\",\"ClassName\":\"RalneFen.Content.CreatePipeType\",\"OfflineAvailable\":true}]}," +
                "{\"Id\":\"3\",\"ButtonType\":\"Push\"}]}]}]";
            var ribbons = JsonConvert.DeserializeObject<List<MenuRibbon>>(json);
            var buttons = ribbons.Single().Panels.Single().Buttons;
            Assert.Equal("RalneFen.Content.CreatePipeType", buttons[0].ChildButtons.Single().ClassName);
            Assert.True(buttons[0].ChildButtons[0].OfflineAvailable);
            // Button 3 has no ChildButtons key, yet reads as an empty list rather than null.
            Assert.Empty(buttons[1].ChildButtons);
        }
    }
}
