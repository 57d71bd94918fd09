namespace RalneFen.UI.Forms
{
    public class formTemplate : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnCANCEL;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.PictureBox pbRalneFenColor;
        private readonly string m_baseCategory = "";

        public formTemplate()
        {
            InitializeComponent();
            m_baseCategory = "Forms\\" + this.Name + "\\";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(RalneFen.General.ControlHandlers.Form_FormClosing);
            SetLabels();
            SetIcons();
        }

        private void formTemplate_Load(object sender, System.EventArgs e)
        {
            RalneFen.General.ControlHandlers.getDialogPosition(this);
        }

        private void SetLabels()
        {
            btnOK.Text = RalneFen.General.Resources.RalneFenResourceManager.GetResourceString("ButtonOK");
            btnCANCEL.Text = RalneFen.General.Resources.RalneFenResourceManager.GetResourceString("ButtonCancel");
            toolTip.SetToolTip(btnOK, RalneFen.General.Resources.RalneFenResourceManager.GetResourceString("ButtonOK"));
        }

        private void SetIcons()
        {
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void btnCANCEL_Click(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formTemplate));
            pnlFooter = new System.Windows.Forms.Panel();
            btnCANCEL = new System.Windows.Forms.Button();
            btnOK = new System.Windows.Forms.Button();
            toolTip = new System.Windows.Forms.ToolTip(components);
            pbRalneFenColor = new System.Windows.Forms.PictureBox();
            pnlFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pbRalneFenColor)).BeginInit();
            SuspendLayout();

            //
            // pnlFooter
            //
            pnlFooter.BackColor = System.Drawing.Color.FromArgb(214, 214, 214);
            pnlFooter.Controls.Add(btnCANCEL);
            pnlFooter.Controls.Add(btnOK);
            pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            pnlFooter.Location = new System.Drawing.Point(0, 417);
            pnlFooter.Name = "pnlFooter";
            pnlFooter.Size = new System.Drawing.Size(579, 30);
            pnlFooter.TabIndex = 7;

            //
            // btnCANCEL
            //
            btnCANCEL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            btnCANCEL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCANCEL.FlatAppearance.BorderSize = 0;
            btnCANCEL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnCANCEL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnCANCEL.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            btnCANCEL.Location = new System.Drawing.Point(465, 0);
            btnCANCEL.Name = "btnCANCEL";
            btnCANCEL.Size = new System.Drawing.Size(102, 30);
            btnCANCEL.TabIndex = 1;
            btnCANCEL.Text = "CANCEL";
            btnCANCEL.UseVisualStyleBackColor = true;
            btnCANCEL.Click += new System.EventHandler(btnCANCEL_Click);

            //
            // btnOK
            //
            btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            btnOK.FlatAppearance.BorderSize = 0;
            btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnOK.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            btnOK.Location = new System.Drawing.Point(357, 0);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(102, 30);
            btnOK.TabIndex = 0;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new System.EventHandler(btnOK_Click);

            //
            // pbRalneFenColor
            //
            pbRalneFenColor.BackColor = System.Drawing.Color.FromArgb(51, 148, 113);
            pbRalneFenColor.Dock = System.Windows.Forms.DockStyle.Top;
            pbRalneFenColor.Location = new System.Drawing.Point(0, 0);
            pbRalneFenColor.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            pbRalneFenColor.Name = "pbRalneFenColor";
            pbRalneFenColor.Size = new System.Drawing.Size(579, 21);
            pbRalneFenColor.TabIndex = 59;
            pbRalneFenColor.TabStop = false;

            //
            // formTemplate
            //
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            CancelButton = btnCANCEL;
            ClientSize = new System.Drawing.Size(579, 447);
            Controls.Add(pbRalneFenColor);
            Controls.Add(pnlFooter);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            Name = "formTemplate";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = "formTemplate";
            Load += new System.EventHandler(formTemplate_Load);
            pnlFooter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pbRalneFenColor)).EndInit();
            ResumeLayout(false);
        }
    }
}
