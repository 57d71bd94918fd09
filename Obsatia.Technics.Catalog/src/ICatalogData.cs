namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Part lookups and writes against the central catalogue, plus reading the blocks, connectors
    /// and display data that belong to a part.
    /// </summary>
    public interface ICatalogData
    {
        PartCollection GetParts(double diameter, double width, double height, ConnectionMethod connectionMethod, NodeImplementationCollection nodeImplementations, double angle, PartType type);
        PartCollection GetParts(int[] id);
        PartCollection GetParts(ManufacturerArticle[] article);

        /// <summary>
        /// Schrijft de onderdelendatabase naar de centrale catalogusdatabase.
        /// </summary>
        /// <param name="part">Onderdeel dat naar de database geschreven moet worden.</param>
        /// <param name="remove">Moet het onderdeel verwijderd worden uit de centrale database</param>
        int SetPart(Part part, bool remove);
        BlockCollection GetBlocks(Part part);
        ConnectorCollection GetConnectors(Part part);
        PortDescriptionCollection GetPortDescriptions(Part part);
        DisplayParameterCollection GetDisplayParameters(Part part);
        DisplayParameterCollection GetDisplayParameters(Connector connector);
        NodeImplementationCollection GetNodeImplementations(Preferences.PipeSystem pipeSystem, Preferences.PartFamily partFamily);
        DisplayImageCollection GetDisplayImage(string displayCode);
        /// <summary>
        /// Gives the source its PartController before any of the other members are used.
        /// </summary>
        void Initialize(PartController controller);
    }
}
