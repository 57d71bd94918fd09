using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// This class holds a list of possible values to be chossen from.
    /// </summary>
    [Serializable()]
    [SmartAssembly.Attributes.DoNotPruneTypeAttribute()]
    public class ChooseList
    {
        string m_code = "";
        string m_description = "";
        PropertyName m_propertyName = null;
        NameValueCollection m_nameValueList = null;
        ParameterType m_type = ParameterType.NumericalList;
        bool m_demanded = false;

        /// <summary>
        /// Empty constructor needed by xmlSerialize.
        /// </summary>
        public ChooseList()
        {
        }

        /// <summary>
        /// Type stays NumericalList here whatever the values are; only SetValue derives it.
        /// </summary>
        public ChooseList(string code, string description, NameValueCollection nameValueList)
        {
            m_code = code;
            m_description = description;
            m_nameValueList = nameValueList;
        }

        public NameValueCollection GetValue()
        {
            return m_nameValueList;
        }

        public IList GetValueList()
        {
            if (m_nameValueList == null)
            {
                return null;
            }

            IList result = new List<NameValue>();

            foreach (NameValue nv in m_nameValueList)
            {
                result.Add(nv);
            }

            return result;
        }

        /// <summary>
        /// Retreives a list containing the value of all NameValue items in the NameValueCollection (disregarding Names).
        /// </summary>
        public object GetValueItemList()
        {
            // Any type other than TextList yields doubles. A null list throws here, unlike the
            // lookups below, which return null.
            if(m_type ==  ParameterType.TextList)
            {
                System.Collections.Generic.IList<string> result = new System.Collections.Generic.List<string>();
                foreach(NameValue nv in m_nameValueList)
                {
                    result.Add(nv.StringValue);
                }
                return result;
            }
            else
            {
                System.Collections.Generic.IList<double> result = new System.Collections.Generic.List<double>();
                foreach(NameValue nv in m_nameValueList)
                {
                    result.Add(nv.DoubleValue);
                }
                return result;
            }
        }

        /// <summary>
        /// Get the name of a value item in the choosen NameValueCollection.
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>The associated name. <c>null</c> if no NameValueCollection exists, if the type of the provided value is unknown, or if no name is found for the provided value.</returns>
        public string GetNameForValue(object value)
        {
            // sanity check
            string result = null;
            if(m_nameValueList == null)
                return result;

            // Dimensions represent their value with a double...
            if (value.GetType() == typeof(double))
            {
                double d = (double)value;
                // For a double with no match, the number's text is returned instead of null.
                result = d.ToString();

                foreach (NameValue nv in m_nameValueList)
                {
                    if (nv.DoubleValue == d)
                    {
                        return nv.Name;
                    }
                }
            }
                // ...and string
            else if (value.GetType() == typeof(string))
            {
                string s = (string)value;

                foreach (NameValue nv in m_nameValueList)
                {
                    if (nv.StringValue == s)
                    {
                        return nv.Name;
                    }
                }
            }
                // ... and booleans.
            else if (value.GetType() == typeof(bool))
            {
                bool b = (bool)value;

                foreach (NameValue nv in m_nameValueList)
                {
                    // The cast throws when a stored value is not a bool.
                    if ((bool)nv.ObjectValue == b)
                    {
                        return nv.Name;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Get the NameValue pair, given a value.
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>The NameValue from choosen NameValueCollection. <c>null</c> if no NameValueList exists, or if value was not found.</returns>
        public NameValue GetNameValueForValue(object value)
        {
            // sanity check
            NameValue result = null;
            if (m_nameValueList == null)
                return result;

            foreach (NameValue nv in m_nameValueList)
            {
                if(nv.Type == NameValue.NameValueType.Float)
                {
                    // The cast follows each entry's type, so a value of the wrong type throws
                    // InvalidCastException and does not return null.
                    double d = (double)value;
                    double valueD = nv.DoubleValue;
                    if(valueD.Equals(d))
                        return nv;
                }
                else
                {
                    string s = (string)value;
                    if(nv.StringValue.Equals(s))
                        return nv;
                }
            }

            return result;
        }

        /// <summary>
        /// Get the value item by its name, in the choosen NameValueCollection.
        /// </summary>
        /// <param name="name">The value item name</param>
        /// <returns>The associated value item. <c>null</c> if no NameValueCollection exists, or if no index can be found for the provided name.</returns>
        public object GetValueForName(string name)
        {
            object result = null;

            // sanity check
            if(m_nameValueList == null)
                return result;

            foreach (NameValue nv in m_nameValueList)
            {
                if (nv.Name == name)
                {
                    return nv.ObjectValue;
                }
            }

            return result;
        }

        /// <summary>
        /// Get the NameValue pair by its name, in the choosen NameValueCollection.
        /// </summary>
        /// <param name="name">The value item name</param>
        /// <returns>The NameValue pair. <c>null</c> if no NameValueCollection exists, or if no index can be found for the provided name.</returns>
        public NameValue GetNameValueForName(string name)
        {
            NameValue result = null;
            // sanity check
            if (m_nameValueList == null)
                return result;

            foreach (NameValue nv in m_nameValueList)
            {
                if (nv.Name == name)
                {
                    return nv;
                }
            }

            return result;
        }

        public void SetValue(NameValueCollection value)
        {
            m_nameValueList = value;

            if (value != null && value.Count > 0)
            {
                // The type is taken from the first entry only. Example: a list starting with 12.5
                // becomes NumericalList even if later entries are text.
                if (value[0].ObjectValue.GetType() == typeof(double))
                    Type = ParameterType.NumericalList;
                else
                    Type = ParameterType.TextList;
            }
        }

        public string Code { get { return m_code; } set { m_code = value; } }

        public string Description { get { return m_description; } set { m_description = value; } }

        public override string ToString()
        {
            if(m_code == null)
                return "";
            return m_code;
        }

        public PropertyName PropertyName { get { return m_propertyName; } set { m_propertyName = value; } }

        public Type GetSystemType()
        {
            // Returns the collection's type, not the type of its values, and throws when no list
            // is set.
            return m_nameValueList.GetType();
        }
        public ParameterType Type { get { return m_type; } set { m_type = value; } }

        public NameValueCollection NameValueList
        {
            get { return m_nameValueList; }
            set { m_nameValueList = value; }
        }


        /// <summary>
        /// Demanded by another ChooseList. This is not to be set externally, simply to be replaced with the languagestring of code. 
        /// </summary>
        public bool Demanded
        {
            get { return m_demanded; }
            set { m_demanded = value; }
        }
    }
}
