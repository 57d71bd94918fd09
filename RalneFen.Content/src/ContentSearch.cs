/*
 * Configures a shared product-browser dialog, shows it, and turns what the user picks into family
 * containers for insertion. The first constructor sets the dialog's ETIM class, group and
 * preset-criteria filters from the filter product, one-shot or remembered registry values, or
 * positional parameters, depending on the brand. After a confirmed pick it resolves a single
 * product guid, a generic ETIM product, or a list of products through SearchHelper. It also stores
 * the last class and criteria per brand in the registry. The second constructor shows the same
 * dialog with a file name and type list and collects element URLs. Both reuse
 * ContentGlobal.browserContainer, which is created once, so any value not reset here carries over
 * from the previous call.
 */
using Autodesk.Revit.DB;
using Galritra.App;
using System;
using System.Collections.Generic;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.Revit20xx;
using RalneFen.RevitLayer;
using RalneFen.WinRegistry;
using System.Windows.Forms;
using System.Windows;

namespace RalneFen.Content
{
    /// <summary>
    /// Each instance does all its work in its constructor; callers read the public properties
    /// afterwards.
    /// </summary>
    class ContentSearch
    {
        /// <summary>
        /// Holds the picked ProductGuid, or the family name in local test mode; it stays null when
        /// the dialog is cancelled.
        /// </summary>
        public string Result { get; set; }
        /// <summary>
        /// Set only on the single-pick path or in test mode; null when the list path runs or
        /// resolution fails.
        /// </summary>
        public FamilyContainer FamilyContainer { get; set; }
        /// <summary>
        /// Created only when the dialog returns a product list, and null otherwise.
        /// </summary>
        public List<FamilyContainer> FamilyContainerList { get; set; }
        /// <summary>
        /// Filled only by the file-name constructor.
        /// </summary>
        public List<string> ResultUrls { get; set; }

        private string m_brand { get; set; }
        private string m_securityToken { get; set; }

        /// <summary>
        /// Only indexes 1 to 3 of parameters are read; index 0 is ignored, and a null array or one
        /// with a single element leaves the filters from the registry in place.
        /// </summary>
        public ContentSearch(Uri browserUrl, string brand, string[] parameters, string securityToken, Product filterProduct)
        {
            // Store brand
            m_brand = brand;

            // Store security token for this call to padman services
            m_securityToken = securityToken;

            // bool.Parse throws if the stored value is not "true" or "false" (case-insensitive),
            // so a malformed registry entry stops the constructor here.
            bool testLocalFc = bool.Parse(dalrivikRegistry.GetRegValue("", "TestLocalFamilyContainer", "false"));

            if (testLocalFc)
            {
                // In test mode the container comes from a local file and the constructor returns
                // before the dialog is created or shown.
                FamilyContainer = SearchHelper.getFamilyContainerFromFile();
                Result = FamilyContainer != null ? FamilyContainer.FamilyName : "";
                return;
            }

            // Create new browser container
            if (ContentGlobal.browserContainer == null)
            {
                // The dialog is created once and kept globally, so later calls reuse the same
                // window object.
                ContentGlobal.browserContainer = new BrowserContainer();
            }

            ContentGlobal.browserContainer.browserUrl = browserUrl;
            ContentGlobal.browserContainer.Brand = brand;
            ContentGlobal.browserContainer.FilterProduct = filterProduct;
            ContentGlobal.browserContainer.SearchLanguage = Global.Language;
            // The three filters are cleared on each call because the shared container still holds
            // the previous search's values.
            ContentGlobal.browserContainer.EtimClassFilter = string.Empty;
            ContentGlobal.browserContainer.EtimGroupFilter = string.Empty;
            ContentGlobal.browserContainer.PreSetSearchCriteria = string.Empty;

            bool doSearch = false;

            // A filter product takes priority over the registry and parameters and always forces a
            // search, even when it has no class id.
            if (filterProduct != null)
            {
                if (!string.IsNullOrEmpty(filterProduct.ProductClassID))
                {
                    ContentGlobal.browserContainer.EtimClassFilter = filterProduct.ProductClassID;
                }
                doSearch = true;
            }
            else
            {
                // Check for BIM-Cloud NL call
                string cbnl_etim = dalrivikRegistry.GetRegValue("ETIM", "CBNL_Etim", "");
                if (!string.IsNullOrEmpty(cbnl_etim))
                {
                    ContentGlobal.browserContainer.EtimClassFilter = cbnl_etim;
                    // The value is used once: clearing it here stops the next search from applying
                    // the same class again.
                    dalrivikRegistry.SetRegValue("ETIM", "CBNL_Etim", "");
                }
                else
                {
                    // The "f" prefix under Azure search keeps a separate last class per backend;
                    // for example brand "IDX" with Azure reads value "fLastClass" under key
                    // "Search\IDX".
                    string lastClass = dalrivikRegistry.GetRegValue("Search\\" + brand, (ContentGlobal.UseAzureSearch ? "f" : "") + "LastClass", "");

                    //for unieklocatie dont store last search
                    if (brand.StartsWith("UNI", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // UNI brands never start from a remembered class.
                        lastClass = string.Empty;
                    }

                    // IDX overrules any other product
                    if (brand.Equals("IDX", StringComparison.InvariantCultureIgnoreCase) ||
                        brand.Equals("DALRIVIK", StringComparison.InvariantCultureIgnoreCase) ||
                        brand.Equals("FLX", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // NOTE : Case insensitive because some brand group and class id can get upper/lower case when installing new revit client (WinRegistry)
                        if (!string.IsNullOrEmpty(lastClass))
                        {
                            // For these brands any remembered class is applied, with no check on
                            // its prefix.
                            ContentGlobal.browserContainer.EtimClassFilter = lastClass;
                        }

                        if (parameters != null)
                        {
                            // Overrule last values ( to support multifamilyinsert )
                            if (parameters.Length > 1)
                            {
                                // Codes carry "G:" or "C:" prefixes that Substring(2) strips, e.g.
                                // "G:EG000017" sets group "EG000017" and clears the class. A group
                                // alone does not set doSearch, unless the group lookup below finds
                                // a class.
                                if (parameters[1].StartsWith("G:", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    ContentGlobal.browserContainer.EtimGroupFilter = parameters[1].Substring(2);
                                    ContentGlobal.browserContainer.EtimClassFilter = string.Empty;
                                }
                                else if (parameters[1].StartsWith("C:", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    ContentGlobal.browserContainer.EtimGroupFilter = string.Empty;
                                    ContentGlobal.browserContainer.EtimClassFilter = parameters[1].Substring(2);
                                    doSearch = true;
                                }
                                else if (parameters[1].Contains("$"))
                                {
                                    // A "$" in the value marks it as preset search criteria rather
                                    // than a code.
                                    ContentGlobal.browserContainer.PreSetSearchCriteria = parameters[1];
                                    doSearch = true;
                                }

                                // Later parameters override earlier ones: a "C:" value sets the
                                // class, and any other value is used as criteria.
                                if (parameters.Length > 2)
                                {
                                    if (parameters[2].StartsWith("C:", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        ContentGlobal.browserContainer.EtimGroupFilter = string.Empty;
                                        ContentGlobal.browserContainer.EtimClassFilter = parameters[2].Substring(2);
                                        doSearch = true;
                                    }
                                    else
                                    {
                                        ContentGlobal.browserContainer.PreSetSearchCriteria = parameters[2];
                                        doSearch = true;
                                    }
                                }

                                if (parameters.Length > 3)
                                {
                                    // The fourth parameter is always criteria and replaces any
                                    // criteria set from the second or third.
                                    ContentGlobal.browserContainer.PreSetSearchCriteria = parameters[3];
                                    doSearch = true;
                                }

                                // When only a group is known, the class last used in that group is
                                // looked up. The default passed is the empty class filter, so a
                                // missing value leaves the class empty and no search is forced.
                                if (string.IsNullOrEmpty(ContentGlobal.browserContainer.EtimClassFilter) && !string.IsNullOrEmpty(ContentGlobal.browserContainer.EtimGroupFilter))
                                {
                                    lastClass = dalrivikRegistry.GetRegValue("Search\\" + brand + "\\Groups\\" + ContentGlobal.browserContainer.EtimGroupFilter, (ContentGlobal.UseAzureSearch ? "f" : "") + "LastClass", ContentGlobal.browserContainer.EtimClassFilter);

                                    if (!string.IsNullOrEmpty(lastClass))
                                    {
                                        doSearch = true;
                                        ContentGlobal.browserContainer.EtimClassFilter = lastClass;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Check last class only for last ETIM filter
                        if (!string.IsNullOrEmpty(lastClass) && lastClass.StartsWith("EC", StringComparison.InvariantCultureIgnoreCase))
                        {
                            ContentGlobal.browserContainer.EtimClassFilter = lastClass;
                        }

                        if (parameters != null)
                        {
                            // Overrule last values ( to support multifamilyinsert )
                            if (parameters.Length > 1)
                            {
                                // Here the codes have no prefix to strip: "EG…" sets the group and
                                // "EC…" sets the class, each kept whole. A second parameter
                                // matching neither is ignored, unlike the "$" case above.
                                if (parameters[1].StartsWith("EG", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    ContentGlobal.browserContainer.EtimGroupFilter = parameters[1];
                                    ContentGlobal.browserContainer.EtimClassFilter = string.Empty;
                                }
                                else if (parameters[1].StartsWith("EC", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    ContentGlobal.browserContainer.EtimGroupFilter = string.Empty;
                                    ContentGlobal.browserContainer.EtimClassFilter = parameters[1];
                                    doSearch = true;
                                }

                                if (parameters.Length > 2)
                                {
                                    if (parameters[2].StartsWith("EC", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        ContentGlobal.browserContainer.EtimGroupFilter = string.Empty;
                                        ContentGlobal.browserContainer.EtimClassFilter = parameters[2];
                                        doSearch = true;
                                    }
                                    else
                                    {
                                        ContentGlobal.browserContainer.PreSetSearchCriteria = parameters[2];
                                        doSearch = true;
                                    }
                                }

                                if (parameters.Length > 3)
                                {
                                    ContentGlobal.browserContainer.PreSetSearchCriteria = parameters[3];
                                    doSearch = true;
                                }
                            }
                        }
                    }
                }
            }

            // Auto search is on when a filter was set above, and otherwise follows the registry,
            // which defaults to "true". So it is off only when the registry holds "false".
            ContentGlobal.browserContainer.DoAutoSearch = doSearch || bool.Parse(dalrivikRegistry.GetRegValue("Search", "AutoSearch", "true"));

            // Blocks until the user closes the dialog; only a result equal to true is processed
            // below.
            var result = ContentGlobal.browserContainer.ShowDialog();

            // required to prevent stack overflow
            System.Windows.Forms.Application.DoEvents();

            if (result == true)
            {
                Result = ContentGlobal.browserContainer.ProductGuid;

                // A product guid leads to a single resolution, and so does a generic ETIM product
                // with no guid; otherwise the multi-product list is tried.
                if (!string.IsNullOrEmpty(Result) || ContentGlobal.browserContainer.EtimProduct != null)
                {
                    // A guid may have the form "brand|id", e.g. "FLX|12345" gives brand "FLX" and
                    // id "12345". Without a bar the whole guid is used with the caller's brand. A
                    // null guid splits to one empty element, so the id stays null.
                    string[] scanType = (ContentGlobal.browserContainer.ProductGuid ?? string.Empty).Split('|');
                    string elementGuidNumber = scanType.Length > 1 ? scanType[1] : ContentGlobal.browserContainer.ProductGuid;
                    string brnd = scanType.Length > 1 ? scanType[0] : brand;

                    // Only DALRIVIK and FLX look products up by the bare id. Every other brand
                    // gets the full ProductGuid, bar and prefix included.
                    if (!brnd.Equals("DALRIVIK", StringComparison.InvariantCultureIgnoreCase) && !brnd.Equals("FLX", StringComparison.InvariantCultureIgnoreCase))
                    {
                        elementGuidNumber = ContentGlobal.browserContainer.ProductGuid;
                    }

                    if (!string.IsNullOrEmpty(ContentGlobal.browserContainer.EtimClassFilter) && ContentGlobal.browserContainer.EtimClassFilter.StartsWith("EC"))
                    {
                        dalrivikRegistry.SetRegValue("Search\\" + brand, (ContentGlobal.UseAzureSearch ? "f" : "") + "LastClass", ContentGlobal.browserContainer.EtimClassFilter);
                    }

                    // With no guid but a generic ETIM product, the container is built from that
                    // product and the caller's brand instead of a lookup by id.
                    if (string.IsNullOrEmpty(ContentGlobal.browserContainer.ProductGuid) && ContentGlobal.browserContainer.EtimProduct != null)
                    {
                        FamilyContainer = SearchHelper.getFamilyContainerForGeneric(ContentGlobal.browserContainer.EtimProduct, brand, m_securityToken);
                    }
                    else
                    {
                        FamilyContainer = SearchHelper.getFamilyContainerForProduct(elementGuidNumber, brnd, m_securityToken, "");
                    }

                    if (FamilyContainer != null)
                    {
                        // A container without a class inherits the dialog's class filter, so the
                        // registry writes below have a class to store under.
                        if (string.IsNullOrEmpty(FamilyContainer.EtimClassId) && !string.IsNullOrEmpty(ContentGlobal.browserContainer.EtimClassFilter))
                        {
                            FamilyContainer.EtimClassId = ContentGlobal.browserContainer.EtimClassFilter;
                        }

                        if (!brand.StartsWith("UNI", StringComparison.InvariantCultureIgnoreCase))
                        {
                            dalrivikRegistry.SetRegValue("Search\\" + brand, (ContentGlobal.UseAzureSearch ? "f" : "") + "LastClass", FamilyContainer.EtimClassId);
                            // The last criteria are kept per class, under a subkey named after the
                            // class id.
                            dalrivikRegistry.SetRegValue("Search\\" + brand + "\\" + FamilyContainer.EtimClassId, (ContentGlobal.UseAzureSearch ? "f" : "") + "LastCriteria", ContentGlobal.browserContainer.LastCriteria);
                        }
                    }
                    else
                    {
                        // On failure FamilyContainer stays null and the user sees a localized
                        // error; the empty argument fills the message's placeholder.
                        ErrorHandling.ShowDefaultError(string.Format(RalneFenResourceManager.GetResourceString("UnableToTranslateProductToFamily", Global.Language), ""));
                    }
                }
                else if (ContentGlobal.browserContainer.ProductList != null && ContentGlobal.browserContainer.ProductList.Count > 0)
                {
                    // The single-container result is cleared so callers see only the list on this
                    // path.
                    FamilyContainer = null;
                    FamilyContainerList = new List<FamilyContainer>();

                    int progressCounter = 1;
                    foreach (string product in ContentGlobal.browserContainer.ProductList)
                    {
                        // The counter starts at 1, so the text reads "1 / 5" through "5 / 5" for
                        // five products.
                        NativeMethods.SetStatusBarText(string.Format("Getting familydata from cloud {0} / {1}", progressCounter, ContentGlobal.browserContainer.ProductList.Count));

                        // Each entry is split the same way as the single guid above: only DALRIVIK
                        // and FLX are looked up by the bare id after the bar.
                        string[] scanType = product.Split('|');
                        string elementGuidNumber = scanType.Length > 1 ? scanType[1] : product;
                        string brnd = scanType.Length > 1 ? scanType[0] : brand;

                        if (!brnd.Equals("DALRIVIK", StringComparison.InvariantCultureIgnoreCase) && !brnd.Equals("FLX", StringComparison.InvariantCultureIgnoreCase))
                        {
                            elementGuidNumber = product;
                        }

                        FamilyContainer container = SearchHelper.getFamilyContainerForProduct(elementGuidNumber, brnd, m_securityToken, "");

                        // Products that resolve to nothing or to a container without a family name
                        // are skipped without notice, so the list may be shorter than the
                        // selection.
                        if (container != null && !string.IsNullOrEmpty(container.FamilyName))
                        {
                            FamilyContainerList.Add(container);
                        }

                        progressCounter++;
                    }
                }
            }

            // Reached on every non-test path, including a cancelled dialog, so the shared window
            // is always closed here.
            ContentGlobal.browserContainer.Close();
        }

        /// <summary>
        /// The types list only reaches a newly created container; if one already exists from an
        /// earlier call, types is ignored.
        /// </summary>
        public ContentSearch(Uri browserUrl, string fileName, List<string> types)
        {
            if (ContentGlobal.browserContainer == null)
            {
                ContentGlobal.browserContainer = new BrowserContainer(types);
            }

            ContentGlobal.browserContainer.browserUrl = browserUrl;

            ContentGlobal.browserContainer.fileName = fileName;

            // Versions are compared as strings, which orders four-digit years like numbers, e.g.
            // "2013" is below "2014" and "2020" is not.
            if (Global.RevitVersion.CompareTo("2014") >= 0)
            {
                ContentGlobal.browserContainer.ShowDialog();
            }
            else
            {
                // ShowDialog causes a COM exception on Revit 2013, therefore Show is used for 2013
                ContentGlobal.browserContainer.Show();
            }

            // Takes whatever list the container holds once the show call returns.
            ResultUrls = ContentGlobal.browserContainer.ElementUrls;

            // On Revit versions before 2014 the window is left open after this constructor
            // returns.
            if (Global.RevitVersion.CompareTo("2014") >= 0)
            {
                // Does not work on Revit 2013
                ContentGlobal.browserContainer.Close();
            }
        }
    }
}
