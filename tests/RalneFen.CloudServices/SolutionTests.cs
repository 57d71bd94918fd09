/*
 * Posts a three-node elbow request to the service through SolutionProvider and checks how each
 * node comes back. A segment, a part with a known id and a part with the id "unknown" go in. The
 * known part is tied to the first family container, the segment gets no container (-1), and the
 * unknown part yields the single error.
 */
using System.Linq;
using Obsatia.Technics.Catalog;
using RalneFen.CloudServices;
using RalneFen.SolutionBuilder.Definitions.Solution;
using Xunit;

namespace RalneFen.Tests.RalneFenCloudServices
{
    /// <summary>A solution request posted to the web stand-in and its result read.</summary>
    [Collection("RevitLayerGlobal")]
    public class SolutionTests
    {
        [Fact]
        public void PostsASolutionRequestAndReadsTheContainersAndErrors()
        {
            using (CloudServer.Start("nl-NL"))
            {
                // The request type is an elbow solution, sent as the enum's integer value.
                SolutionRequest request = new SolutionRequest { SolutionTypeIndex = (int)SolutionTypeIndex.ElbowSolution };
                request.ElementGraph.ElementNodes.Add(new ElementNode { ElementId = 10, NodeId = 1, ElementSegmentNode = new ElementSegmentNode { Length = 1200 } });
                request.ElementGraph.ElementNodes.Add(new ElementNode { ElementId = 11, NodeId = 2, ElementPartNode = new ElementPartNode { Part = new Part { PartId = "4f6e2c1a-0b7d-4c1e-9a35-5d2f1e7c8b90" } } });
                request.ElementGraph.ElementNodes.Add(new ElementNode { ElementId = 12, NodeId = 3, ElementPartNode = new ElementPartNode { Part = new Part { PartId = "unknown" } } });

                SolutionResult result = new SolutionProvider { SolutionRequest = request }.GetSolutionResult();

                // Nodes are looked up by NodeId, not by ElementId: node 2 is element 11.
                ElementNode elbow = result.Solutions[0].ElementNodes.FindByNodeId(2);
                Assert.Equal(result.FamilyContainers[0].FamilyContainerId, elbow.FamilyContainerId);
                Assert.Equal("52_Bocht_PP-HT", result.FamilyContainers[0].FamilyContainer.FamilyName);
                Assert.Equal(-1, result.Solutions[0].ElementNodes.FindByNodeId(1).FamilyContainerId);
                // Only node 3, with the part id "unknown", is reported, and Single fails if any
                // other error comes back.
                Assert.Equal(3, result.Errors.Single().NodeId);
            }
        }
    }
}
