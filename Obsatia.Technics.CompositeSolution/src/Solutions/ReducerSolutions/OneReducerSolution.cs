/*
 * A reducer made of a single part, the start node's part. Its length and asymmetry are read from
 * connectors 1 and 2 of that part, while CheckReducer checks the connectors at the start and end
 * ports against the required dimensions.
 */
using Obsatia.Technics.CompositeSolution.Solutions.CompositeSolutions;
using Obsatia.Technics.Catalog;
using Geo = Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Solutions.ReducerSolutions
{
    public class OneReducerSolution : ReducerSolution
    {
        #region Read-only properties
        public override double Asymmetry()
        {
            // Difference in the third position component, connector 2 minus connector 1, whatever
            // the start and end ports are.
            return StartNode.Value.Part.GetConnector(2).Position[2] - StartNode.Value.Part.GetConnector(1).Position[2];
        }

        public override double Length()
        {
            // Total length is ZaagMaat plus InsteekMaat at both connectors 1 and 2.
            return
                StartNode.Value.Part.GetConnector(1).ZaagMaat +
                StartNode.Value.Part.GetConnector(1).InsteekMaat +
                StartNode.Value.Part.GetConnector(2).ZaagMaat +
                StartNode.Value.Part.GetConnector(2).InsteekMaat;
        }
        #endregion

        public override ReducerSolution CloneValues()
        {
            return new OneReducerSolution(this); 
        }

        public OneReducerSolution()
        {
        }

        public OneReducerSolution(Solution other)
            : base(other)
        {
        }

        public OneReducerSolution(
            Part startPart,
            int startPort,
            bool startIsSegment,
            int endPort)
            : base(startPart, startPort, startIsSegment, endPort)
        {
        }

        /// <summary>
        /// Fits only if both connectors exist and each has exactly the required dimension; a
        /// missing connector gives false.
        /// </summary>
        public override bool CheckReducer(
            ShapeDimension fromDimension,
            ShapeDimension toDimension)
        {
            Part part = StartNode.Value.Part;
            Connector fromConnector = part.GetConnector(StartPort);

            if (fromConnector == null)
            {
                return false;
            }

            if (fromConnector.Dimension != fromDimension)
            {
                return false;
            }

            Connector toConnector = part.GetConnector(EndPort);

            if (toConnector == null)
            {
                return false;
            }

            if (toConnector.Dimension != toDimension)
            {
                return false;
            }

            return true;
        }
    }
}
