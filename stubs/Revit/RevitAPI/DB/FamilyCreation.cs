// Stand-in for the Revit API (RevitAPI.dll): creating forms, symbolic curves and model text in a family
// document, subcategories and element visibility, written from the calls the parts make. Forms keep their
// profile and path; the stand-in computes no solid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Adds form, symbolic curve, model text, reference plane and geometry combination elements to
    /// a family document, and supplies subcategories, graphics styles, visibility settings and
    /// family parameter associations. Graphics styles are made on first request, one per style type
    /// for each category, and then reused.
    /// </summary>
    public enum GraphicsStyleType
    {
        Projection = 0,
        Cut = 1,
    }

    public enum ProfilePlaneLocation
    {
        Start = 0,
        End = 1,
    }

    public partial class GraphicsStyle
    {
        public GraphicsStyleType GraphicsStyleType { get; internal set; }
        public Category GraphicsStyleCategory { get; internal set; }
    }

    public partial class Category
    {
        private readonly Dictionary<GraphicsStyleType, GraphicsStyle> m_styles = new Dictionary<GraphicsStyleType, GraphicsStyle>();

        public bool IsReadOnly { get; set; }
        public bool CanAddSubcategory => Parent == null && !IsReadOnly;
        public Material Material { get; set; }

        public GraphicsStyle GetGraphicsStyle(GraphicsStyleType graphicsStyleType)
        {
            if (!m_styles.TryGetValue(graphicsStyleType, out GraphicsStyle style))
                m_styles[graphicsStyleType] = style = new GraphicsStyle { Name = Name, GraphicsStyleType = graphicsStyleType, GraphicsStyleCategory = this };
            return style;
        }

        internal Category AddSubcategory(string name)
        {
            Category sub = new Category(BuiltInCategory, name) { Parent = this };
            m_subCategories[name] = sub;
            return sub;
        }
    }

    public partial class Categories
    {
        [IndexerName("Category")]
        public Category this[string name] => get_Item(name);

        /// <summary>A subcategory of the parent under the name; the name must be new for the parent.</summary>
        public Category NewSubcategory(Category parentCategory, string name)
        {
            if (!parentCategory.CanAddSubcategory) throw new Autodesk.Revit.Exceptions.ArgumentException("The category takes no subcategories.");
            if (parentCategory.SubCategories.Contains(name)) throw new Autodesk.Revit.Exceptions.ArgumentException("The subcategory exists: " + name);
            return parentCategory.AddSubcategory(name);
        }
    }

    public partial class ElementArray
    {
        public void Clear() => m_items.Clear();
    }

    /// <summary>A solid or void form of a family, with its subcategory and visibility.</summary>
    public partial class GenericForm
    {
        public bool IsSolid { get; internal set; } = true;
        public Category Subcategory { get; set; }
        public FamilyElementVisibility Visibility { get; private set; } = new FamilyElementVisibility(FamilyElementVisibilityType.Model);
        public void SetVisibility(FamilyElementVisibility visibility) => Visibility = visibility;
        public CurveArrArray Profile { get; internal set; }
        public SketchPlane SketchPlane { get; internal set; }
    }

    public partial class Extrusion : GenericForm
    {
        public double StartOffset { get; set; }
        public double EndOffset { get; set; }
    }

    public partial class Revolution : GenericForm
    {
        public Line Axis { get; internal set; }
        public double StartAngle { get; internal set; }
        public double EndAngle { get; internal set; }
    }

    public partial class Sweep : GenericForm
    {
        public CurveArray Path { get; internal set; }
    }

    public partial class SweptBlend : GenericForm
    {
        public Curve Path { get; internal set; }
    }

    public partial class Blend : GenericForm
    {
        public CurveArray TopProfile { get; internal set; }
        public CurveArray BottomProfile { get; internal set; }
    }

    public partial class CurveElement
    {
        public GraphicsStyle LineStyle { get; set; }
    }

    public partial class ModelCurve
    {
        public GraphicsStyle Subcategory { get => LineStyle; set => LineStyle = value; }
        public FamilyElementVisibility Visibility { get; private set; } = new FamilyElementVisibility(FamilyElementVisibilityType.Model);
        public void SetVisibility(FamilyElementVisibility visibility) => Visibility = visibility;
    }

    public partial class SymbolicCurve
    {
        public GraphicsStyle Subcategory { get => LineStyle; set => LineStyle = value; }
    }

    /// <summary>Forms joined into one geometry.</summary>
    public partial class GeomCombination : Element
    {
        public IList<ElementId> MemberIds { get; internal set; } = new List<ElementId>();
    }

    public partial class Document
    {
        public GeomCombination CombineElements(CombinableElementArray members)
        {
            EnsureModifiable();
            if (!IsFamilyDocument) throw new Autodesk.Revit.Exceptions.InvalidOperationException("Elements are combined in family documents.");
            if (members == null || members.Size < 2) throw new Autodesk.Revit.Exceptions.ArgumentException("Two elements or more are combined.");
            return AddElement(new GeomCombination { MemberIds = members.Cast<Element>().Select(e => e.Id).ToList() });
        }
    }

    public partial class Face
    {
        public Reference Reference { get; set; }
    }

    public partial class Curve
    {
        /// <summary>Point and derivatives at the parameter: Origin the point, BasisX the tangent, BasisY the normal (arcs), BasisZ their cross product.</summary>
        public Transform ComputeDerivatives(double parameter, bool normalized)
        {
            XYZ point = Evaluate(parameter, normalized);
            XYZ tangent;
            XYZ normal = XYZ.Zero;
            if (this is Arc arc)
            {
                XYZ radial = (point - arc.Center).Normalize();
                tangent = arc.Normal.CrossProduct(radial).Normalize() * arc.Radius;
                normal = radial.Negate() * arc.Radius;
            }
            else
            {
                double step = 1e-6;
                XYZ a = Evaluate(normalized ? Math.Max(0, parameter - step) : parameter - step, normalized);
                XYZ b = Evaluate(normalized ? Math.Min(1, parameter + step) : parameter + step, normalized);
                // For curves other than arcs the tangent is a finite difference and the second
                // derivative stays zero, so BasisZ is zero too; Revit computes the curve's actual
                // derivatives.
                tangent = (b - a).Normalize() * (normalized ? Length : 1);
            }
            Transform t = Transform.CreateTranslation(point);
            t.BasisX = tangent; t.BasisY = normal; t.BasisZ = tangent.CrossProduct(normal);
            return t;
        }
    }

    public partial class FamilyManager
    {
        private readonly Dictionary<Parameter, FamilyParameter> m_associations = new Dictionary<Parameter, FamilyParameter>();

        /// <summary>Drives the element parameter by the family parameter (null removes the link).</summary>
        public void AssociateElementParameterToFamilyParameter(Parameter elementParameter, FamilyParameter familyParameter)
        {
            Document.EnsureModifiable();
            if (familyParameter == null) m_associations.Remove(elementParameter);
            else m_associations[elementParameter] = familyParameter;
        }
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class Application
    {
        public CurveArray NewCurveArray() => new CurveArray();
        public CurveArrArray NewCurveArrArray() => new CurveArrArray();
        public CurveLoopsProfile NewCurveLoopsProfile(CurveArrArray profile) => new CurveLoopsProfile(profile);
    }

    public partial class FamilyItemFactory
    {
        private T Form<T>(T form, bool isSolid, SketchPlane sketchPlane, CurveArrArray profile) where T : GenericForm
        {
            Document.EnsureModifiable();
            if (!Document.IsFamilyDocument) throw new Autodesk.Revit.Exceptions.InvalidOperationException("Forms are made in family documents.");
            form.IsSolid = isSolid; form.SketchPlane = sketchPlane; form.Profile = profile;
            form.Name = typeof(T).Name;
            return Document.AddElement(form);
        }

        public Extrusion NewExtrusion(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, double end) =>
            Form(new Extrusion { EndOffset = end }, isSolid, sketchPlane, profile);

        public Revolution NewRevolution(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, Line axis, double startAngle, double endAngle) =>
            Form(new Revolution { Axis = axis, StartAngle = startAngle, EndAngle = endAngle }, isSolid, sketchPlane, profile);

        /// <summary>
        /// The profile location index and plane location are ignored, so the profile is not
        /// positioned on the path; Revit uses them to place it.
        /// </summary>
        public Sweep NewSweep(bool isSolid, CurveArray path, SketchPlane pathPlane, SweepProfile profile, int profileLocationCurveIndex, ProfilePlaneLocation profilePlaneLocation) =>
            Form(new Sweep { Path = path }, isSolid, pathPlane, (profile as CurveLoopsProfile)?.Profile);

        /// <summary>
        /// Only the bottom profile is kept and the top profile is dropped, while Revit blends
        /// between the two.
        /// </summary>
        public SweptBlend NewSweptBlend(bool isSolid, Curve path, SketchPlane pathPlane, SweepProfile bottomProfile, SweepProfile topProfile) =>
            Form(new SweptBlend { Path = path }, isSolid, pathPlane, (bottomProfile as CurveLoopsProfile)?.Profile);

        public Blend NewBlend(bool isSolid, CurveArray topProfile, CurveArray baseProfile, SketchPlane sketchPlane) =>
            Form(new Blend { TopProfile = topProfile, BottomProfile = baseProfile }, isSolid, sketchPlane, null);

        /// <summary>
        /// The sketch plane is ignored here, while Revit draws the symbolic curve on it.
        /// </summary>
        public SymbolicCurve NewSymbolicCurve(Curve curve, SketchPlane sketchPlane)
        {
            Document.EnsureModifiable();
            SymbolicCurve symbolic = Document.AddElement(new SymbolicCurve { GeometryCurve = curve, Location = new LocationCurve(curve) });
            curve.Reference = new Reference(symbolic);
            return symbolic;
        }

        public ModelText NewModelText(string text, ModelTextType modelTextType, SketchPlane sketchPlane, XYZ position, HorizontalAlign horizontalAlign, double depth)
        {
            Document.EnsureModifiable();
            return Document.AddElement(new ModelText { Text = text, TypeId = modelTextType?.Id ?? ElementId.InvalidElementId, SketchPlane = sketchPlane, HorizontalAlign = horizontalAlign, Depth = depth, Location = new LocationPoint(position) });
        }

        /// <summary>A reference plane through the two ends and the point (cut direction towards the point).</summary>
        public ReferencePlane NewReferencePlane2(XYZ bubbleEnd, XYZ freeEnd, XYZ thirdPnt, View pView)
        {
            Document.EnsureModifiable();
            XYZ normal = (freeEnd - bubbleEnd).CrossProduct(thirdPnt - bubbleEnd).Normalize();
            return Document.AddElement(new ReferencePlane { BubbleEnd = bubbleEnd, FreeEnd = freeEnd, Normal = normal });
        }
    }
}
