/*
 * Stores search favourites as JSON files in a Favorites folder under the user folder: one file per
 * filter, named by its guid, plus one indented list file. StoreFavorite writes the filter file and
 * returns a new list entry, but adds that entry to no list. SaveFavorites writes the in-memory
 * ContentGlobal.SearchFavorites, DeleteFavorites trims it and UpdateFavoritesMenu checks it.
 * UpdateFavorite instead edits the list as read from disk and writes it back, so the in-memory
 * list does not see that change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.UI;
using Newtonsoft.Json;
using RalneFen.Definitions;

namespace RalneFen.Content
{
    /// <summary>
    /// Keeps the user's search favourites in the user folder: each favourite's search filter in
    /// Favorites\&lt;guid&gt;.json, and the list (names, groups, order: ContentGlobal.SearchFavorites) in
    /// Favorites\SearchFavorites.json.
    /// </summary>
    internal static class FavoritesHelper
    {
        private static string FavoritesFolder => Path.Combine(ContentGlobal.GetUserFolder(), "Favorites");

        private static string FavoritesFile => Path.Combine(FavoritesFolder, "SearchFavorites.json");

        /// <summary>Stores the filter as a favourite; a filter stored before keeps its guid.</summary>
        public static SearchFavorite StoreFavorite(AzureSearchFilter searchFilter, string name, string groupName)
        {
            Directory.CreateDirectory(FavoritesFolder);
            string filterJson = JsonConvert.SerializeObject(searchFilter);

            // Reuses the guid of a stored filter whose file text equals this serialization
            // exactly, skipping the list file. With no match, a new guid names a new file.
            string favoriteGuid = Directory.GetFiles(FavoritesFolder, "*.json")
                .Where(file => !file.Equals(FavoritesFile) && File.ReadAllText(file).Equals(filterJson))
                .Select(Path.GetFileNameWithoutExtension).FirstOrDefault() ?? Guid.NewGuid().ToString();
            File.WriteAllText(Path.Combine(FavoritesFolder, favoriteGuid + ".json"), filterJson);

            // The result is one above the highest order number in the in-memory list: orders 1, 3,
            // 2 give 4, and an empty list gives 0 + 1 = 1. A null list makes the sum null, so ??
            // gives 1.
            int orderNumber = ContentGlobal.SearchFavorites?.Favorites.Select(item => item.OrderNumber).DefaultIfEmpty(0).Max() + 1 ?? 1;
            return new SearchFavorite { FavoriteGuid = favoriteGuid, Name = name, GroupName = groupName, OrderNumber = orderNumber };
        }

        /// <summary>Writes a renamed or regrouped favourite into the saved list.</summary>
        public static void UpdateFavorite(SearchFavorite searchFavorite)
        {
            // The entry is matched by guid in the on-disk list, and an unknown guid changes
            // nothing. Only the name and group are copied; the order number stays.
            SearchFavorites saved = LoadFavorites();
            SearchFavorite stored = saved.Favorites.FirstOrDefault(item => item.FavoriteGuid == searchFavorite.FavoriteGuid);
            if (stored == null)
            {
                return;
            }
            stored.Name = searchFavorite.Name;
            stored.GroupName = searchFavorite.GroupName;
            Write(saved);
        }

        public static void DeleteFavorites(IList<SearchFavorite> searchFavorites)
        {
            foreach (SearchFavorite searchFavorite in searchFavorites)
            {
                File.Delete(Path.Combine(FavoritesFolder, searchFavorite.FavoriteGuid + ".json"));
                // Only the in-memory list loses the entry, so SaveFavorites must follow to rewrite
                // the list file.
                ContentGlobal.SearchFavorites.Favorites.Remove(searchFavorite);
            }
        }

        public static void SaveFavorites()
        {
            Write(ContentGlobal.SearchFavorites ?? new SearchFavorites());
        }

        /// <summary>The saved list (empty when none was saved).</summary>
        public static SearchFavorites LoadFavorites()
        {
            return File.Exists(FavoritesFile) ? JsonConvert.DeserializeObject<SearchFavorites>(File.ReadAllText(FavoritesFile)) : new SearchFavorites();
        }

        /// <summary>The favourites pull-down is usable only when there are favourites.</summary>
        public static void UpdateFavoritesMenu(PulldownButton favoritesMenu)
        {
            if (favoritesMenu == null)
            {
                return;
            }
            favoritesMenu.Enabled = ContentGlobal.SearchFavorites != null && ContentGlobal.SearchFavorites.Favorites.Count > 0;
        }

        private static void Write(SearchFavorites searchFavorites)
        {
            // Creating the folder here lets SaveFavorites run before any favourite was stored.
            Directory.CreateDirectory(FavoritesFolder);
            File.WriteAllText(FavoritesFile, JsonConvert.SerializeObject(searchFavorites, Formatting.Indented));
        }
    }
}
