/*
 * Shows a three-tab dialog that maps Revit items found in a selection (pipe and duct curve types,
 * MEP system types, pipe materials) to catalog entries, and saves each choice through
 * PipeTypeController as soon as the user makes it. Before the form loads, the caller sets
 * WorkingDocument and WorkingSet and calls SetUsedPipeTypesFromSelection, because Load builds each
 * grid's DataTable from the collections that call fills. On load, each Fill method fetches a
 * catalog from CatalogProvider, builds a table prefilled from the controller's dictionaries or
 * from the first catalog name that contains the Revit name, and binds it to a grid. A choice in a
 * combo cell is committed at once and written through the controller, and m_changesApplied then
 * makes OK return DialogResult.Yes instead of OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;

using Obsatia.Technics.Catalog;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.Revit20xx;
using RalneFen.RevitLayer;
using RalneFen.UI;
using RalneFen.Util;
using RalneFen.CloudServices;

using baseLess = RalneFen.RevitLayer.baseLess;
using Material = Autodesk.Revit.DB.Material;

namespace RalneFen.CADConversion
{
    public class ExportSettings : System.Windows.Forms.Form
    {
        #region Properties
        private string m_category = "";
        /// <summary>
        /// Set by the three grid change handlers only when the chosen text matches a catalog entry
        /// and has been written through the controller; btnOK_Click reads it to return Yes instead
        /// of OK.
        /// </summary>
        private bool m_changesApplied = false;
        /// <summary>
        /// Element ids from the selection are resolved in this document, so it must be set before
        /// SetUsedPipeTypesFromSelection runs.
        /// </summary>
        private Document m_workingDocument = null;
        /// <summary>
        /// When null, SetUsedPipeTypesFromSelection returns at once and leaves the collections
        /// below untouched.
        /// </summary>
        private RalneFen.Drawing.ObjectFilter m_workingSet = null;

        // user choices:
        private NameValueCollection m_usedMepCurveTypesNVC = null;
        /// <summary>
        /// Keyed by system type name, with the integer element id as value; one entry per distinct
        /// name, built by SetUsedPipeTypesFromSelection.
        /// </summary>
        private NameValueCollection m_usedMepSystemTypesNVC = null;
        /// <summary>
        /// Names of Revit materials read from Pipe elements only, deduplicated by name, each with
        /// its integer element id.
        /// </summary>
        private NameValueCollection m_usedRvtMaterialsNVC = null;

        // catalogs:
        private NameValueCollection m_pipeSystemNV = null;
        /// <summary>
        /// Catalog of pipe definitions; the definitions combo shows each item's StringValue and
        /// stores its Name as the cell value.
        /// </summary>
        private NameValueCollection m_pipeDefinitionsNV = null;
        /// <summary>
        /// Catalog of pipe materials; the material combo holds only the StringValue texts, so the
        /// change handler maps a chosen text back to its entry.
        /// </summary>
        private NameValueCollection m_pipeMaterialNV = null;
        /// <summary>
        /// Rebuilt by every CreatePipeTypeDT call from pipe types whose dbcode resolves to a
        /// catalog system name.
        /// </summary>
        private IList<string> m_readOnlyPipeTypes = new List<string>();

        /// <summary>
        /// Obtained in InitializeDialog before any table is built, because all three lookup helpers
        /// and all three change handlers dereference it for its dictionaries and Update methods.
        /// </summary>
        private PipeTypeController m_pipeTypeController = null;

        public bool ChangesApplied
        {
            get { return m_changesApplied; }
            set { m_changesApplied = value; }
        }

        public Document WorkingDocument
        {
            set { m_workingDocument = value; }
            get { return m_workingDocument; }
        }

        /// <summary>
        /// Collection of selected drawing objects.
        /// </summary>
        public RalneFen.Drawing.ObjectFilter WorkingSet
        {
            set { m_workingSet = value; }
            get { return m_workingSet; }
        }

        /// <summary>
        /// Collection of used mep curve types.
        /// </summary>
        public NameValueCollection UsedMepCurveTypesNVC
        {
            set { m_usedMepCurveTypesNVC = value; }
            get { return m_usedMepCurveTypesNVC; }
        }

        /// <summary>
        /// Collection of used mep system types. 
        /// </summary>
        public NameValueCollection UsedMepSystemTypesNVC
        {
            set { m_usedMepSystemTypesNVC = value; }
            get { return m_usedMepSystemTypesNVC; }
        }

        /// <summary>
        /// Collection of used Revit Materials. 
        /// </summary>
        public NameValueCollection UsedRvtMaterialsNVC
        {
            set { m_usedRvtMaterialsNVC = value; }
            get { return m_usedRvtMaterialsNVC; }
        }

        #endregion Properties

        /// <summary>
        /// Constructor
        /// </summary>
        public ExportSettings()
        {
            // Creates the controls and wires Load, so ExportSettings_Load runs only when the form
            // is shown, after the caller has set the inputs.
            InitializeComponent();

            // Added on top of the designer's ExportSettings_FormClosing, so both handlers run on
            // close.
            FormClosing += RalneFen.General.ControlHandlers.Form_FormClosing;
            m_category = @"Forms\" + Name;
        }

        #region Event Handlers 

        private void ExportSettings_Load(object sender, EventArgs e)
        {
            // The dialog position is restored before the grids are filled and outside the try
            // block, so it takes effect even if filling fails.
            General.ControlHandlers.getDialogPosition(this);
            // An exception from a catalog fetch or a grid setup is shown to the user and the form
            // stays open; SetLabels is then skipped, and the designer texts remain.
            try
            {
                InitializeDialog();
                SetLabels();
            }
            catch (Exception ge)
            {
                ErrorHandling.ShowDefaultError(ge);
            }
        }

        private void SetLabels()
        {
            // Replaces each designer default text with its resource string.
            this.Text = RalneFenResourceManager.GetResourceString("MappingProjectToDatabase");
            gbPipeDefinitions.Text = RalneFenResourceManager.GetResourceString("MappingMepSystemToPipeDef");
            tpPipeDefinitions.Text = RalneFenResourceManager.GetResourceString("PipeDefinitions");
            tpPipeSystems.Text = RalneFenResourceManager.GetResourceString("PipeSystems");
            gbMaterials.Text = RalneFenResourceManager.GetResourceString("MappingMaterial2Database");
            tpMaterials.Text = RalneFenResourceManager.GetResourceString("Materials");
            gbPipeSystems.Text = RalneFenResourceManager.GetResourceString("MappingCurveTypes2Database");
            btnCancel.Text = RalneFenResourceManager.GetResourceString("ButtonCancel");
            btnOK.Text = RalneFenResourceManager.GetResourceString("ButtonOK");
        }

        private void ExportSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void InitializeDialog()
        {
            // The controller must exist before the Fill calls, since building each table looks up
            // saved mappings in it.
            m_pipeTypeController = PipeTypeController.GetInstance();

            // Each Fill call loads its catalog first, then builds and binds its table, so the
            // combo items exist before the bound values are shown.
            FillPipeTypes();

            FillPipingSystems();

            FillMaterials();

            GetDialogValues();
        }

        private void GetDialogValues()
        {
        }

        private void SaveDialogValues()
        {
        }

        /// <summary>
        /// Builds the pipe type grid with a hidden Id, a read-only Revit type name and a combo of
        /// catalog system texts. Because the items are plain strings, the "PipeSystem" column holds
        /// a display text, not a code.
        /// </summary>
        private void FillPipeTypes()
        {
            // prepare pipe definition collection...
            FillPipeSystems();

            // show class properties 
            DataTable dt = CreatePipeTypeDT();

            DataGridViewComboBoxColumn pipeSystemCodeColumn = new DataGridViewComboBoxColumn();
            // Assumes GetPipeSystemsNV returned a collection; there is no null guard here, unlike
            // the definitions grid.
            foreach (NameValue nv in m_pipeSystemNV)
            {
                pipeSystemCodeColumn.Items.Add(nv.StringValue);
            }
            pipeSystemCodeColumn.DataPropertyName = "PipeSystem";
            pipeSystemCodeColumn.HeaderText = RalneFenResourceManager.GetResourceString("TechlinePipeSystem");
            pipeSystemCodeColumn.MinimumWidth = 200;
            pipeSystemCodeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            DataGridViewTextBoxColumn idColumn = new DataGridViewTextBoxColumn();
            idColumn.DataPropertyName = "Id";
            idColumn.Visible = false;
            DataGridViewTextBoxColumn pipeTypeNameColumn = new DataGridViewTextBoxColumn();
            pipeTypeNameColumn.DataPropertyName = "PipeType";
            pipeTypeNameColumn.Width = 150;
            pipeTypeNameColumn.ReadOnly = true; // visibility only...
            pipeTypeNameColumn.HeaderText = RalneFenResourceManager.GetResourceString("RevitPipeType");

            // The DataPropertyName values match the DataTable column names set in
            // CreatePipeTypeDT, which is how the data binds to these columns.
            dgPipeSystems.Columns.AddRange(new DataGridViewColumn[] { idColumn, pipeTypeNameColumn, pipeSystemCodeColumn });
            dgPipeSystems.DataSource = dt;
            dgPipeSystems.CellValueChanged += new DataGridViewCellEventHandler(dgvPipeSystems_CurrentCellValueChanged);
            // Shared handler that commits a combo pick at once, so CellValueChanged fires on
            // selection rather than when the cell loses focus.
            dgPipeSystems.CurrentCellDirtyStateChanged += new EventHandler(dgView_CurrentCellDirtyStateChanged);
        }

        private void FillPipeSystems()
        {
            // Also called lazily by GetPipeSystem4PipeTypeName when the catalog is still null.
            m_pipeSystemNV = CatalogProvider.GetPipeSystemsNV("0");
        }

        /// <summary>
        /// Create used mep curve types on basis of document and document selection.
        /// </summary>
        public void SetUsedPipeTypesFromSelection()
        {
            // Without a selection the collections keep their previous values; on a fresh form they
            // stay null, and the Create methods then return null data sources.
            if (m_workingSet == null) return;

            // New collections on each call, so calling again replaces the earlier results instead
            // of adding to them.
            m_usedMepCurveTypesNVC = new NameValueCollection();
            m_usedMepSystemTypesNVC = new NameValueCollection();

            m_usedRvtMaterialsNVC = new NameValueCollection();

            foreach (RalneFen.Drawing.DrawingObject objectID in m_workingSet)
            {
                Element elem = DocumentClasses.GetElement(m_workingDocument, objectID.ElementId);

                MEPSystemType rvtSystemType = null;
                // The duct system parameter is tried first and the piping one only when it is
                // absent, so each element contributes at most one system type.
                Parameter parameter = baseLess.GetParameter(elem, RevitBuiltInParameter.RBS_DUCT_SYSTEM_TYPE_PARAM);
                if (parameter == null)
                {
                    parameter = baseLess.GetParameter(elem, RevitBuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM);
                }
                if (parameter != null)
                {
                    // The as-cast yields null when the id resolves to an element that is not an
                    // MEPSystemType, and that element then adds no system type row.
                    rvtSystemType = DocumentClasses.GetElement(m_workingDocument, parameter.AsElementId()) as MEPSystemType;
                }
                MEPCurveType rvtMEPCurveType = null;
                // Only MEPCurve elements (pipes, ducts) give a curve type; other elements in the
                // selection can still contribute a system type.
                if (elem is MEPCurve)
                {
                    MEPCurve mepCurve = elem as MEPCurve;
                    rvtMEPCurveType = DocumentClasses.GetElement(m_workingDocument, mepCurve.GetTypeId()) as MEPCurveType;
                }
                if (rvtSystemType != null)
                {
                    // The first element with a given name decides the stored id. For example, ten
                    // pipes of a type named "PVC" add a single "PVC" entry.
                    if (!m_usedMepSystemTypesNVC.Contains(rvtSystemType.Name))
                    {
                        NameValue nv = new NameValue(rvtSystemType.Name, rvtSystemType.Id.IntegerValue);
                        m_usedMepSystemTypesNVC.Add(nv);
                    }
                }
                if (rvtMEPCurveType != null)
                {
                    if (!m_usedMepCurveTypesNVC.Contains(rvtMEPCurveType.Name))
                    {
                        NameValue nv = new NameValue(rvtMEPCurveType.Name, rvtMEPCurveType.Id.IntegerValue);
                        m_usedMepCurveTypesNVC.Add(nv);
                    }

                    // Materials are read only for Pipe elements that also resolved a curve type,
                    // because this block is nested inside the curve-type check.
                    if (elem is Pipe)
                    {
                        Pipe pipe = elem as Pipe;

                        DBClasses DBClass = new DBClasses(m_workingDocument);
                        ElementId matId = DBClass.GetPipeMaterialId(pipe);
                        // A pipe without a material id adds no material row.
                        if (matId != ElementId.InvalidElementId)
                        {
                            Material realizedMaterial = DocumentClasses.GetElement(m_workingDocument, matId) as Material;
                            if (realizedMaterial != null)
                            {
                                if (!m_usedRvtMaterialsNVC.Contains(realizedMaterial.Name))
                                {
                                    NameValue nv = new NameValue(realizedMaterial.Name, realizedMaterial.Id.IntegerValue);
                                    m_usedRvtMaterialsNVC.Add(nv);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the pipe definitions grid. Its combo items are NameValue objects with
        /// DisplayMember StringValue and ValueMember Name, so the bound "PipeDefinition" value must
        /// equal an item's Name to display.
        /// </summary>
        private void FillPipingSystems()
        {
            // prepare pipe definition collection...
            FillPipeDefinitions();

            // show class properties 
            DataTable dt = CreatePipeDefDT();

            DataGridViewComboBoxColumn pipeDefinitionCodeColumn = new DataGridViewComboBoxColumn();
            pipeDefinitionCodeColumn.DisplayMember = "StringValue";
            pipeDefinitionCodeColumn.ValueMember = "Name";
            // When the definitions catalog is null, the combo simply has no items.
            if (m_pipeDefinitionsNV != null)
            {
                foreach (NameValue nv in m_pipeDefinitionsNV)
                {
                    pipeDefinitionCodeColumn.Items.Add(new NameValue(nv.Name, nv.StringValue));
                }
            }
            pipeDefinitionCodeColumn.DataPropertyName = "PipeDefinition";
            pipeDefinitionCodeColumn.HeaderText = RalneFenResourceManager.GetResourceString("TechlinePipeDef");
            pipeDefinitionCodeColumn.MinimumWidth = 200;
            pipeDefinitionCodeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            DataGridViewTextBoxColumn pipeSystemNameColumn = new DataGridViewTextBoxColumn();
            pipeSystemNameColumn.DataPropertyName = "PipingSystem";
            pipeSystemNameColumn.Width = 150;
            pipeSystemNameColumn.ReadOnly = true; // visible only...
            pipeSystemNameColumn.HeaderText = RalneFenResourceManager.GetResourceString("RevitPipingSystem");

            // There is no Id column here; the change handler identifies a row by the system type
            // name in column 0.
            dgPipeDefinitions.Columns.AddRange(new DataGridViewColumn[] { pipeSystemNameColumn, pipeDefinitionCodeColumn });
            dgPipeDefinitions.DataSource = dt;
            dgPipeDefinitions.CellValueChanged += new DataGridViewCellEventHandler(dgvPipeDefinitions_CurrentCellValueChanged);
            dgPipeDefinitions.CurrentCellDirtyStateChanged += new EventHandler(dgView_CurrentCellDirtyStateChanged);
        }

        /// <summary>
        /// Builds the material grid: a read-only Revit material name and a combo of catalog
        /// material texts bound to "TLPipeMaterial".
        /// </summary>
        private void FillMaterials()
        {
            // prepare pipe material collection...
            FillPipeMaterials();

            // show class properties 
            DataTable dt = CreatePipeMaterialDT();

            DataGridViewComboBoxColumn pipeMaterialCodeColumn = new DataGridViewComboBoxColumn();
            foreach (NameValue nv in m_pipeMaterialNV)
            {
                pipeMaterialCodeColumn.Items.Add(nv.StringValue);
            }
            pipeMaterialCodeColumn.DataPropertyName = "TLPipeMaterial";
            pipeMaterialCodeColumn.HeaderText = RalneFenResourceManager.GetResourceString("TechlineMaterial");
            pipeMaterialCodeColumn.MinimumWidth = 225;
            pipeMaterialCodeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            DataGridViewTextBoxColumn realizedMaterialNameColumn = new DataGridViewTextBoxColumn();
            realizedMaterialNameColumn.DataPropertyName = "PipeMaterialType";
            realizedMaterialNameColumn.Width = 150;
            realizedMaterialNameColumn.ReadOnly = true; // visible only...
            realizedMaterialNameColumn.HeaderText = RalneFenResourceManager.GetResourceString("RevitMaterial");

            dgMaterials.Columns.AddRange(new DataGridViewColumn[] { realizedMaterialNameColumn, pipeMaterialCodeColumn });
            dgMaterials.DataSource = dt;
            dgMaterials.CellValueChanged += new DataGridViewCellEventHandler(dgvMaterials_CurrentCellValueChanged);
            dgMaterials.CurrentCellDirtyStateChanged += new EventHandler(dgView_CurrentCellDirtyStateChanged);
        }

        private void FillPipeDefinitions()
        {
            // Also called lazily by GetPipeDefinition4PipingSystemName when the catalog is null.
            m_pipeDefinitionsNV = CatalogProvider.GetPipeDefinitionsNV(string.Empty);
        }

        private void FillPipeMaterials()
        {
            m_pipeMaterialNV = CatalogProvider.GetPipeMaterialsNV();
        }

        /// <summary>
        /// Returns null when the selection was never collected. Otherwise it makes one row per used
        /// curve type and prefills its system from the type's "dbcode" parameter or, if that is
        /// empty, from a name lookup.
        /// </summary>
        private DataTable CreatePipeTypeDT()
        {
            if (m_usedMepCurveTypesNVC == null) return null;
            // Cleared here so repeated builds do not accumulate names.
            m_readOnlyPipeTypes = new List<string>();
            DataTable dt = new DataTable("PipeTypes");
            DataColumn dc = new DataColumn("Id", typeof(int));
            DataColumn dc2 = new DataColumn("PipeType", typeof(string));
            DataColumn dc3 = new DataColumn("PipeSystem", typeof(string));
            dt.Columns.Add(dc);
            dt.Columns.Add(dc2);
            dt.Columns.Add(dc3);

            foreach (NameValue nv in m_usedMepCurveTypesNVC)
            {
                DataRow dr = dt.NewRow();
                dr[dc2] = nv.Name;
                // The hidden Id comes from ObjectValue, while the element fetched below uses
                // DoubleValue, and it is read from RevitLayerGlobal.RevObj.Document rather than
                // from m_workingDocument.
                dr[dc] = Convert.ToInt32(nv.ObjectValue);

                // The direct cast accepts a null parameter value and requires a string otherwise.
                string pipeSystemCode = (string)RvtInterface.GetParameterValue(
                    DocumentClasses.GetElement(RevitLayerGlobal.RevObj.Document,
                    new ElementId(Convert.ToInt32(nv.DoubleValue))), "dbcode");
                if (!string.IsNullOrEmpty(pipeSystemCode))
                {
                    string pipeSystemName = GetPipeSystemName(pipeSystemCode);
                    // When the code is not in the catalog, GetPipeSystemName returns an empty
                    // string and the cell stays empty; the name-based fallback runs only when
                    // dbcode itself is empty.
                    dr[dc3] = pipeSystemName;
                    if (!string.IsNullOrEmpty(pipeSystemName))
                    {
                        // The code is upper-cased before the test. For example, "ontw-2" becomes
                        // "ONTW-2", so that type is not added to m_readOnlyPipeTypes, while "A1"
                        // with a catalog name is added.
                        if (!pipeSystemCode.ToUpper().Contains("ONTW"))
                        {
                            m_readOnlyPipeTypes.Add(nv.Name);
                        }
                    }
                }
                else
                {
                    NameValue pipeSystem = GetPipeSystem4PipeTypeName(nv.Name);
                    if (pipeSystem != null)
                    {
                        dr[dc3] = pipeSystem.StringValue;
                    }
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// Makes one row per used MEP system type and fills its definition from
        /// GetPipeDefinition4PipingSystemName; a null result leaves the cell empty.
        /// </summary>
        private DataTable CreatePipeDefDT()
        {
            if (m_usedMepCurveTypesNVC == null) return null;
            DataTable dt = new DataTable("PipeDefs");
            DataColumn dc = new DataColumn("PipingSystem", typeof(string));
            DataColumn dc2 = new DataColumn("PipeDefinition", typeof(string));
            dt.Columns.Add(dc);
            dt.Columns.Add(dc2);

            foreach (NameValue nv in m_usedMepSystemTypesNVC)
            {
                DataRow dr = dt.NewRow();
                dr[dc] = nv.Name;

                NameValue pd = GetPipeDefinition4PipingSystemName(nv.Name);

                if (pd != null)
                {
                    dr[dc2] = pd.StringValue;
                }

                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// Makes one row per used material and fills its catalog text from
        /// GetPipeMaterial4RvtPipeMaterialName when one is found.
        /// </summary>
        private DataTable CreatePipeMaterialDT()
        {
            if (m_usedRvtMaterialsNVC == null) return null;

            DataTable dt = new DataTable("PipeMaterials");
            DataColumn dc = new DataColumn("PipeMaterialType", typeof(string));
            DataColumn dc2 = new DataColumn("TLPipeMaterial", typeof(string));
            dt.Columns.Add(dc);
            dt.Columns.Add(dc2);

            foreach (NameValue nv in m_usedRvtMaterialsNVC)
            {
                DataRow dr = dt.NewRow();
                dr[dc] = nv.Name;

                NameValue rpm = GetPipeMaterial4RvtPipeMaterialName(nv.Name);

                if (rpm != null)
                {
                    dr[dc2] = rpm.StringValue;
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// Looks up the controller's dictionary by the lower-cased type name. A hit is resolved in
        /// the catalog and yields null if that entry is gone, without searching further. A miss
        /// takes the first catalog entry whose StringValue contains the name, ignoring case, and
        /// saves it at once. Example: type "pvc" with catalog texts "Steel", "PVC pressure", "PVC
        /// drain" gives "PVC pressure".
        /// </summary>
        private NameValue GetPipeSystem4PipeTypeName(string pipeTypeName)
        {
            NameValue pipeSystem = null;

            if (m_pipeSystemNV == null)
            {
                FillPipeSystems();
            }

            NameValue nvPipeSystem = null;
            if (m_pipeTypeController.PipeTypeDictionary.ContainsKey(pipeTypeName.ToLower()))
            {
                string pipeSystemName = m_pipeTypeController.PipeTypeDictionary[pipeTypeName.ToLower()];
                if (m_pipeSystemNV.Contains(pipeSystemName))
                {
                    nvPipeSystem = m_pipeSystemNV[pipeSystemName];
                }
            }
            else
            {
                foreach (NameValue nv in m_pipeSystemNV)
                {
                    if (nv.StringValue.ToLower().Contains(pipeTypeName.ToLower()))
                    {
                        nvPipeSystem = nv;
                        // Opening the dialog can therefore write new mappings even if the user
                        // then cancels.
                        m_pipeTypeController.UpdatePipeTypeInFile(pipeTypeName, nvPipeSystem.Name, nvPipeSystem.StringValue);
                        break; // take the first match only !!
                    }
                }
            }
            if (nvPipeSystem != null)
            {
                pipeSystem = nvPipeSystem;
            }
            return pipeSystem;
        }

        /// <summary>
        /// Returns an empty string for an empty code or an unknown code. It relies on
        /// m_pipeSystemNV having been loaded by FillPipeTypes, since it does not load it lazily.
        /// </summary>
        private string GetPipeSystemName(string pipeSystemCode)
        {
            string pipeSystemName = string.Empty;

            if (string.IsNullOrEmpty(pipeSystemCode)) return pipeSystemName;

            if (m_pipeSystemNV.Contains(pipeSystemCode))
            {
                pipeSystemName = m_pipeSystemNV[pipeSystemCode].StringValue;
            }
            return pipeSystemName;
        }

        /// <summary>
        /// A dictionary hit is returned as a new NameValue holding the stored definition name,
        /// without checking it against the catalog. A miss takes the first definition whose
        /// StringValue contains the system name, ignoring case, and returns and saves that
        /// definition's Name, which matches the combo's ValueMember.
        /// </summary>
        private NameValue GetPipeDefinition4PipingSystemName(string pipingSystemName)
        {
            NameValue pipeDefinition = null;

            if (m_pipeDefinitionsNV == null)
            {
                FillPipeDefinitions();
            }

            NameValue nvPipeDef = null;
            if (m_pipeTypeController.MepSystemTypeDictionary.ContainsKey(pipingSystemName.ToLower()))
            {
                string pipeDefName = m_pipeTypeController.MepSystemTypeDictionary[pipingSystemName.ToLower()];
                nvPipeDef = new NameValue(pipingSystemName.ToLower(), pipeDefName);
            }
            else
            {
                foreach (NameValue nv in m_pipeDefinitionsNV)
                {
                    if (nv.StringValue.ToLower().Contains(pipingSystemName.ToLower()))
                    {
                        nvPipeDef = new NameValue(pipingSystemName.ToLower(), nv.Name);
                        // The original-case name is saved here, while the change handler saves the
                        // lower-cased name; the dictionary lookup above always lower-cases its
                        // key.
                        m_pipeTypeController.UpdateMepSystemTypeInFile(pipingSystemName, nv.Name);
                        break; // take the first match only !!
                    }
                }
            }
            if (nvPipeDef != null)
            {
                pipeDefinition = nvPipeDef;
            }
            return pipeDefinition;
        }

        /// <summary>
        /// Unlike the other two lookups, the material dictionary is keyed by the exact material
        /// name, while the fallback substring search still ignores case.
        /// </summary>
        private NameValue GetPipeMaterial4RvtPipeMaterialName(string pipeMaterialName)
        {
            NameValue pipeMaterial = null;

            if (m_pipeMaterialNV == null)
            {
                FillPipeMaterials();
            }

            NameValue nv4Mat = null;
            if (m_pipeTypeController.MaterialDictionary.ContainsKey(pipeMaterialName))
            {
                string name = m_pipeTypeController.MaterialDictionary[pipeMaterialName];
                if (m_pipeMaterialNV.Contains(name))
                {
                    nv4Mat = m_pipeMaterialNV[name];
                }
            }
            else
            {
                foreach (NameValue nv in m_pipeMaterialNV)
                {
                    if (nv.StringValue.ToLower().Contains(pipeMaterialName.ToLower()))
                    {
                        nv4Mat = nv;
                        m_pipeTypeController.UpdateMaterialInFile(pipeMaterialName, nv.Name, nv.StringValue);
                        break; // take the first match only !!
                    }
                }
            }
            if (nv4Mat != null)
            {
                pipeMaterial = nv4Mat;
            }
            return pipeMaterial;
        }

        /// <summary>
        /// Returns Yes when any grid edit was saved, otherwise OK. The edits were already written
        /// when they were made, so Cancel does not undo them.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;

            if (m_changesApplied)
            {
                DialogResult = DialogResult.Yes;
            }

            SaveDialogValues();
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Maps the chosen display text back to the first catalog system with an equal StringValue
        /// (case-sensitive) and saves its Name and text for the row's pipe type. Text that matches
        /// no entry is ignored and leaves the change flag unset.
        /// </summary>
        private void dgvPipeSystems_CurrentCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = dgPipeSystems.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell != null)
            {
                DataGridViewRow row = cell.OwningRow;
                string newValue = cell.Value as string;
                int idx = Convert.ToInt32(row.Cells[0].Value);
                string pipeTypeName = row.Cells[1].Value as string;

                NameValue selectedSystemNV = null;

                selectedSystemNV = m_pipeSystemNV.Where(item => item.StringValue.Equals(newValue)).FirstOrDefault();

                if (selectedSystemNV != null)
                {
                    // update catalog file/database...
                    m_pipeTypeController.UpdatePipeTypeInFile(pipeTypeName, selectedSystemNV.Name, selectedSystemNV.StringValue);
                    m_changesApplied = true;
                }
            }
        }

        /// <summary>
        /// Matches the new value against each definition's Description, not its StringValue, and
        /// saves the lower-cased system type name with the definition's Name.
        /// </summary>
        private void dgvPipeDefinitions_CurrentCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = dgPipeDefinitions.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell != null)
            {
                DataGridViewRow row = cell.OwningRow;
                string newValue = cell.Value as string;
                string mepSystemTypeName = row.Cells[0].Value as string;

                NameValue selectedPipeDefNV = null;

                selectedPipeDefNV = m_pipeDefinitionsNV.Where(item => item.Description.Equals(newValue)).FirstOrDefault();

                if (selectedPipeDefNV != null)
                {
                    m_pipeTypeController.UpdateMepSystemTypeInFile(mepSystemTypeName.ToLower(), selectedPipeDefNV.Name);
                    m_changesApplied = true;
                }
            }
        }

        /// <summary>
        /// The cast relies on this handler being attached only to DataGridView instances, which
        /// holds for the three grids in this class.
        /// </summary>
        private void dgView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView dgv = sender as DataGridView;

            if (dgv.IsCurrentCellDirty)
            {
                dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Finds the first catalog material whose StringValue equals the chosen text and saves its
        /// Name and Description under the exact Revit material name.
        /// </summary>
        private void dgvMaterials_CurrentCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = dgMaterials.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell != null)
            {
                DataGridViewRow row = cell.OwningRow;
                string newValue = cell.Value as string;
                string materialName = row.Cells[0].Value as string;

                NameValue selectedMatNV = null;

                selectedMatNV = m_pipeMaterialNV.Where(item => item.StringValue.Equals(newValue)).FirstOrDefault();

                if (selectedMatNV != null)
                {
                    m_pipeTypeController.UpdateMaterialInFile(materialName, selectedMatNV.Name, selectedMatNV.Description);
                    m_changesApplied = true;
                }
            }
        }

        private void dgMaterials_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the column header have RowIndex -1, and indexing Rows with it would throw.
            if (e.RowIndex < 0) return;
            DataGridViewCell cell = dgMaterials.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell == null) return;
            DataGridViewColumn column = cell.OwningColumn;
            DataGridViewComboBoxColumn combobox = column as DataGridViewComboBoxColumn;
            if (combobox == null) return;
        }

        /// <summary>
        /// Handling DataError at all stops the grid from showing its default error dialog, for
        /// example when a bound value is not among a combo's items.
        /// </summary>
        private void dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            DataGridView data = sender as DataGridView;
            DataGridViewComboBoxCell combobox = data.CurrentCell as DataGridViewComboBoxCell;
        }

        #endregion Event Handlers

        #region Dispose
        /// <summary>
        /// Disposes the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Windows Form Designer generated code

        private IContainer components = null;
        private Button btnOK;
        private Button btnCancel;
        private GroupBox gbPipeSystems;
        private TabControl tcSystems;
        private TabPage tpPipeSystems;
        private TabPage tpPipeDefinitions;
        private GroupBox gbPipeDefinitions;
        private TabPage tpMaterials;
        private GroupBox gbMaterials;
        private DataGridView dgPipeSystems;
        private DataGridView dgMaterials;
        private DataGridView dgPipeDefinitions;

        /// <summary>
        /// Designer layout: three tabs, each with a read-only-row grid in a group box, plus OK and
        /// Cancel buttons. AcceptButton and CancelButton map Enter and Esc to them, and the Dutch
        /// default texts are replaced by SetLabels on load.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.gbPipeSystems = new GroupBox();
            this.dgPipeSystems = new DataGridView();
            this.tcSystems = new TabControl();
            this.tpPipeSystems = new TabPage();
            this.tpMaterials = new TabPage();
            this.gbMaterials = new GroupBox();
            this.dgMaterials = new DataGridView();
            this.tpPipeDefinitions = new TabPage();
            this.gbPipeDefinitions = new GroupBox();
            this.dgPipeDefinitions = new DataGridView();
            this.gbPipeSystems.SuspendLayout();
            ((ISupportInitialize)(this.dgPipeSystems)).BeginInit();
            this.tcSystems.SuspendLayout();
            this.tpPipeSystems.SuspendLayout();
            this.tpMaterials.SuspendLayout();
            this.gbMaterials.SuspendLayout();
            ((ISupportInitialize)(this.dgMaterials)).BeginInit();
            this.tpPipeDefinitions.SuspendLayout();
            this.gbPipeDefinitions.SuspendLayout();
            ((ISupportInitialize)(this.dgPipeDefinitions)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(271, 459);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(352, 459);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Annuleren";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // gbPipeSystems
            // 
            this.gbPipeSystems.Controls.Add(this.dgPipeSystems);
            this.gbPipeSystems.Dock = DockStyle.Fill;
            this.gbPipeSystems.Location = new System.Drawing.Point(3, 3);
            this.gbPipeSystems.Name = "gbPipeSystems";
            this.gbPipeSystems.Size = new System.Drawing.Size(424, 417);
            this.gbPipeSystems.TabIndex = 4;
            this.gbPipeSystems.TabStop = false;
            this.gbPipeSystems.Text = "Koppeling Pipe en Duct types aan Techline leidingsystemen";
            // 
            // dgPipeSystems
            // 
            this.dgPipeSystems.AllowUserToAddRows = false;
            this.dgPipeSystems.AllowUserToDeleteRows = false;
            this.dgPipeSystems.AllowUserToResizeRows = false;
            this.dgPipeSystems.BackgroundColor = System.Drawing.Color.White;
            this.dgPipeSystems.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            this.dgPipeSystems.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgPipeSystems.Dock = DockStyle.Fill;
            this.dgPipeSystems.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgPipeSystems.Location = new System.Drawing.Point(3, 16);
            this.dgPipeSystems.MultiSelect = false;
            this.dgPipeSystems.Name = "dgPipeSystems";
            this.dgPipeSystems.RowHeadersVisible = false;
            this.dgPipeSystems.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgPipeSystems.ShowCellToolTips = false;
            this.dgPipeSystems.ShowEditingIcon = false;
            this.dgPipeSystems.Size = new System.Drawing.Size(418, 398);
            this.dgPipeSystems.TabIndex = 2;
            this.dgPipeSystems.DataError += new DataGridViewDataErrorEventHandler(this.dgv_DataError);
            // 
            // tcSystems
            // 
            this.tcSystems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tcSystems.Controls.Add(this.tpPipeSystems);
            this.tcSystems.Controls.Add(this.tpPipeDefinitions);
            this.tcSystems.Controls.Add(this.tpMaterials);
            this.tcSystems.Location = new System.Drawing.Point(1, 4);
            this.tcSystems.Name = "tcSystems";
            this.tcSystems.SelectedIndex = 0;
            this.tcSystems.Size = new System.Drawing.Size(438, 449);
            this.tcSystems.TabIndex = 7;
            // 
            // tpPipeSystems
            // 
            this.tpPipeSystems.Controls.Add(this.gbPipeSystems);
            this.tpPipeSystems.Location = new System.Drawing.Point(4, 22);
            this.tpPipeSystems.Name = "tpPipeSystems";
            this.tpPipeSystems.Padding = new Padding(3);
            this.tpPipeSystems.Size = new System.Drawing.Size(430, 423);
            this.tpPipeSystems.TabIndex = 0;
            this.tpPipeSystems.Text = "Leidingsystemen";
            this.tpPipeSystems.UseVisualStyleBackColor = true;
            // 
            // tpMaterials
            // 
            this.tpMaterials.Controls.Add(this.gbMaterials);
            this.tpMaterials.Location = new System.Drawing.Point(4, 22);
            this.tpMaterials.Name = "tpMaterials";
            this.tpMaterials.Padding = new Padding(3);
            this.tpMaterials.Size = new System.Drawing.Size(430, 423);
            this.tpMaterials.TabIndex = 2;
            this.tpMaterials.Text = "Materialen";
            this.tpMaterials.UseVisualStyleBackColor = true;
            // 
            // gbMaterials
            // 
            this.gbMaterials.Controls.Add(this.dgMaterials);
            this.gbMaterials.Dock = DockStyle.Fill;
            this.gbMaterials.Location = new System.Drawing.Point(3, 3);
            this.gbMaterials.Name = "gbMaterials";
            this.gbMaterials.Size = new System.Drawing.Size(424, 417);
            this.gbMaterials.TabIndex = 6;
            this.gbMaterials.TabStop = false;
            this.gbMaterials.Text = "Koppeling Pipe Materials aan Techline leiding materialen";
            // 
            // dgMaterials
            // 
            this.dgMaterials.AllowUserToAddRows = false;
            this.dgMaterials.AllowUserToDeleteRows = false;
            this.dgMaterials.AllowUserToResizeRows = false;
            this.dgMaterials.BackgroundColor = System.Drawing.Color.White;
            this.dgMaterials.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            this.dgMaterials.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgMaterials.Dock = DockStyle.Fill;
            this.dgMaterials.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgMaterials.Location = new System.Drawing.Point(3, 16);
            this.dgMaterials.MultiSelect = false;
            this.dgMaterials.Name = "dgMaterials";
            this.dgMaterials.RowHeadersVisible = false;
            this.dgMaterials.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgMaterials.ShowCellToolTips = false;
            this.dgMaterials.ShowEditingIcon = false;
            this.dgMaterials.Size = new System.Drawing.Size(418, 398);
            this.dgMaterials.TabIndex = 3;
            this.dgMaterials.CellClick += new DataGridViewCellEventHandler(this.dgMaterials_CellClick);
            this.dgMaterials.DataError += new DataGridViewDataErrorEventHandler(this.dgv_DataError);
            // 
            // tpPipeDefinitions
            // 
            this.tpPipeDefinitions.Controls.Add(this.gbPipeDefinitions);
            this.tpPipeDefinitions.Location = new System.Drawing.Point(4, 22);
            this.tpPipeDefinitions.Name = "tpPipeDefinitions";
            this.tpPipeDefinitions.Padding = new Padding(3);
            this.tpPipeDefinitions.Size = new System.Drawing.Size(430, 423);
            this.tpPipeDefinitions.TabIndex = 1;
            this.tpPipeDefinitions.Text = "Leiding typen";
            this.tpPipeDefinitions.UseVisualStyleBackColor = true;
            // 
            // gbPipeDefinitions
            // 
            this.gbPipeDefinitions.Controls.Add(this.dgPipeDefinitions);
            this.gbPipeDefinitions.Dock = DockStyle.Fill;
            this.gbPipeDefinitions.Location = new System.Drawing.Point(3, 3);
            this.gbPipeDefinitions.Name = "gbPipeDefinitions";
            this.gbPipeDefinitions.Size = new System.Drawing.Size(424, 417);
            this.gbPipeDefinitions.TabIndex = 5;
            this.gbPipeDefinitions.TabStop = false;
            this.gbPipeDefinitions.Text = "Koppeling PipingSystem en MechanicalSystem aan Techline leiding typen";
            // 
            // dgPipeDefinitions
            // 
            this.dgPipeDefinitions.AllowUserToAddRows = false;
            this.dgPipeDefinitions.AllowUserToDeleteRows = false;
            this.dgPipeDefinitions.AllowUserToResizeRows = false;
            this.dgPipeDefinitions.BackgroundColor = System.Drawing.Color.White;
            this.dgPipeDefinitions.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            this.dgPipeDefinitions.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgPipeDefinitions.Dock = DockStyle.Fill;
            this.dgPipeDefinitions.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgPipeDefinitions.Location = new System.Drawing.Point(3, 16);
            this.dgPipeDefinitions.MultiSelect = false;
            this.dgPipeDefinitions.Name = "dgPipeDefinitions";
            this.dgPipeDefinitions.RowHeadersVisible = false;
            this.dgPipeDefinitions.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgPipeDefinitions.ShowCellToolTips = false;
            this.dgPipeDefinitions.ShowEditingIcon = false;
            this.dgPipeDefinitions.Size = new System.Drawing.Size(418, 398);
            this.dgPipeDefinitions.TabIndex = 3;
            this.dgPipeDefinitions.DataError += new DataGridViewDataErrorEventHandler(this.dgv_DataError);
            // 
            // ExportSettings
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(443, 494);
            this.Controls.Add(this.tcSystems);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(451, 341);
            this.Name = "ExportSettings";
            this.ShowIcon = false;
            this.Text = "Mapping project/template gegevens met Flexline database";
            this.FormClosing += new FormClosingEventHandler(this.ExportSettings_FormClosing);
            this.Load += new EventHandler(this.ExportSettings_Load);
            this.gbPipeSystems.ResumeLayout(false);
            ((ISupportInitialize)(this.dgPipeSystems)).EndInit();
            this.tcSystems.ResumeLayout(false);
            this.tpPipeSystems.ResumeLayout(false);
            this.tpMaterials.ResumeLayout(false);
            this.gbMaterials.ResumeLayout(false);
            ((ISupportInitialize)(this.dgMaterials)).EndInit();
            this.tpPipeDefinitions.ResumeLayout(false);
            this.gbPipeDefinitions.ResumeLayout(false);
            ((ISupportInitialize)(this.dgPipeDefinitions)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }
}
