/*
 * Handles the free-search text box on the ribbon. GetTextboxEventDict maps the box name to
 * DefaultRibbonTextEnterPressedHandler, and Ribbon startup hands that map to the ribbon creator.
 * When Enter is pressed, the handler reads the typed text. It takes the search category from the
 * Tag of the underlying ribbon item, which GetRibbonItem reaches by reflection. It then passes the
 * category and a query to the search command and logs the outcome inside a timed execution block.
 */
using System.Collections.Generic;
using System.Reflection;
using RalneFen.General;
using RalneFen.WinRegistry;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Windows;
using RalneFen.RevitLayer;
using RalneFen.RevitLayer.Extensions;
using RalneFen.Revit20xx;
using Galritra.Client.Framework.Managers;
using System.Linq;
using Galritra.Core;
using System;

namespace RalneFen.Content
{
    public class RibbonHandlers
    {
        public static void DefaultRibbonTextEnterPressedHandler(object sender, TextBoxEnterPressedEventArgs args)
        {
            Autodesk.Revit.UI.TextBox textBox = sender as Autodesk.Revit.UI.TextBox;
            // A null value becomes empty so the ToString call further down cannot fail on an empty
            // box.
            if (textBox.Value == null)
                textBox.Value = string.Empty;
            Result _result = Result.Cancelled;
                
            ILoggingManager loggingManager = Global.GetLogging();
            using (IMonitoredExecutionBlock block = loggingManager.GetExecutionContext().MonitorMethod<RibbonHandlers>("DefaultRibbonTextEnterPressedHandler")
                          .WithParameter("sender", sender.ToString()).WithParameter("args", args.ToString()).WithTiming())
            {
                String _sTextBoxValue = textBox.Value.ToString();
                string sCategory = string.Empty;
                Autodesk.Windows.RibbonItem ribbonItem = GetRibbonItem(textBox);
                if (ribbonItem != null)
                {
                    // With no underlying item or no tag, the category stays empty and is still
                    // sent as the first list entry.
                    sCategory = (ribbonItem.Tag != null) ? ribbonItem.Tag.ToString() : "";

                }
                IList<string> list = new List<string>();
                list.Add(sCategory);

                // The replaced characters include $, ~ and |, which act as delimiters in the query
                // strings, so typed text cannot split the query; e.g. typing ball|valve yields
                // QRY$eq$ball valve$T.
                _sTextBoxValue = Util.Util.ReplaceIllegalChars(_sTextBoxValue, "$~|'\"<>", " ");

                // Note: Try to avoid '|' signs in query
                // Format as STANDARD
                list.Add(string.Format("QRY${0}${1}$T", "eq", _sTextBoxValue));

                ContentGlobal.ResetCLABSettingsToRalneFen();
                bool _legacySearch = DalrivikRegistry.GetRegValue("Search", "UseLegacySearch", "false")
                                    .Equals("true", StringComparison.InvariantCultureIgnoreCase);

                var route = "ASearch/Index/";
                string browserUrl = Global.WebUrl + route;

                _result = CommandFunctions.DoSearchCommand(args.Application, sCategory, list.ToArray(), browserUrl);

                // Only Succeeded closes the block as OK; Cancelled or Failed is logged as an
                // add-in exception carrying the result name.
                if (_result == Result.Succeeded)
                {
                    loggingManager.OK(block);
                    return;
                }
                else
                {
                    loggingManager.AddinException(block, _result.ToString(), null);
                    return;
                }
            }
        }


        public static Dictionary<string, EventHandler<TextBoxEnterPressedEventArgs>> GetTextboxEventDict()
        {
            // Only the tbAzFreeSearch box is mapped, and it goes to the Enter handler above.
            var eventDictionary = new Dictionary<string, EventHandler<TextBoxEnterPressedEventArgs>>
            {
                {"tbAzFreeSearch", DefaultRibbonTextEnterPressedHandler}
            };

            return eventDictionary;
        }

        internal static Autodesk.Windows.RibbonItem GetRibbonItem(Autodesk.Revit.UI.RibbonItem item)
        {
            if (item == null)
            {
                return null;
            }
            // The Windows ribbon item sits behind a non-public instance method of the Revit API
            // item, so it is fetched through reflection; a null input item returns null before any
            // reflection is done.
            MethodInfo method = item.GetType().GetMethod("getRibbonItem", BindingFlags.NonPublic | BindingFlags.Instance);
            return method.Invoke(item, null) as Autodesk.Windows.RibbonItem;
        }
    }
}
