using System.Collections.Generic;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// The display functions of a view: transparency, highlight and isolate by element id, and the filters they leave.
    /// </summary>
    public interface IViewInterface
    {
        int Transparency { get; set; }
        void Load(object view);
        void RemoveAndDeleteFilter(int filterId);
        int HighlightElements(List<int> elementsToHighlight, int projectionLineWeight = 16);
        int SetTransparentElements(List<int> elementsToHighlight);
        void IsolateElements(List<int> selectedElements);
    }
}
