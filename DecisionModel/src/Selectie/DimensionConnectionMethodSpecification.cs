/*
 * Selects parts whose connectors all have one given dimension and a connection method with one
 * given code.
 */
using System.Collections.Generic;

using Obsatia.Technics.Catalog;

namespace DecisionModel.Selectie
{
    public class DimensionConnectionMethodSpecification : PartSpecification
    {
        #region Fields...

        private ShapeDimension m_dimension;
        private ConnectionMethod m_connectionMethod;

        #endregion

        #region Constructor...

        public DimensionConnectionMethodSpecification(ShapeDimension dimension, ConnectionMethod connectionMethod)
        {
            m_dimension = dimension;
            m_connectionMethod = connectionMethod;
        }

        #endregion

        #region Methods...

        /// <summary>
        /// Returns false at the first connector that differs in dimension, lacks a connection
        /// method or has another method code; a part with no connectors passes, because the loop
        /// never runs.
        /// </summary>
        public override bool AppliesTo(Part part)
        {
            IList<Connector> connectors = part.GetConnectors();
            for (int index = 0; index < connectors.Count; index++)
            {
                if (connectors[index].Dimension != m_dimension)
                    return false;
                if (connectors[index].ConnectionMethod == null)
                    return false;
                // Methods are compared by Code, not by reference.
                if (connectors[index].ConnectionMethod.Code != m_connectionMethod.Code)
                    return false;
            }
            return true;
        }
        #endregion
    }
}
