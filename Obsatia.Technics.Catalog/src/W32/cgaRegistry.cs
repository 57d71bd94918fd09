using System;
using System.Collections.Specialized;
using Microsoft.Win32;

namespace Obsatia.Technics.W32
{
    /// <summary>
    /// Settings in the current user's registry, below RootKey. Key names are relative paths
    /// separated by a backslash.
    /// </summary>
    public static class cgaRegistry
    {
        private static string s_rootKey = @"Software\Obsatia\Technics";

        public static string RootKey
        {
            get { return s_rootKey; }
            set { s_rootKey = value; }
        }

        private static string FullName(string keyName)
        {
            return string.IsNullOrEmpty(keyName) ? s_rootKey : s_rootKey + "\\" + keyName;
        }

        /// <summary>
        /// The value as text, or defaultValue when the key or value does not exist.
        /// </summary>
        public static string GetRegValue(string keyName, string valueName, string defaultValue)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(FullName(keyName)))
            {
                if (key == null)
                    return defaultValue;
                object value = key.GetValue(valueName);
                return value == null ? defaultValue : value.ToString();
            }
        }

        /// <summary>
        /// Writes the value as text, creating the key when needed.
        /// </summary>
        public static void SetRegValue(string keyName, string valueName, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FullName(keyName)))
            {
                key.SetValue(valueName, value ?? "");
            }
        }

        /// <summary>
        /// All values of the key by name; empty when the key does not exist.
        /// </summary>
        public static NameValueCollection GetRegEnumKey(string keyName)
        {
            NameValueCollection values = new NameValueCollection();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(FullName(keyName)))
            {
                if (key == null)
                    return values;
                foreach (string name in key.GetValueNames())
                {
                    object value = key.GetValue(name);
                    values.Add(name, value == null ? null : value.ToString());
                }
            }
            return values;
        }

        /// <summary>
        /// Names of the subkeys, or null when the key does not exist.
        /// </summary>
        public static string[] GetSubKeys(string keyName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(FullName(keyName)))
            {
                if (key == null)
                    return null;
                return key.GetSubKeyNames();
            }
        }

        public static void RegDeleteValue(string keyName, string valueName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(FullName(keyName), true))
            {
                if (key != null)
                    key.DeleteValue(valueName, false);
            }
        }

        public static void RegDeleteKey(string keyName)
        {
            Registry.CurrentUser.DeleteSubKeyTree(FullName(keyName), false);
        }
    }
}
