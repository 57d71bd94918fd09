using Autodesk.Revit.UI;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.MEPHelper;
using RalneFen.RevitLayer;

namespace RalneFen.Content
{
    /// <summary>
    /// Checks a family container before it is placed or loaded: it must name its family and type. With
    /// AllwaysSaveToDisk (registry Settings\AllwaysSaveFC) each checked container is also written to the
    /// local container store.
    /// </summary>
    public static class FamilyContainerChecker
    {
        public static bool AllwaysSaveToDisk { get; set; }

        public static Result CheckFamilyContainer(FamilyContainer familyContainer, string style, string subTypeCode, bool silent = false)
        {
            if (familyContainer == null || string.IsNullOrEmpty(familyContainer.FamilyName) || string.IsNullOrEmpty(familyContainer.TypeName))
            {
                string message = string.Format("The family container for {0} ({1}) names no family or type.", style, subTypeCode);
                RalneFen.Logging.Logging.ForApp("RalneFen").LogText("FamilyContainerChecker", message);
                if (!silent)
                {
                    ErrorHandling.ShowDefaultError(message);
                }
                return Result.Failed;
            }

            if (AllwaysSaveToDisk)
            {
                new ContainerStorageHelper(ContentGlobal.GetContentFolder(null), false, Global.Language, Global.StandardName).AddToStore(familyContainer);
            }
            return Result.Succeeded;
        }
    }
}
