using System.Windows.Forms;

namespace RalneFen.UIRvtLayer
{
    /// <summary>
    /// The company's message box: a WinForms message box owned by the given control's window.
    /// </summary>
    public static class DalrivikMessageBox
    {
        public static DialogResult Show(Control owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, int options)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton, (MessageBoxOptions)options);
        }
    }
}
