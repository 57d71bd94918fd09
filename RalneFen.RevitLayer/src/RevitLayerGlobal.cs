/*
 * Process-wide static state for the layer: the RevitObject through which the other classes reach
 * the document, two last-used strings and a domain check.
 */
using Revit.Tools.RevitInterop.Revit;
using System.Windows.Forms;
using RalneFen.WinRegistry;

namespace RalneFen.RevitLayer
{
    public static class RevitLayerGlobal
    {
        //Revit object containing all business layer relevant revit elements (document, uidocument, ...)
        public static RevitObject RevObj = null;

        public static string LastSelectionFamily = string.Empty;
        public static string LastButtonParameters = string.Empty;

        /// <summary>
        /// Must run before any Filtering or General method, since they all dereference RevObj.
        /// </summary>
        public static void SetRevitObject(RevitObject revObj)
        {
            RevObj = revObj;
        }

        /// <summary>
        /// Returns true when the user's domain matches either listed name, or when the
        /// AllowOtherDomains registry value parses as true. A value that fails to parse leaves this
        /// flag false.
        /// </summary>
        public static bool OnGalritraDomain()
        {
            bool onGalritraDomain = false;
            string domainName = SystemInformation.UserDomainName;
            if (domainName == "DALRIVIK" || domainName == "GALRITRA")
            {
                onGalritraDomain = true;
            }
            bool domains = false;
            bool.TryParse(DalrivikRegistry.GetRegValue("", "AllowOtherDomains", "false"), out domains);
            onGalritraDomain = domains || onGalritraDomain;
            return onGalritraDomain;
        }
    }
}
