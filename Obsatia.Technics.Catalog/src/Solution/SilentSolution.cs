using Obsatia.Technics.Catalog.Preferences;

namespace Obsatia.Technics.Catalog.Solution
{
    /// <summary>
    /// Looks up the catalogue fittings that answer one request of the composite solver: parts of the
    /// type whose port 1 has the dimension (and connection method), and whose output and branch ports
    /// have the requested sizes when those are given.
    /// </summary>
    public class SilentSolution
    {
        public bool GetSilent(PartCollection parts, PartType partType, ConnectionMethod connectionMethod, ConnectionMethod contraMethod,
            ShapeDimension dimension, SplittingSort sort, PressureIncrement pressureIncrement, double angle, PipeSystem pipeSystem,
            PartFamily partFamily, ShapeDimension branchDimension, ShapeDimension outputDimension, Material pipeMaterial,
            bool verticalPart, bool risingPart, bool rectangularToRound, SewerTurn sewerTurn)
        {
            parts.Clear();
            if (partType == null)
                return false;
            Manufacturer manufacturer = pipeSystem != null ? pipeSystem.Manufacturer : null;
            PartCollection found = new PartController().GetParts(1, dimension, connectionMethod, angle, partType, pipeSystem,
                partFamily, false, manufacturer, null, null, pressureIncrement);
            foreach (Part part in found)
            {
                if (Fits(part, part.Interpretation.OutputPort, outputDimension) && Fits(part, part.Interpretation.BranchPort, branchDimension))
                    parts.Add(part);
            }
            return parts.Count > 0;
        }

        private static bool Fits(Part part, int port, ShapeDimension dimension)
        {
            if (port == 0 || dimension.IsNull())
                return true;
            Connector connector = part.GetConnector(port);
            return connector != null && connector.Dimension == dimension;
        }
    }
}
