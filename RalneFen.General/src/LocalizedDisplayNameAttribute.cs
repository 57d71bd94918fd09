/*
 * Supplies a display name for properties by looking up the stored resource key in the RalneFen
 * resource manager each time DisplayName is read, instead of holding fixed text.
 */
using System.ComponentModel;

namespace RalneFen.General
{
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string resourceName;

        public LocalizedDisplayNameAttribute(string resourceName)
        {
            this.resourceName = resourceName;
        }

        public override string DisplayName
        {
            get
            {
                return Resources.RalneFenResourceManager.GetResourceString(this.resourceName);
            }
        }
    }
}
