using System;
using System.Reflection;

namespace RalneFen.UI
{
    /// <summary>
    /// Reads public instance properties by name.
    /// </summary>
    public static class ReflectionUtil
    {
        public static bool HasProperty(Type type, string propertyName)
        {
            return type.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance) != null;
        }

        /// <summary>The property's type, or null when the type has no such property.</summary>
        public static Type GetPropertyType(Type type, string propertyName)
        {
            return type.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance)?.PropertyType;
        }

        /// <summary>The property's value, or null when the object has no such property.</summary>
        public static object GetPropertyValue(object item, string propertyName)
        {
            return item?.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance)?.GetValue(item, null);
        }
    }
}
