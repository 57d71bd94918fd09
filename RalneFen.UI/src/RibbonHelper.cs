/*
 * Sets which add-in ribbon items are enabled and visible for the signed-in user and the selected
 * tenant. SetDatabase switches the tenant when the given id differs from the current one,
 * releasing the license before the switch and checking one out after it, then calls SetMenu.
 * SetMenu rebuilds the shared Global.AssignedMenuItems list and the override flag, then walks each
 * panel and hands every item to SetProperties, which recurses into row panels and split buttons.
 * In local-access mode IsLocalItem replaces the enabled state, using a ribbon layout it loads once
 * from a file under the config path and caches.
 */
using Autodesk.Windows;
using Galritra.Client.Framework;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.General.Security;
using RalneFen.Licensing;
using RalneFen.Logging;
using RalneFen.ViewModels;
using RalneFen.WinRegistry;

namespace RalneFen.UI
{
    using Logging = RalneFen.Logging.Logging;
    public class RibbonHelper
    {
        #region Private fields

        /// <summary>
        /// Set by SetMenu and read by SetProperties; when true, items are enabled whatever their
        /// menu id, so SetProperties depends on SetMenu having run first.
        /// </summary>
        private static bool m_overrideButtonAvailability = false;
        /// <summary>
        /// Filled on first use by IsLocalItem and reused after that; an empty list, at start or
        /// after a failed load, makes the next call load it again.
        /// </summary>
        private static List<MenuRibbon> ribbons = new List<MenuRibbon>();
        #endregion Private fields

        #region Public Methods

        public static void CreateUpdateRibbon(string type, string manu = "")
        {
        }

        /// <summary>
        /// Switches the active tenant to the one whose Id string equals clientID, then refreshes
        /// the menu. It returns without touching the menu when there is no client context or
        /// clientID is empty, and also when no tenant matches or there is no user.
        /// </summary>
        public static void SetDatabase(string clientID, bool doSetMenu = true)
        {
            if (Global.ClientContextViewModel == null || String.IsNullOrEmpty(clientID))
                return;

            // Exact, case-sensitive match on the id's string form; when it holds, no license or
            // user calls are made and only the menu is refreshed.
            bool alreadySelected = Global.ClientContextViewModel.User != null
                && Global.ClientContextViewModel.User.SelectedTenantId.ToString().Equals(clientID);

            if (!alreadySelected)
            {
                var targetClient = Global.ClientContextViewModel.AvailableTenants.Where(item => (item.Id.ToString().Equals(clientID))).FirstOrDefault();
                if (targetClient == null || Global.ClientContextViewModel.User == null)
                    return;

                // The old tenant's license is released before the tenant changes, and a new one is
                // checked out only after the user context has been reloaded, so
                // Global.LicensingResult refers to the new tenant.
                RESTProvider.ReleaseLicense();
                Global.ClientContextViewModel.Tenant = targetClient;
                Global.ClientContextViewModel.User.SelectedTenantId = targetClient.Id;

                GalritraAuthentication.UpdateUser();
                // The context object is replaced here, so SetMenu below works on the freshly
                // loaded context, not on the one that held targetClient.
                Global.ClientContextViewModel = GalritraAuthentication.GetUserContext();
                Global.LicensingResult = RESTProvider.CheckOutLicense();
            }

            // With doSetMenu false, the caller must call SetMenu itself before the item states
            // reflect the new tenant.
            if (doSetMenu)
                SetMenu(Global.ClientContextViewModel);
        }

        /// <summary>
        /// Rebuilds the allowed-id list and the override flag, then applies them to every item of
        /// the add-in panels and the modify panels. When Global.uiControlledApplication is null the
        /// list and flag are still updated, but no ribbon item changes.
        /// </summary>
        public static void SetMenu(ClientContextViewModel clientContextViewModel)
        {
            // Controls are always there!
            Global.AssignedMenuItems = new List<String>(new String[] { "434A0453-D263-4D49-B1FF-CCACE87EC8C6",   // LoginButton
                                "9F2BEB2C-CC42-4C8A-8BDB-1553E13EF7EB", // LogoffButton
                                "78A41E60-EC71-4662-AAA6-C01698E26FC0", // Help
                                "D233BF4C-E173-4813-95DC-2DE42CDF1546", // Menulink
                                "AFD881B1-0E86-444A-805A-BA78AD05E904", // Help ribbon panel
                                "16487B59-9166-4C13-8F53-8FBD2150A591", // Update ribbon button
                                "35BC2AAF-1DD9-4D6A-9DA6-B72B2101F6F6", // Buildings panel
                                "D0C20D24-5531-4538-B2B3-BF56FC0716E0", // License info
                                "63C43A3D-3E45-428B-B573-BC33314C04F9", // Update
                                "2FF8A2B6-589D-495C-8454-2D9798B1ABAE", // Logoff
                                "C5354DCA-3645-4176-AE1E-CECAF1F0F149", // Info panel
                                "67179EB7-CCF3-4160-8922-045EEA2C0C6D", // ChangeDatabaseButton
                                "EF250BCF-6948-4F78-8D88-E0EB2DB25E45", // EdemandConsole
                                "6CDDA27A-D213-4BC5-BBA4-229AB2300246"  // OverwriteVersionButton


            });


            // Assigned ids are appended after the fixed ones; duplicates stay in the list, which
            // is only queried with Contains.
            Global.AssignedMenuItems.AddRange(Authentication.GetAssignedMenuItems());

            // Both conditions are needed: the domain check, and a registry value exactly equal to
            // lowercase "true". "True" or any other text leaves the override off.
            m_overrideButtonAvailability = Global.OnGalritraDomain() && DalrivikRegistry.GetRegValue("Settings", "OverrideAvailability", "").Equals("true");

            if (Global.uiControlledApplication != null)
            {
                bool panelvisible = false;
                foreach (var panel in Global.uiControlledApplication.GetAWRibbonPanels("Galritra RalneFen"))
                {
                    // Reset for each panel, so a panel stays visible only if one of its own
                    // visible items has an automation name or is a text box; a panel whose visible
                    // items all lack an automation name is hidden.
                    panelvisible = false;
                    foreach (RibbonItem item in Global.uiControlledApplication.GetRibbonItems(panel))
                    {
                        SetProperties(item);
                        if (item.IsVisible)
                        {
                            if (!String.IsNullOrEmpty(item.AutomationName) || item is RibbonTextBox)
                                panelvisible = true;
                        }
                    }
                    panel.IsVisible = panelvisible;
                }

                // Items in the modify panels get their state set, but the panels' own visibility
                // is left as it is.
                foreach (var panel in Global.uiControlledApplication.GetRalneFenModifyPanels())
                {
                    foreach (RibbonItem item in Global.uiControlledApplication.GetRibbonItems(panel))
                    {
                        SetProperties(item);
                    }
                }

            }
        }

        /// <summary>
        /// Turns "%Key%" into the resource string for Global.Language, so "%Title%" looks up
        /// "Title" and falls back to "Title" itself when the lookup comes back empty. Non-empty
        /// text without a leading % is returned unchanged, and null or empty input gives a single
        /// space.
        /// </summary>
        public static string GetTranslatedText(string baseText)
        {
            string translatedText = baseText;

            if (string.IsNullOrEmpty(translatedText))
                return " ";

            if (translatedText.StartsWith("%"))
            {
                // Drops the first and last characters, whatever the last one is.
                translatedText = translatedText.Substring(1, translatedText.Length - 2);
                translatedText = RalneFenResourceManager.GetResourceString(translatedText, Global.Language);
            }

            // At this point the result can only be empty after a failed resource lookup, because
            // non-% input was already known to be non-empty.
            if (string.IsNullOrEmpty(translatedText))
            {
                translatedText = baseText.Substring(1, baseText.Length - 2);
            }

            return translatedText;
        }

        /// <summary>
        /// True only when the file exists, the layout loads and the item matches a button marked
        /// available offline; every other path returns false.
        /// </summary>
        private static bool IsLocalItem(RibbonItem awRibbonItem)
        {
            if (File.Exists(string.Format("{0}\\User Data\\tb.dat", Global.ConfigPath)))
            {
                MenuButton l_menuButton;

                try
                {
                    if (ribbons == null || ribbons.Count == 0)
                    {
                        // Crypto.Decrypt is given the file path, and its result is parsed as a
                        // JSON list of ribbons, each holding panels, buttons and child buttons.
                        ribbons = JsonConvert.DeserializeObject<List<MenuRibbon>>(Crypto.Decrypt(string.Format("{0}\\User Data\\tb.dat", Global.ConfigPath)));
                    }
                }
                catch (Exception ex)
                {
                    // After a failed load the list is empty, so this item gets false and the next
                    // call tries the load again.
                    ribbons = new List<MenuRibbon>();
                    Logging.ForApp("RalneFen").LogException(ex);
                }

                l_menuButton = null;
                if (ribbons != null)
                {
                    foreach (MenuRibbon l_ribbon in ribbons)
                    {
                        foreach (MenuPanel l_panel in l_ribbon.Panels)
                        {
                            // Matches by suffix: an id ending in "%" plus ButtonName, so
                            // "Tab%Panel%Export" matches a button named "Export". A panel's
                            // top-level buttons are checked before their children, and the first
                            // match in ribbon order wins.
                            l_menuButton = l_panel.Buttons.Where(b => awRibbonItem.Id.ToString().EndsWith(("%" + b.ButtonName))).FirstOrDefault();
                            if (l_menuButton != null)
                            {
                                break;
                            }
                            // Child buttons are searched only one level deep.
                            foreach (MenuButton l_pushButton in l_panel.Buttons)
                            {
                                l_menuButton = l_pushButton.ChildButtons.Where(b => awRibbonItem.Id.ToString().EndsWith(("%" + b.ButtonName))).FirstOrDefault();
                                if (l_menuButton != null)
                                {
                                    break;
                                }
                            }
                            // These breaks stop the search at the first match; without them a
                            // later panel would reset l_menuButton to null.
                            if (l_menuButton != null) break;
                        }
                        if (l_menuButton != null) break;
                    }
                }
                return (l_menuButton != null ? l_menuButton.OfflineAvailable : false);

            }
            else { return false; }


        }

        /// <summary>
        /// Applies enabled and visible state to one item, then recurses into its children. An item
        /// with an empty Id keeps its own state, but its children are still processed.
        /// </summary>
        private static void SetProperties(RibbonItem awRibbonItem)
        {
            if (!string.IsNullOrEmpty(awRibbonItem.Id))
            {
                // The name is the segment after the last '%', so "Tab%Panel%BTN_Login" yields
                // "Login" once the prefixes are removed; it only serves to recognise the login and
                // change-database items when the menu id does not.
                string[] splittedid = awRibbonItem.Id.Split('%');
                string name = splittedid[splittedid.Length - 1];
                // remove always-existing prefixes
                name = name.Replace("BTN_", "");
                name = name.Replace("PD_", "");
                // Replace removes every occurrence, not only a leading one, so "PB" anywhere in
                // the name is dropped too.
                name = name.Replace("PB", "");
                name = name.Replace("ST_", "");

                string menuid = awRibbonItem.GetMenuItemID();
                // Set to empty so the Equals calls below can run without a null check.
                if (menuid == null) menuid = string.Empty;
                if (m_overrideButtonAvailability)
                {
                    awRibbonItem.IsEnabled = true;
                }
                else
                {

                    bool done = false;

                    // Text boxes with no text and a '%' in their id use a case-sensitive Contains
                    // on the assigned list, unlike the case-insensitive check for other items.
                    if (awRibbonItem.Text == null && awRibbonItem is RibbonTextBox)
                    {
                        int actionindex = awRibbonItem.Id.LastIndexOf('%');

                        if (actionindex != -1)
                        {
                            awRibbonItem.IsEnabled = (!string.IsNullOrEmpty(menuid) ? Global.AssignedMenuItems.Contains(menuid) : false);
                            done = true;
                        }
                    }

                    // Items with no Text are enabled outright; any other item needs a non-empty
                    // menu id found in the assigned list, compared ignoring case.
                    if (!done)
                        awRibbonItem.IsEnabled = (awRibbonItem.Text == null ||
                                                  !string.IsNullOrEmpty(menuid) && (Global.AssignedMenuItems.Contains(menuid, StringComparer.InvariantCultureIgnoreCase)));
                }

                // Local access overrides both the override flag and the assigned-id result,
                // enabling only items marked available offline.
                if (Global.LocalAccess)
                    awRibbonItem.IsEnabled = IsLocalItem(awRibbonItem);

                // When ReadVisibility returns false, disabled items are hidden; otherwise all
                // items are shown and only their enabled state differs.
                if (!RalneFen.General.InfoHelper.ReadVisibility())
                {
                    awRibbonItem.IsVisible = awRibbonItem.IsEnabled;
                }
                else
                {
                    awRibbonItem.IsVisible = true;
                }

                // These checks run last and override the visibility set above, but leave IsEnabled
                // as it is, so a visible item can still be disabled.
                if (menuid.Equals("d0c20d24-5531-4538-b2b3-bf56fc0716e0", StringComparison.InvariantCultureIgnoreCase))
                {
                    // License panel
                    awRibbonItem.IsVisible = true;
                }
                else if (menuid.Equals("63C43A3D-3E45-428B-B573-BC33314C04F9", StringComparison.InvariantCultureIgnoreCase))
                {
                    // CheckForUpdates
                    awRibbonItem.IsVisible = (Globals.GetUserInfo(ClientApplication.Galritra) != null && !string.IsNullOrEmpty(Globals.GetUserInfo(ClientApplication.Galritra).AccessToken));
                }
                else if (menuid.Equals("434A0453-D263-4D49-B1FF-CCACE87EC8C6",StringComparison.InvariantCultureIgnoreCase) || name.Equals("Login",StringComparison.InvariantCultureIgnoreCase))
                {
                    // Shown only when there is no user info with a non-empty access token, the
                    // inverse of the test for the update and logoff items.
                    awRibbonItem.IsVisible = !(Globals.GetUserInfo(ClientApplication.Galritra) != null && !string.IsNullOrEmpty(Globals.GetUserInfo(ClientApplication.Galritra).AccessToken));
                }
                else if (menuid.Equals("67179EB7-CCF3-4160-8922-045EEA2C0C6D",StringComparison.InvariantCultureIgnoreCase) || name.Equals("ChangeDatabase",StringComparison.InvariantCultureIgnoreCase))
                {
                    // changedatabase
                    awRibbonItem.IsVisible = ((RalneFen.General.Global.ClientContextViewModel != null) && (RalneFen.General.Global.ClientContextViewModel.AvailableTenants != null) && (RalneFen.General.Global.ClientContextViewModel.AvailableTenants.Count() > 1));
                }
                else if (menuid.Equals("2FF8A2B6-589D-495C-8454-2D9798B1ABAE",StringComparison.InvariantCultureIgnoreCase))
                {
                    // Shown only while user info with a non-empty access token exists.
                    awRibbonItem.IsVisible = (Globals.GetUserInfo(ClientApplication.Galritra) != null && !string.IsNullOrEmpty(Globals.GetUserInfo(ClientApplication.Galritra).AccessToken));
               }
                else if (menuid.Equals("C5354DCA-3645-4176-AE1E-CECAF1F0F149", StringComparison.InvariantCultureIgnoreCase))
                {
                    awRibbonItem.IsVisible = true;
                }

            }

            //PushButtons
            if (awRibbonItem is RibbonRowPanel)
            {
                // Each child gets its state from its own id; nothing is inherited from the parent.
                foreach (RibbonItem childItem in (awRibbonItem as RibbonRowPanel).Items)
                {
                    SetProperties(childItem);
                }
            }
            else if (awRibbonItem is RibbonSplitButton)
            {
                // Split buttons are enumerated through their list-button base type.
                foreach (RibbonItem childItem in (awRibbonItem as RibbonListButton).Items)
                {
                    SetProperties(childItem);
                }
            }

        }
        #endregion Public Methods

    }

}
