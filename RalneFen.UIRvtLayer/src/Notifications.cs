/*
 * A form built from a feed. The constructor orders the items by publishing date and fills the list
 * box with each item's date and title. Selecting an entry then shows that item's title, its text
 * with tags stripped, and its link. The list box entries and Items share one order, so a selected
 * index is also an index into Items.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CodeHollow.FeedReader;

namespace RalneFen.UIRvtLayer
{
    /// <summary>
    /// The news window: the feed's items, newest first, with the text of the chosen item and a link that
    /// opens the item's page in the browser.
    /// </summary>
    public class Notifications : Form
    {
        private readonly ListBox m_items = new ListBox { Dock = DockStyle.Left, Width = 260, IntegralHeight = false };
        private readonly TextBox m_text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly LinkLabel m_link = new LinkLabel { Dock = DockStyle.Bottom, Height = 24 };

        public Notifications(Feed feed)
        {
            Text = feed.Title;
            Size = new Size(700, 420);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(m_text);
            Controls.Add(m_link);
            // The list box is added last, so it docks first and takes the full height on the left,
            // and the link then docks under the text only.
            Controls.Add(m_items);

            Items = feed.Items.OrderByDescending(item => item.PublishingDate).ToArray();
            foreach (FeedItem item in Items)
            {
                m_items.Items.Add(string.Format("{0:d}  {1}", item.PublishingDate, item.Title));
            }
            m_items.SelectedIndexChanged += (s, e) => ShowItem(m_items.SelectedIndex);
            m_link.LinkClicked += (s, e) => { if (!string.IsNullOrEmpty(m_link.Text)) Process.Start(m_link.Text); };
            if (Items.Length > 0)
            {
                // Selecting the first entry after the handler is attached shows the newest item at
                // once.
                m_items.SelectedIndex = 0;
            }
        }

        /// <summary>The items shown, newest first.</summary>
        public FeedItem[] Items { get; }

        private void ShowItem(int index)
        {
            // A cleared selection gives -1.
            if (index < 0)
            {
                return;
            }
            FeedItem item = Items[index];
            string text = item.Content ?? item.Description ?? string.Empty;
            // Tags are removed by a plain pattern, so "<p>Hi <b>you</b></p>" shows as "Hi you".
            m_text.Text = item.Title + Environment.NewLine + Environment.NewLine + Regex.Replace(text, "<[^>]*>", string.Empty).Trim();
            m_link.Text = item.Link ?? string.Empty;
        }
    }
}
