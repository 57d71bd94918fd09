using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Autodesk.Revit.UI;

namespace RalneFen.Visualisation
{
    /// <summary>
    /// Answers the Revit dialogs that pop up while it lives (for example the warnings raised when a
    /// family transaction commits): a dialog window of Revit holding a button with one of the given
    /// texts is answered by clicking that button. It works through the Windows window API; where
    /// that API is absent it answers nothing.
    /// </summary>
    public class DialogCloser : IDisposable
    {
        private const uint BM_CLICK = 0x00F5;
        private const uint GW_OWNER = 4;

        private readonly string m_versionName;
        private readonly HashSet<string> m_buttons;
        private readonly IntPtr m_mainWindow;
        private readonly uint m_processId = (uint)Process.GetCurrentProcess().Id;
        private Timer m_timer;

        /// <param name="versionName">The Revit version whose dialogs are answered</param>
        /// <param name="buttons">The texts of the buttons to press, as the dialogs show them (with '&amp;')</param>
        /// <param name="uiApplication">The Revit application owning the dialogs</param>
        public DialogCloser(string versionName, string[] buttons, UIApplication uiApplication)
        {
            m_versionName = versionName;
            m_buttons = new HashSet<string>(buttons ?? new string[0]);
            m_mainWindow = uiApplication != null ? uiApplication.MainWindowHandle : IntPtr.Zero;
            m_timer = new Timer(state => AnswerDialogs(), null, 0, 100);
        }

        private void AnswerDialogs()
        {
            try
            {
                EnumWindows((window, param) =>
                {
                    if (IsRevitDialog(window))
                    {
                        EnumChildWindows(window, (child, p) =>
                        {
                            if (m_buttons.Contains(GetText(child)))
                            {
                                SendMessage(child, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
                                return false;
                            }
                            return true;
                        }, IntPtr.Zero);
                    }
                    return true;
                }, IntPtr.Zero);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // No window API on this system: there are no such dialogs to answer
                Dispose();
            }
        }

        /// <summary>
        /// A visible window of this Revit process, owned by its main window when that is known.
        /// </summary>
        private bool IsRevitDialog(IntPtr window)
        {
            GetWindowThreadProcessId(window, out uint processId);
            if (processId != m_processId || !IsWindowVisible(window) || window == m_mainWindow)
                return false;
            return m_mainWindow == IntPtr.Zero || GetWindow(window, GW_OWNER) == m_mainWindow;
        }

        private static string GetText(IntPtr window)
        {
            StringBuilder text = new StringBuilder(256);
            GetWindowText(window, text, text.Capacity);
            return text.ToString();
        }

        public void Dispose()
        {
            Timer timer = Interlocked.Exchange(ref m_timer, null);
            if (timer != null)
                timer.Dispose();
        }

        private delegate bool EnumWindowsProc(IntPtr window, IntPtr param);

        [DllImport("user32.dll")]
        private static extern bool EnumWindows(EnumWindowsProc callback, IntPtr param);

        [DllImport("user32.dll")]
        private static extern bool EnumChildWindows(IntPtr parent, EnumWindowsProc callback, IntPtr param);

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr window, out uint processId);

        [DllImport("user32.dll")]
        private static extern bool IsWindowVisible(IntPtr window);

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindow(IntPtr window, uint command);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr window, StringBuilder text, int maxCount);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr window, uint message, IntPtr wParam, IntPtr lParam);
    }
}
