/*
 * Fills the form with a PropertyGrid that has no toolbar or help pane. Assigning GridObject shows
 * the object, then collapses or expands all its items.
 */
using System.Windows.Forms;

namespace RalneFen.UI.Forms
{
    /// <summary>
    /// Shows an object (GridObject) in a read-only PropertyGrid, its categories expanded unless
    /// CollapseAllItems is set.
    /// </summary>
    public class InfoForm : Form
    {
        private readonly PropertyGrid m_grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };

        public InfoForm()
        {
            Controls.Add(m_grid);
            StartPosition = FormStartPosition.CenterParent;
            Width = 500;
            Height = 600;
        }

        public bool CollapseAllItems { get; set; } = true;

        public object GridObject
        {
            get { return m_grid.SelectedObject; }
            set
            {
                m_grid.SelectedObject = value;
                // CollapseAllItems is read only when GridObject is assigned, so set it first.
                // Changing it afterwards leaves the grid as it is.
                if (CollapseAllItems)
                {
                    m_grid.CollapseAllGridItems();
                }
                else
                {
                    m_grid.ExpandAllGridItems();
                }
            }
        }
    }
}
