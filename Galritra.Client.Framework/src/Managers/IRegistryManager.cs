/*
 * Contract for reading, listing, saving and deleting registry values addressed by base path, sub
 * key and value name. Values live under the current user hive, or under the local machine hive
 * when useMachine is set.
 */
using Galritra.Client.Framework.Models;
using System.Collections.Generic;

namespace Galritra.Client.Framework.Managers
{
    public interface IRegistryManager
    {
        void DeleteItem(string basePath, string subKey, string name, bool useMachine = false);
        RegistryItem GetItem(string basePath, string subKey, string name, bool useMachine = false);
        IEnumerable<RegistryItem> GetItems(string basePath, string subKey = null, bool useMachine = false);
        void SaveItem(RegistryItem registryItem, bool overwrite = false, bool useMachine = false);
        void SaveItems(IEnumerable<RegistryItem> registryItems, bool overwrite = false, bool useMachine = false);
    }
}
