/*
 * Downloads content packages and loads the Revit families in them into the active document, then
 * offers interactive placement of the loaded type. GetComponent (or the older GetComponentuc)
 * fetches a package through CloudStorageHelper and reads the .txt type catalog beside the .rfa.
 * With one type or no catalog, it loads the family at once; with several, it returns the type
 * names, and LoadFamiliesUsingTypeCatalog hands them to SearchObject2014 and LoadTypes to load
 * chosen types from the temp copy. Helpers also get FamilyContainers from the web service, JSON or
 * files, and download lookup tables into the folder named in Revit.ini. The static fileName and
 * CreatedSymbols carry state between calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO.Compression;
using System.Net;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.IO;
using System.Windows.Forms;

using RalneFen.RevitLayer;
using RalneFen.Util;

using RalneFen.UI;
using RalneFen.General;
using RalneFen.General.Resources;

using RalneFen.Definitions;
using RalneFen.CloudServices;
using RalneFen.IO;
using Autodesk.Revit.Exceptions;
using System.CodeDom.Compiler;
using Newtonsoft.Json;
using RalneFen.General.Helpers;

namespace RalneFen.Content
{
    using Logging = RalneFen.Logging.Logging;
    /// <summary>
    ///  helps to put the purchased/downloaded families into the Revit-database and place the type based or instances.
    /// </summary>
    public static class SearchHelper
    {

        /// <summary>
        /// Base address of the lookup table download; each table name from LookupTables2Download is
        /// appended to it as is, so the value read through InfoHelper must end with a separator.
        /// </summary>
        static string lookupUrl => InfoHelper.ReadLookupTablesURL(@"http://contentstore.example/lookuptables/");
        /// <summary>
        /// Holds the local path of the last package file that GetComponentuc or GetComponent
        /// downloaded; it is overwritten on each such call and never cleared.
        /// </summary>
        public static string fileName = "";

        /// <summary>
        /// Symbols loaded by the last GetComponent call: GetComponent replaces the list, while
        /// LoadTypes creates it only if it is null and then appends, so symbols from both calls of
        /// one load end up together.
        /// </summary>
        public static IList<FamilySymbol> CreatedSymbols { get; set; }
        /// <summary>
        /// Get a single Component with a given Filename/type from blob and place it into the Revit
        /// </summary>
        /// <param name="packageFile"></param>
        /// <returns>the type names of the component</returns>
        public static List<string> GetComponentuc(string packageFile)
        {

            // Type names gathered for the caller; an empty result means nothing was loaded or the
            // package was skipped.
            Collection<string> typeNames = new Collection<string>();
        
			
			// Package names with the "ETIM:" prefix are not downloaded here; the method falls
			// through and returns the empty list.
			if (!packageFile.StartsWith("ETIM:"))
			{
                string file = "";      

                // Encoded spaces are decoded before the download, so "Pump%20A.rfa" is requested
                // as "Pump A.rfa".
                packageFile = packageFile.Replace(@"%20", " ");
                file = CloudStorageHelper.GetPackageFile(packageFile);

                // If it's a family

                if (!file.EndsWith(".rfa"))
                {
                    return typeNames.ToList();
                }

                // Only a downloaded .rfa reaches this point; other files returned empty names
                // above.
                fileName = file;

                // The transaction wraps only the family load; placement runs after the commit,
                // because PromptForFamilyInstancePlacement needs no open transaction.
                using (Transaction t = new Transaction(RevitLayerGlobal.RevObj.Document, "LoadFamily"))
                {
                    try
                    {
                        t.Start();
                        FamilySymbol room = null;
                        Family family = null;

                        // Check which is the type of the txt file

                        string header = IOHelper.GetColumnsfromtxt(file.Replace(".rfa", ".txt"));

                        // Load file into Revit

                        if (header.Split(';').Count() > 0 && !string.IsNullOrEmpty(header))
                        {
                            // We have a typecatalog, get the number of types
                            typeNames = IOHelper.GetTypesfromtxt(file.Replace(".rfa", ".txt"));

                            // With several types the family is not loaded here; the names go back
                            // so the caller can choose types and load them from the kept temp
                            // file.
                            if (typeNames.Count > 1)
                            {
                                return typeNames.ToList();
                            }
                            else if (typeNames.Count == 1)
                            {
                                // The typecatalog has just one type, so we treat it as a singlepart family
                                FamilyLoader2.LoadFamily(RevitLayerGlobal.RevObj.Document, file, out family);

                                // The symbol is looked up by the file name without extension, so
                                // it is found only when a type carries the family file's name.
                                room = RevitHelper.GetFamilySymbolByName(Path.GetFileNameWithoutExtension(file));

                                if (room != null)
                                {
                                    typeNames.Add(room.Name);
                                }
                            }
                            else
                            {
                                // A catalog that has a header but yields no types gives an empty
                                // result and loads nothing.
                                return typeNames.ToList();
                            }
                        }
                        else
                        {
                            // It's a single part family
                            FamilyLoader2.LoadFamily(RevitLayerGlobal.RevObj.Document, file, out family);

                            room = RevitHelper.GetFamilySymbolByName(Path.GetFileNameWithoutExtension(file));
                            if (room != null)
                            {
                                typeNames.Add(room.Name);
                            }
                        }
                           

                        // Committed before the temp files are deleted and before placement, so the
                        // loaded family stays even if placement is cancelled.
                        t.Commit();

                        // Delete temp file from memory

                        try
                        {
                            // Removes the downloaded .rfa and its catalog; any failure here is
                            // ignored, since the family is already in the document.
                            File.Delete(file.ToString());

                            if (File.Exists(file.Replace(".rfa", ".txt")))
                            {

                                File.Delete(file.Replace(".rfa", ".txt"));
                            }
                        }
                        catch{}

                        // The version is compared as a string, which for four-digit versions
                        // matches numeric order: "2013" closes the component browser, "2014" and
                        // later leave it open.
                        if (Global.RevitVersion.CompareTo("2014") < 0)
                        {
                            ContentGlobal.componentBrowseruc.Close();
                        }

                        // prevent crash if system is in launch mode (selection wasn't triggered yet)
                        if (room != null)
                        {
                            // Cancelling placement or starting it in a state that does not allow
                            // it ends the call quietly with the type names gathered so far.
                            try
                            {
                                RevitLayerGlobal.RevObj.UIDocument.PromptForFamilyInstancePlacement(room);
                            }
                            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
                            {
                                return typeNames.ToList();
                            }catch (Autodesk.Revit.Exceptions.OperationCanceledException )
                            {
                                return typeNames.ToList();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any other failure, including one during placement after the commit,
                        // shows the localized placement error and is logged.
                        System.Windows.Forms.MessageBox.Show(RalneFenResourceManager.GetResourceString("PlacementError", Global.Language));

                        Logging.ForApp("RalneFen").LogException(ex);

                        // Rolls back only a transaction that was not committed, so a placement
                        // error after the commit keeps the loaded family.
                        if (t.GetStatus() != TransactionStatus.Committed)
                        {
                            t.RollBack();
                        }
                    }
                }
            }
            return typeNames.ToList();
        }
        /// <summary>
        /// Loads the named types of entries "file|type" inside one transaction, then offers
        /// placement of the symbol from the last load call.
        /// </summary>
        public static void LoadTypes(List<string> urls)
        {
            FamilySymbol type = null;

            using (Transaction t = new Transaction(RevitLayerGlobal.RevObj.Document, "LoadFamilyTypes"))
            {
                t.Start();

                try
                {
                    foreach (string url in urls)
                    {

                        // parts[0] is the file address and parts[1] the type name; an entry
                        // without "|" has one part and is skipped below.
                        string[] parts = url.Split('|');
                        string fileName = "";

                        // The file can have been downloaded temporarily or the file has been in the directory before

                        if (parts[0].StartsWith("https://"))
                            fileName = Global.tempPath + parts[0].Substring(parts[0].LastIndexOf("/", StringComparison.OrdinalIgnoreCase) + 1).Replace(".xml", ".rfa").Replace("%20", " ");
                        else
                            fileName = parts[0].Replace(".xml", ".rfa").Replace("%20", " ");

                        // Only entries with exactly two parts load, so "a.xml|T1|x" is skipped as
                        // well as "a.xml".
                        if (parts.Count() == 2) // Only load if it has a typename
                        {
                            RevitLayerGlobal.RevObj.Document.LoadFamilySymbol(fileName, parts[1], out type);
                        }
                    }

                    // All types load or none: an exception in any LoadFamilySymbol call reaches
                    // the catch before this commit and rolls all of them back.
                    t.Commit();

                    // type holds whatever the last LoadFamilySymbol call gave out, so only that
                    // one type is offered for placement.
                    if (type != null)
                    {
                        try
                        {
                            RevitLayerGlobal.RevObj.UIDocument.PromptForFamilyInstancePlacement(type);
                        }
                        catch (Autodesk.Revit.Exceptions.InvalidOperationException)
                        {
                            return;
                        }
                        catch (Autodesk.Revit.Exceptions.OperationCanceledException )
                        {
                            return;
                        }
                    }

                }
                catch (Exception ex)
                {
                    Logging.ForApp("RalneFen").LogException(ex);

                    if (t.GetStatus() != TransactionStatus.Committed)
                    {
                        t.RollBack();
                    }
                }
            }


            return;
        }

        /// <summary>
        /// Finds the lookup table folder for a Revit version: the first subfolder of
        /// %AppData%\Autodesk\Revit whose name ends with the version and whose Revit.ini has a
        /// non-empty LookupTableLocation= line wins.
        /// </summary>
        public static string GetLookupTableLocation(string version)
        {
            string lookupLocation = string.Empty;

            // The match is by name suffix only, so version "2014" matches a folder such as
            // "Autodesk Revit 2014"; an empty version matches every folder.
            foreach (string dir in Directory.GetDirectories(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Autodesk\Revit\").ToList())
            {
                if (dir.EndsWith(version))
                {
                    if (File.Exists(dir + @"\Revit.ini"))
                    {
                        using (TextReader tr = new StreamReader(dir + @"\Revit.ini"))
                        {
                            string line;

                            while ((line = tr.ReadLine()) != null)
                            {
                                if (line.StartsWith("LookupTableLocation="))
                                {
                                    // Everything after the key is taken as the path, e.g.
                                    // "LookupTableLocation=C:\LT" gives "C:\LT".
                                    lookupLocation = line.Replace("LookupTableLocation=", "");
                                    break;
                                }
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(lookupLocation))
                    {
                        break;
                    }
                }
            }

            // Without a setting, versions from "2015" up fall back to the ProgramData folder named
            // for RVT 2015 whatever the version; earlier versions, and an empty version string,
            // throw instead.
            if (string.IsNullOrEmpty(lookupLocation))
            {
                if (version.CompareTo("2015") >= 0)
                {
                    lookupLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"AutoDesk\RVT 2015\Lookup Tables");
                }
                else
                {
                    throw new Exception("Lookup Table Location setting not present in Revit.ini file");
                }
            }

            return lookupLocation;

        }
        /// <summary>
        /// Downloads the lookup tables a FamilyContainer asks for, as a ";"-separated list under
        /// the parameter LookupTables2Download, into the lookup folder of the running Revit
        /// version.
        /// </summary>
        public static void GetLookupTables(FamilyContainer familyContainer)
        {
            if (familyContainer == null || familyContainer.ParameterValues == null)
            {
                return;
            }

            if (familyContainer.ParameterValues.ContainsKey("LookupTables2Download"))
            {
                string lookupTables = familyContainer.ParameterValues["LookupTables2Download"];
                // The key is removed before any download, so a second call on the same container
                // downloads nothing, even if this one fails part way.
                familyContainer.ParameterValues.Remove("LookupTables2Download");

                string lookupLocation = GetLookupTableLocation(Global.RevitVersion);

                string[] lookups = lookupTables.Split(';');

                if (string.IsNullOrEmpty(lookupLocation))
                {
                    return;
                }

                // One client serves all downloads in order; a failing download throws out of the
                // loop and leaves later tables undownloaded.
                WebClient client = new WebClient();
                
                foreach (string lk in lookups)
                {
                    string target = Path.Combine(lookupLocation, lk);

                    // Names that resolve outside the lookup folder are skipped: with folder
                    // "C:\LT", the entry "..\a.csv" resolves to "C:\a.csv" and is not downloaded.
                    if (!IsInsideFolder(lookupLocation, target))
                    {
                        continue;
                    }

                    if (File.Exists(target))
                    {
                        File.Delete(target);
                    }
                    // An existing table is deleted first, so the download always replaces it with
                    // the served copy.
                    client.DownloadFile(lookupUrl + lk, target);                        
                }
            }
        }

        /// <summary>
        /// Tells whether path resolves to a location under folder, comparing full paths without
        /// regard to case.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            // The separator appended after trimming keeps a sibling from matching: "C:\LT2\a.csv"
            // does not start with "C:\LT\", while "C:\LT\a.csv" does.
            string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
		
		/// <summary>
		/// Finds the IES file folder in the same way as GetLookupTableLocation, reading
		/// IESFileLocation= from Revit.ini and falling back to the IES folder of RVT 2015 from
		/// version "2015" up.
		/// </summary>
		public static string GetIESLocation(string version)
        {
            string iesLocation = string.Empty;

            foreach (string dir in Directory.GetDirectories(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Autodesk\Revit\").ToList())
            {
                if (dir.EndsWith(version))
                {
                    if (File.Exists(dir + @"\Revit.ini"))
                    {
                        using (TextReader tr = new StreamReader(dir + @"\Revit.ini"))
                        {
                            string line;

                            while ((line = tr.ReadLine()) != null)
                            {
                                if (line.StartsWith("IESFileLocation="))
                                {
                                    iesLocation = line.Replace("IESFileLocation=", "");
                                    break;
                                }
                            }
                        }
                    }

                    // The first matching folder with a non-empty setting ends the search; a folder
                    // without one lets the scan go on to the next match.
                    if (!string.IsNullOrEmpty(iesLocation))
                    {
                        break;
                    }
                }
            }

            // An empty setting value is treated like a missing one, so the fallback or the
            // exception still applies.
            if (string.IsNullOrEmpty(iesLocation))
            {
                if (version.CompareTo("2015") >= 0)
                {
                    iesLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"AutoDesk\RVT 2015\IES");
                }
                else
                {
                    throw new Exception("IESFile Location setting not present in Revit.ini file");
                }
            }

            return iesLocation;

        }
      
        /// <summary>
        /// Method returns FamilyContainer parsed from a JSON string
        /// </summary>
        /// <param name="containerJSON">JSON with container content</param>
        /// <returns>FamilyContainer object fresh from JSON!</returns>
        public static FamilyContainer getFamilyContainerFromJSON(string containerJSON)
        {
            // Null or empty JSON gives null without deserializing.
            FamilyContainer result = null;

            if (!string.IsNullOrEmpty(containerJSON))
            {
                result = JsonConvert.DeserializeObject<FamilyContainer>(containerJSON);

                // A container that names no family but carries a ProductSource is dropped, so such
                // JSON also gives null; one with neither a name nor a source is still returned.
                if ((result != null && string.IsNullOrEmpty(result.FamilyName)) && (result.ProductSource != null))
                {
                    result = null;
                }
            }

            return result;
        }

        /// <summary>
        /// The family container for a generic ETIM product (no article of a manufacturer): built locally from
        /// the product's ETIM class and features. The brand and token are those of the search that gave it.
        /// </summary>
        public static FamilyContainer getFamilyContainerForGeneric(Product product, string brand, string securityToken)
        {
            // A null product gives null; brand and securityToken do not take part in the
            // conversion.
            if (product == null)
            {
                return null;
            }

            // The conversion works on a list, so a one-element list is passed and FirstOrDefault
            // returns its container, or null if the converter produced none.
            LocalFamilyContainerConverter converter = new LocalFamilyContainerConverter(false, Global.Language, Global.AcceptedCultureSubPaths);
            return converter.GetFamilyContainers(new List<Product> { product }).FirstOrDefault();
        }

        /// <summary>
        /// Asks the web service for the container of a product, letting the service pick the
        /// manufacturer code; any exception is shown to the user and null is returned.
        /// </summary>
        public static FamilyContainer getFamilyContainerForProduct(string productGUID, string brand, string securityToken, string productVersion = "", bool isCLABFromRalneFen = false)
        {
            FamilyContainer result = null;

            if (string.IsNullOrEmpty(productGUID))
            {
                return result;
            }

            try
            {
                bool saveProduct;
                // optional parameter to specify a package version that is specific for the wanted content.
                string manufacturerCode = ""; // call to web service will choose the current family's manufacturer code.
                // A "|" in the product id is sent as "~~", so "abc|2" goes to the service as
                // "abc~~2".
                result = FamilyProvider.GetFamilyContainerWithLookupForProduct
                (
                    productGUID: productGUID.Replace("|", @"~~"),
                    manufacturerCode: manufacturerCode,
                    revitversion: Global.RevitVersion,
                    brand: brand,
                    securityToken: securityToken,
                    language: Global.Language,
                    standardName: Global.StandardName,
                    packageVersion: productVersion,
                    isCLABFromRalneFen: isCLABFromRalneFen
                );

                saveProduct = false;

                if (result != null & saveProduct)
                {
                    SaveProductToFile(result.ProductSource);
                }
            }
            catch (Exception Wexc)
            {
                // The error is shown, not rethrown, so callers see only a null result.
                ErrorHandling.ShowDefaultError(Wexc);
            }
            
            return result;
        }

        /// <summary>
        /// Works like getFamilyContainerForProduct but passes the caller's manufacturer code to the
        /// service instead of an empty one.
        /// </summary>
        public static FamilyContainer getFamilyContainerForManuProduct(string productGUID, string brand, string securityToken, string manufacturerCode, string productVersion = "", bool isCLABFromRalneFen = false)
        {
            FamilyContainer result = null;

            if (string.IsNullOrEmpty(productGUID))
            {
                return result;
            }

            try
            {
                // optional parameter to specify a package version that is specific for the wanted content.
                result = FamilyProvider.GetFamilyContainerWithLookupForProduct
                (
                    productGUID: productGUID.Replace("|", @"~~"),
                    manufacturerCode: manufacturerCode,
                    revitversion: Global.RevitVersion,
                    brand: brand,
                    securityToken: securityToken,
                    language: Global.Language,
                    standardName: Global.StandardName,
                    packageVersion: productVersion,
                    isCLABFromRalneFen: isCLABFromRalneFen
                );

                bool Wdumb = false;
                if (result != null & Wdumb)
                {
                    SaveProductToFile(result.ProductSource);
                }
            }
            catch (Exception Wexc)
            {
                ErrorHandling.ShowDefaultError(Wexc);
            }

            return result;
        }
        /// <summary>
        /// Lets the user pick a JSON file and parses it with getFamilyContainerFromJSON; cancelling
        /// the dialog or an empty file gives null.
        /// </summary>
        public static FamilyContainer getFamilyContainerFromFile()
        {
            FamilyContainer result = null;

            OpenFileDialog ofD = new OpenFileDialog();
            ofD.AddExtension = true;
            ofD.DefaultExt = "json";
            ofD.Filter = "JSON (*.json)|*.json";
            ofD.Multiselect = false;
            ofD.Title = "Open FamilyContainer JSON";

            // The dialog is owned by Revit's main window so it stays in front of Revit.
            if (ofD.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication)) != DialogResult.OK)
            {
                return result;
            }

            StreamReader sr = new StreamReader(ofD.FileName);
            var containerJSON = sr.ReadToEnd();
            sr.Close();

            // An empty file gives null; other JSON is subject to the checks in
            // getFamilyContainerFromJSON.
            if (string.IsNullOrEmpty(containerJSON))
            {
                return result;
            }

            result = getFamilyContainerFromJSON(containerJSON);
            return result;
        }
        /// <summary>
        /// Lets the user save a product as JSON; a null product or a cancelled dialog writes
        /// nothing.
        /// </summary>
        public static void SaveProductToFile(Product product)
        {
            if (product == null)
            {
                return;
            }

            System.Windows.Forms.SaveFileDialog sfD = new SaveFileDialog();
            sfD.AddExtension = true;
            // The product description becomes the proposed file name after illegal characters are
            // replaced.
            sfD.FileName = product.Description.ReplaceIllegalChars();// to avoid "filename cannot contain any of the following characters: \ / : * ? " < > |"
            sfD.DefaultExt = "json";
            sfD.Filter = "JSON (*.json)|*.json";
            sfD.Title = "Save Product JSON";
            sfD.OverwritePrompt = true;
      
            if (sfD.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication)) != DialogResult.OK) return;
            
            StreamWriter sw = new StreamWriter(sfD.FileName);

            // The whole product is written with Newtonsoft's default settings, the same library
            // getFamilyContainerFromJSON reads with.
            var productJSON = JsonConvert.SerializeObject(product);
            sw.Write(productJSON);
            sw.Close();
        }
        /// <summary>
        /// Get a single Component with a given Filename/type from blob and place it into the Revit
        /// </summary>
        /// <param name="packageFile">package to download</param>
        /// <param name="doPlaceFamily">if TRUE place family in Revit after load</param>
        /// <returns>the type names of the component</returns>
        public static List<string> GetComponent(string packageFile, bool doPlaceFamily = true)
        {

            // Names returned: none when nothing loaded, several when the catalog lists several
            // types (nothing loaded yet), otherwise the one loaded symbol's name.
            Collection<string> typeNames = new Collection<string>();

            // A null or empty package returns before CreatedSymbols is reset, so the symbols of
            // the previous load stay.
            if (string.IsNullOrEmpty(packageFile))
            {
                return typeNames.ToList();
            }

            if (!packageFile.StartsWith("ETIM:"))
            {
                // Each real load starts a fresh symbol list; LoadTypes later appends to this one.
                CreatedSymbols = new List<FamilySymbol>();
                
                string file = "";

                packageFile = packageFile.Replace(@"%20", " ");
                file = CloudStorageHelper.GetPackageFile(packageFile);

                // If it's a family

                if (!file.EndsWith(".rfa"))
                {
                    return typeNames.ToList();
                }

                // Remembers the downloaded file in the static field for later callers.
                fileName = file;

                using (Transaction t = new Transaction(RevitLayerGlobal.RevObj.Document, "LoadFamily"))
                {
                    try
                    {
                        t.Start();
                        FamilySymbol symbol = null;
                        Family family = null;

                        // Check which is the type of the txt file

                        string header = IOHelper.GetColumnsfromtxt(file.Replace(".rfa", ".txt"));

                        // Load file into Revit

                        if (header.Split(';').Count() > 0 && !string.IsNullOrEmpty(header))
                        {
                            // We have a typecatalog, get the number of types
                            typeNames = IOHelper.GetTypesfromtxt(file.Replace(".rfa", ".txt"));

                            // Zero or several types return here without loading, and the early
                            // return also leaves the temp .rfa and .txt in place for LoadTypes to
                            // read.
                            if (!typeNames.Count.Equals(1))
                            {
                                return typeNames.ToList();
                            }
                        }

                            // It's a single part family
                            FamilyLoader2.LoadFamily(RevitLayerGlobal.RevObj.Document, file, out family);

                        // A null family from the loader is taken as the family already being in
                        // the document; it is then looked up by name, and a miss ends the call
                        // with an error.
                        if (family == null)
                        {
                            FamilyController fc = new FamilyController(RevitLayerGlobal.RevObj.UIDocument);

                            FileInfo file2 = new FileInfo(file);

                            // The file name minus four characters drops ".rfa", so "Pump A.rfa" is
                            // looked up as "Pump A".
                            if (!fc.FamilyExists(file2.Name.Substring(0, file2.Name.Length - 4)))
                            {
                                ErrorHandling.ShowDefaultError(string.Format(RalneFenResourceManager.GetResourceString("ErrorLoadingFamily"), file2.Name));
                                return typeNames.ToList();
                            }

                            family = fc.SelectedFamily; 
                        }

                        // The symbol is found by the file name; if no type carries it, nothing is
                        // added to CreatedSymbols or the names and no placement is offered.
                        symbol = RevitHelper.GetFamilySymbolByName(Path.GetFileNameWithoutExtension(file));
                        if (symbol != null) CreatedSymbols.Add(symbol);

                        Category rvtCategory = family.GetFamilyCategory();
                        // The category id is cast to BuiltInCategory so its enum name can be
                        // tested for the text checks below.
                        BuiltInCategory rvtBuiltInCategory = (BuiltInCategory)rvtCategory.Id.IntegerValue;

                        // For annotation and detail families this flag is passed twice into the
                        // view check; it is true when the family's placement type is ViewBased.
                        bool isOnCurveBased = family.FamilyPlacementType == FamilyPlacementType.ViewBased;
                        bool isLoadedOnly = false;

                        if (
                            rvtBuiltInCategory.ToString().Contains("Annotation") ||
                            rvtBuiltInCategory.ToString().Contains("Detail"))
                        {
                            // Annotation or detail families that the active view cannot host are
                            // loaded only: placement is switched off, the user is told, and the
                            // symbol's name is still returned.
                            if (
                                RvtInterface
                                .isViewValidForFamilyPlacement(
                                    RevitLayerGlobal.RevObj.UIDocument.ActiveView, isOnCurveBased, isOnCurveBased, false) == false)
                            {
                                doPlaceFamily = false;
                                isLoadedOnly = true;

                                ErrorHandling.ShowDefaultError(
                                    string.Format(RalneFenResourceManager.GetResourceString("err_CantPlaceFamilyInView"), family.Name) +
                                    "\n" +
                                    string.Format(RalneFenResourceManager.GetResourceString("ItemIsLoadedOnly"), rvtCategory.Name)
                                    );

                                // The Contains checks keep a name from being added twice, as a
                                // catalog-read name may already be present.
                                if (symbol != null && !typeNames.Contains(symbol.Name))
                                {
                                    typeNames.Add(symbol.Name);
                                }
                            }

                        }
                        // Balusters and profile families are loaded but never placed; the user
                        // gets a message naming the category.
                        if (!isLoadedOnly && (rvtBuiltInCategory.ToString().Contains("Baluster") || rvtCategory.Name.Contains("Profiles")))
                        {
                            doPlaceFamily = false;
                            MessageBox.Show(string.Format(RalneFenResourceManager.GetResourceString("ItemIsLoadedOnly"), rvtCategory.Name), "RalneFen");
                            if (symbol != null && !typeNames.Contains(symbol.Name))
                            {
                                typeNames.Add(symbol.Name);
                            }
                        }
                        else if (!isLoadedOnly && symbol!= null && !typeNames.Contains(symbol.Name))
                        {
                            typeNames.Add(symbol.Name);
                        }
                        // Commits the load whether or not placement follows, so a load-only family
                        // stays in the document.
                        t.Commit();

                        // Delete temp file from memory

                        try
                        {
                            // Deletes the temp .rfa and catalog only on this path; failures are
                            // ignored because the family is already loaded.
                            File.Delete(file.ToString());

                            if (File.Exists(file.Replace(".rfa", ".txt")))
                            {

                                File.Delete(file.Replace(".rfa", ".txt"));
                            }
                        }
                        catch { }

                        // prevent crash if system is in launch mode (selection wasn't triggered yet)
                        if (doPlaceFamily && symbol != null && typeNames.Count > 0)
                        {
                            try
                            {
                                // Placement runs only when it was asked for and not switched off
                                // above, a symbol was found, and at least one name was recorded.
                                RevitLayerGlobal.RevObj.UIDocument.PromptForFamilyInstancePlacement(symbol);
                            }
                            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
                            {
                                return typeNames.ToList();
                            }
                            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                            {
                                return typeNames.ToList();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any other error shows the loading error with the placement message and
                        // the exception, then rolls back a transaction that was started.
                        ErrorHandling.ShowDefaultError( string.Format(RalneFenResourceManager.GetResourceString("ErrorLoadingFamily"), ""), RalneFenResourceManager.GetResourceString("PlacementError", Global.Language), ex);

                        if (t.HasStarted())
                        {
                            t.RollBack();
                        }
                    }
                }
            }

            return typeNames.ToList();
        }
        public static List<string> ReadTypesForRFA(string packageFile)
        {

            // Reads the type names of a family's catalog without loading anything; an empty result
            // means no catalog or no types.
            List<string> typeNames = new List<string>();

            if (string.IsNullOrEmpty(packageFile))
            {
                return typeNames;
            }

            // Fills the placeholders: "%culture%" becomes Global.Language and "%standard%" becomes
            // the standard name plus "/", or nothing, so "x/%standard%Pump.rfa" with standard
            // "DIN" becomes "x/DIN/Pump.rfa".
            packageFile = packageFile
                            .Replace(@"%20", " ")
                            .Replace("%culture%", Global.Language)
                            .Replace("%standard%", string.IsNullOrEmpty(Global.StandardName) ? "" : Global.StandardName + "/");
            // The catalog is fetched on its own through GetTypeCatalog, without the family file.
            string file = CloudStorageHelper.GetTypeCatalog(packageFile);

            // A result that is not a .txt path means no catalog was found, so no names are
            // returned.
            if (!file.EndsWith(".txt"))
            {
                return typeNames;
            }

                    // Check which is the type of the txt file
                    string header = IOHelper.GetColumnsfromtxt(file);

                    // Load file into Revit
                    if (header.Split(';').Count() > 0 && !string.IsNullOrEmpty(header))
                    {
                        // We have a typecatalog, get the number of types
                        Collection<string> collNames = IOHelper.GetTypesfromtxt(file);

                        // A null collection from the reader leaves the list empty.
                        if (collNames != null)
                        {
                            typeNames = collNames.ToList();
                        }
                    }

            return typeNames;
        }
        /// <summary>
        /// Get a Component with a given type from blob and place it into the Revit
        /// </summary>
        /// <param name="familyName">Name of the family that will be loaded</param>
        /// <param name="urls">typenames that should be loaded from RFA</param>
        /// <returns>list of messages from loadingFamilies for debug purposes</returns>
        public static IList<string> LoadTypes(string familyName, List<string> urls, bool doPlaceFamily = true)
        {

            // Messages "family X, type Y" for each type that loaded, used for debugging; types
            // that failed to load add no message.
            IList<string> result = new List<string>();
            FamilySymbol type = null;

            // CreatedSymbols is only created here when missing, never reset, so types add to the
            // symbols of the preceding GetComponent.
            if (CreatedSymbols == null)
            {
                CreatedSymbols = new List<FamilySymbol>();
            }

            using (Transaction t = new Transaction(RevitLayerGlobal.RevObj.Document, "LoadFamilyTypes"))
            {
                t.Start();

                try
                {
                    FamilyLoader fl = new FamilyLoader(RevitLayerGlobal.RevObj.UIApplication);
                    foreach (string url in urls)
                    {
                        // Each entry is "address|type"; only the part after the last "/" is used,
                        // turned into a temp-folder .rfa path with ".xml" replaced and "%20"
                        // decoded.
                        string[] parts = url.Split('|');
                        // The file GetComponent downloaded into the temp folder
                        string fileName = Global.tempPath + parts[0].Substring(parts[0].LastIndexOf(@"/", StringComparison.OrdinalIgnoreCase) + 1).Replace(".xml", ".rfa").Replace("%20", " ");

                        // Unlike the other overload, any entry with more than one part loads,
                        // using parts[1] as the type name.
                        if (parts.Count() > 1) // Only load if it has a typename
                        {
                            type = fl.LoadFamilyTypeFromDisk(fileName, parts[1]);
                            if (type != null)
                            {
                                CreatedSymbols.Add(type);
                                result.Add(string.Format("family {0}, type {1}", type.Family.Name, type.Name));
                            }
                        }
                    }

                    t.Commit();
                    // Only the type from the last entry is offered for placement, and only when
                    // doPlaceFamily is true.
                    if (doPlaceFamily && type != null)
                    {
                        try
                        {
                            RevitLayerGlobal.RevObj.UIDocument.PromptForFamilyInstancePlacement(type);
                        }
                        catch (Autodesk.Revit.Exceptions.InvalidOperationException)
                        {
                            return result;
                        }
                        catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                        {
                            return result;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.ForApp("RalneFen").LogException(ex);
                    t.RollBack(); // this can only happen if transaction is started, if not this will throw an exception, no need for the status validation
                }
            }


            return result;
        }

        /// <summary>
        /// Loads families using file included in the FamilyContainer
        /// </summary>
        /// <param name="familyContainer">FamilyContainer, typically returned as result from the search</param>
        /// <param name="doPlaceFamily">if TRUE place family in Revit after load</param>
        /// <returns>list of typenames from RFA</returns>
        public static IList<string> LoadFamiliesUsingTypeCatalog(FamilyContainer familyContainer, bool doPlaceFamily = true)
        {
            // Loads the family of a search result: one type or none loads directly, several go
            // through type selection.
            IList<string> result = new List<string>();

            // GetComponent loads a single-type family at once and may already offer placement; for
            // several types it only returns their names.
            List<string> typeNames = GetComponent(familyContainer.Path, doPlaceFamily);
            

            // Several names mean nothing is loaded yet; SearchObject2014 is built from the family
            // name and package path and its ResultUrls feed LoadTypes.
            if (typeNames.Count > 1)
            {
                SearchObject2014 so = new SearchObject2014(familyContainer.FamilyName, familyContainer.Path);
                List<string> urls = so.ResultUrls;

                result = LoadTypes(familyContainer.FamilyName, urls, doPlaceFamily);
            }
            else
            {
                // With zero or one name, GetComponent's result is final.
                result = typeNames;
            }

            return result;
        }
		
        /// <summary>
        /// Selects a single file and place the given type into Revit.
        /// </summary>
        /// <param name="familyName"></param>
        /// <param name="fullPathName"></param>
        /// <param name="allowMultiSelect"></param>
        /// <returns></returns>
        public static IList<string> SelectFamiliesUsingTypeCatalog(string familyName, string fullPathName, bool allowMultiSelect)
        {
            // Reads the types of a family in the content store without loading it and, when there
            // are several, returns the selection from SearchObject2014.
            IList<string> result = new List<string>();
            // The format puts the culture part before the family path: with path "Pumps/Pump" it
            // gives "%rvtversion%/" + culture part + "%standard%Pumps/Pump" under ContentBlob;
            // ReadTypesForRFA fills %standard% and %culture%.
            string file = Path.Combine(Global.BlobSettings.ContentBlob, string.Format(@"%rvtversion%/{1}%standard%{0}", fullPathName, Global.GetCultureSubPath()));

            if (!file.EndsWith(".rfa"))
            {
                file += ".rfa";
            }

            // ".rfa" was appended above when missing, so "Pumps/Pump" and "Pumps/Pump.rfa" name
            // the same family.
            List<string> typeNames = ReadTypesForRFA(file);

            // Load file into Revit
            if (typeNames.Count > 1)
            {
                // The read type names and allowMultiSelect go to SearchObject2014, and its
                // ResultUrls become the result.
                SearchObject2014 so = new SearchObject2014(familyName, fullPathName, typeNames, allowMultiSelect);
                result = so.ResultUrls;
            }
            else
            {
                result = typeNames;
            }

            return result;
        }
    }
}
