using System.Windows.Forms;

namespace RalneFen.UserContent
{
    /// <summary>
    /// The library's message box, shown in front of Revit's main window.
    /// </summary>
    internal static class CustomMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            IWin32Window owner = RevitLayer.RevitLayerGlobal.RevObj != null && RevitLayer.RevitLayerGlobal.RevObj.UIApplication != null
                ? RevitLayer.baseLess.GetMainWindow(RevitLayer.RevitLayerGlobal.RevObj.UIApplication)
                : null;
            return MessageBox.Show(owner, text, caption, buttons);
        }
    }
}
