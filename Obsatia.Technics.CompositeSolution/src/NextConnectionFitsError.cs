using System.Text;

using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution
{
    /// <summary>
    /// Specifies the next connecting dimensions error for a solution
	/// Either the dimensions are not the same (10 to 12), either for the same dimension the type of connecting is not the same
    /// </summary>
    public class NextConnectionFitsError : NextConnectionError
    {
        #region Member variables

		private ConnectionMethod m_connectionMethod;
		private ConnectionMethod m_secondConnectionMethod;
        #endregion

        #region Constructors

        /// <summary>
        /// A missing connector is replaced by an empty ConnectionMethod, so the detail text can
        /// always read Description.
        /// </summary>
        public NextConnectionFitsError(PartNode firstNode, Connector firstConnector, PartNode secondNode, Connector secondConnector)
            : base(firstNode, firstConnector, secondNode, secondConnector)
        {
            // Check : this shouldn't happen : return correct message : "first"
            if (firstConnector != null)
            {
                m_connectionMethod = firstConnector.ConnectionMethod;
            }
            else
            {
                m_connectionMethod = new ConnectionMethod();
            }
            // Check : this shouldn't happen : return correct message : "second"
            if (secondConnector != null)
            {
                m_secondConnectionMethod = secondConnector.ConnectionMethod;
            }
            else
            {
                m_secondConnectionMethod = new ConnectionMethod();
            }
        }
        #endregion

        #region Properties
        public ConnectionMethod ConnectionMethod 
        {
            get { return m_connectionMethod; }
        }
        public ConnectionMethod SecondConnectionMethod
        {
            get { return m_secondConnectionMethod; }
        }
    
        #endregion

        protected override void AppendFirstPartDetail(StringBuilder message)
        {
            message.Append(" ");
            message.Append(m_connectionMethod.Description);
        }
        protected override void AppendSecondPartDetail(StringBuilder message)
        {
            message.Append(" ");
            message.Append(m_secondConnectionMethod.Description);
        }
    }
}
