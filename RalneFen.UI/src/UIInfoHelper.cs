using System.Collections.Generic;
using System.Linq;
using Obsatia.Technics.Catalog;

namespace RalneFen.UI
{
    /// <summary>
    /// Turns name/value lists into PropertyGrid properties (a PropertyTable), one category per list.
    /// </summary>
    public class UIInfoHelper
    {
        /// <summary>One read-only text property per name/value, in the given category.</summary>
        public PropertySpec[] NameValueCollection2Array(NameValueCollection nameValues, string category)
        {
            return nameValues.Select(item => new PropertySpec(item.Name, typeof(string), category, null, item.GetValue()?.ToString()) { ReadOnly = true }).ToArray();
        }

        /// <summary>Adds the properties to the table, each holding its default value.</summary>
        public void AddPropertySpecList2PropertyTable(PropertyTable table, IEnumerable<PropertySpec> properties)
        {
            foreach (PropertySpec property in properties)
            {
                table.Properties.Add(property);
                table[property.Name] = property.DefaultValue;
            }
        }
    }
}
