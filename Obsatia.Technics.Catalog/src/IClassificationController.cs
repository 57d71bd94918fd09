namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Reads and saves classifications in the central catalogue database.
    /// </summary>
    public interface IClassificationController
    {
        /// <summary>
        /// Drops whatever the implementation holds in memory, so that later reads go back to the
        /// database.
        /// </summary>
        void Flush();

        /// <summary>
        /// Haal classificatie op uit de centrale catalogusdatabase.
        /// </summary>
        Classification getClassification(int id, string code);

        /// <summary>
        /// Haal een collectie met classificaties op uit de centrale catalogusdatabase.
        /// </summary>
        ClassificationCollection getClassificationCollection();

        /// <summary>
        /// Haal een collectie met in gebruik zijnde classificaties op uit de centrale catalogusdatabase.
        /// </summary>
        ClassificationCollection getClassificationsInUse();

        
        /// <summary>
        /// The returned bool reports whether the save or update succeeded.
        /// </summary>
        bool SaveOrUpdateClassification(Classification classification);

    }
}
