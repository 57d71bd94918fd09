// Stand-in for the Revit API (RevitAPI.dll): element ids, elements, categories, locations, types, family
// symbols and instances, written from the calls the parts make. Elements live in a Document's in-memory store.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public partial class ElementId : IComparable<ElementId>, IEquatable<ElementId>
    {
        public ElementId(int id) { IntegerValue = id; }
        /// <summary>
        /// Keeps only the low 32 bits of the value, so a long id past the int range changes (1L
        /// &lt;&lt; 32 gives 0). Revit's ElementId holds the whole 64-bit value.
        /// </summary>
        public ElementId(long id) { IntegerValue = (int)id; }
        public ElementId(BuiltInCategory category) { IntegerValue = (int)category; }
        public ElementId(BuiltInParameter parameter) { IntegerValue = (int)parameter; }

        public int IntegerValue { get; }
        public long Value => IntegerValue;

        public static ElementId InvalidElementId => new ElementId(-1);

        public int Compare(ElementId id) => IntegerValue.CompareTo(id.IntegerValue);
        public int CompareTo(ElementId other) => IntegerValue.CompareTo(other.IntegerValue);
        public bool Equals(ElementId other) => !(other is null) && other.IntegerValue == IntegerValue;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => IntegerValue;
        public override string ToString() => IntegerValue.ToString();

        public static bool operator ==(ElementId left, ElementId right) => left is null ? right is null : left.Equals(right);
        public static bool operator !=(ElementId left, ElementId right) => !(left == right);
        public static bool operator <(ElementId left, ElementId right) => left.IntegerValue < right.IntegerValue;
        public static bool operator >(ElementId left, ElementId right) => left.IntegerValue > right.IntegerValue;
        public static bool operator <=(ElementId left, ElementId right) => left.IntegerValue <= right.IntegerValue;
        public static bool operator >=(ElementId left, ElementId right) => left.IntegerValue >= right.IntegerValue;
    }

    public partial class Element : IDisposable
    {
        private string m_name = string.Empty;
        private List<Parameter> m_parameters = new List<Parameter>();
        private Dictionary<Guid, Entity> m_entities = new Dictionary<Guid, Entity>();

        private void ResetStorage()
        {
            m_parameters = new List<Parameter>();
            m_entities = new Dictionary<Guid, Entity>();
        }

        /// <summary>Stand-in host: an element not yet in a document; Document.AddElement gives it an id.</summary>
        public Element() { }

        public Document Document { get; internal set; }
        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public string UniqueId { get; internal set; } = Guid.NewGuid().ToString();
        public bool IsValidObject => Document != null && Document.Contains(Id);
        public virtual string Name { get => m_name; set => m_name = value ?? string.Empty; }
        public Category Category { get; set; }
        private Location m_location;
        /// <summary>Where the element is; the location moves the element's connectors with it.</summary>
        public virtual Location Location { get => m_location; set { m_location = value; if (value != null) value.Owner = this; } }
        public ElementId OwnerViewId { get; set; } = ElementId.InvalidElementId;
        public ElementId LevelId { get; set; } = ElementId.InvalidElementId;
        public ElementId GroupId { get; set; } = ElementId.InvalidElementId;
        public ElementId WorksetId { get; set; } = ElementId.InvalidElementId;
        public bool Pinned { get; set; }
        public bool ViewSpecific => OwnerViewId != ElementId.InvalidElementId;

        /// <summary>The element type's id; InvalidElementId when the element has no type.</summary>
        public ElementId TypeId { get; set; } = ElementId.InvalidElementId;
        public ElementId GetTypeId() => TypeId;
        public virtual bool CanHaveTypeAssigned() => TypeId != ElementId.InvalidElementId;
        /// <summary>
        /// Sets the type and returns this element's id with no check for an open transaction or
        /// that typeId names a type, whereas Revit throws when the model is changed outside a
        /// transaction.
        /// </summary>
        public ElementId ChangeTypeId(ElementId typeId) { TypeId = typeId; return Id; }

        public ParameterSet Parameters => new ParameterSet(m_parameters);
        public IList<Parameter> GetOrderedParameters() => m_parameters.ToList();
        public IList<Parameter> GetParameters(string name) => m_parameters.Where(p => p.Definition.Name == name).ToList();

        public Parameter get_Parameter(BuiltInParameter parameterId) =>
            m_parameters.FirstOrDefault(p => (p.Definition as InternalDefinition)?.BuiltInParameter == parameterId && parameterId != BuiltInParameter.INVALID);

        public Parameter get_Parameter(Guid guid) => m_parameters.FirstOrDefault(p => p.IsShared && p.GUID == guid);

        public Parameter get_Parameter(Definition definition) => m_parameters.FirstOrDefault(p => ReferenceEquals(p.Definition, definition) || (p.Definition.Name == definition?.Name && p.Definition.GetDataType() == definition?.GetDataType()));

        public Parameter GetParameter(ForgeTypeId parameterTypeId)
        {
            if (!ParameterUtils.IsBuiltInParameter(parameterTypeId)) return null;
            return get_Parameter(ParameterUtils.GetBuiltInParameter(parameterTypeId));
        }

        public Parameter LookupParameter(string name) => m_parameters.FirstOrDefault(p => p.Definition.Name == name);

        /// <summary>Stand-in host: attaches a parameter to this element and returns it.</summary>
        public Parameter AddParameter(Parameter parameter)
        {
            parameter.Element = this;
            m_parameters.Add(parameter);
            return parameter;
        }

        public Entity GetEntity(Schema schema)
        {
            if (schema == null) throw new ArgumentNullException(nameof(schema));
            return m_entities.TryGetValue(schema.GUID, out Entity entity) ? entity.Copy() : new Entity();
        }

        public void SetEntity(Entity entity)
        {
            if (entity?.Schema == null) throw new ArgumentException("The entity has no schema.", nameof(entity));
            Document?.EnsureModifiable();
            m_entities[entity.Schema.GUID] = entity.Copy();
        }

        /// <summary>
        /// Removes the entity without the transaction check SetEntity makes; Revit refuses to
        /// delete an entity outside a transaction.
        /// </summary>
        public bool DeleteEntity(Schema schema) => m_entities.Remove(schema.GUID);

        public IList<Guid> GetEntitySchemaGuids() => m_entities.Keys.ToList();

        /// <summary>
        /// The view argument is ignored, so every view gets the same box, which is null unless
        /// BoundingBox was set. Revit can give a box that depends on the view.
        /// </summary>
        public virtual BoundingBoxXYZ get_BoundingBox(View view) => BoundingBox;

        /// <summary>Stand-in host: the element's extents, when the model gives them.</summary>
        public BoundingBoxXYZ BoundingBox { get; set; }

        public virtual void Dispose() { }

        public override string ToString() => GetType().Name + " " + Id + " '" + Name + "'";
    }

    public partial class ElementType : Element
    {
        public string FamilyName { get; set; } = string.Empty;
    }

    public partial class Category
    {
        private readonly Dictionary<string, Category> m_subCategories = new Dictionary<string, Category>();

        public Category(BuiltInCategory builtInCategory, string name)
        {
            BuiltInCategory = builtInCategory;
            Id = new ElementId(builtInCategory);
            Name = name;
        }

        public ElementId Id { get; }
        public string Name { get; set; }
        public BuiltInCategory BuiltInCategory { get; }
        public Category Parent { get; set; }
        public CategoryType CategoryType { get; set; } = CategoryType.Model;
        public bool AllowsBoundParameters { get; set; } = true;
        public bool IsTagCategory { get; set; }
        public Color LineColor { get; set; } = new Color(0, 0, 0);

        public CategoryNameMap SubCategories => new CategoryNameMap(m_subCategories);

        /// <summary>Categories are shared by all documents of the stand-in; one object per built-in value.</summary>
        public static Category GetCategory(Document document, BuiltInCategory categoryId) => Categories.Get(categoryId);
        public static Category GetCategory(Document document, ElementId categoryId) => Categories.Get((BuiltInCategory)categoryId.IntegerValue);

        public override string ToString() => Name;
    }

    public enum CategoryType
    {
        Invalid = 0,
        Model = 1,
        Annotation = 2,
        Internal = 3,
        AnalyticalModel = 4,
    }

    public partial class CategoryNameMap : IEnumerable
    {
        private readonly Dictionary<string, Category> m_map;
        internal CategoryNameMap(Dictionary<string, Category> map) { m_map = map; }
        public int Size => m_map.Count;
        public bool IsEmpty => m_map.Count == 0;
        public bool Contains(string name) => m_map.ContainsKey(name);
        public Category get_Item(string name) => m_map.TryGetValue(name, out Category c) ? c : null;
        public void Insert(string name, Category category) => m_map[name] = category;
        [System.Runtime.CompilerServices.IndexerName("Items")]
        public Category this[string name] => get_Item(name);
        public IEnumerator GetEnumerator() => m_map.Values.GetEnumerator();
    }

    /// <summary>The category table: one Category per BuiltInCategory, named after the value.</summary>
    public partial class Categories : IEnumerable
    {
        private static readonly Dictionary<BuiltInCategory, Category> s_all = new Dictionary<BuiltInCategory, Category>();

        internal static Category Get(BuiltInCategory builtInCategory)
        {
            lock (s_all)
            {
                if (!Enum.IsDefined(typeof(BuiltInCategory), builtInCategory) || builtInCategory == BuiltInCategory.INVALID) return null;
                if (!s_all.TryGetValue(builtInCategory, out Category category))
                {
                    // Names come from the enum value with the OST_ prefix dropped, so
                    // OST_DuctCurves gives DuctCurves rather than Revit's display name Ducts; a
                    // lookup by display name can therefore miss here.
                    string name = builtInCategory.ToString();
                    if (name.StartsWith("OST_")) name = name.Substring(4);
                    category = new Category(builtInCategory, name);
                    s_all[builtInCategory] = category;
                }
                return category;
            }
        }

        public Category get_Item(BuiltInCategory categoryId) => Get(categoryId);
        public Category get_Item(string name) => Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>().Select(Get).FirstOrDefault(c => c != null && c.Name == name);
        public int Size => Enum.GetValues(typeof(BuiltInCategory)).Length - 1;
        public bool Contains(string name) => get_Item(name) != null;
        public IEnumerator GetEnumerator() => Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>().Select(Get).Where(c => c != null).GetEnumerator();
    }

    public partial class CategorySet : IEnumerable
    {
        private readonly List<Category> m_items = new List<Category>();
        public CategorySet() { }
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public bool Insert(Category item)
        {
            if (item == null || Contains(item)) return false;
            m_items.Add(item);
            return true;
        }
        public bool Erase(Category item) => m_items.RemoveAll(c => c.Id == item.Id) > 0;
        public bool Contains(Category item) => item != null && m_items.Any(c => c.Id == item.Id);
        public void Clear() => m_items.Clear();
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    public abstract partial class Location
    {
        internal Element Owner { get; set; }
        public virtual bool Move(XYZ translation) => false;
        public virtual bool Rotate(Line axis, double angle) => false;

        /// <summary>The owner's connectors move as its location moved.</summary>
        protected bool Carry(Transform transform) => Owner?.CarryConnectors(transform) ?? true;
    }

    public partial class LocationPoint : Location
    {
        public LocationPoint(XYZ point) { Point = point; }
        public XYZ Point { get; set; }
        public double Rotation { get; set; }

        public override bool Move(XYZ translation) { Point = Point + translation; return Carry(Transform.CreateTranslation(translation)); }

        public override bool Rotate(Line axis, double angle)
        {
            Transform rotation = Transform.CreateRotationAtPoint(axis.Direction, angle, axis.Origin);
            Point = rotation.OfPoint(Point);
            Rotation += angle;
            return Carry(rotation);
        }
    }

    public partial class LocationCurve : Location
    {
        private Curve m_curve;

        public LocationCurve(Curve curve) { m_curve = curve; }

        /// <summary>A new curve takes an MEP curve's end connectors to its ends, as in Revit.</summary>
        public Curve Curve { get => m_curve; set { m_curve = value; (Owner as MEPCurve)?.PutEndConnectorsOn(value); } }

        public override bool Move(XYZ translation) => Moved(Transform.CreateTranslation(translation));
        public override bool Rotate(Line axis, double angle) => Moved(Transform.CreateRotationAtPoint(axis.Direction, angle, axis.Origin));

        private bool Moved(Transform transform)
        {
            m_curve = m_curve.CreateTransformed(transform);
            return Carry(transform);
        }
    }

    public partial class Family : Element
    {
        private readonly List<ElementId> m_symbolIds = new List<ElementId>();

        public Category FamilyCategory { get => Category; set => Category = value; }
        public bool IsEditable { get; set; } = true;
        public bool IsInPlace { get; set; }
        public IList<ElementId> GetFamilySymbolIds() => m_symbolIds.ToList();
        internal void AddSymbolId(ElementId id) { if (!m_symbolIds.Contains(id)) m_symbolIds.Add(id); }
    }

    public partial class FamilySymbol : ElementType
    {
        private Family m_family;

        public Family Family
        {
            get => m_family;
            set
            {
                m_family = value;
                if (value != null)
                {
                    FamilyName = value.Name;
                    if (Category == null) Category = value.Category;
                    if (Id != ElementId.InvalidElementId) value.AddSymbolId(Id);
                }
            }
        }

        public bool IsActive { get; private set; }
        public void Activate() => IsActive = true;
    }

    public partial class Instance : Element
    {
        public Transform GetTransform()
        {
            // Built only from a point location's Z rotation and point, and any other location
            // gives identity. Revit's instance transform also follows HandOrientation,
            // FacingOrientation and mirroring, which this stub never reads.
            Transform t = Transform.Identity;
            if (Location is LocationPoint lp)
            {
                t = Transform.CreateRotationAtPoint(XYZ.BasisZ, lp.Rotation, XYZ.Zero);
                t.Origin = lp.Point;
            }
            return t;
        }
    }

    public partial class FamilyInstance : Instance
    {
        private readonly List<(FamilyInstanceReferenceType Type, string Name, Reference Reference)> m_references =
            new List<(FamilyInstanceReferenceType, string, Reference)>();

        public FamilySymbol Symbol { get; set; }
        public Element Host { get; set; }
        public FamilyInstance SuperComponent { get; set; }
        public MEPModel MEPModel { get; set; }
        public XYZ HandOrientation { get; set; } = XYZ.BasisX;
        public XYZ FacingOrientation { get; set; } = XYZ.BasisY;
        public bool Mirrored { get; set; }

        /// <summary>Stand-in host: declares a named reference of the given kind on this instance.</summary>
        public Reference AddReference(FamilyInstanceReferenceType type, string name)
        {
            Reference reference = new Reference(this, name);
            m_references.Add((type, name, reference));
            return reference;
        }

        public IList<Reference> GetReferences(FamilyInstanceReferenceType referenceType) =>
            m_references.Where(r => r.Type == referenceType).Select(r => r.Reference).ToList();

        public string GetReferenceName(Reference reference) =>
            m_references.Where(r => r.Reference.Equals(reference)).Select(r => r.Name).FirstOrDefault();

        public Reference GetReferenceByName(string name) =>
            m_references.Where(r => r.Name == name).Select(r => r.Reference).FirstOrDefault();
    }

    public enum FamilyInstanceReferenceType
    {
        Left = 0,
        CenterLeftRight = 1,
        Right = 2,
        Front = 3,
        CenterFrontBack = 4,
        Back = 5,
        Bottom = 6,
        CenterElevation = 7,
        Top = 8,
        NotAReference = 9,
        StrongReference = 10,
        WeakReference = 11,
    }

    /// <summary>A reference to an element, or to a named part of it.</summary>
    public partial class Reference : IEquatable<Reference>
    {
        private readonly string m_stableName;

        public Reference(Element element) : this(element, null) { }
        internal Reference(Element element, string stableName) : this(element.Id, stableName) { }

        internal Reference(ElementId elementId, string stableName)
        {
            ElementId = elementId;
            m_stableName = stableName;
        }

        public ElementId ElementId { get; }
        /// <summary>
        /// Always the invalid id here. In Revit, a reference to an element inside a linked model
        /// gives that element's id.
        /// </summary>
        public ElementId LinkedElementId => ElementId.InvalidElementId;
        public XYZ GlobalPoint { get; set; }

        /// <summary>
        /// Gives the integer id, with ":name" added for a named reference (element 42 with name
        /// Left gives "42:Left"). Revit builds its stable representation from the element's
        /// UniqueId, so the strings differ from Revit's.
        /// </summary>
        public string ConvertToStableRepresentation(Document document) => m_stableName == null ? ElementId.ToString() : ElementId + ":" + m_stableName;

        public bool Equals(Reference other) => other != null && other.ElementId == ElementId && other.m_stableName == m_stableName;
        public override bool Equals(object obj) => Equals(obj as Reference);
        public override int GetHashCode() => ElementId.GetHashCode() ^ (m_stableName?.GetHashCode() ?? 0);
    }

    public partial class View : Element
    {
        public ViewType ViewType { get; set; } = ViewType.FloorPlan;
        public bool IsTemplate { get; set; }
        public int Scale { get; set; } = 100;
        public string ViewName { get => Name; set => Name = value; }
        public XYZ ViewDirection { get; set; } = XYZ.BasisZ;
        public XYZ UpDirection { get; set; } = XYZ.BasisY;
        public XYZ RightDirection { get; set; } = XYZ.BasisX;
        public XYZ Origin { get; set; } = XYZ.Zero;
    }

    public enum ViewType
    {
        Undefined = 0,
        FloorPlan = 1,
        EngineeringPlan = 2,
        AreaPlan = 116,
        CeilingPlan = 3,
        Elevation = 4,
        Section = 117,
        Detail = 118,
        ThreeD = 119,
        Schedule = 5,
        DraftingView = 10,
        DrawingSheet = 6,
        Legend = 11,
        Report = 8,
        ProjectBrowser = 7,
        SystemBrowser = 12,
        CostReport = 13,
        LoadsReport = 14,
        PresureLossReport = 15,
        PanelSchedule = 16,
        ColumnSchedule = 17,
        Walkthrough = 120,
        Rendering = 121,
        Internal = 214,
    }

    public partial class ProjectInfo : Element
    {
        public string Number { get; set; } = string.Empty;
        public string Address { get; set; } = string.Empty;
        public string ClientName { get; set; } = string.Empty;
        public string BuildingName { get; set; } = string.Empty;
        public string Author { get; set; } = string.Empty;
        public string OrganizationName { get; set; } = string.Empty;
        public string Status { get; set; } = string.Empty;
    }

    public partial class Level : Element
    {
        public double Elevation { get; set; }
        /// <summary>
        /// Equal to Elevation here. In Revit, ProjectElevation is measured from the project origin
        /// while Elevation follows the level type's elevation base, so the two can differ.
        /// </summary>
        public double ProjectElevation => Elevation;
    }
}
