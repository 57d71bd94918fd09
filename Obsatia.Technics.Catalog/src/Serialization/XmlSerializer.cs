/*
 * Serialize builds a document with a declaration and one root element, then hands the root to
 * WriteValue. WriteValue sets the type attribute, writes simple values as invariant text, and
 * passes every other object to WriteMembers, which recurses back into WriteValue for each list
 * item or member. m_path is instance state that is pushed and popped around each nested object, so
 * one serializer instance should not run two Serialize calls at the same time.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace Obsatia.Technics.Serialization
{
    /// <summary>
    /// Writes an object graph to XML by reflection: each object is an element with its type name
    /// in the "type" attribute and its public fields and read/write properties as child elements;
    /// lists hold "Item" elements. XmlDeserializer reads it back.
    /// </summary>
    public class XmlSerializer
    {
        internal const string TypeAttribute = "type";
        internal const string NullAttribute = "null";
        internal const string ItemElement = "Item";

        // objects on the path being written; a member that points back to one of them, or lies
        // deeper than MaxDepth, is left out
        private const int MaxDepth = 32;
        private readonly System.Collections.Generic.List<object> m_path = new System.Collections.Generic.List<object>();

        /// <summary>
        /// Members carrying this attribute are left out.
        /// </summary>
        public Type SerializationIgnoredAttributeType { get; set; }

        /// <summary>
        /// When true, a member that fails to serialize is skipped instead of throwing.
        /// </summary>
        public bool IgnoreSerialisationErrors { get; set; }

        /// <summary>
        /// When false, objects whose type is not marked [Serializable] are left out.
        /// </summary>
        public bool IgnoreSerializableAttribute { get; set; }

        public XmlDocument Serialize(object value)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            // A null value gets the root name "Object". Type names are encoded, so a name like
            // "List`1" becomes a legal XML name, with the backtick escaped as _x0060_.
            XmlElement root = doc.CreateElement(value == null ? "Object" : XmlConvert.EncodeLocalName(value.GetType().Name));
            doc.AppendChild(root);
            WriteValue(root, value);
            return doc;
        }

        public void Serialize(object value, string fileName)
        {
            Serialize(value).Save(fileName);
        }

        private void WriteValue(XmlElement element, object value)
        {
            if (value == null)
            {
                // A null element carries only null="true", with no type attribute and no content,
                // so a reader can tell null apart from an empty string.
                element.SetAttribute(NullAttribute, "true");
                return;
            }
            Type type = value.GetType();
            element.SetAttribute(TypeAttribute, type.FullName);
            if (IsSimple(type))
            {
                element.InnerText = ToText(value);
                return;
            }
            // The object stays on the path while its members are written, and the finally pops it
            // even when a member throws. Without that pop, a swallowed error would leave a stale
            // entry and later siblings would be dropped wrongly.
            m_path.Add(value);
            try
            {
                WriteMembers(element, value, type);
            }
            finally
            {
                m_path.RemoveAt(m_path.Count - 1);
            }
        }

        private void WriteMembers(XmlElement element, object value, Type type)
        {
            // Enumerables are checked before members, so a collection class writes only its items
            // and none of its own properties. Strings never reach this point because IsSimple
            // catches them first.
            if (value is IEnumerable)
            {
                foreach (object item in (IEnumerable)value)
                {
                    XmlElement child = element.OwnerDocument.CreateElement(ItemElement);
                    element.AppendChild(child);
                    WriteValue(child, item);
                }
                return;
            }
            foreach (MemberInfo member in GetMembers(type))
            {
                if (SerializationIgnoredAttributeType != null && member.IsDefined(SerializationIgnoredAttributeType, true))
                    continue;
                try
                {
                    object memberValue = member is FieldInfo ? ((FieldInfo)member).GetValue(value) : ((PropertyInfo)member).GetValue(value, null);
                    // The check uses the runtime type of the value, not the declared member type,
                    // so an object-typed member holding a type without [Serializable] is dropped.
                    if (memberValue != null && !IgnoreSerializableAttribute && !IsSimple(memberValue.GetType()) && !memberValue.GetType().IsSerializable)
                        continue;
                    // Simple values always pass this check. A nested object is dropped when 32
                    // objects are already open, or when it is one of its own ancestors, such as a
                    // child whose Parent points back to its container.
                    if (memberValue != null && !IsSimple(memberValue.GetType()) && (m_path.Count >= MaxDepth || m_path.Exists(o => ReferenceEquals(o, memberValue))))
                        continue;
                    XmlElement child = element.OwnerDocument.CreateElement(XmlConvert.EncodeLocalName(member.Name));
                    WriteValue(child, memberValue);
                    // The child is appended only after WriteValue succeeds, so a member whose
                    // error is swallowed leaves no partial element behind.
                    element.AppendChild(child);
                }
                catch (Exception)
                {
                    if (!IgnoreSerialisationErrors)
                        throw;
                }
            }
        }

        internal static MemberInfo[] GetMembers(Type type)
        {
            System.Collections.Generic.List<MemberInfo> members = new System.Collections.Generic.List<MemberInfo>();
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (!field.IsInitOnly)
                    members.Add(field);
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0
                    && property.GetGetMethod() != null && property.GetSetMethod() != null)
                    members.Add(property);
            return members.ToArray();
        }

        internal static bool IsSimple(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(Guid);
        }

        private static string ToText(object value)
        {
            if (value is IFormattable)
                return ((IFormattable)value).ToString(value is DateTime ? "o" : null, CultureInfo.InvariantCulture);
            return value.ToString();
        }
    }
}
