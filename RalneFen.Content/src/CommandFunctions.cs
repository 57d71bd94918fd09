using System;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using RalneFen.Definitions;
using RalneFen.RevitLayer;

namespace RalneFen.Content
{
    /// <summary>
    /// What the ribbon's search box runs: a search of the content store in the component browser, opened
    /// on the search page with the category and criteria given ("QRY$eq$text$T"), whose chosen
    /// element is loaded and placed in the active document (of a family with a type catalogue, the types the user picks).
    /// </summary>
    internal static class CommandFunctions
    {
        public static Result DoSearchCommand(UIApplication application, string category, string[] parameters, string browserUrl)
        {
            RevitLayerGlobal.SetRevitObject(new RevitObject(application));

            Uri searchUrl = new Uri(browserUrl + "?criteria=" + Uri.EscapeDataString(string.Join("|", parameters)));
            SearchObject2014 search = new SearchObject2014(searchUrl);
            if (string.IsNullOrEmpty(search.Result))
            {
                return Result.Cancelled;
            }

            IList<string> loadedTypes = SearchHelper.LoadFamiliesUsingTypeCatalog(new FamilyContainer { FamilyName = System.IO.Path.GetFileNameWithoutExtension(search.Result), Path = search.Result });
            return loadedTypes.Count > 0 ? Result.Succeeded : Result.Failed;
        }
    }
}
