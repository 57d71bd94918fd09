using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace RalneFen.UI
{
    /// <summary>
    /// A tree node of the IndeterminateTreeView: checked, unchecked or mixed (some children checked).
    /// </summary>
    public class myTreeNode : TreeNode
    {
        public myTreeNode()
        {
        }

        public myTreeNode(string text) : base(text)
        {
        }

        public new CheckBoxState Checked { get; set; } = CheckBoxState.UncheckedNormal;
    }
}
