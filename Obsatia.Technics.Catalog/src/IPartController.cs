namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Central part access: querying, attaching attribute and display data, and saving or deleting
    /// parts.
    /// </summary>
    public interface IPartController
    {
        /// <summary>
        /// The overload taking a collection applies the same NlSfb to every part in it.
        /// </summary>
        void AddAttributeDefs(Part part, NlSfb nlSfb);
        void AddAttributeDefs(PartCollection parts, NlSfb nlSfb);
        void AddDisplayParameters(Part part);
        /// <summary>
        /// doClearExistingParameters decides whether existing display parameters are removed before
        /// new ones are added.
        /// </summary>
        void AddDisplayParameters(Part part, bool doClearExistingParameters);
        void AddDisplayParameters(PartCollection parts);
        void AddDisplayParametersForGenerics(PartCollection parts);

        /// <summary>
        /// Adds the OVL displayparameters to the collection of parts without deleting the existing ones.
        /// </summary>
        /// <remarks>This might be used by the RadiatorController to make sure the OVL reflect the current part</remarks>
        /// <param name="parts"></param>
        void AddDisplayParametersKeepExisting(PartCollection parts);

        /// <summary>
        /// Voegt een interpretatie en classificatie toe aan het onderdeel.
        /// </summary>
        /// <param name="part"></param>
        void AddInterpretation(Part part);


        /// <summary>
        /// Deletes the given part from the database. 
        /// This is done softly, the part is only marked as deleted.
        /// </summary>
        /// <param name="part">The part you want to remove from the database</param>
        /// <returns>Return true if the part is marked as deleted or did not exist, false if it could not be deleted.</returns>
        bool DeletePart(Part part);

        /// <summary>
        /// Drops parts held in memory so that later queries read the database again.
        /// </summary>
        void FlushCache();
        BendingDimensionCollection GetBendingDimensions(NodeImplementation nodeImplementation, double diameter);
        BlockCollection GetBlocks(Part part);

        /// <summary>
        /// This procedure will add a connected componentpart (ComponentPart_family) to a part.
        /// The system will determine the componentpart automatically (by the subtype and nodetype).
        /// Normaly this number can be retrieved from the catalogue database.
        /// </summary>
        /// <param name="part">The entity</param>  
        /// <returns>true if the operation was successful</returns>  
        /// <remarks>Modified: 09-02-2010</remarks>
        bool AddComponentPartFamily(Part part);

        /// <summary>
        /// Use this function when there is no check needed for the connected ComponentPartType to see if it is a valid rule.
        /// Normally a check will determine the connected ComponentPartType bv. on subtype and nodeimplementation.
        /// </summary>
        bool AddComponentPartFamily(Part part, int r188_ID);
        /// <summary>
        /// Parameters for one connector of the given part.
        /// </summary>
        DisplayParameterCollection GetConnectorParameters(Part part, Connector connector);
        DisplayParameterCollection GetDefaultConnectorParameters(Connector connector, PressureIncrement pressureIncrement);

        /// <summary>
        /// Get a displayimage for a part by its code.
        /// </summary>
        /// <param name="displayCode">displaycode</param>
        /// <returns>The image for the given code</returns>
        /// <remarks>Created: 15-02-2010</remarks>
        DisplayImage GetDisplayImage(string displayCode);

        /// <summary>
        /// Get a collection with all displayimages for a part by its code.
        /// </summary>
        /// <param name="displayCode">displaycode</param>
        /// <returns>A collection with the images</returns>
        /// <remarks>Created: 15-02-2010</remarks>
        DisplayImageCollection GetDisplayImages(string displayCode);

        /// <summary>
        /// Takes the diameter as an int, unlike the double diameters used by the other lookups.
        /// </summary>
        DisplayParameterCollection GetFlangeParameters(int increment, string connectionMethodCode, string flangeTypeCode, int diameter);

        /// <summary>
        /// Generic part query by shape dimension. The def* collections and defAngle are passed per
        /// port alongside the requested values.
        /// </summary>
        PartCollection GetGenericParts(int port, ShapeDimension dimension, ConnectionMethod connectionMethod, double angle, PartType type, Preferences.PipeSystem pipeSystem, Preferences.PartFamily partFamily, Manufacturer manufacturer, PortDoubleCollection defDiameters, PortDoubleCollection defWidths, PortDoubleCollection defHeights, double defAngle, SubType subtype, PressureIncrement pressure);
        /// <summary>
        /// Same generic query, with diameter, width and height passed separately instead of as a
        /// ShapeDimension.
        /// </summary>
        PartCollection GetGenericParts(int port, double diameter, double width, double height, ConnectionMethod connectionMethod, Shape shape, double angle, PartType type, Preferences.PipeSystem pipeSystem, Preferences.PartFamily partFamily, Manufacturer manufacturer, PortDoubleCollection defDiameters, PortDoubleCollection defWidths, PortDoubleCollection defHeights, double defAngle, SubType subtype, PressureIncrement pressure);

        NodeImplementationCollection GetNodeImplementations(Preferences.PipeSystem pipeSystem, Preferences.PartFamily partFamily);
        Part GetPart(ManufacturerArticle manufacurerArticle);
        /// <summary>
        /// By default only the standard angles are returned and no manufacturer filter is applied.
        /// Pass allAngles or manufacturerCode to widen or narrow the result.
        /// </summary>
        PartCollection GetParts(ComponentPart componentPart, bool allAngles = false, string manufacturerCode = null);
        PartCollection GetParts(ManufacturerArticle[] articles);
        PartCollection GetParts(int port, ShapeDimension dimension, ConnectionMethod connectionMethod, double angle, PartType type, Preferences.PipeSystem pipeSystem, Preferences.PartFamily partFamily, bool generic, Manufacturer manufacturer, NodeImplementationCollection nodeImplementations, SubType subtype, PressureIncrement pressure);
        PartCollection GetParts(int port, double diameter, ConnectionMethod connectionMethod, Shape shape, double angle, PartType type, Preferences.PipeSystem pipeSystem, Preferences.PartFamily partFamily, Manufacturer manufacturer, SubType subtype, PressureIncrement pressure);
        /// <summary>
        /// Overloads with a generic flag choose between generic parts and object-specific parts.
        /// </summary>
        PartCollection GetParts(int port, double diameter, double width, double height, ConnectionMethod connectionMethod, Shape shape, double angle, PartType type, Preferences.PipeSystem pipeSystem, Preferences.PartFamily partFamily, bool generic, Manufacturer manufacturer, NodeImplementationCollection nodeImplementations, SubType subtype, PressureIncrement pressure);
        PartCollection GetParts(int port, double diameter, double width, double height, ConnectionMethod connectionMethod, Shape shape, double angle, PartType type, Preferences.PipeSystem pipeSystem, Preferences.PartFamily partFamily, bool generic, Manufacturer manufacturer, SubType subtype, PressureIncrement pressure);
        PartCollection GetParts(int[] ids);
        /// <summary>
        /// Query for rectangular parts: takes width and height and no diameter.
        /// </summary>
        PartCollection GetRectParts(int port, double width, double height, ConnectionMethod connectionMethod, Shape shape, double angle, PartType type, Preferences.PipeSystem pipeSystem, Preferences.PartFamily partFamily, Manufacturer manufacturer, SubType subtype, PressureIncrement pressure);

        /// <summary>
        /// Get a unique article number for the part. This article number will always return a different string. Different from hash.
        /// </summary>
        /// <remarks>Created  : 27-01-2014</remarks>
        string GetUniqueArticleNumber(Part part);

        /// <summary>
        /// Evaluator that the controller applies to parts.
        /// </summary>
        PartEvaluator PartEvaluator { get; set; }

        /// <summary>
        /// isUserContent defaults to true, so a caller that omits it saves the part as user
        /// content.
        /// </summary>
        bool SavePart(Part part, bool isUserContent = true);

        /// <summary>
        /// This method is used to save a single part to the local database.
        /// </summary>
        /// <param name="part"></param>
        /// <remarks>Created: 13-05-2010</remarks>
        void SetPart(Part part);

        /// <summary>
        /// Dit procedure schrijft de onderdelen gegevens naar de centrale database.
        /// </summary>
        /// <param name="part">Het te schrijven onderdeel</param>  
        void UpdatePart(Part part);

        /// <summary>
        /// Dit procedure schrijft de onderdelen gegevens naar de centrale database.
        /// </summary>
        /// <param name="parts">De te schrijven onderdelen</param>  
        void UpdateParts(PartCollection parts);
    }
}
