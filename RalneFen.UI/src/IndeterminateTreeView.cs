/*
 * A tree view that paints its own three-state check box (checked, unchecked, mixed) in front of
 * each node's text. A click on the box area or the Space key calls nodeClick, which flips the
 * node, pushes the new state down its descendants and then recomputes every ancestor from its
 * children, so a parent shows mixed when its children differ. The state is held in
 * myTreeNode.Checked, and nodes are cast to myTreeNode throughout.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using RalneFen.General;



namespace RalneFen.UI
{
    /// <summary>
    /// Own version of treeview
    /// </summary>
    public class IndeterminateTreeView : System.Windows.Forms.TreeView
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public IndeterminateTreeView()
        {
            this.FullRowSelect = true;
            this.ShowLines = false;
            this.CheckBoxes = false;
            this.DrawMode = TreeViewDrawMode.OwnerDrawText;
        }

        /// <summary>
        /// Draw path to limit visuals
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            base.OnDrawNode(e);

            e.DrawDefault = false;

            Point loc = new Point(e.Bounds.Location.X + 5, e.Bounds.Location.Y + 1);

            // Only root nodes, or nodes whose bounds X is not -1 (so loc.X is not 4), get a box
            // and text; other nodes are left unpainted.
            if (e.Node.Level== 0 || loc.X != 4)
            {
                CheckBoxRenderer.DrawCheckBox(e.Graphics, loc, (e.Node as myTreeNode).Checked);
            
                // The text starts 21 pixels in, after the box drawn 5 pixels in.
                Point textPoint = new Point(e.Bounds.Location.X + 21, e.Bounds.Location.Y);
                bool focused = (e.State & TreeNodeStates.Focused) == TreeNodeStates.Focused;

                e.Graphics.DrawString(e.Node.Text, this.Font, focused ? SystemBrushes.HighlightText : SystemBrushes.ControlText, textPoint);
            }
        }

        /// <summary>
        /// When a node is clicked
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            myTreeNode node = GetNodeAt(e.Location) as myTreeNode;
            if (node == null)
                return;

            Point loc = new Point(node.Bounds.Location.X + 5, node.Bounds.Location.Y + 1);
            // The hit area uses the same +5, +1 offset as the drawn box, so clicks on the text do
            // not toggle.
            Rectangle rect = new Rectangle(loc, new Size(21, 21));

            if (rect.Contains(e.Location))
                nodeClick(node);
        }

        /// <summary>
        /// Need to redo this because of ugly mouseclick
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Space)
            {
                // Space is consumed and never reaches the base handler, so it only toggles the
                // selected node.
                e.Handled = true;
                myTreeNode selected = SelectedNode as myTreeNode;
                if (selected != null)
                    nodeClick(selected);
                return;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// If a node is clicked
        /// </summary>
        public void nodeClick(myTreeNode node)
        {
            using (new SuspendDrawing(this))
            {
                // Checked and mixed both become unchecked; only unchecked becomes checked.
                if (node.Checked == CheckBoxState.UncheckedNormal)
                    node.Checked = CheckBoxState.CheckedNormal;
                else
                    node.Checked = CheckBoxState.UncheckedNormal;

                if (node.Nodes.Count != 0)
                    updateChildren(node, node.Checked);

                // Ancestors are recomputed after the children are set, so they see the subtree's
                // final states.
                updateParents(node);
            }
        }

        /// <summary>
        /// Update other nodes
        /// </summary>
        private void updateParents(TreeNode node)
        {
            for (System.Windows.Forms.TreeNode p = node.Parent; p != null; p = p.Parent)
                update(p);
        }

        /// <summary>
        /// Update
        /// </summary>
        private static void update(System.Windows.Forms.TreeNode node)
        {
            // A parent ends checked only if no child is unchecked or mixed, and unchecked only if
            // no child is checked or mixed. One checked and one unchecked child give mixed, and a
            // node with no children ends checked because both flags stay true.
            bool setChecked = true;
            bool setUnChecked = true;
            foreach (myTreeNode child in node.Nodes)
            {
                if (child.Checked == CheckBoxState.CheckedNormal || child.Checked == CheckBoxState.MixedNormal)
                    setUnChecked = false;
                if (child.Checked == CheckBoxState.UncheckedNormal || child.Checked == CheckBoxState.MixedNormal)
                    setChecked = false;
            }
            if (setChecked)
                (node as myTreeNode).Checked = CheckBoxState.CheckedNormal;
            else if (setUnChecked)
                (node as myTreeNode).Checked = CheckBoxState.UncheckedNormal;
            else
                (node as myTreeNode).Checked = CheckBoxState.MixedNormal;
        }

        /// <summary>
        /// Update
        /// </summary>
        private void updateChildren(System.Windows.Forms.TreeNode node, CheckBoxState state)
        {
            foreach (System.Windows.Forms.TreeNode child in node.Nodes)
            {
                myTreeNode cTN = child as myTreeNode;
                // The walk stops at the first child that is not a myTreeNode, leaving its later
                // siblings unchanged.
                if (cTN == null)
                    return;
                cTN.Checked = state;
                if (cTN.Nodes.Count > 0)
                    updateChildren(cTN, state);
            }
        }

        /// <summary>
        /// Unchecks every node in the collection and its subtrees without recomputing ancestors; a
        /// node that is not a myTreeNode throws on the cast.
        /// </summary>
        public static void UncheckAll(TreeNodeCollection nodes)
        {
            foreach (myTreeNode node in nodes)
            {
                node.Checked = CheckBoxState.UncheckedNormal;
                if (node.Nodes.Count > 0)
                    UncheckAll(node.Nodes);
            }
        }
    }
}
