namespace RalneFen.UserContent.Controls
{
    partial class UserContentPanel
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
            this.lblClassification = new System.Windows.Forms.Label();
            this.lblFamilyName = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnInfo = new System.Windows.Forms.Button();
            this.pbContent = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbContent)).BeginInit();
            this.SuspendLayout();
            // 
            // lblClassification
            // 
            this.lblClassification.AutoSize = true;
            this.lblClassification.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClassification.Location = new System.Drawing.Point(3, 107);
            this.lblClassification.Name = "lblClassification";
            this.lblClassification.Size = new System.Drawing.Size(82, 13);
            this.lblClassification.TabIndex = 1;
            this.lblClassification.Text = "Classification";
            // 
            // lblFamilyName
            // 
            this.lblFamilyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFamilyName.Location = new System.Drawing.Point(3, 121);
            this.lblFamilyName.Name = "lblFamilyName";
            this.lblFamilyName.Size = new System.Drawing.Size(135, 65);
            this.lblFamilyName.TabIndex = 2;
            this.lblFamilyName.Text = "FamilyName";
            // 
            // btnEdit
            // 
            this.btnEdit.FlatAppearance.BorderSize = 0;
            this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEdit.Image = global::RalneFen.UserContent.Properties.Resources.ic_mode_edit_black_18dp;
            this.btnEdit.Location = new System.Drawing.Point(112, 29);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(19, 20);
            this.btnEdit.TabIndex = 19;
            this.btnEdit.UseVisualStyleBackColor = true;
            // 
            // btnInfo
            // 
            this.btnInfo.FlatAppearance.BorderSize = 0;
            this.btnInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInfo.Image = global::RalneFen.UserContent.Properties.Resources.ic_mode_edit_black_18dp;
            this.btnInfo.Location = new System.Drawing.Point(112, 3);
            this.btnInfo.Name = "btnInfo";
            this.btnInfo.Size = new System.Drawing.Size(19, 20);
            this.btnInfo.TabIndex = 18;
            this.btnInfo.UseVisualStyleBackColor = true;
            // 
            // pbContent
            // 
            this.pbContent.Image = global::RalneFen.UserContent.Properties.Resources.no_image;
            this.pbContent.Location = new System.Drawing.Point(6, 3);
            this.pbContent.Name = "pbContent";
            this.pbContent.Size = new System.Drawing.Size(100, 100);
            this.pbContent.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbContent.TabIndex = 0;
            this.pbContent.TabStop = false;
            this.pbContent.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbContent_MouseClick);
            this.pbContent.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Panel_MouseDoubleClick);
            // 
            // UserContentPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnInfo);
            this.Controls.Add(this.lblFamilyName);
            this.Controls.Add(this.lblClassification);
            this.Controls.Add(this.pbContent);
            this.Name = "UserContentPanel";
            this.Size = new System.Drawing.Size(141, 186);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.UserContentPanel_MouseClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Panel_MouseDoubleClick);
            ((System.ComponentModel.ISupportInitialize)(this.pbContent)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pbContent;
        private System.Windows.Forms.Label lblClassification;
        private System.Windows.Forms.Label lblFamilyName;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnInfo;
        private System.Windows.Forms.Button btnEdit;
    }
}
