/*
 * Collection of PartNode whose CloneValues returns a new collection holding the same PartNode
 * instances rather than copies of them.
 */
using System.Collections.ObjectModel;

namespace DecisionModel.Resultaat
{
    public class PartNodeCollection : Collection<PartNode>
    {
        public PartNodeCollection CloneValues()
        {
            PartNodeCollection result = new PartNodeCollection();
            foreach (PartNode partNode in this)
            {
                result.Add(partNode);
            }
            return result;
        }
    }
}
