/*
 * Builds an ordered list of candidate connection methods for a material and dimension whose
 * catalog contra-method matches ContraMethod. BepaalDFLTAANSL3 clears the list, then does one of
 * two things. It takes TestConnectionMethod alone, or it asks a ContraMethodController for
 * candidates, puts the preferred candidate (or else the first) at the front and follows it with
 * the other candidates. ShowErrorDfltAansl reports through ErrorAsker when no method could be
 * chosen.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

using DecisionModel.ErrorEvent;

namespace DecisionModel
{
	public class ContraMethodAdapter
	{
		public Material Material;
		public ShapeDimension Dimension;
		public ConnectionMethod ContraMethod = null;
		public ConnectionMethod PreferredConnectionmethod = null;
        public ErrorAsker ErrorAsker = null;
        private ContraMethodController ContraMethodController = new ContraMethodController();

        private ConnectionMethod ConnectionMethod; // Te selecteren aansluitmethode
        private ConnectionMethodCollection ConnectionMethods;
        private ConnectionMethodCollection m_mainConnectionMethods = new ConnectionMethodCollection();
        public ConnectionMethodCollection MainConnectionMethods
        {
            get { return m_mainConnectionMethods; }
        }

        public ConnectionMethod TestConnectionMethod;

        public void Reset()
        {
            m_mainConnectionMethods.Clear();
        }

        public int Count
        {
            get { return m_mainConnectionMethods.Count; }
        }

		public bool BepaalDFLTAANSL3()
		{
            m_mainConnectionMethods.Clear();

            if (TestConnectionMethod != null)
            {
                ConnectionMethod = TestConnectionMethod;
                m_mainConnectionMethods.Add(ConnectionMethod);
                return true;
            }
            
            GetFromContraMethod();

            // Bepaal fails only when the controller returned no candidates, and the main list then
            // stays empty.
            if (!Bepaal())
			{
				return false;
			}

            m_mainConnectionMethods.Add(ConnectionMethod);
            // Candidates with the chosen code are skipped. For example, candidates A, B, C with B
            // preferred give B, A, C.
            foreach (ConnectionMethod connMethod in ConnectionMethods)
            {
                if (connMethod.Code != ConnectionMethod.Code)
                { 
                    m_mainConnectionMethods.Add(connMethod);
                }
            }
			return true;
		}

		void GetFromContraMethod()
		{
            ContraMethodController.Material = Material;
            ContraMethodController.Dimension = Dimension;
            ContraMethodController.ContraMethod = ContraMethod;

            ConnectionMethods = ContraMethodController.GetConnnectionMethods();
		}

		bool Bepaal()
		{
			if (ConnectionMethods.Count == 0)
			{
				return false;
			}

			// Defaults to the first candidate. The loop replaces it with the first candidate whose
			// code equals PreferredConnectionmethod's code, so a missing or unmatched preference
			// keeps the first.
			ConnectionMethod = ConnectionMethods[0];

			foreach (ConnectionMethod connectionMethod in ConnectionMethods)
			{
				if (PreferredConnectionmethod != null && connectionMethod.Code == PreferredConnectionmethod.Code)
				{
					ConnectionMethod = connectionMethod;
					return true;
				}
			}
			return true;
		}

		public void ShowErrorDfltAansl()
		{
            // Falls back to the Unknown resource text when no contra-method is set.
            string contraMethodName_ = Resources.Unknown;
            if (ContraMethod != null)
                    contraMethodName_ = ContraMethod.Description;
			string s = string.Format(Resources.NoCouplingForConnectionMethod, contraMethodName_);
            // ErrorAsker starts as null and must be assigned before this is called.
            ErrorAsker.ShowMessage(s);
		}
	}
}
