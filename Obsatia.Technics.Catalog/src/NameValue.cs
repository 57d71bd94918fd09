/*
 * Named value that stores an object and classifies it. The ObjectValue setter picks the
 * ParameterType and fills the string or double cache. DoubleValue and StringValue set through it.
 * GetValue reads the caches back for strings and doubles.
 */
using System;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    [DoNotPruneTypeAttribute]
    [DoNotObfuscateTypeAttribute]
    public class NameValue
    {
        /// <summary>
        /// The value types by the names callers use for them.
        /// </summary>
        public static class NameValueType
        {
            /// <summary>
            /// Callers' name for the numerical parameter type.
            /// </summary>
            public const ParameterType Float = ParameterType.Numerical;
        }

        string m_name = "";
        string m_description = "";
        ParameterType m_parameterType;
        object m_objectValue;
        double m_doubleValue;
        string m_stringValue = "";

        public NameValue()
        {
        }

        public NameValue(string name, double doubleValue)
        {
            m_name = name;
            ObjectValue = doubleValue;
        }

        public NameValue(string name, bool boolValue)
        {
            m_name = name;
            ObjectValue = boolValue;
        }

        public NameValue(string name, int intValue)
        {
            m_name = name;
            // Cast to double so the value is classified Numerical and GetValue later returns a
            // double.
            ObjectValue = (double)intValue;
        }

        public NameValue(string name, string stringValue)
        {
            m_name = name;
            ObjectValue = stringValue;
        }

        public NameValue(string name, object value)
        {
            m_name = name;
            ObjectValue = value;
        }

        public override string ToString()
        {
            return Name;
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string Description
        {
            set
            {
                m_description = value;
            }
            get
            {
                // Falls back to the name when no description was set.
                if (string.IsNullOrEmpty(m_description)) return m_name;
                return m_description;
            }
        }

        public Type GetValueType()
        {
            Type tType = null;
            if (m_objectValue == null)
            {
                return tType;
            }
            tType = m_objectValue.GetType();
            return tType;
        }

        public object GetValue()
        {
            if (m_objectValue == null)
                return null;
            // Strings and doubles come from the caches filled by the ObjectValue setter, not from
            // the stored object.
            if (m_objectValue.GetType() == typeof(string))
                return m_stringValue;
            if (m_objectValue.GetType() == typeof(double))
                return m_doubleValue;
            if (m_objectValue.GetType() == typeof(bool))
                return (bool)m_objectValue;
            return m_objectValue;
        }

        public ParameterType Type
        {
            set { m_parameterType = value; }
            get { return m_parameterType; }
        }

        public object ObjectValue
        {
            set
            {
                m_objectValue = value;
                // Null clears the string cache and counts as Text. A bool sets Boolean without
                // touching either cache. Any other type leaves the type and caches as they were.
                if (m_objectValue == null)
                {
                    m_stringValue = string.Empty;
                    m_parameterType = ParameterType.Text;
                    return;
                }
                if (m_objectValue.GetType() == typeof(string))
                {
                    m_stringValue = (string)value;
                    m_parameterType = ParameterType.Text;
                    return;
                }
                // Boxed ints can only arrive through the object constructor or this setter; they
                // are converted and stored as doubles.
                if (m_objectValue.GetType() == typeof(double) || m_objectValue.GetType() == typeof(int))
                {
                    m_doubleValue = Convert.ToDouble(value);
                    m_parameterType = ParameterType.Numerical;
                    return;
                }
                if (m_objectValue.GetType() == typeof(bool))
                {
                    m_parameterType = ParameterType.Boolean;
                    return;
                }
            }
            get { return m_objectValue; }
        }

        public double DoubleValue
        {
            set
            {
                m_doubleValue = value;
                ObjectValue = value;
            }
            get
            {
                return m_doubleValue;
            }
        }

        public string StringValue
        {
            set
            {
                m_stringValue = (string)value;
                ObjectValue = m_stringValue;
            }
            get
            {
                // An empty cache falls back to the object's own text, for example 2.5 stored as a
                // double reads back as its ToString.
                if (string.IsNullOrEmpty(m_stringValue))
                {
                    return ObjectValue.ToString();
                }
                return m_stringValue;
            }
        }
    }
}
