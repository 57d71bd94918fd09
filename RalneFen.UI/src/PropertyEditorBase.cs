using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace RalneFen.UI
{
    /// <summary>
    /// A drop-down editor for a PropertyGrid value: the derived editor gives the control shown under the
    /// property (from its name, current value and the values it may take) and reads the chosen value back.
    /// The values come from the property's type converter (its standard values), when it has them.
    /// </summary>
    public abstract class PropertyEditorBase : UITypeEditor
    {
        private IWindowsFormsEditorService m_editorService;

        protected abstract Control GetEditControl(string PropertyName, object CurrentValue, IList PickValues);

        protected abstract object GetEditedValue(Control EditControl, string PropertyName, object OldValue);

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            m_editorService = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (m_editorService == null || context?.PropertyDescriptor == null)
            {
                return value;
            }

            TypeConverter converter = context.PropertyDescriptor.Converter;
            IList pickValues = converter != null && converter.GetStandardValuesSupported(context) ? converter.GetStandardValues(context) as IList : null;
            string propertyName = context.PropertyDescriptor.Name;
            Control editControl = GetEditControl(propertyName, value, pickValues);
            if (editControl == null)
            {
                return value;
            }
            m_editorService.DropDownControl(editControl);
            return GetEditedValue(editControl, propertyName, value);
        }

        /// <summary>Closes the drop-down once the user has chosen.</summary>
        protected void CloseDropDownWindow()
        {
            m_editorService?.CloseDropDown();
        }
    }
}
