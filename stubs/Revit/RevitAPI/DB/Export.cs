// Stand-in for the Revit API (RevitAPI.dll): DWG export and import. The stand-in writes no real DWG: an export
// writes a small text file naming the document and views under the DWG name, and an import places an import
// instance for an existing file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ExportColorMode { IndexColors = 0, TrueColor = 1, TrueColorPerView = 2 }
    public enum ACADVersion { Default = 0, R2000 = 1, R2004 = 2, R2007 = 3, R2010 = 4, R2013 = 5, R2018 = 6 }
    public enum LineScaling { ViewScale = 0, ModelSpace = 1, PaperSpace = 2 }
    public enum PropOverrideMode { ByEntity = 0, ByLayer = 1, NewLayer = 2 }
    public enum ExportUnit { Default = 0, Inch = 1, Foot = 2, Millimeter = 3, Centimeter = 4, Meter = 5 }
    public enum ImportPlacement { Origin = 0, Centered = 1, Shared = 2, Site = 3 }
    public enum ImportColorMode { Inverted = 0, Preserved = 1, BlackAndWhite = 2 }

    public partial class DWGExportOptions
    {
        public ExportColorMode Colors { get; set; }
        public ACADVersion FileVersion { get; set; }
        public LineScaling LineScaling { get; set; }
        public bool MergedViews { get; set; }
        public PropOverrideMode PropOverrides { get; set; }
        public ExportUnit TargetUnit { get; set; }
    }

    public partial class DWGImportOptions : IDisposable
    {
        public ImportPlacement Placement { get; set; }
        public ImportColorMode ColorMode { get; set; }
        public bool OrientToView { get; set; } = true;
        public bool VisibleLayersOnly { get; set; }
        public bool ThisViewOnly { get; set; }
        public void Dispose() { }
    }

    public partial class ImportInstance : Instance
    {
        public string SourcePath { get; internal set; }
    }

    public partial class Document
    {
        /// <summary>Writes folder/name.dwg; false when a view id is not a view of this document.</summary>
        public bool Export(string folder, string name, ICollection<ElementId> views, DWGExportOptions options)
        {
            // The export options are never read, so colors, file version, units and merging change
            // nothing in the written file.
            if (views == null || views.Count == 0 || views.Any(id => !(GetElement(id) is View))) return false;
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, name.EndsWith(".dwg", StringComparison.OrdinalIgnoreCase) ? name : name + ".dwg");
            File.WriteAllLines(file, new[] { "stand-in DWG export of " + Title }.Concat(views.Select(id => "view " + GetElement(id).Name)));
            return true;
        }

        public bool Import(string file, DWGImportOptions options, View pDBView, out ElementId elementId)
        {
            EnsureModifiable();
            elementId = ElementId.InvalidElementId;
            if (!File.Exists(file)) return false;
            // Of the import options only ThisViewOnly is read, and the instance is placed at the
            // origin whatever the placement or color mode asks.
            ImportInstance instance = AddElement(new ImportInstance
            {
                Name = Path.GetFileName(file), SourcePath = file, Location = new LocationPoint(XYZ.Zero),
                OwnerViewId = options != null && options.ThisViewOnly && pDBView != null ? pDBView.Id : ElementId.InvalidElementId,
            });
            elementId = instance.Id;
            return true;
        }
    }
}
