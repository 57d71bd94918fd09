// Stand-in for the Revit API (RevitAPI.dll): members the revit layer's editing, dimensioning, export, grouping,
// nesting and routing helpers call, written from those callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
    /// <summary>An element's parameters by name.</summary>
    public partial class ParameterMap : IEnumerable
    {
        private readonly List<Parameter> m_items;
        internal ParameterMap(IEnumerable<Parameter> items) { m_items = items.ToList(); }
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public bool Contains(string name) => m_items.Any(p => p.Definition.Name == name);
        public Parameter get_Item(string name) => m_items.FirstOrDefault(p => p.Definition.Name == name);
        [IndexerName("Items")]
        public Parameter this[string name] => get_Item(name);
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    public partial class Element
    {
        public ParameterMap ParametersMap => new ParameterMap(m_parameters);

        /// <summary>Hidden in the view when the view hides the element.</summary>
        public bool IsHidden(View view) => view != null && view.IsElementHidden(Id);
    }

    public enum ElementReferenceType
    {
        REFERENCE_TYPE_NONE = 0,
        REFERENCE_TYPE_LINEAR = 1,
        REFERENCE_TYPE_SURFACE = 2,
        REFERENCE_TYPE_FOREIGN = 3,
        REFERENCE_TYPE_INSTANCE = 4,
        REFERENCE_TYPE_CUT_EDGE = 5,
        REFERENCE_TYPE_MESH = 6,
    }

    public partial class Reference
    {
        public ElementReferenceType ElementReferenceType { get; internal set; } = ElementReferenceType.REFERENCE_TYPE_NONE;
    }

    public partial class ReferenceArray : IEnumerable
    {
        private readonly List<Reference> m_items = new List<Reference>();
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public void Append(Reference reference) => m_items.Add(reference);
        public Reference get_Item(int index) => m_items[index];
        public void Clear() => m_items.Clear();
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    /// <summary>A dimension along a line between references.</summary>
    public partial class Dimension : Element
    {
        public Curve Curve { get; internal set; }
        public ReferenceArray References { get; internal set; }
        public DimensionType DimensionType => Document?.GetElement(TypeId) as DimensionType;
    }

    public partial class ModelCurve
    {
        public SketchPlane SketchPlane { get; internal set; }
    }

    public partial class DetailCurve
    {
        /// <summary>
        /// Every graphics style in the document is returned here, whereas Revit returns only the
        /// line styles that can be applied to this curve.
        /// </summary>
        public ICollection<ElementId> GetLineStyleIds() =>
            new FilteredElementCollector(Document).OfClass(typeof(GraphicsStyle)).ToElementIds();
    }

    public partial class GraphicsStyle : Element
    {
    }

    public partial class FreeFormElement : Element
    {
        public static FreeFormElement Create(Document document, Solid solid)
        {
            document.EnsureModifiable();
            if (!document.IsFamilyDocument) throw new Autodesk.Revit.Exceptions.InvalidOperationException("Free-form elements are made in family documents.");
            return document.AddElement(new FreeFormElement { Solid = solid });
        }

        public Solid Solid { get; private set; }
    }

    /// <summary>An element that only carries extensible storage.</summary>
    public partial class DataStorage : Element
    {
        public static DataStorage Create(Document document)
        {
            document.EnsureModifiable();
            return document.AddElement(new DataStorage());
        }
    }

    public partial class ExtensibleStorageFilter : ElementFilter
    {
        private readonly Guid m_schemaGuid;
        public ExtensibleStorageFilter(Guid schemaGuid) : base(false) { m_schemaGuid = schemaGuid; }
        internal override bool Matches(Element element) => element.GetEntitySchemaGuids().Contains(m_schemaGuid);
    }

    /// <summary>Elements whose box meets the given element's box.</summary>
    public partial class ElementIntersectsElementFilter : ElementFilter
    {
        private readonly Element m_element;
        public ElementIntersectsElementFilter(Element element) : this(element, false) { }
        public ElementIntersectsElementFilter(Element element, bool inverted) : base(inverted) { m_element = element; }
        /// <summary>
        /// Only bounding boxes are compared here, and the element given to the constructor is left
        /// out; Revit tests whether the elements' solid geometry actually intersects.
        /// </summary>
        internal override bool Matches(Element element)
        {
            BoundingBoxXYZ a = m_element.BoundingBox, b = element.BoundingBox;
            if (a == null || b == null || element.Id == m_element.Id) return false;
            return new BoundingBoxIntersectsFilter(new Outline(a.Min, a.Max)).PassesFilter(element);
        }
    }

    public partial class OverrideGraphicSettings
    {
        public int ProjectionLineWeight { get; private set; } = -1;
        public OverrideGraphicSettings SetProjectionLineWeight(int lineWeight)
        {
            if (lineWeight < 1 || lineWeight > 16) throw new Autodesk.Revit.Exceptions.ArgumentException("A line weight is from 1 to 16.");
            ProjectionLineWeight = lineWeight;
            return this;
        }
    }

    public enum FillPatternTarget
    {
        Drafting = 0,
        Model = 1,
    }

    public partial class FillPatternElement
    {
        public FillPatternTarget Target { get; set; }

        public static FillPatternElement GetFillPatternElementByName(Document document, FillPatternTarget target, string name) =>
            new FilteredElementCollector(document).OfClass(typeof(FillPatternElement)).Cast<FillPatternElement>().FirstOrDefault(f => f.Target == target && f.Name == name);
    }

    public partial class CopyPasteOptions : IDisposable
    {
        public void Dispose() { }
    }

    public static partial class ElementTransformUtils
    {
        public static void MoveElements(Document document, ICollection<ElementId> elementsToMove, XYZ translation)
        {
            foreach (ElementId id in elementsToMove) MoveElement(document, id, translation);
        }

        public static void RotateElements(Document document, ICollection<ElementId> elementsToRotate, Line axis, double angle)
        {
            foreach (ElementId id in elementsToRotate) RotateElement(document, id, axis, angle);
        }

        /// <summary>Mirror copies of the elements (or the elements themselves when the source is not kept).</summary>
        public static IList<ElementId> MirrorElements(Document document, ICollection<ElementId> elementsToMirror, Plane plane, bool mirrorCopies)
        {
            document.EnsureModifiable();
            Transform reflect = Transform.CreateReflection(plane);
            var result = new List<ElementId>();
            foreach (ElementId id in elementsToMirror)
            {
                Element source = document.GetElement(id);
                Element target = mirrorCopies ? document.AddElement(source.MemberwiseCloneElement()) : source;
                target.Location = Transformed(source.Location, reflect);
                target.CarryConnectors(reflect);
                if (target is FamilyInstance fi) fi.Mirrored = !fi.Mirrored;
                result.Add(target.Id);
            }
            return result;
        }

        /// <summary>Copies of the elements into the target document, moved by the transform; a group's copy has copies of its members.</summary>
        public static ICollection<ElementId> CopyElements(Document sourceDocument, ICollection<ElementId> elementsToCopy, Document destinationDocument, Transform transform, CopyPasteOptions options)
        {
            destinationDocument.EnsureModifiable();
            var result = new List<ElementId>();
            foreach (ElementId id in elementsToCopy)
            {
                Element source = sourceDocument.GetElement(id);
                if (source == null) continue;
                Element copy = source.MemberwiseCloneElement();
                copy.Location = Transformed(source.Location, transform ?? Transform.Identity);
                copy.CarryConnectors(transform ?? Transform.Identity);
                result.Add(destinationDocument.AddElement(copy).Id);
                if (source is Group group) ((Group)copy).CopyMembersOf(group, transform);
            }
            return result;
        }

        private static Location Transformed(Location location, Transform transform)
        {
            switch (location)
            {
                case LocationPoint p: return new LocationPoint(transform.OfPoint(p.Point)) { Rotation = p.Rotation };
                case LocationCurve c: return new LocationCurve(c.Curve.CreateTransformed(transform));
                default: return location;
            }
        }
    }

    public partial class Group
    {
        public GroupType GroupType => Document?.GetElement(TypeId) as GroupType;

        /// <summary>Fills this copy of the source group with copies of its members, moved by the transform; in another document it gets a copy of the type.</summary>
        internal void CopyMembersOf(Group source, Transform transform)
        {
            m_memberIds = new List<ElementId>();
            foreach (ElementId id in ElementTransformUtils.CopyElements(source.Document, source.GetMemberIds(), Document, transform, null)) AddMember(Document.GetElement(id));
            if (source.Document != Document) TypeId = ElementTransformUtils.CopyElements(source.Document, new List<ElementId> { source.TypeId }, Document, null, null).Single();
        }

        /// <summary>The members' extents.</summary>
        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            var points = GetMemberIds().Select(Document.GetElement).Where(e => e != null).SelectMany(e =>
                e.get_BoundingBox(view) is BoundingBoxXYZ box ? new[] { box.Min, box.Max }
                : e.Location is LocationPoint p ? new[] { p.Point }
                : e.Location is LocationCurve c ? new[] { c.Curve.GetEndPoint(0), c.Curve.GetEndPoint(1) } : new XYZ[0]).ToList();
            if (points.Count == 0) return null;
            return new BoundingBoxXYZ { Min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)), Max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)) };
        }
    }

    public partial class FamilyInstance
    {
        /// <summary>The room or space whose box holds the instance's point.</summary>
        public Room Room => Containing<Room>();
        public Space Space => Containing<Space>();

        private T Containing<T>() where T : SpatialElement
        {
            if (!(Location is LocationPoint lp) || Document == null) return null;
            // A room or space matches here when its bounding box holds the instance's point,
            // whereas Revit tests the point against the room or space's actual volume.
            return new FilteredElementCollector(Document).OfClass(typeof(T)).Cast<T>()
                .FirstOrDefault(s => s.BoundingBox != null && new BoundingBoxIsInsideFilter(new Outline(s.BoundingBox.Min, s.BoundingBox.Max)).PassesFilter(new Element { BoundingBox = new BoundingBoxXYZ { Min = lp.Point, Max = lp.Point } }));
        }
    }

    public partial class AssemblyInstance
    {
        public static AssemblyInstance Create(Document document, ICollection<ElementId> assemblyMemberIds, ElementId namingCategoryId)
        {
            document.EnsureModifiable();
            if (assemblyMemberIds == null || assemblyMemberIds.Count == 0) throw new Autodesk.Revit.Exceptions.ArgumentException("An assembly needs members.");
            AssemblyInstance assembly = new AssemblyInstance { Category = Category.GetCategory(document, namingCategoryId) };
            assembly.SetMemberIds(assemblyMemberIds);
            document.AddElement(assembly);
            assembly.Name = "Assembly " + assembly.Id;
            return assembly;
        }
    }

    public partial class Wall
    {
        public static Wall Create(Document document, Curve curve, ElementId levelId, bool structural)
        {
            document.EnsureModifiable();
            // The structural flag is ignored and the wall is not marked structural, unlike Revit,
            // which creates a structural wall when the flag is true.
            Wall wall = new Wall { Location = new LocationCurve(curve), LevelId = levelId, Name = "Wall" };
            return document.AddElement(wall);
        }
    }

    public enum ProductType
    {
        Unknown = 0,
        Revit = 1,
        MEP = 2,
        Architecture = 3,
        Structure = 4,
        LT = 5,
    }

    public enum ACAObjectPreference
    {
        Object = 0,
        Geometry = 1,
    }

    public partial class DWGExportOptions
    {
        public ACAObjectPreference ACAPreference { get; set; }
    }

    public enum ExportRange { CurrentView = 0, VisibleRegionOfCurrentView = 1, SetOfViews = 2 }
    public enum ImageFileType { BMP = 0, JPEGLossless = 1, JPEGMedium = 2, JPEGSmallest = 3, PNG = 4, TARGA = 5, TIFF = 6 }
    public enum ImageResolution { DPI_72 = 0, DPI_150 = 1, DPI_300 = 2, DPI_600 = 3 }
    public enum ZoomFitType { FitToPage = 0, Zoom = 1 }

    public partial class ImageExportOptions : IDisposable
    {
        public string FilePath { get; set; }
        public ExportRange ExportRange { get; set; }
        public ImageFileType HLRandWFViewsFileType { get; set; }
        public ImageFileType ShadowViewsFileType { get; set; }
        public ImageResolution ImageResolution { get; set; }
        public ZoomFitType ZoomType { get; set; }
        public int PixelSize { get; set; } = 512;
        public void Dispose() { }
    }

    public partial class Document
    {
        /// <summary>The stand-in renders nothing: it writes a blank image of PixelSize square at FilePath.</summary>
        public void ExportImage(ImageExportOptions options)
        {
            // Only PNG keeps its own format; any other file type is saved as BMP. The export
            // range, resolution, zoom and shadow-view file type are ignored, whereas Revit honours
            // each of them.
            string path = Path.ChangeExtension(options.FilePath, options.HLRandWFViewsFileType == ImageFileType.PNG ? ".png" : ".bmp");
            using (var bitmap = new System.Drawing.Bitmap(options.PixelSize, options.PixelSize))
                bitmap.Save(path, options.HLRandWFViewsFileType == ImageFileType.PNG ? System.Drawing.Imaging.ImageFormat.Png : System.Drawing.Imaging.ImageFormat.Bmp);
        }
    }

    public enum RoutingPreferenceErrorLevel
    {
        None = 0,
        OnlyCriticalErrors = 1,
        AllErrors = 2,
    }

    public partial class RoutingCondition : IDisposable
    {
        public RoutingCondition(double primarySize) { PrimarySize = primarySize; }
        public double PrimarySize { get; set; }
        public void Dispose() { }
    }

    public partial class RoutingConditions : IDisposable
    {
        private readonly List<RoutingCondition> m_conditions = new List<RoutingCondition>();
        public RoutingConditions(RoutingPreferenceErrorLevel errorLevel) { ErrorLevel = errorLevel; }
        public RoutingPreferenceErrorLevel ErrorLevel { get; }
        public void AppendCondition(RoutingCondition condition) => m_conditions.Add(condition);
        internal IList<RoutingCondition> Conditions => m_conditions;
        public void Dispose() { }
    }

    public partial class RoutingPreferenceManager
    {
        /// <summary>The part of the first rule of the group whose size criteria hold for the conditions' sizes.</summary>
        public ElementId GetMEPPartId(RoutingPreferenceRuleGroupType groupType, RoutingConditions conditions)
        {
            foreach (RoutingPreferenceRule rule in Group(groupType))
            {
                bool fits = conditions.Conditions.All(c => Enumerable.Range(0, rule.NumberOfCriteria).Select(rule.GetCriterion).OfType<PrimarySizeCriterion>()
                    .All(p => c.PrimarySize >= p.MinimumSize && c.PrimarySize <= p.MaximumSize));
                if (fits) return rule.MEPPartId;
            }
            return ElementId.InvalidElementId;
        }
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public partial class PipeSegment
    {
        public ElementId MaterialId { get; private set; } = ElementId.InvalidElementId;
        public ElementId ScheduleTypeId { get; private set; } = ElementId.InvalidElementId;
        public string Description { get; set; } = string.Empty;

        public static PipeSegment Create(Document document, ElementId materialId, ElementId scheduleId, ICollection<MEPSize> sizeSet)
        {
            document.EnsureModifiable();
            Element material = document.GetElement(materialId) ?? throw new Autodesk.Revit.Exceptions.ArgumentException("No material " + materialId);
            Element schedule = document.GetElement(scheduleId) ?? throw new Autodesk.Revit.Exceptions.ArgumentException("No schedule type " + scheduleId);
            PipeSegment segment = new PipeSegment { MaterialId = materialId, ScheduleTypeId = scheduleId, Name = material.Name + " - " + schedule.Name };
            foreach (MEPSize size in sizeSet) segment.AddSize(size);
            return document.AddElement(segment);
        }
    }

    public partial class Pipe
    {
        public ElementId SegmentId { get; set; } = ElementId.InvalidElementId;
        public PipeSegment PipeSegment => Document?.GetElement(SegmentId) as PipeSegment;
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public partial class Zone
    {
        private readonly List<Space> m_spaces = new List<Space>();
        public SpaceSet Spaces => new SpaceSet(m_spaces);
        public bool AddSpaces(SpaceSet spaces) { foreach (Space s in spaces) if (!m_spaces.Contains(s)) m_spaces.Add(s); return true; }
    }

    public partial class SpaceSet : IEnumerable
    {
        private readonly List<Space> m_items;
        public SpaceSet() { m_items = new List<Space>(); }
        internal SpaceSet(IEnumerable<Space> items) { m_items = items.ToList(); }
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public bool Insert(Space space) { if (m_items.Contains(space)) return false; m_items.Add(space); return true; }
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }
}

namespace Autodesk.Revit.DB.Electrical
{
    public partial class CableTrayType
    {
        public bool IsWithFitting { get; set; } = true;
        public CableTrayShape ShapeType { get; set; }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        /// <summary>
        /// This property defaults to MEP and can be set, unlike Revit, where it is read-only and
        /// reports the product actually running.
        /// </summary>
        public Autodesk.Revit.DB.ProductType Product { get; set; } = Autodesk.Revit.DB.ProductType.MEP;
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class ItemFactoryBase
    {
        /// <summary>
        /// The structural type is ignored by every overload here, whereas Revit uses it to decide
        /// whether the new instance is structural.
        /// </summary>
        public FamilyInstance NewFamilyInstance(Curve curve, FamilySymbol symbol, Level level, StructuralType structuralType)
        {
            FamilyInstance instance = Place(symbol, curve.GetEndPoint(0), null, level);
            instance.Location = new LocationCurve(curve);
            return instance;
        }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, Level level, StructuralType structuralType)
        {
            FamilyInstance instance = Place(symbol, location, host, level);
            return instance;
        }

        public FamilyInstance NewFamilyInstance(XYZ origin, FamilySymbol symbol, View specView)
        {
            FamilyInstance instance = Place(symbol, origin, null, null);
            instance.OwnerViewId = specView.Id;
            return instance;
        }

        public FamilyInstance NewFamilyInstance(Line line, FamilySymbol symbol, View specView)
        {
            FamilyInstance instance = NewFamilyInstance(line, symbol, (Level)null, StructuralType.NonStructural);
            instance.OwnerViewId = specView.Id;
            return instance;
        }

        public ModelCurve NewModelCurve(Curve geometryCurve, SketchPlane sketchPlane)
        {
            Document.EnsureModifiable();
            ModelCurve curve = new ModelCurve { GeometryCurve = geometryCurve, SketchPlane = sketchPlane, Location = new LocationCurve(geometryCurve) };
            Document.AddElement(curve);
            geometryCurve.Reference = new Reference(curve);
            return curve;
        }

        public ReferencePlane NewReferencePlane(XYZ bubbleEnd, XYZ freeEnd, XYZ cutVec, View pView)
        {
            Document.EnsureModifiable();
            return Document.AddElement(new ReferencePlane { BubbleEnd = bubbleEnd, FreeEnd = freeEnd, Normal = (freeEnd - bubbleEnd).CrossProduct(cutVec).Normalize() });
        }

        public Dimension NewDimension(View view, Line line, ReferenceArray references) => NewDimension(view, line, references, null);

        public Dimension NewDimension(View view, Line line, ReferenceArray references, DimensionType dimensionType)
        {
            Document.EnsureModifiable();
            if (references == null || references.Size < 2) throw new Autodesk.Revit.Exceptions.ArgumentException("A dimension needs two references or more.");
            return Document.AddElement(new Dimension { Curve = line, References = references, OwnerViewId = view.Id, TypeId = dimensionType?.Id ?? ElementId.InvalidElementId });
        }
    }
}

namespace Autodesk.Revit.DB
{
    public partial class SketchPlane
    {
        /// <summary>A sketch plane on the reference plane (or other planar element) with the id.</summary>
        public static SketchPlane Create(Document document, ElementId planeId)
        {
            Element element = document.GetElement(planeId) ?? throw new Autodesk.Revit.Exceptions.ArgumentException("No element " + planeId);
            Plane plane = element is ReferencePlane rp ? rp.GetPlane() : element is SketchPlane sp ? sp.GetPlane() : throw new Autodesk.Revit.Exceptions.ArgumentException("The element is not planar.");
            return Create(document, plane);
        }
    }
}

namespace Autodesk.Revit.DB
{
    public partial class DimensionSegment : APIObject
    {
        internal DimensionSegment(XYZ origin, double value) { Origin = origin; Value = value; }
        public XYZ Origin { get; }
        public double? Value { get; }
    }

    public partial class DimensionSegmentArray : IEnumerable
    {
        private readonly List<DimensionSegment> m_items;
        internal DimensionSegmentArray(IEnumerable<DimensionSegment> items) { m_items = items.ToList(); }
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public DimensionSegment get_Item(int index) => m_items[index];
        [IndexerName("Items")]
        public DimensionSegment this[int index] => get_Item(index);
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    public partial class Dimension
    {
        /// <summary>The references' points projected on the dimension line, in order along it.</summary>
        private IList<double> Stations()
        {
            var line = Curve as Line;
            var stations = new List<double>();
            foreach (Reference r in References)
            {
                XYZ p = r.GlobalPoint ?? (Document.GetElement(r.ElementId)?.Location as LocationPoint)?.Point
                    ?? ((Document.GetElement(r.ElementId)?.Location as LocationCurve)?.Curve.GetEndPoint(0));
                if (p != null && line != null) stations.Add((p - line.Origin).DotProduct(line.Direction));
            }
            stations.Sort();
            return stations;
        }

        /// <summary>One segment per gap between neighbouring references (none for a dimension of two).</summary>
        public DimensionSegmentArray Segments
        {
            get
            {
                var s = Stations();
                if (s.Count < 3) return new DimensionSegmentArray(Enumerable.Empty<DimensionSegment>());
                var line = (Line)Curve;
                return new DimensionSegmentArray(Enumerable.Range(1, s.Count - 1)
                    .Select(i => new DimensionSegment(line.Origin + line.Direction * ((s[i - 1] + s[i]) / 2), s[i] - s[i - 1])));
            }
        }

        public XYZ Origin
        {
            get
            {
                var s = Stations();
                var line = (Line)Curve;
                return s.Count == 0 ? line.Origin : line.Origin + line.Direction * ((s[0] + s[s.Count - 1]) / 2);
            }
        }

        public XYZ LeaderEndPosition { get => m_leaderEnd ?? Origin; set => m_leaderEnd = value; }
        private XYZ m_leaderEnd;
        public double? Value { get { var s = Stations(); return s.Count < 2 ? (double?)null : s[s.Count - 1] - s[0]; } }
    }

    public partial class ViewDisplayModel : IDisposable
    {
        public int Transparency { get; set; }
        public void Dispose() { }
    }

    public partial class View
    {
        private ViewDisplayModel m_displayModel = new ViewDisplayModel();
        public ViewDisplayModel GetViewDisplayModel() => new ViewDisplayModel { Transparency = m_displayModel.Transparency };
        public void SetViewDisplayModel(ViewDisplayModel model) => m_displayModel = new ViewDisplayModel { Transparency = model.Transparency };
    }
}

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        /// <summary>Stand-in host: the phase the element was created in; InvalidElementId when the element has no phases.</summary>
        public ElementId CreatedPhaseId { get; set; } = ElementId.InvalidElementId;
        public bool HasPhases() => CreatedPhaseId != ElementId.InvalidElementId;
        public bool IsPhaseCreatedValid(ElementId createdPhaseId) => Document?.GetElement(createdPhaseId) is Phase;
    }

    public static partial class ElementTransformUtils
    {
        /// <summary>A copy of the element moved by the translation.</summary>
        public static ICollection<ElementId> CopyElement(Document document, ElementId elementToCopy, XYZ translation) =>
            CopyElements(document, new List<ElementId> { elementToCopy }, document, Transform.CreateTranslation(translation), new CopyPasteOptions());
    }

    public partial class RevitLinkInstance
    {
        public Transform GetTotalTransform() => GetTransform();
    }

    public partial class Dimension
    {
        public int NumberOfSegments => Segments.Size;
        public XYZ TextPosition { get => m_textPosition ?? Origin; set => m_textPosition = value; }
        private XYZ m_textPosition;
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public partial class Space
    {
        /// <summary>The room whose box holds the space's location point.</summary>
        public Autodesk.Revit.DB.Architecture.Room Room
        {
            get
            {
                if (!(Location is LocationPoint lp) || Document == null) return null;
                var probe = new Element { BoundingBox = new BoundingBoxXYZ { Min = lp.Point, Max = lp.Point } };
                return new FilteredElementCollector(Document).OfClass(typeof(Autodesk.Revit.DB.Architecture.Room)).Cast<Autodesk.Revit.DB.Architecture.Room>()
                    .FirstOrDefault(r => r.BoundingBox != null && new BoundingBoxIsInsideFilter(new Outline(r.BoundingBox.Min, r.BoundingBox.Max)).PassesFilter(probe));
            }
        }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        public event EventHandler<Autodesk.Revit.DB.Events.DocumentChangedEventArgs> DocumentChanged;

        /// <summary>Stand-in host: reports what a committed change did.</summary>
        public void RaiseDocumentChanged(Autodesk.Revit.DB.Events.DocumentChangedEventArgs args) => DocumentChanged?.Invoke(this, args);
    }
}
