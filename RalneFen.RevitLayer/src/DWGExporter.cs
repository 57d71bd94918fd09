/*
 * Exports the geometry of one Revit family instance to a DWG file. The public ExportFamilyInstance
 * clears the error text, deletes any file already at the target path, builds fixed DWG options and
 * hands off to the private overload. That overload creates a family document from a metric
 * electrical equipment template. Inside one transaction it rebuilds the instance's solids as
 * free-form elements, recursing into nested geometry and sub-components, and adds an isometric 3D
 * view only when a solid was created. It then commits, exports that view and closes the family
 * document without saving.
 */
namespace RalneFen.RevitLayer
{
  using Autodesk.Revit.ApplicationServices;
  using Autodesk.Revit.DB;
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using Logging = RalneFen.Logging.Logging;

  public class DWGExporter
  {
    /// <summary>
    /// Document passed to the constructor; sub-component ids are looked up here, not in the
    /// temporary family document.
    /// </summary>
    private Document m_workingDocument;

    /// <summary>
    /// Reset at the start of each export and set only when the family template file is missing.
    /// </summary>
    private string m_errorString = String.Empty;

    public DWGExporter(Document document)
    {
      m_workingDocument = document;
    }

    public string ErrorString
    {
      get
      {
        return m_errorString;
      }
      set
      {
        m_errorString = value;
      }
    }

    /// <summary>
    /// Returns false when revitApp or familyInstance is null, the template is missing, or no solid
    /// could be converted.
    /// </summary>
    public bool ExportFamilyInstance(Autodesk.Revit.ApplicationServices.Application revitApp, FamilyInstance familyInstance, string path, string fileName)
    {
      m_errorString = String.Empty;

      if (revitApp == null || familyInstance == null)
      {
        return false;
      }

      // For example, path "out" and fileName "part.dwg" give "out\part.dwg" on Windows; a file
      // already there is deleted before the export is attempted.
      string filePath = Path.Combine(path, fileName);

      if (File.Exists(filePath))
      {
        File.Delete(filePath);
      }

      DWGExportOptions exportOptions = GetExportOptions();

      return ExportFamilyInstance(revitApp, familyInstance, path, fileName, exportOptions);
    }

    /// <summary>
    /// Owns the family document it creates and closes it on every path that reaches
    /// NewFamilyDocument.
    /// </summary>
    private bool ExportFamilyInstance(Autodesk.Revit.ApplicationServices.Application revitApp, FamilyInstance familyInstance, string path, string fileName, DWGExportOptions exportOptions)
    {
      bool ret = false;

      m_errorString = String.Empty;

      if (revitApp == null || familyInstance == null)
      {
        return ret;
      }

      // The template is looked up in the application's family template folder; if it is absent,
      // the method logs it, sets the error text and returns before any document is created.
      string templatePath = Path.Combine(revitApp.FamilyTemplatePath, "Metric Electrical Equipment.rft");

      if (!File.Exists(templatePath))
      {
        Logging.ForApp("RalneFen").LogText("Missing template", String.Format("Family template {0} does not exist", templatePath));
        m_errorString = String.Format("Family template {0} does not exist", templatePath);
        return ret;
      }

      Document familyDoc = revitApp.NewFamilyDocument(templatePath);
      using (Transaction t = new Transaction(familyDoc, "Export"))
      {
        t.Start();

        ICollection<ElementId> exportViews = null;

        // The instance transform is computed once, and its inverse is used for nested geometry
        // instances so their geometry is expressed relative to the exported instance.
        Autodesk.Revit.DB.Transform tr = GetInstanceTransform(familyInstance);

        bool hasGeo = FamilyInstanceToFreeForm(familyInstance, familyDoc, tr);

        // The view family type is the first 3D view type the collector finds in the family
        // document.
        if (hasGeo)
        {
          Autodesk.Revit.DB.ViewFamilyType vft =
            new Autodesk.Revit.DB.FilteredElementCollector(familyDoc).OfClass(
                                                                              typeof(
                                                                                  Autodesk.Revit.DB.
                                                                                  ViewFamilyType))
                                                                     .OfType
                                                                         <
                                                                         Autodesk.Revit.DB.
                                                                         ViewFamilyType>()
                                                                     .FirstOrDefault(
                                                                                     x =>
                                                                                     x.ViewFamily ==
                                                                                     Autodesk.Revit.DB
                                                                                             .ViewFamily
                                                                                             .ThreeDimensional);

          Autodesk.Revit.DB.View3D view3d = Autodesk.Revit.DB.View3D.CreateIsometric(familyDoc, vft.Id);
          exportViews = new System.Collections.ObjectModel.Collection<Autodesk.Revit.DB.ElementId>();
          exportViews.Add(view3d.Id);
        }

        // The transaction is committed before Export runs, so the export sees the created
        // free-form elements and view.
        t.Commit();

        if (hasGeo)
        {
          // Only the single isometric view is exported.
          ret = familyDoc.Export(path, fileName, exportViews, exportOptions);
        }
      }

      try
      {
        // Closing with false discards the family document, and any exception from Close is
        // swallowed so the export result is still returned.
        familyDoc.Close(false);
      }
      catch
      {
      }

      return ret;
    }

    private DWGExportOptions GetExportOptions()
    {
      // True colour, ACIS solids, AutoCAD 2013 file format, model-space line scaling and
      // millimetre units, with each view kept separate.
      DWGExportOptions ret = new DWGExportOptions();
      ret.Colors = ExportColorMode.TrueColor;
      ret.ExportOfSolids = Autodesk.Revit.DB.SolidGeometry.ACIS;
      ret.FileVersion = ACADVersion.R2013;
      ret.LineScaling = LineScaling.ModelSpace;
      ret.MergedViews = false;
      ret.PropOverrides = PropOverrideMode.NewLayer;
      ret.TargetUnit = ExportUnit.Millimeter;
      ret.ACAPreference = ACAObjectPreference.Geometry;
      return ret;
    }

    /// <summary>
    /// Returns the identity transform for a null instance, otherwise the instance's total transform
    /// with adjustments.
    /// </summary>
    private Transform GetInstanceTransform(FamilyInstance familyInstance)
    {
      Transform retTransform = Transform.Identity;

      if (familyInstance == null)
      {
        return retTransform;
      }

      retTransform = familyInstance.GetTotalTransform();

      // BasisY is negated when exactly one of the two flips is set: facing-only or hand-only
      // negates it, while both or neither leaves it unchanged.
      if ((familyInstance.FacingFlipped && !familyInstance.HandFlipped) ||
          (!familyInstance.FacingFlipped && familyInstance.HandFlipped))
      {
        retTransform.BasisY = retTransform.BasisY.Negate();
      }

      // The origin is taken from the location point when the instance has one.
      LocationPoint locationPoint = familyInstance.Location as LocationPoint;
      if (locationPoint != null)
      {
        retTransform.Origin = locationPoint.Point;
      }

      return retTransform;
    }

    /// <summary>
    /// Returns true if any free-form element was created for this instance or any of its
    /// sub-components.
    /// </summary>
    private bool FamilyInstanceToFreeForm(FamilyInstance familyInstance, Document familyDoc, Autodesk.Revit.DB.Transform transform)
    {
      bool ret = false;

      if (familyInstance == null)
      {
        return ret;
      }

      // Geometry is read at fine detail, without invisible objects, and with references computed.
      Options opts = familyDoc.Application.Create.NewGeometryOptions();
      opts.IncludeNonVisibleObjects = false;
      opts.ComputeReferences = true;
      opts.DetailLevel = ViewDetailLevel.Fine;

      GeometryElement geoElem = familyInstance.get_Geometry(opts);

      if (geoElem == null)
      {
        return ret;
      }

      IList<GeometryObject> geoObjList = GetGeometryObjects(geoElem);

      foreach (GeometryObject geoObj in geoObjList)
      {
        // The call comes before || so every geometry object is processed even after ret is already
        // true.
        ret = CreateFreeFormElements(familyDoc, geoObj, transform.Inverse) || ret;
      }

      // Each sub-component that is a FamilyInstance is converted recursively with the parent's
      // transform.
      ICollection<ElementId> subComponentIds = familyInstance.GetSubComponentIds();

      if (subComponentIds != null && subComponentIds.Count > 0)
      {
        foreach (ElementId id in subComponentIds)
        {
          Element e = m_workingDocument.GetElement(id);
          if (e != null && e is FamilyInstance)
          {
            ret = FamilyInstanceToFreeForm(e as FamilyInstance, familyDoc, transform) || ret;
          }
        }
      }

      return ret;
    }

    /// <summary>
    /// Solids become free-form elements directly; geometry instances are expanded with the given
    /// transform and recursed into; any other geometry type returns false.
    /// </summary>
    private bool CreateFreeFormElements(Document doc, GeometryObject geoObject, Autodesk.Revit.DB.Transform transForm)
    {
      bool ret = false;

      if (geoObject is Solid)
      {
        ret = CreateFreeformElement(doc, geoObject as Solid);
      }
      else if (geoObject is GeometryInstance)
      {
        GeometryElement geo = (geoObject as GeometryInstance).GetInstanceGeometry(transForm);

        foreach (GeometryObject geoObj in GetGeometryObjectList(geo))
        {
          ret = CreateFreeFormElements(doc, geoObj, transForm) || ret;
        }
      }

      return ret;
    }

    private bool CreateFreeformElement(Document doc, Solid solid)
    {
      // Success means FreeFormElement.Create returned an element.
      return (FreeFormElement.Create(doc, solid) != null);
    }

    /// <summary>
    /// Gets the geometry objects returns a List<GeometryObject>
    /// </summary>
    /// <param name="geoElement">The geo element.</param>
    /// <returns></returns>
    private IList<GeometryObject> GetGeometryObjects(GeometryElement geoElement)
    {
      // Returns null for a null element, otherwise a new list holding each object in enumeration
      // order.
      IList<GeometryObject> list = null;

      if (geoElement == null)
      {
        return null;
      }

      list = new List<GeometryObject>();

      var enumerator = geoElement.GetEnumerator();
      while (enumerator.MoveNext())
      {
        list.Add(enumerator.Current);
      }

      return list;
    }

    /// <summary>
    /// Steps the enumerator once, then adds Current and advances until Current is null.
    /// </summary>
    private List<GeometryObject> GetGeometryObjectList(GeometryElement geometryElement)
    {
      List<GeometryObject> list = new List<GeometryObject>();

      var enumerator = geometryElement.GetEnumerator();
      enumerator.Reset();

      enumerator.MoveNext();

      do
      {
        list.Add(enumerator.Current);
        enumerator.MoveNext();
      }
      while (enumerator.Current != null);

      return list;
    }
  }
}
