/*
 * Builds a Revit family document out of geometry, connectors and nested families, and can place
 * the finished family in the project document. A constructor either creates a new family document
 * from a template or adopts one that is passed in or already exists. initComposeBase must then run
 * before sketch planes or nested instances are created, because it fetches the family creation
 * factory. AddEntity records elements, and for GenericForms it records a boolean operation in a
 * default table or in a table for the current merge group key. InternalMergeSolids combines each
 * of those sets and resets all tracking. The transform helpers split a Transform into three axis
 * angles, rotate about the Y, Z and X axes in that order, and then move by the transform origin.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

//require UIAPI for selection of faces etc.

using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using Domain = Obsatia.Technics.Catalog.Domain;
using PartType = Obsatia.Technics.Catalog.PartType;

using RalneFen.General.Resources;

using RalneFen.Util;

using RalneFen.Definitions;
using RalneFen.RevitLayer;
using Material = Autodesk.Revit.DB.Material;

 


namespace RalneFen.Visualisation
{
	public class BlockComposerBase
	{
		//fields
		private ArrayList m_elements = new ArrayList();
		/// <summary>
		/// Maps each GenericForm added while no merge group key is set to its
		/// BooleanOperationTypeExt. Hashtable.Add throws ArgumentException if the same element is
		/// added twice.
		/// </summary>
		private Hashtable m_solid3dOperations = new Hashtable();
		/// <summary>
		/// One element-to-operation table per merge group key. AddEntity creates a table the first
		/// time its key is used.
		/// </summary>
		private Dictionary<string, Hashtable> m_mergeGroupTables = new Dictionary<string, Hashtable>();

		/// <summary>
		/// The most recent GenericForm passed to AddEntity. The material parameter is set on it.
		/// </summary>
		protected GenericForm m_lastForm;

        protected Category m_familyCategory;
        protected Color m_lineColor;
		
		/// <summary>
		/// Copied from the family controller after each LoadFamily call.
		/// </summary>
		private string m_savedTempFileName = "";
		public string SavedTempFileName 
		{
			set 
			{
				m_savedTempFileName = value;
			}
			get { return m_savedTempFileName; }
		}
		/// <summary>
		/// An empty string sends new forms to m_solid3dOperations. Any other value sends them to
		/// that key's table in m_mergeGroupTables.
		/// </summary>
		protected string m_mergeGroupKey = "";
		
		private string m_typeName = "";

		/// <summary>
		/// Holds the reason CreateNewFamilyDocument failed. The constructors compare it with the
		/// FamilyExisted resource string to decide whether to show an error.
		/// </summary>
		private string m_errorMessage = "";


		//Clean-up
		private bool m_disposed = false;

		//Application objects
		private Autodesk.Revit.ApplicationServices.Application m_revit;
		/// <summary>
		/// Stays null until initComposeBase runs. CreateSketchPlane and AddFamilyInternal depend on
		/// it.
		/// </summary>
		private Autodesk.Revit.Creation.FamilyItemFactory m_creationFamily;		

		/// <summary>
		/// Built over whatever family document the constructor ends up with, even when creation
		/// failed.
		/// </summary>
		internal Creation RvtCreation;
	

		//Database-related Fields
		private UIDocument m_uiDocument;

		/// <summary>
		/// Holds a document created from a template, the document of an existing family, or a
		/// document passed to the constructor.
		/// </summary>
		private Document m_familyDocument;
		public Document FamilyDocument 
		{
			set 
			{
				m_familyDocument = value;
			}
			get { return m_familyDocument; }
		}

		/// <summary>
		/// The project document of the UI document. CreateInsert places instances here, not in the
		/// family document.
		/// </summary>
		private Document m_mainDocument;
		public Document MainDocument 
		{
			get { return m_mainDocument; }
		}
			
        protected Material m_material;
		/// <summary>
		/// Material is applied only when this flag is true and m_material is not null.
		/// </summary>
		private bool m_applyMaterial = false;
		public bool ApplyMaterial 
		{
			set 
			{
				m_applyMaterial = value;
			}
			get { return m_applyMaterial; }
		}

	    protected string m_subCategoryName;
        protected Category m_subCategory;
		private bool m_applySubCategory = false;
	    public bool ApplySubCategory 
		{
			set 
			{
				m_applySubCategory = value;
			}
			get { return m_applySubCategory; }
	    }
 
		#region transaction
		private bool m_ownTransaction = false; // NOTE: start with false because a standard block will have no own transaction automatic
		private RvtTransaction m_rvtTransaction;
		/// <summary>
		/// On first read, lazily creates a transaction named "Compose" over the FamilyDocument
		/// current at that moment. Setting FamilyDocument later does not rebind an existing
		/// transaction. DisposeDocument reads this property, so disposing can create a transaction
		/// just to dispose it.
		/// </summary>
		public RvtTransaction RvtTransaction 
		{
			get 
			{ 
				if (m_rvtTransaction == null) 
				{
                    m_rvtTransaction = new RvtTransaction(FamilyDocument, "Compose", m_ownTransaction);
				}
				return m_rvtTransaction; 
			}
			set 
			{
				m_rvtTransaction = value;
			}
		}

		private void StartRvtTransaction()
		{
            if (m_rvtTransaction == null)
            {
                // Same lazy creation as the getter, followed by Start.
                m_rvtTransaction = new RvtTransaction(FamilyDocument, "Compose", m_ownTransaction);
            }
			m_rvtTransaction.Start();
		}

		#endregion

		/// <summary>
		/// Created from the UI document. Each constructor then binds it to the chosen family
		/// document.
		/// </summary>
		private FamilyController m_familyController;
		public FamilyController FamilyController 
		{
			get { return m_familyController; }
		}

		/// <summary>
		/// Set as a side effect of Exists, so call Exists before reading this property.
		/// </summary>
		private Family m_existingFamily;
		public Family ExistingFamily 
		{
			get { return m_existingFamily; }
			set 
			{
				m_existingFamily = value;
			}
		}
		private CombinableElementArray m_combineElements;

        public PipeSystem PipeSystem { get; set; }

        /// <summary>
        /// CreateSketchPlane
        /// Create the sketch plane for modeling
        /// </summary>
        /// <returns></returns>
        internal SketchPlane CreateSketchPlane(mXYZ normal, mXYZ origin)
        {
            // Builds a geometry plane from the normal and origin, then a sketch plane through the
            // family creation factory. Either step returning null throws Exception.
            // initComposeBase must have run so that m_creationFamily is set.
            Plane geometryPlane = baseLess.CreatePlane(normal.ToXYZ(), origin.ToXYZ());
            if (geometryPlane == null)
            {
                throw new Exception("Create the geometry plane failed.");
            }
            // Create the sketch plane from Plane object
            SketchPlane sketchPlane = RvtCreation.CreateSketchPlane(m_creationFamily, geometryPlane);
            if (sketchPlane == null)
            {
                throw new Exception("Create the sketch plane failed.");
            }
            return sketchPlane;
        }

		//Methods
		
		#region construction/destructor
       

		public BlockComposerBase(UIDocument uiDocument, string familyName, string templateName, string typeName)
		{
			//Initialize values.
			m_uiDocument = uiDocument;
			// Gets the database Application from UIApplication.Application. NewFamilyDocument is
			// called on it.
			m_revit = uiDocument.Application.Application;
			m_mainDocument = uiDocument.Document;
			
			//Create our family controller and family document
			m_familyController = new FamilyController(m_uiDocument);
            // A failure does not stop construction. m_familyDocument may stay null, for example
            // when the template is missing, or may hold an existing family's document. The error
            // dialog is skipped only for the FamilyExisted case.
            Result result = CreateNewFamilyDocument(familyName, templateName, typeName);
            if (result != Result.Succeeded)
            {
                if (!m_errorMessage.Equals(RalneFenResourceManager.GetResourceString("FamilyExisted")))
                {
                    ErrorHandling.ShowDefaultError(m_errorMessage);
                }
            }

			// The controller and Creation are bound to the resulting document even after a
			// failure, so check FamilyDocument before composing.
			m_familyController.FamilyDocument = m_familyDocument;
			RvtCreation = new Creation(m_familyDocument);
		}

		
		/// <summary>
		/// A non-null familyDocument is used directly, with no existence check or template lookup.
		/// A null one falls back to the same creation path as the other constructor.
		/// </summary>
		public BlockComposerBase (UIDocument uiDocument, Document familyDocument, string familyName, string templateName, string typeName)
		{
			//Initialize values.
			m_uiDocument = uiDocument;
			m_revit = uiDocument.Application.Application;
			m_mainDocument = uiDocument.Document;
			
			//Create our family controller and family document
			m_familyController = new FamilyController(m_uiDocument);

            // A family document passed in is used as is.
            if (familyDocument != null)
            {
                m_familyDocument = familyDocument;
            }
            else
            {
                Result result = CreateNewFamilyDocument(familyName, templateName, typeName);
                if (result != Result.Succeeded)
                {
                    if (!m_errorMessage.Equals(RalneFenResourceManager.GetResourceString("FamilyExisted")))
                    {
                        ErrorHandling.ShowDefaultError(m_errorMessage);
                    }
                }
            }
			m_familyController.FamilyDocument = m_familyDocument;
			RvtCreation = new Creation(m_familyDocument);
		}
		// finalizer calls the virtual cleanup
		~BlockComposerBase()
		{
			// Passing false means the finalizer never touches Revit objects. The document is
			// closed only through an explicit Dispose call.
			Dispose(false);
		}

		#region IDisposable Members
		public void Dispose()
		{
			Dispose(true);
			// Cleanup has already run, so the finalizer is no longer needed.
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// The m_disposed guard makes a second Dispose call do nothing.
			if (!m_disposed)
			{
				//Call the cleanup that we can overide
				if (disposing)
				{
					DisposeDocument();
				}
				m_disposed = true;
			}
		}

		private void DisposeDocument()
		{
			//close our transaction
			if (m_familyDocument != null)
			{
				try
				{
					// Disposes the transaction, then closes the family document without saving and
					// releases it. Any exception is shown, and the tracking lists below are still
					// cleared.
					RvtTransaction.Dispose();
					m_familyDocument.Close(false);
					m_familyDocument.Dispose();
				}
				catch (Exception ex)
				{
					ErrorHandling.ShowDefaultError(ex);
				}
			}

			// Clears the element list and the default operation table. Merge group tables are left
			// as they are.
			m_elements.Clear();
			m_solid3dOperations.Clear();
		}
		#endregion //IDisposable Members

		#endregion //construction/destructor


		/// <summary>
		/// Resolves the family type: the current type by default, or the named type when typeName
		/// is given. If the named type is not found, NewType creates it. For example, typeName "A"
		/// that is missing adds a type "A". The local familyType is not kept, so the lasting
		/// effects are the possible new type, the creation factory and a fresh
		/// CombinableElementArray. NewType changes the document and so needs an open transaction.
		/// </summary>
		public void initComposeBase(string typeName)
		{

			FamilyType familyType;
			FamilyManager familyManager = m_familyDocument.FamilyManager;

			
			familyType = familyManager.CurrentType;

            if (!string.IsNullOrEmpty(typeName))
            {
                familyType = RvtInterface.GetFamilyTypeByName(typeName, FamilyDocument);
            }

			if ((familyType == null) && (!string.IsNullOrEmpty(typeName)))
			{
				familyType = familyManager.NewType(typeName);
			}
			m_creationFamily = m_familyDocument.FamilyCreate;
			m_combineElements = new CombinableElementArray();
		}
		
		/// <summary>
		/// Creates a new, empty family document from the RVT file template selected
		/// in our list of folders and templates in the Revit environment
		/// </summary>
		/// <param name="templateName">Name of the empty family template</param>
		/// <param name="typeName">Name of the family type to be loaded</param>
		public Result CreateNewFamilyDocument(string familyName, string templateName, string typeName)
		{
            // init result
            Result result = Result.Failed;
			
			//This app requires a valid database, the family editor is not running,
			//family does not already exist, and we have an empty block
			
			// app cannot edit family file, document is already a family document
			if (m_mainDocument.IsFamilyDocument)
			{
				// A project document is required as the host. Returns Failed when the active
				// document is itself a family.
				m_errorMessage = RalneFenResourceManager.GetResourceString("BaseDocumentIsFamily");
				return result;
			}

			//Family exists
			if (m_familyController.FamilyExists(familyName))
			{
				//Ok, it exists so we need to set our m_familyDocument
				//to the existing RVT document
				m_familyDocument = m_familyController.GetDocumentForFamily(m_familyController.SelectedFamily);
				//But we won't step on the family, we'll return with an error
				m_familyController.FamilyDocument = m_familyDocument;

				//Return with an information message
				m_errorMessage = RalneFenResourceManager.GetResourceString("FamilyExisted");
				// On this path m_familyDocument is the existing family's document and the
				// controller is bound to it, yet Failed is still returned. The constructors
				// recognise this message and show no dialog.
				return result;
			}

			//construct template path
			if (String.IsNullOrEmpty(templateName))
			{
				// Falls back to the template name stored in resources when none is given.
				templateName = RalneFenResourceManager.GetResourceString("DefaultTemplate");
			}
			
			try
			{

                // The template file name is templateName plus the extension resource. The
                // controller resolves it to a full path, and an empty result reports
                // TemplateFileNotFound with the name.
                string templatePath = m_familyController.GetFamilyTemplatePath(templateName + RalneFenResourceManager.GetResourceString("TemplateExtension"));

				if (String.IsNullOrEmpty(templatePath))
				{
					m_errorMessage = String.Format(RalneFenResourceManager.GetResourceString("TemplateFileNotFound"), templateName);
					return result;
				}				

				// Creates an unsaved family document from the template. Adding and placing
				// elements in it needs initComposeBase to have run.
				m_familyDocument = m_revit.NewFamilyDocument(templatePath);
                
				//Make sure we created it
				if (m_familyDocument == null)
				{
					m_errorMessage = RalneFenResourceManager.GetResourceString("NoCreateFamilyDocument");
					return result;
				}
                result = Result.Succeeded;
			}
			catch (Exception ex)
			{
				// Exceptions become a stored message and a Failed result instead of propagating.
				m_errorMessage = ex.Message;
				return result;
			}
            return result;
		}
		#region mergeSolids
		protected void AddEntity(Element entity)
		{
			// Uses BoolUnite by default, so the element takes part in merging.
			AddEntity(entity, BooleanOperationTypeExt.BoolUnite);
		}

		/// <summary>
		/// A null element is ignored. Every other element is added to m_elements, and the
		/// subcategory is applied when a name is set and ApplySubCategory is true. Material and
		/// merge table entries apply only to GenericForms. For example, a ModelText is tracked and
		/// gets a subcategory, but InternalMergeSolids later drops it.
		/// </summary>
		protected void AddEntity(Element element, BooleanOperationTypeExt solid3dOperation)
		{
			if (element == null)
			{
				return;
			}
			m_elements.Add(element);
			GenericForm form = element as GenericForm;
			
			if (!String.IsNullOrEmpty(m_subCategoryName) && m_applySubCategory)
			{
				// If the family has no owner family, or AddSubCategory fails, m_subCategory keeps
				// whatever value an earlier call left in it.
				Family family = FamilyDocument.OwnerFamily;
				if (family != null)
				{
					Category parentCategory = baseLess.GetFamilyCategory(family);
					AddSubCategory(parentCategory);
				}
				// Forms and model text take the Category itself. Symbolic and model curves take
				// its projection GraphicsStyle.
				if (m_subCategory != null && element is GenericForm)
				{
					((GenericForm) element).Subcategory = m_subCategory;
				}
				else if (m_subCategory != null && element is ModelText)
				{
					((ModelText)element).Subcategory = m_subCategory;
				}
				else if (m_subCategory != null && element is SymbolicCurve)
				{
					((SymbolicCurve)element).Subcategory = m_subCategory.GetGraphicsStyle(GraphicsStyleType.Projection);
				}
				else if (m_subCategory != null && element is ModelCurve)
				{
					((ModelCurve)element).Subcategory = m_subCategory.GetGraphicsStyle(GraphicsStyleType.Projection);
				}
                
			}
			if (form != null)
			{
				m_lastForm = form;
				if (m_material != null && m_applyMaterial)
				{
					Parameter materialParam;
					// The material is set only when the form has the material parameter and that
					// parameter stores an ElementId.
					materialParam = Revit20xx.baseLess.GetParameter(m_lastForm, RevitBuiltInParameter.MATERIAL_ID_PARAM);
					if (materialParam != null)
					{
                        if (Revit20xx.baseLess.GetParameterType(materialParam.Definition) == RevitParameterType.ElementId)
						{
							materialParam.Set(m_material.Id);
						}
					}
				}
				// Hashtable.Add throws if the same form is added twice to the same table.
				if (String.IsNullOrEmpty(m_mergeGroupKey))
				{
					m_solid3dOperations.Add(element, solid3dOperation);
				}
				else
				{
					if (!m_mergeGroupTables.ContainsKey(m_mergeGroupKey))
					{
						m_mergeGroupTables.Add(m_mergeGroupKey, new Hashtable());
					}
					m_mergeGroupTables[m_mergeGroupKey].Add(element, solid3dOperation);
				}
			}
		}

	
		#endregion mergeSolids

		#region attributes
	

		#endregion attributes

		#region families

		/// <summary>
		/// Looks up the family by name and stores the controller's SelectedFamily in
		/// ExistingFamily, whether or not the lookup succeeded.
		/// </summary>
		public bool Exists(string familyName)
		{
			bool bExists = m_familyController.FamilyExists(familyName);
			m_existingFamily = m_familyController.SelectedFamily;
			return bExists;
		}

		public FamilySymbol LoadIntoDatabase(string familyName)
		{
			return LoadFamilySymbol(familyName);
		}

		public FamilyInstance CreateInsert(string familyName)
		{
			return CreateInsert(familyName,mXYZ.Zero);
		}

		/// <summary>
		/// Loads the family symbol by name and places a non-structural instance in the project
		/// document at the given position. Returns null when no symbol is found.
		/// </summary>
		public FamilyInstance CreateInsert(string familyName, mXYZ position)
		{

			//Fetch our family definition and add insert familyName into current space
			FamilySymbol familySymbol = LoadFamilySymbol(familyName);
			
			if (familySymbol == null)
			{
				return null;
			}

			return m_mainDocument.Create.NewFamilyInstance(position.ToXYZ(), familySymbol,StructuralType.NonStructural);
		}

        public FamilyInstance CreateInsert(FamilySymbol familySymbol, mXYZ position)
        {
            if (familySymbol == null)
            {
                return null;
            }

            // Revit requires a family symbol to be active before instances can be placed from it.
            baseLess.ActivateFamilySymbol(familySymbol);

            return m_mainDocument.Create.NewFamilyInstance(position.ToXYZ(), familySymbol, StructuralType.NonStructural);
        }

		/// <summary>
		/// Returns false only when no family parameter has this name. If the parameter accepts
		/// formulas, value.ToString() is written as a formula: strings are wrapped in quotes, and
		/// for doubles commas become dots. For example, 2.5 printed as "2,5" under a comma culture
		/// becomes "2.5". Otherwise value must be a boxed double or int matching the storage type,
		/// or the cast throws. A null value throws at ToString. ElementId storage sets nothing but
		/// still returns true.
		/// </summary>
		internal bool SetParameterValue(string parameterName, object value)
		{
            bool result = false;
			FamilyManager familyManager = FamilyDocument.FamilyManager;
			FamilyParameter parameter = familyManager.get_Parameter(parameterName);
			if (parameter == null)
			{
				return result;
			}
			if (parameter.CanAssignFormula)
			{
				string formula = value.ToString();
				if (parameter.StorageType == StorageType.String)
				{
					formula = "\"" + formula + "\"";
				
                }
				else if (parameter.StorageType == StorageType.Double)
				{
					formula = formula.Replace(",", ".");
				}
				familyManager.SetFormula(parameter, formula);
				result = true;
			}
			else
			{
				if (parameter.StorageType == StorageType.String)
				{
					familyManager.Set(parameter, value.ToString());
				}
				else if (parameter.StorageType == StorageType.Double)
				{
					familyManager.Set(parameter, ((double) value));
				}
				else if (parameter.StorageType == StorageType.Integer)
				{
					familyManager.Set(parameter, ((int) value));
				}
				result = true;
			}
            return result;
		}
		#region familyloading
		/// <summary>
		/// Loads the family through the controller and copies its temp file name into
		/// SavedTempFileName.
		/// </summary>
		public Family LoadFamily(string familyName, bool allowUpdate)
		{
			Family family = m_familyController.LoadFamily(familyName, allowUpdate);
			m_savedTempFileName = m_familyController.SavedTempFileName;
			return family;
		}

		public FamilySymbol LoadFamilySymbol(string familyName)
		{
			return m_familyController.LoadFamilySymbol(familyName);
		}
		#endregion familyloading
		#endregion

		#region layers
		private void CheckLayer()
		{
		}

		private void CheckLayer(string layerName)
		{
		}
		#endregion
		#region blocks
		public void UpdateInsert(Element ent, string blockName)
		{
		}
		#endregion blocks


		#region attributeDefs
		#endregion attributeDefs

		#region general
		/// <summary>
		/// The number of tracked elements. It drops to zero after InternalMergeSolids or Dispose.
		/// </summary>
		public int Count
		{
			get
			{
				return m_elements.Count;
			}
		}
		#endregion general


		#region mergeSolids
		/// <summary>
		/// Runs after a batch of AddEntity calls. Non-GenericForm elements are dropped first. Each
		/// remaining form with an operation other than BoolNone goes to the default set or to its
		/// group's set; the specific operation is not passed on. For example, A (default, unite), B
		/// and C (group "g", C set to BoolNone) and D (default, BoolNone) give the sets [A] and
		/// [B]. Neither set has two members, so nothing is combined. All tracking is then cleared,
		/// but m_mergeGroupKey stays set.
		/// </summary>
		protected void InternalMergeSolids()
		{
			// Removes non-GenericForm elements before the loop so that only forms are considered
			// for merging.
			RemoveNonGenericFormElements();
			ElementArray mergables = new ElementArray();
			Dictionary<string, ElementArray> mergableGroups = new Dictionary<string, ElementArray>();
			foreach (KeyValuePair<string, Hashtable> tableByKey in m_mergeGroupTables)
			{
				// Creates an empty set for every group in advance, so the append below always
				// finds one.
				mergableGroups.Add(tableByKey.Key, new ElementArray());
			}
            
			foreach (Element element in m_elements)
			{
				if (m_solid3dOperations.Contains(element))
				{
					if ((BooleanOperationTypeExt) m_solid3dOperations[element] != BooleanOperationTypeExt.BoolNone)
					{
						mergables.Append(element);
					}
					continue;
				}
				else
				{
					foreach (KeyValuePair<string, Hashtable> tableByKey in m_mergeGroupTables)
					{
						Hashtable table = (Hashtable) tableByKey.Value;
						if (table.Contains(element))
						{
							if ((BooleanOperationTypeExt) table[element] == BooleanOperationTypeExt.BoolNone)
							{
								// The first table that contains the element decides its fate.
								// BoolNone leaves it out of every set.
								break;
							}
							else
							{
								mergableGroups[tableByKey.Key].Append(element);
							}
							break;
						}
					}
				}
			}

			//Merge all defaults
			MergeSolids(mergables);

			//Merge all mergeable groups
			foreach (KeyValuePair<string, ElementArray> elements in mergableGroups)
			{
				// Each group is combined on its own, so solids from different groups, or from a
				// group and the default set, are never joined together.
				MergeSolids(elements.Value);
				elements.Value.Clear();
			}
			mergables.Clear();

			// Clearing everything means the next AddEntity starts a new batch.
			m_solid3dOperations.Clear();
			m_mergeGroupTables.Clear();

			m_elements.Clear();
		}

		#endregion mergeSolids

		#region solids
        /// <summary>
        /// Keeps only CombinableElements and combines them when there are at least two. Returns
        /// Succeeded, or throws ApplicationException carrying the full text of the original
        /// exception.
        /// </summary>
        private Result MergeSolids(ElementArray elements)
        {
            // initial result
            Result result = Result.Failed;
			try
			{
                
				// Append all of the Solids to the merge container
				// And prepare other elements for further addition
				CombinableElementArray combinables = new CombinableElementArray();				
				foreach (Element element in elements)
				{
					if (element is CombinableElement)
					{
						CombinableElement combinable = element as CombinableElement;
						combinables.Append(combinable);
					}
				}
				
				if (combinables.Size > 1)
				{
					// Try to merge all the Solids together as possible
					m_familyDocument.CombineElements(combinables);
				}
            result = Result.Succeeded;
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.ToString());
			}
            return result;
		}
		#endregion solids
		#region connectors

		public ConnectorElement CreateTypedConnector(PlanarFace planarFace, NlSfb nlsfb, Shape shape, Domain domain, RvtConnectorType rvtConnectorType, PartType partType, Element sourceToCopy)
		{
			// Passes the face's Reference to the overload below.
			return CreateTypedConnector(planarFace.Reference, nlsfb, shape, domain, rvtConnectorType, partType, sourceToCopy);
		}

		/// <summary>
		/// Creates a connector on the referenced face. When the caller passes Invalid or None, the
		/// connector type is chosen from the NlSfb code. An empty Code gives Pipe. A code starting
		/// "57" gives Duct, "61" gives CableTray, "65" gives Pipe, any other "6" gives Electrical,
		/// and everything else gives Pipe. For example, "6110" gives a cable tray and "6510" gives
		/// a pipe. "61" and "65" must be tested before "6". Conduit is only produced when the
		/// caller asks for it.
		/// </summary>
		public ConnectorElement CreateTypedConnector(Reference reference, NlSfb nlsfb, Shape shape, Domain domain, RvtConnectorType rvtConnectorType, PartType partType, Element sourceToCopy)
		{
			ConnectorElement connectorElement = null;
			Parameter parameter = null;
			int flowDirection = 0;
            
			RvtConnectorType connectorType = rvtConnectorType;

			//For convenience
			DBClasses rvtDBClasses = new DBClasses(m_familyDocument);

			//Declare type is not allowed as yet, so need to evaluate this item.
			if (connectorType == RvtConnectorType.Invalid || connectorType == RvtConnectorType.None)
			{
                if (nlsfb == null || string.IsNullOrEmpty(nlsfb.Code))
                {
                    connectorType = RvtConnectorType.Pipe;
                }
                else if (nlsfb.NlSfbCode.Substring(0, 2).Equals("57"))
                {
                    connectorType = RvtConnectorType.Duct;
                }
                else if (nlsfb.NlSfbCode.StartsWith("61"))
                {
                    connectorType = RvtConnectorType.CableTray;
                }
				else if (nlsfb.NlSfbCode.StartsWith("65"))
				{
					// 650 should end up as Pipe Connector and not as Electrical Connector
					connectorType = RvtConnectorType.Pipe;
				}
                else if (nlsfb.NlSfbCode.StartsWith("6"))
                {
                    connectorType = RvtConnectorType.Electrical;
                }
				else if (nlsfb.NlSfbCode.StartsWith("5"))
				{
					connectorType = RvtConnectorType.Pipe;
				}
				else
				{
					connectorType = RvtConnectorType.Pipe;
				}
                
			}

			//Create the appropriate RVT connector
			if (connectorType == RvtConnectorType.Duct)
			{
				// The duct helper returns both the system type and a flow direction. shape.Value
				// supplies the connector profile.
				connectorElement = rvtDBClasses.CreateDuctConnector(reference, GetDuctSystemType(nlsfb, domain, out flowDirection), shape.Value);
                
				//Get the flow direction parameter
				parameter = Revit20xx.baseLess.GetParameter(connectorElement, RevitBuiltInParameter.RBS_DUCT_FLOW_DIRECTION_PARAM);
			}
			else if (connectorType == RvtConnectorType.Electrical)
			{
				connectorElement = rvtDBClasses.CreateElectricalConnector(reference, GetElectricalSystemType(nlsfb, domain));
			}
			else if (connectorType == RvtConnectorType.CableTray)
			{
				connectorElement = rvtDBClasses.CreateCableTrayConnector(reference);
			}
			else if (connectorType == RvtConnectorType.Conduit)
			{
				connectorElement = rvtDBClasses.CreateConduitConnector(reference);
			}
			else if (connectorType == RvtConnectorType.Pipe)
			{
				connectorElement = rvtDBClasses.CreatePipeConnector(reference, GetPipeSystemType(nlsfb, domain, out flowDirection, partType));

				//Get the flow direction parameter
				parameter = Revit20xx.baseLess.GetParameter(connectorElement, RevitBuiltInParameter.RBS_PIPE_FLOW_DIRECTON_PARAM);
			}
			else
			{
				// Any other connector type ends up as a pipe connector with an undefined system
				// type.
				connectorElement = rvtDBClasses.CreatePipeConnector(reference, PipeSystemType.UndefinedSystemType);
			}
            
			//Set the type parameter
			if ((nlsfb != null))
			{
				// The description is the NlSfb Description, or its Code when the description is
				// empty.
				RvtInterface.SetParamValue(connectorElement, RevitBuiltInParameter.RBS_CONNECTOR_DESCRIPTION, (string.IsNullOrEmpty(nlsfb.Description)? nlsfb.Code : nlsfb.Description));
			}

			// A flow direction parameter is fetched only for duct and pipe connectors. It is
			// written only when writable. The helpers produce only 0, 1 or 2, so the >= 0 test
			// passes for each of them.
			if (parameter != null)
			{
				if (!parameter.IsReadOnly)
				{
					if (flowDirection >= 0)
					{
						parameter.Set(flowDirection);
					}
				}
			}

			return connectorElement;
		}
		






		//Evaluate our connector type to a Revit DuctSystemType based upon code, domain, and shape
		private DuctSystemType GetDuctSystemType(NlSfb nlsfb, Domain domain, out int flowDirection)
		{
			// Starts at Global, or Fitting for the Hulpstuk domain. Without a "57" code the method
			// returns that value unchanged.
			flowDirection = 0;
			DuctSystemType systemType = DuctSystemType.Global;

			//Short circuit when the connector is a Ntap voor hulpstuk;
			if (domain != null && domain.Code.Equals(Domain.Hulpstuk.Code))
			{
				systemType = DuctSystemType.Fitting;
			}

			//Short circuit evaluation and return undefined if NlSfb code doesn't align with duct
			if (nlsfb == null || String.IsNullOrEmpty(nlsfb.NlSfbCode) || !nlsfb.NlSfbCode.Substring(0, 2).Equals("57"))
			{
				return systemType;
			}

			//Evaluate duct system, er, type as it were
			if (domain != null && domain.Code.Equals(Domain.Debiet.Code))
			{
                // Only for the Debiet domain. Characters 2 and 3 of the code pick the type, so the
                // code needs at least four characters. For example, "5771" gives SupplyAir with
                // flow 1, and "5772" gives ReturnAir with flow 2. An unlisted pair gives
                // UndefinedSystemType.
                switch (nlsfb.NlSfbCode.Substring(2, 2))
                {
                    case "71":
                        systemType = DuctSystemType.SupplyAir;
                        flowDirection = 1;
                        break;
                    case "72":
                        systemType = DuctSystemType.ReturnAir;
                        flowDirection = 2;
                        break;
                    case "76":
                        systemType = DuctSystemType.ExhaustAir;
                        flowDirection = 2;
                        break;
                    default:
                        systemType = DuctSystemType.UndefinedSystemType;
                        break;
                }
			}

			return systemType;
		}
		//Evaluate our connector type to a Revit PipeSystemType based upon code, domain, and part type
		private PipeSystemType GetPipeSystemType(NlSfb nlsfb, Domain domain, out int flowDirection, PartType partType)
		{
			// Starts at Global, or Fitting for Hulpstuk. Codes not starting with "5" return that
			// value.
			flowDirection = 0;
            
			PipeSystemType systemType = PipeSystemType.Global;

			//Short circuit when the connector is a Ntap voor hulpstuk;
			if ((domain != null) && (domain.Code.Equals(Domain.Hulpstuk.Code)))
			{
				systemType = PipeSystemType.Fitting;
			}

			//Short circuit evaluation and return if NlSfb code doesn't align with 5
			if ((nlsfb == null) || (String.IsNullOrEmpty(nlsfb.NlSfbCode)) || (!nlsfb.NlSfbCode.Substring(0, 1).Equals("5")))
			{
				return systemType;
			}

			//Evaluate pipe system
			if ((domain != null) && (domain.Code.Equals(Domain.Debiet.Code)) || (partType != null && partType.Code.Equals(PartType.RadiatorConnectionSet.Code)))
			{
				if (nlsfb.NlSfbCode.Equals("5611"))
				{
					systemType = PipeSystemType.SupplyHydronic;
					flowDirection = 1;
				}
				else if (nlsfb.NlSfbCode.Equals("5612"))
				{
					systemType = PipeSystemType.ReturnHydronic;
					flowDirection = 2;
				}
				else if (nlsfb.NlSfbCode.Substring(0, 3).Equals("531"))
				{
					systemType = PipeSystemType.DomesticColdWater;
				}
				else if (nlsfb.NlSfbCode.Substring(0, 3).Equals("532"))
				{
					systemType = PipeSystemType.DomesticHotWater;
				}
				else if (nlsfb.NlSfbCode.Substring(0, 2).Equals("52"))
				{
					systemType = PipeSystemType.Sanitary;
				}
			}

			return systemType;
		}
		/// <summary>
		/// Codes not starting with "6" stay UndefinedSystemType.
		/// </summary>
		private ElectricalSystemType GetElectricalSystemType(NlSfb nlsfb, Domain domain)
		{
			ElectricalSystemType systemType = ElectricalSystemType.UndefinedSystemType;

			//Short circuit evaluation and return if NlSfb code doesn't align with 6
			if (nlsfb == null || string.IsNullOrEmpty(nlsfb.NlSfbCode) || !nlsfb.NlSfbCode.StartsWith("6"))
			{
				return systemType;
			}

			//Evaluate type of electrical connector
			if (nlsfb.NlSfbCode.Equals("6421"))
			{
				systemType = ElectricalSystemType.Communication;
			}
			else if (nlsfb.NlSfbCode.Substring(0, 3).Equals("642"))
			{
				systemType = ElectricalSystemType.Data;
			}
			else if (nlsfb.NlSfbCode.Substring(0, 3).Equals("643"))
			{
				systemType = ElectricalSystemType.Security;
			}
			else if (nlsfb.NlSfbCode.Substring(0, 3).Equals("644"))
			{
				systemType = ElectricalSystemType.FireAlarm;
			}
			else if (nlsfb.NlSfbCode.Substring(0, 3).Equals("651"))
			{
				// Dikstromen automatische regeling
				systemType = ElectricalSystemType.NurseCall;
			}
            else if (nlsfb.NlSfbCode.Substring(0, 2).Equals("65"))
            {
                systemType = ElectricalSystemType.Security;
            }
            return systemType;
		}

		#endregion connectors
		#region general
		/// <summary>
		/// Adds the non-null entries to the tracked list and then empties the source array.
		/// </summary>
		private void AddElements(ElementArray elements)
		{
			foreach (Element element in elements)
			{
				if (element != null)
				{
					m_elements.Add(element);
				}
			}
			elements.Clear();
		}

		/// <summary>
		/// Collects the mismatches first and removes them afterwards, because removing from an
		/// ArrayList while enumerating it throws InvalidOperationException.
		/// </summary>
		private ElementArray RemoveNonGenericFormElements()
		{
			ElementArray misMatches = new ElementArray();
			foreach (Element element in m_elements)
			{
				if (! (element is GenericForm))
				{
					misMatches.Append(element);
				}
			}
			foreach (Element element in misMatches)
			{
				m_elements.Remove(element);
			}
			return misMatches;

		}


		protected virtual void AddBlockInternal(string code, string path, Transform transform)
		{
			// Imports the DWG at path into the family document, using the project document's
			// Application, then applies the transform.
			Element element = new DWGImporter(MainDocument.Application, FamilyDocument).ImportDWG(path);
			TransformElement(element, transform);
		}
		/// <summary>
		/// Loads or reuses the family, places it at the origin of the family document, and then
		/// orients it from where the transform sends the X axis. For example, a transform taking X
		/// to Y gives vector (0,1,0): the rotation about Z is π/2 and the rotation about Y is π/2 −
		/// π/2 = 0. AngleTo is unsigned, in the range [0, π]. Finally the instance is moved by the
		/// transform origin.
		/// </summary>
		protected virtual FamilyInstance AddFamilyInternal(string code, string path, Transform transform)
		{
			FamilySymbol familySymbol = LoadFromDisk(code, path);
			if (familySymbol == null)
			{
				return null;
			}

			baseLess.ActivateFamilySymbol(familySymbol);
			FamilyInstance instance = m_creationFamily.NewFamilyInstance(XYZ.Zero, familySymbol, StructuralType.NonStructural);
						
			XYZ vector = transform.OfVector(XYZ.BasisX);
						
			instance.Location.Rotate(RvtCreation.CreateLineUnBound(XYZ.Zero, XYZ.BasisZ), vector.AngleTo(XYZ.BasisX));
						
			instance.Location.Rotate(RvtCreation.CreateLineUnBound(XYZ.Zero, XYZ.BasisY), vector.AngleTo(XYZ.BasisZ) - Math.PI / 2);
			
			instance.Location.Move(transform.Origin);
			return instance;
		}


        protected FamilySymbol LoadFromDisk(string familyName, string path)
        {
			//Check if the family exists)
            FamilySymbol result = null;
            // Uses a separate controller on each call, so SelectedFamily on the shared controller
            // is not affected.
            var fc = new FamilyController(m_uiDocument);

            Family loadedFamily = null;
            try
            {
                // Loads the family from path into the family document only when it does not
                // already exist. Otherwise it is fetched from the family document.
                if (!fc.FamilyExists(familyName))
                {
                    //Load the family into the FAMILY editor
                    loadedFamily = fc.LoadFamilyFromDiskIntoFamilyDoc(familyName, path);
                }
                else
                {
                    loadedFamily = fc.GetFamily(familyName, m_familyDocument);
                }
                if (loadedFamily == null)
                {
                    return null;
                }
                result = fc.LoadFamilySymbol(familyName);
            }
            catch (Exception ex)
            {
                // Shows any failure and returns null, as is also done when no family is found.
                ErrorHandling.ShowDefaultError(ex);
            }
            return result;
        }

		/// <summary>
		///     Transforms an entity (or all entities in a block) 
		///     by this matrix transform
		/// <summary>
		/// <param name="transform"></param> 
		/// <param name="startIndex"></param> 
		public void TransformBy(Transform transform, int startIndex)
		{
			int i;
			ICollection<ElementId> ids = new List<ElementId>();
			// Collects the ids of tracked elements from startIndex to the end. For example, with
			// Count 5 and startIndex 3, elements 3 and 4 are moved together. If startIndex is at
			// or past Count, nothing is collected and nothing moves.
			for (i = startIndex; i <= m_elements.Count - 1; (i)++)
			{
				Element element = m_elements[i] as Element;
				ids.Add(element.Id);
			}

			TransformElements(ids, transform);
		}

		internal void TransformGenericForm(GenericForm genericForm, mXYZ basepoint, mXYZ direction)
        {
			if (genericForm != null)
			{
				// Builds a transform from the base point and the normalised direction, then
				// applies it like any other transform.
				Transform transform = TransformBuilder.GetTransForm(basepoint.ToXYZ(), direction.ToXYZ().Normalize());
				TransformElement(genericForm, transform);
			}
		}
		internal void TransformGenericForm(GenericForm genericForm, Transform transform)
		{
			if (genericForm != null && transform != null && !transform.IsIdentity)
			{
				// Index 1 is the angle about Y, 2 about Z and 0 about X. All rotations are about
				// axes through the world origin, and near-zero angles are skipped. The final move
				// treats transform.Origin as a displacement, so the result matches the transform
				// only for geometry that starts at the origin.
				double[] angles = Util.Util.TransformToEuclids(transform);

				ElementAccess access = new ElementAccess(m_familyDocument);

				if (!Util.Util.IsZero(angles[1]))
				{
					access.RotateElement(genericForm, RvtCreation.CreateLineUnBound(XYZ.Zero, XYZ.BasisY), angles[1]);
				}

				if (!Util.Util.IsZero(angles[2]))
				{
					access.RotateElement(genericForm, RvtCreation.CreateLineUnBound(XYZ.Zero, XYZ.BasisZ), angles[2]);
				}
				if (!Util.Util.IsZero(angles[0]))
				{
					access.RotateElement(genericForm, RvtCreation.CreateLineUnBound(XYZ.Zero, XYZ.BasisX), angles[0]);
				}
				access.MoveElement(genericForm, transform.Origin);
			}
		}
		internal void TransformElement(Element element, Transform transform)
		{
			//must use element transform util as location.move is not permited on a family document:
            //and yup code is duplicated from the ElementAccess class except for the family document usage
            if (element == null)
            {
                return;
            }
            if (transform == null || transform.IsIdentity)
            {
                return;
            }
            // Uses the same Y, Z, X rotation order and origin move as TransformGenericForm, but
            // acts on the element's Location directly.
            double[] angles = Util.Util.TransformToEuclids(transform);

            if (!Util.Util.IsZero(angles[1]))
            {
                element.Location.Rotate(RvtCreation.CreateLineUnBound(XYZ.Zero, XYZ.BasisY), angles[1]);
            }

            if (!Util.Util.IsZero(angles[2]))
            {
                element.Location.Rotate(RvtCreation.CreateLineUnBound(XYZ.Zero, XYZ.BasisZ), angles[2]);
            }
            if (!Util.Util.IsZero(angles[0]))
            {
                element.Location.Rotate(RvtCreation.CreateLineUnBound(XYZ.Zero, XYZ.BasisX), angles[0]);
            }
            element.Location.Move(transform.Origin);
        }
		/// <summary>
		/// Applies each axis rotation and the move to all ids in one ElementTransformUtils call per
		/// step. Null, empty or identity input returns without any change.
		/// </summary>
		internal void TransformElements (ICollection<ElementId> elements, Transform transform)
		{
			if (elements == null || elements.Count == 0)
			{
				return;
			}
			if (transform == null || transform.IsIdentity)
			{
				return;
			}
			double[] angles = Util.Util.TransformToEuclids(transform);

			if (!Util.Util.IsZero(angles[1]))
			{
				ElementTransformUtils.RotateElements(m_familyDocument, elements, RvtCreation.CreateLineUnBound(XYZ.Zero, XYZ.BasisY), angles[1]);
			}
			if (!Util.Util.IsZero(angles[2]))
			{
				ElementTransformUtils.RotateElements(m_familyDocument, elements, RvtCreation.CreateLineUnBound(XYZ.Zero, XYZ.BasisZ), angles[2]);
			}
			if (!Util.Util.IsZero(angles[0]))
			{
				ElementTransformUtils.RotateElements(m_familyDocument, elements, RvtCreation.CreateLineUnBound(XYZ.Zero, XYZ.BasisX), angles[0]);
			}
			ElementTransformUtils.MoveElements(m_familyDocument, elements, transform.Origin);
		}
		/// <summary>
		/// Requires m_subCategory to be set. A null category returns false, an existing entry with
		/// that name returns true, and read-only categories or ones that cannot take subcategories
		/// are left unchanged.
		/// </summary>
		protected bool AddSubCategoryToCategory(Category category)
		{
			bool result = false;
			if (category == null)
			{
				return result;
			}
			// If Category is already included, bypass this step
			if (category.SubCategories != null && category.SubCategories.Contains(m_subCategory.Name) == true)
			{
				return true;
			}
			// BuiltInCategories such as Electrical connectors are ReadOnly.
			if (category.IsReadOnly)
			{
				return result;
			}
			if (! category.CanAddSubcategory)
			{
				return result;
			}
			category.SubCategories.Insert(m_subCategory.Name, m_subCategory);
			return result;
		}
		/// <summary>
		/// Finds or creates the subcategory named m_subCategoryName and stores it in m_subCategory.
		/// It first looks under the parent, then at a top-level category with that name, and only
		/// then creates a new one. Material is applied only to a newly created subcategory.
		/// NewSubcategory changes the document and needs an open transaction. Returns true when
		/// m_subCategory is non-null.
		/// </summary>
		protected bool AddSubCategory(Category parentCategory)
		{
			bool result = false;

			if (String.IsNullOrEmpty(m_subCategoryName) || parentCategory == null)
			{
				return result;
			}

			// Looks up the parent by name in the family document's settings, so later queries and
			// insertions use that document's own category.
			Category parentWrapper = FamilyDocument.Settings.Categories[parentCategory.Name];
			if (parentWrapper.SubCategories.Contains(m_subCategoryName))
			{
				m_subCategory = parentWrapper.SubCategories[m_subCategoryName];
				return m_subCategory != null;
			}

			if (FamilyDocument.Settings.Categories.Contains(m_subCategoryName))
			{
				m_subCategory = FamilyDocument.Settings.Categories[m_subCategoryName];
				return m_subCategory != null;
			}
	
			// BuiltInCategories such as Electrical connectors are ReadOnly.
			if (parentWrapper.IsReadOnly)
			{
				return result;
			}

			if (! parentWrapper.CanAddSubcategory)
			{
				return result;
			}
			m_subCategory = FamilyDocument.Settings.Categories.NewSubcategory(parentWrapper, m_subCategoryName);
			if (m_applyMaterial && m_material != null)
			{
				m_subCategory.Material = m_material;
			}

			result = m_subCategory != null;
			return result;
		}
		/// <summary>
		/// Does the same as the subcategory step in AddEntity, but returns early when the
		/// subcategory cannot be resolved, and it has no SymbolicCurve branch.
		/// </summary>
		private void SetSubCategory(Element element)
		{
			Family family = FamilyDocument.OwnerFamily;
			if (family == null)
			{
				return;
			}
			Category parentCategory = baseLess.GetFamilyCategory(family);
			if (!AddSubCategory(parentCategory))
			{
				return;
			}

			if (element is GenericForm)
			{
				((GenericForm) element).Subcategory = m_subCategory;
			}
			else if (element is ModelText)
			{
				((ModelText)element).Subcategory = m_subCategory;
			}
			else if (element is ModelCurve)
			{
				((ModelCurve)element).Subcategory = m_subCategory.GetGraphicsStyle(GraphicsStyleType.Projection);
			}
		} 
		#endregion //general

		/// <summary>
		/// Every AddEntity call after this goes to this key's table until ClearMergeGroup runs.
		/// InternalMergeSolids does not reset the key.
		/// </summary>
		public void SetMergeGroup(string key)
		{
			m_mergeGroupKey = key;
		}
		public void ClearMergeGroup()
		{
			m_mergeGroupKey = "";
		}
		
	}
}
