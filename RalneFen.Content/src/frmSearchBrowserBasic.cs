/*
 * Shows a product search page in an embedded web browser and builds the page address and a
 * matching search filter from the caller's settings. On load it restores the dialog position and
 * calls BuildURL. BuildURL appends type, subtype, criteria and BIM status segments, each starting
 * with "|", to browserUrl. While doing so it fills _azureSearchFilter, which is either the
 * caller's filter or a new one. It then navigates with token headers, and _webFunctions is exposed
 * to the page script. browserUrl, LockedFilterNames and the filter settings must be assigned
 * before the form loads, because only Load reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using mshtml;
using Newtonsoft.Json;
using System.Web;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using Galritra.Client.Framework;
using Obsatia.Technics.Catalog;

using Autodesk.Revit.DB;


using RalneFen.General;
using RalneFen.WinRegistry;
using RalneFen.General.Resources;
using RalneFen.General.Security;
using RalneFen.Drawing;
using RalneFen.CloudServices;

using Category = Autodesk.Revit.DB.Category;
using Document = Autodesk.Revit.DB.Document;
using Form = System.Windows.Forms.Form;
using Global = RalneFen.General.Global;
using Application = System.Windows.Forms.Application;
using RalneFen.Definitions;
using RalneFen.Logging;

namespace RalneFen.Content
{
	[ComVisible(true)]
	[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
	public partial class frmSearchBrowser : Form
	{
		#region private member variables

		/// <summary>
		/// Created in the constructor with this form and given to the page as ObjectForScripting in
		/// Load, so page script calls its members.
		/// </summary>
		WebFunctions _webFunctions;
		AzureSearchFilter _azureSearchFilter = null;
		/// <summary>
		/// Tells BuildURL to keep the caller's filter and add to it, instead of creating a new one.
		/// </summary>
		bool _filterSetExternal = false;
		string m_brand = "";
		string _searchCriteria = string.Empty;
		DrawingObject _filterObject;
		string _subTypeFilter = string.Empty;
		string _typeFilter = string.Empty;
		/// <summary>
		/// Loaded on first use in AddFeatureFilters and then reused; it maps discipline codes to
		/// filter codes.
		/// </summary>
		Dictionary<string, string> _disciplineDictionary;


		#endregion

		#region Public properties

		/// <summary>
		/// Result of the dialog
		/// </summary>
		public object Result
		{
			get;
			set;
		}

		/// <summary>
		/// Filter that is send to the searchengine for selecting the right content
		/// </summary>
		public AzureSearchFilter AzureSearchFilter
		{
			get
			{
				return _azureSearchFilter;
			}
			set
			{
				this._azureSearchFilter = value;
				// Assigning null clears the flag, so the next BuildURL starts from a fresh filter.
				_filterSetExternal = _azureSearchFilter != null;

			}
		}

		/// <summary>
		/// The current browserurl of this browser
		/// </summary>
		public Uri browserUrl
		{
			// Base address for BuildURL, which throws if it is still null at load. After each
			// completed document it holds the decoded address of the loaded page.
			get;
			set;
		}

		/// <summary>
		/// True if this is as CLAB search, false if it is a DALRIVIK search
		/// </summary>
		bool m_isClab { get; set; }

		/// <summary>
		/// Indicates if this is a CLAB search or a DALRIVIK search
		/// </summary>
		public bool IsClab
		{
			get
			{
				return m_isClab;
			}
			set
			{
				m_isClab = value;
			}
		}

		/// <summary>
		/// The brand which is send to the frmSearchBrowser
		/// eg. DALRIVIK - NFS - IDX - CLAB
		/// </summary>
		public string Brand
		{
			// Chooses whether GetCriteria and AddFeatureFilters build element and content filters
			// (DALRIVIK or IDX only). It also forms the registry key for the BIM status.
			get
			{
				return m_brand;
			}
			set
			{
				m_brand = value;
			}
		}

		public string SubTypeFilter
		{
			get
			{
				return _subTypeFilter;
			}
			set
			{
				_subTypeFilter = value;
			}
		}

		public string TypeFilter
		{
			get
			{
				return _typeFilter;
			}
			set
			{
				_typeFilter = value;
			}
		}

		/// <summary>
		/// Only used when FilterObject is null; otherwise criteria come from the element.
		/// </summary>
		public string PreSetSearchCriteria
		{
			get
			{
				return _searchCriteria;
			}
			set
			{
				_searchCriteria = value;
			}
		}

		public DrawingObject FilterObject
		{
			get
			{
				return _filterObject;
			}
			set
			{
				_filterObject = value;
			}
		}



		#endregion
		#region contructors
		public frmSearchBrowser()
		{
			InitializeComponent();
			_webFunctions = new WebFunctions(this);
			// Starts empty so the lock checks during URL building work even when the caller
			// assigns no list.
			LockedFilterNames = new List<string>();
		}
		#endregion

		private void frmSearchBrowser_Load(object sender, EventArgs e)
		{
			// Paired with saveDialogPosition in FormClosing, so the dialog reopens where it was
			// closed.
			ControlHandlers.getDialogPosition(this);

			// Besides returning the address, this fills _azureSearchFilter as a side effect.
			Uri url = BuildURL();

			if (url.ToString().Contains("MCRIT"))
			{
				this.TopMost = true;
			}

			webBrowser1.ScriptErrorsSuppressed = true;
			// Overrides the designer value of false, so the page's context menu is available at
			// run time.
			webBrowser1.IsWebBrowserContextMenuEnabled = true;


			string headers = string.Empty;
			UserRole role = Authentication.GetActiveRole();
			// Encrypts a string of the form "User:{email}|Role:{role number}", used when no Revit
			// access token exists or when a CLAB token is sent.
			string token = EncryptionUtils.EncryptData(string.Format("User:{0}|Role:{1}", Global.GetUserEmail(), (int)role));

			webBrowser1.Visible = true;
			webBrowser1.ObjectForScripting = _webFunctions;
			// Skips navigation when the browser already shows exactly this address, so the page is
			// not reloaded.
			if ((webBrowser1.Url == null) || !webBrowser1.Url.ToString().Equals(url.ToString()))
			{
				// A Revit access token is sent as a "Bearer:" header; otherwise the encrypted user
				// token is sent. Each header is prefixed with "\r\n".
				if ((Galritra.Client.Framework.Globals.GetUserInfo(ClientApplication.Revit) != null)
					&& !String.IsNullOrEmpty(Galritra.Client.Framework.Globals.GetUserInfo(ClientApplication.Revit).AccessToken))
				{
					headers += "\r\nBearer:" + Galritra.Client.Framework.Globals.GetUserInfo(ClientApplication.Revit).AccessToken;
				}
				else
				{
					headers += "\r\nUSER_TOKEN:" + token;
				}

				// With a security token, a USER_TOKEN is always present as well. For example, with
				// an access token the headers become Bearer, then USER_TOKEN, then CLAB_TOKEN.
				if (!string.IsNullOrEmpty(SecurityToken))
				{
					if (!headers.Contains("USER_TOKEN:"))
					{
						headers += "\r\nUSER_TOKEN:" + token;
					}
					headers += "\r\nCLAB_TOKEN:" + SecurityToken;
				}

				webBrowser1.Navigate(url,string.Empty,null, headers);
			}

			// Replaces the designer title with the localized one in the current language.
			this.Text = RalneFenResourceManager.GetResourceString("TitleSearchRFA", Global.Language);
		}


		private void frmSearchBrowser_FormClosing(object sender, FormClosingEventArgs e)
		{
			ControlHandlers.saveDialogPosition(this);
		}


		/// <summary>
		/// Eventhandler that controls the return value after the dialog is shown and closed.
		/// Only initial variables are asigned
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmSearchBrowser_Shown(object sender, EventArgs e)
		{
			// Clears any value left from an earlier showing, then lets pending window messages be
			// processed.
			Result = null;
			Application.DoEvents();
		}

		/// <summary>
		/// Criteria are computed first, because this also adds their filters, but they are appended
		/// after type and subtype. The result looks like
		/// "&lt;base&gt;|GROUPCODE=T|CLASSCODE=S|CRIT=...|BIMSTAT=.../".
		/// </summary>
		Uri BuildURL()
		{
			StringBuilder sb = new StringBuilder(browserUrl.ToString());

			// Presets based on drawing objects and other preconditions
			if (!_filterSetExternal)
			{
				// This must happen before GetCriteria and GetTypeCriteria, which add to this
				// filter.
				_azureSearchFilter = new AzureSearchFilter();
			}

			string crit = GetCriteria();

			sb.Append(GetTypeCriteria());

			sb.Append(GetSubTypeCriteria());

			if (!string.IsNullOrEmpty(crit))
			{
				sb.Append("|CRIT=");
				// Slashes in criteria become spaces, so the criteria text adds no path separators
				// to the address.
				sb.Append(crit.Replace("/", " "));
			}

			// Read per brand under "Search\<Brand>"; with an empty value the BIMSTAT segment is
			// left out.
			string bimStatus = DalrivikRegistry.GetRegValue("Search\\" + Brand, "BimStatus", "");

			if (!string.IsNullOrEmpty(bimStatus))
			{
				sb.Append("|BIMSTAT=" + bimStatus);
			}

			// The trailing slash ends the address. new Uri throws if the built text is not a valid
			// absolute URI.
			return new Uri(sb.ToString() + "/");
		}

		/// <summary>
		/// Without a filter object the preset criteria are used as given. With one, criteria are
		/// built from the element only for DALRIVIK and IDX; other brands get none. Entries are
		/// "FIELD$eq$VALUE$A" joined by "~", e.g.
		/// "S198_DIAM1$eq$160$A~S198_REVITCATEGORIE$eq$Ducts$A".
		/// </summary>
		private string GetCriteria()
		{
			string criteria = string.Empty;

			if (_filterObject == null)
			{
				if (!string.IsNullOrEmpty(_searchCriteria))
				{
					criteria = _searchCriteria;
				}
			}
			else
			{
				if (Brand.Equals("DALRIVIK", StringComparison.InvariantCultureIgnoreCase)
					|| Brand.Equals("IDX", StringComparison.InvariantCultureIgnoreCase))
				{
					StringBuilder crit = new StringBuilder();

					LWPart part = _filterObject.GetLWPart();

					if ((part != null) && !String.IsNullOrEmpty(part.NodeImplementationCode))
					{
						// The length check puts "~" only between entries, never before the first.
						if (!crit.Length.Equals(0))
						{
							crit.Append("~");
						}
						crit.AppendFormat("{0}$eq${1}$A", "S198_UITVOERING", part.NodeImplementationCode);
					}

					// Only round shapes add a diameter. Math.Round to zero digits turns 159.6 into
					// 160, and a midpoint such as 158.5 into 158.
					ShapeDimension dimension = _filterObject.GetDimension(1);

					if (!dimension.IsNull() && (dimension.ShapeValue == TransitionParameterShapeValues.ROUND))
					{
						if (!crit.Length.Equals(0))
						{
							crit.Append("~");
						}
						crit.AppendFormat("{0}$eq${1}$A", "S198_DIAM1", Math.Round(dimension.Diameter, 0));
					}

					// A missing element or category leaves the category entry out.
					Category category = _filterObject.Element?.Category;

					if (category != null)
					{
						if (!crit.Length.Equals(0))
						{
							crit.Append("~");
						}
						crit.AppendFormat("{0}$eq${1}$A", "S198_REVITCATEGORIE", category.Name);
					}

					criteria = crit.ToString();
				}
			}

			// Preset and element criteria are both parsed into the current filter, so the filter
			// matches the CRIT segment.
			AddFeatureFilters(_azureSearchFilter, criteria);

			return criteria;
		}

		/// <summary>
		/// Entries are split on "~", and each entry on "$" into field, operator, values and type;
		/// entries with fewer than four parts are ignored. Values are split on ";" with empty parts
		/// dropped. For example, "S198_DIAM1$eq$160;200$N" adds two numeric filters.
		/// </summary>
		private bool AddFeatureFilters(AzureSearchFilter searchFilter, string filterString)
		{
			bool retValue = false;

			if (string.IsNullOrEmpty(filterString))
			{
				return retValue;
			}

			if (_disciplineDictionary == null)
            {
				_disciplineDictionary = CatalogProvider.GetDisciplineDict();
			}

			var filterList = filterString.Split(new char[] { '~' });

			foreach (string criteria in filterList)
			{
				string[] split = criteria.Split(new char[] { '$' });

				if (split.Length >= 4)
				{
					switch (split[3].ToUpper())
					{
						case "A":
							string[] features = split[2].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
							for (int i = 0; i < features.Length; i++)
							{
								string value = features[i];

								string filterCode = value;

								// Discipline codes found in the dictionary are replaced by their
								// mapped code; unknown codes are kept as given.
								if ((split[0].Equals("S198_DISCIPLINE", StringComparison.InvariantCultureIgnoreCase)) 
									&& (_disciplineDictionary != null) 
									&& (_disciplineDictionary.ContainsKey(filterCode)))
                                {
									filterCode = _disciplineDictionary[value];
								}
						
								string displayValue = filterCode;

								string fieldDescr = GetDescriptionForField(split[0]);

								// For CLAB, both labels come from the ETIM lookup. The key is the
								// text after the first two characters, and the full text is the
								// fallback value.
								if (m_isClab)
								{
									fieldDescr = GetDescriptionForEtimValue(split[0].Substring(2), split[0]);
									displayValue = GetDescriptionForEtimValue(filterCode.Substring(2), filterCode);
								}

								// A filter is locked when its field name is in LockedFilterNames.
								searchFilter.AddFilter(split[0], fieldDescr, "A", filterCode, displayValue, (LockedFilterNames.Contains(split[0])));
							}
							break;
						case "N":
							features = split[2].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
							for (int i = 0; i < features.Length; i++)
							{
								string value = features[i];
								searchFilter.AddFilter(split[0], GetDescriptionForField(split[0]), "N", value, value, (LockedFilterNames.Contains(split[0])));
							}
							break;

						// "1" shows Yes. Otherwise "true" in any case shows Yes and any other
						// text, such as "0", shows No, while the original text is kept as the
						// value.
						case "L":
							if (split[2].Equals("1"))
							{
								searchFilter.AddFilter(split[0], GetDescriptionForField(split[0]), "L", split[2], RalneFenResourceManager.GetResourceString("Yes"), (LockedFilterNames.Contains(split[0])));
							}
							else
							{
								bool value;
								if (split[2].ToLower().Equals("true"))
								{
									value = true;
								}
								else
								{
									value = false;
								}
								searchFilter.AddFilter(split[0], GetDescriptionForField(split[0]), "L", split[2], value ? RalneFenResourceManager.GetResourceString("Yes") : RalneFenResourceManager.GetResourceString("No"), (LockedFilterNames.Contains(split[0])));
							}
							break;

						// QRY and any unknown field set the free query, so a later T entry
						// replaces an earlier one. MANU becomes a text filter instead.
						case "T":
							if (split[0].Equals("QRY"))
							{
								searchFilter.FreeQuery = split[2];
							}
							else if (split[0].Equals("MANU"))
							{
								searchFilter.AddFilter(split[0], GetDescriptionForField(split[0]), "A", split[2], split[2], (LockedFilterNames.Contains(split[0])));
							}
							else
							{
								searchFilter.FreeQuery = split[2];
							}
							break;
					}

				}
			}

			// Runs only when the filter string is non-empty, because of the early return above.
			// Only GENERICONLY and NONGENERIC add a filter; it is locked, has value "1" and uses
			// the upper-cased setting as its field name.
			if (Brand.Equals("DALRIVIK", StringComparison.InvariantCultureIgnoreCase)
				|| Brand.Equals("IDX", StringComparison.InvariantCultureIgnoreCase))
			{
				//Read the settings entry
				string foundvalue = DalrivikRegistry.GetLMRegValue("Settings", "ContentFilter", "");
				if (string.IsNullOrEmpty(foundvalue))
				{
					//Read the user settings entry
					foundvalue = DalrivikRegistry.GetRegValue("Settings", "ContentFilter", foundvalue);
				}
				if (!string.IsNullOrEmpty(foundvalue))
				{
					string foundvalueDescr = string.Empty;
					if (foundvalue.Equals("GENERICONLY", StringComparison.InvariantCultureIgnoreCase))
					{
						foundvalueDescr = RalneFenResourceManager.GetResourceString("LabelDesignOnly");
					}
					else if (foundvalue.Equals("NONGENERIC", StringComparison.InvariantCultureIgnoreCase))
					{
						foundvalueDescr = RalneFenResourceManager.GetResourceString("LabelNonDesign");
					}
					if (!string.IsNullOrEmpty(foundvalueDescr))
					{
						searchFilter.AddFilter(foundvalue.ToUpper(), foundvalueDescr, "A", "1", "", true);
					}
				}
			}

			return retValue;
		}

		/// <summary>
		/// C-coded and S198 names that mean the same thing share one localized label. Unknown names
		/// come back unchanged, so "XYZ" returns "XYZ".
		/// </summary>
		private string GetDescriptionForField(string fieldName)
		{
			string result = fieldName;

			switch (fieldName)
			{
				case "C022_CODE":
				case "S198_SUBTYPE":
					result = RalneFenResourceManager.GetResourceString("SubType");
					break;
				case "C003_CODE":
				case "S198_TYPE":
					result = RalneFenResourceManager.GetResourceString("Type");
					break;
				case "S198_VAKGEBIED":
				case "C106_CODE":
					result = RalneFenResourceManager.GetResourceString("Vakgebied");
					break;
				case "C105_CODE":
				case "S198_DISCIPLINE":
					result = RalneFenResourceManager.GetResourceString("Discipline");
					break;
				case "C004_CODE":
				case "S198_UITVOERING":
					result = RalneFenResourceManager.GetResourceString("Implementation");
					break;
				case "S198_DOMEIN":
					result = RalneFenResourceManager.GetResourceString("Domain");
					break;
				case "S198_NLSFB":
					result = RalneFenResourceManager.GetResourceString("LabelNLSFB");
					break;
				case "S198_ISSYMBOOL":
					result = RalneFenResourceManager.GetResourceString("Symbol");
					break;
				case "S198_SYSTEEM":
					result = RalneFenResourceManager.GetResourceString("System");
					break;
				case "S198_FABRIKANT":
				case "MANU":
					result = RalneFenResourceManager.GetResourceString("Manufacturer");
					break;
				case "S198_AFMETING":
					result = RalneFenResourceManager.GetResourceString("Size");
					break;
				case "S198_DIAM1":
					result = RalneFenResourceManager.GetResourceString("Diameter") + " 1";
					break;
				case "S198_DIAM2":
					result = RalneFenResourceManager.GetResourceString("Diameter") + " 2";
					break;
				case "S198_HOEK":
					result = RalneFenResourceManager.GetResourceString("Angle");
					break;
				case "GROUPCODE":
					result = RalneFenResourceManager.GetResourceString("EtimGroup");
					break;
				case "CLASSCODE":
					result = RalneFenResourceManager.GetResourceString("EtimClass");
					break;
			}

			return result;
		}

		/// <summary>
		/// Returns an empty string and adds no filter when no type is set. For CLAB the filter uses
		/// GROUPCODE with an ETIM description; otherwise it uses C003_CODE with the raw value, and
		/// the lock lookup uses the name "Type".
		/// </summary>
		private string GetTypeCriteria()
		{
			string criteria = string.Empty;

			if (string.IsNullOrEmpty(_typeFilter))
			{
				return criteria;
			}

			StringBuilder crit = new StringBuilder("|GROUPCODE=");
			crit.Append(_typeFilter);

			criteria = crit.ToString();

			if (m_isClab)
            {
				_azureSearchFilter.AddFilter("GROUPCODE", GetDescriptionForField("GROUPCODE"), "A", _typeFilter, GetDescriptionForEtimValue("GROUPCODE", _typeFilter), LockedFilterNames.Contains("GROUPCODE"));
			}
            else
            {
				_azureSearchFilter.AddFilter("C003_CODE", GetDescriptionForField("C003_CODE"), "A", _typeFilter, _typeFilter, LockedFilterNames.Contains("Type"));
			}

            return criteria;
		}

		/// <summary>
		/// Mirrors GetTypeCriteria, with CLASSCODE for CLAB and C022_CODE otherwise; the non-CLAB
		/// lock lookup uses "SubType".
		/// </summary>
		private string GetSubTypeCriteria()
		{
			string criteria = string.Empty;

			if (string.IsNullOrEmpty(_subTypeFilter))
			{
				return criteria;
			}

			StringBuilder crit = new StringBuilder("|CLASSCODE=");
			crit.Append(_subTypeFilter);

			criteria = crit.ToString();

			if (m_isClab)
            {
				_azureSearchFilter.AddFilter("CLASSCODE", GetDescriptionForField("CLASSCODE"), "A", _subTypeFilter, GetDescriptionForEtimValue("CLASSCODE", _subTypeFilter), LockedFilterNames.Contains("CLASSCODE"));
			}
            else
            {
				_azureSearchFilter.AddFilter("C022_CODE", GetDescriptionForField("C022_CODE"), "A", _subTypeFilter, _subTypeFilter, LockedFilterNames.Contains("SubType"));
			}

			return criteria;
		}

		private string GetDescriptionForEtimValue(string fieldType, string valueCode)
		{
			return CatalogProvider.GetEtimValueDesctiption(fieldType, valueCode);
		}


		private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{

		}

		/// <summary>
		/// Resets page zoom to 100% and stores the decoded address of the loaded page in
		/// browserUrl.
		/// </summary>
		private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			webBrowser1.Document.Body.Style = @"zoom: 100%";

			browserUrl = new Uri(HttpUtility.UrlDecode(webBrowser1.Url.ToString()));

			HTMLDocument doc = (HTMLDocument)webBrowser1.Document.DomDocument;
		
		}

        /// <summary>
        /// Names of filters to mark as locked. These are read while the address is built, so they
        /// must be set before the form loads.
        /// </summary>
        public IList<string> LockedFilterNames { get; set; }
        /// <summary>
        /// When non-empty, Load sends it as a CLAB_TOKEN header and makes sure a USER_TOKEN header
        /// is also sent.
        /// </summary>
        public string SecurityToken { get; set; }

        /// <summary>
        /// Empty input or JSON that deserializes to null returns silently, and malformed JSON makes
        /// JsonConvert throw. A filter with neither a free query nor any filters shows a warning.
        /// Otherwise a favorites dialog owned by this form opens with the filter and the shared
        /// favorites list, and the using block disposes it afterwards.
        /// </summary>
        public void SetFilterAsFavorite(string filterJSON)
        {
			if (string.IsNullOrEmpty(filterJSON))
			{
				return;
			}

			AzureSearchFilter searchFilter = JsonConvert.DeserializeObject<AzureSearchFilter>(filterJSON);

			if (searchFilter == null)
			{
				return;
			}

			if (string.IsNullOrEmpty(searchFilter.FreeQuery))
            {
				if (searchFilter.Filters.Count.Equals(0))
				{
					MessageBox.Show(this, String.Format(RalneFenResourceManager.GetResourceString("ItemIsEmpty"), RalneFenResourceManager.GetResourceString("Favorite")), RalneFenResourceManager.GetResourceString("Favorite"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}

			using (Forms.ManageSearchFavorites favoritesForm = new Forms.ManageSearchFavorites())
			{
				favoritesForm.NewAzureSearchFilter = searchFilter;
				favoritesForm.SearchFavorites = ContentGlobal.SearchFavorites;
				favoritesForm.ShowDialog(this);
			}
		}
	}
}
