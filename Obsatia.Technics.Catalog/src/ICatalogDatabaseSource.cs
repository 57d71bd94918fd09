namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Raw filtered part queries against the central catalogue database.
    /// </summary>
    public interface ICatalogDatabaseSource
    {
        /// <summary>
        /// Haal de filter eigenschappen van het onderdeel uit de centrale catalogusdatabase
        /// </summary>
        /// <param name="port">Aansluiting nummer (met 1 beginnen!)</param>
        /// <param name="diameter">Diameter waarop het onderdeel gefilterd moet worden</param>
        /// <param name="width">Breedte waarop het onderdeel gefilterd moet worden</param>
        /// <param name="height">Hoogte waarop het onderdeel gefilter moet worden</param>
        /// <param name="connectionMethod">De gewenste aansluitmethode van het onderdeel</param>
        /// <param name="shape">De gewenste vorm voor het filteren</param>
        /// <param name="nodeImplementations">De gewenste uitvoering voor het filteren</param>
        /// <param name="angle">De gewenste hoek waarop het onderdeel gefilterd wordt</param>
        /// <param name="type">Het gewenste onderdeeltype</param>
        /// <param name="generic">Filter of het generiek of object specifiek moet worden</param>
        /// <param name="manufacturer">Het gewenste fabrikantsfilter</param>
        /// <param name="subtype">Het gewenste subtype</param>
        /// <returns>PartCollection met de resultaten van de filtering</returns>
        PartCollection GetParts(int port, double diameter, double width, double height, ConnectionMethod connectionMethod, Shape shape, NodeImplementationCollection nodeImplementations, double angle, PartType type, bool generic, Manufacturer manufacturer, SubType subtype, PressureIncrement pressure);

        /// <summary>
        /// Haal de parts op uit de centrale catalogusdatabase gefilterd op PartID's
        /// </summary>
        /// <param name="id">Collectie met te filteren PartID's</param>
        /// <returns>PartCollection met de resultaten van de filtering</returns>
        PartCollection GetPartsById(int[] id);

        /// <summary>
        /// Haal de parts op uit de centrale catalogusdatabase gefilterd op fabrikantsartikelen
        /// </summary>
        /// <param name="article">Collectie met te filteren fabrikantsartikelen</param>
        /// <returns>PartCollection met de resultaten van de filtering</returns>
        PartCollection GetPartsByArticle(ManufacturerCollection article);

        /// <summary>
        /// Haal de parts op uit de centrale catalogusdatabase welke onderdelen bevatten met de gevraagde ComponentPart
        /// (tbv. filter vraag 8/9)
        /// </summary>
        /// <param name="componentPart"></param>
        /// <returns>PartCollection met de resultaten van de filtering</returns>
        PartCollection GetPartsByComponentPart(ComponentPart componentPart);

    }
}
