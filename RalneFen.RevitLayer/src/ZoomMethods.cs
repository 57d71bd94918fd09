using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RalneFen.RevitLayer
{
    public class ZoomMethods
    {
        private UIView m_uiView;

        public ZoomMethods(UIView uiView)
        {
            m_uiView = uiView;
        }

        public void ZoomToFit()
        {
            m_uiView.ZoomToFit();
        }
        /// <summary>
        /// A factor above 1 zooms in; a factor below 1 zooms out.
        /// </summary>
        public void Zoom(double factor)
        {
            // Set a zoom around the center of the UIView
            m_uiView.Zoom(factor);
        }
    }
}
