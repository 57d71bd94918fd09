/*
 * Extension that expands every tree node whose depth is below the given level and collapses the
 * rest, recursing through all children; level 0 collapses everything, and level 1 opens only root
 * nodes.
 */
using System.Windows.Forms;

namespace RalneFen.UI
{
   public static class TreeViewExtensions
   {
      public static void ExpandTreeToLevel(this TreeView treeView, int level)
      {
         foreach (TreeNode tn in treeView.Nodes)
         {
            tn.expandToLevel(level);
         }
      }

      private static void expandToLevel(this TreeNode node, int level)
      {
         if (node.Level < level)
         {
            node.Expand();
         }
         else
         {
            node.Collapse();
         }
         foreach (TreeNode tn in node.Nodes)
         {
            tn.expandToLevel(level);
         }
      }
   }

}
