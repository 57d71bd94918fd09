/*
 * Gathers static Revit helpers: reading numbers out of text, re-finding a stored element reference
 * in a document, building names from a name syntax, small vector and plane math, stepping
 * alphanumeric counters, and swapping characters not allowed in file names. UpdateRvtReference
 * tries type and name, then Id, then UniqueId, and writes the match back into the reference it was
 * given. GetQualifiedName walks the syntax items in order into one builder, calling
 * AppendValueForSyntaxItem, GetDescriptionForProjection and isNumeric, and then applies
 * ReplaceIllegalChars and a length cap. GetNextHigherValue calls itself and relies on isNumeric
 * and GetNextHigherDoubleValue.
 */
using Autodesk.Revit.DB;
using RalneFen.Definitions;
using RalneFen.Definitions.Documentation;
using Galritra.Revit.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using RalneFen.Revit20xx;
using System.Text.RegularExpressions;

namespace Galritra.Revit
{
    /// <summary>
    /// Has no fields, so nothing is kept between calls; GetQualifiedName does write its result into
    /// the NameSyntax it receives, and UpdateRvtReference writes into the RvtReference it receives.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Converts a string to the correct double value based on the current culture.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static double ConvertValue(string s)
        {
            // Keeps only digits, '.', ',' and '-' and parses what remains with the current
            // culture, so units and spaces drop out: "12.5 mm" becomes "12.5", which is 12.5 where
            // '.' is the decimal separator. Anything that then fails to parse, such as "1-2" or an
            // empty result, gives 0. s must not be null, since the loop enumerates it.
            var builder = new StringBuilder();
            foreach (char c in s)
            {
                if (("0123456789.,-").Contains(c))
                    builder.Append(c);
            }

            if (double.TryParse(builder.ToString(), out var value))
                return value;
            else
                return 0;
        }

        /// <summary>
        /// Create a RvtReference from the Element.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static RvtReference CreateRvtRefence(Element element)
        {
            // A null element gives a null reference rather than an empty one; otherwise the
            // reference carries the integer Id, UniqueId and Name and keeps the element itself as
            // its object.
            RvtReference rvtReference = null;

            if (element == null)
                return rvtReference;

            rvtReference = new RvtReference(element.Id.IntegerValue, element.UniqueId, element.Name, element);

            return rvtReference;
        }

        /// <summary>
        /// Update the RvtObject if the object has changed in the Revit model.
        /// </summary>
        /// <param name="rvtReference"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static RvtReference UpdateRvtReference(RvtReference rvtReference, Document doc)
        {
            // r and rvtReference are the same object, so the updates at the end change the
            // caller's reference in place as well as returning it; a null input comes back as
            // null.
            var r = rvtReference;

            if (rvtReference == null)
                return r;

            // Find the Element.
            Element element = null;

            // First try by Type and Name.
            if (!string.IsNullOrEmpty(rvtReference.Name) && !string.IsNullOrEmpty(rvtReference.ObjectType))
            {
                // Find the type by object type.
                Type type = typeof(Element).Assembly.GetType(rvtReference.ObjectType);

                // GetType on the Revit API assembly needs the full type name as stored in
                // ObjectType; a name it cannot resolve yields null, and the search falls through
                // to the Id and UniqueId lookups.
                if (type != null)
                {
                    // Collect the elements of the type.
                    List<Element> l = null;

                    // Family types and annotation symbol types are looked up only inside the
                    // family whose name equals ParentName, so the type name is matched within that
                    // one family; both name comparisons here are exact and case-sensitive.
                    if ((type == typeof(FamilySymbol) || type == typeof(AnnotationSymbolType)) && !string.IsNullOrEmpty(rvtReference.ParentName))
                    {
                        var familyCollector = new FilteredElementCollector(doc).OfClass(typeof(Family));
                        l = familyCollector.Where(e => e.Name.Equals(rvtReference.ParentName)).ToList();
                        if (l.Count > 0)
                        {
                            // l holds only Family elements here, because it was collected with
                            // OfClass(Family), so the cast succeeds; when several families share
                            // the name, the first one is used.
                            var family = l.FirstOrDefault() as Family;

                            // GetFamilySymbolIds lists the ids of the family's types; the first
                            // type whose name matches exactly stops the loop.
                            var ids = family.GetFamilySymbolIds();
                            foreach (var id in ids)
                            {
                                var symbol = doc.GetElement(id);
                                if (symbol.Name.Equals(rvtReference.Name))
                                {
                                    // A matching type replaces the family list with a one-item
                                    // list, so the code below picks up the type rather than the
                                    // family.
                                    l = new List<Element> { symbol };

                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // For every other type the whole class is collected and filtered by exact
                        // name, which can return several elements that share a name.
                        var collector = new FilteredElementCollector(doc).OfClass(type);
                        l = collector.Where(e => e.Name.Equals(rvtReference.Name)).ToList();
                    }

                    // If the type-and-name search finds nothing, element stays null and the
                    // Id and UniqueId searches below are tried.

                    // Set the curren element to the first found.
                    element = l?.FirstOrDefault();

                    // Try to find the element with the same ID as the reference id.
                    if (l != null && l.Count() > 1)
                    {
                        // When several elements share the name, the one with the remembered Id
                        // wins, and a live RvtObject's current Id takes precedence over the stored
                        // Id. Example: two walls with the same name and Ids 1001 and 1002, with a
                        // stored Id of 1002, give the 1002 wall.
                        int id = rvtReference.Id;
                        if (rvtReference.RvtObject != null)
                            id = (rvtReference.RvtObject as Element).Id.IntegerValue;

                        // An Id of zero or less means there is no usable Id, so the first match is
                        // kept.
                        if (id > 0)
                        {
                            foreach (var e in l)
                            {
                                if (e.Id.IntegerValue.Equals(id))
                                {
                                    element = e;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Otherwise find by Id.
            if (element == null && rvtReference.Id > 0)
            {
                // doc.GetElement returns null when no element has this Id, which leaves the
                // UniqueId lookup below to try.
                element = doc.GetElement(new ElementId(rvtReference.Id));

                // Make sure it is the correct element, check the name.
                if (element != null && !string.IsNullOrEmpty(rvtReference.Name) && !element.Name.Equals(rvtReference.Name, StringComparison.CurrentCultureIgnoreCase))
                {
                    // An Id hit whose name differs, ignoring case, is kept only when its UniqueId
                    // also matches; with no stored UniqueId, the renamed element is dropped.
                    if (!string.IsNullOrEmpty(rvtReference.UniqueId))
                    {
                        if (!element.UniqueId.Equals(rvtReference.UniqueId, StringComparison.CurrentCultureIgnoreCase))
                            element = null;
                    }
                    else
                        element = null;
                }
            }

            // Otherwise try by UniqueId.
            if (element == null && !string.IsNullOrEmpty(rvtReference.UniqueId))
            {
                // Looks the element up by its UniqueId string; the name check after it drops the
                // element only when its UniqueId differs from the stored one, ignoring case.
                element = doc.GetElement(rvtReference.UniqueId);

                // Make sure it is the correct element, check the name.
                if (element != null && !string.IsNullOrEmpty(rvtReference.Name) && !element.Name.Equals(rvtReference.Name, StringComparison.CurrentCultureIgnoreCase))
                {
                    if (!string.IsNullOrEmpty(rvtReference.UniqueId))
                    {
                        if (!element.UniqueId.Equals(rvtReference.UniqueId, StringComparison.CurrentCultureIgnoreCase))
                            element = null;
                    }
                    else
                        element = null;
                }
            }
            else if (element != null && !string.IsNullOrEmpty(rvtReference.UniqueId))
            {
                // An element found by type and name or by Id whose UniqueId differs exactly is
                // kept only if the stored Description equals its name, or "FamilyName - Name" for
                // an element type, ignoring case. Example: a type "900x2100" in family "Door" is
                // compared as "Door - 900x2100".
                if (!element.UniqueId.Equals(rvtReference.UniqueId))
                {
                    // If UniqueId does not match, compare the name description.
                    string description = element.Name;
                    if (element is ElementType)
                        description = string.Format("{0} - {1}", (element as ElementType).FamilyName, description);

                    if (!rvtReference.Description.Equals(description, StringComparison.InvariantCultureIgnoreCase))
                        element = null;
                }
            }

            // If we found an element, update the reference.
            if (element != null)
            {
                // Refreshing Id, Name and UniqueId from the found element lets the next call's Id
                // and UniqueId checks match the model as it is now; when nothing is found, the
                // reference keeps its old values.
                r.RvtObject = element;
                r.Id = element.Id.IntegerValue;
                r.Name = element.Name;
                r.UniqueId = element.UniqueId;
            }

            return r;
        }

        /// <summary>
        /// Gets the qualified name based on the given name syntax.
        /// </summary>
        /// <param name="nameSyntax"></param>
        /// <param name="element"></param>
        /// <param name="view"></param>
        /// <param name="level"></param>
        /// <param name="definitionObject"></param>
        /// <param name="forSheets"></param>
        /// <returns></returns>
        public static string GetQualifiedName(NameSyntax nameSyntax, Element element, View view, Level level, object definitionObject, bool forSheets)
        {
            // nameBuilder collects the text of every syntax item in order; uniqueSortString
            // becomes a ".Id" suffix at the end.
            StringBuilder nameBuilder = new StringBuilder();
            string uniqueSortString = string.Empty;

            // Sheet names get no Id suffix; for other names a view's Id is preferred over the
            // element's, so view Id 345 later gives the suffix ".345".
            if (!forSheets)
            {
                // Append the Id of the Element or View for uniqueness.
                if (view != null)
                    uniqueSortString = view.Id.IntegerValue.ToString();
                else if (element != null)
                    uniqueSortString = element.Id.IntegerValue.ToString();
            }

            // With no syntax the result is only the Id text, which is empty for sheets or when
            // neither a view nor an element is given; QualifiedName is left untouched here, unlike
            // in the empty-list case below.
            if (nameSyntax == null)
                return uniqueSortString;

            // If the name synstax is null or just containing 1 empty item. Use the default naming.
            if (nameSyntax.SyntaxItems == null || nameSyntax.SyntaxItems.Count.Equals(0))
            {
                nameSyntax.QualifiedName = string.Empty;
                return uniqueSortString;
            }

            // We always need a document.
            Document document = null;

            // The document comes from the first of element, view and level that is not null, and
            // it serves both the instance counting and the display formatting of parameter values.
            if (element != null)
                document = element.Document;
            else if (view != null)
                document = view.Document;
            else if (level != null)
                document = level.Document;

            // Create a collection repository so we can fetch the number of element instances.
            CollectionRepository collectionRepository = new CollectionRepository(document);

            // Items are processed in list order and each may append text; an item with an empty
            // Type adds nothing.
            foreach (NameSyntaxItem nameSyntaxItem in nameSyntax.SyntaxItems)
            {
                // Check if the name syntax has a type.
                if (!string.IsNullOrEmpty(nameSyntaxItem.Type))
                {
                    // Find the type of the name syntax.
                    DocumentationParameterType documentationParameterType = (DocumentationParameterType)Enum.Parse(typeof(DocumentationParameterType), nameSyntaxItem.Type);

                    // Every case except ViewParameter ends in continue, which moves the foreach to
                    // the next item; only ViewParameter breaks out of the switch into the view
                    // parameter lookup after it.
                    switch (documentationParameterType)
                    {
                        // The separator is skipped only when the text so far ends with one
                        // character equal to the whole separator value. With "A-" built and
                        // separator "-", nothing is added; a two-character separator such as "--"
                        // can never equal one character, so it is always appended.
                        case DocumentationParameterType.Separator:
                            // Do not repeat the separator.
                            if (nameBuilder.Length != 0 && nameBuilder.ToString().Substring(nameBuilder.Length - 1).Equals(nameSyntaxItem.Value))
                                continue;

                            nameBuilder.Append(nameSyntaxItem.Value);
                            continue;
                        case DocumentationParameterType.Space:
                            // Add a space to the name.
                            nameBuilder.Append(nameSyntaxItem.Value);
                            continue;
                        case DocumentationParameterType.ProjectInfoParameter:
                            {
                                // Append the Project Information Parameter value to the name.
                                // get all project info parameter find by the supplied key.
                                if (element == null)
                                    continue;

                                // GetParameters looks parameters up by name on the project
                                // information; the first match is used, and a parameter without a
                                // value adds nothing. The element is needed only to reach its
                                // document.
                                Parameter parameter = (element.Document.ProjectInformation.GetParameters(nameSyntaxItem.Value)).FirstOrDefault();
                                if (parameter != null && parameter.HasValue)
                                    nameBuilder.Append(ParameterRepository.GetParameterDisplayValue(document, parameter));
                            }
                            continue;
                        case DocumentationParameterType.ElementParameter:
                            {
                                // Append the Element Parameter value to the name.
                                // get element parameter find by the supplied key.
                                if (element == null)
                                    continue;

                                // Get the parameter.
                                Parameter parameter = ParameterRepository.GetParameter(element, nameSyntaxItem.Value);

                                // If not found, get the parameter on the type.
                                if (parameter == null && element is FamilyInstance)
                                    parameter = ParameterRepository.GetParameter((element as FamilyInstance).Symbol, nameSyntaxItem.Value);

                                // The instance is searched first and, for a family instance, its
                                // type next; a name found on neither adds nothing.
                                if (parameter == null)
                                    continue;

                                nameBuilder.Append(ParameterRepository.GetParameterDisplayValue(document, parameter));
                            }
                            continue;
                        case DocumentationParameterType.ViewParameter:
                            // Breaking out of the switch sends this item to the view and view
                            // template lookup below.
                            break;
                        case DocumentationParameterType.Attribute:
                            // Append the Element attribute value to the name.
                            // get the attribute value based on the Key
                            {
                                // Keys other than the three below add nothing.
                                switch (nameSyntaxItem.Key)
                                {
                                    case "ProjectionName":
                                        // ProjectionName needs a ViewDefinition: a Level
                                        // projection gives the level name, or a single space when
                                        // no level is passed, and every other projection gives its
                                        // localized label.
                                        if (!(definitionObject is ViewDefinition))
                                            continue;

                                        Projections projections = (definitionObject as ViewDefinition).Projections;

                                        if (projections == Projections.Level)
                                        {
                                            if (level != null)
                                                nameBuilder.Append(level.Name);
                                            else
                                                nameBuilder.Append(" ");
                                        }
                                        else
                                            nameBuilder.Append(GetDescriptionForProjection(projections));
                                        break;
                                    case "ElementName":
                                        if (element == null)
                                            continue;

                                        nameBuilder.Append(element.Name);
                                        // An assembly instance also gets the count of instances of
                                        // its type, for example "Stair Assembly (3x)" for three
                                        // instances.
                                        if (element is AssemblyInstance)
                                        {
                                            ElementType elementType = (element.Document.GetElement(element.GetTypeId()) as ElementType);
                                            IList<RvtReference> instances = collectionRepository.GetElementInstancesByType(elementType);
                                            nameBuilder.AppendFormat(" ({0}x)", instances.Count);
                                        }
                                        break;
                                    case "ViewTemplateName":
                                        bool foundTemplate = false;

                                        Element viewtemplate = null;
                                        // The template set on the view wins; only when it is
                                        // absent or cannot be found does the ViewDefinition's own
                                        // ViewTemplate reference supply the name.
                                        if (view != null && view.ViewTemplateId != ElementId.InvalidElementId)
                                        {
                                            viewtemplate = view.Document.GetElement(view.ViewTemplateId);
                                            if (viewtemplate != null)
                                            {
                                                nameBuilder.Append(viewtemplate.Name);
                                                foundTemplate = true;
                                            }
                                        }

                                        if (foundTemplate || !(definitionObject is ViewDefinition))
                                            continue;

                                        ViewDefinition viewDef = definitionObject as ViewDefinition;
                                        // The ViewDefinition's template is used only when its
                                        // RvtObject is loaded; otherwise this item adds nothing.
                                        if (viewDef.ViewTemplate == null || viewDef.ViewTemplate.RvtObject == null)
                                            continue;

                                        viewtemplate = viewDef.ViewTemplate.RvtObject as Element;
                                        nameBuilder.Append(viewtemplate.Name);
                                        break;
                                }
                            }
                            continue;
                        case DocumentationParameterType.ElementBuiltInParameter:
                            // Append the Element BuiltIn Parameter value to the name.
                            // get element parameter find by the supplied Key.
                            if (element == null)
                                continue;

                            // A family instance reads family, category and type values through its
                            // Symbol; Mark and Comments come from the instance and all other keys
                            // from the type, while unknown keys add nothing.
                            if (element is FamilyInstance)
                            {
                                FamilyInstance familyInstance = element as FamilyInstance;

                                switch (nameSyntaxItem.Key)
                                {
                                    case "FamilyCategory":
                                        // Uses the family's FamilyCategory, whereas other elements
                                        // use their own Category in AppendValueForSyntaxItem.
                                        nameBuilder.Append(familyInstance.Symbol.Family.FamilyCategory.Name);
                                        break;
                                    case "FamilyName":
                                        nameBuilder.Append(familyInstance.Symbol.Family.Name);
                                        break;
                                    case "FamilyType":
                                        nameBuilder.Append(familyInstance.Symbol.Name);
                                        break;
                                    // Instance properties
                                    case "Mark":
                                        nameBuilder.Append(ParameterRepository.GetParameterValue(familyInstance, RevitBuiltInParameter.ALL_MODEL_MARK));
                                        break;
                                    // Type properties
                                    case "TypeMark":
                                        nameBuilder.Append(ParameterRepository.GetParameterValue(familyInstance.Symbol, RevitBuiltInParameter.ALL_MODEL_TYPE_MARK));
                                        break;
                                    case "Model":
                                        nameBuilder.Append(ParameterRepository.GetParameterValue(familyInstance.Symbol, RevitBuiltInParameter.ALL_MODEL_MODEL));
                                        break;
                                    case "Cost":
                                        nameBuilder.Append(ParameterRepository.GetParameterValue(familyInstance.Symbol, RevitBuiltInParameter.ALL_MODEL_COST));
                                        break;
                                    case "URL":
                                        nameBuilder.Append(ParameterRepository.GetParameterValue(familyInstance.Symbol, RevitBuiltInParameter.ALL_MODEL_URL));
                                        break;
                                    case "Keynote":
                                        nameBuilder.Append(ParameterRepository.GetParameterValue(familyInstance.Symbol, RevitBuiltInParameter.KEYNOTE_PARAM));
                                        break;
                                    case "Description":
                                        nameBuilder.Append(ParameterRepository.GetParameterValue(familyInstance.Symbol, RevitBuiltInParameter.ALL_MODEL_DESCRIPTION));
                                        break;
                                    case "Comments":                                    
                                        nameBuilder.Append(ParameterRepository.GetParameterValue(familyInstance, RevitBuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS));
                                        break;
                                    case "TypeComments":
                                        nameBuilder.Append(ParameterRepository.GetParameterValue(familyInstance.Symbol, RevitBuiltInParameter.ALL_MODEL_TYPE_COMMENTS));
                                        break;
                                    case "Manufacturer":
                                        nameBuilder.Append(ParameterRepository.GetParameterValue(familyInstance.Symbol, RevitBuiltInParameter.ALL_MODEL_MANUFACTURER));
                                        break;
                                    case "AssemblyCode":
                                        nameBuilder.Append(ParameterRepository.GetParameterValue(familyInstance.Symbol, RevitBuiltInParameter.UNIFORMAT_CODE));
                                        break;
                                    case "AssemblyDescription":
                                        nameBuilder.Append(ParameterRepository.GetParameterValue(familyInstance.Symbol, RevitBuiltInParameter.UNIFORMAT_DESCRIPTION));
                                        break;
                                }
                            }
                            else
                            {
                                // Retrieve the element Type.
                                Element elementType = element.Document.GetElement(element.GetTypeId());

                                // Other elements resolve the keys through
                                // AppendValueForSyntaxItem. An element without a type gets null
                                // here, because GetElement returns null for an invalid Id, and
                                // type-only keys are then skipped.
                                AppendValueForSyntaxItem(nameBuilder, nameSyntaxItem, element, elementType);
                            }
                            continue;
                        case DocumentationParameterType.LevelBuiltInParameter:
                            // Append the Level BuiltIn Parameter value to the name.
                            // get element parameter find by the supplied Key.
                            {
                                // Without a level this item adds nothing.
                                if (level == null)
                                    continue;

                                // A numeric Key equal to the integer value of LEVEL_ELEV selects
                                // the level elevation, formatted by AsValueString; if
                                // baseLess.GetParameter returns null, the parameter named by Value
                                // is read instead. Any other Key falls through to the lookup by
                                // Value.
                                if (!string.IsNullOrEmpty(nameSyntaxItem.Key) && Helpers.isNumeric(nameSyntaxItem.Key))
                                {
                                    // BuiltIn Parameters can be directly supplied as a number. Try to convert the key.
                                    int parameterId = (int)RevitBuiltInParameter.LEVEL_ELEV;
                                    if (parameterId.ToString().Equals(nameSyntaxItem.Key))
                                    {
                                        Parameter parameter = baseLess.GetParameter(level, RevitBuiltInParameter.LEVEL_ELEV);
                                        nameBuilder.Append(parameter == null ? ParameterRepository.GetParameterValue(level, nameSyntaxItem.Value) : parameter.AsValueString());
                                        continue;
                                    }
                                }

                                // Get a name based on level parameter syntax items.
                                Parameter levelParameter = ParameterRepository.GetParameter(level, nameSyntaxItem.Value);
                                // A level parameter that cannot be found by name adds nothing.
                                if (levelParameter == null)
                                    continue;
                                nameBuilder.Append(ParameterRepository.GetParameterDisplayValue(document, levelParameter));
                            }
                            continue;
                        case DocumentationParameterType.DocumentInfoParameter:
                            // SheetName needs a ViewSheetInfo and uses its Title; ElementName
                            // behaves like the Attribute key of the same name, including the
                            // instance count for assemblies. Other keys add nothing.
                            switch (nameSyntaxItem.Key)
                            {
                                case "SheetName":
                                    // Give the default sheet name if the item has not been processed yet.
                                    if(!(definitionObject is ViewSheetInfo))
                                        continue;

                                    nameBuilder.Append((definitionObject as ViewSheetInfo).Title);
                                    break;
                                case "ElementName":
                                    if (element == null)
                                        continue;

                                    nameBuilder.Append(element.Name);
                                    if (element is AssemblyInstance)
                                    {
                                        ElementType elementType = (element.Document.GetElement(element.GetTypeId()) as ElementType);
                                        IList<RvtReference> instances = collectionRepository.GetElementInstancesByType(elementType);
                                        nameBuilder.AppendFormat(" ({0}x)", instances.Count);
                                    }                                   
                                    break;
                            }
                            continue;
                        default:
                            // Default Value or Type cannot be set in the view, skip it.
                            continue;
                    }

                    // Check if we have to add a view parameter value.
                    if (view != null)
                    {
                        // Reached only by ViewParameter items: the parameter named by Value is
                        // read from the view, or from the view template when it is missing or has
                        // no value on the view. Without a view, nothing is added.
                        Parameter parameter = ParameterRepository.GetParameter(view, nameSyntaxItem.Value);
                        
                        if (parameter != null && parameter.HasValue)
                            nameBuilder.Append(ParameterRepository.GetParameterDisplayValue(document, parameter));
                        else
                        {
                            // Check the view template as well if the parameter has not been set on the view.
                            if (view.ViewTemplateId != ElementId.InvalidElementId)
                            {
                                Autodesk.Revit.DB.View viewTemplate = (view.Document.GetElement(view.ViewTemplateId) as Autodesk.Revit.DB.View);
                                if (viewTemplate != null)
                                {
                                    // Get parameter on view
                                    parameter = ParameterRepository.GetParameter(viewTemplate, nameSyntaxItem.Value);
                                    if (parameter != null && parameter.HasValue)
                                        nameBuilder.Append(ParameterRepository.GetParameterDisplayValue(document, parameter));
                                }
                            }
                        }
                    }
                }
            }

            // This set differs from the default one: it replaces colon, backslash, braces,
            // brackets, pipe, semicolon, angle brackets, question mark, backtick and tilde with
            // '_', but keeps '/', '*', ',', '=', quotes and apostrophes. The Id suffix is added
            // after the replacement, so its dot survives.
            nameSyntax.QualifiedName = ReplaceIllegalChars(nameBuilder.ToString(),":\\{}[]|;<>?`~");
            string name = string.Format("{0}{1}", nameSyntax.QualifiedName,
                                    !string.IsNullOrEmpty(uniqueSortString) ? "." + uniqueSortString : "");


            // The 259-character cap counts the Id suffix too. A 258-character name with the suffix
            // ".345" is 262 characters and is cut to its first 259, which keeps only ".3" of the
            // suffix.
            if (name.Length > 259)
                name = name.Substring(0, 259);

            return name;
        }

        /// <summary>
        /// Resolves Key for elements that are not family instances. Keys based on the type need
        /// elementType and are skipped when it is null; Model, Cost, URL and the other shared keys
        /// read the element itself; an unknown key adds nothing.
        /// </summary>
        private static void AppendValueForSyntaxItem(StringBuilder nameBuilder, NameSyntaxItem nameSyntaxItem, Element element, Element elementType)
        {
            // Retrieve a parameter value from the Element by the an attribute key.
            switch (nameSyntaxItem.Key)
            {
                case "FamilyCategory":
                    // An element without a category gets the "<no category>" placeholder instead
                    // of nothing.
                    if (element.Category == null)
                        nameBuilder.Append("<no category>");
                    else
                        nameBuilder.Append(element.Category.Name);
                    break;
                case "FamilyName":
                    if (elementType == null)
                        break;
                    // The family name is read from the type's SYMBOL_FAMILY_NAME_PARAM parameter.
                    nameBuilder.Append(ParameterRepository.GetParameterValue(elementType, RevitBuiltInParameter.SYMBOL_FAMILY_NAME_PARAM));
                    break;
                case "FamilyType":
                    if (elementType == null)
                        break;
                    nameBuilder.Append(elementType.Name);
                    break;
                // Instance properties
                case "Mark":
                    nameBuilder.Append(ParameterRepository.GetParameterValue(element, RevitBuiltInParameter.ALL_MODEL_MARK));
                    break;
                // Type properties
                case "TypeMark":
                    if (elementType == null)
                        break;
                    nameBuilder.Append(ParameterRepository.GetParameterValue(elementType, RevitBuiltInParameter.ALL_MODEL_TYPE_MARK));
                    break;
                case "Model":
                    nameBuilder.Append(ParameterRepository.GetParameterValue(element, RevitBuiltInParameter.ALL_MODEL_MODEL));
                    break;
                case "Cost":
                    nameBuilder.Append(ParameterRepository.GetParameterValue(element, RevitBuiltInParameter.ALL_MODEL_COST));
                    break;
                case "URL":
                    nameBuilder.Append(ParameterRepository.GetParameterValue(element, RevitBuiltInParameter.ALL_MODEL_URL));
                    break;
                case "Keynote":
                    nameBuilder.Append(ParameterRepository.GetParameterValue(element, RevitBuiltInParameter.KEYNOTE_PARAM));
                    break;
                case "Description":
                    nameBuilder.Append(ParameterRepository.GetParameterValue(element, RevitBuiltInParameter.ALL_MODEL_DESCRIPTION));
                    break;
                case "Comments":                
                    nameBuilder.Append(ParameterRepository.GetParameterValue(element, RevitBuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS));
                    break;
                case "TypeComments":
                    if (elementType == null)
                        break;
                    nameBuilder.Append(ParameterRepository.GetParameterValue(elementType, RevitBuiltInParameter.ALL_MODEL_TYPE_COMMENTS));
                    break;
                case "Manufacturer":
                    nameBuilder.Append(ParameterRepository.GetParameterValue(element, RevitBuiltInParameter.ALL_MODEL_MANUFACTURER));
                    break;
                case "AssemblyCode":
                    nameBuilder.Append(ParameterRepository.GetParameterValue(element, RevitBuiltInParameter.UNIFORMAT_CODE));
                    break;
                case "AssemblyDescription":
                    nameBuilder.Append(ParameterRepository.GetParameterValue(element, RevitBuiltInParameter.UNIFORMAT_DESCRIPTION));
                    break;
            }
        }

        /// <summary>
        /// Maps each listed projection to its localized label from the resource manager; any value
        /// without a case, such as Level, gives an empty string.
        /// </summary>
        private static string GetDescriptionForProjection(Projections projection)
        {
            string projectionName = string.Empty;
            switch (projection)
            {
                case Projections.Elevation_Back:
                    // Elevation Back
                    projectionName = GalritraResourceManager.GetResourceString("PRElevationBack");
                    break;
                case Projections.Plan_BottomUp:
                    // Bottom Up
                    projectionName = GalritraResourceManager.GetResourceString("PRBottomUp");
                    break;
                case Projections.Section_Back:
                    // Section Back
                    projectionName = GalritraResourceManager.GetResourceString("PRSectionBack");
                    break;
                case Projections.Plan_CutDown:
                    // Cut Down
                    projectionName = GalritraResourceManager.GetResourceString("PRCutDown");
                    break;
                case Projections.Section_Front:
                    // Section Front
                    projectionName = GalritraResourceManager.GetResourceString("PRSectionFront");
                    break;
                case Projections.Section_Left:
                    // Section Left
                    projectionName = GalritraResourceManager.GetResourceString("PRSectionLeft");
                    break;
                case Projections.Section_Right:
                    // Section Right
                    projectionName = GalritraResourceManager.GetResourceString("PRSectionRight");
                    break;
                case Projections.Plan_CutUp:
                    // Cut Up
                    projectionName = GalritraResourceManager.GetResourceString("PRCutUp");
                    break;
                case Projections.Elevation_Front:
                    // Elevation Front
                    projectionName = GalritraResourceManager.GetResourceString("PRElevationFront");
                    break;
                case Projections.Elevation_Left:
                    // Elevation Left
                    projectionName = GalritraResourceManager.GetResourceString("PRElevationLeft");
                    break;
                case Projections.Elevation_Right:
                    // Elevation Right
                    projectionName = GalritraResourceManager.GetResourceString("PRElevationRight");
                    break;
                case Projections.Isometric_View:
                     // 3D
                    projectionName = GalritraResourceManager.GetResourceString("PR3D");
                    break;
                case Projections.Plan_TopDown:
                    // Top Down
                    projectionName = GalritraResourceManager.GetResourceString("PRTopDown");
                    break;
            }

            return projectionName;
        }

        #region VectorGeometry

        public static bool IsPerpendicularTo(XYZ baseVector, XYZ compareVector)
        {
            // AngleTo gives an angle between 0 and pi, so the vectors count as perpendicular when
            // that angle lies within 0.0001 radians of pi/2, whichever way each vector points.
            return IsZero(baseVector.AngleTo(compareVector) - (Math.PI / 2d));
        }

        public static bool IsParallelTo(XYZ baseVector, XYZ compareVector)
        {
            // Compares the absolute dot product of the unit vectors with 1, so opposite directions
            // also count: (1,0,0) and (-2,0,0) give |-1| = 1 and are parallel.
            return IsZero(Math.Abs(compareVector.Normalize().DotProduct(baseVector.Normalize()))- 1.0d);
        }

        public static bool IsZero(double value)
        {
            // Both bounds are exclusive, so exactly 0.0001 or -0.0001 does not count as zero.
            return (value < 0.0001 && value > -0.0001);
        }

        #endregion

        #region Projection

        public static XYZ ClosestPointTo(XYZ point, XYZ planeOrigin, XYZ planeNormal)
        {
            // Normalizes the normal so the signed distance is in model units, then moves the point
            // back along the normal onto the plane. Point (1,2,5), origin (0,0,0) and normal
            // (0,0,2) give distance 5 and the point (1,2,0).
            double signedDistance = SignedDistanceTo(point, planeOrigin, planeNormal.Normalize());

            return (point - (planeNormal.Normalize()).Multiply(signedDistance));
        }

        public static XYZ ClosestPointTo(Plane plane, XYZ point)
        {
            // plane.Normal is used as given, so the result is the true projection only when that
            // normal has unit length.
            double signedDistance = SignedDistanceTo(point, plane.Origin, plane.Normal);

            return (point - (plane.Normal).Multiply(signedDistance));
        }

        static double SignedDistanceTo(XYZ point, XYZ planeOrigin, XYZ planeNormal)
        {
            // Equals n·(point − origin): positive on the side the normal points to, negative on
            // the other, and in model units only when the normal has unit length.
            return (planeNormal.DotProduct(point) - planeNormal.DotProduct(planeOrigin));
        }

        #endregion

        #region IsNumeric

        /// <summary>
        /// Determines whether the specified string is numeric.
        /// </summary>
        /// <param name="strNumber"></param>
        /// <returns>True if the specified string is numeric; otherwise, false.</returns>
        public static bool isNumeric(string strNumber)
        {
            // Null or empty gives false. Otherwise the text must hold only digits, '.' and '-',
            // must not have two '.' or two '-' with only digits between them, and must match the
            // real or whole number pattern. "12", "-3.5" and ".5" pass; "5." fails because a digit
            // must end it, "1,5" fails on the comma, and "1-2" fails both number patterns.
            bool results = false;

            // if string empty => return false
            if (string.IsNullOrEmpty(strNumber)) return results;

            try
            {
                Regex notWholePattern = new Regex("[^0-9.-]");
                Regex twoDotPattern = new Regex("[0-9]*[.][0-9]*[.][0-9]*");
                Regex twoMinusPattern = new Regex("[0-9]*[-][0-9]*[-][0-9]*");
                string realNumberPattern = "^([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]+$";
                string wholeNumberPattern = "^([-]|[0-9])[0-9]*$";
                Regex numberPattern = new Regex("(" + realNumberPattern + ")|(" + wholeNumberPattern + ")");
                results = !notWholePattern.IsMatch(strNumber) && !twoDotPattern.IsMatch(strNumber) && !twoMinusPattern.IsMatch(strNumber) && numberPattern.IsMatch(strNumber);
            }
            catch
            {
            }

            return results;
        }

        #endregion

        #region Numering

        /// <summary>
        /// Adds one and left-pads with zeros to the old width, so "007" becomes "008" and "099"
        /// becomes "100"; a value that outgrows the width, such as 999 becoming "1000", is not cut.
        /// ToString uses the current culture.
        /// </summary>
        static string GetNextHigherDoubleValue(double doubleValue, int length)
        {
            doubleValue++;
            string s = doubleValue.ToString();
            if (s.Length < length)
                s = new string('0', length - s.Length) + s;
            return s;
        }

        public static string GetNextHigherValue(this string currentValue, bool allowDecimals = false)
        {
            // Null or empty starts the sequence at "1".
            if (string.IsNullOrEmpty(currentValue))
                return "1";

            string result = currentValue;
            double doubleValue = 0.0;
            // A string that parses whole as a number in the current culture is incremented and
            // keeps its width, so "09" gives "10".
            if (double.TryParse(currentValue, out doubleValue))
                result = GetNextHigherDoubleValue(doubleValue, currentValue.Length);
            else
            {
                string processingString = currentValue;
                string lastChar = currentValue.Substring(currentValue.Length - 1, 1);
                string endingString = "";
                string referenceCheck = "abcdefghijklmnopqrstuvwxyz0123456789";
                // Trailing characters that are not ASCII letters or digits move to endingString
                // and are put back after the increment, so "A1)" is processed as "A1" with ")"
                // kept. A string made only of such characters, such as "--", gives "--1".
                while (processingString.Length > 0 && !referenceCheck.Contains(lastChar.ToLower()))
                {
                    endingString = lastChar + endingString;
                    processingString = processingString.Substring(0, processingString.Length - 1);
                    if (processingString.Length == 0)
                        break;
                    lastChar = processingString.Substring(processingString.Length - 1, 1);
                }
                if (processingString.Length == 0)
                    return endingString + "1";
                // A numeric prefix is incremented directly, so "12)" gives "13)". A single
                // character other than z or Z steps to the next code point, so "b)" gives "c)".
                if (double.TryParse(processingString, out doubleValue))
                    result = GetNextHigherDoubleValue(doubleValue, processingString.Length) + endingString;
                else if (processingString.Length == 1 && processingString.ToLower() != "z")
                    result = Char.ConvertFromUtf32(Convert.ToInt32(processingString[0]) + 1) + endingString;
                else
                {
                    // When the text ends in a digit, the trailing number grows leftward while the
                    // longer tail is still numeric; unless allowDecimals is set, that tail may not
                    // contain '.', ',', '-' or '+'. "A09" splits into "A" and "09" and gives
                    // "A10". "Room 1.9" gives "Room 1.10" by default, and "Room 2.9" with
                    // allowDecimals where '.' is the decimal separator.
                    if (isNumeric(processingString.Substring(processingString.Length - 1, 1)))
                    {
                        int i = 1;
                        while (i < processingString.Length
                            && isNumeric(processingString.Substring(processingString.Length - i - 1, i + 1))
                            && (allowDecimals || !(processingString.Substring(processingString.Length - i - 1, i + 1).Contains("."))
                            && !(processingString.Substring(processingString.Length - i - 1, i + 1).Contains(","))
                            && !(processingString.Substring(processingString.Length - i - 1, i + 1).Contains("-"))
                            && !(processingString.Substring(processingString.Length - i - 1, i + 1).Contains("+"))))
                        {
                            i++;
                        }

                        string beginning = processingString.Substring(0, processingString.Length - i);
                        string numberValue = processingString.Substring(processingString.Length - i, i);
                        doubleValue = System.Convert.ToDouble(numberValue, System.Globalization.CultureInfo.CurrentCulture);
                        return beginning + GetNextHigherDoubleValue(doubleValue, numberValue.Length) + endingString;
                    }

                    // Otherwise the last character is taken as a letter: A to Y and a to y step to
                    // the next letter, so "AC" gives "AD".
                    int iLastChar = Convert.ToInt32(processingString.Substring(processingString.Length - 1, 1)[0]);
                    processingString = processingString.Substring(0, processingString.Length - 1);
                    if (iLastChar >= 65 && iLastChar <= 89 || iLastChar >= 97 && iLastChar <= 121)
                    {
                        iLastChar++;
                        result = processingString + Char.ConvertFromUtf32(iLastChar).ToString() + endingString;
                    }
                    else if (iLastChar == 90 || iLastChar == 122)
                    {
                        // Z and z wrap to A and a (90 − 25 = 65, 122 − 25 = 97) and carry into the
                        // character to the left, and a whole run of Zs wraps. "z" gives "aa", "AZ"
                        // gives "BA", and "ZZ" gives "AAA".
                        endingString = Char.ConvertFromUtf32(iLastChar - 25) + endingString;

                        if (string.IsNullOrEmpty(processingString))
                            return Char.ConvertFromUtf32(iLastChar - 25) + endingString;

                        lastChar = processingString.Substring(processingString.Length - 1, 1);
                        while ((lastChar == "Z" || lastChar == "z") && processingString.Length > 0)
                        {
                            processingString = processingString.Substring(0, processingString.Length - 1);

                            endingString = Char.ConvertFromUtf32(Convert.ToInt32(lastChar[0]) - 25) + endingString;
                            if (processingString.Length == 0)
                                break;
                            lastChar = processingString.Substring(processingString.Length - 1, 1);
                        }

                        if (string.IsNullOrEmpty(processingString))
                            return Char.ConvertFromUtf32(Convert.ToInt32(lastChar[0]) - 25) + endingString;

                        result = processingString;
                        // A digit to the left of the Z run is carried by incrementing the
                        // remaining prefix recursively, so "9Z" gives "10A"; a letter there is
                        // stepped in place, so "BZ" gives "CA".
                        if (isNumeric(lastChar))
                            result = GetNextHigherValue(processingString, false);
                        else
                            result = processingString.Substring(0, processingString.Length - 1) + Char.ConvertFromUtf32(Convert.ToInt32(lastChar[0]) + 1);
                        return result + endingString;
                    }
                }
            }
            return result;
        }
        #endregion

        #region FileName

        /// <summary>
        /// Checks if the supplied text has illegal letters.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool IllegalCharsPresent(string text)
        {
            // Default set checked for file names: backslash, angle brackets, slash, question mark,
            // apostrophe, colon, semicolon, asterisk, pipe, comma, equals sign and double quote.
            const string illegalChars = "\\<>/?':;*|,=\"";
            return IllegalCharsPresent(text, illegalChars);
        }

        /// <summary>
        /// Checks if the supplied text has illegal letters, returns false if the list is empty.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="illegalChars"></param>
        /// <returns></returns>
        public static bool IllegalCharsPresent(string text, string illegalChars)
        {
            bool result = false;

            // IndexOfAny finds any character from the set anywhere in text, and an empty set finds
            // nothing; text must not be null.
            if (text.IndexOfAny(illegalChars.ToCharArray()) >= 0)
                result = true;

            return result;
        }

        /// <summary>
        /// Replaces any illegal characters by "_".
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string ReplaceIllegalChars(string text)
        {
            // Uses the same default set as the check above, replacing each of its characters with
            // '_'.
            const string illegalChars = "\\<>/?':;*|,=\"";
            return ReplaceIllegalChars(text, illegalChars);
        }

        /// <summary>
        /// Replaces any illegal characters by "_".
        /// </summary>
        /// <param name="text"></param>
        /// <param name="illegalChars"></param>
        /// <returns></returns>
        public static string ReplaceIllegalChars(this string text, string illegalChars)
        {
            // Extension form that fixes the replacement to '_'; GetQualifiedName calls it with its
            // own set.
            return ReplaceIllegalChars(text, illegalChars, "_");
        }

        /// <summary>
        /// Replaces any illegal characters by the supplied replacement.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="illegalChars"></param>
        /// <param name="replaceBy"></param>
        /// <returns></returns>
        public static string ReplaceIllegalChars(string text, string illegalChars, string replaceBy)
        {
            // A null or empty set returns text unchanged. Characters are replaced one after
            // another in list order, so a replacement string containing a character listed later
            // is itself replaced in a later pass.
            if (String.IsNullOrEmpty(illegalChars))
                return text;

            string result = text;

            for (int i = 0; i < illegalChars.Length; i++)
                result = result.Replace(illegalChars.Substring(i, 1), replaceBy);

            return result;
        }
        #endregion
    }
}
