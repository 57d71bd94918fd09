/*
 * Looks up catalog parts through CatalogDatabaseSource and enriches them before returning. The
 * GetParts overloads narrow down to one main overload, which may take node implementations from
 * the pipe system and part family preferences before querying. Most query results then pass
 * through AddContraMethod, which replaces each connector's contra method stub with a fully read
 * one, cached by id. Display parameters are built up per part and per connector from connection
 * method defaults, stored values and flange data, after which an optional PartEvaluator evaluates
 * the part. Writing and deleting go straight to the data source.
 */
using System;
using System.Collections.Generic;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Central part access. Queries go through CatalogDatabaseSource on the given connection (or
    /// the default one); contra methods are looked up once per controller and kept in its cache.
    /// </summary>
    public class PartController : Controller, IPartController
    {
        #region Fields
        /// <summary>
        /// Kept beside the data source so CreateDefaultPart can build a ComponentPartController on
        /// the same connection.
        /// </summary>
        private IDatabaseConnection m_database;
        private CatalogDatabaseSource m_dataSource;
        /// <summary>
        /// Null unless assigned; AddDisplayParameters only evaluates parts when it is set.
        /// </summary>
        private PartEvaluator m_partEvaluator;
        #endregion

        #region Constructors
        public PartController() : this(null)
        {
        }

        /// <summary>
        /// A null connection falls back to DatabaseConnections.DefaultConnection.
        /// </summary>
        public PartController(IDatabaseConnection databaseConnection)
        {
            m_database = databaseConnection ?? DatabaseConnections.DefaultConnection;
            m_dataSource = new CatalogDatabaseSource(m_database);
        }
        #endregion

        #region Properties
        protected override bool ReadAll
        {
            // Reports false whatever is assigned; the setter discards the value.
            get { return false; }
            set { }
        }

        public PartEvaluator PartEvaluator
        {
            get { return m_partEvaluator; }
            set { m_partEvaluator = value; }
        }

        protected CatalogDatabaseSource DataSource
        {
            get { return m_dataSource; }
        }
        #endregion

        #region Queries
        public PartCollection GetParts(int port, ShapeDimension dimension, ConnectionMethod connectionMethod, double angle, PartType type, PipeSystem pipeSystem, PartFamily partFamily, bool generic, Manufacturer manufacturer, NodeImplementationCollection nodeImplementations, SubType subtype, PressureIncrement pressure)
        {
            // The dimension must not be null; diameter, width, height and shape are all taken from
            // it.
            return GetParts(port, dimension.Diameter, dimension.Width, dimension.Height, connectionMethod, dimension.GetShape(), angle, type, pipeSystem, partFamily, generic, manufacturer, nodeImplementations, subtype, pressure);
        }

        public PartCollection GetParts(int port, double diameter, ConnectionMethod connectionMethod, Shape shape, double angle, PartType type, PipeSystem pipeSystem, PartFamily partFamily, Manufacturer manufacturer, SubType subtype, PressureIncrement pressure)
        {
            // Width and height are 0, generic is false and no node implementations are given, so
            // the main overload may fall back to the preferences.
            return GetParts(port, diameter, 0, 0, connectionMethod, shape, angle, type, pipeSystem, partFamily, false, manufacturer, null, subtype, pressure);
        }

        public PartCollection GetParts(int port, double diameter, double width, double height, ConnectionMethod connectionMethod, Shape shape, double angle, PartType type, PipeSystem pipeSystem, PartFamily partFamily, bool generic, Manufacturer manufacturer, SubType subtype, PressureIncrement pressure)
        {
            return GetParts(port, diameter, width, height, connectionMethod, shape, angle, type, pipeSystem, partFamily, generic, manufacturer, null, subtype, pressure);
        }

        /// <summary>
        /// Without node implementations, those the pipe system prefers (for the part family) are
        /// used; when neither has a code, the node implementation is not filtered.
        /// </summary>
        public PartCollection GetParts(int port, double diameter, double width, double height, ConnectionMethod connectionMethod, Shape shape, double angle, PartType type, PipeSystem pipeSystem, PartFamily partFamily, bool generic, Manufacturer manufacturer, NodeImplementationCollection nodeImplementations, SubType subtype, PressureIncrement pressure)
        {
            try
            {
                // True when the pipe system or the part family has a code; without either, the
                // given node implementations (possibly null) are passed on unchanged.
                bool byPreference = (pipeSystem != null && !string.IsNullOrEmpty(pipeSystem.Code)) || (partFamily != null && !string.IsNullOrEmpty(partFamily.Code));
                if ((nodeImplementations == null || nodeImplementations.Count == 0) && byPreference)
                {
                    // Only used when the caller gave no node implementations; an explicit
                    // collection always takes precedence over the preferences.
                    nodeImplementations = GetNodeImplementations(pipeSystem, partFamily);
                    // The pipe system has no node implementation for this family: nothing fits.
                    if (nodeImplementations.Count == 0)
                        return new PartCollection();
                }
                // The filtering itself happens in the data source; this method only chooses the
                // node implementations.
                PartCollection parts = m_dataSource.GetParts(port, diameter, width, height, connectionMethod, shape, nodeImplementations, angle, type, generic, manufacturer, subtype, pressure);
                AddContraMethod(parts);
                return parts;
            }
            catch (Exception ex)
            {
                // Any failure, including one from AddContraMethod, is rethrown as a
                // TechnicsException with the full exception text.
                throw new TechnicsException(ex.ToString());
            }
        }

        public PartCollection GetRectParts(int port, double width, double height, ConnectionMethod connectionMethod, Shape shape, double angle, PartType type, PipeSystem pipeSystem, PartFamily partFamily, Manufacturer manufacturer, SubType subtype, PressureIncrement pressure)
        {
            // Rectangular lookup: diameter is 0, generic is false, and the preferences decide the
            // node implementations.
            return GetParts(port, 0, width, height, connectionMethod, shape, angle, type, pipeSystem, partFamily, false, manufacturer, null, subtype, pressure);
        }

        public PartCollection GetGenericParts(int port, ShapeDimension dimension, ConnectionMethod connectionMethod, double angle, PartType type, PipeSystem pipeSystem, PartFamily partFamily, Manufacturer manufacturer, PortDoubleCollection defDiameters, PortDoubleCollection defWidths, PortDoubleCollection defHeights, double defAngle, SubType subtype, PressureIncrement pressure)
        {
            return GetGenericParts(port, dimension.Diameter, dimension.Width, dimension.Height, connectionMethod, dimension.GetShape(), angle, type, pipeSystem, partFamily, manufacturer, defDiameters, defWidths, defHeights, defAngle, subtype, pressure);
        }

        /// <summary>
        /// Generic parts are stored without sizes; each one found is given the requested sizes per
        /// port (defDiameters/defWidths/defHeights) and, when it has no angle, defAngle.
        /// </summary>
        public PartCollection GetGenericParts(int port, double diameter, double width, double height, ConnectionMethod connectionMethod, Shape shape, double angle, PartType type, PipeSystem pipeSystem, PartFamily partFamily, Manufacturer manufacturer, PortDoubleCollection defDiameters, PortDoubleCollection defWidths, PortDoubleCollection defHeights, double defAngle, SubType subtype, PressureIncrement pressure)
        {
            // Generic parts are queried with generic set to true and without explicit node
            // implementations.
            PartCollection parts = GetParts(port, diameter, width, height, connectionMethod, shape, angle, type, pipeSystem, partFamily, true, manufacturer, null, subtype, pressure);
            foreach (Part part in parts)
            {
                // An angle of 0 counts as no angle; a part with an angle of 30 keeps 30 whatever
                // defAngle is.
                if (part.Angle == 0)
                    part.Angle = defAngle;
                foreach (Connector connector in part.GetConnectors())
                {
                    // Sizes are matched per port. If defDiameters holds only port 1 and a part has
                    // ports 1 and 2, only connector 1 gets the new diameter and connector 2 keeps
                    // the value it was read with.
                    if (defDiameters != null && defDiameters.Contains(connector.Port))
                        connector.Diameter = defDiameters[connector.Port].Value;
                    if (defWidths != null && defWidths.Contains(connector.Port))
                        connector.Width = defWidths[connector.Port].Value;
                    if (defHeights != null && defHeights.Contains(connector.Port))
                        connector.Height = defHeights[connector.Port].Value;
                }
            }
            return parts;
        }

        public PartCollection GetParts(int[] ids)
        {
            // Lookup by ids, followed by the same contra method enrichment as the other queries.
            PartCollection parts = m_dataSource.GetParts(ids);
            AddContraMethod(parts);
            return parts;
        }

        public PartCollection GetParts(ManufacturerArticle[] articles)
        {
            PartCollection parts = m_dataSource.GetParts(articles);
            AddContraMethod(parts);
            return parts;
        }

        public PartCollection GetParts(ComponentPart componentPart, bool allAngles = false, string manufacturerCode = null)
        {
            PartCollection parts = m_dataSource.GetParts(componentPart, allAngles, manufacturerCode);
            AddContraMethod(parts);
            return parts;
        }

        public Part GetPart(ManufacturerArticle manufacurerArticle)
        {
            // The single part is wrapped in a temporary collection so AddContraMethod can be
            // reused; the part object itself is changed and returned.
            Part part = m_dataSource.GetPart(manufacurerArticle);
            if (part != null)
            {
                PartCollection parts = new PartCollection();
                parts.Add(part);
                AddContraMethod(parts);
            }
            return part;
        }

        public PartCollection GetCouplingParts(CouplingApplication couplingApplication)
        {
            PartCollection parts = m_dataSource.GetCouplingParts(couplingApplication);
            AddContraMethod(parts);
            return parts;
        }

        public NodeImplementationCollection GetNodeImplementations(PipeSystem pipeSystem, PartFamily partFamily)
        {
            return m_dataSource.GetNodeImplementations(pipeSystem, partFamily);
        }

        /// <summary>
        /// A part made from the symbol (component part) alone: its subtype, node implementation,
        /// display and parameters, with one connector per port of the symbol in the given size.
        /// Null when the component part is null.
        /// </summary>
        public Part CreateDefaultPart(ComponentPart componentPart, ShapeDimension dimension)
        {
            // Returns null for a null component part.
            if (componentPart == null)
                return null;

            Part part = new Part();
            part.ComponentPart_Id = componentPart.Id;
            // Type and domain follow the subtype's parent chain, each set only when that link is
            // present.
            if (componentPart.SubType != null)
            {
                part.SubType = componentPart.SubType;
                if (componentPart.SubType.Parent != null)
                {
                    part.Type = componentPart.SubType.Parent;
                    if (part.Type.Parent != null)
                        part.Domain = part.Type.Parent;
                }
                if (componentPart.SubType.Interpretation != null)
                    part.Interpretation = componentPart.SubType.Interpretation;
            }
            part.NodeImplementation = componentPart.NodeImplementation;
            part.DisplayApplication = componentPart.DisplayApplication;
            part.DisplayModule = componentPart.DisplayModule;
            part.DisplayImage = componentPart.DisplayImage;
            part.ShortDescription = componentPart.Description;
            part.Description = componentPart.Description;
            part.AddDisplayParameters(componentPart.GetDisplayParameters().CloneValues());
            part.AttributeDefCollection = componentPart.GetAttributeDefinitions().CloneValues();

            // The symbol's connector shapes per port; when this is null the part gets no
            // connectors.
            Dictionary<int, ShapeDimension> shapes = new ComponentPartController(m_database).getConnectorShapesPerPortForComponentPart(componentPart);
            if (shapes != null)
            {
                List<int> ports = new List<int>(shapes.Keys);
                // Ports are sorted so connectors are added in ascending order, e.g. keys {3, 1, 2}
                // give connectors for ports 1, 2 and 3.
                ports.Sort();
                foreach (int port in ports)
                {
                    Connector connector = new Connector();
                    connector.Port = port;
                    // Each port gets its own ShapeDimension built from the requested dimension,
                    // with the shape value of that port in the symbol, so ports can differ in
                    // shape.
                    ShapeDimension portDimension = new ShapeDimension(dimension);
                    portDimension.ShapeValue = shapes[port].ShapeValue;
                    connector.Dimension = portDimension;
                    part.AddConnector(connector);
                }
            }
            return part;
        }

        public string GetUniqueArticleNumber(Part part)
        {
            return m_dataSource.GetUniqueArticleNumber(part);
        }
        #endregion

        #region Enrichment
        public void AddAttributeDefs(Part part, NlSfb nlSfb)
        {
            if (part == null) return;
            // Replaces any existing definitions with those for the part's subtype and the given
            // NlSfb.
            part.AttributeDefCollection = m_dataSource.GetAttributeDefs(part.SubType, nlSfb);
        }

        public void AddAttributeDefs(PartCollection parts, NlSfb nlSfb)
        {
            foreach (Part part in parts)
                AddAttributeDefs(part, nlSfb);
        }

        public void AddDisplayParameters(Part part)
        {
            // The single argument form clears existing parameters first.
            AddDisplayParameters(part, true);
        }

        /// <summary>
        /// Reads the stored parameters of the part and of each of its connectors (with the
        /// connection method's parameters as defaults), then evaluates the part when an evaluator
        /// is set. A null part is ignored.
        /// </summary>
        public void AddDisplayParameters(Part part, bool doClearExistingParameters)
        {
            if (part == null) return;
            // With clearing off, the newly read parameters are added to those already on the part.
            if (doClearExistingParameters)
                part.GetDisplayParameters().Clear();
            part.AddDisplayParameters(m_dataSource.GetDisplayParameters(part));

            foreach (Connector connector in part.GetConnectors())
            {
                // Connector parameters are gathered before clearing, so only the connector's own
                // collection is reset.
                DisplayParameterCollection parameters = GetConnectorParameters(part, connector);
                if (doClearExistingParameters)
                    connector.GetDisplayParameters().Clear();
                connector.AddDisplayParameters(parameters);
            }

            if (m_partEvaluator != null)
                m_partEvaluator.Evaluate(part);
        }

        public void AddDisplayParameters(PartCollection parts)
        {
            foreach (Part part in parts)
                AddDisplayParameters(part, true);
        }

        public void AddDisplayParametersForGenerics(PartCollection parts)
        {
            foreach (Part part in parts)
            {
                AddDisplayParameters(part, true);
                // A fresh PartEvaluator runs after AddDisplayParameters, so generic parts are
                // evaluated even when no evaluator is set; when one is set, each part is evaluated
                // twice.
                new PartEvaluator().Evaluate(part);
            }
        }

        public void AddDisplayParametersKeepExisting(PartCollection parts)
        {
            foreach (Part part in parts)
                AddDisplayParameters(part, false);
        }

        /// <summary>
        /// Sets the interpretation from the part's subtype when the part has none.
        /// </summary>
        public void AddInterpretation(Part part)
        {
            if (part == null) return;
            // An interpretation with an empty code counts as missing and is replaced from the
            // subtype when the subtype has one.
            if ((part.Interpretation == null || string.IsNullOrEmpty(part.Interpretation.Code)) && part.SubType != null && part.SubType.Interpretation != null)
                part.Interpretation = part.SubType.Interpretation;
        }

        public bool AddComponentPartFamily(Part part)
        {
            // Passes 0 as r188_ID.
            return AddComponentPartFamily(part, 0);
        }

        /// <summary>
        /// True when a family was found and attached to the part.
        /// </summary>
        public bool AddComponentPartFamily(Part part, int r188_ID)
        {
            if (part == null) return false;
            // r188_ID is passed through unchanged to the family lookup.
            ComponentPartFamily family = new ComponentPartFamilyController().GetFamilyForComponentPart(part, r188_ID);
            if (family == null) return false;
            part.ComponentPartFamily = family;
            return true;
        }

        /// <summary>
        /// The connector's stored parameters over the defaults of its connection method; a
        /// connector not stored yet (Id 0) gets only the defaults.
        /// </summary>
        public DisplayParameterCollection GetConnectorParameters(Part part, Connector connector)
        {
            // A null connector gets an empty collection.
            DisplayParameterCollection parameters = new DisplayParameterCollection();
            if (connector == null) return parameters;
            if (connector.ConnectionMethod != null)
            {
                // Layers are applied in order with AddOrReplace: connection method defaults, then
                // stored connector values, then flange values. A parameter present in several
                // layers ends up with the value of the last one.
                foreach (DisplayParameter parameter in m_dataSource.GetConnectionMethodDisplayParameters(connector))
                    parameters.AddOrReplace(parameter);
            }
            if (connector.Id != 0)
            {
                foreach (DisplayParameter parameter in m_dataSource.GetDisplayParameters(connector))
                    parameters.AddOrReplace(parameter);
            }
            // Flange values are only added when there is a part and the connection method has a
            // flange type with a code.
            if (part != null && connector.ConnectionMethod != null && connector.ConnectionMethod.FlangeType != null && !string.IsNullOrEmpty(connector.ConnectionMethod.FlangeType.Code))
            {
                foreach (DisplayParameter parameter in m_dataSource.GetFlangeParameters(part, connector))
                    parameters.AddOrReplace(parameter);
            }
            return parameters;
        }

        public DisplayParameterCollection GetDefaultConnectorParameters(Connector connector, PressureIncrement pressureIncrement)
        {
            DisplayParameterCollection parameters = m_dataSource.GetDefaultDisplayParameters(connector);
            if (pressureIncrement != null && connector != null && connector.ConnectionMethod != null && connector.ConnectionMethod.FlangeType != null && !string.IsNullOrEmpty(connector.ConnectionMethod.FlangeType.Code))
            {
                // The diameter is truncated to an int for the flange lookup, e.g. 110.6 becomes
                // 110.
                foreach (DisplayParameter parameter in m_dataSource.GetFlangeParameters(pressureIncrement.Increment, connector.ConnectionMethod.Code, connector.ConnectionMethod.FlangeType.Code, (int)connector.Diameter))
                    parameters.AddOrReplace(parameter);
            }
            return parameters;
        }

        public DisplayParameterCollection GetFlangeParameters(int increment, string connectionMethodCode, string flangeTypeCode, int diameter)
        {
            return m_dataSource.GetFlangeParameters(increment, connectionMethodCode, flangeTypeCode, diameter);
        }

        public BendingDimensionCollection GetBendingDimensions(NodeImplementation nodeImplementation, double diameter)
        {
            return m_dataSource.GetBendingDimensions(nodeImplementation, diameter);
        }

        public BlockCollection GetBlocks(Part part)
        {
            return m_dataSource.GetBlocks(part);
        }

        public DisplayImage GetDisplayImage(string displayCode)
        {
            return m_dataSource.GetDisplayImage(displayCode);
        }

        public DisplayImageCollection GetDisplayImages(string displayCode)
        {
            return m_dataSource.GetDisplayImages(displayCode);
        }

        /// <summary>
        /// The contra method of each connector's connection method is read in full (it comes from
        /// the part query with its id only).
        /// </summary>
        protected void AddContraMethod(PartCollection parts)
        {
            if (parts == null) return;
            foreach (Part part in parts)
            {
                foreach (Connector connector in part.GetConnectors())
                {
                    ConnectionMethod method = connector.ConnectionMethod;
                    // Connectors without a connection method, without a contra method or with a
                    // contra id of 0 are left as they are.
                    if (method == null || method.ContraMethod == null || method.ContraMethod.Id == 0)
                        continue;
                    int id = method.ContraMethod.Id;
                    // Contra methods are cached per id, so many connectors that share a contra
                    // method cause a single read.
                    string key = "ContraMethod:" + id;
                    ConnectionMethod contra;
                    if (Cache.Contains(key))
                    {
                        contra = (ConnectionMethod)Cache[key];
                    }
                    else
                    {
                        contra = m_dataSource.GetContraMethod(id);
                        if (contra != null)
                        {
                            // The id is set on the method that was read before it is cached, so a
                            // cached entry carries the id it is stored under. Only found methods
                            // are cached; a missing one is queried again next time.
                            contra.Id = id;
                            Cache.Set(key, contra, CacheType.Catalog);
                        }
                    }
                    if (contra != null)
                        method.ContraMethod = contra;
                }
            }
        }
        #endregion

        #region Writing
        public bool SavePart(Part part, bool isUserContent = true)
        {
            // Parts are saved as user content unless stated otherwise.
            return m_dataSource.StorePart(part, isUserContent);
        }

        public bool DeletePart(Part part)
        {
            return m_dataSource.DeletePart(part);
        }

        public void SetPart(Part part)
        {
            m_dataSource.SetPart(part, false);
        }

        public void UpdatePart(Part part)
        {
            // Wrapped in a collection so a single update takes the same path as UpdateParts.
            PartCollection parts = new PartCollection();
            parts.Add(part);
            UpdateParts(parts);
        }

        public void UpdateParts(PartCollection parts)
        {
            m_dataSource.UpdateParts(parts);
        }

        public void FlushCache()
        {
            // Clears the controller's Cache, so cached contra methods are read again on next use.
            Cache.Flush();
        }
        #endregion
    }
}
