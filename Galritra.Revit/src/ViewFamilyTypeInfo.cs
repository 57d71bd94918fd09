using System.Collections.Generic;

namespace Galritra.Revit
{
  /// <summary>
  /// Describes one view family type by its integer id, its name, its list of disciplines and the
  /// Revit ViewFamilyType object, starting from id 0, an empty name and an empty list.
  /// </summary>
  public class ViewFamilyTypeInfo
  {
    public int ViewFamilyTypeId { get; set; }
    public string ViewFamilyTypeName { get; set; }
    public List<DisciplineInfo> DisciplineInfo { get; set; }
    public Autodesk.Revit.DB.ViewFamilyType ViewFamilyType { get; set; }

    public ViewFamilyTypeInfo()
    {
      ViewFamilyTypeId = 0;
      ViewFamilyTypeName = string.Empty;
      DisciplineInfo = new List<DisciplineInfo>();
    }
  }
}
