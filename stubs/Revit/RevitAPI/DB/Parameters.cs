// Stand-in for the Revit API (RevitAPI.dll): parameters and their definitions, shared-parameter files,
// parameter bindings and the family manager, written from the calls the parts make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB
{
    internal static class Specs
    {
        /// <summary>How a value of the spec is stored, read from the spec family in its identifier.</summary>
        internal static StorageType StorageOf(ForgeTypeId spec)
        {
            string id = spec?.TypeId ?? string.Empty;
            if (id.StartsWith("revit.spec.string:")) return StorageType.String;
            if (id.StartsWith("revit.spec.int:") || id.StartsWith("revit.spec.boolean:")) return StorageType.Integer;
            if (id.StartsWith("revit.spec.reference:") || id == ParameterTypeId.ElemTypeParam.TypeId) return StorageType.ElementId;
            return id.Length == 0 ? StorageType.None : StorageType.Double;
        }

        internal static StorageType StorageOf(ParameterType type)
        {
            switch (type)
            {
                case ParameterType.Text: case ParameterType.URL: case ParameterType.MultilineText: return StorageType.String;
                case ParameterType.Integer: case ParameterType.YesNo: case ParameterType.NumberOfPoles: return StorageType.Integer;
                case ParameterType.Material: case ParameterType.Image: case ParameterType.FamilyType: case ParameterType.LoadClassification: return StorageType.ElementId;
                case ParameterType.Invalid: return StorageType.None;
                default: return StorageType.Double;
            }
        }

        /// <summary>The unit values of a spec are shown in, as in a metric project.</summary>
        internal static ForgeTypeId DefaultUnitOf(ForgeTypeId spec)
        {
            string name = spec?.TypeId ?? string.Empty;
            if (!name.StartsWith("revit.spec:")) return new ForgeTypeId();
            switch (name.Substring("revit.spec:".Length))
            {
                case "Length": case "PipeSize": case "DuctSize": case "CableTraySize": case "ConduitSize": case "PipeDimension":
                case "DuctInsulationThickness": case "DuctLiningThickness": case "PipeInsulationThickness": case "WireDiameter":
                case "BarDiameter": case "SectionDimension": case "ReinforcementCover": case "ReinforcementSpacing": case "ReinforcementLength":
                case "HvacRoughness": case "PipingRoughness": case "Displacement": case "CrackWidth":
                    return UnitTypeId.Millimeters;
                case "Area": case "SectionArea": return UnitTypeId.SquareMeters;
                case "Volume": return UnitTypeId.CubicMeters;
                case "PipingVolume": return UnitTypeId.Liters;
                case "Angle": case "RotationAngle": case "SiteAngle": case "Rotation": return UnitTypeId.Degrees;
                case "HvacPower": case "ElectricalPower": case "Wattage": case "HeatGain": case "CoolingLoad": case "HeatingLoad": return UnitTypeId.Watts;
                case "ApparentPower": return UnitTypeId.VoltAmperes;
                case "ElectricalPotential": return UnitTypeId.Volts;
                case "Current": return UnitTypeId.Amperes;
                case "ElectricalFrequency": return UnitTypeId.Hertz;
                case "AirFlow": return UnitTypeId.CubicMetersPerHour;
                case "Flow": return UnitTypeId.LitersPerSecond;
                case "HvacPressure": case "PipingPressure": return UnitTypeId.Pascals;
                case "HvacTemperature": case "PipingTemperature": case "ElectricalTemperature": return UnitTypeId.Celsius;
                case "HvacTemperatureDifference": case "PipingTemperatureDifference": return UnitTypeId.CelsiusInterval;
                case "HvacVelocity": case "PipingVelocity": return UnitTypeId.MetersPerSecond;
                case "Mass": case "PipingMass": return UnitTypeId.PoundsMass;
                case "Number": case "Factor": case "DemandFactor": return UnitTypeId.General;
                case "HvacSlope": case "PipingSlope": case "Slope": return UnitTypeId.Percentage;
                default: return new ForgeTypeId();
            }
        }
    }

    public partial class Parameter : IDisposable
    {
        private object m_value;

        /// <summary>Stand-in host: a parameter of the given definition, empty until set.</summary>
        public Parameter(Definition definition)
        {
            Definition = definition;
            StorageType = definition.StorageType;
            UnitTypeId = Specs.DefaultUnitOf(definition.GetDataType());
        }

        public Definition Definition { get; }
        public Element Element { get; internal set; }
        public StorageType StorageType { get; set; }
        public bool IsReadOnly { get; set; }
        public bool UserModifiable { get; set; } = true;
        public bool HasValue => m_value != null;
        public bool IsShared => Definition is ExternalDefinition;
        public Guid GUID => (Definition as ExternalDefinition)?.GUID ?? throw new InvalidOperationException("The parameter is not shared.");
        public ElementId Id => (Definition as InternalDefinition)?.Id ?? Definition.Id;

        /// <summary>The unit the value is shown in; an empty id for values without a unit.</summary>
        public ForgeTypeId UnitTypeId { get; set; }
        public ForgeTypeId GetUnitTypeId() => UnitTypeId;
        public DisplayUnitType DisplayUnitType { get; set; } = DisplayUnitType.DUT_UNDEFINED;

        public double AsDouble() => StorageType == StorageType.Double && m_value != null ? (double)m_value : 0.0;
        public int AsInteger() => StorageType == StorageType.Integer && m_value != null ? (int)m_value : 0;
        public string AsString() => StorageType == StorageType.String ? (string)m_value : null;
        public ElementId AsElementId() => StorageType == StorageType.ElementId ? (m_value as ElementId ?? ElementId.InvalidElementId) : ElementId.InvalidElementId;

        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.Double:
                    double v = AsDouble();
                    if (UnitUtils.IsUnit(UnitTypeId)) v = UnitUtils.ConvertFromInternalUnits(v, UnitTypeId);
                    return v.ToString("0.###", CultureInfo.InvariantCulture);
                case StorageType.Integer: return AsInteger().ToString(CultureInfo.InvariantCulture);
                case StorageType.String: return AsString();
                case StorageType.ElementId:
                    ElementId id = AsElementId();
                    return Element?.Document?.GetElement(id)?.Name ?? id.ToString();
                default: return null;
            }
        }

        public bool Set(double value) => Store(StorageType.Double, value);
        public bool Set(int value) => Store(StorageType.Integer, value);
        public bool Set(string value) => Store(StorageType.String, value);
        public bool Set(ElementId value) => Store(StorageType.ElementId, value);

        public bool SetValueString(string text)
        {
            if (StorageType != StorageType.Double) return StorageType == StorageType.String && Set(text);
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double v)) return false;
            return Set(UnitUtils.IsUnit(UnitTypeId) ? UnitUtils.ConvertToInternalUnits(v, UnitTypeId) : v);
        }

        private bool Store(StorageType type, object value)
        {
            Element?.Document?.EnsureModifiable();
            if (IsReadOnly) throw new InvalidOperationException("The parameter is read-only.");
            if (type != StorageType) throw new InvalidOperationException("The parameter holds " + StorageType + ", not " + type + ".");
            m_value = value;
            Element?.ParameterSet(this);
            return true;
        }

        public void Dispose() { }
    }

    public partial class ParameterSet : IEnumerable
    {
        private readonly List<Parameter> m_items;
        public ParameterSet() { m_items = new List<Parameter>(); }
        internal ParameterSet(IEnumerable<Parameter> items) { m_items = items.ToList(); }
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public bool Contains(Parameter item) => m_items.Contains(item);
        public bool Insert(Parameter item) { if (m_items.Contains(item)) return false; m_items.Add(item); return true; }
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
        public ParameterSetIterator ForwardIterator() => new ParameterSetIterator(m_items);
    }

    public partial class ParameterSetIterator : IEnumerator
    {
        private readonly IList<Parameter> m_items;
        private int m_index = -1;
        internal ParameterSetIterator(IList<Parameter> items) { m_items = items; }
        public object Current => m_items[m_index];
        public bool MoveNext() => ++m_index < m_items.Count;
        public void Reset() => m_index = -1;
    }

    public abstract partial class Definition
    {
        private static int s_nextId = 100000;

        protected Definition(string name, ForgeTypeId spec, ParameterType legacyType = ParameterType.Invalid)
        {
            Name = name;
            Spec = spec ?? new ForgeTypeId();
            LegacyParameterType = legacyType;
            Id = new ElementId(System.Threading.Interlocked.Increment(ref s_nextId));
        }

        public string Name { get; set; }
        internal ElementId Id { get; }
        internal ForgeTypeId Spec { get; }
        internal ForgeTypeId Group { get; set; } = new ForgeTypeId();
        internal ParameterType LegacyParameterType { get; }

        public ForgeTypeId GetDataType() => Spec;
        public ForgeTypeId GetGroupTypeId() => Group;
        public ParameterType ParameterType => LegacyParameterType;
        public BuiltInParameterGroup ParameterGroup { get; set; } = BuiltInParameterGroup.PG_INVALID;

        internal StorageType StorageType => Spec.Empty() ? Specs.StorageOf(LegacyParameterType) : Specs.StorageOf(Spec);
    }

    public partial class InternalDefinition : Definition
    {
        /// <summary>Stand-in host: the definition of a built-in or project parameter.</summary>
        public InternalDefinition(string name, ForgeTypeId spec, BuiltInParameter builtInParameter = BuiltInParameter.INVALID) : base(name, spec)
        {
            BuiltInParameter = builtInParameter;
        }

        internal InternalDefinition(string name, ParameterType legacyType) : base(name, new ForgeTypeId(), legacyType)
        {
            BuiltInParameter = BuiltInParameter.INVALID;
        }

        public BuiltInParameter BuiltInParameter { get; }
        public ForgeTypeId GetParameterTypeId() => BuiltInParameter != BuiltInParameter.INVALID ? ParameterUtils.GetParameterTypeId(BuiltInParameter) : new ForgeTypeId();
        public new ElementId Id => BuiltInParameter != BuiltInParameter.INVALID ? new ElementId(BuiltInParameter) : base.Id;
        public bool VariesAcrossGroups { get; set; }
    }

    public partial class ExternalDefinition : Definition
    {
        internal ExternalDefinition(ExternalDefinitionCreationOptions options, DefinitionGroup owner)
            : base(options.Name, options.Type, options.LegacyType)
        {
            GUID = options.GUID ?? Guid.NewGuid();
            Description = options.Description;
            Visible = options.Visible;
            UserModifiable = options.UserModifiable;
            OwnerGroup = owner;
        }

        public Guid GUID { get; }
        public string Description { get; }
        public bool Visible { get; }
        public bool UserModifiable { get; }
        public DefinitionGroup OwnerGroup { get; }
    }

    public partial class ExternalDefinitionCreationOptions
    {
        public ExternalDefinitionCreationOptions(string name, ForgeTypeId dataType)
        {
            Name = name;
            Type = dataType ?? new ForgeTypeId();
        }

        public ExternalDefinitionCreationOptions(string name, ParameterType parameterType)
        {
            Name = name;
            Type = new ForgeTypeId();
            LegacyType = parameterType;
        }

        public string Name { get; set; }
        public ForgeTypeId Type { get; set; }
        internal ParameterType LegacyType { get; set; } = ParameterType.Invalid;
        public ForgeTypeId GetDataType() => Type;
        public Guid? GUID { get; set; }
        public string Description { get; set; } = string.Empty;
        public bool Visible { get; set; } = true;
        public bool UserModifiable { get; set; } = true;
        public bool HideWhenNoValue { get; set; }
    }

    /// <summary>A shared-parameter file; the stand-in keeps it in memory for the session, keyed by path.</summary>
    public partial class DefinitionFile
    {
        private static readonly Dictionary<string, DefinitionFile> s_open = new Dictionary<string, DefinitionFile>(StringComparer.OrdinalIgnoreCase);

        private DefinitionFile(string filename) { Filename = filename; Groups = new DefinitionGroups(this); }

        internal static DefinitionFile Open(string filename)
        {
            if (string.IsNullOrEmpty(filename)) return null;
            lock (s_open)
            {
                if (!s_open.TryGetValue(filename, out DefinitionFile file)) s_open[filename] = file = new DefinitionFile(filename);
                return file;
            }
        }

        public string Filename { get; }
        public DefinitionGroups Groups { get; }
    }

    public partial class DefinitionGroups : IEnumerable
    {
        private readonly List<DefinitionGroup> m_groups = new List<DefinitionGroup>();
        internal DefinitionGroups(DefinitionFile file) { File = file; }
        internal DefinitionFile File { get; }

        public int Size => m_groups.Count;
        public bool IsEmpty => m_groups.Count == 0;
        public DefinitionGroup get_Item(string name) => m_groups.FirstOrDefault(g => g.Name == name);
        public DefinitionGroup Create(string name)
        {
            if (get_Item(name) != null) throw new ArgumentException("A group named '" + name + "' exists.", nameof(name));
            DefinitionGroup group = new DefinitionGroup(name);
            m_groups.Add(group);
            return group;
        }
        public bool Contains(DefinitionGroup group) => m_groups.Contains(group);
        public IEnumerator GetEnumerator() => m_groups.GetEnumerator();
    }

    public partial class DefinitionGroup
    {
        internal DefinitionGroup(string name) { Name = name; Definitions = new Definitions(this); }
        public string Name { get; }
        public Definitions Definitions { get; }
    }

    public partial class Definitions : IEnumerable
    {
        private readonly List<Definition> m_items = new List<Definition>();
        private readonly DefinitionGroup m_owner;
        internal Definitions(DefinitionGroup owner) { m_owner = owner; }

        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public Definition get_Item(string name) => m_items.FirstOrDefault(d => d.Name == name);
        public bool Contains(Definition definition) => m_items.Contains(definition);

        public Definition Create(ExternalDefinitionCreationOptions option)
        {
            if (get_Item(option.Name) != null) throw new ArgumentException("A definition named '" + option.Name + "' exists in the group.");
            ExternalDefinition definition = new ExternalDefinition(option, m_owner);
            m_items.Add(definition);
            return definition;
        }

        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    public abstract partial class Binding
    {
    }

    public abstract partial class ElementBinding : Binding
    {
        protected ElementBinding() { Categories = new CategorySet(); }
        protected ElementBinding(CategorySet categories) { Categories = categories ?? new CategorySet(); }
        public CategorySet Categories { get; set; }
    }

    public partial class InstanceBinding : ElementBinding
    {
        public InstanceBinding() { }
        public InstanceBinding(CategorySet categories) : base(categories) { }
    }

    public partial class TypeBinding : ElementBinding
    {
        public TypeBinding() { }
        public TypeBinding(CategorySet categories) : base(categories) { }
    }

    /// <summary>
    /// The document's parameter bindings. Binding a definition adds a parameter of it to every element of a
    /// bound category (instances for an instance binding, types for a type binding), now and when added later.
    /// </summary>
    public partial class BindingMap : IEnumerable
    {
        private readonly List<KeyValuePair<Definition, Binding>> m_items = new List<KeyValuePair<Definition, Binding>>();
        private readonly Document m_document;
        internal BindingMap(Document document) { m_document = document; }

        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;

        public bool Contains(Definition key) => m_items.Any(kv => Same(kv.Key, key));
        public Binding get_Item(Definition key) => m_items.FirstOrDefault(kv => Same(kv.Key, key)).Value;

        public bool Insert(Definition key, Binding item, ForgeTypeId parameterGroup)
        {
            m_document.EnsureModifiable();
            if (key == null || !(item is ElementBinding) || Contains(key)) return false;
            key.Group = parameterGroup ?? new ForgeTypeId();
            m_items.Add(new KeyValuePair<Definition, Binding>(key, item));
            foreach (Element element in m_document.AllElements()) Apply(element, key, (ElementBinding)item);
            return true;
        }

        public bool Insert(Definition key, Binding item, BuiltInParameterGroup parameterGroup)
        {
            bool inserted = Insert(key, item, new ForgeTypeId());
            if (inserted) key.ParameterGroup = parameterGroup;
            return inserted;
        }

        public bool Insert(Definition key, Binding item) => Insert(key, item, GroupTypeId.Data);

        public bool ReInsert(Definition key, Binding item, ForgeTypeId parameterGroup)
        {
            Remove(key);
            return Insert(key, item, parameterGroup);
        }

        public bool ReInsert(Definition key, Binding item) => ReInsert(key, item, key.GetGroupTypeId());

        public bool Remove(Definition key) => m_items.RemoveAll(kv => Same(kv.Key, key)) > 0;
        public void Clear() => m_items.Clear();

        public IEnumerator GetEnumerator() => m_items.Select(kv => kv.Key).GetEnumerator();
        public DefinitionBindingMapIterator ForwardIterator() => new DefinitionBindingMapIterator(m_items);

        internal void ApplyAll(Element element)
        {
            foreach (var kv in m_items) Apply(element, kv.Key, (ElementBinding)kv.Value);
        }

        private static void Apply(Element element, Definition definition, ElementBinding binding)
        {
            if (element.Category == null || !binding.Categories.Contains(element.Category)) return;
            bool isType = element is ElementType;
            if (isType != (binding is TypeBinding)) return;
            if (element.get_Parameter(definition) == null) element.AddParameter(new Parameter(definition));
        }

        private static bool Same(Definition a, Definition b) =>
            ReferenceEquals(a, b) || (a is ExternalDefinition ea && b is ExternalDefinition eb && ea.GUID == eb.GUID) || (a != null && b != null && a.Name == b.Name && !(a is ExternalDefinition) && !(b is ExternalDefinition));
    }

    public partial class DefinitionBindingMapIterator : IEnumerator
    {
        private readonly IList<KeyValuePair<Definition, Binding>> m_items;
        private int m_index = -1;
        internal DefinitionBindingMapIterator(IList<KeyValuePair<Definition, Binding>> items) { m_items = items; }
        public object Current => m_items[m_index].Value;
        public Definition Key => m_items[m_index].Key;
        public bool MoveNext() => ++m_index < m_items.Count;
        public void Reset() => m_index = -1;
    }

    public partial class FamilyParameter
    {
        internal FamilyParameter(Definition definition, bool isInstance)
        {
            Definition = definition;
            IsInstance = isInstance;
            UnitTypeId = Specs.DefaultUnitOf(definition.GetDataType());
        }

        public Definition Definition { get; }
        public ElementId Id => (Definition as InternalDefinition)?.Id ?? Definition.Id;
        public bool IsInstance { get; internal set; }
        public bool IsShared => Definition is ExternalDefinition;
        public Guid GUID => (Definition as ExternalDefinition)?.GUID ?? throw new InvalidOperationException("The parameter is not shared.");
        public StorageType StorageType => Definition.StorageType;
        public bool IsReadOnly { get; set; }
        public string Formula { get; internal set; }
        public ForgeTypeId UnitTypeId { get; set; }
        public ForgeTypeId GetUnitTypeId() => UnitTypeId;
        public DisplayUnitType DisplayUnitType { get; set; } = DisplayUnitType.DUT_UNDEFINED;
    }

    public partial class FamilyParameterSet : IEnumerable
    {
        private readonly List<FamilyParameter> m_items;
        internal FamilyParameterSet(IEnumerable<FamilyParameter> items) { m_items = items.ToList(); }
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    /// <summary>The parameters of a family document.</summary>
    public partial class FamilyManager
    {
        private readonly List<FamilyParameter> m_parameters = new List<FamilyParameter>();

        internal FamilyManager(Document document) { Document = document; }
        internal Document Document { get; }

        public FamilyParameterSet Parameters => new FamilyParameterSet(m_parameters);
        public IList<FamilyParameter> GetParameters() => m_parameters.ToList();

        public FamilyParameter get_Parameter(string name) => m_parameters.FirstOrDefault(p => p.Definition.Name == name);
        public FamilyParameter get_Parameter(Definition definition) => m_parameters.FirstOrDefault(p => ReferenceEquals(p.Definition, definition));
        public FamilyParameter get_Parameter(Guid guid) => m_parameters.FirstOrDefault(p => p.IsShared && p.GUID == guid);
        public FamilyParameter get_Parameter(BuiltInParameter builtInParameter) =>
            m_parameters.FirstOrDefault(p => builtInParameter != BuiltInParameter.INVALID && (p.Definition as InternalDefinition)?.BuiltInParameter == builtInParameter);
        public FamilyParameter GetParameter(ForgeTypeId parameterTypeId) =>
            ParameterUtils.IsBuiltInParameter(parameterTypeId) ? get_Parameter(ParameterUtils.GetBuiltInParameter(parameterTypeId)) : null;

        /// <summary>Stand-in host: a built-in parameter the family starts with.</summary>
        public FamilyParameter AddBuiltInParameter(BuiltInParameter builtInParameter, ForgeTypeId spec, bool isInstance)
        {
            FamilyParameter parameter = new FamilyParameter(new InternalDefinition(builtInParameter.ToString(), spec, builtInParameter), isInstance);
            m_parameters.Add(parameter);
            return parameter;
        }

        public FamilyParameter AddParameter(ExternalDefinition familyDefinition, ForgeTypeId groupTypeId, bool isInstance)
        {
            familyDefinition.Group = groupTypeId ?? new ForgeTypeId();
            return Add(familyDefinition, isInstance);
        }

        public FamilyParameter AddParameter(string parameterName, ForgeTypeId groupTypeId, ForgeTypeId specTypeId, bool isInstance)
        {
            InternalDefinition definition = new InternalDefinition(parameterName, specTypeId) { Group = groupTypeId ?? new ForgeTypeId() };
            return Add(definition, isInstance);
        }

        public FamilyParameter AddParameter(ExternalDefinition familyDefinition, BuiltInParameterGroup parameterGroup, bool isInstance)
        {
            familyDefinition.ParameterGroup = parameterGroup;
            return Add(familyDefinition, isInstance);
        }

        public FamilyParameter AddParameter(string parameterName, BuiltInParameterGroup parameterGroup, ParameterType parameterType, bool isInstance)
        {
            InternalDefinition definition = new InternalDefinition(parameterName, parameterType) { ParameterGroup = parameterGroup };
            return Add(definition, isInstance);
        }

        private FamilyParameter Add(Definition definition, bool isInstance)
        {
            if (!Document.IsFamilyDocument) throw new InvalidOperationException("The document is not a family document.");
            Document.EnsureModifiable();
            if (get_Parameter(definition.Name) != null) throw new InvalidOperationException("A parameter named '" + definition.Name + "' exists.");
            FamilyParameter parameter = new FamilyParameter(definition, isInstance);
            m_parameters.Add(parameter);
            return parameter;
        }

        public void RemoveParameter(FamilyParameter familyParameter) => m_parameters.Remove(familyParameter);
    }
}
