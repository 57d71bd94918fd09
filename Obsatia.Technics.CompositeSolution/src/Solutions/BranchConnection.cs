/*
 * Works out two flags from a connector's connection method once, when it is built: whether the
 * branch is a drilled, taken-out or cut-out opening, and whether the method is the support method.
 * The flags are read through IsDrilled and IsSupporting.
 */
using System;

using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution.Solutions
{
    /// <summary>
    /// Immutable class which holds the connection information of the branch-connector
    /// </summary>
    public class BranchConnection
    {
        /// <summary>
        /// Initializes the connection.
        /// </summary>
        /// <param name="connector"></param>
        public BranchConnection(Connector connector)
        {
            m_connector = connector;
            m_connectionMethod = connector.ConnectionMethod;
            // A connector with no connection method is neither drilled nor supporting.
            if (m_connectionMethod == null)
            {
                m_drilled = false;
                m_supporting = false;
            }
            else
            {
                m_drilled = m_connectionMethod.Drilled || m_connectionMethod.TakenOut || m_connectionMethod.CutOut;
                // The support method is matched by code without regard to case, because both codes
                // are lowered before they are compared.
                m_supporting = m_connectionMethod.Code.ToLower().Equals(ConnectionMethod.Support.Code.ToLower());
            }
        }

        public bool IsDrilled
        {
            get
            {
                return m_drilled;
            }
        }

        public bool IsSupporting
        {
            get
            {
                return m_supporting;
            }
        }

        private Connector m_connector;
        private ConnectionMethod m_connectionMethod;
        private bool m_drilled;
        private bool m_supporting;
    }
}
