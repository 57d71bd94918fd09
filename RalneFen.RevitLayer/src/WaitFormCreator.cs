using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// A small progress window on its own thread, so it keeps painting while Revit is busy: a message, a
    /// sub-message and a Cancel button whose click the caller reads through GetAbortStatus. x and y are twice
    /// the centre it opens on (left + right, top + bottom of the Revit window); maxX and maxY the screen's
    /// right and bottom edge it stays within.
    /// </summary>
    public class WaitFormCreator : IDisposable
    {
        private readonly ManualResetEvent m_shown = new ManualResetEvent(false);
        private readonly Thread m_thread;
        private Form m_form;
        private Label m_message;
        private Label m_subMessage;
        private volatile bool m_abort;

        public WaitFormCreator(int x, int y, string message, int maxX, int maxY)
        {
            m_thread = new Thread(() => Run(x, y, message, maxX, maxY)) { IsBackground = true, Name = "WaitForm" };
            m_thread.SetApartmentState(ApartmentState.STA);
            m_thread.Start();
            m_shown.WaitOne(5000);
        }

        public bool GetAbortStatus => m_abort;

        public void SetMessage(string message)
        {
            OnFormThread(() => m_message.Text = message);
        }

        public void SetSubMessage(string message)
        {
            OnFormThread(() => m_subMessage.Text = message);
        }

        public void Dispose()
        {
            OnFormThread(() => m_form.Close());
            m_thread.Join(5000);
        }

        private void Run(int x, int y, string message, int maxX, int maxY)
        {
            m_form = new Form { FormBorderStyle = FormBorderStyle.FixedToolWindow, ControlBox = false, ShowInTaskbar = false, TopMost = true, StartPosition = FormStartPosition.Manual, Size = new Size(360, 120) };
            m_message = new Label { Text = message, Dock = DockStyle.Top, Height = 30 };
            m_subMessage = new Label { Dock = DockStyle.Top, Height = 30 };
            Button cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom };
            cancel.Click += (s, e) => m_abort = true;
            m_form.Controls.Add(cancel);
            m_form.Controls.Add(m_subMessage);
            m_form.Controls.Add(m_message);
            m_form.Location = new Point(Math.Max(0, Math.Min(x / 2 - m_form.Width / 2, maxX - m_form.Width)), Math.Max(0, Math.Min(y / 2 - m_form.Height / 2, maxY - m_form.Height)));
            m_form.Shown += (s, e) => m_shown.Set();
            Application.Run(m_form);
            m_shown.Set();
        }

        private void OnFormThread(Action action)
        {
            if (m_form != null && m_form.IsHandleCreated && !m_form.IsDisposed)
            {
                try
                {
                    m_form.Invoke(action);
                }
                catch (ObjectDisposedException)
                {
                }
                catch (InvalidOperationException)
                {
                }
            }
        }
    }
}
