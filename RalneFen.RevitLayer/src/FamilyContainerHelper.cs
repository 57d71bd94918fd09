/*
 * Turns a FamilyContainer description of a product into loaded Revit family types, type
 * parameters, instance parameters and extensible-storage data. LoadFamilySymbol and LoadFamily
 * work inside one SubTransaction. They first load each FamilyConnection so its type id can fill
 * the container's "con N_mechanical" values. Then they load the main family through a
 * FamilyLoader, pick or duplicate the wanted type, load nested families, and write materials, part
 * and ETIM JSON and pre-rotations. SetTypeParameters writes the container's values onto a type and
 * returns the ones it could not set; those become the container's InstanceParameterValues, which
 * SetInstanceParameters and SetParameters later write onto placed instances. Fitting lookup tables
 * are refreshed from disk or the cloud store, or rebuilt from the family's own table, and
 * ErrorMessage and LoadedFamily are static state shared by every call.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Interop;
using RalneFen.Definitions;
using Autodesk.Revit.DB;
using Obsatia.Technics.Catalog;
using Connector = Autodesk.Revit.DB.Connector;
using Newtonsoft.Json;
using RalneFen.CloudServices;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.Util;
using RalneFen.ExtensibleStorage;
using System.Text;
using System.Text.RegularExpressions;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Contains helper methods to handle family container.
    /// </summary>
    public static class FamilyContainerHelper
    {
        #region Constants

        /// <summary>
        /// Built-in parameter id under which the photometric (IES) file is stored.
        /// </summary>
        private const int PhotometricFileParameterId = -1140034;

        /// <summary>
        /// Built-in parameter id of the element type code (door number).
        /// </summary>
        private const int DoorNumberParameterId = -1002500;

        /// <summary>
        /// Built-in parameter id used as IsCustom-parameter.
        /// </summary>
        private const int IsCustomParameterId = -1114238;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the last errormessage
        /// </summary>
        public static string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the family that was loaded in the last iteration.
        /// </summary>
        public static Family LoadedFamily { get; set; }

        #endregion

        #region Public members

        /// <summary>
        /// Gets the diameter value of the connector at the specified port number.
        /// </summary>
        /// <param name="familyContainer">The family container.</param>
        /// <param name="portNr">The port number.</param>
        /// <returns>Diameter value.</returns>
        public static double GetConnectorDiameterFromContainer(FamilyContainer familyContainer, int portNr)
        {
            // The result stays 0 when the container is null, when no value is found in any of the
            // four places, or when the text does not parse, because TryParse writes 0 on failure.
            double diameter = 0;
            if (familyContainer == null)
            {
                return diameter;
            }

            string diameterValue = String.Empty;
            // Four places are searched in turn, stopping at the first non-empty value: the type
            // values under "con N_DN", the instance values under the same key, then both again
            // with the " Duct" suffix. For port 2 the keys are "con 2_DN" and "con 2_DN Duct".
            familyContainer.ParameterValues.TryGetValue(String.Format("con {0}_DN", portNr), out diameterValue);
            if (String.IsNullOrEmpty(diameterValue))
            {
                familyContainer.InstanceParameterValues.TryGetValue(String.Format("con {0}_DN", portNr), out diameterValue);
                if (String.IsNullOrEmpty(diameterValue))
                {
                    familyContainer.ParameterValues.TryGetValue(String.Format("con {0}_DN Duct", portNr), out diameterValue);
                    if (String.IsNullOrEmpty(diameterValue))
                    {
                        familyContainer.InstanceParameterValues.TryGetValue(String.Format("con {0}_DN Duct", portNr), out diameterValue);
                    }
                }
            }

            if (!String.IsNullOrEmpty(diameterValue))
            {
                // Dots are turned into commas and the text is parsed with the nl-NL culture, whose
                // decimal separator is the comma, so both "12.5" and "12,5" give 12.5.
                Double.TryParse(diameterValue.Replace(".", ","), NumberStyles.Any, new CultureInfo("nl-NL"),  out diameter);
            }

            return diameter;
        }

        /// <summary>
        /// Gets the width, height and diameter of the connector at the specified port number.
        /// </summary>
        /// <param name="familyContainer">The family container.</param>
        /// <param name="portNr">The port number.</param>
        /// <returns>Diameter value.</returns>
        public static ShapeDimension GetConnectorDimensionFromContainer(FamilyContainer familyContainer, int portNr)
        {
            // ShapeDimension.Null is returned for a null container and when neither a diameter nor
            // a duct width value can be found.
            ShapeDimension dimension = ShapeDimension.Null;
            if (familyContainer == null)
            {
                return dimension;
            }

            string diameterValue = String.Empty;
            string heightValue = String.Empty;
            // Round sizes are searched first, with the same four-step order as
            // GetConnectorDiameterFromContainer.
            familyContainer.ParameterValues.TryGetValue(String.Format("con {0}_DN", portNr), out diameterValue);
            if (String.IsNullOrEmpty(diameterValue))
            {
                familyContainer.InstanceParameterValues.TryGetValue(String.Format("con {0}_DN", portNr), out diameterValue);
                if (String.IsNullOrEmpty(diameterValue))
                {
                    familyContainer.ParameterValues.TryGetValue(String.Format("con {0}_DN Duct", portNr), out diameterValue);
                    if (String.IsNullOrEmpty(diameterValue))
                    {
                        familyContainer.InstanceParameterValues.TryGetValue(String.Format("con {0}_DN Duct", portNr), out diameterValue);
                    }
                }
            }

            // The duct width "con N_WN Duct" is only looked for when no diameter was found. The
            // height "con N_HN Duct" is read from ParameterValues when the width was found there,
            // and otherwise from InstanceParameterValues, whether or not the width turned up
            // there.
            if (String.IsNullOrEmpty(diameterValue))
            {
                familyContainer.ParameterValues.TryGetValue(String.Format("con {0}_WN Duct", portNr), out diameterValue);
                if (String.IsNullOrEmpty(diameterValue))
                {
                    familyContainer.InstanceParameterValues.TryGetValue(String.Format("con {0}_WN Duct", portNr), out diameterValue);
                    familyContainer.InstanceParameterValues.TryGetValue(String.Format("con {0}_HN Duct", portNr), out heightValue);
                }
                else
                {
                    familyContainer.ParameterValues.TryGetValue(String.Format("con {0}_HN Duct", portNr), out heightValue);
                }
            }
            
            //
            // Read diameter-, height- and/or widthvalue
            //
            if (!String.IsNullOrEmpty(diameterValue))
            {
                double d = 0;
                double h = 0;
                double w = 0;
                int c = 0;
                // A found height switches the result to the width-height form. For "con 1_WN Duct"
                // = "300" and "con 1_HN Duct" = "200" the result is d 0, h 200, w 300, c 1. A
                // plain "con 1_DN" = "50" gives d 50, h 0, w 0, c 0, and a width without a height
                // is kept in d with c 0.
                Double.TryParse(diameterValue.Replace(".", ","), NumberStyles.Any, new CultureInfo("nl-NL"), out d);
                if (!String.IsNullOrEmpty(heightValue))
                {
                    //Width is first
                    w = d;
                    d = 0;
                    c = 1;
                    //Now get height
                    Double.TryParse(heightValue.Replace(".", ","), NumberStyles.Any, new CultureInfo("nl-NL"), out h);
                }
                dimension = new ShapeDimension(d, h, w, c);
            }

            return dimension;
        }

        /// <summary>
        /// Loads a family symbol from the family container
        /// </summary>
        /// <param name="document">Document to load the family symbol in</param>
        /// <param name="familyContainer">Object containing the information about the family symbol to load</param>
        /// <returns>The loaded family symbol</returns>
        public static FamilySymbol LoadFamilySymbol(Document document, FamilyContainer familyContainer)
        {
            // Same as the overload with checkCloudVersion set to true.
            return LoadFamilySymbol(document, familyContainer, true);
        }

        /// <summary>
        /// Loads a family symbol from the family container
        /// </summary>
        /// <param name="document">Document to load the family symbol in</param>
        /// <param name="familyContainer">Object containing the information about the family symbol to load</param>
        /// <param name="checkCloudVersion">Indicates whether the cloud version of a family must be checked before loading of from file</param>
        /// <returns>The loaded family symbol</returns>
        public static FamilySymbol LoadFamilySymbol(Document document, FamilyContainer familyContainer, bool checkCloudVersion)
        {
            IList<string> familiesToReload = new List<string>();
            // The type catalog is used and the reload list filled by the main overload is dropped
            // here, so callers that need that list must call an overload with an out parameter.
            return LoadFamilySymbol(document, familyContainer, out familiesToReload, checkCloudVersion, true);
        }

        /// <summary>
        /// Loads a family symbol from the family container
        /// </summary>
        /// <param name="document">Document to load the family symbol in</param>
        /// <param name="familyContainer">Object containing the information about the family symbol to load</param>
        /// <param name="familiesToReload">A list with familynames that need to be reloaded because thay have been updated when family was processed for nested families</param>
        /// <param name="checkCloudVersion">Indicates whether the cloud version of a family must be checked before loading of from file</param>
        /// <returns>The loaded family symbol</returns>
        public static FamilySymbol LoadFamilySymbol(Document document, FamilyContainer familyContainer, out IList<string> familiesToReload, bool checkCloudVersion = true, bool useTypeCatalog = true)
        {
            familiesToReload = new List<string>();
            IList<FamilySymbol> loadedSymbols = new List<FamilySymbol>();
            // Both out lists are replaced by the main overload; the loaded symbols list does not
            // reach this overload's caller.
            return LoadFamilySymbol(document, familyContainer, out familiesToReload, out loadedSymbols, checkCloudVersion, useTypeCatalog);
        }

        /// <summary>
        /// Loads a family symbol from the family container
        /// </summary>
        /// <param name="document">Document to load the family symbol in</param>
        /// <param name="familyContainer">Object containing the information about the family symbol to load</param>
        /// <param name="familiesToReload">A list with familiynames that need to be reloaded because thay have been updated when family was processed for nested families</param>
        /// <param name="loadedSymbols">A list with types that were loaded from a type catalog</param>
        /// <param name="checkCloudVersion">Indicates whether the cloud version of a family must be checked before loading of from file</param>
        /// <returns>The loaded family symbol</returns>
        public static FamilySymbol LoadFamilySymbol(Document document, FamilyContainer familyContainer, out IList<string> familiesToReload, out IList<FamilySymbol> loadedSymbols, bool checkCloudVersion = true, bool useTypeCatalog = true)
        {
            FamilySymbol outFamilySymbol = null;
            // ErrorMessage is reset on every call so that a message from an earlier failed load
            // does not survive a successful one.
            ErrorMessage = string.Empty;
            familiesToReload = new List<string>();
            loadedSymbols = new List<FamilySymbol>();
            // Receives the values SetTypeParameters could not write on the type; they are handed
            // to the container as instance values.
            Dictionary<string, string> skippedParameterValues = new Dictionary<string, string>();

            //
            // Check familyContainer
            //
            if (null == familyContainer || string.IsNullOrEmpty(familyContainer.FamilyName))
            {
                // A null container or one without a family name returns null before any
                // transaction starts, leaving both out lists empty.
                return outFamilySymbol;
            }

            //
            // Family extension should not be part of familyName
            //
            if (familyContainer.FamilyName.EndsWith(RalneFenResourceManager.GetResourceString("FamilyExtension", Global.Language)))
            {
                // The name is cut by the length of the localized extension resource string, and
                // the container itself is changed, so every later use of FamilyName sees the
                // shortened name.
                familyContainer.FamilyName = familyContainer.FamilyName.Substring(0, familyContainer.FamilyName.Length - RalneFenResourceManager.GetResourceString("FamilyExtension", Global.Language).Length);
            }

            //
            // Setup familyloader
            //
            FamilyLoader familyLoader = new FamilyLoader(RevitLayerGlobal.RevObj.UIApplication);
            // Whether the loader compares a cloud copy before loading from file is taken straight
            // from the caller.
            familyLoader.DoCheckCloudVersion = checkCloudVersion;
            // culture is only non-empty when the container path holds the "%culture%" placeholder,
            // and then the container's own culture wins over Global.Language. It goes to
            // connections, nested families and SetTypeParameters, while the main LoadFamily call
            // receives familyContainer.Culture directly.
            string culture = familyContainer.Path.Contains("%culture%") ?
                string.IsNullOrEmpty(familyContainer.Culture) ? Global.Language : familyContainer.Culture :
                "";

            using (SubTransaction t = new SubTransaction(document))
            {
                // All changes below share this SubTransaction so the catch block can undo them
                // together; Revit only allows a SubTransaction while a Transaction is open on the
                // document, so callers must have started one.
                t.Start();

                try
                {
                    //
                    // Load family connections and set references if needed
                    //
                    if (familyContainer.FamilyConnections != null)
                    {
                        foreach (FamilyConnection familyConnection in familyContainer.FamilyConnections)
                        {
                            // Connections are loaded before the main family because
                            // LoadFamilyConnection writes each connection type's element id into
                            // familyConnection.Id, which the following lines copy into the
                            // container's values.
                            FamilySymbol connectionSymbol = LoadFamilyConnection(familyLoader, familyConnection, culture, familyContainer.StandardName);
                            // The key is built from the connection's port number, so port 3 gives
                            // "con 3_mechanical".
                            string paramName = String.Format("con {0}_mechanical", (familyConnection as FamilyContainerBase).PortNr);
                            if (familyContainer.ParameterValues.ContainsKey(paramName))
                            {
                                // An existing value is only replaced when it contains "%", which
                                // marks it as a placeholder; any other existing value is kept, and
                                // a missing key is added with the connection's id as text.
                                if (familyContainer.ParameterValues[paramName].Contains("%"))
                                {
                                    familyContainer.ParameterValues[paramName] = familyConnection.Id.ToString();
                                }
                            }
                            else
                            {
                                familyContainer.ParameterValues.Add(paramName, familyConnection.Id.ToString());
                            }

                            // The connection type receives its own MaterialDict; a null symbol
                            // from a failed connection load, or a null dictionary, makes this call
                            // do nothing.
                            SetMaterialParameters(connectionSymbol, (familyConnection as FamilyContainerBase).MaterialDict);
                        }
                    }


                    //
                    // Finally we can load this family
                    //
                    if (!string.IsNullOrEmpty(familyContainer.TypeName))
                    {
                        // Illegal characters are removed from the type name before it is used to
                        // load, compare and duplicate, so the created type carries the cleaned
                        // name.
                        familyContainer.TypeName = Util.Util.ReplaceIllegalChars(familyContainer.TypeName);
                    }
                    // The loader starts from the family kept from the previous call, and after a
                    // successful load the loader's family is stored back, so LoadedFamily carries
                    // over from one call to the next.
                    familyLoader.LoadedFamily = LoadedFamily;
                    // The main family uses the caller's useTypeCatalog, while connection and
                    // nested families are always loaded with the type catalog off.
                    outFamilySymbol = familyLoader.LoadFamily(familyContainer.Path, familyContainer.FamilyName, familyContainer.TypeName, familyContainer.Culture, familyContainer.StandardName, useTypeCatalog);
                    if (outFamilySymbol == null)
                    {
                        // On failure the loader's message is copied and null is returned from
                        // inside the using block, so Commit is skipped, the symbol is not
                        // activated and familiesToReload stays empty.
                        ErrorMessage = familyLoader.ErrorMessage;
                        return outFamilySymbol;
                    }
                    // loadedSymbols now holds the loader's list of types loaded for this family,
                    // which the type search below relies on.
                    loadedSymbols = familyLoader.LoadedSymbols;
                    LoadedFamily = familyLoader.LoadedFamily;

                    //
                    // Load IES Profile
                    //
                    if (!string.IsNullOrEmpty(familyContainer.IESPath))
                    {
                        // The file name is the part after the last "/", so ".../lights/A12.ies"
                        // gives "A12.ies". A copy already in Global.IESLocation is reused and only
                        // a missing file is downloaded; a failed download leaves the parameter
                        // values unchanged.
                        string filename = familyContainer.IESPath.Substring(familyContainer.IESPath.LastIndexOf("/") + 1);
                        string localPath = Path.Combine(Global.IESLocation, filename);
                        bool iesProfileFromDiskSucceeded = File.Exists(localPath);
                        if (!iesProfileFromDiskSucceeded)
                        {
                            iesProfileFromDiskSucceeded = WebClientDownloader.DownloadAndSaveString(familyContainer.IESPath, localPath);
                        }

                        if (iesProfileFromDiskSucceeded)
                        {
                            if (!filename.EndsWith(".ies", StringComparison.InvariantCultureIgnoreCase))
                            {
                                filename += ".ies";
                            }

                            // The local path is stored under the built-in parameter id written as
                            // text. Its leading "-" makes SetTypeParameters send it to
                            // SetBuiltInParameter instead of a named parameter.
                            string iesParameterName = PhotometricFileParameterId.ToString();
                            if (!familyContainer.ParameterValues.ContainsKey(iesParameterName))
                            {
                                familyContainer.ParameterValues.Add(iesParameterName, localPath);
                            }
                            else
                            {
                                familyContainer.ParameterValues[iesParameterName] = localPath;
                            }
                        }
                    }

                    //
                    // Add lookuptableversion parameter if not present
                    //
                    if (null == outFamilySymbol.GetParameter("lookuptableversion"))
                    {
                        // When the type has no "lookuptableversion" parameter, a text shared
                        // parameter is bound to the fitting categories. Commit followed by Start
                        // closes that step, so a rollback in the catch block only undoes the
                        // changes made after the binding.
                        CategorySet categories = RvtInterface.GetFittingCategories(document);
                        ParameterHelper.BindSharedParam(document, categories, "lookuptableversion", "lookup table version", "151_GalritraParameters", RevitParameterType.Text, true, false, false);
                        t.Commit();
                        t.Start();
                    }

                    //
                    // Get desired type
                    //
                    if (!string.IsNullOrEmpty(familyContainer.TypeName) && !outFamilySymbol.Name.Equals(familyContainer.TypeName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The search among the loaded types compares names case-sensitively,
                        // unlike the check just above.
                        FamilySymbol matchingSymbol = loadedSymbols.Where(item => item.Name.Equals(familyContainer.TypeName)).FirstOrDefault();
                        //
                        // Type not found in current family, create one
                        //
                        if (matchingSymbol == null)
                        {
                            // No loaded type has the wanted name, so the returned symbol is
                            // duplicated under it and the container's values are written to the
                            // copy. Values that could not be set on the type become the
                            // container's instance values for SetInstanceParameters.
                            outFamilySymbol = outFamilySymbol.Duplicate(familyContainer.TypeName) as FamilySymbol;
                            SetTypeParameters(outFamilySymbol, familyContainer, familyContainer.ParameterValues, out skippedParameterValues, culture);
                            familyContainer.InstanceParameterValues = skippedParameterValues;
                            // The duplicate is added to loadedSymbols so the caller gets it back
                            // together with the catalog types.
                            loadedSymbols.Add(outFamilySymbol);
                        }
                        //
                        // Otherwise set outfamily
                        //
                        else
                        {
                            // An existing type with the wanted name is used and receives the
                            // container's values; values it cannot take again become instance
                            // values.
                            outFamilySymbol = matchingSymbol;
                            SetTypeParameters(outFamilySymbol, familyContainer, familyContainer.ParameterValues, out skippedParameterValues, culture);
                            familyContainer.InstanceParameterValues = skippedParameterValues;
                        }
                    }
                    else
                    {
                        // The returned symbol is kept as is: no type parameters are written, the
                        // fitting lookup table is only checked against the copy on disk, and every
                        // container value is treated as an instance value.
                        UpdateLookupTable(outFamilySymbol, familyContainer, true);
                        familyContainer.InstanceParameterValues = familyContainer.ParameterValues;
                    }

                    //
                    // Load nested families and set references
                    //
                    if (familyContainer.NestedFamilies != null)
                    {
                        // A nested family is referenced through one of these four
                        // category-specific type parameters, whichever the type has.
                        string[] parameterCategories = new string[4] { "mechanical equipment", "pipe accessories", "pipe fittings", "duct fittings" };
                        foreach (NestedFamily nestedFamily in familyContainer.NestedFamilies)
                        {
                            bool isInstanceParameter = false;
                            // Nested families are loaded after the main type is final, so their
                            // references and positions go onto that type.
                            FamilySymbol nestedFamilySymbol = LoadNestedFamily(familyLoader, nestedFamily, culture, familyContainer.StandardName);
                            if (nestedFamilySymbol != null)
                            {
                                int portNr = nestedFamily.PortNr;
                                // The prefix puts a "0" before the port number, so port 1 gives
                                // "part 01_" and names such as "part 01_pipe fittings" and "part
                                // 01_pos x".
                                string baseName = string.Format("part 0{0}_", portNr);
                                if (nestedFamily.Id != ElementId.InvalidElementId.IntegerValue)
                                {
                                    string paramName = baseName + parameterCategories[0];
                                    bool categoryParameterFound = false;
                                    // The first of the four category parameters present on the
                                    // type takes the reference. When none exists, the id is queued
                                    // as an instance value under all four category names and later
                                    // writes for this nested family also fall back to instance
                                    // values.
                                    for (int j = 0; j < parameterCategories.Length; j++)
                                    {
                                        paramName = baseName + parameterCategories[j];
                                        if (outFamilySymbol.ParametersMap.Contains(paramName))
                                        {
                                            categoryParameterFound = true;
                                            break;
                                        }
                                    }

                                    if (!categoryParameterFound)
                                    {
                                        isInstanceParameter = true;
                                    }

                                    // The instance dictionary is created here because the adds
                                    // below need it even when no type values were skipped.
                                    if (familyContainer.InstanceParameterValues == null)
                                    {
                                        familyContainer.InstanceParameterValues = new Dictionary<string, string>();
                                    }
                                    if (isInstanceParameter)
                                    {
                                        familyContainer.InstanceParameterValues.Add(baseName + parameterCategories[0], nestedFamily.Id.ToString());
                                        familyContainer.InstanceParameterValues.Add(baseName + parameterCategories[1], nestedFamily.Id.ToString());
                                        familyContainer.InstanceParameterValues.Add(baseName + parameterCategories[2], nestedFamily.Id.ToString());
                                        familyContainer.InstanceParameterValues.Add(baseName + parameterCategories[3], nestedFamily.Id.ToString());
                                    }
                                    else
                                    {
                                        ParameterHelper.SetElementParameter(outFamilySymbol, paramName, new ElementId(nestedFamily.Id));
                                    }

                                    // "aanwezig" is set to true on the type unless the container
                                    // already holds a value for it. Only when that type write
                                    // fails and the reference is instance-level is the text "true"
                                    // queued instead.
                                    if (!familyContainer.ParameterValues.ContainsKey(baseName + "aanwezig") && !ParameterHelper.SetElementParameter(outFamilySymbol, baseName + "aanwezig", true))
                                    {
                                        if (isInstanceParameter)
                                        {
                                            familyContainer.InstanceParameterValues.Add(baseName + "aanwezig", "true");
                                        }
                                    }
                                }

                                // Positions follow the same rule: a container value wins,
                                // otherwise the type parameter is written, and only a failed write
                                // with an instance-level reference queues the value.
                                // isInstanceParameter stays false for a nested family with an
                                // invalid id, so its failed position writes are dropped.
                                if (!familyContainer.ParameterValues.ContainsKey(baseName + "pos x") && !ParameterHelper.SetElementParameter(outFamilySymbol, baseName + "pos x", nestedFamily.Position[0]))
                                {
                                    if (isInstanceParameter)
                                    {
                                        familyContainer.InstanceParameterValues.Add(baseName + "pos x", nestedFamily.Position[0].ToString());
                                    }
                                }
                                if (!familyContainer.ParameterValues.ContainsKey(baseName + "pos y") && !ParameterHelper.SetElementParameter(outFamilySymbol, baseName + "pos y", nestedFamily.Position[1]))
                                {
                                    if (isInstanceParameter)
                                    {
                                        familyContainer.InstanceParameterValues.Add(baseName + "pos y", nestedFamily.Position[1].ToString());
                                    }
                                }
                                if (!familyContainer.ParameterValues.ContainsKey(baseName + "pos z") && !ParameterHelper.SetElementParameter(outFamilySymbol, baseName + "pos z", nestedFamily.Position[2]))
                                {
                                    if (isInstanceParameter)
                                    {
                                        familyContainer.InstanceParameterValues.Add(baseName + "pos z", nestedFamily.Position[2].ToString());
                                    }
                                }
                                if (nestedFamily.Direction != null)
                                {
                                    // The angle is the direction's heading in the XY plane, in
                                    // degrees, from Atan2(y, x): direction (0, 1, 0) gives 90 and
                                    // (-1, 0, 0) gives 180.
                                    double angle = Math.Atan2(nestedFamily.Direction[1], nestedFamily.Direction[0]) * 180 / Math.PI;
                                    if (isInstanceParameter)
                                    {
                                        familyContainer.InstanceParameterValues.Add(baseName + "hoek", angle.ToString());
                                    }
                                    else
                                    {
                                        ParameterHelper.SetElementParameter(outFamilySymbol, baseName + "hoek", angle);
                                    }
                                }

                                // The nested type receives the materials of its own definition.
                                SetMaterialParameters(nestedFamilySymbol, (nestedFamily as FamilyContainerBase).MaterialDict);
                            }
                        }
                    }

                    // Plain materials are written first, then ETIM materials, which overwrite the
                    // "materiaal" slots 0 to 3 when the container has an "ETIM_materiaal" value.
                    SetMaterialParameters(outFamilySymbol, familyContainer.MaterialDict);
                    SetEtimMaterialParameters(outFamilySymbol, familyContainer);

                    //
                    // Set char tot id property from every connection
                    //
                    if (familyContainer.FamilyConnections != null)
                    {
                        foreach (FamilyConnection familyConnection in familyContainer.FamilyConnections)
                        {
                            // With the final type chosen, each loaded connection's type id is
                            // written to its "con N_mechanical" type parameter. This matters
                            // because SetTypeParameters leaves "con " keys unset for configurable
                            // non-article containers.
                            if (familyConnection.Id != ElementId.InvalidElementId.IntegerValue)
                            {
                                int portNr = familyConnection.PortNr;
                                if (!portNr.Equals(0))
                                {
                                    ParameterHelper.SetElementParameter(outFamilySymbol, String.Format("con {0}_mechanical", portNr), new ElementId(familyConnection.Id));
                                }
                                else
                                {
                                    // Port number 0 applies one connection to every port: "con
                                    // 1_mechanical", "con 2_mechanical" and so on are set until
                                    // the first index without such a parameter, so a type with two
                                    // ports stops when "con 3_mechanical" is not found.
                                    int arrIndx = 1;
                                    bool continueLoop = false;
                                    do
                                    {
                                        Parameter connectionParam = outFamilySymbol.GetParameter(string.Format("con {0}_mechanical", arrIndx));
                                        continueLoop = connectionParam != null;
                                        if (continueLoop)
                                        {
                                            ParameterHelper.SetParameterValue(connectionParam, new ElementId(familyConnection.Id));
                                        }
                                        arrIndx++;
                                    } while (continueLoop);
                                }
                            }
                        }
                    }

                    //
                    // Set parameter values that are in the FamilyContainer but don't exist in the family, to the family
                    //
                    if (familyContainer.IsFitting && !string.IsNullOrEmpty(familyContainer.PartJSON))
                    {
                        // For fittings the part JSON is stripped of article number, GTIN, both
                        // descriptions and the GUID (set to Guid.Empty), so the type keeps only
                        // data shared by all articles. The container's PartJSON is replaced by
                        // this indented copy, which later instance writes also use.
                        LWPart lwPart = JsonConvert.DeserializeObject<LWPart>(familyContainer.PartJSON);
                        lwPart.ArticleNr = string.Empty;
                        lwPart.GTIN = string.Empty;
                        lwPart.ShortDescription = string.Empty;
                        lwPart.SizeDescription = string.Empty;
                        lwPart.PartGuid = new Guid();
                        familyContainer.PartJSON = JsonConvert.SerializeObject(lwPart, Formatting.Indented);
                    }

                    if (!string.IsNullOrEmpty(familyContainer.PartJSON))
                    {
                        // The part JSON goes into the type's extensible storage under the MEP data
                        // schema.
                        eStorageMEP.SetStringData(outFamilySymbol, eStorageMEP.RalneFenMEPDataGUID, eStorageMEP.FieldLWPart, familyContainer.PartJSON);
                    }

                    if (!familyContainer.IsFitting && familyContainer.ProductSource != null)
                    {
                        // ETIM product data is stored on the type only for non-fittings; fittings
                        // receive it on instances in SetParameters and SetInstanceParameters.
                        eStorageMEP.SetStringData(outFamilySymbol, eStorageMEP.EtimDataGUID, eStorageMEP.FieldEtimData, JsonConvert.SerializeObject(familyContainer.ProductSource));
                    }

                    // Pre-rotations are written to the family only when at least one value is
                    // non-zero.
                    SetPreRotations(outFamilySymbol.Family, GetPreRotations(familyContainer));
                    t.Commit();
                }
                catch (Exception ex)
                {
                    // Any exception shows the default error, undoes the subtransaction and makes
                    // the method return null.
                    ErrorHandling.ShowDefaultError(ex);
                    t.RollBack();
                    outFamilySymbol = null;
                }
            }

            // The reload list is read from the loader after the transaction has ended, including
            // after a rollback.
            familiesToReload = familyLoader.FamiliesToReload;
            // If an exception was caught, outFamilySymbol is null at this point.
            if (outFamilySymbol != null)
            {
                // Only a successful result is activated; this happens after the subtransaction is
                // closed.
                outFamilySymbol.ActivateFamilySymbol();
            }
            return outFamilySymbol;
        }

        /// <summary>
        /// Loads a family from the family container
        /// </summary>
        /// <param name="document">Document to load the family symbol in</param>
        /// <param name="familyContainer">Object containing the information about the family symbol to load</param>
        /// <param name="familiesToReload">A list with familynames that need to be reloaded because thay have been updated when family was processed for nested families</param>
        /// <returns>The loaded family</returns>
        public static Family LoadFamily(Document document, FamilyContainer familyContainer, out IList<string> familiesToReload)
        {
            // Same flow as LoadFamilySymbol without type selection: connections are loaded and
            // their ids copied into the container, then the whole family file is loaded and the
            // pre-rotations stored.
            Family outFamily = null;
            ErrorMessage = string.Empty;
            familiesToReload = new List<string>();

            //
            // Check familyContainer
            //
            if (null == familyContainer || string.IsNullOrEmpty(familyContainer.FamilyName))
            {
                return outFamily;
            }

            //
            // Family extension should not be part of familyName
            //
            if (familyContainer.FamilyName.EndsWith(RalneFenResourceManager.GetResourceString("FamilyExtension", Global.Language)))
            {
                familyContainer.FamilyName = familyContainer.FamilyName.Substring(0, familyContainer.FamilyName.Length - RalneFenResourceManager.GetResourceString("FamilyExtension", Global.Language).Length);
            }

            //
            // Setup familyloader
            //
            FamilyLoader familyLoader = new FamilyLoader(RevitLayerGlobal.RevObj.UIApplication);
            // The loader keeps its default cloud-version setting, and the static LoadedFamily is
            // neither passed in nor updated. The computed culture only reaches
            // LoadFamilyConnection, while the family load itself gets familyContainer.Culture.
            string culture = familyContainer.Path.Contains("%culture%") ?
                string.IsNullOrEmpty(familyContainer.Culture) ? Global.Language : familyContainer.Culture :
                "";

            using (SubTransaction t = new SubTransaction(document))
            {
                t.Start();

                try
                {
                    //
                    // Load family connections and set references if needed
                    //
                    if (familyContainer.FamilyConnections != null)
                    {
                        foreach (FamilyConnection familyConnection in familyContainer.FamilyConnections)
                        {
                            // Same connection rule as in LoadFamilySymbol: the type id replaces a
                            // "%" placeholder or fills a missing "con N_mechanical" value.
                            FamilySymbol connectionSymbol = LoadFamilyConnection(familyLoader, familyConnection, culture, familyContainer.StandardName);
                            string paramName = String.Format("con {0}_mechanical", (familyConnection as FamilyContainerBase).PortNr);
                            if (familyContainer.ParameterValues.ContainsKey(paramName))
                            {
                                if (familyContainer.ParameterValues[paramName].Contains("%"))
                                {
                                    familyContainer.ParameterValues[paramName] = familyConnection.Id.ToString();
                                }
                            }
                            else
                            {
                                familyContainer.ParameterValues.Add(paramName, familyConnection.Id.ToString());
                            }

                            SetMaterialParameters(connectionSymbol, (familyConnection as FamilyContainerBase).MaterialDict);
                        }
                    }

                    //
                    // Finally we can load this family
                    //
                    outFamily = familyLoader.LoadFamilyRFA(familyContainer.Path, familyContainer.FamilyName, familyContainer.Culture, familyContainer.StandardName);
                    // The reload list is read right after the load, so the caller gets it even
                    // when the load returns null.
                    familiesToReload = familyLoader.FamiliesToReload;
                    if (outFamily == null)
                    {
                        ErrorMessage = familyLoader.ErrorMessage;
                        return outFamily;
                    }

                    SetPreRotations(outFamily, GetPreRotations(familyContainer));
                    t.Commit();
                }
                catch (Exception ex)
                {
                    ErrorHandling.ShowDefaultError(ex);
                    t.RollBack();
                    outFamily = null;
                }
            }

            return outFamily;
        }

        #endregion

        #region  private members

        /// <summary>
        /// Loads the family connection.
        /// </summary>
        /// <param name="familyLoader">The family loader.</param>
        /// <param name="familyConnection">The family connection.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="standardName">The name of the standard.</param>
        /// <returns></returns>
        private static FamilySymbol LoadFamilyConnection(FamilyLoader familyLoader, FamilyConnection familyConnection, string culture, string standardName)
        {
            // Loads one connection family and returns its type. As a side effect it writes the
            // type's element id into familyConnection.Id, which every caller reads right after the
            // call.
            FamilySymbol outFamilySymbol = null;
            Dictionary<string, string> skippedParameterValues = new Dictionary<string, string>();

            //
            // Check familyConnection
            //
            if (null == familyConnection)
            {
                return outFamilySymbol;
            }

            //
            // Family extension should not be part of familyName
            //
            if (familyConnection.FamilyName.EndsWith(RalneFenResourceManager.GetResourceString("FamilyExtension", Global.Language)))
            {
                familyConnection.FamilyName = familyConnection.FamilyName.Substring(0, familyConnection.FamilyName.Length - RalneFenResourceManager.GetResourceString("FamilyExtension", Global.Language).Length);
            }

            //
            // Setup familyloader
            //
            if (null == familyLoader)
            {
                // A loader is only created when none is passed; every caller in this class passes
                // its own.
                familyLoader = new FamilyLoader(RevitLayerGlobal.RevObj.UIApplication);
            }

            //
            // Load familly
            //
            familyConnection.TypeName = familyConnection.TypeName.Trim();
            // The type name is trimmed first. Connection families are loaded with the type catalog
            // off and with the culture computed by the caller, not the connection's own.
            outFamilySymbol = familyLoader.LoadFamily(familyConnection.Path, familyConnection.FamilyName, familyConnection.TypeName, culture, standardName, false);
            if (outFamilySymbol == null)
            {
                return outFamilySymbol;
            }

            //
            // Get desired type
            //
            if (!string.IsNullOrEmpty(familyConnection.TypeName) && !outFamilySymbol.Name.Equals(familyConnection.TypeName))
            {
                // The name check here is case-sensitive. The duplicate receives the connection's
                // own ParameterValues with no container, so SetTypeParameters tries every key, and
                // the ones it could not set become the connection's instance values.
                outFamilySymbol = outFamilySymbol.Duplicate(familyConnection.TypeName) as FamilySymbol;
                SetTypeParameters(outFamilySymbol, null, familyConnection.ParameterValues, out skippedParameterValues, culture);
                familyConnection.InstanceParameterValues = skippedParameterValues;
            }

            // Id is taken from the final type, duplicated or not; when loading fails the method
            // returns earlier and Id keeps its previous value.
            familyConnection.Id = outFamilySymbol.Id.IntegerValue;

            return outFamilySymbol;
        }

        /// <summary>
        /// Loads the nested family.
        /// </summary>
        /// <param name="familyLoader">The family loader.</param>
        /// <param name="nestedFamily">The nested family.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="standardName">Name of the standard.</param>
        /// <returns></returns>
        private static FamilySymbol LoadNestedFamily(FamilyLoader familyLoader, NestedFamily nestedFamily, string culture, string standardName)
        {
            FamilySymbol outFamilySymbol = null;
            Dictionary<string, string> skippedParameterValues = new Dictionary<string, string>();

            //
            // Check nested family
            //
            if (null == nestedFamily)
            {
                // A null nested family returns null, and the caller then skips its references and
                // materials.
                return outFamilySymbol;
            }

            //
            // Family extension should not be part of familyName
            //
            if (nestedFamily.FamilyName.EndsWith(RalneFenResourceManager.GetResourceString("FamilyExtension", Global.Language)))
            {
                nestedFamily.FamilyName = nestedFamily.FamilyName.Substring(0, nestedFamily.FamilyName.Length - RalneFenResourceManager.GetResourceString("FamilyExtension", Global.Language).Length);
            }

            //
            // Setup familyloader
            //
            if (null == familyLoader)
            {
                familyLoader = new FamilyLoader(RevitLayerGlobal.RevObj.UIApplication);
            }

            //
            // Load family
            //
            outFamilySymbol = familyLoader.LoadFamily(nestedFamily.Path, nestedFamily.FamilyName, nestedFamily.TypeName, culture, standardName, false);
            // The nested type is loaded with the type catalog off; a failed load returns null and
            // its Id is left unchanged.
            if (outFamilySymbol == null)
            {
                return outFamilySymbol;
            }

            //
            // Get desired type
            //
            if (!string.IsNullOrEmpty(nestedFamily.TypeName) && !outFamilySymbol.Name.Equals(nestedFamily.TypeName))
            {
                // Only a duplicated type receives the nested family's connections and parameters;
                // when the loaded type already has the wanted name, neither is loaded nor written.
                outFamilySymbol = outFamilySymbol.Duplicate(nestedFamily.TypeName) as FamilySymbol;

                //
                // Load family connections and set references if needed
                //
                if (nestedFamily.FamilyConnections != null)
                {
                    foreach (FamilyConnection familyConnection in nestedFamily.FamilyConnections)
                    {
                        // Connection ids are placed in nestedFamily.ParameterValues before
                        // SetTypeParameters runs, so they are written onto the duplicated type in
                        // the same pass.
                        FamilySymbol connectionSymbol = LoadFamilyConnection(familyLoader, familyConnection, culture, standardName);
                        string paramName = String.Format("con {0}_mechanical", (familyConnection as FamilyContainerBase).PortNr);
                        if (nestedFamily.ParameterValues.ContainsKey(paramName))
                        {
                            if (nestedFamily.ParameterValues[paramName].Contains("%"))
                            {
                                nestedFamily.ParameterValues[paramName] = familyConnection.Id.ToString();
                            }
                        }
                        else
                        {
                            nestedFamily.ParameterValues.Add(paramName, familyConnection.Id.ToString());
                        }

                        SetMaterialParameters(connectionSymbol, (familyConnection as FamilyContainerBase).MaterialDict);
                    }
                }

                SetTypeParameters(outFamilySymbol, null, nestedFamily.ParameterValues, out skippedParameterValues, culture);
                nestedFamily.InstanceParameterValues = skippedParameterValues;
            }

            // The caller checks this Id against InvalidElementId to decide whether to write
            // references.
            nestedFamily.Id = outFamilySymbol.Id.IntegerValue;

            return outFamilySymbol;
        }

        /// <summary>
        /// Sets the materials parameters.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="materialDict">The material dict.</param>
        /// <returns></returns>
        private static bool SetMaterialParameters(Element element, Dictionary<int, MaterialDefinition> materialDict)
        {
            bool bSuccess = false;
            if (null == element || null == materialDict)
            {
                return bSuccess;
            }

            // Key 0 maps to "materiaal" and key n to "materiaal n", so key 2 gives "materiaal 2".
            // Keys without a matching parameter, and definitions without a material name, are
            // skipped.
            string baseName = "materiaal";
            foreach (int materialDefinition in materialDict.Keys)
            {
                string paramName = materialDefinition.Equals(0) ? baseName : string.Format("{0} {1}", baseName, materialDefinition);
                Parameter materialParameter = element.GetParameter(paramName);
                if (materialParameter != null)
                {
                    MaterialDefinition materialDefinitionDetail = materialDict[materialDefinition];
                    if (materialDefinitionDetail != null && !string.IsNullOrEmpty(materialDefinitionDetail.MaterialName))
                    {
                        DBClasses dbClasses = new DBClasses(element.Document);
                        // A DBClasses helper is made per material; the parameter is only set when
                        // a valid material id comes back.
                        ElementId materialId = dbClasses.GetOrCreateMaterial(materialDefinitionDetail);
                        if (materialId != ElementId.InvalidElementId)
                        {
                            materialParameter.SetParameterValue(materialId);
                            bSuccess = true;
                        }
                    }
                }
            }

            // True when at least one material parameter was set.
            return bSuccess;
        }

        /// <summary>
        /// Sets the ETIM materials parameters.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="familyContainer">The family container.</param>
        /// <returns></returns>
        private static bool SetEtimMaterialParameters(Element element, FamilyContainer familyContainer)
        {
            bool bSuccess = false;
            if (null == element || null == familyContainer || familyContainer.ProductSource == null)
            {
                return bSuccess;
            }

            // Nothing happens unless the container has product data and a parameter key equal to
            // "ETIM_materiaal", ignoring case; the key's value is not used.
            if (familyContainer.ParameterValues == null || familyContainer.ParameterValues.Keys.Where(item => item.Equals("ETIM_materiaal", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault() == null)
            {
                return bSuccess;
            }

            Dictionary<int, EtimMaterialDefinition> etimMaterialDict = familyContainer.EtimMaterialDict;
            string baseName = "materiaal";
            // Four fixed slots are checked: "materiaal", "materiaal 1", "materiaal 2" and
            // "materiaal 3".
            for (int i = 0; i < 4; i++)
            {
                string paramName = i.Equals(0) ? baseName : string.Format("{0} {1}", baseName, i);
                Parameter materialParameter = element.GetParameter(paramName);
                if (materialParameter != null)
                {
                    if (etimMaterialDict != null && etimMaterialDict.ContainsKey(i))
                    {
                        EtimMaterialDefinition etimMaterialDefinition = etimMaterialDict[i];
                        if (etimMaterialDefinition != null && !string.IsNullOrEmpty(etimMaterialDefinition.MaterialName))
                        {
                            if (string.IsNullOrEmpty(etimMaterialDefinition.RGBColor))
                            {
                                // A missing RGB colour is filled from the RAL number through the
                                // catalog provider, which changes the definition held by the
                                // container.
                                etimMaterialDefinition.RGBColor = CatalogProvider.GetRGBForRAL(etimMaterialDefinition.RALNumber);
                            }
                            DBClasses dbClasses = new DBClasses(element.Document);
                            ElementId materialId = dbClasses.GetOrCreateEtimMaterial(etimMaterialDefinition);
                            if (materialId != ElementId.InvalidElementId)
                            {
                                materialParameter.SetParameterValue(materialId);
                                bSuccess = true;
                            }
                        }
                    }
                    else
                    {
                        // A slot with no ETIM definition is cleared to InvalidElementId, so a
                        // material set just before by SetMaterialParameters is removed there. A
                        // definition without a name leaves the slot as it is.
                        materialParameter.SetParameterValue(ElementId.InvalidElementId);
                    }
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Gets the family container from a json file
        /// </summary>
        /// <returns>Filled family container</returns>
        public static FamilyContainer GetFamilyContainerFromJSON()
        {
            FamilyContainer familyContainer = null;
            string initialDirectory = @"D:\Temp\";
            string filename = @"D:\Temp\";
            string jsonString;

            // The dialog is owned by the Revit main window; cancelling returns null.
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.InitialDirectory = initialDirectory;
                dialog.Filter = "JSON (*.json)|*.json";
                dialog.FilterIndex = 1;
                dialog.Title = "Open json file";
                dialog.DefaultExt = "json";
                dialog.Multiselect = false;
                dialog.RestoreDirectory = false;

                if (dialog.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication)) != DialogResult.OK)
                {
                    return familyContainer;
                }

                filename = dialog.FileName;
            }

            // A missing file also returns null.
            if (!File.Exists(filename))
            {
                return familyContainer;
            }

            // The whole file is read and deserialized; empty content returns null.
            StreamReader r = new StreamReader(filename);
            jsonString = r.ReadToEnd();
            r.Close();

            if (!string.IsNullOrEmpty(jsonString))
            {
                familyContainer = JsonConvert.DeserializeObject<FamilyContainer>(jsonString);
            }

            return familyContainer;
        }

        /// <summary>
        /// Updates the lookup table of the family if necessary
        /// </summary>
        /// <param name="familySymbol">Family symbol that needs update check</param>
        /// <param name="familyContainer">The <see cref="FamilyContainer"/> with the data about the part</param>
        /// <param name="fromDiskOnly">A value indicating whether the lookuptable needs to be fetched from disk only. <c>True</c> indicates from disk only.; otherwise false to check online version aswell</param>
        /// <returns>A value indicating whether the lookuptable was uploaded or not. <c>True</c> indicates the table was uplaoded; otherwise <c>false</c></returns>
        public static bool UpdateLookupTable(FamilySymbol familySymbol, FamilyContainer familyContainer, bool fromDiskOnly)
        {
            bool bSuccess = false;
            // Only fittings are handled; a null symbol or container also returns false.
            if (null == familySymbol || null == familyContainer || !familyContainer.IsFitting)
            {
                return bSuccess;
            }

            // A table name must come from LookupTableName or the "Lookup Table Name" value. This
            // check makes sure the name lookups below and in GetLookupURI find one.
            if (null == familyContainer.ParameterValues || !familyContainer.ParameterValues.ContainsKey("Lookup Table Name"))
            {
                if (string.IsNullOrEmpty(familyContainer.LookupTableName))
                {
                    return bSuccess;
                }
            }

            //
            // Only file is changes on disk, so file will be on disk
            //
            string tableName = string.IsNullOrEmpty(familyContainer.LookupTableName) ? familyContainer.ParameterValues["Lookup Table Name"] : familyContainer.LookupTableName;
            // LookupTableName wins over the parameter value, and tables are kept in the "Pipe"
            // folder under Global.LookUpTableLocation as <name>.csv.
            string fullDir = Path.Combine(Global.LookUpTableLocation, "Pipe");
            bool loadLookupTable = false;
            string version = string.Empty;

            // Without a "lookuptableversion" parameter nothing is loaded and false is returned;
            // LoadFamilySymbol binds that shared parameter earlier in its flow.
            Parameter versionParam = familySymbol.GetParameter("lookuptableversion");
            if (versionParam != null)
            {
                var paramValueVersion = versionParam.GetParameterValue();
                if (fromDiskOnly)
                {
                    FileInfo diskFile = new FileInfo(Path.Combine(fullDir, tableName + ".csv"));
                    if (diskFile.Exists)
                    {
                        // Versions are creation times written as "yyyyMMddHHmm". These fixed-width
                        // digit strings sort the same way as the times, so CompareTo greater than
                        // 0 means the disk file is newer than the stored version. An empty stored
                        // version always loads.
                        version = diskFile.CreationTime.ToString("yyyyMMddHHmm");
                        if (paramValueVersion == null || paramValueVersion.ToString().Equals(string.Empty))
                        {
                            loadLookupTable = true;
                        }
                        else if (version.CompareTo(paramValueVersion.ToString()) > 0)
                        {
                            loadLookupTable = true;
                        }
                    }
                }
                else
                {
                    bool fileFromCloud = false;
                    CloudStore cloudStore = new CloudStore();
                    DateTime date = DateTime.Now;
                    // In cloud mode the modified date comes from GetLookupURI, asked to always
                    // query the store. The file is downloaded only when that date is newer than
                    // the stored version or no version is stored.
                    Uri lookupURI = GetLookupURI(cloudStore, familyContainer, Global.Language, !fromDiskOnly, out date);

                    version = date.ToString("yyyyMMddHHmm");

                    if (paramValueVersion == null || paramValueVersion.ToString().Equals(string.Empty))
                    {
                        fileFromCloud = true;
                    }
                    else if (version.CompareTo(paramValueVersion.ToString()) > 0)
                    {
                        fileFromCloud = true;
                    }

                    if (fileFromCloud)
                    {
                        if (lookupURI != null && cloudStore.GetFileFromCloud(lookupURI, tableName + ".csv", fullDir))
                        {
                            FileInfo diskFile = new FileInfo(Path.Combine(fullDir, tableName + ".csv"));
                            // After a download the version is the local file's creation time, not
                            // the cloud date, which matches what disk mode compares against.
                            version = diskFile.CreationTime.ToString("yyyyMMddHHmm");
                            loadLookupTable = true;
                        }
                    }
                }
            }

            // The table is loaded into the family and the version stored only when a reload is due
            // and the load succeeds; otherwise false is returned and the stored version is kept.
            if (loadLookupTable && RevitHelper.LoadLookUpTable(familySymbol.Document, familySymbol.Family.Id, tableName, Global.LookUpTableLocation, true))
            {
                versionParam.SetParameterValue(version);
                bSuccess = true;
            }

            return bSuccess;
        }

        /// <summary>
        /// Clears all parameters containing article information
        /// </summary>
        /// <param name="familyInstance">FamilyInstance to clear the parameter on</param>
        /// <returns>A value indicating whether the clearing succeeded or not, <c>True</c> indicates success; otherwise <c>False</c></returns>
        public static bool ClearArticleParameters(FamilyInstance familyInstance, bool doSetCustom, out bool customIsSet)
        {
            // Article-specific parameters are emptied and "lod_niveau" is set to "LOD300".
            // SetParameters tries every name and reports success when any one write succeeds.
            Dictionary<string, string> parameterValues = new Dictionary<string, string>();

            parameterValues.Add("GUID", "");
            parameterValues.Add("GTIN", "");
            parameterValues.Add("artikelnummer", "");
            parameterValues.Add("afmetingomschrijving", "");
            parameterValues.Add("bestelnummer", "");
            parameterValues.Add("url_2ba", "");
            parameterValues.Add("lod_niveau", "LOD300");

            customIsSet = false;

            bool bSuccess = SetParameters(familyInstance, parameterValues);
            if (doSetCustom)
            {
                // With doSetCustom the built-in IsCustom parameter is set to 1. A read-only
                // parameter counts as already set, and a missing one leaves customIsSet false.
                Parameter isCustomParam = familyInstance.GetParameter((RevitBuiltInParameter)IsCustomParameterId);
                //
                // IsCustom-parameter
                //
                if (isCustomParam != null)
                {
                    if (!isCustomParam.IsReadOnly)
                    {
                        customIsSet = ParameterHelper.SetParameterValue(isCustomParam, 1);
                    }
                    else
                    {
                        customIsSet = true;
                    }
                }
            }

            //
            // Set lwpart string to empty
            //
            eStorageMEP.SetStringData(familyInstance, eStorageMEP.RalneFenMEPDataGUID, eStorageMEP.FieldLWPart, string.Empty);

            // The stored part JSON is emptied whatever the parameter results; the return value
            // reflects only the parameter writes.
            return bSuccess;
        }

        /// <summary>
        /// Sets the specified parameters to the familyinstance
        /// </summary>
        /// <param name="familyInstance">FamilyInstance to set the properties to</param>
        /// <param name="familyContainerBase">The <see cref="FamilyContainerBase"/> to extract parameters from</param>
        /// <returns>A value indicating whether the parameter were set or not, <c>True</c> indicates settings; otherwise <c>False</c></returns>
        public static bool SetParameters(FamilyInstance familyInstance, FamilyContainerBase familyContainerBase)
        {
            if (null == familyInstance || null == familyContainerBase)
            {
                return false;
            }

            // Instance values are used when present and non-empty; otherwise the type values are
            // written to the instance.
            Dictionary<string, string> parameterValues = familyContainerBase.InstanceParameterValues;
            if (familyContainerBase.InstanceParameterValues == null || familyContainerBase.InstanceParameterValues.Count.Equals(0))
            {
                parameterValues = familyContainerBase.ParameterValues;
            }

            if (familyContainerBase is FamilyContainer )
            {
                FamilyContainer familyContainer = familyContainerBase as FamilyContainer;
                // Only a FamilyContainer marked as fitting gets its part JSON and ETIM product
                // JSON written to the instance's storage; empty JSON is not written, so existing
                // stored data stays.
                if (familyContainer.IsFitting)
                {
                    string etimJson = string.Empty;
                    if (familyContainer.ProductSource != null)
                    {
                        etimJson = JsonConvert.SerializeObject(familyContainer.ProductSource);
                    }
                    if (!string.IsNullOrEmpty(familyContainer.PartJSON))
                    {
                        eStorageMEP.SetStringData(familyInstance, eStorageMEP.RalneFenMEPDataGUID, eStorageMEP.FieldLWPart, familyContainer.PartJSON);
                    }
                    if (!string.IsNullOrEmpty(etimJson))
                    {
                        eStorageMEP.SetStringData(familyInstance, eStorageMEP.EtimDataGUID, eStorageMEP.FieldEtimData, etimJson);
                    }
                }
            }

            // The parameter writes themselves go through the dictionary overload.
            return SetParameters(familyInstance, parameterValues);
        }

        /// <summary>
        /// Sets the parameters to the element based on the parameter name-value pairs
        /// </summary>
        /// <param name="element">Element to change parameters on</param>
        /// <param name="parameterValues">A <see cref="Dictionary{TKey, TValue}"/> containing the name and value of parameters to set</param>
        /// <returns>A value indicating whether the parameter were set or not, <c>True</c> indicates settings; otherwise <c>False</c></returns>
        public static bool SetParameters(Element element, Dictionary<string, string> parameterValues)
        {
            bool bSuccess = false;
            if (null == element || null == parameterValues)
            {
                return bSuccess;
            }

            foreach (string parameterName in parameterValues.Keys)
            {
                // Every pair is tried; the call comes before the ||, so an earlier success never
                // stops later writes. The result is true when at least one write succeeded.
                bool bSlavedSuc = ParameterHelper.SetElementParameter(element, parameterName, parameterValues[parameterName]);
                bSuccess = bSuccess || bSlavedSuc;
            }

            return bSuccess;
        }
        /// <summary>
        /// Sets the common (type) settings of the familysymbol based on the parametervalues and familycontainer
        /// </summary>
        /// <param name="familySymbol">Familysymbol to modify</param>
        /// <param name="familyContainer">The <see cref="FamilyContainer"/> to extract data from</param>
        /// <param name="parameterValues">Parameters to modify and their setting</param>
        /// <param name="skippedParameterValues">List of parameters could not be modified</param>
        /// <param name="culture">The culture.</param>
        /// <returns>A value indicating whether the family type could be modified or not.</returns>
        public static bool SetTypeParameters(FamilySymbol familySymbol, FamilyContainer familyContainer, Dictionary<string, string> parameterValues, out Dictionary<string, string> skippedParameterValues, string culture)
        {
            bool success = false;
            // A new skipped dictionary is always returned, empty when the input is null.
            skippedParameterValues = new Dictionary<string, string>();
            if (null == familySymbol || null == parameterValues)
            {
                return success;
            }

            foreach (string paramName in parameterValues.Keys)
            {
                //
                // Don't set pos z for all cases
                //
                if (paramName.Equals("part 01_pos z"))
                {
                    // "part 01_pos z" with value 0 is neither written nor listed as skipped, so a
                    // zero height reaches neither the type nor the instance values.
                    if (Convert.ToDouble(parameterValues[paramName]).Equals(0.0))
                    {
                        continue;
                    }
                }

                // "Lookup Table Name" is only acted on when the type already has a non-empty
                // lookup table name; otherwise the key is neither written nor listed as skipped.
                if (paramName.Equals("Lookup Table Name") && !string.IsNullOrEmpty(parameterValues[paramName]))
                {
                    //
                    // Check whether we need to load the lookupTable
                    //
                    Parameter lookupTableParam = familySymbol.GetParameter("Lookup Table Name");
                    if(null != lookupTableParam && lookupTableParam.HasValue && !string.IsNullOrEmpty(lookupTableParam.AsString()))
                    {
                        //
                        // Has a value, so check if lookup file is on disk or at least one day tooold
                        //
                        string fileName = parameterValues[paramName];
                        // ".csv" is added when missing, so "Elbow90" is looked for as
                        // "Elbow90.csv" in the "Pipe" folder.
                        if(!fileName.EndsWith(".csv", StringComparison.InvariantCultureIgnoreCase))
                        {
                            fileName += ".csv";
                        }                        
                        string diskPath = Path.Combine(Global.LookUpTableLocation, "Pipe", fileName);
                        bool doLoadLookupTable = true;
                        Uri lookUpUri = null;

                        FileInfo lookupFile = new FileInfo(diskPath);
                        
                        if (familyContainer == null || !familyContainer.UseLocalLookupFiles)
                        {
                            // Unless the container asks for local files, a file last written
                            // before today is refreshed from the cloud; one written today counts
                            // as recent and is loaded as is. With no container the cloud check
                            // still runs.
                            bool lookupFileIsRecent = lookupFile.Exists && lookupFile.LastWriteTime.Date >= DateTime.Now.Date;
                            if (!lookupFileIsRecent)
                            {
                                //
                                // Get latest lookup from cloud
                                //
                                string dir = Global.BlobSettings.MIDENOBlob + "LookUps/";
                                if (!string.IsNullOrEmpty(culture) && !culture.Equals("nl-NL", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    dir += culture + "/";
                                }
                                CloudStore cs = new CloudStore();
                                lookUpUri = new Uri(dir + fileName);
                                doLoadLookupTable = cs.GetFileFromCloud(lookUpUri, fileName, Path.Combine(Global.LookUpTableLocation, "Pipe"));
                                // After a failed localized download the root LookUps folder is
                                // tried; with an empty culture the first attempt already used that
                                // folder, so no second attempt is made.
                                if (!doLoadLookupTable && !string.IsNullOrEmpty(culture))
                                {
                                    //
                                    // Try default loaction if localized location does not work
                                    //
                                    lookUpUri = new Uri(Global.BlobSettings.MIDENOBlob + "LookUps/" + fileName);
                                    doLoadLookupTable = cs.GetFileFromCloud(lookUpUri, fileName, Path.Combine(Global.LookUpTableLocation, "Pipe"));
                                }

                                if (!doLoadLookupTable)
                                {
                                    //
                                    // Last try, check for the lookup tables inside the family
                                    //
                                    if (familyContainer != null)
                                    {
                                        // As a last resort, a row built from the container is
                                        // appended to the table stored in the family. ErrorMessage
                                        // is set only when this also fails.
                                        doLoadLookupTable = AddFamilyContainerDataToLookupTable(familySymbol.Family, familyContainer);
                                    }

                                    if (!doLoadLookupTable)
                                    {
                                        ErrorMessage = string.Format(RalneFenResourceManager.GetResourceString("UnableToDownloadLookup"), fileName);
                                    }
                                }
                                // Refresh makes the FileInfo see a file downloaded after it was
                                // created, so the version stamp below uses the real creation time.
                                lookupFile.Refresh();
                            }
                        }

                        // The parameter receives the name without ".csv". On Revit versions that
                        // compare as strings from "2014" on, the table is loaded from disk here
                        // and this result replaces the download result.
                        fileName = parameterValues[paramName].Replace(".csv", "");
                        if (Global.RevitVersion.CompareTo("2014") >= 0)
                        {
                            doLoadLookupTable = RevitHelper.LoadLookUpTable(familySymbol.Document, familySymbol.Family.Id, fileName, Global.LookUpTableLocation, false);
                        }

                        if (doLoadLookupTable)
                        {
                            lookupTableParam.SetParameterValue(fileName);
                            success = true;
                        }

                        Parameter lookupTableVersionParam = familySymbol.GetParameter("lookuptableversion");
                        // The version is stamped from the file's creation time only when the file
                        // exists; otherwise the old stored version stays.
                        if (null != lookupTableVersionParam && lookupFile.Exists)
                        {
                            DateTime date = lookupFile.CreationTime;
                            string version = date.ToString("yyyyMMddHHmm");
                            lookupTableVersionParam.SetParameterValue(version);
                        }
                    }
                }
                else if (paramName.StartsWith("-"))
                {
                    // Keys starting with "-" are built-in parameter ids written as text, such as
                    // the photometric key set by LoadFamilySymbol; failed writes go to the skipped
                    // list.
                    RevitBuiltInParameter param = (RevitBuiltInParameter)Convert.ToInt32(paramName);
                    if (!ParameterHelper.SetBuiltInParameter(familySymbol, param, parameterValues[paramName]))
                    {
                        skippedParameterValues.Add(paramName, parameterValues[paramName]);
                    }
                    else
                    {
                        success = true;
                    }
                }
                else
                {
                    //
                    // Skip empty and faulty customized connectors
                    //
                    if (familyContainer == null || (familyContainer as FamilyContainerBase).IsArticle || familyContainer.FamilyUIConfiguration == null || (!paramName.StartsWith("con ", StringComparison.InvariantCultureIgnoreCase) && parameterValues[paramName] != null && (!parameterValues[paramName].Equals("0") || paramName.StartsWith("zichtbaar", StringComparison.InvariantCultureIgnoreCase))))
                    {
                        if (!ParameterHelper.SetElementParameter(familySymbol, paramName, parameterValues[paramName]))
                        {
                            // A failed write lands in skippedParameterValues, which callers turn
                            // into instance values.
                            skippedParameterValues.Add(paramName, parameterValues[paramName]);
                        }
                        else
                        {
                            success = true;
                        }
                    }
                }
            }

            // Without an explicit value, the first two characters after the first "_" of the
            // family name become the type code, unless they start with 1–4. For "X_AB12" the code
            // is "AB". A second part shorter than 2 characters is skipped.
            if (!parameterValues.ContainsKey(DoorNumberParameterId.ToString()) && familySymbol.Family.Name.Contains("_"))
            {
                string[] familyNameComponents = familySymbol.Family.Name.Split('_');
                if (familyNameComponents.Length > 1 && familyNameComponents[1].Length >= 2)
                {
                    string elementType = familyNameComponents[1].Substring(0, 2);
                    Regex regEx = new Regex("^[1-4].*");
                    if (!regEx.Match(elementType).Success)
                    {
                        // The result of this write does not count toward the returned value.
                        ParameterHelper.SetBuiltInParameter(familySymbol, (RevitBuiltInParameter)DoorNumberParameterId, elementType);
                    }
                }
            }

            if (familyContainer != null && familyContainer.ProductSource != null)
            {
                // ETIM product features are written last, after the container's own values, and do
                // not affect the result.
                SetEtimProductParameters(familySymbol, familyContainer.ProductSource);
            }

            // True when at least one lookup table, built-in or named parameter was set.
            return success;
        }

        /// <summary>
        /// Gets the lookup URI.
        /// </summary>
        /// <param name="cloudStore">The cloud store.</param>
        /// <param name="familyContainer">The family container.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="alwaysGetModifiedDate">The always get modified date.</param>
        /// <param name="lastModifiedDate">The last modified date.</param>
        /// <returns></returns>
        private static Uri GetLookupURI(CloudStore cloudStore, FamilyContainer familyContainer, string culture, bool alwaysGetModifiedDate, out DateTime lastModifiedDate)
        {
            Uri lookupUri = null;
            // lastModifiedDate defaults to five years before now, so a result that skips the cloud
            // query looks older than any recent stored version.
            lastModifiedDate = DateTime.Now.AddYears(-5);
            if (null == cloudStore || null == familyContainer || null == familyContainer.ParameterValues)
            {
                return lookupUri;
            }

            // The name is the one UpdateLookupTable checked for: LookupTableName first, else the
            // "Lookup Table Name" value, with ".csv" added when missing.
            string fileName = string.IsNullOrEmpty(familyContainer.LookupTableName) ? familyContainer.ParameterValues["Lookup Table Name"] : familyContainer.LookupTableName;
            if (!fileName.EndsWith(".csv", StringComparison.InvariantCultureIgnoreCase))
            {
                fileName += ".csv";
            }
            // The URI points into the LookUps folder under Global.BlobSettings.MIDENOBlob.
            lookupUri = new Uri(Global.BlobSettings.MIDENOBlob + "LookUps/" + fileName);
            if (!alwaysGetModifiedDate)
            {
                // For DALRIVIK data or the default language, the URI is returned without querying the
                // cloud, unless a modified date is required.
                if (familyContainer.DataOrigin.Equals("DALRIVIK") || culture.Equals(Global.DefaultLanguage, StringComparison.InvariantCultureIgnoreCase))
                {
                    return lookupUri;
                }
            }

            // The cloud query fills lastModifiedDate, which UpdateLookupTable turns into the
            // remote version string.
            if (!cloudStore.FileExistsInCloud(lookupUri, out lastModifiedDate))
            {                
                lookupUri = new Uri(Global.BlobSettings.MIDENOBlob + "LookUps/" + fileName);
            }

            return lookupUri;
        }

        /// <summary>
        /// Sets the instance parameters.
        /// </summary>
        /// <param name="familyInstance">The family instance.</param>
        /// <param name="familyContainer">The family container.</param>
        /// <param name="skipConnectorDimensions">if set to <c>true</c> [skip connector dimensions].</param>
        /// <returns></returns>
        public static bool SetInstanceParameters(FamilyInstance familyInstance, FamilyContainer familyContainer, bool skipConnectorDimensions)
        {
            bool bSuccess = false;
            if (null == familyInstance || null == familyContainer)
            {
                return bSuccess;
            }

            // Instance values are preferred and the type values used when there are none.
            Dictionary<string, string> parameterValues = familyContainer.InstanceParameterValues;
            if (null == parameterValues || parameterValues.Count.Equals(0))
            {
                parameterValues = familyContainer.ParameterValues;
            }

            if (skipConnectorDimensions)
            {
                // ToList copies the keys so entries can be removed while looping. Connector size
                // keys are removed from the dictionary being written: "con 1_DN", "con 1_RN" and
                // "con 1_WN Duct" go, while "con 1_mechanical" stays.
                foreach (string paramName in parameterValues.Keys.ToList())
                {
                    if (paramName.StartsWith("con "))
                    {
                        if (paramName.EndsWith("_Duct", StringComparison.InvariantCultureIgnoreCase) || paramName.EndsWith(" Duct", StringComparison.InvariantCultureIgnoreCase))
                        {
                            parameterValues.Remove(paramName);
                        }
                        else if (paramName.EndsWith("_RN", StringComparison.InvariantCultureIgnoreCase) || paramName.EndsWith("_DN", StringComparison.InvariantCultureIgnoreCase))
                        {
                            parameterValues.Remove(paramName);
                        }
                    }
                }
            }

            // The remaining values are written by the dictionary overload, which also resets
            // "IsCustom" to 0.
            bSuccess = SetInstanceParameters(familyInstance, parameterValues);
            if (familyContainer.IsFitting)
            {
                // A fitting with part JSON stores it on the instance. Without it, stored part data
                // is cleared only when it no longer matches the container, so catalog data for the
                // same article stays.
                if (!string.IsNullOrEmpty(familyContainer.PartJSON))
                {
                    eStorageMEP.SetStringData(familyInstance, eStorageMEP.RalneFenMEPDataGUID, eStorageMEP.FieldLWPart, familyContainer.PartJSON);
                }
                else if(!DoesLwPartDataMatch(familyContainer, familyInstance))
                {
                    eStorageMEP.SetStringData(familyInstance, eStorageMEP.RalneFenMEPDataGUID, eStorageMEP.FieldLWPart, string.Empty);
                }
                // Fittings with product data get the ETIM JSON stored and its features written to
                // instance parameters.
                if (familyContainer.ProductSource != null)
                {
                    string etimProductJSON = JsonConvert.SerializeObject(familyContainer.ProductSource);
                    eStorageMEP.SetStringData(familyInstance, eStorageMEP.EtimDataGUID, eStorageMEP.FieldEtimData, etimProductJSON);
                    SetEtimProductParameters(familyInstance, familyContainer.ProductSource);                    
                }
            }

            //
            // Check family Type
            //
            ICollection<ElementId> subComponentIds = FamilyUtils.GetSubComponents(familyInstance);
            // Nested sub-instances that are connection families receive their own connection's
            // parameters. Such a sub-instance must have a "con_DN" value, match a FamilyConnection
            // by family and type name ignoring case, and sit on one of the host's connectors.
            if (subComponentIds != null && subComponentIds.Count > 0)
            {
                // subComponentIds contains the element ids of all the sub elements. 
                // Each subElement is a FamilyInstance in its own right, so simply iterate over the ElementIds contained in  subComponentIds and deal with each one.
                ConnectorSet conns = familyInstance.GetConnectors();
                foreach (ElementId subElementId in subComponentIds)
                {
                    // Do not try to process the top-level family (e.g. the element it self)! This would throw an InvalidCastException!
                    if (!subElementId.Equals(familyInstance.Id))
                    {
                        FamilyInstance subInstance = RevitHelper.GetElement(familyInstance.Document, subElementId) as FamilyInstance;
                        if (subInstance != null)
                        {
                            XYZ subLocation = (subInstance.Location as LocationPoint).Point;
                            string familyName = subInstance.Symbol.Family.Name;
                            Parameter pDia = subInstance.GetParameter("con_DN");
                            if (pDia != null && pDia.HasValue)
                            {
                                if (familyContainer.FamilyConnections != null)
                                {
                                    foreach (FamilyConnection connectionDefinition in familyContainer.FamilyConnections)
                                    {
                                        if (String.Equals(connectionDefinition.FamilyName, familyName, StringComparison.OrdinalIgnoreCase)
                                            && String.Equals(connectionDefinition.TypeName, subInstance.Symbol.Name, StringComparison.OrdinalIgnoreCase)
                                            && conns != null && conns.Size > 0)
                                        {
                                            //
                                            // Have to set the instanceparameters, so find the corresponding connector
                                            //
                                            int location = -1;
                                            int i = 1;
                                            foreach (Connector conn in conns)
                                            {
                                                // A connector matches when its origin lies within
                                                // 0.001 internal units (feet in Revit) of the
                                                // sub-instance's location point; the 1-based index
                                                // only signals that a match was found.
                                                if (conn.CoordinateSystem.Origin.DistanceTo(subLocation) < 0.001)
                                                {
                                                    // Found the exact same conn.Origin. Store its index
                                                    location = i;
                                                    break;
                                                }
                                                i++;
                                            }

                                            if (location > 0)
                                            {
                                                // The connection's instance values are written, or
                                                // its type values when none were skipped.
                                                SetParameters(subInstance, connectionDefinition);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Determines whether the LwTpart saved in the familyinstance data storage is the same as the container. 
        /// If the article numbers differ then the familyContainer didn't change the elements part
        /// all other fields are considered as meta data on the part and full catalog information is left on the part
        /// </summary>
        /// <param name="familyContainer"></param>
        /// <param name="familyInstance"></param>
        /// <returns></returns>
        private static bool DoesLwPartDataMatch(FamilyContainer familyContainer, FamilyInstance familyInstance)
        {
            bool lwPartMatches = true;
            
            if (null == familyContainer || null == familyInstance)
            {
                // A null input counts as a match, as does an instance without stored part data, so
                // SetInstanceParameters leaves the storage alone in those cases.
                return lwPartMatches;
            }

            string currentLwPartJson = eStorageMEP.GetStringData(familyInstance, eStorageMEP.RalneFenMEPDataGUID, eStorageMEP.FieldLWPart);
            if (!string.IsNullOrEmpty(currentLwPartJson))
            {
                LWPart currentLwPart = JsonConvert.DeserializeObject<LWPart>(currentLwPartJson);
                // Article number, size description, pressure code, angle and description are
                // compared in that order, and the first difference returns false.
                if (!familyContainer.GetParameterValue("artikelnummer").Equals(currentLwPart.ArticleNr))
                {
                    lwPartMatches = false;
                }
                else if (!familyContainer.GetParameterValue("afmetingomschrijving").Equals(currentLwPart.SizeDescription))
                {
                    lwPartMatches = false;
                }
                else if (!familyContainer.GetParameterValue("druktrap_code").Equals(currentLwPart.PressureIncrementCode))
                {
                    lwPartMatches = false;
                }
                else if (!familyContainer.GetParameterValue("hoek").Equals(currentLwPart.Angle))
                {
                    lwPartMatches = false;
                }
                else if (!familyContainer.GetParameterValue("Description").Equals(currentLwPart.Description))
                {
                    lwPartMatches = false;
                }
            }

            return lwPartMatches;
        }

        /// <summary>
        /// Sets the instance parameters.
        /// </summary>
        /// <param name="familyInstance">The family instance.</param>
        /// <param name="parameterValues">The parameter values.</param>
        /// <returns></returns>
        public static bool SetInstanceParameters(FamilyInstance familyInstance, Dictionary<string, string> parameterValues)
        {
            bool bSuccess = false;
            if (null == familyInstance || null == parameterValues)
            {
                return bSuccess;
            }

            foreach (string paramName in parameterValues.Keys)
            {
                // Keys starting with "-" are built-in ids and all others are names; every key is
                // tried, and the result is true when any write succeeded.
                if (paramName.StartsWith("-"))
                {
                    RevitBuiltInParameter param = (RevitBuiltInParameter)Convert.ToInt32(paramName);
                    bSuccess = ParameterHelper.SetBuiltInParameter(familyInstance, param, parameterValues[paramName]) || bSuccess;
                }
                else
                {
                    bSuccess = ParameterHelper.SetElementParameter(familyInstance, paramName, parameterValues[paramName]) || bSuccess;
                }
            }

            // "IsCustom" is reset to 0 on every call, even for an empty dictionary, and its result
            // does not count.
            ParameterHelper.SetElementParameter(familyInstance, "IsCustom", 0);

            return bSuccess;
        }

        /// <summary>
        /// Sets the ETIM product parameters.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="etimProduct">The etim product.</param>
        /// <returns></returns>
        private static bool SetEtimProductParameters(Element element, Product etimProduct)
        {
            bool bSuccess = false;
            if (null == element || null == etimProduct)
            {
                return bSuccess;
            }

            foreach (ProductFeature etimProductFeature in etimProduct.Features)
            {
                // Each feature is matched to a parameter named after its cleaned, lowercase
                // description; features without a matching parameter are skipped.
                string paramName = GetParameterName(etimProductFeature);
                if (!string.IsNullOrEmpty(paramName))
                {
                    Parameter featureParameter = element.GetParameter(paramName);
                    if (featureParameter != null)
                    {
                        // String parameters get the display text with unit; integer and double
                        // parameters get the raw feature value, and other storage types are not
                        // written.
                        if (featureParameter.StorageType == StorageType.String)
                        {
                            string stringValue = GetParameterValue(etimProductFeature);
                            bSuccess = ParameterHelper.SetParameterValue(featureParameter, stringValue);
                        }
                        else if (featureParameter.StorageType == StorageType.Integer)
                        {
                            bSuccess = ParameterHelper.SetParameterValue(featureParameter, etimProductFeature.Value);
                        }
                        else if (featureParameter.StorageType == StorageType.Double)
                        {
                            bSuccess = ParameterHelper.SetParameterValue(featureParameter, etimProductFeature.Value);
                        }
                    }
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Returns the parameter name of the family container feature
        /// </summary>
        /// <param name="productFeature">The feature.</param>
        /// <returns></returns>
        private static string GetParameterName(ProductFeature productFeature)
        {
            string parameterName = string.Empty;
            if (null == productFeature)
            {
                return parameterName;
            }

            // The trimmed description goes to ReplaceIllegalChars with the characters
            // \:{}[]|;<>?`~ and an empty replacement, and the result is lowercased; a null feature
            // gives an empty name, which the caller skips.
            parameterName = Util.Util.ReplaceIllegalChars(productFeature.Description.Trim(), "\\:{}[]|;<>?`~", "");
            return parameterName.ToLower();
        }

        /// <summary>
        /// Gets the parameter value.
        /// </summary>
        /// <param name="productFeature">The product feature.</param>
        /// <returns></returns>
        private static string GetParameterValue(ProductFeature productFeature)
        {
            string value = string.Empty;
            if (null == productFeature)
            {
                return value;
            }

            // Types "A" and "L" return the value unchanged. "N" appends the unit without a space,
            // so "25" with unit "mm" gives "25mm". Any other type gives an empty string.
            if (productFeature.Type.Equals("A"))
            {
                value = productFeature.Value;
            }
            else if (productFeature.Type.Equals("L"))
            {
                value = productFeature.Value;
            }
            else if (productFeature.Type.Equals("N"))
            {
                if (!string.IsNullOrEmpty(productFeature.UnitOfMeasureEpistle))
                {
                    value = string.Format("{0}{1}", productFeature.Value, productFeature.UnitOfMeasureEpistle);
                }
                else
                {
                    value = productFeature.Value;
                }
            }

            // The result is trimmed, so a value with surrounding spaces is written without them.
            return value.Trim();
        }

        /// <summary>
        /// Gets the parameter value.
        /// </summary>
        /// <param name="productFeature">The product feature.</param>
        /// <returns></returns>
        private static object GetNumericParameterValue(ProductFeature productFeature)
        {
            object value = null;
            if (null == productFeature)
            {
                return value;
            }

            // Same mapping as GetParameterValue, but untrimmed, and null instead of empty for a
            // null feature or an unknown type.
            if (productFeature.Type.Equals("A"))
            {
                value = productFeature.Value;
            }
            else if (productFeature.Type.Equals("L"))
            {
                value = productFeature.Value;
            }
            else if (productFeature.Type.Equals("N"))
            {
                if (!string.IsNullOrEmpty(productFeature.UnitOfMeasureEpistle))
                {
                    value = string.Format("{0}{1}", productFeature.Value, productFeature.UnitOfMeasureEpistle);
                }
                else
                {
                    value = productFeature.Value;
                }
            }

            return value;
        }

        /// <summary>
        /// Adds familyContainer specific data to the lookup table directly
        /// </summary>
        /// <param name="family">The <see cref="Family"/> to retrieve the data for</param>
        /// <param name="familyContainer">The <see cref="FamilyContainer"/> with the data</param>
        /// <returns><c>True</c> indicates success; otherwise <c>False</c></returns>
        public static bool AddFamilyContainerDataToLookupTable(Family family, FamilyContainer familyContainer)
        {
            bool success = false;
            if (null == family || null == familyContainer)
            {
                return success;
            }

            // The table name comes from the container, instance values first; an empty name
            // returns false.
            string lookupTableName = GetParamValueFromFamilyContainer("Lookup Table Name", familyContainer);
            if(string.IsNullOrEmpty(lookupTableName))
            {
                return success;
            }

            // The table is extracted from the family into Global.tempPath as <name>.csv, so the
            // family's own copy is extended, not the shared one in the "Pipe" folder.
            string lookupCsvFilePath = Path.Combine(Global.tempPath, lookupTableName);
            if (!lookupCsvFilePath.EndsWith(".csv", StringComparison.InvariantCultureIgnoreCase))
            {
                lookupCsvFilePath += ".csv";
            }

            if (!RevitHelper.ExtractLookupTable(family.Document, family.Id, lookupTableName, lookupCsvFilePath))
            {
                return success;
            }

            if (!File.Exists(lookupCsvFilePath))
            {
                return success;
            }

            //
            // Get the header line to see which data is in the lookuptable
            //
            string firstLine = string.Empty;
            using (TextReader tr = new StreamReader(lookupCsvFilePath))
            {
                firstLine = tr.ReadLine();
                tr.Close();
            }

            if (string.IsNullOrEmpty(firstLine))
            {
                return success;
            }

            string separator = firstLine.Substring(0, 1);
            // The first character of the header line is taken as the separator, and empty cells
            // are dropped in the split. A header ",ND##length##millimeters,druktrap##other##"
            // therefore gives the two columns "ND##length##millimeters" and "druktrap##other##".
            string[] headerColumns = firstLine.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder sb = new StringBuilder(GetParamValueFromFamilyContainer("afmetingomschrijving", familyContainer) + "|" + GetParamValueFromFamilyContainer("artikelnummer", familyContainer));
            // The first cell is "<afmetingomschrijving>|<artikelnummer>". Double quotes become ”
            // and separators become ".", so these characters do not split the cell.
            sb = sb.Replace(@"""", "”").Replace(separator, ".");
            foreach (string headerColumn in headerColumns)
            {
                // The parameter name is the header text before "##", and "druktrap" is read as
                // "druktrap_code"; for the header above, the row reads ND and druktrap_code from
                // the container.
                string paramName = headerColumn.Substring(0, headerColumn.IndexOf("##"));
                if (paramName.Equals("druktrap"))
                {
                    paramName += "_code";
                }

                string value = GetParamValueFromFamilyContainer(paramName, familyContainer);
                // A missing value becomes "0", or "1" for "info_code", so every column gets a
                // cell.
                if(string.IsNullOrEmpty(value))
                {
                    if(paramName.Equals("info_code"))
                    {
                        value = "1";
                    }
                    else
                    {
                        value = "0";
                    }
                }

                sb.Append(separator);
                sb.Append(value.Replace(separator, "."));
            }
            // The row is appended in UTF-8 and the extended table is loaded back into the family
            // from Global.tempPath; the result is this load's success.
            File.AppendAllText(lookupCsvFilePath, sb.ToString(), Encoding.UTF8);
            success = RevitHelper.LoadLookUpTable(family.Document, family.Id, lookupTableName, Global.tempPath, true);

            return success;
        }

        /// <summary>
        /// Gets the parameter value from family container.
        /// </summary>
        /// <param name="paramName">The parameter name.</param>
        /// <param name="familyContainer">The family container.</param>
        /// <returns></returns>
        private static string GetParamValueFromFamilyContainer(string paramName, FamilyContainer familyContainer)
        {
            string paramValue = string.Empty;

            // Instance values are checked before type values, and an empty string is returned when
            // neither has the name.
            if (familyContainer.InstanceParameterValues != null && familyContainer.InstanceParameterValues.ContainsKey(paramName))
            {
                paramValue = familyContainer.InstanceParameterValues[paramName];
            }
            else if (familyContainer.ParameterValues != null && familyContainer.ParameterValues.ContainsKey(paramName))
            {
                paramValue = familyContainer.ParameterValues[paramName];
            }

            return paramValue;
        }

        /// <summary>
        /// Gets the pre rotations from the family container, if values are all zero these are considered to be default so a null array is returned
        /// </summary>
        /// <param name="familyContainer"></param>
        /// <returns></returns>
        private static double[] GetPreRotations(FamilyContainer familyContainer)
        {
            var preRotations = familyContainer.PreRotations;
            if (null == preRotations)
            {
                return null;
            }

            // [0, 0, 0] returns null while [0, 90, 0] returns the array itself; null stands for
            // the default and makes SetPreRotations do nothing.
            foreach (double value in preRotations)
            {
                if (value != 0)
                {
                    return preRotations;
                }
            }

            return null;
        }

        /// <summary>
        /// Stores pre-rotations in the family's extensible storage through eStorageMEP; null or
        /// fewer than three values leave the stored data untouched.
        /// </summary>
        private static void SetPreRotations(Family family, double[] preRotations)
        {
            if (null == family || preRotations == null || preRotations.Length < 3)
            {
                return;
            }

            eStorageMEP.SetPreRotations(family, preRotations);
        }

        #endregion
    }
}
