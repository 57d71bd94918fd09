using System;

namespace RalneFen.WinRegistry
{
    /// <summary>
    /// The older registry helper some search code still uses; same store as DalrivikRegistry.
    /// </summary>
    public static class dalrivikRegistry
    {
        public static string GetRegValue(string section, string key, string defaultValue)
        {
            return DalrivikRegistry.GetRegValue(section, key, defaultValue);
        }

        [Obsolete("Use the SettingsManager class to store application settings that are not related to the Add-In architecture for Autodesk Revit.")]
        public static void SetRegValue(string section, string key, object value)
        {
            DalrivikRegistry.SetRegValue(section, key, value == null ? null : value.ToString());
        }
    }
}
