/*
 * Shows a Windows Forms dialog that lists pipe, duct and cable tray type definitions from two
 * catalog sources and lets the user pick rows from a grid. Catalog entries whose name and shape
 * already match a type in the current Revit project are left out. The constructor runs
 * InitializeComponent, then FillPipeSystems builds m_sourceTable, BindDataToView binds it and
 * restores the saved sort column and filter, and SetLabels sets the texts. Typing in the filter
 * box rebuilds the table view's RowFilter. OK gathers the selected rows into SelectedItems, saves
 * filter and sort to the registry and closes, after which the caller reads SelectedItems and
 * ReCreateDefinitions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

using Galritra.Controls;
using RalneFen.CloudServices;
using RalneFen.Definitions;
using RalneFen.Logging;
using RalneFen.RevitLayer;
using RalneFen.UI;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.WinRegistry;

using Form = System.Windows.Forms.Form;
using Panel = System.Windows.Forms.Panel;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;

namespace RalneFen.Content
{
    public class SelectPipeSystem : Form
    {
        private IContainer components;
        private Panel pnlFooter;
        private Button btnCancel;
        private Button btnOK;
        private Label lblHeader;
        private GroupBox gbTree;
        private DataGridView dgvSelectPipeType;
        private Label lblFilter;
        private GalritraTextBox tbFilter;
        /// <summary>
        /// Built by FillPipeSystems and bound by BindDataToView; it stays null when the first
        /// catalog call returns null, and then the grid has no data source.
        /// </summary>
        private System.Data.DataTable m_sourceTable = null;
        /// <summary>
        /// Registry subkey for this dialog's settings; with form name "SelectPipeSystem" and
        /// subCategory "Ducts" it becomes "Forms\SelectPipeSystem\Ducts\".
        /// </summary>
        private string m_baseCategory = "";
        /// <summary>
        /// Null until OK is clicked; keys are a catalog code (or "code|shape" for CLAB entries) and
        /// values are the definition names.
        /// </summary>
        private Dictionary<string, string> m_selectedItems;
        /// <summary>
        /// Revit types already in the project, each mapped to a name string that catalog names are
        /// compared against with ContainsValue.
        /// </summary>
        private Dictionary<MEPCurveType, string> m_existingMepCurveTypes = new Dictionary<MEPCurveType, string>();
        /// <summary>
        /// Assigned only in btnOK_Click, so it stays false after Cancel or a close without OK.
        /// </summary>
        private bool m_reCreateDefinitions = false;

        /// <summary>
        /// The list is filtered once in the constructor, so replacing this map afterwards does not
        /// change the rows already shown.
        /// </summary>
        public Dictionary<MEPCurveType, string> ExistingMepCurveTypes
        {
            get { return m_existingMepCurveTypes; }
            set { m_existingMepCurveTypes = value; }
        }

        /// <summary>
        /// Stays null unless OK was clicked or a caller assigned it, so readers must check for null
        /// after a cancelled dialog.
        /// </summary>
        public Dictionary<string, string> SelectedItems
        {
            get { return m_selectedItems; }
            set { m_selectedItems = value; }
        }

        public bool ReCreateDefinitions
        {
            get { return m_reCreateDefinitions;}
        }
        /// <summary>
        /// The order of the calls below matters: FillPipeSystems must fill m_sourceTable before
        /// BindDataToView binds it, and m_baseCategory must be set before BindDataToView reads the
        /// registry.
        /// </summary>
        public SelectPipeSystem(Dictionary<MEPCurveType, string> existingMepCurveTypes, string subCategory)
        {
			InitializeComponent();
            m_existingMepCurveTypes = existingMepCurveTypes;

            // A null map is replaced by an empty one so the ContainsValue and Where calls in the
            // filtering code never run on null.
            if (null == m_existingMepCurveTypes)
            { m_existingMepCurveTypes = new Dictionary<MEPCurveType, string>(); }

            // Name was set to "SelectPipeSystem" by InitializeComponent, which has already run at
            // this point.
            m_baseCategory = @"Forms\" + this.Name + @"\";

            if (!string.IsNullOrEmpty(subCategory))
                m_baseCategory += subCategory + @"\";

            FillPipeSystems();
            BindDataToView();
            SetLabels();

            // Closing is handled by the shared ControlHandlers handler, next to the Load handler
            // that restores the dialog position.
            FormClosing += ControlHandlers.Form_FormClosing;
        }

        #region Events
        private void SelectPipeSystem_Load(object sender, EventArgs e)
        {
            ControlHandlers.getDialogPosition(this);
        }
        #endregion Events

        #region Methods

        /// <summary>
        /// Runs after BindDataToView, so the grid column headers come from that method; the header
        /// text inserts the PipesDuctsCableTrays string into the Select_Item format.
        /// </summary>
        private void SetLabels()
        {
            Text = RalneFenResourceManager.GetResourceString("CreateNewPipeType");
            Icon = RalneFenResources.RalneFenLogo;
            btnOK.Text = RalneFenResourceManager.GetResourceString("ButtonOK");
            btnCancel.Text = RalneFenResourceManager.GetResourceString("ButtonCancel");
            lblFilter.Text = RalneFenResourceManager.GetResourceString("Filter");
            lblHeader.Text = string.Format(RalneFenResourceManager.GetResourceString("Select_Item"),
                                            RalneFenResourceManager.GetResourceString("PipesDuctsCableTrays"));
        }

        /// <summary>
        /// Fill the available pipe systems
        /// </summary>
        private void FillPipeSystems()
        {
            // Get the registry settings
            string regFilter = DalrivikRegistry.GetLMRegValue("Settings", "ContentFilter", "");

            // A non-empty value from GetLMRegValue wins; otherwise GetRegValue is read with that
            // empty value as its default.
            string projectFilter = !String.IsNullOrEmpty(regFilter) ? regFilter : DalrivikRegistry.GetRegValue("Settings", "ContentFilter", regFilter);
            // Each key carries a shape number after a '|' separator, which the loop below splits
            // off.
            Dictionary<string, PipeSystemDefinition> pipeSystemDefinitions =
                CatalogProvider.GetPipeSystemDefinitions("", "", projectFilter, true);
            IList<PipeSystemDefinition> pipeSystemDefList = new List<PipeSystemDefinition>();

            if (null != pipeSystemDefinitions)
            {
                foreach (var pipeSystemDef in pipeSystemDefinitions)
                {
                    // A key such as "X|1" gives shape 1; a key without '|' keeps shape 0, and a
                    // non-numeric second part makes Convert.ToInt32 throw.
                    string[] hitKey = pipeSystemDef.Key.Split('|');
                    PipeSystemDefinition currentPsd = pipeSystemDef.Value;

                    int hitShape = 0;
                    if (hitKey.Length > 1)
                    {
                        hitShape = Convert.ToInt32(hitKey[1]);
                    }

                    string shapeValue = string.Empty;
                    // Shape 1 is rectangular and 2 is oval; shape 9 is flexible and is reset to 0
                    // for the existence check, and any other number keeps its value with an empty
                    // text.
                    if (hitShape.Equals(1))
                        shapeValue = RalneFenResourceManager.GetResourceString("ShapeRectangular").ToLower();
                    else if (hitShape.Equals(2))
                        shapeValue = RalneFenResourceManager.GetResourceString("ShapeOval").ToLower();
                    else if (hitShape.Equals(9))
                    {
                        hitShape = 0;
                        shapeValue = RalneFenResourceManager.GetResourceString("Flexible").ToLower();
                    }

                    // Check if the new mepCurveType is already available in the project.
                    if(!m_existingMepCurveTypes.ContainsValue(currentPsd.Name.Trim()))
                        pipeSystemDefList.Add(currentPsd);
                    else
                    {
                        // The flexible flag is true only when shape 9 was found, because only that
                        // branch sets shapeValue to the Flexible text; the entry is listed unless
                        // a same-named project type matches its shape.
                        if(!DoesMepCurveTypeExist(currentPsd.Name.Trim(), hitShape, shapeValue.Equals(RalneFenResourceManager.GetResourceString("Flexible").ToLower())))
                            pipeSystemDefList.Add(currentPsd);
                    }
                }

                //CLAB catalog PipeSystemTypes
                var csdCLABCatalog = CatalogProvider.GetCLABPipeSystemDefinitions("DALRIVIK");

                // CLAB entries carry their shape in psd.Shape rather than in the key, but 9 is
                // handled the same way: it marks a flexible type whose shape is compared as 0.
                foreach (var pipeSystemDef in csdCLABCatalog)
                {
                    // Clab catalog item definition
                    var psd = pipeSystemDef.Value;

                    int shapeIndex = Convert.ToInt32(psd.Shape);

                    bool isFlexible = shapeIndex.Equals(9);
                    if (isFlexible)
                        shapeIndex = 0;

                    // This shape-aware check alone decides for same-named duct types; the block
                    // below can only turn the result to true.
                    bool hasExisting = DoesMepCurveTypeExist(psd.Name.Trim(), shapeIndex, isFlexible);
                    
                    // Any same-named existing type that is not a DuctType counts as existing
                    // whatever its shape, so only duct types get the shape comparison.
                    if(m_existingMepCurveTypes.ContainsValue(psd.Name))
                    {
                        var sameNamedElements = m_existingMepCurveTypes.Where(item =>
                            item.Key.Name.Equals(psd.Name));

                        foreach (var element in sameNamedElements)
                        {
                            if (element.Key is DuctType)
                                continue;

                            hasExisting = true;
                            break;
                        }
                    }

                    if (!hasExisting)
                    {
                        // The %cacheblob% placeholder in the code is replaced with the configured
                        // cache blob value, and only for entries that will be listed.
                        psd.Code = psd.Code.Replace("%cacheblob%", Global.BlobSettings.CacheBlob);
                        pipeSystemDefList.Add(psd);
                    }
                }
                
                // Fill the available types in the DataView
                m_sourceTable = ConvertToDataTable(pipeSystemDefList);
            }
        }

        /// <summary>
        /// Returns true on the first existing type whose name equals the trimmed name ignoring case
        /// and whose kind fits: a DuctType with the same shape when not flexible, a FlexDuctType
        /// with the same shape or any FlexPipeType when flexible, any CableTrayType, or a PipeType
        /// when the shape is 0. For name "A", shape 1, not flexible, an existing DuctType "a" of
        /// shape 1 gives true, while a lone PipeType "A" gives false because its branch needs shape
        /// 0.
        /// </summary>
        private bool DoesMepCurveTypeExist(string mepCurveTypeName, int shapeValue, bool isFlexible)
        {
            bool result = false;

            var sameNamedElements = m_existingMepCurveTypes.Where(item =>
                item.Key.Name.Equals(mepCurveTypeName.Trim(), StringComparison.InvariantCultureIgnoreCase));

            foreach (var element in sameNamedElements)
            {
                if (element.Key is DuctType && !isFlexible)
                {
                    // The shape is read from the Revit type in the current document and compared
                    // with the catalog shape number.
                    var hitValue = RvtInterface.GetShapeValueForMepSystemType(RevitLayerGlobal.RevObj.Document, element.Key);

                    if (!hitValue.Equals(shapeValue))
                        continue;

                    result =  true;
                    break;
                }
                else if (element.Key is FlexDuctType && isFlexible)
                {
                    var hitValue = RvtInterface.GetShapeValueForMepSystemType(RevitLayerGlobal.RevObj.Document, element.Key);
                    if (!hitValue.Equals(shapeValue))
                        continue;

                    result = true;
                    break;
                }
                else if (element.Key is FlexPipeType && isFlexible)
                {
                    result = true;
                    break;
                }
                else if (element.Key is CableTrayType)
                {
                    result = true;
                    break;
                }
                else if (element.Key is PipeType && shapeValue.Equals(0))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Converteer de lijst van catalogustypen naar een DataTable 
        /// die in een DataGridView gebonden kan worden.
        /// </summary>
        /// <param name="pipeSystemDefList">PipeSystemDefinitions</param>
        /// <returns>DataTable</returns>
        private System.Data.DataTable ConvertToDataTable(IList<PipeSystemDefinition> pipeSystemDefList)
        {
            // Lay-out van DataTable.
            System.Data.DataTable dataTable = new System.Data.DataTable();

            // ObjectDef holds the definition object itself so btnOK_Click can read it back from
            // the hidden grid column; the column names must match the DataPropertyName values in
            // BindDataToView and the names in SetFilter's RowFilter expression.
            System.Data.DataColumn dataColumn;
            dataColumn = new System.Data.DataColumn("ObjectDef", typeof(PipeSystemDefinition));
            dataColumn.Caption = "";
            dataTable.Columns.Add(dataColumn);
            dataColumn = new System.Data.DataColumn("Category", typeof(string));
            dataColumn.Caption = "Categorie";
            dataTable.Columns.Add(dataColumn);
            dataColumn = new System.Data.DataColumn("Manufacturer", typeof(string));
            dataColumn.Caption = RalneFenResourceManager.GetResourceString("Manufacturer");
            dataTable.Columns.Add(dataColumn);
            dataColumn = new System.Data.DataColumn("ShapeDescription", typeof(string));
            dataColumn.Caption = RalneFenResourceManager.GetResourceString("Shape");
            dataTable.Columns.Add(dataColumn);
            dataColumn = new System.Data.DataColumn("NlSfb", typeof(string));
            dataColumn.Caption = "NlSfb";
            dataTable.Columns.Add(dataColumn);
            dataColumn = new System.Data.DataColumn("Description", typeof(string));
            dataColumn.Caption = RalneFenResourceManager.GetResourceString("Description");
            dataTable.Columns.Add(dataColumn);
            dataColumn = new System.Data.DataColumn("Name", typeof(string));
            dataColumn.Caption = RalneFenResourceManager.GetResourceString("Name");
            dataTable.Columns.Add(dataColumn);
            dataColumn = new System.Data.DataColumn("Explanation", typeof(string));
            dataColumn.Caption = RalneFenResourceManager.GetResourceString("Toelichting");
            dataTable.Columns.Add(dataColumn);

            // Vul de DataTable.
            foreach (PipeSystemDefinition psd in pipeSystemDefList)
            {
                // One row is added per definition, in list order, copying the displayed fields
                // next to the object.
                System.Data.DataRow dataRow = dataTable.NewRow();
                dataRow["ObjectDef"] = psd;
                dataRow["Category"] = psd.Category;
                dataRow["Manufacturer"] = psd.Manufacturer;
                dataRow["ShapeDescription"] = psd.ShapeDescription;
                dataRow["NlSfb"] = psd.NlSfb;
                dataRow["Description"] = psd.Description;
                dataRow["Name"] = psd.Name;
                dataRow["Explanation"] = psd.Explanation;

                // Voeg in.
                dataTable.Rows.Add(dataRow);
            }

            return dataTable;
        }

        /// <summary>
        /// Toon de lijst met gefilterde componenten (types).
        /// </summary>
        private void BindDataToView()
        {
            // Turning off auto-generation means only the columns added below appear, in this
            // order.
            dgvSelectPipeType.AutoGenerateColumns = false;
            dgvSelectPipeType.AutoSize = true;
            dgvSelectPipeType.DataSource = m_sourceTable;

            // Nieuwe kolommen.
            DataGridViewTextBoxColumn textBoxColumn;

            textBoxColumn = new DataGridViewTextBoxColumn();
            textBoxColumn.DataPropertyName = "Category";
            textBoxColumn.Name = "Category";
            textBoxColumn.HeaderText = "Categorie";
            textBoxColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            textBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgvSelectPipeType.Columns.Add(textBoxColumn);

            textBoxColumn = new DataGridViewTextBoxColumn();
            // Binds the hidden ObjectDef column so each grid row carries its PipeSystemDefinition
            // for btnOK_Click.
            textBoxColumn.DataPropertyName = "ObjectDef";
            textBoxColumn.Name = "ObjectDef";
            textBoxColumn.HeaderText = "";
            textBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            textBoxColumn.Visible = false;
            dgvSelectPipeType.Columns.Add(textBoxColumn);

            textBoxColumn = new DataGridViewTextBoxColumn();
            textBoxColumn.DataPropertyName = "Manufacturer";
            textBoxColumn.Name = "Manufacturer";
            textBoxColumn.HeaderText = RalneFenResourceManager.GetResourceString("Manufacturer");
            textBoxColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            textBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgvSelectPipeType.Columns.Add(textBoxColumn);

            textBoxColumn = new DataGridViewTextBoxColumn();
            textBoxColumn.DataPropertyName = "ShapeDescription";
            textBoxColumn.Name = "ShapeDescription";
            textBoxColumn.HeaderText = RalneFenResourceManager.GetResourceString("Shape");
            textBoxColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            textBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgvSelectPipeType.Columns.Add(textBoxColumn);


            textBoxColumn = new DataGridViewTextBoxColumn();
            textBoxColumn.DataPropertyName = "NlSfb";
            textBoxColumn.Name = "NlSfb";
            textBoxColumn.HeaderText = "NlSfb";
            textBoxColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            textBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgvSelectPipeType.Columns.Add(textBoxColumn);


            textBoxColumn = new DataGridViewTextBoxColumn();
            textBoxColumn.DataPropertyName = "Description";
            textBoxColumn.Name = "Description";
            textBoxColumn.HeaderText = RalneFenResourceManager.GetResourceString("Description");
            textBoxColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            textBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgvSelectPipeType.Columns.Add(textBoxColumn);


            textBoxColumn = new DataGridViewTextBoxColumn();
            textBoxColumn.DataPropertyName = "Name";
            textBoxColumn.Name = "Name";
            textBoxColumn.HeaderText = RalneFenResourceManager.GetResourceString("Name");
            textBoxColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            textBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgvSelectPipeType.Columns.Add(textBoxColumn);

            textBoxColumn = new DataGridViewTextBoxColumn();
            textBoxColumn.DataPropertyName = "Explanation";
            textBoxColumn.Name = "Explanation";
            textBoxColumn.HeaderText = "Toelichting";
            textBoxColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            // The only visible column whose width is not sized to its cells.
            textBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvSelectPipeType.Columns.Add(textBoxColumn);


            // Sorter-parameters.
            string sortCol = DalrivikRegistry.GetRegValue(m_baseCategory, "SortColumn", "Description");
            int sortOrder = Convert.ToInt32(DalrivikRegistry.GetRegValue(m_baseCategory, "SortOrder", "1"));

            // The saved column name is looked up among the grid column names; an unknown name
            // leaves the grid unsorted, and the default is "Description".
            if (dgvSelectPipeType.Columns.Contains(sortCol))
            {
                dgvSelectPipeType.Sort(dgvSelectPipeType.Columns[sortCol], ListSortDirection.Ascending);
            }

            string filter = DalrivikRegistry.GetRegValue(m_baseCategory, "Filter", "");

            if (!string.IsNullOrEmpty(filter))
            {
                // Setting the text raises tbFilter_TextChanged, so a saved filter is applied to
                // the view as soon as the dialog opens.
                tbFilter.Text = filter;
            }
        }

        /// <summary>
        /// Opslaan selectie.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only selected rows whose ObjectDef cell holds a PipeSystemDefinition are collected;
            // a CLAB entry with code "K1" and shape 2 gets key "K1|2", an Autosys entry gets its
            // bare code, and entries of any other origin are skipped.
            DialogResult = DialogResult.OK;
            m_selectedItems = new Dictionary<string, string>();

            // Loop rij per rij.
            foreach (DataGridViewRow gridView in dgvSelectPipeType.SelectedRows)
            {
                // Dictionary.Add below throws when two selected rows give the same key.
                object psd = gridView.Cells["ObjectDef"].Value;

                if (psd is PipeSystemDefinition pipeSystemDef)
                {
                    if (pipeSystemDef.PipeSystemOrigin.Equals(PipeSystemOrigin.Clab)) //CLAB entry
                        m_selectedItems.Add($"{pipeSystemDef.Code}|{pipeSystemDef.Shape}", pipeSystemDef.Name);//CLAB only uses Code and shape value to identify.
                    else if (pipeSystemDef.PipeSystemOrigin.Equals(PipeSystemOrigin.Autosys))
                        m_selectedItems.Add(pipeSystemDef.Code, pipeSystemDef.Name);
                }
            }

            // Registry: toepassing filter/sorteer.
            DalrivikRegistry.SetRegValue(m_baseCategory, "Filter", tbFilter.Text);

            // SortOrder Ascending (1) is stored as 0 and Descending (2) as 1, and nothing is
            // stored while the grid is unsorted.
            if (null != dgvSelectPipeType.SortedColumn)
            {
                DalrivikRegistry.SetRegValue(m_baseCategory, "SortColumn", dgvSelectPipeType.SortedColumn.Name);

                if (dgvSelectPipeType.SortOrder != SortOrder.None)
                    DalrivikRegistry.SetRegValue(m_baseCategory, "SortOrder", ((int)dgvSelectPipeType.SortOrder-1).ToString());
            }
            
            // This is true only when Shift is held at the moment OK is clicked and
            // Global.OnGalritraDomain() returns true.
            m_reCreateDefinitions = Global.OnGalritraDomain() && ModifierKeys == Keys.Shift;

            // Afsluiten.
            Close();
        }

        /// <summary>
        /// Escape closes the dialog the same way, since btnCancel is the form's CancelButton and
        /// has its own DialogResult.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Single quotes are doubled so the text can sit inside the quoted literals of the
        /// RowFilter expression, e.g. "o'ring" becomes "o''ring".
        /// </summary>
        private void tbFilter_TextChanged(object sender, EventArgs e)
        {
            string strFilter = tbFilter.Text.Trim().Replace("'", "''");
            SetFilter(strFilter);
        }

        /// <summary>
        /// Every space-separated word must appear in at least one of seven columns, so "pvc 110"
        /// gives "(... like '%pvc%' ...) and (... like '%110%' ...)"; an empty filter clears
        /// RowFilter and shows all rows.
        /// </summary>
        private void SetFilter(string filter)
        {
            // Ophalen DataTable uit Grid.
            System.Data.DataTable dataTable = (System.Data.DataTable)dgvSelectPipeType.DataSource;

            // The data source is null when the first catalog returned nothing, and then there is
            // nothing to filter.
            if (null == dataTable)
                return;

            // '*' and '%' are removed because they are wildcard characters in a RowFilter LIKE
            // pattern, and the words are wrapped in '%' below.
            filter = filter.Replace("*", "").Replace("%", "");
            string[] parts = filter.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            // Filterstring opstellen.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            foreach (string s in parts)
            {
                if (sb.Length > 0)
                    sb.Append(" and ");

                // '[' and ']' are each wrapped in brackets so the LIKE pattern matches them
                // literally, e.g. "a[1]" becomes "a[[]1[]]".
                string escaped = Regex.Replace(s, @"[\[\]]", "[$0]");

                sb.AppendFormat(
                    "(Manufacturer like '%{0}%' or Description like '%{0}%' or Name like '%{0}%' " +
                    "or ShapeDescription like '%{0}%' or NlSfb like '%{0}%' or Category like '%{0}%' " +
                    "or Explanation like '%{0}%')", escaped);
            }

            // Filteren.
            if (sb.Length > 0)
                dataTable.DefaultView.RowFilter = sb.ToString();
            else
                dataTable.DefaultView.RowFilter = "";

            // Redraws the grid so the rows from the new filtered view are shown.
            dgvSelectPipeType.Refresh();
        }
        #endregion Methods

        #region Windows Form Designer generated code

        #region Dispose method
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose, before the base form
            // releases its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose method

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent() {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            this.pnlFooter = new Panel();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.lblHeader = new Label();
            this.gbTree = new GroupBox();
            this.dgvSelectPipeType = new DataGridView();
            this.lblFilter = new Label();
            this.tbFilter = new GalritraTextBox();
            this.pnlFooter.SuspendLayout();
            this.gbTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelectPipeType)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = Color.FromArgb(214, 214, 214);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.btnOK);
            this.pnlFooter.Dock = DockStyle.Bottom;
            this.pnlFooter.Location = new Point(0, 646);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new Size(921, 30);
            this.pnlFooter.TabIndex = 8;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = Color.FromArgb(68, 68, 68);
            this.btnCancel.Location = new Point(805, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(104, 30);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "CANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.ForeColor = Color.FromArgb(68, 68, 68);
            this.btnOK.Location = new Point(728, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 30);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Location = new Point(22, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new Size(40, 13);
            this.lblHeader.TabIndex = 9;
            this.lblHeader.Text = "header";
            // 
            // gbTree
            // 
            this.gbTree.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right));
            this.gbTree.Controls.Add(this.dgvSelectPipeType);
            this.gbTree.Location = new Point(12, 26);
            this.gbTree.Name = "gbTree";
            this.gbTree.Size = new Size(897, 614);
            this.gbTree.TabIndex = 10;
            this.gbTree.TabStop = false;
            // 
            // dgvSelectPipeType
            // 
            this.dgvSelectPipeType.AllowUserToAddRows = false;
            this.dgvSelectPipeType.AllowUserToDeleteRows = false;
            this.dgvSelectPipeType.AllowUserToOrderColumns = true;
            this.dgvSelectPipeType.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle1.SelectionBackColor = Color.DarkGray;
            dataGridViewCellStyle1.SelectionForeColor = Color.Black;
            this.dgvSelectPipeType.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvSelectPipeType.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvSelectPipeType.BackgroundColor = Color.White;
            this.dgvSelectPipeType.BorderStyle = BorderStyle.None;
            this.dgvSelectPipeType.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.FromArgb(214, 214, 214);
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = Color.DarkGray;
            dataGridViewCellStyle2.SelectionForeColor = Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dgvSelectPipeType.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvSelectPipeType.ColumnHeadersHeight = 35;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Window;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = Color.DarkGray;
            dataGridViewCellStyle3.SelectionForeColor = Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            this.dgvSelectPipeType.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvSelectPipeType.Dock = DockStyle.Fill;
            this.dgvSelectPipeType.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dgvSelectPipeType.EnableHeadersVisualStyles = false;
            this.dgvSelectPipeType.GridColor = Color.White;
            this.dgvSelectPipeType.Location = new Point(3, 16);
            this.dgvSelectPipeType.Name = "dgvSelectPipeType";
            this.dgvSelectPipeType.ReadOnly = true;
            this.dgvSelectPipeType.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            dataGridViewCellStyle4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(214, 214, 214);
            dataGridViewCellStyle4.SelectionForeColor = Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.dgvSelectPipeType.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvSelectPipeType.RowHeadersVisible = false;
            this.dgvSelectPipeType.RowHeadersWidth = 5;
            this.dgvSelectPipeType.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle5.SelectionBackColor = Color.DarkGray;
            dataGridViewCellStyle5.SelectionForeColor = Color.Black;
            this.dgvSelectPipeType.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvSelectPipeType.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvSelectPipeType.Size = new Size(891, 595);
            this.dgvSelectPipeType.TabIndex = 1;
            // 
            // lblFilter
            // 
            this.lblFilter.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.lblFilter.AutoSize = true;
            this.lblFilter.Location = new Point(661, 10);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new Size(26, 13);
            this.lblFilter.TabIndex = 11;
            this.lblFilter.Text = "filter";
            // 
            // tbFilter
            // 
            this.tbFilter.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.tbFilter.BorderColor = Color.Gray;
            this.tbFilter.BorderStyle = BorderStyle.FixedSingle;
            this.tbFilter.ButtonBorderStyle = ButtonBorderStyle.Solid;
            this.tbFilter.Location = new Point(693, 8);
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.Size = new Size(210, 20);
            this.tbFilter.TabIndex = 12;
            this.tbFilter.TextChanged += new EventHandler(this.tbFilter_TextChanged);
            // 
            // SelectPipeSystem
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(921, 676);
            this.Controls.Add(this.tbFilter);
            this.Controls.Add(this.lblFilter);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.gbTree);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(587, 500);
            this.Name = "SelectPipeSystem";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Load += new EventHandler(this.SelectPipeSystem_Load);
            this.pnlFooter.ResumeLayout(false);
            this.gbTree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelectPipeType)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Windows Form Designer generated code
    }
}
