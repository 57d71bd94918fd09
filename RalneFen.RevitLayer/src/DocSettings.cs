namespace RalneFen.RevitLayer
{
  using Autodesk.Revit.ApplicationServices;
  using System;
  using Autodesk.Revit.DB;
  using Logging = RalneFen.Logging.Logging;
  using System.Drawing;

  public class DocSettings
  {
    private String m_errorMessage;
    private Document m_workingDocument;
    private bool m_ownTransaction;
    private RvtTransaction m_rvtTransaction;

    /// <summary>
    /// Gets or sets the error message.
    /// </summary>
    /// <value>The error message.</value>
    public String ErrorMessage
    {
      get
      {
        return m_errorMessage;
      }
      set
      {
        m_errorMessage = value;
      }
    }

    /// <summary>
    /// Gets or sets the working document.
    /// </summary>
    /// <value>The working document.</value>
    public Document WorkingDocument
    {
      get
      {
        if (m_workingDocument == null)
        {
          // With no document set, this falls back to the active UI document on first access.
          m_workingDocument = RevitLayerGlobal.RevObj.UIDocument.Document;
        }
        return m_workingDocument;
      }
      set
      {
        m_workingDocument = value;
      }
    }

    public Application RevitApplication
    {
      get
      {
        return WorkingDocument.Application;
      }
    }

    public DocSettings(Document document)
    {
      m_workingDocument = document;
    }

    /// <summary>
    /// Gets or sets the RVT transaction.
    /// </summary>
    /// <value>The RVT transaction.</value>
    public RvtTransaction RvtTransaction
    {
      get
      {
        if (m_rvtTransaction == null)
        {
          // Created lazily with the ownership flag, which is false unless set elsewhere in this
          // class.
          m_rvtTransaction = new RvtTransaction(WorkingDocument, "settings", m_ownTransaction);
        }
        return m_rvtTransaction;
      }
      set
      {
        m_rvtTransaction = value;
      }
    }

    /// <summary>
    /// Determines whether the specified material name has material.
    /// </summary>
    /// <param name="materialName">Name of the material.</param>
    /// <returns></returns>
    public bool HasMaterial(string materialName)
    {
      DBClasses dBClasses = new DBClasses(WorkingDocument);
      return dBClasses.HasMaterial(materialName);
    }

    /// <summary>
    /// Gets the material.
    /// </summary>
    /// <param name="materialName">Name of the material.</param>
    /// <returns></returns>
    private Material GetMaterial(string materialName)
    {
      DBClasses dBClasses = new DBClasses(WorkingDocument);
      return dBClasses.GetMaterial(materialName);
    }

    /// <summary>
    /// Sets the or create material for the rvtMaterial.
    /// </summary>
    /// <param name="rvtMaterial">The RVT material.</param>
    /// <returns></returns>
    public Material SetOrCreateMaterial(Obsatia.Technics.Catalog.RvtMaterial rvtMaterial)
    {
      Material mat = null;

      if (rvtMaterial == null)
      {
        return mat;
      }

      // The name falls back first to Description, then to Code, and the chosen name is written
      // back into the catalog object.
      if (String.IsNullOrEmpty(rvtMaterial.RvtMaterialName))
      {
        rvtMaterial.RvtMaterialName = rvtMaterial.Description;
      }

      if (String.IsNullOrEmpty(rvtMaterial.RvtMaterialName))
      {
        rvtMaterial.RvtMaterialName = rvtMaterial.Code;
      }

      String materialName = rvtMaterial.RvtMaterialName;
      mat = GetMaterial(materialName);

      // An existing material with the same name is reused and none of its properties are changed.
      if (mat != null)
      {
        return mat;
      }

      try
      {
        mat = CreateMaterial(rvtMaterial);
      }
      catch (Exception e)
      {
        m_errorMessage = e.ToString();
        // The original exception is rethrown only as text, so its type and stack are lost to
        // callers.
        throw new Exception(e.ToString());
      }
      return mat;
    }

    /// <summary>
    /// Creates the material.
    /// </summary>
    /// <param name="rvtMaterial">The RVT material.</param>
    /// <returns></returns>
    private Material CreateMaterial(Obsatia.Technics.Catalog.RvtMaterial rvtMaterial)
    {
      Material mat = null;

      if (rvtMaterial == null)
      {
        return mat;
      }

      DBClasses dBClasses = new DBClasses(WorkingDocument);

      if (dBClasses.HasMaterial(rvtMaterial.RvtMaterialName))
      {
        return dBClasses.GetMaterial(rvtMaterial.RvtMaterialName);
      }

      // Creating and editing the material needs an open transaction from the caller.
      mat = new DBClasses(WorkingDocument).CreateMaterial(rvtMaterial.RvtMaterialName);
      mat.Color = ToRvtColor(rvtMaterial.GetColor());
      baseLess.SetMaterialSurfaceForegroundColor(mat, ToRvtColor(rvtMaterial.GetSurfaceColor()));
      baseLess.SetMaterialCutForegroundColor(mat, ToRvtColor(rvtMaterial.GetCutPatternColor()));
      mat.Shininess = rvtMaterial.Shininess;
      mat.Smoothness = rvtMaterial.Smoothness;
      mat.Transparency = rvtMaterial.Transparency;

      return mat;
    }

    /// <summary>
    /// Converts System.Color to Autodesk.Revit.DB.Color.
    /// </summary>
    /// <param name="color"></param>
    /// <returns></returns>
    private Autodesk.Revit.DB.Color ToRvtColor(System.Drawing.Color color)
    {
      // Only red, green and blue are copied; alpha is dropped.
      return new Autodesk.Revit.DB.Color(color.R, color.G, color.B);
    }
  }
}
