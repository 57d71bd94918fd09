using System;
using System.Windows.Forms;

namespace RalneFen.UI
{
    /// <summary>
    /// Holds back the painting of a control while it is changed (a tree view is updated in one go), and
    /// repaints it when disposed.
    /// </summary>
    public class SuspendDrawing : IDisposable
    {
        private readonly Control m_control;

        public SuspendDrawing(Control control)
        {
            m_control = control;
            (m_control as TreeView)?.BeginUpdate();
            m_control.SuspendLayout();
        }

        public void Dispose()
        {
            m_control.ResumeLayout();
            (m_control as TreeView)?.EndUpdate();
            m_control.Invalidate(true);
        }
    }
}
