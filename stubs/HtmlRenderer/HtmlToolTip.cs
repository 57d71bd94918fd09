// Stand-in for HtmlRenderer.WinForms' HtmlToolTip (an HTML renderer, not served): a plain WinForms tool tip that
// shows the HTML's text with the tags taken out.
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TheArtOfDev.HtmlRenderer.WinForms
{
    public class HtmlToolTip : ToolTip
    {
        public new void SetToolTip(Control control, string html)
        {
            base.SetToolTip(control, ToText(html));
        }

        public new void Show(string html, IWin32Window window)
        {
            base.Show(ToText(html), window);
        }

        public new void Show(string html, IWin32Window window, int duration)
        {
            base.Show(ToText(html), window, duration);
        }

        /// <summary>Line breaks for br, p and div; other tags dropped; entities decoded.</summary>
        public static string ToText(string html)
        {
            if (string.IsNullOrEmpty(html)) return html;
            string text = Regex.Replace(html, @"<\s*(br|/p|/div|/tr)\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            return WebUtility.HtmlDecode(text).Trim();
        }
    }
}
