using System.Collections.Generic;
using System.Linq;

namespace RalneFen.Definitions
{
    public class SearchFavorite
    {
        #region Properties

        public string FavoriteGuid { get; set; }
        public string Name { get; set; }
        public string GroupName { get; set; }
        public int OrderNumber { get; set; }

        #endregion
    }

    /// <summary>
    /// The favourites list, with a count of how many entries each group has.
    /// </summary>
    public class SearchFavorites
    {
        #region Constructor

        public SearchFavorites()
        {
            Favorites = new List<SearchFavorite>();
            GroupDictionary = new Dictionary<string, int>();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Contains the group name (in the dictionary key) followed by the number of times in Favorites list
        /// </summary>
        public Dictionary<string, int> GroupDictionary { get; set; }

        public IList<SearchFavorite> Favorites { get; set; }
        #endregion


        #region Public functions

        /// <summary>
        /// A copy with its own Favorites list, favorites and GroupDictionary, so the favourites
        /// dialog can put the snapshot back on Cancel.
        /// </summary>
        public SearchFavorites CloneValues()
        {
            var clone = MemberwiseClone() as SearchFavorites;
            clone.Favorites = Favorites?.Select(item => new SearchFavorite { FavoriteGuid = item.FavoriteGuid, Name = item.Name, GroupName = item.GroupName, OrderNumber = item.OrderNumber }).ToList();
            clone.GroupDictionary = GroupDictionary == null ? null : new Dictionary<string, int>(GroupDictionary);
            return clone;
        }
        #endregion
    }
}
