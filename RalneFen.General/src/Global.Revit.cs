/*
 * Shares the Revit UIControlledApplication through one settable static property.
 */
using Autodesk.Revit.UI;

namespace RalneFen.General
{
    public static partial class Global
    {
        public static UIControlledApplication uiControlledApplication { get; set; }
    }
}
