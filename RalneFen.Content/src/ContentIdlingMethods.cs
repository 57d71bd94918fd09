/*
 * Carries out the family work queued for idle time: placing one family container, loading or
 * placing a batch of them, or loading one and building a distribution from it. Placement and batch
 * loading pick the brand from each container's DataOrigin and fall back to the brand argument when
 * it is empty. The batch method wraps each per-family load transaction in one TransactionGroup,
 * switches PipeFittingUpdater off while it loads and while it places, and reports loaded and
 * failed types in a TaskDialog before placing. Distribution loads the family in its own
 * transaction and passes the resulting symbol to ArrayHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using RalneFen.Definitions;
using RalneFen.Drawing;
using RalneFen.General;
using RalneFen.MEPHelper;
using RalneFen.RevitLayer;
using RalneFen.WinRegistry;
using Resources = RalneFen.General.Resources;

namespace RalneFen.Content
{
    class ContentIdlingMethods
    {
        public static Result PlaceFamilyContainer(UIApplication uiApplication, string brand, FamilyContainer familyContainer)
        {
            // A null application or container, or an empty family name, returns Failed before any
            // Placement object is created.
            if (uiApplication == null || familyContainer == null || string.IsNullOrEmpty(familyContainer.FamilyName))
            {
                return Result.Failed;
            }

            var placement = new Placement(uiApplication);
            // For example, an empty DataOrigin with brand "B" places with "B", while a DataOrigin
            // of "A" wins over "B".
            var brandToUse = familyContainer.DataOrigin;
            if (string.IsNullOrEmpty(brandToUse))
            {
                brandToUse = brand;
            }
            return placement.PlaceFamilyContainer(brandToUse, string.Empty, familyContainer);
        }

        public static Result PlaceAllFamilyContainers(UIApplication uiApplication, string brand, IList<FamilyContainer> familyContainers, bool loadOnly)
        {
            // Starts as Failed and becomes Succeeded through the UNI_ branch, through Assimilate
            // when symbols were collected, or after placement or a load-only run that collected
            // symbols.
            Result result = Result.Failed;

            // prepare the symbols list
            var familySymbols = new List<FamilySymbol>();
            // create a dictionary with the family container as a key and the id of its loaded symbol as element
            var elementIdDictionary = new Dictionary<FamilyContainer, ElementId>();
            // collect the loaded/created family types
            var loadedTypes = new List<string>();
            // Keyed as "FamilyName - TypeName"; lets a later container naming a type already
            // created by an earlier load reuse its id instead of loading the family again.
            var createdIds = new Dictionary<string, ElementId>();
            // families not loaded
            var noLoadedTypes = new List<string>();
            // Convert.ToBoolean accepts only true or false (case and surrounding spaces ignored),
            // so any other stored value throws here before any work starts.
            bool allwaysSaveFc = Convert.ToBoolean(DalrivikRegistry.GetRegValue("Settings", "AllwaysSaveFC", "false"));

            // Each coordinate pair sums opposite edges, e.g. Revit window Left 100 and Right 1300
            // give 1400, twice the window's horizontal centre of 700.
            using (WaitFormCreator waitFormCreator = new WaitFormCreator(RevitLayerGlobal.RevObj.Right + RevitLayerGlobal.RevObj.Left,
                                      RevitLayerGlobal.RevObj.Top + RevitLayerGlobal.RevObj.Bottom,
                                     Resources.RalneFenResourceManager.GetResourceString("MessageDownloadingProducts", Global.Language),
                                     System.Windows.Forms.Screen.PrimaryScreen.Bounds.X + Screen.PrimaryScreen.Bounds.Width,
                                     System.Windows.Forms.Screen.PrimaryScreen.Bounds.Y + Screen.PrimaryScreen.Bounds.Height))
            {
                waitFormCreator.SetMessage(Resources.RalneFenResourceManager.GetResourceString("MessageDownloadingProducts", Global.Language));
                // When the group is disposed without Assimilate, Revit rolls back every load made
                // inside it; that happens when nothing was collected and on abort.
                using (var transactionGroup = new TransactionGroup(RevitLayerGlobal.RevObj.Document, "LoadingFamilies"))
                {
                    transactionGroup.Start();
                    // One-based position for the "item X of Y" message; both the duplicate-skip
                    // path and the normal path advance it.
                    int i = 1;
                    try
                    {
                        // The finally block below turns the updater back on even when a load
                        // throws.
                        PipeFittingUpdater.IsDisabled = true;
                        var containerStorageHelper = new ContainerStorageHelper(ContentGlobal.GetContentFolder(null), false, Global.Language, Global.StandardName);
                        foreach (var familyContainer in familyContainers)
                        {
                            waitFormCreator.SetSubMessage(string.Format(Resources.RalneFenResourceManager.GetResourceString("ItemXofY", Global.Language), Resources.RalneFenResourceManager.GetResourceString("LoadingFamilies", Global.Language), i, familyContainers.Count));
                            // Example key: family "Elbow" with type "90" gives "Elbow - 90", the
                            // same format the IsMIDENO branch uses for createdIds.
                            var key = string.Format(@"{0} - {1}", familyContainer.FamilyName, familyContainer.TypeName);
                            // Both operands are evaluated with the non-short-circuit "|", giving
                            // the same result as "||". Storing happens before the duplicate check,
                            // so repeated containers are stored as well.
                            if (familyContainer.IsFitting | allwaysSaveFc)
                            {
                                containerStorageHelper.AddToStore(familyContainer, true);
                            }
                            // A type already created by an earlier load is mapped to that id and
                            // skipped, so it is neither loaded again nor added to familySymbols a
                            // second time.
                            if (createdIds.ContainsKey(key))
                            {
                                if (!elementIdDictionary.ContainsKey(familyContainer))
                                {
                                    elementIdDictionary.Add(familyContainer, createdIds[key]);
                                }
                                i++;
                                continue;
                            }

                            var brandToUse = familyContainer.DataOrigin;
                            if (string.IsNullOrEmpty(brandToUse))
                            {
                                brandToUse = brand;
                            }
                            // The prefix test ignores case, so "uni_x" and "UNI_X" both take the
                            // type catalog path.
                            if (brandToUse.ToUpperInvariant().StartsWith("UNI_"))
                            {
                                SearchHelper.GetLookupTables(familyContainer);
                                loadedTypes.AddRange(SearchHelper.LoadFamiliesUsingTypeCatalog(familyContainer, false));
                                if (SearchHelper.CreatedSymbols != null && SearchHelper.CreatedSymbols.Count > 0)
                                {
                                    // Only the first created symbol is mapped to the container for
                                    // placement, while all created symbols count toward
                                    // familySymbols.
                                    elementIdDictionary.Add(familyContainer, SearchHelper.CreatedSymbols.FirstOrDefault().Id);
                                    familySymbols.AddRange(SearchHelper.CreatedSymbols);
                                }
                                // Set regardless of whether any symbols were created.
                                result = Result.Succeeded;
                            }
                            else if (FamilyContainerChecker.CheckFamilyContainer(familyContainer, brandToUse, string.Empty, true) != Result.Succeeded)
                            {
                                // Containers that fail the check are only reported in the dialog's
                                // details; no load is attempted for them.
                                noLoadedTypes.Add(string.Format(@"family {0}, type {1}", familyContainer.FamilyName, familyContainer.TypeName));
                            }
                            else
                            {
                                IList<string> nestedFamilyNames;
                                // Each load has its own transaction inside the group and is
                                // committed before the returned symbol is inspected.
                                using (Transaction t = new Transaction(uiApplication.ActiveUIDocument.Document, "load family"))
                                {
                                    t.Start();
                                    IList<FamilySymbol> loadedTypeSymbols;
                                    // Besides the main symbol, this yields the names of nested
                                    // families and the list of every type the load brought in.
                                    var familySymbol = FamilyContainerHelper.LoadFamilySymbol(uiApplication.ActiveUIDocument.Document, familyContainer, out nestedFamilyNames, out loadedTypeSymbols, true, true);
                                    t.Commit();
                                    // A null or invalid symbol puts the container on the
                                    // not-loaded list.
                                    if (familySymbol != null && RvtInterface.isValid(familySymbol))
                                    {
                                        // When the main symbol is missing from the loaded list it
                                        // is added and recorded here, so the check below does not
                                        // record it a second time.
                                        if (!loadedTypeSymbols.Contains(familySymbol))
                                        {
                                            loadedTypeSymbols.Add(familySymbol);
                                            loadedTypes.Add(string.Format(@"family {0}, type {1}", familySymbol.Family.Name, familySymbol.Name));
                                            if (!elementIdDictionary.ContainsKey(familyContainer))
                                            {
                                                elementIdDictionary.Add(familyContainer, familySymbol.Id);
                                            }
                                        }

                                        // A container without IsMIDENO places just its main
                                        // symbol.
                                        if (!familyContainer.IsMIDENO)
                                        {
                                            if (!elementIdDictionary.ContainsKey(familyContainer))
                                            {
                                                elementIdDictionary.Add(familyContainer, familySymbol.Id);
                                                loadedTypes.Add(string.Format(@"family {0}, type {1}", familySymbol.Family.Name, familySymbol.Name));
                                            }
                                            familySymbols.Add(familySymbol);
                                        }
                                        else if (loadedTypeSymbols != null && loadedTypeSymbols.Count > 0)
                                        {
                                            // For an IsMIDENO container every loaded type is
                                            // considered. A family loading types A, B and C, while
                                            // the batch names only A and C, maps those two
                                            // containers to their ids and records B in createdIds
                                            // without placing it.
                                            foreach (var loadedTypeSymbol in loadedTypeSymbols)
                                            {
                                                // Reuses key for each loaded type; the container's
                                                // own key is not needed again on this path.
                                                key = string.Format(@"{0} - {1}", loadedTypeSymbol.Family.Name, loadedTypeSymbol.Name);
                                                if (!createdIds.ContainsKey(key))
                                                {
                                                    // Matches family and type names case-sensitively and
                                                    // takes the first matching container; later
                                                    // containers with the same names are mapped at the
                                                    // createdIds check on their own turn.
                                                    var fc = familyContainers.Where(item => item.FamilyName.Equals(loadedTypeSymbol.Family.Name) && item.TypeName != null && item.TypeName.Equals(loadedTypeSymbol.Name)).FirstOrDefault();
                                                    if (fc != null)
                                                    {
                                                        if (!elementIdDictionary.ContainsKey(fc))
                                                        {
                                                            elementIdDictionary.Add(fc, loadedTypeSymbol.Id);
                                                        }
                                                        familySymbols.Add(loadedTypeSymbol);
                                                        loadedTypes.Add(string.Format(@"family {0}, type {1}", loadedTypeSymbol.Family.Name, loadedTypeSymbol.Name));
                                                    }
                                                    createdIds.Add(key, loadedTypeSymbol.Id);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (!elementIdDictionary.ContainsKey(familyContainer))
                                            {
                                                elementIdDictionary.Add(familyContainer, familySymbol.Id);
                                            }

                                            familySymbols.Add(familySymbol);
                                            loadedTypes.Add(string.Format(@"family {0}, type {1}", familySymbol.Family.Name, familySymbol.Name));
                                            if (!createdIds.ContainsKey(key))
                                            {
                                                createdIds.Add(key, familySymbol.Id);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        noLoadedTypes.Add(string.Format(@"family {0}, type {1}", familyContainer.FamilyName, familyContainer.TypeName));
                                    }
                                }
                                // Runs after the load transaction is committed and disposed, and
                                // only when the load reported nested families.
                                if (nestedFamilyNames != null && nestedFamilyNames.Count > 0)
                                {
                                    FamilyUtils.ReLoadFamiliesWithLookups(nestedFamilyNames);
                                }
                            }
                            // Checked once per container. Returning here skips the dialog and
                            // placement, the finally block restores the updater, and the
                            // unassimilated group is rolled back on dispose.
                            if (waitFormCreator.GetAbortStatus)
                            {
                                waitFormCreator.Dispose();
                                return result;
                            }
                            i++;
                        }
                    }
                    finally
                    {
                        PipeFittingUpdater.IsDisabled = false;
                    }

                    // Assimilate merges the per-family transactions into one undo step, and only
                    // when at least one symbol was collected.
                    if (familySymbols.Count > 0)
                    {
                        transactionGroup.Assimilate();
                        result = Result.Succeeded;
                    }
                }
            }

            // A placing run that loads everything shows no dialog; load-only runs with loaded
            // types, and any run with failures, show the summary.
            if ((loadOnly && loadedTypes.Count > 0) || noLoadedTypes.Count > 0)
            {
                using (TaskDialog taskDialog = new TaskDialog(Resources.RalneFenResourceManager.GetResourceString("LoadingFamilies")))
                {
                    taskDialog.Title = Resources.RalneFenResourceManager.GetResourceString("LoadingFamilies");
                    taskDialog.MainIcon = TaskDialogIcon.TaskDialogIconNone;
                    taskDialog.MainInstruction = string.Format(Resources.RalneFenResourceManager.GetResourceString("NumFamilyTypesLoaded"), loadedTypes.Count);
                    taskDialog.CommonButtons = TaskDialogCommonButtons.Ok;

                    foreach (var entry in loadedTypes)
                    {
                        // Appends one loaded type per line to the main text.
                        taskDialog.MainContent = taskDialog.MainContent + entry + "\n";
                    }
                    if (noLoadedTypes.Count > 0)
                    {
                        taskDialog.MainContent = taskDialog.MainContent + "\n" + string.Format(Resources.RalneFenResourceManager.GetResourceString("NumFamilyTypesNotLoaded"), noLoadedTypes.Count);
                        taskDialog.MainContent = taskDialog.MainContent + "\n" + Resources.RalneFenResourceManager.GetResourceString("SeeDetailsForFailedItems");

                        // Failed entries go to the expandable details area, one per line, after
                        // the count and the pointer to details in the main text.
                        taskDialog.ExpandedContent = string.Empty;
                        foreach (var entry in noLoadedTypes)
                        {
                            taskDialog.ExpandedContent = taskDialog.ExpandedContent + entry + "\n";
                        }
                    }
                    taskDialog.Show();
                }
            }
            // Placement happens after the dialog is closed, outside the transaction group and
            // after the wait form is gone.
            if (familySymbols.Count > 0)
            {
                if (!loadOnly)
                {
                    try
                    {
                        // The updater is switched off again for placement, and the finally block
                        // restores it whether placement throws or not.
                        PipeFittingUpdater.IsDisabled = true;
                        var plTools = new PlacementTools(RevitLayerGlobal.RevObj.UIApplication);
                        // Receives the container-to-symbol-id map built above, so each container
                        // is placed with the type resolved for it.
                        if (plTools.PlaceFamilySymbols(elementIdDictionary, null, false))
                        {
                            // A false return leaves result unchanged from the Succeeded set at
                            // Assimilate.
                            result = Result.Succeeded;
                        }
                    }
                    finally
                    {
                        PipeFittingUpdater.IsDisabled = false;
                    }
                }
                else
                {
                    // Loading without placing counts as success whenever at least one symbol was
                    // collected.
                    result = Result.Succeeded;
                }
            }
            return result;
        }

        /// <summary>
        /// To distribute a family container without showing the family in the project
        /// </summary>
        /// <param name="uiApplication"></param>
        /// <param name="brand"></param>
        /// <param name="familyContainer"></param>
        /// <returns></returns>
        public static Result DistributeFamilyContainer(UIApplication uiApplication, string brand, FamilyContainer familyContainer)
        {
            // Same guard as PlaceFamilyContainer; a missing application, container or family name
            // returns Failed before any transaction starts.
            if (uiApplication == null || familyContainer == null || string.IsNullOrEmpty(familyContainer.FamilyName))
            {
                return Result.Failed;
            }
            Result result = Result.Failed;
            // Holds at most the one loaded symbol; it stays empty when the load returns null, and
            // the distribution below still runs with it.
            ElementSet originalSymbols = new ElementSet();
            IList<string> nestedFamilyNames;
            using (Transaction transaction = new Transaction(uiApplication.ActiveUIDocument.Document, "load family"))
            {
                transaction.Start();
                // An exception during the load rolls the transaction back, shows the default error
                // and returns Failed without building a distribution.
                try
                {
                    IList<FamilySymbol> loadedTypeSymbols = new List<FamilySymbol>();
                    var familySymbol = FamilyContainerHelper.LoadFamilySymbol(uiApplication.ActiveUIDocument.Document, familyContainer, out nestedFamilyNames, out loadedTypeSymbols, true, true);
                    transaction.Commit();
                    if (familySymbol != null)
                    {
                        // Activation happens after the load transaction has committed.
                        RevitLayer.baseLess.ActivateFamilySymbol(familySymbol);
                        originalSymbols.Insert(familySymbol);
                    }
                }
                catch (Exception exc)
                {
                    transaction.RollBack();
                    ErrorHandling.ShowDefaultError(exc);
                    return result;
                }
            }

            ArrayHelper arrayHan = new ArrayHelper(uiApplication.ActiveUIDocument);
            // ArrayHelper's result is returned as it is, so the outcome of the distribution alone
            // decides this method's return value.
            result = arrayHan.CreateDistribution(originalSymbols, familyContainer);
            return result;
        }
    }
}
