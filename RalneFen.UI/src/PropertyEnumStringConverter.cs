/*
 * Turns a string property into a closed drop-down: standard values are supported and exclusive,
 * and they come from the EnumValues of the property's PropertyBag.PropertySpecDescriptor.
 */
using System.ComponentModel;

namespace RalneFen.UI
{
    public class PropertyEnumStringConverter : System.ComponentModel.StringConverter
    {
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new System.ComponentModel.TypeConverter.StandardValuesCollection(((PropertyBag.PropertySpecDescriptor)(context.PropertyDescriptor)).EnumValues);
        }
    }
}
