/*
 * Reads this product's configuration from the Windows registry and turns paths from it into usable
 * folder paths. GetSettings merges the values of four Config subkeys into one dictionary. It reads
 * them from the current user's hive when that hive has the Messages subkey; otherwise it reads
 * them from the local machine hive and then WriteConfigToRegistry copies named values into the
 * user hive. ReadConfigPath takes the ConfigPath setting, or a per-user default, and expands the
 * tokens in it. The registry is read again on every GetSettings call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Galritra.Revit
{
  public class InfoRepository
  {
    public static string ReadConfigPath(string appName)
    {
      // An empty stored ConfigPath counts as present, so the default is not used and
      // GetExpandedPath returns null.
      if (!GetSettings().TryGetValue("ConfigPath", out var configPath))
        configPath = System.IO.Path.Combine(GetUserFolder(appName),@"Config\");

      return GetExpandedPath(configPath);
    }

    public static Dictionary<string, string> GetSettings()
    {
      Dictionary<string, string> settings = new Dictionary<string, string>();

      // Retrieve every single needed setting from its subkeys
      if (Registry.CurrentUser.OpenSubKey("Software\\Galritra Group\\RalneFen\\Config\\Messages") == null)
      {
        // Only the Messages subkey decides which hive is read. The view matches the operating
        // system's bitness, so a 32-bit process on 64-bit Windows still reads the 64-bit entries;
        // subkeys that are missing are skipped.
        FillSettingsForKey(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey("Software\\Galritra Group\\RalneFen\\Config\\Messages"), settings);
        FillSettingsForKey(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey("Software\\Galritra Group\\RalneFen\\Config\\Paths"), settings);
        FillSettingsForKey(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey("Software\\Galritra Group\\RalneFen\\Config\\User"), settings);
        FillSettingsForKey(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey("Software\\Galritra Group\\RalneFen\\Config\\Web"), settings);

        // Copy the settings from HKLM to HKCU
        WriteConfigToRegistry(settings);
      }
      else
      {
        FillSettingsForKey(Registry.CurrentUser.OpenSubKey("Software\\Galritra Group\\RalneFen\\Config\\Messages"), settings);
        FillSettingsForKey(Registry.CurrentUser.OpenSubKey("Software\\Galritra Group\\RalneFen\\Config\\Paths"), settings);
        FillSettingsForKey(Registry.CurrentUser.OpenSubKey("Software\\Galritra Group\\RalneFen\\Config\\User"), settings);
        FillSettingsForKey(Registry.CurrentUser.OpenSubKey("Software\\Galritra Group\\RalneFen\\Config\\Web"), settings);
      }

      //Finally return the settings
      return settings;
    }

    public static string GetUserFolder(string appName)
    {
      string tempFolder = string.Empty;
      // The result is LocalApplicationData\Galritra Group\appName; CreateDirectory also creates
      // any missing parent folders.
      tempFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Galritra Group", appName);

      if (!Directory.Exists(tempFolder))
        Directory.CreateDirectory(tempFolder);
      return tempFolder;
    }

    public static string GetExpandedPath(string pathName)
    {
      // Default return value
      string str = null;
      // Null or empty input gives null, not an empty string.
      if (string.IsNullOrEmpty(pathName))
        return str;

      if (pathName.Contains("%"))
      {
        // Known tokens are replaced in any letter case with the matching folder or variable first,
        // and then ExpandEnvironmentVariables handles any other %NAME%. For example, "%AppData%\X"
        // becomes the roaming application data folder followed by \X.
        str = Regex.Replace(pathName, "%[Aa][Pp][Pp][Dd][Aa][Tt][Aa]%", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
        str = Regex.Replace(str, "%[Cc][Oo][Mm][Mm][Oo][Nn][Aa][Pp][Pp][Dd][Aa][Tt][Aa]%", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
        str = Regex.Replace(str, "%[Ll][Oo][Cc][Aa][Ll][Aa][Pp][Pp][Dd][Aa][Tt][Aa]%", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
        str = Regex.Replace(str, "%[Aa][Ll][Ll][Uu][Ss][Ee][Rr][Ss][Pp][Rr][Oo][Ff][Ii][Ll][Ee]%", Environment.GetEnvironmentVariable("ALLUSERSPROFILE"));
        str = Regex.Replace(str, "%[Uu][Ss][Ee][Rr][Pp][Rr][Oo][Ff][Ii][Ll][Ee]%", Environment.GetEnvironmentVariable("USERPROFILE"));
        str = Regex.Replace(str, "%[Tt][Ee][Mm][Pp]%", Environment.GetEnvironmentVariable("TEMP"));
        str = Environment.ExpandEnvironmentVariables(str);
      }
      else
      {
        str = (string)pathName.Clone();
      }

      return str;
    }
    /// <summary>
    /// A null key means the subkey does not exist and adds nothing, and a null value is stored as
    /// "". If a value name is already in settings from an earlier subkey, Dictionary.Add throws
    /// ArgumentException.
    /// </summary>
    private static void FillSettingsForKey(RegistryKey regKey, Dictionary<string, string> settings)
    {
      if (regKey != null)
      {
        foreach (var settingName in regKey.GetValueNames())
          settings.Add(settingName, regKey.GetValue(settingName)?.ToString() ?? "");
      }
    }
    /// <summary>
    /// Only the fourteen listed names are copied, and each is written only if settings has it.
    /// CreateSubKey opens the subkey or creates it, and every value is written as a registry
    /// string.
    /// </summary>
    public static void WriteConfigToRegistry(Dictionary<string, string> settings)
    {
      using (RegistryKey regKey = Registry.CurrentUser)
      {
        //  Messeges:
        RegistryKey subKey_Messages = regKey.CreateSubKey(@"Software\Galritra Group\RalneFen\Config\Messages");
        WriteValue(subKey_Messages, "MessageLevel", settings);
        WriteValue(subKey_Messages, "LoggingSettings", settings);
        WriteValue(subKey_Messages, "Language", settings);

        //  Paths:
        RegistryKey subKey_Paths = regKey.CreateSubKey(@"Software\Galritra Group\RalneFen\Config\Paths");
        WriteValue(subKey_Paths, "ConfigPath", settings);
        WriteValue(subKey_Paths, "ContentPath", settings);
        WriteValue(subKey_Paths, "TempPath", settings);

        //  User:
        RegistryKey subkey_RalneFenSection = regKey.CreateSubKey(@"Software\Galritra Group\RalneFen\Config\User");
        WriteValue(subkey_RalneFenSection, "LastDB", settings);
        WriteValue(subkey_RalneFenSection, "Visibility", settings);
        WriteValue(subkey_RalneFenSection, "PDTBuildingStory", settings);

        //  Web Sevrices:
        RegistryKey subkey_Web = regKey.CreateSubKey(@"Software\Galritra Group\RalneFen\Config\Web");
        WriteValue(subkey_Web, "WebURL", settings);
        WriteValue(subkey_Web, "AppURL", settings);
        WriteValue(subkey_Web, "SecurityMode", settings);
        WriteValue(subkey_Web, "ProxyCredentialType", settings);
        WriteValue(subkey_Web, "ClientCredentialType", settings);

        regKey.Flush();
      }
    }

    /// <summary>
    /// A name that is absent from settings leaves any existing value in that subkey unchanged.
    /// </summary>
    private static void WriteValue(RegistryKey keyToWrite, string valueName, Dictionary<string, string> settings)
    {
      string valueOut = string.Empty;
      if (settings.TryGetValue(valueName, out valueOut))
        keyToWrite.SetValue(valueName, valueOut, RegistryValueKind.String);
    }
  }
}
