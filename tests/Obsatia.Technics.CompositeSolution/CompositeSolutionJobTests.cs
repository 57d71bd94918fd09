/*
 * Tests the input network held in a Solution and the jobs that CompositeSolver runs on it,
 * building parts with the statically imported Network helpers. Each test places pipes and fittings
 * along the x axis and inserts them into a Solution, which links ends that lie close together.
 * Some tests then call InitStartNode and check the graph directly. Others pass it to
 * CompositeSolver.Init with a SolutionType that selects the job and a SingleSolver that supplies
 * parts, and expect GetSilent to return a single result. The remaining tests drive LevelChanger,
 * ReplaceFittingDimensionCorrection and MinimumLength directly. No test uses the catalogue
 * database.
 */
using System.Linq;
using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Catalog.Preferences.MaterialTransition;
using Obsatia.Technics.CompositeSolution;
using Obsatia.Technics.CompositeSolution.Path;
using Obsatia.Technics.CompositeSolution.Solver.Planner;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Geometry.Division;
using Xunit;
using static RalneFen.Tests.ObsatiaTechnicsCompositeSolution.Network;

namespace RalneFen.Tests.ObsatiaTechnicsCompositeSolution
{
    /// <summary>
    /// The input network, its checks and the requests CompositeSolver answers.
    /// </summary>
    public class CompositeSolutionJobTests
    {
        [Fact]
        public void InputSolutionJoinsEndsWithinTheGapAndAdaptsTheMismatch()
        {
            ConnectionMethod weld = Method("LAS", "ST");
            Solution input = new Solution();
            // The pipes run from 0 to 1000, 1005 to 2005 and 2100 to 3100, each inserted with a
            // construction gap of 10.
            GraphPartNode a = input.Insert(Place(Pipe(110, "ST", weld), 0, 1000, 1), 10);
            GraphPartNode b = input.Insert(Place(Pipe(110, "ST", weld), 1005, 2005, 2), 10);
            GraphPartNode c = input.Insert(Place(Pipe(110, "ST", weld), 2100, 3100, 3), 10);
            input.InitStartNode();

            // 5 apart joins within the construction gap of 10; 95 apart does not
            Assert.True(a.NeighborsContains(b));
            // The link is stored per neighbour index: a's port 2 (its end at 1000) meets b's port
            // 1 (its start at 1005).
            Assert.Equal(2, a.Ports(0));
            Assert.Equal(1, a.NeighborPorts(0));
            Assert.Equal(0, c.NeighborsCount);

            Mismatch mismatch = Assert.Single(input.GetMismatches());
            // The single mismatch is the 5 between a's end at 1000 and b's start at 1005; c is not
            // linked, so it causes no mismatch.
            Assert.Equal(5, mismatch.Difference.Length, 6);

            // AdaptMismatches returns an empty collection once it has closed this gap.
            Assert.Empty(input.AdaptMismatches());
            // one pipe is stretched onto the other: the joint closes, the far ends stay
            Assert.Equal(0, (b.Value.GetPosition(1) - a.Value.GetPosition(2)).Length, 6);
            Assert.Equal(0, a.Value.GetPosition(1).X, 6);
            Assert.Equal(2005, b.Value.GetPosition(2).X, 6);
        }

        [Fact]
        public void InputSolutionJoinsAnEndWhoseSearchStartsOnAnotherEnd()
        {
            ConnectionMethod weld = Method("LAS", "ST");
            Solution input = new Solution();
            // the far pipe's end lies 990 from the origin: the lower edge of the search around 1000
            input.Insert(Place(Pipe(110, "ST", weld), -1990, -990, 1), 10);
            GraphPartNode c = input.Insert(Place(Pipe(110, "ST", weld), 1005, 2005, 3), 10);
            // b is inserted last, so its link to c at 1000 and 1005 has to be found while b goes
            // in, even though the far pipe's end also lies at the edge of the search.
            GraphPartNode b = input.Insert(Place(Pipe(110, "ST", weld), 0, 1000, 2), 10);

            Assert.True(b.NeighborsContains(c));
        }

        /// <summary>A glued sleeve: its sockets take the pipe's spigot ends, so it is always placed.</summary>
        private static Part Sleeve(double diameter, double length)
        {
            ConnectionMethod spigot = Method("SPIE", "PVC");
            ConnectionMethod socket = Method("MOF", "PVC");
            // Making the spigot method the socket's counterpart is what lets the sleeve join pipes
            // built with SPIE.
            socket.ContraMethod = spigot;
            return Fitting(PartType.Coupling, length, Round(diameter), Round(diameter), socket, "PVC");
        }

        [Fact]
        public void SplitSegmentsCutsAPipeIntoStandardLengthsWithCouplings()
        {
            Solution input = new Solution();
            input.Insert(Place(Pipe(110, "PVC", Method("SPIE", "PVC")), 0, 13000, 1));
            input.InitStartNode();
            // The piece left over after the two standard lengths is 800, which is above
            // MinimalRestLength 500, so it stays a pipe of its own.
            SegmentDivision division = new SegmentDivision { MinimalRestLength = 500 };
            division.AddStandardLength(6000);
            // The solver is given the 100 long sleeve as the coupling that goes in at each cut.
            SingleSolver solver = new SingleSolver { unitTest = true, couplingPart = Sleeve(110, 100) };

            CompositeSolver composite = new CompositeSolver();
            composite.Init(input, new SolutionType(division), solver);
            Solution result = Assert.Single(composite.GetSilent());

            // 13000 = 6000 + 100 + 6000 + 100 + 800
            double[] lengths = result.Where(n => n.Value.IsSegment).Select(n => System.Math.Round(n.Value.Length)).ToArray();
            // Lengths are rounded and sorted so that neither floating-point error nor node order
            // affects the comparison.
            Assert.Equal(new double[] { 6000, 6000, 800 }, lengths.OrderByDescending(l => l));
            Assert.Equal(2, result.Count(n => n.Value.Part.Type.Code == PartType.CouplingCode));
            Assert.Empty(composite.CompositionErrors);
        }

        [Fact]
        public void UniteSegmentsJoinsPipesAcrossACouplingIntoOne()
        {
            Solution input = new Solution();
            input.Insert(Place(Pipe(110, "PVC", Method("SPIE", "PVC")), 0, 6000, 1));
            // The sleeve centred at 6050 with length 100 fills the gap from 6000 to 6100 exactly.
            input.Insert(PlaceFitting(Sleeve(110, 100), 6050, 2));
            input.Insert(Place(Pipe(110, "PVC", Method("SPIE", "PVC")), 6100, 12100, 3));
            input.InitStartNode();

            CompositeSolver composite = new CompositeSolver();
            composite.Init(input, new SolutionType { IsUniteSegments = true }, new SingleSolver());
            Solution result = Assert.Single(composite.GetSilent());

            // Both pipes and the sleeve become one pipe running from the first start at 0 to the
            // last end at 12100.
            GraphPartNode pipe = Assert.Single(result);
            Assert.Equal(12100, pipe.Value.Length, 6);
            Assert.Equal(0, pipe.Value.GetPosition(1).X, 6);
            Assert.Equal(12100, pipe.Value.GetPosition(2).X, 6);
        }

        [Fact]
        public void LevelChangeSlopesThePathBetweenTheNewEndLevels()
        {
            Solution network = new Solution();
            GraphPartNode a = network.Insert(Place(Pipe(110, "PVC", Method("SPIE", "PVC")), 0, 1000, 1));
            GraphPartNode b = network.Insert(Place(Pipe(110, "PVC", Method("SPIE", "PVC")), 1000, 3000, 2));
            network.InitStartNode();
            network.StartPort = 1;
            network.EndPort = 2;

            LevelChanger changer = new LevelChanger(network);
            Assert.True(changer.PathFound);
            // The distance along the path is the sum of both pipes, 1000 + 2000 = 3000.
            Assert.Equal(3000, changer.Distance, 6);
            changer.ChangeLevels(0, -30);

            // The fall of 30 over 3000 gives a slope of -0.01, so the joint at x = 1000 drops to
            // -10 and the far end reaches -30.
            Assert.Equal(-0.01, changer.Slope, 9);
            Assert.Equal(0, a.Value.GetPosition(1).Z, 6);
            Assert.Equal(-10, a.Value.GetPosition(2).Z, 2);
            Assert.Equal(-10, b.Value.GetPosition(1).Z, 2);
            Assert.Equal(-30, b.Value.GetPosition(2).Z, 2);
        }

        [Fact]
        public void LevelChangeFromOnePipeToItselfSlopesThatPipe()
        {
            Solution network = new Solution();
            GraphPartNode a = network.Insert(Place(Pipe(110, "PVC", Method("SPIE", "PVC")), 0, 1000, 1));
            network.Insert(Place(Pipe(110, "PVC", Method("SPIE", "PVC")), 1000, 3000, 2));
            // Start and end are set to the same node instead of calling InitStartNode, so the path
            // covers pipe a alone.
            network.StartNode = a;
            network.EndNode = a;
            network.StartPort = 1;
            network.EndPort = 2;

            LevelChanger changer = new LevelChanger(network);
            Assert.True(changer.PathFound);
            Assert.Equal(1000, changer.Distance, 6);
            changer.ChangeLevels(0, -10);

            // The 10 fall over pipe a's 1000 gives the same -0.01 slope, and only a's port 2 is
            // lowered.
            Assert.Equal(-0.01, changer.Slope, 9);
            Assert.Equal(-10, a.Value.GetPosition(2).Z, 2);
        }

        [Fact]
        public void ReplaceFittingDimensionKeepsATeeWhosePortsAllMatch()
        {
            ConnectionMethod weld = Method("LAS", "ST");
            Part tee = Fitting(PartType.Tee, 100, Round(110), Round(110), weld, "ST");
            tee.Interpretation = new Interpretation { Code = "F" };
            tee.AddConnector(new Connector { Port = 3, Position = new[] { 0.0, 50.0, 0.0 }, Direction = new[] { 0.0, 1.0, 0.0 }, WidthDirection = new[] { 1.0, 0.0, 0.0 }, Dimension = Round(110), ConnectionMethod = weld });
            Solution network = new Solution();
            network.Insert(Place(Pipe(110, "ST", weld), -1050, -50, 1));
            GraphPartNode teeNode = network.Insert(PlaceFitting(tee, 0, 2));
            network.Insert(Place(Pipe(110, "ST", weld), 50, 1050, 3));
            // The branch leaves the tee's third port at (0, 50, 0) along +y, so its node is built
            // by hand and given its segment with +x as width direction.
            PartNode branch = new PartNode(Pipe(110, "ST", weld), true, null, 4, 1000);
            branch.SetSegment(new Point(0, 50, 0), new Point(0, 1050, 0), new Vector(1, 0, 0));
            network.Insert(branch);
            network.InitStartNode();
            // Three neighbours confirm that every tee port is joined to a 110 pipe before the
            // correction runs.
            Assert.Equal(3, teeNode.NeighborsCount);
            Part placed = teeNode.Value.Part;

            Part other = Fitting(PartType.Tee, 100, Round(125), Round(125), weld, "ST");
            other.Interpretation = new Interpretation { Code = "F" };
            // The solver offers only a 125 tee. Because each port of the placed tee already
            // matches its 110 pipe, the correction must keep the same part instance and not flag
            // it as changed.
            new ReplaceFittingDimensionCorrection(null, new SingleSolver { unitTest = true, teePart = other }, null).Modify(network);

            Assert.Same(placed, teeNode.Value.Part);
            Assert.False(teeNode.Value.PartChanged);
        }

        [Fact]
        public void MinimumLengthChecksBothBendsOfARunThatGoesOnStraight()
        {
            BranchAngleCollection angles = new BranchAngleCollection();
            angles.AddAngleZaagMaat(System.Math.PI / 2, 75, 75, 75, 75, null);
            MinimumLength check = new MinimumLength { Begin = new Point(0, 0, 0), BeginDirection = new Vector(1, 0, 0), BeginLength = 1000, EndDirection = new Vector(0, 0, 0), BranchAngles = angles };
            // The path turns from the begin direction +x to +y at the origin, passes (0, 100, 0)
            // without turning and turns back to +x at (0, 200, 0). The straight point between the
            // bends must not stop the check from counting both of them.
            PointCollection path = new PointCollection { new Point(0, 0, 0), new Point(0, 100, 0), new Point(0, 200, 0), new Point(1000, 200, 0) };

            // the run of 100 + 200 between the two bends is shorter than the 150 + 150 they take
            Assert.False(check.CheckMinimumDistance(path));
        }

        [Fact]
        public void ChangeMaterialMakesTheDeciderPutAReducerBeforeTheValve()
        {
            ConnectionMethod glue = Method("LM", "PVC");
            // FitsOnSelf lets the glue method join a part that uses the same method, as the valve
            // and the pipe both do.
            glue.FitsOnSelf = true;
            Part valve = Fitting(PartType.Valve, 100, Round(110), Round(110), glue, "PVC");
            valve.Domain = Domain.Appendage;
            Solution input = new Solution();
            GraphPartNode pipe = input.Insert(Place(Pipe(110, "PVC", glue), 0, 1000, 1));
            GraphPartNode valveNode = input.Insert(PlaceFitting(valve, 1050, 2));
            input.InitStartNode();

            // The reducer's port 1 keeps the 110 glue method so it fits the PVC valve, and port 2
            // is switched to a PE method so it fits a 125 PE pipe.
            Part reducer = Fitting(PartType.Reducer, 80, Round(110), Round(125), glue, "PE");
            reducer.GetConnector(2).ConnectionMethod = Method("ES", "PE");
            SingleSolver solver = new SingleSolver
            {
                unitTest = true,
                reducerPart = reducer,
                PipeSystem = new PipeSystem { Code = "PE", Manufacturer = new Manufacturer { Code = "PE-M" } },
            };
            TransitionCollection toPE = new TransitionCollection();
            // The transition maps PVC 110 to PE 125, the same two sizes as the reducer.
            toPE.Add(new Transition { PipeMaterialFrom = new Material { Code = "PVC" }, From = Round(110), PipeMaterialTo = new Material { Code = "PE" }, To = Round(125) });

            CompositeSolver composite = new CompositeSolver();
            composite.Init(input, new SolutionType(toPE), solver);
            Solution result = Assert.Single(composite.GetSilent());

            Assert.Empty(composite.CompositionErrors);
            // The three nodes are the pipe, the reducer and the valve: the pipe is replaced by a
            // PE pipe rather than kept beside it, and one reducer is added.
            Assert.Equal(3, result.Count);
            GraphPartNode newPipe = result.Single(n => n.Value.IsSegment);
            Assert.Equal("PE", newPipe.Value.Part.Material.Code);
            Assert.Equal(Round(125), newPipe.Value.Part.GetConnector(2).Dimension);
            GraphPartNode added = result.Single(n => n.Value.Part.Type.Code == PartType.ReducerCode);
            Assert.True(added.NeighborsContains(newPipe));
            // The reducer sits between the new pipe and the valve, so the material change starts
            // at the valve.
            Assert.Contains(result, n => n.Value.Part.Type.Code == PartType.Valve.Code && n.NeighborsContains(added));
        }
    }
}
