// Stand-in for the Revit API (RevitAPI.dll): view modes, sketch planes, text notes, groups, spatial offsets,
// curve and face helpers, element filters by box, written from the calls the parts make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Autodesk.Revit.DB
{
    public enum PreviewFamilyVisibilityMode
    {
        Off = 0,
        On = 1,
        Uncut = 2,
    }

    public partial class TemporaryViewModes
    {
        public PreviewFamilyVisibilityMode PreviewFamilyVisibility { get; set; }
    }

    public partial class View
    {
        private readonly List<ElementId> m_isolated = new List<ElementId>();

        public SketchPlane SketchPlane { get; set; }
        public TemporaryViewModes TemporaryViewModes { get; } = new TemporaryViewModes();
        public IList<ElementId> TemporarilyIsolatedElementIds => m_isolated.ToList();

        public void IsolateElementsTemporary(ICollection<ElementId> elementIds)
        {
            m_isolated.Clear();
            m_isolated.AddRange(elementIds);
        }
    }

    public partial class View3D
    {
        public bool IsLocked { get; private set; }
        public void SaveOrientationAndLock() => IsLocked = true;
    }

    public partial class ViewDrafting
    {
        public static ViewDrafting Create(Document document, ElementId viewFamilyTypeId)
        {
            document.EnsureModifiable();
            ViewDrafting view = new ViewDrafting { ViewType = ViewType.DraftingView, TypeId = viewFamilyTypeId, Category = Categories.Get(BuiltInCategory.OST_Views) };
            document.AddElement(view);
            view.Name = "Drafting " + view.Id;
            return view;
        }
    }

    public static partial class ThinLinesOptions
    {
        public static bool AreThinLinesEnabled { get; set; }
    }

    public partial class SketchPlane
    {
        public static SketchPlane Create(Document document, Plane plane)
        {
            document.EnsureModifiable();
            return document.AddElement(new SketchPlane { Plane = plane, Name = "Sketch plane" });
        }
    }

    /// <summary>A saved selection: a named set of element ids.</summary>
    public partial class SelectionFilterElement : FilterElement
    {
        private readonly HashSet<ElementId> m_ids = new HashSet<ElementId>();

        public static SelectionFilterElement Create(Document document, string name)
        {
            document.EnsureModifiable();
            return document.AddElement(new SelectionFilterElement { Name = name });
        }

        public ICollection<ElementId> GetElementIds() => m_ids.ToList();
        public void SetElementIds(ICollection<ElementId> ids) { m_ids.Clear(); m_ids.UnionWith(ids); }
        public void AddSet(ICollection<ElementId> ids) => m_ids.UnionWith(ids);
        public void AddSingle(ElementId id) => m_ids.Add(id);
        public bool Contains(ElementId id) => m_ids.Contains(id);
    }

    public partial class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> m_curves;
        private CurveLoop(IEnumerable<Curve> curves) { m_curves = curves.ToList(); }

        public static CurveLoop Create(IList<Curve> curves) => new CurveLoop(curves);

        /// <summary>The plane of the loop, from its first point and the first two directions that are not parallel.</summary>
        public Plane GetPlane()
        {
            var points = m_curves.SelectMany(c => new[] { c.GetEndPoint(0), c.GetEndPoint(1) }).ToList();
            XYZ origin = points[0];
            XYZ x = points.Select(p => p - origin).FirstOrDefault(v => !v.IsZeroLength());
            XYZ normal = x == null ? null : points.Select(p => x.CrossProduct(p - origin)).FirstOrDefault(n => n.GetLength() > 1e-9);
            if (normal == null) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The curve loop is not planar.");
            return Plane.CreateByOriginAndBasis(origin, x, normal.CrossProduct(x));
        }

        public IEnumerator<Curve> GetEnumerator() => m_curves.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class Curve
    {
        private double m_start = 0, m_end = double.NaN;

        /// <summary>The reference to the curve in its element; null for a curve made by the add-in.</summary>
        public Reference Reference { get; internal set; }

        public double GetEndParameter(int index) => index == 0 ? m_start : (double.IsNaN(m_end) ? (IsBound ? Length : 0) : m_end);

        /// <summary>Bounds an unbound line between two raw parameters.</summary>
        public void MakeBound(double startParameter, double endParameter)
        {
            if (IsBound) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The curve is already bound.");
            m_start = startParameter; m_end = endParameter;
            IsBound = true;
        }

        /// <summary>Points along the curve: the ends for a line, 16 steps for other curves.</summary>
        public IList<XYZ> Tessellate()
        {
            if (this is Line) return new List<XYZ> { GetEndPoint(0), GetEndPoint(1) };
            // This stub samples 17 evenly spaced normalized parameters for every non-line curve,
            // unlike Revit, whose tessellation picks its points adaptively from the curve's shape.
            return Enumerable.Range(0, 17).Select(i => Evaluate(i / 16.0, true)).ToList();
        }
    }

    public partial class Edge
    {
        public IList<XYZ> Tessellate() => AsCurve().Tessellate();
    }

    public partial class PlanarFace
    {
        public XYZ XVector => Plane.CreateByNormalAndOrigin(FaceNormal, Origin).XVec;
        public XYZ YVector => Plane.CreateByNormalAndOrigin(FaceNormal, Origin).YVec;

        /// <summary>The foot of the point on the face's plane, with its distance.</summary>
        public IntersectionResult Project(XYZ point)
        {
            // This stub always returns the foot on the face's infinite plane, unlike Revit, which
            // gives null when the point cannot be projected onto the bounded face.
            double distance = (point - Origin).DotProduct(FaceNormal);
            XYZ foot = point - FaceNormal * distance;
            XYZ d = foot - Origin;
            return new IntersectionResult { XYZPoint = foot, UVPoint = new UV(d.DotProduct(XVector), d.DotProduct(YVector)), Distance = Math.Abs(distance) };
        }
    }

    public partial class GeometryInstance
    {
        public bool IsElementGeometry { get; set; } = true;
    }

    public partial class Point : GeometryObject
    {
        private Point(XYZ coord) { Coord = coord; }
        public static Point Create(XYZ coord) => new Point(coord);
        public XYZ Coord { get; }
    }

    public partial class CurveElement : Element
    {
        public Curve GeometryCurve { get; set; }
    }


    public partial class Element
    {
        /// <summary>The object the reference names: the referenced geometry of the element, or its located curve.</summary>
        public GeometryObject GetGeometryObjectFromReference(Reference reference)
        {
            if (reference == null || reference.ElementId != Id) return null;
            // This stub only resolves a reference to the element's location curve and gives null
            // for anything else, unlike Revit, which returns the referenced face, edge or other
            // geometry.
            return (Location as LocationCurve)?.Curve;
        }
    }

    public partial class ReferencePlane
    {
        public Reference GetReference() => new Reference(this);
    }

    public partial class GroupSet : IEnumerable
    {
        private readonly List<Group> m_items;
        internal GroupSet(IEnumerable<Group> items) { m_items = items.ToList(); }
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    public partial class GroupType
    {
        public GroupSet Groups => new GroupSet(new FilteredElementCollector(Document).OfClass(typeof(Group)).Cast<Group>().Where(g => g.TypeId == Id));
    }

    public partial class Group
    {
        /// <summary>Dissolves the group and returns its members.</summary>
        public ICollection<ElementId> UngroupMembers()
        {
            Document.EnsureModifiable();
            var members = GetMemberIds();
            foreach (ElementId id in members)
            {
                Element member = Document.GetElement(id);
                if (member != null) member.GroupId = ElementId.InvalidElementId;
            }
            Document.Delete(Id);
            return members;
        }
    }

    public partial class SpatialElement
    {
        public double BaseOffset { get; set; }
        public double LimitOffset { get; set; }
    }

    public partial class RevitLinkType : ElementType
    {
        public bool IsLoadedState { get; set; } = true;
        public static bool IsLoaded(Document document, ElementId typeId) => (document.GetElement(typeId) as RevitLinkType)?.IsLoadedState ?? false;
    }

    public partial class BoundingBoxIsInsideFilter : ElementFilter
    {
        private readonly Outline m_outline;
        public BoundingBoxIsInsideFilter(Outline outline) : this(outline, false) { }
        public BoundingBoxIsInsideFilter(Outline outline, bool inverted) : base(inverted) { m_outline = outline; }
        internal override bool Matches(Element element)
        {
            BoundingBoxXYZ box = element.BoundingBox;
            return box != null && Inside(box.Min) && Inside(box.Max);
        }
        private bool Inside(XYZ p) =>
            p.X >= m_outline.MinimumPoint.X && p.Y >= m_outline.MinimumPoint.Y && p.Z >= m_outline.MinimumPoint.Z &&
            p.X <= m_outline.MaximumPoint.X && p.Y <= m_outline.MaximumPoint.Y && p.Z <= m_outline.MaximumPoint.Z;
    }

    public partial class BoundingBoxIntersectsFilter : ElementFilter
    {
        private readonly Outline m_outline;
        public BoundingBoxIntersectsFilter(Outline outline) : this(outline, false) { }
        public BoundingBoxIntersectsFilter(Outline outline, bool inverted) : base(inverted) { m_outline = outline; }
        internal override bool Matches(Element element)
        {
            BoundingBoxXYZ box = element.BoundingBox;
            return box != null &&
                box.Min.X <= m_outline.MaximumPoint.X && box.Max.X >= m_outline.MinimumPoint.X &&
                box.Min.Y <= m_outline.MaximumPoint.Y && box.Max.Y >= m_outline.MinimumPoint.Y &&
                box.Min.Z <= m_outline.MaximumPoint.Z && box.Max.Z >= m_outline.MinimumPoint.Z;
        }
    }

    public partial class HermiteSplineTangents : IDisposable
    {
        public XYZ StartTangent { get; set; }
        public XYZ EndTangent { get; set; }
        public void Dispose() { }
    }

    public partial class HermiteSpline
    {
        /// <summary>
        /// The tangents are ignored here, so the spline is built as if none were given, unlike
        /// Revit, which applies the start and end tangents.
        /// </summary>
        public static HermiteSpline Create(IList<XYZ> controlPoints, bool periodic, HermiteSplineTangents tangents) => Create(controlPoints, periodic);
    }

    public enum HorizontalTextAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2,
    }

    public partial class TextNoteOptions : IDisposable
    {
        public ElementId TypeId { get; set; } = ElementId.InvalidElementId;
        public HorizontalTextAlignment HorizontalAlignment { get; set; }
        public bool KeepRotatedTextReadable { get; set; }
        public double Rotation { get; set; }
        public void Dispose() { }
    }

    public partial class TextElementType : ElementType
    {
    }

    public partial class TextNote
    {
        /// <summary>A text note in the view; its height is one line of 2.5 mm per 100 of view scale.</summary>
        public static TextNote Create(Document document, ElementId viewId, XYZ position, double width, string text, TextNoteOptions options)
        {
            document.EnsureModifiable();
            View view = document.GetElement(viewId) as View ?? throw new Autodesk.Revit.Exceptions.ArgumentException("The view is not in the document.");
            // Only the type id is taken from the options here; alignment, rotation and
            // readable-rotation settings are not applied, unlike Revit.
            TextNote note = new TextNote { Text = text, Coord = position, Width = width, OwnerViewId = viewId, TypeId = options.TypeId };
            // Height is a fixed 2.5 mm per line, scaled by the view, counted from newlines only,
            // unlike Revit, which derives it from the text type's size and the wrapping at the
            // given width.
            note.Height = (text ?? string.Empty).Split('\n').Length * 2.5 / 304.8 * view.Scale / 100.0;
            return document.AddElement(note);
        }

        public double Height { get; private set; }
        public TextElementType Symbol => Document?.GetElement(TypeId) as TextElementType;
    }

    public partial class TextNoteType : TextElementType
    {
    }

    public partial class CurveArray
    {
        [IndexerName("Items")]
        public Curve this[int index] => get_Item(index);
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public partial class DuctSizeSettings
    {
        [IndexerName("Items")]
        public DuctSizes this[DuctShape shape] => get_Item(shape);
    }

    public partial class SpaceFilter : ElementFilter
    {
        public SpaceFilter() : base(false) { }
        internal override bool Matches(Element element) => element is Space;
    }
}
