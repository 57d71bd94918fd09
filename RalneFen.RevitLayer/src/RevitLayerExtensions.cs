/*
 * Turns static helpers into extension methods, so call sites read element.GetParameter(name)
 * instead of baseLess.GetParameter(element, name). Each method only forwards its arguments and
 * returns the helper's result unchanged, so behaviour, null handling and errors are those of the
 * helper it names. Calling one on a null reference does not throw at the call site; the null is
 * passed on as the first argument.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.Definitions;
using View = Autodesk.Revit.DB.View;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// The extension-method form of the version-safe helpers in baseLess, RvtInterface, ParameterHelper and
    /// RalneFen.Util.Util, as the layer's files call them.
    /// </summary>
    public static class RevitLayerExtensions
    {
        /// <summary>
        /// The unit conversion itself is done by Util.m2F; F2m further down forwards to its
        /// counterpart in the same way.
        /// </summary>
        public static double m2F(this double mmValue) => RalneFen.Util.Util.m2F(mmValue);
        public static bool IsZero(this double value) => RalneFen.Util.Util.IsZero(value);
        public static string ReplaceIllegalChars(this string text) => RalneFen.Util.Util.ReplaceIllegalChars(text);
        /// <summary>
        /// Two ClosestPointTo forms: one called on a Plane, and one called on the point itself with
        /// the plane given as an origin and a normal.
        /// </summary>
        public static XYZ ClosestPointTo(this Plane plane, XYZ point) => RalneFen.Util.Util.ClosestPointTo(plane, point);
        public static XYZ ClosestPointTo(this XYZ point, XYZ planeOrigin, XYZ planeNormal) => RalneFen.Util.Util.ClosestPointTo(point, planeOrigin, planeNormal);

        public static bool isValid(this Element element) => baseLess.IsValidObject(element);
        public static ConnectorManager GetConnectorManager(this Element element) => baseLess.GetConnectorManager(element);
        public static ConnectorSet GetConnectedConnectors(this Element element) => RvtInterface.GetConnectedConnectors(element);
        /// <summary>
        /// Which GetParameter runs is decided at compile time by the second argument, either a
        /// string name or a RevitBuiltInParameter value. The same holds for SetParamValue, which
        /// returns the Parameter the helper hands back.
        /// </summary>
        public static Parameter GetParameter(this Element element, string name) => baseLess.GetParameter(element, name);
        public static Parameter GetParameter(this Element element, RevitBuiltInParameter name) => baseLess.GetParameter(element, name);
        public static Parameter SetParamValue(this Element element, string parameterName, object value) => RvtInterface.SetParamValue(element, parameterName, value);
        public static Parameter SetParamValue(this Element element, RevitBuiltInParameter builtInParameter, object value) => RvtInterface.SetParamValue(element, builtInParameter, value);
        public static BoundingBoxXYZ GetTotalExtents(this Element element, View view) => RvtInterface.GetTotalExtents(element, view);

        public static IList<FamilySymbol> GetFamilySymbols(this Family family) => baseLess.GetFamilySymbols(family);
        public static Category GetFamilyCategory(this Family family) => baseLess.GetFamilyCategory(family);
        public static void ActivateFamilySymbol(this FamilySymbol familySymbol) => baseLess.ActivateFamilySymbol(familySymbol);
        public static PartType GetRvtPartType(this FamilySymbol familySymbol) => RvtInterface.GetRvtPartType(familySymbol);
        public static PartType GetRvtPartType(this FamilyInstance familyInstance) => RvtInterface.GetRvtPartType(familyInstance);

        /// <summary>
        /// Three curve-end helpers: GetCurveEndPoint with an index, GetCurveStartPoint, and
        /// GetCurveEndPoint without an index. What each index selects is defined in baseLess.
        /// </summary>
        public static XYZ GetCurveEndPoint(this Curve curve, int index) => baseLess.GetCurveEndPoint(curve, index);
        public static XYZ GetCurveStartPoint(this Curve curve) => baseLess.GetCurveStartPoint(curve);
        public static XYZ GetCurveEndPoint(this Curve curve) => baseLess.GetCurveEndPoint(curve);
        public static double F2m(this double feetValue) => RalneFen.Util.Util.F2m(feetValue);
        public static ElementId GetFamilyCategoryID(this Family family) => baseLess.GetFamilyCategoryID(family);
        public static Parameter GetParameter_NameToGuidIfExists(this Element element, string name) => baseLess.GetParameter_NameToGuidIfExists(element, name);
        public static MaterialDefinition CreateDefinitionForMaterial(this Material material) => RvtInterface.CreateDefinitionForMaterial(material);
        public static bool SetParameterValue(this Parameter parameter, object value) => ParameterHelper.SetParameterValue(parameter, value);
        public static double ConvertFromApi(this Parameter parameter, double value) => baseLess.ConvertFromApi(parameter, value);
        /// <summary>
        /// Gives the Revit main window as an IWin32Window, the owner type that Windows Forms
        /// dialogs take in ShowDialog.
        /// </summary>
        public static IWin32Window GetMainWindow(this UIApplication uiApplication) => baseLess.GetMainWindow(uiApplication);
        public static object GetParameterValue(this Parameter parameter) => ParameterHelper.GetParameterValue(parameter);
        public static ConnectorSet GetConnectors(this FamilyInstance familyInstance) => RvtInterface.GetConnectors(familyInstance);
        /// <summary>
        /// Color here is Revit's database color, not System.Drawing.Color, which this file does not
        /// import.
        /// </summary>
        public static Color GetMaterialSurfaceForegroundColor(this Material material) => baseLess.GetMaterialSurfaceForegroundColor(material);
        public static Color GetMaterialCutForegroundColor(this Material material) => baseLess.GetMaterialCutForegroundColor(material);
        public static FilterStringRule GetFilterStringRule(this ParameterValueProvider provider, FilterStringRuleEvaluator evaluator, string ruleString, bool caseSensitive) => baseLess.GetFilterStringRule(provider, evaluator, ruleString, caseSensitive);
    }
}
