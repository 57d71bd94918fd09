/*
 * Wraps eStorage with read and write calls for several single-string fields, mostly kept on the
 * project information element. Range entries and preselection groups are stored as '#'-separated
 * text, with each group written as "family:param;param|child;child", and view data is stored as
 * JSON. Reads come from eStorage.GetData, which gives an empty string when nothing is stored.
 * Every write replaces the whole field through eStorage.FillStorage, so updating one group means
 * reading all groups, editing them and writing them all back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.ExtensibleStorage;
using Newtonsoft.Json;
using RalneFen.Definitions;

namespace RalneFen.ExtensibleStorage
{
    public static class StorageHelper
    {
        public static void CheckSchema(Document document)
        {
           // The returned schema is discarded; the call only makes sure the Visible schema is
           // registered.
           eStorage.GetSchema(document, eStorage.VisibleGUID);
        }
        public static string GeteData(Document document)
        {
            // Returns the stored range entries sorted with the default string comparer, each
            // followed by '#'. For example, "b:1#a:2#" splits into "b:1", "a:2" and "", and comes
            // back as "#a:2#b:1#" because the empty trailing entry sorts first. An empty store
            // gives "#".
            string foundData = eStorage.GetData(document, "Ranges", new Guid(eStorage.RangesGUID));
            StringBuilder builder = new StringBuilder();

            foreach (string entry in foundData.Split('#').OrderBy(i => i).ToArray())
            {
                builder.Append(entry);
                builder.Append('#');
            }

            return builder.ToString();
        }
        public static List<ViewData> GetPDTData(Document document)
        {
            // When nothing is stored, GetData gives an empty string, and DeserializeObject then
            // returns null rather than an empty list.
            return JsonConvert.DeserializeObject<List<ViewData>>(eStorage.GetData(document, "PDTViews", new Guid(eStorage.PDTGUID)));
        }
        public static void FillPDTData(Document document, List<ViewData> viewdata)
        {
             eStorage.FillStorage(document, eStorage.PDTGUID, "PDTViews", JsonConvert.SerializeObject(viewdata));
        }
        public static string GetVisibleData(Element element)
        {
            return eStorage.GetData(element, "Visible", new Guid(eStorage.VisibleGUID)); 
        }

        public static string GetPSGroupDataAsString(Document document)
        {
            return eStorage.GetData(document, "PSGroups", new Guid(eStorage.PSGUID));
        }

        public static List<PS_Group> GetPSGroupData(Document document)
         {
        List<PS_Group> PreSelectionGroups = new List<PS_Group>();
             string psgroupsdata = eStorage.GetData(document, "PSGroups", new Guid(eStorage.PSGUID));
             // Each non-empty entry must contain ':' and then '|', or the indexing below throws.
             // For example, "Door:Width;Height|E1;E2" gives family "Door", parameters Width and
             // Height, and children E1 and E2. Empty entries, such as the one after a trailing
             // '#', are skipped.
             foreach (string item in psgroupsdata.Split('#').ToList())
             {
                 if (string.IsNullOrEmpty(item) == false)
                 {
                     string[] mainsplits = item.Split(':');
                     string[] subs = mainsplits[1].Split('|');
                     List<string> parnames = subs[0].Split(';').ToList();
                     List<string> childelements = subs[1].Split(';').ToList();
                     PreSelectionGroups.Add(new PS_Group() { SelectionFamily = mainsplits[0], ParameterNames = parnames, ChildElements = childelements });
                 }
             }
             return PreSelectionGroups;
         }
        public static void FillPSData(Document document, List<PS_Group> psGroups)
        {
                string result= "";
            foreach (PS_Group group in psGroups)
		    {
			
                // The '#' goes only before the second and later entries, so the result has no
                // leading or trailing separator; an empty list stores an empty string.
                result += string.IsNullOrEmpty(result)?"":"#";
                result += $"{group.SelectionFamily}:{string.Join(";", group.ParameterNames)}|{string.Join(";", group.ChildElements)}";
		    }
            eStorage.FillStorage(document, eStorage.PSGUID, "PSGroups", result);
        }
        public static void FillPSData(Document document, List<PS_Group> psGroups, IProgressCounter progressCounter)
        {
                string result= "";
            foreach (PS_Group group in psGroups)
		    {
			
                result += string.IsNullOrEmpty(result)?"":"#";
                result += $"{group.SelectionFamily}:{string.Join(";", group.ParameterNames)}|{string.Join(";", group.ChildElements)}";

                // A requested abort returns before FillStorage, so the stored groups stay as they
                // were. The check after the loop also covers an empty list.
                progressCounter.Increment(1);
                if (progressCounter.AbortRequested == true)
                    return;
            }
            if (progressCounter.AbortRequested == true)
                    return;
            eStorage.FillStorage(document, eStorage.PSGUID, "PSGroups", result);
        }
        public static void FillPSData(Document document, PS_Group psGroup)
        {
            string psgroupsdata = "";
            // Upserts one group keyed on SelectionFamily. Matching entries are replaced in place
            // and keep their order; the group is appended only when no entry matched.
            List<PS_Group> psGroups = GetPSGroupData(document);
            if (psGroups.Count == 0)
            {
                psgroupsdata += $"{psGroup.SelectionFamily}:{string.Join(";", psGroup.ParameterNames)}|{string.Join(";", psGroup.ChildElements)}";
            }
            else
            {
                bool found = false;
                foreach (PS_Group psg in psGroups)
                {
                    psgroupsdata += string.IsNullOrEmpty(psgroupsdata) ? "" : "#";
                    if (psg.SelectionFamily == psGroup.SelectionFamily)
                    {
                        psgroupsdata += $"{psGroup.SelectionFamily}:{string.Join(";", psGroup.ParameterNames)}|{string.Join(";", psGroup.ChildElements)}";
                        found = true;
                    }
                    else
                    {
                        psgroupsdata += $"{psg.SelectionFamily}:{string.Join(";", psg.ParameterNames)}|{string.Join(";", psg.ChildElements)}";
                    }

                }
                if (!found)
                {
                    psgroupsdata += string.IsNullOrEmpty(psgroupsdata) ? "" : "#";
                    psgroupsdata += $"{psGroup.SelectionFamily}:{string.Join(";", psGroup.ParameterNames)}|{string.Join(";", psGroup.ChildElements)}";
                }
            }
            eStorage.FillStorage(document, eStorage.PSGUID, "PSGroups",  psgroupsdata);
        }

        public static void FillStorage(Document document, string newData)
        {
            // Overwrites the whole Ranges string, so callers must pass the full entry list, not a
            // single range.
            eStorage.FillStorage(document, eStorage.RangesGUID, "Ranges", newData);
        }
        public static void FillVisibleData(Element element, string newData)
        {
            // Stored on the element itself rather than on project information.
            eStorage.FillStorage(element.Document, eStorage.VisibleGUID, element, "Visible", newData);
        }
    }
}
