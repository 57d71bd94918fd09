/*
 * Tests TreeRepository's trees for Revit groups and for the project, each returned as a single
 * root node.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Galritra.Revit;
using Xunit;

namespace RalneFen.Tests.GalritraRevit
{
    public class TreeTests
    {
        [Fact]
        public void GroupTreesCountTheInstancesOfEachGroupName()
        {
            var document = new Document();
            using (var transaction = new Transaction(document, "groups"))
            {
                transaction.Start();
                document.AddElement(new Group { Name = "Shaft" });
                document.AddElement(new Group { Name = "Shaft" });
                document.AddElement(new Group { Name = "Riser" });
                document.ProjectInformation.Name = "Plant room";
                transaction.Commit();
            }
            var repository = new TreeRepository(document, "en-US");

            var groups = repository.GetElementsTree(Selection.RevitGroup).Single();
            var project = repository.GetElementsTree(Selection.RevitProject).Single();

            Assert.Equal("Revit groups", groups.Text);
            // Each group node's text ends in '_' plus a suffix, which is cut off before comparing.
            // Names appear once with an instance count, in the order they were first added.
            Assert.Equal(new[] { "Shaft (2x)", "Riser (1x)" }, groups.Nodes.Cast<System.Windows.Forms.TreeNode>().Select(n => n.Text.Substring(0, n.Text.LastIndexOf('_'))));
            // The project tree's first node shows the name from the project information.
            Assert.Equal("Plant room", project.Nodes[0].Text);
        }
    }
}
