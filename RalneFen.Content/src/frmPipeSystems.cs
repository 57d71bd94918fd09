/*
 * Fills a tick list from the catalogue's pipe system definitions, sorted by name. When the form
 * closes, the ticked definitions become SelectedItems.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using RalneFen.CloudServices;
using RalneFen.Definitions;

namespace RalneFen.Content
{
    /// <summary>
    /// The full list of the catalogue's pipe systems to tick for type creation; the systems that already
    /// have a type in the project are marked. SelectedItems: code (CLAB: "code|shape") -> name.
    /// </summary>
    internal class frmPipeSystems : Form
    {
        private readonly CheckedListBox m_systems = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public Dictionary<string, string> SelectedItems { get; private set; } = new Dictionary<string, string>();

        public frmPipeSystems(Dictionary<MEPCurveType, string> existingMepCurveTypes)
        {
            Text = "Pipe systems";
            Width = 480;
            Height = 600;
            StartPosition = FormStartPosition.CenterParent;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(m_systems);
            Controls.Add(ok);
            AcceptButton = ok;

            // Only the names of the existing types are used. A definition is pre-ticked when its
            // Name equals one of them, and it stays in the result unless unticked.
            HashSet<string> existing = new HashSet<string>(existingMepCurveTypes.Values);
            // A null result from the provider yields an empty list rather than an error.
            foreach (PipeSystemDefinition definition in (CatalogProvider.GetPipeSystemDefinitions("", "", "", true) ?? new Dictionary<string, PipeSystemDefinition>()).Values.OrderBy(item => item.Name))
            {
                m_systems.Items.Add(definition, existing.Contains(definition.Name));
            }
            m_systems.DisplayMember = "Name";

            FormClosed += (sender, e) =>
            {
                // SelectedItems is reset on every close, so any close other than OK leaves it
                // empty.
                SelectedItems = new Dictionary<string, string>();
                if (DialogResult != DialogResult.OK)
                {
                    return;
                }
                foreach (PipeSystemDefinition definition in m_systems.CheckedItems)
                {
                    // Example: a CLAB definition with Code A and Shape 1 gives the key "A|1", and
                    // any other origin gives just "A". Equal keys keep the name of the last ticked
                    // definition.
                    string key = definition.PipeSystemOrigin == PipeSystemOrigin.Clab ? $"{definition.Code}|{definition.Shape}" : definition.Code;
                    SelectedItems[key] = definition.Name;
                }
            };
        }
    }
}
