using Autodesk.Internal.InfoCenter;
using Autodesk.Revit.UI;
using Autodesk.Windows;
using CodeHollow.FeedReader;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.RevitLayer;
using RalneFen.WinRegistry;

namespace RalneFen.UIRvtLayer
{
    using Logging = RalneFen.Logging.Logging;
    /// <summary>
    /// Static helpers that show InfoCenter balloons and the weekly news window; every call touches
    /// the shared InfoCenter palette or the user's registry settings.
    /// </summary>
    public static class NotificationHelper
    {

        /// <summary>
        /// Shows one InfoCenter balloon whose link always points to the fixed support address,
        /// whatever the group, category or text.
        /// </summary>
        public static void ShowBalloonTip(string group, string category, string title, string text)
        { 
            ResultItem ri = new ResultItem();
            ri.Group = group;           // a custom string that can be used to group items
            ri.Category = category;  // a custom string that can be used to group items within the same group
            ri.Title = title;         // the title that shows up - make sure that it's not too long
            ri.TooltipText = text;  // tool tips that appear when hovering over the title; may include additional text
            ri.Type = ResultType.WebLink;  // the type of result, this will affect the icon that is shown
            ri.Timestamp = DateTime.Now;   // this will show the relative time underneath the title
            ri.Uri = new Uri(@"https://support.example");
                                           // the URI will be expanded to a new topic window when the user clicks on the result;
                                           // this needs to be a valid URI, e.g. it needs to start with http:// or https:// in the
                                           // case of a web link or with file:/// if a file should be opened
            ri.IsFavorite = true;          // when set to true, the item will be prefixed with a yellow start
            ri.IsNew = true;               // when set to true, the item will be prefixed with a green "new" banner
            ri.ResultClicked += ri_ResultClicked;
            ComponentManager.InfoCenterPaletteManager.ShowBalloon(ri);
        }

        /// <summary>
        /// Click handler left empty, so clicking a balloon only opens the item's Uri as InfoCenter
        /// itself does.
        /// </summary>
        private static void ri_ResultClicked(object sender, ResultClickEventArgs e)
        { 
        }

        /// <summary>
        /// Removes any InfoCenter feed named "Galritra RalneFen", matched case-insensitively; it
        /// always returns false, and an empty rssURI returns before anything is removed.
        /// </summary>
        public static bool ConfigureInfoCenter(string rssURI)
        {
            bool success = false;

            if (String.IsNullOrEmpty(rssURI))
            {
                return success;
            }

            ConfigurationUnit cu = ComponentManager.InfoCenterPaletteManager.Configuration.RSSFeedCollection.Where(item => item.Name.Equals("Galritra RalneFen", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            
            if (cu != null)
            {
                ComponentManager.InfoCenterPaletteManager.Configuration.RSSFeedCollection.Remove(cu);
            }
            return success;
        }

        /// <summary>
        /// Startup variant: shows the feed at most about once a week and only when it holds an item
        /// newer than the last date shown.
        /// </summary>
        public static void ShowNotification(String feedURL, UIControlledApplication uiControlledApplication)
        {
            string value = DalrivikRegistry.GetRegValue("Settings", "LastNotification", string.Empty);
            DateTime lastShown = DateTime.Now;
            // A missing or unparsable registry value counts as a year ago, so the first run always
            // passes the weekly check.
            if (!DateTime.TryParse(value, out lastShown))
            {
                lastShown = DateTime.Now.AddYears(-1);
            }

            TimeSpan t = DateTime.Now.Subtract(lastShown);
            // Slightly under seven days, so a date stored at midnight a week ago still passes even
            // if Revit starts a little earlier in the day.
            double days = 6.9;
            if (t.TotalDays >= days)
            {
                Feed feed = NotificationHelper.ReadRssFeed(feedURL, false);
                // Falls back to the Dutch feed by swapping the language code in the URL; this only
                // works when the URL holds the current language code.
                if ((feed == null) && !(Global.Language == "nl-NL") && !feedURL.Contains("nl-NL"))
                {
                    feed = NotificationHelper.ReadRssFeed(feedURL.Replace(Global.Language, "nl-NL"), false);
                }
                if (feed == null)
                {
                    return;
                }
                FeedItem newestItem =  feed.Items.OrderByDescending<FeedItem, System.DateTime?>(item => item.PublishingDate).FirstOrDefault<FeedItem>();
                // Stops when the newest item is not at least a whole day newer than the last shown
                // date, e.g. an item from the same day gives Days 0 and nothing is shown.
                if ((newestItem != null) && (newestItem.PublishingDate.HasValue && (newestItem.PublishingDate.Value.Subtract(lastShown).Days <= 0)))
                {
                    return;
                }
                if (newestItem == null)
                {
                    return;
                }

                try
                {
                    Notifications notifications = new Notifications(feed);
                    notifications.Show(baseLess.GetMainWindow(uiControlledApplication));
                    // Saves only the date part, so the next weekly check counts from midnight of
                    // today; it is skipped when Show throws.
                    DalrivikRegistry.SetRegValue("Settings", "LastNotification", DateTime.Now.Date.ToString());
                }
                catch (Exception exc)
                {
                    Logging.ForApp("RalneFen").LogException(exc);
                }
            }
        }

        /// <summary>
        /// On-demand variant: no weekly gate and a modal window, and the Dutch fallback reports its
        /// error to the user.
        /// </summary>
        public static void ShowNotification(String feedURL, UIApplication uiApplication)
        {
            Feed feed = NotificationHelper.ReadRssFeed(feedURL, false);
            if ((feed == null) && !(Global.Language == "nl-NL") && !feedURL.Contains("nl-NL"))
            {
                feed = NotificationHelper.ReadRssFeed(feedURL.Replace(Global.Language, "nl-NL"), true);
            }
            if (feed == null)
            {
                return;
            }
         
            using (Notifications notifications = new Notifications(feed))
            {
                notifications.ShowDialog(baseLess.GetMainWindow(uiApplication));
                DalrivikRegistry.SetRegValue("Settings", "LastNotification", DateTime.Now.Date.ToString());
            }
        }

        /// <summary>
        /// Reads a feed synchronously; returns null for an empty URL or on a failed read.
        /// </summary>
        private static Feed ReadRssFeed(string url, bool showErrorMessage)
        {
            Feed feed = null;

            if (String.IsNullOrEmpty(url))
            {
                return feed;
            }
            try
            {
                Task<Feed> getFeed = CodeHollow.FeedReader.FeedReader.ReadAsync(url);
                // This call has no effect here because its result is never awaited; .Result below
                // blocks the calling thread until the download ends.
                getFeed.ConfigureAwait(false);
                feed = getFeed.Result;
            }
            catch (AggregateException exc)
            {
                if (showErrorMessage)
                {
                    ErrorHandling.ShowDefaultError("Unable to get notifications", exc);
                }
            }
            return feed;
        }
    }
}
