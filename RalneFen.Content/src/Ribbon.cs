using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Windows;
using RalneFen.RevitLayer;
using RalneFen.CloudServices;
using RalneFen.Content.Properties;
using RalneFen.General;
using RalneFen.General.ContentCenter;
using RalneFen.General.Resources;
using RalneFen.Logging;
using RalneFen.RevitLayer.Extensions;
using RalneFen.UI;
using RalneFen.Util;
using RalneFen.WinRegistry;
using RalneFen.UIRvtLayer.PlumbingSelection;
using Autodesk.Revit.DB;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using RalneFen.General.MouseHook;

namespace RalneFen.Content
{
    /// <summary>
    /// Revit reads these attributes; the application class carries them here alongside the
    /// IExternalApplication contract.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UsingCommandData)]
    public class Ribbon : IExternalApplication
    {
        #region Implementation of IExternalApplication

        public Result OnStartup(UIControlledApplication application)
        {
            // Startup reports Failed unless every settings step completes; a null application or a
            // false from DoSettings leaves this value.
            Result _returnResult = Result.Failed;

            if (application == null)
            {
                return _returnResult;
            }

            // DoSettings either returns true or rethrows, so an exception here propagates out of
            // OnStartup rather than returning Failed.
            if (!DoSettings(application))
            {
                return _returnResult;
            }

            // Register software updater function to the needed events (postCommand & dockableFrameVisibilityChanged)
            if (Global.ClassExists("RalneFen.Content.UpdaterHelper") && !ContentGlobal.isRalneFenMEP)
            {
                UpdaterHelper.RegisterUpdaters(application);
            }

            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            // Shutdown always reports Succeeded; any failure while unregistering or emptying the
            // temp folder is only logged.
            try
            {
                // Unregister software updater function from the needed events (postCommand & dockableFrameVisibilityChanged)
                if (Global.ClassExists("RalneFen.Content.UpdaterHelper") && !ContentGlobal.isRalneFenMEP)
                {
                    UpdaterHelper.UnregisterUpdaters(application);
                }

                // The temp folder is emptied only in the standalone content build, matching the
                // updater and folder settings that build alone sets up.
                if (!ContentGlobal.isRalneFenMEP)
                {
                    // clean all data from the temp directory
                    DirectoryInfo tmp = new DirectoryInfo(Global.tempPath);
                    // Files go first, then subfolders recursively; a locked file throws and stops
                    // the remaining cleanup, which the catch below only logs.
                    foreach (FileInfo fileInTemp in tmp.GetFiles())
                        fileInTemp.Delete();

                    // clean all folders from the temp directory
                    foreach (DirectoryInfo dirInTemp in tmp.GetDirectories())
                        dirInTemp.Delete(true);
                }
            }
            catch (Exception exc)
            {
                Logging.Logging.ForApp("RalneFen").LogException(exc);
            }

            return Result.Succeeded;

        }

        private bool DoSettings(UIControlledApplication application)
        {
            bool _handleState = false;

            try
            {
                // The OR keeps whatever protocols are already enabled and adds TLS 1.2 for the web
                // catalog and cloud calls made later in startup.
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

                //Set the BlobMIDENOFolder setting.
                //If RALNEFEN MEP, then you don't have to set this, because only RALNEFEN will use the settings.json file that contains everything
                //If MEP, then specify THE uobcdc folder, that will be used for getting the CLAB settings.json file
                if (!ContentGlobal.isRalneFenMEP)
                {
                    // Only the standalone content build points at this blob folder; the MEP build
                    // keeps whatever folder its own settings supply.
                    Global.BlobMIDENOFolder = "uobcdc";
                }

                //Set Add-in path
                Global.AddinFolder = ContentGlobal.GetAppFolder();

                //Set the ContentPath
                Global.ContentPath = InfoHelper.ReadContentPath();

                //Set the ConfigPath
                Global.ConfigPath = InfoHelper.ReadConfigPath();

                //Set user content path
                Global.UserContentPath = Global.GetUserContentFolder(false);

                //Set the WebUrl
                Global.WebUrl = InfoHelper.ReadWebURL();

                //Set the AppUrl
                Global.AppUrl = InfoHelper.ReadAppURL();

                // check for old config system
                RalneFen.General.IOHelper.CheckConfigPath();

                //Load the search favourites saved in an earlier session
                ContentGlobal.SearchFavorites = FavoritesHelper.LoadFavorites();

                //Set the WebUrl with Licensing info for Licensing Settings improvement.
                //ComponentBrowser will use this to go directly to the web url provided, instead of defaulting to INDEX
                ContentGlobal.CLABWebURL = Global.WebUrl;

                //Set the Language
                Global.Language = InfoHelper.ReadLanguage();

                // Register running revit version.
                Global.RevitVersion = application.ControlledApplication.VersionNumber;
                // RevitVersion and the application handle are set before the assembly resolver,
                // lookup table and IES paths, which all depend on the version.
                Global.uiControlledApplication = application;

                //Update revit version number for assembly resolving
                Revit20xx.RvtVersion.SetRevitVersion(Global.RevitVersion);

                //Register the metadata used in the info window. This is also used in calling revit updates and retrieving logfiles
                ContentGlobal.uiControlledApplication = application;

                //Set revit version
                CloudStore.RevitVersion = application.ControlledApplication.VersionNumber;

                //Set the LookUpTableLocation
                Global.LookUpTableLocation = SearchHelper.GetLookupTableLocation(Global.RevitVersion);

                //Set the IESLocation
                Global.IESLocation = SearchHelper.GetIESLocation(Global.RevitVersion);

                //Setup the folders for temp files and the log file if it doesnt exist
                IOHelper.ReadTempPath();

                //Setup the Logging object
                Logging.Logging.Initialize("RalneFen", InfoHelper.ReadLoggerSettings());

                //write the startup info to the log file
                Logging.Logging.ForApp("RalneFen").
                    LogText(LogEntryType.Info, "CLAB started!",
                    $"\r\nGlobal RevitVersion:     {Global.RevitVersion}" +
                    $"\r\nRalneFen.VersionNumber:  {InfoHelper.GetAssemblyVersion()}" +
                    $"\r\nEnvironment.Version:     {Environment.Version}" +
                    $"\r\nGlobal Language:         {Global.Language}" +
                    $"\r\nCurrent Directory:       {Environment.CurrentDirectory}" +
                    $"\r\n64 bit OS:               {Environment.Is64BitOperatingSystem}" +
                    $"\r\n64 bit Process:          {Environment.Is64BitProcess}" +
                    $"\r\nOS Version:              {Environment.OSVersion}" +
                    $"\r\nMachine Name:            {Environment.MachineName}" +
                    $"\r\nUser:                    {Environment.UserDomainName} / {Environment.UserName}\r\n");

                //Retrieve the hardcoded Brand in the cfg file
                string _sBrand = IOHelper.GetBrandString();
                // The brand string is expected to contain a ';'; without one IndexOf returns -1
                // and Substring throws, which the catch below rethrows and stops startup.
                if (!string.IsNullOrEmpty(_sBrand))
                {
                    //Setup the rest of the updater. It must be called here, because the BrandFOlder must be retrieved from the cfg file
                    Updater.CheckForUpdate(application, "ContentLAB", _sBrand.Substring(0, _sBrand.IndexOf(";")), true);
                }

                //Check Revit failure registration
                if (FailureHelper.NoDefinitionFoundForSizeWarning == null)
                {
                    // A missing failure definition is logged but does not stop startup.
                    Logging.Logging.ForApp("RalneFen").LogText("Revit Failure Registration", "Registration of NoDefinitionFoundForSizeWarning failed");
                }

                //Create the Revit ribbon
                RibbonCreator cRibbonCreator = new RibbonCreator(application, Assembly.GetExecutingAssembly().ManifestModule.Name);

                // Text box handlers must be assigned before the ribbons are created so the
                // free-search box gets its Enter handler.
                cRibbonCreator.TextBoxEvents = RibbonHandlers.GetTextboxEventDict();

                // Passed as "CLAB;" followed by the full brand string, so an empty brand still
                // yields a leading "CLAB;".
                cRibbonCreator.CreateRalneFenRibbons("CLAB;" + _sBrand, ContentGlobal.isRalneFenMEP);

                //Fill the settings object
                LicensingProvider.FillBlobSettings();

                //Update the Global.AcceptedCultureSubPaths (instead of using the hardcodes 'en' / 'nl')
                Global.AcceptedCultureSubPaths = FamilyProvider.GetAcceptedCultureSubPaths();

                //Retrieve the web standard/unit from the cfg file
                Global.StandardName = InfoHelper.ReadActiveStandard();

                //Get CLAB search types
                ContentGlobal.CLABSearchTypeDict = LicensingProvider.GetClabSearchTypes();

                //Load container checker settings from the registry
                FamilyContainerChecker.AllwaysSaveToDisk = Convert.ToBoolean(DalrivikRegistry.GetRegValue("Settings", "AllwaysSaveFC", "false"));

                //For information: This is used in for ex. MODUS HELPER and other plugins that uses a forms.windows or other
                //form that is created by pInvoke. This is important cause we want those modeless forms to be childs of revit for
                //events and others.
                Global.RevitMainWindowHandle = baseLess.GetMainWindow(application);

                // Runs last, after the main window handle is known.
                Global.SetGalritraClientFrameWork();

                // Reached only when every step above ran without throwing, so DoSettings never
                // returns false.
                _handleState = true;
            }
            catch (Exception exc)
            {
                Logging.Logging.ForApp("RalneFen").LogException(exc);
                // Rethrown with the original message and inner exception, not the caught exception
                // itself, so the original stack trace is not carried over.
                throw new Exception(exc.Message, exc.InnerException);
            }

            return _handleState;
        }

    }
    #endregion Implementation of IExternalApplication
}
