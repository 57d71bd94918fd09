/*
 * Records where a composition problem occurred: an optional 3D position and an optional part node,
 * which ToString turns into short text. CompositionErrorCollection is a plain list of them, such
 * as the one DecisionCorrection passes to its Decider.
 */
using System.Text;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog;
using DecisionModel;
using System.Collections.ObjectModel;
using Obsatia.Technics.CompositeSolution.Decision;
using Obsatia.Technics.CompositeSolution.Solutions;
using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution
{
    public class CompositionError
    {
        private Point m_position;
        private PartNode m_node;

        public Point Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public PartNode Node 
        {
            get { return m_node; }
            set { m_node = value; } 
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Format F0 rounds each coordinate to a whole number, so (12.6, 0, -3.2) gives "x =
            // 13;y = 0;z = -3;" with no spaces between fields.
            if (m_position != null)
            {
                sb.Append("x = ");  
                sb.Append(m_position.X.ToString("F0"));
                sb.Append(";");
                sb.Append("y = ");  
                sb.Append(m_position.Y.ToString("F0"));
                sb.Append(";");
                sb.Append("z = ");  
                sb.Append(m_position.Z.ToString("F0"));
                sb.Append(";");
            }
            // Both parts are optional. With neither set the result is empty, and with both the
            // part text follows the coordinates directly.
            if (m_node != null && m_node.Part != null)
            {
                sb.Append(m_node.Part.ToString());
            }
            return sb.ToString();
        }
    }

    public class CompositionErrorCollection : Collection<CompositionError>
    {
    }
}
