using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.RevitLayer;
using RalneFen.WinRegistry;
using RalneFen.Util;

using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

using Point = Obsatia.Technics.Geometry.Point;

namespace RalneFen.CADConversion
{
    internal partial class ImportSettings : Form
    {
        private KeyValuePair<string, int> m_selectedWorkPlane;
        private Point m_modelMinPoint; // the original point in CAD
        private Point m_modelMaxPoint; // the original point in CAD
        private Matrix m_displaceMatrix;
        private mXYZ m_importOffset;
        private bool m_importOffsetIsSet;
        private NameValueCollection m_usedPipeSystemNVC; // the pipe systems used in model
        private NameValueCollection m_pipeTypeNameValues; // the pipe (duct) types available in current project
        private PipeTypeController m_pipeTypeController;
        string m_category = string.Empty;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public KeyValuePair<string, int> SelectedWorkPlane { get { return m_selectedWorkPlane; } set { m_selectedWorkPlane = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public double WorkplaneOffset { get { return double.Parse(txtOffsetZ.Text, CultureInfo.InvariantCulture); } set { txtOffsetZ.Text = value.ToString(CultureInfo.InvariantCulture); } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Point ModelMinPoint { get { return m_modelMinPoint; } set { m_modelMinPoint = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Point ModelMaxPoint { get { return m_modelMaxPoint; } set { m_modelMaxPoint = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Matrix DisplaceMatrix { get { return m_displaceMatrix; } set { m_displaceMatrix = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public mXYZ ImportOffset { get { return m_importOffset; } set { m_importOffset = value; m_importOffsetIsSet = value != null; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NameValueCollection UsedPipeSystemNVC { get { return m_usedPipeSystemNVC; } set { m_usedPipeSystemNVC = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NameValueCollection PipeTypeNameValues { get { return m_pipeTypeNameValues; } set { m_pipeTypeNameValues = value; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public ImportSettings()
        {
            InitializeComponent();
            FormClosing += ControlHandlers.Form_FormClosing;
            // Registry values for this dialog are kept under a key named after the form.
            m_category = "Forms\\" + this.Name;
        }

        private void ImportSettings_Load(object sender, EventArgs e)
        {
            ControlHandlers.getDialogPosition(this);
            // Any failure while filling the dialog is reported, and the form still opens with
            // whatever was filled so far.
            try
            {
                InitializeDialog();
                SetLabels();
            }
            catch (Exception exc)
            {
                ErrorHandling.ShowDefaultError(exc);
            }
        }

        /// <summary>
        /// Sets the text for the labels according to resources
        /// </summary>
        private void SetLabels()
        {
            gbLocation.Text = RalneFenResourceManager.GetResourceString("Location");
            btnPick.Text = "...";
            lbLevel.Text = RalneFenResourceManager.GetResourceString("LabelLevel");
            lbOffset.Text = RalneFenResourceManager.GetResourceString("Offset");
            lblX.Text = "X";
            lblY.Text = "Y";
            lblZ.Text = "Z";
            btnOK.Text = RalneFenResourceManager.GetResourceString("ButtonOK");
            btnCancel.Text = RalneFenResourceManager.GetResourceString("ButtonCancel");
            gbPipeSystems.Text = RalneFenResourceManager.GetResourceString("MappingPipeSystems");
            gbDimensions.Text = RalneFenResourceManager.GetResourceString("ModelExtents");
            Text = RalneFenResourceManager.GetResourceString("SettingsTechlineImport");
        }

        private void ImportSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // do nothing
        }

        #region Performed on opening dialog

        /// <summary>
        /// Performed on opening dialog (form load event)
        /// </summary>
        private void InitializeDialog()
        {
            // The controller must be obtained before FillPipeSystems, which looks up default
            // mappings through it.
            m_pipeTypeController = PipeTypeController.GetInstance();
            FillModelExtents();
            FillRefPlanes();
            FillPipeSystems();
            // Runs after the grids and combo box are filled; the offsets do not depend on them.
            GetDialogValues();
        }

        /// <summary>
        /// Reads user setting from Windows Registry
        /// </summary>
        private void GetDialogValues()
        {
            // An offset passed in by the caller wins over the one remembered in the registry;
            // values are shown rounded to one decimal, e.g. 12.345 becomes 12.3.
            if (m_importOffsetIsSet && m_importOffset != null)
            {
                txtOffsetX.Text = Math.Round(m_importOffset.X, 1).ToString(CultureInfo.InvariantCulture);
                txtOffsetY.Text = Math.Round(m_importOffset.Y, 1).ToString(CultureInfo.InvariantCulture);
                txtOffsetZ.Text = Math.Round(m_importOffset.Z, 1).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // Registry texts are shown as stored; "0" is the default for an axis never saved.
                txtOffsetX.Text = DalrivikRegistry.GetRegValue(this.m_category, "OffsetX", "0");
                txtOffsetY.Text = DalrivikRegistry.GetRegValue(this.m_category, "OffsetY", "0");
                txtOffsetZ.Text = DalrivikRegistry.GetRegValue(this.m_category, "OffsetZ", "0");
            }
        }

        /// <summary>
        /// Saves current user values to Registry
        /// </summary>
        private void SaveDialogValues()
        {
            // The workplane name is stored only when one was chosen, so an empty selection never
            // overwrites the remembered level.
            if (!string.IsNullOrEmpty(m_selectedWorkPlane.Key))
                DalrivikRegistry.SetRegValue(this.m_category, "Workplane", m_selectedWorkPlane.Key);
            DalrivikRegistry.SetRegValue(this.m_category, "OffsetX", txtOffsetX.Text);
            DalrivikRegistry.SetRegValue(this.m_category, "OffsetY", txtOffsetY.Text);
            DalrivikRegistry.SetRegValue(this.m_category, "OffsetZ", txtOffsetZ.Text);
        }

        /// <summary>
        /// Fills the dataset with original model extents
        /// </summary>
        private void FillModelExtents()
        {
            DataSet extentsDs = new DataSet("modelExtents");
            DataTable extentsDT = new DataTable("extents");
            DataColumn dataColumn = new DataColumn("Name", typeof(string));
            dataColumn.Caption = "";
            extentsDT.Columns.Add(dataColumn);
            extentsDT.Columns.Add(new DataColumn("X", typeof(double)));
            extentsDT.Columns.Add(new DataColumn("Y", typeof(double)));
            extentsDT.Columns.Add(new DataColumn("Z", typeof(double)));

            extentsDs.Tables.Add(extentsDT);

            // A missing min or max point just leaves out its row; coordinates are shown rounded to
            // one decimal.
            if (m_modelMinPoint != null)
                extentsDT.Rows.Add(new object[] { "Min point", Math.Round(m_modelMinPoint.X, 1), Math.Round(m_modelMinPoint.Y, 1), Math.Round(m_modelMinPoint.Z, 1) });

            if (m_modelMaxPoint != null)
                extentsDT.Rows.Add(new object[] { "Max point", Math.Round(m_modelMaxPoint.X, 1), Math.Round(m_modelMaxPoint.Y, 1), Math.Round(m_modelMaxPoint.Z, 1) });

            dgvModelExtents.DataSource = extentsDs.Tables["extents"];
        }

        /// <summary>
        /// Adds the reference planes present in model to the corresponding ComboBox control
        /// </summary>
        private void FillRefPlanes()
        {
            Dictionary<string, int> refPlanes = RvtInterface.GetLevelsAndReferencePlanes(true);
            string selectedrefPlane = DalrivikRegistry.GetRegValue(this.m_category, "Workplane", "");
            ControlHandlers.FillComboBox(cmbWorkplane, refPlanes, selectedrefPlane);
            // A remembered level that no longer exists leaves nothing selected; the first entry is
            // then chosen, but m_selectedWorkPlane stays unset until OK reads the combo box.
            if (!cmbWorkplane.SelectedIndex.Equals(-1))
                m_selectedWorkPlane = (KeyValuePair<string, int>)cmbWorkplane.SelectedItem;
            else
            {
                if (cmbWorkplane.Items.Count > 0)
                    cmbWorkplane.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Fills the data gridview with original pipe systems
        /// </summary>
        private void FillPipeSystems()
        {
            DataTable pipeSystemsDT = CreatePipeSystemDT();
            SetDGVColumns(dgPipeSystems);
            // add the rows to display
            dgPipeSystems.DataSource = pipeSystemsDT;
            // Handlers are attached after the data source is set, so filling the grid does not
            // write mappings to file.
            dgPipeSystems.CellValueChanged += new DataGridViewCellEventHandler(this.dgPipeSystems_CurrentCellValueChanged);
            dgPipeSystems.CurrentCellDirtyStateChanged += new EventHandler(this.dgPipeSystems_CurrentCellDirtyStateChanged);
        }

        /// <summary>
        /// Sets the columns for the given gridview
        /// </summary>
        /// <param name="dgView">The gridview</param>
        private void SetDGVColumns(DataGridView dgView)
        {
            if (dgView == null) return;

            // first create the dropdown column combobox
            DataGridViewComboBoxColumn pipeTypeColumn = new DataGridViewComboBoxColumn();
            // The "create new" entry carries an empty value, while every pipe type maps name to
            // name, so the bound PipeType text equals the shown name.
            pipeTypeColumn.Items.Add(new NameValue(RalneFenResourceManager.GetResourceString("CreateNewItem"), string.Empty));

            // add options to the dropdown column
            foreach (NameValue pipeType in m_pipeTypeNameValues)
            {
                pipeTypeColumn.Items.Add(new NameValue(pipeType.StringValue, pipeType.StringValue));
            }

            pipeTypeColumn.DisplayMember = "Value";
            pipeTypeColumn.ValueMember = "Name";

            // set column properties
            pipeTypeColumn.DataPropertyName = "PipeType";
            pipeTypeColumn.HeaderText = RalneFenResourceManager.GetResourceString("RevitPipeType");
            pipeTypeColumn.MinimumWidth = 225;
            pipeTypeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            pipeTypeColumn.DefaultCellStyle.BackColor = Color.WhiteSmoke;

            DataGridViewTextBoxColumn pipeCodeColumn = new DataGridViewTextBoxColumn();
            pipeCodeColumn.DataPropertyName = "Code";
            pipeCodeColumn.Visible = false;

            DataGridViewTextBoxColumn pipeSystemColumn = new DataGridViewTextBoxColumn();
            pipeSystemColumn.DataPropertyName = "PipeSystem";
            pipeSystemColumn.Width = 150;
            pipeSystemColumn.ReadOnly = true;
            pipeSystemColumn.HeaderText = RalneFenResourceManager.GetResourceString("TechlinePipeSystem");

            // add columns to gridview. Important to first add the unbound column and define pipe type datasource after, as follows!
            dgView.Columns.AddRange(new DataGridViewColumn[] { pipeCodeColumn, pipeSystemColumn, pipeTypeColumn });
        }

        /// <summary>
        /// Creates the pipe system datatable
        /// </summary>
        /// <returns>The pipe system datatable</returns>
        private DataTable CreatePipeSystemDT()
        {
            // Without used pipe systems the grid gets a null data source and shows only the added
            // columns.
            if (m_usedPipeSystemNVC == null) return null;

            DataTable pipeSystemDT = new DataTable("PipeSystems");

            DataColumn codeColumn = new DataColumn("Code", typeof(string));
            DataColumn systemColumn = new DataColumn("PipeSystem", typeof(string));
            DataColumn typeColumn = new DataColumn("PipeType", typeof(string));
            pipeSystemDT.Columns.Add(codeColumn);
            pipeSystemDT.Columns.Add(systemColumn);
            pipeSystemDT.Columns.Add(typeColumn);

            foreach (NameValue pipeSystem in m_usedPipeSystemNVC)
            {
                DataRow newRow = pipeSystemDT.NewRow();
                newRow[codeColumn] = pipeSystem.Name;
                newRow[systemColumn] = pipeSystem.StringValue;
                newRow[typeColumn] = GetPipeTypeName4PipeSystem(pipeSystem.Name, pipeSystem.StringValue);
                pipeSystemDT.Rows.Add(newRow);
            }
            return pipeSystemDT;
        }

        /// <summary>
        /// Gets the pipe type name for the given pipe system
        /// </summary>
        /// <param name="pipeSystemCode">The Techline pipe system code</param>
        /// <param name="pipeSystemName">The Techline pipe system name</param>
        /// <returns>The default pipe type name</returns>
        private string GetPipeTypeName4PipeSystem(string pipeSystemCode, string pipeSystemName)
        {
            string pipeTypeName = string.Empty;

            // With no pipe types in the project the cell value stays empty instead of showing
            // "create new".
            if ((m_pipeTypeNameValues == null) || (m_pipeTypeNameValues.Count == 0)) return pipeTypeName;

            // check if the pipesystem is found in file- else take the standard value
            string systemName = pipeSystemName;
            // A mapping stored for the pipe system code takes precedence over the pipe system name
            // itself.
            if (m_pipeTypeController.PipeSystemDictionary.ContainsKey(pipeSystemCode))
                systemName = m_pipeTypeController.PipeSystemDictionary[pipeSystemCode];

            // check if the defined pipe type name (from file) is found in type name values
            string tempKeyString = m_pipeTypeNameValues.FindValue(systemName);
            // When no project pipe type matches, the row defaults to the "create new" entry.
            if (!string.IsNullOrEmpty(tempKeyString))
                pipeTypeName = m_pipeTypeNameValues[tempKeyString].StringValue;
            else // = create new pipe type
                pipeTypeName = RalneFenResourceManager.GetResourceString("CreateNewItem");

            return pipeTypeName;
        }

        #endregion

        /// <summary>
        /// Performed on pressing OK button
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Assumes the combo box has a selected item; with no levels or reference planes this
            // cast fails.
            m_selectedWorkPlane = (KeyValuePair<string, int>)cmbWorkplane.SelectedItem;

            double offsetX = 0.0;
            double offsetY = 0.0;
            double offsetZ = 0.0;
            // Text that does not parse leaves the offset at 0.0, e.g. "-" or "." alone counts as
            // no offset on that axis.
            double.TryParse(txtOffsetX.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out offsetX);
            double.TryParse(txtOffsetY.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out offsetY);
            double.TryParse(txtOffsetZ.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out offsetZ);

            // No matrix is built when all three offsets are zero, so DisplaceMatrix keeps whatever
            // value the caller set (possibly null) unless a real offset is entered.
            if (!(offsetX.Equals(0.0) && offsetY.Equals(0.0) && offsetZ.Equals(0.0)))
            {
                m_displaceMatrix = new Matrix();
                m_displaceMatrix.Translate(offsetX, offsetY, offsetZ);
            }

            // The result is set before saving so the form closes with OK; the values written are
            // the raw textbox texts, not the parsed numbers.
            DialogResult = DialogResult.OK;
            SaveDialogValues();
            Close();
        }

        /// <summary>
        /// Performed on pressing cancel button
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Performed on changing pipe type name from combo box
        /// </summary>
        private void dgPipeSystems_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A combo box cell only raises CellValueChanged after the edit is committed, so
            // committing on every dirty change writes each pick to file at once instead of when
            // the cell loses focus.
            if (dgPipeSystems.IsCurrentCellDirty)
            {
                dgPipeSystems.CommitEdit(DataGridViewDataErrorContexts.Commit);

            }
        }

        /// <summary>
        /// Updates the active pipe type with the new value, and writes the change to file if needed
        /// </summary>
        private void dgPipeSystems_CurrentCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell editedCell = dgPipeSystems.Rows[e.RowIndex].Cells[e.ColumnIndex];

            if (editedCell == null) return;

            DataGridViewRow editedRow = editedCell.OwningRow;

            string pipeTypeName = editedCell.Value as string;
            string pipeSystemCode = string.Empty;
            // get the code value
            pipeSystemCode = editedRow.Cells[0].Value as string;
            string pipeSystemName = editedRow.Cells[1].Value as string;

            // the first item is 'create new..' - then use name of pipe system
            if (pipeTypeName.Equals(RalneFenResourceManager.GetResourceString("CreateNewItem")))
                pipeTypeName = pipeSystemName;

            // Every committed change is written straight to file, before OK or Cancel, so
            // cancelling the dialog does not undo a mapping change.
            m_pipeTypeController.UpdatePipeSystemInFile(pipeSystemCode, pipeSystemName, pipeTypeName);
        }

        /// <summary>
        /// Dialog result means to let user pick new Techline file
        /// </summary>
        private void btnPick_Click(object sender, EventArgs e)
        {
            // Retry tells the caller to let the user pick another source file rather than continue
            // the import.
            DialogResult = DialogResult.Retry;
            Close();
        }

        /// <summary>
        /// Helper function to filter out values in textboxes
        /// </summary>
        private void txtOffset_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits, '.', '-' and control keys get through; '-' is accepted anywhere in the
            // text, so the parse on OK can still fail.
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && (e.KeyChar != '.') && (e.KeyChar != '-'))
            {
                e.Handled = true;
            }

            // allow pasting
            if (e.KeyChar == 22 || e.KeyChar == 3)
            {
                if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) ==
                        System.Windows.Forms.Keys.Control)
                    return;
            }

            // only allow one decimal point
            if ((e.KeyChar == '.') && ((sender as TextBox).Text.IndexOf('.') > -1))
            {
                e.Handled = true;
            }

        }

        /// <summary>
        /// Hit when the value_validate event generates an error due to incompatible data-type (from previous error)
        /// </summary>
        private void dgPipeSystems_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }
    }
}
