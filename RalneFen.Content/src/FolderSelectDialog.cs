using System.Windows.Forms;

namespace RalneFen.Content
{
    /// <summary>
    /// A folder picker with a title and a start folder; ShowDialog answers whether a folder was chosen,
    /// FileName is that folder.
    /// </summary>
    internal class FolderSelectDialog : System.IDisposable
    {
        private readonly FolderBrowserDialog m_dialog = new FolderBrowserDialog { ShowNewFolderButton = false };

        public string InitialDirectory { get; set; }
        public string Title { get; set; }
        public string FileName => m_dialog.SelectedPath;

        public bool ShowDialog(IWin32Window owner)
        {
            m_dialog.Description = Title;
            m_dialog.SelectedPath = InitialDirectory;
            return m_dialog.ShowDialog(owner) == DialogResult.OK;
        }

        public void Dispose()
        {
            m_dialog.Dispose();
        }
    }
}
