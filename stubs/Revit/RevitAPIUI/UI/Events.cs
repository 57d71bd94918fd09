// Stand-in for the Revit API (RevitAPIUI.dll): the idling event. The stand-in host raises it when it is idle
// (UIApplication.RaiseIdling).
using System;

namespace Autodesk.Revit.UI.Events
{
    public partial class IdlingEventArgs : EventArgs
    {
        public void SetRaiseWithoutDelay() => RaiseWithoutDelay = true;
        public bool RaiseWithoutDelay { get; private set; }
    }
}

namespace Autodesk.Revit.UI
{
    public partial class UIApplication
    {
        public event EventHandler<Events.IdlingEventArgs> Idling;

        /// <summary>Stand-in host: one idle moment.</summary>
        public void RaiseIdling() => Idling?.Invoke(this, new Events.IdlingEventArgs());
    }
}
