/*
 * Asks the update API whether a newer add-in version exists and, if one does, lets the user choose
 * to open its download link. The request goes through the authentication manager's HttpClient. The
 * HTTP manager turns the response into an UpdateResult. The prompt text comes from resources
 * localized for the application's language and is shown through GalritraMessages with the host
 * window handle. Failures inside the check are logged and not rethrown.
 */
using Galritra.Client.Framework.Models;
using System;
using System.Diagnostics;
using System.Globalization;

namespace Galritra.Client.Framework.Managers.UpdateManager
{
    internal class UpdateManager : IUpdateManager
    {
        /// <summary>
        /// Injected collaborators, each used only within CheckForUpdate.
        /// </summary>
        private IAuthenticationManager _authenticationManager;
        private IGalritraManager _galritraManager;
        private IHttpManager _httpManager;
        private ILoggingManager _loggingManager;

        public UpdateManager(IAuthenticationManager authenticationManager, IGalritraManager galritraManager, IHttpManager httpManager, ILoggingManager loggingManager)
        {
            _authenticationManager = authenticationManager;
            _galritraManager = galritraManager;
            _httpManager = httpManager;
            _loggingManager = loggingManager;
        }

        /// <summary>
        /// With suppressFix, a Fix update is not offered.
        /// </summary>
        public void CheckForUpdate(ClientApplication application, string addinVersion, bool suppressFix = true)
        {
            using (var execBlock = _loggingManager.GetExecutionContext()
                                                  .MonitorMethod<UpdateManager>("CheckForUpdate")
                                                  .WithParameter("application", application)
                                                  .WithParameter("addinVersion", addinVersion)
                                                  .WithTiming())
            {
                try
                {
                    // Blocks on .Result. The request URL is the base URL followed by
                    // api/Update?software=<application name>&version=<addinVersion>, so the base
                    // URL must end with a slash.
                    var response = _authenticationManager.GetHttpClient(application).GetAsync(Globals.GetBaseUrl(application) + "api/Update?software=" + Globals.GetApplicationName(application) + "&version=" + addinVersion).Result;
                    var result = _httpManager.HandleHttpResponse<UpdateResult>(application, execBlock, response, false);

                    // If no result come back that probably means no update was needed
                    if (result == null || (suppressFix && result.UpdateType == UpdateType.Fix))
                    {
                        // The block is marked OK even when nothing is shown, for example for a Fix
                        // update while suppressFix keeps its default of true.
                        _loggingManager.OK(execBlock);
                        return;
                    }

                    // Get update messages
                    var message = string.Empty;
                    // A value outside the three enum members leaves the message empty, but the
                    // prompt is still shown.
                    switch (result.UpdateType)
                    {
                        // The CultureInfo constructor throws for an unknown language name; that
                        // exception lands in the catch below, and no prompt appears.
                        case UpdateType.Major: message = Properties.Resources.ResourceManager.GetString("MessageMajorUpdate", new CultureInfo(Globals.GetLanguage(application))); break;
                        case UpdateType.Minor: message = Properties.Resources.ResourceManager.GetString("MessageMinorUpdate", new CultureInfo(Globals.GetLanguage(application))); break;
                        case UpdateType.Fix: message = Properties.Resources.ResourceManager.GetString("MessageFixUpdate", new CultureInfo(Globals.GetLanguage(application))); break;
                    }

                    // Get update title
                    var title = Properties.Resources.ResourceManager.GetString("TitleUpdate", new CultureInfo(Globals.GetLanguage(application)));

                    // Ask if the user wants to update or not
                    var updateResult = new GalritraMessages(application, _galritraManager.GetWindowHandle(application), Globals.GetApplicationName(application) + " - " + title, message, result.ReleaseNotesUrl);
                    // Only a Yes answer goes any further; any other result ends the check.
                    if (updateResult.DialogResult == System.Windows.Forms.DialogResult.Yes)
                    {
                        Uri downloadUri;
                        // Only an absolute http or https URL is opened; a relative or empty URL,
                        // or one with another scheme, is ignored without logging.
                        if (Uri.TryCreate(result.Url, UriKind.Absolute, out downloadUri) &&
                            (downloadUri.Scheme == Uri.UriSchemeHttps || downloadUri.Scheme == Uri.UriSchemeHttp))
                        {
                            Process.Start(downloadUri.AbsoluteUri);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the registry manager, this logs failures without rethrowing them, so
                    // an update check does not interrupt the caller.
                    _loggingManager.AddinException(execBlock, ex?.Message ?? "ERROR", ex);
                }
            }
        }
    }
}
