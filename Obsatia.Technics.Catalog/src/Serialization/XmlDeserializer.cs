/*
 * Rebuilds an object graph from an XML document, one element at a time and recursively. A null
 * marker wins first; then the type attribute selects a simple type read from text, an array or
 * IList filled from item children, or an object whose members are filled child by child through
 * XmlSerializer.GetMembers. Assemblies must be registered before Deserialize is called, because an
 * unregistered type's name falls back to Type.GetType. That fallback only searches mscorlib and
 * the assembly this class is in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace Obsatia.Technics.Serialization
{
    /// <summary>
    /// Reads XML written by XmlSerializer back into objects. Types are looked up by full name in
    /// the registered assemblies, then in mscorlib.
    /// </summary>
    public class XmlDeserializer : IDisposable
    {
        /// <summary>
        /// Searched in registration order, and the first assembly that knows a type name wins;
        /// duplicates and null are ignored.
        /// </summary>
        private readonly List<Assembly> m_assemblies = new List<Assembly>();

        public void RegisterAssembly(Assembly assembly)
        {
            if (assembly != null && !m_assemblies.Contains(assembly))
                m_assemblies.Add(assembly);
        }

        public object Deserialize(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            // Load errors, such as a missing file or malformed XML, pass through to the caller.
            doc.Load(fileName);
            return Deserialize(doc);
        }

        public object Deserialize(XmlDocument xmlDoc)
        {
            if (xmlDoc == null || xmlDoc.DocumentElement == null)
                return null;
            return ReadValue(xmlDoc.DocumentElement);
        }

        private object ReadValue(XmlElement element)
        {
            // Checked before the type, so a null element needs no type attribute.
            if (element.GetAttribute(XmlSerializer.NullAttribute) == "true")
                return null;
            Type type = ResolveType(element.GetAttribute(XmlSerializer.TypeAttribute));
            // An unknown type yields null, and for a member this overwrites its constructed value
            // with null.
            if (type == null)
                return null;
            if (XmlSerializer.IsSimple(type))
                return FromText(type, element.InnerText);

            if (type.IsArray)
            {
                List<object> items = ReadItems(element);
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++)
                    array.SetValue(items[i], i);
                return array;
            }

            // Passing true lets types with a non-public parameterless constructor be created.
            object value = Activator.CreateInstance(type, true);
            // A list is filled only through Add; its other members are not read.
            if (value is IList)
            {
                foreach (object item in ReadItems(element))
                    ((IList)value).Add(item);
                return value;
            }

            // Members with no matching child element keep the values their constructor gave them.
            foreach (MemberInfo member in XmlSerializer.GetMembers(type))
            {
                // Member names are encoded the same way the serializer writes them, and the
                // indexer takes the first child element with that name.
                XmlElement child = element[XmlConvert.EncodeLocalName(member.Name)];
                if (child == null)
                    continue;
                object memberValue = ReadValue(child);
                if (member is FieldInfo)
                    ((FieldInfo)member).SetValue(value, memberValue);
                else
                    ((PropertyInfo)member).SetValue(value, memberValue, null);
            }
            return value;
        }

        private List<object> ReadItems(XmlElement element)
        {
            List<object> items = new List<object>();
            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                // Child elements with any other name are skipped; a null-marked item adds a null
                // entry.
                if (child != null && child.Name == XmlSerializer.ItemElement)
                    items.Add(ReadValue(child));
            }
            return items;
        }

        private Type ResolveType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
                return null;
            foreach (Assembly assembly in m_assemblies)
            {
                Type type = assembly.GetType(typeName);
                if (type != null)
                    return type;
            }
            return Type.GetType(typeName);
        }

        private static object FromText(Type type, string text)
        {
            if (type == typeof(string))
                return text;
            // Enum.Parse reads member names, and also numeric text.
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(Guid))
                return new Guid(text);
            // RoundtripKind keeps the DateTime's Kind as it was written.
            if (type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            // The invariant culture makes numbers such as "1.5" read the same on every machine.
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        public void Dispose()
        {
            // Only forgets the registered assemblies; later calls resolve types through
            // Type.GetType alone.
            m_assemblies.Clear();
        }
    }
}
