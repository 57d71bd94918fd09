using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using RalneFen.General;
using RalneFen.Definitions;
using RalneFen.Logging;
using RalneFen.Util;
using RalneFen.General.Resources;
using RalneFen.Revit20xx;

namespace RalneFen.RevitLayer
{
    using Logging = RalneFen.Logging.Logging;
    /// <summary>
    /// Static helpers that find, create and bind shared parameters and read or write their values
    /// with unit conversion.
    /// </summary>
    public static class ParameterHelper
    {
        [Obsolete("This function is obsolete, use RevitLayer.baseLess.GetParameter instead")]
        public static Parameter GetElemParam(Element elem, string name)
        {
            return GetElemParam(elem, name, false);
        }

        [Obsolete("This function is obsolete, use RevitLayer.baseLess.GetParameter instead")]
        public static Parameter GetElemParam(Element elem, string name, bool matchCase)
        {
            // Names match ignoring case unless matchCase is set; the first matching parameter wins
            // when several share a name.
            var comp = StringComparison.CurrentCultureIgnoreCase;
            if (matchCase)
            {
                comp = StringComparison.CurrentCulture;
            }

            return baseLess.GetParameters(elem).Where(item => item.Definition.Name.Equals(name, comp)).FirstOrDefault();
        }

        /// <summary>
        /// Get Shared Parameters File
        /// </summary>
        /// <param name="app">Application</param>
        /// <returns></returns>
        public static DefinitionFile GetOrCreateSharedParamsFile(Autodesk.Revit.ApplicationServices.Application app)
        {
            // A null application falls back to the global Revit application object.
            if (app == null)
            {
                app = RevitLayerGlobal.RevObj.Application;
            }

            string loadedSharedParamFile = app.SharedParametersFilename;
            string sharedParamFileName = Global.GetSharedParameterFileName();

            string filePath =
                Path.Combine(Global.ConfigPath, "Main",
                             sharedParamFileName);

            // The file name comes from configuration; if that file is missing under Config\Main,
            // the resource default name is tried next.
            var file = new FileInfo(filePath);

            //Try and use the default template if the named shared parameter file can't be found (or default if not set)
            if (!file.Exists)
            {
                filePath =
                    Path.Combine(Global.ConfigPath, "Main",
                                 RalneFenResourceManager.GetResourceString("SharedParameterFileName"));
                file = new FileInfo(filePath);
            }

            //If the shared parameter file does not exist, create the file
            if (!file.Exists)
            {
                // An empty file is created so that OpenSharedParameterFile has a file to open and
                // new groups can be written into it.
                File.Create(filePath).Close();
            }

            // The application setting is pointed at this file only long enough to open it, then
            // restored, so the user's own shared parameter file stays selected.
            app.SharedParametersFilename = filePath;
            DefinitionFile definitionFile = app.OpenSharedParameterFile();
            app.SharedParametersFilename = loadedSharedParamFile;

            return definitionFile;
        }

        /// <summary>
        /// Get Shared Parameters group, creates a new groupname if it does not Exist.
        /// Use "RalneFen" as groupName to use the default name.
        /// </summary>
        /// <param name="defFile">DefinitionFile</param>
        /// <param name="grpName">Group name</param>
        /// <returns></returns>
        public static DefinitionGroup GetOrCreateSharedParamsGroup(DefinitionFile defFile, string grpName)
        {
            // Returns null and logs on any failure, so callers must handle a null group.
            try
            {
                // An existing group is reused; only a missing one is created.
                var group = defFile.Groups[grpName];
                if (group == null)
                {
                    group = defFile.Groups.Create(grpName);
                }

                return group;
            }
            catch (Exception ex)
            {
                Logging.ForApp("RalneFen").LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Get Shared Parameter Definition, creates a new parameter if it does not Exist.
        /// </summary>
        /// <param name="defGrp">DefinitionGroup</param>
        /// <param name="parType">Parameter Type</param>
        /// <param name="parName">Parameter Name</param>
        /// <param name="parDescription">Parameter Description</param>
        /// <param name="visible">Is visible</param>
        /// <param name="allowUserModify">UserModifiable</param>
        /// <returns></returns>
        public static Definition GetOrCreateSharedParamDefinition(DefinitionGroup defGrp, RevitParameterType parType, string parName, string parDescription, bool visible, bool allowUserModify, bool createIfNotExist = true)
        {
            // Returns null on failure; a null defGrp also ends up here through the caught
            // exception.
            try
            {
                // An existing definition is returned as is, even when its type or visibility
                // differ from the arguments. The createIfNotExist argument is not read, so a
                // missing definition is always created.
                var definition = defGrp.Definitions[parName];
                if (definition == null)
                {
                    definition = baseLess.CreateSharedParamDefinition(defGrp.Definitions, parName, parDescription, parType, visible, allowUserModify);
                }

                return definition;
            }
            catch (Exception ex)
            {
                Logging.ForApp("RalneFen").LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Get Shared Element Parameter, creates a new parameter if it does not Exist.
        /// </summary>
        /// <param name="elem">Element</param>
        /// <param name="paramName">Parameter Name</param>
        /// <param name="paramDescription">Parameter Description</param>
        /// <param name="grpName">Group Name</param>
        /// <param name="paramType">Revit Parameter Type</param>
        /// <param name="visible">Is Visible</param>
        /// <param name="instanceBinding">Instance of type binding</param>
        /// <returns></returns>
        public static Parameter GetOrCreateElemSharedParam(Element elem, string paramName,
                                                           string paramDescription, string grpName,
                                                           RevitParameterType paramType, bool visible,
                                                           bool instanceBinding, bool allowUserModify)
        {
            try
            {
                // If the element already has a parameter by this name, it is returned without
                // checking its type or binding.
                var theParam = baseLess.GetParameter(elem, paramName);
                if (theParam != null)
                {
                    return theParam;
                }

                // Binds to the element's own category only; for a type binding the parameter then
                // appears on the element's type, not the element.
                var bindSharedParamResult = BindSharedParam(elem.Document, elem.Category, paramName,
                                                            paramDescription, grpName, paramType, visible,
                                                            instanceBinding, allowUserModify);

                // Both a new binding and an existing compatible binding count as success; the
                // parameter is then fetched again from the element.
                if (bindSharedParamResult != BindSharedParamResult.eSuccessfullyBound &&
                    bindSharedParamResult != BindSharedParamResult.eAlreadyBound)
                {
                    return null;
                }

                return baseLess.GetParameter(elem, paramName);
            }
            catch (Exception ex)
            {
                Logging.ForApp("RalneFen").LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Add or get a Shared Project Info Parameter
        /// </summary>
        /// <param name="doc">Document</param>
        /// <param name="paramName">Parameter Name</param>
        /// <param name="paramDescription">Parameter Description</param>
        /// <param name="grpName">Group Name</param>
        /// <param name="paramType">Revit Parameter Type</param>
        /// <param name="visible">Is Visible</param>
        /// <returns></returns>
        public static Parameter GetOrCreateProjInfoSharedParam(Document doc, string paramName,
                                                               string paramDescription, string grpName,
                                                               RevitParameterType paramType, bool visible, bool allowUserModify)
        {
            // Project information parameters are always bound at instance level.
            return GetOrCreateElemSharedParam(doc.ProjectInformation, paramName, paramDescription, grpName, paramType,
                                              visible, true, allowUserModify);
        }

        /// <summary>
        /// Add or get a Specific Category Parameter
        /// </summary>
        /// <param name="doc">Document</param>
        /// <param name="paramName">Parameter Name</param>
        /// <param name="paramDescription">Parameter Description</param>
        /// <param name="paramType">Revit Parameter Type</param>
        /// <param name="grpName">Group Name</param>
        /// <param name="catSet">Category Set</param>
        /// <param name="visible">Is Visible</param>
        /// <param name="instanceBinding">Couple it at instance Level</param>
        public static BindSharedParamResult BindSharedParam(Document doc, CategorySet catSet, string paramName,
                                                            string paramDescription, string grpName,
                                                            RevitParameterType paramType, bool visible,
                                                            bool instanceBinding, bool allowUserModify)
        {
            // Any exception, including a null catSet, gives eFailed without logging.
            try
            {
                var app = doc.Application;

                // Create the category set to bind the parameter, include the categories from the existing binding
                var newCatSet = app.Create.NewCategorySet();

                // Check if the parameter is already bound and find its categories
                bool alreadyBound = false;

                // Iterate over existing parameter bindings
                DefinitionBindingMapIterator it = doc.ParameterBindings.ForwardIterator();
                while (it.MoveNext())
                {
                    Definition def = it.Key;
                    // Existing bindings are matched by name, ignoring case, and not by GUID.
                    if (paramName.Equals(def.Name, System.StringComparison.CurrentCultureIgnoreCase) == true)
                    {
                        alreadyBound = true;
                        ElementBinding eb = it.Current as ElementBinding;
                        //Put the existing categories in the category set
                        foreach (Category cat in eb.Categories)
                        {
                            // Categories already bound are kept so that rebinding does not drop
                            // them from the parameter.
                            newCatSet.Insert(cat);
                        }

                        // Check if any of the categories in catSet is already bound
                        foreach (Category newCat in catSet)
                        {
                            if (eb.Categories.Contains(newCat))
                            {
                                // Compare parameter type
                                if (paramType != RalneFen.Revit20xx.baseLess.GetParameterType(def))
                                {
                                    return BindSharedParamResult.eWrongParamType;
                                }

                                // Compare binding type (instance or type)
                                if (instanceBinding && eb.GetType() != typeof(InstanceBinding))
                                {
                                    return BindSharedParamResult.eWrongBindingType;
                                }
                                // This else only pairs with the type-binding check; an instance
                                // binding that passes the first check also ends up here and
                                // continues.
                                if (!instanceBinding && eb.GetType() != typeof(TypeBinding))
                                {
                                    return BindSharedParamResult.eWrongBindingType;
                                }
                                else
                                {
                                    // Already bound and compatible, no need to create new ones
                                    continue;
                                }
                            }
                            else
                            {
                                // Category is not already bound, add it to the list
                                newCatSet.Insert(newCat);
                            }
                        }
                    }
                }

                // A parameter not bound yet gets exactly the requested categories.
                if (!alreadyBound)
                {
                    //Give Category Set the same categories as the param we're trying to bind
                    foreach (Category ret in catSet)
                    {
                        newCatSet.Insert(ret);
                    }
                }

                // Check if the shared parameter exists, create it if not
                var definition =
                GetOrCreateSharedParamDefinition(
                    GetOrCreateSharedParamsGroup(
                        GetOrCreateSharedParamsFile(app), grpName), paramType, paramName, paramDescription,
                        visible, allowUserModify, true);

                // Handle potential errors
                if (definition == null)
                {
                    return BindSharedParamResult.eFailed;
                }

                Binding binding = null;

                if (instanceBinding)
                {
                    binding = app.Create.NewInstanceBinding(newCatSet);
                }
                else
                {
                    binding = app.Create.NewTypeBinding(newCatSet);
                }

                // Insert fails when the definition is already bound; ReInsert then replaces that
                // binding with the merged category set.
                if (doc.ParameterBindings.Insert(definition, binding))
                {
                    return BindSharedParamResult.eSuccessfullyBound;
                }

                return doc.ParameterBindings.ReInsert(definition, binding)
                           ? BindSharedParamResult.eSuccessfullyBound
                           : BindSharedParamResult.eFailed;
            }
            catch (Exception)
            {
                return BindSharedParamResult.eFailed;
            }
        }

        /// <summary>
        /// Add or get a Specific Category Parameter
        /// </summary>
        /// <param name="doc">Document</param>
        /// <param name="paramName">Parameter Name</param>
        /// <param name="paramDescription">Parameter Description</param>
        /// <param name="paramType">Revit Parameter Type</param>
        /// <param name="grpName">Group Name</param>
        /// <param name="cat">Category</param>
        /// <param name="visible">Is Visible</param>
        /// <param name="instanceBinding">Couple it at instance Level</param>
        public static BindSharedParamResult BindSharedParam(Document doc, Autodesk.Revit.DB.Category cat, string paramName,
                                                            string paramDescription, string grpName,
                                                            RevitParameterType paramType, bool visible,
                                                            bool instanceBinding, bool allowUserModify)
        {
            try
            {
                // Unlike the overload that takes a category set, this one opens its own
                // transaction when needed and restores the shared parameter file setting
                // afterwards.
                var app = doc.Application;

                // Create the category set to bind the parameter, include the categories from the existing binding
                var newCatSet = app.Create.NewCategorySet();

                // Iterate over existing parameter bindings
                DefinitionBindingMapIterator it = doc.ParameterBindings.ForwardIterator();
                while (it.MoveNext())
                {
                    var def = it.Key;
                    var eb = it.Current as ElementBinding;

                    if (paramName.Equals(def.Name, System.StringComparison.CurrentCultureIgnoreCase) == true)
                    {
                        // If the category is already bound, the call ends here with eAlreadyBound
                        // or an error, and the bindings are not touched.
                        if (eb.Categories.Contains(cat))
                        {
                            // Compare parameter type
                            if (paramType != RalneFen.Revit20xx.baseLess.GetParameterType(def))
                            {
                                return BindSharedParamResult.eWrongParamType;
                            }

                            // Compare binding type (instance or type)
                            if (instanceBinding && eb.GetType() != typeof(InstanceBinding))
                            {
                                return BindSharedParamResult.eWrongBindingType;
                            }
                            if (!instanceBinding && eb.GetType() != typeof(TypeBinding))
                            {
                                return BindSharedParamResult.eWrongBindingType;
                            }
                            // Already bound and compatible, no need to create new ones
                            return BindSharedParamResult.eAlreadyBound;
                        }

                        //Put the existing categories in the category set
                        foreach (Category cat2 in eb.Categories)
                        {
                            newCatSet.Insert(cat2);
                        }
                    }
                }

                // Saved so the user's shared parameter file setting can be restored after the
                // definition lookup.
                var existingDocSharedParFile = app.SharedParametersFilename;

                // Check if the shared parameter exists, create it if not
                var definition =
                GetOrCreateSharedParamDefinition(
                    GetOrCreateSharedParamsGroup(
                        GetOrCreateSharedParamsFile(app), grpName), paramType, paramName, paramDescription,
                        visible, allowUserModify, true);

                newCatSet.Insert(cat);
                Binding binding = null;

                if (instanceBinding)
                {
                    binding = app.Create.NewInstanceBinding(newCatSet);
                }
                else
                {
                    binding = app.Create.NewTypeBinding(newCatSet);
                }

                var res = BindSharedParamResult.eAlreadyBound;

                //if we want to bind more than one category on a param we get a bit confused and insert a new transaction
                //so we need to catch this in a parent transaction, setting up the error handling so the dialog box doesn't come up
                Transaction tr = null;
                // Binding changes need an open transaction; one is opened here only when the
                // caller has none, so an outer transaction is never nested.
                if (!doc.IsModifiable)
                {
                    tr = new Transaction(doc, "insert binding");
                    tr.Start();
                }

                if (doc.ParameterBindings.Insert(definition, binding))
                {
                    res = BindSharedParamResult.eSuccessfullyBound;
                }
                else if (doc.ParameterBindings.ReInsert(definition, binding))
                {
                    res = BindSharedParamResult.eSuccessfullyBound;
                }
                else
                {
                    res = BindSharedParamResult.eFailed;
                }

                if (tr != null)
                {
                    tr.Commit();
                }

                // This restore is skipped when an exception is thrown before it is reached.
                app.SharedParametersFilename = existingDocSharedParFile;

                return res;
            }
            catch (Exception ex)
            {
                Logging.ForApp("RalneFen").LogException(ex);
                return BindSharedParamResult.eFailed;
            }
        }

        /// <summary>
        /// Get Document project info bound shared parameters names.
        /// </summary>
        /// <param name="doc">Document</param>
        /// <returns>IList with Parameter names.</returns>
        public static IList<string> GetBoundParameterNames(Document doc, BuiltInCategory builtinCategory)
        {
            // Each parameter name is added at most once, because the inner loop breaks at the
            // first matching category.
            IList<string> paramNames = new List<string>();

            // Iterate over existing parameter bindings
            DefinitionBindingMapIterator it = doc.ParameterBindings.ForwardIterator();
            while (it.MoveNext())
            {
                Definition def = it.Key;
                ElementBinding eb = it.Current as ElementBinding;
                foreach (Category cat in eb.Categories)
                {
                    // The category is compared by its integer id against the built-in category
                    // value.
                    if (cat.Id.IntegerValue.Equals((int)builtinCategory))
                    {
                        paramNames.Add(def.Name);
                        break;
                    }
                }
            }

            return paramNames;
        }

        /// <summary>
        /// Show Element Parameters (Debug).
        /// </summary>
        /// <param name="element">Element</param>
        public static void ShowParameters(Element element)
        {
            // Debug aid: shows one blocking message box listing every parameter as "name = display
            // value", or NULL when there is none.
            IList<Parameter> parameters = baseLess.GetParameters(element);
            StringBuilder sb = new StringBuilder("Parameters:\n");
            foreach (Parameter parameter in parameters)
            {
                sb.Append(parameter.Definition.Name);
                sb.Append(" = ");
                if (parameter.AsValueString() == null)
                {
                    sb.AppendLine("NULL");
                }
                else
                {
                    sb.AppendLine(parameter.AsValueString());
                }
            }

            System.Windows.Forms.MessageBox.Show(sb.ToString());
        }

        /// <summary>
        /// Set Element Parameter by Name.
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="parameterName">Parameter Name</param>
        /// <param name="parameterValue">Value</param>
        /// <returns></returns>
        public static bool SetElementParameter(Element element, string parameterName, object parameterValue)
        {
            // Returns false for a null element, an empty name, a parameter that is not found, or a
            // value that could not be set.
            bool success = false;
            if (element == null || string.IsNullOrEmpty(parameterName))
            {
                return success;
            }

            Parameter parameter = null;

            //Better use the shared param GUID
            var parGuid = RalneFen.RevitLayer.SharedPararameterDefinition.GetParameterGUID(parameterName);
            if (parGuid != Guid.Empty)
            {
                parameter = baseLess.GetParameter(element, parGuid);
            }

            if (parameter == null)
            {
                parameter = baseLess.GetParameter(element, parameterName);
            }
            
            if (parameter == null)
            {
                return success;
            }
            
            // "Lookup Table Name" is only written when it already has a value and the new value is
            // not empty, so an existing table name is never blanked. A null value throws here.
            if (parameterName.Equals("Lookup Table Name"))
            {
                if (parameter.HasValue && !string.IsNullOrEmpty(parameterValue.ToString()))
                {
                    success = SetParameterValue(parameter, parameterValue);
                }
            }
            else
            {
                success = SetParameterValue(parameter, parameterValue);
            }

            return success;
        }

        /// <summary>
        /// Set Element Parameter by BuiltInParameter Identifier.
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="builtInParameter">BuiltInParameter Identifier</param>
        /// <param name="parameterValue">Value</param>
        /// <returns></returns>
        public static bool SetBuiltInParameter(Element element, RevitBuiltInParameter builtInParameter,
                                                      object parameterValue)
        {
            bool success = false;
            // A builtInParameter of -1 is refused before any lookup is done.
            if (element == null || (int)builtInParameter == -1)
            {
                return success;
            }

            Parameter parameter = baseLess.GetParameter(element, builtInParameter);
            if (parameter == null)
            {
                return success;
            }

            success = SetParameterValue(parameter, parameterValue);

            return success;
        }

        /// <summary>
        /// Set Element Parameter Value.
        /// </summary>
        /// <param name="parameter">Parameter</param>
        /// <param name="value">Value</param>
        /// <returns></returns>
        public static bool SetParameterValue(Parameter parameter, object value)
        {
            bool success = false;
            //ReadOnly parameters will thrown an API Exception if you try to set the parameter value.
            //Inform the caller that no parameter value was set.
            if ((parameter == null) || (parameter.IsReadOnly))
            {
                return success;
            }

            if (parameter.StorageType == StorageType.Double) //Length, Double, and Area Type
            {
                double doubleValue = ValueToDouble(value);
                // NaN from input is refused; an unparsable string also yields NaN and is refused.
                if (double.IsNaN(doubleValue))
                {
                    return success;
                }

                // Starts from the parameter's own display unit; known types below override this
                // with fixed units, so callers pass those values in mm, W, Pa, L/s or °C whatever
                // the project units are.
                object unitType = baseLess.GetDisplayUnitTypeObject(parameter);

                if (parameter.Definition != null)
                {
                    switch (RalneFen.Revit20xx.baseLess.GetParameterType(parameter.Definition))
                    {
                        case RevitParameterType.Length:
                        case RevitParameterType.HVACDuctSize:
                        case RevitParameterType.PipeSize:
                        case RevitParameterType.WireSize:
                        case RevitParameterType.ElectricalCableTraySize:
                        case RevitParameterType.ElectricalConduitSize:
                        case RevitParameterType.PipeDimension:
                            unitType = RevitDisplayUnitType.DUT_MILLIMETERS;
                            break;

                        case RevitParameterType.ElectricalPower:
                        case RevitParameterType.ElectricalApparentPower:
                            unitType = RevitDisplayUnitType.DUT_WATTS;
                            break;

                        case RevitParameterType.HVACPressure:
                        case RevitParameterType.PipingPressure:
                            unitType = RevitDisplayUnitType.DUT_PASCALS;
                            break;

                        case RevitParameterType.HVACAirflow:
                        case RevitParameterType.PipingFlow:
                            unitType = RevitDisplayUnitType.DUT_LITERS_PER_SECOND;
                            break;

                        case RevitParameterType.HVACTemperature:
                        case RevitParameterType.PipingTemperature:
                        case RevitParameterType.ElectricalTemperature:
                            unitType = RevitDisplayUnitType.DUT_CELSIUS;
                            break;

                            // For Any other type, don't change the display unit type
                    }
                }

                double APIvalue;
                if (parameter.Definition == null)
                {
                    // Without a definition there is no parameter type to choose a unit from, so
                    // the parameter's own unit conversion is used.
                    APIvalue = RalneFen.Util.Unit.ConvertToAPI(doubleValue, parameter);
                }
                else
                {
                    APIvalue = baseLess.ConvertToApi(doubleValue, unitType); 
                }
                success = parameter.Set(APIvalue);
            }
            else if (parameter.StorageType == StorageType.Integer) //Integer, YesNo, MultipleChoice, and Category Type
            {
                // A bool is written as 1 or 0, which suits Yes/No parameters.
                success = parameter.Set(ValueToInt(value));
            }
            else if (parameter.StorageType == StorageType.String)
            {
                if (value == null)
                {
                    // Null is written as an empty string, which clears a text parameter.
                    value = string.Empty;
                }

                success = parameter.Set(value.ToString());
            }
            else if (parameter.StorageType == StorageType.ElementId)
            {
                int parameterVal = ValueToInt(value);
                // Zero and InvalidElementId are not written, so this path cannot clear an
                // ElementId parameter.
                if (parameterVal != 0 && parameterVal != ElementId.InvalidElementId.IntegerValue)
                {
                    success = parameter.Set(new ElementId(parameterVal));
                }
            }

            return success;
        }

        /// <summary>
        /// Get Element Parameter Value by BuiltInParameter Identifier.
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="builtInParameter">BuiltInParameter Identifier</param>
        /// <param name="defaultValue">Default Value</param>
        /// <returns></returns>
        public static object GetParameterValue(Element element, RevitBuiltInParameter builtInParameter,
                                                      object defaultValue = null)
        {
            Parameter parameter = baseLess.GetParameter(element, builtInParameter);
            if (parameter != null)
            {
                return GetParameterValue(parameter);
            }

            // A missing parameter gives defaultValue; a parameter that exists but is empty still
            // gives its stored value or null.
            return defaultValue;
        }

        /// <summary>
        /// Get Element Parameter Value by Name.
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="parameterName">Parameter Name</param>
        /// <param name="defaultValue">Default Value</param>
        /// <returns></returns>
        public static object GetParameterValue(Element element, string parameterName, object defaultValue = null)
        {
            Parameter parameter = baseLess.GetParameter(element, parameterName);
            if (parameter != null)
            {
                return GetParameterValue(parameter);
            }

            return defaultValue;
        }

        /// <summary>
        /// Get Parameter Value.
        /// </summary>
        /// <param name="parameter">Parameter</param>
        /// <returns></returns>
        public static object GetParameterValue(Parameter parameter)
        {
            object value = null;
            if (parameter == null)
            {
                return value;
            }

            if (parameter.StorageType == StorageType.Double)
            {
                // Double values are converted from internal units back to display units, so a
                // value read here can be passed to SetParameterValue again.
                value = RalneFen.Util.Unit.ConvertFromAPI(parameter, parameter.AsDouble());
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
                // ElementId values are returned as ElementId, not int; ValueToInt accepts them
                // when they are set again.
                value = parameter.AsElementId();
            }

            return value;
        }

        #region Private methods

        //Helper methods
        private static int ValueToInt(object value)
        {
            int intValue = 0;
            if (value is int)
            {
                intValue = (int)value;
            }
            else if (value is bool)
            {
                intValue = ((bool)value) ? 1 : 0;
            }
            else if (value is double)
            {
                // Convert.ToInt32 rounds to the nearest even number on a tie: 2.5 gives 2, 3.5
                // gives 4.
                intValue = Convert.ToInt32(value);
            }
            else if (value is string)
            {
                // An unparsable string gives 0 because TryParse leaves 0 in intValue on failure.
                Int32.TryParse(value.ToString(), out intValue);
            }
            else if (value is ElementId)
            {
                intValue = (value as ElementId).IntegerValue;
            }
            else if (value == null)
            {
                intValue = 0;
            }
            else
            {
                intValue = Convert.ToInt32(value);
            }

            return intValue;
        }

        private static double ValueToDouble(object value)
        {
            double doubleValue = 0;
            if (value is double)
            {
                doubleValue = (double)value;
            }
            else if (value is string)
            {
                // Dots become commas and the string is parsed with the Dutch culture, so both
                // "1.5" and "1,5" give 1.5. Because "1.000,5" becomes "1,000,5", a mixed input
                // does not give the value the user meant. When parsing fails, the result is NaN.
                if (!double.TryParse(((string)value).Replace(".", ","), NumberStyles.Any,
                                new CultureInfo("nl-NL"), out doubleValue))
                {
                    doubleValue = double.NaN;
                }
            }
            else
            {
                // Null gives 0; types that cannot be converted throw.
                doubleValue = Convert.ToDouble(value);
            }

            return doubleValue;
        }

        #endregion

        public enum BindSharedParamResult
        {
            eAlreadyBound,
            eSuccessfullyBound,
            eWrongParamType,
            eWrongBindingType,
            eFailed
        }
    }
}
