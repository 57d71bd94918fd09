/*
 * Reports two adjacent connectors whose dimensions differ, adding each connector's dimension to
 * the text that NextConnectionError builds for both fitting and segment sides.
 */
using System.Text;

using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution
{
    /// <summary>
    /// Specifies the next connecting dimensions error for a solution
    /// </summary>
    public class NextDimensionEqualError : NextConnectionError
    {
        #region Member variables

        /// <summary>
        /// Taken from the first connector; stays null when that connector is null.
        /// </summary>
        private ShapeDimension m_dimension;
        private ShapeDimension m_secondDimension;
        #endregion

        #region Constructors

        public NextDimensionEqualError(PartNode firstNode, Connector firstConnector, PartNode secondNode, Connector secondConnector) 
            : base(firstNode, firstConnector, secondNode, secondConnector)
        {
            // Check : this shouldn't happen : return correct message : "first"
            if (firstConnector != null)
            {
                m_dimension = firstConnector.Dimension;
            }
            // Check : this shouldn't happen : return correct message : "second"
            if (secondConnector != null)
            {
                m_secondDimension = secondConnector.Dimension;
            }
        }
        #endregion

        #region Properties
        public ShapeDimension Dimension
        {
            get { return m_dimension; }
        }
        public ShapeDimension SecondDimension
        {
            get { return m_secondDimension; }
        }
      

        #endregion

        #region Methods

        /// <summary>
        /// Each hook appends a space and the dimension text. A segment-on-segment error therefore
        /// reads first material, space, first dimension, " - ", second material, space, second
        /// dimension, then a trailing space.
        /// </summary>
        protected override void AppendFirstPartDetail(StringBuilder message)
        {
            message.Append(" ");
            message.Append(m_dimension.ToString());
        }
        protected override void AppendSecondPartDetail(StringBuilder message)
        {
            message.Append(" ");
            message.Append(m_secondDimension.ToString());
        }
        /// <summary>
        /// Segments show their dimension too, unlike the base class and NextConnectionFitsError,
        /// which add nothing after a material.
        /// </summary>
        protected override void AppendFirstMaterialDetail(StringBuilder message)
        {
            message.Append(" ");
            message.Append(m_dimension.ToString());
        }
        protected override void AppendSecondMaterialDetail(StringBuilder message)
        {
            message.Append(" ");
            message.Append(m_secondDimension.ToString());
        }


        #endregion
    }
}
