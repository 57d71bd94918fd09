/*
 * Implements registry access with Microsoft.Win32, addressing each key as basePath\subKey under
 * HKEY_CURRENT_USER, or under HKEY_LOCAL_MACHINE when useMachine is set. Every public method runs
 * inside a timed monitored block from the logging manager. GetItems without a sub key recurses
 * into the base path's sub keys, and for each value name it calls GetItem, so every key is opened
 * again for each value. SaveItems loops over SaveItem in the same way. Exceptions are logged and
 * rethrown, except for SaveItem's invalid-item case, which logs the problem and returns.
 */
using Galritra.Client.Framework.Models;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galritra.Client.Framework.Managers
{
    internal class RegistryManager : IRegistryManager
    {
        /// <summary>
        /// Injected logger; every method opens its monitored block from this logger's execution
        /// context and reports exceptions through it.
        /// </summary>
        private ILoggingManager _loggingManager;

        public RegistryManager(ILoggingManager loggingManager)
        {
            _loggingManager = loggingManager;
        }

        /// <summary>
        /// Removes one value and leaves the key itself in place. A missing key makes OpenSubKey
        /// return null, which the null-conditional call skips. Passing false to DeleteValue makes a
        /// missing value a no-op, so deleting something that does not exist succeeds silently.
        /// </summary>
        public void DeleteItem(string basePath, string subKey, string name, bool useMachine = false)
        {
            using (var execBlock = _loggingManager.GetExecutionContext()
                                                  .MonitorMethod<RegistryManager>("DeleteItem")
                                                  .WithParameter("basePath", basePath)
                                                  .WithParameter("subKey", subKey)
                                                  .WithParameter("name", name)
                                                  .WithTiming())
            {
                try
                {
                    var regKey = useMachine ? Registry.LocalMachine : Registry.CurrentUser;
                    // Opened writable because DeleteValue on a read-only key throws
                    // UnauthorizedAccessException.
                    using (var registryKeySubKey = regKey.OpenSubKey($"{basePath}\\{subKey}", true))
                    {
                        registryKeySubKey?.DeleteValue(name, false);
                    }
                }
                catch (Exception ex)
                {
                    _loggingManager.AddinException(execBlock, ex?.Message ?? "ERROR", ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Reads one value as a string, opening the key read-only. There is no null check on the
        /// opened key, so a missing base path or sub key throws inside the try, where it is logged
        /// and rethrown. A missing value is not treated as an error.
        /// </summary>
        public RegistryItem GetItem(string basePath, string subKey, string name, bool useMachine = false)
        {
            using (var execBlock = _loggingManager.GetExecutionContext()
                                                  .MonitorMethod<RegistryManager>("GetItem")
                                                  .WithParameter("basePath", basePath)
                                                  .WithParameter("subKey", subKey)
                                                  .WithParameter("name", name)
                                                  .WithTiming())
            {
                var registryItem = new RegistryItem();

                try
                {
                    var regKey = useMachine ? Registry.LocalMachine : Registry.CurrentUser;
                    var value = regKey.OpenSubKey($"{basePath}\\{subKey}").GetValue(name);

                    registryItem.BasePath = basePath;
                    registryItem.SubKey = subKey;
                    registryItem.Name = name;
                    // A missing value reads as null and becomes an empty string, so it cannot be
                    // told apart from a stored empty string. Values of other types go through
                    // ToString; for example, a DWORD of 5 becomes "5".
                    registryItem.Value = (value ?? string.Empty).ToString();
                }
                catch (Exception ex)
                {
                    _loggingManager.AddinException(execBlock, ex?.Message ?? "ERROR", ex);
                    throw ex;
                }

                return registryItem;
            }
        }

        /// <summary>
        /// Lists values in one of two modes. With a sub key, it returns one item per value name
        /// under basePath\subKey. Without one, it recurses once per immediate sub key. Because each
        /// recursive call takes the sub key branch, values set directly on basePath and keys nested
        /// deeper are not listed. Example: a base path with sub key B (values x and y) and sub key
        /// C (value z) yields three items.
        /// </summary>
        public IEnumerable<RegistryItem> GetItems(string basePath, string subKey = null, bool useMachine = false)
        {
            using (var execBlock = _loggingManager.GetExecutionContext()
                                                  .MonitorMethod<RegistryManager>("GetItems")
                                                  .WithParameter("basePath", basePath)
                                                  .WithParameter("subKey", subKey)
                                                  .WithTiming())
            {
                var registryItems = new List<RegistryItem>();

                try
                {
                    if (string.IsNullOrEmpty(subKey))
                    {
                        // No sub key specified, we need to get all sub keys of base path and all registry items in the base path
                        // So we get the base path first and get its sub keys
                        var regKey = useMachine ? Registry.LocalMachine : Registry.CurrentUser;
                        var registryKey = regKey.OpenSubKey(basePath);
                        if (registryKey == null)
                        {
                            // A missing base path yields an empty list rather than an error.
                            return registryItems;
                        }

                        // Get sub key names and iterate
                        foreach (var subkeyName in registryKey.GetSubKeyNames())
                        {
                            // Make recursive call to get the registry items values
                            registryItems.AddRange(GetItems(basePath, subkeyName, useMachine));
                        }
                    }
                    else
                    {
                        // Sub key has value, so we access the base path and sub key specified
                        var regKey = useMachine ? Registry.LocalMachine : Registry.CurrentUser;
                        var registryKeySubKey = regKey.OpenSubKey($"{basePath}\\{subKey}");
                        if (registryKeySubKey == null)
                        {
                            // A missing basePath\subKey likewise yields an empty list.
                            return registryItems;
                        }

                        // Get value names and iterate
                        foreach (var valueName in registryKeySubKey.GetValueNames())
                        {
                            // Get the registry item value
                            registryItems.Add(GetItem(basePath, subKey, valueName, useMachine));
                        }
                    }
                }
                catch (Exception ex)
                {
                    _loggingManager.AddinException(execBlock, ex?.Message ?? "ERROR", ex);
                    throw ex;
                }

                return registryItems;
            }
        }

        /// <summary>
        /// Writes one value, creating basePath\subKey if needed. An item that is null, or that has
        /// an empty BasePath, SubKey or Name, is logged as an ArgumentNullException and skipped
        /// without throwing. An empty Value is still written.
        /// </summary>
        public void SaveItem(RegistryItem registryItem, bool overwrite = false, bool useMachine = false)
        {
            using (var execBlock = _loggingManager.GetExecutionContext()
                                                  .MonitorMethod<RegistryManager>("SaveItem")
                                                  .WithParameter("registryItem", registryItem)
                                                  .WithParameter("overwrite", overwrite)
                                                  .WithTiming())
            {
                try
                {
                    if (registryItem == null || string.IsNullOrEmpty(registryItem.BasePath) ||
                        string.IsNullOrEmpty(registryItem.SubKey) || string.IsNullOrEmpty(registryItem.Name))
                    {
                        _loggingManager.AddinException(execBlock, "No item to save!", new ArgumentNullException());
                        return;
                    }

                    // Create key
                    var regKey = useMachine ? Registry.LocalMachine : Registry.CurrentUser;
                    // CreateSubKey opens the key if it exists, or creates it along with any
                    // missing parents, and returns it writable.
                    var registryKeySubKey = regKey.CreateSubKey($"{registryItem.BasePath}\\{registryItem.SubKey}");

                    // Check if we save, we can save if item name does not exist already or we want to overwrite
                    var saveItem = (registryKeySubKey.GetValueNames().Contains(registryItem.Name) && overwrite) ||
                                    !registryKeySubKey.GetValueNames().Contains(registryItem.Name);
                    // saveItem reduces to "value absent, or overwrite set". An existing value is
                    // left alone when overwrite is false and replaced when it is true; an absent
                    // value is always written.
                    if (saveItem)
                    {
                        // A string value is stored with an inferred String kind and replaces any
                        // earlier value, whatever that value's kind.
                        registryKeySubKey.SetValue(registryItem.Name, registryItem.Value);
                    }

                    // Flush changes
                    registryKeySubKey.Flush();
                }
                catch (Exception ex)
                {
                    _loggingManager.AddinException(execBlock, ex?.Message ?? "ERROR", ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Saves items in order, each through SaveItem with its own nested block. Invalid items are
        /// skipped, but an exception from any item stops the loop and leaves the earlier items
        /// written. A null collection throws when enumerated, outside any try, so that failure is
        /// not logged here.
        /// </summary>
        public void SaveItems(IEnumerable<RegistryItem> registryItems, bool overwrite = false, bool useMachine = false)
        {
            using (var execBlock = _loggingManager.GetExecutionContext()
                                                  .MonitorMethod<RegistryManager>("SaveItems")
                                                  .WithParameter("registryItems", registryItems)
                                                  .WithParameter("overwrite", overwrite)
                                                  .WithTiming())
            {
                // Save all registry items
                foreach (var registyItem in registryItems)
                {
                    SaveItem(registyItem, overwrite, useMachine);
                }
            }
        }
    }
}
