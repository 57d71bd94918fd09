/*
 * Finds the main window of the application's host process by process name and returns it wrapped
 * as an IWin32Window, or null when no such process exists or the lookup throws.
 */
using Galritra.Client.Framework.Models;
using Galritra.Core;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Galritra.Client.Framework.Managers
{
    internal class GalritraManager : IGalritraManager
    {
        #region Member Variables

        private ILoggingManager _loggingManager;

        #endregion

        #region Constructors

        public GalritraManager(ILoggingManager loggingManager)
        {
            _loggingManager = loggingManager;
        }

        #endregion

        public IWin32Window GetWindowHandle(ClientApplication application)
        {
            using (var block = _loggingManager.GetExecutionContext().MonitorMethod<GalritraManager>("GetWindowHandle")
                .WithParameter(nameof(application), application)
                .WithTiming())
            {
                try
                {
                    // Names are matched without the .exe extension. With several matches the first
                    // element of the returned array is used, and that order is not guaranteed.
                    Process[] processes = Process.GetProcessesByName(Globals.GetProcessName(application));
                    if (processes.Length > 0)
                    {
                        // MainWindowHandle is IntPtr.Zero for a process without a main window, and
                        // that zero handle is still wrapped and returned.
                        var handle = processes[0].MainWindowHandle;
                        _loggingManager.OK(block);
                        return new WindowHandle(handle);
                    }
                    // Returning null here skips the OK log.
                    return null;
                }
                catch (Exception ex)
                {
                    _loggingManager.AddinException(block, ex == null ? "ERROR" : ex.Message, ex);
                    return null;
                }
            }
        }
    }
}
