using RalneFen.RevitLayer;

namespace RalneFen.Content
{
    /// <summary>
    /// Types a Revit keyboard shortcut into the running Revit session (e.g. "CS" create similar, "DE" delete),
    /// as the user would.
    /// </summary>
    internal static class Press
    {
        public static void Keys(string keys)
        {
            UIPress.Keys(RevitLayerGlobal.RevObj.UIApplication, keys);
        }
    }
}
