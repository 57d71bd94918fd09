namespace RalneFen.CloudServices
{
    /// <summary>
    /// The file and connection helpers this part uses, by one name for files that import both
    /// RalneFen.General and RalneFen.IO.
    /// </summary>
    internal static class IOHelper
    {
        public static bool HasConnection()
        {
            return RalneFen.General.IOHelper.HasConnection();
        }

        public static void CheckOrCreatePath(string fullPath)
        {
            RalneFen.IO.IOHelper.CheckOrCreatePath(fullPath);
        }
    }
}
