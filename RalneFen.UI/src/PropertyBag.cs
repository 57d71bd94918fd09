/*
 * Lets a PropertyGrid edit properties that exist only as PropertySpec entries. The grid asks the
 * bag for descriptors through GetProperties, which turns each spec into a PropertySpecDescriptor
 * carrying category, description, editor and converter attributes. Reading a value raises GetValue
 * with the spec's default preset, so a handler may replace it. Writing raises SetValue with the
 * new value. PropertyTable keeps values in a table keyed by property name and still raises both
 * events after updating it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace RalneFen.UI
{
    /// <summary>
    /// One property a PropertyBag shows in a PropertyGrid: its name, type, category, description, default
    /// value, editor and converter, and the values it may take (EnumValues).
    /// </summary>
    public class PropertySpec
    {
        /// <summary>
        /// Only the basic fields are set here; EditorType, ConverterType, EnumValues and ReadOnly
        /// are set afterwards through their properties.
        /// </summary>
        public PropertySpec(string name, Type type, string category = null, string description = null, object defaultValue = null)
        {
            Name = name;
            Type = type;
            Category = category;
            Description = description;
            DefaultValue = defaultValue;
        }

        public string Name { get; set; }
        public Type Type { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public object DefaultValue { get; set; }
        public Type EditorType { get; set; }
        public Type ConverterType { get; set; }
        public string[] EnumValues { get; set; }
        public bool ReadOnly { get; set; }
    }

    /// <summary>
    /// An object whose properties are given at run time (Properties), for a PropertyGrid. The values are
    /// read and written through GetValue and SetValue.
    /// </summary>
    public class PropertyBag : ICustomTypeDescriptor
    {
        public List<PropertySpec> Properties { get; } = new List<PropertySpec>();

        public event EventHandler<PropertySpecEventArgs> GetValue;
        public event EventHandler<PropertySpecEventArgs> SetValue;

        protected virtual void OnGetValue(PropertySpecEventArgs e)
        {
            GetValue?.Invoke(this, e);
        }

        protected virtual void OnSetValue(PropertySpecEventArgs e)
        {
            SetValue?.Invoke(this, e);
        }

        /// <summary>The grid's view of one PropertySpec.</summary>
        public class PropertySpecDescriptor : PropertyDescriptor
        {
            private readonly PropertyBag m_bag;
            private readonly PropertySpec m_spec;

            public PropertySpecDescriptor(PropertySpec spec, PropertyBag bag, Attribute[] attributes) : base(spec.Name, attributes)
            {
                m_spec = spec;
                m_bag = bag;
            }

            public string[] EnumValues => m_spec.EnumValues;
            public override Type ComponentType => m_bag.GetType();
            public override bool IsReadOnly => m_spec.ReadOnly;
            /// <summary>
            /// A spec without a Type is shown as a string property.
            /// </summary>
            public override Type PropertyType => m_spec.Type ?? typeof(string);
            /// <summary>
            /// Reset is offered only when a non-null default differs from the current value.
            /// ShouldSerializeValue uses the same test, and the grid shows such values in bold.
            /// </summary>
            public override bool CanResetValue(object component) => m_spec.DefaultValue != null && !m_spec.DefaultValue.Equals(GetValue(component));
            public override bool ShouldSerializeValue(object component) => CanResetValue(component);
            public override void ResetValue(object component) => SetValue(component, m_spec.DefaultValue);

            public override object GetValue(object component)
            {
                // The default is preset so that, with no handler or none that sets Value, the grid
                // shows the default; a spec with no default then shows null.
                PropertySpecEventArgs e = new PropertySpecEventArgs(m_spec, m_spec.DefaultValue);
                m_bag.OnGetValue(e);
                return e.Value;
            }

            public override void SetValue(object component, object value)
            {
                m_bag.OnSetValue(new PropertySpecEventArgs(m_spec, value));
            }
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptor[] descriptors = Properties.Select(spec =>
            {
                List<Attribute> specAttributes = new List<Attribute>();
                // Attributes are added only for fields that are set, so a spec with none of them
                // gets no attributes and the grid files it under its default category.
                if (spec.Category != null) specAttributes.Add(new CategoryAttribute(spec.Category));
                if (spec.Description != null) specAttributes.Add(new DescriptionAttribute(spec.Description));
                // The editor is registered against UITypeEditor, the base type the PropertyGrid
                // asks for when it looks for a drop-down or dialog editor.
                if (spec.EditorType != null) specAttributes.Add(new EditorAttribute(spec.EditorType, typeof(System.Drawing.Design.UITypeEditor)));
                if (spec.ConverterType != null) specAttributes.Add(new TypeConverterAttribute(spec.ConverterType));
                return (PropertyDescriptor)new PropertySpecDescriptor(spec, this, specAttributes.ToArray());
            }).ToArray();
            return new PropertyDescriptorCollection(descriptors);
        }

        public PropertyDescriptorCollection GetProperties() => GetProperties(new Attribute[0]);
        public AttributeCollection GetAttributes() => TypeDescriptor.GetAttributes(this, true);
        public string GetClassName() => TypeDescriptor.GetClassName(this, true);
        public string GetComponentName() => TypeDescriptor.GetComponentName(this, true);
        public TypeConverter GetConverter() => TypeDescriptor.GetConverter(this, true);
        public EventDescriptor GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);
        /// <summary>
        /// The first spec, if there is one, is the default property the grid selects.
        /// </summary>
        public PropertyDescriptor GetDefaultProperty() => Properties.Count > 0 ? GetProperties()[0] : null;
        public object GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);
        public EventDescriptorCollection GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);
        public EventDescriptorCollection GetEvents() => TypeDescriptor.GetEvents(this, true);
        /// <summary>
        /// The bag owns each of its properties, so the grid hands the bag itself to the
        /// descriptors' GetValue and SetValue.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd) => this;
    }

    public class PropertySpecEventArgs : EventArgs
    {
        public PropertySpecEventArgs(PropertySpec property, object value)
        {
            Property = property;
            Value = value;
        }

        public PropertySpec Property { get; }
        public object Value { get; set; }
    }

    /// <summary>A PropertyBag that keeps its values itself, by property name.</summary>
    public class PropertyTable : PropertyBag
    {
        private readonly Hashtable m_values = new Hashtable();

        /// <summary>
        /// Reading a key that was never set gives null, as Hashtable does for a missing key.
        /// Writing through the indexer does not raise SetValue.
        /// </summary>
        public object this[string key]
        {
            get { return m_values[key]; }
            set { m_values[key] = value; }
        }

        protected override void OnGetValue(PropertySpecEventArgs e)
        {
            // A stored value replaces the default. The base then raises GetValue, so an attached
            // handler can still override what the table holds.
            if (m_values.ContainsKey(e.Property.Name))
            {
                e.Value = m_values[e.Property.Name];
            }
            base.OnGetValue(e);
        }

        protected override void OnSetValue(PropertySpecEventArgs e)
        {
            // The value is stored before the event is raised, so a SetValue handler already finds
            // it in the table. Specs that share a name share one entry.
            m_values[e.Property.Name] = e.Value;
            base.OnSetValue(e);
        }
    }
}
