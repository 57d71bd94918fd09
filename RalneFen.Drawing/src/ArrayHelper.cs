/*
 * Builds an array distribution in a Revit model by copying an element, either a family instance or
 * a family type, onto the positions of the nested sub-components of a pattern family instance,
 * optionally limited to one room or space. CreateDistribution collects the target rooms and spaces
 * from the current selection or from a prompt. It then runs the ArrayConfigurator dialog in a loop
 * that lets the user re-pick the element or add more rooms and spaces. When the dialog ends with
 * Yes, DistributeInstance runs once for each orphaned pattern and once for each room–pattern pair,
 * all inside one transaction nested in a transaction group. The group becomes a single undo step
 * on success and is rolled back otherwise.
 */
using System.Linq;
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.DirectContext3D;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Newtonsoft.Json;
using RalneFen.Definitions;
using RalneFen.General.Logging;
using RalneFen.General.Resources;
using RalneFen.RevitLayer;
using RalneFen.UI;
using RalneFen.XData;
using RalneFen.XData.Registry;
using RalneFen.XData.Registry.ExtensibleStorage;
using Document = Autodesk.Revit.DB.Document;

namespace RalneFen.Drawing
{
    using Logging = RalneFen.Logging.Logging;
    public class ArrayHelper
    {
        /// <summary>
        /// Supplies the document for transactions and element lookups, and the active view whose
        /// right and view directions drive rotations and bounding boxes.
        /// </summary>
        private readonly UIDocument _uiDocument;

        public ArrayHelper(UIDocument uiDocument)
        {
            _uiDocument = uiDocument;
        }

        /// <summary>
        /// Returns Succeeded when the dialog closes with OK or Yes; any other close, an empty
        /// target list or an exception gives Failed. Elements of elementSet are appended after
        /// selection and prompting, so they join the targets in either case.
        /// </summary>
        public Result CreateDistribution(ElementSet elementSet, RalneFen.Definitions.FamilyContainer familyContainer)
        {
            Result res = Result.Failed;
            RevitLayer.Selection selection = new RevitLayer.Selection(_uiDocument);
            IList<Element> selectedElements = selection.GetSelectedElements();
            // The prompt and the filtering below run only when nothing is preselected; a
            // preselection is taken as is.
            if (null == selectedElements || selectedElements.Count.Equals(0))
            {
                BuiltInCategory[] builtInCategories = new List<BuiltInCategory>()
                {
                    BuiltInCategory.OST_Rooms,
                    BuiltInCategory.OST_MEPSpaces,
                    BuiltInCategory.OST_Areas
                }.ToArray();
                selectedElements = RvtInterface.SelectElements(_uiDocument, builtInCategories,
                    RalneFenResourceManager.GetResourceString("SelectRoomsOrSpaces"), false);

                //Find Items, which have allready a DistributionParameter and remove this from selection
                IList<string> lookUpIds = new List<string>();
                // Family instances without a data container are dropped; for the others, the value
                // under the "Spatial" key is collected so the room or space it names can be
                // removed below. ToList takes a snapshot so the list can be edited inside the
                // loop.
                foreach (Element elem in selectedElements.Where(item => item is FamilyInstance).ToList())
                {
                    string esdataString = RevitLayer.ESDataHelper.GetDataContainerData(elem);
                    if (string.IsNullOrEmpty(esdataString))
                    {
                        selectedElements.Remove(elem);
                    }
                    else
                    {                       
                        // The stored data is a JSON object of string pairs; a missing "Spatial"
                        // key yields null and adds nothing.
                        string distParameter = JsonConvert.DeserializeObject<Dictionary<string, string>>(esdataString)
                            .GetKeyValue("Spatial", null);
                        if (!string.IsNullOrEmpty(distParameter))
                        {
                            lookUpIds.Add(distParameter);
                        }
                    }
                }

                //Remove distributed spaces from selection
                foreach (Element elem in selectedElements.Where(item => item is SpatialElement).ToList())
                {
                    // The collected values are compared with UniqueId, not ElementId, so a spatial
                    // element is dropped when some instance already names it as its distribution
                    // target.
                    if (lookUpIds.Contains(elem.UniqueId))
                    {
                        selectedElements.Remove(elem);
                    }
                }

                //remove spaces or rooms from selection, when the correspond with selected roomsSpace already.
                RemoveReferencedRoomsFromList(selectedElements);
            }

            // Guards against a null list before the elements from elementSet are appended.
            if (selectedElements == null)
                selectedElements = new List<Element>();

            foreach (Element element in elementSet)
            {
                selectedElements.Add(element);
            }

            // With no targets and no elements there is nothing to configure, so Failed is returned
            // before any transaction starts.
            if (selectedElements.Count.Equals(0))
                return res;

            // Sorts the targets: each spatial element becomes a key with no pattern yet and leaves
            // the list, family symbols and instances stay as candidate elements, and everything
            // else is dropped. Each spatial element can appear only once, since Add rejects a
            // duplicate key.
            Dictionary<Autodesk.Revit.DB.SpatialElement, FamilyInstance> containerPatternDict = new Dictionary<Autodesk.Revit.DB.SpatialElement, FamilyInstance>();
            foreach (Element elem in selectedElements.ToList())
            {
                if (elem is Autodesk.Revit.DB.SpatialElement)
                {
                    containerPatternDict.Add((elem as SpatialElement), null);
                    selectedElements.Remove(elem);
                    continue;
                }

                if (elem is FamilySymbol || elem is FamilyInstance)
                    continue;

                selectedElements.Remove(elem);
            }

            // All changes made while the dialog is open and during placement are grouped, so they
            // are kept as one undo step or discarded together.
            using (TransactionGroup tg = new TransactionGroup(_uiDocument.Document, "Generate Distribution"))
            {
                tg.Start();
                try
                {
                    // The configurator receives the spatial keys and the remaining candidate
                    // elements, and it is disposed when the block ends, after its results have
                    // been read.
                    using (ArrayConfigurator arrayConfigurator = new ArrayConfigurator(_uiDocument, containerPatternDict,
                               selectedElements, familyContainer))
                    {
                        // None keeps the loop running: Retry and No re-pick elements and reset the
                        // result to None so the dialog reopens with the updated state; any other
                        // result ends the loop.
                        DialogResult dialogResult = DialogResult.None;
                        // Read before the loop and again after it, so the value that counts is the
                        // one set when the dialog last closed.
                        bool baseAngleIsRotationOfPlacedInstance = arrayConfigurator.BaseAngleIsRotationOfPlacedInstance;
                        while (dialogResult == DialogResult.None)
                        {
                            dialogResult =
                                arrayConfigurator.ShowDialog(
                                    RevitLayer.baseLess.GetMainWindow(RevitLayer.RevitLayerGlobal.RevObj.UIApplication));
                            // Retry lets the user pick a single family instance to distribute; a
                            // cancelled pick returns null and keeps the previous element.
                            if (dialogResult == DialogResult.Retry)
                            {
                                FamilyInstance selectedFamInstance =
                                    RvtInterface.SelectElement(_uiDocument, typeof(FamilyInstance),
                                        RalneFenResourceManager.GetResourceString("SelectFamilyToDistribute"), true) as
                                        FamilyInstance;
                                if (selectedFamInstance != null)
                                {
                                    arrayConfigurator.SelectedElement = selectedFamInstance;
                                }

                                dialogResult = DialogResult.None;
                            }
                            else if (dialogResult == DialogResult.No)
                            {
                                // No lets the user add rooms or spaces; unlike the first prompt,
                                // areas are not offered here.
                                BuiltInCategory[] builtInCategories = new List<BuiltInCategory>()
                                {
                                    BuiltInCategory.OST_Rooms,
                                    BuiltInCategory.OST_MEPSpaces
                                }.ToArray();
                                IList<Element> newSelectedElements = RvtInterface.SelectElements(_uiDocument,
                                    builtInCategories,
                                    RalneFenResourceManager.GetResourceString("SelectRoomsOrSpaces"), true);
                                // Starts from the configurator's current pairs so that pattern
                                // assignments made in the dialog survive the merge.
                                containerPatternDict = arrayConfigurator.ContainerPatternDict;
                                RemoveReferencedRoomsFromList(newSelectedElements);
                                foreach (Element elem in newSelectedElements.ToList())
                                {
                                    // A new element is skipped when it is a space whose room is
                                    // already a key, or a room that an already listed space refers
                                    // to; otherwise it is added with no pattern unless its own id
                                    // is already a key. On no match, FirstOrDefault yields a
                                    // default pair whose Key is null, and that is what each test
                                    // checks. Example: with space S1 (room R1) listed, picking R1
                                    // adds nothing, while picking an unlisted space S2 adds S2.
                                    if (elem is Autodesk.Revit.DB.Mechanical.Space &&
                                        (elem as Autodesk.Revit.DB.Mechanical.Space).Room != null &&
                                        containerPatternDict
                                            .Where(item => item.Key.Id.Equals((elem as Autodesk.Revit.DB.Mechanical.Space)
                                                .Room.Id))
                                            .FirstOrDefault().Key != null)
                                    {
                                    }
                                    else if (elem is Autodesk.Revit.DB.Architecture.Room &&
                                             containerPatternDict.Where(item => item.Key is Autodesk.Revit.DB.Mechanical.Space)
                                                 .Where(
                                                     item => (item.Key as Autodesk.Revit.DB.Mechanical.Space).Room !=
                                                             null)
                                                 .Where(item =>
                                                     (item.Key as Autodesk.Revit.DB.Mechanical.Space).Room.Id
                                                     .Equals(
                                                         elem.Id))
                                                 .FirstOrDefault()
                                                 .Key !=
                                             null)
                                    {
                                    }
                                    else if (elem is Autodesk.Revit.DB.SpatialElement &&
                                             containerPatternDict.Where(item => item.Key.Id.Equals((elem as Autodesk
                                                     .Revit.DB.SpatialElement)
                                                 .Id))
                                                 .FirstOrDefault()
                                                 .Key == null)
                                    {
                                        containerPatternDict.Add(elem as SpatialElement, null);
                                    }
                                }

                                // Writes the merged pairs back so the reopened dialog shows them.
                                arrayConfigurator.ContainerPatternDict = containerPatternDict;
                                dialogResult = DialogResult.None;
                            }
                        }

                        // OK ends successfully without placing anything; only Yes together with a
                        // chosen element creates instances.
                        if (dialogResult == DialogResult.OK || dialogResult == DialogResult.Yes)
                        {
                            res = Result.Succeeded;
                            baseAngleIsRotationOfPlacedInstance = arrayConfigurator.BaseAngleIsRotationOfPlacedInstance;
                            if (dialogResult == DialogResult.Yes && arrayConfigurator.SelectedElement != null)
                            {
                                // One transaction holds the placements from both loops and commits
                                // them together inside the group.
                                using (Transaction t = new Transaction(_uiDocument.Document, "Generate distribution"))
                                {
                                    t.Start();
                                    List<FamilyInstance> addedInstances = new List<FamilyInstance>();

                                    //Distribute with independent pattern instances
                                    if (arrayConfigurator.OrphanedPatterns != null)
                                    {
                                        foreach (Element familyInstance in arrayConfigurator.OrphanedPatterns)
                                        {
                                            // Family info is looked up by the pattern's family
                                            // name. It is null only when the pattern itself is
                                            // null, and in that case DistributeInstance returns an
                                            // empty list before reading it.
                                            var familyInfo = familyInstance != null
                                                ? arrayConfigurator.ReadFamilyInfo(((familyInstance as FamilyInstance)
                                                    .Symbol
                                                    .Family).Name)
                                                : null;
                                            // Orphaned patterns pass no spatial element, so every
                                            // sub-component position of the pattern is used.
                                            IList<FamilyInstance> distributedPatterns = DistributeInstance(
                                                arrayConfigurator.SelectedElement,
                                                null,
                                                familyInstance as FamilyInstance, familyInfo, familyContainer,
                                                baseAngleIsRotationOfPlacedInstance);
                                            if (distributedPatterns != null && distributedPatterns.Count > 0)
                                            {
                                                addedInstances.AddRange(distributedPatterns);
                                            }
                                        }
                                    }

                                    //Distribute with space pattern instances
                                    if (arrayConfigurator.ContainerPatternDict != null &&
                                        arrayConfigurator.ContainerPatternDict.Count > 0)
                                    {
                                        // Pairs whose pattern is still null are passed through and
                                        // give an empty list, so rooms without a pattern produce
                                        // nothing.
                                        foreach (KeyValuePair<SpatialElement, FamilyInstance> pair in
                                                 arrayConfigurator.ContainerPatternDict)
                                        {
                                            var familyInfo = pair.Value != null
                                                ? arrayConfigurator.ReadFamilyInfo((pair.Value
                                                    .Symbol
                                                    .Family).Name)
                                                : null;
                                            IList<FamilyInstance> distributedPatterns = DistributeInstance(
                                                arrayConfigurator.SelectedElement,
                                                pair.Key, pair.Value, familyInfo,
                                                familyContainer,
                                                baseAngleIsRotationOfPlacedInstance);
                                            if (distributedPatterns != null && distributedPatterns.Count > 0)
                                            {
                                                addedInstances.AddRange(distributedPatterns);
                                            }
                                        }
                                    }

                                    t.Commit();
                                }
                            }
                        }
                    }

                    // Assimilate merges the group's transactions into one undo entry; RollBack
                    // discards them for every result other than OK or Yes.
                    if (res == Result.Succeeded)
                    {
                        tg.Assimilate();
                    }
                    else
                    {
                        tg.RollBack();
                    }
                }
                catch (Exception exception)
                {
                    // Exceptions are logged and every change made inside the group is rolled back.
                    Logging.ForApp("RalneFen").LogException(exception);
                    tg.RollBack();
                }
            }

            return res;
        }

        /// <summary>
        /// Checks whether rooms in selectedElements List are referenced by other SpatialElements.
        /// If so, removes the Room from the list.
        /// </summary>
        void RemoveReferencedRoomsFromList(IList<Element> selectedElements)
        {
            // Room ids are collected first so each space's room can be checked against them in one
            // pass. Example: the selection {R1, S1 with room R1, S2 with no room} becomes {S1,
            // S2}, because S1 already covers R1.
            IList<ElementId> roomIds = selectedElements.Where(item => item is Room).Select(item => item.Id)
                .ToList();
            if (roomIds.Count > 0)
            {
                foreach (Element elem in selectedElements
                             .Where(item => item is Autodesk.Revit.DB.Mechanical.Space).ToList())
                {
                    // A space that lies in no room has a null Room; the null-conditional then
                    // gives a null id and the space is skipped.
                    ElementId roomId = (elem as Autodesk.Revit.DB.Mechanical.Space).Room?.Id;
                    if (roomId != null && roomIds.Contains(roomId))
                    {
                        selectedElements.Remove(selectedElements.Where(item => item.Id.Equals(roomId))
                            .FirstOrDefault());
                    }
                }
            }
        }

        /// <summary>
        /// Statically distributes instances. No scheduling involved.
        /// </summary>
        /// <param name="baseElement">The Element which should be distributed. Can be a FamilyInstance or a FamilySymbol</param>
        /// <param name="spatialElement">The room or space the distribution is restricted to; null for no restriction.</param>
        /// <param name="patternInstance">A FamilyInstance, which holds all ArrayHelper subinstances.</param>
        /// <param name="familyInfo">A FamilyInfo, which holds parameter and family information to correctly distribute the baseElement.</param>
        IList<FamilyInstance> DistributeInstance(Element baseElement, SpatialElement spatialElement,
            FamilyInstance patternInstance, RalneFen.Definitions.ArrayFamilyInfo familyInfo, RalneFen.Definitions.FamilyContainer familyContainer,
            bool baseAngleIsRotationOfPlacedInstance)
        {
            // Returns an empty list rather than null; with no base element or no pattern, nothing
            // is created and the pattern is not deleted.
            IList<FamilyInstance> distributedInstances = new List<FamilyInstance>();
            if (null == baseElement || null == patternInstance)
                return distributedInstances;

            FamilySymbol symbol = null;
            Transform originalTransform = Transform.Identity; //The element must have a transform.
            // A family instance supplies its own placement for offsets and rotations; for a family
            // symbol the identity transform remains, so rotation is measured from the world X
            // axis.
            if (baseElement is FamilyInstance)
            {
                originalTransform = (baseElement as FamilyInstance).GetTotalTransform();
                symbol = (baseElement as FamilyInstance).Symbol;
            }
            else if (baseElement is FamilySymbol)
            {
                symbol = baseElement as FamilySymbol;
            }

            double angle = 0;
            // The pattern's angle parameter adds a fixed rotation to every created instance; an
            // empty parameter name or a null value means zero. The unboxing cast expects the value
            // to be a double.
            if (!string.IsNullOrEmpty(familyInfo.AngleParameter))
            {
                object patternAngle =
                    RvtInterface.GetParameterValue(patternInstance, familyInfo.AngleParameter);

                angle = patternAngle != null ? (double) patternAngle : 0;
            }

            double targetHeightOfIncludedItem = 0;

            // The bounding box is only needed for the above/below message shown when nothing lands
            // inside the spatial element.
            BoundingBoxXYZ spatialBBoxXYZ =
                spatialElement != null ? RvtInterface.GetBoundingBoxForView(spatialElement, _uiDocument.ActiveView) : null;

            Phase phase = null;

            // When the base element has a valid creation phase, the room and space membership of
            // the pattern items is looked up in that phase rather than the default one.
            if (baseElement.HasPhases())
            {
                ElementId phaseId = baseElement.CreatedPhaseId;
                if (phaseId != ElementId.InvalidElementId && baseElement.IsPhaseCreatedValid(phaseId))
                {
                    phase = _uiDocument.Document.GetElement(phaseId) as Phase;
                }
            }


            // Each nested sub-component of the pattern marks one target position and orientation.
            foreach (ElementId id in patternInstance.GetSubComponentIds())
            {
                FamilyInstance item = patternInstance.Document.GetElement(id) as FamilyInstance;

                Transform newTransform = item.GetTotalTransform();
                //Distributes items only over specific spatial elements, if this spatial element is defined and the item is not in there, continue with other item inside iteration
                if (null != spatialElement)
                {
                    // The item's room is compared when the target is a Room, and its space
                    // otherwise.
                    SpatialElement iSpatial = null;
                    if (null == phase)
                    {
                        iSpatial = spatialElement is Room ? item.Room : item.Space;
                    }
                    else
                    {
                        iSpatial = spatialElement is Room ? item.get_Room(phase) : item.get_Space(phase);
                    }


                    if (iSpatial == null ||
                        !iSpatial.Id.Equals(spatialElement.Id))
                    {
                        // Remembers the height of the most recently skipped item; after the loop
                        // it decides whether the pattern lies above or below the spatial element
                        // when no item fell inside it.
                        targetHeightOfIncludedItem = newTransform.Origin.Z;
                        continue;
                    }
                }


                double angleToPoint = 0;
                // The rotation is either the item's absolute orientation against the view's right
                // direction or its orientation relative to the base element, measured around the
                // view direction. Example: base BasisX (1,0,0), item BasisX (0,1,0) and view
                // direction (0,0,1) give π/2.
                if (baseAngleIsRotationOfPlacedInstance)
                {
                    angleToPoint = _uiDocument.ActiveView.RightDirection.AngleOnPlaneTo(newTransform.BasisX,
                        _uiDocument.ActiveView.ViewDirection);
                }
                else
                {
                    angleToPoint = originalTransform.BasisX.AngleOnPlaneTo(newTransform.BasisX,
                        _uiDocument.ActiveView.ViewDirection);
                }

                ICollection<ElementId> createdFamilyInstances = new List<ElementId>();
                if (baseElement is FamilyInstance)
                {
                    // The copy is moved by the offset between the two origins: a base at (0,0,0)
                    // and an item at (10,5,0) move the copy by (10,5,0).
                    createdFamilyInstances = ElementTransformUtils.CopyElement(baseElement.Document, baseElement.Id,
                        newTransform.Origin - originalTransform.Origin);
                }
                else if (baseElement is FamilySymbol)
                {
                    // A symbol is placed directly at the item's origin and then receives the
                    // container's values, with InstanceParameterValues preferred when it has
                    // entries and ParameterValues used otherwise.
                    FamilyInstance famInst =
                        new FamilyPlacer(baseElement.Document).CreateFamilyInstance(symbol, newTransform.Origin);

                    if (famInst != null)
                    {
                        if (familyContainer != null)
                        {
                            //Setting instance parameter
                            RalneFen.RevitLayer.FamilyContainerHelper.SetInstanceParameters(famInst,
                                familyContainer.InstanceParameterValues != null && familyContainer.InstanceParameterValues.Count>0
                                    ? familyContainer.InstanceParameterValues
                                    : familyContainer.ParameterValues);
                        }

                        createdFamilyInstances.Add(famInst.Id);
                    }
                }

                if (createdFamilyInstances.Count > 0)
                {
                    FamilyInstance createdInstance = null;
                    foreach (ElementId id1 in createdFamilyInstances)
                    {
                        //get copied instance and rotate around its own origin
                        createdInstance =
                            baseElement.Document.GetElement(createdFamilyInstances.FirstOrDefault()) as FamilyInstance;
                        // A created element is kept only if its type and family names match the
                        // base symbol; it is then rotated and collected, and the loop stops at the
                        // first accepted element.
                        if (createdInstance != null &&
                            createdInstance.Symbol.Name.Equals(symbol.Name) &&
                            createdInstance.Symbol.Family.Name.Equals(symbol.Family.Name))
                        {
                            // Example: an angleToPoint of π/2 plus a pattern angle of 0.25 rotates
                            // the copy by about 1.82 radians.
                            double totalAngle = angleToPoint + angle;
                            if (!totalAngle.Equals(0))
                            {
                                // The axis runs through the item's origin along the view
                                // direction, so in a plan view the instance turns in place about a
                                // vertical line.
                                Line rotationAxis =
                                    new Creation(createdInstance.Document).CreateLineBound(newTransform.Origin,
                                        newTransform.Origin.Add(_uiDocument.ActiveView.ViewDirection));

                                ElementTransformUtils.RotateElement(createdInstance.Document, createdInstance.Id,
                                    rotationAxis, totalAngle);
                            }

                            distributedInstances.Add(createdInstance);
                            break;
                        }
                    }
                }
            }

            //if instances were distributed, the pattern is deleted; otherwise the user is told whether the pattern lies above or below the spatial element.
            if (distributedInstances.Count > 0)
            {
                // The pattern instance is deleted once at least one copy exists, so a successful
                // run replaces the pattern with real instances.
                patternInstance.Document.Delete(patternInstance.Id);
            }
            else if (spatialBBoxXYZ != null)
            {
                // The message depends on the Z of the last skipped item. With the spatial box
                // spanning Z 0 to 3, an item at 3.5 reports above, one at -1 reports below, and a
                // height inside the box shows no message.
                if (targetHeightOfIncludedItem > spatialBBoxXYZ.Max.Z)
                {
                    RalneFen.RevitLayer.ErrorHandling.ShowDefaultError(string.Format(
                        RalneFenResourceManager.GetResourceString("ElementsAreAboveSpace") + "\n\n" +
                        RalneFenResourceManager.GetResourceString("NoElementsDistributed"), spatialElement.Number,
                        spatialElement.Name));
                }
                else if (targetHeightOfIncludedItem < spatialBBoxXYZ.Min.Z)
                {
                    RalneFen.RevitLayer.ErrorHandling.ShowDefaultError(string.Format(
                        RalneFenResourceManager.GetResourceString("ElementsAreBelowSpace") + "\n\n" +
                        RalneFenResourceManager.GetResourceString("NoElementsDistributed"), spatialElement.Number,
                        spatialElement.Name));
                }
            }

            return distributedInstances;
        }
    }
}
