/*
 * Checks that the solution-builder request and result types come through a Json.NET round trip
 * intact. A request built in code is serialised, read back, and checked field by field: the type
 * index, the unset part choice, a node found by element id, a connector direction array and the
 * flow point. A hand-written answer is then read into a SolutionResult, and its solved node, 4 by
 * 4 transform, family container link and error entry are checked. A second test fixes how
 * ElementNodeCollection lookups behave when the id is absent.
 */
using System;
using Newtonsoft.Json;
using Obsatia.Technics.Geometry;
using RalneFen.SolutionBuilder.Definitions.Solution;
using Xunit;

namespace RalneFen.Tests.RalneFenSolutionBuilderDefinitions
{
    public class SolutionJsonTests
    {
        // The request goes out as JSON (as RalneFen.CloudServices SolutionProvider posts it) and the answer is read back
        [Fact]
        public void RequestSerialisesAndResultIsRead()
        {
            // SolutionTypeIndex is held as an int on the request, so the enum is cast in here and
            // cast back in the assertion below.
            SolutionRequest request = new SolutionRequest
            {
                SolutionTypeIndex = (int)SolutionTypeIndex.ElbowSolution,
                FlowDirectionPoint = new Point(1, 2, 3),
            };
            ElementNode segment = new ElementNode { ElementId = 4711, NodeId = 1, ElementSegmentNode = new ElementSegmentNode { Length = 1200, PipeSystemCode = "PVC-LM" } };
            segment.ElementConnectors.Add(new ElementConnector { Port = 1, Direction = new double[] { 1, 0, 0 } });
            request.ElementGraph.ElementNodes.Add(segment);
            request.ElementGraph.ElementEdges.Add(new ElementEdge { NodeIdFrom = 1, NodeIdTo = 2, PortFrom = 1, PortTo = 2 });

            // Serialising and reading back in one step plays the part of the wire trip, so each
            // assertion below checks that one field made it across.
            SolutionRequest sent = JsonConvert.DeserializeObject<SolutionRequest>(JsonConvert.SerializeObject(request));
            Assert.Equal(SolutionTypeIndex.ElbowSolution, (SolutionTypeIndex)sent.SolutionTypeIndex);
            Assert.Null(sent.PartChoice);
            // FindByElementId throws on a miss, as the second test shows, so finding 4711 here
            // also proves that the node list was rebuilt.
            ElementNode node = sent.ElementGraph.ElementNodes.FindByElementId(4711);
            Assert.Equal(1200, node.ElementSegmentNode.Length);
            Assert.Equal(new double[] { 1, 0, 0 }, node.ElementConnectors[0].Direction);
            Assert.Equal(3, sent.FlowDirectionPoint.Z);

            // Transform is written as four rows of four and read into a two-dimensional array, so
            // Transform[3, 3] is the last entry of the last row, 1 in this identity matrix.
            string answer = @"{""Solutions"":[{""ElementNodes"":[{""ElementId"":4711,""NodeId"":1,""FamilyContainerId"":5,
                ""Transform"":[[1,0,0,0],[0,1,0,0],[0,0,1,0],[0,0,0,1]],""TransformSet"":true}]}],
                ""FamilyContainers"":[{""FamilyContainerId"":5,""PartKey"":""B110"",""FamilyContainer"":{""FamilyName"":""Bocht"",""TypeName"":""110""}}],
                ""Errors"":[{""Message"":""no coupling"",""NodeId"":2}]}";
            SolutionResult result = JsonConvert.DeserializeObject<SolutionResult>(answer);
            ElementNode solved = result.Solutions[0].ElementNodes.FindByNodeId(1);
            Assert.True(solved.TransformSet);
            Assert.Equal(1, solved.Transform[3, 3]);
            Assert.Equal("Bocht", result.FamilyContainers[0].FamilyContainer.FamilyName);
            // The solved node and its family container are linked only by the matching
            // FamilyContainerId, which is 5 in the answer.
            Assert.Equal(solved.FamilyContainerId, result.FamilyContainers[0].FamilyContainerId);
            Assert.Equal("no coupling", result.Errors[0].Message);
        }

        [Fact]
        public void FindingAMissingNode()
        {
            ElementNodeCollection nodes = new ElementNodeCollection { new ElementNode { ElementId = 10, NodeId = 3 } };
            // The lookups differ on a miss: FindByNodeId returns null, HasElementId returns false,
            // and FindByElementId throws InvalidOperationException, so call HasElementId first
            // when the id may be missing.
            Assert.Null(nodes.FindByNodeId(4));
            Assert.False(nodes.HasElementId(11));
            Assert.Throws<InvalidOperationException>(() => nodes.FindByElementId(11));
        }
    }
}
