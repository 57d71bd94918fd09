using System.Collections.Generic;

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
        /// A shallow copy: the clone shares the same Favorites list and GroupDictionary with the
        /// original. Edits through either one are seen by both.
        /// </summary>
        public SearchFavorites CloneValues()
        {
            return MemberwiseClone() as SearchFavorites;
        }
        #endregion
    }
}
