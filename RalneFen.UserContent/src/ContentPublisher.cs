/*
 * Publishes Revit content from the open model into a local user content library, and refreshes
 * library records from their cloud sources. A caller first fills the selection with SetSelection,
 * SetSymbols, SetFamilyContainers or SetFamilyContainerDict, then calls CreateContentItems. That
 * method checks the library for records that already match, and the user or a stored answer
 * decides per family or group whether to overwrite, update search keys or skip. It then deletes
 * the records chosen for replacement and writes a new ContentItem plus its files for each
 * remaining element. UpdateContentItems instead fetches current container data for existing
 * records, downloads files whose blobs are newer and rewrites records that changed. Selection
 * collections, existence results, overwrite answers stored from the dialogs and the progress form
 * are instance fields shared by these passes, so one instance carries answers from one family to
 * the next.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Galritra.Controls;
using Obsatia.Technics.Catalog;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalneFen.CloudServices;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.IO;
using RalneFen.IO.CsvParser;
using RalneFen.MEPHelper;
using RalneFen.Revit20xx;
using RalneFen.RevitLayer;
using RalneFen.Drawing;
using RalneFen.UI;

using IOHelper = RalneFen.IO.IOHelper;

namespace RalneFen.UserContent
{
   using Logging = RalneFen.Logging.Logging;
   /// <summary>
   /// Holds one publishing session. Selection, existence results and stored overwrite answers live
   /// on the instance, so several calls on the same object share them. All work, dialogs and
   /// progress updates run on the caller's thread, and Application.DoEvents lets the progress form
   /// repaint between steps.
   /// </summary>
   public class ContentPublisher
   {
      #region Properties

      #region Private Fields

      /// <summary>
      /// Source of the pre-selection, and the document whose families are opened for editing and
      /// whose element ids are resolved.
      /// </summary>
      private UIDocument m_uiDocument;
      /// <summary>
      /// Library index rooted at m_basePath. It answers existence queries and is used to save,
      /// update and delete records.
      /// </summary>
      private ContentStore m_contentStore;
      /// <summary>
      /// Writes container files into the library and supplies the file names that
      /// DoesFamilyContainerExists matches against FamilyContainerPath. LastContainerFullName is
      /// read right after each AddToStore call, so the two calls must stay together.
      /// </summary>
      private ContainerStorageHelper m_containerStorageHelper;
      /// <summary>
      /// Answer for families whose library records have types absent from the model. Ask shows
      /// AskMissingTypesReplacement, OverwriteNone drops the family from the selection, and any
      /// other value deletes the records of the missing types. It changes only when the user ticks
      /// the verification box.
      /// </summary>
      private ExistingItemOverwriteOption m_missingTypesOverwrite;
      /// <summary>
      /// Set to OverwriteAll, OverwriteNone or CreateForThisVersion from a ticked family dialog.
      /// The automatic decision in GetExistingItemsInSelection reads only OverwriteAll, which there
      /// turns into Yes.
      /// </summary>
      private ExistingItemOverwriteOption m_existingFamilyOverwrite;
      /// <summary>
      /// Stored answer for families whose type also exists. OverwriteAll maps to Yes when
      /// FamilyAndTypeExists is in the family's combined flags.
      /// </summary>
      private ExistingItemOverwriteOption m_existingFamilySymbolOverwrite;
      /// <summary>
      /// OverwriteAll maps to CommandLink2 (overwrite in all standards) when any matching record
      /// belongs to another standard.
      /// </summary>
      private ExistingItemOverwriteOption m_existingFamilySymbolInOtherStandardOverwrite;
      /// <summary>
      /// OverwriteAll applies when search keys differ. It maps to CommandLink3 if an earlier stored
      /// answer already set a result, otherwise to CommandLink1.
      /// </summary>
      private ExistingItemOverwriteOption m_existingFamilySymbolOtherKeysOverwrite;
      /// <summary>
      /// Group counterpart of the family overwrite option. It is set from a ticked group dialog and
      /// read by GetExistingItemsInGroups, where OverwriteAll forces Yes.
      /// </summary>
      private ExistingItemOverwriteOption m_existingGroupOverwrite;
      /// <summary>
      /// Group counterpart of the other-standard option. OverwriteAll maps to CommandLink2 when a
      /// matching group record is in another standard.
      /// </summary>
      private ExistingItemOverwriteOption m_existingGroupInOtherStandardOverwrite;
      /// <summary>
      /// Group counterpart of the other-keys option. OverwriteAll maps to CommandLink3 after an
      /// earlier stored answer, otherwise to CommandLink1.
      /// </summary>
      private ExistingItemOverwriteOption m_existingGroupOtherKeysOverwrite;
      /// <summary>
      /// Progress window created in the using blocks of CreateContentItems and UpdateContentItems.
      /// The existence scans advance SpecificItemCurrentValue on it, so they rely on running inside
      /// CreateContentItems while the form is live.
      /// </summary>
      private ProgressDoubleForm m_frmProgress;

      #endregion

      #region Public Properties

      /// <summary>
      /// Entries read 'Family - Type', 'Revit group - Name' or 'Standard: Name - Type'.
      /// CreateContentItems puts a new list in place at its start, so a reference taken earlier no
      /// longer sees later failures. UpdateContentItems clears the current list instead.
      /// </summary>
      public IList<string> FailedItems { get { return m_failedItems; } }

      #region Private Properties

      /// <summary>
      /// Selected types grouped by family name, and within one key each type name appears once.
      /// GetExistingItemsInSelection removes whole family entries when a family is skipped.
      /// </summary>
      private Dictionary<string, IList<FamilySymbol>> m_selectedSymbols = new Dictionary<string, IList<FamilySymbol>>();
      /// <summary>
      /// Groups to publish. GetExistingItemsInGroups removes a group answered No and clears the
      /// whole list on Cancel.
      /// </summary>
      private IList<Group> m_selectedGroups = new List<Group>();
      /// <summary>
      /// Containers paired with the id of a FamilySymbol in the current document. The existence
      /// scan compares them with RvtFamily records, and the container-plus-symbol overload of
      /// CreateContentItem publishes them.
      /// </summary>
      private Dictionary<FamilyContainer, ElementId> m_familyContainerDict = new Dictionary<FamilyContainer, ElementId>();
      /// <summary>
      /// Containers published without a model element. The existence scan compares them with
      /// MIDENORfaFamily records.
      /// </summary>
      private IList<FamilyContainer> m_familyContainers = new List<FamilyContainer>();
      /// <summary>
      /// Library root ending in a directory separator. Relative paths are made by removing this
      /// prefix with string.Replace, so it must match the start of every full path built here.
      /// </summary>
      private string m_basePath = string.Empty;
      /// <summary>
      /// Family ids whose .rfa was saved successfully during the current CreateContentItems call.
      /// Later types of the same family skip the save and reuse the file.
      /// </summary>
      private IList<ElementId> m_processedFamilies = new List<ElementId>();
      /// <summary>
      /// Group ids published so far. CreateContentItems never resets it, so a group already
      /// published through this instance is skipped on later calls.
      /// </summary>
      private IList<ElementId> m_processedGroups = new List<ElementId>();
      /// <summary>
      /// Keeps 'FamilyContainers-ContentItem Existance' dictionary per FamilyContainer.
      /// </summary>
      private Dictionary<FamilyContainer, Dictionary<ContentItem, ContentItemExistance>> m_existingFamilyContainers = 
         new Dictionary<FamilyContainer, Dictionary<ContentItem, ContentItemExistance>>();
      /// <summary>
      /// Keeps 'FamilySymbols-ContentItem Existance' dictionary per FamilySymbol.
      /// </summary>
      private Dictionary<FamilySymbol, Dictionary<ContentItem, ContentItemExistance>> m_existingFamilySymbols = 
         new Dictionary<FamilySymbol, Dictionary<ContentItem, ContentItemExistance>>();
      /// <summary>
      /// Keeps 'Revit Group-ContentItem Existence' dictionary per Revit Group name.
      /// </summary>
      private Dictionary<string, Dictionary<ContentItem, ContentItemExistance>> m_existingGroups = 
         new Dictionary<string, Dictionary<ContentItem, ContentItemExistance>>();
      /// <summary>
      /// Backing list for FailedItems, appended to by CreateContentItems and UpdateContentItems.
      /// </summary>
      private IList<string> m_failedItems = new List<string>();

      #endregion

      #endregion


      #endregion


      #region Constructor
      /// <summary>
      /// Requires Global.UserContentPath to be set. The separator is added by assigning back to
      /// that global, so GetFamilyContainerFromItem, which combines the global with relative paths,
      /// sees the same root as m_basePath.
      /// </summary>
      public ContentPublisher(UIDocument uiDocument)
      {
         m_uiDocument = uiDocument;
         // The library path is normalised to end in a directory separator. Later code strips m_basePath from
         // full paths to store relative paths, which relies on this form.
         if (!Global.UserContentPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            Global.UserContentPath += Path.DirectorySeparatorChar;

         // m_basePath is a string captured once here, so later changes to Global.UserContentPath
         // do not move the paths this instance builds.
         m_basePath = Global.UserContentPath;
         m_contentStore = new ContentStore(m_basePath);
         // Container files are stored under "MIDENO\FC" inside the library.
         m_containerStorageHelper = new ContainerStorageHelper(Path.Combine(m_basePath, "MIDENO", "FC"), false, Global.Language, string.Empty);
      }

      #endregion Constructor


      #region Methods

      public void SetFamilyContainerDict(Dictionary<FamilyContainer, ElementId> familyContainerDict)
      {
         // Stores the caller's dictionary reference, not a copy. Changes the caller makes before
         // CreateContentItems are seen by the next run.
         m_familyContainerDict = familyContainerDict;
      }

      public void SetFamilyContainers(IList<FamilyContainer> familyContainers)
      {
         // Stores the caller's list reference. GetExistingItemsInContainers iterates a ToList copy
         // of it, and CreateContentItems iterates it directly.
         m_familyContainers = familyContainers;
      }

      public string SetSelection()
      {
         // Returns an empty string on success and the error text when nothing is selected.
         string errorText = string.Empty;

         PreSelection preSelect = new PreSelection(m_uiDocument);
         IList<Element> selList = preSelect.GetElements(false);

         // The check comes before the selections are reset, so an empty pick leaves the previous
         // groups and symbols in place.
         if(selList.Count.Equals(0))
         {
            errorText = "No elements in selection";
            return errorText;
         }

         m_selectedGroups = new List<Group>();
         m_selectedSymbols = new Dictionary<string, IList<FamilySymbol>>();
         // Elements of other kinds are ignored. Example: two instances of type T1 and one of T2 in
         // family F give m_selectedSymbols['F'] = [T1, T2].
         foreach (Element element in selList)
         {
            if (element is Group)
            {
               m_selectedGroups.Add(element as Group);
            }
            else if (element is FamilySymbol || element is FamilyInstance)
            {
               // Instances contribute their type, so placed instances and picked types end up in
               // the same per-family list.
               FamilySymbol symbol = element is FamilySymbol ? element as FamilySymbol : ((FamilyInstance)element).Symbol;
               string key = symbol.Family.Name;

               if (!m_selectedSymbols.ContainsKey(key))
                  m_selectedSymbols.Add(key, new List<FamilySymbol>());

               // Removes duplicates by type name within the family key, not by element identity.
               if (m_selectedSymbols[key].Where(item => item.Name.Equals(symbol.Name)).FirstOrDefault() == null)
                  m_selectedSymbols[key].Add(symbol);
            }
            else if (element is IndependentTag || element is SpatialElementTag)
            {
               // Tags are resolved to their element type through ELEM_TYPE_PARAM. A missing value,
               // or a type that is not a FamilySymbol, is skipped.
               object type = RvtInterface.GetParameterValue(element, RevitBuiltInParameter.ELEM_TYPE_PARAM);
               if (type != null)
               {
                  FamilySymbol symbol = DocumentClasses.GetElement(element.Document, type as ElementId) as FamilySymbol;
                  if (symbol != null)
                  {
                     string key = symbol.Family.Name;

                     if (!m_selectedSymbols.ContainsKey(key))
                        m_selectedSymbols.Add(key, new List<FamilySymbol>());

                     if (m_selectedSymbols[key].Where(item => item.Name.Equals(symbol.Name)).FirstOrDefault() == null)
                        m_selectedSymbols[key].Add(symbol);
                  }
               }
            }
         }

         return errorText;
      }

      public string SetSymbols(IList<FamilySymbol> familySymbols)
      {
         // Same grouping as SetSelection for a supplied list. Groups and containers are not reset,
         // and the returned text is always empty.
         string errorText = string.Empty;

         m_selectedSymbols = new Dictionary<string, IList<FamilySymbol>>();
         foreach (FamilySymbol symbol in familySymbols)
         {
            string key = symbol.Family.Name;

            if (!m_selectedSymbols.ContainsKey(key))
               m_selectedSymbols.Add(key, new List<FamilySymbol>());

            if (m_selectedSymbols[key].Where(item => item.Name.Equals(symbol.Name)).FirstOrDefault() == null)
               m_selectedSymbols[key].Add(symbol);
         }

         return errorText;
      }

      /// <summary>Creates Content records of selected item that are to be saved in the new library.</summary>
      /// <param name="standardName">Standard name text.</param>
      /// <param name="searchKeys">Manually configured search keys.</param>
      public IList<ContentItem> CreateContentItems(string standardName, string searchKeys)
      {
         // Runs in two progress steps. Step one runs only when the library exists: it checks the
         // selection against existing records and may shrink the selection and delete records, and
         // a Cancel in the family check ends the run with an empty list. Step two creates items
         // for symbols, then groups, then container pairs, then loose containers. It deletes the
         // existing records recorded in step one just before each replacement. Items that fail go
         // to FailedItems and are left out of the returned list.
         IList<ContentItem> returnList = new List<ContentItem>();

         // With all four sources empty there is nothing to publish, and no progress form is shown.
         if(m_selectedSymbols.Count.Equals(0) && m_selectedGroups.Count.Equals(0) && m_familyContainerDict.Count.Equals(0) && m_familyContainers.Count.Equals(0))
            return returnList;

         // One progress tick per symbol, group and container. Example: two families with 3 and 1
         // selected types, 1 group and 2 containers give 3 + 1 + 1 + 2 = 7.
         int totalCount = m_selectedGroups.Count + m_familyContainerDict.Count + m_familyContainers.Count;
         foreach (KeyValuePair<string, IList<FamilySymbol>> kvpFamilySymbol in m_selectedSymbols)
         {
            totalCount += kvpFamilySymbol.Value.Count;
         }

         // The form is disposed when the block ends, including on the early return after Cancel.
         // The field still refers to the disposed form afterwards.
         using (m_frmProgress = new ProgressDoubleForm())
         {
            m_frmProgress.Caption = RalneFenResourceManager.GetResourceString("TitleProgress");
            m_frmProgress.OverallMaxValue = 2;
            m_frmProgress.OverallProgressDescription = RalneFenResourceManager.GetResourceString("NumberOfSteps") + " {0}/{1}";
            m_frmProgress.OverallCurrentValue = 1;
            m_frmProgress.Show();
            // Lets the newly shown form paint before the scan below keeps the thread busy.
            Application.DoEvents();
            m_frmProgress.SpecificItemProgressDescription = RalneFenResourceManager.GetResourceString("CheckingSelectionInExisting") + " {0}/{1}";
            m_frmProgress.SpecificItemMaxValue = totalCount;
            m_frmProgress.SpecificItemCurrentValue = 0;

            // Without a library there is nothing to compare. The existence dictionaries then keep
            // the values from construction or from an earlier call.
            if (m_contentStore.LibraryExists())
            {
               Result result = GetExistingItemsInSelection(standardName, searchKeys);
               // Families handled earlier in the scan may already have had records deleted by this
               // point. Nothing is created on this path.
               if (result == Result.Cancelled)
                  return returnList;

               // The container and group scans run only after the family scan succeeded. The group
               // scan can itself empty m_selectedGroups on Cancel, and then the group loop below
               // does nothing.
               m_existingFamilyContainers = GetExistingItemsInContainers(standardName, searchKeys);
               m_existingGroups = GetExistingItemsInGroups(standardName, searchKeys);
            }

            m_frmProgress.OverallCurrentValue = 2;
            Application.DoEvents();

            // Reset per run so that writeFamily depends only on this run's saves.
            m_processedFamilies = new List<ElementId>();
            m_failedItems = new List<string>();
            // The counter starts at 1 and is shown before each item. The same resource text serves
            // as progress label and as status-bar format, and string.Format fills {0} and {1} only
            // if the text has those placeholders.
            int specificItemCounter = 1; string description = RalneFenResourceManager.GetResourceString("CreatingLibraryContentItems");
            m_frmProgress.OverallProgressDescription     = description;
            m_frmProgress.SpecificItemProgressDescription = description;
            m_frmProgress.SpecificItemMaxValue = totalCount;
            m_frmProgress.SpecificItemCurrentValue = 0;
            foreach (IList<FamilySymbol> symbols in m_selectedSymbols.Values)
            {
               foreach (FamilySymbol symbol in symbols)
               {
                  m_frmProgress.SpecificItemCurrentValue = specificItemCounter;
                  Application.DoEvents();
                  NativeMethods.SetStatusBarText(string.Format(description, specificItemCounter, totalCount));

                  // The first type of a family saves the .rfa and lookup table, and later types
                  // link them. Example: types A and B of family F, where A saves F.rfa and B only
                  // links it. If A fails, F is not marked, so B tries the save again.
                  bool writeFamily = !m_processedFamilies.Contains(symbol.Family.Id);

                  ContentItem item = CreateContentItem(standardName, searchKeys, symbol, writeFamily);
                  specificItemCounter++;
                  if (item == null)
                  {
                     m_failedItems.Add(string.Format("{0} - {1}",symbol.Family.Name, symbol.Name));
                     continue;
                  }

                  // Marked only after success, so a failed save does not stop a later type from
                  // writing the family.
                  m_processedFamilies.Add(symbol.Family.Id);
                  returnList.Add(item);
               }
            }

            if(m_selectedGroups.Count > 0)
            {
               // The active view's zoom rectangle is captured before the groups are saved. It is
               // restored after the loop if at least two corners were obtained.
               UIView view = RvtInterface.GetUIView(RevitLayerGlobal.RevObj.Document.ActiveView);
               IList<XYZ> zoomCorners = new List<XYZ>();
               if (view != null)
               {
                  zoomCorners = view.GetZoomCorners();
               }
               foreach (Group group in m_selectedGroups)
               {
                  m_frmProgress.SpecificItemCurrentValue = specificItemCounter;
                  Application.DoEvents();
                  NativeMethods.SetStatusBarText(string.Format(description, specificItemCounter, totalCount));

                  // A skipped group does not advance specificItemCounter.
                  if (m_processedGroups.Contains(group.Id))
                     continue;
                     
                  // Only the records left after the decision in GetExistingItemsInGroups are
                  // deleted. The lookup is by group name, matching how that scan keys its result.
                  if (m_existingGroups.ContainsKey(group.Name))
                  {
                     Dictionary<ContentItem, ContentItemExistance> existingItems = m_existingGroups[group.Name];
                     m_contentStore.DeleteItems((from existingItem in existingItems select existingItem.Key).ToList(), true);
                  }

                  ContentItem item = CreateContentItem(standardName, searchKeys, group);
                  specificItemCounter++;

                  // A null result means the group file could not be saved or an exception was
                  // logged.
                  if (item == null)
                  {
                     m_failedItems.Add(string.Format("{0} - {1}","Revit group", group.Name));
                     continue;
                  }

                  m_processedGroups.Add(group.Id);
                  returnList.Add(item);
               }

               if (view != null && zoomCorners.Count > 1)
               {
                  view.ZoomAndCenterRectangle(zoomCorners.First(), zoomCorners.Last());
               }
            }
            foreach (KeyValuePair<FamilyContainer, ElementId> kvp in m_familyContainerDict)
            {
               m_frmProgress.SpecificItemCurrentValue = specificItemCounter;
               Application.DoEvents();
               NativeMethods.SetStatusBarText(string.Format(description, specificItemCounter, totalCount));

               FamilyContainer container = kvp.Key;
               // The paired id must resolve to a FamilySymbol in this document. Otherwise the
               // container is skipped without being reported as failed.
               FamilySymbol symbol = DocumentClasses.GetElement(m_uiDocument.Document, kvp.Value) as FamilySymbol;
               if (symbol == null)
                  continue;

               // Replacement is delete-then-create. The records kept by
               // GetExistingItemsInContainers, which already excludes other standards, are removed
               // before the new item is written.
               if (m_existingFamilyContainers.ContainsKey(container))
               {
                  Dictionary<ContentItem, ContentItemExistance> existingItems = m_existingFamilyContainers[container];
                  m_contentStore.DeleteItems((from existingItem in existingItems select existingItem.Key).ToList(), true);
               }

               ContentItem item = CreateContentItem(standardName, searchKeys, container, symbol);
               specificItemCounter++;
               if (item == null)
               {
                  m_failedItems.Add(string.Format("{0} - {1}",symbol.Family.Name, symbol.Name));
                  continue;
               }

               returnList.Add(item);
            }

            foreach (FamilyContainer container in m_familyContainers)
            {
               m_frmProgress.SpecificItemCurrentValue = specificItemCounter;
               Application.DoEvents();
               NativeMethods.SetStatusBarText(string.Format(description, specificItemCounter, totalCount));

               // Null entries are skipped and not reported.
               if (container == null)
                  continue;

               // Same delete-then-create order as for paired containers. The lookup uses the
               // container object as key.
               if (m_existingFamilyContainers.ContainsKey(container))
               {
                  Dictionary<ContentItem, ContentItemExistance> existingItems = m_existingFamilyContainers[container];
                  m_contentStore.DeleteItems((from existingItem in existingItems select existingItem.Key).ToList(), true);
               }

               ContentItem item = CreateContentItem(standardName, searchKeys, container);
               specificItemCounter++;
               if (item == null)
               {
                  m_failedItems.Add(string.Format("{0} - {1}",container.FamilyName, container.TypeName));
                  continue;
               }

               returnList.Add(item);
            }
         }

         return returnList;
      }



      /// <summary>Looks for existence of this selection in the new content library.</summary>
      /// <param name="standardName">Standard name text.</param>
      /// <param name="userKeys">Manually configured search keys.</param>
      /// <returns>Result enumeration value.</returns>
      public Result GetExistingItemsInSelection(string standardName, string userKeys)
      {
         // Get existing family symbols in content library
         foreach (KeyValuePair<string, IList<FamilySymbol>> kvpFamilySymbol in m_selectedSymbols.ToList())
         {
            //family name exists in other standard
            Dictionary<ContentItem, ContentItemExistance> existingItemsInOtherStandard = DoesFamilyExists(kvpFamilySymbol.Key, standardName, userKeys);
            // Library records for this family name, of any type but only UserRvtFamily. With none,
            // the family's ticks are added at once and it passes to creation untouched.
            int existingCount = existingItemsInOtherStandard.Count;
            if(existingCount.Equals(0))
            {
               m_frmProgress.SpecificItemCurrentValue += kvpFamilySymbol.Value.Count();
               Application.DoEvents();
               continue;
            }

            // All types of the family in the model. A library type still present in the model but
            // not selected is therefore not treated as missing.
            IList<FamilySymbol> symbolsInContext = RevitLayer.baseLess.GetFamilySymbols(kvpFamilySymbol.Value.FirstOrDefault().Family);
            // The selected types of this family.
            IList<FamilySymbol> symbolsInBinnen = kvpFamilySymbol.Value;

            IList<string> missingTypes = new List<string>();
            DataTable dtContentItemLookup = null;
            foreach (ContentItem existingContentItem in existingItemsInOtherStandard.Keys)
            {
               // A library type counts as missing when neither the selection nor the model has a
               // type of that name, and the family's lookup table, if linked, has no row for it
               // either.
               if (symbolsInBinnen.Where(item => item.Name.Equals(existingContentItem.TypeName)).FirstOrDefault() == null &&
                     symbolsInContext.Where(item => item.Name.Equals(existingContentItem.TypeName)).FirstOrDefault() == null)
               {
                  // Matches the lookup file that CreateContentItem links as the item path plus
                  // '.txt', where the item path ends in the family name.
                  string lookupTableName = existingContentItem.LinkedFiles.Where(item => item.EndsWith(kvpFamilySymbol.Key + ".txt")).FirstOrDefault();
                  if (string.IsNullOrEmpty(lookupTableName))
                  {
                     missingTypes.Add(existingContentItem.TypeName);
                  }
                  else
                  {
                     // The table is parsed once per family and reused for every later record. If
                     // the file is absent, the next record with a lookup name tries again.
                     if (dtContentItemLookup == null)
                     {
                        string path = Path.Combine(m_basePath, lookupTableName);
                        if (File.Exists(path))
                        {
                           CsvReader reader = new CsvReaderRevit(path, true);
                           dtContentItemLookup = reader.Parse();
                        }
                     }

                     // With no table loaded, the type cannot be confirmed and is counted as
                     // missing.
                     if (dtContentItemLookup != null)
                     {
                        // The type name is placed inside a quoted DataTable filter, with any
                        // apostrophe doubled so the expression stays valid.
                        if (dtContentItemLookup.Select(string.Format("Type = '{0}'",existingContentItem.TypeName.Replace("'", "''"))).FirstOrDefault() == null)
                        {
                           missingTypes.Add(existingContentItem.TypeName);
                        }
                     }
                     else
                     {
                        missingTypes.Add(existingContentItem.TypeName);
                     }
                  }
               }
            }

            // Missing types are settled before the per-type comparison, so a family skipped here
            // never reaches the replace dialog.
            if (missingTypes.Count > 0)
            {
               bool keepTypesInDatabase = false;
               TaskDialogResult tdr;

               // Ask shows the dialog. A stored OverwriteNone or OverwriteAll skips it.
               if (m_missingTypesOverwrite == ExistingItemOverwriteOption.Ask)
               {
                  tdr = AskMissingTypesReplacement(kvpFamilySymbol.Key, missingTypes);
                  // Cancel here stops the scan and returns Cancelled. The families already handled
                  // keep their deletions.
                  if (tdr == TaskDialogResult.Cancel)
                     return Result.Cancelled;

                  // CommandLink1 keeps the library types, so the whole family is left out of this
                  // publish.
                  if (tdr == TaskDialogResult.CommandLink1)
                     keepTypesInDatabase = true;
               }

               // Remove selection of this family if the user wants to keep the existing types
               // Otherwise delete the existing items of the missing types
               if (keepTypesInDatabase || m_missingTypesOverwrite == ExistingItemOverwriteOption.OverwriteNone)
               {
                  // Skipping still advances the progress by the family's type count, keeping the
                  // bar in step with totalCount.
                  m_selectedSymbols.Remove(kvpFamilySymbol.Key);
                  m_frmProgress.SpecificItemCurrentValue += kvpFamilySymbol.Value.Count();
                  Application.DoEvents();
                  continue;
               }
               else
               {
                  // Reached for CommandLink2 or a stored OverwriteAll. It deletes every record of
                  // each missing type for this family, and the records of selected types are
                  // handled below.
                  IList<ContentItem> itemsToDelete = new List<ContentItem>();
                  foreach (string missingType in missingTypes)
                  {
                     itemsToDelete.AddRange(m_contentStore.GetExistingItems(kvpFamilySymbol.Key, missingType, string.Empty));
                  }
                  
                  m_contentStore.DeleteItems(itemsToDelete, true);
               }
            }

            // Exists elements in the selection with same family name
            Dictionary<FamilySymbol, ContentItemExistance> existingTypeItems = new Dictionary<FamilySymbol, ContentItemExistance>();
            // Collects the flags of all selected types. It starts with FamilyExists, so that flag
            // is always in the combined value.
            ContentItemExistance familyExistance = ContentItemExistance.FamilyExists;

            Dictionary<ContentItem, ContentItemExistance> existingItemsInOtherStandardT = new Dictionary<ContentItem, ContentItemExistance>();
            Dictionary<ContentItem, ContentItemExistance> existingItemsInOtherStandardF = new Dictionary<ContentItem, ContentItemExistance>();
            foreach (FamilySymbol familySymbol in symbolsInBinnen)
            {
               // One tick per selected type, which matches the per-symbol count in totalCount.
               m_frmProgress.SpecificItemCurrentValue++;
               Application.DoEvents();

               ContentItemExistance existance = ContentItemExistance.FamilyExists;

               // Are there ContentItems of this FamilySymbol TypeID
               var existingContentItemsT = existingItemsInOtherStandard.Where(item => item.Key.TypeName.Equals(familySymbol.Name)).ToDictionary(t => t.Key, t => t.Value);
               // Splits the family's records into those for this type name (T) and those for other
               // types (F).
               var existingContentItemsF = existingItemsInOtherStandard.Where(item => !item.Key.TypeName.Equals(familySymbol.Name)).ToDictionary(t => t.Key, t => t.Value);
               if (existingContentItemsF != null && existingContentItemsF.Count > 0)
               {
                  existingItemsInOtherStandardF.AddRange(existingContentItemsF, false);
               }

               if (existingContentItemsT != null && existingContentItemsT.Count > 0)
               {
                  // Only records whose type name is selected become candidates for replacement.
                  // Records of other types stay in the library.
                  existingItemsInOtherStandardT.AddRange(existingContentItemsT, false);

                  // If there are, check Standard and UserKeys settings
                  foreach (ContentItemExistance contentItemExistance in (from item in existingContentItemsT select item.Value).Distinct())
                  {
                     // ORs together the standard and search-key flags of every record for this
                     // type.
                     existance |= contentItemExistance;
                  }

                  // check for Revit Version
                  foreach (KeyValuePair<ContentItem, ContentItemExistance> kvp in existingContentItemsT)
                  {
                     // Each record adds one version flag, so a type with records for the current
                     // and another Revit version carries both. AskForFamilyReplacement offers its
                     // version link only when the other-version flag is present without the
                     // same-version one.
                     if (!kvp.Key.RevitVersion.Equals(RvtVersion.RevitVersionNumber))
                     {
                        existance |= ContentItemExistance.FamilyExistsInOtherRevitVersion;
                     }
                     else
                     {
                        existance |= ContentItemExistance.FamilyExistsInSameRevitVersion;
                     }
                  }

                  // Store result of comparison with existing item
                  existingTypeItems.Add(familySymbol, existance);

                  // Add existence of this element to familySymbol existence - to store all different existances
                  familyExistance |= existance;
               }
            }

            // Stored answers are applied in order, and later ones overwrite earlier ones. Example:
            // other-standard and other-keys both OverwriteAll with both flags set gives
            // CommandLink2, then CommandLink3. Because familyExistance always holds FamilyExists,
            // a stored family OverwriteAll forces Yes over the others.
            TaskDialogResult tdr2 = TaskDialogResult.None;
            if (m_existingFamilySymbolInOtherStandardOverwrite == ExistingItemOverwriteOption.OverwriteAll && (familyExistance & ContentItemExistance.ExistsInOtherStandard) == ContentItemExistance.ExistsInOtherStandard)
            {
               tdr2 = TaskDialogResult.CommandLink2;
            }

            if (m_existingFamilySymbolOverwrite == ExistingItemOverwriteOption.OverwriteAll && (familyExistance & ContentItemExistance.FamilyAndTypeExists) == ContentItemExistance.FamilyAndTypeExists)
            {
               tdr2 = TaskDialogResult.Yes;
            }

            if (m_existingFamilySymbolOtherKeysOverwrite == ExistingItemOverwriteOption.OverwriteAll && (familyExistance & ContentItemExistance.ExistsWithDifferentCriteria) == ContentItemExistance.ExistsWithDifferentCriteria)
            {
               if (tdr2 != TaskDialogResult.None) tdr2 = TaskDialogResult.CommandLink3;
               else tdr2 = TaskDialogResult.CommandLink1;
            }

            if (m_existingFamilyOverwrite == ExistingItemOverwriteOption.OverwriteAll && (familyExistance & ContentItemExistance.FamilyExists) == ContentItemExistance.FamilyExists)
            {
               tdr2 = TaskDialogResult.Yes;
            }

            // The user is asked only when no stored answer applies. Ticking the dialog's box then
            // stores an answer for later families.
            if (tdr2 == TaskDialogResult.None)
            {
               tdr2 = AskForFamilyReplacement(kvpFamilySymbol.Key, familyExistance);
            }

            // Yes and CommandLink2 keep records of other standards and replace only those in the
            // current standard.
            if (tdr2 == TaskDialogResult.Yes || tdr2 == TaskDialogResult.CommandLink2)
            {
               foreach (ContentItem item in existingItemsInOtherStandardT.Keys.ToList())
               {
                  if ((existingItemsInOtherStandardT[item] & ContentItemExistance.ExistsInOtherStandard) == ContentItemExistance.ExistsInOtherStandard)
                     existingItemsInOtherStandardT.Remove(item);
               }
            }
            else if (tdr2 == TaskDialogResult.CommandLink1)
            {
               // For all standards with all search Keys
               IList<ContentItem> itemToUpdate = new List<ContentItem>();
               // CommandLink1 updates records in other standards in place with the new search keys
               // instead of deleting them, and the rest are replaced. The key is set on every
               // record, including those deleted afterwards.
               foreach (ContentItem item in existingItemsInOtherStandardT.Keys.ToList())
               {
                  item.UserSearchKeys = userKeys;
                  if ((existingItemsInOtherStandardT[item] & ContentItemExistance.ExistsInOtherStandard) == ContentItemExistance.ExistsInOtherStandard)
                  {
                     existingItemsInOtherStandardT.Remove(item);
                     itemToUpdate.Add(item);
                  }
               }
               m_contentStore.UpdateItems(itemToUpdate);

            }
            else if (tdr2 == TaskDialogResult.CommandLink3)
            {
               // With all standards for all fileds
               foreach (ContentItem item in existingItemsInOtherStandardT.Keys)
               {
                  // CommandLink3 gives every record the new search keys and updates it. The
                  // records stay in the dictionary, so the deletion after the chain also receives
                  // them.
                  item.UserSearchKeys = userKeys;
               }
               m_contentStore.UpdateItems((from item in existingItemsInOtherStandardT select item.Key).ToList());
            }
            else if (tdr2 == TaskDialogResult.CommandLink4)
            {
               // Check Revit Version
               foreach (ContentItem item in existingItemsInOtherStandardT.Keys.ToList())
               {
                  // CommandLink4 keeps only current-version records in the delete list, so copies
                  // for other Revit versions survive next to the new ones.
                  if (!item.RevitVersion.Equals(RvtVersion.RevitVersionNumber))
                  {
                     existingItemsInOtherStandardT.Remove(item);
                  }
               }
            }
            else if (tdr2 == TaskDialogResult.No)
            {
               // No drops the family from publishing and leaves its records unchanged.
               m_selectedSymbols.Remove(kvpFamilySymbol.Key);
               continue;
            }
            else if (tdr2 == TaskDialogResult.Cancel)
            {
               // The family scan stops here. Deletions for families handled before remain.
               return Result.Cancelled;
            }

            // Reached for Yes and CommandLink1 to CommandLink4, and for a None result, such as
            // from AskForFamilyReplacement with an empty family name. Whatever is left in the
            // dictionary is deleted before CreateContentItems writes the new records.
            m_contentStore.DeleteItems((from item in existingItemsInOtherStandardT select item.Key).ToList(), true);
         }


         return Result.Succeeded;
      }

      /// <summary>Looks for existence of the family containers in the new content library.</summary>
      /// <param name="standardName">Standard name text.</param>
      /// <param name="userKeys">Manually configured search keys.</param>
      /// <returns>Existing content items per family container.</returns>
      public Dictionary<FamilyContainer, Dictionary<ContentItem, ContentItemExistance>> GetExistingItemsInContainers(string standardName, string userKeys)
      {
         // No dialog is shown here. Records in other standards are dropped and all others are kept
         // for deletion in CreateContentItems. A container with matches gets an entry even when
         // filtering leaves its dictionary empty.
         Dictionary<FamilyContainer, Dictionary<ContentItem, ContentItemExistance>> existingFamilyContainers =
            new Dictionary<FamilyContainer, Dictionary<ContentItem, ContentItemExistance>>();

         // Get existing family containers in content library
         foreach (FamilyContainer familyContainer in m_familyContainers.ToList())
         {
            // One tick per container, matching the counts in totalCount.
            m_frmProgress.SpecificItemCurrentValue++;
            Application.DoEvents();

            // Loose containers are compared only with MIDENORfaFamily records.
            Dictionary<ContentItem, ContentItemExistance> existingItemsInOtherStandard =
               DoesFamilyContainerExists(familyContainer, standardName, userKeys, RalneFenContentType.MIDENORfaFamily);
            if (existingItemsInOtherStandard.Count > 0)
            {
               foreach (ContentItem item in existingItemsInOtherStandard.Keys.ToList())
               {
                  if ((existingItemsInOtherStandard[item] & ContentItemExistance.ExistsInOtherStandard) == ContentItemExistance.ExistsInOtherStandard)
                     existingItemsInOtherStandard.Remove(item);
               }
               existingFamilyContainers.Add(familyContainer, existingItemsInOtherStandard);
            }
         }

         // Get existing (cloud) elements of selection in content library
         foreach (KeyValuePair<FamilyContainer, ElementId> kvp in m_familyContainerDict)
         {
            m_frmProgress.SpecificItemCurrentValue++;
            Application.DoEvents();

            FamilyContainer familyContainer = kvp.Key;

            // Paired containers are compared only with RvtFamily records.
            Dictionary<ContentItem, ContentItemExistance> existingItemsInOtherStandard =
               DoesFamilyContainerExists(familyContainer, standardName, userKeys, RalneFenContentType.RvtFamily);
            if (existingItemsInOtherStandard.Count > 0)
            {
               foreach (ContentItem item in existingItemsInOtherStandard.Keys.ToList())
               {
                  if ((existingItemsInOtherStandard[item] & ContentItemExistance.ExistsInOtherStandard) == ContentItemExistance.ExistsInOtherStandard)
                     existingItemsInOtherStandard.Remove(item);
               }
               existingFamilyContainers.Add(familyContainer, existingItemsInOtherStandard);
            }
         }

         return existingFamilyContainers;
      }

      /// <summary>Looks for existence of the selected groups in the new content library.</summary>
      /// <param name="standardName">Standard name text.</param>
      /// <param name="userKeys">Manually configured search keys.</param>
      /// <returns>Existing content items per group name.</returns>
      public Dictionary<string, Dictionary<ContentItem, ContentItemExistance>> GetExistingItemsInGroups(string standardName, string userKeys)
      {
         // Decides for each selected group which existing RevitGroup records CreateContentItems
         // deletes before publishing again, asking the user unless a stored group answer applies.
         // Groups answered No are removed from m_selectedGroups. Cancel clears both the result and
         // the selection, so no group is published, while family and container publishing
         // continues.
         Dictionary<string, Dictionary<ContentItem, ContentItemExistance>> existingGroups = new Dictionary<string, Dictionary<ContentItem, ContentItemExistance>>();

         // Get existing groups in content library
         foreach (Group group in m_selectedGroups.ToList())
         {
            m_frmProgress.SpecificItemCurrentValue++;
            Application.DoEvents();

            //group name exists in other standard
            Dictionary<ContentItem, ContentItemExistance> existingItemsInOtherStandard = DoesGroupExists(group, standardName, userKeys, RalneFenContentType.RevitGroup);
            int existingCount = existingItemsInOtherStandard.Count;
            if (existingCount.Equals(0))
            {
               continue;
            }

            // Starts with FamilyExists, so a stored m_existingGroupOverwrite of OverwriteAll
            // always turns the result into Yes.
            ContentItemExistance contentItemExistance = ContentItemExistance.FamilyExists;
            foreach (ContentItem existingContentItem in existingItemsInOtherStandard.Keys.ToList())
            {
               contentItemExistance |= existingItemsInOtherStandard[existingContentItem];
            }

            TaskDialogResult tdr = TaskDialogResult.None;
            // Same order of stored answers as for families. Later matches overwrite earlier ones.
            if (m_existingGroupInOtherStandardOverwrite == ExistingItemOverwriteOption.OverwriteAll && (contentItemExistance & ContentItemExistance.ExistsInOtherStandard) == ContentItemExistance.ExistsInOtherStandard)
            {
               tdr = TaskDialogResult.CommandLink2;
            }

            if (m_existingGroupOtherKeysOverwrite == ExistingItemOverwriteOption.OverwriteAll && (contentItemExistance & ContentItemExistance.ExistsWithDifferentCriteria) == ContentItemExistance.ExistsWithDifferentCriteria)
            {
               if (tdr != TaskDialogResult.None) tdr = TaskDialogResult.CommandLink3;
               else tdr = TaskDialogResult.CommandLink1;
            }

            if (m_existingGroupOverwrite == ExistingItemOverwriteOption.OverwriteAll && (contentItemExistance & ContentItemExistance.FamilyExists) == ContentItemExistance.FamilyExists)
            {
               tdr = TaskDialogResult.Yes;
            }

            if (tdr == TaskDialogResult.None)
            {
               // Asked only when no stored answer applied. A ticked box stores the choice for
               // later groups.
               tdr = AskForGroupReplacement(group.Name, contentItemExistance);
            }

            // Yes and CommandLink2 keep other-standard records. A group enters the result only if
            // records remain to delete.
            if (tdr == TaskDialogResult.Yes || tdr == TaskDialogResult.CommandLink2)
            {
               foreach (ContentItem item in existingItemsInOtherStandard.Keys.ToList())
               {
                  if ((existingItemsInOtherStandard[item] & ContentItemExistance.ExistsInOtherStandard) == ContentItemExistance.ExistsInOtherStandard)
                     existingItemsInOtherStandard.Remove(item);
               }
               if (existingItemsInOtherStandard.Count > 0)
               {
                  existingGroups.Add(group.Name, existingItemsInOtherStandard);
               }
            }
            else if (tdr == TaskDialogResult.CommandLink1)
            {
               // For all standards with all search Keys
               IList<ContentItem> itemToUpdate = new List<ContentItem>();
               // CommandLink1 updates other-standard records with the new keys and removes them
               // from deletion. The remaining records are replaced.
               foreach (ContentItem item in existingItemsInOtherStandard.Keys.ToList())
               {
                  item.UserSearchKeys = userKeys;
                  if ((existingItemsInOtherStandard[item] & ContentItemExistance.ExistsInOtherStandard) == ContentItemExistance.ExistsInOtherStandard)
                  {
                     existingItemsInOtherStandard.Remove(item);
                     itemToUpdate.Add(item);
                  }
               }

               m_contentStore.UpdateItems(itemToUpdate);

               if (existingItemsInOtherStandard.Count > 0)
               {
                  existingGroups.Add(group.Name, existingItemsInOtherStandard);
               }
            }
            else if (tdr == TaskDialogResult.CommandLink3)
            {
               // With all standards for all fileds
               foreach (ContentItem item in existingItemsInOtherStandard.Keys)
               {
                  // CommandLink3 updates all records with the new keys, and all stay registered
                  // for deletion.
                  item.UserSearchKeys = userKeys;
               }
               m_contentStore.UpdateItems((from item in existingItemsInOtherStandard select item.Key).ToList());

               existingGroups.Add(group.Name, existingItemsInOtherStandard);
            }
            else if (tdr == TaskDialogResult.CommandLink4)
            {
               // Check Revit Version
               foreach (ContentItem item in existingItemsInOtherStandard.Keys.ToList())
               {
                  // CommandLink4 keeps only current-version records for deletion, so other-version
                  // records survive.
                  if (!item.RevitVersion.Equals(RvtVersion.RevitVersionNumber))
                  {
                     existingItemsInOtherStandard.Remove(item);
                  }
               }
               if (existingItemsInOtherStandard.Count > 0)
               {
                  existingGroups.Add(group.Name, existingItemsInOtherStandard);
               }
            }
            else if (tdr == TaskDialogResult.No)
            {
               // The loop runs over a ToList copy, so removing from m_selectedGroups here does not
               // disturb it.
               m_selectedGroups.Remove(group);
               continue;
            }
            else if (tdr == TaskDialogResult.Cancel)
            {
               // Cancel discards all decisions made so far, including those for earlier groups,
               // and returns an empty result.
               existingGroups.Clear();
               m_selectedGroups.Clear();
               return existingGroups;
            }
         }

         return existingGroups;
      }

      /// <summary>Looks for an existing content item with specified family name in the new content library.</summary>
      /// <param name="familyName">Revit family name.</param>
      /// <param name="standardName">Standard name text.</param>
      /// <param name="userKeys">Manually configured search keys.</param>
      /// <returns>Dictionary&lt;ContentItem, ContentItemExistance&gt; object.</returns>
      public Dictionary<ContentItem, ContentItemExistance> DoesFamilyExists(string familyName, string standardName, string userKeys)
      {
         // Returns each UserRvtFamily record with this family name. Every record gets
         // FamilyExists, plus ExistsInOtherStandard when the standard name differs
         // case-sensitively, plus ExistsWithDifferentCriteria when the search keys differ ignoring
         // case. An empty family name gives an empty dictionary.
         Dictionary<ContentItem, ContentItemExistance> existingItem = new Dictionary<ContentItem, ContentItemExistance>();

         if (string.IsNullOrEmpty(familyName))
         {
            return existingItem;
         }

         // Check for existance of an existing family in the new library
         // Search in user content library
         IList<ContentItem> contentItems = m_contentStore.GetExistingItems(familyName, string.Empty, string.Empty);
         foreach (ContentItem info in contentItems)
         {
            // Skip items that are not user families
            if (info.ContentType != RalneFenContentType.UserRvtFamily)
               continue;

            ContentItemExistance contentItemExistance = ContentItemExistance.FamilyExists;
            if (!info.StandardName.Equals(standardName))
               contentItemExistance |= ContentItemExistance.ExistsInOtherStandard;

            // Example: stored keys 'Pump;Red' compared with 'pump;red' add no key flag, because
            // both sides are lowercased first.
            if (!info.UserSearchKeys.ToLower().Equals(userKeys.ToLower()))
               contentItemExistance |= ContentItemExistance.ExistsWithDifferentCriteria;

            existingItem.Add(info, contentItemExistance);
         }

         return existingItem;
      }

      /// <summary>Looks for an existing content item with specified family name in the new content library.</summary>
      /// <param name="familyContainer">FamilyContainer to search for.</param>
      /// <param name="standardName">Standard name text of current selection.</param>
      /// <param name="userKeys">Manually configured search keys of current selection.</param>
      /// <param name="ralnefenContentType">Expected RalneFenContentType.</param>
      /// <returns>Dictionary&lt;ContentItem, ContentItemExistance&gt; object.</returns>
      public Dictionary<ContentItem, ContentItemExistance> DoesFamilyContainerExists(FamilyContainer familyContainer, string standardName, string userKeys, RalneFenContentType ralnefenContentType)
      {
         // Returns matching records of the given content type. A record is reported only if its
         // FamilyContainerPath ends with the file name the storage helper derives for this
         // container, so records without a stored container path never match. A null container
         // gives an empty dictionary.
         Dictionary<ContentItem, ContentItemExistance> existingItem = new Dictionary<ContentItem, ContentItemExistance>();

         if (familyContainer == null)
         {
            return existingItem;
         }

         IList<ContentItem> contentItems = new List<ContentItem>();
         // Containers with IsMIDENO are matched on family and type name, and other containers on
         // family name only.
         if (familyContainer.IsMIDENO)
         {
            contentItems = m_contentStore.GetExistingItems(familyContainer.FamilyName, familyContainer.TypeName, string.Empty);
         }
         else
         {
            contentItems = m_contentStore.GetExistingItems(familyContainer.FamilyName, string.Empty, string.Empty);
         }

         foreach (ContentItem existingContentItem in contentItems)
         {
            // Skip item that does not of the same RalneFenContentType
            if (existingContentItem.ContentType != ralnefenContentType)
               continue;

            ContentItemExistance contentItemExistance = ContentItemExistance.FamilyExists;
            // FamilyAndTypeExists needs a non-empty container type name equal to the record's type
            // name.
            if (!string.IsNullOrEmpty(familyContainer.TypeName) && familyContainer.TypeName.Equals(existingContentItem.TypeName))
            {
               contentItemExistance |= ContentItemExistance.FamilyAndTypeExists;
            }

            if (!existingContentItem.StandardName.Equals(standardName))
               contentItemExistance |= ContentItemExistance.ExistsInOtherStandard;

            if (!existingContentItem.UserSearchKeys.ToLower().Equals(userKeys.ToLower()))
               contentItemExistance |= ContentItemExistance.ExistsWithDifferentCriteria;

            // Depends only on the container, so the same name is compared against every record.
            string familyContainerName = m_containerStorageHelper.GetContainerFileName(familyContainer, false);
            if (!string.IsNullOrEmpty(existingContentItem.FamilyContainerPath) && 
               existingContentItem.FamilyContainerPath.EndsWith(familyContainerName))
            {
               contentItemExistance |= ContentItemExistance.ContainerExists;
               existingItem.Add(existingContentItem, contentItemExistance);
            }
         }

         return existingItem;
      }

      /// <summary>Looks for an existing content group with specified group name in the new content library.</summary>
      /// <param name="group">Group of revit elements to check.</param>
      /// <param name="standardName">Standard name text of current selection.</param>
      /// <param name="userKeys">Manually configured search keys of current selection.</param>
      /// <param name="ralnefenContentType">Expected RalneFenContentType.</param>
      /// <returns>Dictionary&lt;ContentItem, ContentItemExistance&gt; object.</returns>
      public Dictionary<ContentItem, ContentItemExistance> DoesGroupExists(Group group, string standardName, string userKeys, RalneFenContentType ralnefenContentType)
      {
         // Fetches records by group name only and flags standard and key differences as for
         // families. A null group gives an empty dictionary.
         Dictionary<ContentItem, ContentItemExistance> existingItem = new Dictionary<ContentItem, ContentItemExistance>();

         if (group == null)
         {
            return existingItem;
         }

         IList<ContentItem> contentItems = m_contentStore.GetExistingGroupItems(group.Name, string.Empty);
         foreach (ContentItem contentItem in contentItems)
         {
            // Skip item that does not of the same RalneFenContentType
            if (contentItem.ContentType != ralnefenContentType)
               continue;

            ContentItemExistance contentItemExistance = ContentItemExistance.FamilyExists;

            if (!contentItem.StandardName.Equals(standardName))
               contentItemExistance |= ContentItemExistance.ExistsInOtherStandard;

            if (!contentItem.UserSearchKeys.ToLower().Equals(userKeys.ToLower()))
               contentItemExistance |= ContentItemExistance.ExistsWithDifferentCriteria;

            existingItem.Add(contentItem, contentItemExistance);
         }

         return existingItem;
      }

      /// <summary>Asks the user whether the specified container in the selection should be replaced, placed next to it, or not applied at all.</summary>
      /// <param name="familyContainer">FamilyContainer.</param>
      /// <param name="contentItemExistance">ContentItemExistance flag of the user selection.</param>
      /// <returns>TaskDialogResult value.</returns>
      public TaskDialogResult AskForContainerReplacement(FamilyContainer familyContainer, ContentItemExistance contentItemExistance)
      {
         // Shows a Yes/No/Cancel dialog with command links for the standard and search-key cases
         // and returns the chosen button, or None for a null container. Both flags together give
         // only CommandLink1. The verification result is read but no stored option changes, so the
         // answer covers this container only.
         TaskDialogResult result = TaskDialogResult.None;
         if (familyContainer == null)
         {
            return result;
         }

         TaskDialog dialog = new TaskDialog(RalneFenResourceManager.GetResourceString("RalneFenCustomerLibrary"));
         dialog.MainIcon = global::Autodesk.Revit.UI.TaskDialogIcon.TaskDialogIconWarning;
         dialog.MainInstruction = RalneFenResourceManager.GetResourceString("ProductAlreadyExistsInLib");

         bool checkBoxEnabled = false;
         if ((contentItemExistance & ContentItemExistance.ExistsInOtherStandard) == ContentItemExistance.ExistsInOtherStandard &&
             (contentItemExistance & ContentItemExistance.ExistsWithDifferentCriteria) == ContentItemExistance.ExistsWithDifferentCriteria)
         {
            dialog.MainInstruction += "\n- " + RalneFenResourceManager.GetResourceString("InAnotherStandard");
            dialog.MainInstruction += "\n- " + RalneFenResourceManager.GetResourceString("WithDifferentSearchKeys");
            dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink1, RalneFenResourceManager.GetResourceString("OverwriteAllStandardsAndKeys"));
            checkBoxEnabled = true;
         }
         else
         {
            if ((contentItemExistance & ContentItemExistance.ExistsInOtherStandard) == ContentItemExistance.ExistsInOtherStandard)
            {
               dialog.MainInstruction += "\n- " + RalneFenResourceManager.GetResourceString("InAnotherStandard");
               dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink2, RalneFenResourceManager.GetResourceString("OverwriteAllStandards"));
               checkBoxEnabled = true;
            }
            if ((contentItemExistance & ContentItemExistance.ExistsWithDifferentCriteria) == ContentItemExistance.ExistsWithDifferentCriteria)
            {
               dialog.MainInstruction += "\n- " + RalneFenResourceManager.GetResourceString("WithDifferentSearchKeys");
               dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink3, RalneFenResourceManager.GetResourceString("UpdateSearchKeys"));
               checkBoxEnabled = true;
            }
         }

         dialog.MainContent = RalneFenResourceManager.GetResourceString("OverwriteExistingProductData");

         // No is the default button, so pressing Enter keeps the existing product.
         dialog.CommonButtons = TaskDialogCommonButtons.Cancel | TaskDialogCommonButtons.No | TaskDialogCommonButtons.Yes;
         dialog.DefaultButton = TaskDialogResult.No;
         dialog.VerificationText = RalneFenResourceManager.GetResourceString("ApplyToAllSituations");

         result = dialog.Show();

         dialog.WasVerificationChecked();

         return result;
      }

      public TaskDialogResult AskForFamilyReplacement(string familyName, ContentItemExistance contentItemExistance)
      {
         // Builds the replace dialog from the family's combined flags and returns the clicked
         // button, or None without showing anything for an empty family name. When the box is
         // ticked and the result is neither Cancel nor No, the choice is stored in the family
         // overwrite options that GetExistingItemsInSelection reads for later families.
         TaskDialogResult result = TaskDialogResult.None;
         if (string.IsNullOrEmpty(familyName))
         {
            return result;
         }

         TaskDialog dialog = new TaskDialog(RalneFenResourceManager.GetResourceString("RalneFenCustomerLibrary"));
         dialog.MainIcon = global::Autodesk.Revit.UI.TaskDialogIcon.TaskDialogIconWarning;

         // The instruction text names types too when FamilyAndTypeExists is set.
         if ((contentItemExistance & ContentItemExistance.FamilyAndTypeExists) == ContentItemExistance.FamilyAndTypeExists)
            dialog.MainInstruction = string.Format(RalneFenResourceManager.GetResourceString("FamilyAndTypesAlreadyExistsInLib"), familyName);
         else
            dialog.MainInstruction = string.Format(RalneFenResourceManager.GetResourceString("FamilyAlreadyExistsInLib"), familyName);

         bool checkBoxEnabled = false;
         // With both other-standard and other-keys flags, all three overwrite links are shown.
         // With one flag, only its own link is shown.
         if ((contentItemExistance & ContentItemExistance.ExistsInOtherStandard) == ContentItemExistance.ExistsInOtherStandard &&
             (contentItemExistance & ContentItemExistance.ExistsWithDifferentCriteria) == ContentItemExistance.ExistsWithDifferentCriteria)
         {
            dialog.MainInstruction += "\n- " + RalneFenResourceManager.GetResourceString("InAnotherStandard");
            dialog.MainInstruction += "\n- " + RalneFenResourceManager.GetResourceString("WithDifferentSearchKeys");
            dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink1, RalneFenResourceManager.GetResourceString("OverwriteAllStandardsAndKeys"));
            dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink2, RalneFenResourceManager.GetResourceString("OverwriteAllStandards"));
            dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink3, RalneFenResourceManager.GetResourceString("UpdateSearchKeys"));
            checkBoxEnabled = true;
         }
         else
         {
            if ((contentItemExistance & ContentItemExistance.ExistsInOtherStandard) == ContentItemExistance.ExistsInOtherStandard)
            {
               dialog.MainInstruction += "\n- " + RalneFenResourceManager.GetResourceString("InAnotherStandard");
               dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink2, RalneFenResourceManager.GetResourceString("OverwriteAllStandards"));
               checkBoxEnabled = true;
            }
            if ((contentItemExistance & ContentItemExistance.ExistsWithDifferentCriteria) == ContentItemExistance.ExistsWithDifferentCriteria)
            {
               dialog.MainInstruction += "\n- " + RalneFenResourceManager.GetResourceString("WithDifferentSearchKeys");
               dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink3, RalneFenResourceManager.GetResourceString("UpdateSearchKeys"));
               checkBoxEnabled = true;
            }
         }

         // The 'add for this Revit version' link appears only when records exist for other
         // versions and none for the current one.
         if ((contentItemExistance & ContentItemExistance.FamilyExistsInOtherRevitVersion) == ContentItemExistance.FamilyExistsInOtherRevitVersion &&
             (contentItemExistance & ContentItemExistance.FamilyExistsInSameRevitVersion) != ContentItemExistance.FamilyExistsInSameRevitVersion)
         {

            dialog.MainInstruction += "\n- " + RalneFenResourceManager.GetResourceString("ForAnotherRevitVersion");
            dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink4, RalneFenResourceManager.GetResourceString("AddForThisRevitVersion"));
            checkBoxEnabled = true;
         }

         // If no link was added so far and the type exists, CommandLink4 serves as 'overwrite
         // existing types'. The caller treats CommandLink4 the same in both cases, keeping only
         // current-version records for deletion.
         if (!checkBoxEnabled && (contentItemExistance & ContentItemExistance.FamilyAndTypeExists) == ContentItemExistance.FamilyAndTypeExists)
         {
            dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink4, RalneFenResourceManager.GetResourceString("OverwriteExistingTypes"));
         }

         dialog.MainContent = RalneFenResourceManager.GetResourceString("OverwriteFamilyAndTypes");

         dialog.CommonButtons = TaskDialogCommonButtons.Cancel | TaskDialogCommonButtons.No | TaskDialogCommonButtons.Yes;
         dialog.DefaultButton = TaskDialogResult.No;
         dialog.VerificationText = RalneFenResourceManager.GetResourceString("ApplyToAllSituations");

         result = dialog.Show();
         // Cancel and No leave the switch at once, so the checkbox is not read for them.
         switch (result)
         {
            case TaskDialogResult.Cancel:
               break;
            case TaskDialogResult.No:
               break;
            default:
               if (dialog.WasVerificationChecked())
               {
                  // Example: CommandLink1 with the box ticked sets both the other-standard and
                  // other-keys options to OverwriteAll. The next family with both flags then gets
                  // CommandLink3 without a dialog.
                  if (result == TaskDialogResult.CommandLink1 || result == TaskDialogResult.CommandLink2)
                  {
                     m_existingFamilySymbolInOtherStandardOverwrite = ExistingItemOverwriteOption.OverwriteAll;
                  }
                  if (result == TaskDialogResult.CommandLink1 || result == TaskDialogResult.CommandLink3)
                  {
                     m_existingFamilySymbolOtherKeysOverwrite = ExistingItemOverwriteOption.OverwriteAll;
                  }
                  if (result == TaskDialogResult.Yes)
                  {
                     m_existingFamilyOverwrite = ExistingItemOverwriteOption.OverwriteAll;
                  }
                  if (result == TaskDialogResult.No)
                  {
                     m_existingFamilyOverwrite = ExistingItemOverwriteOption.OverwriteNone;
                  }
                  // CreateForThisVersion is stored, but the automatic mapping reacts only to
                  // OverwriteAll, so the dialog still appears for the next family.
                  if (result == TaskDialogResult.CommandLink4)
                  {
                     m_existingFamilyOverwrite = ExistingItemOverwriteOption.CreateForThisVersion;
                  }
                  // The symbol-level option is touched only when the type itself already exists.
                  if ((contentItemExistance & ContentItemExistance.FamilyAndTypeExists) == ContentItemExistance.FamilyAndTypeExists)
                  {
                     if (result == TaskDialogResult.Yes)
                     {
                        m_existingFamilySymbolOverwrite = ExistingItemOverwriteOption.OverwriteAll;
                     }
                     if (result == TaskDialogResult.No)
                     {
                        m_existingFamilySymbolOverwrite = ExistingItemOverwriteOption.OverwriteNone;
                     }
                  }
               }
               break;
         }

         return result;
      }

      public TaskDialogResult AskForGroupReplacement(string groupName, ContentItemExistance contentItemExistance)
      {
         // Same layout as the family dialog without type-specific texts. A ticked box stores the
         // choice in the group overwrite options read by GetExistingItemsInGroups. An empty group
         // name returns None without a dialog.
         TaskDialogResult result = TaskDialogResult.None;
         if (string.IsNullOrEmpty(groupName))
         {
            return result;
         }

         TaskDialog dialog = new TaskDialog(RalneFenResourceManager.GetResourceString("RalneFenCustomerLibrary"));
         dialog.MainIcon = global::Autodesk.Revit.UI.TaskDialogIcon.TaskDialogIconWarning;
         dialog.MainInstruction = string.Format(RalneFenResourceManager.GetResourceString("GroupAlreadyExistsInLib"), groupName);

         if ((contentItemExistance & ContentItemExistance.ExistsInOtherStandard) == ContentItemExistance.ExistsInOtherStandard &&
             (contentItemExistance & ContentItemExistance.ExistsWithDifferentCriteria) == ContentItemExistance.ExistsWithDifferentCriteria)
         {
            dialog.MainInstruction += "\n- " + RalneFenResourceManager.GetResourceString("InAnotherStandard");
            dialog.MainInstruction += "\n- " + RalneFenResourceManager.GetResourceString("WithDifferentSearchKeys");
            dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink1, RalneFenResourceManager.GetResourceString("OverwriteAllStandardsAndKeys"));
            dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink2, RalneFenResourceManager.GetResourceString("OverwriteAllStandards"));
            dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink3, RalneFenResourceManager.GetResourceString("UpdateSearchKeys"));
         }
         else
         {
            if ((contentItemExistance & ContentItemExistance.ExistsInOtherStandard) == ContentItemExistance.ExistsInOtherStandard)
            {
               dialog.MainInstruction += "\n- " + RalneFenResourceManager.GetResourceString("InAnotherStandard");
               dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink2, RalneFenResourceManager.GetResourceString("OverwriteAllStandards"));
            }
            if ((contentItemExistance & ContentItemExistance.ExistsWithDifferentCriteria) == ContentItemExistance.ExistsWithDifferentCriteria)
            {
               dialog.MainInstruction += "\n- " + RalneFenResourceManager.GetResourceString("WithDifferentSearchKeys");
               dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink3, RalneFenResourceManager.GetResourceString("UpdateSearchKeys"));
            }
         }

         // Same version condition as for families. The version link appears only when the current
         // version has no record.
         if ((contentItemExistance & ContentItemExistance.FamilyExistsInOtherRevitVersion) == ContentItemExistance.FamilyExistsInOtherRevitVersion &&
             (contentItemExistance & ContentItemExistance.FamilyExistsInSameRevitVersion) != ContentItemExistance.FamilyExistsInSameRevitVersion)
         {

            dialog.MainInstruction += "\n- " + RalneFenResourceManager.GetResourceString("ForAnotherRevitVersion");
            dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink4, RalneFenResourceManager.GetResourceString("AddForThisRevitVersion"));
         }

         dialog.MainContent = RalneFenResourceManager.GetResourceString("OverwriteGroup");

         dialog.CommonButtons = TaskDialogCommonButtons.Cancel | TaskDialogCommonButtons.No | TaskDialogCommonButtons.Yes;
         dialog.DefaultButton = TaskDialogResult.No;
         dialog.VerificationText = RalneFenResourceManager.GetResourceString("ApplyToAllSituations");

         result = dialog.Show();
         switch (result)
         {
            case TaskDialogResult.Cancel:
               break;
            case TaskDialogResult.No:
               break;
            default:
               if (dialog.WasVerificationChecked())
               {
                  // CommandLink1 sets both group options for standards and keys, and CommandLink2
                  // or CommandLink3 sets only one of them.
                  if (result == TaskDialogResult.CommandLink1 || result == TaskDialogResult.CommandLink2)
                  {
                     m_existingGroupInOtherStandardOverwrite = ExistingItemOverwriteOption.OverwriteAll;
                  }
                  if (result == TaskDialogResult.CommandLink1 || result == TaskDialogResult.CommandLink3)
                  {
                     m_existingGroupOtherKeysOverwrite = ExistingItemOverwriteOption.OverwriteAll;
                  }
                  if (result == TaskDialogResult.Yes)
                  {
                     m_existingGroupOverwrite = ExistingItemOverwriteOption.OverwriteAll;
                  }
                  if (result == TaskDialogResult.No)
                  {
                     m_existingGroupOverwrite = ExistingItemOverwriteOption.OverwriteNone;
                  }
                  if (result == TaskDialogResult.CommandLink4)
                  {
                     m_existingGroupOverwrite = ExistingItemOverwriteOption.CreateForThisVersion;
                  }
               }
               break;
         }

         return result;
      }

      public TaskDialogResult AskMissingTypesReplacement(string familyName, IList<string> missingTypes)
      {
         // Lists the missing types and offers skipping the family (CommandLink1) or overwriting it
         // and removing those types (CommandLink2), with Cancel as default. A ticked box stores
         // OverwriteNone or OverwriteAll in m_missingTypesOverwrite, so later families with
         // missing types are not asked again.
         TaskDialogResult result = TaskDialogResult.None;
         if (string.IsNullOrEmpty(familyName))
         {
            return result;
         }

         TaskDialog dialog = new TaskDialog(RalneFenResourceManager.GetResourceString("RalneFenCustomerLibrary"));
         dialog.MainIcon = global::Autodesk.Revit.UI.TaskDialogIcon.TaskDialogIconWarning;
         dialog.MainInstruction = string.Format(RalneFenResourceManager.GetResourceString("LibHasMissingTypes"), familyName);
         dialog.MainContent = RalneFenResourceManager.GetResourceString("MissingTypes") + ":";
         // Example: ['T1', 'T2'] is joined to 'T1\nT2'. Aggregate throws on an empty list, and the
         // only caller passes at least one type.
         dialog.MainContent += missingTypes.Aggregate((s1, s2) => s1 + "\n" + s2);

         dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink1, RalneFenResourceManager.GetResourceString("SkipFamilyAndKeepTypes"));
         dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink2, RalneFenResourceManager.GetResourceString("OverwriteFamilyAndRemoveMissingTypes"));

         dialog.CommonButtons = TaskDialogCommonButtons.Cancel;
         dialog.DefaultButton = TaskDialogResult.Cancel;
         dialog.VerificationText = RalneFenResourceManager.GetResourceString("ApplyToAllSituations");

         result = dialog.Show();
         if (dialog.WasVerificationChecked())
         {
            if (result == TaskDialogResult.CommandLink1)
            {
               m_missingTypesOverwrite = ExistingItemOverwriteOption.OverwriteNone;
            }
            if (result == TaskDialogResult.CommandLink2)
            {
               m_missingTypesOverwrite = ExistingItemOverwriteOption.OverwriteAll;
            }
         }

         return result;
      }

      /// <summary>
      /// Builds and saves a UserRvtFamily record for one type, or returns null for a null symbol.
      /// The family is saved as an .rfa under the library only when writeFamily is true, and the
      /// record links the .rfa and a lookup table when those files are present. Returns null when
      /// the save fails or any exception is thrown, after logging it.
      /// </summary>
      private ContentItem CreateContentItem(
         string standardName, string searchKeys, FamilySymbol familySymbol, bool writeFamily = true)
      {
         ContentItem contentItem = new ContentItem();
         if (familySymbol == null)
            return null;

         contentItem.RevitVersion = RvtVersion.RevitVersionNumber;
         contentItem.StandardName = standardName;
         contentItem.Name = familySymbol.Family.Name;
         contentItem.UserSearchKeys = searchKeys;
         contentItem.TypeName = familySymbol.Name;
         contentItem.ContentDate = DateTime.Now.Date;
         contentItem.ContentType = RalneFenContentType.UserRvtFamily;
         contentItem.RevitCategory = RevitLayer.baseLess.GetFamilyCategory(familySymbol.Family).Name;
         contentItem.Classification = contentItem.RevitCategory;
         // Names ending in '_CGA' are marked as not user defined, and all other names as user
         // defined.
         contentItem.IsUserDefined = contentItem.Name.EndsWith("_CGA") ? false : true;
         // Description starts as the family name. Each text parameter named 'Description' appends
         // a line to it.
         contentItem.Description = familySymbol.Family.Name;

         IList<string> lookupList = new List<string>();
         // Text parameters with a value feed the search keys, non-text ones are skipped, and
         // duplicates are kept here. Example: values 'Steel', 'DN50', 'Steel' give
         // 'Steel;DN50;Steel'.
         foreach (Parameter parameter in RevitLayer.baseLess.GetParameters(familySymbol))
         {
            if (!parameter.HasValue) continue;
            if (parameter.Definition != null && Revit20xx.baseLess.GetParameterType(parameter.Definition) != RevitParameterType.String_Text)
               continue;

            string lookupValue = parameter.AsString();
            if (!string.IsNullOrEmpty(lookupValue))
               lookupList.Add(lookupValue);

            if (parameter.Definition.Name.Equals("Description"))
            {
               if (!string.IsNullOrEmpty(contentItem.Description))
                  contentItem.Description += "\n";
               contentItem.Description += lookupValue ?? "";
            }
         }

         if (lookupList.Count > 0)
            contentItem.SearchKeys = lookupList.Aggregate((s1, s2) => s1 + ";" + s2);

         // Relative path of the item without extension. The .rfa, .txt and .png names all derive
         // from it, and their relative forms are what LinkedFiles and ImageName store.
         string itemSubPath = Path.Combine(contentItem.GetItemSubPath(), contentItem.Name);
         string rvtPath = Path.Combine(m_basePath, itemSubPath + ".rfa");
         // Creates the target folder before the family save writes into it.
         General.IOHelper.CheckOrCreatePath(rvtPath);

         try
         {
            if (contentItem.LinkedFiles == null)
               contentItem.LinkedFiles = new List<string>();

            Family family = familySymbol.Family;
            // A non-editable or unnamed family still produces a record, with no linked files.
            if (family.IsEditable && !string.IsNullOrEmpty(family.Name))
            {
               if (writeFamily)
               {
                  // Opens the family document from the project, saves it to the library path and
                  // closes it without saving back. A failed save returns null, so no record is
                  // written.
                  using (Document familyDoc = m_uiDocument.Document.EditFamily(family))
                  {
                     bool result = RevitHelper.FamilySaveAs(familyDoc, rvtPath);
                     familyDoc.Close(false);
                     if (!result)
                        return null;
                  }
               }

               // Linked only if the file exists. This also covers later types that reuse an .rfa
               // saved for an earlier type.
               if (File.Exists(rvtPath))
               {
                  contentItem.LinkedFiles.Add(itemSubPath + ".rfa");
                  Thumbnail.ExtractPNG(rvtPath);
               }

               // Searches for '<family>.txt' first in the model's folder, when the model has a
               // path, and then in Global.tempPath. A found table is copied over any existing
               // library copy.
               string fileExtension2search = family.Name + ".txt";
               // MIDENO lookup file should exist together with the project or local folder
               string lookUpTableName = Path.Combine(m_basePath, itemSubPath + ".txt");
               if (writeFamily)
               {
                  string path = string.Empty;
                  if (!string.IsNullOrEmpty(RevitLayerGlobal.RevObj.Document.PathName))
                  {
                     FileInfo fileInfo = new FileInfo(RevitLayerGlobal.RevObj.Document.PathName);
                     path = IOHelper.FindFileInPath(fileInfo.DirectoryName, fileExtension2search, true);
                  }

                  if(string.IsNullOrEmpty(path))
                  {
                     path = IOHelper.FindFileInPath(Global.tempPath, fileExtension2search, true);
                  }

                  if (!string.IsNullOrEmpty(path))
                  {
                     File.Copy(path, lookUpTableName, true);
                     contentItem.LinkedFiles.Add(itemSubPath + ".txt");
                  }
               }
               else if (File.Exists(lookUpTableName))
               {
                  contentItem.LinkedFiles.Add(itemSubPath + ".txt");
               }
            }
         }
         catch (Exception exc)
         {
            Logging.ForApp("RalneFen").LogException(exc);
            return null;
         }

         // ImageName is set even when no thumbnail was extracted.
         contentItem.ImageName = itemSubPath + ".png";

         // Written before returning, so callers receive items already saved to disk.
         m_contentStore.SaveItemToDisk(contentItem);

         return contentItem;
      }

      private ContentItem CreateContentItem(string standardName, string searchKeys, Group revitGroup)
      {
         // Saves the group as an .rvt under the library and writes a RevitGroup record with an
         // empty type name. Returns null for a null group, for a failed save, or after logging an
         // exception.
         ContentItem contentItem = new ContentItem();
         if (revitGroup == null)
            return null;

         contentItem.RevitVersion = RvtVersion.RevitVersionNumber;
         contentItem.StandardName = standardName;
         contentItem.Name = revitGroup.Name;
         contentItem.UserSearchKeys = searchKeys;
         contentItem.TypeName = string.Empty;
         contentItem.ContentDate = DateTime.Now.Date;
         contentItem.ContentType = RalneFenContentType.RevitGroup;
         contentItem.RevitCategory = revitGroup.Category.Name;
         contentItem.Classification = contentItem.RevitCategory;
         contentItem.IsUserDefined = true;
         contentItem.Description = revitGroup.Name;

         string itemSubPath = Path.Combine(contentItem.GetItemSubPath(), contentItem.Name);
         string rvtPath = Path.Combine(m_basePath, itemSubPath + ".rvt");
         General.IOHelper.CheckOrCreatePath(rvtPath);

         try
         {
            if (contentItem.LinkedFiles == null)
               contentItem.LinkedFiles = new List<string>();

            if (!GroupHelper.SaveGroup(revitGroup, rvtPath, true))
               return null;

            if (File.Exists(rvtPath))
            {
               contentItem.LinkedFiles.Add(itemSubPath + ".rvt");

               string thumbNailPath = Path.Combine(m_basePath, itemSubPath + ".png");
               // An existing thumbnail is kept, and a new one is extracted only when the .png is
               // absent.
               if (!File.Exists(thumbNailPath))
               {
                  Thumbnail.ExtractPNG(rvtPath);
               }
            }
         }
         catch (Exception exc)
         {
            Logging.ForApp("RalneFen").LogException(exc);
            return null;
         }

         contentItem.ImageName = itemSubPath + ".png";

         m_contentStore.SaveItemToDisk(contentItem);

         return contentItem;
      }

      private ContentItem CreateContentItem(string standardName, string searchKeys,
          FamilyContainer familyContainer, FamilySymbol familySymbol)
      {
         // Builds a record from container data and the model type. It is MIDENORfaFamily when the
         // container is MIDENO and has a type name, otherwise RvtFamily. The container's files are
         // fetched into the library and linked, and MIDENO containers are stored so
         // UpdateContentItems can read them back.
         ContentItem contentItem = new ContentItem();
         if (familyContainer == null || familySymbol == null)
            return null;

         // A container becomes a MIDENO item only when it is MIDENO and also has a type name. Otherwise
         // it is stored as a plain RVT family.
         bool MIDENOType = familyContainer.IsMIDENO && !string.IsNullOrEmpty(familyContainer.TypeName);
         contentItem.RevitVersion = RvtVersion.RevitVersionNumber;
         contentItem.StandardName = standardName;
         contentItem.Name = familyContainer.FamilyName;
         contentItem.Description = familyContainer.GetDescription();
         // Classification comes from the container's EtimClassId here, not from the Revit category
         // as for user families.
         contentItem.Classification = familyContainer.EtimClassId;
         contentItem.UserSearchKeys = searchKeys;
         contentItem.TypeName = familySymbol.Name;
         contentItem.ContentDate = DateTime.Now.Date;
         contentItem.ContentType = MIDENOType ? RalneFenContentType.MIDENORfaFamily : RalneFenContentType.RvtFamily;
         contentItem.RevitCategory = RevitLayer.baseLess.GetFamilyCategory(familySymbol.Family).Name;
         contentItem.IsUserDefined = false;
         
         IList<string> lookupList = new List<string>();
         foreach (Parameter parameter in RevitLayer.baseLess.GetParameters(familySymbol))
         {
            if (!parameter.HasValue) continue;
            if (parameter.Definition != null && Revit20xx.baseLess.GetParameterType(parameter.Definition) != RevitParameterType.String_Text)
               continue;

            string lookupValue = parameter.AsString();
            // Unlike the symbol overload, duplicate values are dropped.
            if (!string.IsNullOrEmpty(lookupValue) && !lookupList.Contains(lookupValue))
               lookupList.Add(lookupValue);
         }

         if (lookupList.Count > 0)
            contentItem.SearchKeys = lookupList.Aggregate((s1, s2) => s1 + ";" + s2);

         // Absolute folder here, unlike the relative item path in the symbol overload. Relative
         // forms are made later by removing m_basePath.
         string itemSubPath = Path.Combine(m_basePath, contentItem.GetItemSubPath());
         string gfcTempPath = Global.tempPath;

         IList<string> filePathList = GetFamilyContainerFiles(familyContainer, gfcTempPath);

         CloudStore cloudStore = new CloudStore();
         // Culture and standard fall back to the global language and standard when the container
         // has none.
         string culture = string.IsNullOrEmpty(familyContainer.Culture) ? Global.Language : familyContainer.Culture;
         string standard = string.IsNullOrEmpty(familyContainer.StandardName) ? Global.StandardName : familyContainer.StandardName;

         foreach (string fileName in filePathList)
         {
            // webFilePath keeps the placeholders and decides only the local name, and the
            // destination for unknown extensions. filePath is the source with placeholders
            // resolved. Example: with standard 'S1', 'lib/%standard%x.rfa' becomes 'lib/S1/x.rfa',
            // and with no standard it becomes 'lib/x.rfa'.
            string webFilePath = fileName.Replace("/", "\\");
            string filePath = fileName.Replace("%rvtversion%", RvtVersion.RevitVersionNumber).Replace("%culture%", culture).Replace("%standard%", string.IsNullOrEmpty(standard) ? "" : standard + "/");
            string localFileName = webFilePath.Substring(webFilePath.LastIndexOf("\\") + 1);
            
            // Sets the destination by extension. .rfa and .txt go next to the item and .csv into
            // the shared Lookups folder. Images go into the shared Images folder for MIDENO items
            // and next to the item otherwise. Any other extension keeps the source path with
            // slashes turned into backslashes.
            switch (IOHelper.FileExtension(localFileName).ToLower())
            {
               case ".rfa":
                  webFilePath = Path.Combine(itemSubPath, localFileName);
                  break;
               case ".jpg":
               case ".png":
                  if (MIDENOType)
                     webFilePath = Path.Combine(m_basePath, "Images", localFileName);
                  else
                     webFilePath = Path.Combine(itemSubPath, localFileName);
                  // Each image overwrites ImageName, so the last image in the list wins.
                  contentItem.ImageName = webFilePath.Replace(m_basePath, "");
                  break;
               case ".csv":
                  webFilePath = Path.Combine(m_basePath, "Lookups", localFileName);
                  break;
               case ".txt":  // Should be the lookup table
                  webFilePath = Path.Combine(itemSubPath, localFileName);
                  // Marks the container as having a type catalog. For MIDENO items this flag is
                  // stored with the container by AddToStore below.
                  familyContainer.HasTypeCatalog = true;
                  break;
            }

            // An existing destination file is linked without download or copy, so it is not
            // refreshed here. RefreshContentItemData does the date-based refresh.
            if (!File.Exists(webFilePath))
            {
               FileInfo fileInfo = new FileInfo(webFilePath);
               General.IOHelper.CheckOrCreatePath(fileInfo);

               // Sources starting with 'http' are downloaded, and other sources are copied when
               // they exist locally. A file that could not be obtained is not linked.
               if (filePath.StartsWith("http"))
               {
                  Uri uri = new Uri(filePath.Replace("\\", "/"));
                  cloudStore.GetFileFromWeb(uri, fileInfo.Name, fileInfo.DirectoryName);
               }
               else if (File.Exists(filePath))
               {
                  IOHelper.CopyFile(filePath, fileInfo.FullName, true);
               }

               // Reloads the cached existence state after the download or copy.
               fileInfo.Refresh();
               if (fileInfo.Exists)
               {
                  contentItem.LinkedFiles.Add(webFilePath.Replace(m_basePath, ""));
               }
            }
            else
            {
               contentItem.LinkedFiles.Add(webFilePath.Replace(m_basePath, ""));
            }
         }

         // Only MIDENO items keep a copy of their container in the store. The relative path written
         // here is what GetFamilyContainerFromItem reads back later.
         if (contentItem.ContentType == RalneFenContentType.MIDENORfaFamily)
         {
            m_containerStorageHelper.AddToStore(familyContainer, true);
            contentItem.FamilyContainerPath = m_containerStorageHelper.LastContainerFullName.Replace(m_basePath, "");
         }

         m_contentStore.SaveItemToDisk(contentItem);
         return contentItem;
      }

      private ContentItem CreateContentItem(string standardName, string searchKeys, FamilyContainer familyContainer)
      {
         // Same flow as the container-plus-symbol overload, but every field comes from the
         // container, including type name, category and the search keys from ParameterValues.
         // Returns null for a null container.
         ContentItem contentItem = new ContentItem();
         if (familyContainer == null)
            return null;

         bool MIDENOType = familyContainer.IsMIDENO && !string.IsNullOrEmpty(familyContainer.TypeName);
         contentItem.RevitVersion = RvtVersion.RevitVersionNumber;
         contentItem.StandardName = standardName;
         contentItem.Name = familyContainer.FamilyName;
         contentItem.Description = familyContainer.GetDescription();
         // The 'subtype' parameter takes precedence over EtimClassId for the classification.
         if (familyContainer.ParameterValues.ContainsKey("subtype"))
            contentItem.Classification = familyContainer.ParameterValues["subtype"];
         else contentItem.Classification = familyContainer.EtimClassId;

         contentItem.UserSearchKeys = searchKeys;
         contentItem.TypeName = familyContainer.TypeName;
         contentItem.ContentDate = DateTime.Now.Date;
         contentItem.ContentType = MIDENOType ? RalneFenContentType.MIDENORfaFamily : RalneFenContentType.RvtFamily;
         contentItem.RevitCategory = familyContainer.RevitCategory ?? "";
         contentItem.IsUserDefined = false;

         IList<string> lookupList = new List<string>();
         foreach (KeyValuePair<string, string> kvp in familyContainer.ParameterValues)
         {
            if (string.IsNullOrEmpty(kvp.Value)) continue;

            // Skips keys of exactly two characters whose second character counts as numeric, and
            // keys starting 'con ', 'Lookup Table' or 'zichtbaar'. Values are kept once each.
            // Example: 'P1' is skipped, while 'PN' and 'Length' are kept.
            if (!kvp.Key.Length.Equals(2) || !ControlHandlers.isNumeric(kvp.Key.Substring(1)))
            {
               if (!kvp.Key.StartsWith("con ") && !kvp.Key.StartsWith("Lookup Table") && !kvp.Key.StartsWith("zichtbaar") && !lookupList.Contains(kvp.Value))
                  lookupList.Add(kvp.Value);
            }
         }

         if (lookupList.Count > 0)
            contentItem.SearchKeys = lookupList.Aggregate((s1, s2) => s1 + ";" + s2);
         string itemSubPath = Path.Combine(m_basePath, contentItem.GetItemSubPath());
         string gfcTempPath = Global.tempPath;

         IList<string> filePathList = GetFamilyContainerFiles(familyContainer, gfcTempPath);

         CloudStore cloudStore = new CloudStore();
         string culture = string.IsNullOrEmpty(familyContainer.Culture) ? Global.Language : familyContainer.Culture;
         string standard = string.IsNullOrEmpty(familyContainer.StandardName) ? Global.StandardName : familyContainer.StandardName;

         foreach (string fileName in filePathList)
         {
            string webFilePath = fileName.Replace("/", "\\");
            string filePath = fileName.Replace("%rvtversion%", RvtVersion.RevitVersionNumber).Replace("%culture%", culture).Replace("%standard%", string.IsNullOrEmpty(standard) ? "" : standard + "/");
            
            string localFileName = webFilePath.Substring(webFilePath.LastIndexOf("\\") + 1);

            switch (IOHelper.FileExtension(localFileName).ToLower())
            {
               case ".rfa":
                  webFilePath = Path.Combine(itemSubPath, localFileName);
                  break;
               case ".jpg":
               case ".png":
                  // Images whose resolved source contains '/dimensions/', in any case, go to
                  // Images\Dimensions and do not set ImageName.
                  if (filePath.ToLower().Contains("/dimensions/"))
                  {
                     webFilePath = Path.Combine(m_basePath, "Images\\Dimensions", localFileName);
                     break;
                  }
                  if (MIDENOType)
                     webFilePath = Path.Combine(m_basePath, "Images", localFileName);
                  else
                     webFilePath = Path.Combine(itemSubPath, localFileName);
                  contentItem.ImageName = webFilePath.Replace(m_basePath, "");
                  break;
               case ".csv":
                  webFilePath = Path.Combine(m_basePath, "Lookups", localFileName);
                  break;
               case ".txt":  // Should be the lookup table
                  webFilePath = Path.Combine(itemSubPath, localFileName);
                  familyContainer.HasTypeCatalog = true;
                  break;
            }

            if (!File.Exists(webFilePath))
            {
               FileInfo fileInfo = new FileInfo(webFilePath);
               General.IOHelper.CheckOrCreatePath(fileInfo);

               if (filePath.StartsWith("http"))
               {
                  Uri uri = new Uri(filePath.Replace("\\", "/"));
                  cloudStore.GetFileFromWeb(uri, fileInfo.Name, fileInfo.DirectoryName);
               }
               else if (File.Exists(filePath))
               {
                  IOHelper.CopyFile(filePath, fileInfo.FullName, true);
               }

               fileInfo.Refresh();
               if (fileInfo.Exists)
               {
                  contentItem.LinkedFiles.Add(webFilePath.Replace(m_basePath, ""));
               }
            }
            else
            {
               contentItem.LinkedFiles.Add(webFilePath.Replace(m_basePath, ""));
            }
         }

         // Only MIDENO records store their container, which is what UpdateContentItems later reads
         // through FamilyContainerPath.
         if (contentItem.ContentType == RalneFenContentType.MIDENORfaFamily)
         {
            m_containerStorageHelper.AddToStore(familyContainer, true);
            contentItem.FamilyContainerPath = m_containerStorageHelper.LastContainerFullName.Replace(m_basePath, "");
         }

         m_contentStore.SaveItemToDisk(contentItem);
         return contentItem;
      }


      private IList<string> GetFamilyContainerFiles(FamilyContainerBase familyContainer, string tempPath)
      {
         // Lists the source paths of every file a container needs. Blob placeholders are resolved
         // here, and the callers fill in %rvtversion%, %culture% and %standard%. Order: container
         // file, lookup CSV, image, type catalog, files of connections and nested families, then
         // the UI configuration image. A null container gives an empty list.
         List<string> filePathByType = new List<string>();

         if (familyContainer == null)
            return filePathByType;

         //gfc
         filePathByType.Add(familyContainer.Path.Replace("%uobblob%", Global.BlobSettings.MIDENOBlob).Replace("%contentblob%", Global.BlobSettings.ContentBlob));
         //lookup
         if (familyContainer.ParameterValues != null && familyContainer.ParameterValues.ContainsKey("Lookup Table Name"))
         {
            string lookupFileName = familyContainer.ParameterValues["Lookup Table Name"];
            if (!string.IsNullOrEmpty(lookupFileName))
            {
               // Example: 'Pumps' becomes 'Pumps.csv', while 'pumps.CSV' stays as is because the
               // check ignores case.
               if (!lookupFileName.EndsWith(".csv", StringComparison.InvariantCultureIgnoreCase))
                  lookupFileName += ".csv";

               // Path.Combine with one argument returns it unchanged, so the CSV path is the
               // MIDENO blob root plus 'LookUps/' and the file name.
               filePathByType.Add(Path.Combine(Global.BlobSettings.MIDENOBlob + "LookUps/" + lookupFileName));
            }
         }

         if (familyContainer is FamilyContainer)
         {
            FamilyContainer rvtFamilyContainer = familyContainer as FamilyContainer;

            //image
            if (!string.IsNullOrEmpty(rvtFamilyContainer.ImageURL))
            {
               // Only one placeholder kind is replaced: %baseblob% if present, otherwise
               // %contentblob%. Other URLs are used as they are.
               if (rvtFamilyContainer.ImageURL.Contains("%baseblob%"))
               {
                  filePathByType.Add(rvtFamilyContainer.ImageURL.Replace("%baseblob%", Global.BlobSettings.BaseBlob));
               }
               else if (rvtFamilyContainer.ImageURL.Contains("%contentblob%"))
               {
                  filePathByType.Add(rvtFamilyContainer.ImageURL.Replace("%contentblob%", Global.BlobSettings.ContentBlob));
               }
               else
               {
                  filePathByType.Add(rvtFamilyContainer.ImageURL);
               }
            }

            //family type catalog
            string typeCatalogPath = Path.Combine(tempPath, rvtFamilyContainer.FamilyName + ".txt");
            // A type catalog is included only if '<FamilyName>.txt' exists in the temp folder
            // passed in.
            if (File.Exists(typeCatalogPath))
            {
               filePathByType.Add(typeCatalogPath);
            }

            if (rvtFamilyContainer.FamilyConnections != null)
            {
               foreach (FamilyConnection familyConnection in rvtFamilyContainer.FamilyConnections)
               {
                  // Recursion on a connection or nested family adds its container file and lookup
                  // CSV. Image, catalog and further nesting are added only when that object is a
                  // FamilyContainer.
                  filePathByType.AddRange(GetFamilyContainerFiles(familyConnection, tempPath));
               }
            }

            if (rvtFamilyContainer.NestedFamilies != null)
            {
               foreach (NestedFamily nestedFamily in rvtFamilyContainer.NestedFamilies)
               {
                  filePathByType.AddRange(GetFamilyContainerFiles(nestedFamily, tempPath));

                  // The second nesting level is walked explicitly here.
                  if (nestedFamily.NestedFamilies != null)
                  {
                     foreach (NestedFamily nestedNestedFamily in nestedFamily.NestedFamilies)
                     {
                        filePathByType.AddRange(GetFamilyContainerFiles(nestedNestedFamily, tempPath));
                     }
                  }
               }
            }

            if (rvtFamilyContainer.FamilyUIConfiguration != null)
            {
               // Only %baseblob% is resolved in the UI configuration image URL.
               filePathByType.Add(rvtFamilyContainer.FamilyUIConfiguration.ImageURL.Replace("%baseblob%", Global.BlobSettings.BaseBlob));
            }
         }

         return filePathByType;
      }

      /// <summary><para>Shortcut method to add the specified items to the store.</para></summary>
      /// <param name="contentItems">List of content items to add.</param>
      public int AddContentToStore(IList<ContentItem> contentItems)
      {
         // Returns the count reported by the store for the added items.
         return m_contentStore.AddItemsToStore(contentItems);
      }

      internal int UpdateContentItems(IList<ContentItem> items2Update)
      {
         // Refreshes existing MIDENORfaFamily and RvtFamily records from current provider data and
         // returns how many were refreshed. Records of other types are ignored. A summary, with
         // any items that could not be matched, is shown only when at least one item was
         // refreshed.
         int totalItems = 0;

         if (items2Update == null || items2Update.Count.Equals(0))
            return totalItems;

         // Cleared here, then refilled only with the items that could not be updated.
         m_failedItems.Clear();
         IList<ContentItem> items2UpdateGFC = items2Update.Where(item => item.ContentType == RalneFenContentType.MIDENORfaFamily).ToList();
         IList<ContentItem> items2UpdateRFA = items2Update.Where(item => item.ContentType == RalneFenContentType.RvtFamily).ToList();
         IList<ContentItem> wrongContentItems = new List<ContentItem>();
         Dictionary<ContentItem, FamilyContainer> updatedItemDict = new Dictionary<ContentItem, FamilyContainer>();
         Dictionary<ContentItem, string> mixedItemDict = new Dictionary<ContentItem, string>();
         IList<string> updatedFiles = new List<string>();
         using (m_frmProgress = new ProgressDoubleForm())
         {
            m_frmProgress.Caption = RalneFenResourceManager.GetResourceString("TitleProgress");
            m_frmProgress.OverallMaxValue = 2;
            m_frmProgress.OverallProgressDescription = RalneFenResourceManager.GetResourceString("NumberOfSteps") + " {0}/{1}";
            m_frmProgress.OverallCurrentValue = 1;
            m_frmProgress.Show();
            Application.DoEvents();
            m_frmProgress.SpecificItemProgressDescription = RalneFenResourceManager.GetResourceString("CollectingLatestProductData") + " {0}/{1}";
            // Step one has two sub-steps. The bar moves to 1 for the RvtFamily lookup and to 2 for
            // the MIDENO lookup.
            m_frmProgress.SpecificItemMaxValue = 2;
            m_frmProgress.SpecificItemCurrentValue = 0;

            if (items2UpdateRFA.Count() > 0)
            {
               m_frmProgress.SpecificItemCurrentValue = 1;

               // RvtFamily records are matched by family name against containers the provider
               // returns for those names. Unmatched names are listed as failed.
               Dictionary<string, FamilyContainer> rvtFamilyContainers =
                  FamilyProvider.GetRvtFamilyContainersByNames(items2UpdateRFA.Select(item => item.Name).ToList());

               // A null result leaves these items neither refreshed nor listed as failed.
               if (rvtFamilyContainers != null)
               {
                  foreach (ContentItem item in items2UpdateRFA)
                  {
                     if (rvtFamilyContainers.ContainsKey(item.Name))
                        updatedItemDict.Add(item, rvtFamilyContainers[item.Name]);
                     else
                        wrongContentItems.Add(item);
                  }
               }
            }
            else if(!string.IsNullOrEmpty(FamilyProvider.ErrorMessage))
            {
               // This else belongs to the count test, so the provider's error text is shown only
               // when there were no RvtFamily items to update.
               RevitLayer.ErrorHandling.ShowDefaultError(FamilyProvider.ErrorMessage);
            }

            if (items2UpdateGFC.Count > 0)
            {
               m_frmProgress.SpecificItemCurrentValue = 2;
               foreach (ContentItem item in items2UpdateGFC)
               {
                  // A MIDENO record needs its stored container file. Without a path, a readable
                  // container, PartJSON or a part, it is listed as failed.
                  if (string.IsNullOrEmpty(item.FamilyContainerPath))
                  {
                     wrongContentItems.Add(item);
                     continue;
                  }

                  // get corresponding gfc file for this item
                  FamilyContainer gfcFamilyContainer = GetFamilyContainerFromItem(item);
                  if (gfcFamilyContainer == null || string.IsNullOrEmpty(gfcFamilyContainer.PartJSON))
                  {
                     wrongContentItems.Add(item);
                     continue;
                  }

                  // deserialize gfc
                  LWPart quantityPart = JsonConvert.DeserializeObject<LWPart>(gfcFamilyContainer.PartJSON);
                  if (quantityPart == null)
                  {
                     wrongContentItems.Add(item);
                     continue;
                  }

                  // This composite key is used to look up the refreshed MIDENO container. The format
                  // is manufacturer code, article number, culture and standard, joined with "||",
                  // for example "M01||A123||nl||S1". The returned dictionary must use exactly the
                  // same format, or no match is found.
                  string mixedItemKey = string.Format("{0}||{1}||{2}||{3}", quantityPart.ManufacturerCode, quantityPart.ArticleNr, gfcFamilyContainer.Culture, gfcFamilyContainer.StandardName);
                  mixedItemDict.Add(item, mixedItemKey);
               }

               if (mixedItemDict.Count > 0)
               {
                  // One provider call covers all keys. An item whose key is absent from the result
                  // is neither refreshed nor listed as failed.
                  Dictionary<string, FamilyContainer> updatedGFCItems =
                     FamilyProvider.GetMIDENOFamilyContainers(mixedItemDict.Select(item => item.Value).ToList());
                  if (updatedGFCItems.Count > 0)
                  {
                     foreach (ContentItem item in mixedItemDict.Keys)
                     {
                        string key = mixedItemDict[item];
                        if (updatedGFCItems.ContainsKey(key))
                           updatedItemDict.Add(item, updatedGFCItems[key]);
                     }
                  }
               }
            }

            m_frmProgress.OverallCurrentValue = 2;
            m_frmProgress.SpecificItemProgressDescription = RalneFenResourceManager.GetResourceString("DownloadingUpdatedFiles") + " {0}/{1}";
            m_frmProgress.SpecificItemMaxValue = updatedItemDict.Count;
            m_frmProgress.SpecificItemCurrentValue = 0;
            // Shared across items, so each remote file is checked once per run. A later item
            // sharing a file learns through updatedFiles whether it was downloaded.
            IList<string> checkedFiles = new List<string>();
            foreach (KeyValuePair<ContentItem, FamilyContainer> kvp in updatedItemDict)
            {
               RefreshContentItemData(kvp.Key, kvp.Value, ref checkedFiles, ref updatedFiles, false);
               m_frmProgress.SpecificItemCurrentValue++;
            }

            // Counts the items passed to RefreshContentItemData, whether or not their record
            // changed.
            totalItems = updatedItemDict.Count();
         }

         if (totalItems > 0)
         {
            string feedbackMessage = string.Format(RalneFenResourceManager.GetResourceString("SynchronizedLocalDataWithCloud") + "\n", totalItems);
            if (updatedFiles.Count > 0)
            {
               // The summary reports the refreshed items and the number of downloaded files, or
               // states that all local files were current.
               feedbackMessage += string.Format(RalneFenResourceManager.GetResourceString("UpdatedLocalFiles")+ "\n\n", updatedFiles.Count);
            }
            else
            {
               feedbackMessage += RalneFenResourceManager.GetResourceString("AllLocalFilesUpToDate") + "\n\n";
            }

            string errorMessage = "";
            if (wrongContentItems.Count > 0)
            {
               errorMessage = RalneFenResourceManager.GetResourceString("FailedToUpdateContentItemsBelow") + "\n\n";
               // Sorted by standard name, with one line per item as 'Standard: Name - Type', and
               // duplicates skipped.
               foreach (ContentItem item in wrongContentItems.OrderBy(item=>item.StandardName))
               {
                  string errorString = string.Format("{0}: {1} - {2}", item.StandardName, item.Name, item.TypeName);
                  if(!m_failedItems.Contains(errorString))
                     m_failedItems.Add(errorString);
               }
               errorMessage +=
                   m_failedItems.Aggregate((s1, s2) => s1 + "\n" + s2);
            }

            CustomMessageBox.Show(feedbackMessage + errorMessage, RalneFenResourceManager.GetResourceString("RalneFenCustomerLibrary"),
                MessageBoxButtons.OK);
         }

         return totalItems;
      }

      private FamilyContainer GetFamilyContainerFromItem(ContentItem contentItem)
      {
         // Reads the container JSON stored for a MIDENO record, resolving its relative
         // FamilyContainerPath against Global.UserContentPath. Returns null when the file is
         // missing or empty.
         FamilyContainer familyContainer = null;

         FileInfo fileInfo = new FileInfo(Path.Combine(Global.UserContentPath, contentItem.FamilyContainerPath));
         if (!fileInfo.Exists)
            return familyContainer;

         StreamReader reader = new StreamReader(fileInfo.FullName);
         string jsonString = reader.ReadToEnd();
         reader.Close();

         if (string.IsNullOrEmpty(jsonString))
            return familyContainer;

         // The stored JSON is the container written by AddToStore, including PartJSON for the
         // update lookup.
         familyContainer = JsonConvert.DeserializeObject<FamilyContainer>(jsonString);
         return familyContainer;
      }

      private ContentItem RefreshContentItemData(ContentItem contentItem, FamilyContainer familyContainer, ref IList<string> checkedFiles, ref IList<string> updatedFiles, bool forceRefreshFiles)
      {
         // Newly generated ContentItem   
         ContentItem newContentItem = contentItem.CloneValues();

         if (familyContainer == null)
            return null;

         if (checkedFiles == null)
            checkedFiles = new List<string>();

         if (updatedFiles == null)
            updatedFiles = new List<string>();

         bool MIDENOType = familyContainer.IsMIDENO && !string.IsNullOrEmpty(familyContainer.TypeName);
         // Name and Description always come from the container. Classification, type name and
         // category keep the cloned values when the container has none.
         newContentItem.RevitVersion = RvtVersion.RevitVersionNumber;
         newContentItem.Name = familyContainer.FamilyName;
         newContentItem.Description = familyContainer.GetDescription();
         if (familyContainer.ParameterValues != null && familyContainer.ParameterValues.ContainsKey("subtype"))
            newContentItem.Classification = familyContainer.ParameterValues["subtype"];
         else if (!string.IsNullOrEmpty(familyContainer.EtimClassId))
            newContentItem.Classification = familyContainer.EtimClassId;
         if (!string.IsNullOrEmpty(familyContainer.TypeName))
            newContentItem.TypeName = familyContainer.TypeName;
         // The copy gets today's date. The download check below still compares against the old
         // record's date.
         newContentItem.ContentDate = DateTime.Now.Date;
         newContentItem.ContentType = MIDENOType ? RalneFenContentType.MIDENORfaFamily : RalneFenContentType.RvtFamily;
         if (!string.IsNullOrEmpty(familyContainer.RevitCategory))
            newContentItem.RevitCategory = familyContainer.RevitCategory;
         newContentItem.IsUserDefined = false;

         IList<string> lookupList = new List<string>();
         if (familyContainer.ParameterValues != null)
         {
            foreach (KeyValuePair<string, string> kvp in familyContainer.ParameterValues)
            {
               if (string.IsNullOrEmpty(kvp.Value)) continue;

               if (!kvp.Key.Length.Equals(2) || !ControlHandlers.isNumeric(kvp.Key.Substring(1)))
               {
                  if (!kvp.Key.StartsWith("con ") && !kvp.Key.StartsWith("Lookup Table") && !kvp.Key.StartsWith("zichtbaar") && !lookupList.Contains(kvp.Value))
                     lookupList.Add(kvp.Value);
               }
            }

            // Search keys are replaced only when at least one value was collected, otherwise the
            // cloned keys stay.
            if (lookupList.Count > 0)
               newContentItem.SearchKeys = lookupList.Aggregate((s1, s2) => s1 + ";" + s2);
         }

         string itemSubPath = Path.Combine(m_basePath, newContentItem.GetItemSubPath());
         string gfcTempPath = Global.tempPath;
         // An older record may have no ImageURL. One is rebuilt from the stored ImageName, so the
         // image still takes part in the date check and the download. For containers with IsMIDENO
         // the base-blob prefix is put in front; otherwise the "GalritraFamilies\" folder prefix is
         // replaced by the content-blob placeholder.
         if (string.IsNullOrEmpty(familyContainer.ImageURL))
         {
            if (familyContainer.IsMIDENO)
               familyContainer.ImageURL = @"%baseblob%" + contentItem.ImageName;
            else
               familyContainer.ImageURL = contentItem.ImageName.Replace(@"GalritraFamilies\", "%contentblob%");
         }
         
         IList<string> filePathList = GetFamilyContainerFiles(familyContainer, gfcTempPath);

         CloudStore cloudStore = new CloudStore();
         string culture = string.IsNullOrEmpty(familyContainer.Culture) ? Global.Language : familyContainer.Culture;
         string standard = string.IsNullOrEmpty(familyContainer.StandardName) ? Global.StandardName : familyContainer.StandardName;
         bool newFilesDownloaded = false;
         foreach (string fileName in filePathList)
         {
            string webFilePath = fileName.Replace("/", "\\");
            string filePath = fileName.Replace("%rvtversion%", RvtVersion.RevitVersionNumber).Replace("%culture%", culture).Replace("%standard%", string.IsNullOrEmpty(standard) ? "" : standard + "/");

            // A file seen earlier in this run is not checked again. If that earlier check
            // downloaded it, this item also counts as having new files. The continue also skips
            // the linking step below for that file.
            if (checkedFiles.Contains(filePath))
            {
               if (updatedFiles.Contains(filePath))
               {
                  newFilesDownloaded = true;
               }
               continue;
            }

            string localFileName = webFilePath.Substring(webFilePath.LastIndexOf("\\") + 1);

            switch (IOHelper.FileExtension(localFileName).ToLower())
            {
               case ".rfa":
                  webFilePath = Path.Combine(itemSubPath, localFileName);
                  break;
               case ".jpg":
               case ".png":
                  if (filePath.ToLower().Contains("/dimensions/"))
                  {
                     webFilePath = Path.Combine(m_basePath, "Images\\Dimensions", localFileName);
                     break;
                  }
                  if (MIDENOType)
                     webFilePath = Path.Combine(m_basePath, "Images", localFileName);
                  else
                     webFilePath = Path.Combine(itemSubPath, localFileName);
                  newContentItem.ImageName = webFilePath.Replace(m_basePath, "");
                  break;
               case ".csv":
                  webFilePath = Path.Combine(m_basePath, "Lookups", localFileName);
                  break;
               case ".txt":  // Should be the lookup table
                  webFilePath = Path.Combine(itemSubPath, localFileName);
                  familyContainer.HasTypeCatalog = true;
                  break;
            }

            FileInfo fileInfo = new FileInfo(webFilePath);
            // Unlike the create methods, the folder is ensured for every file, and remote files
            // are checked even when a local copy exists.
            General.IOHelper.CheckOrCreatePath(fileInfo);
            if (filePath.StartsWith("http"))
            {
               Uri uri = new Uri(filePath.Replace("\\", "/"));
               // Compares whole days. A blob modified on the same day as ContentDate is not
               // downloaded, and one modified a day later is. With forceRefreshFiles the modified
               // date is today, so any record dated before today downloads again.
               DateTime modified = forceRefreshFiles?DateTime.Now.Date:cloudStore.GetBlobModified(uri).Date;
               if (contentItem.ContentDate < modified)
               {
                  cloudStore.GetFileFromWeb(uri, fileInfo.Name, fileInfo.DirectoryName);
                  updatedFiles.Add(filePath);
                  newFilesDownloaded = true;
               }
            }
            else if (File.Exists(filePath))
            {
               // Local sources are copied on every check and never count as updated files.
               IOHelper.CopyFile(filePath, fileInfo.FullName, true);
            }
            // Recorded whether or not a download happened, so the same source is skipped for later
            // items.
            checkedFiles.Add(filePath);
            fileInfo.Refresh();

            if (fileInfo.Exists)
            {
               newContentItem.LinkedFiles.Add(webFilePath.Replace(m_basePath, ""));
            }
         }

         // Keeps the old image name when the container supplied no image.
         if (string.IsNullOrEmpty(newContentItem.ImageName))
            newContentItem.ImageName = contentItem.ImageName;

         if (newContentItem.ContentType == RalneFenContentType.MIDENORfaFamily)
         {
            m_containerStorageHelper.AddToStore(familyContainer, true);
            newContentItem.FamilyContainerPath = m_containerStorageHelper.LastContainerFullName.Replace(m_basePath, "");
         }

         // ContentDate and FamilyContainerPath are not compared by HasContentItemChanged, so a
         // record with unchanged fields and files keeps its stored date.
         if (newFilesDownloaded || HasContentItemChanged(contentItem, newContentItem))
            m_contentStore.UpdateItem(newContentItem);

         return newContentItem;
      }

      private bool HasContentItemChanged(ContentItem oldItem, ContentItem newItem)
      {
         // Compares the text fields one by one with case-sensitive Equals, then checks that every
         // linked file of the new item appears in the old one. Only added files count, so a file
         // present only in the old list does not make a change.
         if (!oldItem.SearchKeys.Equals(newItem.SearchKeys))
            return true;

         if (!oldItem.Description.Equals(newItem.Description))
            return true;

         if (!oldItem.Classification.Equals(newItem.Classification))
            return true;

         if (!oldItem.Name.Equals(newItem.Name))
            return true;

         if (!oldItem.TypeName.Equals(newItem.TypeName))
            return true;

         if (!oldItem.RevitCategory.Equals(newItem.RevitCategory))
            return true;

         if (!oldItem.ImageName.Equals(newItem.ImageName))
            return true;

         foreach (string linkedFile in newItem.LinkedFiles)
         {
            if (oldItem.LinkedFiles.Where(item => item.Equals(linkedFile)).FirstOrDefault() == null)
               return true;
         }

         return false;
      }

      #endregion
   }
}
