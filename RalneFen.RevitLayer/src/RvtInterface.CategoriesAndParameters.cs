using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Revit20xx = RalneFen.Revit20xx;
using Cloud = RalneFen.CloudServices;
using Util = RalneFen.Util;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Definitions = RalneFen.Definitions;
using Autodesk.Revit.DB.Structure;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Interface between DUT and Revit API
    /// </summary>
    public static partial class RvtInterface
    {

        /// <summary>
        /// Get builtin categories supported by dut
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static IList<int> GetPipeAndFittingCategories(Document doc)
        {
            // Integer ids are returned instead of Category objects, so doc is not used here.
            // Accessories and equipment are excluded, unlike the W set.
            List<int> categories = new List<int>(); // Working categories

            // Pipe and duct categories
            categories.Add(( int ) BuiltInCategory.OST_PipeCurves );
            categories.Add(( int ) BuiltInCategory.OST_PipeFitting );
            categories.Add(( int ) BuiltInCategory.OST_PlaceHolderPipes );
            categories.Add(( int ) BuiltInCategory.OST_DuctCurves );
            categories.Add(( int ) BuiltInCategory.OST_DuctFitting );
            categories.Add(( int ) BuiltInCategory.OST_PlaceHolderDucts );
            categories.Add(( int ) BuiltInCategory.OST_FlexDuctCurves );
            categories.Add(( int ) BuiltInCategory.OST_FlexPipeCurves );

            return categories;
        }


        /// <summary>
        /// Get all Categories allowed W
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static CategorySet GetWCategories(Document doc)
        {
            // The indexer returns null for a category missing from the document, and a null would
            // then be inserted.
            CategorySet categories = new CategorySet();

            // Piping and duct categories
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_PipeCurves]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_PipeAccessory]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_PipeFitting]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_PlaceHolderPipes]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_DuctCurves]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_DuctFitting]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_DuctAccessory]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_PlaceHolderDucts]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_MechanicalEquipment]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_FlexDuctCurves]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_FlexPipeCurves]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_DuctTerminal]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_PlumbingFixtures]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_Sprinklers]);

            return categories;
        }

        /// <summary>
        /// Get all Categories allowed E
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static CategorySet GetECategories(Document doc)
        {
            CategorySet categories = new CategorySet();

            // Electrical categories
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_ElectricalFixtures]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_LightingFixtures]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_LightingDevices]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_NurseCallDevices]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_FireAlarmDevices]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_DataDevices]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_CommunicationDevices]);
            // The cable tray categories are merged in so that the E set is a superset of
            // GetCTCategories. CategorySet.Insert ignores a category that is already present.
            foreach (Category category in GetCTCategories(doc))
            {
                categories.Insert(category);
            }

            return categories;
        }

        public static CategorySet GetAccessoryCategories(Document doc)
        {
            CategorySet categories = new CategorySet();

            // Accessory categories
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_PipeAccessory]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_DuctAccessory]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_MechanicalEquipment]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_DuctTerminal]);
            return categories;
        }

        public static CategorySet GetFittingCategories(Document doc)
        {
            CategorySet categories = new CategorySet();

            // Fitting categories
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_PipeFitting]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_DuctFitting]);
            // Cable tray and conduit fittings are included here, although the W set has no conduit
            // categories.
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_CableTrayFitting]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_ConduitFitting]);
            return categories;
        }

        public static CategorySet GetCTCategories(Document doc)
        {
            CategorySet categories = new CategorySet();

            //Cable Tray categories
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_CableTray]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_CableTrayFitting]);

            return categories;
        }

        /// <summary>
        /// Get the categories within diagrams for using as a hide/unhide filter
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static CategorySet GetLowVoltageDiagramCategories(Document doc)
        {
            CategorySet categories = new CategorySet();

            // This set is used as a hide/unhide filter for diagrams. Security devices appear here
            // but not in the E set.
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_FireAlarmDevices]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_SecurityDevices]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_CommunicationDevices]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_DataDevices]);
            categories.Insert(doc.Settings.Categories[BuiltInCategory.OST_NurseCallDevices]);

            return categories;
        }


        /// <summary>
        /// Get a document's model categories, if Doc is null an empty list is returned
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static IList<Category> GetAllModelCategories(Document doc)
        {
            IList<Category> modelCategories = new List<Category>();

            // A null document gives an empty list rather than throwing, as the summary states.
            if (doc == null)
                return modelCategories; // Placeholder for catching document potentially being null

            foreach (Category category in doc.Settings.Categories)
            {
                // Only model categories are kept. Annotation and analytical categories are
                // dropped.
                if (category.CategoryType == CategoryType.Model)
                {
                    modelCategories.Add(category);
                }
            }
            return modelCategories;
        }


        /// <summary>
        /// Set the parameter value of paramName in Element element.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool SetParameterValue(Parameter parameter, object value)
        {
            bool success = false;
            if (parameter == null || parameter.IsReadOnly)
                return success;

            // Check the type of paramater
            if (parameter.StorageType == StorageType.Double)
            {
                success = parameter.Set(Convert.ToDouble(value));
            }
            else if (parameter.StorageType == StorageType.Integer)
            {
                success = parameter.Set(ValueToInt(value));
            }
            else if (parameter.StorageType == StorageType.String)
            {
                // A null value throws here on ToString, unlike the other branches where Convert
                // tolerates null.
                success = parameter.Set(value.ToString());
            }
            else if (parameter.StorageType == StorageType.ElementId)
            {
                // A direct cast, so value must already be an ElementId. Anything else throws
                // InvalidCastException.
                success = parameter.Set((ElementId)value);
            }
            return success;
        }


        public static bool SetFamilyParameterValue(FamilyManager familyManager, FamilyParameter parameter, object value)
        {
            bool success = false;
            if (familyManager == null || parameter == null || parameter.IsReadOnly)
                return success;

            // The storage-type dispatch mirrors SetParameterValue, with the same ValueToInt rules
            // for integers and the same cast requirement for ElementId.
            if (parameter.StorageType == StorageType.Double)
            {
                familyManager.Set(parameter, Convert.ToDouble(value));
            }
            else if (parameter.StorageType == StorageType.Integer)
            {
                familyManager.Set(parameter, ValueToInt(value));
            }
            else if (parameter.StorageType == StorageType.String)
            {
                familyManager.Set(parameter, value.ToString());
            }
            else if (parameter.StorageType == StorageType.ElementId)
            {
                familyManager.Set(parameter, (ElementId)value);
            }
            // This always returns false, even after a successful Set, because success is never
            // assigned here. Callers cannot use the result to tell whether the value was written.
            return success;
        }


        public static void CopyParameterValue(Parameter sourceParameter, Parameter targetParameter)
        {
            // A source without a value is skipped rather than clearing the target, so the target
            // keeps its previous value.
            if (targetParameter == null || targetParameter.IsReadOnly || 
                sourceParameter == null || !sourceParameter.HasValue)
                return;

            // Check the type of paramater
            if (!targetParameter.StorageType.Equals(sourceParameter.StorageType))
                return;

            // Check the type of paramater
            if (targetParameter.StorageType == StorageType.Double)
            {
                targetParameter.Set(sourceParameter.AsDouble());
            }
            else if (targetParameter.StorageType == StorageType.Integer)
            {
                targetParameter.Set(sourceParameter.AsInteger());
            }
            else if (targetParameter.StorageType == StorageType.String)
            {
                targetParameter.Set(sourceParameter.AsString());
            }
            else if (targetParameter.StorageType == StorageType.ElementId)
            {
                targetParameter.Set(sourceParameter.AsElementId());
            }
        }


        public static object GetParameterValue(Parameter parameter)
        {
            // Basic getter for the parameter. System values are not convert to nice DUT values.
            object value = null;
            // A parameter without a value returns null, which the typed getters turn into their
            // default.
            if (parameter == null || !parameter.HasValue)
                return value;

            // Check the type of paramater
            if (parameter.StorageType == StorageType.Double)
            {
                value = parameter.AsDouble();
            }
            else if (parameter.StorageType == StorageType.Integer)
            {
                value = parameter.AsInteger();
            }
            else if (parameter.StorageType == StorageType.String)
            {
                value = parameter.AsString();
            }
            else if (parameter.StorageType == StorageType.ElementId)
            {
                value = parameter.AsElementId();
            }
            return value;
        }


        public static object GetFamilyParameterValue(FamilyType familyType, FamilyParameter parameter)
        {
            // Basic getter for the parameter. System values are not convert to nice DUT values.
            object value = null;
            // Unlike the element getters, there is no HasValue check, so an unset parameter
            // returns the family type's default value.
            if (parameter == null || familyType == null)
                return value;

            // Check the type of paramater
            if (parameter.StorageType == StorageType.Double)
            {
                value = familyType.AsDouble(parameter);
            }
            else if (parameter.StorageType == StorageType.Integer)
            {
                value = familyType.AsInteger(parameter);
            }
            else if (parameter.StorageType == StorageType.String)
            {
                value = familyType.AsString(parameter);
            }
            else if (parameter.StorageType == StorageType.ElementId)
            {
                value = familyType.AsElementId(parameter);
            }
            return value;
        }


        /// <summary>
        /// This method does NOT UPDATE swgDB.Plumbing.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public static object GetDUTParameterValue(Element element, string parameterName)
        {
            // Basic getter for the parameter. System values are not convert to nice DUT values.
            object value = null;
            if (element == null)
                return value;

            // A shared-parameter GUID takes precedence. When the name maps to a GUID, the by-name
            // lookup is never tried, even if the element lacks that shared parameter.
            Guid pGuid = SharedPararameterDefinition.GetParameterGUID(parameterName);
            if (pGuid != Guid.Empty)
            {
                value = GetDUTParameterValue(element, pGuid);
            }
            else
            {
                // This path is reached only when the name has no shared-parameter GUID
                // (Guid.Empty).
                Parameter parameter = baseLess.GetParameter(element, parameterName);
                if (parameter == null)
                    return value;

                value = GetDUTParameterValue(parameter);
            }

            return value;
        }


        /// <summary>
        /// This method does NOT UPDATE swgDB.Plumbing. 
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public static object GetDUTParameterValue(Parameter parameter)
        {
            // Basic getter for the parameter. System values are not convert to nice DUT values.
            object value = null;
            if (parameter == null || !parameter.HasValue)
                return value;

            // Check the type of parameter
            if (parameter.StorageType == StorageType.Double)
            {
                value = parameter.AsDouble();   // You will need the double value after converting anyway.
                // Only doubles are converted from internal API units and rounded, to 3 decimals
                // after conversion. For example an internal 0.16404199 ft shown in millimetres
                // becomes 50.0, so two values that differ only past the third decimal read as
                // equal. Integer, string and ElementId values pass through raw.
                value = Math.Round(Util.Unit.ConvertFromAPI(parameter, (double)value), 3);  // Note we only return 3 decimal precision
            }
            else if (parameter.StorageType == StorageType.Integer)
            {
                value = parameter.AsInteger();
            }
            else if (parameter.StorageType == StorageType.String)
            {
                value = parameter.AsString();
            }
            else if (parameter.StorageType == StorageType.ElementId)
            {
                value = parameter.AsElementId();
            }
            return value;
        }

        /// <summary>
        /// Does NOT update swgDB.Plumbing. 
        /// </summary>
        /// <param name="familyType"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public static object GetDUTFamilyParameterValue(FamilyType familyType, FamilyParameter parameter)
        {
            // Basic getter for the parameter. System values are not convert to nice DUT values.
            object value = null;
            if (parameter == null || familyType == null)
                return value;

            // Check the type of paramater
            if ( parameter.StorageType == StorageType.Double )
            {
                value = familyType.AsDouble(parameter);
                // The same rounding as the element overload: conversion out of API units first,
                // then 3 decimals. Callers comparing or writing the value back get the rounded
                // number, not the stored one.
                value = Math.Round(Util.Unit.ConvertFromAPI(parameter, (double)value), 3); // Note we only return 3 decimal precision
            }
            else if ( parameter.StorageType == StorageType.Integer )
            {
                value = familyType.AsInteger(parameter);
            }
            else if ( parameter.StorageType == StorageType.String )
            {
                value = familyType.AsString(parameter);
            }
            else if ( parameter.StorageType == StorageType.ElementId )
            {
                value = familyType.AsElementId(parameter);
            }
            return value;
        }


        /// <summary>
        /// Revit 2018 note: Replaced GetParameter with element.get_Parameter(parameterGUID)
        /// Revit 2019 note: We need element.get_Parameter(sharedParameterGUID)
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parameterGuid"></param>
        /// <returns></returns>
        public static object GetParameterValue(Element element, Guid parameterGuid)
        {
            object value = null;
            // get_Parameter by GUID only finds shared parameters. Built-in parameters are never
            // found this way.
            if (element == null) return null;

            value = GetParameterValue(element.get_Parameter(parameterGuid));
            return value;
        }


        public static object GetParameterValue(Element element, string parameterName)
        {
            object value = null;
            if (element == null)
                return null;

            Parameter parameter = baseLess.GetParameter(element, parameterName);
            if (parameter == null)
                return null;

            value = GetParameterValue(parameter);
            return value;
        }

        public static object GetParameterValue(Element element, Definitions.RevitBuiltInParameter builtInParameter)
        {
            object value = null;
            if (element == null)
                return null;

            // Built-in parameters are looked up through the version wrapper instead of the name,
            // so the lookup does not depend on the display language.
            Parameter parameter = Revit20xx.baseLess.GetParameter(element, builtInParameter);
            if (parameter == null)
                return null;

            value = GetParameterValue(parameter);
            return value;
        }


        /// <summary>
        /// Get parameter value as double or return the default if parameter doesn't exist.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parameterName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static double GetDoubleParameterValue(Element element, string parameterName, double defaultValue)
        {
            object obj = GetParameterValue(element, parameterName);
            if (obj == null)
                return defaultValue;

            // The cast is an unboxing, so it only succeeds when the parameter stores a double. An
            // integer or string parameter with that name throws InvalidCastException rather than
            // returning the default. The value is in internal API units, not converted.
            return (double)obj;
        }


        public static double GetDoubleParameterValue(Element element, Definitions.RevitBuiltInParameter builtInParameter, double defaultValue)
        {
            object obj = GetParameterValue(element, builtInParameter);
            if (obj == null)
                return defaultValue;

            return (double) obj;
        }


        /// <summary>
        /// Get int value of parameter or return the default if parameter doesn't exist.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parameterName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static int GetIntParameterValue(Element element, string parameterName, int defaultValue)
        {
            object obj = GetParameterValue(element, parameterName);
            if (obj == null)
                return defaultValue;

            // Unboxing to int requires an Integer storage type. A Double parameter throws instead
            // of falling back to defaultValue. Only a missing element, a missing parameter or one
            // without a value yields the default.
            return (int)obj;
        }


        public static int GetIntParameterValue(Element element, Definitions.RevitBuiltInParameter builtInParameter, int defaultValue)
        {
            object obj = GetParameterValue(element, builtInParameter);
            if (obj == null)
                return defaultValue;

            return (int)obj;
        }

        /// <summary>
        /// This method does NOT access swgDB.Plumbing.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parameterGuid"></param>
        /// <returns></returns>
        public static object GetDUTParameterValue(Element element, Guid parameterGuid)
        {
            // Basic getter for the parameter. System values are not convert to nice DUT values.
            object value = null;
            if ( element == null )
                return value;

            value = GetDUTParameterValue(element.get_Parameter( parameterGuid ));
            return value;
        }

        /// <summary>
        /// This converts a loosely typed value for Integer storage. The rules are given per branch
        /// below.
        /// </summary>
        private static int ValueToInt(object value)
        {
            int newInt = 0;
            if (value is int)
            {
                newInt = (int)value;
            }
            else if (value is bool)
            {
                // Boolean yes/no parameters are stored as integers, so true is written as 1 and
                // false as 0.
                newInt = (bool)value ? 1 : 0;
            }
            else if (value is double)
            {
                // Convert rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4. Values outside
                // the int range throw OverflowException.
                newInt = Convert.ToInt32(value);
            }
            else if (value is string)
            {
                // An unparseable string leaves newInt at 0, because TryParse sets it to 0 on
                // failure, so bad text silently becomes 0 instead of throwing.
                int.TryParse(value.ToString(), out newInt);
            }
            else
            {
                // Any other type, such as long or decimal, goes through Convert and throws if it
                // is not convertible or out of range. A null value gives 0.
                newInt = Convert.ToInt32(value);
            }
            return newInt;
        }


        /// <summary>
        /// Change the BuiltInParameter name (first parameter with that name) on element to
        /// the value
        /// </summary>
        /// <param name="element"></param>
        /// <param name="builtInParameter"></param>
        /// <param name="value"></param>
        /// <returns>The parameter, or null if the element is not valid</returns>
        public static Parameter SetParamValue(Element element, Definitions.RevitBuiltInParameter builtInParameter, object value)
        {
            // An invalid element returns null. Otherwise the parameter is returned even when it is
            // missing (null), read-only or the set failed, so a non-null result does not mean the
            // value was written.
            if (!isValid(element))
                return null;

            Parameter parameter = Revit20xx.baseLess.GetParameter(element, builtInParameter);
            SetParameterValue(parameter, value);

            return parameter;
        }


        /// <summary>
        /// Change the value of the parameter with the parameterDefinition.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parameterDefinition"></param>
        /// <param name="value"></param>
        /// <returns>The parameter, or null if the element is not valid</returns>
        public static Parameter SetParamValue(Element element, Definition parameterDefinition, object value)
        {
            if (!isValid(element))
                return null;

            // Lookup by Definition returns null if the element does not have it, and
            // SetParameterValue then does nothing.
            Parameter parameter = element.get_Parameter(parameterDefinition);
            SetParameterValue(parameter, value);

            return parameter;
        }


        /// <summary>
        /// Change the value of the first parameter with the parameterName.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parameterName"></param>
        /// <param name="value"></param>
        /// <returns>The parameter, or null if the element is not valid</returns>
        public static Parameter SetParamValue(Element element, string parameterName, object value)
        {
            if (!isValid(element))
                return null;

            // Only the first parameter with this name is changed. Duplicate names on the element
            // are ignored.
            Parameter parameter = baseLess.GetParameter(element, parameterName);
            SetParameterValue(parameter, value);

            return parameter;
        }

        /// <summary>
        /// Change the value of the parameter with the parameterGuid.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parameterGuid"></param>
        /// <param name="value"></param>
        /// <returns>The parameter, or null if the element is not valid</returns>
        public static Parameter SetParamValue(Element element, Guid parameterGuid, object value)
        {
            if (!isValid(element))
                return null;

            // A shared-parameter GUID the element lacks gives a null parameter, and the set is
            // skipped.
            Parameter parameter = element.get_Parameter(parameterGuid);
            SetParameterValue(parameter, value);

            return parameter;
        }

        /// <summary>
        /// Get familyParameter from parameterGuid
        /// </summary>
        /// <param name="familyManager"></param>
        /// <param name="paramGuid"></param>
        /// <returns></returns>
        public static FamilyParameter GetFamilyParameter(FamilyManager familyManager, Guid paramGuid)
        {
            FamilyParameter familyParameter = null;
            if (familyManager == null)
                return familyParameter;

            // Try with shared param name
            // Note: We are not allowing default set on Null-GUIDS, to prevent using non valid GUIDs
            if (paramGuid != Guid.Empty)
            {
                familyParameter = familyManager.get_Parameter(paramGuid);
            }
            return familyParameter;
        }

        /// <summary>
        /// Get familyParameter from parameterName
        /// </summary>
        /// <param name="familyManager"></param>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public static FamilyParameter GetFamilyParameter(FamilyManager familyManager, string parameterName)
        {
            FamilyParameter familyParameter = null;
            if (familyManager == null)
                return familyParameter;

            // Try with shared param name
            Guid guid = SharedPararameterDefinition.GetParameterGUID(parameterName);
            // The GUID lookup is tried first, then the plain name. This way a family parameter is
            // still found when the shared definition is not bound in this family.
            if (guid != Guid.Empty)
            {
                familyParameter = familyManager.get_Parameter(guid);
            }

            // Try with param name            
            if (familyParameter == null)
            {
                familyParameter = familyManager.get_Parameter(parameterName);
            }

            return familyParameter;
        }


        public static void ShowParameters(Element element)
        {
            // This is for diagnostics only. It blocks on a modal MessageBox, so it must run on the
            // UI thread.
            IList<Parameter> parameters = baseLess.GetParameters(element);
            StringBuilder builder = new StringBuilder();
            builder.Append("Parameters:\n");
            foreach (Parameter parameter in parameters)
            {
                builder.Append(parameter.Definition.Name);
                builder.Append(" = ");
                // AsValueString is the display-formatted text and may be null, for example on
                // parameters without a formatted value. Null is shown as "NULL".
                if (parameter.AsValueString() == null)
                {
                    builder.AppendLine("NULL");
                }
                else
                {
                    builder.AppendLine(parameter.AsValueString());
                }
            }
            MessageBox.Show(builder.ToString());
        }


        public static double GetMepCurveWidth(MEPCurve mepCurve)
        {
            double width = 0.0;
            if (mepCurve == null)
                return width;

            Definitions.RevitBuiltInParameter bip = Definitions.RevitBuiltInParameter.RBS_PIPE_DIAMETER_PARAM;
            // FlexDuct is checked alongside Duct so that flexible ducts also read the width
            // parameter instead of the pipe diameter.
            if (mepCurve is Autodesk.Revit.DB.Mechanical.Duct || mepCurve is Autodesk.Revit.DB.Mechanical.FlexDuct)
            {
                bip = Definitions.RevitBuiltInParameter.RBS_CURVE_WIDTH_PARAM;  // RBS_CURVE_DIAMETER_PARAM "Diameter", RBS_CURVE_WIDTH_PARAM "Width"
            }

            // Pipes read the pipe diameter, while ducts and flex ducts read width. A round duct
            // has no width value, so it yields null and falls through to the conduit lookup below.
            object obj = GetParameterValue(mepCurve, bip);// builtInParameter: RBS_PIPE_DIAMETER_PARAM / RBS_CURVE_DIAMETER_PARAM
            if (obj == null)
            {
                // This is a fallback for curves whose first parameter was missing or without a
                // value. The result is 0 when neither lookup returns a value.
                obj = GetParameterValue(mepCurve, Definitions.RevitBuiltInParameter.RBS_CONDUIT_DIAMETER_PARAM);    // Cable trays.
            }

            if (obj != null)
                width = (double)obj;    // Width is what we query when getting the pipe via the filtered elements.

            return width;
        }


        /// <summary>
        /// Get all elements who's parameter value equals the provided string.
        /// Looks at Element parameter values, not Type parameters. To look at type parameters, change the collection 
        /// from WhereElementIsNotElementType to WhereElementIsElementType.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="parameterId"></param>
        /// <param name="parameterValue"></param>
        /// <param name="invert">Negates the result of the filter outcome</param>
        /// <returns></returns>
        public static IList<Element> GetElementsByParameterValue(Document doc, ElementId parameterId, string parameterValue, bool invert = false)
        {
            IList<Element> elements = new List<Element>();
            // An invalid or null parameter id returns an empty list before any collector is built.
            if (doc == null || parameterId == null || parameterId == ElementId.InvalidElementId)
                return elements;

            ParameterValueProvider provider = new ParameterValueProvider(parameterId);

            FilterStringRuleEvaluator evaluator = new FilterStringEquals();

            // Create a filter to find elements that the system has parameter equal to the search value param.
            ElementParameterFilter filter = new ElementParameterFilter(Revit20xx.baseLess.GetFilterStringRule(provider, evaluator, parameterValue, false), invert);

            // Only instances are searched, not element types. ToElements materialises the whole
            // result.
            elements = new FilteredElementCollector(doc).WhereElementIsNotElementType().WherePasses(filter).ToElements();

            return elements;
        }


        public static Autodesk.Revit.DB.Plumbing.PipeType GetFirstPipeTypeNamed(Document doc, string name)
        {
            // A null or empty name returns null without querying, so no type with an empty name
            // can ever be matched.
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            // Set parameter name value to filter - in this case, the PipeType's SYMBOL_NAME_PARAM TypeName
            ParameterValueProvider provider = new ParameterValueProvider(new ElementId((int)BuiltInParameter.SYMBOL_NAME_PARAM));

            // Set type of evaluator (string comparison by whole word)
            FilterStringRuleEvaluator evaluator = new FilterStringEquals();

            // Create a filter with a string parameter to look for elements that the system has possessing similar attribute
            ElementParameterFilter elementFilter = new ElementParameterFilter(Revit20xx.baseLess.GetFilterStringRule(provider, evaluator, name, false));

            // Apply the filter to get a collector that contains all elements of Pipe element types that match the parameter above
            // and retrieve the first element
            return new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.Plumbing.PipeType)).WherePasses(elementFilter).FirstElement()
           as Autodesk.Revit.DB.Plumbing.PipeType;
        }


        public static Autodesk.Revit.DB.Plumbing.Pipe GetFirstPipeUsingType(Document doc, Autodesk.Revit.DB.Plumbing.PipeType pipeType)
        {
            if ( pipeType == null )
            {
                return null;
            }

            // Set parameter name value to filter - in this case, the Pipe's ELEM_TYPE_PARAM TypeId
            ParameterValueProvider provider = new ParameterValueProvider(new ElementId((int) BuiltInParameter.ELEM_TYPE_PARAM));

            // Set type of evaluator (numeric equality)
            FilterNumericRuleEvaluator evaluator = new FilterNumericEquals();

            // Create a filter with an ElementId parameter to look for elements that the system has possessing similar attribute
            ElementParameterFilter filter = new ElementParameterFilter(new FilterElementIdRule(provider, evaluator,
                pipeType.Id));

            // Apply the filter to get a collector that contains all elements of Pipe element types that match the parameter above
            // and retrieve the first element
            return new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.Plumbing.Pipe)).WherePasses(filter).FirstElement()
           as Autodesk.Revit.DB.Plumbing.Pipe;
        }

        public static Autodesk.Revit.DB.Electrical.CableTrayType GetFirstCableTrayTypeNamed(Document doc, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            // Set parameter name value to filter - in this case, the CableTrayType's SYMBOL_NAME_PARAM TypeName
            ParameterValueProvider provider = new ParameterValueProvider(new ElementId((int)BuiltInParameter.SYMBOL_NAME_PARAM));

            // Set type of evaluator (string comparison by whole word)
            FilterStringRuleEvaluator evaluator = new FilterStringEquals();

            // Create a filter with a string parameter to look for elements that the system has possessing similar attribute
            ElementParameterFilter elementFilter = new ElementParameterFilter(Revit20xx.baseLess.GetFilterStringRule(provider, evaluator, name, false));

            // Apply the filter to get a collector that contains all elements of CableTrayType that match the parameter above
            // and retrieve the first element
            return new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.Electrical.CableTrayType)).WherePasses(elementFilter).FirstElement()
           as Autodesk.Revit.DB.Electrical.CableTrayType;
        }


        public static Autodesk.Revit.DB.Electrical.CableTray GetFirstCableTrayUsingType(Document doc, Autodesk.Revit.DB.Electrical.CableTrayType cableTrayType)
        {
            if (cableTrayType == null)
            {
                return null;
            }

            // Set parameter name value to filter - in this case, the CableTray's ELEM_TYPE_PARAM TypeId
            ParameterValueProvider provider = new ParameterValueProvider(new ElementId((int)BuiltInParameter.ELEM_TYPE_PARAM));

            // Set type of evaluator (numeric equality)
            FilterNumericRuleEvaluator evaluator = new FilterNumericEquals();

            // Create a filter with an ElementId parameter to look for elements that the system has possessing similar attribute
            ElementParameterFilter filter = new ElementParameterFilter(new FilterElementIdRule(provider, evaluator,
                cableTrayType.Id));

            // Apply the filter to get a collector that contains all elements of CableTray element types that match the parameter above
            // and retrieve the first element
            return new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.Electrical.CableTray)).WherePasses(filter).FirstElement()
           as Autodesk.Revit.DB.Electrical.CableTray;
        }


        public static Autodesk.Revit.DB.Mechanical.DuctType GetFirstDuctTypeNamed(Document doc, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            // Set parameter name value to filter - in this case, the DuctType's SYMBOL_NAME_PARAM TypeName
            ParameterValueProvider provider = new ParameterValueProvider(new ElementId((int)BuiltInParameter.SYMBOL_NAME_PARAM));

            // Set type of evaluator (string comparison by whole word)
            FilterStringRuleEvaluator evaluator = new FilterStringEquals();

            // Create a filter with a string parameter to look for elements that the system has possessing similar attribute
            ElementParameterFilter elementFilter = new ElementParameterFilter(Revit20xx.baseLess.GetFilterStringRule(provider, evaluator, name, false));

            // Apply the filter to get a collector that contains all elements of DuctType element types that match the parameter above
            // and retrieve the first element
            return new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.Mechanical.DuctType)).WherePasses(elementFilter).FirstElement()
           as Autodesk.Revit.DB.Mechanical.DuctType;
        }
        public static Autodesk.Revit.DB.Mechanical.DuctType GetSecondDuctTypeNamed(Document doc, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            // Set parameter name value to filter - in this case, the DuctType's SYMBOL_NAME_PARAM TypeName
            ParameterValueProvider provider = new ParameterValueProvider(new ElementId((int)BuiltInParameter.SYMBOL_NAME_PARAM));

            // Set type of evaluator (string comparison by whole word)
            FilterStringRuleEvaluator evaluator = new FilterStringEquals();

            // Create a filter with a string parameter to look for elements that the system has possessing similar attribute
            ElementParameterFilter elementFilter = new ElementParameterFilter(Revit20xx.baseLess.GetFilterStringRule(provider, evaluator, name, false));

            // Apply the filter to get a collector that contains all elements of DuctType element types that match the parameter above
            // and retrieve the second element
            var eIds = new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.Mechanical.DuctType)).WherePasses(elementFilter);
            // The collector is enumerated by Count() and again by ElementAt(1), so it runs twice.
            // The result is null unless at least two duct types share the name exactly. The order
            // of "second" is the collector's order, not a sort.
            if (eIds == null || eIds.Count() < 2)
            {
                return null;
            }
            else
            {
                // Index 1 is the second match. The "as" cast cannot fail here, since OfClass
                // already limits results to DuctType.
                return eIds.ElementAt(1) as Autodesk.Revit.DB.Mechanical.DuctType;
            }
        }

        public static Autodesk.Revit.DB.Mechanical.Duct GetFirstDuctUsingType( Document doc, Autodesk.Revit.DB.Mechanical.DuctType ductType )
        {
            if ( ductType == null )
            {
                return null;
            }

            // Set parameter name value to filter - in this case, the Duct's ELEM_TYPE_PARAM TypeId
            ParameterValueProvider provider = new ParameterValueProvider( new ElementId( ( int ) BuiltInParameter.ELEM_TYPE_PARAM ) );

            // Set type of evaluator (numeric equality)
            FilterNumericRuleEvaluator evaluator = new FilterNumericEquals();

            // Create a filter with an ElementId parameter to look for elements that the system has possessing similar attribute
            ElementParameterFilter filter = new ElementParameterFilter( new FilterElementIdRule( provider, evaluator,
                ductType.Id ) );

            // Apply the filter to get a collector that contains all elements of Duct element types that match the parameter above
            // and retrieve the first element
            return new FilteredElementCollector( doc ).OfClass( typeof( Autodesk.Revit.DB.Mechanical.Duct ) ).WherePasses( filter ).FirstElement()
           as Autodesk.Revit.DB.Mechanical.Duct;
        }
    }

}
