/*
 * VisualBase holds a catalog part, its Revit context and its visual connectors, and turns them
 * into a Revit family and family symbol. Make3d is the main path. It builds the family name from
 * BlockName, TemplateName and the connector block names, then opens or creates a family document
 * through FamilyController and BlockComposer3d. Inside one transaction it runs the subclass
 * Compose1d/2d/3d passes and each connector's passes at detail levels chosen by VisualMode. It
 * then loads the family and picks or duplicates a symbol named after the part description. Length
 * and NlSfb are computed on first read and cached. FamilyDocument is shared between these steps
 * and is disposed and cleared when Make3d ends.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Creation;
using Autodesk.Revit.ApplicationServices;

using RalneFen.RevitLayer;
using RalneFen.Util;
using RalneFen.General.Resources;

using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using GARDENIA.Flexline.XData;

using Application = Autodesk.Revit.ApplicationServices.Application;
using Document = Autodesk.Revit.DB.Document;
using Part = Obsatia.Technics.Catalog.Part;
using Connector = Obsatia.Technics.Catalog.Connector;

namespace RalneFen.Visualisation
{
    public abstract class VisualBase: IVisual
    {
        #region private variables
      
        private Part m_part;
        private bool m_noChangeBlockName;
        /// <summary>
        /// Cached length; m_lengthComputed tells whether the cached value is valid.
        /// </summary>
        protected double m_length;
        protected bool m_lengthComputed;
        private bool m_overrideFaceBased;
        /// <summary>
        /// True once ComputeNlSfb has run or a non-null NlSfb was assigned.
        /// </summary>
        private bool m_nlSfbComputed;
        private NlSfb m_nlSfb;
        private RvtTransaction m_rvtMainTransaction;

        // Revit related
        private Application m_revit;
        private Document m_mainDocument;
        private Document m_familyDocument;
        private UIDocument m_uiDocument;

        /// <summary>
        /// Starts true. Symbol clears it in Compose3d, and Make3d merges solids only when it is
        /// still set after all passes.
        /// </summary>
        private bool m_mergeSolids = true;
        /// <summary>
        /// Read by Make3d when the family already exists: true rebuilds its content, false reuses
        /// the loaded family as is.
        /// </summary>
        private bool m_updateExistingVisual;

        private FamilyItemFactory  m_familyItemFactory;
        private FamilyItemFactory m_creationFamily;
        private FamilySymbol m_familySymbol;
        private Element m_element;

        private VisualisationMode m_visualMode = VisualisationMode.mediumAndFine;

        /// <summary>
        /// Filled by AddVisualConnector. Its order sets the order of composing in Make3d and of
        /// names appended in GetFamilyName.
        /// </summary>
        private VisualConnectorBaseCollection m_visualConnectors = new VisualConnectorBaseCollection();

        /// <summary>
        /// Set by the Compose passes, so Make3d knows which detail levels already have geometry and
        /// appends the missing levels to later passes.
        /// </summary>
        private bool m_coarseVisualised;
        private bool m_mediumVisualised;
        private bool m_fineVisualised;

        #endregion

        #region public static properties

        #endregion

        #region protected abstract properties

        /// <summary>
        /// Base of the family name in GetFamilyName, and the insert name in MakeInvisible.
        /// </summary>
        protected abstract string BlockName
        {
            get;

        }

        /// <summary>
        /// Its first character chooses the family name prefix in GetFamilyName. Make3d passes it on
        /// as the template for a new family document.
        /// </summary>
        protected abstract string TemplateName
        {
            get;
        }

        #endregion

        #region protected abstract methods

        /// <summary>
        /// Make3d calls these in order 1d (coarse), 2d (medium), 3d (fine) on the same composer
        /// inside its transaction. MakeInvisible calls only Compose3d.
        /// </summary>
        protected abstract void Compose1d(BlockComposer3d composer);
        protected abstract void Compose2d(BlockComposer3d composer);
        protected abstract void Compose3d(BlockComposer3d composer);
        
        #endregion

        #region public properties

        public bool MergeSolids
        {
            get { return m_mergeSolids; }
            set { m_mergeSolids = value; }
        }

        /// <summary>
        /// Gets/sets the part contained in this visual
        /// </summary>
        public Part Part
        {
            get { return m_part; }
            set { m_part = value; }
        }

        public bool NoChangeBlockName
        {
            get { return m_noChangeBlockName; }
            set { m_noChangeBlockName = value; }
        }

        public double Length
        {
            get
            {
                // ComputeLength runs on the first read only. The base version does nothing, so
                // Length stays 0 unless a subclass fills m_length or a value is assigned.
                if (!m_lengthComputed)
                {
                    ComputeLength();
                    m_lengthComputed = true;
                }
                return m_length; 
            }
            set
            {
                // Assigning marks the value as computed, so ComputeLength never overwrites it.
                m_length = value;
                m_lengthComputed = true;
            }
        }

        protected virtual void ComputeLength()
        {
        }

        public bool OverrideFaceBased
        {
            get { return m_overrideFaceBased; }
            set { m_overrideFaceBased = value; }
        }

        public PipeSystem PipeSystem
        {
            get;
            set;
        }

        public NlSfb NlSfb
        {
            get 
            {
                if (!this.m_nlSfbComputed)
                {
                    this.ComputeNlSfb();
                }
                return this.m_nlSfb; 
            }
            set 
            {
                // Assigning null clears the cache, so the next read recomputes. A non-null value
                // is kept as given.
                this.m_nlSfbComputed = value != null;
                this.m_nlSfb = value; 
            }
        }

        /// <summary>
        /// The pipe system's parent NlSfb comes first. Otherwise the first connector of the part
        /// with a non-empty Code is used. If neither gives a value, null is cached as computed and
        /// is not looked up again until null is assigned.
        /// </summary>
        private void ComputeNlSfb()
        {
            NlSfb nlSfb = null;

            // Prefer the Pipe System's NlSfb, but use the NlSfb of the Part if no Pipe System is used.
            if (this.PipeSystem != null && this.PipeSystem.Parent != null)
            {
                nlSfb = this.PipeSystem.Parent.NlSFB;
            }
            
            if (nlSfb == null && this.Part != null)
            {
                foreach (Connector connector in this.Part.GetConnectors())
                {
                    if (connector.NlSfb != null && !string.IsNullOrEmpty(connector.NlSfb.Code))
                    {
                        nlSfb = connector.NlSfb;
                        break;
                    }
                }
            }

            this.m_nlSfb = nlSfb;
            this.m_nlSfbComputed = true;
        }

        internal string GetTemplateName(TemplateType templateType)
        {
            return this.GetTemplateName(templateType, false);
        }

        /// <summary>
        /// Maps a template type and the NlSfb code prefix to a template name. Example: an Accessory
        /// with NlSfbCode "5710" gets "5-_CGA_Duct Accessories", and a Fitting with "6120" gets
        /// "6-_CGA_CableTray Fittings". Reading NlSfb here may trigger ComputeNlSfb.
        /// </summary>
        internal string GetTemplateName(TemplateType templateType, bool isFaceBased)
        {
            string templateName = "5-_CGA_Pipe Fittings";
            switch (templateType)
            {
                case TemplateType.Accessory:
                    templateName = "5-_CGA_Pipe Accessories";
                    if (this.NlSfb != null && !string.IsNullOrEmpty(this.NlSfb.NlSfbCode) && this.NlSfb.NlSfbCode.StartsWith("57"))
                    {
                        templateName = "5-_CGA_Duct Accessories";
                    }
                    break;
                case TemplateType.AirVent:
                    // The face-based "_f" template is chosen only when isFaceBased is true and
                    // OverrideFaceBased is false.
                    if (!this.OverrideFaceBased & isFaceBased)
                    {
                        templateName = "5-_CGA_Air Terminals_f";
                    }
                    else
                    {
                        templateName = "5-_CGA_Air Terminals";
                    }
                    break;
                case TemplateType.MechanicalEquipment:
                    templateName = "5-_CGA_Metric Mechanical Equipment";
                    break;
                case TemplateType.Fitting:
                // Unknown template types fall through to the fitting templates.
                default:
                    templateName = "5-_CGA_Pipe Fittings";
                    if (this.NlSfb != null && !string.IsNullOrEmpty(this.NlSfb.NlSfbCode))
                    {
                        if (this.NlSfb.NlSfbCode.StartsWith("57"))
                        {
                            templateName = "5-_CGA_Duct Fittings";
                        }
                        else if (this.NlSfb.NlSfbCode.StartsWith("61"))
                        {
                            templateName = "6-_CGA_CableTray Fittings";
                        }
                    }
                    break;
            }

            return templateName;
        }

        public RvtTransaction RvtMainTransaction
        {
            get { return m_rvtMainTransaction; }
            set { m_rvtMainTransaction = value; }
        }

        /// <summary>
        /// Gets/sets the Revit object
        /// </summary>
        public Application Revit
        {
            get { return m_revit; }
            set { m_revit = value; }
        }

        /// <summary>
        /// Gets/sets the main document
        /// </summary>
        public Document MainDocument
        {
            get { return m_mainDocument; }
            set { m_mainDocument = value; }
        }

        /// <summary>
        /// Gets/sets the family document
        /// </summary>
        public Document FamilyDocument
        {
            get { return m_familyDocument; }
            set { m_familyDocument = value; }
        }

        /// <summary>
        /// Gets/sets the Active Document
        /// </summary>
        public UIDocument UiDocument
        {
            get 
            {
                // Falls back to the global UIDocument on first read when none was assigned, and
                // keeps it.
                if (this.m_uiDocument == null)
                {
                    this.m_uiDocument = RevitLayerGlobal.RevObj.UIDocument;
                }
                return this.m_uiDocument; 
            }
            set { m_uiDocument = value; }
        }

        /// <summary>
        /// Only valid when using Visualisation to update existing 3D Blocks.
        /// This flag determines whether a new block will be created or the existing one updated
        /// </summary>
        public bool UpdateExistingVisual
        {
            get { return m_updateExistingVisual; }
            set { m_updateExistingVisual = value; }
        }

        /// <summary>
        /// Gets/sets the family item factory for the setup
        /// </summary>
        public FamilyItemFactory FamilyItemFactory
        {
            get { return m_familyItemFactory; }
            set { m_familyItemFactory = value; }
        }

        public FamilyItemFactory CreationFamily
        {
            set { m_creationFamily = value; }
            get { return m_creationFamily; }
        }

        /// <summary>
        /// Gets/sets the family symbol corresponding to the setup
        /// </summary>
        public FamilySymbol FamilySymbol
        {
            get { return m_familySymbol; }
            set { m_familySymbol = value; }
        }

        /// <summary>
        /// Gets/sets the element corresponding to the setup
        /// </summary>
        public Element Element
        {
            get { return m_element; }
            set { m_element = value; }
        }


        /// <summary>
        /// Looks up the plan view by name in FamilyDocument, so it only finds something while
        /// Make3d has a family document open.
        /// </summary>
        protected View GetRefLevel()
        {
            return (RvtInterface.findElement(typeof(ViewPlan), "Lower Ref. Level", FamilyDocument)) as View;
        }

        protected View Get3DView()
        {
            return RvtInterface.GetViewByName("ThreeD", FamilyDocument);
        }

        #endregion

        #region public methods

      //methiod has side-effect changing the element and for that reason. Only boolean returned and not the Revit Elememnt itselves
      public virtual bool Make3d()
      {
         // Returns true only when the whole sequence finished. Early exits for a missing family
         // document return false, and exceptions are shown through ErrorHandling instead of being
         // thrown.
         bool retval = false;
         
         // Both names depend on BlockName, TemplateName and the connectors, so the connectors must
         // be added before Make3d is called.
         var famname = GetFamilyName();
         var templatename = GetTemplateName();

         Family family = null;
         BlockComposer3d composer = null;
         // Snapshot of the update flag, handed to LoadFamily after composing.
         var update = m_updateExistingVisual;

        try
        {
            // descr is the content used to find a spesific family type for that part and make new if it does not exist 
            var descr = (Part.Manufacturer == null ? "" : Part.Manufacturer.Description + " ")
                                    + Part.ShortDescription + " " + Part.SizeDescription;
            // Example: manufacturer "Mx", short description "Tee" and size "DN50" give "mx tee
            // dn50" before illegal characters are replaced and the result is trimmed. This string
            // names the family document and the symbol.
            descr = descr.ToLower();
            descr = Util.Util.ReplaceIllegalChars(descr).Trim();

            FamilyController familyController = new FamilyController(this.UiDocument);

            // Three cases. An existing family with update set is opened and rebuilt. An existing
            // family without update is reused. A new family gets a composer and a family document.
            if (familyController.FamilyExists(famname))
            {
                if (m_updateExistingVisual)
                {
                    family = familyController.SelectedFamily;
                    this.FamilyDocument = familyController.GetDocumentForFamily(family);
                    composer = new BlockComposer3d(UiDocument, FamilyDocument, famname, templatename, descr);
                    composer.FamilyDocument = this.FamilyDocument;
                    composer.FamilyController.FamilyDocument = this.FamilyDocument;
                    // The old content is cleared first, so the recomposed geometry replaces it
                    // rather than adding to it.
                    composer.FamilyController.ClearFamilyContents(family);
                }
                else
                {
                    family = familyController.SelectedFamily;
                }
            }
            else
            {
                composer = new BlockComposer3d(UiDocument, famname, templatename, descr);
                // If the composer did not open a family document itself, one is created from the
                // template. On failure Make3d returns false with FamilyDocument cleared.
                if (composer.FamilyDocument == null)
                {
                    if (composer.CreateNewFamilyDocument(famname, templatename, descr) != Result.Succeeded)
                    {
                        FamilyDocument = null;
                        return retval; // flow out with error
                    }
                }

                FamilyDocument = composer.FamilyDocument;
                // The composer's controller is used from here on, so the later symbol lookup runs
                // on the same controller that created the family.
                familyController = composer.FamilyController;
            }

            // report error when no active (open) document for family
            if (this.FamilyDocument == null && m_updateExistingVisual && family == null)
            {
                return retval; // flow out with error
            }

            // Composing runs only with an open family document. Otherwise the existing selected
            // family is reused.
            if (FamilyDocument != null)
            {
                using (RvtTransaction rvtTransaction = new RvtTransaction(FamilyDocument, "make3d", true))
                {
                   rvtTransaction.Start();
                   composer.initComposeBase(descr);
                   composer.PipeSystem = this.PipeSystem;
                   composer.RvtTransaction = rvtTransaction;

                   composer.SetElementVisibility(FamilyElementVisibilityType.Model);

                   // Coarse pass. In initial mode the same items also get medium and fine, so
                   // geometry from Compose1d alone shows at every level.
                   composer.SetDetailLevel(FLDetailLevels.Coarse);
                   if (VisualMode == VisualisationMode.initial)
                   {
                      composer.AppendDetailLevel(FLDetailLevels.Medium);
                      composer.AppendDetailLevel(FLDetailLevels.Fine);
                   }
                   composer.SetViewDirectionAll();
                   Compose1d(composer);

                   // The medium pass runs for medium and mediumAndFine, and also whenever
                   // Compose1d produced nothing. Example: mode medium with CoarseVisualised false
                   // sets Medium, then appends Coarse and Fine.
                   if (VisualMode == VisualisationMode.medium || VisualMode == VisualisationMode.mediumAndFine || CoarseVisualised == false)
                   {
                      composer.SetDetailLevel(FLDetailLevels.Medium);
                      if (CoarseVisualised == false)
                         composer.AppendDetailLevel(FLDetailLevels.Coarse);
                      if (VisualMode == VisualisationMode.medium)
                         composer.AppendDetailLevel(FLDetailLevels.Fine);
                      // Medium items go into the "_medium" merge group. The group is cleared
                      // afterwards so later items stay out of it.
                      composer.SetMergeGroup("_medium");
                      Compose2d(composer);
                      composer.ClearMergeGroup();
                   }

                   // Fine pass. Coarse is appended only when neither earlier pass produced
                   // geometry, medium whenever the medium pass did not. Example: mediumAndFine
                   // with a Symbol that has a Display1D block gives Fine plus Medium.
                   if (VisualMode == VisualisationMode.fine || VisualMode == VisualisationMode.mediumAndFine ||
                      (VisualMode == VisualisationMode.initial && CoarseVisualised == false) ||
                      (VisualMode == VisualisationMode.medium && MediumVisualised == false))
                   {
                      composer.SetDetailLevel(FLDetailLevels.Fine);
                      if (CoarseVisualised == false && MediumVisualised == false)
                         composer.AppendDetailLevel(FLDetailLevels.Coarse);
                      if (MediumVisualised == false)
                         composer.AppendDetailLevel(FLDetailLevels.Medium);
                      Compose3d(composer);
                   }

                   foreach (VisualConnectorBase visualConnector in m_visualConnectors)
                   {
                      // Count before this connector composes, so TransformBy moves only the items
                      // this connector adds.
                      int nfirstIndex = composer.Count;
                      if (visualConnector.Visible)
                      {
                         composer.SetElementVisibility(FamilyElementVisibilityType.Model);

                         // The connector takes the part's mode, and its own passes use the same
                         // level rules as the part.
                         visualConnector.VisualMode = VisualMode;
                         if (VisualMode == VisualisationMode.medium || VisualMode == VisualisationMode.mediumAndFine)
                         {
                            composer.SetDetailLevel(FLDetailLevels.Medium);
                            if (VisualMode == VisualisationMode.medium)
                               composer.AppendDetailLevel(FLDetailLevels.Fine);
                            composer.SetMergeGroup("_medium");
                            visualConnector.Compose2d(composer);
                            composer.ClearMergeGroup();
                         }

                         if (VisualMode == VisualisationMode.fine || VisualMode == VisualisationMode.mediumAndFine ||
                            (VisualMode == VisualisationMode.medium && visualConnector.MediumVisualised == false))
                         {
                            composer.SetDetailLevel(FLDetailLevels.Fine);
                            if (visualConnector.MediumVisualised == false)
                               composer.AppendDetailLevel(FLDetailLevels.Medium);
                            visualConnector.Compose3d(composer);
                         }

                         // Connector geometry is composed in its local frame and then moved by its
                         // position and axes. An identity transform is skipped.
                         Transform transform = visualConnector.GetTransform();
                         if (!transform.IsIdentity)
                         {
                            composer.TransformBy(transform, nfirstIndex);
                         } 
                      }
                   }
               
                    // add the connectors
                    // at this point we don't know on which port this part is applied 
                    // so we add a 'nominal' connector based on position and direction of one of the connectors of the part.
                    composer.AddRvtConnectors(this.Part, this.VisualMode);

                    // Merging happens only if no pass cleared MergeSolids.
                    if (m_mergeSolids)
                        composer.MergeSolids();

                    // A DialogCloser, built with the Revit version name and three dialog captions,
                    // exists only around Commit.
                    DialogCloser dlgCloser = new DialogCloser(this.m_revit.VersionName, new string[] { "&OK", "Unjoin Elements",  "Delete Element(s)"  }, RevitLayerGlobal.RevObj.UIApplication);
                    rvtTransaction.Commit();
                    dlgCloser.Dispose();

                    // The family is loaded into the project only after the commit, using the
                    // update flag read at the start.
                    family = composer.LoadFamily(famname, update);
                }
            }
            else
            {
                family = familyController.SelectedFamily;
            }

             // Runs only when no element is set yet. The family is renamed to famname and a symbol
             // matching descr is looked up. If there is none, the family's symbol found by famname
             // is duplicated under descr.
             if (this.Element == null && family != null)
            {
                family.Name = famname;
                FamilySymbol symbol = familyController.GetSymbolFromFamily(family, descr);

                PartXData partXData = new PartXData(Part);
                if (this.PipeSystem != null)
                {
                    partXData.PipeSystem = this.PipeSystem.CloneValues();
                }

                if (symbol == null)
                {
                    FamilySymbol symbol2 = familyController.GetFamilySymbol(famname, UiDocument.Document);
                    if (symbol2 != null)
                    {
                        symbol = symbol2.Duplicate(descr) as FamilySymbol;
                    }

                }

                // Element may end up null if neither lookup finds a symbol.
                this.Element = symbol;
                familyController = null;
            }

            retval = true;
        }
        catch(System.Exception x)
        {
            ErrorHandling.ShowDefaultError(x);
        }
        finally
        {
            // Runs on every path, early returns included. FamilyDocument is disposed and cleared,
            // so it is always null after Make3d.
            if (composer != null) { composer.Dispose(); }
            if (FamilyDocument != null)
            {
                FamilyDocument.Dispose();
                FamilyDocument = null;
            }
        }
         return retval;
      }

      /// <summary>
      /// Returns the first visual connector whose Connector equals the given one by ==, or null
      /// when none matches.
      /// </summary>
      protected internal VisualConnectorBase GetVisualConnector(Connector connector)
        {
            VisualConnectorBase retval = null;
            foreach (VisualConnectorBase visualConnector in m_visualConnectors)
            {
                if (visualConnector.Connector == connector)
                {
                    retval = visualConnector;
                    break;
                }
            }
            return retval;
        }

        /// <summary>
        /// Makes part invisible
        /// <para>Called by commands that do not care about visualisation of a part</para>
        /// </summary>
        public void MakeInvisible()
        {
            string blockName = BlockName;
            string templateName = TemplateName;
            string sizeDescription = "empty";
            if (Part != null)
            {
                // An empty SizeDescription falls back to ShortDescription. Without a part the text
                // "empty" is used.
                sizeDescription = string.IsNullOrEmpty(Part.SizeDescription) ? Part.ShortDescription : Part.SizeDescription;
            }
            sizeDescription = Util.Util.ReplaceIllegalChars(sizeDescription, "\\<>/?':;*|,=\"");
            BlockComposer3d composer = new BlockComposer3d(this.UiDocument, blockName, templateName, sizeDescription);

            // Only the fine pass runs. An insert is created only when no Element exists yet.
            Compose3d(composer);
            if (Element == null)
            {
                Element = composer.CreateInsert(blockName);
            }

            composer.Dispose();
        }

        /// <summary>
        /// Retrieves the name of the family to create from the Revit document.      
        /// </summary>
        /// <returns>the family name</returns>
        public string GetFamilyName()
        {
            // Prefix by the first character of TemplateName: "6" or "E" give "NLRS_6-_ME_UN_", any
            // other gives "NLRS_5-_ME_UN_". Symbol's template starts with "M", so it gets the 5
            // prefix; an empty template leaves BlockName bare.
            string familyName = BlockName;
            if (!string.IsNullOrEmpty(TemplateName))
            {
                string templateHead = TemplateName.Substring(0, 1);
                switch (templateHead)
                {
                    case "6":
                    case "E":
                        familyName = "NLRS_6-_ME_UN_" + familyName;
                        break;
                    default:
                        familyName = "NLRS_5-_ME_UN_" + familyName;
                        break;
                }
            }


            if (!m_noChangeBlockName)
            {

                // prev is set only from the first connector, so every later name that differs from
                // the first is appended, repeats included. Names A, B, B, A give A, B and B
                // appended.
                string prev = "";
                foreach (VisualConnectorBase visualConnector in m_visualConnectors)
                {
                    string curr = visualConnector.BlockName;
                    if (!curr.Equals(prev))
                    {
                        familyName += visualConnector.BlockName;
                    }
                    if (string.IsNullOrEmpty(prev))
                    {
                        prev = curr;
                    }
                }

            }
     
            return familyName;
        }

        /// <summary>
        /// Retrieves the template string to be used for creation of the family        
        /// </summary>
        /// <returns>The template string to retrieve the template file</returns>
        public string GetTemplateName()
        {
                return TemplateName;
            
        }

        public VisualisationMode VisualMode
        {
            get { return m_visualMode; }
            set { m_visualMode = value; }
        }

        /// <summary>
        /// Set by Compose1d and read by Make3d to decide whether later passes must cover coarse.
        /// </summary>
        public bool CoarseVisualised
        {
            get { return m_coarseVisualised; }
            set { m_coarseVisualised = value; }
        }

        public bool MediumVisualised
        {
            get { return m_mediumVisualised; }
            set { m_mediumVisualised = value; }
        }

        public bool FineVisualised
        {
            get { return m_fineVisualised; }
            set { m_fineVisualised = value; }
        }
    
        #endregion

        #region public methods

        /// <summary>
        /// Adds a visualconnection to the visual
        /// </summary>
        /// <param name="item">the connection to add</param>
        public void AddVisualConnector(VisualConnectorBase item)
        {
            // Appends without checking for duplicates. Connectors must be added before
            // GetFamilyName or Make3d runs.
            m_visualConnectors.Add(item);
        }

        #endregion

        #region protected methods

        protected VisualBase()
        {
        }

        #endregion
    }
}
