/*
 * Builds small ID/name DataTables of views, assemblies, groups and saved selection filters from
 * the active Revit document, lists the category names in use, and selects and shows elements given
 * integer ids. The table builders create a DataTable inside a using block and return a copy, so
 * the returned table stays usable after the original is disposed. Assemblies and groups are
 * collapsed by name into one row per name with a repeat count such as "(3x)". The matching rows
 * are found through DataTable LIKE queries whose names are escaped by EscapeLikeValue. Document
 * access goes through RevitLayerGlobal.RevObj and RevitHelper.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.ExtensibleStorage;
using RalneFen.General;
using RalneFen.Logging;
using static System.Data.DataTableExtensions;
using View = Autodesk.Revit.DB.View;

namespace RalneFen.RevitLayer
{
/// <summary>
/// A set of helper functions for search related use cases
/// </summary>
public static class SearchHelper
{
   /// <summary>
   /// Starts from the full view table and keeps only the views whose element has non-empty data
   /// from StorageHelper.GetVisibleData. Clone copies the columns but no rows, so the result has
   /// the same ID and View columns.
   /// </summary>
   public static DataTable GetViews()
   {
      using (var viewCollection = GetViews(RevitLayerGlobal.RevObj.Document))
      {
         using (var filteredViews = viewCollection.Clone())
         {
            foreach (DataRow row in viewCollection.Rows)
            {
               // Column 0 holds the element id as text, so it is parsed back to an int to look up
               // the view.
               if (!string.IsNullOrEmpty(
                     StorageHelper.GetVisibleData(RevitHelper.GetElement(new ElementId(int.Parse(row[0].ToString()))))))
                  filteredViews.Rows.Add(row[0], row[1]);
            }

            return filteredViews.Copy();
         }
      }
   }

   /// <summary>
   /// One row per distinct assembly name: the ID column keeps the id of the first instance found
   /// with that name, and the Name column carries a count suffix.
   /// </summary>
   public static DataTable GetAssemblies()
   {
      using (var assemblies = new DataTable("Assemblies"))
      {
         assemblies.Locale = global::System.Globalization.CultureInfo.CurrentCulture;
         assemblies.Columns.Add("ID");
         assemblies.Columns.Add("Name");

         using (FilteredElementCollector collector =
                new FilteredElementCollector(RevitLayerGlobal.RevObj.UIApplication.ActiveUIDocument.Document))
         {
            foreach (AssemblyInstance assemblyInstance in collector.OfClass(typeof(AssemblyInstance)).ToElements())
            {
               // The LIKE pattern matches rows whose Name starts with the instance name followed
               // by " (", the form every row gets when it is added below.
               var ar = assemblies.Select("Name LIKE '" + EscapeLikeValue(assemblyInstance.Name) + " (*'").ToList();
               if (ar.Count > 0)
               {
                  var displayName = ar.FirstOrDefault()[1].ToString();

                  // Example: after a first "Stair" row reads "Stair (1x)", a second instance
                  // splits it on '(' to get "1x)", strips "x)" to parse 1, and rewrites the row as
                  // "Stair (2x)". The last part after '(' is used so that names containing '('
                  // still yield the count.
                  if (displayName.EndsWith("x)"))
                  {
                     var nameParts = displayName.Split('(');
                     ar.FirstOrDefault()[1] = assemblyInstance.Name + " (" +
                                              (int.Parse(nameParts[nameParts.Length - 1].Replace("x)", "")) + 1) + "x)";
                  }
                  else
                     ar.FirstOrDefault()[1] = assemblyInstance.Name + " (2x)";
               }
               else
               {
                  DataRow row = assemblies.NewRow();
                  row[0] = assemblyInstance.Id.IntegerValue;
                  row[1] = assemblyInstance.Name + " (1x)";
                  assemblies.Rows.Add(row);
               }
            }

            return assemblies.Copy();
         }
      }
   }

   /// <summary>
   /// Returns each category name once, in the order first met, over all non-type elements. Nested
   /// family instances (those with a SuperComponent) and elements without a category contribute no
   /// names, but totalInstances counts every non-type element, including those.
   /// </summary>
   public static Collection<string> FillCategories(out long totalInstances)
   {
      totalInstances = 0;
      Document document = RevitLayerGlobal.RevObj.UIApplication.ActiveUIDocument.Document;
      var items = new Collection<string>();

      using (var collector = new FilteredElementCollector(document))
      {
         ICollection<Element> doors = collector.WhereElementIsNotElementType().ToElements();

         foreach (Element instance in doors.Where(item => item.Category != null))
         {
            if (instance is FamilyInstance && (instance as FamilyInstance).SuperComponent != null) continue;
            string categoryName = instance.Category.Name;

            if (items.Where(f => f == categoryName).FirstOrDefault() == null)
               items.Add(instance.Category.Name);
         }

         totalInstances = doors.Count;
      }

      // Flags in the shared Global state that this action has finished.
      Global.ActionCompleted = true;

      return items;
   }

   /// <summary>
   /// Lists non-template views other than legends as ID/View rows, sorted by view name in ascending
   /// order.
   /// </summary>
   public static DataTable GetViews(Document document)
   {
      using (var filteredViews = new DataTable("Views"))
      {
         filteredViews.Locale = global::System.Globalization.CultureInfo.CurrentCulture;
         filteredViews.Columns.Add("ID");
         filteredViews.Columns.Add("View");

         using (FilteredElementCollector collector = new FilteredElementCollector(document))
         {
            foreach (var view in collector.OfClass(typeof(View)).ToElements())
            {
               if (((View)view).IsTemplate) continue;
               if (((View)view).ViewType == ViewType.Legend) continue;
               // A view is skipped when its name occurs anywhere inside this fixed string; this is
               // a substring test, not only a match against the two names.
               if ("Project View;System Browser".Contains(view.Name)) continue;
               DataRow row = filteredViews.NewRow();
               row[0] = view.Id.IntegerValue;
               row[1] = view.Name;
               filteredViews.Rows.Add(row);
            }

            // CopyToDataTable builds a new table from the sorted rows, which is what lets the
            // result outlive the disposed filteredViews.
            return filteredViews.Select("", "View ASC").CopyToDataTable();
         }
      }
   }

   /// <summary>
   /// Same name-collapsing scheme as GetAssemblies, applied to model groups: one row per group name
   /// with the first id found and a count suffix.
   /// </summary>
   public static DataTable GetGroups()
   {
      using (var groups = new DataTable("Groups"))
      {
         groups.Locale = global::System.Globalization.CultureInfo.CurrentCulture;
         groups.Columns.Add("ID");
         groups.Columns.Add("Name");

         using (FilteredElementCollector collector =
                new FilteredElementCollector(RevitLayerGlobal.RevObj.UIApplication.ActiveUIDocument.Document))
         {
            foreach (Group group in collector.OfClass(typeof(Group)).ToElements())
            {
               var ar = groups.Select("Name LIKE '" + EscapeLikeValue(group.Name) + " (*'").ToList();
               if (ar.Count > 0)
               {
                  var displayName = ar.FirstOrDefault()[1].ToString();

                  if (displayName.EndsWith("x)"))
                  {
                     var nameParts = displayName.Split('(');
                     ar.FirstOrDefault()[1] = group.Name + " (" + (int.Parse(nameParts[nameParts.Length - 1].Replace("x)", "")) +
                                              1) + "x)";
                  }
                  else
                     ar.FirstOrDefault()[1] = group.Name + " (2x)";
               }
               else
               {
                  DataRow row = groups.NewRow();
                  row[0] = group.Id.IntegerValue;
                  row[1] = group.Name + " (1x)";
                  groups.Rows.Add(row);
               }
            }

            return groups.Copy();
         }
      }
   }

   /// <summary>
   /// With type "Type" the id is read as a family type id: the first FamilyInstance of that type is
   /// selected and shown, and the selection is left unchanged when none exists. Any other type
   /// selects and shows the element itself. Returns false only when the id does not resolve to an
   /// element.
   /// </summary>
   public static bool SelectElement(int elementID, string type)
   {
      var uiDocument = RevitLayerGlobal.RevObj.UIApplication.ActiveUIDocument;
      ElementId elementId = new ElementId(elementID);
      var element = RevitHelper.GetElement(elementId);
      if (element == null) return false;

      if (type == "Type")
      {
         using (var collector = new FilteredElementCollector(uiDocument.Document))
         {
            collector.OfClass(typeof(FamilyInstance));
            foreach (FamilyInstance familyInstance in collector)
            {
               if (familyInstance.GetTypeId() == elementId)
               {
                  uiDocument.Selection.SetElementIds(new List<ElementId>() { familyInstance.Id });
                  uiDocument.ShowElements(familyInstance);
                  break;
               }
            }
         }
      }
      else
      {
         uiDocument.Selection.SetElementIds(new List<ElementId>() { element.Id });
         uiDocument.ShowElements(element);
      }

      return true;
   }

   public static bool SelectElements(string elementIDs)
   {
      try
      {
         var uiDocument = RevitLayerGlobal.RevObj.UIApplication.ActiveUIDocument;
         // The selection is cleared first, so when an id fails to resolve and the method returns
         // false, the user is left with an empty selection.
         uiDocument.Selection.SetElementIds(new List<ElementId>());
         // Ids are semicolon separated and empty entries are dropped; e.g. "12;;34;" gives "12"
         // and "34".
         string[] ids = elementIDs.Replace(";;", ";").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
         List<ElementId> collection = new List<ElementId>();

         foreach (string ID in ids)
         {
            var element = RevitHelper.GetElement(
               new ElementId(int.Parse(ID, global::System.Globalization.CultureInfo.CurrentCulture)));
            if (element == null) return false;
            collection.Add(element.Id);
         }

         uiDocument.Selection.SetElementIds(collection);
         uiDocument.ShowElements(uiDocument.Selection.GetElementIds());
      }
      catch (Exception exception)
      {
         // Parse or API errors are only logged; the method still returns true in that case.
         Logging.Logging.ForApp("RalneFen").LogException(exception);
      }

      return true;
   }

   /// <summary>
   /// Lists saved selection filters (SelectionFilterElement) as ID/Name rows, one per element,
   /// without the count collapsing used for groups.
   /// </summary>
   public static DataTable GetSelections()
   {
      using (var groups = new DataTable("Selections"))
      {
         groups.Locale = global::System.Globalization.CultureInfo.CurrentCulture;
         groups.Columns.Add("ID");
         groups.Columns.Add("Name");

         using (FilteredElementCollector collector =
                new FilteredElementCollector(RevitLayerGlobal.RevObj.Document))
         {
            foreach (SelectionFilterElement selectionFilter in collector.OfClass(typeof(SelectionFilterElement))
                        .ToElements())
            {
               DataRow row = groups.NewRow();
               row[0] = selectionFilter.Id.IntegerValue;
               row[1] = selectionFilter.Name;
               groups.Rows.Add(row);
            }

            return groups.Copy();
         }
      }
   }

   /// <summary>
   /// Escapes a name for a DataTable LIKE expression: wildcard and bracket characters are wrapped
   /// in brackets, and a single quote is doubled so it cannot end the quoted literal. For example,
   /// "A[1]'s" becomes "A[[]1[]]''s", and null gives an empty string.
   /// </summary>
   private static string EscapeLikeValue(string value)
   {
      if (value == null) return string.Empty;
      var builder = new StringBuilder();
      foreach (char character in value)
      {
         if (character == '*' || character == '%' || character == '[' || character == ']')
            builder.Append('[').Append(character).Append(']');
         else if (character == '\'')
            builder.Append("''");
         else
            builder.Append(character);
      }

      return builder.ToString();
   }
}
}
