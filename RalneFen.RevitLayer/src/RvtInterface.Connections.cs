/*
 * Finds, links and unlinks MEP connectors on Revit elements. Most lookups get an element's
 * connectors through GetConnectors, skip those that fail IsValid, and keep the best match by a
 * strict comparison, so the first candidate wins a tie. ConnectConnector and
 * ForceConnectConnectors screen candidates by connection state, profile shape, distance, facing
 * and domain before calling ConnectTo. The traversal methods follow each linked connector's
 * AllRefs to reach neighbouring owners. Some go one step, some go through a short chain of
 * fittings to the next curve, and some recurse with a caller-supplied dictionary or list that
 * serves as both the visited set and the result.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using RalneFen.Util;

namespace RalneFen.RevitLayer
{
    public static partial class RvtInterface
    {
        /// <summary>
        /// Links baseConnector to targetConnector only when every check passes, and returns true
        /// only in that case; any failed check returns false and changes nothing. Unlike
        /// ForceConnectConnectors, it requires End connectors on both sides and matching sizes
        /// unless ignoreDifferentSizes is set, and it never moves either connector.
        /// </summary>
        public static bool ConnectConnector(Connector baseConnector, Connector targetConnector, bool ignoreConnectorDirections,
            bool ignoreDifferentSizes, double maxConnectorDistance = 10.0)
        {
            var returnBool = false;

            // A base connector that already has a link is rejected outright, even if the target is
            // the connector it is already joined to.
            if (baseConnector.IsConnected)
            {
                return returnBool;
            }

            // Owners are checked with isValid and connectors with IsValid, and all of these checks
            // must pass before any geometry or size property is read below.
            if (!isValid(baseConnector.Owner))           
            {
                return returnBool;
            }

            if (!IsValid(targetConnector) || !isValid(targetConnector.Owner))           
            {
                return returnBool;
            }

            if (!IsValid(baseConnector) || !IsValid(targetConnector))           
            {
                return returnBool;
            }

            // Origin distance is used twice: once for the already-connected test and again for the
            // range test further down.
            var distance = baseConnector.Origin.DistanceTo(targetConnector.Origin);
            // An already-linked target is accepted only when its origin coincides exactly with the
            // base origin, because Equals(0) allows no tolerance. This lets a connector already
            // joined at the same spot still receive the base.
            if (targetConnector.IsConnected && !distance.Equals(0))
            {
                return returnBool;
            }

            // Profile shapes must be identical, so round meets only round and rectangular meets
            // only rectangular.
            if (!baseConnector.Shape.Equals(targetConnector.Shape))
            {
                return returnBool;
            }

            // maxConnectorDistance goes through m2F before the comparison, so the default 10.0 is
            // in the unit m2F takes, not the unit of Origin distances. The test is strict, so a
            // distance equal to the limit fails.
            if (distance < maxConnectorDistance.m2F())
            {
                // Connectors that face each other have opposite BasisZ vectors whose sum is near
                // zero. (0,0,1)+(0,0,-1) has length 0 and passes; same-facing (0,0,1)+(0,0,1) has
                // length 2 and perpendicular axes give about 1.41, and both fail the 0.1 limit.
                var direction = baseConnector.CoordinateSystem.BasisZ + targetConnector.CoordinateSystem.BasisZ;
                if (ignoreConnectorDirections || direction.GetLength() < 0.1)
                {
                    // Domains must match unless either side is DomainUndefined, which acts as a
                    // wildcard here.
                    if (baseConnector.Domain.Equals(targetConnector.Domain) ||
                        baseConnector.Domain == Domain.DomainUndefined ||
                        targetConnector.Domain == Domain.DomainUndefined)
                    {
                        // Shapes other than Round, Rectangular and Oval leave sizeIsEqual false,
                        // so they connect only when ignoreDifferentSizes is true.
                        var sizeIsEqual = false;
                        if (baseConnector.Shape == ConnectorProfileType.Round)
                        {
                            // Round profiles compare radii within Util.Util.EqualPointF.
                            sizeIsEqual = Math.Abs(baseConnector.Radius - targetConnector.Radius) < Util.Util.EqualPointF;
                        }
                        else if (baseConnector.Shape == ConnectorProfileType.Rectangular ||
                                 baseConnector.Shape == ConnectorProfileType.Oval)
                        {
                            // When the X axes are not parallel, the target is treated as turned a
                            // quarter turn, so width is compared with height. A 200 by 100 base
                            // then matches a target that reports 100 by 200.
                            if (baseConnector.CoordinateSystem.BasisX.IsParallelTo(targetConnector
                                    .CoordinateSystem.BasisX))
                            {
                                sizeIsEqual = Math.Abs(baseConnector.Width - targetConnector.Width) <
                                              Util.Util.EqualPointF &&
                                              Math.Abs(baseConnector.Height - targetConnector.Height) < Util.Util.EqualPointF;
                            }
                            else
                            {
                                sizeIsEqual = Math.Abs(baseConnector.Height - targetConnector.Width) <
                                              Util.Util.EqualPointF &&
                                              Math.Abs(baseConnector.Width - targetConnector.Height) < Util.Util.EqualPointF;
                            }
                        }

                        // Curve-type connectors never connect through this method, even with
                        // ignoreDifferentSizes set, because both sides must be End connectors.
                        if ((sizeIsEqual || ignoreDifferentSizes) &&
                            baseConnector.ConnectorType == ConnectorType.End &&
                            targetConnector.ConnectorType == ConnectorType.End)
                        {
                            // ConnectTo is the only change made to the model; neither element is
                            // moved, so callers must place the elements beforehand.
                            baseConnector.ConnectTo(targetConnector);
                            returnBool = true;
                        }
                    }
                }
            }

            return returnBool;
        }

        /// <summary>
        /// For each free, valid connector of baseElement, picks the nearest suitable connector in
        /// targetConnectors and links the two, returning true if at least one link was made. Size
        /// and connector type are not compared, so this can join connectors that ConnectConnector
        /// would refuse.
        /// </summary>
        public static bool ForceConnectConnectors(Element baseElement, ConnectorSet targetConnectors, double maxDistance, bool ignoreConnectorDirections)
        {
            var returnBool = false;

            // A null connector collection from GetConnectors ends the call with false and nothing
            // linked.
            var connectors = GetConnectors(baseElement);
            if (connectors == null)
            {
                return returnBool;
            }

            foreach (Connector baseConnector in connectors)
            {
                if (baseConnector.IsConnected || !IsValid(baseConnector))
                {
                    continue;
                }

                // Reset for each base connector, so every base connector runs its own
                // nearest-candidate search over the whole target set.
                Connector lastFittingEndConnector = null;

                // currentDistance starts at the converted limit and shrinks to each accepted
                // candidate's distance, so after the loop the closest passing target is kept.
                // Strict less-than means a later candidate at the same distance does not replace
                // an earlier one: with a limit of 3 and candidates at 2.5, 1.2 and 1.2, the first
                // one at 1.2 wins.
                var currentDistance = maxDistance.m2F();
                foreach (Connector targetConnector in targetConnectors)
                {
                    if (!IsValid(targetConnector))
                    {
                        continue;
                    }

                    var distance = baseConnector.Origin.DistanceTo(targetConnector.Origin);

                    // As in ConnectConnector, an already-linked target stays eligible only at
                    // exactly zero distance.
                    if (targetConnector.IsConnected && !distance.Equals(0))
                    {
                        continue;
                    }
                    
                    if (!baseConnector.Shape.Equals(targetConnector.Shape))
                    {
                        continue;
                    }
                             
                    if (!(distance < currentDistance))
                    {
                        continue;
                    }
                    
                    var direction = baseConnector.CoordinateSystem.BasisZ + targetConnector.CoordinateSystem.BasisZ;
                    // This facing check uses Util.Util.EqualPointF as the threshold on the summed
                    // BasisZ length, not ConnectConnector's 0.1, unless ignoreConnectorDirections
                    // is set.
                    if (!ignoreConnectorDirections && !(direction.GetLength() < Util.Util.EqualPointF))
                    {
                        continue;
                    }

                    // A candidate is skipped only when both domains are defined and differ; an
                    // undefined domain on either side passes.
                    if (!baseConnector.Domain.Equals(targetConnector.Domain) &&
                        baseConnector.Domain != Domain.DomainUndefined &&
                        targetConnector.Domain != Domain.DomainUndefined)
                    {
                        continue;
                    }

                    currentDistance = distance;
                    lastFittingEndConnector = targetConnector;
                }
                // No target passed every check within range, so this base connector stays
                // unlinked.
                if (lastFittingEndConnector == null)
                {
                    continue;
                }

                // When the target belongs to a curve element, its connector origin is moved onto
                // the base origin first, pulling the curve end to the base before linking. Targets
                // on other owners stay where they are.
                if (lastFittingEndConnector.Owner is MEPCurve)
                {
                    lastFittingEndConnector.Origin = baseConnector.Origin;
                }

                // After this link the chosen target reports IsConnected, so a later base connector
                // can still pick it only if their origins coincide exactly.
                baseConnector.ConnectTo(lastFittingEndConnector);
                returnBool = true;
            }

            return returnBool;
        }

        /// <summary>
        /// Get closes connectors between two elements
        /// </summary>
        /// <param name="baseElement"></param>
        /// <param name="targetElement"></param>
        /// <returns></returns>
        public static IList<Connector> GetClosestConnectors(Element baseElement, Element targetElement)
        {
            var returnList = new List<Connector>();

            // The first connector of targetElement seeds the search; if targetElement has no
            // connectors, the seed stays at XYZ.Zero.
            var point = XYZ.Zero;
            foreach (Connector connector in GetConnectors(targetElement))
            {
                point = connector.Origin;
                break;
            }

            //best chance to have a real closest connector this way
            var connector1 = GetClosestConnector(baseElement, point);
            // If either element has no valid connector, the result is an empty list; otherwise it
            // has two entries with the base connector first.
            if (connector1 == null)
            {
                return returnList;
            }

            //second connector is closest of child to recieved closest connector from the first element
            var connector2 = GetClosestConnector(targetElement, connector1.Origin);
            if (connector2 == null)
            {
                return returnList;
            }

            //the first connector should now be the one which is close ot the closest conenctor of child now
            connector1 = GetClosestConnector(baseElement, connector2.Origin);

            // Three alternating nearest searches refine the pair: base nearest to the seed, then
            // target nearest to that, then base nearest to that. With base ends at x=0 and x=10,
            // target ends at x=12 and x=20, and a seed of x=20, the searches pick base x=10, then
            // target x=12, then base x=10 again.
            returnList.Add(connector1);
            returnList.Add((connector2));

            return returnList;
        }


        /// <summary>
        /// Get the closest connector to the closest point within a list
        /// </summary>
        /// <param name="baseElement"></param>
        /// <param name="pointList"></param>
        /// <returns></returns>
        public static Connector GetClosestConnector(Element baseElement, List<XYZ> pointList)        
        {            
            Connector returnConnector = null;
            // Keeps the connector with the smallest distance over every point and connector pair,
            // which makes it the connector nearest to whichever point lies closest to the element.
            // An empty point list returns null.
            var minDistance = double.MaxValue;

            var connectors = GetConnectors(baseElement);            
                       
            foreach (var point in pointList)
            {
                foreach (Connector connector in connectors)                
                {
                    if (IsValid(connector))
                    {
                        var tempDist = connector.Origin.DistanceTo(point);

                        if (tempDist < minDistance)
                        {
                            returnConnector = connector;
                            minDistance = tempDist;
                        }
                    }
                }
            }

            return returnConnector;
        }

        public static Connector GetClosestConnector(Element baseElement, XYZ point)
        {
            // Wraps the out overload and discards the distance; the callee overwrites the initial
            // MaxValue.
            var dDummy = double.MaxValue;
            return GetClosestConnector(baseElement, point, out dDummy);
        }

        public static Connector GetClosestDomainConnector(Element baseElement, XYZ point, Domain domain)
        {
            // Wraps the out overload and drops the distance, with the same domain filter applied.
            var dDummy = double.MaxValue;
            return GetClosestDomainConnector(baseElement, point, domain, out dDummy);
        }

        /// <summary>
        /// Linear scan for the nearest valid connector. minDistance stays at double.MaxValue when
        /// nothing qualifies, so callers can test that as well as the null return.
        /// </summary>
        public static Connector GetClosestConnector(Element baseElement, XYZ point, out double minDistance)
        {
            Connector returnConnector = null;
            minDistance = double.MaxValue;            
            foreach (Connector connector in GetConnectors(baseElement))                
            {
                if (IsValid(connector))
                {
                    var tempDist = connector.Origin.DistanceTo(point);
                    if (tempDist < minDistance)
                    {
                        returnConnector = connector;
                        minDistance = tempDist;
                    }
                }
            }

            return returnConnector;
        }

        /// <summary>
        /// Same scan, restricted to connectors whose Domain equals domain. DomainUndefined is not a
        /// wildcard here and matches only itself.
        /// </summary>
        public static Connector GetClosestDomainConnector(Element baseElement, XYZ point, Domain domain, out double minDistance)
        {
            Connector returnConnector = null;
            minDistance = double.MaxValue;
            foreach (Connector connector in GetConnectors(baseElement))
            {
                if (!IsValid(connector))
                {
                    continue;
                }

                if (connector.Domain != domain)
                {
                    continue;
                }

                var tempDist = connector.Origin.DistanceTo(point);
                if (tempDist < minDistance)
                {
                    returnConnector = connector;
                    minDistance = tempDist;
                }
            }

            return returnConnector;
        }


        /// <summary>
        /// Get closes connector from element to point
        /// </summary>
        /// <param name="baseElement"></param>
        /// <param name="point"></param>
        /// <param name="allowCurveConnector"></param>
        /// <returns></returns>
        public static Connector GetClosestConnector(Element baseElement, XYZ point, bool allowCurveConnector)
        {
            // Returns null both when GetConnectors gives null and when every connector is invalid
            // or excluded. Curve-type connectors are skipped unless allowCurveConnector is true.
            Connector returnConnector = null;
            var minDistance = double.MaxValue;

            var conSet = GetConnectors(baseElement);
            if (conSet == null)
            {
                return returnConnector;
            }

            foreach (Connector connector in conSet)
            {
                if (!IsValid(connector))
                {
                    continue;
                }

                if (connector.ConnectorType == ConnectorType.Curve && !allowCurveConnector)
                {
                    continue;
                }

                var tempDist = connector.Origin.DistanceTo(point);

                if (tempDist < minDistance)
                {
                    returnConnector = connector;
                    minDistance = tempDist;
                }
            }

            return returnConnector;
        }

        public static Connector GetClosestConnector(Element baseElement, XYZ point, View activeView)
        {
            // A null view falls back to the plain 3D-distance overload.
            if (activeView == null)
            {
                return GetClosestConnector(baseElement, point);
            }

            var dDummy = double.MaxValue;

            return GetClosestConnector(baseElement, point, activeView, out dDummy);
        }

        public static Connector GetClosestConnector(Element baseElement, XYZ point, View activeView, out double minDistance)
        {
            minDistance = double.MaxValue;
            if (activeView == null)
            {
                return GetClosestConnector(baseElement, point, out minDistance);
            }

            Connector returnConnector = null;
            var conSet = GetConnectors(baseElement);
            if (conSet == null)
            {
                return returnConnector;
            }

            var viewDirection = XYZ.BasisZ;
            // Non-3D views use the reversed view direction; 3D views keep world BasisZ for the
            // reference point.
            if (activeView.ViewType != ViewType.ThreeD)
            {
                viewDirection = activeView.ViewDirection.Negate();
            }

            // The reference point and each connector origin both pass through ClosestPointTo
            // before distances are taken, so the ranking uses those derived points rather than the
            // raw origins. In non-3D views both use the same reversed view direction.
            var basePoint = point.ClosestPointTo(point, viewDirection);     

            foreach (Connector connector in conSet)
            {
                if (!IsValid(connector))
                {
                    continue;
                }

                // Each connector origin uses the reversed ViewDirection whatever the view type,
                // unlike the reference point in a 3D view.
                var tempDist = (connector.Origin.ClosestPointTo(point, activeView.ViewDirection.Negate()))
                    .DistanceTo(basePoint);
                if (tempDist < minDistance)
                {
                    returnConnector = connector;
                    minDistance = tempDist;
                }
            }

            return returnConnector;
        }

        /// <summary>
        /// Get the closest unconnected connector of an element
        /// </summary>
        /// <param name="baseElement"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static Connector GetClosestUnconnectedConnector(Element baseElement, XYZ point)                
        {       
            // No IsConnected test happens here; which connectors are candidates depends entirely
            // on the flags passed to GetConnectors.
            Connector returnConnector = null;
            var minDist = double.MaxValue;

            foreach (Connector con in GetConnectors(baseElement, true, false))                
            {
                if (!IsValid(con))
                {
                    continue;
                }

                var tempDist = con.Origin.DistanceTo(point);
                if (tempDist < minDist)
                {
                    returnConnector = con;
                    minDist = tempDist;
                }
            }                     
            return returnConnector;
        }

        /// <summary>
        /// Returns the connetor point which is closest to given point.
        /// </summary>
        /// <param name="connectorSet"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static XYZ GetClosestConnectorPoint(ConnectorSet connectorSet, XYZ point)
        {
            // Falls back to the input point when the set is null or holds no valid connector, so
            // the result is never null.
            var returnPoint = point;
          
            var tempConnector = GetClosestConnector(connectorSet, point);
            if (tempConnector == null)
            {
                return returnPoint;
            }       
            
            returnPoint = tempConnector.Origin;
            return returnPoint;
        }

        public static XYZ GetFurthestConnectorPoint(ConnectorSet connectorSet, XYZ point)
        {
            // Returns the input point when no connector is found, including when every valid
            // connector sits exactly at point.
            var returnPoint = point;

            var tempConnector = GetFurthestConnector(connectorSet, point);
            if (tempConnector == null)
            {
                return returnPoint;
            }
            
            returnPoint = tempConnector.Origin;
            return returnPoint;
        }


        /// <summary>
        /// Returns the connector which is closest to a given point.
        /// </summary>
        /// <param name="connectorSet"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static Connector GetClosestConnector(ConnectorSet connectorSet, XYZ point)
        {           
            Connector returnConnector = null;

            // A null set returns null instead of throwing during enumeration.
            if (connectorSet == null)
            {
                return returnConnector;
            }

            var temp = double.MaxValue;

            foreach (Connector tempCon in connectorSet)                
            {
                if (!IsValid(tempCon))
                {
                    continue;
                }

                var tempDist = tempCon.Origin.DistanceTo(point);
                if (tempDist < temp)
                {
                    returnConnector = tempCon;
                    temp = tempDist;
                }
            }
                    

            return returnConnector;
        }

        /// <summary>
        /// Mirrors the ConnectorSet overload for callers that hold an IList, with the same null
        /// return and first-wins tie rule.
        /// </summary>
        public static Connector GetClosestConnector(IList<Connector> connectors, XYZ point)
        {
            Connector returnConnector = null;

            if (connectors == null)
            {
                return returnConnector;
            }

            var temp = double.MaxValue;

            foreach (Connector tempCon in connectors)                
            {
                if (!IsValid(tempCon))
                {
                    continue;
                }

                var tempDist =tempCon.Origin.DistanceTo(point);
                if (tempDist < temp)
                {
                    returnConnector = tempCon;
                    temp = tempDist;
                }
            }
            return returnConnector;
        }

        /// <summary>
        /// Returns the connector which is farest away from a given point.
        /// </summary>
        /// <param name="connectorSet"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static Connector GetFurthestConnector(ConnectorSet connectorSet, XYZ point)
        {
            Connector returnConnector = null;

            if (connectorSet == null)
            {
                return returnConnector;
            }

            // The running maximum starts at 0 and uses strict greater-than. A connector exactly at
            // point is therefore never chosen, and if every valid connector lies there the result
            // is null.
            double temp = 0;

            foreach (Connector tempCon in connectorSet)                
            {
                if (!IsValid(tempCon))
                {
                    continue;
                }

                var tempDist = tempCon.Origin.DistanceTo(point);
                if (tempDist > temp)
                {
                    returnConnector = tempCon;
                    temp = tempDist;
                }
            }

            return returnConnector;
        }

        /// <summary>
        /// Get connector based on an element and an input point
        /// </summary>
        /// <param name="baseElement"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static Connector GetConnectorAtPoint(Element baseElement, XYZ point)
        {
            // Uses Util.Util.EqualPointF as the margin, so only a practically coincident connector
            // is returned.
            return GetConnectorAtPoint(baseElement, point, Util.Util.EqualPointF);
        }


        /// <summary>
        /// Get connector based on an element and an input point with margin
        /// </summary>
        /// <param name="baseElement"></param>
        /// <param name="point"></param>
        /// <param name="margin"></param>
        /// <returns></returns>
        public static Connector GetConnectorAtPoint(Element baseElement, XYZ point, double margin)
        {
            Connector returnConnector = null;

            var connSet = GetConnectors(baseElement);
            if (connSet == null)
            {
                return returnConnector;
            }

            foreach (Connector tempCon in connSet)                
            {
                if (!IsValid(tempCon))
                {
                    continue;
                }

                // Returns the first connector inside the margin in enumeration order, not the
                // nearest one. With a wide margin and several connectors in range, the choice
                // depends on set order.
                if (tempCon.Origin.DistanceTo(point) < margin)
                {
                    returnConnector = tempCon;
                    break;
                }
            }

            return returnConnector;
        }


        /// <summary>
        /// Get connector based on an element and an input point and direction
        /// </summary>
        /// <param name="baseElement"></param>
        /// <param name="point"></param>
        /// <param name="direction"></param>
        /// <param name="margin"></param>
        /// <returns></returns>
        public static Connector GetConnectorAtPointWithDirection(Element baseElement, XYZ point, XYZ direction, double margin)
        {
            Connector returnConnector = null;

            var conSet = GetConnectors(baseElement);
            if (conSet == null)
            {
                return returnConnector;
            }

            foreach (Connector tempCon in conSet)                
            {
                if (!IsValid(tempCon))
                {
                    continue;
                }

                // BasisZ plus direction must be almost zero within 0.001, so direction must point
                // opposite the connector. BasisZ (1,0,0) with direction (-1,0,0) matches, (1,0,0)
                // with (1,0,0) does not, and a non-unit direction such as (-2,0,0) also fails.
                if (tempCon.Origin.DistanceTo(point) < margin && (tempCon.CoordinateSystem.BasisZ + direction).IsAlmostEqualTo(XYZ.Zero, 0.001))
                {
                    returnConnector = tempCon;
                    break;
                }
            }

            return returnConnector;
        }

        /// <summary>
        /// Get all connected connectors of one element.
        /// </summary>
        /// <param name="baseElement"></param>
        /// <returns></returns>
        public static ConnectorSet GetConnectedConnectors(Element baseElement)
        {
            // Collects the connectors on the far side of each link, and Contains keeps each one
            // only once even when several of the element's connectors reach it.
            var returnSet = new ConnectorSet();
            var conSet = GetConnectors(baseElement);
            if (conSet == null)
            {
                return returnSet;
            }

            foreach (Connector connector in conSet)                
            {
                if (!connector.IsConnected || !IsValid(connector))
                {
                    continue;
                }

                foreach (Connector tempCon in connector.AllRefs)                    
                {
                    if (IsValid(tempCon) && !returnSet.Contains(tempCon))
                    {
                        returnSet.Insert(tempCon);
                    }
                }
            }

            return returnSet;
        }

        /// <summary>
        /// Get all connected elements by connector to the base element.
        /// </summary>
        /// <param name="baseElement"></param>
        /// <param name="foundElements"></param>
        /// <param name="allowedMEPSystemClassifications"></param>
        public static void GetConnectedElementsRecursive(Element baseElement,
            Dictionary<int, Element> foundElements, string allowedMEPSystemClassifications)
        {
            // Only FamilyInstance and MEPCurve elements are walked; other element types end the
            // branch without being recorded.
            if (!(baseElement is FamilyInstance) && !(baseElement is MEPCurve))
            {
                return;
            }

            // foundElements is both the visited set and the output, keyed by the integer id. The
            // caller owns it and can pre-fill it to keep elements out of the walk.
            if (!foundElements.ContainsKey(baseElement.Id.IntegerValue))
            {
                foundElements.Add(baseElement.Id.IntegerValue, baseElement);
            }

            var conSet = GetConnectors(baseElement);
            if (conSet == null)
            {
                return;
            }


            foreach (Connector connector in conSet)                
            {
                if (!IsValid(connector) || !connector.IsConnected)
                {
                    continue;
                }

                // The system classification comes from the property that matches the connector's
                // domain; domains other than the three listed keep the initial value.
                var tmpSystemClassification = string.Empty;

                switch (connector.Domain)
                {
                    case Domain.DomainElectrical:
                        var classification = connector.ElectricalSystemType;
                        tmpSystemClassification = classification.ToString();
                        break;
                    case Domain.DomainHvac:
                        var hvacClassification = connector.DuctSystemType;
                        tmpSystemClassification = hvacClassification.ToString();
                        break;
                    case Domain.DomainPiping:
                        var pipingClassification = connector.PipeSystemType;
                        tmpSystemClassification = pipingClassification.ToString();
                        break;
                }

                // allowedMEPSystemClassifications is a single string searched with Contains, so a
                // classification passes when its name occurs anywhere in it as a substring. A null
                // or empty filter lets every connector through.
                if (!string.IsNullOrEmpty(allowedMEPSystemClassifications))
                {
                    if (!allowedMEPSystemClassifications.Contains(tmpSystemClassification))
                    {
                        continue;
                    }
                }

                foreach (Connector tempCon in connector.AllRefs)                    
                {
                    if (!IsValid(tempCon))
                    {
                        continue;
                    }
                    // References back to the connector's own owner are skipped so the current
                    // element is not reached again through itself.
                    if (connector.Owner.Id == tempCon.Owner.Id)
                    {
                        continue;
                    }

                    var tempElem = tempCon.Owner;
                    // The visited check before recursing, together with the add at the start of
                    // each call, stops cycles in looped networks. Recursion depth grows with the
                    // length of the network.
                    if (!foundElements.ContainsKey(tempElem.Id.IntegerValue))
                    {
                        GetConnectedElementsRecursive(tempElem, foundElements, allowedMEPSystemClassifications);
                    }
                }
            }
        }

        public static void GetConnectedElementsRecursiveByCategory(Element baseElement,
           Dictionary<int, Element> foundElements, IList<int> allowedCategories)
        {
            if (!(baseElement is FamilyInstance) && !(baseElement is MEPCurve))
            {
                return;
            }

            // An element without a category gets 0, which passes the filter only if 0 is in the
            // list.
            var baseCategory = 0;
            if (baseElement.Category != null)
            {
                baseCategory = baseElement.Category.Id.IntegerValue;
            }

            // A null or empty allowedCategories means no filtering. Otherwise the starting element
            // must itself be in an allowed category, or nothing at all is recorded, not even
            // baseElement.
            if (allowedCategories is { Count: > 0 })
            {
                if (!allowedCategories.Contains(baseCategory))
                {
                    return;
                }
            }

            if (!foundElements.ContainsKey(baseElement.Id.IntegerValue))
            {
                foundElements.Add(baseElement.Id.IntegerValue, baseElement);
            }

            var conSet = GetConnectors(baseElement);
            if (conSet == null)
            {
                return;
            }

            foreach (Connector connector in conSet)
            {
                if (!IsValid(connector) || !connector.IsConnected)
                {
                    continue;
                }

                foreach (Connector tempCon in connector.AllRefs)                    
                {
                    if (!IsValid(tempCon) || connector.Owner.Id == tempCon.Owner.Id)
                    {
                        continue;
                    }

                    var tempCategory = 0;
                    if (tempCon.Owner.Category != null)
                    {
                        tempCategory = tempCon.Owner.Category.Id.IntegerValue;
                    }

                    // Neighbours are filtered before recursing, so the walk stops at the first
                    // element outside the allowed categories and does not cross it to reach
                    // allowed elements beyond.
                    if (allowedCategories is { Count: > 0 })
                    {
                        if (!allowedCategories.Contains(tempCategory))
                        {
                            continue;
                        }
                    }

                    var tempElem = tempCon.Owner;
                    if (!foundElements.ContainsKey(tempElem.Id.IntegerValue))
                    {
                        GetConnectedElementsRecursiveByCategory(tempElem, foundElements, allowedCategories);
                    }
                }
            }
        }

        /// <summary>
        /// Get all connected elements of one element.
        /// </summary>
        /// <param name="baseElement"></param>
        /// <returns></returns>
        public static ElementSet GetConnectedElements(Element baseElement)
        {
            // Returns one-step neighbours only, each once and never baseElement itself; the set is
            // empty for elements that are neither FamilyInstance nor MEPCurve.
            var returnSet = new ElementSet();

            if (!(baseElement is FamilyInstance) && !(baseElement is MEPCurve))
            {
                return returnSet;
            }

            var conSet = GetConnectors(baseElement);
            if (conSet == null)
            {
                return returnSet;
            }


            foreach (Connector connector in conSet)                
            {
                if (!IsValid(connector) || !connector.IsConnected)
                {
                    continue;
                }

                foreach (Connector tempCon in connector.AllRefs)                    
                {
                    if (!IsValid(tempCon))
                    {
                        continue;
                    }

                    var tempElem = tempCon.Owner;
                    if (!returnSet.Contains(tempElem) && tempElem.Id != baseElement.Id)
                    {
                        returnSet.Insert(tempElem);
                    }
                }
            }

            return returnSet;
        }

        /// <summary>
        /// Get all connected elements of one element.
        /// </summary>
        /// <param name="baseElement"></param>
        /// <returns></returns>
        public static Dictionary<Connector, Element> GetConnectedElementsByConnector(Element baseElement)
        {
            // Maps each linked connector of baseElement to the first other owner found in its
            // AllRefs. Later references from the same connector are dropped because the key
            // already exists.
            var returnDictionary = new Dictionary<Connector, Element>();

            if (!(baseElement is FamilyInstance) && !(baseElement is MEPCurve))
            {
                return returnDictionary;
            }

            var conSet = GetConnectors(baseElement);
            if (conSet == null)
            {
                return returnDictionary;
            }


            foreach (Connector connector in conSet)                
            {
                if (!IsValid(connector) || !connector.IsConnected)
                {
                    continue;
                }

                foreach (Connector tempCon in connector.AllRefs)                    
                {
                    if (!IsValid(tempCon))
                    {
                        continue;
                    }

                    var tempElem = tempCon.Owner;
                    if (!returnDictionary.ContainsKey(connector) && tempElem.Id != baseElement.Id)
                    {
                        returnDictionary.Add(connector, tempElem);
                    }
                }
            }

            return returnDictionary;
        }

        /// <summary>
        /// Gets all directly connected elements through a specific connector.
        /// </summary>
        /// <param name="connector"></param>
        /// <param name="allowCurveConnectors"></param>
        /// <returns></returns>
        public static IList<Element> GetConnectedElements(Connector connector, bool allowCurveConnectors = true)
        {
            // One-step neighbours across a single connector, excluding the connector's own owner.
            // With allowCurveConnectors false, links that land on Curve-type connectors are
            // ignored.
            var returnList = new List<Element>();

            if (connector == null)
            {
                return returnList;
            }

            if (!connector.IsConnected)
            {
                return returnList;
            }

            foreach (Connector tempCon in connector.AllRefs)
            {
                if (!IsValid(tempCon))
                {
                    continue;
                }

                if (tempCon.ConnectorType == ConnectorType.Curve && !allowCurveConnectors)
                {
                    continue;
                }

                var tempElem = tempCon.Owner;
                if (!returnList.Contains(tempElem) && tempElem.Id != connector.Owner.Id)
                {
                    returnList.Add(tempElem);
                }
            }

            return returnList;
        }


        /// <summary>
        /// Gets the next connected pipe through a specific connector.
        /// </summary>
        /// <param name="connector"></param>
        /// <param name="fittingsInBetween"></param>
        /// <returns></returns>
        public static MEPCurve GetConnectedMepCurve(Connector connector, out List<Element> fittingsInBetween)
        {
            // Delegates with noCheckDirection false, so the curve direction test is applied by
            // default.
            return GetConnectedMepCurve(connector, out fittingsInBetween, false);
        }

        /// <summary>
        /// Gets the next connected pipe through a specific connector.
        /// </summary>
        /// <param name="connector"></param>
        /// <param name="fittingsInBetween"></param>
        /// <param name="noCheckDirection"></param>
        /// <returns></returns>
        public static MEPCurve GetConnectedMepCurve(Connector connector, out List<Element> fittingsInBetween, bool noCheckDirection)
        {
            // Starting from connector, searches each directly linked element for a curve, walking
            // through a few non-curve elements on the way, and returns the first curve that passes
            // the optional direction test. fittingsInBetween collects every non-curve element
            // visited across all starting neighbours, not only those on the returned path.
            MEPCurve returnValue = null;
            fittingsInBetween = new List<Element>();

            if (connector == null)
            {
                return returnValue;
            }

            // Curve-type links are excluded, so taps along a curve are not followed from the start
            // connector.
            var connectedElements = GetConnectedElements(connector, false);
            if (connectedElements == null || connectedElements.Count.Equals(0))
            {
                return returnValue;
            }

            var currentDirection = connector.CoordinateSystem.BasisZ;
       
            foreach (var element in connectedElements)
            {
                var tempElem = element as Element;
                var tempMepCurve = tempElem as MEPCurve;
                // limit counts fitting steps per starting neighbour, and the walk ends once four
                // fittings have been added. For connector, fitting, fitting, pipe, the walk stops
                // after two steps with the pipe.
                var limit = 0;
                while (tempMepCurve == null)
                {
                    // Reaching the connector's own owner ends the walk for this neighbour without
                    // a curve.
                    if (tempElem.Id.Equals(connector.Owner.Id))
                    {
                        break;
                    }

                    if (limit >= 4)
                    {
                        //took too long, we should stop now
                        break;
                    }

                    fittingsInBetween.Add(tempElem);
                    var connectedSubElements = GetConnectedElements(tempElem);
                    var foundNewElement = false;
                    // Within one step, tempElem moves to the last new non-curve neighbour seen,
                    // unless a new curve is met first, which ends the step. Elements already in
                    // fittingsInBetween are skipped so the walk does not turn back.
                    foreach (Element subElement in connectedSubElements)
                    {
                        if (fittingsInBetween.Contains(subElement))
                        {
                            continue;
                        }

                        foundNewElement = true;

                        tempMepCurve = subElement as MEPCurve;
                        if (tempMepCurve != null)
                        {
                            break;
                        }

                        tempElem = subElement;
                    }

                    // A fitting with no unvisited neighbour is a dead end for this branch.
                    if (!foundNewElement)
                    {
                        break;
                    }

                    limit++;
                }

                if (tempMepCurve == null)
                {
                    continue;
                }

                // Without the direction test, the first curve reached from any neighbour is
                // returned.
                if (noCheckDirection)
                {
                    returnValue = tempMepCurve;
                    break;
                }
                
                var loc = tempMepCurve.Location as LocationCurve;
                // A HermiteSpline curve aborts the whole search with null, even if other
                // neighbours remain unchecked.
                if (loc.Curve is HermiteSpline)
                {
                    return null;
                }
                // The curve's start-to-end vector must be parallel to the start connector's
                // BasisZ. A curve running across that axis is skipped and the next neighbour is
                // tried.
                var point0 = loc.Curve.GetCurveEndPoint(0);
                var direction = loc.Curve.GetCurveEndPoint(1) - point0;
                if (!currentDirection.IsParallelTo(direction))
                {
                    continue;
                }

                returnValue = tempMepCurve;
                break;
            }

            return returnValue;
        }

        /// <summary>
        /// Returns all directly or indirectly connected pipes of the given base element.
        /// </summary>
        /// <param name="baseElement"></param>
        /// <param name="fittingsInBetween"></param>
        /// <returns></returns>
        public static List<Element> GetConnectedPipes(Element baseElement, List<Element> fittingsInBetween)
        {
            // fittingsInBetween is shared by every recursive call as the visited list. baseElement
            // is added first, so even an element that yields an empty result ends up in it.
            var returnList = new List<Element>();
            fittingsInBetween.Add(baseElement);

            var connectedElements = GetConnectedElements(baseElement);
            if (connectedElements == null || connectedElements.Size.Equals(0))
            {
                return returnList;
            }

            // Only FamilyInstance elements are expanded; a non-curve neighbour that is not a
            // FamilyInstance contributes nothing when recursion reaches it.
            if (!(baseElement is FamilyInstance))
            {
                return returnList;
            }

            foreach (Element element in connectedElements)
            {
                // Already visited elements, compared by id, are skipped, which stops cycles and
                // keeps a fitting from being expanded twice.
                if (fittingsInBetween.Exists(tmp => tmp.Id.Equals(element.Id)))
                {
                    continue;
                }

                var mepCurve = element as MEPCurve;
                if (mepCurve == null)
                {
                    returnList.AddRange(GetConnectedPipes(element, fittingsInBetween));
                }
                else
                {
                    returnList.Add(mepCurve);
                }
            }
            return returnList;
        }

        /// <summary>
        /// Returns all directly or indirectly connected pipes of the given base element.
        /// </summary>
        /// <param name="baseElement"></param>
        /// <param name="fittingsInBetween"></param>
        /// <returns></returns>
        public static ElementSet GetConnectedPipes(Element baseElement, out ElementSet fittingsInBetween)
        {
            var returnSet = new ElementSet();
            // A fresh fittingsInBetween set is created on each call, so nothing carries over
            // between calls.
            fittingsInBetween = new ElementSet();

            var connectedElements = GetConnectedElements(baseElement);
            if (connectedElements == null || connectedElements.Size.Equals(0))
            {
                return returnSet;
            }

            if (!(baseElement is FamilyInstance))
            {
                return returnSet;
            }

            foreach (Element element in connectedElements)
            {
                // Each neighbour is followed through non-curve elements until a curve is found or
                // no unvisited neighbour remains. There is no step limit here; the visited set and
                // the exclusion of baseElement are what end the walk.
                var tempElem = element;
                var tempMepCurve = tempElem as MEPCurve;
                while (tempMepCurve == null)
                {
                    fittingsInBetween.Insert(tempElem);
                    var connectedSubElements = GetConnectedElements(tempElem);
                    var foundNewElement = false;
                    foreach (Element subElement in connectedSubElements)
                    {
                        if (subElement.Id.Equals(tempElem.Id) || subElement.Id.Equals(baseElement.Id) ||
                            fittingsInBetween.Contains(subElement))
                        {
                            continue;
                        }

                        foundNewElement = true;

                        tempMepCurve = subElement as MEPCurve;
                        if (tempMepCurve != null)
                        {
                            break;
                        }

                        tempElem = subElement;
                    }

                    if (!foundNewElement)
                    {
                        break;
                    }
                }

                if (tempMepCurve != null)
                {
                    returnSet.Insert(tempMepCurve);
                }

            }

            var conSet = GetConnectors(baseElement);
            // All-or-nothing: if fewer curves were found than baseElement has connectors, the
            // result is emptied. A tee with three connectors but only two reachable pipes returns
            // an empty set, while fittingsInBetween keeps what was visited.
            if (returnSet.Size < conSet.Size)
            {
                returnSet.Clear();
            }

            return returnSet;
        }

        /// <summary>
        /// Disconnect all connected elements of one element.
        /// </summary>
        /// <param name="baseElement"></param>
        /// <returns></returns>
        public static bool DisconnectConnectedElement(Element baseElement)
        {
            // Returns true as soon as any DisconnectFrom call has been made.
            var returnBool = false;
            if (!(baseElement is FamilyInstance) && !(baseElement is MEPCurve))
            {
                return returnBool;
            }

            var conSet = GetConnectors(baseElement);
            if (conSet == null)
            {
                return returnBool;
            }


            foreach (Connector connector in conSet)                
            {
                if (!IsValid(connector) || !connector.IsConnected)
                {
                    continue;
                }

                // Every reference in AllRefs is passed to DisconnectFrom, with no IsValid filter
                // on the far connector.
                foreach (Connector tempCon in connector.AllRefs)                    
                {
                    connector.DisconnectFrom(tempCon);
                    returnBool = true;
                }
            }

            return returnBool;
        }

        /// <summary>
        /// Returns all disconnected connectors
        /// </summary>
        /// <param name="connector"></param>
        /// <returns></returns>
        public static List<Connector> DisconnectConnector(Connector connector)
        {
            // Returns the connectors that were in connector.AllRefs so the caller can reconnect
            // them; a null, invalid or unlinked connector gives an empty list.
            var returnList = new List<Connector>();

            if (connector == null || !IsValid(connector))
            {
                return returnList;
            }

            if (!connector.IsConnected)            
            {
                return returnList;
            }

            foreach (Connector tempCon in connector.AllRefs)                                
            {
                connector.DisconnectFrom(tempCon);
                returnList.Add(tempCon);
            }            
            return returnList;
        }


        /// <summary>
        /// Returns all connector elements (cables, ducts, pipes, etc.)
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public static List<ConnectorElement> GetConnectorElements(Document document)
        {
            // Returns null, not an empty list, for a null or non-family document, so callers can
            // tell a document of the wrong kind from one with no connector elements.
            if (document == null)
            {
                return null;
            }

            if (!document.IsFamilyDocument)
            {
                return null;
            }

            var returnList = new List<ConnectorElement>();
            // Collects every ConnectorElement in the family document, in collector order.
            var elelist = new FilteredElementCollector(document).OfClass(typeof(ConnectorElement));
            foreach (ConnectorElement ele in elelist)
            {
                returnList.Add(ele);
            }

            return returnList;
        }

        /// <summary>
        /// Returns the first valid owner among the references that differs from the connector's own
        /// owner. The result is null when the connector is null, unlinked, or linked only to its
        /// own owner.
        /// </summary>
        public static Element GetFirstConnectedElement(Connector connector)
        {
            Element returnValue = null;
            if (connector == null)
            {
                return returnValue;
            }

            if (!connector.IsConnected)
            {
                return returnValue;
            }
            foreach (Connector tempCon in connector.AllRefs)
            {
                if (!IsValid(tempCon))
                {
                    continue;
                }

                var tempElem = tempCon.Owner;
                if (tempElem.Id == connector.Owner.Id)
                {
                    continue;
                }

                returnValue = tempElem;
                break;
            }

            return returnValue;
        }
    }
}
