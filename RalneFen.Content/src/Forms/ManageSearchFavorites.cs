/*
 * Lets the user rename, delete, regroup and reorder saved search favorites, and optionally save a
 * new search filter as a favorite. On load the form snapshots the incoming favorites, builds the
 * list view's groups and the group combo box from the group dictionary, then adds one list item
 * per favorite, with each item's Tag holding the favorite's GUID so handlers can find the matching
 * SearchFavorite. Renames, group changes and moves act on the in-memory favorites and the list
 * view, while deletions are only queued. OK turns the final list order into per-group order
 * numbers, drops unused groups, deletes the queued favorites and saves; Cancel puts the snapshot
 * back.
 */
using Galritra.Controls;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.RevitLayer.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RalneFen.Content.Forms
{
    public partial class ManageSearchFavorites : Form
    {
        /// <summary>
        /// Set in the constructor from the form's Name, giving "Forms\ManageSearchFavorites\" with
        /// the designer's Name.
        /// </summary>
        private string m_baseCategory = "";

        /// <summary>
        /// Favorites removed from the list view; FavoritesHelper.DeleteFavorites is called on them
        /// only when OK is pressed, so Cancel discards them.
        /// </summary>
        private IList<SearchFavorite> _favoritesToDelete = new List<SearchFavorite>();
        /// <summary>
        /// Copy taken at load with CloneValues, restored by Cancel in place of the edited
        /// collection.
        /// </summary>
        private SearchFavorites _originalSearchFavorites;
        /// <summary>
        /// Maps each group name to its ListViewGroup; AddFavoriteItem and group changes index it by
        /// name, so every favorite's GroupName must have an entry.
        /// </summary>
        private Dictionary<string, ListViewGroup> _groupDict = new Dictionary<string, ListViewGroup>();

        /// <summary>
        /// Item under the pointer at mouse-down, or null; a non-null value means a drag is in
        /// progress for MouseMove and MouseUp.
        /// </summary>
        private ListViewItem _itemDnD;
        /// <summary>
        /// Last selected item, kept by SelectedIndexChanged; the rename path of Save and group
        /// changes from the combo box work on it.
        /// </summary>
        private ListViewItem _selectedItem;
        /// <summary>
        /// Collection being edited; Load creates an empty one when the caller left it null.
        /// </summary>
        public SearchFavorites SearchFavorites { get; set; }
        /// <summary>
        /// When set, the form is in "save new favorite" mode: the name box and Save button are
        /// enabled and combo changes don't move the selected item.
        /// </summary>
        public AzureSearchFilter NewAzureSearchFilter { get; set; }

        public ManageSearchFavorites()
        {
            // Must run first because SetLabels and the Name used below both depend on the controls
            // and Name it creates.
            InitializeComponent();

            m_baseCategory = "Forms\\" + this.Name + "\\";
            this.FormClosing += ControlHandlers.Form_FormClosing;

            this.SetLabels();
        }

        /// <summary>
        /// Replaces the designer's fixed texts with localized resource strings, then sets the cue
        /// text, icons and tooltips.
        /// </summary>
        private void SetLabels()
        {
            Icon = RalneFenResources.RalneFenLogo;

            Text = RalneFenResourceManager.GetResourceString("ManageFavorites");
            btnOK.Text = RalneFenResourceManager.GetResourceString("ButtonOK");
            btnCancel.Text = RalneFenResourceManager.GetResourceString("ButtonCancel");
            lblFavoriteName.Text = RalneFenResourceManager.GetResourceString("FavoriteName");
            lblGroupList.Text = RalneFenResourceManager.GetResourceString("TableHeaderGroup");

            SetCueTexts();
            SetIcons();
        }

        private void ManageSearchFavorites_Load(object sender, System.EventArgs e)
        {
            // The snapshot is taken after a missing collection is replaced, so Cancel always has a
            // non-null collection to restore.
            ControlHandlers.getDialogPosition(this);

            if (SearchFavorites == null)
            {
                SearchFavorites = new SearchFavorites();
            }

            _originalSearchFavorites = SearchFavorites.CloneValues();

            // Groups must be built before items, because AddFavoriteItem looks up each favorite's
            // group in _groupDict and a missing key throws KeyNotFoundException.
            FillGroupNames();
            FillListBox();
            // Show favorite name if this is a new azure search filter
            if (NewAzureSearchFilter != null && !string.IsNullOrEmpty(NewAzureSearchFilter.FreeQuery))
            {
                tbFavoriteName.Text = NewAzureSearchFilter.FreeQuery;
            }
            tbFavoriteName.Enabled = NewAzureSearchFilter != null;
            btnSave.Enabled = NewAzureSearchFilter != null;
        }

        /// <summary>
        /// Swaps the placeholder images from the designer for real icons; tooltips for delete, edit
        /// and save join two resource strings, the second lower-cased.
        /// </summary>
        private void SetIcons()
        {
            btnAddGroup.Image = Galritra.Controls.GalritraIcons.ic_add_circle_black_18dp;
            btnSave.Image = Galritra.Controls.GalritraIcons.ic_save_black_18dp;
            btnUp.Image = Galritra.Controls.GalritraIcons.ic_expand_less_black_18dp;
            btnDown.Image = Galritra.Controls.GalritraIcons.ic_expand_more_black_18dp;
            btnEdit.Image = Galritra.Controls.GalritraIcons.ic_edit_black_18dp;
            btnDelete.Image = Galritra.Controls.GalritraIcons.ic_delete_black_18dp;

            toolTip.SetToolTip(btnDown, RalneFenResourceManager.GetResourceString("MoveDown"));
            toolTip.SetToolTip(btnUp, RalneFenResourceManager.GetResourceString("MoveUp"));
            toolTip.SetToolTip(btnDelete, RalneFenResourceManager.GetResourceString("Delete") + " " + RalneFenResourceManager.GetResourceString("Favorite").ToLower());
            toolTip.SetToolTip(btnEdit, RalneFenResourceManager.GetResourceString("ButtonEdit") + " " + RalneFenResourceManager.GetResourceString("FavoriteName").ToLower());
            toolTip.SetToolTip(btnSave, RalneFenResourceManager.GetResourceString("Save") + " " + RalneFenResourceManager.GetResourceString("Favorite").ToLower());
            toolTip.SetToolTip(btnAddGroup, string.Format(RalneFenResourceManager.GetResourceString("NewItem"), RalneFenResourceManager.GetResourceString("TableHeaderGroup").ToLower()));
        }

        private void SetCueTexts()
        {
            tbFavoriteName.SetCueText(RalneFenResourceManager.GetResourceString("EnterNameForFavorite"));
        }

        /// <summary>
        /// Group names are added in alphabetical order to both the combo box and the list view; the
        /// first is preselected. The single column is added even when there are no groups.
        /// </summary>
        private void FillGroupNames()
        {
            cmbGroups.Items.Clear();
            if (SearchFavorites == null)
            { return; }

            if (SearchFavorites.GroupDictionary != null && SearchFavorites.GroupDictionary.Count > 0)
            {
                foreach (var item in SearchFavorites.GroupDictionary.Keys.OrderBy(item => item))
                {
                    cmbGroups.Items.Add(item);
                    ListViewGroup grp = new ListViewGroup(item, item);
                    if (!lvFavorites.Groups.Contains(grp))
                    {
                        grp.HeaderAlignment = HorizontalAlignment.Left;
                        lvFavorites.Groups.Add(grp);
                    }
                    _groupDict.Add(item, grp);
                }
                if (cmbGroups.Items.Count > 0)
                {
                    cmbGroups.SelectedIndex = 0;
                }
            }
            lvFavorites.Columns.Add("Name", "", 350);
        }

        /// <summary>
        /// Favorites are added grouped by GroupName, then by OrderNumber, so the list starts in the
        /// order ProcessUpdateFavorites last wrote.
        /// </summary>
        private void FillListBox()
        {
            lvFavorites.ListViewItemSorter = new CompareByIndex(lvFavorites);
            lvFavorites.Items.Clear();

            if (SearchFavorites == null)
            { return; }

            lvFavorites.View = View.Details;
            lvFavorites.HeaderStyle = ColumnHeaderStyle.Clickable;

            foreach (SearchFavorite item in SearchFavorites.Favorites.OrderBy(item => item.GroupName).ThenBy(x => x.OrderNumber))
            {
                AddFavoriteItem(item);
            }
        }

        /// <summary>
        /// Name and Text carry the favorite's name, and Tag carries its FavoriteGuid, which
        /// GetFavoriteForViewItem matches against.
        /// </summary>
        private void AddFavoriteItem(SearchFavorite item)
        {
            ListViewItem newItem = new ListViewItem(item.Name, _groupDict[item.GroupName]);
            newItem.BackColor = System.Drawing.Color.White;
            newItem.Name = item.Name;
            newItem.Tag = item.FavoriteGuid;
            lvFavorites.Items.Add(newItem);
        }

        /// <summary>
        /// The input box reopens while the user presses OK with a name that already exists; an
        /// empty name or Cancel ends it without changes.
        /// </summary>
        private void btnAddGroup_Click(object sender, System.EventArgs e)
        {
            InputBox inputbox = new InputBox(string.Format(RalneFenResourceManager.GetResourceString("EnterNameFor"), RalneFenResourceManager.GetResourceString("TableHeaderGroup")), RalneFenResourceManager.GetResourceString("Name"));

            while (inputbox.ShowDialog(this) == DialogResult.OK)
            {
                string value = inputbox.Value;

                if (string.IsNullOrEmpty(value))
                {
                    break;
                }

                if (!SearchFavorites.GroupDictionary.ContainsKey(value))
                {
                    // New groups sort after the current highest key: with keys 10 and 30 the new
                    // key is 40, and with an empty dictionary LastOrDefault gives 0, so 10.
                    int sortKey = SearchFavorites.GroupDictionary.Values.OrderBy(item => item).LastOrDefault() + 10;
                    SearchFavorites.GroupDictionary.Add(value, sortKey);

                    if (!_groupDict.ContainsKey(value))
                    {
                        ListViewGroup grp = new ListViewGroup(value, value);
                        lvFavorites.Groups.Add(grp);
                        _groupDict.Add(value, grp);
                    }

                    if (cmbGroups.FindStringExact(value) < 0)
                    {
                        int num = cmbGroups.Items.Add(value);
                        cmbGroups.SelectedIndex = num;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Does nothing without a name and a group. Names must be unique across all favorites,
        /// whatever their group.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            string newName = tbFavoriteName.Text;
            string groupname = cmbGroups.Text;

            if (string.IsNullOrEmpty(newName) || string.IsNullOrEmpty(groupname))
            { return; }

            if (SearchFavorites.Favorites.Where(item => item.Name == newName).FirstOrDefault() != null)
            {
                MessageBox.Show(this,
               string.Format(RalneFenResourceManager.GetResourceString("ItemAlreadyExists"), newName),
               RalneFenResourceManager.GetResourceString("FavoriteName"),
               MessageBoxButtons.OK,
               MessageBoxIcon.Warning);
                return;
            }

            // New-favorite mode: the helper stores the filter, the result is added to the
            // collection and list only if its GUID isn't there yet, and clearing
            // NewAzureSearchFilter makes later saves take the rename path below.
            if (NewAzureSearchFilter != null)
            {
                SearchFavorite newFavorite = FavoritesHelper.StoreFavorite(NewAzureSearchFilter, newName, groupname);
                if (newFavorite != null)
                {
                    var favExists = SearchFavorites.Favorites.Where(item => item.FavoriteGuid.Equals(newFavorite.FavoriteGuid)).FirstOrDefault();
                    if (favExists == null)
                    {
                        SearchFavorites.Favorites.Add(newFavorite);
                        AddFavoriteItem(newFavorite);
                    }
                    NewAzureSearchFilter = null;
                    tbFavoriteName.Text = string.Empty;
                }
            }
            else if (_selectedItem != null)
            {
                // Rename path: only the SearchFavorite's Name changes here, then the helper is
                // told to update it.
                SearchFavorite searchFavorite = GetFavoriteForViewItem(_selectedItem);
                if (searchFavorite == null)
                { return; }
                searchFavorite.Name = newName;

                FavoritesHelper.UpdateFavorite(searchFavorite);
            }
        }

        /// <summary>
        /// Loops so a duplicate name warns and reopens the input box with the entered text; an
        /// empty name or Cancel leaves the favorite unchanged. The check includes the favorite
        /// itself, so keeping the same name also warns.
        /// </summary>
        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            ListViewItem activeItem = GetSelectedItem();
            if (activeItem == null)
            { return; }

            SearchFavorite searchFavorite = GetFavoriteForViewItem(activeItem);
            if (searchFavorite == null)
            { return; }

            InputBox inputbox = new InputBox(string.Format(RalneFenResourceManager.GetResourceString("EnterNewNameFor"), RalneFenResourceManager.GetResourceString("Favorite")), RalneFenResourceManager.GetResourceString("Name"));
            inputbox.Value = searchFavorite.Name;

            while (inputbox.ShowDialog(this) == DialogResult.OK)
            {
                string newName = inputbox.Value;

                if (string.IsNullOrEmpty(newName))
                {
                    return;
                }

                if (SearchFavorites.Favorites.Where(item => item.Name == newName).FirstOrDefault() != null)
                {
                    MessageBox.Show(this,
                   string.Format(RalneFenResourceManager.GetResourceString("ItemAlreadyExists"), newName),
                   RalneFenResourceManager.GetResourceString("FavoriteName"),
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Warning);
                }
                else
                {
                    // The model, the item's Name and its visible Text are all updated so the list
                    // and the data stay in step.
                    searchFavorite.Name = newName;
                    activeItem.Name = newName;
                    activeItem.Text = newName;
                    FavoritesHelper.UpdateFavorite(searchFavorite);
                    break;
                }
            }
        }

        /// <summary>
        /// The favorite stays in SearchFavorites.Favorites; only the view and the pending delete
        /// list change.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            ListViewItem activeItem = GetSelectedItem();
            if (activeItem == null)
            { return; }
            SearchFavorite searchFavorite = GetFavoriteForViewItem(activeItem);
            if (searchFavorite != null)
            {
                _favoritesToDelete.Add(searchFavorite);
            }
            lvFavorites.Items.Remove(activeItem);
        }

        /// <summary>
        /// Moves the selected item one position up in the Items collection; the first item does not
        /// move.
        /// </summary>
        private void btnUp_Click(object sender, System.EventArgs e)
        {
            ListViewItem activeItem = GetSelectedItem();
            if (activeItem == null)
            { return; }
            int index = activeItem.Index;
            if (index == 0)
            { return; }
            index--;
            lvFavorites.BeginUpdate();
            // The group is captured before Remove and set again before Insert so the item keeps
            // its group after reinsertion.
            var lvGroup = activeItem.Group;
            lvFavorites.Items.Remove(activeItem);
            activeItem.Group = lvGroup;
            lvFavorites.Items.Insert(index, activeItem);
            lvFavorites.EndUpdate();
        }

        /// <summary>
        /// Mirrors btnUp_Click; the last item (index + 1 equal to Count) does not move.
        /// </summary>
        private void btnDown_Click(object sender, System.EventArgs e)
        {
            ListViewItem activeItem = GetSelectedItem();
            if (activeItem == null)
            { return; }
            int index = activeItem.Index;
            var lvGroup = activeItem.Group;
            index++;
            if (index >= lvFavorites.Items.Count)
            { return; }
            lvFavorites.BeginUpdate();
            lvFavorites.Items.Remove(activeItem);
            activeItem.Group = lvGroup;
            lvFavorites.Items.Insert(index, activeItem);
            lvFavorites.EndUpdate();
        }

        /// <summary>
        /// Also fires on deselection; then _selectedItem becomes null, no favorite is found and the
        /// name box and combo stay as they were.
        /// </summary>
        private void lvFavorites_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            _selectedItem = GetSelectedItem();
            SearchFavorite searchFavorite = GetFavoriteForViewItem(_selectedItem);
            if (searchFavorite != null)
            {
                tbFavoriteName.Text = searchFavorite.Name;
                // Setting SelectedIndex from code does not raise SelectionChangeCommitted, so
                // syncing the combo here does not move the item.
                int index = cmbGroups.FindStringExact(searchFavorite.GroupName);
                if (index > -1)
                {
                    cmbGroups.SelectedIndex = index;
                }
            }
        }

        /// <summary>
        /// Runs only for user changes in the combo; moves the selected item and its favorite into
        /// the chosen group, which must have an entry in _groupDict.
        /// </summary>
        private void cmbGroups_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            if (NewAzureSearchFilter != null)
            { return; }
            if (_selectedItem == null)
            { return; }

            string groupname = cmbGroups.Text;

            if (_selectedItem.Group.Name != groupname)
            {
                lvFavorites.BeginUpdate();
                _selectedItem.Group = _groupDict[groupname];
                SearchFavorite searchFavorite = GetFavoriteForViewItem(_selectedItem);
                if (searchFavorite != null)
                {
                    searchFavorite.GroupName = groupname;
                }
                lvFavorites.EndUpdate();
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Edits are committed only through this path; ProcessUpdateFavorites renumbers,
            // deletes and saves.
            DialogResult = DialogResult.OK;
            ProcessUpdateFavorites();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Both the form's property and the global collection are pointed at the load-time
            // snapshot, dropping in-memory edits made while the form was open.
            SearchFavorites = _originalSearchFavorites;
            ContentGlobal.SearchFavorites = _originalSearchFavorites;
            DialogResult = DialogResult.Cancel;
        }

        private void lvFavorites_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Null when the press is on empty space, which turns off MouseMove and MouseUp
            // handling.
            _itemDnD = lvFavorites.GetItemAt(e.X, e.Y);
        }

        private void lvFavorites_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_itemDnD == null)
            { return; }

            // Y is clamped to one pixel above the last item's bottom, so a pointer below the list
            // targets the last row; X of 0 finds the row regardless of horizontal position.
            Cursor = Cursors.Hand;

            // Find the item that the cursor is currently under
            int targItem = Math.Min(e.Y, lvFavorites.Items[lvFavorites.Items.Count - 1].GetBounds(ItemBoundsPortion.Entire).Bottom - 1);
            ListViewItem item = lvFavorites.GetItemAt(0, targItem);
            if (item == null)
            { return; }
            Rectangle r = item.GetBounds(ItemBoundsPortion.Entire);
            // Upper half of the row marks a line before the item, lower half a line after; the
            // other marker is set to -1 and Invalidate repaints them.
            if (e.Y < r.Top + (r.Height / 2))
            {
                lvFavorites.LineBefore = item.Index;
                lvFavorites.LineAfter = -1;
            }
            else
            {
                lvFavorites.LineBefore = -1;
                lvFavorites.LineAfter = item.Index;
            }
            lvFavorites.Invalidate();
        }

        /// <summary>
        /// Drops the dragged item before or after the row under the pointer, moves it into that
        /// row's group and updates the favorite's GroupName.
        /// </summary>
        private void lvFavorites_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_itemDnD == null)
            { return; }

            try
            {
                // Find the item that the cursor is currently under
                int targItem = Math.Min(e.Y, lvFavorites.Items[lvFavorites.Items.Count - 1].GetBounds(ItemBoundsPortion.Entire).Bottom - 1);
                ListViewItem item = lvFavorites.GetItemAt(0, targItem);
                if (item == null)
                { return; }
                Rectangle r = item.GetBounds(ItemBoundsPortion.Entire);
                // Dropping an item on itself changes nothing.
                if (_itemDnD != item)
                {
                    lvFavorites.BeginUpdate();
                    bool insertBefore;
                    if (e.Y < r.Top + (r.Height / 2))
                    {
                        insertBefore = true;
                    }
                    else
                    {
                        insertBefore = false;
                    }
                    // When the dragged item sits directly below the target, it is always inserted
                    // before it: dragging index 3 onto the lower half of index 2 would otherwise
                    // land back at index 3, but with this rule the two swap.
                    if (_itemDnD.Index > item.Index && _itemDnD.Index == item.Index + 1)
                    {
                        insertBefore = true;
                    }

                    // Save the tag.
                    object dragObjDat = _itemDnD.Tag;

                    // Remove from original place and update group
                    lvFavorites.Items.Remove(_itemDnD);
                    // The item takes the target's group, so dragging across groups regroups the
                    // favorite.
                    _itemDnD.Group = item.Group;

                    // Update Group name in SearchFavorite as well 
                    GetFavoriteForViewItem(_itemDnD).GroupName = item.Group.Name;

                    // Restore the tag.
                    _itemDnD.Tag = dragObjDat;

                    // Lastly, insert the item in the right place.
                    if (insertBefore)
                    {
                        // item.Index is read after the Remove, so it already accounts for the
                        // shift: dragging index 1 onto the lower half of index 4 leaves the target
                        // at 3 and inserts at 4, directly after it.
                        lvFavorites.Items.Insert(item.Index, _itemDnD);
                    }
                    else
                    {
                        lvFavorites.Items.Insert(item.Index + 1, _itemDnD);
                    }

                    lvFavorites.EndUpdate();
                }
                // Clears both drop markers; this is skipped when no row is found, but the finally
                // block still ends the drag.
                lvFavorites.LineAfter = lvFavorites.LineBefore = -1;
                lvFavorites.Invalidate();
            }
            finally
            {
                // Runs on every exit, including early returns, so a later mouse move with no
                // button press isn't treated as a drag.
                _itemDnD = null;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// MultiSelect is off, so the first selected item is the only one; returns null when
        /// nothing is selected.
        /// </summary>
        private ListViewItem GetSelectedItem()
        {
            ListViewItem item = null;

            if (lvFavorites.SelectedItems.Count.Equals(0))
            {
                return item;
            }
            item = lvFavorites.SelectedItems[0];
            return item;
        }

        /// <summary>
        /// Returns null only for a null item; otherwise First throws InvalidOperationException if
        /// no favorite has the item's GUID.
        /// </summary>
        private SearchFavorite GetFavoriteForViewItem(ListViewItem listViewItem)
        {
            SearchFavorite result = null;

            if (listViewItem == null)
            {
                return result;
            }
            string itemguid = listViewItem.Tag.ToString();
            result = SearchFavorites.Favorites.Where(item => item.FavoriteGuid == itemguid).First();

            return result;
        }

        /// <summary>
        /// Persists the state of the list view: order numbers, group cleanup, queued deletions,
        /// save and a ribbon menu refresh, in that order.
        /// </summary>
        private void ProcessUpdateFavorites()
        {
            int counter = 1;
            string lastGroup = string.Empty;

            // We will collect all the Groups which have been used to check which group names can be removed from the Dictionary
            IList<string> usedGroupNames = new List<string>();
            // Next order number per group, so a group that appears again further down the list
            // continues where it stopped.
            Dictionary<string, int> groupCounters = new Dictionary<string, int>();

            // Order numbers start at 1 for each group while walking the list top to bottom, then
            // step by 10. For example, three items in one group get 1, 11 and 21.
            for (int i = 0; i < lvFavorites.Items.Count; i++)
            {
                // Walking A(g1), B(g1), C(g2), D(g1): A gets 1, B 11, C 1 as g2 is new, and D 21
                // because g1's counter resumes from groupCounters.
                string actualGroup = lvFavorites.Items[i].Group.Name;
                if (actualGroup != lastGroup)
                {
                    // TryGetValue sets counter to 0 when the group is new, so it is set to 1 here;
                    // only groups with at least one item reach usedGroupNames.
                    if (!groupCounters.TryGetValue(actualGroup, out counter))
                    {
                        counter = 1;
                        usedGroupNames.Add(actualGroup);
                    }
                    lastGroup = actualGroup;
                }
                SearchFavorite searchFavorite = GetFavoriteForViewItem(lvFavorites.Items[i]);
                if (searchFavorite != null)
                {
                    searchFavorite.OrderNumber = counter;
                }
                counter = counter + 10;
                groupCounters[actualGroup] = counter;
            }

            // Remove unused GroupNames in GroupDictionary

            foreach (string groupName in SearchFavorites.GroupDictionary.Keys.ToList())
            {
                // Groups with no remaining items in the list are removed, including ones just
                // added with the add-group button but never used; ToList lets the loop remove keys
                // safely.
                if (!usedGroupNames.Contains(groupName))
                {
                    SearchFavorites.GroupDictionary.Remove(groupName);
                }
            }

            // Delete removed items
            FavoritesHelper.DeleteFavorites(_favoritesToDelete);

            // Save favorites
            ContentGlobal.SearchFavorites = SearchFavorites;
            // The global collection is assigned before SaveFavorites, which is called without
            // arguments.
            FavoritesHelper.SaveFavorites();

            FavoritesHelper.UpdateFavoritesMenu(ContentGlobal.FavoritesRibbonItem);
        }
    }
}
