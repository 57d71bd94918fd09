namespace RalneFen.Content.Forms
{
    partial class ManageSearchFavorites
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.gbTree = new System.Windows.Forms.GroupBox();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.lvFavorites = new Galritra.Controls.GalritraListView();
            this.lblFavoriteName = new System.Windows.Forms.Label();
            this.btnAddGroup = new System.Windows.Forms.Button();
            this.lblGroupList = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.cmbGroups = new Galritra.Controls.GalritraComboBox();
            this.tbFavoriteName = new Galritra.Controls.GalritraTextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlFooter.SuspendLayout();
            this.gbTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.FromArgb(214, 214, 214);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.btnOK);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(0, 531);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(444, 30);
            this.pnlFooter.TabIndex = 13;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.btnCancel.Location = new System.Drawing.Point(328, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(104, 30);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "CANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.btnOK.Location = new System.Drawing.Point(251, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 30);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // gbTree
            // 
            this.gbTree.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.gbTree.Controls.Add(this.btnUp);
            this.gbTree.Controls.Add(this.btnDown);
            this.gbTree.Controls.Add(this.btnDelete);
            this.gbTree.Controls.Add(this.btnEdit);
            this.gbTree.Controls.Add(this.lvFavorites);
            this.gbTree.Location = new System.Drawing.Point(12, 65);
            this.gbTree.Name = "gbTree";
            this.gbTree.Size = new System.Drawing.Size(420, 460);
            this.gbTree.TabIndex = 15;
            this.gbTree.TabStop = false;
            // 
            // btnUp
            // 
            this.btnUp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnUp.FlatAppearance.BorderSize = 0;
            this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUp.Image = RalneFen.Content.Properties.Resources.iconPlaceholder;
            this.btnUp.Location = new System.Drawing.Point(317, 15);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(19, 20);
            this.btnUp.TabIndex = 1;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnDown.FlatAppearance.BorderSize = 0;
            this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDown.Image = RalneFen.Content.Properties.Resources.iconPlaceholder;
            this.btnDown.Location = new System.Drawing.Point(342, 15);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(19, 20);
            this.btnDown.TabIndex = 2;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.Image = RalneFen.Content.Properties.Resources.iconPlaceholder;
            this.btnDelete.Location = new System.Drawing.Point(392, 15);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(19, 20);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnEdit.FlatAppearance.BorderSize = 0;
            this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEdit.Image = RalneFen.Content.Properties.Resources.iconPlaceholder;
            this.btnEdit.Location = new System.Drawing.Point(367, 15);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(19, 20);
            this.btnEdit.TabIndex = 3;
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // lvFavorites
            // 
            this.lvFavorites.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lvFavorites.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvFavorites.FullRowSelect = true;
            this.lvFavorites.LineAfter = -1;
            this.lvFavorites.LineBefore = -1;
            this.lvFavorites.Location = new System.Drawing.Point(6, 41);
            this.lvFavorites.MultiSelect = false;
            this.lvFavorites.Name = "lvFavorites";
            this.lvFavorites.Size = new System.Drawing.Size(405, 413);
            this.lvFavorites.TabIndex = 0;
            this.lvFavorites.UseCompatibleStateImageBehavior = false;
            this.lvFavorites.View = System.Windows.Forms.View.Details;
            this.lvFavorites.SelectedIndexChanged += new System.EventHandler(this.lvFavorites_SelectedIndexChanged);
            this.lvFavorites.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvFavorites_MouseDown);
            this.lvFavorites.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvFavorites_MouseMove);
            this.lvFavorites.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvFavorites_MouseUp);
            // 
            // lblFavoriteName
            // 
            this.lblFavoriteName.AutoSize = true;
            this.lblFavoriteName.Location = new System.Drawing.Point(15, 43);
            this.lblFavoriteName.Name = "lblFavoriteName";
            this.lblFavoriteName.Size = new System.Drawing.Size(99, 13);
            this.lblFavoriteName.TabIndex = 16;
            this.lblFavoriteName.Text = "Favorite description";
            // 
            // btnAddGroup
            // 
            this.btnAddGroup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAddGroup.FlatAppearance.BorderSize = 0;
            this.btnAddGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddGroup.Image = RalneFen.Content.Properties.Resources.iconPlaceholder;
            this.btnAddGroup.Location = new System.Drawing.Point(404, 11);
            this.btnAddGroup.Name = "btnAddGroup";
            this.btnAddGroup.Size = new System.Drawing.Size(19, 20);
            this.btnAddGroup.TabIndex = 1;
            this.btnAddGroup.UseVisualStyleBackColor = true;
            this.btnAddGroup.Click += new System.EventHandler(this.btnAddGroup_Click);
            // 
            // lblGroupList
            // 
            this.lblGroupList.AutoSize = true;
            this.lblGroupList.Location = new System.Drawing.Point(15, 15);
            this.lblGroupList.Name = "lblGroupList";
            this.lblGroupList.Size = new System.Drawing.Size(36, 13);
            this.lblGroupList.TabIndex = 20;
            this.lblGroupList.Text = "Group";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Image = RalneFen.Content.Properties.Resources.iconPlaceholder;
            this.btnSave.Location = new System.Drawing.Point(404, 39);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(19, 20);
            this.btnSave.TabIndex = 3;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // cmbGroups
            // 
            this.cmbGroups.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cmbGroups.BorderColor = System.Drawing.Color.Gray;
            this.cmbGroups.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.cmbGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGroups.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbGroups.FormattingEnabled = true;
            this.cmbGroups.HighLightColor = System.Drawing.Color.DarkGray;
            this.cmbGroups.Location = new System.Drawing.Point(128, 12);
            this.cmbGroups.Name = "cmbGroups";
            this.cmbGroups.Size = new System.Drawing.Size(270, 21);
            this.cmbGroups.TabIndex = 0;
            this.cmbGroups.SelectionChangeCommitted += new System.EventHandler(this.cmbGroups_SelectionChangeCommitted);
            // 
            // tbFavoriteName
            // 
            this.tbFavoriteName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbFavoriteName.BorderColor = System.Drawing.Color.Gray;
            this.tbFavoriteName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbFavoriteName.ButtonBorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.tbFavoriteName.Location = new System.Drawing.Point(128, 39);
            this.tbFavoriteName.Name = "tbFavoriteName";
            this.tbFavoriteName.Size = new System.Drawing.Size(270, 20);
            this.tbFavoriteName.TabIndex = 2;
            // 
            // ManageSearchFavorites
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(444, 561);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnAddGroup);
            this.Controls.Add(this.cmbGroups);
            this.Controls.Add(this.lblGroupList);
            this.Controls.Add(this.tbFavoriteName);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.gbTree);
            this.Controls.Add(this.lblFavoriteName);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(460, 600);
            this.Name = "ManageSearchFavorites";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Manage favorites";
            this.Load += new System.EventHandler(this.ManageSearchFavorites_Load);
            this.pnlFooter.ResumeLayout(false);
            this.gbTree.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox gbTree;
        private Galritra.Controls.GalritraTextBox tbFavoriteName;
        private System.Windows.Forms.Label lblFavoriteName;
        private Galritra.Controls.GalritraListView lvFavorites;
        private System.Windows.Forms.Button btnAddGroup;
        private Galritra.Controls.GalritraComboBox cmbGroups;
        private System.Windows.Forms.Label lblGroupList;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
