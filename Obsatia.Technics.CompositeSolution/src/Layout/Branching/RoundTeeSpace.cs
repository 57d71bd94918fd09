/*
 * Models the space taken by a round tee for layout queries. The constructor reads connector 1 as
 * main, 2 as branch and 3 as side, and widens each outer diameter by twice
 * maximalConnectorDistance. It builds a Tee from their positions, directions, ZaagMaat and widened
 * diameters, then calls Init with the part origin and a bounding size. The query overrides
 * delegate to that Tee. The surface and axis queries first call ComputeBranch, which sets the
 * BranchPosition, AxisPoint or DiameterAtBranch read straight after, so each query depends on that
 * call order on the shared m_tee.
 */
using System;
using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Geometry.Part;

namespace Obsatia.Technics.CompositeSolution.Layout.Branching
{
    public class RoundTeeSpace : PartSpace 
    {
        private Tee m_tee;

        public RoundTeeSpace(PartNode partNode, double maximalConnectorDistance)
        {
            var tee = partNode.Part;

            var mainConnector = tee.GetConnector(1);
            var mainStationPosition = partNode.GetPosition(mainConnector);
            var mainDirection = partNode.GetDirection(mainConnector);
            var mainZaagMaat = mainConnector.ZaagMaat;
            var mainDimension = mainConnector.Dimension;
            // Adds the distance on both sides; for example, outer diameter 110 with distance 5
            // becomes 120.
            var mainOuterDiameter = mainDimension.OuterDiameter + 2 * maximalConnectorDistance;

            var branchConnector = tee.GetConnector(2);
            var branchStationPosition = partNode.GetPosition(branchConnector);
            var branchDirection = partNode.GetDirection(branchConnector);
            var branchZaagMaat = branchConnector.ZaagMaat;
            var branchDimension = branchConnector.Dimension;
            var branchOuterDiameter = branchDimension.OuterDiameter + 2 * maximalConnectorDistance;

            var sideConnector = tee.GetConnector(3);
            var sideStationPosition = partNode.GetPosition(sideConnector);
            var sideDirection = partNode.GetDirection(sideConnector);
            var sideZaagMaat = sideConnector.ZaagMaat;
            var sideDimension = sideConnector.Dimension;
            var sideOuterDiameter = sideDimension.OuterDiameter + 2 * maximalConnectorDistance;

            // The Tee constructor takes the side connector's values before the branch connector's.
            m_tee = new Tee(mainStationPosition,
                            mainDirection,
                            mainZaagMaat,
                            mainOuterDiameter,
                            sideStationPosition,
                            sideDirection,
                            sideZaagMaat,
                            sideOuterDiameter,
                            branchStationPosition,
                            branchDirection,
                            branchZaagMaat,
                            branchOuterDiameter);

            var tPosition = partNode.Transform.Origin;
            var x = new Vector(mainConnector.Position);
            // Reach of the main connector end, from the length of its position vector and half the
            // widened diameter. With length 100 and widened diameter 120, a = sqrt(100² + 60²) ≈
            // 116.6. The largest of a, b and c goes to Init.
            var a = Math.Sqrt( Math.Pow(x.Length, 2) + Math.Pow(0.5 * mainOuterDiameter, 2));

            var y = new Vector(branchConnector.Position);
            var b = Math.Sqrt( Math.Pow(y.Length, 2) + Math.Pow(0.5 * branchOuterDiameter, 2));

            var z = new Vector(sideConnector.Position);
            var c = Math.Sqrt( Math.Pow(z.Length, 2) + Math.Pow(0.5 * sideOuterDiameter, 2));

            var maximalDimension = Math.Max(Math.Max(c, b), a);
            Init(tPosition, maximalDimension);
        }

        protected override bool ContainsImp(Point point)
        {
            return m_tee.Contains(point);
        }

        protected override Point GetNearestSurfacePointMilledImp(Point point, Vector branchDirection, double branchOuterDiameter)
        {
            m_tee.ComputeBranch(point, branchDirection);
            // The correction uses the tee diameter at the branch point, which ComputeBranch sets,
            // so that call must come first.
            var millingCorrection = ComputeMillingCorrection(m_tee.DiameterAtBranch, branchOuterDiameter, branchDirection, m_tee.MainDirection);
            return m_tee.BranchPosition + millingCorrection;
        }

        protected override Point GetNearestSurfacePointImp(Point point, Vector branchDirection)
        {
            m_tee.ComputeBranch(point, branchDirection);
            return m_tee.BranchPosition;
        }

        protected override Point GetNearestAxisPointImp(Point point, Vector branchDirection)
        {
            m_tee.ComputeBranch(point, branchDirection);
            return m_tee.AxisPoint;
        }
    }
}
