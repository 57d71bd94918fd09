namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// User-defined parts: lookup, search, save, update and delete.
    /// </summary>
    public interface IUserPartController
    {
        bool DeleteUserPart(UserPart userPart);
        void FlushCache();

        /// <summary>
        /// A user part is identified by id, article number and classification id together.
        /// </summary>
        UserPart getUserPart(int id, string articlenumber, int classificationID);
        UserPartCollection getUserPartCollection();
        UserPartCollection getUserPartCollection(Classification classification);
        UserPartCollection getUserPartCollection(ClassificationCollection classificationCollection);

        /// <summary>
        /// Haal de User onderdelen op gefilterd op omschrijving en classificatielijst
        /// </summary>
        /// <param name="searchText">Tekst waarop gefilterd moet worden</param>
        /// <returns>Collectie met de gevonden user onderdelen.</returns>
        UserPartCollection getUserPartCollection(string searchText);

        bool SaveUserPart(UserPart userPart);
        bool UpdateUserPart(UserPart userPart);
    }
}
