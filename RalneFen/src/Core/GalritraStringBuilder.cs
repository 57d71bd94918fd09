using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RalneFen.Core
{
    /// <summary>
    /// Builds the one-line summaries the models and view models give from ToString, for example
    /// "Id: 5f0c..., Name: Admin, Roles: [a, b]". Null shows as "null"; a list shows its items.
    /// </summary>
    public class GalritraStringBuilder
    {
        private readonly List<string> m_properties = new List<string>();

        public GalritraStringBuilder AppendProperty(string name, object value)
        {
            m_properties.Add(string.Format("{0}: {1}", name, Format(value)));
            return this;
        }

        public GalritraStringBuilder AppendPropertyConditionally(string name, object value, bool condition)
        {
            return condition ? AppendProperty(name, value) : this;
        }

        public override string ToString()
        {
            return string.Join(", ", m_properties);
        }

        private static string Format(object value)
        {
            if (value == null)
            {
                return "null";
            }
            if (value is IEnumerable && !(value is string))
            {
                return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
            }
            return value.ToString();
        }
    }
}
