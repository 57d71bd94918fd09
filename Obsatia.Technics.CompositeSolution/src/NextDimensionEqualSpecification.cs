using System;
using System.Linq;

using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;
using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution
{
    /// <summary>
	/// Fittings and pipes must be dimension equal on next position
	/// It holds it's own "restorationroutine" (for future use)
	/// </summary>
	public class NextDimensionEqualSpecification : Specification
	{
        #region Methods

        /// <summary>
        /// Passes true, which IsSatisfiedBy uses so that unconnected islands are checked too.
        /// </summary>
        public override bool IsSatisfiedBy(Solution candidate)
        {
            return IsSatisfiedBy(candidate, true);        
        }

        /// <summary>
        /// A zero port on either side is treated as needing no check.
        /// </summary>
        protected override bool CheckNeighbor(GraphPartNode from, int portFrom, GraphPartNode to, int portTo)
        {
            // Unnecessary connections : not checked
            if (portFrom == 0)
            {
                return true;
            }
            if (portTo == 0)
            {
                return true;
            }
            return CheckConnectors(from, portFrom, to, portTo);
        }

        private bool CheckConnectors(GraphPartNode from, int portFrom, GraphPartNode to, int portTo)
        {
            // Unnecessary connections : not checked (double :)
            if (portFrom == 0 || portTo == 0)
            {
                return true;
            }

            // Retrieve the connectors from the ports
            Connector fromConnector = from.Value.GetConnector(portFrom);
            Connector toConnector = to.Value.GetConnector(portTo);

            // Null connectors : return
            if (fromConnector == null || toConnector == null)
            {
                AddError(from.Value, fromConnector, to.Value, toConnector);
                return false;
            }

            // Is allready a null dimension
            if (fromConnector.Dimension.IsNull() || toConnector.Dimension.IsNull())
                return true;

            // Rectangulars are exeptions to the rule 
            // Not transformset is null dimension
            if (fromConnector.Dimension.IsUnequalRectangular())
            {
                if (toConnector.Dimension.IsUnequalRectangular())
                {
                    if (!from.Value.TransformSet || !to.Value.TransformSet)
                    {
                        return true;
                    }
                }
            }

            // Retrieve the correct connected dimension
            ShapeDimension toDimension = SwapDimension(from, to, fromConnector, toConnector, toConnector.Dimension);
            // Check on the same dimension
            if (fromConnector.Dimension == toDimension)
                return true;

            // Actuators are not checked for dimensions
            if ((from.Value.Part.Type != null && from.Value.Part.Type.Code.Equals(PartType.Actuator.Code))
                || (to.Value.Part.Type != null && to.Value.Part.Type.Code.Equals(PartType.Actuator.Code)))
            {
            	return true;
            }

            AddError(from.Value, fromConnector, to.Value, toConnector);
            return false;
        }

        /// <summary>
        /// AddError
        /// </summary>
        /// <param name="firstNode"></param>
        /// <param name="firstConnector"></param>
        /// <param name="secondNode"></param>
        /// <param name="secondConnector"></param>
        private void AddError(PartNode firstNode, Connector firstConnector, PartNode secondNode, Connector secondConnector)
        {
            NextDimensionEqualError error = new NextDimensionEqualError(firstNode, firstConnector, secondNode, secondConnector);
            CompositionErrors.Add(error);
        }
        #endregion
	}
}
