/*
 * Opens the web search browser with filters prefilled from the caller's criteria, then turns the
 * user's chosen result into a downloaded family container or a Revit family. Callers set the
 * public criteria properties (type, manufacturer, dimensions, angle) before calling
 * SearchByPresetFilterCriteria, or pass codes straight to SearchRvtFamily. Both methods build a
 * preset string of FIELD$operator$value$suffix entries joined by ~, lock some filters in the
 * dialog, and parse the dialog's JSON result through HandleBrowserResult. The token given to the
 * constructor is passed on to the family download, and ShowErrors decides whether a failed lookup
 * shows an error dialog.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Obsatia.Technics.Catalog;
using RalneFen.RevitLayer;
using RalneFen.CloudServices;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.Logging;
using RalneFen.RevitLayer.Extensions;
using RalneFen.Util;
using Newtonsoft.Json;
using Autodesk.Revit.DB.Plumbing;
using RalneFen.RevitLayer.ConfigGenerator;
using RalneFen.UIRvtLayer.PlumbingSelection;
using System.Windows.Forms.VisualStyles;

namespace RalneFen.Content
{
    public class SearchContent
    {
        /// <summary>
        /// Only used when requesting the family container download.
        /// </summary>
        private string m_securityToken { get; set; }

        /// <summary>
        /// Set to true by the constructor; when false, a lookup that yields nothing just returns
        /// null with no dialog.
        /// </summary>
        public bool ShowErrors { get; set; }

        #region add

        public string TypeCode { get; set; }
        public string SubTypeCode { get; set; }
        public bool LockChangeSubType { get; set; }
        public string Manufacturer { get; set; }
        public string PipeSystemCode { get; set; }
        public string PipeDefinitionCode { get; set; }
        public ShapeDimension Dimension1 { get; set; }
        public ShapeDimension Dimension2 { get; set; }
        public double Angle { get; set; }
        public string ManufacturerCode { get; set; }
        public SearchContent(string token)
        {
            m_securityToken = token;
            ShowErrors = true;
        }

        /// <summary>
        /// Executes a search based on the preset filter criterias
        /// to complete for instance a search to the third or fouth digit
        /// </summary>
        /// <returns>A family container of null if canceled</returns>
        public FamilyContainer SearchByPresetFilterCriteria()
        {
            // Stays null when the dialog is cancelled, the basket is empty or the download finds
            // nothing.
            FamilyContainer _familyContainer = null;
            // Set search URL
            string browserUrl = Global.WebUrl + "ASearch/Index/" + "LT=0" + "|LANG=" + Global.Language;

            // Setup presetfiltercriteria based on input
            StringBuilder _presetSearchCriteria = new StringBuilder();

            if (!string.IsNullOrEmpty(PipeDefinitionCode))
            {
                if (_presetSearchCriteria.Length > 0) _presetSearchCriteria.Append("~");

            }
            // Add Manufacturer
            if (!string.IsNullOrEmpty(Manufacturer))
            {
                if (_presetSearchCriteria.Length > 0) _presetSearchCriteria.Append("~");
                // Each entry has the form FIELD$eq$value$suffix and any later entry is preceded by
                // ~; e.g. manufacturer X gives S198_FABRIKANT$eq$X$A.
                _presetSearchCriteria.AppendFormat("S198_FABRIKANT${0}${1}", "eq", Manufacturer + "$A");
            }

            // Add Dimension1 & Dimension2
            var _dimension1 = Dimension1;
            // A first dimension with a positive shape value is sent whole as AFMETING; otherwise
            // only its diameter is used, combined with the second dimension when one is set.
            if (!_dimension1.IsNull())
            {
                if (_presetSearchCriteria.Length > 0) _presetSearchCriteria.Append("~");
                if (_dimension1.ShapeValue > 0)
                {
                    _presetSearchCriteria.AppendFormat("S198_AFMETING${0}${1}", "eq", _dimension1.ToString() + "$A");
                }
                else
                {
                    var _dimension2 = Dimension2;
                    if (!_dimension2.IsNull())
                    {
                        if (_dimension2.ShapeValue > 0)
                        {
                            // The value is the first diameter, an x, then the second dimension's
                            // own text, all sent as one AFMETING criterion.
                            _presetSearchCriteria.AppendFormat("S198_AFMETING${0}${1}", "eq", _dimension1.Diameter + "x" + _dimension2.ToString() + "$A");
                        }
                        else
                        {
                            // When neither dimension has a positive shape value, both diameters go
                            // out as separate numeric criteria; e.g. 50 and 32 give
                            // S198_DIAM1$eq$50$N~S198_DIAM2$eq$32$N.
                            _presetSearchCriteria.AppendFormat("S198_DIAM1${0}${1}", "eq", _dimension1.Diameter + "$N");
                            _presetSearchCriteria.AppendFormat("~S198_DIAM2${0}${1}", "eq", _dimension2.Diameter + "$N");
                        }
                    }
                    else
                    {
                        _presetSearchCriteria.AppendFormat("S198_DIAM1${0}${1}", "eq", _dimension1.Diameter + "$N");
                    }
                }
            }
            else
            {
                var _dimension2 = Dimension2;
                if (!_dimension2.IsNull())
                {
                    if (_presetSearchCriteria.Length > 0) _presetSearchCriteria.Append("~");

                    // Without a first dimension, the second one is only sent when its shape value
                    // equals Shape.RoundValue.
                    if (_dimension2.ShapeValue == Shape.RoundValue)
                        _presetSearchCriteria.AppendFormat("S198_DIAM2${0}${1}", "eq", _dimension2.Diameter + "$N");
                }
            }

            // Add Angle
            if (Math.Abs(Angle) > 0)
            {
                if (_presetSearchCriteria.Length > 0) _presetSearchCriteria.Append("~");
                // A zero angle adds nothing. The comma is swapped for a point so that a culture
                // formatting 22,5 still sends 22.5.
                _presetSearchCriteria.AppendFormat("S198_HOEK${0}${1}", "eq", Angle.ToString().Replace(",", ".") + "$N");
            }

            // Launch search form
            var _searchCriteria = string.Empty;

            if (_presetSearchCriteria.Length > 0)
                _searchCriteria = _presetSearchCriteria.ToString();

            string catalog = "IDX";

            frmSearchBrowser frm = new frmSearchBrowser();
            frm.TypeFilter = this.TypeCode;
            frm.SubTypeFilter = this.SubTypeCode;
            frm.Brand = catalog;
            // A type code of T leaves the type filters unlocked; any other non-empty code locks
            // all three type filter names so the user cannot change the type.
            if (!string.IsNullOrEmpty(this.TypeCode) && !this.TypeCode.Equals("T"))
            {
                frm.LockedFilterNames.Add("C003_CODE");
                frm.LockedFilterNames.Add("S198_TYPE");
                frm.LockedFilterNames.Add("Type");
            }
            // Subtype filters are locked only when a subtype code is given and the caller asks for
            // it through LockChangeSubType.
            if (!string.IsNullOrEmpty(this.SubTypeCode) && LockChangeSubType)
            {
                frm.LockedFilterNames.Add("C022_CODE");
                frm.LockedFilterNames.Add("S198_SUBTYPE");
                frm.LockedFilterNames.Add("SubType");
            }
            frm.PreSetSearchCriteria = _searchCriteria;
            frm.browserUrl = new Uri(browserUrl);
            // The dialog is owned by the Revit main window; any result other than OK returns null.
            if (frm.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication)) == DialogResult.OK)
            {
                SearchBasket _searchRresult = HandleBrowserResult<SearchBasket>(frm.Result);

                // A null basket, or one whose Results is null or empty, ends the search with null.
                if ((_searchRresult == null) || (_searchRresult.Results == null) || _searchRresult.Results.Count.Equals(0))
                    return _familyContainer;

                Int32 _countData = 1;

                foreach (var sketchbasketItem in _searchRresult.Results)
                {
                    string _sArticleId = sketchbasketItem.ArticleID;
                    string _sLastVersion = sketchbasketItem.LastVersion;
                    string _sManuCode = sketchbasketItem.ManufacturerCode;
                    string _searchCatalog = sketchbasketItem.Style;

                    NativeMethods.SetStatusBarText(string.Format(@"Loading family data {0} / {1}", _countData, _searchRresult.Results.Count));

                    //Get Grabstpye correction if for example Oventrop is used AND 13526875/0
                    //the strCatalog must be the unmanipulated Grabstyle, and not the hardcoded one
                    string[] arrArticleId = _sArticleId.Split('|');
                    // An article ID of the form CATALOG|ID splits into catalog and family ID, e.g.
                    // ABC|123 gives catalog ABC and ID 123; without a | the whole value is the ID
                    // and the catalog stays IDX.
                    string _sFamilyId = arrArticleId.Length > 1 ? arrArticleId[1] : _sArticleId;
                    string _sNewSearchCatalog = arrArticleId.Length > 1 ? arrArticleId[0] : catalog;

                    // The catalog is always "IDX" here, so the else branch never runs; "DALRIVIK" maps
                    // to "IDX", other prefixes give way to the item's Style when it has one.
                    if (catalog == "IDX")
                    {
                        if (_sNewSearchCatalog == "DALRIVIK" || _sNewSearchCatalog == "IDX")
                        {
                            _sNewSearchCatalog = "IDX";
                        }
                        else if (!string.IsNullOrEmpty(_searchCatalog))
                        {
                            _sNewSearchCatalog = _searchCatalog;
                        }
                    }
                    else
                    {
                        if (!_sFamilyId.Contains("_-_"))
                        {
                            _sFamilyId = _sNewSearchCatalog + "|" + _sFamilyId;
                        }
                    }

                    //Try to download the file
                    _familyContainer = SearchHelper.getFamilyContainerForManuProduct(_sFamilyId,
                                                                        _sNewSearchCatalog, m_securityToken, _sManuCode,
                                                                        _sLastVersion,
                                                                        catalog == "IDX" && catalog != _sNewSearchCatalog);

                    // The last download argument is true only when the catalog changed from IDX to
                    // another one. A null container shows the translation error, with an empty
                    // string filling its placeholder, but only if ShowErrors is on.
                    if (_familyContainer == null && ShowErrors)
                    {
                        ErrorHandling.ShowDefaultError(string.Format(RalneFenResourceManager.GetResourceString("UnableToTranslateProductToFamily", Global.Language), ""));
                    }

                    _countData++;
                    // The loop stops after the first result, so only one family container is
                    // loaded and the status bar shows 1 of the total count.
                    break;
                }

                return _familyContainer;
            }

            return _familyContainer;
        }


        /// <summary>
        /// Searches for a Revit family by discipline, vakgebiedCode and domain codes plus the
        /// symbol flag; returns null when cancelled or when nothing matches.
        /// </summary>
        public RvtFamily SearchRvtFamily(string partTypeCode, string subTypeCode,
            string disciplineCode, string vakgebiedCode, string domainCode, bool isSymbol)
        {
            RvtFamily _rvtFamily = null;
            // Set search URL
            string browserUrl = Global.WebUrl + "ASearch/Index/" + "LANG=" + Global.Language;

            StringBuilder _presetSearchCriteria = new StringBuilder();
            // The symbol flag is always written first, so the criteria are never empty and each
            // later entry is preceded by ~; e.g. isSymbol true with discipline D gives
            // S198_ISSYMBOOL$eq$1$L~S198_DISCIPLINE$eq$D$A.
            _presetSearchCriteria.AppendFormat("S198_ISSYMBOOL${0}${1}", "eq", (isSymbol ? "1" : "0") + "$L");

            if (!string.IsNullOrEmpty(disciplineCode))
            {
                if (_presetSearchCriteria.Length > 0) _presetSearchCriteria.Append("~");
                _presetSearchCriteria.AppendFormat("S198_DISCIPLINE${0}${1}", "eq", disciplineCode + "$A");
            }

            if (!string.IsNullOrEmpty(vakgebiedCode))
            {
                if (_presetSearchCriteria.Length > 0) _presetSearchCriteria.Append("~");
                _presetSearchCriteria.AppendFormat("S198_VAKGEBIED${0}${1}", "eq", vakgebiedCode + "$A");
            }

            if (!string.IsNullOrEmpty(domainCode))
            {
                if (_presetSearchCriteria.Length > 0) _presetSearchCriteria.Append("~");
                _presetSearchCriteria.AppendFormat("C001_CODE${0}${1}", "eq", domainCode + "$A");
            }


            // Launch search form
            var _searchCriteria = string.Empty;

            if (_presetSearchCriteria.Length > 0)
                _searchCriteria = _presetSearchCriteria.ToString();

            string catalog = "IDX";

            frmSearchBrowser frm = new frmSearchBrowser();
            frm.TypeFilter = partTypeCode;
            frm.SubTypeFilter = subTypeCode;
            frm.Brand = catalog;
            // The Type filter is locked only when a part type code is given; the four preset
            // filters are always locked.
            if (!string.IsNullOrEmpty(partTypeCode))
            {
                frm.LockedFilterNames.Add("Type");
            }
            frm.LockedFilterNames.Add("S198_VAKGEBIED");
            frm.LockedFilterNames.Add("C001_CODE");
            frm.LockedFilterNames.Add("S198_ISSYMBOOL");
            frm.LockedFilterNames.Add("S198_DISCIPLINE");

            frm.PreSetSearchCriteria = _searchCriteria;
            frm.browserUrl = new Uri(browserUrl);
            if (frm.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication)) == DialogResult.OK)
            {
                SearchBasket _searchRresult = HandleBrowserResult<SearchBasket>(frm.Result);

                if ((_searchRresult == null) || (_searchRresult.Results == null) || _searchRresult.Results.Count.Equals(0))
                    return _rvtFamily;

                Int32 _countData = 1;

                foreach (var sketchbasketItem in _searchRresult.Results)
                {
                    string _sArticleId = sketchbasketItem.ArticleID;
                    string _sLastVersion = sketchbasketItem.LastVersion;
                    string _sManuCode = sketchbasketItem.ManufacturerCode;

                    NativeMethods.SetStatusBarText(string.Format(@"Loading family data {0} / {1}", _countData,
                        _searchRresult.Results.Count));

                    //Get Grabstpye correction if for example Oventrop is used AND 13526875/0
                    //the strCatalog must be the unmanipulated Grabstyle, and not the hardcoded one
                    string[] arrArticleId = _sArticleId.Split('|');
                    string _sFamilyId = arrArticleId.Length > 1 ? arrArticleId[1] : _sArticleId;
                    string _sNewSearchCatalog = arrArticleId.Length > 1 ? arrArticleId[0] : catalog;

                    if (catalog == "IDX" && _sNewSearchCatalog == "DALRIVIK")
                    {
                        _sNewSearchCatalog = "IDX";
                    }

                    //Strip to Revit Family Id
                    var _dalrivikArticleId = _sFamilyId.Split(new string[] {"_-_"}, StringSplitOptions.RemoveEmptyEntries);
                    // An ID of the form X_-_Y keeps only the part after the separator, e.g.
                    // P_-_1234 becomes 1234; with empty parts removed, _-_1234 yields one part and
                    // stays unchanged.
                    if (_dalrivikArticleId.Length > 1)
                    {
                        _sFamilyId = _dalrivikArticleId[1];
                    }

                    _rvtFamily = FamilyProvider.GetRvtFamilyById(_sFamilyId);

                    if (_rvtFamily == null && ShowErrors)
                    {
                        ErrorHandling.ShowDefaultError(string.Format(RalneFenResourceManager.GetResourceString("UnableToTranslateProductToFamily", Global.Language), ""));
                    }

                    _countData++;
                    // As in the other search, only the first selected result is resolved.
                    break;
                }

                return _rvtFamily;
            }

            return _rvtFamily;
        }
        #endregion

        /// <summary>
        /// Converts the dialog's result object to text and deserializes it as JSON into T. A null
        /// result gives default(T), and a parse error is logged and rethrown to the caller.
        /// </summary>
        internal T HandleBrowserResult<T>(object browserResult)
        {
            if (browserResult == null)
                return default(T);
            try
            {
                return JsonConvert.DeserializeObject<T>(Convert.ToString(browserResult));
            }
            catch (Exception exc)
            {
                Logging.Logging.ForApp("RalneFen").LogException(exc);
                throw exc;
            }
        }

    }
}
