namespace RalneFen.Content
{
    partial class FamilySelector
    {
        private System.ComponentModel.IContainer components = null;
        private CodersLab.Windows.Controls.TreeView tvwItems;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnCANCEL;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.Button btnPlaceAll;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button btnDistribute;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FamilySelector));
            this.tvwItems = new CodersLab.Windows.Controls.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnDistribute = new System.Windows.Forms.Button();
            this.btnPlaceAll = new System.Windows.Forms.Button();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnCANCEL = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvwItems
            // 
            this.tvwItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvwItems.BackColor = System.Drawing.Color.White;
            this.tvwItems.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvwItems.FullRowSelect = true;
            this.tvwItems.ImageIndex = 0;
            this.tvwItems.ImageList = this.imageList;
            this.tvwItems.Indent = 15;
            this.tvwItems.Location = new System.Drawing.Point(0, 0);
            this.tvwItems.Name = "tvwItems";
            this.tvwItems.SelectedImageIndex = 0;
            this.tvwItems.SelectionBackColor = System.Drawing.Color.DarkGray;
            this.tvwItems.SelectionMode = CodersLab.Windows.Controls.TreeViewSelectionMode.SingleSelect;
            this.tvwItems.ShowLines = false;
            this.tvwItems.Size = new System.Drawing.Size(453, 416);
            this.tvwItems.TabIndex = 0;
            this.tvwItems.AfterDeselect += new System.Windows.Forms.TreeViewEventHandler(this.tvwItems_AfterDeselect);
            this.tvwItems.DoubleClick += new System.EventHandler(this.tvwItems_DoubleClick);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            this.imageList.ImageSize = new System.Drawing.Size(50, 50);
            this.imageList.TransparentColor = System.Drawing.Color.White;
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.pnlFooter.Controls.Add(this.btnDistribute);
            this.pnlFooter.Controls.Add(this.btnPlaceAll);
            this.pnlFooter.Controls.Add(this.btnLoad);
            this.pnlFooter.Controls.Add(this.btnCANCEL);
            this.pnlFooter.Controls.Add(this.btnOK);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(0, 414);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(453, 30);
            this.pnlFooter.TabIndex = 6;
            // 
            // btnDistribute
            // 
            this.btnDistribute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDistribute.FlatAppearance.BorderSize = 0;
            this.btnDistribute.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDistribute.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDistribute.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.btnDistribute.Location = new System.Drawing.Point(188, 0);
            this.btnDistribute.Name = "btnDistribute";
            this.btnDistribute.Size = new System.Drawing.Size(97, 30);
            this.btnDistribute.TabIndex = 2;
            this.btnDistribute.Text = "DISTRIBUTE";
            this.btnDistribute.UseVisualStyleBackColor = true;
            this.btnDistribute.Click += new System.EventHandler(this.btnDistribute_Click);
            // 
            // btnPlaceAll
            // 
            this.btnPlaceAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPlaceAll.FlatAppearance.BorderSize = 0;
            this.btnPlaceAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPlaceAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPlaceAll.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.btnPlaceAll.Location = new System.Drawing.Point(-14, 0);
            this.btnPlaceAll.Name = "btnPlaceAll";
            this.btnPlaceAll.Size = new System.Drawing.Size(106, 30);
            this.btnPlaceAll.TabIndex = 4;
            this.btnPlaceAll.Text = "PLACE ALL";
            this.btnPlaceAll.UseVisualStyleBackColor = true;
            this.btnPlaceAll.Visible = false;
            this.btnPlaceAll.Click += new System.EventHandler(this.btnPlaceAll_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoad.FlatAppearance.BorderSize = 0;
            this.btnLoad.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLoad.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLoad.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.btnLoad.Location = new System.Drawing.Point(94, 0);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(92, 30);
            this.btnLoad.TabIndex = 3;
            this.btnLoad.Text = "LOAD ALL";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnCANCEL
            // 
            this.btnCANCEL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCANCEL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCANCEL.FlatAppearance.BorderSize = 0;
            this.btnCANCEL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCANCEL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCANCEL.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.btnCANCEL.Location = new System.Drawing.Point(375, 0);
            this.btnCANCEL.Name = "btnCANCEL";
            this.btnCANCEL.Size = new System.Drawing.Size(75, 30);
            this.btnCANCEL.TabIndex = 1;
            this.btnCANCEL.Text = "CLOSE";
            this.btnCANCEL.UseVisualStyleBackColor = true;
            this.btnCANCEL.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.btnOK.Location = new System.Drawing.Point(287, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(86, 30);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "PLACE";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.Location = new System.Drawing.Point(543, 13);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(17, 17);
            this.btnAdd.TabIndex = 10;
            this.toolTip.SetToolTip(this.btnAdd, "Add free text");
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Visible = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // FamilySelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCANCEL;
            this.ClientSize = new System.Drawing.Size(453, 444);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.tvwItems);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(464, 270);
            this.Name = "FamilySelector";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Select family and type to place";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FamilySelector_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FamilySelector_FormClosed);
            this.Load += new System.EventHandler(this.FamilySelector_Load);
            this.pnlFooter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
