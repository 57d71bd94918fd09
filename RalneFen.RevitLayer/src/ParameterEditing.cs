using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using RalneFen.Revit20xx;

namespace RalneFen.RevitLayer
{
    using Logging = RalneFen.Logging.Logging;
    public static class ParameterEditing
    {
        #region Element

        /// <summary>
        /// Gets the value of the parameter with the specified name.
        /// </summary>
        /// <param name="element">The element being used for get parameter.</param>
        /// <param name="parameterName">The name of the parameter to get.</param>
        public static string GetParameterValue(Element element, string parameterName)
        {
            string parameterValue = "";

            Parameter parameter = baseLess.GetParameter(element, parameterName);
            if (parameter != null)
            {
                switch (parameter.StorageType)
                {
                    case StorageType.String:
                        parameterValue = parameter.AsString();
                        break;

                    case StorageType.Double:

                        string val = parameter.AsValueString();

                        val = ExtractValue(val);

                        // When the comma comes after the last point, dots are taken as thousands
                        // separators and removed, and the comma becomes the decimal point. For
                        // example "1.234,5" becomes "1234.5".
                        if (val.LastIndexOf(",", StringComparison.Ordinal) >
                            val.LastIndexOf(".", StringComparison.Ordinal))
                        {
                            val = val.Replace(".", "");
                            val = val.Replace(",", ".");
                        }

                        parameterValue = val;
                        break;

                    case StorageType.Integer:
                        parameterValue = parameter.AsInteger()
                            .ToString(CultureInfo.InvariantCulture);
                        break;

                    case StorageType.ElementId:
                        parameterValue = parameter.AsElementId().IntegerValue
                            .ToString(CultureInfo.InvariantCulture);
                        break;
                    default:
                        break;
                }

                return parameterValue;
            }
            else
            {
                // A missing "Cost" parameter reads as "0.00" so numeric callers can parse it; any
                // other missing name gives an empty string.
                if (parameterName == "Cost")
                {
                    return "0.00";
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Keeps the text before the first space (the unit), then a leading minus, digits, commas
        /// and points only; commas become points, and all but the last point are dropped. For
        /// example "1,234.50 m" gives "1234.50" and "-250 mm" gives "-250". Null, empty or no
        /// digits give "0.00".
        /// </summary>
        public static string ExtractValue(string val)
        {
            string value = "";

            if (string.IsNullOrEmpty(val))
            {
                return "0.00";
            }

            if (val.IndexOf(" ", StringComparison.CurrentCulture) > -1)
            {
                val = val.Remove(val.IndexOf(" ", StringComparison.CurrentCulture));
            }

            foreach (char c in val)
            {
                if (Char.IsNumber(c) || c == ',' || c == '.' || (c == '-' && value.Length == 0))
                    value += c;
            }

            if (String.IsNullOrEmpty(value))
            {
                value = "0.00";
            }

            value = value.Replace(",", ".");

            if (value.IndexOf(".", StringComparison.Ordinal) < value.LastIndexOf(".", StringComparison.Ordinal))
            {
                // Removes the first point on each pass until only the last one is left as the
                // decimal point.
                while (value.IndexOf(".", StringComparison.Ordinal) < value.LastIndexOf(".", StringComparison.Ordinal))
                {
                    value = value.Substring(0, value.IndexOf(".", StringComparison.Ordinal)) +
                            value.Substring(value.IndexOf(".", StringComparison.Ordinal) + 1);
                }
            }
            return value;
        }

        public static void SetProjectParameterValue(string parameterName, string parameterValue)
        {
            // Set property on project info element
            Parameter parameter = baseLess.GetParameter(RevitLayerGlobal.RevObj.Document.ProjectInformation, parameterName);
            // A missing project parameter is silently ignored; no transaction is opened.
            if (parameter != null)
            {
                using (Transaction work = new Transaction(RevitLayerGlobal.RevObj.Document, "SetProjectParameter"))
                {
                    work.Start();
                    ParameterHelper.SetParameterValue(parameter, parameterValue);
                    work.Commit();
                }
            }
        }

        /// <summary>
        /// Runs on the control's UI thread through Invoke, which blocks until it finishes. Binds a
        /// shared parameter to the element's category when it is missing, then sets the value from
        /// its text by the parameter's storage type; errors are logged, not thrown.
        /// </summary>
        public static void SetParameterValue(Element childElement, Parameter parameter, string parameterValue, bool isInstance, Control ctl)
        {
            ctl.Invoke(new Action(() =>
            {
                //
                // Check if parameter is available and create if not.
                //

                try
                {
                    Parameter localT = baseLess.GetParameter(childElement, parameter.Definition.Name);

                    if (localT == null)
                    {
                        ParameterHelper.BindSharedParam(
                                    RevitLayerGlobal.RevObj.Document,
                                    childElement.Category,
                                    parameter.Definition.Name,
                                    "",
                                    "Galritra",
                                    RalneFen.Revit20xx.baseLess.GetParameterType(parameter.Definition),
                                    true,
                                    isInstance,
                                    true);

                        // Looked up again because binding is meant to make the parameter available
                        // on the element; it can still be null.
                        localT = baseLess.GetParameter(childElement, parameter.Definition.Name);
                    }

                    //
                    // Set new parameter value
                    //
                    if (localT != null)
                    {
                        if (localT.IsReadOnly)
                        {
                            Logging.ForApp("EvdaRa").LogText(
                                $"Parameter {localT.Definition.Name} on item {localT.Element.Id.IntegerValue} not set; param is readonly", "");
                        }
                        else
                        {
                            ParameterHelper.SetParameterValue(localT, parameterValue);
                        }
                    }
                }
                catch(Exception ex)
                {
                    Logging.ForApp("EvdaRa").LogException(ex);
                }
            }));
        }

        /// <summary>
        /// Gets a list of parameters names and values divided by comma
        /// </summary>
        /// <param name="parameterNames">List of all parameter names to gather names and values for</param>
        public static string GetParamaterNamesAndValues(this Element e, List<string> parameterNames)
        {
            List<string> paramValues = new List<string>();

            foreach (string pName in parameterNames)
            {
                string paramName;

                // Header names like "Length (m)" are cut at " (" so that only "Length" is used for
                // the lookup.
                if (pName.Contains(" (")) // Remove unit from headername
                {
                    paramName = pName.Remove(pName.IndexOf(" (", StringComparison.Ordinal));
                }
                else
                {
                    paramName = pName;
                }

                Parameter parameter = baseLess.GetParameter(e, paramName);

                if (parameter != null)
                {
                    // AsString gives null for non-string parameters, so those show an empty value.
                    paramValues.Add(string.Format("{0} = {1}", paramName, parameter.AsString())); 
                }
                    
            } // End of foreach parameterNames

            // Pairs are joined with ": "; missing parameters are left out, so an element with none
            // gives an empty string.
            return string.Join(": ", paramValues.ToArray());
        }

        #endregion
    }
}
