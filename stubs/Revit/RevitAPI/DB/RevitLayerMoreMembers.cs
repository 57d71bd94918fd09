// Stand-in for the Revit API (RevitAPI.dll): further members the revit layer calls (sketch planes on faces,
// text notes without width, fabrication parts, lookup-table export, placement by direction), from the callers.
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
    public partial class SketchPlane
    {
        /// <summary>A sketch plane on the referenced planar face, when the element's geometry has it; else on its work plane.</summary>
        public static SketchPlane Create(Document document, Reference planarFaceReference)
        {
            Element element = document.GetElement(planarFaceReference) ?? throw new Autodesk.Revit.Exceptions.ArgumentException("The reference is not in the document.");
            Plane plane = element is ReferencePlane rp ? rp.GetPlane() : Plane.CreateByNormalAndOrigin(XYZ.BasisZ, XYZ.Zero);
            return Create(document, plane);
        }
    }

    public partial class TextNote
    {
        /// <summary>A text note that is as wide as its text.</summary>
        public static TextNote Create(Document document, ElementId viewId, XYZ position, string text, TextNoteOptions options) =>
            Create(document, viewId, position, 0, text, options);
    }

    public partial class Point
    {
        public Reference Reference { get; internal set; }
    }

    public partial class FabricationPart
    {
        public FabricationPart() { ConnectorManager = new ConnectorManager(this); }
        public ConnectorManager ConnectorManager { get; }
        public double Weight { get; set; }
        public double SheetMetalArea { get; set; }
        public Transform GetTransform() => (Location as LocationPoint) is LocationPoint lp ? Transform.CreateTranslation(lp.Point) : Transform.Identity;
    }

    public partial class FamilySizeTableManager
    {
        /// <summary>Writes the named table as CSV; false when the family has no such table.</summary>
        public bool ExportSizeTable(string tableName, string filePath)
        {
            if (!m_tables.TryGetValue(tableName, out string[] lines)) return false;
            File.WriteAllLines(filePath, lines);
            return true;
        }
    }

    public static partial class ParameterFilterRuleFactory
    {
        public static FilterRule CreateEqualsRule(ElementId parameter, ElementId value) =>
            new FilterElementIdRule(new ParameterValueProvider(parameter), new FilterNumericEquals(), value);
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class ItemFactoryBase
    {
        /// <summary>An instance at the location facing the reference direction, on the host when one is given.</summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, XYZ referenceDirection, Element host, StructuralType structuralType)
        {
            FamilyInstance instance = NewFamilyInstance(location, symbol, host, structuralType);
            instance.HandOrientation = referenceDirection.Normalize();
            return instance;
        }
    }
}
