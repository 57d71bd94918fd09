using System.Linq;

using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;
using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution
{
	/// <summary>
	/// The next connection fits :
    /// 1. Check of dimensions
    /// 2. Check of type on pipes (welding/pushing etc.)
    /// 3. Recognise fittings automatically/manually
    /// 4. Add fittings when fitting not available
	/// </summary>
	public class NextConnectionFitsSpecification : Specification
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
		/// A zero port facing a segment passes. A segment against a fitting is checked against the
		/// pipe material, and two fittings must have fitting connection methods. A connector
		/// without a connection method always passes. Every other case, including missing
		/// connectors, records an error and fails.
		/// </summary>
		protected override bool CheckNeighbor(GraphPartNode from, int portFrom, GraphPartNode to, int portTo)
        {
            bool fromSegment = from.Value.IsSegment;
            bool toSegment = to.Value.IsSegment;

            Connector fromConnector = null;
            Connector toConnector = null;

			// The segment doesn't have a port
            if (portFrom == 0)
            {
                if (toSegment)
                    return true;
            }
            else
            {
                fromConnector = from.Value.GetConnector(portFrom);
            }
            if (portTo == 0)            
            {
                if (fromSegment)
                    return true;
            }
            else
            {
                toConnector = to.Value.GetConnector(portTo);
            }

            if (fromSegment)
            {
                if (toConnector != null)
                {
                    Material pipematerial = from.Value.Part.Material;

					if (toConnector.ConnectionMethod != null)
					{
						// Check the fitting & module to see if connecting is available
						if (CheckConnector(pipematerial, to, toConnector))
						{
							return true;
						}
					}
					// No connection method : go that's the solution
					else
					{
						return true;
					}
                }
            }
            else if (toSegment)
            {
                if (fromConnector != null)
                {
                    Material pipematerial = to.Value.Part.Material;

					if (fromConnector.ConnectionMethod != null)
					{
						// Check the fitting & module to see if connecting is available
						if (CheckConnector(pipematerial, from, fromConnector))
						{
							return true;
						}
					}
					// No connection method : go that's the solution
					else
					{
						return true;
					}
                }
            }
            else if (fromConnector != null && toConnector != null)
            {
				if (fromConnector.ConnectionMethod != null)
				{
					if (fromConnector.ConnectionMethod.Fits(toConnector.ConnectionMethod))
					{
						return true;
					}
				}
				// No connection method : go that's the solution
				else
				{
					return true;
				}
            }

            AddError(from.Value, fromConnector, to.Value, toConnector);
			return false;
        }

        /// <summary>
        /// Any one of these passes: the method fits the material, the method is drilled or cut out,
        /// or the fitting is a bent part, whatever its methods are.
        /// </summary>
        private bool CheckConnector(Material pipeMaterial, GraphPartNode fitting, Connector fittingConnector)
        {
			// The fitting connectionmethod fits on material
			if (fittingConnector.ConnectionMethod.FitsOnMaterial(pipeMaterial))
            {
                return true;
            }
            // Drilling is possible regardless of the methoods set in the drilled pipe
            if (fittingConnector.ConnectionMethod.Drilled)
            {
                return true;
            }
            // Cut out is possible regardless of the methods set in the drilled pipe
            if (fittingConnector.ConnectionMethod.CutOut)
            {
                return true;
            }
            // Bends are pressed out or welded regardless of the methods set on the fitting
            NodeImplementation implementation = fitting.Value.Part.NodeImplementation;
            if (implementation != null && implementation.Bent)
            {
                return true;
            }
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
            NextConnectionFitsError error = new NextConnectionFitsError(firstNode, firstConnector, secondNode, secondConnector);
            CompositionErrors.Add(error);
        }

		#endregion
	}
}
