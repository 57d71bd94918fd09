/*
 * Sorts the selected elements into patterns and the one element to distribute. It pairs each
 * pattern with the first still-empty room or space it lies in, and lists the pairs and the
 * unpaired patterns for the user. The buttons only close the form with a DialogResult. The caller
 * then reads ContainerPatternDict, OrphanedPatterns, SelectedElement and the angle choice, and may
 * set the dictionary or the element again, whose setters redraw the list through FillDialog.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json;
using RalneFen.Definitions;
using RalneFen.General;

namespace RalneFen.Drawing
{
    /// <summary>
    /// Dialog of a distribution: the rooms/spaces with the pattern instance (a family instance whose
    /// sub-components mark the slots) lying in each, the patterns outside them, and the element to
    /// distribute. Distribute returns Yes, Select element Retry, Add rooms No, Cancel Cancel.
    /// </summary>
    public class ArrayConfigurator : Form
    {
        private readonly UIDocument m_uiDocument;
        private readonly FamilyContainer m_familyContainer;
        private readonly ListBox m_spaces = new ListBox();
        private readonly Label m_element = new Label();
        private readonly CheckBox m_baseAngle = new CheckBox();
        /// <summary>
        /// Maps each room or space to its pattern; a null value means the room has no pattern yet.
        /// </summary>
        private Dictionary<SpatialElement, FamilyInstance> m_containerPatternDict;
        private Element m_selectedElement;

        public ArrayConfigurator(UIDocument uiDocument, Dictionary<SpatialElement, FamilyInstance> containerPatternDict,
            IList<Element> selectedElements, FamilyContainer familyContainer)
        {
            m_uiDocument = uiDocument;
            m_familyContainer = familyContainer;
            // This list must exist before FillDialog runs, because FillDialog enumerates it.
            OrphanedPatterns = new List<Element>();

            Text = "Distribution";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(420, 300);
            m_spaces.SetBounds(8, 8, 404, 180);
            m_element.SetBounds(8, 196, 404, 20);
            m_baseAngle.Text = "Angle from the view, not from the placed instance";
            m_baseAngle.SetBounds(8, 220, 404, 20);
            // Each button closes the dialog through its DialogResult; none has a click handler.
            Button select = new Button { Text = "Select element", DialogResult = DialogResult.Retry };
            select.SetBounds(8, 264, 96, 26);
            Button rooms = new Button { Text = "Add rooms", DialogResult = DialogResult.No };
            rooms.SetBounds(110, 264, 96, 26);
            Button distribute = new Button { Text = "Distribute", DialogResult = DialogResult.Yes };
            distribute.SetBounds(212, 264, 96, 26);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(316, 264, 96, 26);
            Controls.AddRange(new Control[] { m_spaces, m_element, m_baseAngle, select, rooms, distribute, cancel });
            AcceptButton = distribute;
            CancelButton = cancel;

            // Family instances with sub-components are patterns; the first other family instance or
            // type is the element to distribute.
            List<FamilyInstance> patterns = new List<FamilyInstance>();
            foreach (Element element in selectedElements)
            {
                // A family instance without sub-components is not a pattern and can become the
                // element to distribute.
                if (element is FamilyInstance && (element as FamilyInstance).GetSubComponentIds().Count > 0)
                {
                    patterns.Add(element as FamilyInstance);
                }
                else if (m_selectedElement == null)
                {
                    // Only the first non-pattern is kept; any later ones are dropped.
                    m_selectedElement = element;
                }
            }

            m_containerPatternDict = containerPatternDict ?? new Dictionary<SpatialElement, FamilyInstance>();
            foreach (FamilyInstance pattern in patterns)
            {
                // A pattern pairs only with a room whose value is still null, matched by the
                // pattern's Room or Space id. So a second pattern in an already paired room, or a
                // pattern in no listed room, ends up orphaned. FirstOrDefault finishes before the
                // assignment below, so the dictionary is not changed while it is being enumerated.
                SpatialElement spatial = m_containerPatternDict.Keys.FirstOrDefault(item =>
                    m_containerPatternDict[item] == null &&
                    ((pattern.Room != null && pattern.Room.Id.Equals(item.Id)) || (pattern.Space != null && pattern.Space.Id.Equals(item.Id))));
                if (spatial != null)
                {
                    m_containerPatternDict[spatial] = pattern;
                }
                else
                {
                    OrphanedPatterns.Add(pattern);
                }
            }

            FillDialog();
        }

        public Dictionary<SpatialElement, FamilyInstance> ContainerPatternDict
        {
            get { return m_containerPatternDict; }
            // Replacing the dictionary leaves OrphanedPatterns as they are and only redraws the
            // list.
            set
            {
                m_containerPatternDict = value;
                FillDialog();
            }
        }

        /// <summary>
        /// Patterns that lie in none of the rooms or spaces; they are distributed without a spatial restriction.
        /// </summary>
        public IList<Element> OrphanedPatterns { get; private set; }

        public Element SelectedElement
        {
            get { return m_selectedElement; }
            set
            {
                m_selectedElement = value;
                FillDialog();
            }
        }

        public bool BaseAngleIsRotationOfPlacedInstance
        {
            get { return m_baseAngle.Checked; }
        }

        /// <summary>
        /// The distribution parameters of a pattern family, from ArrayFamilyInfo.json in the configuration
        /// folder (family name -> info); an empty info (no angle, width or height parameter) when it is not there.
        /// </summary>
        public ArrayFamilyInfo ReadFamilyInfo(string familyName)
        {
            // With no configuration path, the file name is taken relative to the current
            // directory.
            string fileName = Path.Combine(Global.ConfigPath ?? string.Empty, "ArrayFamilyInfo.json");
            if (File.Exists(fileName))
            {
                Dictionary<string, ArrayFamilyInfo> infos =
                    JsonConvert.DeserializeObject<Dictionary<string, ArrayFamilyInfo>>(File.ReadAllText(fileName));
                ArrayFamilyInfo info;
                // The family name must match a key exactly, and a key mapped to null counts as
                // absent.
                if (infos != null && infos.TryGetValue(familyName, out info) && info != null)
                {
                    return info;
                }
            }

            // Each call returns a new instance, with an empty Description map instead of null.
            return new ArrayFamilyInfo { Description = new Dictionary<string, string>() };
        }

        private void FillDialog()
        {
            // The list is rebuilt from scratch on each call, so the setters can call this
            // repeatedly.
            m_spaces.Items.Clear();
            if (m_containerPatternDict != null)
            {
                foreach (KeyValuePair<SpatialElement, FamilyInstance> pair in m_containerPatternDict)
                {
                    // Example: room 101 named Office with a pattern of family Grid shows "101
                    // Office: Grid"; without a pattern it shows "101 Office: -".
                    m_spaces.Items.Add(string.Format("{0} {1}: {2}", pair.Key.Number, pair.Key.Name,
                        pair.Value != null ? pair.Value.Symbol.Family.Name : "-"));
                }
            }

            foreach (Element pattern in OrphanedPatterns)
            {
                // Orphaned patterns show a dash in place of the room, for example "- : Grid".
                m_spaces.Items.Add(string.Format("- : {0}", (pattern as FamilyInstance).Symbol.Family.Name));
            }

            // Without a chosen element, the container's family name is shown instead; with
            // neither, the label is blank.
            string elementName = m_selectedElement != null ? m_selectedElement.Name : m_familyContainer?.FamilyName;
            m_element.Text = elementName ?? string.Empty;
        }
    }
}
