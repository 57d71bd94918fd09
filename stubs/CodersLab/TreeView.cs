// Stand-in for the CodersLab multi-select TreeView (third-party WinForms control, not served by any registry
// here): a WinForms TreeView that keeps a list of selected nodes (one, or several with Ctrl in MultiSelect),
// paints them in SelectionBackColor and raises AfterDeselect for a node that leaves the selection.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CodersLab.Windows.Controls
{
    public enum TreeViewSelectionMode
    {
        SingleSelect,
        MultiSelect,
        MultiSelectSameLevel,
        MultiSelectSameParent,
        MultiSelectSameRootBranch
    }

    public class TreeView : System.Windows.Forms.TreeView
    {
        private readonly List<TreeNode> m_selectedNodes = new List<TreeNode>();

        public TreeViewSelectionMode SelectionMode { get; set; } = TreeViewSelectionMode.SingleSelect;
        public Color SelectionBackColor { get; set; } = SystemColors.Highlight;
        public List<TreeNode> SelectedNodes => m_selectedNodes;

        public event TreeViewEventHandler AfterDeselect;

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            bool keep = SelectionMode != TreeViewSelectionMode.SingleSelect && (ModifierKeys & Keys.Control) == Keys.Control;
            if (!keep)
            {
                foreach (TreeNode node in m_selectedNodes.ToArray())
                {
                    if (node != e.Node)
                    {
                        Deselect(node);
                    }
                }
            }
            if (e.Node != null && !m_selectedNodes.Contains(e.Node))
            {
                m_selectedNodes.Add(e.Node);
                e.Node.BackColor = SelectionBackColor;
            }
            base.OnAfterSelect(e);
        }

        private void Deselect(TreeNode node)
        {
            m_selectedNodes.Remove(node);
            node.BackColor = BackColor;
            AfterDeselect?.Invoke(this, new TreeViewEventArgs(node));
        }
    }
}
