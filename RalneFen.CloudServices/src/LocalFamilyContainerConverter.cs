/*
 * Converts a catalogue part into a family container that bundles family file paths, a type name,
 * parameter values, materials, connection and nested families, and the part's light-weight JSON.
 * GetFamilyContainer drives the work: it asks the REST controller for the family mapping,
 * translates the part for cultures other than nl-NL and en-US, and loads the modelling standard.
 * It then builds type names and parameter values before materials, connection families and nested
 * families. GetTypeName picks a family type syntax, a modelling standard syntax or a built-in
 * pattern, and the ReplaceIllegalChars helpers turn the results into file-safe text. Instance
 * fields link these calls: the base URL with its culture sub path, the lazily created controller,
 * the standard cached by name, and the evaluator that parameter building creates and connection
 * building reuses. Nested family samples recurse into GetFamilyContainer, which refreshes that
 * shared state in the middle of the outer call.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Elektra;
using System;
using System.Collections.Generic;
using System.Linq;
using RalneFen.Definitions;
using RalneFen.MEP;

namespace RalneFen.CloudServices
{
    /// <summary>
    /// Builds family containers for catalogue parts: resolves the family, type name, parameter
    /// values, materials, connection families and nested families, and keeps the light-weight part
    /// as JSON. Instances cache the service controller, the current modelling standard and the
    /// family evaluator between calls, so reuse one instance only from one thread at a time.
    /// </summary>
    public class LocalFamilyContainerConverter
    {
        private bool m_isRalneFen = true;
        /// <summary>
        /// Prefix of every path this class builds for families, connection families and nested
        /// families. Nothing here expands the tokens between percent signs, so they stay as
        /// written. Only a "%culture%/" token is stripped, by SetCultureURLPart.
        /// </summary>
        private string m_baseURL = @"%uobblob%%rvtversion%/";
        /// <summary>
        /// Default culture. It is overwritten by the culture argument of GetFamilyContainer
        /// whenever that argument is not empty.
        /// </summary>
        private string m_culture = "nl-NL";
        private string m_acceptedCulturesForSubPath = string.Empty;
        /// <summary>
        /// GetFamilyContainer assigns a new evaluator through each CreateParameterDict call.
        /// CreateComponentParameterDict and CreateNestedFamilyParameterDict reuse whatever instance
        /// is stored here. Within one GetFamilyContainer call, the connection links are therefore
        /// evaluated by the evaluator that has just evaluated that part.
        /// </summary>
        private FamilyEvaluator m_familyEvaluator;
        /// <summary>
        /// Set only inside GetFamilyContainer and read by GetTypeName. A direct call to GetTypeName
        /// or GetLookupName therefore applies the standard left by the latest container call, or
        /// none when that call had no standard name.
        /// </summary>
        private ModelingStandard m_modelingStandard;
        /// <summary>
        /// Applies only to the final TypeName set in GetFamilyContainer. GetLookupName and the
        /// first type name there use the plain syntax. CreateParameterDict asks for the DRS syntax
        /// itself when it gets no type name.
        /// </summary>
        private bool m_useDRSTypeSyntax = true;
        /// <summary>
        /// When true, every connection family that gets an entry also gets a lookup-table parameter
        /// link. The value of that link is a CSV file name built from the connection family.
        /// </summary>
        private bool m_useLookUpTable;
        /// <summary>
        /// Created lazily at the start of GetFamilyContainer. GetMaterialDefinitionForPart and
        /// GetTranslatedPart call it without creating it, so they depend on GetFamilyContainer
        /// having run first on this instance.
        /// </summary>
        RESTComponentPartFamilyController m_restComponentPartFamilyController;

        /// <summary>
        /// Only stores the value. GetFamilyContainer overwrites it with its own culture argument
        /// whenever that is not empty, and setting it here does not touch the base URL.
        /// </summary>
        public string Culture
        {
            set { m_culture = value; }
            get { return m_culture; }
        }

        public bool UseDRSTypeSyntax
        {
            set { m_useDRSTypeSyntax = value; }
            get { return m_useDRSTypeSyntax; }
        }

        public string BaseURL
        {
            get { return m_baseURL; }
            // Assigning a new URL re-runs the culture handling at once. A "%culture%/" token is
            // removed, and the global culture sub path is appended when the URL does not already
            // end with it. Reading the property afterwards returns the adjusted URL, not the
            // assigned text.
            set
            {
                m_baseURL = value;
                SetCultureURLPart();
            }
        }

        public bool UseLookUpTable
        {
            set { m_useLookUpTable = value; }
            get { return m_useLookUpTable; }
        }

        /// <summary>
        /// Only read by GetTypeName, and only while IsForPipeType is true. It is lowercased,
        /// prefixed with a space and offered to standard syntaxes as the _color placeholder.
        /// </summary>
        public string TypeNameAdditionOnPipeType { get; set; }
        /// <summary>
        /// When true, fittings of type "V" do not get the "_m" family name suffix, and
        /// TypeNameAdditionOnPipeType takes part in type names.
        /// </summary>
        public bool IsForPipeType { get; set; }

        /// <summary>
        /// Empty after a successful GetFamilyContainer call and set to a message when it returns
        /// null. Nested family recursion resets and may set it, so a failing nested sample can
        /// leave a message even when the outer call returns a container.
        /// </summary>
        public string ErrorMessage { get; set; }

        public LocalFamilyContainerConverter(bool useLookupTable = false, string culture = "nl-NL", string acceptedCultureSubPaths = "")
        {
            // FullName holds the version, culture and public key token as well as the simple name,
            // so the text check below searches all of them. ToLower makes that check ignore case.
            var assemblyName = System.Reflection.Assembly.GetCallingAssembly().FullName;
            m_useLookUpTable = useLookupTable;
            // The flag depends on whether the calling assembly's name contains "ralnefen".
            m_isRalneFen = assemblyName.ToLower().Contains("ralnefen");
            // Instances start in general mode. Set IsForPipeType afterwards to produce pipe type
            // names.
            IsForPipeType = false;
            m_acceptedCulturesForSubPath = acceptedCultureSubPaths;
        }

        /// <summary>
        /// A null or empty culture keeps the previous m_culture. The culture given here does not
        /// pick the sub path, because both overloads take it from the global setting.
        /// </summary>
        private void SetCultureURLPart(string culture)
        {
            if (!string.IsNullOrEmpty(culture)) { m_culture = culture; }
            SetCultureURLPart();

        }

        private void SetCultureURLPart()
        {
            string stringToRemove = "%culture%/";
            // The placeholder is removed and the culture sub path is appended on every call.
            m_baseURL = m_baseURL.Replace(stringToRemove, "");
            // Example: base "a/%culture%/" with sub path "en/" becomes "a/en/". A second call sees
            // that the URL already ends with "en/" and leaves it unchanged. An empty sub path
            // leaves only the token removal.
            string cultureSubPath = General.Global.GetCultureSubPath();
            if (!string.IsNullOrEmpty(cultureSubPath) && !m_baseURL.EndsWith(cultureSubPath))
                m_baseURL += cultureSubPath;
        }


        public FamilyContainerCollection GetFamilyContainers(IList<Product> products)
        {
            FamilyContainerCollection returnValue = new FamilyContainerCollection();

            // A null or empty list gives an empty collection.
            if (products == null || products.Count.Equals(0))
            {
                return returnValue;
            }

            foreach (Product prod in products)
            {
                var component = Obsatia.Technics.Catalog.Etim.EtimProductConverter.GetEtimObjectFromProduct(prod);
            }

            return returnValue;
        }

        /// <summary>
        /// Builds the container for one part. It returns null when the part is null, or when no
        /// family is mapped and the part is neither a pipe nor a duct. The part is changed on the
        /// way: its ComponentPartFamily may be set or replaced, and the family path of the part in
        /// use is overwritten with the base URL. The culture picks the translation and is stored on
        /// the container. standardName picks the modelling standard unless the part's ETIM product
        /// names one.
        /// </summary>
        public FamilyContainer GetFamilyContainer(Part part, bool acceptPresetComponentPartFamily = false, string culture = "nl-NL", string standardName = "")
        {
            FamilyContainer familyContainer = null;
            // ErrorMessage is reset on every call, so it only describes the latest call.
            ErrorMessage = string.Empty;

            if (part == null)
            {
                ErrorMessage = "Creation of FamilyContainer failed.\nPart is empty";
                return familyContainer;
            }

            // Runs before any path is built, so every path below starts with the base URL carrying
            // the current culture sub path.
            SetCultureURLPart(culture);
            if (m_restComponentPartFamilyController == null)
            {
                m_restComponentPartFamilyController = new RESTComponentPartFamilyController();
            }

            // With no family on the part, the mapping from the service is stored on the part
            // itself and reused by later calls. A preset family is kept untouched only when
            // acceptPresetComponentPartFamily is true.
            if (part.ComponentPartFamily == null)
            {
                part.ComponentPartFamily = m_restComponentPartFamilyController.GetFamilyForComponentPart(part);
            }
            else if (!acceptPresetComponentPartFamily)
            {
                // A preset family keeps its own values, but its parameter links are replaced with
                // the ones the service returns for this part.
                var componentFamily = part.ComponentPartFamily.CloneValues();
                var compFam = m_restComponentPartFamilyController.GetFamilyForComponentPart(part);
                // If the service finds no family, the clone keeps its own parameter links. The
                // part still gets the clone rather than its original family object.
                if (compFam != null)
                    componentFamily.ParameterLinkCollection = compFam.ParameterLinkCollection;

                part.ComponentPartFamily = componentFamily;
            }

            // When no family is mapped, pipes (type code "P") and ducts still get a container. It
            // has no family name and carries only the part JSON. Every other part type returns
            // null with ErrorMessage set.
            if (part.ComponentPartFamily == null)
            {
                // When no family is mapped, a part without a Type ends in the error below.
                if (part.Type != null)
                {
                    if (part.Type.Code.Equals("P") || part.Type.Code.Equals(PartType.Duct.Code))
                    {
                        // The fallback container has no culture, standard, type name, parameters
                        // or path, and ErrorMessage stays empty for it.
                        familyContainer = new FamilyContainer();
                        familyContainer.IsFitting = false;
                        familyContainer.FamilyName = "";

                        // ToLWPart gives the light-weight form of the part, which Newtonsoft.Json
                        // then serialises into PartJSON.
                        var serializablePart = part.ToLWPart();
                        familyContainer.PartJSON = Newtonsoft.Json.JsonConvert.SerializeObject(serializablePart);

                        return familyContainer;
                    }
                }
                ErrorMessage = "Creation of FamilyContainer failed.\nNo mapping of part to family.";

                return familyContainer;
            }

            if (part.EtimProduct != null)
            {
                // A standard name on the ETIM product overrides the standardName argument.
                if (!string.IsNullOrEmpty(part.EtimProduct.StandardName))
                    standardName = part.EtimProduct.StandardName;
            }

            // The lookup name is computed before this call loads its modelling standard, so
            // GetTypeName sees the standard cached by the previous call. It also runs without a
            // parameter dictionary. Fittings therefore get the general syntax of that standard or
            // the plain built-in name.
            string lookupName = GetLookupName(part);
            // Illegal characters become '_' before lowercasing, so "Bend 90/45" gives "bend
            // 90_45". The result is used only when the part is a fitting.
            lookupName = ReplaceIllegalChars(lookupName).ToLower();
            // The lookup name above is taken from the untranslated part. For cultures other than
            // nl-NL and en-US, everything from here on uses the translated clone.
            part = GetTranslatedPart(part, culture, standardName);

            if (!string.IsNullOrEmpty(standardName))
            {
                // The standard is fetched only when its name differs from the cached one, so
                // consecutive parts of the same standard reuse it. A part without a standard
                // clears it.
                if (m_modelingStandard == null || !m_modelingStandard.StandardName.Equals(standardName))
                    m_modelingStandard = m_restComponentPartFamilyController.GetStandard(standardName);
            }
            else
                m_modelingStandard = null;

            // A container is created only past the null-family check, so the fields below never
            // see a part without a family.
            familyContainer = new FamilyContainer();
            familyContainer.Culture = culture;
            familyContainer.StandardName = standardName;

            if (part.ComponentPartFamily != null)
                familyContainer.FamilyCode = part.ComponentPartFamily.Code;

            // A fitting is recognised by its domain code alone. The same test decides the lookup
            // table name, the "_m" suffix, the fitting parameters in CreateParameterDict and the
            // fitting branches of GetTypeName.
            familyContainer.IsFitting = part != null && part.Domain != null && part.Domain.Code.Equals(Obsatia.Technics.Catalog.Domain.Hulpstuk.Code);
            if (familyContainer.IsFitting)
            {
                familyContainer.LookupTableName = lookupName;
            }

            // When a translation ran, the name comes from the translated part, so the file name
            // and the path follow the culture.
            familyContainer.FamilyName = part.ComponentPartFamily.Name;
            // Strips a trailing ".rfa" (4 characters) whatever its case, so the path built later
            // does not end in ".rfa.rfa".
            if (familyContainer.FamilyName.EndsWith(".rfa", StringComparison.InvariantCultureIgnoreCase))
                familyContainer.FamilyName = familyContainer.FamilyName.Substring(0, familyContainer.FamilyName.Length - 4);

            bool isDuctFitting = false;

            // Only fittings whose type code is "V" get "_m", and only while IsForPipeType is
            // false. The suffix is added before the path is built, so "Bend" becomes "Bend_m" and
            // the path ends in "Bend_m.rfa". CreateParameterDict later splits this name on '_', so
            // the suffix is seen there as a segment.
            if (!IsForPipeType && familyContainer.IsFitting && part.Type.Code.Equals("V") | isDuctFitting)
            {
                familyContainer.FamilyName += "_m";
            }
            // Parts with an ETIM product take its class id and a value copy of the product. Other
            // parts fall back to the subtype description, then to the type description, then to
            // "". A subtype "Elbow" gives "Elbow". With no subtype, a type "Fitting" gives
            // "Fitting".
            if (part.EtimProduct != null)
            {
                familyContainer.EtimClassId = part.EtimProduct.ProductClassID;
                familyContainer.ProductSource = part.EtimProduct.CloneValues();
            }
            else
                familyContainer.EtimClassId = part.SubType != null && !string.IsNullOrEmpty(part.SubType.Description) ? part.SubType.Description : part.Type != null ? part.Type.Description : "";

            // A type id of 0 leaves PartType at the container's default value.
            SetFamilyPartType(familyContainer, part);

            // A general node implementation without an ETIM product marks a non-article.
            // NodeImplementation must be set at this point.
            familyContainer.IsArticle = !part.NodeImplementation.General || part.EtimProduct != null;

            string categoryName = part.ComponentPartFamily.Path;
            if (!string.IsNullOrEmpty(categoryName))
            {
                // The category is the last segment after a backslash. "Pipes\Fittings" gives
                // "Fittings". A backslash only at index 0 is not treated as a separator.
                if (categoryName.IndexOf(@"\") > 0) { familyContainer.RevitCategory = categoryName.Substring(categoryName.LastIndexOf(@"\") + 1).Trim(); }
                else { familyContainer.RevitCategory = categoryName.Trim(); }
            }

            // Example: base "x/" and family name "Bend_m" give "x/Bend_m.rfa".
            familyContainer.Path = m_baseURL + familyContainer.FamilyName + ".rfa";
            // The family path is overwritten with the base URL. This must happen after the
            // category is read from it above.
            part.ComponentPartFamily.Path = m_baseURL;

            // This first type name is computed before the parameter dictionary is built. It only
            // feeds the fitting Description inside CreateParameterDict. The final TypeName is
            // computed again further down, once the full dictionary and lookup table name are
            // present.
            string typeName = GetTypeName(part, familyContainer.ParameterValues);

            // Building the dictionary also creates and runs the family evaluator that the
            // connection loop below reuses, so this step must come before the connection families
            // are processed.
            familyContainer.ParameterValues = CreateParameterDict(part, typeName, familyContainer.FamilyName);
            // The same key names the lookup table parameter both on the container and on each
            // connection family below.
            string keyName = "Lookup Table Name";
            // Add2Dictionary keeps a "Lookup Table Name" value already supplied by a parameter
            // link, so the link wins over the computed lookup name.
            if (!string.IsNullOrEmpty(familyContainer.LookupTableName))
                Add2Dictionary(familyContainer.ParameterValues, keyName, familyContainer.LookupTableName);

            // This second call sees the full dictionary, so a family type syntax can apply now,
            // and it honours the DRS flag. A "%Lookup Table Name%" placeholder can resolve here,
            // because that key was just added.
            familyContainer.TypeName = GetTypeName(part, familyContainer.ParameterValues, m_useDRSTypeSyntax);

            if (!string.IsNullOrEmpty(part.ComponentPartFamily.RotationXYZ) &&
                !part.ComponentPartFamily.RotationXYZ.Equals("0;0;0") && part.ComponentPartFamily.RotationXYZ.Contains(";"))
            {
                // "90;0;0" splits into three strings. Any other count, such as "90;0", leaves
                // PreRotations unset.
                string[] xyzValues = part.ComponentPartFamily.RotationXYZ.Split(';');
                if (xyzValues.Length.Equals(3))
                {
                    // Three ';'-separated values such as "90;0;0" become pre-rotations. "0;0;0" is
                    // skipped. double.Parse uses the current culture for the decimal separator.
                    familyContainer.PreRotations = new double[] { double.Parse(xyzValues[0]), double.Parse(xyzValues[1]), double.Parse(xyzValues[2]) };
                }
            }

            Dictionary<int, MaterialDefinition> dict = new Dictionary<int, MaterialDefinition>();
            string rGBRUIMTESTRING = string.Empty;

            if (part.EtimProduct != null)
            {
                // The primary colour comes from the ETIM feature first, then from the RGBMAIN
                // display parameter. The secondary colour is only looked at when a primary colour
                // string exists. Key 0 holds the primary material and key 1 the secondary one.
                var etimColorKleur = part.EtimProduct.Features.Where(item => item.ID.Equals("EF099005")).FirstOrDefault();
                // A feature that is present but has an empty value still leads to the RGBMAIN
                // fallback below.
                if (etimColorKleur != null)
                {
                    rGBRUIMTESTRING = etimColorKleur.Value;
                }
            }

            if (String.IsNullOrEmpty(rGBRUIMTESTRING))
            {
                var rGBMAINValue = part.GetDisplayParameter("RGBMAIN");

                if (rGBMAINValue != null)
                {
                    rGBRUIMTESTRING = rGBMAINValue.StringValue;
                }
            }

            if (!String.IsNullOrEmpty(rGBRUIMTESTRING))
            {
                // With fewer than three comma parts, the primary material is not stored. The
                // secondary colour is still looked up, so key 1 can exist without key 0.
                MaterialDefinition matDef = CreateMaterialDefinition(rGBRUIMTESTRING);
                if (matDef != null)
                    dict.Add(0, matDef);

                string rGBSUBTESTSTRING = string.Empty;

                if (part.EtimProduct != null)
                {
                    var etimColorDecoratie = part.EtimProduct.Features.Where(item => item.ID.Equals("EF099006")).FirstOrDefault();
                    if (etimColorDecoratie != null)
                    {
                        rGBSUBTESTSTRING = etimColorDecoratie.Value;
                    }
                }

                if (String.IsNullOrEmpty(rGBSUBTESTSTRING))
                {
                    // RGBSUB is read only when the ETIM secondary colour is missing or empty.
                    var rGBSUBValue = part.GetDisplayParameter("RGBSUB");

                    if (rGBSUBValue != null)
                    {
                        rGBSUBTESTSTRING = rGBSUBValue.StringValue;
                    }
                }
                if (!String.IsNullOrEmpty(rGBSUBTESTSTRING))
                {
                    matDef = CreateMaterialDefinition(rGBSUBTESTSTRING);
                    if (matDef != null)
                        dict.Add(1, matDef);
                }
            }
            else
            {
                // Without any colour string, the material definition comes from the service by
                // material code.
                MaterialDefinition matDef = GetMaterialDefinitionForPart(part);
                if (matDef != null)
                    dict.Add(0, matDef);
            }

            // MaterialDict is left unset when neither the colours nor the service gave a material.
            if (dict.Count > 0) { familyContainer.MaterialDict = dict; }

            // On a translated part, these connection families carry translated names and type
            // names.
            ConnectionMethodFamilyCollection connFams = part.ComponentPartFamily.ConnectionMethodFamilies;

            if (connFams != null)
            {
                // A non-null source collection, even an empty one, gives the container a
                // connection collection, which may stay empty.
                familyContainer.FamilyConnections = new FamilyConnectionCollection();
                foreach (ConnectionMethodFamily connFam in connFams)
                {
                    if (familyContainer.FamilyConnections == null)
                    {
                        familyContainer.FamilyConnections = new FamilyConnectionCollection();
                    }

                    int relevantPortNr = connFam.Port;
                    // For tees (type code "T") ports 2 and 3 are swapped before the port is used.
                    // Every other port number and part type keeps its port.
                    if (part.Type.Code.Equals("T"))
                    {
                        if (relevantPortNr.Equals(2))
                        {
                            relevantPortNr = 3;
                        }
                        else if (relevantPortNr.Equals(3))
                        {
                            relevantPortNr = 2;
                        }
                    }

                    // Only the first connection family for a port number is used. A later family
                    // mapped to the same port, including one mapped there by the tee swap, is
                    // skipped.
                    if (!familyContainer.FamilyConnections.Contains(relevantPortNr))
                    {
                        FamilyConnection familyConnection = new FamilyConnection();
                        familyConnection.PortNr = relevantPortNr;
                        // This ".rfa" check is case-sensitive, unlike the one for the main family
                        // name. It trims the name on the connection family object itself.
                        if (connFam.Name.EndsWith(".rfa"))
                        {
                            connFam.Name = connFam.Name.Substring(0, connFam.Name.Length - 4);
                        }
                        familyConnection.FamilyName = connFam.Name;
                        // A type name that does not contain the material text keeps its original
                        // case, apart from trimming.
                        familyConnection.TypeName = connFam.TypeName.Trim();
                        if (part.Material != null && !string.IsNullOrEmpty(part.Material.Description) && familyConnection.TypeName.Contains(part.Material.Description))
                        {
                            // The part's material text is removed from the connection type name,
                            // and the name is then lowercased. With material "copper", "press
                            // copper 15" becomes "press 15".
                            familyConnection.TypeName = familyConnection.TypeName.Replace(part.Material.Description, "").Replace("  ", " ").Trim().ToLower();
                        }
                        // Example: base "x/" and name "Press" give "x/Press.rfa".
                        familyConnection.Path = m_baseURL + familyConnection.FamilyName + ".rfa";

                        if (m_useLookUpTable)
                        {
                            ParameterLink parameterLink = null;
                            // A missing link is added to the connection family's own collection.
                            // The family object keeps it, so later calls find and reuse it instead
                            // of adding another.
                            if (!connFam.ParameterLinkCollection.Contains(keyName))
                            {
                                parameterLink = new ParameterLink("LOOKUPTABLE", keyName, "", RvtParameterType.String);
                                connFam.ParameterLinkCollection.Add(parameterLink);
                            }
                            else
                            {
                                // An existing link of that name is reused, and its formula and
                                // value are overwritten below.
                                parameterLink = connFam.ParameterLinkCollection[keyName];
                            }

                            if (parameterLink != null)
                            {
                                // The lookup table file name comes from the connection family,
                                // with illegal characters replaced by '_'.
                                string fileNameLookupTable = ReplaceIllegalChars("5-_ETIM_asm " + connFam.TypeNameLI + ".csv");
                                // The formula is emptied and the file name is stored as the link's
                                // string value. With TypeNameLI "a/b", the stored name is
                                // "5-_ETIM_asm a_b.csv".
                                parameterLink.Formula = "";
                                parameterLink.StringValue = fileNameLookupTable;
                            }
                        }

                        bool skipConnParams = false;
                        // The connector is looked up by the port after the tee swap. For a tee,
                        // the family mapped to port 2 therefore reads the connector on port 3.
                        Connector conn = part.GetConnector(relevantPortNr);
                        // A DIN flange connection without a flange type code gets no connection
                        // parameters. The "dbcode" entry below is still added.
                        if (conn != null && conn.ConnectionMethod != null && conn.ConnectionMethod.Code.Equals("FLENSDIN"))
                            skipConnParams = (conn.ConnectionMethod.FlangeType == null || string.IsNullOrEmpty(conn.ConnectionMethod.FlangeType.Code));

                        // CreateComponentParameterDict evaluates the connection's links for this
                        // port with the shared evaluator.
                        if (!skipConnParams)
                            familyConnection.ParameterValues = CreateComponentParameterDict(relevantPortNr, connFam);

                        // A connection method code adds "dbcode" even when the connection
                        // parameters were skipped. With no code and skipped parameters,
                        // ParameterValues stays null.
                        if (conn != null && conn.ConnectionMethod != null && !string.IsNullOrEmpty(conn.ConnectionMethod.Code))
                        {
                            if (familyConnection.ParameterValues == null)
                            {
                                familyConnection.ParameterValues = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                            }

                            // A link already named "dbcode" keeps its value, because keys are
                            // compared ignoring case.
                            Add2Dictionary(familyConnection.ParameterValues, "dbcode", conn.ConnectionMethod.Code);
                        }

                        familyContainer.FamilyConnections.Add(familyConnection);
                    }
                }
            }

            if (part.ComponentPartFamily.NestedFamilyPartCollection != null)
            {
                // The collection is created even when the source collection is empty.
                familyContainer.NestedFamilies = new NestedFamilyCollection();
                // Nested families are added in descending Id order.
                foreach (NestedFamilyPart netsedFamilyPart in part.ComponentPartFamily.NestedFamilyPartCollection.OrderByDescending(item=>item.Id))
                {
                    NestedFamily netsedFamily = new NestedFamily();
                    netsedFamily.PortNr = netsedFamilyPart.PosNr;
                    // As for connection families, the ".rfa" check is case-sensitive and trims the
                    // name on the nested part itself.
                    if (netsedFamilyPart.Name.EndsWith(".rfa"))
                    {
                        netsedFamilyPart.Name = netsedFamilyPart.Name.Substring(0, netsedFamilyPart.Name.Length - 4);
                    }
                    netsedFamily.FamilyName = netsedFamilyPart.Name;
                    netsedFamily.Path = m_baseURL + netsedFamily.FamilyName + ".rfa";
                    netsedFamily.Position = netsedFamilyPart.Position;

                    if (netsedFamilyPart.PartSample != null)
                    {
                        // This recurses with acceptPresetComponentPartFamily set to true, so the
                        // sample's own family is kept. It uses the global language rather than
                        // this call's culture. The recursive call also resets ErrorMessage and
                        // this instance's cached state.
                        FamilyContainer nestedFamilyContainer = GetFamilyContainer(netsedFamilyPart.PartSample, true, General.Global.Language);
                        // A null result, for example when the sample has no family and is neither
                        // a pipe nor a duct, falls back to the nested part's own type name and its
                        // unevaluated links.
                        netsedFamily.TypeName = nestedFamilyContainer != null ? nestedFamilyContainer.TypeName : netsedFamilyPart.GetTypeName();
                        netsedFamily.ParameterValues = nestedFamilyContainer != null ? nestedFamilyContainer.ParameterValues : CreateNestedFamilyParameterDict(netsedFamilyPart);
                    }
                    else
                    {
                        netsedFamily.TypeName = netsedFamilyPart.GetTypeName();
                        netsedFamily.ParameterValues = CreateNestedFamilyParameterDict(netsedFamilyPart);
                    }

                    familyContainer.NestedFamilies.Add(netsedFamily);
                }
            }

            // The light-weight part is taken from the part in use, so for other cultures it is
            // built from the translated clone.
            var lwPart = part.ToLWPart();
            // An empty or "-" display module marks the serialised part as a user item.
            if (string.IsNullOrEmpty(part.DisplayModule) || part.DisplayModule.Equals("-"))
            {
                lwPart.IsUserItem = true;
            }

            familyContainer.PartJSON = Newtonsoft.Json.JsonConvert.SerializeObject(lwPart);

            return familyContainer;
        }

        /// <summary>
        /// Returns the plain-syntax type name of the part, built without a parameter dictionary.
        /// With includeExtension, ".csv" is appended unless the name already ends with it in any
        /// case. "bend 90" gives "bend 90.csv", "bend 90.CSV" stays as it is, and an empty name
        /// stays empty.
        /// </summary>
        public string GetLookupName(Part part, bool includeExtension = false)
        {
            string returnValue = GetTypeName(part, null);
            if (returnValue == null)
            {
                returnValue = string.Empty;
            }

            if (includeExtension && !string.IsNullOrEmpty(returnValue) && !returnValue.EndsWith(".csv", StringComparison.InvariantCultureIgnoreCase))
            {
                returnValue += ".csv";
            }

            return returnValue;
        }

        /// <summary>
        /// Tries three naming routes in order. First comes the family's own type syntax, when a
        /// non-empty parameter dictionary is given. Next comes the cached modelling standard. Last
        /// come built-in patterns, chosen by whether the part is a fitting and by useDRS.
        /// Manufacturer, material and series text are first stripped from the implementation text,
        /// so they do not appear twice in the name.
        /// </summary>
        public string GetTypeName(Part part, Dictionary<string, string> rvtParameterDict, bool useDRS = false)
        {
            // A null part gives the type name "default".
            string returnValue = "default";

            if (part == null)
            {
                return returnValue;
            }

            // The manufacturer comes from the part first, then from its ETIM product.
            string manufacturerDesc = GetManufacturerDescription(part);
            string productSeries = !string.IsNullOrEmpty(part.ProductSerie) ? part.ProductSerie.Trim() : "";

            if (!string.IsNullOrEmpty(manufacturerDesc))
            {
                // The manufacturer text is removed from the series together with one leading dash.
                // With manufacturer "X", "X-Pro" becomes "Pro".
                productSeries = productSeries.Replace(manufacturerDesc, "").Trim();
                if (productSeries.StartsWith("-"))
                {
                    productSeries = productSeries.Substring(1);
                }
            }

            // productType is the subtype description. In standard syntaxes it is the _subtype
            // placeholder, while _productType holds the ETIM product type.
            string productType = part.SubType != null ? part.SubType.Description : "";
            string materialDesc = String.Empty;
            string nodeImplementation = string.Empty;
            if (part.Material != null && !string.IsNullOrEmpty(part.Material.Description))
            {
                materialDesc = part.Material.Description;
            }
            if (part.NodeImplementation != null)
            {
                nodeImplementation = part.NodeImplementation.Description;
            }

            string color = string.Empty;

            if (IsForPipeType && !string.IsNullOrEmpty(TypeNameAdditionOnPipeType))
            {
                // Example: "Black" gives " black", which the _color placeholder then stores
                // trimmed as "black".
                color = " " + TypeNameAdditionOnPipeType.ToLower();
            }

            // Removal from the material text is case-sensitive, but removal from the
            // implementation text ignores case. With manufacturer "X", the implementation "x
            // press" becomes "press".
            if (manufacturerDesc.Length > 0)
            {
                materialDesc = materialDesc.Replace(manufacturerDesc, "").Trim();
                // The manufacturer description is matched as literal text, ignoring case.
                nodeImplementation = System.Text.RegularExpressions.Regex.Replace(nodeImplementation, System.Text.RegularExpressions.Regex.Escape(manufacturerDesc), "", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Trim();
            }

            // Material text is removed only when it occurs after the start of the implementation
            // text (index > 0). Series text is removed wherever it occurs (index >= 0).
            if (materialDesc.Length > 0 && nodeImplementation.IndexOf(materialDesc, StringComparison.InvariantCultureIgnoreCase) > 0)
            {
                nodeImplementation = System.Text.RegularExpressions.Regex.Replace(nodeImplementation, System.Text.RegularExpressions.Regex.Escape(materialDesc), "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }

            if (productSeries.Length > 0 && nodeImplementation.IndexOf(productSeries, StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                nodeImplementation = System.Text.RegularExpressions.Regex.Replace(nodeImplementation, System.Text.RegularExpressions.Regex.Escape(productSeries), "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }

            // A single Replace pass collapses each pair of spaces, so the gaps left by the
            // removals shrink, but three spaces become two.
            nodeImplementation = nodeImplementation.Replace("  ", " ").Trim();

            string pressureIncrement = string.Empty;
            // Example: code "PN16" with increment 16 gives " PN16". A code with increment 0 gives
            // no suffix here, although CreateParameterDict stores the digits of the code in that
            // case.
            if (part.PressureIncrement != null &&
                    !string.IsNullOrEmpty(part.PressureIncrement.Code))
                if (part.PressureIncrement.Increment > 0)
                    pressureIncrement = " PN" + part.PressureIncrement.Increment.ToString();

            // When the family has its own type syntax and the dictionary is not empty, that syntax
            // is used ahead of any modelling standard. The result is lowercased without replacing
            // illegal characters.
            if (part.ComponentPartFamily != null && !string.IsNullOrEmpty(part.ComponentPartFamily.TypeSyntax) && rvtParameterDict != null && rvtParameterDict.Count > 0)
            {
                returnValue = part.ComponentPartFamily.TypeSyntax;
                string[] splitted = returnValue.Split('%');
                // Splitting on '%' puts the placeholder names at the odd indices. "%DN% x %L%"
                // splits into ["", "DN", " x ", "L", ""], so only "DN" and "L" are looked up. A
                // name missing from the dictionary becomes "-".
                for (int i = 1; i < splitted.Length; i += 2)
                {
                    string replacedString = "-";

                    if (rvtParameterDict != null && rvtParameterDict.ContainsKey(splitted[i]))
                    {
                        replacedString = rvtParameterDict[splitted[i]];
                    }
                    // Replace swaps every occurrence of the placeholder at once, so a repeated
                    // name is already gone when the loop reaches it again.
                    returnValue = returnValue.Replace(string.Format("%{0}%", splitted[i]), replacedString);
                }
                return returnValue.ToLower();
            }

            // Placeholder keys start with '_' so they do not clash with the parameter names merged
            // in below. The comparer ignores case, so "%_Material%" matches as well.
            Dictionary<string, string> description = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            if (useDRS)
            {
                // Under DRS syntax these placeholder manufacturer names become "gen".
                if (manufacturerDesc.ToLower().Equals("ontwerp") || manufacturerDesc.ToLower().Equals("<nvt>") || manufacturerDesc.ToLower().Equals("diversen"))
                {
                    manufacturerDesc = "gen";
                }
            }
            // Underscores inside values become '-', which keeps '_' free as a separator in
            // standard syntaxes. "a_b" becomes "a-b".
            description.Add("_manufacturer", string.IsNullOrEmpty(manufacturerDesc) ? "" : manufacturerDesc.Replace("_", "-"));
            description.Add("_productSeries", string.IsNullOrEmpty(productSeries) ? "" : productSeries.Replace("_", "-"));
            description.Add("_productType", part.EtimProduct != null ? part.EtimProduct.Type : "");
            description.Add("_subtype", string.IsNullOrEmpty(productType) ? "" : productType.Replace("_", "-"));
            description.Add("_material", string.IsNullOrEmpty(materialDesc) ? "" : materialDesc.Replace("_", "-"));
            description.Add("_nodeImplementation", string.IsNullOrEmpty(nodeImplementation) ? "" : nodeImplementation.Replace("_", "-"));
            description.Add("_pressureIncrement", string.IsNullOrEmpty(pressureIncrement) ? "" : pressureIncrement.Replace("_", "-"));
            description.Add("_shortDescription", string.IsNullOrEmpty(part.ShortDescription) ? "" : part.ShortDescription.Replace("_", "-"));
            description.Add("_sizeDescription", string.IsNullOrEmpty(part.SizeDescription) ? "" : part.SizeDescription.Replace("_", "-"));
            description.Add("_color", string.IsNullOrEmpty(color) ? "" : color.Trim().Replace("_", "-"));
            // The article number goes in unchanged, underscores included.
            description.Add("_articlecode", part.ArticleNr);

            if (rvtParameterDict != null)
            {
                // Merging the parameters lets standard syntaxes refer to parameter names as well
                // as to the underscore keys.
                description.AddRange(rvtParameterDict, true);

            }

            // Set only when a standard syntax produced a non-empty name.
            bool useStandardNameSyntax = false;
            if (m_modelingStandard != null)
            {
                // The fitting syntax of the standard is used only when a parameter dictionary is
                // given. Otherwise fittings fall through to the general syntax branch.
                if (part.Domain.Code.Equals(Obsatia.Technics.Catalog.Domain.Hulpstuk.Code) && rvtParameterDict != null)
                {
                    if (!string.IsNullOrEmpty(m_modelingStandard.TypeNameSyntaxFittings))
                    {
                        returnValue = GetTypeNameFromSyntax(m_modelingStandard.TypeNameSyntaxFittings, description);
                        useStandardNameSyntax = !string.IsNullOrEmpty(returnValue);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(m_modelingStandard.TypeNameSyntax))
                    {
                        returnValue = GetTypeNameFromSyntax(m_modelingStandard.TypeNameSyntax, description);
                        // A radiator gets its RadType appended, as in the built-in name for other
                        // parts.
                        if (!string.IsNullOrEmpty(returnValue) && part is Radiator)
                        {
                            var radiator = part as Radiator;
                            returnValue = returnValue + " " + radiator.RadType;
                        }
                        useStandardNameSyntax = !string.IsNullOrEmpty(returnValue);
                    }
                }

            }

            // An empty result from the standard syntax falls through to the built-in naming below.
            if (useStandardNameSyntax) return returnValue;

            if (part.ComponentPartFamily != null && !string.IsNullOrEmpty(part.ComponentPartFamily.TypeSyntax) && rvtParameterDict != null && rvtParameterDict.Count > 0)
            {
                returnValue = part.ComponentPartFamily.TypeSyntax;
                string[] splitted = returnValue.Split('%');
                for (int i = 1; i < splitted.Length; i += 2)
                {
                    string replacedString = "-";

                    if (rvtParameterDict != null && rvtParameterDict.ContainsKey(splitted[i]))
                    {
                        replacedString = rvtParameterDict[splitted[i]];
                    }
                    returnValue = returnValue.Replace(string.Format("%{0}%", splitted[i]), replacedString);
                }
                return ReplaceIllegalChars(returnValue.ToLower());
            }



            // Built-in names. Fittings list the subtype, series, implementation and material.
            // Other parts use the subtype, series, short description, pressure and size.
            if (part.Domain.Code.Equals(Obsatia.Technics.Catalog.Domain.Hulpstuk.Code))
            {
                if (useDRS)
                {
                    // The DRS fitting name is "subtype series implementation
                    // material_manufacturer", lowercased, with illegal characters replaced by '-'.
                    // For example, "elbow pro press copper_x".
                    string descr = productType + (productType.Length.Equals(0) ? "" : " ") +
                    productSeries + (productSeries.Length.Equals(0) ? "" : " ") +
                    nodeImplementation + (nodeImplementation.Length.Equals(0) ? "" : " ") + materialDesc;
                    descr = descr.Replace("_", "-") + (manufacturerDesc.Length.Equals(0) ? "" : "_") + manufacturerDesc;
                    returnValue = ReplaceIllegalChars(descr.ToLower(), @"\<>/?':;*|,=[]", "-");

                }
                else
                {
                    // The plain fitting name puts the manufacturer first and keeps case, as in "X
                    // Pro Elbow press Copper". Illegal characters become '_'.
                    returnValue = manufacturerDesc + (manufacturerDesc.Length.Equals(0) ? "" : " ") +
                    productSeries + (productSeries.Length.Equals(0) ? "" : " ") +
                    productType + (productType.Length.Equals(0) ? "" : " ") +
                    nodeImplementation + (nodeImplementation.Length.Equals(0) ? "" : " ") + materialDesc;
                    returnValue = ReplaceIllegalChars(returnValue, @"\<>/?':;*|,=[]");

                }
            }
            else
            {
                if (useDRS)
                {
                    string descr = productType + (productType.Length.Equals(0) ? "" : " ") +
                    productSeries + (productSeries.Length.Equals(0) ? "" : " ") +
                    part.ShortDescription + pressureIncrement;
                    // The DRS name for other parts is "subtype series short
                    // PN16_manufacturer_size". Underscores inside the parts become '-', so only
                    // the separators remain '_'.
                    descr = descr.Replace("_", "-") + (manufacturerDesc.Length.Equals(0) ? "" : "_") + manufacturerDesc + "_" + part.SizeDescription.Replace("_", "-");
                    // Example: subtype "Valve", series "Pro", short description "BV", pressure "
                    // PN16", manufacturer "X" and size "DN_50" give "valve pro bv pn16_x_dn-50".
                    // SizeDescription must not be null here.
                    returnValue = ReplaceIllegalChars(descr.ToLower(), @"\<>/?':;*|,=[]", "-");
                }
                else
                {
                    // The manufacturer is followed by a space even when it is empty. The final
                    // Trim removes that leading space. Example: "X Pro BV PN16 DN50".
                    returnValue = manufacturerDesc + " " +
                    productSeries + (productSeries.Length.Equals(0) ? "" : " ") +
                    part.ShortDescription + pressureIncrement + " " + part.SizeDescription;
                    returnValue = ReplaceIllegalChars(returnValue, @"\<>/?':;*|,=[]");

                }

                if (part is Radiator)
                {
                    var radiator = part as Radiator;
                    returnValue = returnValue + " " + radiator.RadType;
                }
            }
            // The final pass uses the default set, which also covers '"', so quotes left by any
            // route become '_'.
            return ReplaceIllegalChars(returnValue.Trim());
        }

        /// <summary>
        /// Fills a standard's syntax from the description dictionary. An empty syntax, or a null or
        /// empty dictionary, gives "", which sends GetTypeName on to its built-in names.
        /// </summary>
        private string GetTypeNameFromSyntax(string nameSyntax, Dictionary<string, string> parameterDict)
        {
            string returnValue = string.Empty;

            if (string.IsNullOrEmpty(nameSyntax) || parameterDict == null || parameterDict.Count.Equals(0)) { return returnValue; }
            returnValue = nameSyntax;

            string[] splitted = returnValue.Split('%');
            for (int i = 1; i < splitted.Length; i += 2)
            {
                // Unlike the family type syntax, a placeholder missing from the dictionary becomes
                // empty here. The double spaces this leaves are collapsed below, so "%a% %b% %c%"
                // with no b gives "a c".
                string replacedString = "";

                if (parameterDict != null && parameterDict.ContainsKey(splitted[i]))
                {
                    replacedString = parameterDict[splitted[i]];
                }

                returnValue = returnValue.Replace(string.Format("%{0}%", splitted[i]), replacedString);
            }

            returnValue = returnValue.Replace("  ", " ");

            // The result is lowercased, and illegal characters, including '[' and ']', become '-'.
            // "%_material%/%_sizeDescription%" with "Cu" and "15" gives "cu-15".
            return ReplaceIllegalChars(returnValue.ToLower(), @"\<>/?':;*|,=[]", "-");
        }

        /// <summary>
        /// Needs a material code and the service controller, which GetFamilyContainer creates
        /// first. Without a code it returns null.
        /// </summary>
        private MaterialDefinition GetMaterialDefinitionForPart(Part part)
        {
            MaterialDefinition returnValue = null;
            if (part != null && part.Material != null && !string.IsNullOrEmpty(part.Material.Code))
            {
                returnValue = m_restComponentPartFamilyController.GetMaterialDefinition(part.Material.Code);
            }
            return returnValue;
        }

        /// <summary>
        /// Turns a comma-separated colour string into a new material named after it. "255,0,0"
        /// gives a material described as "RGB Color 255,0,0".
        /// </summary>
        private MaterialDefinition CreateMaterialDefinition(string rgbValue)
        {
            if (string.IsNullOrEmpty(rgbValue))
            {
                return null;
            }

            var splitted = rgbValue.Split(',');
            // At least three comma-separated parts are needed, as in "255,0,0". Anything shorter
            // gives no material.
            if (splitted.Length < 3) return null;

            var matDef = new MaterialDefinition();
            matDef.RGBColor = rgbValue;

            // The first definition only carries the string so that GetColor can read it. The
            // material returned is a new one made from that colour.
            MaterialDefinition materialDefinition = MaterialDefinition.CreateFromColor(matDef.GetColor());

            materialDefinition.Description = string.Format("RGB Color {0}", rgbValue);

            return materialDefinition;
        }

        private void SetFamilyPartType(FamilyContainer familyContainer, Part part)
        {
            if (familyContainer == null || part == null)
            {
                return;
            }
            // part.Type must be set here. An id of 0 returns before the cast.
            if (part.Type.Id.Equals(0))
            {
                return;
            }

            // The type Id is cast straight to the part type enum. Id 0 leaves the container's
            // PartType unchanged.
            familyContainer.PartType = (FLPartType)part.Type.Id;
        }

        /// <summary>
        /// Order matters, because Add2Dictionary keeps the first value for each key. Parameter
        /// links go in first. Then come article and manufacturer data, model and size, URLs,
        /// pressure, type-specific values, annotations, Description and the family name code.
        /// </summary>
        private Dictionary<string, string> CreateParameterDict(Part part, string typeName, string familyName)
        {

            Dictionary<string, string> returnValue = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

            if (part == null || part.ComponentPartFamily == null || part.ComponentPartFamily.ParameterLinkCollection == null)
            {
                return returnValue;
            }
            // Each call makes a new evaluator. The links are read only after it has run over the
            // part, and the same evaluator stays in the field for the connection families.
            m_familyEvaluator = new FamilyEvaluator();
            m_familyEvaluator.Evaluate(part);

            foreach (ParameterLink parameterLink in part.ComponentPartFamily.ParameterLinkCollection)
            {
                if (parameterLink != null && !string.IsNullOrEmpty(parameterLink.ParameterNaam))
                {
                    string key = parameterLink.ParameterNaam;
                    // Every type except String reads NumValue, and Number reads its string instead
                    // when that string holds '%'. Unknown types also fall back to NumValue, unlike
                    // the connection and nested dictionaries, which skip them.
                    switch (parameterLink.ParameterType)
                    {
                        case RvtParameterType.Logical:
                            Add2Dictionary(returnValue, key, parameterLink.NumValue.ToString());
                            break;
                        case RvtParameterType.Legacy:
                            Add2Dictionary(returnValue, key, parameterLink.NumValue.ToString());
                            break;
                        case RvtParameterType.String:
                            Add2Dictionary(returnValue, key, parameterLink.StringValue);
                            break;
                        case RvtParameterType.Number:
                            // A Number value containing '%' is passed on as its string rather than
                            // as the numeric value.
                            if (parameterLink.StringValue.Contains("%"))
                            {
                                Add2Dictionary(returnValue, key, parameterLink.StringValue);
                            }
                            else
                            {
                                Add2Dictionary(returnValue, key, parameterLink.NumValue.ToString());
                            }
                            break;
                        case RvtParameterType.Length:
                            Add2Dictionary(returnValue, key, parameterLink.NumValue.ToString());
                            break;
                        default:
                            Add2Dictionary(returnValue, key, parameterLink.NumValue.ToString());
                            break;
                    }
                }
            }

            string artikelcode = string.Empty;
            // When the GTIN equals the short description, the article number is used as the
            // article code. Otherwise the short description is used, falling back to the article
            // number.
            if (part.EANNumber != null && part.EANNumber.Equals(part.ShortDescription) && !string.IsNullOrEmpty(part.ArticleNr))
            {
                artikelcode = part.ArticleNr;
            }
            else
            {
                artikelcode = !string.IsNullOrEmpty(part.ShortDescription) ? part.ShortDescription : part.ArticleNr;
            }

            Add2Dictionary(returnValue, "artikelnummer", artikelcode);

            if (part.PartGuid != Guid.Empty)
            {
                Add2Dictionary(returnValue, "GUID", part.PartGuid.ToString());
            }
            // GTIN is added even when the EAN number is null.
            Add2Dictionary(returnValue, "GTIN", part.EANNumber);
            string manufacturerDescription = GetManufacturerDescription(part);
            Add2Dictionary(returnValue, "Manufacturer", manufacturerDescription);

            // GLN follows the part's manufacturer object whenever one exists. This includes a
            // manufacturer without a description, whose name above came from the ETIM product. The
            // ETIM GLN is used only when there is no manufacturer object.
            if (part.Manufacturer == null && part.EtimProduct != null)
            {
                if (!string.IsNullOrEmpty(part.EtimProduct.ManufacturerGLN))
                {
                    Add2Dictionary(returnValue, "GLN", part.EtimProduct.ManufacturerGLN);
                }
            }
            else if (part.Manufacturer != null)
            {
                Add2Dictionary(returnValue, "GLN", part.Manufacturer.GLN);
            }

            string model = string.Empty;
            if (part.SubType != null)
            {
                // Example: subtype "Elbow" with implementation "press" gives "Elbow press". For a
                // radiator connection set of type "Set" and size "15", it becomes "Set Elbow press
                // 15".
                model = part.SubType.Description + (part.NodeImplementation != null ? " " + part.NodeImplementation.Description : "");
            }
            if (part.Type != null && part.Type.Code.Equals(PartType.RadiatorConnectionSet.Code))
            {
                model = part.Type.Description + " " + model + " " + part.SizeDescription;
            }
            Add2Dictionary(returnValue, "Model", model);
            Add2Dictionary(returnValue, "subtype", part.SubType != null ? part.SubType.Description : "");

            string description = string.Empty;

            // SizeDescription must not be null here.
            string sizeDescription = part.SizeDescription.Trim();
            // part.Domain must be set, and the same domain test is repeated further down.
            bool isFitting = part.Domain.Code.Equals(Obsatia.Technics.Catalog.Domain.Hulpstuk.Code);
            if (isFitting)
            {
                if (string.IsNullOrEmpty(sizeDescription))
                {
                    // An empty fitting size is rebuilt from the description and the dimension of
                    // the first used port. "Bend" and 50 give "Bend 50".
                    sizeDescription = part.Description;
                    Connector conn = part.GetConnector(part.GetFirstUsedPort());
                    if (conn != null)
                    {
                        sizeDescription = sizeDescription + " " + conn.Dimension.ToString();
                    }
                }

                // The angle is removed from the size text, so " 90°" does not repeat in the size
                // description.
                string angleString = string.Format(" {0}°", part.Angle);
                // Example: Angle 90 gives " 90°", so "DN50 90°" becomes "DN50".
                if (sizeDescription.Contains(angleString))
                {
                    sizeDescription = sizeDescription.Replace(angleString, "");
                }

                // A single space keeps the key from being skipped as empty. The value stored is
                // still "" after Trim.
                if (string.IsNullOrEmpty(sizeDescription))
                    sizeDescription = " ";

            }

            if (!string.IsNullOrEmpty(sizeDescription))
            {
                Add2Dictionary(returnValue, "afmetingomschrijving", sizeDescription.Replace("  ", " ").Trim());
            }

            if (part.NodeImplementation != null)
            {
                if (part.NodeImplementation.RevitImplementationNumber > 0)
                {
                    Add2Dictionary(returnValue, "uitvoering_code", part.NodeImplementation.RevitImplementationNumber.ToString());
                }

            }
            // product_URL is added for every part, even when the URL is null.
            Add2Dictionary(returnValue, "product_URL", part.URL);

            // Non-fittings get the URL under "URL", and only when it is not empty. Fittings put it
            // under "URL_2ba" instead.
            if (!string.IsNullOrEmpty(part.URL) && !isFitting)
            {
                Add2Dictionary(returnValue, "URL", part.URL);
            }

            if (isFitting)
            {
                Add2Dictionary(returnValue, "URL_2ba", part.URL);
            }
            else
            {
                // A non-fitting gets "URL_2ba" only when its ETIM brand matches, ignoring case.
                // The value is built from the ETIM product ID.
                if (part.EtimProduct != null && !string.IsNullOrEmpty(part.EtimProduct.Brand) && part.EtimProduct.Brand.Equals("2ba", StringComparison.InvariantCultureIgnoreCase))
                {
                    Add2Dictionary(returnValue, "URL_2ba", @"https://bb.2ba.nl/default.aspx?surl=zr.aspx%3Fguid%3D" + part.EtimProduct.ID);
                }
            }

            if (part.PressureIncrement != null)
            {
                // With increment 0, the code "PN16" is stored as "16". Otherwise the numeric
                // increment is stored. Without a pressure increment, "0" is stored.
                if (part.PressureIncrement.Increment.Equals(0) && !string.IsNullOrEmpty(part.PressureIncrement.Code))
                {
                    Add2Dictionary(returnValue, "druktrap_code", part.PressureIncrement.Code.Replace("PN", ""));
                }
                else
                {
                    Add2Dictionary(returnValue, "druktrap_code", part.PressureIncrement.Increment.ToString());
                }
            }
            else
            {
                Add2Dictionary(returnValue, "druktrap_code", "0");
            }

            // A fixed level string. It is added after the links, so a link of that name keeps its
            // own value.
            Add2Dictionary(returnValue, "lod_niveau", "LOD400");

            // Each pump value is stored only when it is positive, so zero values are left out.
            if (part is Pump)
            {
                Pump pompPart = part as Pump;
                if (pompPart.Debiet > 0)
                {
                    Add2Dictionary(returnValue, "nominaal debiet", pompPart.Debiet.ToString());
                }
                if (pompPart.Opvoerhoogte > 0)
                {
                    Add2Dictionary(returnValue, "opvoerhoogte bij nom debiet", pompPart.Opvoerhoogte.ToString());
                }
                if (pompPart.EVermogen > 0)
                {
                    Add2Dictionary(returnValue, "elektrisch_vermogen", pompPart.EVermogen.ToString());
                }
                if (pompPart.INom > 0)
                {
                    Add2Dictionary(returnValue, "nominale stroom", pompPart.INom.ToString());
                }
                if (pompPart.Toerental > 0)
                {
                    Add2Dictionary(returnValue, "toerental", pompPart.Toerental.ToString());
                }
            }
            else if (part is Armatuur)
            {
                Armatuur lightingFixtureElectra = part as Armatuur;
                if (lightingFixtureElectra.NumLampen > 0)
                {
                    Add2Dictionary(returnValue, "aantal_lampen", lightingFixtureElectra.NumLampen.ToString());
                }
                if (lightingFixtureElectra.Vermogen > 0)
                {
                    Add2Dictionary(returnValue, "lampvermogen", lightingFixtureElectra.Vermogen.ToString());
                }
                if (!string.IsNullOrEmpty(lightingFixtureElectra.LampType))
                {
                    Add2Dictionary(returnValue, "lamptype", lightingFixtureElectra.LampType);
                }
            }
            else if (part is Radiator)
            {
                Radiator radiator = part as Radiator;
                string availableConnectors = string.Empty;
                // Ports are joined with ';' in connector order, so ports 1 and 2 give "1;2".
                foreach (Connector conn in radiator.GetConnectors())
                {
                    if (availableConnectors.Length > 0)
                    {
                        availableConnectors += ";";
                    }
                    availableConnectors += conn.Port.ToString();
                }
                Add2Dictionary(returnValue, "availableconnectors", availableConnectors);
                Add2Dictionary(returnValue, "afgifte_442", radiator.Capacity.ToString());

                // The radiator overwrites Model and the size description directly, because
                // Add2Dictionary would keep the earlier values.
                returnValue["Model"] = string.Format("{0} {1}", radiator.Model, radiator.RadType);

                // Example: size "600x1000" with RadType "22" becomes "600x1000x22". A size already
                // ending in "x22" is kept.
                if (!sizeDescription.EndsWith("x" + radiator.RadType))
                {
                    sizeDescription = sizeDescription + "x" + radiator.RadType;
                }

                returnValue["afmetingomschrijving"] = sizeDescription;

                description = string.Format("{0} {1} {2}", manufacturerDescription, radiator.Model, part.SizeDescription);

            }

            // Each annotation is keyed by its description, or by its code when the description is
            // empty. Null values are skipped.
            if (part.AnnotationParameterCollection != null && part.AnnotationParameterCollection.Count > 0)
            {
                foreach (AnnotationParameter parameter in part.AnnotationParameterCollection)
                {
                    if (parameter.GetValue() != null)
                    {
                        Add2Dictionary(returnValue, string.IsNullOrEmpty(parameter.Description) ? parameter.Code : parameter.Description, parameter.GetValue().ToString());
                    }
                }
            }

            // For fittings, the Description is the type name without the manufacturer. "X Pro
            // Elbow" with manufacturer "X" gives "Pro Elbow", and "elbow pro_x" gives "elbow pro".
            // When no typeName is passed, the DRS name is computed here.
            if (part.Domain.Code.Equals(Obsatia.Technics.Catalog.Domain.Hulpstuk.Code))
            {
                // The manufacturer is removed from the fitting type name in both forms: "X " for
                // the plain syntax and "_x" for the DRS syntax.
                string descr = (string.IsNullOrEmpty(typeName) ? GetTypeName(part, null, true) : typeName).Replace(manufacturerDescription + " ", "").Replace("_" + manufacturerDescription.ToLower(), "");
                description = descr;
            }
            else
            {
                if (string.IsNullOrEmpty(part.Description))
                {
                    description = part.SizeDescription;
                }
                else
                {
                    // Example: description "Pump 32-60" with size "32-60" gives "Pump ", and then
                    // "Pump" after Trim.
                    description = string.IsNullOrEmpty(part.SizeDescription) ? part.Description : part.Description.Replace(part.SizeDescription, "");
                }
                // A single space keeps description non-null for the Replace below. The stored
                // value is "" after Trim.
                if (string.IsNullOrEmpty(description))
                    description = " ";

            }
            Add2Dictionary(returnValue, "Description", description.Replace("  ", " ").Trim());

            if (familyName.Contains("_"))
            {
                var splitted = familyName.Split('_');
                // A name without '_', or whose second segment has one character, as in "Bend_m",
                // stores nothing.
                if (splitted.Length > 1 && splitted[1].Length >= 2)
                {
                    // The first two characters of the second '_'-separated segment of the family
                    // name are stored. "Bend_45abc" gives "45". A shorter segment stores nothing.
                    string lengthGroupCode = splitted[1].Substring(0, 2);
                    Add2Dictionary(returnValue, "-1002500", lengthGroupCode);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Tries the manufacturer's description first. When that is missing or empty, it tries the
        /// ETIM manufacturer name, then the ETIM Manufacture field. It returns "" when the part has
        /// neither a manufacturer nor an ETIM product.
        /// </summary>
        private string GetManufacturerDescription(Part part)
        {
            string returnValue = string.Empty;
            if (part.Manufacturer == null || string.IsNullOrEmpty(part.Manufacturer.Description))
            {
                if (part.EtimProduct != null)
                {
                    returnValue = string.IsNullOrEmpty(part.EtimProduct.ManufacturerName) ? part.EtimProduct.Manufacture : part.EtimProduct.ManufacturerName;
                }
            }
            else if (part.Manufacturer != null)
            {
                returnValue = part.Manufacturer.Description;
            }

            return returnValue;
        }

        /// <summary>
        /// Builds the parameter values of a connection family after evaluating its links for the
        /// port. Types outside the listed cases are skipped, and a null family gives an empty
        /// dictionary.
        /// </summary>
        private Dictionary<string, string> CreateComponentParameterDict(int portNr, ConnectionMethodFamily connectionMethodFamily)
        {

            Dictionary<string, string> returnValue = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

            if (connectionMethodFamily == null)
            {
                return returnValue;
            }

            // Port 0 is evaluated as port 1.
            if (portNr.Equals(0))
            {
                portNr = 1;
            }
            // The evaluator made by CreateParameterDict is reused when one exists.
            if (m_familyEvaluator == null)
            {
                m_familyEvaluator = new FamilyEvaluator();
            }
            // The links are read below only after this evaluation for the port.
            m_familyEvaluator.EvaluateConnectionMethod(portNr, connectionMethodFamily.ParameterLinkCollection);

            foreach (ParameterLink parameterLink in connectionMethodFamily.ParameterLinkCollection)
            {
                string key = parameterLink.ParameterNaam;
                if (!string.IsNullOrEmpty(key))
                {

                    switch (parameterLink.ParameterType)
                    {
                        case RvtParameterType.Logical:
                            Add2Dictionary(returnValue, key, parameterLink.NumValue.ToString());
                            break;
                        case RvtParameterType.Legacy:
                            Add2Dictionary(returnValue, key, parameterLink.NumValue.ToString());
                            break;
                        case RvtParameterType.String:
                            Add2Dictionary(returnValue, key, parameterLink.StringValue);
                            break;
                        case RvtParameterType.Number:
                            if (parameterLink.StringValue.Contains("%"))
                            {
                                Add2Dictionary(returnValue, key, parameterLink.StringValue);
                            }
                            else
                            {
                                Add2Dictionary(returnValue, key, parameterLink.NumValue.ToString());
                            }
                            break;
                        case RvtParameterType.Length:
                            Add2Dictionary(returnValue, key, parameterLink.NumValue.ToString());
                            break;
                        default:
                            break;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Reads the links of a nested family part into a dictionary, using the same type rules as
        /// the connection dictionary. No evaluation runs here, so the values are read as they stand
        /// on the nested part.
        /// </summary>
        private Dictionary<string, string> CreateNestedFamilyParameterDict(NestedFamilyPart nestedFamilyPart)
        {

            Dictionary<string, string> returnValue = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

            if (nestedFamilyPart == null)
            {
                return returnValue;
            }

            if (m_familyEvaluator == null)
            {
                m_familyEvaluator = new FamilyEvaluator();
            }

            foreach (ParameterLink parameterLink in nestedFamilyPart.ParameterLinkCollection)
            {
                string key = parameterLink.ParameterNaam;
                if (!string.IsNullOrEmpty(key))
                {

                    switch (parameterLink.ParameterType)
                    {
                        case RvtParameterType.Logical:
                            Add2Dictionary(returnValue, key, parameterLink.NumValue.ToString());
                            break;
                        case RvtParameterType.Legacy:
                            Add2Dictionary(returnValue, key, parameterLink.NumValue.ToString());
                            break;
                        case RvtParameterType.String:
                            Add2Dictionary(returnValue, key, parameterLink.StringValue);
                            break;
                        case RvtParameterType.Number:
                            if (parameterLink.StringValue.Contains("%"))
                            {
                                Add2Dictionary(returnValue, key, parameterLink.StringValue);
                            }
                            else
                            {
                                Add2Dictionary(returnValue, key, parameterLink.NumValue.ToString());
                            }
                            break;
                        case RvtParameterType.Length:
                            Add2Dictionary(returnValue, key, parameterLink.NumValue.ToString());
                            break;
                        default:
                            break;
                    }
                }
            }
            return returnValue;
        }


        /// <summary>
        /// A null dictionary is ignored, and a null value is stored as given.
        /// </summary>
        private void Add2Dictionary(Dictionary<string, string> paramDict, string key, string value)
        {
            if (paramDict == null)
            {
                return;
            }

            // The first value added for a key wins, and later adds are ignored. The dictionaries
            // use a case-insensitive comparer, so "GUID" and "guid" count as the same key. This is
            // why parameter links added first take precedence over the fixed keys added after
            // them. Only direct indexer writes, as in the radiator branch, overwrite a value.
            if (paramDict.ContainsKey(key))
            {
                return;
            }
            paramDict.Add(key, value);
        }

        /// <summary>
        /// Each translation call passes a field code, the item code, the culture, the standard and
        /// the current text. The result replaces that text on the returned part.
        /// </summary>
        private Part GetTranslatedPart(Part part, string culture, string standardName)
        {
            if (part == null)
            {
                return null;
            }

            // nl-NL and en-US return the original part without cloning. Other cultures work on a
            // clone. If any translation call throws, the untranslated original is returned
            // instead, so a partly translated clone is never used.
            if (culture == "nl-NL" || culture == "en-US")
            {
                return part;
            }

            Part returnValue = part.CloneValues();

            try
            {
                if (returnValue.Type != null)
                {
                    returnValue.Type.Description = m_restComponentPartFamilyController.GetFieldTranslation("C003", returnValue.Type.Code, "", culture, standardName, returnValue.Type.Description, true);
                }

                if (returnValue.SubType != null)
                {
                    returnValue.SubType.Description = m_restComponentPartFamilyController.GetFieldTranslation("C022", returnValue.SubType.Code, "", culture, standardName, returnValue.SubType.Description, true);
                    if (returnValue.SubType.Parent != null)
                    {
                        if (returnValue.Type != null && !string.IsNullOrEmpty(returnValue.Type.Description))
                        {
                            // The subtype's parent reuses the translated type description when
                            // there is one, so no second call is needed.
                            returnValue.SubType.Parent.Description = returnValue.Type.Description;
                        }
                        else
                        {
                            returnValue.SubType.Parent.Description = m_restComponentPartFamilyController.GetFieldTranslation("C003", returnValue.SubType.Parent.Code, "", culture, standardName, returnValue.SubType.Parent.Description, true);
                        }

                    }
                }

                if (returnValue.NodeImplementation != null)
                {
                    returnValue.NodeImplementation.Description = m_restComponentPartFamilyController.GetFieldTranslation("C004", returnValue.NodeImplementation.Code, "", culture, standardName, returnValue.NodeImplementation.Description, true);
                }

                if (returnValue.Material != null)
                {
                    returnValue.Material.Description = m_restComponentPartFamilyController.GetFieldTranslation("C009", returnValue.Material.Code, "", culture, standardName, returnValue.Material.Description, true);
                }

                foreach (Connector conn in returnValue.GetConnectors())
                {
                    conn.ConnectionMethod.Description = m_restComponentPartFamilyController.GetFieldTranslation("C007", conn.ConnectionMethod.Code, "", culture, standardName, conn.ConnectionMethod.Description, true);
                }

                if (returnValue.ComponentPartFamily != null)
                {
                    string translatedFamilyName = m_restComponentPartFamilyController.GetFieldTranslation("R188", returnValue.ComponentPartFamily.Code, "", culture, standardName, returnValue.ComponentPartFamily.Name, false);
                    // When the family name is translated, the old name inside the path is replaced
                    // as well, so the path and name stay consistent.
                    if (translatedFamilyName != returnValue.ComponentPartFamily.Name)
                    {
                        // Replace changes every occurrence of the old name in the path. Path
                        // "Fittings\Bend" with "Bend" translated to "Elbow" becomes
                        // "Fittings\Elbow".
                        returnValue.ComponentPartFamily.Path = returnValue.ComponentPartFamily.Path.Replace(returnValue.ComponentPartFamily.Name, translatedFamilyName);
                        returnValue.ComponentPartFamily.Name = translatedFamilyName;
                    }

                    if (returnValue.ComponentPartFamily.ConnectionMethodFamilies != null)
                    {
                        foreach (ConnectionMethodFamily conFamily in returnValue.ComponentPartFamily.ConnectionMethodFamilies)
                        {
                            conFamily.Name = m_restComponentPartFamilyController.GetFieldTranslation("R188", conFamily.Code, "", culture, standardName, conFamily.Name, false);
                            // The connector is read at the mapped port, without the tee swap that
                            // GetFamilyContainer applies.
                            Connector conn = returnValue.GetConnector(conFamily.Port);
                            if (conn != null)
                            {
                                conFamily.TypeName = m_restComponentPartFamilyController.GetFieldTranslation("C007", conn.ConnectionMethod.Code, "", culture, standardName, conFamily.TypeName, false);
                            }
                        }
                    }

                    if (returnValue.ComponentPartFamily.NestedFamilyPartCollection != null)
                    {
                        foreach (NestedFamilyPart netsedFamilyPart in returnValue.ComponentPartFamily.NestedFamilyPartCollection)
                        {
                            netsedFamilyPart.Name = m_restComponentPartFamilyController.GetFieldTranslation("R188", netsedFamilyPart.Code, "", culture, standardName, netsedFamilyPart.Name, false);
                        }
                    }
                }
            }
            catch
            {
                returnValue = part;
            }
            return returnValue;

        }

        #region IllegalChars
        /// <summary>
        /// The default set includes '"' but not '[' or ']'. The sets passed in GetTypeName include
        /// '[' and ']' but not '"'.
        /// </summary>
        public static bool IllegalCharsPresent(string text)
        {
            string illegalChars = @"\<>/?':;*|,=""";
            return IllegalCharsPresent(text, illegalChars);
        }

        public static bool IllegalCharsPresent(string text, string illegalChars)
        {
            bool returnValue = false;

            // True when any character of the set occurs. "a/b" gives true and "ab" gives false.
            if (text.IndexOfAny(illegalChars.ToCharArray()) >= 0)
            {
                returnValue = true;
            }

            return returnValue;
        }

        public static string ReplaceIllegalChars(string text)
        {
            string illegalChars = @"\<>/?':;*|,=""";
            return ReplaceIllegalChars(text, illegalChars);
        }

        public static string ReplaceIllegalChars(string text, string illegalChars)
        {
            return ReplaceIllegalChars(text, illegalChars, "_");
        }

        /// <summary>
        /// A null or empty set returns the text unchanged. replaceWith may be longer than one
        /// character, and each hit is replaced by the whole string.
        /// </summary>
        public static string ReplaceIllegalChars(string text, string illegalChars, string replaceWith)
        {
            if (string.IsNullOrEmpty(illegalChars))
            {
                return text;
            }

            string returnValue = text;

            for (int i = 0; i < illegalChars.Length; i++)
            {
                // Each illegal character is replaced on its own, one pass per character. With the
                // default set, "a/b:c" becomes "a_b_c". Replacing with "-" gives "a-b-c".
                returnValue = returnValue.Replace(illegalChars.Substring(i, 1), replaceWith);
            }

            return returnValue;
        }
        #endregion IllegalChars
    }
}
