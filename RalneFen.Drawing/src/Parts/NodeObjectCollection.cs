using System.Collections.ObjectModel;
using Autodesk.Revit.DB;
using RalneFen.SolutionBuilder.Definitions.Solution;

namespace RalneFen.Drawing
{
    /// <summary>
    /// The node map of a solution: which node stands for which model element.
    /// </summary>
    public class NodeObjectCollection : Collection<NodeObject>
    {
        /// <summary>
        /// The node of the element, null when the element has none.
        /// </summary>
        public ElementNode FindElementNode(ElementId elementId)
        {
            foreach (NodeObject nodeObject in this)
            {
                if (nodeObject.Object != null && nodeObject.Object.ElementId == elementId)
                {
                    return nodeObject.Node;
                }
            }

            return null;
        }
    }
}
