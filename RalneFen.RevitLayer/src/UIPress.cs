using System;
using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Types a keyboard shortcut into Revit, as the user would: Revit's main window is brought to the front
    /// and the keys are sent to it (for example "PI" starts drawing a pipe).
    /// </summary>
    public static class UIPress
    {
        public static void Keys(UIApplication uiApplication, string keys)
        {
            if (uiApplication.MainWindowHandle != IntPtr.Zero)
            {
                NativeMethods.SetForegroundWindow(uiApplication.MainWindowHandle);
            }
            SendKeys.SendWait(keys);
        }
    }
}
