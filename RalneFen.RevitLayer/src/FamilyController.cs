using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalneFen.Common;
using RalneFen.IO;

namespace RalneFen.RevitLayer {
  using Util;
  using IOPath = System.IO.Path;

  /// <summary>
  /// A class for all family related functionality.
  /// </summary>
  /// <remarks>
  /// <para>
  /// <strong>Dependencies</strong>
  /// </para>
  /// <ul>
  /// <li>
  /// DocumentController (some properties and methods)
  /// </li>
  /// <li>FamilyInstanceReferenceType Stable ref</li>
  /// </ul>
  /// </remarks>
  public class FamilyController {
    #region Constants
    /// <summary>
    /// This extension is appended only when the name does not already end with it. The check is
    /// case-sensitive, so "Door.RFA" becomes "Door.RFA.rfa".
    /// </summary>
    private const string c_famExtension = ".rfa";
    #endregion

    #region Attributes

    private Autodesk.Revit.DB.Document m_document;
    private Autodesk.Revit.DB.Document m_familyDocument;
    private Autodesk.Revit.UI.UIDocument m_uiDocument;
    /// <summary>
    /// This is reset to empty at every SaveAndLoadFamily call and set only after a successful save.
    /// Callers can therefore tell whether a temp copy was written.
    /// </summary>
    private string m_savedTempFileName = "";
    private string m_tempPath = "";

    private Autodesk.Revit.DB.Family m_selectedFamily;

    private string m_errorMessage;
    #endregion

    #region Properties

    public Autodesk.Revit.DB.Document FamilyDocument {
      get { return m_familyDocument; }
      set { m_familyDocument = value; }
    }

    public string SavedTempFileName {
      get { return m_savedTempFileName; }
      set { m_savedTempFileName = value; }
    }

    private Autodesk.Revit.DB.Document WorkingDocument {
      get { return m_document; }
    }

    public Autodesk.Revit.DB.Family SelectedFamily {
      get { return m_selectedFamily; }
    }

    public string ErrorMessage {
      get { return m_errorMessage; }
    }
    #endregion

    #region Constructors

    /// <summary>
    /// This constructor will get the document associated to the application, that requires a RevitDocument object.
    /// </summary>
    /// <param name="uiDocument">An UIDocument to get access to Revit methods that can deal with the UI.</param>
    public FamilyController(Autodesk.Revit.UI.UIDocument uiDocument) {
      m_uiDocument = uiDocument;
      m_document = uiDocument.Document;
      // The temp folder sits under the user's temp folder and is only created on demand in
      // SaveAndLoadFamily.
      m_tempPath = IOPath.Combine(IOPath.GetTempPath(), "RalneFen");
    }
    #endregion

    #region Methods

    #region Family methods

    /// <summary>
    /// Check to see if a family, of any kind, exists in the current document .
    /// </summary>
    /// <param name="familyName"></param>
    /// <returns>True if the family exists in the Revit document and you can get back its reference.
    /// False if not exists.</returns>
    public bool FamilyExists(string familyName) {
      return FamilyExists(familyName, m_document);
    }

    /// <summary>
    /// Check to see if a family, of any kind, exists in the specified Document .
    /// </summary>
    /// <param name="familyName"></param>
    /// <param name="document">The document to check.</param>
    /// <returns>True if the family exists and you can get back its reference. False if not exists.</returns>
    public bool FamilyExists(string familyName, Autodesk.Revit.DB.Document document) {

      bool result = false;

      // A null or empty name never matches and leaves SelectedFamily untouched.
      if (string.IsNullOrEmpty(familyName)) {
        return result;
      }

      try {
        Autodesk.Revit.DB.FilteredElementCollector collector = this.GetElementsOfType(typeof(Autodesk.Revit.DB.Family), document);

        // add a filter to narrow down the returned families
        Autodesk.Revit.DB.ElementClassFilter ecf = new Autodesk.Revit.DB.ElementClassFilter(typeof(Autodesk.Revit.DB.Family));
        collector.WherePasses(ecf);

        // Names are compared ordinal and case-sensitive. When several families match, only the
        // first is used.
        List<Autodesk.Revit.DB.Family> families = collector.Where(element => element.Name == familyName).Cast<Autodesk.Revit.DB.Family>().ToList();

        if (families == null || families.Count == 0) {
          return result;
        }

        // SelectedFamily is overwritten only on a match. A miss keeps whatever family was selected
        // before. LoadFamily and SaveAndLoadFamily depend on this field having just been set when
        // they return it.
        m_selectedFamily = families.First();
        result = (m_selectedFamily != null);
      } catch (Exception ex) {
        // The original exception is rewrapped as a plain Exception whose message holds the full
        // text, including the stack trace. Its type is lost, so callers cannot catch specific
        // Revit exceptions.
        throw new Exception(ex.ToString());
      }
      return result;
    }

    /// <summary>
    /// Gets the Revit Family reference with the specified family family name in the specified Document. 
    /// </summary>
    /// <param name="familyName">The family name.</param>
    /// <param name="document">The document to find in the family name.</param>
    /// <returns>The Revit family reference.</returns>
    public Autodesk.Revit.DB.Family GetFamily(string familyName, Autodesk.Revit.DB.Document document) {

      Autodesk.Revit.DB.Family result = null;

      try {
        //get all families
        result = this.GetElementsOfType(typeof(Autodesk.Revit.DB.Family), document)
                .Cast<Autodesk.Revit.DB.Family>()
                .Where(f => f.Name == familyName)
                .First(e => e.Name.Equals(familyName));

        m_selectedFamily = result;
      } catch (System.InvalidOperationException) {
        // When no family has the name, First throws InvalidOperationException. That yields null,
        // and SelectedFamily is left unchanged.
        return result;
      }
      return result;
    }

    /// <summary>
    /// Gets the Revit FamilySymbol reference with the specified family family name in the specified Document. 
    /// </summary>
    /// <param name="familyName">The family name.</param>
    /// <param name="document">The document to find in the family name.</param>
    /// <returns>The Revit family symbol reference.</returns>
    public Autodesk.Revit.DB.FamilySymbol GetFamilySymbol(string familyName, Autodesk.Revit.DB.Document document) {
      return GetFamilySymbol(familyName, document, null);
    }

    /// <summary>
    /// Gets the Revit FamilySymbol reference with the specified family family name in the specified Document. If a non-null type name
    /// is passed, will return that specific family type.
    /// </summary>
    /// <param name="familyName">The family name.</param>
    /// <param name="document">The document to find in the family name.</param>
    /// <param name="typeName">The family type name.</param>
    /// <returns>The Revit symbol reference.</returns>
    public Autodesk.Revit.DB.FamilySymbol GetFamilySymbol(string familyName, Autodesk.Revit.DB.Document document, string typeName) {

      Autodesk.Revit.DB.FamilySymbol result = null;

      try {
        Autodesk.Revit.DB.FilteredElementCollector collector = this.GetElementsOfType(typeof(Autodesk.Revit.DB.Family), document);
        Autodesk.Revit.DB.Family family = null;

        // FirstOrDefault makes a missing family return null instead of throwing.
        family = collector.Cast<Autodesk.Revit.DB.Family>()
                .Where(f => f.Name == familyName)
                .FirstOrDefault(e => e.Name.Equals(familyName));

        if (family == null) {
          return result;
        }

        // now find instances of the symbol in the document
        result = GetSymbolFromFamily(family, typeName);

      } catch (System.InvalidOperationException) {
        return result;
      }
      return result;
    }
    /// <summary>
    /// Method to get the current family symbol (type), given the family (object).
    /// </summary>
    /// <param name="family"></param>
    /// <returns></returns>
    public Autodesk.Revit.DB.FamilySymbol GetSymbolFromFamily(Autodesk.Revit.DB.Family family) {
      // This returns the first symbol in GetFamilySymbols order, or null when the family has no
      // types.
      foreach (Autodesk.Revit.DB.FamilySymbol familySymbol in family.GetFamilySymbols()) {
        return familySymbol;
      }
      return null;
    }

    /// <summary>
    /// Method to get the current family symbol (type), given the family (object) with also a strict type name .
    /// </summary>
    /// <param name="family">The family to find the type into</param>
    /// <param name="typeName">The intended name of the specified type</param>
    /// <returns></returns>
    public Autodesk.Revit.DB.FamilySymbol GetSymbolFromFamily(Autodesk.Revit.DB.Family family, string typeName) {
      foreach (Autodesk.Revit.DB.FamilySymbol familySymbol in family.GetFamilySymbols()) {
        string typeNameInFamily = familySymbol.Name;
        // A null or empty typeName matches the first symbol. Type names are compared
        // case-insensitively, unlike family names.
        if (string.IsNullOrEmpty(typeName) || typeNameInFamily.Equals(typeName, StringComparison.InvariantCultureIgnoreCase)) {
          return familySymbol;
        }
      }
      return null;
    }

    /// <summary>
    /// A filtered element collector is used to collect elements from a document that meet a set of specified requirements, either here or in a full document.
    /// </summary>
    /// <param name="type">The type of element to collect.</param>
    /// <param name="document">The document to collect in the elements of specified type.</param>
    /// <returns>A filtered element collector</returns>
    private Autodesk.Revit.DB.FilteredElementCollector GetElementsOfType(Type type, Autodesk.Revit.DB.Document document) {
      return new Autodesk.Revit.DB.FilteredElementCollector(document).OfClass(type);
    }

    /// <summary>
    /// Loads the specified Revit Family from disk. Loads into the family document.
    /// </summary>
    /// <param name="familyName">The family name.</param>
    /// <param name="pathName">The directory path.</param>
    /// <returns>The Family.</returns>
    public Autodesk.Revit.DB.Family LoadFamilyFromDiskIntoFamilyDoc(string familyName, string pathName) {
      Autodesk.Revit.DB.Family result = null;

      string file = familyName;
      if (!(file.EndsWith(c_famExtension))) {
        file += c_famExtension;
      }

      string fileName = IOPath.Combine(pathName, file);
      // A missing file returns null without touching the family document. The family document must
      // already be set, or the load below throws.
      if (!File.Exists(fileName)) {
        return result;
      }
      // The boolean return of LoadFamily is ignored. The family comes only from the out parameter,
      // which stays null on failure.
      this.m_familyDocument.LoadFamily(fileName, out result);
      return result;
    }

    /// <summary>
    /// Gets the RFT file path.
    /// </summary>
    /// <param name="strFamilyTemplateName">Name of template (include .rft at end)</param>
    /// <returns>Path to the family template to use</returns>
    public string GetFamilyTemplatePath(string strFamilyTemplateName) {
      //Stops Revit from crashing if the file doesn't exist
      string strTemplatePath = RevitLayerGlobal.RevObj.Application.FamilyTemplatePath;

      // Try the default path
      string strStandardLocation = strTemplatePath;

      // Check if there is an units sub-folder
      string fileVer = RevitLayerGlobal.RevObj.Application.VersionNumber;
      int iFileVers;

      // TryParse leaves 0 when the version string is not numeric.
      int.TryParse(fileVer, out iFileVers);
      if (iFileVers > 0) {
        iFileVers -= iFileVers;
      }

      //get path
      string outpath = IO.IOHelper.GetFirstValidPath(strFamilyTemplateName, new[] {
                                                  IOPath.Combine(strStandardLocation, RevitLayerGlobal.RevObj.Application.VersionNumber),
                                                  IOPath.Combine(strStandardLocation, iFileVers.ToString()),
                                                  strStandardLocation,
                                                  strTemplatePath });

      // When outpath is empty, this yields the bare template name, which the fallbacks below
      // replace.
      string filepath = IOPath.Combine(outpath, strFamilyTemplateName);

      // Search order: the version-numbered folder, then the plain template folders, then the
      // "Metric "-prefixed name, and last the generic metric model template.
      if (string.IsNullOrEmpty(outpath)) {
        // As a last step try the metric version as source template
        outpath = IO.IOHelper.GetFirstValidPath("Metric " + strFamilyTemplateName, new[] {
                                             strStandardLocation,
                                             strTemplatePath });
        filepath = IOPath.Combine(outpath, "Metric " + strFamilyTemplateName);
      }

      if (string.IsNullOrEmpty(outpath)) {
        // try the generic metric template
        outpath = IO.IOHelper.GetFirstValidPath("Metric Generic model.rft", new[] {
                                             strStandardLocation,
                                             strTemplatePath });
        filepath = IOPath.Combine(outpath, "Metric Generic model.rft");
      }

      // An error is shown but the path is still returned. Callers must check that the file exists
      // before using it.
      if (!IO.IOHelper.FileExists(filepath)) {
        ErrorHandling.ShowDefaultError(string.Format(RalneFen.General.Resources.RalneFenResourceManager.GetResourceString("TemplateFileNotAvailable"), strFamilyTemplateName));
      }

      return filepath;
    }

    /// <summary>
    /// Insert a family into a Revit document, any document (model or family).
    /// </summary>
    /// <param name="familySymbol">The family symbol to insert.</param>
    /// <param name="position">The position.</param>
    public Autodesk.Revit.DB.FamilyInstance CreateInsert(Autodesk.Revit.DB.FamilySymbol familySymbol, Autodesk.Revit.DB.XYZ position) {
      try {
        // A symbol must be active before instances of it can be placed. Placement needs an open
        // transaction on the document.
        familySymbol.ActivateFamilySymbol();

        Autodesk.Revit.DB.FamilyInstance result;
        // Family documents create instances through FamilyCreate, and project documents through
        // Create.
        if (m_document.IsFamilyDocument) {
          result = m_document.FamilyCreate.NewFamilyInstance(position, familySymbol, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
        } else {
          result = m_document.Create.NewFamilyInstance(position, familySymbol, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
        }
        return result;
      } catch (System.Exception ex) {
        // Errors here are shown and turned into null. The name-based overload below lets them
        // propagate instead.
        ErrorHandling.ShowDefaultError(ex);
      }
      return null;
    }

    /// <summary>
    /// Insert a family into a Revit document, any document (model or family).
    /// </summary>
    /// <param name="familyName">The name of the family to insert.</param>
    /// <param name="position">The position.</param>
    public Autodesk.Revit.DB.FamilyInstance CreateInsert(string familyName, Autodesk.Revit.DB.XYZ position) {

      // If the family is missing from the model, LoadFamilySymbol loads it from FamilyDocument, or
      // returns null when there is none.
      Autodesk.Revit.DB.FamilySymbol symbol = LoadFamilySymbol(familyName);
      if (symbol == null) {
        return null;
      }

      symbol.ActivateFamilySymbol();

      if (m_document.IsFamilyDocument) {
        return m_document.FamilyCreate.NewFamilyInstance(position, symbol, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
      }

      return m_document.Create.NewFamilyInstance(position, symbol, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
    }

    /// <summary>
    /// Inserts a family in the document that need it, by interactively click for it.
    /// </summary>
    /// <param name="familyName">The name of the family to insert.</param>
    public void AskInsert(string familyName) {

      Autodesk.Revit.DB.FamilySymbol symbol = LoadFamilySymbol(familyName);
      if (symbol == null) {
        return;
      }

      //insert family
      try {
        // Both a failed placement and a user cancel end silently with nothing placed.
        m_uiDocument.PromptForFamilyInstancePlacement(symbol);
      } catch (Autodesk.Revit.Exceptions.InvalidOperationException) {
        // could not insert symbol
      } catch (Autodesk.Revit.Exceptions.OperationCanceledException) {
        // user canceled insertion
      }
    }


    /// <summary>
    /// Load a family into the family document (formerly, the model document) if the family didn't exist (otherwise it is refreshed).
    /// </summary>
    /// <param name="familyName">The name of the family in the current model.</param>
    public Autodesk.Revit.DB.FamilySymbol LoadFamilySymbol(string familyName) {
      Autodesk.Revit.DB.FamilySymbol result = null;

      if (string.IsNullOrEmpty(familyName)) {
        return result;
      }

      // Check first if exists. If not, just load the one in family document, otherwise use the existing one.
      if (!FamilyExists(familyName, m_document)) {

        if (m_familyDocument == null) {
          return result;
        }

        // This transaction is started on the model document, so no other transaction may be open
        // on it.
        Autodesk.Revit.DB.Transaction txnLoad = new Autodesk.Revit.DB.Transaction(m_document, "Insert family " + familyName);
        txnLoad.Start();

        Autodesk.Revit.DB.Family family = RalneFen.RevitLayer.FamilyLoader2.LoadFamily(m_familyDocument, m_document);
        if (family == null) {
          // Disposing without Commit rolls back the partial load.
          txnLoad.Dispose();
          return null;
        }

        // The family is renamed so that later lookups by this name find it instead of loading it
        // again.
        family.Name = familyName;
        result = GetSymbolFromFamily(family);
        txnLoad.Commit();
      } else {
        result = GetFamilySymbol(familyName, m_document);
      }
      return result;
    }

    public Autodesk.Revit.DB.Family LoadFamily(string familyName, bool allowUpdate) {
      Autodesk.Revit.DB.Family result = null;

      //check if family exists
      if (allowUpdate || !FamilyExists(familyName, m_document)) {
        //load into the family document, formerly, the model document (parametric component)
        if (m_familyDocument == null || !m_familyDocument.IsFamilyDocument) {
          return result;
        }

        try {
          // A family document with a category is loaded via a temp file on disk. One without a
          // category is loaded straight from the open document.
          if (m_familyDocument.OwnerFamily.GetFamilyCategory() != null) {
            //save to disk and load
            result = SaveAndLoadFamily(familyName, allowUpdate);
            result?.GetFamilyCategory();
          } else {
            //load family into document
            result = RalneFen.RevitLayer.FamilyLoader2.LoadFamily(m_familyDocument, this.WorkingDocument);
          }
        } catch (Autodesk.Revit.Exceptions.InvalidOperationException invalidEx) {
          m_errorMessage = invalidEx.ToString();
          throw new Exception(m_errorMessage);
        } catch (Exception ex) {
          m_errorMessage = ex.ToString();
          throw new Exception(ex.ToString());
        }
      } else {
        // This relies on FamilyExists having just set SelectedFamily.
        result = m_selectedFamily;
      }
      return result;
    }

    public Autodesk.Revit.DB.Family SaveAndLoadFamily(string familyName, bool allowUpdate) {
      Autodesk.Revit.DB.Family result = null;

      // Cleared first so that a failed or skipped save never reports a stale path.
      m_savedTempFileName = "";

      //check if family exists
      if (allowUpdate || !FamilyExists(familyName, m_document)) {
                                                                  //load into the family document, formerly, the model document (parametric component)
        if (m_familyDocument == null || !m_familyDocument.IsFamilyDocument) {
          return result;
        }

        try {
          //save to disk and load
          RalneFen.IO.IOHelper.CheckOrCreatePath(new System.IO.DirectoryInfo(this.m_tempPath));

          // The path is fixed per family name. Any existing copy is deleted first, so an older
          // file cannot be loaded if the save fails.
          string path = IOPath.Combine(this.m_tempPath, familyName + c_famExtension);
          if (new FileInfo(path).Exists) {
            File.Delete(path);
          }

          Autodesk.Revit.DB.SaveAsOptions saveOptions = new Autodesk.Revit.DB.SaveAsOptions();
          saveOptions.OverwriteExistingFile = true;

          // When SaveAs returns false, the result stays null and SavedTempFileName stays empty.
          if (this.m_familyDocument.SaveAs(path, saveOptions)) {
            RalneFen.RevitLayer.FamilyLoader2.LoadFamily(this.m_document, path, out result);
            m_savedTempFileName = path;
          }
        } catch (Autodesk.Revit.Exceptions.InvalidOperationException invalidEx) {
          // An InvalidOperationException is only recorded in ErrorMessage and a null family is
          // returned. All other errors are rethrown.
          m_errorMessage = invalidEx.ToString();
        } catch (Exception ex) {
          m_errorMessage = ex.ToString();
          throw new Exception(ex.ToString());
        }
      } else {
        result = m_selectedFamily;
      }
      return result;
    }

    public Autodesk.Revit.DB.Document GetDocumentForFamily(Autodesk.Revit.DB.Family family) {
      Autodesk.Revit.DB.Document result = null;

      //only support families
      if (family == null || !family.IsEditable) {
        return result;
      }

      //get the document for the family
      result = family.Document.EditFamily(family);
      return result;
    }

    public bool ClearFamilyContents(Autodesk.Revit.DB.Family family) {
      bool result = false;

      if (family == null) {
        return result;
      }

      // Elements are cleared from FamilyDocument, not from the passed family's document. The
      // family argument is only checked for null.
      Autodesk.Revit.DB.Document doc = this.FamilyDocument;
      if (!doc.IsFamilyDocument) {
        return result;
      }

      Autodesk.Revit.DB.FilteredElementCollector collectorGF = this.GetElementsOfType(typeof(Autodesk.Revit.DB.GenericForm), doc);
      Autodesk.Revit.DB.FilteredElementCollector collectorCE = this.GetElementsOfType(typeof(Autodesk.Revit.DB.CurveElement), doc);
      // The deletion set is every generic form plus every curve element. An empty set returns
      // false and deletes nothing.
      ICollection<Autodesk.Revit.DB.ElementId> PossibleDelete = collectorGF.UnionWith(collectorCE).ToElementIds();

      if (PossibleDelete == null || PossibleDelete.Count == 0) {
        return result;
      }

      // Deleting needs an open transaction. The returned ids include dependent elements, so the
      // count can exceed the request.
      ICollection<Autodesk.Revit.DB.ElementId> EltsActuallyDeleted = doc.Delete(PossibleDelete);
      result = EltsActuallyDeleted != null && EltsActuallyDeleted.Count > 0;
      return result;
    }

    public static bool IsDesignContent(Autodesk.Revit.DB.FamilySymbol familySymbol) {
      bool result = false;
      if (familySymbol == null) {
        return result;
      }

      Autodesk.Revit.DB.Family family = familySymbol.Family;
      if (family == null) {
        return result;
      }

      // This is a case-sensitive prefix test on the family name.
      result = family.Name.StartsWith("5-_CGA_O");
      return result;
    }
    #endregion

    #region Specific methods

    /// <summary>
    /// Export a family document into the specified file.
    /// </summary>
    /// <param name="family">The family to export.</param>
    /// <param name="path">The directory where the file will be exported to.</param>
    /// <param name="fileName">The file name.</param>
    /// <param name="typeName">Type of the family.</param>
    /// <param name="solidType">Type of the solid.</param>
    /// <returns>True, if the exported cuboid is a valid solid volume.False, otherwise.</returns>
    public bool Export(Autodesk.Revit.DB.Family family, string path, string fileName, string typeName, Autodesk.Revit.DB.SolidGeometry solidType) {
      // This replaces FamilyDocument for later calls. A non-editable family leaves it null, so the
      // export below returns false.
      m_familyDocument = GetDocumentForFamily(family);
      return Export(path, fileName, typeName, solidType);
    }

    /// <summary>
    /// Export the currently loaded family into the specified file.
    /// </summary>
    /// <param name="path">The directory where the file will be exported to.</param>
    /// <param name="fileName">The file name.</param>
    /// <param name="typeName">Type of the family.</param>
    /// <param name="solidType">Type of the solid.</param>
    /// <returns>True, if the exported cuboid is a valid solid volume.False, otherwise.</returns>
    public bool Export(string path, string fileName, string typeName, Autodesk.Revit.DB.SolidGeometry solidType) {
      bool result = false;

      if (m_familyDocument == null) {
        return result;
      }

      Autodesk.Revit.DB.DWGExportOptions dwgOptions = new Autodesk.Revit.DB.DWGExportOptions();
      dwgOptions.Colors = Autodesk.Revit.DB.ExportColorMode.TrueColor;
      dwgOptions.ExportOfSolids = solidType;
      // The export uses fixed settings: true colour, model-space line scaling, millimetres, and
      // one file per view rather than merged views.
      dwgOptions.FileVersion = Autodesk.Revit.DB.ACADVersion.R2013;
      dwgOptions.LineScaling = Autodesk.Revit.DB.LineScaling.ModelSpace;
      dwgOptions.MergedViews = false;
      dwgOptions.PropOverrides = Autodesk.Revit.DB.PropOverrideMode.NewLayer;
      dwgOptions.TargetUnit = Autodesk.Revit.DB.ExportUnit.Millimeter;

      string expPathName = IOPath.Combine(path, fileName);
      // Any old file is removed first, so a failed export cannot leave a stale file that looks
      // like fresh output.
      if (File.Exists(expPathName)) {
        File.Delete(expPathName);
      }

      result = new DWGImporter(this.m_familyDocument.Application, this.m_familyDocument).ExportFamily(path, fileName, typeName, dwgOptions);
      return result;
    }
    #endregion
    #endregion
  }
}
