/*
 * Event arguments carrying an integer Count and a SolutionPersisterProgress value, both public
 * fields set by whoever raises the event.
 */
using System;

using Autodesk.Revit.DB;

using RalneFen.RevitLayer;
using RalneFen.Revit20xx;
using RalneFen.Drawing.Parts;
using RalneFen.SolutionBuilder.Definitions.Solution;
using RalneFen.SolutionBuilder.Definitions.Equipment;

namespace RalneFen.Drawing.Parts
{
    public class SolutionPersisterEventArgs : EventArgs
    {
        public int Count;
        public SolutionPersisterProgress Progress;
    }
}
