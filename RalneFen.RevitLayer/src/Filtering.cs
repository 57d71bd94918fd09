/*
 * Finds the elements of the Revit document that lie inside or cut through a host element in a
 * given view, then turns those results into work lists for copying parameters. For each host,
 * ProcessNesting picks a containment method by element kind and keeps only elements that both sit
 * inside the host's box and intersect it. Each kept element becomes a PS_Parameter entry in the
 * caller's list, and elements that only intersect become possible children in a PS_ItemNesting.
 * SetParameters later walks the PS_Parameter list and copies each named value from the host, or
 * its type, to the child. Every method reads the document through RevitLayerGlobal.RevObj, so it
 * must be set before any call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using Autodesk.Revit.DB.Mechanical;
using RalneFen.General;
using RalneFen.General.Resources;
using Autodesk.Revit.UI;
using RalneFen.Definitions;
using Autodesk.Revit.DB.Architecture;

namespace RalneFen.RevitLayer
{
    using Logging = RalneFen.Logging.Logging;
    public class Filtering
    {
        /// <summary>
        /// Resolves the id in the current document and hands the element to the overload below,
        /// which returns an empty list when the lookup gives null.
        /// </summary>
        public List<Element> GetElementsInsideBox(ElementId boxElementId, ElementId viewId, List<ElementId> excluded)
        {
            Element boundingBoxElement = RevitLayerGlobal.RevObj.Document.GetElement(boxElementId);
            return GetElementsInsideBox(boundingBoxElement, viewId, excluded);
        }
        /// <summary>
        /// The host's bounding box as seen in the view is the container, so the result is every
        /// element visible in that view whose own box lies fully inside it, minus the host and the
        /// excluded ids.
        /// </summary>
        public List<Element> GetElementsInsideBox(Element boundingBoxElement, ElementId viewId, List<ElementId> excluded)
        {
            var elementsInside = new List<Element>();
            if (boundingBoxElement == null)
            {
                return elementsInside;
            }
            var v = RevitLayerGlobal.RevObj.Document.GetElement(viewId) as Autodesk.Revit.DB.View;
            BoundingBoxXYZ bbox = boundingBoxElement.get_BoundingBox(v);
            // Elements without a bounding box in this view cannot contain anything, so they yield
            // an empty list instead of an exception from the Outline constructor.
            if (bbox == null)
            {
                return new List<Element>();
            }

            // The test is axis-aligned box containment, so a rotated or irregular host admits
            // anything within its enclosing box, not only within its real shape.
            BoundingBoxIsInsideFilter boundingBoxIsInsideFilter =
                new BoundingBoxIsInsideFilter(new Outline(bbox.Min, bbox.Max));

            var collector = new FilteredElementCollector(RevitLayerGlobal.RevObj.Document, v.Id);
            // The host is excluded so it never reports itself, and the excluded ids keep other
            // hosts out of each other's results.
            ICollection<ElementId> ids = new List<ElementId>();
            ids.Add(boundingBoxElement.Id);
            foreach(var ex in excluded)
            {
                ids.Add(ex);
            }
            // Excluding and WherePasses change the collector itself, so the return value can be
            // ignored and ToList reads the filtered set.
            collector
               .Excluding(ids)
             .WherePasses(boundingBoxIsInsideFilter);
            return collector.ToList();
        }

        /// <summary>
        /// The box search is only a coarse pre-filter: an element is kept only when it is a family
        /// instance whose Space property has the same id as this space, so walls, ducts and other
        /// non-instances are dropped.
        /// </summary>
        public List<Element> GetElementsInsideSpace(Space space, ElementId viewId, List<ElementId> excluded)
        {
            var elementsInSpace = new List<Element>();
            if (space == null)
            {
                return elementsInSpace;
            }

            List<Element> elementsInBox = GetElementsInsideBox(space, viewId, excluded);
            foreach (Element e in elementsInBox)
            {
                if (e is FamilyInstance)
                {
                    var fi = e as FamilyInstance;
                    Space currentSpace = fi.Space;
                    if (currentSpace != null && currentSpace.Id.Equals(space.Id))
                    {
                        elementsInSpace.Add(e);
                    }
                }
            }

            return elementsInSpace;
        }

        /// <summary>
        /// Works like the space version but matches on the instance's Room, so a box candidate
        /// standing in a different room is dropped.
        /// </summary>
        public List<Element> GetElementsInsideRoom(Room room, ElementId viewId, List<ElementId> excluded)
        {
            var elementsInRooms = new List<Element>();
            if (room == null)
            {
                return elementsInRooms;
            }

            List<Element> elementsInBox = GetElementsInsideBox(room, viewId, excluded);
            foreach (Element e in elementsInBox)
            {
                if (e is FamilyInstance)
                {
                    var fi = e as FamilyInstance;
                    Room currentRoom = fi.Room;
                    if (currentRoom != null && currentRoom.Id.Equals(room.Id))
                    {
                        elementsInRooms.Add(e);
                    }
                }
            }

            return elementsInRooms;
        }

        /// <summary>
        /// Concatenates the per-space results in the order of zone.Spaces, with no filtering of its
        /// own and no check at zone level.
        /// </summary>
        public List<Element> GetElementsInsideZone(Zone zone, ElementId viewId, List<ElementId> excluded)
        {
            var elementsInZones = new List<Element>();
            if (zone == null)
            {
                return elementsInZones;
            }

            foreach (Space room in zone.Spaces)
            {
                List<Element> elementsInSpace = GetElementsInsideSpace(room, viewId, excluded);
                elementsInZones.AddRange(elementsInSpace);
            }

            return elementsInZones;
        }

        /// <summary>
        /// Unlike the box-inside search, this uses real geometry intersection with the host through
        /// ElementIntersectsElementFilter, and the bounding box is only checked as a guard against
        /// hosts with no extent in the view.
        /// </summary>
        public List<Element> GetElementsIntersectingBox(ElementId boxElementId, ElementId viewId, List<ElementId> excluded)
        {
            Element boundingBoxElement = RevitLayerGlobal.RevObj.Document.GetElement(boxElementId);
            var v = RevitLayerGlobal.RevObj.Document.GetElement(viewId) as Autodesk.Revit.DB.View;

            if (boundingBoxElement.get_BoundingBox(v) == null)
            {
                return new List<Element>();
            }
            ElementIntersectsElementFilter boundingBoxIntersectsFilter =
                new ElementIntersectsElementFilter(boundingBoxElement);

            var collector = new FilteredElementCollector(RevitLayerGlobal.RevObj.Document, v.Id);

            ICollection<ElementId> ids = new List<ElementId>();
            ids.Add(boxElementId);
            foreach (var ex in excluded)
            {
                ids.Add(ex);
            }
            collector
            .Excluding(ids)
            .WherePasses(boundingBoxIntersectsFilter);
            // Errors raised while evaluating the collector are logged and turned into an empty
            // list, so one failing host does not stop the whole run.
            try
            {
                return collector.ToElements().ToList();
            }
            catch(Exception ex)
            {
                Logging.ForApp("RalneFen").LogException(ex);
                return new List<Element>();
            }
        }

        /// <summary>
        /// Examines all host elements in the active document for their nested elements
        /// </summary>
        public List<PS_ItemNesting> ProcessNesting(List<ElementId> hostElements, List<string> parameters, ElementId viewId, int overlap, List<PS_Group> groups, List<PS_Parameter> parametersToAdd, ProgressCounter progressCounter)
        {
            // Results come back as candidates per host, while the confirmed host/child pairs are
            // appended to parametersToAdd as a side effect, so the caller must keep that list. The
            // method returns null whenever an abort is seen, so callers must handle null as well
            // as an empty list.
            using (new LogMethod("RalneFen", "ProcessNesting"))
            {
                List<PS_ItemNesting> itemsWithNesting = new List<PS_ItemNesting>();

                string message = RalneFenResourceManager.GetResourceString("ProcessingXItems", Global.Language);
                progressCounter.CurrentTaskDescription = String.Format(message, hostElements.Count);
                progressCounter.Initialize(hostElements.Count);
                

                foreach (ElementId hostElementId in hostElements)
                {
                    // The abort check happens before and after the expensive collector queries, so
                    // a request is honoured within one host.
                    if (progressCounter.AbortRequested)
                    {
                        return null;
                    }
                    List<Element> intersecting = new List<Element>();
                    List<Element> elementsInside = new List<Element>();
                    var element = DocumentClasses.GetElement(RevitLayerGlobal.RevObj.Document, hostElementId);
                    // savecheck starts true and no branch sets it false, so the intersection step
                    // below runs for every host.
                    bool savecheck = true;
                    // For spaces, zones and rooms the intersecting list is a copy of the inside
                    // list, so these hosts never produce possible children and the intersection
                    // step keeps everything.
                    if (element is Space)
                    {
                        // Passing all hostElements as excluded keeps hosts from showing up as
                        // children of one another.
                        elementsInside = GetElementsInsideSpace(element as Space, viewId, hostElements);
                        intersecting = elementsInside.ToList();
                        savecheck = true;
                    }
                    else if (element is Zone)
                    {
                        elementsInside = GetElementsInsideZone(element as Zone, viewId, hostElements);
                        intersecting = elementsInside.ToList();
                        savecheck = true;
                    }
                    else if (element is Room)
                    {
                        elementsInside = GetElementsInsideRoom(element as Room, viewId, hostElements);
                        intersecting = elementsInside.ToList();
                        savecheck = true;
                    }
                    else
                    {
                        // For other hosts the two lists come from different tests, so an element
                        // can be in either, both or neither. For example, a box inside host 5 that
                        // does not touch its geometry is only in elementsInside.
                        elementsInside = GetElementsInsideBox(hostElementId, viewId, hostElements);
                        intersecting = GetElementsIntersectingBox(hostElementId, viewId, hostElements);
                    }

                    List<KeyValuePair<int, string>> possibleChilds = new List<KeyValuePair<int, string>>();
                    string intersectingids = string.Join(",",
                       intersecting.Select(e => e.Id.IntegerValue.ToString()).ToList());
                    Logging.ForApp("RalneFen").LogText("intersecting: " + hostElementId.ToString(), intersectingids);
                    string insideids = string.Join(",",
                        elementsInside.Select(e => e.Id.IntegerValue.ToString()).ToList());
                    Logging.ForApp("RalneFen").LogText("inside: " + hostElementId.ToString(), insideids);

                    if (progressCounter.AbortRequested)
                    {
                        return null;
                    }
                    // These id lists are taken before elementsInside is pruned below, so the
                    // possible-children test later still sees the full inside set.
                    var elementsInsideIds = elementsInside.Select(i => i.Id.IntegerValue).ToList();
                    var elementsIntersectingIds = intersecting.Select(i => i.Id.IntegerValue).ToList();

                    // alleID holds both lists, so shared elements appear twice, and the Contains
                    // check on alleIDint removes the duplicates.
                    List<Element> alleID = new List<Element>(elementsInside);
                    alleID.AddRange(intersecting);
                    if (savecheck)
                    {
                        List<int> alleIDint = new List<int>();
                        foreach (var e in alleID)
                        {
                            // alleIDint becomes the set of elements found by both tests. With
                            // inside {10,11} and intersecting {11,12} the result is {11}.
                            if (elementsInsideIds.Contains(e.Id.IntegerValue) && elementsIntersectingIds.Contains(e.Id.IntegerValue) &&
                            !alleIDint.Contains(e.Id.IntegerValue))
                            {
                                alleIDint.Add(e.Id.IntegerValue);
                            }
                        }

                        
                        if (alleIDint.Count > 0)
                        {
                           
                                StringBuilder sb = new StringBuilder();
                                foreach (var elementIdValue in alleIDint)
                                {
                                    // Used only to build the log text, with each entry showing the
                                    // host, the child id, its name, its type name and its
                                    // category.
                                    Element e = RevitLayerGlobal.RevObj.Document.GetElement(new ElementId(elementIdValue));
                                    var elementtype = e.GetTypeId();
                                    var name = "";
                                    var typeElement = elementtype != null ? RevitLayerGlobal.RevObj.Document.GetElement(elementtype) : null;
                                    if (typeElement != null)
                                    {
                                        name = typeElement.Name;
                                    }
                                    sb.AppendLine(string.Format("doorsnede host {0}, id {1}, Name {2}, TypeName {3}, Cat {4}", hostElementId, e.Id, e.Name,
                                         name, e.Category.Name));
                                }
                                Logging.ForApp("RalneFen").LogText("Doorsnede", sb.ToString());
                            
                        }
                        else
                        {
                                Logging.ForApp("RalneFen").LogText("Doorsnede is leeg", "");
                            }

                        // The loop runs over a copy because removing from the list being
                        // enumerated would throw. With the example above, 10 is removed and 11
                        // stays.
                        foreach (Element e in elementsInside.ToList())
                        {
                            if (!alleIDint.Contains(e.Id.IntegerValue))
                            {
                                Logging.ForApp("RalneFen").LogText(string.Format("Removing {0} from elementsInside", e.Id.IntegerValue), "");
                                elementsInside.Remove(e);
                            }
                        }

                    }



                    // The progress counter moves one step per host that is fully processed.
                    progressCounter.Increment(1);

                    if (progressCounter.AbortRequested)
                    {
                            return null;
                        }
                        foreach (Element e in elementsInside)
                    {
                        // Every entry shares the same parameters list object, so later changes to
                        // that list are seen by all entries.
                        parametersToAdd.Add(
                                new PS_Parameter() { HostElement = hostElementId.IntegerValue, ChildElement = e.Id.IntegerValue, ParameterNames = parameters });
                        }

                        foreach (Element e in intersecting)
                        {
                            // Candidates are elements that intersect but were not in the original
                            // inside set. With inside {10,11} and intersecting {11,12}, only 12
                            // becomes a possible child.
                            if (!elementsInsideIds.Contains(e.Id.IntegerValue))
                            {
                                possibleChilds.Add(new KeyValuePair<int, string>(e.Id.IntegerValue, e.Name));
                            }
                        }

                        // Hosts with no candidates are left out of the result entirely.
                        if (possibleChilds.Count > 0)
                        {
                            itemsWithNesting.Add(new PS_ItemNesting()
                            {
                                HostElementId = hostElementId.IntegerValue,
                            PossibleChilds = possibleChilds,
                                });
                            }
                    
                }


                // One further step after the loop covers the family-name pruning that follows.
                progressCounter.Increment(1);
                if (progressCounter.AbortRequested)
                {
                    return null;
                }


                // Only the first host's family name is used as the reference for every host, which
                // needs hostElements to have at least one entry.
                var e1 = RevitLayerGlobal.RevObj.Document.GetElement(hostElements[0]);
                var name1 = General.GetFamilyName(e1, DocumentClasses.GetElement(RevitLayerGlobal.RevObj.Document, e1.GetTypeId()));
                // Caches the family name by type id, so each type is looked up once across all
                // hosts.
                Dictionary<ElementId, string> typenames = new Dictionary<ElementId, string>();
                List<PS_ItemNesting> itemstoremove = new List<PS_ItemNesting>();
                foreach (PS_ItemNesting pin in itemsWithNesting)
                {
                    // Runs over a copy of PossibleChilds so entries can be removed from the real
                    // list inside the loop.
                    foreach (KeyValuePair<int, string> kv in pin.PossibleChilds.ToList())
                    {
                        Element e = RevitLayerGlobal.RevObj.Document.GetElement(new ElementId(kv.Key));
                        var id = e.GetTypeId();
                        if (!typenames.ContainsKey(id))
                        {
                            var n2 = General.GetFamilyName(e, DocumentClasses.GetElement(RevitLayerGlobal.RevObj.Document, id));
                            typenames.Add(id, n2);
                        }
                        // A candidate from the same family as the first host is dropped, for
                        // example a door found inside another door of that family.
                        if (typenames[id] == name1)
                        {
                            pin.PossibleChilds.Remove(kv);
                        }
                        if (pin.PossibleChilds.Count == 0)
                        {
                            itemstoremove.Add(pin);
                        }
                    }
                }

                // Emptied entries are removed after the loop, because removing from
                // itemsWithNesting while enumerating it would throw.
                foreach (PS_ItemNesting pin in itemstoremove)
                {
                    itemsWithNesting.Remove(pin);
                }

                progressCounter.ReportDone();

                return itemsWithNesting;
            }
        }

        /// <summary>
        /// Sets the parameters
        /// </summary>
        public void SetParameters(List<PS_Parameter> parametersToAdd, IProgressCounter progressCounter, Control ctl)
        {
            // Pairs are processed in list order and progress moves one step per pair. An abort
            // stops the run after the current pair, leaving earlier pairs already written.
            foreach (var param in parametersToAdd)
            {
                SetParametersByHost(param.HostElement, param.ChildElement, param.ParameterNames, progressCounter, ctl);
                progressCounter.Increment(1);
                if (progressCounter.AbortRequested)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Each name must contain '(' so that index 1 exists. For "Width (Instance)" the parts are
        /// "Width " and "Instance)", so the value is read from the host and written to the child.
        /// Any other suffix reads from the host's type and writes to the child's type.
        /// </summary>
        static void SetParametersByHost(int hostElement, int childElement, List<string> parameternames,
            IProgressCounter progressCounter, Control ctl)
        {
            Autodesk.Revit.DB.Document doc = RevitLayerGlobal.RevObj.Document;
            Element el = doc.GetElement(new ElementId(hostElement));
            Element elt = doc.GetElement(el.GetTypeId());
            Element el2 = doc.GetElement(new ElementId(childElement));
            // A child that is no longer in the document is skipped silently.
            if (el2 == null)
            {
                return;
            }
            Element el2t = doc.GetElement(el2.GetTypeId());

            foreach (var param in parameternames)
            {
                string[] paramname = param.Split('(');
                string paramvalue = string.Empty;
                bool isInstance = paramname[1] == "Instance)";
                paramvalue = isInstance ? ParameterEditing.GetParameterValue(el, paramname[0].Trim()) :
                    ParameterEditing.GetParameterValue(elt, paramname[0].Trim());
                // Empty values and the exact text "0.00" are never copied, so zero values do not
                // overwrite the child.
                if (paramvalue != "0.00" && !string.IsNullOrEmpty(paramvalue))
                {
                    Element choose = isInstance ? el2 : el2t;
                    Parameter paramToBeFilled = isInstance ? baseLess.GetParameter(el, paramname[0].Trim()) :
                      baseLess.GetParameter(elt, paramname[0].Trim());
                    // The host parameter's definition name is used to find the target, so a child
                    // or child type without a parameter of that name is skipped.
                    if (paramToBeFilled != null && baseLess.GetParameter(choose, paramToBeFilled.Definition.Name) != null)
                    {
                        ParameterEditing.SetParameterValue(choose, paramToBeFilled, paramvalue, isInstance, ctl);
                    }
                }

                // An abort is checked after each parameter name, so a pair can be left partly
                // written.
                if (progressCounter.AbortRequested) { return; }
            }
        }
    }
}
