namespace RalneFen.CADConversion
{
    internal partial class ImportSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gbLocation = new System.Windows.Forms.GroupBox();
            this.btnPick = new System.Windows.Forms.Button();
            this.cmbWorkplane = new System.Windows.Forms.ComboBox();
            this.lbLevel = new System.Windows.Forms.Label();
            this.lbOffset = new System.Windows.Forms.Label();
            this.lblX = new System.Windows.Forms.Label();
            this.lblY = new System.Windows.Forms.Label();
            this.lblZ = new System.Windows.Forms.Label();
            this.txtOffsetZ = new System.Windows.Forms.TextBox();
            this.txtOffsetY = new System.Windows.Forms.TextBox();
            this.txtOffsetX = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbPipeSystems = new System.Windows.Forms.GroupBox();
            this.dgPipeSystems = new System.Windows.Forms.DataGridView();
            this.gbDimensions = new System.Windows.Forms.GroupBox();
            this.dgvModelExtents = new System.Windows.Forms.DataGridView();
            this.gbLocation.SuspendLayout();
            this.gbPipeSystems.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgPipeSystems)).BeginInit();
            this.gbDimensions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvModelExtents)).BeginInit();
            this.SuspendLayout();
            // 
            // gbLocation
            // 
            this.gbLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbLocation.Controls.Add(this.btnPick);
            this.gbLocation.Controls.Add(this.cmbWorkplane);
            this.gbLocation.Controls.Add(this.lbLevel);
            this.gbLocation.Controls.Add(this.lbOffset);
            this.gbLocation.Controls.Add(this.lblX);
            this.gbLocation.Controls.Add(this.lblY);
            this.gbLocation.Controls.Add(this.lblZ);
            this.gbLocation.Controls.Add(this.txtOffsetZ);
            this.gbLocation.Controls.Add(this.txtOffsetY);
            this.gbLocation.Controls.Add(this.txtOffsetX);
            this.gbLocation.Location = new System.Drawing.Point(10, 99);
            this.gbLocation.Name = "gbLocation";
            this.gbLocation.Size = new System.Drawing.Size(417, 79);
            this.gbLocation.TabIndex = 0;
            this.gbLocation.TabStop = false;
            this.gbLocation.Text = "Lokatie";
            // 
            // btnPick
            // 
            this.btnPick.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPick.Location = new System.Drawing.Point(375, 45);
            this.btnPick.Name = "btnPick";
            this.btnPick.Size = new System.Drawing.Size(36, 23);
            this.btnPick.TabIndex = 7;
            this.btnPick.Text = "...";
            this.btnPick.UseVisualStyleBackColor = true;
            this.btnPick.Click += new System.EventHandler(this.btnPick_Click);
            // 
            // cmbWorkplane
            // 
            this.cmbWorkplane.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbWorkplane.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWorkplane.FormattingEnabled = true;
            this.cmbWorkplane.Location = new System.Drawing.Point(57, 19);
            this.cmbWorkplane.Name = "cmbWorkplane";
            this.cmbWorkplane.Size = new System.Drawing.Size(354, 21);
            this.cmbWorkplane.TabIndex = 5;
            // 
            // lbLevel
            // 
            this.lbLevel.AutoSize = true;
            this.lbLevel.Location = new System.Drawing.Point(6, 23);
            this.lbLevel.Name = "lbLevel";
            this.lbLevel.Size = new System.Drawing.Size(33, 13);
            this.lbLevel.TabIndex = 11;
            this.lbLevel.Text = "Level";
            // 
            // lbOffset
            // 
            this.lbOffset.AutoSize = true;
            this.lbOffset.Location = new System.Drawing.Point(6, 50);
            this.lbOffset.Name = "lbOffset";
            this.lbOffset.Size = new System.Drawing.Size(35, 13);
            this.lbOffset.TabIndex = 13;
            this.lbOffset.Text = "Offset";
            // 
            // lblX
            // 
            this.lblX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblX.AutoSize = true;
            this.lblX.Location = new System.Drawing.Point(54, 50);
            this.lblX.Name = "lblX";
            this.lblX.Size = new System.Drawing.Size(14, 13);
            this.lblX.TabIndex = 12;
            this.lblX.Text = "X";
            // 
            // lblY
            // 
            this.lblY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblY.AutoSize = true;
            this.lblY.Location = new System.Drawing.Point(162, 50);
            this.lblY.Name = "lblY";
            this.lblY.Size = new System.Drawing.Size(14, 13);
            this.lblY.TabIndex = 14;
            this.lblY.Text = "Y";
            // 
            // lblZ
            // 
            this.lblZ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblZ.AutoSize = true;
            this.lblZ.Location = new System.Drawing.Point(274, 50);
            this.lblZ.Name = "lblZ";
            this.lblZ.Size = new System.Drawing.Size(14, 13);
            this.lblZ.TabIndex = 15;
            this.lblZ.Text = "Z";
            // 
            // txtOffsetZ
            // 
            this.txtOffsetZ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOffsetZ.Location = new System.Drawing.Point(294, 46);
            this.txtOffsetZ.Name = "txtOffsetZ";
            this.txtOffsetZ.Size = new System.Drawing.Size(75, 20);
            this.txtOffsetZ.TabIndex = 18;
            this.txtOffsetZ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtOffset_KeyPress);
            // 
            // txtOffsetY
            // 
            this.txtOffsetY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOffsetY.Location = new System.Drawing.Point(182, 46);
            this.txtOffsetY.Name = "txtOffsetY";
            this.txtOffsetY.Size = new System.Drawing.Size(75, 20);
            this.txtOffsetY.TabIndex = 17;
            this.txtOffsetY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtOffset_KeyPress);
            // 
            // txtOffsetX
            // 
            this.txtOffsetX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOffsetX.Location = new System.Drawing.Point(77, 45);
            this.txtOffsetX.Name = "txtOffsetX";
            this.txtOffsetX.Size = new System.Drawing.Size(75, 20);
            this.txtOffsetX.TabIndex = 16;
            this.txtOffsetX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtOffset_KeyPress);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(273, 341);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(354, 341);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Annuleren";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gbPipeSystems
            // 
            this.gbPipeSystems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbPipeSystems.Controls.Add(this.dgPipeSystems);
            this.gbPipeSystems.Location = new System.Drawing.Point(10, 184);
            this.gbPipeSystems.Name = "gbPipeSystems";
            this.gbPipeSystems.Size = new System.Drawing.Size(417, 152);
            this.gbPipeSystems.TabIndex = 4;
            this.gbPipeSystems.TabStop = false;
            this.gbPipeSystems.Text = "Koppeling leidingsystemen";
            // 
            // dgPipeSystems
            // 
            this.dgPipeSystems.AllowUserToAddRows = false;
            this.dgPipeSystems.AllowUserToDeleteRows = false;
            this.dgPipeSystems.AllowUserToResizeRows = false;
            this.dgPipeSystems.BackgroundColor = System.Drawing.Color.White;
            this.dgPipeSystems.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dgPipeSystems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgPipeSystems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgPipeSystems.Enabled = false;
            this.dgPipeSystems.Location = new System.Drawing.Point(3, 16);
            this.dgPipeSystems.MultiSelect = false;
            this.dgPipeSystems.Name = "dgPipeSystems";
            this.dgPipeSystems.RowHeadersVisible = false;
            this.dgPipeSystems.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgPipeSystems.ShowCellToolTips = false;
            this.dgPipeSystems.ShowEditingIcon = false;
            this.dgPipeSystems.Size = new System.Drawing.Size(411, 133);
            this.dgPipeSystems.TabIndex = 1;
            this.dgPipeSystems.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgPipeSystems_DataError);
            // 
            // gbDimensions
            // 
            this.gbDimensions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDimensions.Controls.Add(this.dgvModelExtents);
            this.gbDimensions.Location = new System.Drawing.Point(10, 1);
            this.gbDimensions.Name = "gbDimensions";
            this.gbDimensions.Size = new System.Drawing.Size(417, 92);
            this.gbDimensions.TabIndex = 5;
            this.gbDimensions.TabStop = false;
            this.gbDimensions.Text = "Extremen model";
            // 
            // dgvModelExtents
            // 
            this.dgvModelExtents.AllowUserToAddRows = false;
            this.dgvModelExtents.AllowUserToDeleteRows = false;
            this.dgvModelExtents.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvModelExtents.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvModelExtents.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvModelExtents.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvModelExtents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvModelExtents.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvModelExtents.Location = new System.Drawing.Point(3, 16);
            this.dgvModelExtents.MultiSelect = false;
            this.dgvModelExtents.Name = "dgvModelExtents";
            this.dgvModelExtents.ReadOnly = true;
            this.dgvModelExtents.RowHeadersVisible = false;
            this.dgvModelExtents.ShowEditingIcon = false;
            this.dgvModelExtents.Size = new System.Drawing.Size(411, 73);
            this.dgvModelExtents.TabIndex = 0;
            // 
            // ImportSettings
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(443, 376);
            this.Controls.Add(this.gbDimensions);
            this.Controls.Add(this.gbPipeSystems);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gbLocation);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(451, 341);
            this.Name = "ImportSettings";
            this.ShowIcon = false;
            this.Text = "Instellingen import uit Techline";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportSettings_FormClosing);
            this.Load += new System.EventHandler(this.ImportSettings_Load);
            this.gbLocation.ResumeLayout(false);
            this.gbLocation.PerformLayout();
            this.gbPipeSystems.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgPipeSystems)).EndInit();
            this.gbDimensions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvModelExtents)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbLocation;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox gbPipeSystems;
        private System.Windows.Forms.ComboBox cmbWorkplane;
        private System.Windows.Forms.GroupBox gbDimensions;
        private System.Windows.Forms.DataGridView dgvModelExtents;
        private System.Windows.Forms.Button btnPick;
        private System.Windows.Forms.Label lbLevel;
        private System.Windows.Forms.Label lbOffset;
        private System.Windows.Forms.Label lblX;
        private System.Windows.Forms.Label lblY;
        private System.Windows.Forms.Label lblZ;
        private System.Windows.Forms.TextBox txtOffsetZ;
        private System.Windows.Forms.TextBox txtOffsetY;
        private System.Windows.Forms.TextBox txtOffsetX;
        private System.Windows.Forms.DataGridView dgPipeSystems;
    }
}
