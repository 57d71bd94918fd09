/*
 * Holds one catalogue part: its identifying texts, angle and flags, references to its subtype,
 * type, material, manufacturer and other lookup objects, and five collections. Those collections
 * hold connectors, display parameters, annotation parameters, blocks and attribute definitions.
 * Connectors are looked up by port and the parameter and block collections by code. The
 * single-item Add methods for parameters and blocks replace an entry that has the same code.
 * CloneValues gives a copy with new collections, while ToLWPart copies a selection of values and
 * the collections into the flat LWPart form.
 */
using System;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Onderdeel uit de catalogus (C010_HULPSTUKKEN) met zijn aansluitingen, displayparameters,
    /// annotatieparameters en blokken. CatalogDatabaseSource.UpdatePart vult het uit de database;
    /// LWPart is de platte (JSON) vorm.
    /// </summary>
    [Serializable]
    [DoNotPruneType]
    [DoNotObfuscateType]
    public class Part
    {
        #region Private fields
        /// <summary>
        /// Starts as null, while the other text fields start as empty strings. URL and ProductSerie
        /// are auto-properties and also start as null.
        /// </summary>
        private string m_partId;
        private string m_articleNr = "";
        private string m_shortDescription = "";
        private string m_description = "";
        private string m_sizeDescription = "";
        private string m_eanNumber = "";
        private string m_formulaArticleNr = "";
        /// <summary>
        /// Compared for exact equality by NodeImplementationController.HasPart against an asked
        /// integer angle, where an asked 0 matches any value here.
        /// </summary>
        private double m_angle;
        private string m_angleDescription = "";
        private string m_displayModule = "";
        private string m_displayApplication = "";
        private string m_displayImage = "";
        /// <summary>
        /// Defaults to 0 until set. It holds the symbol's C005 id, which is separate from PartId.
        /// </summary>
        private int m_componentPart_Id;
        private int m_weight;
        private bool m_isUserItem;
        private bool m_isDBPart;
        private bool m_useBlock;
        private bool m_lengthVariable;
        private bool m_persist;
        /// <summary>
        /// Guid.Empty until assigned; nothing in this class generates one, and ToLWPart copies
        /// whatever value is present.
        /// </summary>
        private Guid m_partGuid = Guid.Empty;
        /// <summary>
        /// Each lookup reference starts as a fresh empty object rather than null, so a new part's
        /// getters return usable instances. The setters still accept null, and ToLWPart guards
        /// against that for the references it reads codes from.
        /// </summary>
        private SubType m_subType = new SubType();
        private PartType m_type = new PartType();
        private Interpretation m_interpretation = new Interpretation();
        private Domain m_domain = new Domain();
        private NodeImplementation m_nodeImplementation = new NodeImplementation();
        private Material m_material = new Material();
        private Manufacturer m_manufacturer = new Manufacturer();
        private PressureIncrement m_pressureIncrement = new PressureIncrement();
        // null until a family is attached (PartController.AddComponentPartFamily)
        private ComponentPartFamily m_componentPartFamily;
        // null for catalogue parts; only ETIM products carry one
        private RalneFen.Definitions.Product m_etimProduct;
        /// <summary>
        /// Connectors are held in collection order. GetConnector finds them by port, and
        /// GetFirstUsedPort walks them in this order.
        /// </summary>
        private ConnectorCollection m_connectorCollection = new ConnectorCollection();
        /// <summary>
        /// Of these collections, only connectors, annotation parameters and attribute definitions
        /// have public properties. Display parameters and blocks are reached only through their Get
        /// and Add methods.
        /// </summary>
        private DisplayParameterCollection m_displayParameterCollection = new DisplayParameterCollection();
        private AnnotationParameterCollection m_annotationParameterCollection = new AnnotationParameterCollection();
        private BlockCollection m_blockCollection = new BlockCollection();
        private AttributeDefCollection m_attributeDefCollection = new AttributeDefCollection();
        #endregion

        #region Properties
        /// <summary>
        /// C010_ID als tekst; null voor een onderdeel dat niet in de database staat.
        /// </summary>
        public string PartId
        {
            get { return m_partId; }
            set { m_partId = value; }
        }

        public string ArticleNr
        {
            get { return m_articleNr; }
            set { m_articleNr = value; }
        }

        public string ShortDescription
        {
            get { return m_shortDescription; }
            set { m_shortDescription = value; }
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public string SizeDescription
        {
            get { return m_sizeDescription; }
            set { m_sizeDescription = value; }
        }

        public string EANNumber
        {
            get { return m_eanNumber; }
            set { m_eanNumber = value; }
        }

        public string FormulaArticleNr
        {
            get { return m_formulaArticleNr; }
            set { m_formulaArticleNr = value; }
        }

        public string URL { get; set; }

        public string ProductSerie { get; set; }

        public double Angle
        {
            get { return m_angle; }
            set { m_angle = value; }
        }

        public string AngleDescription
        {
            get { return m_angleDescription; }
            set { m_angleDescription = value; }
        }

        public string DisplayModule
        {
            get { return m_displayModule; }
            set { m_displayModule = value; }
        }

        public string DisplayApplication
        {
            get { return m_displayApplication; }
            set { m_displayApplication = value; }
        }

        public string DisplayImage
        {
            get { return m_displayImage; }
            set { m_displayImage = value; }
        }

        /// <summary>
        /// C005_ID van het componentonderdeel (symbool) van dit onderdeel.
        /// </summary>
        public int ComponentPart_Id
        {
            get { return m_componentPart_Id; }
            set { m_componentPart_Id = value; }
        }

        public int Weight
        {
            get { return m_weight; }
            set { m_weight = value; }
        }

        public bool IsUserItem
        {
            get { return m_isUserItem; }
            set { m_isUserItem = value; }
        }

        /// <summary>
        /// True when the part was read from the catalogue database.
        /// </summary>
        public bool IsDBPart
        {
            get { return m_isDBPart; }
            set { m_isDBPart = value; }
        }

        public bool UseBlock
        {
            get { return m_useBlock; }
            set { m_useBlock = value; }
        }

        public bool LengthVariable
        {
            get { return m_lengthVariable; }
            set { m_lengthVariable = value; }
        }

        public bool Persist
        {
            get { return m_persist; }
            set { m_persist = value; }
        }

        public Guid PartGuid
        {
            get { return m_partGuid; }
            set { m_partGuid = value; }
        }

        public SubType SubType
        {
            get { return m_subType; }
            set { m_subType = value; }
        }

        public PartType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public Interpretation Interpretation
        {
            get { return m_interpretation; }
            set { m_interpretation = value; }
        }

        public Domain Domain
        {
            get { return m_domain; }
            set { m_domain = value; }
        }

        public NodeImplementation NodeImplementation
        {
            get { return m_nodeImplementation; }
            set { m_nodeImplementation = value; }
        }

        public Material Material
        {
            get { return m_material; }
            set { m_material = value; }
        }

        public Manufacturer Manufacturer
        {
            get { return m_manufacturer; }
            set { m_manufacturer = value; }
        }

        public PressureIncrement PressureIncrement
        {
            get { return m_pressureIncrement; }
            set { m_pressureIncrement = value; }
        }

        public ComponentPartFamily ComponentPartFamily
        {
            get { return m_componentPartFamily; }
            set { m_componentPartFamily = value; }
        }

        public RalneFen.Definitions.Product EtimProduct
        {
            get { return m_etimProduct; }
            set { m_etimProduct = value; }
        }

        /// <summary>
        /// Connectors keyed by port.
        /// </summary>
        public ConnectorCollection Connectors
        {
            // Returns the same object as GetConnectors, so a change made through either one is
            // seen through both.
            get { return m_connectorCollection; }
            set { m_connectorCollection = value; }
        }

        public AnnotationParameterCollection AnnotationParameterCollection
        {
            get { return m_annotationParameterCollection; }
            set { m_annotationParameterCollection = value; }
        }

        public AttributeDefCollection AttributeDefCollection
        {
            get { return m_attributeDefCollection; }
            set { m_attributeDefCollection = value; }
        }
        #endregion

        #region Connectors
        public ConnectorCollection GetConnectors()
        {
            return m_connectorCollection;
        }

        /// <summary>
        /// Geef de connector met de gevraagde poort [1..n], of null.
        /// </summary>
        public Connector GetConnector(int port)
        {
            // Ports are keys, not positions: a part with connectors on ports 1 and 3 returns null
            // for port 2.
            if (m_connectorCollection.Contains(port))
                return m_connectorCollection[port];
            return null;
        }

        public void AddConnector(Connector item)
        {
            // Unlike AddDisplayParameter, there is no replace step here; a duplicate port is left
            // to ConnectorCollection.Add.
            m_connectorCollection.Add(item);
        }

        public void AddConnectors(ConnectorCollection items)
        {
            foreach (Connector item in items)
                AddConnector(item);
        }

        public void InsertConnector(int index, Connector item)
        {
            // index is a position in the collection, not a port number.
            m_connectorCollection.Insert(index, item);
        }

        public void RemoveConnectors()
        {
            // Replaces the collection instead of clearing it. A collection fetched earlier through
            // Connectors or GetConnectors keeps its connectors but is no longer the one this part
            // uses.
            m_connectorCollection = new ConnectorCollection();
        }

        /// <summary>
        /// The port of the first visible connector, or -1 when no connector is visible.
        /// </summary>
        public int GetFirstUsedPort()
        {
            // Follows collection order, not port order: visible connectors added as port 2 and
            // then port 1 give 2.
            foreach (Connector connector in m_connectorCollection)
            {
                if (connector.Visible)
                    return connector.Port;
            }
            return -1;
        }
        #endregion

        #region Display parameters
        public DisplayParameterCollection GetDisplayParameters()
        {
            return m_displayParameterCollection;
        }

        public DisplayParameter GetDisplayParameter(string code)
        {
            // A null code returns null before the collection is asked, so callers need no null
            // check of their own.
            if (code != null && m_displayParameterCollection.Contains(code))
                return m_displayParameterCollection[code];
            return null;
        }

        /// <summary>
        /// A parameter with the same code replaces the existing one.
        /// </summary>
        public void AddDisplayParameter(DisplayParameter item)
        {
            m_displayParameterCollection.AddOrReplace(item);
        }

        public void AddDisplayParameters(DisplayParameterCollection items)
        {
            // A null collection is ignored. Items are added one at a time, so a later item with an
            // earlier item's code replaces it.
            if (items == null) return;
            foreach (DisplayParameter item in items)
                AddDisplayParameter(item);
        }
        #endregion

        #region Annotation parameters
        public AnnotationParameterCollection GetAnnotationParameters()
        {
            return m_annotationParameterCollection;
        }

        public AnnotationParameter GetAnnotationParameter(string code)
        {
            // Same rule as GetDisplayParameter: a null or unknown code gives null.
            if (code != null && m_annotationParameterCollection.Contains(code))
                return m_annotationParameterCollection[code];
            return null;
        }

        public void AddAnnotationParameter(AnnotationParameter item)
        {
            // Replaces an annotation parameter that has the same code, like AddDisplayParameter
            // does for display parameters.
            m_annotationParameterCollection.AddOrReplace(item);
        }

        public void AddAnnotationParameters(AnnotationParameterCollection items)
        {
            // A null collection is ignored; within one call, the last item with a given code wins.
            if (items == null) return;
            foreach (AnnotationParameter item in items)
                AddAnnotationParameter(item);
        }
        #endregion

        #region Blocks
        public BlockCollection GetBlocks()
        {
            return m_blockCollection;
        }

        public Block GetBlock(string code)
        {
            // A null or unknown code gives null.
            if (code != null && m_blockCollection.Contains(code))
                return m_blockCollection[code];
            return null;
        }

        /// <summary>
        /// A block with the same code replaces the existing one.
        /// </summary>
        public void AddBlock(Block item)
        {
            // Removes and then adds, so a block with an existing code is replaced. A block with a
            // null code skips the check and is added directly, and a null item throws on
            // item.Code.
            if (item.Code != null && m_blockCollection.Contains(item.Code))
                m_blockCollection.Remove(item.Code);
            m_blockCollection.Add(item);
        }

        public void AddBlocks(BlockCollection items)
        {
            // A null collection is ignored; a repeated code within the collection leaves the last
            // block with that code.
            if (items == null) return;
            foreach (Block item in items)
                AddBlock(item);
        }
        #endregion

        #region Clone
        /// <summary>
        /// MemberwiseClone shares reference members, so CloneReferenceMembers deep-copies the
        /// collections; a new reference field has to be added there too.
        /// </summary>
        public virtual Part CloneValues()
        {
            // MemberwiseClone copies value fields and strings as they are. SubType, Type,
            // Interpretation, Domain, NodeImplementation, Material, Manufacturer,
            // PressureIncrement and ComponentPartFamily are not reassigned afterwards, so original
            // and clone keep referring to the same objects. Because the clone is created by
            // MemberwiseClone, a derived type comes back as that derived type.
            Part clone = this.MemberwiseClone() as Part;
            // Virtual, so a subclass can copy its own reference fields. An override that skips
            // this base version leaves the five collections and the ETIM product shared with the
            // original.
            CloneReferenceMembers(clone);
            return clone;
        }

        protected virtual void CloneReferenceMembers(Part newPart)
        {
            newPart.m_connectorCollection = m_connectorCollection.Clone();
            newPart.m_displayParameterCollection = m_displayParameterCollection.CloneValues();
            newPart.m_annotationParameterCollection = m_annotationParameterCollection.CloneValues();
            newPart.m_blockCollection = m_blockCollection.CloneValues();
            newPart.m_attributeDefCollection = m_attributeDefCollection.CloneValues();
            // A null ETIM product stays null on the clone; otherwise the clone holds the result of
            // the product's CloneValues.
            if (m_etimProduct != null)
                newPart.m_etimProduct = m_etimProduct.CloneValues();
        }
        #endregion

        /// <summary>
        /// De platte vorm van dit onderdeel; LWPart.ToPart maakt er weer een Part van.
        /// </summary>
        public LWPart ToLWPart()
        {
            // PartId, ComponentPart_Id, Weight, UseBlock, LengthVariable, Persist,
            // FormulaArticleNr, AngleDescription, ProductSerie, the display texts, Type,
            // Interpretation, Domain and ComponentPartFamily are not set on the LWPart here.
            LWPart lwPart = new LWPart();
            lwPart.PartGuid = PartGuid;
            lwPart.URL = URL;
            lwPart.Description = Description;
            lwPart.SizeDescription = SizeDescription;
            lwPart.ArticleNr = ArticleNr;
            // The EAN number is stored under GTIN on the flat form.
            lwPart.GTIN = EANNumber;
            lwPart.ShortDescription = ShortDescription;
            lwPart.Angle = Angle;
            lwPart.IsDBPart = IsDBPart;
            lwPart.IsUserItem = IsUserItem;
            // Each lookup reference is reduced to its code, and a null reference gives a null code
            // rather than an exception.
            lwPart.ManufacturerCode = Manufacturer != null ? Manufacturer.Code : null;
            lwPart.MaterialCode = Material != null ? Material.Code : null;
            lwPart.NodeImplementationCode = NodeImplementation != null ? NodeImplementation.Code : null;
            lwPart.PressureIncrementCode = PressureIncrement != null ? PressureIncrement.Code : null;
            // SubType is handed over as the same object, not as a code, so later changes to it
            // through either object affect both.
            lwPart.SubType = SubType;
            // Connectors go through ToLWConnectors into their flat form, while the parameter,
            // block and attribute collections go through CloneValues.
            lwPart.LWConnectorCollection = m_connectorCollection.ToLWConnectors();
            lwPart.DisplayParameterCollection = m_displayParameterCollection.CloneValues();
            lwPart.AnnotationParameterCollection = m_annotationParameterCollection.CloneValues();
            lwPart.BlockCollection = m_blockCollection.CloneValues();
            lwPart.AttributeDefCollection = m_attributeDefCollection.CloneValues();
            // Assigned by reference, unlike in CloneValues, so this part and the LWPart hold the
            // same product object.
            lwPart.EtimProduct = EtimProduct;
            return lwPart;
        }

        public override string ToString()
        {
            // A null article number gives an empty string, so ToString never returns null.
            return m_articleNr == null ? "" : m_articleNr;
        }
    }
}
