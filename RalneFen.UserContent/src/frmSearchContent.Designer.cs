namespace RalneFen.UserContent
{
    partial class frmSearchContent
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSearchContent));
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblHeader = new System.Windows.Forms.Label();
            this.lblSearchKeys = new System.Windows.Forms.Label();
            this.gbSearchBox = new System.Windows.Forms.GroupBox();
            this.splitSearcher = new System.Windows.Forms.SplitContainer();
            this.chkUseTypeCatalog = new System.Windows.Forms.CheckBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.lblRvtVersion = new System.Windows.Forms.Label();
            this.lblCategory = new System.Windows.Forms.Label();
            this.lblProject = new System.Windows.Forms.Label();
            this.pnlPaging = new System.Windows.Forms.Panel();
            this.lblPageNr = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnLast = new System.Windows.Forms.Button();
            this.btnFirst = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.lblPageText = new System.Windows.Forms.Label();
            this.lblSearchResult = new System.Windows.Forms.Label();
            this.flpResult = new System.Windows.Forms.FlowLayoutPanel();
            this.ctmResult = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUnSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiInvertSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnReLoad = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.pnlMangerButtons = new System.Windows.Forms.Panel();
            this.btnSortDirection = new System.Windows.Forms.Button();
            this.lblSort = new System.Windows.Forms.Label();
            this.cmbSortOption = new Galritra.Controls.GalritraComboBox();
            this.cmbRevitVersion = new Galritra.Controls.GalritraComboBox();
            this.cmbRevitCategory = new Galritra.Controls.GalritraComboBox();
            this.tbSearchKeys = new Galritra.Controls.GalritraTextBox();
            this.cmbProject = new Galritra.Controls.GalritraComboBox();
            this.cmbPageSize = new Galritra.Controls.GalritraComboBox();
            this.pnlFooter.SuspendLayout();
            this.gbSearchBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitSearcher)).BeginInit();
            this.splitSearcher.Panel1.SuspendLayout();
            this.splitSearcher.Panel2.SuspendLayout();
            this.splitSearcher.SuspendLayout();
            this.pnlPaging.SuspendLayout();
            this.ctmResult.SuspendLayout();
            this.pnlMangerButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.btnOK);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(0, 613);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(911, 30);
            this.pnlFooter.TabIndex = 8;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.AutoSize = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.btnCancel.Location = new System.Drawing.Point(803, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 30);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "CANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.AutoSize = true;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.btnOK.Location = new System.Drawing.Point(662, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(135, 30);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "LAAD IN PROJECT";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Location = new System.Drawing.Point(21, 12);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(157, 13);
            this.lblHeader.TabIndex = 9;
            this.lblHeader.Text = "Zoekscherm gebruikers content";
            // 
            // lblSearchKeys
            // 
            this.lblSearchKeys.AutoSize = true;
            this.lblSearchKeys.Location = new System.Drawing.Point(11, 19);
            this.lblSearchKeys.Name = "lblSearchKeys";
            this.lblSearchKeys.Size = new System.Drawing.Size(44, 13);
            this.lblSearchKeys.TabIndex = 11;
            this.lblSearchKeys.Text = "Zoeken";
            // 
            // gbSearchBox
            // 
            this.gbSearchBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSearchBox.Controls.Add(this.splitSearcher);
            this.gbSearchBox.Location = new System.Drawing.Point(7, 29);
            this.gbSearchBox.Name = "gbSearchBox";
            this.gbSearchBox.Size = new System.Drawing.Size(897, 576);
            this.gbSearchBox.TabIndex = 12;
            this.gbSearchBox.TabStop = false;
            // 
            // splitSearcher
            // 
            this.splitSearcher.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitSearcher.Location = new System.Drawing.Point(3, 9);
            this.splitSearcher.Name = "splitSearcher";
            // 
            // splitSearcher.Panel1
            // 
            this.splitSearcher.Panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.splitSearcher.Panel1.Controls.Add(this.chkUseTypeCatalog);
            this.splitSearcher.Panel1.Controls.Add(this.btnClear);
            this.splitSearcher.Panel1.Controls.Add(this.btnSearch);
            this.splitSearcher.Panel1.Controls.Add(this.cmbRevitVersion);
            this.splitSearcher.Panel1.Controls.Add(this.cmbRevitCategory);
            this.splitSearcher.Panel1.Controls.Add(this.tbSearchKeys);
            this.splitSearcher.Panel1.Controls.Add(this.cmbProject);
            this.splitSearcher.Panel1.Controls.Add(this.lblRvtVersion);
            this.splitSearcher.Panel1.Controls.Add(this.lblCategory);
            this.splitSearcher.Panel1.Controls.Add(this.lblSearchKeys);
            this.splitSearcher.Panel1.Controls.Add(this.lblProject);
            // 
            // splitSearcher.Panel2
            // 
            this.splitSearcher.Panel2.Controls.Add(this.pnlPaging);
            this.splitSearcher.Panel2.Controls.Add(this.lblSearchResult);
            this.splitSearcher.Panel2.Controls.Add(this.cmbPageSize);
            this.splitSearcher.Panel2.Controls.Add(this.flpResult);
            this.splitSearcher.Size = new System.Drawing.Size(891, 563);
            this.splitSearcher.SplitterDistance = 222;
            this.splitSearcher.TabIndex = 13;
            // 
            // chkUseTypeCatalog
            // 
            this.chkUseTypeCatalog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkUseTypeCatalog.AutoSize = true;
            this.chkUseTypeCatalog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkUseTypeCatalog.Location = new System.Drawing.Point(8, 543);
            this.chkUseTypeCatalog.Name = "chkUseTypeCatalog";
            this.chkUseTypeCatalog.Size = new System.Drawing.Size(107, 17);
            this.chkUseTypeCatalog.TabIndex = 17;
            this.chkUseTypeCatalog.Text = "Use Type catalog";
            this.chkUseTypeCatalog.UseVisualStyleBackColor = true;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.FlatAppearance.BorderSize = 0;
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClear.Image = global::RalneFen.UserContent.Properties.Resources.ic_mode_edit_black_18dp;
            this.btnClear.Location = new System.Drawing.Point(195, 12);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(19, 20);
            this.btnClear.TabIndex = 2;
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.FlatAppearance.BorderSize = 0;
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearch.Image = global::RalneFen.UserContent.Properties.Resources.ic_mode_edit_black_18dp;
            this.btnSearch.Location = new System.Drawing.Point(174, 12);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(19, 20);
            this.btnSearch.TabIndex = 1;
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lblRvtVersion
            // 
            this.lblRvtVersion.AutoSize = true;
            this.lblRvtVersion.Location = new System.Drawing.Point(11, 138);
            this.lblRvtVersion.Name = "lblRvtVersion";
            this.lblRvtVersion.Size = new System.Drawing.Size(63, 13);
            this.lblRvtVersion.TabIndex = 16;
            this.lblRvtVersion.Text = "Revit versie";
            // 
            // lblCategory
            // 
            this.lblCategory.AutoSize = true;
            this.lblCategory.Location = new System.Drawing.Point(11, 98);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Size = new System.Drawing.Size(52, 13);
            this.lblCategory.TabIndex = 14;
            this.lblCategory.Text = "Categorie";
            // 
            // lblProject
            // 
            this.lblProject.AutoSize = true;
            this.lblProject.Location = new System.Drawing.Point(11, 58);
            this.lblProject.Name = "lblProject";
            this.lblProject.Size = new System.Drawing.Size(40, 13);
            this.lblProject.TabIndex = 12;
            this.lblProject.Text = "Project";
            // 
            // pnlPaging
            // 
            this.pnlPaging.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlPaging.Controls.Add(this.lblPageNr);
            this.pnlPaging.Controls.Add(this.btnNext);
            this.pnlPaging.Controls.Add(this.btnLast);
            this.pnlPaging.Controls.Add(this.btnFirst);
            this.pnlPaging.Controls.Add(this.btnPrevious);
            this.pnlPaging.Controls.Add(this.lblPageText);
            this.pnlPaging.Location = new System.Drawing.Point(426, 3);
            this.pnlPaging.Name = "pnlPaging";
            this.pnlPaging.Size = new System.Drawing.Size(184, 21);
            this.pnlPaging.TabIndex = 0;
            // 
            // lblPageNr
            // 
            this.lblPageNr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPageNr.AutoSize = true;
            this.lblPageNr.Location = new System.Drawing.Point(106, 4);
            this.lblPageNr.Name = "lblPageNr";
            this.lblPageNr.Size = new System.Drawing.Size(34, 13);
            this.lblPageNr.TabIndex = 22;
            this.lblPageNr.Text = "1 - 10";
            this.lblPageNr.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.Image = ((System.Drawing.Image)(resources.GetObject("btnNext.Image")));
            this.btnNext.Location = new System.Drawing.Point(146, 0);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(19, 20);
            this.btnNext.TabIndex = 3;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnLast
            // 
            this.btnLast.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLast.FlatAppearance.BorderSize = 0;
            this.btnLast.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLast.Image = ((System.Drawing.Image)(resources.GetObject("btnLast.Image")));
            this.btnLast.Location = new System.Drawing.Point(162, 0);
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new System.Drawing.Size(19, 20);
            this.btnLast.TabIndex = 4;
            this.btnLast.UseVisualStyleBackColor = true;
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // btnFirst
            // 
            this.btnFirst.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFirst.FlatAppearance.BorderSize = 0;
            this.btnFirst.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFirst.Image = ((System.Drawing.Image)(resources.GetObject("btnFirst.Image")));
            this.btnFirst.Location = new System.Drawing.Point(15, -1);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new System.Drawing.Size(19, 20);
            this.btnFirst.TabIndex = 1;
            this.btnFirst.UseVisualStyleBackColor = true;
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrevious.FlatAppearance.BorderSize = 0;
            this.btnPrevious.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrevious.Image = ((System.Drawing.Image)(resources.GetObject("btnPrevious.Image")));
            this.btnPrevious.Location = new System.Drawing.Point(31, -1);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(19, 20);
            this.btnPrevious.TabIndex = 2;
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // lblPageText
            // 
            this.lblPageText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPageText.AutoSize = true;
            this.lblPageText.Location = new System.Drawing.Point(56, 3);
            this.lblPageText.Name = "lblPageText";
            this.lblPageText.Size = new System.Drawing.Size(40, 13);
            this.lblPageText.TabIndex = 17;
            this.lblPageText.Text = "Pagina";
            // 
            // lblSearchResult
            // 
            this.lblSearchResult.AutoSize = true;
            this.lblSearchResult.Location = new System.Drawing.Point(3, 6);
            this.lblSearchResult.Name = "lblSearchResult";
            this.lblSearchResult.Size = new System.Drawing.Size(72, 13);
            this.lblSearchResult.TabIndex = 17;
            this.lblSearchResult.Text = "Zoekresultaat";
            // 
            // flpResult
            // 
            this.flpResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flpResult.AutoScroll = true;
            this.flpResult.ContextMenuStrip = this.ctmResult;
            this.flpResult.Location = new System.Drawing.Point(0, 26);
            this.flpResult.Name = "flpResult";
            this.flpResult.Size = new System.Drawing.Size(665, 537);
            this.flpResult.TabIndex = 0;
            // 
            // ctmResult
            // 
            this.ctmResult.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.ctmResult.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSelectAll,
            this.tsmiUnSelectAll,
            this.tsmiInvertSelection});
            this.ctmResult.Name = "ctmDGVCheckBox";
            this.ctmResult.ShowImageMargin = false;
            this.ctmResult.Size = new System.Drawing.Size(125, 70);
            // 
            // tsmiSelectAll
            // 
            this.tsmiSelectAll.Name = "tsmiSelectAll";
            this.tsmiSelectAll.Size = new System.Drawing.Size(124, 22);
            this.tsmiSelectAll.Text = "Select all";
            this.tsmiSelectAll.Click += new System.EventHandler(this.tsmiSelectAll_Click);
            // 
            // tsmiUnSelectAll
            // 
            this.tsmiUnSelectAll.Name = "tsmiUnSelectAll";
            this.tsmiUnSelectAll.Size = new System.Drawing.Size(124, 22);
            this.tsmiUnSelectAll.Text = "Unselect all";
            this.tsmiUnSelectAll.Click += new System.EventHandler(this.tsmiUnSelectAll_Click);
            // 
            // tsmiInvertSelection
            // 
            this.tsmiInvertSelection.Name = "tsmiInvertSelection";
            this.tsmiInvertSelection.Size = new System.Drawing.Size(124, 22);
            this.tsmiInvertSelection.Text = "Invert selection";
            this.tsmiInvertSelection.Click += new System.EventHandler(this.tsmiInvertSelection_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.FlatAppearance.BorderSize = 0;
            this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEdit.Image = global::RalneFen.UserContent.Properties.Resources.ic_mode_edit_black_18dp;
            this.btnEdit.Location = new System.Drawing.Point(89, 5);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(19, 20);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Visible = false;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnReLoad
            // 
            this.btnReLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReLoad.FlatAppearance.BorderSize = 0;
            this.btnReLoad.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReLoad.Image = global::RalneFen.UserContent.Properties.Resources.ic_autorenew_black_18dp;
            this.btnReLoad.Location = new System.Drawing.Point(346, 5);
            this.btnReLoad.Name = "btnReLoad";
            this.btnReLoad.Size = new System.Drawing.Size(19, 20);
            this.btnReLoad.TabIndex = 1;
            this.btnReLoad.UseVisualStyleBackColor = true;
            this.btnReLoad.Click += new System.EventHandler(this.btnReLoad_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.Image = global::RalneFen.UserContent.Properties.Resources.ic_delete_black_18dp;
            this.btnDelete.Location = new System.Drawing.Point(324, 5);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(19, 20);
            this.btnDelete.TabIndex = 0;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // pnlMangerButtons
            // 
            this.pnlMangerButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMangerButtons.Controls.Add(this.lblSort);
            this.pnlMangerButtons.Controls.Add(this.btnSortDirection);
            this.pnlMangerButtons.Controls.Add(this.cmbSortOption);
            this.pnlMangerButtons.Controls.Add(this.btnEdit);
            this.pnlMangerButtons.Controls.Add(this.btnDelete);
            this.pnlMangerButtons.Controls.Add(this.btnReLoad);
            this.pnlMangerButtons.Location = new System.Drawing.Point(535, 3);
            this.pnlMangerButtons.Name = "pnlMangerButtons";
            this.pnlMangerButtons.Size = new System.Drawing.Size(368, 29);
            this.pnlMangerButtons.TabIndex = 16;
            // 
            // btnSortDirection
            // 
            this.btnSortDirection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSortDirection.FlatAppearance.BorderSize = 0;
            this.btnSortDirection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSortDirection.Image = global::RalneFen.UserContent.Properties.Resources.ic_mode_edit_black_18dp;
            this.btnSortDirection.Location = new System.Drawing.Point(302, 5);
            this.btnSortDirection.Name = "btnSortDirection";
            this.btnSortDirection.Size = new System.Drawing.Size(19, 20);
            this.btnSortDirection.TabIndex = 5;
            this.btnSortDirection.Tag = "1";
            this.btnSortDirection.UseVisualStyleBackColor = true;
            this.btnSortDirection.Click += new System.EventHandler(this.btnSortDirection_Click);
            // 
            // lblSort
            // 
            this.lblSort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSort.AutoSize = true;
            this.lblSort.Location = new System.Drawing.Point(114, 9);
            this.lblSort.Name = "lblSort";
            this.lblSort.Size = new System.Drawing.Size(49, 13);
            this.lblSort.TabIndex = 12;
            this.lblSort.Text = "Sortering";
            this.lblSort.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmbSortOption
            // 
            this.cmbSortOption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbSortOption.BorderColor = System.Drawing.Color.Gray;
            this.cmbSortOption.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.cmbSortOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSortOption.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbSortOption.FormattingEnabled = true;
            this.cmbSortOption.HighLightColor = System.Drawing.Color.DarkGray;
            this.cmbSortOption.Location = new System.Drawing.Point(167, 6);
            this.cmbSortOption.Name = "cmbSortOption";
            this.cmbSortOption.Size = new System.Drawing.Size(129, 21);
            this.cmbSortOption.TabIndex = 4;
            this.cmbSortOption.SelectionChangeCommitted += new System.EventHandler(this.cmbSortOption_SelectionChangeCommitted);
            // 
            // cmbRevitVersion
            // 
            this.cmbRevitVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbRevitVersion.BorderColor = System.Drawing.Color.Gray;
            this.cmbRevitVersion.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.cmbRevitVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRevitVersion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbRevitVersion.FormattingEnabled = true;
            this.cmbRevitVersion.HighLightColor = System.Drawing.Color.DarkGray;
            this.cmbRevitVersion.Location = new System.Drawing.Point(8, 154);
            this.cmbRevitVersion.Name = "cmbRevitVersion";
            this.cmbRevitVersion.Size = new System.Drawing.Size(206, 21);
            this.cmbRevitVersion.TabIndex = 5;
            this.cmbRevitVersion.SelectedIndexChanged += new System.EventHandler(this.cmbRevitVersion_SelectedIndexChanged);
            this.cmbRevitVersion.SelectionChangeCommitted += new System.EventHandler(this.cmbRevitVersion_SelectionChangeCommitted);
            // 
            // cmbRevitCategory
            // 
            this.cmbRevitCategory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbRevitCategory.BorderColor = System.Drawing.Color.Gray;
            this.cmbRevitCategory.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.cmbRevitCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRevitCategory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbRevitCategory.FormattingEnabled = true;
            this.cmbRevitCategory.HighLightColor = System.Drawing.Color.DarkGray;
            this.cmbRevitCategory.Location = new System.Drawing.Point(8, 114);
            this.cmbRevitCategory.Name = "cmbRevitCategory";
            this.cmbRevitCategory.Size = new System.Drawing.Size(206, 21);
            this.cmbRevitCategory.TabIndex = 4;
            this.cmbRevitCategory.SelectedIndexChanged += new System.EventHandler(this.cmbRevitCategory_SelectedIndexChanged);
            this.cmbRevitCategory.SelectionChangeCommitted += new System.EventHandler(this.cmbRevitCategory_SelectionChangeCommitted);
            // 
            // tbSearchKeys
            // 
            this.tbSearchKeys.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSearchKeys.BorderColor = System.Drawing.Color.Gray;
            this.tbSearchKeys.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSearchKeys.ButtonBorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.tbSearchKeys.Location = new System.Drawing.Point(8, 35);
            this.tbSearchKeys.Name = "tbSearchKeys";
            this.tbSearchKeys.Size = new System.Drawing.Size(206, 20);
            this.tbSearchKeys.TabIndex = 0;
            this.tbSearchKeys.TextChanged += new System.EventHandler(this.tbSearchKeys_TextChanged);
            this.tbSearchKeys.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSearchKeys_KeyDown);
            // 
            // cmbProject
            // 
            this.cmbProject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbProject.BorderColor = System.Drawing.Color.Gray;
            this.cmbProject.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.cmbProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProject.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbProject.FormattingEnabled = true;
            this.cmbProject.HighLightColor = System.Drawing.Color.DarkGray;
            this.cmbProject.Location = new System.Drawing.Point(8, 74);
            this.cmbProject.Name = "cmbProject";
            this.cmbProject.Size = new System.Drawing.Size(206, 21);
            this.cmbProject.TabIndex = 3;
            this.cmbProject.SelectedIndexChanged += new System.EventHandler(this.cmbProject_SelectedIndexChanged);
            this.cmbProject.SelectionChangeCommitted += new System.EventHandler(this.cmbProject_SelectionChangeCommitted);
            // 
            // cmbPageSize
            // 
            this.cmbPageSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbPageSize.BorderColor = System.Drawing.Color.Gray;
            this.cmbPageSize.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.cmbPageSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPageSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbPageSize.FormattingEnabled = true;
            this.cmbPageSize.HighLightColor = System.Drawing.Color.DarkGray;
            this.cmbPageSize.Location = new System.Drawing.Point(616, 3);
            this.cmbPageSize.Name = "cmbPageSize";
            this.cmbPageSize.Size = new System.Drawing.Size(47, 21);
            this.cmbPageSize.TabIndex = 1;
            this.toolTip.SetToolTip(this.cmbPageSize, "Page size");
            this.cmbPageSize.SelectionChangeCommitted += new System.EventHandler(this.cmbPageSize_SelectionChangeCommitted);
            // 
            // frmSearchContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(911, 643);
            this.Controls.Add(this.pnlMangerButtons);
            this.Controls.Add(this.gbSearchBox);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.pnlFooter);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(531, 196);
            this.Name = "frmSearchContent";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "RalneFen Customer Library";
            this.Load += new System.EventHandler(this.frmSearchContent_Load);
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            this.gbSearchBox.ResumeLayout(false);
            this.splitSearcher.Panel1.ResumeLayout(false);
            this.splitSearcher.Panel1.PerformLayout();
            this.splitSearcher.Panel2.ResumeLayout(false);
            this.splitSearcher.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitSearcher)).EndInit();
            this.splitSearcher.ResumeLayout(false);
            this.pnlPaging.ResumeLayout(false);
            this.pnlPaging.PerformLayout();
            this.ctmResult.ResumeLayout(false);
            this.pnlMangerButtons.ResumeLayout(false);
            this.pnlMangerButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblHeader;
        private Galritra.Controls.GalritraTextBox tbSearchKeys;
        private System.Windows.Forms.Label lblSearchKeys;
        private System.Windows.Forms.GroupBox gbSearchBox;
        private Galritra.Controls.GalritraComboBox cmbProject;
        private System.Windows.Forms.Label lblProject;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.SplitContainer splitSearcher;
        private System.Windows.Forms.Label lblRvtVersion;
        private Galritra.Controls.GalritraComboBox cmbRevitVersion;
        private System.Windows.Forms.Label lblCategory;
        private Galritra.Controls.GalritraComboBox cmbRevitCategory;
        private System.Windows.Forms.FlowLayoutPanel flpResult;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnReLoad;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Panel pnlMangerButtons;
        private Galritra.Controls.GalritraComboBox cmbPageSize;
        private System.Windows.Forms.Label lblSearchResult;
        private System.Windows.Forms.Label lblPageNr;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnLast;
        private System.Windows.Forms.Button btnFirst;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Label lblPageText;
        private System.Windows.Forms.Panel pnlPaging;
        private System.Windows.Forms.ContextMenuStrip ctmResult;
        private System.Windows.Forms.ToolStripMenuItem tsmiSelectAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiUnSelectAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiInvertSelection;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.CheckBox chkUseTypeCatalog;
        private System.Windows.Forms.Label lblSort;
        private System.Windows.Forms.Button btnSortDirection;
        private Galritra.Controls.GalritraComboBox cmbSortOption;
    }
}
