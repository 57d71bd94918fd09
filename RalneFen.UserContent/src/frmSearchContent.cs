using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galritra.Controls;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.RevitLayer;
using RalneFen.Revit20xx;
using RalneFen.UI;
using RalneFen.UserContent.Controls;
using RalneFen.WinRegistry;

namespace RalneFen.UserContent
{
    public partial class frmSearchContent : Form
    {
        #region Fields and properties

        UserContentSearcher m_userContentSearcher;

        private bool m_isManager = false;

        private string m_baseCategory = string.Empty;
        private string m_basePath = string.Empty;
        /// <summary>
        /// One-based; DisplayResult subtracts 1 for the offset.
        /// </summary>
        private int m_pageNr = 1;
        private int m_pageSize = 20;
        private int m_maxPage = 1;
        /// <summary>
        /// Hit index of the last search. Its Count is the total used for the page count and the
        /// result label.
        /// </summary>
        private Dictionary<string, string> m_resultIndex = new Dictionary<string, string>();
        /// <summary>
        /// Filled by OK or double-click just before the dialog closes.
        /// </summary>
        private IList<ContentItem> m_selectedItems = new List<ContentItem>();

        /// <summary>
        /// Empty means the "all" entry, i.e. no filter on that field.
        /// </summary>
        private string m_selectedProject = string.Empty;
        private string m_selectedCategory = string.Empty;
        private string m_selectedVersion = string.Empty;

        /// <summary>
        /// if manager is true, the manager buttons are available
        /// </summary>
        public bool IsManager
        {
            get { return m_isManager; }
            set
            {
                m_isManager = value;
                // The panel also holds the sort combo and the sort direction button, so hiding it
                // removes sorting as well as edit, reload and delete.
                pnlMangerButtons.Enabled = m_isManager;
                pnlMangerButtons.Visible = m_isManager;
            }
        }

        /// <summary>
        /// Selected items that are to be placed (or going to be placed by the calling method) after the dialog is closed
        /// </summary>
        public IList<ContentItem> SelectedItems
        {
            get { return m_selectedItems; }
            set { m_selectedItems = value; }
        }

        /// <summary>
        /// Use the type catalog for places items
        /// </summary>
        public bool UseTypeCatalog => chkUseTypeCatalog.Checked;
        #endregion

        #region Constructor and initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="frmSearchContent"/> class.
        /// </summary>
        public frmSearchContent()
        {
            InitializeComponent();
            FormClosing += ControlHandlers.Form_FormClosing;

            m_basePath = Global.UserContentPath;
            m_userContentSearcher = new UserContentSearcher(m_basePath);
            SetLabels();
            SetIcons();

            // Registry section per form, built from the form's Name, e.g.
            // "Forms\frmSearchContent\". Every saved dialog setting lives under it.
            m_baseCategory = "Forms\\" + Name + "\\";
        }

        /// <summary>
        /// on form load, fill a lot of data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmSearchContent_Load(object sender, EventArgs e)
        {
            ControlHandlers.getDialogPosition(this);
            // Restores the last criteria. These are only written back in PlaceSelection, so a
            // cancelled session leaves the previous values in place.
            tbSearchKeys.Text = DalrivikRegistry.GetRegValue(m_baseCategory, "LastCriteria", string.Empty);
            // Any stored value other than "0" counts as checked; PlaceSelection writes "-1" or
            // "0".
            chkUseTypeCatalog.Checked = DalrivikRegistry.GetRegValue(m_baseCategory, "UseTypeCatalog", "0").Equals("0") ? false : true;
            // FillCombos must run before the search. It sets m_pageSize from the page size combo
            // and the searcher's sort field. The filters are read from the fields that the combos'
            // SelectedIndexChanged handlers set.
            FillCombos();
            SearchForContent();
        }
        #endregion

        #region Fill and set controls or send requests
        private void FillCombos()
        {
            FillStandards();
            FillCategories();
            FillVersions();
            FillPageSizes();
            FillSorting();
        }

        private void FillCategories()
        {
            string defaultCategory = DalrivikRegistry.GetRegValue(m_baseCategory, "LastCategory", string.Empty);
            Dictionary < string, string> categories = new Dictionary<string, string>();
            // The empty key is the "all" entry; an empty filter value means no filter on that
            // field. Dictionary.Add throws on a duplicate key, so the searcher's list must not
            // contain duplicates or an empty name.
            categories.Add(string.Empty, string.Format("< {0} >",RalneFenResourceManager.GetResourceString("ButtonAll")));
            foreach (string category in m_userContentSearcher.GetCategories())
            {
                categories.Add(category, category);
            }
            ControlHandlers.FillComboBox(cmbRevitCategory, categories, defaultCategory);
        }

        private void FillStandards(string defaultValue = "")
        {
            if (string.IsNullOrEmpty(defaultValue))
            {
                // An empty default, including the "all" selection passed in by EditContentItem,
                // falls back to the last saved standard.
                defaultValue = DalrivikRegistry.GetRegValue(m_baseCategory, "LastStandard", string.Empty);
            }
            Dictionary<string, string> standards = new Dictionary<string, string>();
            standards.Add(string.Empty, string.Format("< {0} >", RalneFenResourceManager.GetResourceString("ButtonAll")));
            foreach (string standard in m_userContentSearcher.GetStandardNames())
            {
                standards.Add(standard, standard);
            }
            ControlHandlers.FillComboBox(cmbProject, standards, defaultValue);
        }

        private void FillVersions()
        {
            // Without a saved value the running Revit version is preselected.
            string defaultVersion = DalrivikRegistry.GetRegValue(m_baseCategory, "LastVersion", RvtVersion.RevitVersionNumber);
            Dictionary<string, string> versions = new Dictionary<string, string>();
            versions.Add(string.Empty, string.Format("< {0} >", RalneFenResourceManager.GetResourceString("ButtonAll")));
            foreach (string version in m_userContentSearcher.GetVersions())
            {
                // Versions newer than the running Revit are left out. The comparison is on
                // strings, so it orders like numbers only while all versions have the same number
                // of digits.
                if (version.CompareTo(RvtVersion.RevitVersionNumber) <= 0)
                {
                    versions.Add(version, version);
                }
            }
            ControlHandlers.FillComboBox(cmbRevitVersion, versions, defaultVersion);
        }

        private void FillSorting()
        {
            string defaultSorting = DalrivikRegistry.GetRegValue(m_baseCategory, "LastSorting", string.Empty);

            Dictionary<string, string> sorts = new Dictionary<string, string>();
            // The empty key means ordering by relevance.
            sorts.Add(string.Empty, RalneFenResourceManager.GetResourceString("Relevance"));
            sorts.Add("Family", RalneFenResourceManager.GetResourceString("LabelFamilyName"));
            sorts.Add("TypeName", RalneFenResourceManager.GetResourceString("LabelTypeName"));
            sorts.Add("Standard", RalneFenResourceManager.GetResourceString("LabelStandard"));
            sorts.Add("Category", RalneFenResourceManager.GetResourceString("Category"));

            ControlHandlers.FillComboBox(cmbSortOption, sorts, defaultSorting);
            // Applied to the searcher here so the first search already uses the saved sort field.
            m_userContentSearcher.SortingField = defaultSorting;
        }
        /// <summary>
        /// Fills the page sizes combobox
        /// </summary>
        private void FillPageSizes()
        {
            cmbPageSize.Items.Clear();
            cmbPageSize.Items.Add("10");
            cmbPageSize.Items.Add("20");
            cmbPageSize.Items.Add("30");
            cmbPageSize.Items.Add("40");
            cmbPageSize.Items.Add("50");
            cmbPageSize.Items.Add("100");

            string pageSizeText = DalrivikRegistry.GetRegValue(m_baseCategory, "PageSize", m_pageSize.ToString());
            // The saved size is matched exactly against the list above, so only these sizes can be
            // restored.
            cmbPageSize.SelectedIndex = cmbPageSize.FindStringExact(pageSizeText);
            // m_pageSize is taken from the combo text rather than the raw registry string.
            int.TryParse(cmbPageSize.Text, out m_pageSize);
        }

        /// <summary>
        /// Sets the labels.
        /// </summary>
        private void SetLabels()
        {
            Text = RalneFenResourceManager.GetResourceString("RalneFenCustomerLibrary");
            lblHeader.Text = RalneFenResourceManager.GetResourceString("SearchPageUserContent");
            lblProject.Text = RalneFenResourceManager.GetResourceString("LabelStandard");
            lblSearchKeys.Text = RalneFenResourceManager.GetResourceString("PanelSearch");
            lblCategory.Text = RalneFenResourceManager.GetResourceString("Category");
            lblRvtVersion.Text = RalneFenResourceManager.GetResourceString("RevitVersion");
            lblSearchResult.Text = RalneFenResourceManager.GetResourceString("SearchResult");
            lblPageText.Text = RalneFenResourceManager.GetResourceString("LabelPage");
            lblPageNr.Text = string.Empty;

            toolTip.SetToolTip(btnEdit, RalneFenResourceManager.GetResourceString("ChangeContentItem"));
            toolTip.SetToolTip(btnReLoad, RalneFenResourceManager.GetResourceString("ReloadContent"));
            toolTip.SetToolTip(btnDelete, RalneFenResourceManager.GetResourceString("DeleteContentItem"));
            toolTip.SetToolTip(btnSearch, RalneFenResourceManager.GetResourceString("SearchInLibrary"));
            toolTip.SetToolTip(cmbPageSize, RalneFenResourceManager.GetResourceString("ResultPageSize"));
            toolTip.SetToolTip(btnFirst, RalneFenResourceManager.GetResourceString("GoToFirstPage"));
            toolTip.SetToolTip(btnPrevious, RalneFenResourceManager.GetResourceString("GoToPreviousPage"));
            toolTip.SetToolTip(btnNext, RalneFenResourceManager.GetResourceString("GoToNextPage"));
            toolTip.SetToolTip(btnLast, RalneFenResourceManager.GetResourceString("GoToLastPage"));
            toolTip.SetToolTip(btnClear, RalneFenResourceManager.GetResourceString("ClearFilter"));

            btnOK.Text = RalneFenResourceManager.GetResourceString("LoadInProject").ToUpper();

            btnCancel.Text = RalneFenResourceManager.GetResourceString("ButtonCancel").ToUpper();

            tsmiSelectAll.Text = RalneFenResourceManager.GetResourceString("AllesSelecteren");
            tsmiUnSelectAll.Text = RalneFenResourceManager.GetResourceString("UnselectAll");
            tsmiInvertSelection.Text = RalneFenResourceManager.GetResourceString("InvertAll");

            chkUseTypeCatalog.Text = RalneFenResourceManager.GetResourceString("UseTypeCatalog");
            lblSort.Text = RalneFenResourceManager.GetResourceString("Sorting");
            toolTip.SetToolTip(btnSortDirection, RalneFenResourceManager.GetResourceString("SortDrection"));

            SetCueTexts();
        }

        /// <summary>
        /// Sets the cue texts.
        /// </summary>
        private void SetCueTexts()
        {
            tbSearchKeys.SetCueText(RalneFenResourceManager.GetResourceString("FreeSearchText"));
            cmbProject.SetCueText(RalneFenResourceManager.GetResourceString("SelectStandard"));
            cmbRevitCategory.SetCueText(RalneFenResourceManager.GetResourceString("SelectCategory"));
            cmbRevitVersion.SetCueText(RalneFenResourceManager.GetResourceString("SelectVersion"));
        }

        /// <summary>
        /// Sets the icons.
        /// </summary>
        private void SetIcons()
        {
            btnEdit.Image = GalritraIcons.ic_mode_edit_black_18dp;
            btnReLoad.Image = GalritraIcons.ic_autorenew_black_18dp;
            btnDelete.Image = GalritraIcons.ic_delete_black_18dp;
            btnSearch.Image = GalritraIcons.ic_search_black_18dp;
            btnFirst.Image = GalritraIcons.ic_first_page_black_18dp;
            btnPrevious.Image = GalritraIcons.ic_chevron_left_black_18dp;
            btnNext.Image = GalritraIcons.ic_chevron_right_black_18dp;
            btnLast.Image = GalritraIcons.ic_last_page_black_18dp;
            btnClear.Image = GalritraIcons.ic_clear_black_18dp;
            int sortDirection = 1;
            // The stored direction is "1" or "-1", as written by btnSortDirection_Click. 1 shows
            // the down arrow, and a negative value reverses the searcher's sort.
            int.TryParse(DalrivikRegistry.GetRegValue(m_baseCategory, "LastSortDirection", "1"), out sortDirection);
            SetSortDirectionIcon(sortDirection);
            m_userContentSearcher.SortReverse = sortDirection < 0 ? true : false;
        }

        private void SetSortDirectionIcon(int sortDirection)
        {
            if (sortDirection > 0)
            {
                btnSortDirection.Image = GalritraIcons.ic_arrow_downward_black_18dp;
            }
            else
            {
                btnSortDirection.Image = GalritraIcons.ic_arrow_upward_black_18dp;
            }
            // The tag holds the direction as a boxed int, and btnSortDirection_Click unboxes it
            // with (int). The designer sets the tag to the string "1", so this method has to run
            // before the first click or that cast fails.
            btnSortDirection.Tag = sortDirection;
        }
        /// <summary>
        /// Displays the result.
        /// </summary>
        /// <param name="contentItems">The content items.</param>
        private void DisplayResult(IList<ContentItem> contentItems)
        {
            // by disposing the controls in a background process, the result pane will feel a bit faster
            var existingControls = flpResult.Controls.Cast<Control>().ToArray();
            flpResult.Controls.Clear();
            BackgroundWorker bgDisposer = new BackgroundWorker();
            bgDisposer.DoWork += (o, args) => { foreach (Control ctrl in existingControls) { ctrl.Dispose(); } };
            bgDisposer.RunWorkerAsync();

            // The page label and paging buttons are updated before the empty check so they also
            // reflect a search with no hits.
            lblPageNr.Text = $"{m_pageNr} - {m_maxPage}";
            SetPagingAvailability();
            if (contentItems == null || contentItems.Count.Equals(0))
            {
                lblSearchResult.Text = RalneFenResourceManager.GetResourceString("NoResult");
                return;
            }

            // Zero-based offset of the page's first item. Page 3 at size 20 gives 40, so the label
            // reads 41 to 40 plus the items shown, out of the full hit count in m_resultIndex.
            int firstItem = (m_pageNr - 1) * m_pageSize;
            lblSearchResult.Text = string.Format(RalneFenResourceManager.GetResourceString("LabelSearchResult"), firstItem + 1,
                firstItem + contentItems.Count(), m_resultIndex.Count());
            foreach (ContentItem contentItem in contentItems)
            {
                // Each panel receives the manager flag when it is created, so a change of
                // IsManager only reaches the panels on the next display.
                UserContentPanel panel = new UserContentPanel(contentItem, m_basePath, m_isManager);
                panel.SetEditHandler(EditContentItem);
                panel.SetDoubleClickHandler(ItemDoubleClickHandler);
                flpResult.Controls.Add(panel);
            }
        }

        /// <summary>
        /// Displays the specified page of the result.
        /// </summary>
        /// <param name="pageNr">The page nr.</param>
        private void DisplayPage(int pageNr)
        {
            IList<ContentItem> content = m_userContentSearcher.GetPagedResult(m_resultIndex, pageNr, m_pageSize);
            DisplayResult(content);
        }

        /// <summary>
        /// Gets the selected items result items.
        /// </summary>
        /// <returns></returns>
        private IList<ContentItem> GetSelectedItems()
        {
            IList<ContentItem> selected = new List<ContentItem>();

            // Only the panels of the page on screen are in flpResult, so selection is per page.
            // OK, Reload and Delete see just the items checked on the current page.
            foreach (Control ctrl in flpResult.Controls)
            {
                if (ctrl is UserContentPanel)
                {
                    UserContentPanel panel = ctrl as UserContentPanel;
                    if (panel.Selected)
                    {
                        selected.Add(panel.ContentItem);
                    }
                }
            }
            return selected;
        }

        /// <summary>
        /// Opens the dialog to edit a Content Item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditContentItem(object sender, EventArgs e)
        {
            // The handler is raised by a child control of the panel, so the panel is its parent. A
            // sender with any other parent is ignored.
            UserContentPanel panel = (sender as Control).Parent as UserContentPanel;
            if (panel == null) return;
            ContentItem contentItem = panel.ContentItem;
            IList<string> standards = m_userContentSearcher.GetStandardNames();
            using (frmEditKeys frmEdit = new frmEditKeys(standards))
            {
                frmEdit.StandardName = contentItem.StandardName;
                frmEdit.SearchKeys = contentItem.UserSearchKeys;
                if (frmEdit.ShowDialog(this) == DialogResult.OK)
                {
                    // The standard is only assigned when it changed.
                    if (!frmEdit.StandardName.Equals(contentItem.StandardName))
                    {
                        contentItem.StandardName = frmEdit.StandardName;
                    }
                    contentItem.UserSearchKeys = frmEdit.SearchKeys;
                    if (m_userContentSearcher.UpdateItem(contentItem))
                    {
                        // A standard entered in the edit dialog that was not in the list yet is
                        // added by refilling the combo, with the current standard filter as
                        // default.
                        if (!standards.Contains(contentItem.StandardName))
                        {
                            FillStandards(m_selectedProject);
                        }
                        // Searching again resets to page 1 so the edited keys are reflected in the
                        // result.
                        SearchForContent();
                        return;
                    }
                    ErrorHandling.ShowDefaultError(RalneFenResourceManager.GetResourceString("errUpdateCircuitsFailed"));
                }
            }
        }

        /// <summary>
        /// itens are placed when double clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemDoubleClickHandler(object sender, EventArgs e)
        {
            UserContentPanel panel = (sender as Control).Parent as UserContentPanel;
            if (panel == null) return;

            ContentItem contentItem = panel.ContentItem;
            if (contentItem == null) return;
            // A double-click places only this item. Checked panels are ignored and the dialog
            // closes at once.
            m_selectedItems.Clear();
            m_selectedItems.Add(contentItem);
            PlaceSelection();

        }

        /// <summary>
        /// Searches the content.
        /// </summary>
        private void SearchForContent()
        {
            IList<ContentItem> result = new List<ContentItem>();
            // Every new search starts at page 1. The returned index holds all hits, and result
            // receives the items of the first page only.
            m_pageNr = 1;
            m_resultIndex = m_userContentSearcher.SearchItems(tbSearchKeys.Text, m_selectedProject, m_selectedCategory, m_selectedVersion, RalneFenContentType.Family, m_pageNr, m_pageSize, out result);
            // Page count from the full hit count, rounded up: 45 hits at 20 per page give
            // ceil(2.25) = 3 pages. With no hits this is 0, which keeps Next and Last disabled.
            m_maxPage = Convert.ToInt32(Math.Ceiling(1.0 * m_resultIndex.Count / m_pageSize));
            DisplayResult(result);
        }

        #endregion

        #region Button event handling
        /// <summary>
        /// Handles the Click event of the btnSearch control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            SearchForContent();
        }

        /// <summary>
        /// Handles the Click event of the btnOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            m_selectedItems = GetSelectedItems();
            PlaceSelection();
        }

        /// <summary>
        /// Handles the button OK and doubleclick
        /// </summary>
        private void PlaceSelection()
        {
            // The filter state is saved only when items are placed. Page size, sorting and sort
            // direction are saved as soon as they change.
            DalrivikRegistry.SetRegValue(m_baseCategory, "LastCriteria", tbSearchKeys.Text);
            DalrivikRegistry.SetRegValue(m_baseCategory, "LastStandard", m_selectedProject);
            DalrivikRegistry.SetRegValue(m_baseCategory, "LastCategory", m_selectedCategory);
            DalrivikRegistry.SetRegValue(m_baseCategory, "LastVersion", m_selectedVersion);
            DalrivikRegistry.SetRegValue(m_baseCategory, "UseTypeCatalog", chkUseTypeCatalog.Checked ? "-1": "0");
            // The caller reads SelectedItems and UseTypeCatalog after the dialog closes with OK.
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Clears the filter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, EventArgs e)
        {
            tbSearchKeys.Text = string.Empty;
            // Setting SelectedIndex in code fires SelectedIndexChanged but not
            // SelectionChangeCommitted, so the filter fields are reset without a new search. Index
            // 0 is the "all" entry with the empty key.
            cmbProject.SelectedIndex = 0;
            cmbRevitCategory.SelectedIndex = 0;
            // The version goes back to the running Revit version, or to "all" when that version is
            // not in the list. The lookup matches display text, which for versions equals the key.
            int versionIndex = cmbRevitVersion.FindStringExact(RvtVersion.RevitVersionNumber);
            cmbRevitVersion.SelectedIndex = versionIndex < 0 ? 0 : versionIndex;
        }

        /// <summary>
        /// Handles the Click event of the btnEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            // the edit takes place on the ContentItem
        }

        /// <summary>
        /// Reloads the families from file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReLoad_Click(object sender, EventArgs e)
        {
            // Items with content type None are never reloaded.
            IList<ContentItem> items = GetSelectedItems().Where(item => item.ContentType != RalneFenContentType.None).ToList();
            // if there are no items selected, ask which items should be updated
            if (items.Count.Equals(0))
            {
            // With nothing selected: Yes reloads the whole current result, No reloads every item
            // the searcher reports as updateable, and Cancel stops.
            DialogResult mbdResult = CustomMessageBox.Show(RalneFenResourceManager.GetResourceString("UpdateCurrentResult"), RalneFenResourceManager.GetResourceString("RalneFenCustomerLibrary"), MessageBoxButtons.YesNoCancel);
                if (mbdResult == DialogResult.Yes)
                {
                    // Page 1 with int.MaxValue as page size asks for the whole result in one page,
                    // not just the page on screen.
                    items = m_userContentSearcher.GetPagedResult(m_resultIndex, 1, int.MaxValue).Where(item => item.ContentType != RalneFenContentType.None).ToList();
                }
                else if (mbdResult == DialogResult.No)
                {
                    items = m_userContentSearcher.GetUpdateableItems();
                }
                else if (mbdResult == DialogResult.Cancel)
                {
                    return; // user pressed the Cancel button
                }
            }

            ContentPublisher publisher = new ContentPublisher(RevitLayerGlobal.RevObj.UIDocument);
            // The result is refreshed only when at least one item was updated.
            if (publisher.UpdateContentItems(items) > 0)
            {
                SearchForContent();
            }

 
        }

        /// <summary>
        /// Deletes the content from the index.
        /// the files are not explicit deleted. must be done in another process
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            IList<ContentItem> items = GetSelectedItems();
            // Nothing selected on this page means nothing to delete, and no message is shown.
            if (items.Count.Equals(0)) return;
            if (DialogResult.Yes != CustomMessageBox.Show(string.Format(RalneFenResourceManager.GetResourceString("qDeleteItem"), items.Count.ToString()+" " +RalneFenResourceManager.GetResourceString("SelectedItems")), RalneFenResourceManager.GetResourceString("RalneFenCustomerLibrary"), MessageBoxButtons.YesNo)) 
                return;
            // Only the index entries are removed, and the list is then searched again from page 1.
            if (m_userContentSearcher.DeleteItems(items))
            {
                SearchForContent();
                return;
            }
            ErrorHandling.ShowDefaultError(RalneFenResourceManager.GetResourceString("ErrDeleteFailed"));
        }
        #endregion

        #region Combobox event handlers
        #region Project and Category filters
        /// <summary>
        /// Handles the SelectedIndexChanged event of the cmbProject control.
        /// for filtering on the Standardname
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cmbProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when the index is set in code, which keeps the
            // filter field in step with the combo. It does not search. Searching happens only in
            // the SelectionChangeCommitted handler, which fires for user picks only. The cast
            // expects the items to be KeyValuePair<string, string> entries.
            m_selectedProject = ((KeyValuePair<string, string>)cmbProject.SelectedItem).Key;
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cmbRevitCategory control.
        /// for filtering on the category name
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cmbRevitCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_selectedCategory = ((KeyValuePair<string, string>)cmbRevitCategory.SelectedItem).Key;
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cmbRevitVersion control.
        /// for filtering on the revit version
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cmbRevitVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_selectedVersion = ((KeyValuePair<string, string>)cmbRevitVersion.SelectedItem).Key;
        }

        /// <summary>
        /// Handles the filter select for Project
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbProject_SelectionChangeCommitted(object sender, EventArgs e)
        {
            m_selectedProject = ((KeyValuePair<string, string>)cmbProject.SelectedItem).Key;
            SearchForContent();
        }

        /// <summary>
        /// Handles the filter select for Gategory
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbRevitCategory_SelectionChangeCommitted(object sender, EventArgs e)
        {
            m_selectedCategory = ((KeyValuePair<string, string>)cmbRevitCategory.SelectedItem).Key;
            SearchForContent();
        }

        /// <summary>
        /// Handles the filter select for Revit version
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbRevitVersion_SelectionChangeCommitted(object sender, EventArgs e)
        {
            m_selectedVersion = ((KeyValuePair<string, string>)cmbRevitVersion.SelectedItem).Key;
            SearchForContent();
        }

        #endregion
        #endregion

        #region Searchbox event handling
        /// <summary>
        /// Handles the TextChanged event of the tbSearchKeys control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void tbSearchKeys_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the KeyDown event of the tbSearchKeys control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void tbSearchKeys_KeyDown(object sender, KeyEventArgs e)
        {
            // Typing alone does not search; Enter, the search button or a filter pick does.
            if (e.KeyCode == Keys.Return)
            { SearchForContent(); }
        }
        #endregion

        #region Paging
        /// <summary>
        /// When the page size changes, the result should be displayed again with the correct page size. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbPageSize_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int pageSize = 20;
            // On a failed parse nothing changes, including the saved size.
            if (int.TryParse(cmbPageSize.Text, out pageSize))
            {
                DalrivikRegistry.SetRegValue(m_baseCategory, "PageSize", pageSize.ToString());
                // The first item of the current page is computed with the old page size, so this
                // must stay before m_pageSize is overwritten. The new page is the one that
                // contains that item. Page 3 at size 20 starts at item 41. At size 50 that item is
                // on page ceil(41/50) = 1. At size 10 it is on page ceil(41/10) = 5, which again
                // starts at item 41.
                int firstItem = (m_pageNr - 1) * m_pageSize + 1;
                m_pageNr = Convert.ToInt32(Math.Ceiling((firstItem * 1.0) / pageSize));
                m_pageSize = pageSize;
                m_maxPage = Convert.ToInt32(Math.Ceiling(1.0 * m_resultIndex.Count / m_pageSize));
                DisplayPage(m_pageNr);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnFirst control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnFirst_Click(object sender, EventArgs e)
        {
            m_pageNr = 1;
            DisplayPage(m_pageNr);
            SetPagingAvailability();
        }

        /// <summary>
        /// Handles the Click event of the btnPrevious control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            if (m_pageNr > 1)
            {
                m_pageNr--;
                DisplayPage(m_pageNr);
            }
            SetPagingAvailability();
        }

        /// <summary>
        /// Handles the Click event of the btnNext control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (m_pageNr < m_maxPage)
            {
                m_pageNr++;
                DisplayPage(m_pageNr);
            }
            SetPagingAvailability();
        }

        /// <summary>
        /// Handles the Click event of the btnLast control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnLast_Click(object sender, EventArgs e)
        {
            m_pageNr = m_maxPage;
            DisplayPage(m_pageNr);
            SetPagingAvailability();
        }

        /// <summary>
        /// Sets the paging availability on basic if the page nr is equal or smaller or bigger then the max page active
        /// </summary>
        private void SetPagingAvailability()
        {
            // With one page or none, all four buttons are disabled. On page 2 of 3 all four are
            // enabled.
            btnFirst.Enabled = m_pageNr > 1;
            btnPrevious.Enabled = m_pageNr > 1;
            btnNext.Enabled = m_pageNr < m_maxPage;
            btnLast.Enabled = m_pageNr < m_maxPage;
        }
        #endregion

        #region Context Menu handler
        /// <summary>
        /// Handles the Click event of the tsmiSelectAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void tsmiSelectAll_Click(object sender, EventArgs e)
        {
            foreach (Control ctrl in flpResult.Controls)
            {
                if (ctrl is UserContentPanel)
                {
                    (ctrl as UserContentPanel).Selected = true;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the tsmiUnSelectAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void tsmiUnSelectAll_Click(object sender, EventArgs e)
        {
            foreach (Control ctrl in flpResult.Controls)
            {
                if (ctrl is UserContentPanel)
                {
                    (ctrl as UserContentPanel).Selected = false;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the tsmiInvertSelection control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void tsmiInvertSelection_Click(object sender, EventArgs e)
        {
            foreach (Control ctrl in flpResult.Controls)
            {
                if (ctrl is UserContentPanel)
                {
                    (ctrl as UserContentPanel).Selected = !(ctrl as UserContentPanel).Selected;
                }
            }
        }
        #endregion

        #region eventhandling of sorting widget
        /// <summary>
        /// Toggles the direction of sort.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSortDirection_Click(object sender, EventArgs e)
        {
            int sortDirection = (int)btnSortDirection.Tag;
            // Flips between 1 and -1.
            sortDirection = -sortDirection;
            DalrivikRegistry.SetRegValue(m_baseCategory, "LastSortDirection", sortDirection.ToString());
            SetSortDirectionIcon(sortDirection);
            m_userContentSearcher.SortReverse = sortDirection < 0 ? true : false;
            // A new sort order changes which items land on each page, so the search runs again
            // from page 1.
            SearchForContent();
        }
        /// <summary>
        /// Handles the SelectionChangeCommitted event of the cmbSortOption control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cmbSortOption_SelectionChangeCommitted(object sender, EventArgs e)
        {
            string sortField = ((KeyValuePair<string, string>)cmbSortOption.SelectedItem).Key;
            // The sort field is saved immediately, not only when items are placed.
            DalrivikRegistry.SetRegValue(m_baseCategory, "LastSorting", sortField);
            m_userContentSearcher.SortingField = sortField;
            SearchForContent();
        }
        #endregion
    }
}
