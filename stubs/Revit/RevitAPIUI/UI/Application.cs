// Stand-in for the Revit API (RevitAPIUI.dll): the UI application objects the add-in receives from the host,
// written from the calls the parts make. The host gives them their documents and main-window handle.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public enum Result
    {
        Failed = -1,
        Succeeded = 0,
        Cancelled = 1,
    }

    public partial class UIApplication : IDisposable
    {
        public UIApplication(Application application) { Application = application; }

        public Application Application { get; }
        private UIDocument m_activeUIDocument;
        /// <summary>The document active in the UI; it belongs to this application.</summary>
        public UIDocument ActiveUIDocument { get => m_activeUIDocument; set { m_activeUIDocument = value; if (value != null) value.Application = this; } }

        /// <summary>The handle the host was started with; IntPtr.Zero when it has no window.</summary>
        public IntPtr MainWindowHandle { get; set; } = IntPtr.Zero;

        public void Dispose() { }
    }

    public partial class UIDocument : IDisposable
    {
        public UIDocument(Document document) { Document = document; }
        public Document Document { get; }
        public View ActiveView { get => Document.ActiveView; set => Document.ActiveView = value; }
        public void Dispose() { }
    }

    public partial class UIControlledApplication
    {
        public UIControlledApplication(ControlledApplication controlledApplication) { ControlledApplication = controlledApplication; }

        public ControlledApplication ControlledApplication { get; }
        public IntPtr MainWindowHandle { get; set; } = IntPtr.Zero;
    }
}

namespace Autodesk.Revit.UI
{
    /// <summary>A view open in the UI, with its zoom rectangle.</summary>
    public partial class UIView : IDisposable
    {
        public UIView(Autodesk.Revit.DB.ElementId viewId) { ViewId = viewId; }
        public Autodesk.Revit.DB.ElementId ViewId { get; }
        public Autodesk.Revit.DB.XYZ[] ZoomCorners { get; private set; } = { Autodesk.Revit.DB.XYZ.Zero, Autodesk.Revit.DB.XYZ.Zero };

        public IList<Autodesk.Revit.DB.XYZ> GetZoomCorners() => ZoomCorners;
        public void ZoomAndCenterRectangle(Autodesk.Revit.DB.XYZ viewCorner1, Autodesk.Revit.DB.XYZ viewCorner2) => ZoomCorners = new[] { viewCorner1, viewCorner2 };
        public void Zoom(double zoomFactor)
        {
            Autodesk.Revit.DB.XYZ centre = (ZoomCorners[0] + ZoomCorners[1]) / 2;
            ZoomCorners = new[] { centre + (ZoomCorners[0] - centre) / zoomFactor, centre + (ZoomCorners[1] - centre) / zoomFactor };
        }
        public void ZoomToFit() { }
        public void Dispose() { }
    }

    public partial class UIDocument
    {
        private readonly List<UIView> m_openViews = new List<UIView>();

        /// <summary>The views open in the UI: the active view and any the host opened.</summary>
        public IList<UIView> GetOpenUIViews()
        {
            if (ActiveView != null && !m_openViews.Exists(v => v.ViewId == ActiveView.Id)) m_openViews.Add(new UIView(ActiveView.Id));
            return m_openViews.ToList();
        }
    }
}

namespace Autodesk.Revit.UI
{
    /// <summary>Decides whether a command's button is enabled for the application and the selected categories.</summary>
    public partial interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, Autodesk.Revit.DB.CategorySet selectedCategories);
    }
}
