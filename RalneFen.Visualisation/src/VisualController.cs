/*
 * Builds Revit 3D elements for catalog parts. The visual class is chosen by reflection from the
 * part's display module name and filled with the document, transaction and connector data held
 * here. Make3d then checks that a family template can be found and calls the visual's own Make3d,
 * while GetBlockName3d runs the same setup only to get a family name. Settings such as PipeSystem,
 * VisualisationMode, Length and the two flags are read at call time, so they must be set before
 * either call.
 */
using Autodesk.Revit.DB;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;
using RalneFen.Definitions;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using RalneFen.RevitLayer;
using RalneFen.Util;
using RalneFen.General.Resources;
using Part = Obsatia.Technics.Catalog.Part;
using Connector = Obsatia.Technics.Catalog.Connector;

namespace RalneFen.Visualisation
{
  public class VisualController
  {
    /// <summary>
    /// Visuals are built at fine detail unless the caller changes this before calling Make3d.
    /// </summary>
    private VisualisationMode m_visualisationMode = VisualisationMode.fine;
    private RvtTransaction m_rvtTransaction;
    private Document m_workingDocument;
    private bool m_updateExistingVisual;
    private bool m_overrideFaceBased;
    private Autodesk.Revit.ApplicationServices.Application m_revit;
    private UIDocument m_uiDocument;
    /// <summary>
    /// Used only for parts whose LengthVariable is true: it is copied to the visual and used to
    /// place connectors.
    /// </summary>
    private double m_length;

    public RvtTransaction RvtTransaction
    {
      get { return m_rvtTransaction; }
      set { m_rvtTransaction = value; }
    }

    public PipeSystem PipeSystem { get; set; }

    public VisualisationMode VisualisationMode
    {
      get { return m_visualisationMode; }
      set { m_visualisationMode = value; }
    }

    public Document WorkingDocument
    {
      get { return m_workingDocument; }
      set { m_workingDocument = value; }
    }

    public bool UpdateExistingVisual
    {
      get { return m_updateExistingVisual; }
      set { m_updateExistingVisual = value; }
    }

    public bool OverrideFaceBased
    {
      get { return m_overrideFaceBased; }
      set { m_overrideFaceBased = value; }
    }

    /// <summary>
    /// The working document and application are taken from the UI document, but WorkingDocument can
    /// later be pointed at another document.
    /// </summary>
    public VisualController(RvtTransaction rvtTransaction, UIDocument uiDocument)
    {
      m_uiDocument = uiDocument;
      RvtTransaction = rvtTransaction;
      m_workingDocument = m_uiDocument.Document;
      m_revit = m_uiDocument.Application.Application;
    }

    public double Length
    {
      get { return m_length; }
      set { m_length = value; }
    }

    /// <summary>
    /// Returns null if the part is null, no visual class matches it, or no family template path is
    /// found. familyContainer is read when the visual is a Symbol and written when a temporary file
    /// name was saved.
    /// </summary>
    public Element Make3d(Part part, Element element, FamilyContainer familyContainer)
    {
      if (part == null)
      {
        ErrorHandling.ShowDefaultError("PartMayNotBeNull");
        return null;
      }

      IVisual visual = GetInitialisedVisual(part);
      if (visual == null)
        return null;

      // GetInitialisedVisual already set some of these; this adds the element, pipe system, detail
      // mode and update flag, which GetInitialisedVisual does not set.
      visual.RvtMainTransaction = RvtTransaction;
      visual.PipeSystem = PipeSystem;
      visual.Element = element;
      visual.UiDocument = m_uiDocument;
      visual.MainDocument = m_workingDocument;
      visual.VisualMode = VisualisationMode;
      visual.Revit = m_revit;
      visual.UpdateExistingVisual = m_updateExistingVisual;


      if (visual is Symbol)
        ((Symbol)visual).SetBlockName(familyContainer.FamilyName);

      FamilyController templHelper = new FamilyController(m_uiDocument);
      // The template file name is the visual's template name plus the extension from resources. An
      // empty result stops the call before any geometry is built.
      string familyTemplateName = templHelper.GetFamilyTemplatePath(visual.GetTemplateName() + RalneFenResourceManager.GetResourceString("TemplateExtension"));
      if (string.IsNullOrEmpty(familyTemplateName))
        return null;

      visual.Make3d();
      // The family controller's saved temporary file becomes the container's path only after
      // Make3d has run.
      if (!string.IsNullOrEmpty(templHelper.SavedTempFileName))
        familyContainer.Path = templHelper.SavedTempFileName;

      // Returns the visual's Element, which Make3d may have replaced with the element it built.
      return visual.Element;
    }

    protected IVisual GetInitialisedVisual(Part part)
    {
      VisualBase visual = GetVisual(part);
      if (visual == null)
        return null;

      visual.OverrideFaceBased = OverrideFaceBased;
      visual.RvtMainTransaction = RvtTransaction;
      visual.MainDocument = m_workingDocument;
      visual.UiDocument = m_uiDocument;
      visual.Revit = m_revit;
      visual.Part = part;
      if (part.LengthVariable)
        visual.Length = Length;

      // Connectors are added only for parts that do not use a block. A connector is skipped if it
      // has no connection method, no display module, or no matching connector class.
      if (!visual.Part.UseBlock)
      {
        foreach (Connector connector in part.GetConnectors())
        {
          ConnectionMethod connectionMethod = connector.ConnectionMethod;
          if (connectionMethod == null)
            continue;
          string type = connectionMethod.DisplayModule;
          if (type == null)
            continue;
          VisualConnectorBase visualConnector = GetVisualConnector(type);
          if (visualConnector == null)
            continue;
          visualConnector.Connector = connector;
          mXYZ connectorPosition = new mXYZ(connector.Position);
          mXYZ connectorDirection = new mXYZ(connector.Direction);
          mXYZ connectorWidthDirection = new mXYZ(connector.WidthDirection);
          // A length-variable part puts each connector half the length along its direction from
          // the origin. For example, Length 2.0 with direction (1,0,0) gives (1,0,0). Other parts
          // keep the catalog position.
          visualConnector.Position = part.LengthVariable
            ? mXYZ.Zero + connectorDirection.Multiply(Length * 0.5)
            : connectorPosition;

          visualConnector.Direction = connectorDirection;
          visualConnector.WidthDirection = connectorWidthDirection;
          visual.AddVisualConnector(visualConnector);
        }
      }

      return visual;
    }

    /// <summary>
    /// Only the "C#" display application gives a visual; any other value returns null. Parameter
    /// links replace the part's module with "FamilyRFA", and blocks replace both with "Symbol", so
    /// blocks take precedence.
    /// </summary>
    protected VisualBase GetVisual(Part part)
    {
      VisualBase visual = null;
      string displayModule;
      switch (part.DisplayApplication)
      {
        case "C#":
          displayModule = part.DisplayModule;
          if (part.ComponentPartFamily != null && part.ComponentPartFamily.ParameterLinkCollection != null &&
              part.ComponentPartFamily.ParameterLinkCollection.Count > 0)
            displayModule = "FamilyRFA";

          if (part.UseBlock && part.GetBlocks().Count > 0)
            displayModule = "Symbol";

          visual = GetVisual(displayModule);
          break;
      }
      return visual;
    }

    /// <summary>
    /// The name is resolved as a class in this namespace in the executing assembly, so "Symbol"
    /// becomes RalneFen.Visualisation.Symbol. An unknown name, or a type that is not a VisualBase,
    /// gives null.
    /// </summary>
    private VisualBase GetVisual(string displayModule)
    {
      if (displayModule == null || displayModule == "")
      {
        return null;
      }
      string visualSymbol = string.Format("{0}.{1}", typeof(VisualController).Namespace, displayModule);

      return Assembly.GetExecutingAssembly().CreateInstance(visualSymbol) as VisualBase;
    }

    /// <summary>
    /// Resolves connector classes in the same way as visuals; a type that is not a
    /// VisualConnectorBase gives null.
    /// </summary>
    private VisualConnectorBase GetVisualConnector(string displayModule)
    {
      if (displayModule == null || displayModule == "")
      {
        return null;
      }
      string visualSymbol = string.Format("{0}.{1}", typeof(VisualController).Namespace, displayModule);

      return Assembly.GetExecutingAssembly().CreateInstance(visualSymbol) as VisualConnectorBase;
    }

    /// <summary>
    /// Returns an empty string wherever Make3d would return null. It needs no template check or
    /// transaction work.
    /// </summary>
    public string GetBlockName3d(Part part, Element element)
    {
      if (part == null)
      {
        ErrorHandling.ShowDefaultError("PartMayNotBeNull");
        return string.Empty;
      }

      IVisual visual = GetInitialisedVisual(part);
      if (visual == null)
        return string.Empty;

      visual.Element = element;
      visual.PipeSystem = PipeSystem;
      visual.VisualMode = VisualisationMode;
      return visual.GetFamilyName();
    }
  }

  public enum BooleanOperationTypeExt
  {
    /// <summary>
    /// BoolNone lies outside the other three values, at -1.
    /// </summary>
    BoolNone = -1,
    BoolUnite = 0,
    BoolIntersect = 1,
    BoolSubtract = 2,
  }

  public enum FLDetailLevels
  {
    Undefined = 0,
    Coarse = 1,
    Medium = 2,
    Fine = 3,
  }

  /// <summary>
  /// The rest of IVisual (see IVisual.cs): the members the controller sets on a visual.
  /// </summary>
  public partial interface IVisual
  {
    RvtTransaction RvtMainTransaction { get; set; }

    PipeSystem PipeSystem { get; set; }

    bool CoarseVisualised { get; set; }

    bool MediumVisualised { get; set; }

    bool FineVisualised { get; set; }

    bool Make3d();
  }

  public enum Poly3dType
  {
    SimplePoly = 0,
    QuadSplinePoly = 1,
    CubicSplinePoly = 2,
  }

  public enum RvtConnectorType
  {
    Invalid = -1,
    None = 0,
    Pipe = 1,
    Duct = 2,
    CableTray = 3,
    Electrical = 4,
    Conduit = 5,
  }

  public enum TemplateType
  {
    Fitting,
    Accessory,
    AirVent,
    MechanicalEquipment
  }

  public enum ViewDirection
  {
    Top = 0,
    Front = 1,
    Side = 2,
  }

  public enum VisualisationMode
  {
    coarse = 0,
    medium = 1,
    mediumAndFine = 2,
    fine = 3,
    initial = 4,
  }
}
