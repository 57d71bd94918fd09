/*
 * Holds a free-text query, paging, sort order and a list of AzureFilterItem entries, and is
 * COM-visible. AddFilter never adds a second entry for a field name that is already present. A
 * repeated name changes the existing entry only when its type is "A", where the values are joined
 * with semicolons.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
namespace RalneFen.Definitions
{
    [ComVisible(true)]
    public class AzureSearchFilter
    {
        public string FreeQuery { get; set; }
        public IList<AzureFilterItem> Filters { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
        public string OrderBy { get; set; }
        public AzureSearchFilter()
        {
            Filters = new List<AzureFilterItem>();

        }
        /// <summary>
        /// Passes an empty value description to the main overload.
        /// </summary>
        public void AddFilter(string fieldName, string fieldDescription, string fieldType, string fieldValue, bool locked = false)
        {
            AddFilter(fieldName, fieldDescription, fieldType, fieldValue, string.Empty, locked);

        }
        /// <summary>
        /// Field names are matched with case-sensitive equality. For an existing type "A" filter
        /// with Value "red", adding "blue" gives "red;blue", and the new description and lock flag
        /// are ignored. For any other type, a repeated field name changes nothing.
        /// </summary>
        public void AddFilter(string fieldName, string fieldDescription, string fieldType, string fieldValue, string valueDescription, bool locked = false)
        {
            var filter = Filters.FirstOrDefault(item => item.FieldName.Equals(fieldName));

            if (filter == null)
            {
                filter = new AzureFilterItem();
                filter.FieldName = fieldName;
                filter.FieldDescription = fieldDescription;
                filter.FieldType = fieldType;
                filter.Value = fieldValue;
                filter.IsLocked = locked;
                filter.Description = valueDescription;

                Filters.Add(filter);
            }
            else
            {
                if (filter.FieldType.Equals("A"))
                {
                    var currentValue = filter.Value;
                    var newValue = currentValue + ";" + fieldValue;
                    filter.Value = newValue;
                }
            }

        }


    }
}
