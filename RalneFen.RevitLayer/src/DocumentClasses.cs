namespace RalneFen.RevitLayer
{
  using Autodesk.Revit.DB;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Logging = RalneFen.Logging.Logging;

  public class DocumentClasses
  {
    /// <summary>
    /// Gets the element from the specified element id.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <param name="elementId">The element id.</param>
    /// <returns></returns>
    public static Element GetElement(Document document, ElementId elementId)
    {
      // Null and invalid ids both yield null without querying the document.
      if (elementId == null || elementId == ElementId.InvalidElementId)
      {
        return null;
      }

      return document.GetElement(elementId);
    }

    /// <summary>
    /// Gets the element from the specified document.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <param name="name">The unique Id string.</param>
    /// <returns></returns>
    public static Element GetElement(Document document, String name)
    {
      if (String.IsNullOrEmpty(name))
      {
        return null;
      }

      // The string is taken as an element unique id.
      return document.GetElement(name);
    }

    /// <summary>
    /// Saves the file as.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <param name="fullPathName">Full pathname of the file.</param>
    /// <param name="saveAsOptions">The save as options.</param>
    /// <returns></returns>
    /// <exception cref="Exception"></exception>
    public static bool SaveAs(Document document, String fullPathName, SaveAsOptions saveAsOptions)
    {
      bool ret = false;

      try
      {
        document.SaveAs(fullPathName, saveAsOptions);
        ret = true;
      }
      catch (Exception e)
      {
        // The rethrow keeps the message and inner exception but not the original exception itself.
        throw new Exception(e.Message, e.InnerException);
      }

      return ret;
    }

    /// <summary>
    /// Deletes the specified element.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <param name="element">The element.</param>
    /// <returns></returns>
    public static ICollection<ElementId> Delete(Document document, Element element)
    {
      return document.Delete(element.Id);
    }

    /// <summary>
    /// Deletes the specified element.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <param name="elementId">The element id.</param>
    /// <returns></returns>
    public static ICollection<ElementId> Delete(Document document, ElementId elementId)
    {
      return document.Delete(elementId);
    }

    /// <summary>
    /// Gets the level of the element.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <param name="element">The element.</param>
    /// <returns></returns>
    public static Level GetLevel(Document document, Element element)
    {
      if (document == null)
      {
        return null;
      }

      // A view with a generating level returns it; other views fall through to their LevelId.
      if (element is View)
      {
        var view = element as View;

        if (view.GenLevel != null)
        {
          return view.GenLevel;
        }
      }

      // Returns null when the element has no level or the level id resolves to something else.
      return document.GetElement(element.LevelId) as Level;
    }

    /// <summary>
    /// Gets the title blocks.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <returns></returns>
    public static IList<FamilySymbol> GetTitleBlocks(Document document)
    {
      if (document == null)
      {
        return null;
      }

      IList<FamilySymbol> symbols = new List<FamilySymbol>(); 
      
      FilteredElementCollector collector = new FilteredElementCollector(document).
                                                       OfCategory(BuiltInCategory.OST_TitleBlocks);

      if (collector == null || collector.Count().Equals(0))
      {
        return symbols;
      }

      foreach (var element in collector.ToElements())
      {
        // Title block elements that are not family symbols are skipped.
        if (element is FamilySymbol)
        {
          symbols.Add(element as FamilySymbol);
        }
      }

      return symbols;
    }

    /// <summary>
    /// Gets the view sheet sets.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <returns></returns>
    public static IList<ViewSheetSet> GetViewSheetSets(Document document)
    {
      if (document == null)
      {
        return null;
      }

      IList<ViewSheetSet> symbols = new List<ViewSheetSet>();

      FilteredElementCollector collector = new FilteredElementCollector(document).
                                                      OfClass(typeof(ViewSheetSet));

      if (collector == null || collector.Count().Equals(0))
      {
        return symbols;
      }

      foreach (var element in collector.ToElements())
      {
        symbols.Add(element as ViewSheetSet);
      }

      return symbols;
    }

    /// <summary>
    /// Determines whether doc1 and doc2 are the same doc or not.
    /// </summary>
    /// <param name="doc1">The doc1.</param>
    /// <param name="doc2">The doc2.</param>
    /// <returns></returns>
    public static bool IsEqual(Document doc1, Document doc2)
    {
      bool ret = false;

      // A null document on either side counts as not equal.
      if (doc1 == null || doc2 == null)
      {
        return ret;
      }
      try
      {
        ret = doc1.Equals(doc2);
      }
      catch (Exception e)
      {
        Logging.ForApp("RalneFen").LogException(e);
        ret = false;
      }

      return ret;
    }

    /// <summary>
    /// Determines whether document is linked or not
    /// </summary>
    /// <param name="doc">The doc.</param>
    /// <returns></returns>
    public static bool IsLinked(Document doc)
    {
      return doc.IsLinked;
    }
  }
}
