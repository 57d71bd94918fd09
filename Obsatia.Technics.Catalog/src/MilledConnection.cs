/*
 * Milled variant of the connection. The branch position is corrected by the depth at which a
 * narrower round branch meets the round pipe wall, and the implementation code is always INSL.
 * AdaptPipePart writes the diameter and length parameters onto a part, then shifts its branch
 * connector. PipePartFits compares a part's stored PD value with a diameter.
 */
using System;
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.Catalog
{
    public class MilledConnection : DrilledConnection
    {
        public override double DistanceCorrection(double segmentRadius, double branchRadius)
        {
            // The correction is R - sqrt(R² - r²). For R 100 and r 60 it is 100 - 80 = 20. A
            // branch as wide as the pipe or wider returns 0, which also keeps the square root off
            // negative numbers.
            if (branchRadius < segmentRadius)
                return segmentRadius - Math.Sqrt(segmentRadius * segmentRadius - branchRadius * branchRadius);
            return 0;
        }

        public override DisplayParameter GetImplementationParameter()
        {
            DisplayParameter par = base.GetImplementationParameter();
            // Overwrites whatever code the base chose, so the held connection method does not
            // affect the reported implementation.
            par.StringValue = "INSL";
            return par;
        }

        public void AdaptPipePart(Part part, int inputPort, int branchPort, double outerDiameter)
        {
            Connector branchConnector = part.GetConnector(branchPort);
            if (branchConnector == null) return;
            Connector inputConnector = part.GetConnector(inputPort);
            if (inputConnector == null)
            {
                return;
            }
	        DisplayParameter parDiameter = GetSegmentDiameterParameter(outerDiameter);
	        part.AddDisplayParameter(parDiameter);
            // The length parameter takes ZaagMaat before AdaptBranchConnector recomputes it, so it
            // records the unadapted value.
            DisplayParameter parLength = GetLengthPipePartParameter(branchConnector.ZaagMaat);
            part.AddDisplayParameter(parLength);
	        AdaptBranchConnector(outerDiameter, branchConnector, inputConnector);
        }

        public void AdaptBranchConnector(double outerDiameter, Connector branchConnector, Connector inputConnector)
        {
            double pipeRadius = outerDiameter * 0.5;
            double branchRadius = 0.5*branchConnector.OuterDiameter;

            double distanceCorrection = DistanceCorrection(pipeRadius, branchRadius);
            // Moves the branch connector back against its own direction by the correction.
            // ZaagMaat is then remeasured from the input connector to that new position.
            branchConnector.Position = (new Point(branchConnector.Position) + new Vector(branchConnector.Direction).MultiplyBy(-distanceCorrection)).ToArray();
            branchConnector.ZaagMaat = (new Point(branchConnector.Position) - new Point(inputConnector.Position)).Length;
        }

        public double DistanceCorrection(Part part, int inputPort, int branchPort, double outerDiameter)
        {
            Connector branchConnector = part.GetConnector(branchPort);
            if (branchConnector == null) return 0;
            double pipeRadius = outerDiameter * 0.5;
            double branchRadius = 0.5 * branchConnector.OuterDiameter;
            return DistanceCorrection(pipeRadius, branchRadius);
        }


        public bool PipePartFits(Part part, double outerDiameter)
        {
            DisplayParameter pd = part.GetDisplayParameter(PDCode);
            if (pd == null) return false;
            // Exact double comparison: the part fits only if the stored PD value equals
            // outerDiameter bit for bit.
            return pd.DoubleValue == outerDiameter;

        }
    }
}
