/*
 * Event data passing the UI application and the finished slope change to SlopeHelperEvent
 * handlers.
 */
using System;
using Autodesk.Revit.UI;
using RalneFen.SolutionBuilder.Definitions.Solution;

namespace RalneFen.Drawing.Sloping
{
    public class SlopeHelperEventArgs : EventArgs
    {
        public UIApplication uiapp;
        public SlopeChange SlopeChange;
    }
}
