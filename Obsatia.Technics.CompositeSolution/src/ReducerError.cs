/*
 * Carries an error about the connection between two part nodes and their connectors, with its own
 * message added. The message is kept as given, and ToString puts it first, then a space, then the
 * base class's text.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

using DecisionModel.Resultaat;

using Point = Obsatia.Technics.Geometry.Point;


namespace Obsatia.Technics.CompositeSolution {
	public class ReducerError: NextConnectionError {
		
		private string m_message;
		
		public ReducerError(string message,
				    PartNode firstNode, Connector firstConnector,
				    PartNode secondNode, Connector secondConnector)
		: base(firstNode, firstConnector, secondNode, secondConnector) {
			m_message = message;
		}
		
		public override string ToString() {
			System.Text.StringBuilder s = new System.Text.StringBuilder();
			s.Append(m_message);
			s.Append(" ");
			s.Append(base.ToString());
			return s.ToString();
		}
   	
	}
	
} // Obsatia.Technics.CompositeSolution
