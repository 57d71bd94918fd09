/*
 * Holds the description of one part as read from a dat file and turns it into a catalog Part. That
 * description covers its connectors, display and annotation parameters, blocks and attribute
 * definitions. ToPart first tries to load a stored part by manufacturer article when the object is
 * marked as a database part and has no EtimProduct. Otherwise it builds a default part from the
 * component part chosen by subtype, node implementation and the first connector's shape. It then
 * either picks a database part whose connectors match or copies this object's own values onto the
 * default. CloneValues copies the object and replaces its collection references through each
 * collection's own CloneValues.
 */
using NPQ.T.ZipLibrary.Pak;
using System.Linq;
using System.Xml.Serialization;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.LticData;
using Obsatia.Technics.Exceptions;
using RalneFen.Definitions;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    [System.SerializableAttribute]
    [DoNotObfuscateType, DoNotPruneType]
    public class LWPart
    {
        private double m_angle;
        private bool m_isDBPart;
        private bool m_isUserItem;
        private bool m_fromTypeLWPart;

        private SubType m_subType;
        private RalneFen.Definitions.Product m_etimProduct;

        /// <summary>
        /// Starts as Guid.Empty and is copied onto the part only when ToPart fills a non-database
        /// default part.
        /// </summary>
        private System.Guid m_partGuid = System.Guid.Empty;
        /// <summary>
        /// The collections start non-null; ToPart and CloneReferenceMembers use them without null
        /// checks, so a null set through a property makes those calls throw.
        /// </summary>
        private LWConnectorCollection m_lwConnectorCollection = new LWConnectorCollection();
        private DisplayParameterCollection m_DisplayParameterCollection = new DisplayParameterCollection();
        private AnnotationParameterCollection m_annotationParameterCollection = new AnnotationParameterCollection();
        private BlockCollection m_blockCollection = new BlockCollection();
        private AttributeDefCollection m_attributeDefCollection = new AttributeDefCollection();

        public System.Guid PartGuid
        {
            get { return m_partGuid; }
            set { m_partGuid = value; }
        }


        public string URL { get; set; }

        public string Description { get; set; }

        public string SizeDescription { get; set; }

        public string ArticleNr { get; set; }

        public string GTIN { get; set; }

        public string ShortDescription { get; set; }

        public double Angle
        {
            get { return m_angle; }
            set { m_angle = value; }
        }

        public bool IsDBPart
        {
            get { return m_isDBPart; }
            set { m_isDBPart = value; }
        }
        public bool IsUserItem
        {
            get { return m_isUserItem; }
            set { m_isUserItem = value; }
        }
       public bool FromTypeLWPart
        {
            get { return m_fromTypeLWPart; }
            set { m_fromTypeLWPart = value; }
        }

        /// <summary>
        /// Judges emptiness by the article number alone: null or "" gives true whatever else is
        /// set.
        /// </summary>
        public bool isNull()
        {
            return string.IsNullOrEmpty(ArticleNr);
        }

        public string ManufacturerCode { get; set; }

        public string MaterialCode { get; set; }

        public string NodeImplementationCode { get; set; }

        public string PressureIncrementCode { get; set; }

        public SubType SubType
        {
            // Created on first read, so reading SubType never yields null, even after null was
            // assigned.
            get
            {
                if (m_subType == null)
                {
                    m_subType = new SubType();
                }
                return m_subType;
            }
            set { m_subType = value; }
        }

        public LWConnectorCollection LWConnectorCollection
        {
            get { return m_lwConnectorCollection; }
            set { m_lwConnectorCollection = value; }
        }

        public DisplayParameterCollection DisplayParameterCollection
        {
            get { return m_DisplayParameterCollection; }
            set { m_DisplayParameterCollection = value; }
        }

        public AnnotationParameterCollection AnnotationParameterCollection
        {
            get { return m_annotationParameterCollection; }
            set { m_annotationParameterCollection = value; }
        }

        public BlockCollection BlockCollection
        {
            get { return m_blockCollection; }
            set { m_blockCollection = value; }
        }

        public AttributeDefCollection AttributeDefCollection
        {
            get { return m_attributeDefCollection; }
            set { m_attributeDefCollection = value; }
        }

        public Product EtimProduct
        {
            get { return m_etimProduct; }
            set { m_etimProduct = value; }
        }

        /// <summary>
        /// Maakt in de database bestaande onderdelen aan en in de dat.-file gedefinieerde onderdelen.
        /// Er worden designerparameters en displayparameters toegevoegd.
        /// </summary>
        /// <returns>Het gemaakte onderdeel.</returns>
        public Part ToPart()
        {
            var part = null as Part;
            var partController = new PartController();
            try
            {
                // Onderdelen met een etimProduct kunnen nooit in de database bestaan
                if (IsDBPart && EtimProduct == null) 
                {
                    var manufacturerArticle = new ManufacturerArticle();
                    manufacturerArticle.ArticleNumber = ArticleNr;
                    manufacturerArticle.ManufacturerCode = ManufacturerCode;
                    // Looks up the stored part by article number and manufacturer code; its type
                    // code then decides whether it is swapped for a more specific object.
                    part = partController.GetPart(manufacturerArticle);
                    if (part != null && part.Type != null)
                    {
                        if (part.Type.Code.Equals(PartType.Radiator.Code))
                        {
                            // The radiator is read by the same article and takes over the
                            // connectors of the generic part before replacing it.
                            var radiatorController = new RadiatorController();
                            var radiator = radiatorController.getRadiator(0, manufacturerArticle);
                            radiator.Connectors = part.GetConnectors();
                            part = radiator;
                        }
                        else if (part.Type.Code.Equals(PartType.Pump.Code))
                        {
                            var pumpController = new PumpController();
                        }
                        else if (part.Type.Code.Equals(PartType.Fixture.Code))
                        {
                            var fixtureController = new Obsatia.Technics.Catalog.Elektra.ArmatuurController();
                            // If this lookup returns null, part is null again and the default-part
                            // path below runs instead.
                            part = fixtureController.getArmatuur(0, manufacturerArticle);
                        }
                    }
                }
                // Reached when the object is not a database part, carries an EtimProduct, or the
                // stored lookup found nothing.
                if (part == null)
                {
                    // In het dat.-file gedefinieerde onderdelen worden hier gemaakt

                    // Haal de eerste aansluiting
                    var firstConnector = null as LWConnector;
                    if (LWConnectorCollection != null && LWConnectorCollection.Count > 0) 
                    {
                        firstConnector = LWConnectorCollection.First();
                    }
                    //Haal knoopimpl op
                    var nodeFactory = new NodeImplementationController();
                    var nodeImpl = nodeFactory.getNodeImplementation(0, NodeImplementationCode);

                    // Haal het juiste default-symbol op
                    var componentPartController = new ComponentPartController();
                    // Writes to this object's own SubType, so its Id stays 0 after ToPart returns.
                    SubType.Id = 0;
                    // The shape comes from the first connector only; with an empty connector
                    // collection, firstConnector is null, this line throws and the catch turns it
                    // into a TechnicsException.
                    var componentParts = componentPartController.getComponentPartCollection(SubType, nodeImpl, new Shape(firstConnector.Dimension.ShapeValue));
                    if (componentParts == null || componentParts.Count.Equals(0))
                    {
                        // Returns null straight away, so no display parameters or collections from
                        // this object are applied.
                        return null;
                    }
                    // Maak de eerste default part die we vinden van de lijst aan.
                    part = partController.CreateDefaultPart(componentParts.First(), firstConnector.Dimension);
                    if (part == null)
                    {
                        return null;
                    }

                    // A missing application, or a module that is empty or "-", falls back to the
                    // "C#" and "Symbol" pair.
                    if (part.DisplayApplication == null || string.IsNullOrEmpty(part.DisplayModule) || part.DisplayModule.Equals("-"))
                    {
                        part.DisplayApplication = "C#";
                        part.DisplayModule = "Symbol";
                    }

                    part.Manufacturer = new ManufacturerController().getManufacturer(0, ManufacturerCode);
                    part.Material = new MaterialController().getHSMaterial(0, MaterialCode);
                    part.IsDBPart = false;
                    // Codes are normalised before lookup: "10" becomes "PN10" and "2,5" becomes
                    // "PN2.5"; a value already starting with "PN" only gets its comma replaced.
                    var div = PressureIncrementCode;
                    if (!string.IsNullOrEmpty(div))
                    {
                        if (!div.StartsWith("PN"))
                        {
                            div = "PN" + div;
                        }
                        part.PressureIncrement = new PressureIncrementController().getPressureIncrement(0, div.Replace(",", "."));
                    }
                    // Indien er in de database gezocht moet worden in plaats van een dat file
                    if (IsDBPart)
                    {
                        // Zoek het onderdeel met het bijbehorende aantal aansluitingen
                        var nodeImplementations = new NodeImplementationCollection();
                        nodeImplementations.Add(nodeImpl);
                        // Candidates are filtered on the first connector's port, dimension and
                        // connection method plus angle, manufacturer, node implementation, subtype
                        // and the pressure increment just resolved.
                        var partCollection = partController.GetParts(firstConnector.Port, firstConnector.Dimension, new ConnectionMethod {Code = firstConnector.ConnectionMethodCode}, Angle, null, null, null, false, new Manufacturer {Code = ManufacturerCode}, nodeImplementations, SubType, part.PressureIncrement);

                        if (partCollection != null && partCollection.Count > 0)
                        {
                            // Takes the first candidate on which every connector of this object
                            // has a port with an equal dimension; extra ports on the candidate do
                            // not matter. With connectors on ports 1 and 2, a candidate lacking
                            // port 2 or with a different size on port 1 is skipped. If none fits,
                            // part stays the default part, whose IsDBPart is false.
                            foreach (Part tmpPart in partCollection)
                            {
                                bool found = true;
                                foreach (var connector in LWConnectorCollection)
                                {
                                    var tmpCon = tmpPart.GetConnector(connector.Port);
                                    if (tmpCon != null)
                                    {
                                        if (tmpCon.Dimension.Equals(connector.Dimension))
                                        {
                                            continue;
                                        }
                                        found = false;
                                        break;
                                    }
                                    found = false;
                                    break;
                                }
                                if (found)
                                {
                                    part = tmpPart;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Only a non-database object copies its descriptive fields, GUID, angle
                        // and EtimProduct onto the default part; a matched database part keeps its
                        // own values.
                        part.ArticleNr = ArticleNr;
                        part.Description = Description;
                        part.ShortDescription = ShortDescription;
                        part.SizeDescription = SizeDescription;
                        part.URL = URL;
                        part.PartGuid = PartGuid;
                        part.EANNumber = GTIN;
                        part.IsDBPart = false;
                        part.IsUserItem = IsUserItem;
                        part.EtimProduct = EtimProduct;
                        part.Angle = Angle;
                    }

                    // Indien er niet in de database gezocht moet worden voert dan wordt de aansluiting toegevoegd
                    if (part.IsDBPart == false)
                    {
                        foreach (var connector in LWConnectorCollection)
                        {
                            var tmpCon = part.GetConnector(connector.Port);
                            tmpCon = connector.ToConnector(tmpCon);
                            tmpCon.AddDisplayParameters(partController.GetDefaultConnectorParameters(tmpCon, part.PressureIncrement));
                        }
                    }
                    // Clearing first drops any blocks the part already carried, so only this
                    // object's blocks remain.
                    part.GetBlocks().Clear();
                    part.AddBlocks(BlockCollection.CloneValues());
                }
                
                // Runs for both the stored and the built part, before the dat file's own display
                // parameters are added on top.
                partController.AddDisplayParameters(part);

                if (part != null)
                {
                    // Alle onderdelen krijgen de displayparameters van het dat-file mee.
                    part.AddDisplayParameters(DisplayParameterCollection.CloneValues());
                    part.AnnotationParameterCollection = AnnotationParameterCollection.CloneValues();
                    part.AttributeDefCollection = AttributeDefCollection.CloneValues();
                }
            }
            catch (System.Exception ex)
            {
                // The message names the article number and manufacturer code; the inner exception
                // passed on is that of the caught exception, not the caught exception itself.
                throw new TechnicsException(string.Format("{0} - {1}: error: {2}", ArticleNr, ManufacturerCode, ex.ToString()), ex.InnerException);
            }
            return part;
        }

        public virtual LWPart CloneValues()
        {
            // MemberwiseClone copies value fields and strings and shares every reference;
            // CloneReferenceMembers then replaces the shared collection references.
            var clone = this.MemberwiseClone() as LWPart;
            CloneReferenceMembers(clone);
            return clone;
        }

        /// <summary>
        /// SubType is not replaced, so the clone and the original share one SubType object.
        /// EtimProduct is replaced only when set; otherwise the clone keeps null. Overrides can
        /// replace further members.
        /// </summary>
        protected virtual void CloneReferenceMembers(LWPart newPart)
        {
            newPart.LWConnectorCollection = LWConnectorCollection.CloneValues();
            newPart.m_DisplayParameterCollection = DisplayParameterCollection.CloneValues();
            newPart.m_annotationParameterCollection = AnnotationParameterCollection.CloneValues();
            newPart.m_attributeDefCollection = AttributeDefCollection.CloneValues();
            newPart.m_blockCollection = BlockCollection.CloneValues();
            if (m_etimProduct != null)
            {
                newPart.EtimProduct = m_etimProduct.CloneValues();
            }
        }

    }
}
