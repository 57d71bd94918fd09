/*
 * A Windows Forms tile that shows one ContentItem: a preview image, the classification, the
 * cleaned description and type text, and an HTML tooltip on the info button. The constructor
 * stores its inputs and builds the tooltip, then creates the designer controls before filling
 * them. A left click on the panel or the picture toggles Selected, and the setter recolours the
 * background. A left double click forces selection and forwards to the handler set with
 * SetDoubleClickHandler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Galritra.Controls;
using System.Linq;
using TheArtOfDev.HtmlRenderer.WinForms;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.Logging;
using RalneFen.UserContent.Properties;

namespace RalneFen.UserContent.Controls
{
    public partial class UserContentPanel : UserControl
    {
        /// <summary>
        /// Stays up for 15000 ms (15 s) and shows even when the form is inactive, as set in the
        /// constructor.
        /// </summary>
        HtmlToolTip m_htmlTooltip;
        /// <summary>
        /// Null until SetDoubleClickHandler runs; while null, a double click only selects the tile.
        /// </summary>
        EventHandler m_doubleClickHandler;
        /// <summary>
        /// Combined with ContentItem.ImageName to find the preview image file.
        /// </summary>
        string m_basePath = string.Empty;
        ContentItem m_contentItem = null;
        bool m_selected = false;
        bool m_allowEdit = false;

        public ContentItem ContentItem
        {
            get { return m_contentItem; }
            // Only swaps the reference; the image, labels and tooltip still show the constructor's
            // item, because DisplayContentItem runs only from the constructor.
            set { m_contentItem = value; }
        }

        public bool Selected
        {
            get { return m_selected; }
            set
            {
                m_selected = value;
                // Recolours on every assignment, even when the value is unchanged.
                SetSelected(value);
            }
        }

        public UserContentPanel(ContentItem contentItem, string basePath, bool allowEdit)
        {
            m_basePath = basePath;
            m_contentItem = contentItem;
            m_allowEdit = allowEdit;
            m_htmlTooltip = new HtmlToolTip();
            m_htmlTooltip.BackColor = Color.WhiteSmoke;
            m_htmlTooltip.ShowAlways = true;
            m_htmlTooltip.AutoPopDelay = 15000;
            // SetLabels and DisplayContentItem must follow InitializeComponent, because they use
            // controls that are null until it runs.
            InitializeComponent();
            SetLabels();
            DisplayContentItem();
        }

        private void SetLabels()
        {
            btnInfo.Image = GalritraIcons.ic_info_outline_black_18dp;
            if (m_allowEdit)
            {
                btnEdit.Image = GalritraIcons.ic_mode_edit_black_18dp;
            }
            // The edit button exists but is hidden unless editing is allowed.
            btnEdit.Visible = m_allowEdit;
        }

        private void SetSelected(bool selected)
        {
            if (selected)
            {
                // Selected tiles are light grey (214,214,214); unselected tiles return to the
                // designer's white.
                BackColor = Color.FromArgb(214, 214, 214);
            }
            else
            {
                BackColor = Color.White;
            }
        }
        public Image SetImage(string imagePath)
        {
            if (File.Exists(imagePath))
            {
                using (Bitmap sourceImage = new Bitmap(imagePath))
                {
                    // The image is copied and the source disposed, so the file is not held open.
                    // If the file is missing, the current image stays (initially the no_image
                    // placeholder) and is returned.
                    pbContent.Image = new Bitmap(sourceImage);
                }

            }
            return pbContent.Image;
        }

        public void SetEditHandler(EventHandler clickEventHandler)
        {
            // Each call adds a handler, so calling this twice runs the handler twice per click.
            btnEdit.Click += clickEventHandler;
        }

        public void SetDoubleClickHandler(EventHandler clickEventHandler)
        {
            // Replaces any earlier handler.
            m_doubleClickHandler = clickEventHandler;
        }

        private void DisplayContentItem()
        {
            // Starts unselected, which also sets the white background.
            Selected = false;
            if (string.IsNullOrEmpty(m_contentItem.ImageName) == false)
            {
                SetImage(Path.Combine(new string[] { m_basePath, m_contentItem.ImageName }));
            }
            lblClassification.Text = $"{m_contentItem.Classification}";

            // For example, description "NLRS_Door_gen_CGA" with type "900x2100" becomes
            // "Door\n900x2100".
            string text = m_contentItem.Description;
            if(String.IsNullOrEmpty(m_contentItem.TypeName) == false)
            {
                text = $"{text}\n{m_contentItem.TypeName}";
            }
            text = text.Replace("NLRS_", "").Replace("_gen_CGA", "");
            lblFamilyName.Text = text;

            // The label is a fixed 135x65 area, so the same text is also put in a tooltip to allow
            // reading it in full.
            toolTip.SetToolTip(lblFamilyName, text);

            toolTip.SetToolTip(btnEdit, RalneFenResourceManager.GetResourceString("ChangeContentItem"));
            SetHtmlTooltip();
        }

        private void SetTooltip()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Family info");
            sb.AppendLine($"{ RalneFenResourceManager.GetResourceString("LabelStandard")}: {m_contentItem.StandardName}");
            sb.AppendLine($"{RalneFenResourceManager.GetResourceString("Category")}: {m_contentItem.RevitCategory}");
            sb.AppendLine($"{RalneFenResourceManager.GetResourceString("Labelfamily")}: {m_contentItem.Name}");
            sb.AppendLine($"{RalneFenResourceManager.GetResourceString("LabelFype")}: {m_contentItem.TypeName}");
            sb.AppendLine($"{RalneFenResourceManager.GetResourceString("RevitVersion")}: {m_contentItem.RevitVersion}");
            sb.AppendLine("");
            sb.AppendLine("Search keys");
            sb.Append("   ");
            sb.AppendLine($"{m_contentItem.SearchKeys.Replace(";", "\n   ")}");
            sb.AppendLine("");
            sb.AppendLine("Custom search keys");
            sb.Append("   ");
            sb.AppendLine($"{m_contentItem.UserSearchKeys.Replace(" ", "\n   ")}");
            sb.AppendLine("");
            sb.AppendLine($"Creation date: {m_contentItem.ContentDate.ToShortDateString()}");

            toolTip.SetToolTip(btnInfo, sb.ToString());
            toolTip.ToolTipTitle = "Product info";
        }

        private void SetHtmlTooltip()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<body>");
            // Builds a 400px block: five label/value rows, the search-key sections only when
            // non-empty, then the creation date.
            sb.Append("<div style='width:400px'>");
            sb.Append("<b>Family info</b><hr/>");
            sb.Append("<div style='width:100%'>");
            // {0} is the localized label in a bold 100px span; {1} is the item's value.
            string row = "<div style='width:100%'><span style='width:100px;font-weight:bold'>{0}:</span><span>{1}</span></div><br/>";
            sb.Append($"{String.Format(row, RalneFenResourceManager.GetResourceString("LabelStandard"), m_contentItem.StandardName)}");
            sb.Append($"{String.Format(row, RalneFenResourceManager.GetResourceString("Category"), m_contentItem.RevitCategory)}");
            sb.Append($"{String.Format(row, RalneFenResourceManager.GetResourceString("LabelFamily"), m_contentItem.Name)}");
            sb.Append($"{String.Format(row, RalneFenResourceManager.GetResourceString("LabelType"), m_contentItem.TypeName)}");
            sb.Append($"{String.Format(row, RalneFenResourceManager.GetResourceString("RevitVersion"), m_contentItem.RevitVersion)}");

            sb.Append("</div>");
            sb.Append("<br/>");
            if (!String.IsNullOrEmpty(m_contentItem.SearchKeys))
            {
                sb.Append("<b>Search keys</b><br/>");
                // Stored keys are ';'-separated, so "a;b" shows as two lines; Trim first removes
                // surrounding whitespace.
                sb.Append($"{m_contentItem.SearchKeys.Trim().Replace(";", "<br/>")}");
                sb.Append("<br/>");
                sb.Append("<br/>");
            }

            if (!String.IsNullOrEmpty(m_contentItem.UserSearchKeys))
            {
                sb.Append("<b>Custom search keys</b><br/>");
                // User keys are space-separated; after Trim, " x y " gives "x<br/>y" with no empty
                // lines.
                sb.Append($"{m_contentItem.UserSearchKeys.Trim().Replace(" ", "<br/>")}");
                sb.Append("<br/>");
                sb.Append("<br/>");
            }
            sb.Append($"<b>Creation date:</b> {m_contentItem.ContentDate.ToShortDateString()}");
            sb.Append("</div></body>");

            m_htmlTooltip.SetToolTip(btnInfo, sb.ToString());
            m_htmlTooltip.ToolTipTitle = "Product info";
        }

        private void UserContentPanel_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the left button changes selection. The picture box has its own identical
            // handler, because clicks on it are raised on the picture box rather than the panel.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            Selected = !Selected;
        }

        private void pbContent_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            Selected = !Selected;
        }

        private void Panel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // Forces selection instead of toggling, so the tile ends selected whatever the
            // preceding single click did.
            Selected = true;
            if (m_doubleClickHandler == null)
            {
                return;
            }
            
            // The sender is the panel or the picture box, and the MouseEventArgs is passed on as
            // EventArgs.
            m_doubleClickHandler(sender, e);
        }
    }
}
