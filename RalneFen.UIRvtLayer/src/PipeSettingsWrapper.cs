/*
 * Builds, loads, saves and applies pipe settings definitions for Revit MEP curve types. A
 * definition comes from the fixed XPress RVS builder, from JSON text, or from JSON files picked in
 * a dialog, and can be written back to a JSON file named after its type. Each Create method first
 * calls AddFamilyContainersFromLocalStorage, which fills the definition's FamilyContainers from
 * the content store for every non-segment routing rule unless containers are already present. It
 * then has PipeSettingsHelper get or create the type inside a committed transaction. The class
 * keeps no state between calls.
 */
using Autodesk.Revit.DB;
using Autodesk.Windows;
using CodeHollow.FeedReader;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using RalneFen.CloudServices;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.MEPHelper;
using RalneFen.RevitLayer;
using RalneFen.Util;
using RalneFen.WinRegistry;
using Forms = System.Windows.Forms;

namespace RalneFen.UIRvtLayer
{
    public class PipeSettingsWrapper
    {
        /// <summary>
        /// Builds a new definition on each call, so callers may change the result without affecting
        /// later calls.
        /// </summary>
        public PipeSettingsDefinition GetXPressRVSSettings()
        {
            PipeSettingsDefinition psDef = new PipeSettingsDefinition()
            {
                PipeTypeName = @"XPress RVS",
                PreferredJunctionType = TMJunctionType.Tee
            };

            PipeSegmentDefinition segDef = new PipeSegmentDefinition();
            //MaterialDefinition
            MaterialDefinition matDef = new MaterialDefinition()
            {
                MaterialName = @"RVS",
                Shininess = 128,
                RGBColor = @"82,82,81",
                Smoothness = 90,
                Transparency = 0
            };
            psDef.MaterialDefinition = matDef;

            //PipeSegmentDefinition
            segDef.MaterialName = @"RVS";
            // The segment's material and schedule names are the same strings the Segments routing
            // rule below uses, so changing one without the other leaves that rule naming values
            // this definition does not carry.
            segDef.PipeScheduleTypeName = @"XPress";
            
            //MepSizeDefinitions
            List<MepSizeDefinition> mepSizeDefs = new List<MepSizeDefinition>()
            {                
                new MepSizeDefinition(15,15,13),
                new MepSizeDefinition(18,18,16),
                new MepSizeDefinition(22,22,19.6),
                new MepSizeDefinition(28,28,25.6),
                new MepSizeDefinition(35,35,32),
                new MepSizeDefinition(42,42,39),
                new MepSizeDefinition(54,54,51),
                new MepSizeDefinition(65,76.1,72.1),
                new MepSizeDefinition(80,88.9,84.9),
                new MepSizeDefinition(108,108,104)
            };
            // Ten sizes from 15 to 108; up to 54 the first two values of each entry are equal,
            // from 65 on they differ, e.g. 65 against 76.1 and 80 against 88.9.
            segDef.MepSizeDefinitions = mepSizeDefs;

            //PipeSettingsDefinition
            psDef.PipeSegmentDefinition = segDef;


            //RoutingRuleDefinitions
            List<RoutingRuleDefinition> rrDefs = new List<RoutingRuleDefinition>()
            {
                new RoutingRuleDefinition(TMRoutingPreferenceRuleGroupType.Segments,"RVS","XPress",15,108),
                new RoutingRuleDefinition(TMRoutingPreferenceRuleGroupType.Elbows,"5-_ETIM_hulpstuk bocht","OBNENIA Bocht XPress mof RVS"),
                new RoutingRuleDefinition(TMRoutingPreferenceRuleGroupType.Tees,"5-_ETIM_hulpstuk T","OBNENIA T-Stuk XPress mof RVS"),
                new RoutingRuleDefinition(TMRoutingPreferenceRuleGroupType.Transitions,"5-_ETIM_verloopstuk","OBNENIA Verloop XPress mof_spie RVS"),
                new RoutingRuleDefinition(TMRoutingPreferenceRuleGroupType.Unions,"5-_ETIM_koppelstuk","OBNENIA Rechte koppeling XPress mof RVS")
            };
            // Only the Segments rule carries a size range, 15 to 108, matching the first and last
            // entries of the size list; the other four rules give a family and a type, which
            // AddFamilyContainersFromLocalStorage looks up later.
            psDef.RoutingRules = rrDefs;

            return psDef;
        }

        /// <summary>
        /// Returns null for null or empty input; malformed JSON is not caught here, so Newtonsoft's
        /// exception reaches the caller.
        /// </summary>
        public FamilyContainer getFamilyContainerFromJSON(String containerJSON)
        {
            FamilyContainer familyContainer = null;
            if (!string.IsNullOrEmpty(containerJSON))
            {
                familyContainer = JsonConvert.DeserializeObject<FamilyContainer>(containerJSON);
            }
            return familyContainer;
        }

        public MEPCurveType CreatePipeType(Document doc, PipeSettingsDefinition pipeSettingsDefinition)
        {
            MEPCurveType mctype = null;
            PipeSettingsHelper pipeSettingsHelper = new PipeSettingsHelper(doc);
            // Runs before the transaction starts, so the store lookups happen outside it; false
            // keeps any containers the definition already holds.
            this.AddFamilyContainersFromLocalStorage(pipeSettingsDefinition,false);
            using (Transaction transaction = new Transaction(doc, "Create PipeType"))
            {
                // If the helper throws, Commit is never reached and disposing the started
                // transaction rolls back its changes.
                transaction.Start();
                mctype = pipeSettingsHelper.GetOrCreatePipeType(pipeSettingsDefinition);
                transaction.Commit();
            }
            return mctype;
        }

        public MEPCurveType CreateDuctType(Document doc, PipeSettingsDefinition pipeSettingsDefinition)
        {
            MEPCurveType mctype = null;
            PipeSettingsHelper pipeSettingsHelper = new PipeSettingsHelper(doc);
            // Same sequence as CreatePipeType, only the helper call and the transaction name
            // differ.
            this.AddFamilyContainersFromLocalStorage(pipeSettingsDefinition, false);
            using (Transaction transaction = new Transaction(doc, "Create DuctType"))
            {
                transaction.Start();
                mctype = pipeSettingsHelper.GetOrCreateDuctType(pipeSettingsDefinition);
                transaction.Commit();
            }
            return mctype;
        }

        public MEPCurveType CreateCableTrayType(Document doc, PipeSettingsDefinition pipeSettingsDefinition)
        {
            MEPCurveType mctype = null;
            PipeSettingsHelper pipeSettingsHelper = new PipeSettingsHelper(doc);
            // Same sequence again, for cable tray types.
            this.AddFamilyContainersFromLocalStorage(pipeSettingsDefinition, false);
            using (Transaction transaction = new Transaction(doc, "Create CableTrayType"))
            {
                transaction.Start();
                mctype = pipeSettingsHelper.GetOrCreateCableTrayType(pipeSettingsDefinition);
                transaction.Commit();
            }
            return mctype;
        }

        /// <summary>
        /// Changes the passed definition in place and returns nothing; a null definition is
        /// ignored.
        /// </summary>
        public void AddFamilyContainersFromLocalStorage(PipeSettingsDefinition pipeSettingsDefinition, bool doOverwrite)
        {
            if (pipeSettingsDefinition == null) { return; }
            // Without overwrite, a definition with at least one container is left alone; with
            // overwrite, the list is still only replaced if the lookup below finds something.
            if (!doOverwrite && pipeSettingsDefinition.FamilyContainers != null && pipeSettingsDefinition.FamilyContainers.Count > 0) { return; }

            List<FamilyContainer> familyContainers = new List<FamilyContainer>();
            ContainerStorageHelper storageHelper = new ContainerStorageHelper(Global.GetContentFolder(), false, Global.Language, Global.StandardName);
            foreach (RoutingRuleDefinition ruleDef in pipeSettingsDefinition.RoutingRules)
            {
                // Segment rules name a material and a schedule rather than a family and a type, so
                // they are not looked up in the store.
                if (!ruleDef.GroupType.Equals(TMRoutingPreferenceRuleGroupType.Segments))
                {
                    // Rules whose family and type are not found in the store add nothing, so the
                    // result can be shorter than the number of rules.
                    FamilyContainer familyContainer = storageHelper.GetMidFamilyFromStore(ruleDef.FamilyName, ruleDef.TypeName);
                    if (familyContainer != null)
                    {
                        familyContainers.Add(familyContainer);
                    }
                }
            }
            // An empty result keeps the existing list, so a lookup that finds nothing never clears
            // containers.
            if (familyContainers.Count > 0)
            {
                pipeSettingsDefinition.FamilyContainers = familyContainers;
            }
        }

        public PipeSettingsDefinition getPipeSettingsDefinitionFromJSON(String definitionJSON)
        {
            PipeSettingsDefinition des = null;
            // Null or empty text returns null without calling the deserializer.
            if (String.IsNullOrEmpty(definitionJSON)) { return des; }
            des = JsonConvert.DeserializeObject<PipeSettingsDefinition>(definitionJSON);
            return des;
        }

        public String getPipeSettingsDefinitionJSON(PipeSettingsDefinition pipeSettingsDefinition)
        {
            String json = String.Empty;
            // A null definition yields an empty string rather than the JSON text "null".
            if (pipeSettingsDefinition == null) { return json; }
            json = JsonConvert.SerializeObject(pipeSettingsDefinition);
            return json;
        }

        /// <summary>
        /// Returns null when the dialog is not confirmed with OK, otherwise a list that holds only
        /// the files that parsed into a definition and may be empty.
        /// </summary>
        public List<PipeSettingsDefinition> GetPipeSettingsDefinitions(Boolean selectMultiple = true)
        {
            List<PipeSettingsDefinition> psDefs = null;
            Forms.OpenFileDialog dlg = new Forms.OpenFileDialog();
            dlg.AddExtension = true;
            dlg.DefaultExt = "json";
            dlg.Filter = "JSON (*.json)|*.json";
            dlg.Multiselect = selectMultiple;
            if (selectMultiple)
            {
                dlg.Title = "Open one or more PipeSettingsDefinition JSON file(s)";
            }
            else
            {
                dlg.Title = "Open PipeSettingsDefinition JSON file";
            }
            // The dialog's owner is the Revit main window taken from the application stored in
            // RevitLayerGlobal.
            if (dlg.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication)).Equals(Forms.DialogResult.OK))
            {
                psDefs = new List<PipeSettingsDefinition>();
                foreach (String fileName in dlg.FileNames)
                {
                    StreamReader sr = new StreamReader(fileName);
                    String psjson = sr.ReadToEnd();
                    sr.Close();
                    // Empty files and files whose JSON deserializes to null are skipped; malformed
                    // JSON still throws and ends the whole load.
                    if (!String.IsNullOrEmpty(psjson))
                    {
                        PipeSettingsDefinition psdef = getPipeSettingsDefinitionFromJSON(psjson);
                        if (psdef != null)
                        {
                            psDefs.Add(psdef);
                        }
                    }
                }
            }
            return psDefs;
        }
        
        /// <summary>
        /// Returns false only for a null definition or empty JSON; file errors are thrown rather
        /// than reported through the return value.
        /// </summary>
        public Boolean SavePipeSettingsDefinition(PipeSettingsDefinition pipeSettingsDefinition, String pathName)
        {
            Boolean success = false;
            if (pipeSettingsDefinition == null) { return success; }

            String serializeResult = JsonConvert.SerializeObject(pipeSettingsDefinition, Formatting.Indented);
            if (String.IsNullOrEmpty(serializeResult)) { return success; }
            // The file name is built from the cleaned PipeTypeName, the Shape and an optional flex
            // suffix, e.g. name_Shape.json, or name_Shape_flex.json when IsFlex is set, so two
            // definitions differing only in flex get separate files.
            String filePath = Path.Combine(pathName, String.Format("{0}_{1}", pipeSettingsDefinition.PipeTypeName.ReplaceIllegalChars(), pipeSettingsDefinition.Shape) + (pipeSettingsDefinition.IsFlex ? "_flex" : "") + ".json");
            IOHelper.CheckOrCreatePath(filePath);
            // Any existing file with that name is deleted first, so saving the same definition
            // again replaces its earlier output.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            StreamWriter sw = new StreamWriter(filePath);
            sw.Write(serializeResult);
            sw.Close();
            success = true;
            return success;
        }
    }
}
