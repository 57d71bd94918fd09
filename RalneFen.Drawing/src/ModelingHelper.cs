/*
 * Drives interactive MEP connector editing in a Revit document. It joins nearby open connectors,
 * moves or copies a set of elements so that a picked connector lands on another, rotates a set
 * about a connector with a preview dialog, restacks linear dimensions at a fixed spacing, and
 * places a reducer fitting between two elements. Several public entry points read the current UI
 * selection and delegate to overloads that take element ids or elements. Move, copy and rotate
 * share one pattern: pick connectors through SelectConnectorByUI, check domain, shape and size,
 * and then, inside one transaction, cut connections to elements outside the set with
 * DisConnectNonListedElements, transform the set, and restore those connections with
 * ReConnectDisconnectedConnectors. CreateReducerConnection ends by calling ConnectNearConnectors
 * to join the new fitting to both elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using RalneFen.CloudServices;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.Logging;
using RalneFen.UI;
using RalneFen.Util;
using RalneFen.WinRegistry;
using Document = Autodesk.Revit.DB.Document;
using Element = Autodesk.Revit.DB.Element;
using MEPCurve = Autodesk.Revit.DB.MEPCurve;
using Result = Autodesk.Revit.UI.Result;
using Selection = RalneFen.RevitLayer.Selection;
using View = Autodesk.Revit.DB.View;
using RalneFen.Drawing.Parts;
using RalneFen.RevitLayer;

namespace RalneFen.Drawing;
using Logging = RalneFen.Logging.Logging;

/// <summary>
/// Bound to one UIDocument for its lifetime. ErrorMessage is the only mutable state; move, copy and
/// rotate overwrite it when they stop on a validation failure, and nothing here clears it on
/// success, so it is meaningful only right after a Failed result.
/// </summary>
public class ModelingHelper
{
    /// <summary>
    /// Stays null when the constructor receives a null UIDocument; every transaction and element
    /// lookup below uses it.
    /// </summary>
    private readonly Document _workingDocument;
    private readonly UIDocument _uiDocument;
    /// <summary>
    /// Filled with a localized, formatted message when a connector check fails; never reset by the
    /// methods here.
    /// </summary>
    private string _errorMessage = string.Empty;

    /// <summary>
    ///     Gets or sets the error message set to the class
    /// </summary>
    public string ErrorMessage
    { 
        // Returns whatever the last failing move, copy or rotate call stored, or the empty initial
        // value if none has failed yet.
        get => _errorMessage;
        set => _errorMessage = value;
    }

    /// <summary>
    /// Serves only as the default text for the registry lookup of the connection distance, so the
    /// registry value wins when present.
    /// </summary>
    private readonly double _maxConnectorDistance = 10.0;

    /// <summary>
    /// Stores the UI document even when it is null; only the derived Document is guarded.
    /// </summary>
    public ModelingHelper(UIDocument uiDocument)
    {
        // Kept for selection prompts and the active view used when finding connectors.
        _uiDocument = uiDocument;
        if (uiDocument != null)
            _workingDocument = uiDocument.Document;
    }

    /// <summary>
    ///     Connect selected elements
    /// </summary>
    /// <param name="elementCollection"></param>
    /// <returns></returns>
    public bool ConnectNearConnectors(ICollection<Element> elementCollection)
    {
        // An empty or null argument falls back to the current selection, reduced to elements that
        // still have an open connector.
        var actionSuccess = false;
        if (elementCollection == null || elementCollection.Count.Equals(0))
        {
            // If the selection wrapper returns null, the helper returns null and the inner
            // overload returns false without starting the transaction.
            elementCollection =
                ElementList2NonConnectedCollection(new Selection(_uiDocument).GetSelectedElements());
        }

        // The transaction is only created here; the four-argument overload starts, commits or
        // rolls it back, and the using block disposes it afterwards.
        using (var tx = new RvtTransaction(_workingDocument, "ConnectNearConnectors", true))
        {
            // Delegates with direction and size differences both treated as blocking.
            actionSuccess = ConnectNearConnectors(elementCollection, tx);
        }

        return actionSuccess;
    }

    /// <summary>
    ///     Connect elements given by their ElementIds
    /// </summary>
    /// <param name="elementIds"></param>
    /// <param name="rvtTransaction"></param>
    /// <returns></returns>
    public bool ConnectNearConnectors(ICollection<ElementId> elementIds, RvtTransaction rvtTransaction)
    {
        var actionSuccess = false;
        // A null or empty id list returns false without touching the transaction, so it stays
        // unstarted.
        if (elementIds == null || elementIds.Count.Equals(0)) return actionSuccess;

        // Elements are collected in id order; the inner overload processes them in that same
        // order.
        var elementCollection =
            new System.Collections.ObjectModel.Collection<Element>();
        foreach (var elementId in elementIds)
        {
            // Ids are resolved against RevitLayerGlobal.RevObj.Document rather than
            // _workingDocument, and ids that resolve to nothing are dropped without notice.
            var element = RevitLayerGlobal.RevObj.Document.GetElement(elementId);
            if (element != null)
                elementCollection.Add(element);
        }

        // An empty collection after filtering also yields false without starting the transaction.
        actionSuccess = ConnectNearConnectors(elementCollection, rvtTransaction);
        return actionSuccess;
    }

    /// <summary>
    ///     Connect elements
    /// </summary>
    /// <param name="elementCollection"></param>
    /// <param name="rvtTransaction"></param>
    /// <returns></returns>
    public bool ConnectNearConnectors(ICollection<Element> elementCollection, RvtTransaction rvtTransaction)
    {
        // Direction and size mismatches are not ignored on this path.
        return ConnectNearConnectors(elementCollection, false, false, rvtTransaction);
    }

    /// <summary>
    ///     Connects selected elements that are within the maxConnectorDistance from an empty connector.
    ///     Ignores different directions when specified and then ignores different sizes
    /// </summary>
    /// <param name="elementCollection"></param>
    /// <param name="ignoreDifferentDirection"></param>
    /// <param name="ignoreDifferentSize"></param>
    /// <param name="rvtTransaction"></param>
    /// <returns></returns>
    public bool ConnectNearConnectors(ICollection<Element> elementCollection, bool ignoreDifferentDirection, bool ignoreDifferentSize, RvtTransaction rvtTransaction)
    {
        var actionSuccess = false;
        // Returns before anything else, so the caller's transaction is never started for an empty
        // input.
        if (elementCollection == null || elementCollection.Count.Equals(0)) return actionSuccess;

        // Pool of elements still eligible as partners, keyed by id. ToDictionary throws on
        // duplicate ids, and it runs outside the try, so a repeated element ends the call before
        // any transaction starts.
        var ignoreIds = elementCollection.ToDictionary(e => e.Id);

        try
        {
            // The maximum distance is read under Settings/MaxConnectionDistance, with "10" from
            // _maxConnectorDistance as the default. Double.Parse uses the current culture, and
            // text it cannot read throws into the catch below.
            var maxDist2Connect = Double.Parse(DalrivikRegistry.GetRegValue("Settings",
                "MaxConnectionDistance", _maxConnectorDistance.ToString()));
            // The converted value is the search radius for GetConnectorAtPointWithDirection, while
            // ConnectConnector further down receives the unconverted registry value.
            var maxDist2ConnectFeet = Util.Util.m2F(maxDist2Connect);
            #region Transaction

            // The transaction is started here, so callers must hand it in unstarted.
            rvtTransaction.Start();
            foreach (var element in elementCollection)
            {
                // Each element leaves the pool when its own turn comes. Every pair is therefore
                // tried only once, from the earlier element, and an element can never match
                // itself. Example with A, B, C: A is tested against {B, C}; if it joins B, B is
                // removed too, so B is skipped and C finds an empty pool.
                if (!ignoreIds.ContainsKey(element.Id)) continue;
                ignoreIds.Remove(element.Id);
                // Invalid elements have already left the pool, so they are not offered as partners
                // either.
                if (!RvtInterface.isValid(element)) continue;
                var connectors = RvtInterface.GetConnectors(element);
                // An element without a connector set is skipped but still consumed from the pool.
                if (connectors == null) continue;
                try
                {
                    foreach (Connector selectedConnector in connectors)
                    {
                        // Already connected connectors and electrical connectors are left alone;
                        // only open piping or duct-like ends are paired.
                        if (selectedConnector.IsConnected ||
                            selectedConnector.Domain == Domain.DomainElectrical) continue;

                        // The open end's position is the search point on each remaining candidate.
                        var eOrigin = selectedConnector.Origin;
                        Element connectedWith = null;
                        // Only elements still in the pool are tried, in dictionary order, so the
                        // first candidate that connects wins.
                        foreach (var element1 in ignoreIds.Values)
                        {
                            // The search uses the selected connector's outward axis (BasisZ) as
                            // well as its position, so a candidate end at the right distance but
                            // facing the wrong way is not returned.
                            var connector = RvtInterface.GetConnectorAtPointWithDirection(element1, eOrigin,
                                selectedConnector.CoordinateSystem.BasisZ, maxDist2ConnectFeet);
                            if (connector == null) continue;

                            // When the two ends are not at the same point, one straight curve is
                            // stretched to close the gap. The selected connector's curve is
                            // preferred, and the partner's curve is used only when the selected
                            // owner is not an MEPCurve. If neither owner is an MEPCurve, nothing
                            // moves and the connect call below must handle the gap.
                            if (selectedConnector.CoordinateSystem.Origin.DistanceTo(
                                    connector.CoordinateSystem.Origin) > Util.Util.EqualPointF)
                                if (selectedConnector.Owner is MEPCurve)
                                {
                                    // The new end is computed by Util.Util.ClosestPointTo from
                                    // both origins and the selected connector's BasisZ, and then
                                    // applied to the curve end that sits at the selected
                                    // connector.
                                    var pointFrom1To2 = Util.Util.ClosestPointTo(
                                        selectedConnector.CoordinateSystem.Origin,
                                        connector.CoordinateSystem.Origin,
                                        selectedConnector.CoordinateSystem.BasisZ);
                                    SetNewCurveEndPoint(
                                        selectedConnector.Owner as MEPCurve,
                                        selectedConnector.CoordinateSystem.Origin, pointFrom1To2);
                                }
                                else if (connector.Owner is MEPCurve)
                                {
                                    // Mirror of the branch above, this time using the partner
                                    // connector's own axis and origin.
                                    var pointFrom2To1 = Util.Util.ClosestPointTo(
                                        connector.CoordinateSystem.Origin,
                                        selectedConnector.CoordinateSystem.Origin,
                                        connector.CoordinateSystem.BasisZ);
                                    SetNewCurveEndPoint(connector.Owner as MEPCurve,
                                        connector.CoordinateSystem.Origin, pointFrom2To1);
                                }

                            // On a failed connect the next candidate in the pool is tried, so the
                            // curve stretch above can remain even when no connection is made.
                            if (!RvtInterface.ConnectConnector(selectedConnector, connector,
                                    ignoreDifferentDirection, ignoreDifferentSize, maxDist2Connect)) continue;

                            // A partner that still has an open connector after joining stays in
                            // the pool, so later elements can use its other ends (for example the
                            // remaining branch of a tee). Only the search for this connector
                            // stops.
                            if (RvtInterface.HasOpenConnector(element1)) break;

                            // A partner with no open ends left is recorded so that it is taken out
                            // of the pool below.
                            connectedWith = element1;
                            break;
                        }

                        if (connectedWith != null)
                        {
                            // Removal happens after the candidate loop, because the pool is being
                            // enumerated inside it.
                            ignoreIds.Remove(connectedWith.Id);
                        }
                    }
                }
                catch (Autodesk.Revit.Exceptions.InvalidOperationException)
                {
                    // elements that cannot be moved or connected are skipped
                }
            }

            // Everything processed so far is committed in one step, and true means the loop
            // completed, not that any connection was made.
            rvtTransaction.Commit();
            actionSuccess = true;

            #endregion
        }
        catch (Exception e)
        {
            // Any other failure undoes the whole pass and is rethrown as a plain Exception whose
            // message carries the original text and stack.
            rvtTransaction.RollBack();
            throw new Exception(e.ToString());
        }

        return actionSuccess;
    }

    /// <summary>
    ///     Set the endpoint of a curve
    /// </summary>
    /// <param name="mepCurve">Curve to modify </param>
    /// <param name="originalPoint">Original point to check</param>
    /// <param name="newEndPoint">The point to move to</param>
    private void SetNewCurveEndPoint(MEPCurve mepCurve, XYZ originalPoint, XYZ newEndPoint)
    {
        // Only curves located by a straight Line are changed; arcs and point-located elements are
        // returned from unchanged.
        if (mepCurve == null) return;

        if (!(mepCurve.Location is LocationCurve evaluationSpace)) return;
        if (!(evaluationSpace.Curve is Line curve)) return;

        // End 0 decides which end moves: if it lies at originalPoint, the start is replaced and
        // end 1 is kept.
        var endPoint = curve.GetEndPoint(0);
        if (endPoint.DistanceTo(originalPoint) < Util.Util.EqualPointF)
        {
            // Rebuilds the line from the new start to the unchanged end 1 through the document's
            // creation API.
            evaluationSpace.Curve = new Creation(_workingDocument).CreateLineBound(newEndPoint,
                baseLess.GetCurveEndPoint(curve, 1));
        }
        else
        {
            // Otherwise originalPoint is taken to be end 1, and the line is rebuilt from the kept
            // start to the new point. This is skipped when the new point coincides with the start,
            // which would give a zero-length line.
            if (endPoint.DistanceTo(newEndPoint) > Util.Util.EqualPointF)
                evaluationSpace.Curve = Line.CreateBound(endPoint, newEndPoint);
        }
    }

    /// <summary>
    ///     Moves first selected element to second selected element
    /// </summary>
    /// <param name="doRotate"></param>
    /// <returns></returns>
    public Result MoveToConnector(bool doRotate)
    {
        // Uses the selected ids as the set to move; the connectors themselves are picked
        // interactively afterwards.
        return MoveToConnector(new Selection(_uiDocument).GetSelectedIds(), doRotate);
    }

    /// <summary>
    ///     Move elements from one connector to another.
    /// </summary>
    /// <param name="elementCollection"></param>
    /// <param name="askRotation">When true, the rotation dialog is shown after moving</param>
    /// <returns></returns>
    public Result MoveToConnector(ICollection<ElementId> elementCollection, bool askRotation)
    {
        Result actionResult = Result.Failed;
        // Returns Failed without any prompt when nothing is selected, and sets no ErrorMessage.
        if (elementCollection == null || elementCollection.Count.Equals(0)) return actionResult;

        // The first pick is the connector on the moving set; Esc returns null and maps to
        // Cancelled.
        var baseConnector = SelectConnectorByUI();
        if (baseConnector == null) return Result.Cancelled;

        var baseElementOwner = baseConnector.Owner;
        // The picked connector must belong to an element in the set, otherwise the set could not
        // be moved by it. The message names the "Moving" action.
        if (!elementCollection.Contains(baseElementOwner.Id))
        {
            _errorMessage = String.Format(
                RalneFenResourceManager.GetResourceString("Err_ConnectorIsNotInSelection", Global.Language),
                RalneFenResourceManager.GetResourceString("Moving", Global.Language).ToLower());
            return Result.Failed;
        }

        string message = RalneFenResourceManager.GetResourceString("SelectConnectorToMove", Global.Language);
        // The target pick may land on an assembly or group, and then the nearest member connector
        // is used.
        var overConnector = SelectConnectorByUI(message, true);
        if (overConnector == null) return Result.Cancelled;

        // Both ends must share a domain (duct, pipe and so on) before any geometry is touched.
        if (baseConnector.Domain != overConnector.Domain)
        {
            _errorMessage = String.Format(RalneFenResourceManager.GetResourceString("Err_OnConnectors",
                Global.Language), RalneFenResourceManager.GetResourceString("SameDomain",
                Global.Language));
            return actionResult;
        }

        // Profile shapes must match exactly, so round-to-rectangular moves stop here with an
        // error.
        if (!baseConnector.Shape.Equals(overConnector.Shape))
        {
            _errorMessage = String.Format(RalneFenResourceManager.GetResourceString("Err_OnConnectors",
                Global.Language), RalneFenResourceManager.GetResourceString("SameShape",
                Global.Language));
            return actionResult;
        }

        var sameSize = false;
        // Round ends compare radius within tolerance. Rectangular and oval ends compare width and
        // height directly when their BasisY axes are parallel, and crosswise when not, so a 300 x
        // 200 end matches a 200 x 300 end turned a quarter turn. An Invalid shape leaves sameSize
        // false and leads to the prompt.
        if (baseConnector.Shape == ConnectorProfileType.Round)
            sameSize = Math.Abs(baseConnector.Radius - overConnector.Radius) < Util.Util.EqualPointF;
        else if (baseConnector.Shape != ConnectorProfileType.Invalid)
        {
            if (Util.Util.IsParallelTo(baseConnector.CoordinateSystem.BasisY, overConnector.CoordinateSystem.BasisY))
                sameSize = Math.Abs(baseConnector.Width - overConnector.Width) < Util.Util.EqualPointF &&
                           Math.Abs(baseConnector.Height - overConnector.Height) < Util.Util.EqualPointF;
            else
                sameSize = Math.Abs(baseConnector.Height - overConnector.Width) < Util.Util.EqualPointF &&
                           Math.Abs(baseConnector.Width - overConnector.Height) < Util.Util.EqualPointF;
        }

        // connect records whether the ends are joined after moving; a size mismatch the user
        // accepts still moves the set but leaves it unconnected.
        var connect = true;
        if (!sameSize)
        {
            _errorMessage = String.Format(
                RalneFenResourceManager.GetResourceString("Err_OnConnectors"),
                RalneFenResourceManager.GetResourceString("SameSize"));
            // Anything other than Yes in the continue dialog aborts with the size error kept in
            // ErrorMessage.
            if (ErrorHandling.ShowErrorAskContinue(_errorMessage) != TaskDialogResult.Yes)
            {
                return actionResult;
            }
            else
            {
                connect = false;
            }
        }

        // Picking the same connector twice (same owner, same point, same facing) is rejected,
        // because the resulting move would be a no-op.
        if (baseConnector.Owner.Id.Equals(overConnector.Owner.Id) &&
            (baseConnector.Origin.DistanceTo(overConnector.Origin) < Util.Util.EqualPointF) &&
            Util.Util.IsCodirectionalTo(baseConnector.CoordinateSystem.BasisZ, overConnector.CoordinateSystem.BasisZ))
        {
            _errorMessage = string.Format(RalneFenResourceManager.GetResourceString("Err_SourceAndTargetAreSame"));
            return actionResult;
        }

        // A plain Revit transaction; RotateAroundConnector later opens its own, which is why this
        // one is committed before rotating.
        using (var rvtTransaction = new Transaction(_workingDocument, "MoveToConnector"))
        {
            try
            {
                rvtTransaction.Start();
                Connector baseConnectorRef = null;
                // The existing partner is remembered before disconnecting, because its frame
                // already faces opposite to the base end and serves as the reference orientation
                // below.
                if (baseConnector.IsConnected)
                {
                    baseConnectorRef = RvtInterface.GetConnectedConnector(baseConnector);
                    RvtInterface.DisconnectConnector(baseConnector);
                }
                
                // Links from the set to outside elements are cut so that those elements are not
                // dragged along; they are restored just before commit.
                var removeConnections =
                    DisConnectNonListedElements(elementCollection);

                // Translation that brings the base connector's origin onto the target origin.
                var movement = overConnector.Origin - baseConnector.Origin;
                var rotation = new double[] { 0, 0, 0 };

                // cs1 becomes the frame that the target end should end up matching, and cs2 is the
                // target frame.
                var cs1 = baseConnector.CoordinateSystem;
                var cs2 = overConnector.CoordinateSystem;
                var flippedOver = Transform.CreateRotationAtPoint(cs2.BasisX,
                    Math.PI, overConnector.Origin);
                // With a former partner, its frame is used directly; without one, the base frame
                // is turned half a turn about its BasisX so that its Z points inward, the
                // direction a mating end must face.
                if (baseConnectorRef != null)
                {
                    cs1 = baseConnectorRef.CoordinateSystem;
                }
                else
                {
                    var flippedBase = Transform.CreateRotationAtPoint(cs1.BasisX, Math.PI, cs1.Origin);          
                    cs1 = flippedBase.Multiply(cs1);
                }

                // The relative transform from cs1 to cs2 is reduced to Euler angles by
                // TransformToEuclids.
                var eulerRotation = Util.Util.TransformToEuclids(cs1.Inverse.Multiply(cs2));
                // A round end already on a parallel axis needs no rotation, because turning about
                // its axis does not change the fit; the rotation then stays zero.
                if (baseConnector.Shape != ConnectorProfileType.Round ||
                    !Util.Util.IsParallelTo(cs1.BasisZ, cs2.BasisZ))
                {
                    // The components are reordered and one sign is flipped ([2], [0], -[1]) into
                    // the order TransformElements takes; this mapping must stay in step with that
                    // helper.
                    rotation = new[] { eulerRotation[2], eulerRotation[0], -eulerRotation[1] };
                }
                // The translation and the rotation are applied together, pivoting at
                // baseConnector.Origin.
                RevitUtilities.TransformElements(_workingDocument, elementCollection, movement,
                    rotation, baseConnector.Origin);

                // The connector is re-read after transforming. If it now faces the same way as the
                // target instead of opposite, the set is turned half a turn about the base BasisY
                // to flip it.
                if (Util.Util.IsCodirectionalTo(baseConnector.CoordinateSystem.BasisZ,
                    overConnector.CoordinateSystem.BasisZ))
                {
                    var rotate = Transform.CreateRotationAtPoint(baseConnector.CoordinateSystem.BasisY,
                        Math.PI, baseConnector.Origin);
                    RevitUtilities.TransformElements(_workingDocument, elementCollection, XYZ.Zero,
                        Util.Util.TransformToEuclids(rotate), baseConnector.Origin);
                }
                else if (!Util.Util.IsParallelTo(baseConnector.CoordinateSystem.BasisZ,
                    overConnector.CoordinateSystem.BasisZ))
                {
                    cs2 = Transform.CreateRotationAtPoint(cs2.BasisX, Math.PI,
                            overConnector.Origin).Multiply(overConnector.CoordinateSystem);

                    eulerRotation = Util.Util.TransformToEuclids(baseConnector.CoordinateSystem.Inverse.Multiply(cs2));
                    rotation = new[] { eulerRotation[2], eulerRotation[0], -eulerRotation[1] };
                    RevitUtilities.TransformElements(_workingDocument, elementCollection, XYZ.Zero, rotation,
                        baseConnector.Origin);
                    if (Util.Util.IsCodirectionalTo(baseConnector.CoordinateSystem.BasisZ,
                        overConnector.CoordinateSystem.BasisZ))
                    {
                        var rotate = Transform.CreateRotationAtPoint(baseConnector.CoordinateSystem.BasisY,
                            Math.PI, baseConnector.Origin);
                        RevitUtilities.TransformElements(_workingDocument, elementCollection, XYZ.Zero,
                            Util.Util.TransformToEuclids(rotate), baseConnector.Origin);
                    }
                }

                //Check if system type from base connector and target connector is the same
                // if not set base system type to all elements
                CopyMepSystemType(overConnector, baseConnector, elementCollection);

                // Skipped when the user accepted a size mismatch, leaving the ends touching but
                // unjoined.
                if (connect)
                {
                    baseConnector.ConnectTo(overConnector);
                }

                // Outside connections cut earlier are re-made at their moved positions before
                // commit.
                ReConnectDisconnectedConnectors(removeConnections);
                rvtTransaction.Commit();

                // The rotation dialog is offered only when the base end actually reached the
                // target point, and it runs in its own transaction after this commit.
                if (askRotation)
                {
                    if (baseConnector != null && overConnector != null &&
                        baseConnector.Origin.IsAlmostEqualTo(overConnector.Origin))
                    {
                        // The rotation pivots on the now coincident base connector, and its Result
                        // becomes the result of the move.
                        var actionSucces = RotateAroundConnector(elementCollection, baseConnector, false, out _);

                        return actionSucces;
                    }
                }
                else
                {
                    // Without a rotation request, a committed move reports success directly.
                    return Result.Succeeded;
                }
            }
            catch (Exception e)
            {
                // Rolls back only if Start succeeded, so a failure inside Start itself does not
                // call RollBack on an idle transaction.
                if (rvtTransaction.HasStarted())
                    rvtTransaction.RollBack();

                // Rethrown as a plain Exception carrying the original text and its inner
                // exception.
                throw new Exception(e.ToString(), e.InnerException);
            }
        }

        return actionResult;
    }

    /// <summary>
    /// Copies the system type of the first connector onto every MEPCurve in the collection whose
    /// matching system-type parameter is writable. Nothing happens when the first connector has no
    /// MEPSystem, or when both systems have types with the same name. Non-curve elements are left
    /// untouched.
    /// </summary>
    private void CopyMepSystemType(Connector baseConnector, Connector targetConnector, ICollection<ElementId> elementCollection)
    {
        if (baseConnector.MEPSystem == null) 
            return;
        // The type is fetched through the system's type id and cast; it is the value written to
        // each curve below.
        var baseMEPSystemType = DocumentClasses.GetElement(_workingDocument, baseConnector.MEPSystem.GetTypeId()) as MEPSystemType;
        MEPSystemType targetMEPSystemType = null;
        
        if (targetConnector.MEPSystem != null)
            targetMEPSystemType = DocumentClasses.GetElement(_workingDocument, targetConnector.MEPSystem.GetTypeId()) as MEPSystemType;

        // Types are compared by name, not id, so two distinct types sharing a name count as equal
        // and nothing is copied.
        if (targetMEPSystemType != null && baseMEPSystemType.Name.Equals(targetMEPSystemType.Name))
            return;
        foreach (var elementId in elementCollection)
        {
            var element = DocumentClasses.GetElement(_workingDocument, elementId);
            Parameter param = null;
            // Pipe-like curves use the combined duct/pipe system parameter by default.
            RevitBuiltInParameter builtInParam = RevitBuiltInParameter.RBS_DUCT_PIPE_SYSTEM_TYPE_PARAM;

            if (element is MEPCurve)
            {
                var mepCurve = element as MEPCurve;
                // Ducts and flex ducts switch to the duct-only system-type parameter.
                if (mepCurve is Duct || mepCurve is FlexDuct)
                {
                    builtInParam = RevitBuiltInParameter.RBS_DUCT_SYSTEM_TYPE_PARAM;
                }

                param = RalneFen.Revit20xx.baseLess.GetParameter(mepCurve, builtInParam);
                // Read-only or missing parameters are skipped without reporting, so some curves
                // can keep their old system.
                if (param != null && !param.IsReadOnly)
                {
                    param.Set(baseMEPSystemType.Id);
                }
            }
        }
    }

    /// <summary>
    ///     Copy and moves the first selected element to second selected element in order to create
    ///     a systeem in the right direction
    ///     It also tries to rotate the connector in order to make the connetor connect correctly
    /// </summary>
    /// <returns></returns>
    public Result CopyRotateConnector()
    {
        // Uses the selected ids as the set to copy; the source and target connectors are picked
        // interactively.
        return CopyRotateConnector(new Selection(_uiDocument).GetSelectedIds());
    }

    /// <summary>
    ///     Copy and moves the first selected element to second selected element in order to create
    ///     a systeem in the right direction
    ///     It also tries to rotate the connector in order to make the connetor connect correctly
    /// </summary>
    /// <param name="elementCollection">The elements to copy and rotate</param>
    /// <returns></returns>
    public Result CopyRotateConnector(ICollection<ElementId> elementCollection)
    {
        Result actionResult = Result.Failed;
        // Nothing selected returns Failed without prompting.
        if (elementCollection == null || elementCollection.Count.Equals(0)) return actionResult;

        var baseConnector = SelectConnectorByUI();
        if (baseConnector == null) return Result.Cancelled;

        var baseElementOwner = baseConnector.Owner;
        // The source connector must belong to the set being copied, because the copies are placed
        // by it.
        if (!elementCollection.Contains(baseElementOwner.Id))
        {
            _errorMessage = String.Format(
                RalneFenResourceManager.GetResourceString("Err_ConnectorIsNotInSelection", Global.Language),
                RalneFenResourceManager.GetResourceString("Copying", Global.Language).ToLower());
            return Result.Failed;
        }

        // loop repeats target picks; it is cleared by Esc, by the rotation dialog not asking for
        // more copies, or by an exception.
        var loop = true;
        // Counts committed copies, so that Cancelled is reported only when nothing was placed.
        var copyCount = 0;

        while (loop)
        {
            var message = RalneFenResourceManager.GetResourceString("SelectConnectorToMove", Global.Language);
            var overConnector = SelectConnectorByUI(message, true);
            if (overConnector == null)
            {
                // Esc before any copy means Cancelled; after copies it returns the result of the
                // first copy's rotation.
                return copyCount.Equals(0) ? Result.Cancelled : actionResult;
            }

            // The same domain, shape and size rules as MoveToConnector, checked again for every
            // new target.
            if (baseConnector.Domain != overConnector.Domain)
            {
                _errorMessage = String.Format(RalneFenResourceManager.GetResourceString("Err_OnConnectors",
                    Global.Language), RalneFenResourceManager.GetResourceString("SameDomain",
                    Global.Language));
                return actionResult;
            }

            if (!baseConnector.Shape.Equals(overConnector.Shape))
            {
                _errorMessage = String.Format(RalneFenResourceManager.GetResourceString("Err_OnConnectors",
                    Global.Language), RalneFenResourceManager.GetResourceString("SameShape",
                    Global.Language));
                return actionResult;
            }

            var sameSize = false;
            if (baseConnector.Shape == ConnectorProfileType.Round)
                sameSize = Math.Abs(baseConnector.Radius - overConnector.Radius) < Util.Util.EqualPointF;
            else if (baseConnector.Shape != ConnectorProfileType.Invalid)
            {
                if (Util.Util.IsParallelTo(baseConnector.CoordinateSystem.BasisY,
                    overConnector.CoordinateSystem.BasisY))
                    sameSize = Math.Abs(baseConnector.Width - overConnector.Width) < Util.Util.EqualPointF &&
                               Math.Abs(baseConnector.Height - overConnector.Height) < Util.Util.EqualPointF;
                else
                    sameSize = Math.Abs(baseConnector.Height - overConnector.Width) < Util.Util.EqualPointF &&
                               Math.Abs(baseConnector.Width - overConnector.Height) < Util.Util.EqualPointF;
            }

            // A size mismatch the user accepts still places the copy but leaves it unconnected.
            var connect = true;
            if (!sameSize)
            {
                _errorMessage = String.Format(
                    RalneFenResourceManager.GetResourceString("Err_OnConnectors"),
                    RalneFenResourceManager.GetResourceString("SameSize"));
                if (ErrorHandling.ShowErrorAskContinue(_errorMessage) != TaskDialogResult.Yes)
                {
                    return actionResult;
                }

                connect = false;
            }

            // Each copy gets its own transaction, so earlier copies survive a later failure or
            // cancel.
            using (var rvtTransaction = new Transaction(_workingDocument, "CopyAndRotate"))
            {
                try
                {
                    rvtTransaction.Start();

                    // The original's current partner, if any, defines the reference orientation;
                    // unlike moving, nothing is disconnected because the originals stay in place.
                    var baseConnectorRef = RvtInterface.GetConnectedConnector(baseConnector);

                    var movement = overConnector.Origin - baseConnector.Origin;
                    // Copies are created already shifted by movement, and the new ids are the only
                    // elements transformed below.
                    var newElementIDs = ElementTransformUtils.CopyElements(_workingDocument, elementCollection, movement);
                    var rotation = new double[] { 0, 0, 0 };
                    var cs1 = baseConnector.CoordinateSystem;
                    var cs2 = overConnector.CoordinateSystem;
                    var flippedOver = Transform.CreateRotationAtPoint(cs2.BasisX,
                        Math.PI, overConnector.Origin);
                    // Same reference frame as in the move: the partner's frame when there is one,
                    // otherwise the source frame turned half a turn about BasisX.
                    if (baseConnectorRef != null)
                    {
                        cs1 = baseConnectorRef.CoordinateSystem;
                    }
                    else
                    {
                        var flippedBase = Transform.CreateRotationAtPoint(cs1.BasisX, Math.PI, cs1.Origin);
                        cs1 = flippedBase.Multiply(cs1);
                    }

                    var eulerRotation = Util.Util.TransformToEuclids(cs1.Inverse.Multiply(cs2));
                    // Applied even for round ends here, with no parallel-axis exception as in the
                    // move.
                    rotation = new[] { eulerRotation[2], eulerRotation[0], -eulerRotation[1] };

                    // The pivot is the target origin, because the copied source connector already
                    // sits there.
                    RevitUtilities.TransformElements(_workingDocument, newElementIDs, XYZ.Zero, rotation,
                        overConnector.Origin);

                    // Falls back to the original connector if no copied element has a connector at
                    // the target point; the later checks then run on the original.
                    var newBaseConnector = baseConnector;
                    
                    foreach (var elementId in newElementIDs)
                    {
                        var element = DocumentClasses.GetElement(_workingDocument, elementId);
                        if (element == null)
                            continue;
                        // The first copy with a connector at the target point supplies the
                        // connector used for the orientation fix and the join.
                        var connector = RvtInterface.GetConnectorAtPoint(element, overConnector.Origin);
                        if (connector != null)
                        {
                            newBaseConnector = connector;
                            break;
                        }
                    }

                    // If the copy faces the same way as the target, it is turned half a turn about
                    // BasisX, whereas the move path flips about BasisY.
                    if (baseConnector != null && overConnector != null && Util.Util.IsCodirectionalTo(
                        newBaseConnector.CoordinateSystem.BasisZ, overConnector.CoordinateSystem.BasisZ))
                    {
                        var rotate = Transform.CreateRotationAtPoint(newBaseConnector.CoordinateSystem.BasisX,
                            Math.PI, newBaseConnector.Origin);
                        RevitUtilities.TransformElements(_workingDocument, newElementIDs, XYZ.Zero,
                            Util.Util.TransformToEuclids(rotate), newBaseConnector.Origin);
                    }
                    else if (!Util.Util.IsParallelTo(newBaseConnector.CoordinateSystem.BasisZ,
                        overConnector.CoordinateSystem.BasisZ))
                    {
                        cs2 = Transform.CreateRotationAtPoint(cs2.BasisX, Math.PI,
                                overConnector.Origin).Multiply(overConnector.CoordinateSystem);

                        eulerRotation =
                            Util.Util.TransformToEuclids(newBaseConnector.CoordinateSystem.Inverse.Multiply(cs2));
                        rotation = new[] { eulerRotation[2], eulerRotation[0], -eulerRotation[1] };
                        RevitUtilities.TransformElements(_workingDocument, newElementIDs, XYZ.Zero, rotation,
                            newBaseConnector.Origin);
                        if (Util.Util.IsCodirectionalTo(newBaseConnector.CoordinateSystem.BasisZ,
                            overConnector.CoordinateSystem.BasisZ))
                        {
                            var rotate = Transform.CreateRotationAtPoint(newBaseConnector.CoordinateSystem.BasisY,
                                Math.PI, newBaseConnector.Origin);
                            RevitUtilities.TransformElements(_workingDocument, newElementIDs, XYZ.Zero,
                                Util.Util.TransformToEuclids(rotate), newBaseConnector.Origin);
                        }
                    }

                    if (connect)
                    {
                        // Joins the copied end to the target; skipped after an accepted size
                        // mismatch.
                        RvtInterface.ConnectConnector(newBaseConnector, overConnector);
                    }

                    //Check if system type from base connector and target connector is the same
                    // if not set base system type to all elements
                    CopyMepSystemType(overConnector, newBaseConnector, newElementIDs);
                    // Committed before the rotation dialog, which opens its own transaction on the
                    // copies.
                    rvtTransaction.Commit();
                    // allowMultiple is true, so the dialog can ask to continue, and its answer is
                    // written straight into loop.
                    var actionSucces = RotateAroundConnector(newElementIDs, overConnector, true, out loop);
                    copyCount += 1;
                    // Another target is requested only if the user chose to continue and the
                    // rotation succeeded.
                    loop = loop && actionSucces == Result.Succeeded;
                    // Only the first copy's rotation result is kept as the method's result.
                    if (copyCount.Equals(1))
                    {
                        actionResult = actionSucces;
                    }
                    continue;
                }
                catch (Exception e)
                {
                    // Stops the loop and rolls back only the current copy; copies from earlier
                    // rounds are already committed.
                    loop = false;
                    if (rvtTransaction.HasStarted())
                        rvtTransaction.RollBack();

                    throw new Exception(e.ToString(), e.InnerException);
                }
            }
        }
        return actionResult;
    }

    /// <summary>
    ///     Rotates around (all) the first selected element without moving to second selected element in the right direction
    /// </summary>
    /// <returns></returns>	
    public Result RotateAroundConnector()
    {
        // No connector is given, so one is chosen from the selection or picked by the user.
        return RotateAroundConnector(new Selection(_uiDocument).GetSelectedIds(), null, false, out _);
    }

    /// <summary>
    ///     Rotates around (all) the given baseConnector referred element without moving to second selected element
    /// </summary>
    /// <param name="elementCollection">the collection to rotate</param>
    /// <param name="baseConnector">The connector from which the elements need to rotate</param>
    /// <param name="allowMultiple">Boolean to indicate multiple rotation option</param>
    /// <param name="doMultiple"> Reports back if the user selected multiple</param>
    /// <returns></returns>
    public Result RotateAroundConnector(ICollection<ElementId> elementCollection,
        Connector baseConnector, bool allowMultiple, out bool doMultiple)
    {
        Result actionResult = Result.Failed;
        doMultiple = false;
        // An empty set returns Failed with doMultiple left false.
        if (elementCollection == null || elementCollection.Count.Equals(0)) return actionResult;

        // Records whether the pivot came from a pick, since only a picked connector needs the
        // membership check.
        bool startWithUI = false;
        if (baseConnector == null)
        {
            // get connector which qualifies best to rotate with
            baseConnector = GetRotationConnectorFromElements(elementCollection);
            // if not, ask from UI
            if (baseConnector == null)
            {
                startWithUI = true;
                var message0 = RalneFenResourceManager.GetResourceString("SelectConnectorToRotate", Global.Language);
                baseConnector = SelectConnectorByUI(message0);
            }
        }

        // Esc on the pick, or no connector at all, reports Cancelled.
        if (baseConnector == null) return Result.Cancelled;

        if (startWithUI)
        {
            var baseElementOwner = baseConnector.Owner;
            // A picked pivot must belong to the set; the message names the "Rotating" action.
            if (!elementCollection.Contains(baseElementOwner.Id))
            {
                _errorMessage = String.Format(RalneFenResourceManager.GetResourceString("Err_ConnectorIsNotInSelection",
                        Global.Language),
                    RalneFenResourceManager.GetResourceString("Rotating", Global.Language).ToLower());
                return Result.Failed;
            }
        }

        // Default step of a quarter turn, replaced by the dialog's angle on each OK.
        var angle = Math.PI / 2.0;           // in radians, always use radians for rotation
        
        #region Create UserInterface

        // One dialog instance is reused for every preview round and disposed after the transaction
        // ends.
        using (var rotForm = new RotationAsker(allowMultiple))
        {
            #endregion

            #region Start Transaction

            using (var rvtTransaction = new Transaction(
                _workingDocument, "RotateAroundConnector"))
            {
                try
                {
                    rvtTransaction.Start();
                    // The pivot's current links are captured before disconnecting, so that they
                    // can be re-made after rotating.
                    var baseConnectorRef = baseConnector.AllRefs;

                    // Outside connections are cut so that neighbours do not rotate with the set.
                    var disConnectedConnectors = DisConnectNonListedElements(elementCollection);
                    // Non-round ends allow only turns that keep the profile matching: 90 degrees
                    // for a square end, 180 otherwise. The field is locked, while round ends keep
                    // an editable angle.
                    if (baseConnector.Shape != ConnectorProfileType.Round)
                    {
                        if (baseConnector.Width.Equals(baseConnector.Height))
                            rotForm.Angle = 90.0;
                        else
                            rotForm.Angle = 180.0;

                        rotForm.AngleEnabled = false;
                    }

                    // Each OK applies one more rotation step and reopens the dialog. Cancel ends
                    // the loop and keeps the steps so far, and Abort ends it and discards them
                    // all. Example: two OKs at 45 degrees and then Cancel leave the set turned 90
                    // degrees.
                    var dr = DialogResult.OK;

                    while (dr == DialogResult.OK)
                    {
                        dr = rotForm.ShowDialog(baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication));
                        // Skips applying a step on Cancel or Abort; the while condition then ends
                        // the loop.
                        if (dr == DialogResult.Cancel || dr == DialogResult.Abort) continue;

                        // The dialog angle is converted by G2R into the radian value used for the
                        // transform.
                        angle = Util.Util.G2R(rotForm.Angle);
                        #region preview rotation sub transaction

                        // Each step is its own sub-transaction inside the outer one, so the whole
                        // preview can still be rolled back.
                        using (var subTransaction = new SubTransaction(_workingDocument))
                        {
                            subTransaction.Start();

                            // A negative angle about the pivot's outward axis, centred on the
                            // pivot origin.
                            var rotation = Util.Util.TransformToEuclids(
                                Transform.CreateRotationAtPoint(
                                    baseConnector.CoordinateSystem.BasisZ,
                                    -angle, baseConnector.Origin));

                            RevitUtilities.TransformElements(_workingDocument, elementCollection, XYZ.Zero,
                                rotation, baseConnector.Origin);
                            subTransaction.Commit();
                            // Regenerates so that the rotated preview is visible while the dialog
                            // is shown again.
                            _workingDocument.Regenerate();
                        }

                        #endregion
                    }

                    // Only Abort discards the previewed rotation; any other close keeps it.
                    if (dr != DialogResult.Abort)
                    {
                        // The multiple-copy choice is reported back only when the caller offered
                        // it.
                        if (allowMultiple)
                            doMultiple = rotForm.DoMultiple;

                        #region Do transaction for real

                        // Re-joins the pivot to its previous partners at their new relative
                        // position.
                        foreach (Connector connector in baseConnectorRef)
                        {
                            RvtInterface.ConnectConnector(baseConnector, connector);
                        }

                        // Restores the outside connections cut before rotating.
                        ReConnectDisconnectedConnectors(disConnectedConnectors);
                        rvtTransaction.Commit();
                        actionResult = Result.Succeeded;

                        #endregion
                    }
                    else
                        rvtTransaction.RollBack();
                }
                catch (Exception e)
                {
                    // Unexpected failures also undo all preview steps before being rethrown.
                    rvtTransaction.RollBack();
                    throw new Exception(e.ToString(), e.InnerException);
                }
            }

            #endregion
        }
        
        return actionResult;
    }

    /// <summary>
    /// Reorder dimensions
    /// </summary>
    /// <returns></returns>
    public Result ReOrderDimensions()
    {
        Result actionResult = Result.Failed;

        //Dictionarys with lists
        var collectionList = new Dictionary<double, IList<Dimension>>();

        //Get active plane
        var activeView = _workingDocument.ActiveView;
        // Plane of the active view, used to measure each dimension's direction.
        var plane = RevitLayer.baseLess.CreatePlane(activeView.ViewDirection, activeView.Origin);

        var getSelection = new Selection(_uiDocument);
        
        // The dictionary was just created, so the grouping below always runs.
        if (collectionList == null || collectionList.Count.Equals(0))
        {
            // Uses dimensions already in the selection, otherwise prompts for dimensions.
            IList<Dimension> items = getSelection.GetSelectedElements().Where(item => item is Dimension).Cast<Dimension>().ToList();
            
            if (items.Count.Equals(0))
            {
                items =
                    getSelection.PromptSelectionOfType<Dimension>(RalneFenResourceManager.GetResourceString(
                        "SelectDimensionsToReOrder"));
            }

            // Nothing to reorder returns Failed without opening a transaction.
            if (items == null || items.Count.Equals(0)) return actionResult;
            
            foreach (var singleItem in items)
            {
                // Only linear dimensions with a straight curve are grouped, by direction angle
                // rounded to whole degrees and folded below 180 so that opposite directions share
                // a group. Example: a dimension at 270 degrees joins the 90 group.
                if (singleItem.DimensionType.StyleType == DimensionStyleType.Linear)
                {
                    if (singleItem.Curve is Line line)
                    {
                        //Get angle in degree from the view
                        var angle = Math.Round(Util.Util.R2G(line.Direction.AngleOnPlaneTo(
                            activeView.RightDirection, plane.Normal)), 0);
                        if (angle >= 180)
                        {
                            angle -= 180;
                        }

                        if (!collectionList.ContainsKey(angle))
                        {
                            collectionList.Add(angle, new List<Dimension>());
                        }

                        collectionList[angle].Add(singleItem);
                    }
                }
            }
            
        }

        // The transaction group merges each group's transaction into one undo step through
        // Assimilate.
        using (var transactionGroup = new TransactionGroup(_workingDocument, "Reorder dimensions"))
        {
            transactionGroup.Start();

            foreach (var collection in collectionList)
            {
                XYZ origin = null;
                // One point is picked per direction group, and the prompt shows that group's
                // angle.
                origin = getSelection.PickPoint(
                    RalneFenResourceManager.GetResourceString("EnterPositionFor1stDimension") + " (" + collection.Key + "°)",
                    ObjectSnapTypes.Perpendicular | ObjectSnapTypes.Endpoints);

                // A null point stops the remaining groups; groups already reordered are still kept
                // by Assimilate.
                if (origin == null) break;

                // A zero shift direction makes the overload determine the stacking direction
                // itself.
                var actionResultTemp = ReOrderDimensions(activeView, collection.Value, origin, XYZ.Zero);
                
                // Succeeded if at least one group was reordered.
                if (actionResultTemp == Result.Succeeded)
                    actionResult = actionResultTemp;
            }

            transactionGroup.Assimilate();
        }

        return actionResult;
    }

    /// <summary>
    /// Reorder dimensions
    /// </summary>
    /// <param name="activeView"></param>
    /// <param name="dimensionList"></param>
    /// <param name="startPoint"></param>
    /// <param name="shiftDirection"></param>
    /// <returns></returns>
    public Result ReOrderDimensions(View activeView, IList<Dimension> dimensionList, XYZ startPoint, XYZ shiftDirection)
    {
        Result actionResult = Result.Failed;

        //Checks
        if (activeView == null || dimensionList == null || dimensionList.Count.Equals(0) ||
            startPoint == null || shiftDirection == null) return actionResult;

        // The view plane into which the start point and the dimension points are projected.
        var plane = RevitLayer.baseLess.CreatePlane(activeView.ViewDirection, activeView.Origin);

        //When the 'shiftDirection' is not nul we use that one
        var useShiftDirectionFromUser = shiftDirection != null;

        using (var transaction = new Transaction(activeView.Document, "Reorder dimensions"))
        {
            // A transaction is opened only when the document is not already modifiable, so the
            // method can run inside a caller's transaction; in that case success does not depend
            // on a commit.
            var noTransactionStarted = !activeView.Document.IsModifiable;

            if (noTransactionStarted)
                transaction.Start();

            // Spacing is taken from the first dimension's type and applies to the whole list; it
            // is scaled by the view scale at each step, so it is a sheet distance. Example: 0.02
            // at scale 50 gives steps of 1.0 in model units.
            var preferenceDistance = (double)RvtInterface.GetParameterValue(dimensionList.FirstOrDefault().DimensionType, RevitBuiltInParameter.DIM_PREFERRED_DIMENSION_LINE_SPACING);

            var dimensionTypeParameter = RalneFen.Revit20xx.baseLess.GetParameter(dimensionList.FirstOrDefault().DimensionType, RevitBuiltInParameter.DIM_TEXT_POSITION_FROM_DIM_LINE);

            if (dimensionTypeParameter != null && dimensionTypeParameter.HasValue)
            {
                dimensionTypeParameter.AsValueString();
            }

            //Moved the newPoint to the end, because we need to calculate with the "newStartingPoint" not with the "originalPoint".
            //We now also have the benefit of the added increment.
            startPoint = Util.Util.ClosestPointTo(plane, startPoint);

            if (shiftDirection == null || !useShiftDirectionFromUser)
            {
                shiftDirection = XYZ.Zero;
            }

            // Ordered by measured value with null as 0, so multi-segment dimensions (which have no
            // single value) come first, followed by the shortest.
            foreach (var singleItem in dimensionList.OrderBy(item => item.Value ?? 0.0))
            {
                if (singleItem.Curve is Line dimensionLine)
                {
                    var orientation = dimensionLine.Direction;
                    var originalPoint = Util.Util.ClosestPointTo(plane, dimensionLine.Origin);
                    // Plane perpendicular to the dimension line through its origin; projecting the
                    // start point onto it moves the line sideways without sliding it along its own
                    // direction.
                    var newPlaneInPoint = RevitLayer.baseLess.CreatePlane(orientation, originalPoint);
                    var rotatedNewPoint = Util.Util.ClosestPointTo(newPlaneInPoint, startPoint);

                    // Moves the dimension so that its line passes through the current stacking
                    // point.
                    ElementTransformUtils.MoveElement(activeView.Document, singleItem.Id,
                        rotatedNewPoint - originalPoint);

                    // The direction is found only once, from the first dimension in order; later
                    // dimensions reuse it.
                    if (shiftDirection.GetLength().Equals(0.0))
                    {
                        Element addIncrement = null;
                        var addToPoint = Transform.Identity;

                        //With references, we can try to find the shifting base
                        //The reverse loop starting from the last reference to 0 is handy because the properties is used from the last added references
                        //Otherwise, the first reference wil be used.
                        for (var referenceIndex = singleItem.References.Size - 1; referenceIndex >= 0; referenceIndex--)
                        {
                            var singleReference = singleItem.References[referenceIndex];

                            if (singleReference != null)
                            {
                                addIncrement = singleItem.Document.GetElement(singleReference);

                                // References into a linked model are resolved inside the link,
                                // with the link's transform kept so that the element's origin can
                                // be brought into host coordinates.
                                if (addIncrement is RevitLinkInstance &&
                                    singleReference.LinkedElementId != ElementId.InvalidElementId)
                                {
                                    addToPoint = (addIncrement as RevitLinkInstance).GetTotalTransform();

                                    addIncrement = (addIncrement as RevitLinkInstance).GetLinkDocument().GetElement(singleReference.LinkedElementId);
                                }
                            }

                            if (addIncrement.Location is LocationCurve locationCurve && locationCurve.Curve is Line line)
                            {
                                //We use the Line direction to see if it's the correct reference.
                                //I assume that the "only" element with the same direction is, 99,999%, the element we need to use.
                                if (Util.Util.IsCodirectionalTo(line.Direction, newPlaneInPoint.XVec)) break;
                            }

                            // Cleared when the reference did not qualify, so only a matching
                            // element remains after the loop.
                            addIncrement = null;
                        }

                        //When we have an additional increment element because of the reverse loop
                        //We calculate it from the point we are moving to and don't set the startPoint
                        //Otherwise we keep the same value
                        if (addIncrement != null)
                        {
                            // Stacking then runs from the referenced element towards the first
                            // placed dimension, so later dimensions move further away from that
                            // element.
                            var calculateFromPoint = addToPoint.OfPoint(RvtInterface.GetElementOrigin(addIncrement));

                            calculateFromPoint = Util.Util.ClosestPointTo(plane, Util.Util.ClosestPointTo(newPlaneInPoint, calculateFromPoint));

                            shiftDirection = (rotatedNewPoint - calculateFromPoint).Normalize();
                        }
                        else
                        {
                            //Calculate direction automatically
                            //Because of the 'new' 2022 BIM standard we sroted the dimension on the beginning of it's text. (singleItem.TextPosition)

                            var centerPointMinusOne = Util.Util.ClosestPointTo(newPlaneInPoint, Util.Util.ClosestPointTo(plane, singleItem.get_BoundingBox(activeView).Min));
                            var centerPointPlusOne = Util.Util.ClosestPointTo(newPlaneInPoint, Util.Util.ClosestPointTo(plane, singleItem.get_BoundingBox(activeView).Max));

                            // Dimensions with more than two segments use their origin, and the
                            // others use their text position, to decide the side.
                            var checkForSegmentedDimension = singleItem.NumberOfSegments > 2 ? singleItem.Origin : Util.Util.ClosestPointTo(newPlaneInPoint, singleItem.TextPosition);
                            
                            // The direction points towards the corner nearer the text, so later
                            // dimensions stack on the text side.
                            if (checkForSegmentedDimension.DistanceTo(centerPointMinusOne) <
                                checkForSegmentedDimension.DistanceTo(centerPointPlusOne))
                            {
                                shiftDirection = (centerPointMinusOne - centerPointPlusOne).Normalize();
                            }
                            else
                            {
                                shiftDirection = (centerPointPlusOne - centerPointMinusOne).Normalize();
                            }
                        }
                    }

                    // Advances the stacking point one spacing step; a zero direction keeps all
                    // dimensions on the same line.
                    startPoint = startPoint.Add(shiftDirection.Multiply(preferenceDistance * activeView.Scale));
                }
            }

            if (noTransactionStarted)
            {
                // When this method opened the transaction, success requires the commit to report
                // Committed.
                if (transaction.Commit() == TransactionStatus.Committed)
                {
                    actionResult = Result.Succeeded;
                }
            }
            else
            {
                actionResult = Result.Succeeded;
            }
        }

        return actionResult;
    }

    #region Support functions

    private Connector SelectConnectorByUI()
    {
        // Builds the default prompt from the Select_Item and Connector resources.
        string message = string.Format(RalneFenResourceManager.GetResourceString("Select_Item", Global.Language), RalneFenResourceManager.GetResourceString("Connector", Global.Language));
        return SelectConnectorByUI(message);
    }


    public Connector SelectConnectorByUI(string message, bool allowGroupedElements = false)
    {
        Connector associatedConnector = null;

        Autodesk.Revit.UI.Selection.Selection selectedElements = _uiDocument.Selection;
        // Clear selection
        _uiDocument.Selection.SetElementIds(new List<ElementId>());


        // A null or empty prompt falls back to the same default text.
        if (string.IsNullOrEmpty(message))
        {
            message = string.Format(RalneFenResourceManager.GetResourceString("Select_Item", Global.Language), RalneFenResourceManager.GetResourceString("Connector", Global.Language)); 
        }
            
        try
        {
            // The pick returns the clicked element together with the clicked point, and that point
            // decides which connector is meant.
            var selectedConnector = selectedElements.PickObject(ObjectType.Element, message);
            if (selectedConnector == null) return associatedConnector;

            var locationPoint = selectedConnector.GlobalPoint;
            var element = _workingDocument.GetElement(selectedConnector.ElementId);
            if (element == null) return associatedConnector;

            ICollection<ElementId> memberIds = null;
            // For targets, a click on an assembly or group is resolved to the nearest connector
            // among its members.
            if (allowGroupedElements)
            {
                if (element is AssemblyInstance)
                {
                    memberIds = (element as AssemblyInstance).GetMemberIds();
                }
                else if (element is Group)
                {
                    memberIds = (element as Group).GetMemberIds();
                }
            }

            if (memberIds != null)
                {
                    double minDistance = double.MaxValue;

                    foreach (var memberId in memberIds)
                    {
                        var member = element.Document.GetElement(memberId);
                        if (member == null) continue;
                        var currentMinDistance = double.MaxValue;
                        var closestConnector = RvtInterface.GetClosestConnector(member, locationPoint, 
                            _uiDocument.ActiveView, out currentMinDistance);
                        // Only a strictly closer connector replaces the current best, so ties keep
                        // the member met first.
                        if (closestConnector == null || !(currentMinDistance < minDistance)) continue;

                        minDistance = currentMinDistance;
                        associatedConnector = closestConnector;
                    }
                }
                else
                    associatedConnector = RvtInterface.GetClosestConnector(element, locationPoint, _uiDocument.ActiveView);
        }
        catch (Autodesk.Revit.Exceptions.OperationCanceledException)
        {
            return associatedConnector;
        }

        return associatedConnector;
    }

    /// <summary>
    ///     Disconnect elements in the elementCollection with elements that are not in the list
    /// </summary>
    /// <param name="elementCollection"></param>
    /// <returns></returns>
    private Dictionary<Connector, List<Connector>> DisConnectNonListedElements(
            ICollection<ElementId> elementCollection)
    {
        // Keys are connectors on outside elements and values are what DisconnectConnector returned
        // for them; a key met twice keeps its first list.
        var disConnectedConnectors = new Dictionary<Connector, List<Connector>>();
        foreach (var elementId in elementCollection)
        {
            var element = DocumentClasses.GetElement(_workingDocument, elementId);
            if (element == null) continue;
            foreach (Connector connectedConnector in RvtInterface.GetConnectedConnectors(element))
            {
                // Electrical links and links between members of the set are left intact.
                if (connectedConnector.Domain == Domain.DomainElectrical ||
                    elementCollection.Contains(connectedConnector.Owner.Id)) continue;

                var removedConnections = RvtInterface.DisconnectConnector(connectedConnector);
                if (!disConnectedConnectors.ContainsKey(connectedConnector))
                {
                    disConnectedConnectors.Add(connectedConnector, removedConnections);
                }
            }
        }

        return disConnectedConnectors;
    }

    /// <summary>
    ///     ReConnect previously disconnected connectors
    /// </summary>
    /// <param name="disConnectedConnectors"></param>
    /// <returns></returns>
    private bool ReConnectDisconnectedConnectors(Dictionary<Connector, List<Connector>> disConnectedConnectors)
    {
        var actionSuccess = false;
        // Returns false for a null or empty map, the same result as when every reconnect fails.
        if (disConnectedConnectors == null || disConnectedConnectors.Count.Equals(0)) return actionSuccess;
        foreach (var kvp in disConnectedConnectors)
        {
            var connector1 = kvp.Key;
            foreach (var connector in kvp.Value)
            {
                // Evaluating ConnectConnector first ensures every pair is attempted even after an
                // earlier success; the result is true if any reconnect worked.
                actionSuccess = RvtInterface.ConnectConnector(connector1, connector) || actionSuccess;
            }
        }

        return actionSuccess;
    }

    /// <summary>
    /// Picks a pivot automatically only for sets of one to seven elements whose non-electrical
    /// connectors all lie on parallel axes, and returns the first such connector. Example: a
    /// straight duct with two opposite ends gives its first end, while an elbow gives null and the
    /// caller asks the user to pick.
    /// </summary>
    private Connector GetRotationConnectorFromElements(ICollection<ElementId> elementCollection)
    {
        Connector rotationConnector = null;
        if (elementCollection == null || elementCollection.Count.Equals(0)) return rotationConnector;
        // Larger sets always fall back to the UI pick.
        if (elementCollection.Count > 7) return rotationConnector;
        foreach (var elementId in elementCollection)
        {
            var element = DocumentClasses.GetElement(_workingDocument, elementId);
            if (element != null)
            {
                var rvtElemConnectors = RvtInterface.GetConnectors(element);
                foreach (Connector rvtElemConnector in rvtElemConnectors)
                {
                    if (rvtElemConnector.Domain == Domain.DomainElectrical) continue;

                    if (rotationConnector == null)
                    {
                        rotationConnector = rvtElemConnector;
                    }
                    else
                    {
                        // Parallel connectors, facing either way, keep the first candidate.
                        if (Util.Util.IsParallelTo(rotationConnector.CoordinateSystem.BasisZ,
                            rvtElemConnector.CoordinateSystem.BasisZ)) continue;

                        // Any non-parallel connector means there is no single obvious axis, so the
                        // automatic choice gives up.
                        rotationConnector = null;
                        return rotationConnector;
                    }
                }
            }
        }

        return rotationConnector;
    }

    private ICollection<Element> ElementList2NonConnectedCollection(IList<Element> elementList)
    {
        // A null list yields null, which the caller turns into a false result.
        if (elementList == null) return null;

        var nonConnectedFilter = new System.Collections.ObjectModel.Collection<Element>();
        foreach (var element in elementList)
        {
            // Only elements that still have at least one open connector are kept.
            if (RvtInterface.HasOpenConnector(element))
                nonConnectedFilter.Add(element);
        }

        return nonConnectedFilter;
    }

    /// <summary>
    /// Create a reduction connection
    /// </summary>
    /// <param name="workingSet"></param>
    public bool CreateReducerConnection(ObjectFilter workingSet, out string message)
    {
        //Assume failed until settled
        var actionresult = false;

        // message refreshed with failed message, overwritten before return on any succes
        message = RalneFen.General.Resources.RalneFenResourceManager.GetResourceString("SelectionIsEmpty");

        // we need a clean and selection of only 2 elements
        if (workingSet == null || !workingSet.Count.Equals(2)) return actionresult;

        // find the smallest object
        var firstObject = workingSet[0];
        // The exactly-two check above ensures both indexes exist.
        var secondObject = workingSet[1];
        var firstElement = firstObject.Element;
        var secondElement = secondObject.Element;

        // An entry without an element aborts with its own message.
        if (firstElement == null || secondElement == null)
        {
            message = RalneFenResourceManager.GetResourceString("InvalidElementsInSelection");
            return actionresult;
        }

        //get connector sets, find closest pair
        var connectors_1 = RvtInterface.GetConnectors(firstElement, true, false);
        Connector closestConnector1 = null;
        Connector closestConnector2 = null;
        double shortestConnectorDistance = double.MaxValue;
        // For each connector on the first element, the nearest unconnected connector on the second
        // is found, and the pair with the smallest origin distance wins; ties keep the earlier
        // pair.
        foreach (Connector connector_1 in connectors_1)
        {
            var connector_2_origin = connector_1.Origin;
            Connector connector_2 =
                RvtInterface.GetClosestUnconnectedConnector(secondElement, connector_2_origin);
            if (connector_2 == null) continue;
            
            var local_distance = connector_2.Origin.DistanceTo(connector_2_origin);
            
            if (!(local_distance < shortestConnectorDistance)) continue;
            shortestConnectorDistance = local_distance;
            closestConnector1 = connector_1;
            closestConnector2 = connector_2;
        }

        // No usable pair means at least one side has no open connector.
        if (closestConnector1 == null || closestConnector2 == null)
        {
            message = RalneFenResourceManager.GetResourceString("No2UnconnectedInSelection");
            return actionresult;
        }
    
        // There must be 2 connectors that are pointing in opposite directions to each other... should be opposite
        // this is the common criterium for a reducer anyway.
        if (!Util.Util.IsParallelTo(closestConnector1.CoordinateSystem.BasisZ, closestConnector2.CoordinateSystem.BasisZ))
        {
            message = RalneFenResourceManager.GetResourceString("ClosestConnectorsNotParallel");
            return actionresult;
        }

        // which connectors are having a smaller side? we need to swap if our criteria is not meat
        var swapNeeded = false;
        // Connector 1 is made the rectangular end when one end is round, and the narrower end when
        // both are rectangular. Example: widths 400 and 300 are swapped so that the 300 end comes
        // first; round-round pairs keep their order.
        if (closestConnector2.Shape == ConnectorProfileType.Rectangular && closestConnector1.Shape == ConnectorProfileType.Round)
        {
            swapNeeded = true;
        }
        else if (closestConnector2.Shape == ConnectorProfileType.Rectangular && closestConnector1.Shape == ConnectorProfileType.Rectangular)
        {
            if (closestConnector1.Width > closestConnector2.Width)
            {
                swapNeeded = true; // need smallest connector 1, big connector 2
            }
        }

        if (swapNeeded)
        {
            // swap the connectors
            var save = closestConnector2;
            closestConnector2 = closestConnector1;
            closestConnector1 = save;
        }

        // place the fittign in between the 2 elements... 
        XYZ localPoint;
        // Insertion starts at the midpoint of the two ends and is then projected onto the plane
        // built from connector 1's BasisY and origin.
        localPoint = Util.Util.MidPoint(closestConnector1.Origin, closestConnector2.Origin);
        //set the fitting to connector 1, and we just need important vectors: orientation and basis
        var localDirection = closestConnector1.CoordinateSystem.BasisZ; // origin to origin
        
        // project the local point on the plane of the connector
        var localConnectorPlane = RalneFen.RevitLayer.baseLess.CreatePlane(closestConnector1.CoordinateSystem.BasisY, closestConnector1.Origin);
        XYZ projectedPoint = Util.Util.ClosestPointTo(localConnectorPlane, localPoint);
        
        // The fitting's frame rotates about connector 1's outward axis, with its X axis opposite
        // to connector 1's BasisY.
        var basisRot = closestConnector1.CoordinateSystem.BasisZ; // orientation fittign rotation around axis
        var basisX = closestConnector1.CoordinateSystem.BasisY.Negate(); // orientation fitting basis X

        var triGonalShift = 0.0d;
        var shiftBreedte = 0.0d;
        var length = 500d; //In mm -> the fitting script converts it to M
        
        //Do an extra calculation for the new length.
        //First calculate the plane
        var connectorTwoPlane = RevitLayer.baseLess.CreatePlane(closestConnector2.CoordinateSystem.BasisZ, closestConnector2.Origin);
        //Calulate the line on the starting height and with the connectorOne's projection and direction
        var elbowLineDirection = Util.Util.ClosestPointToLine(Util.Util.ClosestPointTo(localConnectorPlane, closestConnector2.Origin), closestConnector1.Origin, closestConnector1.Origin.Add(localDirection.Multiply(2)));

        // Straight length from connector 1 to that point, converted by F2m and rounded to three
        // decimals.
        length = Math.Round(Util.Util.F2m(closestConnector1.Origin.DistanceTo(elbowLineDirection)),3);

        //Calculate connector2's horizontal offsets
        var coordsys1Horizontal = RalneFen.RevitLayer.baseLess.CreatePlane(closestConnector1.CoordinateSystem.BasisX, closestConnector1.CoordinateSystem.BasisY, elbowLineDirection);
        // Connector 2's offsets from that axis point, measured along the plane's X and Y vectors
        // (connector 1's BasisX and BasisY); they become the width and height offsets.
        var elbowOffsetBreedte = (elbowLineDirection - closestConnector2.Origin).DotProduct(coordsys1Horizontal.XVec);
        var elbowOffsetHoogte = (elbowLineDirection - closestConnector2.Origin).DotProduct(coordsys1Horizontal.YVec);

        //Calculate port offsets
        shiftBreedte = Math.Round(Util.Util.F2m(elbowOffsetBreedte),3);
        triGonalShift = Math.Round(Util.Util.F2m(elbowOffsetHoogte),3); // shift is converted to the location the connector needs to be... since the fitting basis is in the center of the gelijkvormig kanaal, and no extra shift is needed

        // The insertion point is moved half the width offset along BasisX.
        projectedPoint = projectedPoint.Add(closestConnector1.CoordinateSystem.BasisX.Multiply(elbowOffsetBreedte*0.5d));

        //Prepare a word containing the configuration of the reducer. the factory script in Revit contains the same nomenclature, and will match every time
        //this nomenclature descibes that HO means horizonal offset and iNSIDE means non vertical. depending on your profile the nomenclature could be different
        var choiceVorm = string.Empty;

        // Rectangular pairs start with the general code. Equal widths and heights switch to one of
        // two codes, depending on whether the width offset or the height offset is exactly zero
        // (width checked first). Rectangular to round has its own code, and any pair starting with
        // a round end leaves the code empty.
        if (closestConnector1.Shape == ConnectorProfileType.Rectangular && closestConnector2.Shape == ConnectorProfileType.Rectangular)
        {
            choiceVorm = "RHV"; //RVSchuin
            
            if (closestConnector1.Width.Equals(closestConnector2.Width))
            {
                if (closestConnector1.Height.Equals(closestConnector2.Height))
                {
                    if (shiftBreedte.Equals(0d))
                    {
                        choiceVorm = "KHRVS"; //KantHorizonaalRechtVerticaalSchuin -> an edge chamfered duct
                    }
                    else if (triGonalShift.Equals(0d))
                    {
                        choiceVorm = "KHRHS";
                    }
                }
            }
        }
        else if(closestConnector1.Shape == ConnectorProfileType.Rectangular && closestConnector2.Shape == ConnectorProfileType.Round)
        {
            choiceVorm = "R2R_V_V"; //retangular to round, vertical horizontal misaligned
        }

        // get the fittign from cloud server or from local provider
        FamilyContainer fittingFamilyContainer = null;
        if (!string.IsNullOrEmpty(choiceVorm))
        {
            // An empty code skips the lookup, so such pairs end with the placeable-family message.
            fittingFamilyContainer = FamilyProvider.GetFamilyContainerForPart("", "DIV", choiceVorm, "IDX");
        }
        
        if (fittingFamilyContainer == null)
        {
            message = RalneFenResourceManager.GetResourceString("UnableGetPlaceableFamily");
            return actionresult;
        }

        // Create transformation (Transfrom includes origin, basisX, basisY, basisZ), load fitting, render and draw
        Transform T = TransformBuilder.GetTransForm(projectedPoint, basisRot, basisX);
        // The same RvtTransaction is later handed to ConnectNearConnectors, which makes its own
        // Start and Commit calls on it.
        using (var tx = new RvtTransaction(_workingDocument, "CreateReducer", true))
        {
            tx.Start();
            try
            {
                // Drawing runs in a sub-transaction that is committed once the family is placed.
                tx.StartSubTransaction();
                
                // Instance values are preferred over type values, and the container's dictionary
                // is edited in place.
                var actualParameters = fittingFamilyContainer.InstanceParameterValues != null ? fittingFamilyContainer.InstanceParameterValues : fittingFamilyContainer.ParameterValues;

                // For the two equal-size codes, both offsets are negated; for the other codes
                // yesno_01 is forced to "0".
                if (choiceVorm.Equals("KHRHS") || choiceVorm.Equals("KHRVS"))
                {
                    triGonalShift = -triGonalShift;
                    shiftBreedte = -shiftBreedte;
                }
                else
                {
                    //in the mepdb there is no such thing as a straight yes/no, but needing that, i create it
                    //this is binary... this doesn't get set in the filter for the database... and will be set to 0 every time
                    if (!actualParameters.ContainsKey("yesno_01"))
                    {
                        actualParameters.Add("yesno_01", "0");
                    }
                    else
                    {
                        actualParameters["yesno_01"] = "0"; 
                    }
                }

                // Each size parameter is added or overwritten as text rounded to three decimals;
                // ToString uses the current culture.
                if (!actualParameters.ContainsKey("l1"))
                {
                    actualParameters.Add("l1", Math.Round(length, 3).ToString());
                }
                else
                {
                    actualParameters["l1"] = Math.Round(length, 3).ToString();
                }

                if (!actualParameters.ContainsKey("offset breedte"))
                {
                    actualParameters.Add("offset breedte", Math.Round(shiftBreedte, 3).ToString());
                }
                else
                {
                    actualParameters["offset breedte"] = Math.Round(shiftBreedte, 3).ToString(); 
                }

                if (!actualParameters.ContainsKey("offset hoogte"))
                {
                    actualParameters.Add("offset hoogte", Math.Round(triGonalShift, 3).ToString());
                }
                else
                {
                    actualParameters["offset hoogte"] = Math.Round(triGonalShift, 3).ToString();
                }

                if (!actualParameters.ContainsKey("con 1_WN_Duct"))
                {
                    actualParameters.Add("con 1_WN_Duct", Math.Round(Util.Util.F2m(closestConnector1.Width), 3).ToString());
                }
                else
                {
                    actualParameters["con 1_WN_Duct"] = Math.Round(Util.Util.F2m(closestConnector1.Width), 3).ToString();
                }

                if (!actualParameters.ContainsKey("con 1_HN_Duct"))
                {
                    actualParameters.Add("con 1_HN_Duct", Math.Round(Util.Util.F2m(closestConnector1.Height), 3).ToString());
                }
                else
                {
                    actualParameters["con 1_HN_Duct"] = Math.Round(Util.Util.F2m(closestConnector1.Height), 3).ToString();
                }

                // A round second end writes diameter and radius, and a rectangular one writes
                // width and height.
                if (closestConnector2.Shape == ConnectorProfileType.Round)
                {
                    if (!actualParameters.ContainsKey("con 2_DN_Duct"))
                    {
                        actualParameters.Add("con 2_DN_Duct", Math.Round(Util.Util.F2m(closestConnector2.Radius * 2), 3).ToString());
                    }
                    else
                    {
                        actualParameters["con 2_DN_Duct"] = Math.Round(Util.Util.F2m(closestConnector2.Radius * 2), 3).ToString();
                    }

                    if (!actualParameters.ContainsKey("con 2_RN_Duct"))
                    {
                        actualParameters.Add("con 2_RN_Duct", Math.Round(Util.Util.F2m(closestConnector2.Radius), 3).ToString());
                    }
                    else
                    {
                        actualParameters["con 2_RN_Duct"] = Math.Round(Util.Util.F2m(closestConnector2.Radius), 3).ToString();
                    }
                }
                else
                {
                    if (!actualParameters.ContainsKey("con 2_WN_Duct"))
                    {
                        actualParameters.Add("con 2_WN_Duct", Math.Round(Util.Util.F2m(closestConnector2.Width), 3).ToString());
                    }
                    else
                    {
                        actualParameters["con 2_WN_Duct"] = Math.Round(Util.Util.F2m(closestConnector2.Width), 3).ToString();
                    }

                    if (!actualParameters.ContainsKey("con 2_HN_Duct"))
                    {
                        actualParameters.Add("con 2_HN_Duct", Math.Round(Util.Util.F2m(closestConnector2.Height), 3).ToString());
                    }
                    else
                    {
                        actualParameters["con 2_HN_Duct"] = Math.Round(Util.Util.F2m(closestConnector2.Height), 3).ToString();
                    }
                }

                var drawHelper = new PartDrawer(RevitLayerGlobal.RevObj.UIApplication) {RvtTransaction = tx};
                // The level comes from the first element's LevelId, then from the second's, then
                // from either element's reference level as an MEPCurve; with none, RvtLevel stays
                // unset.
                if (firstElement.LevelId != ElementId.InvalidElementId)
                {
                    var level = DocumentClasses.GetElement(_workingDocument, firstElement.LevelId) as Level;
                    drawHelper.RvtLevel = level;
                }
                else if (secondElement.LevelId != ElementId.InvalidElementId)
                {
                    var level = DocumentClasses.GetElement(_workingDocument, secondElement.LevelId) as Level;
                    drawHelper.RvtLevel = level;
                }
                else if (firstElement is MEPCurve  && (firstElement as MEPCurve).ReferenceLevel != null)
                {
                    drawHelper.RvtLevel = (firstElement as MEPCurve).ReferenceLevel;
                }
                else if (secondElement is MEPCurve  && (secondElement as MEPCurve).ReferenceLevel != null)
                {
                    drawHelper.RvtLevel = (secondElement as MEPCurve).ReferenceLevel;
                }
                
                // Places the configured family at the transform; a null result means nothing was
                // placed.
                var geoObject = drawHelper.Draw(fittingFamilyContainer, T);
                tx.CommitSubTransaction();
                if (geoObject != null)
                {
                    ICollection<Element> outElements = new System.Collections.ObjectModel.Collection<Element>();
                    ElementTransformUtils.MoveElement(_workingDocument, geoObject.Element.Id, XYZ.Zero);
                    // The new fitting and both original elements are passed together, so that open
                    // ends within the registry distance are joined.
                    outElements.Add(geoObject.Element);
                    outElements.Add(firstElement);
                    outElements.Add(secondElement);
                    ConnectNearConnectors(outElements, tx);
                    tx.Commit();

                    actionresult = true;
                }
                else
                {
                    // A failed draw undoes everything, and the message keeps its initial
                    // SelectionIsEmpty text.
                    tx.RollBack();
                }
            }
            catch (Exception e)
            {
                // Errors are logged under the RalneFen app name, undone, and reported through the
                // message instead of being rethrown.
                Logging.ForApp("RalneFen").LogException(e);
                tx.RollBack();
                message = RalneFenResourceManager.GetResourceString("ErrCreatingSolution");
                return actionresult;
            }

        }
        return actionresult;
    }
    #endregion
}
