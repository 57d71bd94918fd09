/*
 * Plain data holders: a discipline and subdiscipline pair, a group with a selection family and
 * lists of parameter and child element names, and a layout name with view and sheet names keyed by
 * integer id.
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace Galritra.Revit
{
  public class DisciplineInfo
  {
    public string Discipline { get; set; }
    public string Subdiscipline { get; set; }
  }

  public class PS_Group
  {
    public string SelectionFamily { get; set; }
    public List<string> ParameterNames { get; set; }
    public List<string> ChildElements { get; set; }

    /// <summary>
    /// The lists start empty rather than null, so callers can add to them at once.
    /// </summary>
    public PS_Group()
    {
      SelectionFamily = null;
      ParameterNames = new List<string>();
      ChildElements = new List<string>();
    }
  }

  public class ViewData
  {
    public string LayoutName { get; set; }
    public Dictionary<int, string> ViewIDs { get; set; }
    public Dictionary<int, string> SheetIDs { get; set; }

    public ViewData()
    {
      LayoutName = null;
      ViewIDs = new Dictionary<int, string>();
      SheetIDs = new Dictionary<int, string>();
    }
  }
}
