/*
 * Reads, formats and writes Revit element parameters and binds shared parameters to a project
 * document. Instance methods list parameters of the Document passed to a constructor as
 * key-to-label dictionaries. Static helpers resolve a Parameter by name, built-in id, definition
 * or GUID, then route reads through GetParameterValue(Parameter) and writes through
 * SetParameterValue. The binding methods open a shared parameter file, pick a group and
 * definition, build a category set and an instance or type binding, and insert it. The External
 * variants switch the application to another file and restore the old name from a static field, so
 * such calls must not overlap.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Windows.Forms;

using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

using RalneFen.Definitions;
using RalneFen.Revit20xx;

using Galritra.Revit.Resources;

namespace Galritra.Revit
{
  /// <summary>
  /// Is a public class for handling revit paramters
  /// </summary>
  public class ParameterRepository
  {
    #region Private fields

    /// <summary>
    /// Document that every instance method queries; it is set once by a constructor and never
    /// replaced.
    /// </summary>
    private readonly Document _document;
    /// <summary>
    /// Holds the application's shared parameter file name, saved by
    /// AccessTempExternalSharedParameterFile and written back by RestoreSharedParameterFile.
    /// Because it is static, every instance and call shares it, so a second save before the restore
    /// replaces the first name.
    /// </summary>
    private static string _originalSharedParameterFile;

    #endregion Private fields

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="ParameterRepository"/> class.
    /// </summary>
    /// <param name="document">
    /// The revit document..
    /// </param>
    public ParameterRepository(object document)
    {
      // The argument is cast without a check, so anything that is not a Revit Document throws
      // InvalidCastException here.
      _document = (Document)document;
    }

    /// <summary>
    /// Works like the single-argument constructor but also switches the static resource language.
    /// That changes the labels every later lookup returns, including lookups made through other
    /// instances.
    /// </summary>
    public ParameterRepository(object document, string language)
    {
      _document = (Document)document;
      GalritraResourceManager.Language = language;
    }

    #endregion Constructor

    #region Public methods

    /// <summary>
    /// Gets the documentation parameters.
    /// </summary>
    /// <returns>
    /// Return the documentation parameters
    /// </returns>
    public Dictionary<string, string> GetDocumentationParameters()
    {
      // Keys are fixed identifiers callers can rely on. Values are localized labels from the
      // resource manager, so they follow the current Language.
      var parameters = new Dictionary<string, string>
            {
                {"ProjectionName", GalritraResourceManager.GetResourceString("DPProjectionName")},
                {"ElementName", GalritraResourceManager.GetResourceString("DPElementName")},
                {"ViewTemplateName", GalritraResourceManager.GetResourceString("DPViewTemplateName")}
            };
      return parameters;
    }

    /// <summary>
    /// Same key-to-label shape as GetDocumentationParameters, for sheets.
    /// </summary>
    public Dictionary<string, string> GetSheetParameters()
    {
      var parameters = new Dictionary<string, string>
            {
                {"SheetName", GalritraResourceManager.GetResourceString("SPSheetName")},
                {"ElementName", GalritraResourceManager.GetResourceString("SPElementName")}
            };
      return parameters;
    }

    /// <summary>
    /// Fifteen fixed family property keys mapped to localized labels, built the same way as the
    /// other label dictionaries.
    /// </summary>
    public Dictionary<string, string> GetFamilyParameters()
    {
      var parameters = new Dictionary<string, string>
            {
                {"FamilyCategory", GalritraResourceManager.GetResourceString("FPFamilyCategory")},
                {"FamilyName", GalritraResourceManager.GetResourceString("FPFamilyName")},
                {"FamilyType", GalritraResourceManager.GetResourceString("FPFamilyType")},
                {"Mark", GalritraResourceManager.GetResourceString("FPMark")},
                {"TypeMark", GalritraResourceManager.GetResourceString("FPTypeMark")},
                {"Manufacturer", GalritraResourceManager.GetResourceString("FPManufacturer")},
                {"TypeComments", GalritraResourceManager.GetResourceString("FPTypeComments")},
                {"Comments", GalritraResourceManager.GetResourceString("FPComments")},
                {"Description", GalritraResourceManager.GetResourceString("FPDescription")},
                {"Keynote", GalritraResourceManager.GetResourceString("FPKeynote")},
                {"AssemblyCode", GalritraResourceManager.GetResourceString("FPAssemblyCode")},
                {"AssemblyDescription", GalritraResourceManager.GetResourceString("FPAssemblyDescription")},
                {"URL", GalritraResourceManager.GetResourceString("FPURL")},
                {"Cost", GalritraResourceManager.GetResourceString("FPCost")},
                {"Model", GalritraResourceManager.GetResourceString("FPModel")}
            };
      return parameters;
    }

    /// <summary>
    /// Lists the parameters of a level instance, keyed by parameter id as text (built-in parameters
    /// have negative ids), with the parameter name as value.
    /// </summary>
    public Dictionary<string, string> GetLevelParameters()
    {
      var parameters = new Dictionary<string, string>();
      using (var filter = new ElementCategoryFilter(BuiltInCategory.OST_Levels))
      using (var collector = new FilteredElementCollector(_document))
      {
        // elements holds every level instance in the document; only the first one supplies the
        // parameter list.
        var elements = collector.WherePasses(filter).WhereElementIsNotElementType().ToElements();
        var view = elements.FirstOrDefault();
        foreach (var parameter in view.GetOrderedParameters())
        {
          // Parameters named View Template and View Name are left out. Unlike GetViewParameters,
          // entries with StorageType None are kept.
          if ((parameter.Definition.Name != "View Template") &&
           (parameter.Definition.Name != "View Name"))
            parameters.Add(parameter.Id.IntegerValue.ToString(), parameter.Definition.Name);
        }
      }

      return parameters;
    }

    /// <summary>
    /// Collects the names of parameters bound in the document whose type baseLess.GetParameterType
    /// reports as Text, URL or Invalid. Key and value are both the definition name.
    /// </summary>
    public Dictionary<string, string> GetProjectParameters()
    {
      var parameters = new Dictionary<string, string>();

      var parameterBindings = _document.ParameterBindings;
      // Walks the definition-to-binding map. Reset puts the iterator before the first entry, so
      // MoveNext must run before Key is read.
      DefinitionBindingMapIterator iterator = parameterBindings.ForwardIterator();
      iterator.Reset();

      while (iterator.MoveNext())
      {
        Definition definition = iterator.Key as Definition;
        if(definition != null)
        {
          // baseLess.GetParameterType is called up to three times per definition, and an Invalid
          // result is accepted along with Text and URL.
          if((baseLess.GetParameterType(definition) == RevitParameterType.Text) ||
                  (baseLess.GetParameterType(definition) == RevitParameterType.URL) ||
                  (baseLess.GetParameterType(definition) == RevitParameterType.Invalid))
          {
            // Two bindings can share a name; the first one is kept and later ones are skipped,
            // because Add would throw on a duplicate key.
            if(!parameters.ContainsKey(definition.Name))
            {
              parameters.Add(definition.Name, definition.Name);
            }
          }
        }
      }
      return parameters;
    }

    /// <summary>
    /// Parameters of the document's active view, keyed by parameter id text. The same two names are
    /// skipped as in GetLevelParameters, and parameters with StorageType None, which hold no value,
    /// are dropped too.
    /// </summary>
    public Dictionary<string, string> GetViewParameters()
    {
      var parameters = new Dictionary<string, string>();
      var view = _document.ActiveView;
      foreach (var parameter in view.GetOrderedParameters())
      {
        if ((parameter.Definition.Name != "View Template") &&
         (parameter.Definition.Name != "View Name"))
          if (parameter.StorageType != StorageType.None)
          {
            parameters.Add(parameter.Id.IntegerValue.ToString(), parameter.Definition.Name);
          }
      }
      return parameters;
    }

    /// <summary>
    /// Asks CollectionRepository for view family types with the flags false, false, true and
    /// returns true when at least one is found.
    /// </summary>
    public bool IsSubdisciplineParameterEmpty()
    {
      var repo = new CollectionRepository(_document);
      var viewFamilies = repo.GetViewFamilyTypes(false, false, true);

      return viewFamilies.Count > 0;
    }

    /// <summary>
    /// Describes how a named parameter stores its value: String, Double, Int or ElementId, and an
    /// empty string for StorageType None. Only the first parameter with that exact name is
    /// examined.
    /// </summary>
    public static string GetParameterType(Element element, string parameterName)
    {
      var paramType = "";
      // GetParameters matches the name exactly; unlike GetParameter, there is no case-insensitive
      // fallback here.
      var param = element.GetParameters(parameterName).FirstOrDefault();
      if (param != null)
      {
        switch (param.StorageType)
        {
          //String - myString
          case StorageType.String:
            paramType = "String";
            break;

          //Double - myDouble
          case StorageType.Double:
            paramType = "Double";
            break;
          //Int - myInt
          case StorageType.Integer:
            paramType = "Int";
            break;
          //ElementId - myElementId
          case StorageType.ElementId:
            paramType = "ElementId";
            break;
        }
        return paramType;
      }
      // When no such parameter exists, the name Cost gets the text 0.00 and every other name an
      // empty string. An empty result can therefore mean either a missing parameter or StorageType
      // None.
      return parameterName == "Cost" ? "0.00" : "";
    }

    /// <summary>
    /// Retrieve the Revit parameter of a given element
    /// </summary>
    /// <param name="element">
    /// The element to retrieve the parameter.
    /// </param>
    /// <param name="name">
    /// The name of the parameter.
    /// </param>
    public static Parameter GetParameter(Element element, string name)
    {
      // Resolves a name in two steps: an exact match through GetParameters, then, only if that
      // finds nothing, a case-insensitive scan that takes the first match. When several parameters
      // share the name, the one with the largest integer id wins, so ids -1001 and 42 give 42. It
      // returns null when nothing matches.
      Parameter param = null;
      var paramSet = element.GetParameters(name);
      // The fallback runs for both a null result and an empty list from GetParameters.
      if (paramSet == null || paramSet.Count.Equals(0))
      {
        // Alles klein schrijven tegen case-sensitive problemen
        foreach (Parameter p in element.Parameters)
        {
          if ((p.Definition != null) && p.Definition.Name.ToLower().Equals(name.ToLower()))
          {
            if (paramSet == null)
              paramSet = new List<Parameter>();
            // The scan stops at the first case-insensitive match, so at most one parameter is
            // added here.
            paramSet.Add(p);
            break;
          }
        }

        // paramSet stays null only if GetParameters returned null and the scan found nothing. An
        // empty list falls through instead, and FirstOrDefault yields null below.
        if (paramSet == null)
          return param;
      }

      param = paramSet.FirstOrDefault();
      // Example: for ids 5, 12 and 9 visited in that order, param moves from 5 to 12 and stays
      // there, so the highest id is returned whatever its position.
      if (paramSet.Count > 1)
        foreach (Parameter aux in paramSet)
        {
          if (aux.Id.IntegerValue > param.Id.IntegerValue)
          {
            param = aux;
          }
        }
      return param;
    }

    /// <summary>
    /// Get the parameter value.
    /// </summary>
    /// <param name="element">
    /// The element.
    /// </param>
    /// <param name="parameterName">
    /// Name of the parameter.
    /// </param>
    /// <returns>
    /// Returns the parameter value
    /// </returns>
    public static object GetParameterValue(Element element, string parameterName)
    {
      // Returns null when the element is null, the name resolves to nothing, or the parameter has
      // no value. Otherwise it returns a boxed double, int, string or ElementId.
      object returnValue = null;
      if (element == null)
        return returnValue;

      var param = GetParameter(element, parameterName);

      if (param == null)
        return returnValue;

      returnValue = GetParameterValue(param);
      return returnValue;
    }

    /// <summary>
    /// Get the parameter value.
    /// </summary>
    /// <param name="element">
    /// The element.
    /// </param>
    /// <param name="builtInParameter">
    /// The built in parameter.
    /// </param>
    public static object GetParameterValue(Element element, RevitBuiltInParameter builtInParameter)
    {
      object returnValue = null;
      if (element == null)
        return returnValue;

      // baseLess.GetParameter resolves the built-in id; the rest matches the name-based overload.
      var param = baseLess.GetParameter(element, builtInParameter);

      if (param == null)
        return returnValue;

      returnValue = GetParameterValue(param);
      return returnValue;
    }

    /// <summary>
    /// Get the parameter value.
    /// </summary>
    /// <param name="parameter">
    /// The parameter.
    /// </param>
    public static object GetParameterValue(Parameter parameter)
    {
      // Returns the raw stored value with no unit conversion, so doubles come back in Revit's
      // internal units rather than display units. A missing value or StorageType None gives null.
      object returnValue = null;
      if (parameter == null)
        return returnValue;

      if (!parameter.HasValue)
        return returnValue;

      if (parameter.StorageType == StorageType.Double)
      {
        returnValue = parameter.AsDouble();
      }
      else if (parameter.StorageType == StorageType.Integer)
        returnValue = parameter.AsInteger();
      else if (parameter.StorageType == StorageType.String)
        returnValue = parameter.AsString();
      else if (parameter.StorageType == StorageType.ElementId)
        returnValue = parameter.AsElementId();

      return returnValue;
    }

    /// <summary>
    /// Get the display string of the parameter value.
    /// </summary>
    /// <param name="parameter">
    /// The parameter.
    /// </param>
    public static string GetParameterDisplayValue(Document document, Parameter parameter)
    {
      // Builds text for display. Numeric values use Revit's formatted value string with units,
      // strings are returned as stored, and element references become element names.
      string returnValue = null;
      if (parameter == null)
        return returnValue;

      if (!parameter.HasValue)
        return returnValue;

      if (parameter.StorageType == StorageType.Double)
      {
        returnValue = parameter.AsValueString();
        // If Revit gives no formatted text, the raw internal number is printed with ToString,
        // which uses the current culture.
        if (string.IsNullOrEmpty(returnValue))
          returnValue = parameter.AsDouble().ToString();
      }
      else if (parameter.StorageType == StorageType.Integer)
      {
        returnValue = parameter.AsValueString();
        if (string.IsNullOrEmpty(returnValue))
          returnValue = parameter.AsInteger().ToString();
      }
      else if (parameter.StorageType == StorageType.String)
        returnValue = parameter.AsString();
      else if ((parameter.StorageType == StorageType.ElementId) && (document != null))
      {
        // An ElementId is shown as the name of the element it points to. An id that resolves to no
        // element, or a null document, leaves the result null.
        Element elem = document.GetElement(parameter.AsElementId());
        if (elem != null)
          returnValue = elem.Name;
      }
      return returnValue;
    }

    /// <summary>
    /// Set the value of a parameter
    /// </summary>
    /// <param name="element">
    /// The element to set the parameter.
    /// </param>
    /// <param name="builtInParameter">
    /// The built in parameter.
    /// </param>
    /// <param name="value">
    /// The value.
    /// </param>
    public static Parameter SetParamValue(Element element, RevitBuiltInParameter builtInParameter, object value)
    {
      // An element that is no longer valid returns null without a parameter lookup.
      if (!element.IsValidObject)
        return null;

      var param = baseLess.GetParameter(element, builtInParameter);
      // The found parameter is returned whether or not SetParameterValue succeeded; the result is
      // null only when no parameter resolved.
      SetParameterValue(param, value);
      return param;
    }

    /// <summary>
    /// Set the value of a parameter
    /// </summary>
    /// <param name="element">
    /// The element to set the parameter.
    /// </param>
    /// <param name="parameterDefinition">
    /// The parameter definition.
    /// </param>
    /// <param name="value">
    /// The value.
    /// </param>
    public static Parameter SetParamValue(Element element, Definition parameterDefinition, object value)
    {
      if (!element.IsValidObject)
        return null;

      // Looks the parameter up by Definition; SetParameterValue accepts a null result and does
      // nothing with it.
      var param = element.get_Parameter(parameterDefinition);
      SetParameterValue(param, value);
      return param;
    }

    /// <summary>
    /// Set the value of a parameter
    /// </summary>
    /// <param name="element">
    /// The element to set the parameter.
    /// </param>
    /// <param name="parameterName">
    /// Name of the parameter.
    /// </param>
    /// <param name="value">
    /// The value.
    /// </param>
    public static Parameter SetParamValue(Element element, string parameterName, object value)
    {
      if (!element.IsValidObject)
        return null;

      // Uses the same exact-then-case-insensitive name resolution as GetParameter, including the
      // largest-id rule for duplicates.
      var param = GetParameter(element, parameterName);
      SetParameterValue(param, value);
      return param;
    }

    /// <summary>
    /// Set the value of a parameter
    /// </summary>
    /// <param name="element">
    /// The element to set the parameter value.
    /// </param>
    /// <param name="parameterGuid">
    /// The parameter unique id.
    /// </param>
    /// <param name="value">
    /// The value.
    /// </param>
    public static Parameter SetParamValue(Element element, Guid parameterGuid, object value)
    {
      if (!element.IsValidObject)
        return null;

      // Looks the parameter up by its shared parameter GUID, so display names and duplicate names
      // play no part in finding it.
      var param = element.get_Parameter(parameterGuid);
      SetParameterValue(param, value);
      return param;
    }

    /// <summary>
    /// Set the value of a parameter.
    /// </summary>
    /// <param name="parameter">
    /// The parameter.
    /// </param>
    /// <param name="value">
    /// The value.
    /// </param>
    public static bool SetParameterValue(Parameter parameter, object value)
    {
      // Converts value to the parameter's storage type and returns the result of Revit's Set. It
      // returns false for a null parameter, a read-only parameter, a null value or StorageType
      // None.
      bool returnValue = false;
      if ((parameter == null) || parameter.IsReadOnly || (value == null))
        return returnValue;

      if (parameter.StorageType == StorageType.Double)
        returnValue = parameter.Set(Convert.ToDouble(value));
      else if (parameter.StorageType == StorageType.Integer)
        returnValue = parameter.Set(ValueToInt(value));
      else if (parameter.StorageType == StorageType.String)
        returnValue = parameter.Set(value.ToString());
      else if (parameter.StorageType == StorageType.ElementId)
        returnValue = parameter.Set((ElementId)value);

      return returnValue;
    }

    /// <summary>
    /// Maps a value to int for integer-stored parameters, which include Yes/No parameters: true
    /// becomes 1 and false 0.
    /// </summary>
    private static int ValueToInt(object value)
    {
      var returnValue = 0;
      // Doubles go through Convert.ToInt32, which rounds half to even, so 2.5 gives 2 and 3.5
      // gives 4. A string that int.TryParse rejects, such as 1.5 or abc, yields 0 instead of
      // throwing. Any other type uses Convert.ToInt32 and may throw.
      if (value is int)
        returnValue = (int)value;
      else if (value is bool)
        returnValue = (bool)value ? 1 : 0;
      else if (value is double)
        returnValue = Convert.ToInt32(value);
      else if (value is string)
        int.TryParse(value.ToString(), out returnValue);
      else
        returnValue = Convert.ToInt32(value);
      return returnValue;
    }

    /// <summary>
    /// Show the parameters if an element.
    /// </summary>
    /// <param name="element">
    /// The element.
    /// </param>
    public static void ShowParameters(Element element)
    {
      // Builds one line per parameter that has a storage type, as Name = formatted value, with
      // NULL when Revit has no value string. The text is shown in a modal message box that blocks
      // until it is closed.
      var text = new StringBuilder("Parameters:\n");
      foreach (Parameter param in element.Parameters)
      {
        if (param.StorageType != StorageType.None)
        {
          text.Append(param.Definition.Name);
          text.Append(" = ");
          if (param.AsValueString() == null)
            text.AppendLine("NULL");
          else
            text.AppendLine(param.AsValueString());
        }
      }
      MessageBox.Show(text.ToString());
    }

    /// <summary>
    /// Add a parameter to all the digital building model family files.
    /// </summary>
    /// <param name="document">
    /// The <see cref="Document"/> document.
    /// </param>
    /// <param name="parameter">
    /// The <see cref="SharedParameterData"/> instance.
    /// </param>
    public static Definition AddSharedFamilyParameterToAllFamilies(Document document, SharedParameterData parameter)
    {
      // Uses the application's current shared parameter file, or creates and selects a temp file
      // when none is set. Unlike the External variants, this switch is not undone.
      var definitionFile = AccessOrCreateExternalSharedParameterFile(document.Application);
      if (definitionFile == null)
        return null;

      var parameterGroups = definitionFile.Groups;
      // A missing group is created in the file, then looked up again to get the new group object.
      var parameterGroup = parameterGroups[parameter.ParameterGroup];
      if (parameterGroup == null)
      {
        parameterGroups.Create(parameter.ParameterGroup);
        parameterGroup = parameterGroups[parameter.ParameterGroup];
      }

      Definition definition = null;
      try
      {
        definition = parameterGroup.Definitions[parameter.ParameterName];

        // Specify categories that parameter should be bound to.
        var categories = document.Application.Create.NewCategorySet();
        // Binds to every document category that accepts bound parameters, minus the names excluded
        // in GetAllCategories.
        foreach (var tempCategory in GetAllCategories(document))
        {
          if (tempCategory.AllowsBoundParameters)
            categories.Insert(tempCategory);
        }

        InstanceBinding instanceBinding = null;
        TypeBinding typeBinding = null;

        // Created instance/type binding on these categories. .
        // Use NewInstanceBinding() or NewTypeBinding() accordingly.
        if (parameter.IsInst)
        {
          // IsInst decides the binding kind: an instance binding puts the parameter on each
          // element, a type binding on element types. Only one of the two variables is set.
          instanceBinding = document.Application.Create.NewInstanceBinding(categories);
        }
        else
        {
          typeBinding = document.Application.Create.NewTypeBinding(categories);
        }

        var parameterBindings = document.ParameterBindings;

        // When the group lacks the definition, it is created in the shared parameter file with the
        // type and visibility settings from the parameter data. GetParameterTypeByString throws
        // ArgumentException for an unknown type name, and the catch below does not handle it.
        definition = parameterGroup.Definitions[parameter.ParameterName];
        if (definition == null)
        {
          CreateSharedParamDefinition(parameterGroup.Definitions, parameter.ParameterName, parameter.ParameterDescription, GetParameterTypeByString(parameter.ParameterType), parameter.Visible, parameter.AllowUserModify);
          definition = parameterGroup.Definitions[parameter.ParameterName];
        }

        // Add parameter to the project.
        // Use Insert() if never bound to these categories before;
        // Use ReInsert() if previously bound then user-deleted;
        // Use ReBind() to change binding while keeping user inputs.
        if (parameter.IsInst)
        {
          // The Revit group name is parsed with Enum.Parse, and baseLess.InsertParameterBinding
          // inserts the binding built above.
          baseLess.InsertParameterBinding(parameterBindings, definition, instanceBinding, GetParameterGroupByString(parameter.RevitParameterGroup));
        }
        else
        {
          baseLess.InsertParameterBinding(parameterBindings, definition, typeBinding, GetParameterGroupByString(parameter.RevitParameterGroup));
        }

        return definition;
      }
      catch (InvalidOperationException)
      {
        // An InvalidOperationException raised anywhere in the binding steps makes the method
        // return null; other exception types propagate.
        return null;
      }
    }

    /// <summary>
    /// Follows the same steps as AddSharedFamilyParameterToAllFamilies, including creating a
    /// missing group or definition, but bindCategory chooses the category set.
    /// </summary>
    public static Definition AddSharedFamilyParameter(Document document, SharedParameterData parameter, BindCategory bindCategory)
    {
      var definitionFile = AccessOrCreateExternalSharedParameterFile(document.Application);
      if (definitionFile == null)
        return null;

      var parameterGroups = definitionFile.Groups;
      var parameterGroup = parameterGroups[parameter.ParameterGroup];
      if (parameterGroup == null)
      {
        parameterGroups.Create(parameter.ParameterGroup);
        parameterGroup = parameterGroups[parameter.ParameterGroup];
      }

      Definition definition = null;
      try
      {
        definition = parameterGroup.Definitions[parameter.ParameterName];

        // Specify categories that parameter should be bound to.
        Category category = null;
        var categories = document.Application.Create.NewCategorySet();
        // GetCategories lists only categories used by elements already in the model, so a category
        // with no elements yet is not bound.
        var categoryList1 = GetCategories(document);

        // Any bindCategory value without a case leaves the category set empty.
        switch (bindCategory)
        {
          // Project binds the categories in use plus Project Information, which GetCategories
          // itself skips by name.
          case BindCategory.Project:
            foreach (var tempCategory in categoryList1)
            {
              if (tempCategory.AllowsBoundParameters)
                categories.Insert(tempCategory);
            }
            category = document.Settings.Categories[BuiltInCategory.OST_ProjectInformation];
            categories.Insert(category);

            break;

          // AllCategories here also draws on GetCategories, so it binds only the categories in
          // use, without Project Information.
          case BindCategory.AllCategories:
            foreach (var tempCategory in categoryList1)
            {
              if (tempCategory.AllowsBoundParameters)
                categories.Insert(tempCategory);
            }

            break;

          // OnlyDataStorage and OnlyProjectInformation both bind to the Project Information
          // category alone.
          case BindCategory.OnlyDataStorage:
            category = document.Settings.Categories[BuiltInCategory.OST_ProjectInformation];
            categories.Insert(category);
            break;

          case BindCategory.OnlyProjectInformation:
            category = document.Settings.Categories[BuiltInCategory.OST_ProjectInformation];
            categories.Insert(category);
            break;
        }

        InstanceBinding instanceBinding = null;
        TypeBinding typeBinding = null;

        // Created instance/type binding on these categories. .
        // Use NewInstanceBinding() or NewTypeBinding() accordingly.
        if (parameter.IsInst)
        {
          instanceBinding = document.Application.Create.NewInstanceBinding(categories);
        }
        else
        {
          typeBinding = document.Application.Create.NewTypeBinding(categories);
        }

        var parameterBindings = document.ParameterBindings;

        definition = parameterGroup.Definitions[parameter.ParameterName];
        if (definition == null)
        {
          CreateSharedParamDefinition(parameterGroup.Definitions, parameter.ParameterName, parameter.ParameterDescription, GetParameterTypeByString(parameter.ParameterType), parameter.Visible, parameter.AllowUserModify);
          definition = parameterGroup.Definitions[parameter.ParameterName];
        }

        // Add parameter to the project.
        // Use Insert() if never bound to these categories before;
        // Use ReInsert() if previously bound then user-deleted;
        // Use ReBind() to change binding while keeping user inputs.
        if (parameter.IsInst)
        {
          baseLess.InsertParameterBinding(parameterBindings, definition, instanceBinding, GetParameterGroupByString(parameter.RevitParameterGroup));
        }
        else
        {
          baseLess.InsertParameterBinding(parameterBindings, definition, typeBinding, GetParameterGroupByString(parameter.RevitParameterGroup));
        }

        return definition;
      }
      catch (InvalidOperationException)
      {
        return null;
      }
    }

    /// <summary>
    /// Access existing or creates new external shared parameter file.
    /// </summary>
    /// <param name="app">
    /// Represents the application.
    /// </param>
    private static DefinitionFile AccessOrCreateExternalSharedParameterFile(Autodesk.Revit.ApplicationServices.Application app)
    {
      // Keeps a configured shared parameter file. Otherwise it points Revit at
      // GalritraParameters.txt in the user's temp folder, and that setting stays.
      var filePath = app.SharedParametersFilename;
      if (string.IsNullOrEmpty(filePath))
      {
        filePath = Path.GetTempPath();
        filePath = filePath + "\\" + "GalritraParameters.txt";
        app.SharedParametersFilename = filePath;
      }

      // A missing file is created empty so it can be opened. Close releases the stream that
      // File.Create returns.
      if (!File.Exists(filePath))
        File.Create(filePath).Close();

      app.SharedParametersFilename = filePath;
      // When this returns null, the calling methods return null too.
      return app.OpenSharedParameterFile();
    }

    /// <summary>
    /// Add a parameter to digital building model.
    /// </summary>
    /// <param name="document">
    /// The <see cref="Document"/> document.
    /// </param>
    /// <param name="parameter">
    /// The <see cref="SharedParameterData"/> instance.
    /// </param>
    public static Definition AddExternalSharedFamilyParameterToAllFamilies(Document document, SharedParameterData parameter, string sharedParameterFile)
    {
      // Switches the application to sharedParameterFile and remembers the previous name; every
      // exit path below restores it. Unlike the non-external variants, neither group nor
      // definition is created, so if either is missing from that file, null is returned.
      var definitionFile = AccessTempExternalSharedParameterFile(document.Application, sharedParameterFile);
      if (definitionFile == null)
      {
        RestoreSharedParameterFile(document.Application);
        return null;
      }

      var parameterGroup = definitionFile.Groups[parameter.ParameterGroup];
      if (parameterGroup == null)
      {
        RestoreSharedParameterFile(document.Application);
        return null;
      }

      Definition definition = null;
      try
      {
        definition = parameterGroup.Definitions[parameter.ParameterName];

        // Specify categories that parameter should be bound to.
        var categories = document.Application.Create.NewCategorySet();
        // Categories come from GetAllCategories, which reads the document settings rather than
        // only the categories in use.
        foreach (var tempCategory in GetAllCategories(document))
        {
          if (tempCategory.AllowsBoundParameters)
            categories.Insert(tempCategory);
        }

        // Created instance/type binding on these categories. .
        // Use NewInstanceBinding() or NewTypeBinding() accordingly.
        InstanceBinding instanceBinding = null;
        TypeBinding typeBinding = null;
        if (parameter.IsInst)
        {
          instanceBinding = document.Application.Create.NewInstanceBinding(categories);
        }
        else
        {
          typeBinding = document.Application.Create.NewTypeBinding(categories);
        }
        var parameterBindings = document.ParameterBindings;

        definition = parameterGroup.Definitions[parameter.ParameterName];
        if (definition == null)
        {
          // The definition must already exist in the external file. Without it, the file name is
          // restored and nothing is bound.
          RestoreSharedParameterFile(document.Application);
          return null;
        }

        // Add parameter to the project.
        // Use Insert() if never bound to these categories before;
        // Use ReInsert() if previously bound then user-deleted;
        // Use ReBind() to change binding while keeping user inputs.
        if (parameter.IsInst)
        {
          baseLess.InsertParameterBinding(parameterBindings, definition, instanceBinding, GetParameterGroupByString(parameter.RevitParameterGroup));
        }
        else
        {
          baseLess.InsertParameterBinding(parameterBindings, definition, typeBinding, GetParameterGroupByString(parameter.RevitParameterGroup));
        }

        // Restoring before the successful return selects the previously configured shared
        // parameter file again.
        RestoreSharedParameterFile(document.Application);

        return definition;
      }
      catch (Exception exc) when (exc is InvalidOperationException || exc is ArgumentException)
      {
        // Invalid operations and argument errors, including unknown type or group names from
        // Enum.Parse, restore the file name and return null.
        RestoreSharedParameterFile(document.Application);

        return null;
      }
    }

    /// <summary>
    /// Batch form of AddExternalSharedFamilyParameter. The file is switched once, each parameter is
    /// bound on its own, and failures are collected as ParameterError entries instead of stopping
    /// the loop. An empty list means every parameter was bound.
    /// </summary>
    public static List<ParameterError> AddExternalSharedFamilyParameters(Document document, List<ExternalParameterData> parameters, string sharedParameterFile)
    {
      var parameterErrors = new List<ParameterError>();

      var definitionFile = AccessTempExternalSharedParameterFile(document.Application, sharedParameterFile);
      if (definitionFile == null)
      {
        RestoreSharedParameterFile(document.Application);

        // A missing file is reported as a single Missing error whose value is the path, and no
        // parameter is processed.
        parameterErrors.Add(new ParameterError { ParameterName = "SharedParameterFile", ErrorCode = EnumParameterError.Missing, MissingValue = sharedParameterFile });
        return parameterErrors;
      }

      foreach (var parameter in parameters)
      {
        var parameterGroup = definitionFile.Groups[parameter.ParameterGroup];
        if (parameterGroup == null)
        {
          // A missing group is recorded as a ParameterGroup error carrying the group name, and
          // processing moves to the next parameter.
          parameterErrors.Add(new ParameterError { ParameterName = parameter.ParameterName, ErrorCode = EnumParameterError.ParameterGroup, MissingValue = parameter.ParameterGroup });
          continue;
        }

        Definition definition = null;
        try
        {
          definition = parameterGroup.Definitions[parameter.ParameterName];

          // Specify categories that parameter should be bound to.
          Category category = null;
          var categories = document.Application.Create.NewCategorySet();
          var categoryList1 = GetCategories(document);
          // Both category lists are rebuilt for every parameter in the batch, and GetCategories
          // walks every element of the model each time.
          var categoryList3 = GetAllCategories(document);

          // Each parameter carries its own CategoryBounding, so one batch can mix category scopes.
          switch (parameter.CategoryBounding)
          {
            case BindCategory.Project:
              foreach (var tempCategory in categoryList1)
              {
                if (tempCategory.AllowsBoundParameters)
                  categories.Insert(tempCategory);
              }

              category = document.Settings.Categories[BuiltInCategory.OST_ProjectInformation];
              categories.Insert(category);

              break;

            // AllCategories here uses GetAllCategories, so the batch covers every bindable
            // category in the document settings, unlike AddExternalSharedFamilyParameter.
            case BindCategory.AllCategories:
              foreach (var tempCategory in categoryList3)
              {
                if (tempCategory.AllowsBoundParameters)
                  categories.Insert(tempCategory);
              }

              break;

            case BindCategory.OnlyDataStorage:
              category = document.Settings.Categories[BuiltInCategory.OST_ProjectInformation];
              categories.Insert(category);
              break;

            case BindCategory.OnlyProjectInformation:
              category = document.Settings.Categories[BuiltInCategory.OST_ProjectInformation];
              categories.Insert(category);
              break;
          }

          InstanceBinding instanceBinding = null;
          TypeBinding typeBinding = null;

          // Created instance/type binding on these categories. .
          // Use NewInstanceBinding() or NewTypeBinding() accordingly.
          if (parameter.IsInst)
          {
            instanceBinding = document.Application.Create.NewInstanceBinding(categories);
          }
          else
          {
            typeBinding = document.Application.Create.NewTypeBinding(categories);
          }
          var parameterBindings = document.ParameterBindings;

          definition = parameterGroup.Definitions[parameter.ParameterName];
          if (definition == null)
          {
            // A missing definition is recorded as a Missing error naming the parameter. The
            // continue inside try skips the binding step.
            parameterErrors.Add(new ParameterError { ParameterName = parameter.ParameterName, ErrorCode = EnumParameterError.Missing, MissingValue = parameter.ParameterName });
            continue;
          }

          // Add parameter to the project.
          // Use Insert() if never bound to these categories before;
          // Use ReInsert() if previously bound then user-deleted;
          // Use ReBind() to change binding while keeping user inputs.
          if (parameter.IsInst)
          {
            baseLess.InsertParameterBinding(parameterBindings, definition, instanceBinding, GetParameterGroupByString(parameter.RevitParameterGroup));
          }
          else
          {
            baseLess.InsertParameterBinding(parameterBindings, definition, typeBinding, GetParameterGroupByString(parameter.RevitParameterGroup));
          }
        }
        catch (InvalidOperationException exc)
        {
          // For an InvalidOperationException, the full exception text is stored in MissingValue.
          parameterErrors.Add(new ParameterError { ParameterName = parameter.ParameterName, ErrorCode = EnumParameterError.InvalidOperation, MissingValue = exc.ToString() });
        }
        catch (ArgumentException)
        {
          // An ArgumentException is reported as a ParameterGroup error carrying the
          // RevitParameterGroup text, which is the string Enum.Parse reads in this loop.
          parameterErrors.Add(new ParameterError { ParameterName = parameter.ParameterName, ErrorCode = EnumParameterError.ParameterGroup, MissingValue = parameter.RevitParameterGroup });
        }
      }

      // The file name is restored once, after all parameters, so every parameter in the batch
      // reads from the same external file.
      RestoreSharedParameterFile(document.Application);
      return parameterErrors;
    }

    /// <summary>
    /// Add parameter to digital building model.
    /// </summary>
    /// <param name="document">
    /// The <see cref="Document"/> document.
    /// </param>
    /// <param name="parameter">
    /// The <see cref="SharedParameterData"/> instance.
    /// </param>
    public static Definition AddExternalSharedFamilyParameter(Document document, SharedParameterData parameter, BindCategory bindCategory, string sharedParameterFile)
    {
      // Single-parameter external form with a chosen category scope. It handles bindCategory like
      // AddSharedFamilyParameter, so AllCategories binds only the categories in use.
      var definitionFile = AccessTempExternalSharedParameterFile(document.Application, sharedParameterFile);
      if (definitionFile == null)
      {
        RestoreSharedParameterFile(document.Application);
        return null;
      }

      var parameterGroup = definitionFile.Groups[parameter.ParameterGroup];
      if (parameterGroup == null)
      {
        RestoreSharedParameterFile(document.Application);
        return null;
      }

      Definition definition = null;
      try
      {
        definition = parameterGroup.Definitions[parameter.ParameterName];

        // Specify categories that parameter should be bound to.
        Category category = null;
        var categories = document.Application.Create.NewCategorySet();
        var categoryList1 = GetCategories(document);

        // Any bindCategory value without a case leaves the category set empty before the binding
        // is created.
        switch (bindCategory)
        {
          case BindCategory.Project:
            foreach (var tempCategory in categoryList1)
            {
              if (tempCategory.AllowsBoundParameters)
                categories.Insert(tempCategory);
            }

            category = document.Settings.Categories[BuiltInCategory.OST_ProjectInformation];
            categories.Insert(category);

            break;

          case BindCategory.AllCategories:
            foreach (var tempCategory in categoryList1)
            {
              if (tempCategory.AllowsBoundParameters)
                categories.Insert(tempCategory);
            }

            break;

          case BindCategory.OnlyDataStorage:
            category = document.Settings.Categories[BuiltInCategory.OST_ProjectInformation];
            categories.Insert(category);
            break;

          case BindCategory.OnlyProjectInformation:
            category = document.Settings.Categories[BuiltInCategory.OST_ProjectInformation];
            categories.Insert(category);
            break;
        }

        InstanceBinding instanceBinding = null;
        TypeBinding typeBinding = null;

        // Created instance/type binding on these categories. .
        // Use NewInstanceBinding() or NewTypeBinding() accordingly.
        if (parameter.IsInst)
        {
          instanceBinding = document.Application.Create.NewInstanceBinding(categories);
        }
        else
        {
          typeBinding = document.Application.Create.NewTypeBinding(categories);
        }
        var parameterBindings = document.ParameterBindings;

        definition = parameterGroup.Definitions[parameter.ParameterName];
        if (definition == null)
        {
          RestoreSharedParameterFile(document.Application);
          return null;
        }

        // Add parameter to the project.
        // Use Insert() if never bound to these categories before;
        // Use ReInsert() if previously bound then user-deleted;
        // Use ReBind() to change binding while keeping user inputs.
        if (parameter.IsInst)
        {
          baseLess.InsertParameterBinding(parameterBindings, definition, instanceBinding, GetParameterGroupByString(parameter.RevitParameterGroup));
        }
        else
        {
          baseLess.InsertParameterBinding(parameterBindings, definition, typeBinding, GetParameterGroupByString(parameter.RevitParameterGroup));
        }

        RestoreSharedParameterFile(document.Application);
        return definition;
      }
      catch (Exception exc) when (exc is InvalidOperationException || exc is ArgumentException)
      {
        RestoreSharedParameterFile(document.Application);
        return null;
      }
    }

    /// <summary>
    /// Saves the current file name into the static field, then points the application at
    /// externalSharedParameterFile. A path that does not exist restores the saved name and returns
    /// null, so this path never creates the external file.
    /// </summary>
    private static DefinitionFile AccessTempExternalSharedParameterFile(Autodesk.Revit.ApplicationServices.Application app, string externalSharedParameterFile)
    {
      // The name is saved before any change so RestoreSharedParameterFile can put it back; this
      // overwrites any name saved earlier.
      _originalSharedParameterFile = app.SharedParametersFilename;

      if (string.IsNullOrEmpty(externalSharedParameterFile))
      {
        app.SharedParametersFilename = externalSharedParameterFile;
      }

      // File.Exists returns false for null or empty paths, so those take this branch as well.
      if (!File.Exists(externalSharedParameterFile))
      {
        RestoreSharedParameterFile(app);
        return null;
      }

      app.SharedParametersFilename = externalSharedParameterFile;
      return app.OpenSharedParameterFile();
    }

    /// <summary>
    /// Writes back the name saved by the most recent AccessTempExternalSharedParameterFile call.
    /// Called without it, this writes whatever the static field holds, which is null until the
    /// first save.
    /// </summary>
    private static void RestoreSharedParameterFile(Autodesk.Revit.ApplicationServices.Application app)
    {
      app.SharedParametersFilename = _originalSharedParameterFile;
    }

    /// <summary>
    /// Create shared parameter definition.
    /// </summary>
    /// <param name="definitions">
    /// The <see cref="Definitions"/> definitions.
    /// </param>
    /// <param name="name">
    /// The name.
    /// </param>
    public static ExternalDefinition CreateSharedParamDefinition(Definitions definitions, string name, string description, RevitParameterType parameterType, bool visible, bool allowUserModify)
    {
      // The options come from baseLess.CreateExternalDefinitionCreationOptions. The as cast yields
      // null if Definitions.Create returns something that is not an ExternalDefinition.
      var option = baseLess.CreateExternalDefinitionCreationOptions(name, parameterType);
      option.Visible = visible;
      option.UserModifiable = allowUserModify;
      option.Description = description;
      return definitions.Create(option) as ExternalDefinition;
    }

    public static RevitParameterType GetParameterTypeByString(string parameterType)
    {
      // Enum.Parse here is case-sensitive and throws ArgumentException for an unknown name. A
      // numeric string such as 3 is accepted and cast even if no member has that value.
      return (RevitParameterType)Enum.Parse(typeof(RevitParameterType), parameterType);
    }

    public static RevitBuiltInParameterGroup GetParameterGroupByString(string parameterGroup)
    {
      // Follows the same parsing rules as GetParameterTypeByString, for the Revit parameter group
      // under which the bound parameter is listed.
      return (RevitBuiltInParameterGroup)Enum.Parse(typeof(RevitBuiltInParameterGroup), parameterGroup);
    }

    /// <summary>
    /// Collects the distinct categories of all non-type elements in the model that accept bound
    /// parameters.
    /// </summary>
    private static List<Category> GetCategories(Document document)
    {
      // Categories mag geen tekst bevatten. Hieronder de te negeren categorieën
      var categoryText = "Materials;Project Information;Sheets;Views;Center Lines";

      var categorySet = new List<Category>();

      using (var collector = new FilteredElementCollector(document))
      {
        var elemsSelected = collector.WhereElementIsNotElementType().ToElements();
        foreach (var instance in elemsSelected)
        {
          // The name check is a substring test against the whole list text, so a category named
          // Lines is skipped too, because the text contains Center Lines. The Id check keeps each
          // category once, scanning the list again for every element.
          if ((instance.Category != null) &&
              instance.Category.AllowsBoundParameters &&
              !categoryText.Contains(instance.Category.Name) &&
              (categorySet.Where(f => f.Id == instance.Category.Id).FirstOrDefault() == null))
            categorySet.Add(instance.Category);
        }
      }
      return categorySet;
    }

    /// <summary>
    /// Applies the same filter as GetCategories to the document's category list instead of its
    /// elements, so categories with no elements are included; subcategories are not visited.
    /// </summary>
    private static List<Category> GetAllCategories(Document document)
    {
      var categoryText = "Materials;Project Information;Sheets;Views;Center Lines";
      var categorySet = new List<Category>();

      foreach (Category category in document.Settings.Categories)
      {
        if (category.AllowsBoundParameters &&
            !categoryText.Contains(category.Name) &&
            (categorySet.Where(f => f.Id == category.Id).FirstOrDefault() == null))
          categorySet.Add(category);
      }
      return categorySet;
    }
    #endregion Public methods
  }
}
