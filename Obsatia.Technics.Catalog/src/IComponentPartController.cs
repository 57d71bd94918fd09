namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Queries and saves ComponentPart data, including attribute definitions and per-port
    /// identifiers.
    /// </summary>
    public interface IComponentPartController
    {
        void AddAttributeDefs(ComponentPart componentPart, NlSfb nlSfb);

        /// <summary>
        /// Write-only property: it can be set but not read through this interface.
        /// </summary>
        bool AllowEmptyWhere { set; }
        bool AllowEmptyNodeImplementation { get; set; }

        /// <summary>
        /// portNr selects the port whose identifier is returned for the given component part.
        /// </summary>
        int getC008_IDForComponentPart(ComponentPart componentPart, int portNr);
        ComponentPartCollection getComponentPartCollection(SubType subType, NodeImplementation nodeImplementation);
        ComponentPartCollection getComponentPartCollection(SubType subType, NodeImplementation nodeImplementation, Shape shape);
        int GetIdForComponent(SubType subType, NodeImplementation nodeImplementation);

        /// <summary>
        /// Functie voor het opslaan van een extra afbeelding bij de ComponentPart.
        /// </summary>
        /// <param name="componentPart"></param>
        /// <returns>bool ingevuld met het resultaat</returns>
        /// <remarks>Created: 17-05-2013</remarks>
        bool SaveComponentPartImage(ComponentPart componentPart);

    }
}
