/*
 * Checks a product's installed assembly version against a version string downloaded from a blob
 * storage setups container, grades the gap as MAJOR, MINOR, PATCH, REVISION or UPTODATE, and,
 * depending on a configured message level, shows a dialog offering the update. CheckForUpdate
 * first calls SetBlobEnvironment, which may replace the shared static _blobEnvironment that
 * SetupsUrl embeds, so the version, installer and release-notes URLs all follow that choice for
 * the rest of the process. A Yes answer in ShowUpdateMessage leads to DownloadMSI, which builds
 * msiexec properties from registry paths, downloads the installer into the temp folder and starts
 * it. OnlineVersion is static and is overwritten by each check.
 */
using Autodesk.Revit.UI;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using RalneFen.General;
using RalneFen.IO;
using RalneFen.RevitLayer;
using RalneFen.WinRegistry;

namespace RalneFen.UI {
    using Logging = RalneFen.Logging.Logging;
    using Resources = RalneFen.General.Resources;
    public static class Updater {
        // <Members>

        private static string _blobEnvironment = "ralnefensuite";

        // </Members>

        // <Properties>

        public static Version OnlineVersion { get; set; }

        /// <summary>The setups container: Config\Web SetupsURL where the installer set one, else the blob environment's.</summary>
        private static string SetupsUrl => InfoHelper.ReadSetupsURL(string.Format(@"https://{0}.blob.core.windows.net/setups/", _blobEnvironment));
        // </Properties>

        // <Methods>

        public static bool CheckForUpdate(UIControlledApplication uiControlledApplication, string type, string manu = "", bool silent = false) {
            // Starts true and is cleared when the download or parse fails, and for REVISION or
            // UPTODATE results when silent is set.
            bool showMessage = true;
            // Example: type "X" with manu "ACME" gives "X_ACME.ver"; an empty manu gives "X.ver".
            string sourceVersionFile = string.Format("{0}{1}.ver", type, (string.IsNullOrEmpty(manu) ? "" : "_") + manu);
            string typeForUrl = type;
            // Any type beginning with ContentLAB in any casing uses folder "ContentLab" and file
            // prefix "ContentLAB", so "contentlab2" with manu "M" becomes
            // ContentLab/ContentLAB_M.ver.
            if (type.StartsWith("ContentLAB", StringComparison.InvariantCultureIgnoreCase)) {
                typeForUrl = "ContentLab";
                sourceVersionFile = string.Format("{0}{1}.ver", "ContentLAB", (string.IsNullOrEmpty(manu) ? "" : "_") + manu);
            }

            // Must run before SetupsUrl is read on the next statement, because that URL embeds
            // _blobEnvironment.
            SetBlobEnvironment();

            string sourceFile = string.Format(@"{2}{0}/{1}", typeForUrl, sourceVersionFile, SetupsUrl);

            string versionAsString = "";
            string assemblyVersion = InfoHelper.GetAssemblyVersion();
            // Stays UPTODATE if anything in the try block throws, so a failed check makes the
            // method return true.
            string checkResult = "UPTODATE";

            WebClient webClient = new WebClient();
            try {
                // Network and HTTP errors throw here and end up in the catch block below.
                versionAsString = webClient.DownloadString(sourceFile);
                if (!string.IsNullOrEmpty(versionAsString)) {
                    OnlineVersion = new Version(versionAsString);
                }
                else {
                    OnlineVersion = new Version("1.0.0.0");
                }

                Version asV = new Version(assemblyVersion);

                if (OnlineVersion.Major > asV.Major) {
                    checkResult = "MAJOR";
                }
                else {
                    if (OnlineVersion.Major.Equals(asV.Major) && OnlineVersion.Minor > asV.Minor) {
                        checkResult = "MINOR";
                    }
                    else {
                        if (OnlineVersion.Major.Equals(asV.Major) && OnlineVersion.Minor.Equals(asV.Minor) && OnlineVersion.Build > asV.Build) {
                            checkResult = "PATCH";
                        }
                        else
                        if (OnlineVersion.Major.Equals(asV.Major) && OnlineVersion.Minor.Equals(asV.Minor) && OnlineVersion.Build.Equals(asV.Build) && OnlineVersion.Revision > asV.Revision) {
                            checkResult = "REVISION";
                            // silent hides only REVISION and UPTODATE results; MAJOR, MINOR and
                            // PATCH dialogs still appear.
                            if (silent) {
                                showMessage = false;
                            }
                        }
                        else {
                            checkResult = "UPTODATE";
                            if (silent) {
                                showMessage = false;
                            }
                        }
                    }
                }

            }
            catch (Exception ex) {
                // A failed check never shows a dialog; the exception is only logged.
                showMessage = false;

                Logging.ForApp("RalneFen").LogException(ex);
            }

            // A null level, or any value other than "1" or "2", shows no dialog at all.
            string messageLevel = InfoHelper.ReadMessageLevel();
            if (messageLevel != null) {
                switch (messageLevel) {
                    case "1":

                    // Level "1" reports only MAJOR and MINOR; level "2" reports every result,
                    // including up to date, unless showMessage was cleared.
                    if (showMessage && (checkResult.Equals("MAJOR") || checkResult.Equals("MINOR"))) {
                        ShowUpdateMessage(messageLevel, type, checkResult, manu, OnlineVersion, uiControlledApplication);
                    }
                    break;

                    case "2":

                    if (showMessage) {
                        ShowUpdateMessage(messageLevel, type, checkResult, manu, OnlineVersion, uiControlledApplication);
                    }
                    break;                    
                }
            }
            // Returns false only for MAJOR or MINOR; PATCH, REVISION, UPTODATE and failed checks
            // all return true, whether or not a dialog was shown.
            return (checkResult != "MAJOR" && checkResult != "MINOR");
        }

        private static void SetBlobEnvironment() {
            // Only a registry value equal to "true" in any casing switches the environment;
            // otherwise the default stays.
            if (DalrivikRegistry.GetRegValue("Settings", "UseEnvironment4Updater", "false").ToLower() == "true") {
                string url = Global.WebUrl.Substring(Global.WebUrl.IndexOf("//") + 2);
                url = url.Split(new char[] { '.' }).FirstOrDefault();
                // Host names starting with 127 or equal to localhost keep the current environment.
                if (!string.IsNullOrEmpty(url) && !url.StartsWith("127") && !url.Equals("localhost"))
                {
                    _blobEnvironment = url;
                }
            }
        }

        public static void ShowUpdateMessage(string messageLevel, string type, string checkResult, string manu, Version newVersion, UIControlledApplication uiControlledApplication) {
            DialogResult answer = DialogResult.None;
            // The shown name joins type and manu with an underscore, except when type is exactly
            // ContentLAB in any casing, where only the type is shown.
            string shownType = type + (string.IsNullOrEmpty(manu) ? "" : "_") + manu;
            if (type.Equals("ContentLAB", StringComparison.InvariantCultureIgnoreCase)) {
                shownType = type;
            }

            using (frmMessageBox frmMessageBox = new frmMessageBox()) {
                // MAJOR and MINOR use level-1-specific message texts when messageLevel is "1";
                // PATCH and REVISION use one text; every other result uses an OK box instead of
                // Yes/No.
                switch (checkResult) {
                    case "MAJOR":

                    // messageLevel must not be null here; CheckForUpdate only passes "1" or "2".
                    if (messageLevel.Equals("1")) {
                        frmMessageBox.SetYesNoWithReleaseMessageBox(Resources.RalneFenResourceManager.GetResourceString("MessageMajor1"), string.Format(Resources.RalneFenResourceManager.GetResourceString("TitleMajor"), string.Format("{0}, V{1}", shownType, newVersion.ToString())), type, newVersion.ToString(), manu);
                    }
                    else {
                        frmMessageBox.SetYesNoWithReleaseMessageBox(Resources.RalneFenResourceManager.GetResourceString("MessageMajor"), string.Format(Resources.RalneFenResourceManager.GetResourceString("TitleMajor"), string.Format("{0}, V{1}", shownType, newVersion.ToString())), type, newVersion.ToString(), manu);
                    }
                    break;

                    case "MINOR":

                    if (messageLevel.Equals("1")) {
                        frmMessageBox.SetYesNoWithReleaseMessageBox(
                            Resources.RalneFenResourceManager.GetResourceString("MessageMinor1"),
                            string.Format(Resources.RalneFenResourceManager.GetResourceString("TitleMinor"), string.Format("{0}, V{1}", shownType, newVersion.ToString())), type, newVersion.ToString(), manu);
                    }
                    else {
                        frmMessageBox.SetYesNoWithReleaseMessageBox(
                            Resources.RalneFenResourceManager.GetResourceString("MessageMinor"),
                            string.Format(Resources.RalneFenResourceManager.GetResourceString("TitleMinor"), string.Format("{0}, V{1}", shownType, newVersion.ToString())), type, newVersion.ToString(), manu);
                    }
                    break;

                    case "PATCH":

                    frmMessageBox.SetYesNoWithReleaseMessageBox(
                        Resources.RalneFenResourceManager.GetResourceString("MessagePatch"),
                        string.Format(Resources.RalneFenResourceManager.GetResourceString("TitlePatch"), string.Format("{0}, V{1}", shownType, newVersion.ToString())), type, newVersion.ToString(), manu);
                    break;

                    case "REVISION":

                    frmMessageBox.SetYesNoWithReleaseMessageBox(
                        Resources.RalneFenResourceManager.GetResourceString("MessageRevision"),
                        string.Format(Resources.RalneFenResourceManager.GetResourceString("TitleRevision"), string.Format("{0}, V{1}", shownType, newVersion.ToString())), type, newVersion.ToString(), manu);
                    break;

                    default:

                    frmMessageBox.SetOKWithReleaseMessageBox(
                        Resources.RalneFenResourceManager.GetResourceString("MessageUpToDate"),
                        string.Format(Resources.RalneFenResourceManager.GetResourceString("TitleUpToDate"), string.Format("{0}, V{1}", shownType, newVersion.ToString())), type, newVersion.ToString(), manu);
                    break;
                }
                // Owner is the Revit main window from the supplied application, else from
                // RevitLayerGlobal.RevObj, else the dialog opens unowned.
                IWin32Window owner = null;
                if (uiControlledApplication != null) {
                    owner = baseLess.GetMainWindow(uiControlledApplication);
                }
                else if (RevitLayerGlobal.RevObj != null) {
                    owner = baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication);
                }
                if (owner != null) {
                    answer = frmMessageBox.ShowDialog(owner);
                }
                else {
                    answer = frmMessageBox.ShowDialog();
                }
            }
            // answer was captured before the form was disposed, so it is still valid here.
            if (answer == DialogResult.Yes) {
                DownloadMSI(type, manu);
            }
        }

        private static void DownloadMSI(string type, string manu = "") {
            // For ContentLAB this key becomes Config\PathsCLAB.
            string regForSourcePath = @"Config\Paths";
            if (!string.IsNullOrEmpty(manu)) {
                // manu gains a leading underscore, but type "RalneFen" replaces it with ".Client",
                // giving RalneFen.Client.msi whatever manu was.
                manu = "_" + manu;
            }
            string blobType = type;
            if (type == "RalneFen") {
                manu = ".Client";
            }
            // This match is exact and case-sensitive, unlike the StartsWith test in
            // CheckForUpdate.
            if (type.Equals("ContentLAB")) {
                blobType = "ContentLab";
                regForSourcePath += "CLAB";
            }
            StringBuilder stringBuilder = new StringBuilder();
            // Each setting is read per user, with GetLMRegValue's result as the default when the
            // user value is absent; empty settings add no property.
            string adminValue = DalrivikRegistry.GetRegValue(regForSourcePath, "Admin", DalrivikRegistry.GetLMRegValue(regForSourcePath, "Admin", ""));
            if (!string.IsNullOrEmpty(adminValue)) {
                stringBuilder.AppendFormat(" {0}={1}", "ADMIN", adminValue);
            }
            string installPath = DalrivikRegistry.GetRegValue(regForSourcePath, "InstallPath", DalrivikRegistry.GetLMRegValue(regForSourcePath, "InstallPath", ""));
            if (!string.IsNullOrEmpty(installPath)) {
                // Removes the product folder so msiexec gets its parent; the result is lowercased,
                // e.g. "C:\Programs\RalneFen" becomes "c:\programs".
                if (installPath.ToLower().Contains("\\ralnefen")) {
                    installPath = installPath.ToLower().Replace("\\ralnefen", "");
                }
                stringBuilder.AppendFormat(" {0}=\"{1}\"", "TARGETDIR", installPath);
            }
            string configPath = DalrivikRegistry.GetRegValue(regForSourcePath, "ConfigPath", DalrivikRegistry.GetLMRegValue(regForSourcePath, "ConfigPath", ""));
            if (!string.IsNullOrEmpty(configPath)) {
                if (configPath.ToLower().Contains("\\ralnefen\\config")) {
                    configPath = configPath.ToLower().Replace("\\ralnefen\\config", "");
                }
                stringBuilder.AppendFormat(" {0}=\"{1}\"", "CONFIGPATH", configPath);
            }
            string contentPath = DalrivikRegistry.GetRegValue(regForSourcePath, "ContentPath", DalrivikRegistry.GetLMRegValue(regForSourcePath, "ContentPath", ""));
            if (!string.IsNullOrEmpty(contentPath)) {
                if (contentPath.ToLower().Contains("\\ralnefen\\content")) {
                    contentPath = contentPath.ToLower().Replace("\\ralnefen\\content", "");
                }
                stringBuilder.AppendFormat(" {0}=\"{1}\"", "CONTENTPATH", contentPath);
            }
            // USERCONTENTPATH is passed only when updating the RalneFen type itself.
            if (type == "RalneFen") {
                string userContentPath = DalrivikRegistry.GetRegValue(regForSourcePath, "UserContentPath", DalrivikRegistry.GetLMRegValue(regForSourcePath, "UserContentPath", ""));
                if (!string.IsNullOrEmpty(userContentPath)) {
                    if (userContentPath.ToLower().Contains("\\ralnefen\\usercontent")) {
                        userContentPath = userContentPath.ToLower().Replace("\\ralnefen\\usercontent", "");
                    }
                    stringBuilder.AppendFormat(" {0}=\"{1}\"", "USERCONTENTPATH", userContentPath);
                }
            }
            // TEMPPATH is passed unchanged, without stripping any folder.
            string tempFolder = DalrivikRegistry.GetRegValue(regForSourcePath, "TempPath", DalrivikRegistry.GetLMRegValue(regForSourcePath, "TempPath", ""));
            if (!string.IsNullOrEmpty(tempFolder)) {
                stringBuilder.AppendFormat(" {0}=\"{1}\"", "TEMPPATH", tempFolder);
            }
            // Example: blobType "ContentLab", type "ContentLAB", manu "_M" gives SetupsUrl +
            // "ContentLab/ContentLAB_M.msi".
            string msiUrl = string.Format(@"{3}{0}/{1}{2}.msi", blobType, type, manu, SetupsUrl);
            string downloadFolder = Global.tempPath;
            if (!downloadFolder.EndsWith("\\")) {
                downloadFolder += "\\";
            }
            // Write access is checked before downloading; on failure an error is shown and nothing
            // is fetched or run.
            if (!Permission.CanWrite(new DirectoryInfo(downloadFolder))) {
                ErrorHandling.ShowDefaultError(Resources.RalneFenResourceManager.GetResourceString("TitleRalneFenUpdate"), string.Format(Resources.RalneFenResourceManager.GetResourceString("ErrorNoWriteAccessToDownloads"), downloadFolder), null);
                return;
            }
            string msiFile = string.Format("{0}{1}{2}.msi", downloadFolder, type, manu);
            WebClient webClient = new WebClient();
            // Download errors are not caught here and propagate through ShowUpdateMessage to its
            // caller.
            webClient.DownloadFile(msiUrl, msiFile);
            if (File.Exists(msiFile)) {
                // Starts msiexec /i with the collected properties and returns without waiting for
                // the installer.
                new Process
                {
                    StartInfo =
                    {
                        FileName = "msiexec.exe",
                        Arguments = string.Format("/i \"{0}\" {1}", msiFile, stringBuilder.ToString())
                    }
                }.Start();
            }
        }

        public static void ShowReleaseNotes(string type, string version, string manu = "") {
            // manu becomes a prefix before the version, e.g. "M_1.2.3.4.pdf"; an empty manu gives
            // just "1.2.3.4.pdf".
            if (!string.IsNullOrEmpty(manu)) {
                manu += "_";
            }
            if (type.Equals("ContentLAB")) {
                type = "ContentLab";
            }
            string url = string.Format(@"{3}{0}/ReleaseNotes/{1}{2}.pdf", type, manu, version, SetupsUrl);
            try {
                // Hands the PDF URL to the system's default handler; a failure to start is logged.
                Process.Start(url);
            }
            catch (Exception ex) {
                Logging.ForApp("RalneFen").LogException(ex);
                using (frmMessageBox frmMessageBox = new frmMessageBox()) {
                    frmMessageBox.SetOKMessageBox(Resources.RalneFenResourceManager.GetResourceString("MessageNoReleaseNotes", Global.Language), Resources.RalneFenResourceManager.GetResourceString("TitleNoReleaseNotes", Global.Language));
                }
            }
        }
        // </Methods>
    }
}
