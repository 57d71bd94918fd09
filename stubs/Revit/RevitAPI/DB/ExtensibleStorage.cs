// Stand-in for the Revit API (RevitAPI.dll): extensible storage. Schemas are registered for the session;
// entities hold field values and are stored on elements. Values with a unit are kept in internal units.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public enum AccessLevel
    {
        Public = 1,
        Vendor = 2,
        Application = 3,
    }

    public enum ContainerType
    {
        Simple = 0,
        Array = 1,
        Map = 2,
    }

    public partial class Schema
    {
        private static readonly Dictionary<Guid, Schema> s_registered = new Dictionary<Guid, Schema>();
        private readonly List<Field> m_fields;

        internal Schema(SchemaBuilder builder)
        {
            GUID = builder.Guid;
            SchemaName = builder.Name;
            VendorId = builder.VendorId;
            Documentation = builder.Documentation;
            ReadAccessLevel = builder.ReadAccess;
            WriteAccessLevel = builder.WriteAccess;
            m_fields = builder.Fields.Select(f => new Field(this, f)).ToList();
        }

        public Guid GUID { get; }
        public string SchemaName { get; }
        public string VendorId { get; }
        public string Documentation { get; }
        public AccessLevel ReadAccessLevel { get; }
        public AccessLevel WriteAccessLevel { get; }
        public bool IsValidObject => true;

        public static Schema Lookup(Guid guid)
        {
            lock (s_registered) return s_registered.TryGetValue(guid, out Schema schema) ? schema : null;
        }

        public static IList<Schema> ListSchemas()
        {
            lock (s_registered) return s_registered.Values.ToList();
        }

        internal static Schema Register(SchemaBuilder builder)
        {
            lock (s_registered)
            {
                if (s_registered.ContainsKey(builder.Guid)) throw new InvalidOperationException("A schema with GUID " + builder.Guid + " already exists.");
                Schema schema = new Schema(builder);
                s_registered[schema.GUID] = schema;
                return schema;
            }
        }

        public Field GetField(string fieldName) => m_fields.FirstOrDefault(f => f.FieldName == fieldName);
        public IList<Field> ListFields() => m_fields.ToList();
        /// <summary>
        /// Both always give true whatever the access levels or vendor id. Revit refuses Vendor or
        /// Application access to an add-in whose vendor or application does not match.
        /// </summary>
        public bool ReadAccessGranted() => true;
        public bool WriteAccessGranted() => true;
    }

    public partial class SchemaBuilder
    {
        internal readonly List<FieldBuilder> Fields = new List<FieldBuilder>();

        public SchemaBuilder(Guid guid) { Guid = guid; }

        internal Guid Guid { get; }
        internal string Name { get; private set; }
        internal string VendorId { get; private set; } = string.Empty;
        internal string Documentation { get; private set; } = string.Empty;
        internal AccessLevel ReadAccess { get; private set; } = AccessLevel.Public;
        internal AccessLevel WriteAccess { get; private set; } = AccessLevel.Public;

        /// <summary>
        /// Accepts any name. Revit checks that a schema name starts with a letter and holds only
        /// letters, digits and underscores; here a missing name shows up only in Ready and Finish.
        /// </summary>
        public SchemaBuilder SetSchemaName(string name) { Name = name; return this; }
        public SchemaBuilder SetVendorId(string vendorId) { VendorId = vendorId; return this; }
        public SchemaBuilder SetDocumentation(string documentation) { Documentation = documentation; return this; }
        public SchemaBuilder SetReadAccessLevel(AccessLevel readAccessLevel) { ReadAccess = readAccessLevel; return this; }
        public SchemaBuilder SetWriteAccessLevel(AccessLevel writeAccessLevel) { WriteAccess = writeAccessLevel; return this; }
        /// <summary>
        /// The application GUID is dropped, so Application access names no application here, while
        /// Revit keeps it to decide which add-in may use the schema.
        /// </summary>
        public SchemaBuilder SetApplicationGUID(Guid applicationGUID) => this;

        /// <summary>
        /// Only duplicate names are refused. Revit also throws for a field name that is not a valid
        /// identifier, or a value type outside its supported set such as bool, int, double, string,
        /// Guid, ElementId, XYZ, UV or Entity.
        /// </summary>
        public FieldBuilder AddSimpleField(string fieldName, Type fieldType) => Add(new FieldBuilder(fieldName, fieldType, ContainerType.Simple));
        public FieldBuilder AddArrayField(string fieldName, Type fieldType) => Add(new FieldBuilder(fieldName, fieldType, ContainerType.Array));
        public FieldBuilder AddMapField(string fieldName, Type keyType, Type valueType) => Add(new FieldBuilder(fieldName, valueType, ContainerType.Map) { KeyType = keyType });

        private FieldBuilder Add(FieldBuilder field)
        {
            if (Fields.Any(f => f.Name == field.Name)) throw new ArgumentException("The schema already has a field named " + field.Name + ".");
            Fields.Add(field);
            return field;
        }

        public bool Ready() => !string.IsNullOrEmpty(Name);

        public Schema Finish()
        {
            if (string.IsNullOrEmpty(Name)) throw new InvalidOperationException("The schema needs a name.");
            if (WriteAccess == AccessLevel.Vendor && string.IsNullOrEmpty(VendorId)) throw new InvalidOperationException("Vendor write access needs a vendor id.");
            return Schema.Register(this);
        }
    }

    public partial class FieldBuilder
    {
        internal FieldBuilder(string name, Type valueType, ContainerType containerType)
        {
            Name = name; ValueType = valueType; ContainerType = containerType;
        }

        internal string Name { get; }
        internal Type ValueType { get; }
        internal Type KeyType { get; set; }
        internal ContainerType ContainerType { get; }
        internal string Documentation { get; private set; } = string.Empty;
        internal ForgeTypeId Spec { get; private set; } = new ForgeTypeId();
        internal UnitType UnitType { get; private set; } = UnitType.UT_Undefined;

        public FieldBuilder SetDocumentation(string documentation) { Documentation = documentation; return this; }
        public FieldBuilder SetSpec(ForgeTypeId specTypeId) { Spec = specTypeId ?? new ForgeTypeId(); return this; }
        public FieldBuilder SetUnitType(UnitType unitType) { UnitType = unitType; return this; }
        public bool NeedsUnits() => ValueType == typeof(double) || ValueType == typeof(float) || ValueType == typeof(XYZ) || ValueType == typeof(UV);
    }

    public partial class Field
    {
        internal Field(Schema schema, FieldBuilder builder)
        {
            Schema = schema;
            FieldName = builder.Name;
            ValueType = builder.ValueType;
            KeyType = builder.KeyType;
            ContainerType = builder.ContainerType;
            Documentation = builder.Documentation;
            Spec = builder.Spec;
            UnitType = builder.UnitType;
        }

        public Schema Schema { get; }
        public string FieldName { get; }
        public Type ValueType { get; }
        public Type KeyType { get; }
        public ContainerType ContainerType { get; }
        public string Documentation { get; }
        internal ForgeTypeId Spec { get; }
        public UnitType UnitType { get; }
        public ForgeTypeId GetSpecTypeId() => Spec;
        public bool IsValidObject => true;

        internal bool HasUnits => !Spec.Empty() || UnitType != UnitType.UT_Undefined;
    }

    /// <summary>
    /// Field values for one schema. A field with a spec stores numbers in internal units: its values are set and
    /// read with a unit, and a unit given for a field without a spec is refused, as the host does.
    /// </summary>
    public partial class Entity
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public Entity() { }
        public Entity(Schema schema) { Schema = schema ?? throw new ArgumentNullException(nameof(schema)); }
        public Entity(Guid guid) : this(Schema.Lookup(guid)) { }

        public Schema Schema { get; }
        public Guid SchemaGUID => Schema?.GUID ?? Guid.Empty;
        public bool IsValid() => Schema != null;
        public bool IsValidObject => true;
        public bool ReadAccessGranted() => Schema != null;
        public bool WriteAccessGranted() => Schema != null;

        internal Entity Copy()
        {
            Entity copy = Schema == null ? new Entity() : new Entity(Schema);
            foreach (var kv in m_values) copy.m_values[kv.Key] = kv.Value;
            return copy;
        }

        private Field FieldOf(string fieldName)
        {
            if (Schema == null) throw new InvalidOperationException("The entity is not valid.");
            return Schema.GetField(fieldName) ?? throw new ArgumentException("The schema has no field named " + fieldName + ".", nameof(fieldName));
        }

        private Field Check(Field field)
        {
            if (Schema == null) throw new InvalidOperationException("The entity is not valid.");
            if (field == null || field.Schema.GUID != Schema.GUID) throw new ArgumentException("The field does not belong to the entity's schema.", nameof(field));
            return field;
        }

        public FieldType Get<FieldType>(string fieldName) => Get<FieldType>(FieldOf(fieldName));
        public FieldType Get<FieldType>(Field field) => Read<FieldType>(Check(field), null);
        public FieldType Get<FieldType>(string fieldName, ForgeTypeId unitTypeId) => Get<FieldType>(FieldOf(fieldName), unitTypeId);
        public FieldType Get<FieldType>(Field field, ForgeTypeId unitTypeId) => Read<FieldType>(Check(field), unitTypeId ?? new ForgeTypeId());
        public FieldType Get<FieldType>(string fieldName, DisplayUnitType displayUnitType) => Get<FieldType>(FieldOf(fieldName), LegacyUnits.ToUnit(displayUnitType));
        public FieldType Get<FieldType>(Field field, DisplayUnitType displayUnitType) => Get<FieldType>(field, LegacyUnits.ToUnit(displayUnitType));

        public void Set<FieldType>(string fieldName, FieldType value) => Set(FieldOf(fieldName), value);
        public void Set<FieldType>(Field field, FieldType value) => Write(Check(field), value, null);
        public void Set<FieldType>(string fieldName, FieldType value, ForgeTypeId unitTypeId) => Set(FieldOf(fieldName), value, unitTypeId);
        public void Set<FieldType>(Field field, FieldType value, ForgeTypeId unitTypeId) => Write(Check(field), value, unitTypeId ?? new ForgeTypeId());
        public void Set<FieldType>(string fieldName, FieldType value, DisplayUnitType displayUnitType) => Set(FieldOf(fieldName), value, LegacyUnits.ToUnit(displayUnitType));
        public void Set<FieldType>(Field field, FieldType value, DisplayUnitType displayUnitType) => Set(field, value, LegacyUnits.ToUnit(displayUnitType));

        public void Clear(string fieldName) => m_values.Remove(FieldOf(fieldName).FieldName);

        private void Write<T>(Field field, T value, ForgeTypeId unit)
        {
            if (field.ContainerType == ContainerType.Simple && typeof(T) != field.ValueType)
                throw new ArgumentException("The field holds " + field.ValueType.Name + ", not " + typeof(T).Name + ".");
            object stored = value;
            if (unit != null)
            {
                if (!field.HasUnits) throw new ArgumentException("The field " + field.FieldName + " has no spec, so it takes no unit.");
                stored = ToInternal(value, unit);
            }
            else if (field.HasUnits && field.ContainerType == ContainerType.Simple)
            {
                throw new ArgumentException("The field " + field.FieldName + " has a spec, so a unit is needed.");
            }
            m_values[field.FieldName] = stored;
        }

        private FieldType Read<FieldType>(Field field, ForgeTypeId unit)
        {
            if (unit != null && !field.HasUnits) throw new ArgumentException("The field " + field.FieldName + " has no spec, so it takes no unit.");
            if (!m_values.TryGetValue(field.FieldName, out object value))
            {
                if (typeof(FieldType) == typeof(string)) return (FieldType)(object)string.Empty;
                return default(FieldType);
            }
            if (unit != null) value = FromInternal(value, unit);
            return (FieldType)value;
        }

        private static object ToInternal(object value, ForgeTypeId unit)
        {
            if (!UnitUtils.IsUnit(unit)) return value;
            switch (value)
            {
                case double d: return UnitUtils.ConvertToInternalUnits(d, unit);
                case float f: return (float)UnitUtils.ConvertToInternalUnits(f, unit);
                case XYZ p: return new XYZ(UnitUtils.ConvertToInternalUnits(p.X, unit), UnitUtils.ConvertToInternalUnits(p.Y, unit), UnitUtils.ConvertToInternalUnits(p.Z, unit));
                default: return value;
            }
        }

        private static object FromInternal(object value, ForgeTypeId unit)
        {
            if (!UnitUtils.IsUnit(unit)) return value;
            switch (value)
            {
                case double d: return UnitUtils.ConvertFromInternalUnits(d, unit);
                case float f: return (float)UnitUtils.ConvertFromInternalUnits(f, unit);
                case XYZ p: return new XYZ(UnitUtils.ConvertFromInternalUnits(p.X, unit), UnitUtils.ConvertFromInternalUnits(p.Y, unit), UnitUtils.ConvertFromInternalUnits(p.Z, unit));
                default: return value;
            }
        }
    }
}
