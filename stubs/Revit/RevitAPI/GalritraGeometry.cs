// Stand-in for the Revit API (RevitAPI.dll): element geometry as Galritra.Revit reads it (geometry options,
// geometry elements and instances, solids with faces and edges). An element's geometry is what the host model
// gives it (Element.Geometry); the stand-in does no solid modelling of its own.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Options
    {
        public bool ComputeReferences { get; set; }
        public bool IncludeNonVisibleObjects { get; set; }
        public ViewDetailLevel DetailLevel { get; set; } = ViewDetailLevel.Medium;
        public View View { get; set; }
    }

    /// <summary>The geometry objects of an element, in order.</summary>
    public partial class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> m_objects;

        public GeometryElement(IEnumerable<GeometryObject> objects) { m_objects = objects.ToList(); }

        /// <summary>Like the host's, Current is null once the objects are passed.</summary>
        public IEnumerator<GeometryObject> GetEnumerator() => m_objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Only curves are moved by the transform here; solids, points and nested instances come
        /// back unchanged, whereas Revit's GetTransformed transforms every object in the element.
        /// </summary>
        public GeometryElement GetTransformed(Transform transform) => new GeometryElement(m_objects.Select(o => o is Curve c ? c.CreateTransformed(transform) : o));
    }

    /// <summary>A family's symbol geometry placed by a transform.</summary>
    public partial class GeometryInstance : GeometryObject
    {
        private readonly GeometryElement m_symbolGeometry;

        public GeometryInstance(GeometryElement symbolGeometry, Transform transform) { m_symbolGeometry = symbolGeometry; Transform = transform; }

        public Transform Transform { get; }
        public GeometryElement SymbolGeometry => m_symbolGeometry;
        public GeometryElement GetSymbolGeometry() => m_symbolGeometry;
        public GeometryElement GetSymbolGeometry(Transform transform) => m_symbolGeometry.GetTransformed(transform);
        public GeometryElement GetInstanceGeometry() => m_symbolGeometry.GetTransformed(Transform);
        public GeometryElement GetInstanceGeometry(Transform transform) => m_symbolGeometry.GetTransformed(transform);
    }

    public partial class Solid : GeometryObject
    {
        public Solid(IEnumerable<Face> faces)
        {
            Faces = new FaceArray(faces);
            Edges = new EdgeArray(Faces.Cast<Face>().SelectMany(f => f.EdgeLoops.Cast<EdgeArray>().SelectMany(l => l.Cast<Edge>())).Distinct());
        }

        public FaceArray Faces { get; }
        public EdgeArray Edges { get; }
        /// <summary>
        /// Volume is not derived from the faces in this stub: it stays 0 until set, while Revit's
        /// Solid.Volume is read-only and computed from the solid.
        /// </summary>
        public double Volume { get; set; }
    }

    public partial class Face : GeometryObject
    {
        public Face(IEnumerable<EdgeArray> edgeLoops) { EdgeLoops = new EdgeArrayArray(edgeLoops); }
        public EdgeArrayArray EdgeLoops { get; }
    }

    public partial class PlanarFace : Face
    {
        public PlanarFace(XYZ origin, XYZ faceNormal, IEnumerable<EdgeArray> edgeLoops) : base(edgeLoops) { Origin = origin; FaceNormal = faceNormal; }
        public XYZ Origin { get; }
        public XYZ FaceNormal { get; }
    }

    public partial class Edge : GeometryObject
    {
        private readonly Curve m_curve;

        public Edge(Curve curve, Reference reference) { m_curve = curve; Reference = reference; }
        public Reference Reference { get; }
        public Curve AsCurve() => m_curve;
        public XYZ Evaluate(double param) => m_curve.Evaluate(param, true);
    }

    public partial class FaceArray : IEnumerable
    {
        private readonly List<Face> m_items;
        public FaceArray(IEnumerable<Face> items) { m_items = items.ToList(); }
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public Face this[int index] => m_items[index];
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    public partial class EdgeArray : IEnumerable
    {
        private readonly List<Edge> m_items;
        public EdgeArray(IEnumerable<Edge> items) { m_items = items.ToList(); }
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public Edge this[int index] => m_items[index];
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    public partial class EdgeArrayArray : IEnumerable
    {
        private readonly List<EdgeArray> m_items;
        public EdgeArrayArray(IEnumerable<EdgeArray> items) { m_items = items.ToList(); }
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public EdgeArray this[int index] => m_items[index];
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    public partial class Element
    {
        /// <summary>Stand-in host: the element's geometry objects, when the model gives them.</summary>
        public List<GeometryObject> Geometry { get; set; }

        /// <summary>
        /// The options are ignored, so detail level, view and ComputeReferences change nothing, and
        /// an element given no geometry yields null; Revit builds the geometry according to the
        /// options.
        /// </summary>
        public GeometryElement get_Geometry(Options options) => Geometry == null ? null : new GeometryElement(Geometry);
    }
}

namespace Autodesk.Revit.Creation
{
    public partial class Application
    {
        public Autodesk.Revit.DB.Options NewGeometryOptions() => new Autodesk.Revit.DB.Options();
    }
}
