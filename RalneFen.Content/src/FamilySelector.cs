/*
 * Shows a dialog that lists family containers as a tree and turns user choices into
 * ContentIdlingAction entries on ContentGlobal.IdlingActions, which are processed later in OnIdle.
 * The constructor stores the containers and their addon map, then FillTreeView builds one root
 * node per container through GetTreeNodesAlt. Each root is labelled from a product description,
 * MIDENO parameters or the family name, gets a thumbnail downloaded into imageList, and holds its
 * addons beneath it. Each node's Tag carries its FamilyContainer, which ProcessSelection reads
 * back when PLACE, DISTRIBUTE or a double-click acts on the selected node. LOAD ALL and PLACE ALL
 * queue every container plus the matching addons and close the form, and closing queues a Dispose
 * action with the brand.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;

using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.Util;
using RalneFen.Logging;

using RalnefenResourceManager = RalneFen.General.Resources.RalneFenResourceManager;
using RevitErrorHandling = RalneFen.RevitLayer.ErrorHandling;

namespace RalneFen.Content
{
    using Logging = RalneFen.Logging.Logging;
    public partial class FamilySelector : Form
    {
        /// <summary>
        /// Brand passed with every queued action; it keeps this default unless the constructor
        /// receives a non-empty brand.
        /// </summary>
        private string _brand = "IDX";
        private IList<FamilyContainer> _familyContainers;
        /// <summary>
        /// Maps a container to its addon containers; lookups go through ContainsKey, so a container
        /// with no entry simply gets no addon nodes.
        /// </summary>
        private Dictionary<FamilyContainer, IList<FamilyContainer>> _familyAddonItems;
        private List<TreeNode> _selectedNodes = new List<TreeNode>();
        /// <summary>
        /// Maps an image URL, as stored before placeholder expansion, to its index in imageList, so
        /// each distinct URL is downloaded once per fill.
        /// </summary>
        private Dictionary<string, int> _imageDict = new Dictionary<string, int>();
        /// <summary>
        /// Created on first use by GetInstanceName and reused for later nodes.
        /// </summary>
        RalneFen.MEPHelper.ContainerStorageHelper _containerStorageHelper = null;

        /// <summary>
        /// Geeft het geselecteerde <see cref="FamilyContainer"/> terug.
        /// </summary>
        public FamilyContainer SelectedFamilyContainer { get; private set; }

        /// <summary>
        /// Order matters here: InitializeComponent must create the controls before SetLabels writes
        /// their texts, and both fields must be set before FillTreeView reads them. Building the
        /// tree downloads thumbnails synchronously, so construction waits on those requests.
        /// </summary>
        public FamilySelector(IList<FamilyContainer> familyContainers, Dictionary<FamilyContainer, IList<FamilyContainer>> familyAddonItems, string brand)
        {
            InitializeComponent();
            if (Global.WriteDebugInfo)
            {
                Logging.ForApp("RalneFen").LogText(LogEntryType.Activity, "FamilySelector", "Initialising FamilySelector");
            }
            SetLabels();
            _familyContainers = familyContainers;
            _familyAddonItems = familyAddonItems;

            if (!string.IsNullOrEmpty(brand))
            {
                _brand = brand;
            }

            FillTreeView();
            // PLACE ALL stays hidden, as the designer sets it, unless Global.OnGalritraDomain()
            // returns true.
            if (Global.OnGalritraDomain())
            {
                btnPlaceAll.Visible = true;
            }
        }

        private void FamilySelector_Load(object sender, EventArgs e)
        {
            // Restores the stored dialog position; the designer sets StartPosition to Manual, so
            // that restored location is the one kept.
            ControlHandlers.getDialogPosition(this);
            tvwItems.ExpandAll();
            if (Global.WriteDebugInfo)
            {
                Logging.ForApp("RalneFen").LogText(LogEntryType.Activity, "FamilySelector", "Loaded FamilySelector");
            }
        }


        private void FamilySelector_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        private void FamilySelector_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close path, including CLOSE, LOAD ALL and PLACE ALL. The last two
            // queue their own action before calling Close, so this Dispose action lands after
            // theirs in the list.
            ContentGlobal.IdlingActions.Add(new ContentIdlingAction(ContentIdlingActionType.Dispose, null, _brand));
            ControlHandlers.saveDialogPosition(this);
        }

        /// <summary>
        /// Zet de labels op deze dialog.
        /// </summary>
        private void SetLabels()
        {
            Text = RalnefenResourceManager.GetResourceString("TitleFamilySelector");
            // Resource strings replace the designer texts and are shown in upper case, like the
            // designer captions.
            btnOK.Text = RalnefenResourceManager.GetResourceString("ButtonPlace").ToUpper();
            btnCANCEL.Text = RalnefenResourceManager.GetResourceString("ButtonClose").ToUpper();
            btnLoad.Text = RalnefenResourceManager.GetResourceString("ButtonLoadAll").ToUpper();
            btnPlaceAll.Text = RalnefenResourceManager.GetResourceString("ButtonPlaceAll").ToUpper();
            btnDistribute.Text = RalnefenResourceManager.GetResourceString("Distribute").ToUpper();
            // DISTRIBUTE is shown only when ContentGlobal.isRalneFenMEP is true.
            btnDistribute.Visible = ContentGlobal.isRalneFenMEP;

            toolTip.SetToolTip(btnPlaceAll, "Place all products in rows and columns in model");
        }

        private void FillTreeView()
        {
            // The flat layout from GetTreeNodesAlt is what fills the tree. The nodes are built
            // first, and only then are the old nodes cleared and the new set added in one call.
            IList<TreeNode> lst = GetTreeNodesAlt();
            tvwItems.Nodes.Clear();
            tvwItems.Nodes.AddRange(lst.ToArray());
            tvwItems.ExpandAll();
        }

        /// <summary>
        /// Builds a grouped layout: one root per family name, one child per type name, and for a
        /// MIDENO fitting a further child per storage file name. Sorting by FamilyName then
        /// TypeName puts equal names next to each other, so a node is made only when the name
        /// differs from the previous item. Example: (A,t1), (A,t2), (B,empty) gives root A with
        /// children t1 and t2, and root B carrying its container itself.
        /// </summary>
        private List<TreeNode> GetTreeNodes()
        {
            List<TreeNode> nodes = new List<TreeNode>();
            if (_familyContainers == null || _familyContainers.Count.Equals(0))
            {
                return nodes;
            }

            //init
            string oldFamilyName = string.Empty; ;
            string oldTypeName = string.Empty; ;
            TreeNode rootNode = null;
            TreeNode typeNode = null;
            // The URL map and the image list are reset together so the stored indexes stay valid;
            // index 0 is a 1x1 blank bitmap used by nodes without a thumbnail.
            _imageDict.Clear();
            if (tvwItems.ImageList != null)
            {
                imageList.Images.Clear();
                imageList.Images.Add(new Bitmap(1, 1)); //empty image on index 0
            }

            foreach (FamilyContainer familyContainer in _familyContainers.OrderBy(item => item.FamilyName).ThenBy(item => item.TypeName))
            {
                //root
                if (!familyContainer.FamilyName.Equals(oldFamilyName))
                {
                    rootNode = new TreeNode(familyContainer.FamilyName);
                    rootNode.ImageIndex = 0;
                    nodes.Add(rootNode);
                    // A new family resets the type tracker, so a type name repeated under the next
                    // family still gets its own node.
                    oldTypeName = string.Empty;
                }

                if (rootNode != null)
                {
                    oldFamilyName = familyContainer.FamilyName;

                    TreeNode lastNode = null;
                    //type
                    if (string.IsNullOrEmpty(familyContainer.TypeName))
                    {
                        // A container without a type name is attached to the root itself, so the
                        // family node is the one that places it.
                        lastNode = rootNode;
                        lastNode.Name = familyContainer.FamilyName;
                    }
                    else
                    {
                        //type
                        if (!familyContainer.TypeName.Equals(oldTypeName))
                        {
                            typeNode = new TreeNode(familyContainer.TypeName);
                            typeNode.ImageIndex = 0;
                            // Name joins family and type with " - ", for example "A - t1"; the
                            // root gets a Name only in the no-type case.
                            typeNode.Name = string.Format("{0} - {1}", familyContainer.FamilyName, familyContainer.TypeName);
                            rootNode.Nodes.Add(typeNode);
                        }

                        if (typeNode == null)
                        {
                            continue;
                        }

                        oldTypeName = familyContainer.TypeName;
                        // A MIDENO fitting gets an extra level, named after its storage file name.
                        if (familyContainer.IsMIDENO && familyContainer.IsFitting)
                        {
                            string instanceName = GetInstanceName(familyContainer);
                            TreeNode instanceNode = new TreeNode(instanceName);
                            instanceNode.Name = string.Format("{0} - {1} - {2}", familyContainer.FamilyName, familyContainer.TypeName, instanceName);
                            typeNode.Nodes.Add(instanceNode);
                            lastNode = instanceNode;
                        }
                        else
                        {
                            lastNode = typeNode;
                        }
                    }

                    // ProcessSelection later reads this Tag; a node without one does nothing when
                    // chosen.
                    lastNode.Tag = familyContainer;

                    if (!string.IsNullOrEmpty(familyContainer.ImageURL) && tvwItems.ImageList != null)
                    {
                        //change ?H=150 to ?H=64
                        familyContainer.ImageURL = familyContainer.ImageURL.Replace("?H=150", "?H=64");
                        // The height parameter is rewritten in the container's own ImageURL before
                        // the lookup, so the rewritten URL is what gets keyed and downloaded. If
                        // the download fails, the node keeps the blank index 0.
                        if (AddImageToIndex(familyContainer.ImageURL))
                        {
                            lastNode.ImageIndex = _imageDict[familyContainer.ImageURL];
                        }
                    }

                    // Nodes that carry a container are bold and green; the root of a typed family
                    // keeps the default look.
                    lastNode.NodeFont = new Font(tvwItems.Font, FontStyle.Bold);
                    lastNode.ForeColor = Color.FromArgb(88, 175, 141);

                    // addons
                    if (_familyAddonItems.ContainsKey(familyContainer))
                    {
                        // Addons are sorted the same way and become children of the node that
                        // holds their owner.
                        foreach (FamilyContainer familyAddonItem in _familyAddonItems[familyContainer].OrderBy(item => item.FamilyName).ThenBy(item => item.TypeName))
                        {
                            string addonname = string.Format("{0} - {1}", familyAddonItem.FamilyName, familyAddonItem.TypeName);
                            TreeNode addonNode = new TreeNode(addonname);
                            addonNode.Name = addonname;
                            addonNode.Tag = familyAddonItem;
                            addonNode.NodeFont = new Font(tvwItems.Font, FontStyle.Bold);
                            lastNode.Nodes.Add(addonNode);
                        }
                    }
                }
            }

            tvwItems.ExpandAll();
            return nodes;
        }

        /// <summary>
        /// Builds the flat layout used by FillTreeView: one root per container in FamilyName,
        /// TypeName order, with no grouping, each root tagged with its container and followed by
        /// its addons. Any exception shows the default error and returns the nodes built so far, so
        /// the tree can end up partly filled.
        /// </summary>
        private List<TreeNode> GetTreeNodesAlt()
        {
            List<TreeNode> nodes = new List<TreeNode>();
            if (Global.WriteDebugInfo)
            {
                Logging.ForApp("RalneFen").LogText(LogEntryType.Activity, "FamilySelector", "Filling TreeNodes");
            }

            if (_familyContainers == null || _familyContainers.Count.Equals(0))
            {
                return nodes;
            }
            try
            {
                //init              
                _imageDict.Clear();
                if (tvwItems.ImageList != null)
                {
                    imageList.Images.Clear();
                    imageList.Images.Add(new Bitmap(1, 1)); //empty image on index 0
                    // AddImageToIndex passes this list size to the resizer, so thumbnails come out
                    // 50 by 50.
                    imageList.ImageSize = new Size(50, 50);
                }

                foreach (FamilyContainer familyContainer in _familyContainers.OrderBy(item => item.FamilyName).ThenBy(item => item.TypeName))
                {
                    // The label depends on the source. A ProductSource description wins. A MIDENO
                    // fitting uses "Manufacturer Description afmetingomschrijving" plus the angle.
                    // Another MIDENO item uses "Manufacturer Model artikelnummer". Anything else
                    // falls back to FamilyName.
                    string FamilyName = familyContainer.TypeName;
                    // ProductSource is checked before IsMIDENO, so a MIDENO item that has a
                    // product source still shows the product description.
                    if (familyContainer.ProductSource != null)
                    {
                        FamilyName = familyContainer.ProductSource.Description;
                    }
                    else if (familyContainer.IsMIDENO)
                    {
                        if (familyContainer.IsFitting)
                        {
                            FamilyName = string.Format("{0} {1} {2}",
                                                                    GetFamilyParameterValue(familyContainer, "Manufacturer"),
                                                                    GetFamilyParameterValue(familyContainer, "Description"),
                                                                    GetFamilyParameterValue(familyContainer, "afmetingomschrijving"));

                            // The suffix is added only for a non-empty value other than the exact
                            // text "0"; for example "45" appends " 45°", while "0" or an empty
                            // value appends nothing.
                            string hoek = GetFamilyParameterValue(familyContainer, "hoek");
                            if (!string.IsNullOrEmpty(hoek) && !hoek.Equals("0"))
                            {
                                FamilyName = FamilyName + " " + hoek + "°";
                            }

                        }
                        else
                        {
                            // Missing parameters come back as empty strings, so the label can hold
                            // doubled or trailing spaces, for example "X  123" when Model is
                            // absent.
                            FamilyName = string.Format("{0} {1} {2}",
                                                                    GetFamilyParameterValue(familyContainer, "Manufacturer"),
                                                                    GetFamilyParameterValue(familyContainer, "Model"),
                                                                    GetFamilyParameterValue(familyContainer, "artikelnummer"));
                        }
                    }
                    else
                    {
                        FamilyName = familyContainer.FamilyName;
                    }

                    TreeNode rootTreeNode = new TreeNode(FamilyName);
                    rootTreeNode.ImageIndex = 0;
                    rootTreeNode.Tag = familyContainer;

                    if (!string.IsNullOrEmpty(familyContainer.ImageURL) && tvwItems.ImageList != null)
                    {
                        //change ?H=150 to ?H=64
                        familyContainer.ImageURL = familyContainer.ImageURL.Replace("?H=150", "?H=64");
                        if (AddImageToIndex(familyContainer.ImageURL))
                        {
                            rootTreeNode.ImageIndex = _imageDict[familyContainer.ImageURL];
                        }
                    }

                    nodes.Add(rootTreeNode);

                    rootTreeNode.Text = rootTreeNode.Text;

                    // addons
                    if (_familyAddonItems.ContainsKey(familyContainer))
                    {
                        foreach (FamilyContainer familyAddonItem in _familyAddonItems[familyContainer].OrderBy(item => item.FamilyName).ThenBy(item => item.TypeName))
                        {
                            // Addon labels always use the Manufacturer, Model, artikelnummer form,
                            // whatever the addon's source, and the node Name matches the label.
                            string addonname = string.Format("{0} {1} {2}",
                                                                    GetFamilyParameterValue(familyAddonItem, "Manufacturer"),
                                                                    GetFamilyParameterValue(familyAddonItem, "Model"),
                                                                    GetFamilyParameterValue(familyAddonItem, "artikelnummer"));
                            TreeNode addonNode = new TreeNode(addonname);
                            addonNode.Name = addonname;
                            addonNode.Tag = familyAddonItem;
                            addonNode.Text = addonNode.Text;
                            rootTreeNode.Nodes.Add(addonNode);
                        }
                    }
                }

                tvwItems.ExpandAll();

            }
            catch (Exception ex)
            {
                RevitErrorHandling.ShowDefaultError(ex);
            }

            return nodes;
        }

        /// <summary>
        /// Type parameters win over instance parameters with the same name. A null container, both
        /// maps null, or a name in neither map gives an empty string.
        /// </summary>
        private string GetFamilyParameterValue(FamilyContainer familyContainer, string parameterName)
        {
            string value = string.Empty;
            if (familyContainer == null || (familyContainer.ParameterValues == null && familyContainer.InstanceParameterValues == null))
            {
                return value;
            }

            if (familyContainer.ParameterValues != null && familyContainer.ParameterValues.ContainsKey(parameterName))
            {
                value = familyContainer.ParameterValues[parameterName];
            }
            else if (familyContainer.InstanceParameterValues != null && familyContainer.InstanceParameterValues.ContainsKey(parameterName))
            {
                value = familyContainer.InstanceParameterValues[parameterName];
            }

            return value;
        }

        /// <summary>
        /// Returns true when the URL already has an index or its image was downloaded and added. It
        /// returns false for an empty URL or any failure, and the failure is only logged. The
        /// placeholders are expanded from global settings for the request, but the unexpanded URL
        /// stays the key. Index 0 is the blank bitmap, so the first download gets index 1, the next
        /// 2, and so on. A failed URL is not remembered, so a repeat sends another request.
        /// </summary>
        private bool AddImageToIndex(string imageURL)
        {
            bool ok = false;
            if (string.IsNullOrEmpty(imageURL))
            {
                return ok;
            }

            //already present
            if (_imageDict.ContainsKey(imageURL))
            {
                return true;
            }

            string url = imageURL.Replace("%baseblob%", Global.BlobSettings.BaseBlob)
                                    .Replace("%contentblob%", Global.BlobSettings.ContentBlob)
                                    .Replace("%rvtversion%", Global.RevitVersion);

            if (Global.WriteDebugInfo)
            {
                Logging.ForApp("RalneFen").LogText(LogEntryType.Activity, "AddImageToIndex", url);
            }
            try
            {
                // The request runs on the UI thread, which waits while the response arrives.
                using (Stream stream = WebRequest.Create(url).GetResponse().GetResponseStream())
                {
                    Image img = ImageHelper.GetFixedSizeImage(stream, imageList.ImageSize.Width, imageList.ImageSize.Height);
                    imageList.Images.Add(img);
                    // The new image is last in the list, so Count - 1 is its index.
                    int index = imageList.Images.Count - 1;
                    _imageDict.Add(imageURL, index);
                    ok = true;
                    stream.Dispose();
                }
            }
            catch (Exception ex)
            {
                Logging.ForApp("RalneFen").LogException(ex);
            }

            return ok;
        }

        /// <summary>
        /// Returns an empty string for a null container; otherwise the name comes from
        /// GetContainerFileName with its flag set to true.
        /// </summary>
        private string GetInstanceName(FamilyContainer familyContainer)
        {
            string name = string.Empty;
            if (familyContainer == null)
            {
                return name;
            }

            if (_containerStorageHelper == null)
            {
                _containerStorageHelper = new RalneFen.MEPHelper.ContainerStorageHelper(Global.GetContentFolder(null), false, Global.Language, Global.StandardName);
            }

            name = _containerStorageHelper.GetContainerFileName(familyContainer, true);

            return name;
        }

        /// <summary>
        /// Queues one action for the node's container instead of acting directly, and leaves the
        /// dialog open so more items can be handled. A null node, or a node whose Tag holds no
        /// container, is ignored without a message.
        /// </summary>
        private void ProcessSelection(TreeNode selectedNode, ContentIdlingActionType contentIdlingActionType)
        {
            if (selectedNode == null)
            {
                return;
            }

            //the tag holds the familycontainer
            FamilyContainer selectedFamilyContainer = selectedNode.Tag as FamilyContainer;

            //no selection
            if (selectedFamilyContainer == null)
            {
                return;
            }

            // strike the item through to mark it as processed
            selectedNode.NodeFont = new Font(tvwItems.Font, FontStyle.Strikeout);

            if (Global.WriteDebugInfo)
            {
                Logging.ForApp("RalneFen").LogText(LogEntryType.Activity, "FamilySelector SetIdlingAction", contentIdlingActionType.ToString());
            }

            //set action in this thread and process in OnIdle
            ContentGlobal.IdlingActions.Add(new ContentIdlingAction(contentIdlingActionType, selectedFamilyContainer, _brand));
        }

        /// <summary>
        /// Geeft een lijst met alle <see cref="FamilyContainer"/>s uit de dialog terug, inclusief de bijbehorende addons.
        /// </summary>
        private IList<FamilyContainer> GetAllFamilyContainers()
        {
            // Top-level containers come first, then each addon list whose owner is among them, in
            // the dictionary's enumeration order. Ownership is tested with List.Contains, and an
            // addon listed under two owners appears twice.
            List<FamilyContainer> familyContainers = new List<FamilyContainer>();

            familyContainers.AddRange(_familyContainers);

            if (_familyAddonItems != null)
            {
                foreach (KeyValuePair<FamilyContainer, IList<FamilyContainer>> familyAddon in _familyAddonItems)
                {
                    if (familyContainers.Contains(familyAddon.Key))
                    {
                        familyContainers.AddRange(familyAddon.Value);
                    }
                }
            }

            return familyContainers;
        }

        /// <summary>
        /// The tree is in single-select mode, so the first selected node is the whole selection;
        /// returns null when nothing is selected.
        /// </summary>
        private TreeNode GetSelectedNode()
        {
            TreeNode selNode = null;
            if (tvwItems.SelectedNodes.Count.Equals(0))
            {
                return selNode;
            }

            selNode = tvwItems.SelectedNodes[0];

            return selNode;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            TreeNode selectedNode = GetSelectedNode();
            if (selectedNode == null)
            {
                // Only PLACE shows a message on an empty selection; DISTRIBUTE and double-click
                // just stop at ProcessSelection's null check.
                MessageBox.Show(RalnefenResourceManager.GetResourceString("msgNoSelection"), Text);
                return;
            }

            ProcessSelection(selectedNode, ContentIdlingActionType.PlaceFamilyContainer);
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // CLOSE is also the form's CancelButton, so pressing Escape runs this handler as well.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            //set action in this thread and process in OnIdle
            ContentGlobal.IdlingActions.Add(new ContentIdlingAction(ContentIdlingActionType.LoadFamilies, GetAllFamilyContainers(), _brand));
            // Closing raises FormClosing, which queues the Dispose action after this load action.
            Close();
        }

        private void btnPlaceAll_Click(object sender, EventArgs e)
        {
            //set action in this thread and process in OnIdle
            ContentGlobal.IdlingActions.Add(new ContentIdlingAction(ContentIdlingActionType.PlaceAllFamilyContainers, GetAllFamilyContainers(), _brand));
            // Same flow as LOAD ALL, but with the place-all action type.
            Close();
        }

        private void btnDistribute_Click(object sender, EventArgs e)
        {
            ProcessSelection(GetSelectedNode(), ContentIdlingActionType.DistributeFamily);
        }

        private void tvwItems_DoubleClick(object sender, EventArgs e)
        {
            ProcessSelection(GetSelectedNode(), ContentIdlingActionType.PlaceFamilyContainer);
        }

        /// <summary>
        /// A struck-through node, which was already processed, gets a white background and black
        /// text back after losing the selection. Other nodes keep their own colours, such as the
        /// green set in GetTreeNodes.
        /// </summary>
        private void tvwItems_AfterDeselect(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            if (node == null)
            {
                return;
            }

            if (node.NodeFont != null && node.NodeFont.Strikeout)
            {
                node.BackColor = System.Drawing.Color.White;
                node.ForeColor = System.Drawing.Color.Black;
            }
        }
    }
}
