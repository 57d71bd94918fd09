/*
 * Round-trips pipe settings through PipeSettingsWrapper. A definition is saved into a folder that
 * does not exist yet, and its file is read back from JSON. The copy is compared field by field and
 * by serialising both to the same JSON text. The second test fixes the file naming and overwrite
 * rules and the null and empty-input cases.
 */
using System;
using System.IO;
using System.Linq;
using RalneFen.Definitions;
using RalneFen.UIRvtLayer;
using Xunit;

namespace RalneFen.Tests.RalneFenUIRvtLayer
{
    /// <summary>Pipe settings saved to JSON and read back.</summary>
    public class PipeSettingsWrapperTests
    {
        [Fact]
        public void SavesPipeSettingsToJsonAndReadsThemBack()
        {
            // The folder is not created here, so the save has to create it.
            string folder = Path.Combine(Path.GetTempPath(), "r12_" + Guid.NewGuid().ToString("N"));
            PipeSettingsWrapper wrapper = new PipeSettingsWrapper();
            PipeSettingsDefinition definition = wrapper.GetXPressRVSSettings();

            Assert.True(wrapper.SavePipeSettingsDefinition(definition, folder));

            // The name is the pipe type name, an underscore and the shape, here 0 for the XPress
            // RVS settings.
            string file = Path.Combine(folder, "XPress RVS_0.json");
            PipeSettingsDefinition read = wrapper.getPipeSettingsDefinitionFromJSON(File.ReadAllText(file));
            Assert.Equal("XPress RVS", read.PipeTypeName);
            Assert.Equal(TMJunctionType.Tee, read.PreferredJunctionType);
            Assert.Equal("RVS", read.MaterialDefinition.MaterialName);
            Assert.Equal(definition.PipeSegmentDefinition.MepSizeDefinitions.Select(s => s.InnerDiameter), read.PipeSegmentDefinition.MepSizeDefinitions.Select(s => s.InnerDiameter));
            Assert.Equal(definition.RoutingRules.Select(r => r.GroupType + r.FamilyName + r.TypeName), read.RoutingRules.Select(r => r.GroupType + r.FamilyName + r.TypeName));
            // Comparing the JSON of both copies catches any field the individual checks above
            // miss.
            Assert.Equal(wrapper.getPipeSettingsDefinitionJSON(definition), wrapper.getPipeSettingsDefinitionJSON(read));
        }

        [Fact]
        public void NamesTheFileAfterTheTypeShapeAndFlexAndReplacesIt()
        {
            string folder = Path.Combine(Path.GetTempPath(), "r12_" + Guid.NewGuid().ToString("N"));
            PipeSettingsWrapper wrapper = new PipeSettingsWrapper();
            // The type name holds a colon and a double quote, neither of which is allowed in a
            // Windows file name.
            PipeSettingsDefinition flex = new PipeSettingsDefinition { PipeTypeName = "Flex: 1/2\"", IsFlex = true, Shape = 1 };

            Assert.True(wrapper.SavePipeSettingsDefinition(flex, folder));
            flex.Manufacturer = "Obnenia";
            // Saving the same type again with a changed field replaces the earlier file instead of
            // adding a second one.
            Assert.True(wrapper.SavePipeSettingsDefinition(flex, folder));

            string file = Assert.Single(Directory.GetFiles(folder));
            Assert.EndsWith("_1_flex.json", file);
            Assert.DoesNotContain(":", Path.GetFileName(file));
            Assert.Equal("Obnenia", wrapper.getPipeSettingsDefinitionFromJSON(File.ReadAllText(file)).Manufacturer);
            // Empty JSON reads back as null, and saving a null definition returns false.
            Assert.Null(wrapper.getPipeSettingsDefinitionFromJSON(string.Empty));
            Assert.False(wrapper.SavePipeSettingsDefinition(null, folder));
        }
    }
}
