/*
 * Places families described by a FamilyContainer into the open Revit project, and runs form-based
 * configuration of new or existing family instances. PlaceFamilyContainer checks the container and
 * routes it to type-catalog loading, DrawByUIConfiguration or Draw. Draw loads the symbol inside a
 * TransactionGroup, then either creates the instance itself or hands over to Revit's placement
 * prompt. The configuration paths create a temporary origin instance and a working 3D view, and
 * show a form in a loop until OK or Cancel. They then keep, replace or roll back that instance,
 * and ResetViewChanges removes the tracked working views.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Galritra.Client.Framework.Managers;
using Galritra.Core;
using Microsoft.Win32;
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
using RalneFen.Drawing;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.MEPHelper;
using RalneFen.Revit20xx;
using RalneFen.RevitLayer;
using RalneFen.UI;
using RalneFen.UIRvtLayer;
using RalneFen.WinRegistry;

namespace RalneFen.Content
{
    using baseLess = RalneFen.RevitLayer.baseLess;
    using PartType = Autodesk.Revit.DB.PartType;
    /// <summary>
    /// The fields carry error text, created view ids and added element ids between the public entry
    /// points and the private helpers, so one Placement shares that state across every call made on
    /// it.
    /// </summary>
    public class Placement
    {
        private UIApplication m_uiApplication;
        private Document m_workingDocument;

        /// <summary>
        /// Ids of the views that CreateView made for the configuration forms. ResetViewChanges
        /// deletes whichever of them still exist and then replaces the list, and AddToViewList
        /// keeps the entries unique.
        /// </summary>
        private List<ElementId> m_createdViewIds = new List<ElementId>();

        /// <summary>
        /// Last failure text, exposed through ErrorMessage. Draw clears it at entry, and
        /// DrawByUIConfiguration sets it when the family cannot be loaded or the temporary instance
        /// cannot be created. PlaceFamilyContainer shows it only when it is not empty.
        /// </summary>
        private string m_errorMessage = string.Empty;

        /// <summary>
        /// Ids that DocumentChanged reports as added while DrawnObjects_OnDocumentChanged is
        /// subscribed. After its placement prompt, DrawByUIConfiguration scans these ids for
        /// instances of the configured symbol.
        /// </summary>
        private List<ElementId> m_lAddedElementIds = new List<ElementId>();

        public Document WorkingDocument
        {
            get
            {
                // Falls back to the document held by RevitLayerGlobal only when no document was
                // set. The methods below read m_workingDocument directly rather than this
                // property, so the fallback is reached only by callers that use the property.
                if (m_workingDocument == null)
                {
                    m_workingDocument = RevitLayerGlobal.RevObj.Document;
                }

                return m_workingDocument;
            }
            set { m_workingDocument = value; }
        }


        public Placement(UIApplication application)
        {
            m_uiApplication = application;
            // Requires an active UI document: with no document open, ActiveUIDocument is null and
            // this line throws NullReferenceException.
            m_workingDocument = application.ActiveUIDocument.Document;
        }

        /// <summary>
        /// Returns Succeeded once the container passes the check and the chosen placement route
        /// reports success. Style "FLX", in any letter case, skips FamilyContainerChecker entirely.
        /// Any other check result is returned unchanged, and nothing is placed. A type-catalog
        /// container counts as success right after loading, without looking at the load outcome.
        /// </summary>
        public Result PlaceFamilyContainer(string style, string subTypeCode, FamilyContainer familyContainer)
        {
            Result retVal = Result.Failed;

            Result checkResult;
            if (style.Equals("FLX", StringComparison.InvariantCultureIgnoreCase))
            {
                checkResult = Result.Succeeded;
            }
            else
            {
                checkResult = FamilyContainerChecker.CheckFamilyContainer(familyContainer, style, subTypeCode);
            }

            if (checkResult == Result.Succeeded)
            {
                // Route order matters: a type catalog wins over a UI configuration, which wins
                // over plain Draw. A container that has both a catalog and a UI configuration is
                // therefore never shown the configuration form from here.
                if (familyContainer.HasTypeCatalog)
                {
                    SearchHelper.LoadFamiliesUsingTypeCatalog(familyContainer, true);
                    retVal = Result.Succeeded;
                }
                else if (familyContainer.FamilyUIConfiguration != null)
                {
                    // A false result with an empty ErrorMessage returns Failed silently. Several
                    // failure paths in the placement methods show their own dialog instead of
                    // filling the field, so nothing is shown a second time here.
                    if (DrawByUIConfiguration(familyContainer))
                    {
                        retVal = Result.Succeeded;
                    }
                    else if (!string.IsNullOrEmpty(ErrorMessage))
                    {
                        ErrorHandling.ShowDefaultError(ErrorMessage);
                    }
                }
                else if (Draw(familyContainer))
                {
                    retVal = Result.Succeeded;
                }
                else if (!string.IsNullOrEmpty(ErrorMessage))
                {
                    ErrorHandling.ShowDefaultError(ErrorMessage);
                }
            }
            else
            {
                retVal = checkResult;
            }

            return retVal;
        }


        /// <summary>
        /// Loads the container's symbol and places one instance; useTypecatalog is passed on to
        /// FamilyContainerHelper.LoadFamilySymbol. It returns false when the container is null, or
        /// when loading or a validation check before placement fails. Every other path returns
        /// true, including a tap placed on a curve, a kept origin instance, and a placement prompt
        /// the user cancelled. Exceptions other than the two caught Revit exceptions propagate to
        /// the caller.
        /// </summary>
        public bool Draw(FamilyContainer familyContainer, bool useTypecatalog = true)
        {
            bool returnValue = false;
            // Cleared here so that a false result reflects this call only. The null-container
            // branch and a failed symbol load are the only places in Draw that fill it.
            m_errorMessage = string.Empty;
            if (familyContainer == null)
            {
                m_errorMessage = RalneFenResourceManager.GetResourceString("EmptyFamilyContainer");
                return returnValue;
            }

            // Recorded before any check, so the global value is set even when this placement later
            // fails.
            ContentGlobal.LastFamilyContainer = familyContainer;

            ILoggingManager loggingManager = Global.GetLogging();
            using (IMonitoredExecutionBlock block = loggingManager.GetExecutionContext().MonitorMethod<Placement>("Draw")
                .WithParameter("familyContainer", familyContainer.GetDescription())
                .WithParameter("useTypecatalog", useTypecatalog.ToString())
                .WithTiming())
            {
                // The registry value is parsed with Convert.ToBoolean, so it must read "true" or
                // "false", in any letter case; any other text throws FormatException. When it is
                // true, every drawn container is added to the store, not only fittings, and this
                // happens before loading, so the store write stands even if placement later fails.
                bool whatif = Convert.ToBoolean(DalrivikRegistry.GetRegValue("Settings", "AllwaysSaveFC", "false"));
                ContainerStorageHelper tempHelper = new ContainerStorageHelper(ContentGlobal.GetContentFolder(), false, Global.Language, Global.StandardName);
                if (familyContainer.IsFitting | whatif)
                {
                    tempHelper.AddToStore(familyContainer, true);
                }

                FamilyInstance newInstance = null;
                FamilySymbol familySymbol = null;
                bool isTypecatalogFamily = familyContainer.HasTypeCatalog;

                // Every Revit change on the direct-placement path happens inside this group, and
                // Assimilate merges them into one undo entry. The early returns below leave the
                // block with the group unfinished. Disposing an unfinished group rolls it back,
                // which also undoes the family load.
                using (TransactionGroup transGroup = new TransactionGroup(m_workingDocument, "place instance"))
                {
                    transGroup.Start();

                    IList<string> modifiedFamilyNames = new List<string>();
                    using (Transaction loadFamilyTrans = new Transaction(m_workingDocument, "load family"))
                    {
                        loadFamilyTrans.Start();
                        // Loads the family, or finds it already loaded, and returns the symbol to
                        // place. modifiedFamilyNames reports families the helper changed. Those
                        // families are reloaded with their lookups only after this transaction has
                        // committed, and even when the returned symbol is null.
                        familySymbol = FamilyContainerHelper.LoadFamilySymbol(m_workingDocument, familyContainer, out modifiedFamilyNames, true, useTypecatalog);
                        loadFamilyTrans.Commit();

                        if (modifiedFamilyNames != null && modifiedFamilyNames.Count > 0)
                        {
                            FamilyUtils.ReLoadFamiliesWithLookups(modifiedFamilyNames);
                        }

                        if (familySymbol == null)
                        {
                            if (!string.IsNullOrEmpty(FamilyContainerHelper.ErrorMessage))
                            {
                                m_errorMessage = FamilyContainerHelper.ErrorMessage;
                            }

                            loggingManager.AddinException(block, m_errorMessage, null);
                            return returnValue;
                        }
                    }

                    // A non-null symbol can still fail RevitUtilities.isValid. This returns false
                    // with no message or dialog, so PlaceFamilyContainer reports nothing for this
                    // case.
                    if (!RevitUtilities.isValid(familySymbol))
                    {
                        return returnValue;
                    }

                    // The category id is read through baseLess and cast to BuiltInCategory. The
                    // test below matches any category whose enum name contains "Annotation", e.g.
                    // OST_GenericAnnotation. It blocks placement when RvtInterface.isViewValid
                    // rejects the active view, which the resource text ties to 3D views.
                    BuiltInCategory builtInCategory = (BuiltInCategory)baseLess.GetFamilyCategoryID(familySymbol.Family).IntegerValue;

                    if ((builtInCategory.ToString().Contains("Annotation")) && !RvtInterface.isViewValid(m_uiApplication.ActiveUIDocument.ActiveView, false))
                    {
                        ErrorHandling.ShowDefaultError(string.Format(RalneFenResourceManager.GetResourceString("ErrCantPlaceAnnotationOn3DView"), familyContainer.FamilyName), block, loggingManager.GetExecutionContext().CorrelationId);
                        return returnValue;
                    }

                    // The family name is compared case-sensitively, while the type name below
                    // ignores case. A loaded family named "Valve" therefore does not satisfy a
                    // container asking for "valve", but a type "dn50" does satisfy "DN50".
                    if (!familySymbol.Family.Name.Equals(familyContainer.FamilyName))
                    {
                        ErrorHandling.ShowDefaultError(string.Format(RalneFenResourceManager.GetResourceString("ErrorLoadingFamily"), familyContainer.FamilyName), block, loggingManager.GetExecutionContext().CorrelationId);
                        return returnValue;
                    }

                    // A container without a type name accepts whatever symbol the loader returned.
                    if (!string.IsNullOrEmpty(familyContainer.TypeName))
                    {
                        if (!familySymbol.Name.Equals(familyContainer.TypeName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            ErrorHandling.ShowDefaultError(string.Format(RalneFenResourceManager.GetResourceString("ErrorLoadingTypeForFamily"), familyContainer.TypeName, familyContainer.FamilyName), block, loggingManager.GetExecutionContext().CorrelationId);
                            return returnValue;
                        }
                    }

                    PartType partType = RvtInterface.GetRvtPartType(familySymbol);
                    // MIDENO containers branch by part type. Taps, caps, break-in valves and
                    // multiports are placed on a user-picked MEP curve. Other UOBs that carry
                    // instance values are pre-created at the origin.
                    if (familyContainer.IsMIDENO)
                    {
                        // Any other MIDENO part type that has no instance values skips both
                        // branches below, and the updater-driven prompt after the group handles
                        // it.
                        if (partType == PartType.TapPerpendicular || partType == PartType.Cap || partType == PartType.ValveBreaksInto || partType == PartType.MultiPort)
                        {
                            // WorkingSet is cleared so that First() below can only return the
                            // curve picked in this loop.
                            DrawingManager drawMan = new DrawingManager(m_uiApplication.ActiveUIDocument);
                            drawMan.WorkingSet.Clear();
                            DrawingObject pipe = null;
                            double diameter = 0;
                            // The expected size comes from "con 1_DN", or from "con 1_DN_Duct"
                            // when the first key is absent. A diameter of 0, which also results
                            // from a null value map, disables the size check, so any picked curve
                            // is accepted.
                            if (familyContainer.InstanceParameterValues != null)
                            {
                                if (familyContainer.InstanceParameterValues.ContainsKey("con 1_DN"))
                                {
                                    diameter = Convert.ToDouble(familyContainer.InstanceParameterValues["con 1_DN"]);
                                }
                                else if (familyContainer.InstanceParameterValues.ContainsKey("con 1_DN_Duct"))
                                {
                                    diameter = Convert.ToDouble(familyContainer.InstanceParameterValues["con 1_DN_Duct"]);
                                }
                            }

                            // Repeats until a curve is accepted. When SelectSingle returns false,
                            // the loop ends with pipe still null, and placement falls through to
                            // the prompt after the group.
                            while (pipe == null && drawMan.SelectSingle("Select mepcurve to place tap on", false, true))
                            {
                                if (diameter > 0)
                                {
                                    // A pick is accepted when the diameter of its first dimension
                                    // differs from the expected value by less than 1. Expecting
                                    // 50, a pick of 50.6 is accepted and 51.2 is rejected. A
                                    // rejected pick shows the message and asks again.
                                    if (Math.Abs(drawMan.WorkingSet.First().GetDimension(1).Diameter - diameter) < 1)
                                    {
                                        pipe = drawMan.WorkingSet.First();
                                    }
                                    else
                                    {
                                        ErrorHandling.ShowDefaultError(string.Format("Selected pipe is not of diameter {0}", diameter));
                                    }
                                }
                                else
                                {
                                    pipe = drawMan.WorkingSet.First();
                                }

                            }

                            if (pipe != null)
                            {
                                // The point picked on the curve fixes where the tap is generated.
                                // On success the group is assimilated here and the method returns
                                // at once, skipping the prompt logic after the group. On failure
                                // newInstance stays null and that prompt runs.
                                XYZ pointOnCurve = drawMan.WorkingSet.SelectedPoint;
                                newInstance = MepCurveDrawerHelper.GenerateTapOnMepCurve(pipe.Element as MEPCurve, familySymbol, pointOnCurve, familyContainer);
                                if (newInstance != null)
                                {
                                    transGroup.Assimilate();
                                    return true;
                                }
                            }

                        }
                        else if (familyContainer.IsMIDENO && familyContainer.InstanceParameterValues != null && familyContainer.InstanceParameterValues.Count > 0)
                        {
                            using (Transaction placeTrans = new Transaction(m_workingDocument, "place instance"))
                            {
                                placeTrans.Start();
                                bool parametersAreSet = false;
                                FamilyPlacer familyPlacer = new FamilyPlacer(m_workingDocument);
                                // The instance is created at XYZ.Zero. This method changes only
                                // its parameters and selection afterwards, never its position.
                                newInstance = familyPlacer.CreateFamilyInstance(familySymbol, XYZ.Zero);
                                if (newInstance != null)
                                {
                                    if (!RevitUtilities.isValid(newInstance))
                                    {
                                        newInstance = null;
                                    }

                                    parametersAreSet = FamilyContainerHelper.SetInstanceParameters(newInstance, familyContainer, false);
                                }

                                // The transaction commits only when SetInstanceParameters reports
                                // success. Otherwise it rolls back, which removes the origin
                                // instance, and newInstance becomes null so the prompt below runs
                                // instead.
                                if (parametersAreSet)
                                {
                                    // PipeFittingUpdater is disabled only for the duration of this
                                    // Commit and re-enabled right after it, so that updater is not
                                    // active while this instance is written.
                                    PipeFittingUpdater.IsDisabled = true;
                                    placeTrans.Commit();
                                    PipeFittingUpdater.IsDisabled = false;
                                    if (newInstance != null && RvtInterface.isValid(newInstance))
                                    {
                                        // A family-name mismatch after commit clears newInstance,
                                        // so control continues to the prompt below.
                                        if (newInstance.Symbol.Family.Name.Equals(familyContainer.FamilyName))
                                        {
                                            Selection selection = new Selection(m_uiApplication.ActiveUIDocument);
                                            selection.Clear();
                                            selection.SetSelected(newInstance.Id);
                                            // When RvtVersion.IsGeT2019() holds, the follow-up is
                                            // queued as two idling actions carrying the instance
                                            // id, Create first and then Remove. Otherwise key
                                            // sequences are sent, with the instance selected again
                                            // between them.
                                            if (RvtVersion.IsGeT2019())
                                            {
                                                Global.IdlingActions.Add(new ElementIdlingAction(IdlingAction.Create, newInstance.Id.IntegerValue));
                                                Global.IdlingActions.Add(new ElementIdlingAction(IdlingAction.Remove, newInstance.Id.IntegerValue));
                                            }
                                            else
                                            {
                                                Press.Keys("CS");
                                                selection.SetSelected(newInstance.Id);
                                                Press.Keys("DE");
                                            }
                                        }
                                        else
                                        {
                                            newInstance = null;
                                        }
                                    }
                                    else
                                    {
                                        newInstance = null;
                                    }
                                }
                                else
                                {
                                    placeTrans.RollBack();
                                    newInstance = null;
                                }
                            }
                        }
                    }

                    // Reached by every path that did not return early, including a kept origin
                    // instance. Assimilate merges the family load and any placement into one undo
                    // entry before the prompt logic below.
                    transGroup.Assimilate();
                }

                // Reached when nothing was placed above: non-MIDENO families, a cancelled curve pick,
                // or failed parameters.
                if (newInstance == null)
                {
                    // handle last dawn MIDENO's here (Family is called by External events and cannot -yet- be fully controlled by the Revit object model)
                    // INFO :   triggers are added which will then make sure parameters are set when the instance is being create
                    //          when prompting for instance placement
                    if (familyContainer.IsMIDENO)
                    {
                        // A new updater is created for each call. SetUpdaterTriggers registers it
                        // if needed and attaches the triggers. The finally block removes those
                        // triggers whether the prompt succeeds, fails or is cancelled, so they
                        // never stay active after this placement.
                        MIDENOInstanceParameterUpdater updater = new MIDENOInstanceParameterUpdater(m_uiApplication.ActiveAddInId);
                        try
                        {
                            SetUpdaterTriggers(updater, familySymbol, familyContainer);
                            // The call returns only when the user has finished placing. Revit
                            // signals a cancel with OperationCanceledException, which is
                            // swallowed, so a cancelled placement still returns true.
                            m_uiApplication.ActiveUIDocument.PromptForFamilyInstancePlacement(familySymbol);
                            loggingManager.OK(block);
                        }
                        catch (Autodesk.Revit.Exceptions.InvalidOperationException ex)
                        {
                            ErrorHandling.ShowDefaultError(RalneFenResourceManager.GetResourceString("err_CantPlaceFamilyInView"), ex, block, loggingManager.GetExecutionContext().CorrelationId);
                        }
                        catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                        {
                        }
                        finally
                        {
                            RemoveUpdaterTriggers(updater);
                        }

                        return true;
                    }

                    try
                    {
                        var view = m_uiApplication.ActiveUIDocument.ActiveView;
                        // In section and elevation views, one-level-based families are not
                        // prompted directly. Placement goes to an idling Prompt action when
                        // IsGeT2019() holds, or to SendCreateComponent otherwise, and the block is
                        // not logged as OK on that path. Other families, and every other view
                        // type, are prompted directly.
                        if (view != null && (view.ViewType == ViewType.Section || view.ViewType == ViewType.Elevation))
                        {
                            if (familySymbol.Family.FamilyPlacementType != FamilyPlacementType.OneLevelBased)
                            {
                                m_uiApplication.ActiveUIDocument.PromptForFamilyInstancePlacement(familySymbol);
                                loggingManager.OK(block);
                            }
                            else
                            {
                                if (RvtVersion.IsGeT2019())
                                {
                                    Global.IdlingActions.Add(new ElementIdlingAction(IdlingAction.Prompt));
                                }
                                else
                                {
                                    UIDocumentClasses.SendCreateComponent(RevitLayerGlobal.RevObj.UIApplication);
                                }
                            }
                        }
                        else
                        {
                            m_uiApplication.ActiveUIDocument.PromptForFamilyInstancePlacement(familySymbol);
                            loggingManager.OK(block);
                        }
                    }
                    catch (Autodesk.Revit.Exceptions.InvalidOperationException ex)
                    {
                        ErrorHandling.ShowDefaultError(RalneFenResourceManager.GetResourceString("err_CantPlaceFamilyInView"), ex, block, loggingManager.GetExecutionContext().CorrelationId);
                    }
                    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                    }
                }
            }

            // Reached after the placement prompt or the idling hand-off, whatever the user did in
            // the prompt.
            return true;
        }

        /// <summary>
        /// Builds a temporary instance at the origin inside a "Configure family" transaction group
        /// and lets the user configure it. The instance is then kept, replaced by user-placed
        /// copies, or rolled back. Falls back to Draw when there is no UI configuration, or when no
        /// parameter allows input and connectors cannot be configured. isArticle chooses how the
        /// symbol is found. Returns false for a missing family name, a load failure, a failed
        /// instance creation, a cancelled form or a caught exception.
        /// </summary>
        public bool DrawByUIConfiguration(FamilyContainer familyContainer, bool isArticle = true)
        {
            bool retVal = false;
            if (familyContainer == null || string.IsNullOrEmpty(familyContainer.FamilyName))
            {
                return retVal;
            }

            if (familyContainer.FamilyUIConfiguration == null)
            {
                return Draw(familyContainer);
            }

            bool familyInstanceIsValid = false;
            // Stops at the first parameter marked IsInputAllowed, in any group. One such parameter
            // is enough to show the form.
            foreach (var item in familyContainer.FamilyUIConfiguration.ParameterGroups)
            {
                foreach (var parameter in item.FamilyParameters)
                {
                    if (parameter.IsInputAllowed)
                    {
                        familyInstanceIsValid = true;
                        break;
                    }
                }

                if (familyInstanceIsValid)
                {
                    break;
                }
            }

            if (!familyInstanceIsValid && !familyContainer.FamilyUIConfiguration.CanConfigureConnectors)
            {
                return Draw(familyContainer);
            }

            // Removing the handler before adding it means repeated calls do not stack
            // subscriptions of IdlingHandler.OnIdling. Any failure while wiring the handler is
            // ignored.
            if (RvtVersion.IsGeT2019())
            {
                Autodesk.Revit.UI.UIApplication tempUIApplication = new Autodesk.Revit.UI.UIApplication(RevitLayerGlobal.RevObj.Application);
                try
                {
                    tempUIApplication.Idling -= new EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>(RalneFen.Drawing.IdlingHandler.OnIdling);
                    tempUIApplication.Idling += new EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>(RalneFen.Drawing.IdlingHandler.OnIdling);
                }
                catch
                {
                }
            }

            var loggingManager = Global.GetLogging();
            using (var block = loggingManager.GetExecutionContext().MonitorMethod<Placement>("DrawByUIConfiguration")
                .WithParameter("familyContainer", familyContainer.GetDescription())
                .WithParameter("isArticle", isArticle.ToString())
                .WithTiming())
            {
                using (TransactionGroup transGroup = new TransactionGroup(m_workingDocument, "Configure family"))
                {
                    // If the group does not start, all the work is skipped and false is returned.
                    if (transGroup.Start() == TransactionStatus.Started)
                    {
                        using (RvtTransaction t = new RvtTransaction(m_workingDocument, "Configure family", true))
                        {
                            try
                            {
                                t.Start();

                                // Application here resolves to System.Windows.Forms.Application,
                                // so DoEvents pumps pending window messages before the family
                                // load.
                                Application.DoEvents();
                                IList<string> modifiedFamilyNames = new List<string>();

                                // Returning here leaves the group unfinished, and its disposal
                                // rolls it back. The null test here and the non-null test below
                                // are complementary, so everything after this point runs with a
                                // loaded family.
                                Family familyToConfigure = FamilyContainerHelper.LoadFamily(m_workingDocument, familyContainer, out modifiedFamilyNames);
                                if (familyToConfigure == null)
                                {
                                    m_errorMessage = FamilyContainerHelper.ErrorMessage;
                                    return retVal;
                                }

                                if (familyToConfigure != null)
                                {
                                    if (modifiedFamilyNames != null && modifiedFamilyNames.Count > 0 && familyContainer != null)
                                    {
                                        // Only this one family code, compared case-sensitively,
                                        // gets its modified and nested families reloaded. The
                                        // transaction is committed first and restarted afterwards,
                                        // so the reload runs with no open transaction.
                                        if ((familyContainer.FamilyCode == "NLRS_63_GM_UN_SCHAKELMATERIAAL_GEN_CGA"))
                                        {
                                            t.Commit();
                                            FamilyUtils.ReLoadFamiliesAndNestedWithLookups(modifiedFamilyNames);
                                            t.Start();
                                        }
                                    }


                                    // CreateView may delete, duplicate or create a view, which
                                    // needs this open transaction. The returned view is handed to
                                    // the configuration form.
                                    View3D view = this.CreateView(m_workingDocument, "_configureFamily");
                                    string typeName = familyContainer.TypeName;
                                    bool symbolIsDuplicated = true;
                                    // Without a type name in the container, "_configuration_" is
                                    // used, which is also the name a duplicated symbol gets below.
                                    if (string.IsNullOrEmpty(typeName))
                                    {
                                        typeName = "_configuration_";
                                    }

                                    FamilySymbol symbol = null;
                                    // Article containers resolve their symbol through
                                    // FamilyContainerHelper against the global document. Other
                                    // containers ask FamilyLoader for typeName inside the family
                                    // just loaded.
                                    if (isArticle)
                                    {
                                        symbol = FamilyContainerHelper.LoadFamilySymbol(RevitLayerGlobal.RevObj.Document, familyContainer);
                                    }
                                    else
                                    {
                                        FamilyLoader familyLoader = new FamilyLoader(RevitLayerGlobal.RevObj.UIApplication);
                                        symbol = familyLoader.GetSymbolFromFamily(familyToConfigure, typeName);
                                    }

                                    FamilyController familyController = new FamilyController(RevitLayerGlobal.RevObj.UIDocument);
                                    // Fallback when no symbol matched: FamilyController picks a
                                    // symbol of the family. Unless TypeSyntax contains "%", that
                                    // symbol is duplicated under typeName, so configuring it
                                    // touches a new type instead of an existing one.
                                    // symbolIsDuplicated is set to false only on this duplicate
                                    // path.
                                    if (symbol == null)
                                    {
                                        symbol = familyController.GetSymbolFromFamily(familyToConfigure);
                                        if (string.IsNullOrEmpty(familyContainer.FamilyUIConfiguration.TypeSyntax) || !familyContainer.FamilyUIConfiguration.TypeSyntax.Contains("%"))
                                        {
                                            symbol = symbol.Duplicate(typeName) as FamilySymbol;
                                            symbolIsDuplicated = false;
                                        }
                                    }

                                    // When TypeSyntax contains "%", UIInfoHelper builds the type
                                    // name from the symbol and it is written onto the symbol,
                                    // renaming that type. Revit throws when the name is already
                                    // used by another type of the family, and the outer catch then
                                    // handles it.
                                    if (!string.IsNullOrEmpty(familyContainer.FamilyUIConfiguration.TypeSyntax) && familyContainer.FamilyUIConfiguration.TypeSyntax.Contains("%"))
                                    {
                                        typeName = new UIInfoHelper().GetFamilyTypeName(symbol, familyContainer.FamilyUIConfiguration.TypeSyntax);
                                        symbol.Name = typeName;
                                    }

                                    FamilyPlacer familyPlacer = new FamilyPlacer(m_workingDocument);
                                    // The origin instance is the object the form edits; whether it
                                    // survives depends on the form's result below.
                                    FamilyInstance instanceToConfigure = familyPlacer.CreateFamilyInstance(symbol, XYZ.Zero);
                                    if (instanceToConfigure == null)
                                    {
                                        m_errorMessage = string.Format(RalneFenResourceManager.GetResourceString("ErrorCantCreateInstanceForConfiguration"), familyContainer.FamilyName);
                                        loggingManager.AddinException(block, m_errorMessage, null);
                                        return false;
                                    }

                                    bool parametersAreSet = false;
                                    // This uses the container's IsArticle flag, not the isArticle
                                    // argument. parametersAreSet later decides whether the
                                    // instance is kept without asking the user to place it again.
                                    if (familyContainer.IsArticle)
                                    {
                                        parametersAreSet = FamilyContainerHelper.SetInstanceParameters(instanceToConfigure, familyContainer, false);
                                    }

                                    // The inner transaction is committed before any form opens,
                                    // because ConfigureInstanceConnectors must edit the family
                                    // with no transaction open. The group stays open, so a
                                    // confirmed result can assimilate the whole sequence and a
                                    // cancel can roll it back.
                                    t.Commit();

                                    if (RvtInterface.isValid(instanceToConfigure))
                                    {
                                        ElementId id = instanceToConfigure.Id;
                                        DialogResult dialogResult = DialogResult.None;

                                        // Connector configuration replaces the form loop entirely,
                                        // and its result becomes the return value. Only a true
                                        // result assimilates the group and hands the instance to
                                        // the follow-up; a false result leaves the group
                                        // unfinished, so disposal rolls it back.
                                        if (familyContainer.FamilyUIConfiguration != null && familyContainer.FamilyUIConfiguration.CanConfigureConnectors)
                                        {
                                            new Selection(RevitLayerGlobal.RevObj.UIDocument).SetSelected(instanceToConfigure.Id);
                                            retVal = ConfigureInstanceConnectors(instanceToConfigure);

                                            if (retVal)
                                            {
                                                transGroup.Assimilate();

                                                Selection selection = new Selection(m_uiApplication.ActiveUIDocument);
                                                selection.Clear();
                                                selection.SetSelected(instanceToConfigure.Id);
                                                // Same version split as in Draw, except that when
                                                // IsGeT2019() is false SendCreateComponent is also
                                                // called after the key sequences.
                                                if (RvtVersion.IsGeT2019())
                                                {
                                                    Global.IdlingActions.Add(new ElementIdlingAction(IdlingAction.Create, instanceToConfigure.Id.IntegerValue));
                                                    selection.SetSelected(instanceToConfigure.Id);
                                                    Global.IdlingActions.Add(new ElementIdlingAction(IdlingAction.Remove, instanceToConfigure.Id.IntegerValue));
                                                }
                                                else
                                                {
                                                    Press.Keys("CS");
                                                    selection.SetSelected(instanceToConfigure.Id);
                                                    Press.Keys("DE");
                                                    UIDocumentClasses.SendCreateComponent(RevitLayerGlobal.RevObj.UIApplication);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            bool isInstanceChanged = false;
                                            DataSet familyData = null;
                                            // The loop ends on OK or Cancel. Retry re-reads the
                                            // instance by its id and shows the form again. Any
                                            // other result, including the Abort that
                                            // ShowConfigForm returns when a new form already
                                            // reports Retry, rolls back the group and leaves.
                                            while (dialogResult != DialogResult.OK && dialogResult != DialogResult.Cancel)
                                            {
                                                dialogResult = ShowConfigForm(view, familyContainer, instanceToConfigure, isArticle, symbolIsDuplicated, out isInstanceChanged, false, out familyData);
                                                if (dialogResult == DialogResult.OK)
                                                {
                                                    // The working views from CreateView are deleted as
                                                    // soon as the user confirms, before either outcome
                                                    // below.
                                                    ResetViewChanges();

                                                    // familyData from the form switches to the
                                                    // multi-placement path. The user places instances of
                                                    // the configured symbol, each one receives the
                                                    // temporary instance's parameter values and the form
                                                    // data, and the temporary instance is then deleted.
                                                    if (familyData != null)
                                                    {
                                                        // The handler is attached only around the prompt, so
                                                        // m_lAddedElementIds gains the ids Revit reports as
                                                        // added during placement. A cancel or a view that
                                                        // rejects placement is swallowed, and the loop below
                                                        // simply finds fewer instances.
                                                        m_uiApplication.Application.DocumentChanged += DrawnObjects_OnDocumentChanged;
                                                        try
                                                        {
                                                            m_uiApplication.ActiveUIDocument.PromptForFamilyInstancePlacement(instanceToConfigure.Symbol);
                                                        }
                                                        catch (Autodesk.Revit.Exceptions.InvalidOperationException)
                                                        {
                                                        }
                                                        catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                                                        {
                                                        }

                                                        m_uiApplication.Application.DocumentChanged -= DrawnObjects_OnDocumentChanged;
                                                        try
                                                        {
                                                            // The inner transaction is restarted for the
                                                            // follow-up edits. Only added instances whose symbol
                                                            // id matches the configured symbol go into
                                                            // lInstancesCreatedByTwoLevel, so other elements
                                                            // added during the prompt are ignored.
                                                            t.Start();

                                                            Document doc = instanceToConfigure.Document;
                                                            List<FamilyInstance> lInstancesCreatedByTwoLevel = new List<FamilyInstance>();
                                                            foreach (var id2 in m_lAddedElementIds)
                                                            {
                                                                Element element = DocumentClasses.GetElement(doc, id2);
                                                                if (element != null && element is FamilyInstance)
                                                                {
                                                                    FamilyInstance newFamilyInstance = element as FamilyInstance;
                                                                    if ((newFamilyInstance.Symbol.Id).Equals(instanceToConfigure.Symbol.Id))
                                                                    {

                                                                        RvtInterface.CopyInstanceParameterValues(instanceToConfigure, newFamilyInstance, false);
                                                                        ElementTransformUtils.MoveElement(doc, newFamilyInstance.Id, new XYZ(0, 0, 0));
                                                                        lInstancesCreatedByTwoLevel.Add(newFamilyInstance);
                                                                    }
                                                                }
                                                            }

                                                            // The temporary instance is deleted only after
                                                            // CopyInstanceParameterValues has read its values
                                                            // for every matching instance.
                                                            DocumentClasses.Delete(instanceToConfigure.Document, instanceToConfigure);

                                                            SwitchArticlesHelper switchHelper = new SwitchArticlesHelper();
                                                            switchHelper.ArticleDataSet = familyData;
                                                            foreach (var instance in lInstancesCreatedByTwoLevel)
                                                            {
                                                                switchHelper.ExplodeAndSetData(instance);
                                                            }

                                                            // Success commits the edits and assimilates the
                                                            // group. An exception rolls back only the inner
                                                            // transaction and leaves the group unfinished, so
                                                            // disposal rolls that back too. The break ends the
                                                            // form loop in both cases.
                                                            t.Commit();
                                                            transGroup.Assimilate();
                                                            retVal = true;
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            t.RollBack();
                                                            ErrorHandling.ShowDefaultError(ex, block, loggingManager.GetExecutionContext().CorrelationId);
                                                        }
                                                        break;
                                                    }

                                                    // With no familyData, an instance that had
                                                    // parameters set at creation, or that the form
                                                    // changed, is kept where it is. Otherwise it is
                                                    // deleted and the user is prompted to place the
                                                    // configured symbol.
                                                    if (RvtInterface.isValid(instanceToConfigure))
                                                    {
                                                        if (parametersAreSet || isInstanceChanged)
                                                        {
                                                            transGroup.Assimilate();

                                                            Selection selection = new Selection(m_uiApplication.ActiveUIDocument);
                                                            selection.Clear();
                                                            selection.SetSelected(instanceToConfigure.Id);
                                                            if (RvtVersion.IsGeT2019())
                                                            {
                                                                Global.IdlingActions.Add(new ElementIdlingAction(IdlingAction.Create, instanceToConfigure.Id.IntegerValue));
                                                                Global.IdlingActions.Add(new ElementIdlingAction(IdlingAction.Remove, instanceToConfigure.Id.IntegerValue));
                                                            }
                                                            else
                                                            {
                                                                Press.Keys("CS");
                                                                selection.SetSelected(instanceToConfigure.Id);
                                                                Press.Keys("DE");
                                                                UIDocumentClasses.SendCreateComponent(RevitLayerGlobal.RevObj.UIApplication);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // The symbol is read before the delete, since the
                                                            // instance cannot be used afterwards. The group is
                                                            // assimilated before the prompt, so the deletion
                                                            // stands even when the user cancels placement.
                                                            symbol = instanceToConfigure.Symbol;
                                                            using (Autodesk.Revit.DB.Transaction trans = new Autodesk.Revit.DB.Transaction(instanceToConfigure.Document, "delete temp instance"))
                                                            {
                                                                trans.Start();
                                                                DocumentClasses.Delete(instanceToConfigure.Document, instanceToConfigure);
                                                                trans.Commit();
                                                            }

                                                            transGroup.Assimilate();
                                                            try
                                                            {
                                                                m_uiApplication.ActiveUIDocument.PromptForFamilyInstancePlacement(symbol);
                                                            }
                                                            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
                                                            {
                                                            }
                                                            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                                                            {
                                                            }
                                                        }

                                                        retVal = true;
                                                    }
                                                }
                                                else if (dialogResult == DialogResult.Retry)
                                                {
                                                    instanceToConfigure = DocumentClasses.GetElement(m_workingDocument, id) as FamilyInstance;
                                                    continue;
                                                }
                                                else
                                                {
                                                    transGroup.RollBack();
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                                // The block is logged as OK only when retVal is true. Otherwise
                                // the failure is logged with the text "False".
                                if (retVal)
                                {
                                    loggingManager.OK(block);
                                }
                                else
                                {
                                    loggingManager.AddinException(block, retVal.ToString(), null);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception is shown with its message under the localized
                                // "Error" heading, and the group is rolled back if it is still
                                // running.
                                ErrorHandling.ShowDefaultError(string.Format("{0}\n\n{1}", RalneFenResourceManager.GetResourceString("Error"), ex.Message), ex, block, loggingManager.GetExecutionContext().CorrelationId);
                                if (transGroup.HasStarted())
                                {
                                    transGroup.RollBack();
                                }
                            }
                        }
                    }
                }
            }


            return retVal;
        }

        /// <summary>
        /// Appends the added ids of each DocumentChanged event received while subscribed.
        /// </summary>
        private void DrawnObjects_OnDocumentChanged(object sender, Autodesk.Revit.DB.Events.DocumentChangedEventArgs e)
        {
            m_lAddedElementIds.AddRange(e.GetAddedElementIds());
        }


        /// <summary>
        /// Edits a copy of the instance's family rather than the family itself. The family document
        /// is saved to a temp .rfa under a new unique name, reopened and shown in the connector
        /// form. On OK the copy is loaded into the project and the instance switches to the
        /// same-named type of the new family. The configuration is found through the symbol's
        /// "dbcode" parameter; without one the user sees a message and false is returned.
        /// </summary>
        public bool ConfigureInstanceConnectors(FamilyInstance familyInstance)
        {
            bool retVal = false;
            if (familyInstance == null)
            {
                return retVal;
            }

            ElementId id = familyInstance.Id;
            Family family = familyInstance.Symbol.Family;
            Document doc = familyInstance.Document;
            var familyDBCode = RvtInterface.GetParameterValue(familyInstance.Symbol, "dbcode");
            FamilyConfigurationSettings configSettings = null;
            if (familyDBCode != null)
            {
                configSettings = FamilyProvider.GetFamilyConfigurationByCode(familyDBCode.ToString());
            }

            FamilyContainer familyContainer = null;
            if (configSettings != null)
            {
                familyContainer = new FamilyContainer();
                familyContainer.FamilyName = family.Name;
                familyContainer.TypeName = familyInstance.Symbol.Name;
                familyContainer.FamilyUIConfiguration = configSettings;
            }
            else
            {
                ErrorHandling.ShowDefaultError("No family configuration for selection");
                return retVal;
            }

            // GetNewUniqueName picks a name that is free both in the project and in the temp
            // folder. The .rfa file name becomes the family name when Revit loads the copy.
            string familyName = GetNewUniqueName(doc, family.Name);
            string fileName = System.IO.Path.Combine(Global.tempPath, familyName + ".rfa");

            var loggingManager = Global.GetLogging();
            using (var block = loggingManager.GetExecutionContext().MonitorMethod<Placement>("ConfigureInstanceConnectors")
                .WithParameter("familyDBCode", familyDBCode)
                .WithParameter("familyConfiguration", configSettings.ToString())
                .WithTiming())
            {
                Document ConfiguredDoc;
                // EditFamily needs the project document to have no open transaction, which is why
                // DrawByUIConfiguration commits its inner transaction before calling here. A
                // family without a connector host is closed unsaved and rejected without a
                // message.
                using (Document configDoc = m_workingDocument.EditFamily(familyInstance.Symbol.Family))
                {
                    if (!IsValidForConnectorConfiguration(configDoc))
                    {
                        configDoc.Close(false);
                        return retVal;
                    }

                    DocumentClasses.SaveAs(configDoc, fileName, new SaveAsOptions { OverwriteExistingFile = true });
                    configDoc.Close(false);
                }

                // Reopening the saved file gives a document that carries the new file name.
                // LoadFamily below therefore brings it in as a separate family instead of
                // replacing the original.
                ConfiguredDoc = RevitLayerGlobal.RevObj.UIApplication.Application.OpenDocumentFile(fileName);
                var fm = ConfiguredDoc.FamilyManager;

                View3D configureTemp3DView = RvtInterface.Get3DView(ConfiguredDoc) as View3D;

                try
                {
                    DialogResult dialogResult = DialogResult.None;
                    // OK loads the copy, saves and closes it, then swaps the instance's type.
                    // Retry re-reads the instance and shows the form again. Cancel, or any other
                    // result, closes the copy without saving and leaves the loop.
                    while (dialogResult != DialogResult.OK && dialogResult != DialogResult.Cancel)
                    {
                        dialogResult = ShowConnectorConfigForm(configureTemp3DView, familyContainer);
                        if (dialogResult == DialogResult.OK)
                        {
                            string oldTypeName = familyContainer.TypeName;
                            if (familyInstance == null)
                            {
                                familyInstance = DocumentClasses.GetElement(doc, id) as FamilyInstance;
                            }

                            if (familyInstance == null)
                            {
                                return retVal;
                            }

                            // LoadFamily(Document) loads the edited copy into the project document
                            // doc. A null result returns false.
                            var newFamily = ConfiguredDoc.LoadFamily(doc);
                            if (newFamily == null)
                            {
                                return retVal;
                            }

                            // Close(true) saves the copy back to its temp file before closing it.
                            ConfiguredDoc.Close(true);

                            if (newFamily != null)
                            {
                                FamilyController controller = new FamilyController(RevitLayerGlobal.RevObj.UIDocument);
                                // The instance keeps its type name: the new family's symbol with
                                // the old name is looked up. If there is none, the instance stays
                                // on its current type while retVal still becomes true.
                                var newSymbol = controller.GetSymbolFromFamily(newFamily, oldTypeName);
                                if (newSymbol != null)
                                {
                                    using (var trans = new Transaction(doc))
                                    {
                                        try
                                        {
                                            trans.Start("Configure connectors");
                                            familyInstance.Symbol = newSymbol;
                                            trans.Commit();
                                            loggingManager.OK(block);
                                        }
                                        catch (Exception ex)
                                        {
                                            if (trans.HasStarted())
                                            {
                                                trans.RollBack();
                                            }

                                            ErrorHandling.ShowDefaultError(string.Format("{0}\n\n{1}", RalneFenResourceManager.GetResourceString("Error"), ex.Message), ex, block, loggingManager.GetExecutionContext().CorrelationId);
                                        }
                                    }
                                }
                            }

                            retVal = true;
                        }
                        else if (dialogResult == DialogResult.Retry)
                        {
                            familyInstance = DocumentClasses.GetElement(ConfiguredDoc, id) as FamilyInstance;
                            continue;
                        }
                        else
                        {
                            ConfiguredDoc.Close(false);
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorHandling.ShowDefaultError(string.Format("{0}\n\n{1}", RalneFenResourceManager.GetResourceString("Error"), ex.Message), ex, block, loggingManager.GetExecutionContext().CorrelationId);
                }
            }

            return retVal;
        }


        /// <summary>
        /// Opens the configuration form for an instance already in the project. The configuration
        /// is looked up by family name, the LWPart subtype code and the "uitvoering_code"
        /// parameter. The form runs with isArticle false and both the existing-instance and
        /// update-only flags set. OK keeps the form's changes by assimilating the group, Retry
        /// re-reads the instance, and any other result rolls the group back.
        /// </summary>
        public bool UpdateInstanceByUI(FamilyInstance familyInstance)
        {
            bool retVal = false;
            if (familyInstance == null)
            {
                return retVal;
            }

            ElementId id = familyInstance.Id;
            Document doc = m_workingDocument;
            using (TransactionGroup transGroup = new TransactionGroup(doc, "Configure family"))
            {
                if (transGroup.Start() == TransactionStatus.Started)
                {
                    using (RvtTransaction t = new RvtTransaction(doc, "Configure family", true))
                    {
                        try
                        {
                            Family family = familyInstance.Symbol.Family;
                            LWPart part = new RalneFen.Drawing.DrawingObject(familyInstance).GetLWPart();

                            var subTypeCode = string.Empty;
                            var lengte = string.Empty;
                            if (part != null)
                            {
                                subTypeCode = part.SubType != null ? part.SubType.Code : subTypeCode;
                            }

                            // The instance parameter wins; the symbol's parameter is read only
                            // when the instance has none. Its value is passed on as lengte.
                            var partParm = baseLess.GetParameter(familyInstance, "uitvoering_code");
                            if (partParm == null)
                            {
                                partParm = baseLess.GetParameter(familyInstance.Symbol, "uitvoering_code");
                            }

                            if (partParm != null)
                            {
                                lengte = RvtInterface.GetParameterValue(partParm).ToString();
                            }

                            FamilyContainer familyContainer = null;
                            var familyName = family.Name;
                            // Lateral-cross families whose name ends in "_m" are looked up without
                            // that suffix, e.g. "Tee_m" becomes "Tee". The container still keeps
                            // the full family name.
                            if (familyName.EndsWith("_m") && (RvtInterface.GetRvtPartType(familyInstance) == PartType.LateralCross))
                            {
                                familyName = familyName.Substring(0, familyName.Length - 2);
                            }

                            // When no configuration matches, familyContainer stays null and the
                            // form is still shown with it.
                            FamilyConfigurationSettings configSettings = FamilyProvider.GetFamilyConfiguration(familyName, subTypeCode, lengte);

                            if (configSettings != null)
                            {
                                familyContainer = new FamilyContainer();
                                familyContainer.FamilyName = family.Name;
                                familyContainer.TypeName = familyInstance.Symbol.Name;
                                familyContainer.FamilyUIConfiguration = configSettings;
                            }

                            // The transaction is opened only around CreateView and committed
                            // before the form opens, leaving the group open for the form's own
                            // changes.
                            t.Start();

                            Application.DoEvents();

                            if (family != null)
                            {

                                View3D view = this.CreateView(doc, "_configureFamily");
                                t.Commit();

                                bool instanceIsChanged = false;
                                DialogResult dialogResult = DialogResult.None;
                                while (dialogResult != DialogResult.OK && dialogResult != DialogResult.Cancel)
                                {
                                    DataSet familyData = null;
                                    dialogResult = ShowConfigForm(view, familyContainer, familyInstance, false, true, out instanceIsChanged, true, out familyData);
                                    if (dialogResult == DialogResult.OK)
                                    {
                                        // OK deletes the working views and keeps every change in
                                        // one undo step through Assimilate.
                                        ResetViewChanges();
                                        transGroup.Assimilate();
                                        retVal = true;
                                    }
                                    else if (dialogResult == DialogResult.Retry)
                                    {
                                        familyInstance = DocumentClasses.GetElement(doc, id) as FamilyInstance;
                                        continue;
                                    }
                                    else
                                    {
                                        transGroup.RollBack();
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorHandling.ShowDefaultError(string.Format("{0}\n\n{1}", RalneFenResourceManager.GetResourceString("Error"), ex.Message), ex);
                            if (transGroup.HasStarted())
                            {
                                transGroup.RollBack();
                            }
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Builds "&lt;base&gt;_&lt;value&gt;", where value follows the part after the last
        /// underscore via ControlHandlers.GetNextHigherValue. For "Bend_A" the base is "Bend" and
        /// counting starts after "A". A name ending in "_CGA" is kept whole as the base, and
        /// counting starts after "0". Any other name must contain an underscore, because
        /// LastIndexOf("_") is used as the Substring length.
        /// </summary>
        private string GetNewUniqueName(Document document, string familyName)
        {
            var returnValue = string.Empty;
            var oldValue = "0";
            IList<Family> allFamilies = new List<Family>();
            var tempFolder = new DirectoryInfo(Global.tempPath);
            var searchName = familyName;
            if (!familyName.EndsWith("_CGA"))
            {
                oldValue = familyName.Substring(familyName.LastIndexOf("_") + 1);
                searchName = familyName.Substring(0, familyName.LastIndexOf("_"));
            }

            if (document != null)
            {
                allFamilies = RvtInterface.GetFamiliesStartingWithName(searchName, document);
            }

            // Temp .rfa files whose name starts with the base are collected, so a name already
            // used by an earlier saved copy is skipped as well.
            var localFiles = tempFolder.GetFiles(searchName + "*.rfa");
            string newValue = ControlHandlers.GetNextHigherValue(oldValue);
            returnValue = string.Format("{0}_{1}", searchName, newValue);

            // The collision loop runs only when the project holds at least one family whose name
            // starts with the base. It then advances the value while either a family or a temp
            // file uses the candidate name.
            if (allFamilies.Count > 0)
            {
                while (allFamilies.Where(item => item.Name.Equals(returnValue)).FirstOrDefault() != null || localFiles.FirstOrDefault(item => item.Name.Equals(returnValue + ".rfa")) != null)
                {
                    newValue = ControlHandlers.GetNextHigherValue(newValue);
                    returnValue = string.Format("{0}_{1}", searchName, newValue);
                }

            }

            return returnValue;
        }

        /// <summary>
        /// Shows FamilyConfigForm modally and returns its final result. The LWPart comes from the
        /// existing instance, or for a new one is deserialized with Newtonsoft.Json from the
        /// container's PartJSON. A Yes result asks for a connector pick: the user selects an
        /// object, its dimension and connector are preset on the form, and the form is shown again.
        /// A failed pick clears both presets.
        /// </summary>
        private DialogResult ShowConfigForm(View3D view, FamilyContainer familyContainer, FamilyInstance familyInstance, bool? isArticle, bool isExistingInstance, out bool isInstanceChanged, bool isUpdateInstanceOnly, out DataSet familyData)
        {
            DialogResult retVal = DialogResult.None;
            isInstanceChanged = false;
            familyData = null;
            LWPart part = null;
            RalneFen.Drawing.DrawingObject drawingObject = null;
            if (isExistingInstance)
            {
                drawingObject = new RalneFen.Drawing.DrawingObject(familyInstance);
                part = drawingObject.GetLWPart();
            }
            else if (familyContainer != null && !string.IsNullOrEmpty(familyContainer.PartJSON))
            {
                part = Newtonsoft.Json.JsonConvert.DeserializeObject<LWPart>(familyContainer.PartJSON);
            }


            new Selection(m_uiApplication.ActiveUIDocument).Clear();
            using (FamilyConfigForm configForm = new FamilyConfigForm(view, familyContainer, familyInstance, part, isArticle == true))
            {

                // A form that already reports Retry after construction is never shown. Abort is
                // returned instead, and both callers treat it like a cancel and roll back their
                // group.
                if (configForm.DialogResult == DialogResult.Retry)
                {
                    retVal = DialogResult.Abort;
                    return retVal;
                }

                configForm.IsExistingInstance = isExistingInstance;
                configForm.IsUpdateInstanceOnly = isUpdateInstanceOnly;

                while (retVal == DialogResult.None || retVal == DialogResult.Yes)
                {
                    // The dialog is parented to Revit's main window, obtained through baseLess.
                    retVal = configForm.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication));
                    if (retVal == DialogResult.Yes)
                    {
                        DrawingManager drawMan = new DrawingManager(RevitLayerGlobal.RevObj.UIDocument);

                        if (drawMan.SelectObject("Select object near connector to read", false))
                        {
                            configForm.PresetDimension = drawMan.WorkingSet.SelectedDimension;
                            configForm.SelectedConnector = drawMan.WorkingSet.SelectedConnector;
                        }
                        else
                        {
                            configForm.PresetDimension = ShapeDimension.Null;
                            configForm.SelectedConnector = null;
                        }
                    }
                }

                familyData = configForm.FamilyData;

                isInstanceChanged = isInstanceChanged || configForm.IsInstanceChanged;
                // A changed LWPart is written back to the instance. For fittings, the article,
                // manufacturer, descriptions and IsDBPart are cleared and the GUID is set to
                // empty. That part is stored on the container as indented JSON and written.
                // SetLWPart then runs once more with the fitting flag and empty JSON.
                if (configForm.LwpartChanged && part != null)
                {
                    if (drawingObject == null)
                    {
                        drawingObject = new RalneFen.Drawing.DrawingObject(familyInstance);
                    }

                    // clear lwpart in case of standard objects
                    if (familyContainer.IsFitting)
                    {
                        part.ArticleNr = "";
                        part.ManufacturerCode = string.Empty;
                        part.PartGuid = new Guid();
                        part.ShortDescription = string.Empty;
                        part.SizeDescription = string.Empty;
                        part.IsDBPart = false;
                        familyContainer.PartJSON = JsonConvert.SerializeObject(part, Formatting.Indented);
                        drawingObject.SetLWPart(false, familyContainer.PartJSON);
                    }

                    drawingObject.SetLWPart(familyContainer.IsFitting, string.Empty);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Same pattern as ShowConfigForm without the connector pick. A form that already reports
        /// Retry yields Abort, and a Yes result simply shows the dialog again until another result
        /// comes back.
        /// </summary>
        private DialogResult ShowConnectorConfigForm(View3D view, FamilyContainer familyContainer)
        {
            DialogResult retVal = DialogResult.None;
            new Selection(m_uiApplication.ActiveUIDocument).Clear();
            using (ConnectorConfigForm configForm = new ConnectorConfigForm(view, familyContainer))
            {
                if (configForm.DialogResult == DialogResult.Retry)
                {
                    retVal = DialogResult.Abort;
                    return retVal;
                }

                while (retVal == DialogResult.None || retVal == DialogResult.Yes)
                {
                    retVal = configForm.ShowDialog(NativeMethods.GetMainWindow());
                }

            }

            return retVal;
        }

        /// <summary>
        /// Accepts only family documents that contain at least one Generic Model family whose name
        /// starts with the connector host prefix. A null document, a project document, or a
        /// document without such a family gives false.
        /// </summary>
        private bool IsValidForConnectorConfiguration(Document document)
        {
            bool retVal = false;
            if (document == null || !document.IsFamilyDocument)
            {
                return retVal;
            }

            IList<Family> allFamilies;
            allFamilies = RvtInterface.GetFamiliesOfCategoryandPartType(document, BuiltInCategory.OST_GenericModel, PartType.Undefined, "");
            if (allFamilies == null || allFamilies.Count.Equals(0))
            {
                return retVal;
            }

            IList<Family> connectorTypes = allFamilies.Where(item => item.Name.StartsWith(@"NLRS_00_GM_UN_connector host")).ToList();
            if (connectorTypes.Count.Equals(0))
            {
                return retVal;
            }

            retVal = connectorTypes.Count > 0;
            return retVal;
        }

        /// <summary>
        /// Registers the updater on first use, as optional through the true flag, and hands it the
        /// container. It adds triggers on element addition and geometry change for pipe and duct
        /// accessories and fittings, mechanical equipment, and the placed family's own category.
        /// Global.ActiveDMUpdaterName records which updater is active.
        /// </summary>
        private void SetUpdaterTriggers(MIDENOInstanceParameterUpdater updater, FamilySymbol familySymbol, FamilyContainer familyContainer)
        {
            if (updater == null)
            {
                return;
            }

            if (!UpdaterRegistry.IsUpdaterRegistered(updater.GetUpdaterId()))
            {
                UpdaterRegistry.RegisterUpdater(updater, true);
            }

            updater.SetfamilyContainer(familyContainer);

            ICollection<BuiltInCategory> categories = new List<BuiltInCategory>();
            categories.Add(BuiltInCategory.OST_PipeAccessory);
            categories.Add(BuiltInCategory.OST_PipeFitting);
            categories.Add(BuiltInCategory.OST_DuctAccessory);
            categories.Add(BuiltInCategory.OST_DuctFitting);
            categories.Add(BuiltInCategory.OST_MechanicalEquipment);

            if (familySymbol != null)
            {
                BuiltInCategory category = (BuiltInCategory)baseLess.GetFamilyCategoryID(familySymbol.Family).IntegerValue;
                // The family's category is added only when it is not listed yet, so a pipe fitting
                // family does not add OST_PipeFitting twice.
                if (!(categories.Contains(category)))
                    categories.Add(category);
            }
            ElementMulticategoryFilter elementCategoryFilter = new ElementMulticategoryFilter(categories);
            UpdaterRegistry.AddTrigger(updater.GetUpdaterId(), elementCategoryFilter, Element.GetChangeTypeElementAddition());
            UpdaterRegistry.AddTrigger(updater.GetUpdaterId(), elementCategoryFilter, Element.GetChangeTypeGeometry());
            Global.ActiveDMUpdaterName = updater.GetUpdaterName();
        }

        /// <summary>
        /// Removes the triggers but leaves the updater registered, so the next SetUpdaterTriggers
        /// skips registration and only adds triggers again.
        /// </summary>
        private void RemoveUpdaterTriggers(IUpdater updater)
        {
            if (updater == null)
            {
                return;
            }

            UpdaterRegistry.RemoveAllTriggers(updater.GetUpdaterId());
        }

        /// <summary>
        /// Returns a 3D view named viewName for the configuration forms and must run inside an open
        /// transaction. An existing view of that name is reused only when it is the active view;
        /// otherwise it is deleted and a new one is made. The new view duplicates the active view
        /// when that is a duplicable 3D view, or is created on the active view's level otherwise.
        /// Only new views are added to m_createdViewIds.
        /// </summary>
        private View3D CreateView(Document document, string viewName)
        {
            View3D view = null;
            if (document == null)
            {
                return view;
            }

            if (string.IsNullOrEmpty(viewName))
            {
                viewName = "_temp";
            }

            // A same-named element that is not a View3D becomes null through the cast and is
            // ignored.
            View3D existingView = RvtInterface.GetViewByName(viewName, document) as View3D;

            // View is not active anymore need to make a new one
            if (existingView != null && document.ActiveView.Id != existingView.Id)
            {
                DocumentClasses.Delete(document, existingView);
                existingView = null;
            }

            view = existingView;

            if (existingView == null)
            {
                bool viewIsDuplicate = false;
                if (document.ActiveView is View3D && document.ActiveView.CanViewBeDuplicated(ViewDuplicateOption.Duplicate))
                {
                    ElementId newViewId = document.ActiveView.Duplicate(ViewDuplicateOption.Duplicate);
                    existingView = DocumentClasses.GetElement(document, newViewId) as View3D;
                    viewIsDuplicate = true;
                }
                else
                {
                    Level level = DocumentClasses.GetLevel(document, document.ActiveView);
                    DBClasses dbClasses = new DBClasses(document);
                    existingView = dbClasses.CreateView(viewName, level, ViewType.ThreeD) as View3D;
                }

                if (existingView != null)
                {
                    // Only created views copy the active view's template parameters; a duplicate
                    // already carries the settings of the view it was copied from.
                    if (!viewIsDuplicate)
                    {
                        existingView.ApplyViewTemplateParameters(document.ActiveView);
                    }

                    // Detail level is set to Fine where Revit allows it; an exception from this
                    // setter is ignored.
                    try
                    {
                        existingView.DetailLevel = ViewDetailLevel.Fine;
                    }
                    catch
                    {

                    }

                    // The new view takes viewName, so the next call finds it by that name.
                    existingView.Name = viewName;
                    view = existingView;
                    this.AddToViewList(view.Id);
                }
            }

            return view;
        }

        /// <summary>
        /// Deletes, in one transaction, every tracked view that still exists, skipping null,
        /// invalid or already deleted ids. The list is then replaced with an empty one, so a second
        /// call deletes nothing.
        /// </summary>
        private void ResetViewChanges()
        {
            using (RvtTransaction t = new RvtTransaction(m_workingDocument, "DeleteView", true))
            {
                t.Start();
                foreach (var item in m_createdViewIds)
                {
                    if (item != null
                        && item != ElementId.InvalidElementId
                        && DocumentClasses.GetElement(m_workingDocument, item) != null)
                    {
                        DocumentClasses.Delete(m_workingDocument, item);
                    }
                }

                t.Commit();
                m_createdViewIds = new List<ElementId>();
            }
        }

        /// <summary>
        /// Returns false for an id that is already tracked, so ResetViewChanges deletes each view
        /// at most once.
        /// </summary>
        private bool AddToViewList(ElementId viewId)
        {
            if (!m_createdViewIds.Contains(viewId))
            {
                m_createdViewIds.Add(viewId);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reliable only after a false result: Draw clears it on entry, but DrawByUIConfiguration
        /// only ever sets it.
        /// </summary>
        public string ErrorMessage
        {
            get { return m_errorMessage; }
            set { m_errorMessage = value; }
        }
    }
}
