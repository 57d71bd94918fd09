/*
 * Translates between catalog part types and Revit family part types, and supplies the element,
 * view and connector helpers that the linking code relies on. Catalog parts go to Revit through
 * PartToFamilyPartType, which reads the part's type code and, for some types, its subtype or
 * connector geometry. Revit values come back through FamilyPartType2PartType, which returns a
 * catalog type or null, and GetRvtPartType reads the stored value from a placed instance or a
 * symbol. The connector routines gather connectors through GetConnectors and filter them with
 * IsValid. The ConnectConnectors overloads then pair open connectors by shape, position, facing
 * direction, domain and optionally size before calling ConnectTo.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Obsatia.Technics.Catalog;
using System;
using System.Collections.Generic;
using RalneFen.Definitions;
using RalneFen.Revit20xx;
using RalneFen.Util;
using Connector = Autodesk.Revit.DB.Connector;
using Part = Obsatia.Technics.Catalog.Part;
using PartType = Autodesk.Revit.DB.PartType;
using Domain = Autodesk.Revit.DB.Domain;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Collection of methods for linking between RevitLayer and Catalog.
    /// </summary>
    public static partial class RvtInterface
    {
        #region Functions for linking family parameters with catalog properties

        /// <summary>
        /// Checks if a parameter is associated with a family parameter.
        /// </summary>
        public static bool CheckIfParamIsMapped(FamilyManager familyManager, Parameter param, out FamilyParameter outParam)
        {
            // Result defaults to false with outParam null, so every path that finds no association
            // leaves the out value null.
            bool _return = false;
            outParam = null;

            // A null manager counts as "not mapped" rather than an error.
            if ( null != familyManager )
            {
                // Revit returns the family parameter that param is associated with, or null when
                // there is none; that lookup alone decides the bool result.
                outParam = familyManager.GetAssociatedFamilyParameter(param);
                if ( null != outParam )
                {
                    _return = true;
                }
            }

            return _return;
        }

        #endregion

        #region Conversion from part to family and from family to part

        /// <summary>
        /// COnverts a part to a part version in Revit.
        /// </summary>
        public static PartType PartToFamilyPartType(Part part)
        {
            // The value -1 cast to PartType marks a missing part or part type, and callers receive
            // it as a PartType value.
            int _return = -1;
            if ( null == part )
            {
                return (PartType) _return;
            }
            // Because this local is set to true and not changed, the Elbow, Tee and LH codes below
            // all return numeric type 28.
            bool fittingToElbow = true;
            Obsatia.Technics.Catalog.PartType partType = part.Type;
            if ( null == partType )
            {
                return (PartType) _return;
            }

            // Codes are compared with string Equals, so matching is exact and case-sensitive. The
            // first matching branch wins, and a code that matches none falls through to the final
            // return.
            if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Elbow.Code) )
            {
                if ( fittingToElbow )
                {
                    return (PartType) 28;
                }
                return PartType.Elbow;
            } 
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Tee.Code) )
            {
                if ( fittingToElbow )
                {
                    return (PartType) 28;
                }
                return PartType.Tee;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Reducer.Code) )
            {
                return (PartType) 28;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Measure.Code) )
            {
                return (PartType) 52;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Branch.Code) )
            {
                // Branch parts split on subtype: one of the listed subtype codes gives numeric
                // type 22, and any other subtype code, or a null one, gives TapAdjustable.
                if ( null != part.SubType.Code
                    && ( part.SubType.Code.Equals("KI")
                    || part.SubType.Code.Equals("ZH")
                    || part.SubType.Code.Equals("ILB")
                    || part.SubType.Code.Equals("PS")
                    || part.SubType.Code.Equals("ME_T") 
                    || part.SubType.Code.Equals("HAZS")
                    || part.SubType.Code.Equals("ABZ") ) )
                {
                    // Kniestuk, Zadel, Inbouwlas
                    return (PartType) 22;
                }
                return PartType.TapAdjustable;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Pump.Code) )
            {
                // Pump, valve, coupling, filter, air handler, shape adapter and several literal
                // codes all share numeric type 4.
                return (PartType) 4;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Valve.Code) )
            {
                return (PartType) 4;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Cap.Code) )
            {
                return PartType.Cap;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Radiator.Code) )
            {
                return (PartType) 28;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.RadiatorConnectionSet.Code) )
            {
                return (PartType) 28;
            }
            else if ( partType.Code.Equals("KLEP")
                || partType.Code.Equals("DEMP")
                || partType.Code.Equals("VERW")
                || partType.Code.Equals("KOEL")
                )
            {
                // These four codes are matched as literal strings rather than through the
                // catalog's named types.
                return (PartType) 4;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Coupling.Code) )
            {
                return (PartType) 4;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Flange.Code) )
            {
                return (PartType) 32;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Offset.Code) )
            {
                return PartType.Offset;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Cross.Code) )
            {
                return (PartType) 28;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Trap.Code) )
            {
                // De familie van het type Trap heeft connector 1 als u-punt en connector 1 en 2 vertikaal gedraaid
                PartType rvtTrapParttype = (PartType) 28;
                // For traps, connector geometry decides the result. The value starts at 28 and
                // becomes 4 only when the part has at least two connectors and connectors 1 and 2
                // lie in line.
                ConnectorCollection connectors = part.GetConnectors();
                if ( connectors.Count >= 2 )
                {
                    // The in-line test is Util.Util.AreConnectorsInLine, called with each
                    // connector's position and direction and a final argument of true.
                    if ( Util.Util.AreConnectorsInLine(connectors[1].Position, connectors[1].Direction, connectors[2].Position, connectors[2].Direction, true) )
                    {
                        rvtTrapParttype = (PartType) 4;
                    }
                }
                return rvtTrapParttype;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Compensator.Code) )
            {
                return (PartType) 23;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Actuator.Code) )
            {
                // Actuator, drain, expansion tank, air vent, terminal and the COND and Put codes
                // map to PartType.Undefined.
                return PartType.Undefined;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Filter.Code) )
            {
                return (PartType) 4;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Drain.Code) )
            {
                return PartType.Undefined;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Tappoint.Code) )
            {
                return PartType.TapAdjustable;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.ExpansionTank.Code) )
            {
                return PartType.Undefined;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.AirHandler.Code) )
            {
                return (PartType) 4;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.AirVent.Code) )
            {
                return PartType.Undefined;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Terminal.Code) )
            {
                return PartType.Undefined;
            }
            else if ( partType.Code.Equals(Obsatia.Technics.Catalog.PartType.Splitting.Code) )
            {
                return (PartType) 28;
            }
            else if ( partType.Code.Equals("COND") )
            {
                return PartType.Undefined;
            }
            else if ( partType.Code.Equals("IP") )
            {
                return (PartType) 28;
            }
            else if ( partType.Code.Equals("KIJK") )
            {
                return (PartType) 3;
            }
            else if ( partType.Code.Equals("LH") )
            {
                if ( fittingToElbow )
                {
                    return (PartType) 28;
                }
                return PartType.Elbow;
            }
            else if ( partType.Code.Equals("OPW") )
            {
                return (PartType) 28;
            }
            else if ( partType.Code.Equals("Put") )
            {
                return PartType.Undefined;
            }
            else if ( partType.Code.Equals("TRILDMP") )
            {
                return (PartType) 4;
            }
            else if ( partType.Code.Equals("VUNIT") )
            {
                return (PartType) 4;
            }
            else if ( partType.Code.Equals("VAT") )
            {
                return (PartType) 28;
            }
            else if (partType.Code.Equals(Obsatia.Technics.Catalog.PartType.ShapeAdapter.Code))
            {
                return (PartType) 4;
            }

            // Unmatched non-null codes fall back to 28, so only a null part or a null part type
            // yields -1.
            return (PartType) 28;
        }

        /// <summary>
        /// Converts a family partype to a part partype.
        /// </summary>
        public static Obsatia.Technics.Catalog.PartType FamilyPartType2PartType(PartType rvtPartType)
        {
            // Named enum members and raw integers are tested in one chain, and the first match
            // wins. Several Revit values collapse onto one catalog type; for example 1, 3, 21, 22,
            // TapAdjustable and TapPerpendicular all give Branch, so converting back and forth is
            // not one-to-one.
            if ( rvtPartType.Equals(PartType.Elbow) )
            {
                return Obsatia.Technics.Catalog.PartType.Elbow;
            }
            else if ( ( (int) rvtPartType ).Equals(33) )
            {
                // Gekromd T-Stuk => Bocht
                return Obsatia.Technics.Catalog.PartType.Elbow;
            }
            else if ( rvtPartType.Equals(PartType.Tee) )
            {
                return Obsatia.Technics.Catalog.PartType.Tee;
            }
            else if ( rvtPartType.Equals(PartType.Transition) )
            {
                return Obsatia.Technics.Catalog.PartType.Reducer;
            }
            else if ( ( (int) rvtPartType ).Equals(3) )
            {
                return Obsatia.Technics.Catalog.PartType.Branch;
            }
            else if ( ( (int) rvtPartType ).Equals(1) )
            {
                return Obsatia.Technics.Catalog.PartType.Branch;
            }
            else if ( ( (int) rvtPartType ).Equals(20) )
            {
                return Obsatia.Technics.Catalog.PartType.Valve;
            }
            else if ( ( (int) rvtPartType ).Equals(29) )
            {
                return Obsatia.Technics.Catalog.PartType.Valve;
            }
            else if ( rvtPartType.Equals(PartType.Cap) )
            {
                return Obsatia.Technics.Catalog.PartType.Cap;
            }
            else if ( rvtPartType.Equals(PartType.Union) )
            {
                return Obsatia.Technics.Catalog.PartType.Coupling;
            }
            else if ( ( (int) rvtPartType ).Equals(32) )
            {
                return Obsatia.Technics.Catalog.PartType.Flange;
            }
            else if ( rvtPartType.Equals(PartType.Offset) )
            {
                return Obsatia.Technics.Catalog.PartType.Offset;
            }
            else if ( rvtPartType.Equals(PartType.Cross) )
            {
                return Obsatia.Technics.Catalog.PartType.Cross;
            }
            else if ( ( (int) rvtPartType ).Equals(23) )
            {
                return Obsatia.Technics.Catalog.PartType.Compensator;
            }
            else if ( ( (int) rvtPartType ).Equals(52) )
            {
                return Obsatia.Technics.Catalog.PartType.Measure;
            }
            else if ( ( (int) rvtPartType ).Equals(51) )
            {
                return Obsatia.Technics.Catalog.PartType.Measure;
            }
            else if ( rvtPartType.Equals(PartType.TapAdjustable) )
            {
                return Obsatia.Technics.Catalog.PartType.Branch;
            }
            else if ( ( (int) rvtPartType ).Equals(22) || ( (int) rvtPartType ).Equals(21) )
            {
                return Obsatia.Technics.Catalog.PartType.Branch;
            }
            else if ( rvtPartType.Equals(PartType.TapPerpendicular) )
            {
                return Obsatia.Technics.Catalog.PartType.Branch;
            }
            else if ( ( (int) rvtPartType ).Equals(27) )
            {
                return Obsatia.Technics.Catalog.PartType.Splitting;
            }
            else if ( ( (int) rvtPartType ).Equals(24) )
            {
                return Obsatia.Technics.Catalog.PartType.Splitting;
            }
            else if ( ( (int) rvtPartType ).Equals(28) )
            {
                // Values 28 and 4 and Undefined give null, as an unmatched value does.
                // PartToFamilyPartType produces 28 or 4 for many catalog types, so those types
                // cannot be recovered here; for example, Reducer goes to 28 and comes back as
                // null.
                return null;
            }
            else if ( ( (int) rvtPartType ).Equals(4) )
            {
                return null;
            }
            else if ( rvtPartType.Equals(PartType.Undefined) )
            {
                return null;
            }
            else if ( ( (int) rvtPartType ).Equals(53) )
            {
                // Sensor
                return Obsatia.Technics.Catalog.PartType.Cap;
            }
            else if ( ( (int) rvtPartType ).Equals(60) )
            {
                // ElectricFixture
                return Obsatia.Technics.Catalog.PartType.Coupling;
            }
            // Any value not listed returns null, including the -1 that other methods in this class
            // produce for missing input.
            return null;
        }
        #endregion

        #region Functions for obtaining Revit element types

        /// <summary>
        /// Gets RvtPartType from RvtFabricationPart.
        /// </summary>
        public static PartType GetRvtPartType(FamilyInstance familyInstance)
        {
            // The value -1 marks a null instance or an instance without a symbol; otherwise the
            // symbol overload decides.
            PartType _return = (PartType) (-1);
            if ( null == familyInstance )
            {
                return _return;
            }
            FamilySymbol symbol = familyInstance.Symbol;
            if ( null == symbol )
            {
                return _return;
            }
            _return = GetRvtPartType(symbol);
            return _return;
        }

        /// <summary>
        /// Gets RvtPartType from RvtFabricationPart symbol.
        /// </summary>
        public static PartType GetRvtPartType(FamilySymbol familySymbol)
        {
            PartType _return = (PartType) (-1);
            if ( null == familySymbol )
            {
                return _return;
            }
            // The part type is read from the family, not from the symbol, so all symbols of one
            // family report the same value. A family without the parameter gives -1.
            Parameter partTypeParam = familySymbol.Family.GetParameter(RevitBuiltInParameter.FAMILY_CONTENT_PART_TYPE);
            if ( null == partTypeParam )
            {
                return _return;
            }
            // The stored integer is cast straight to PartType with no range check, so any stored
            // number comes back unchanged.
            _return = (PartType) partTypeParam.AsInteger();
            return _return;
        }
        #endregion

        #region isValid, isViewValid, etc

        /// <summary>
        /// Checks whether the element is not null and valid.
        /// </summary>
        public static bool isValid(Element element)
        {
            // Delegates entirely to baseLess.IsValidObject, so the result is whatever that helper
            // reports.
            return baseLess.IsValidObject(element);
        }

        /// <summary>
        /// Checks whether the element ID is not null and valid.
        /// </summary>
        public static bool isValid(ElementId elementId)
        {
            bool _return = false;

            if ( elementId == null )
                return _return;

            try
            {
                // Only a null id or ElementId.InvalidElementId gives false. The id is not looked
                // up in any document, so an id that refers to no element still counts as valid;
                // any exception leaves false.
                if ( elementId != ElementId.InvalidElementId )
                {
                    _return = true;
                }
            }
            catch
            {
            }

            return _return;
        }

        /// <summary>
        /// Checks whether the view is valid and not a 3d-view.
        /// </summary>
        public static bool isViewValid(View view)
        {
            // Passes allow3D as true, so this overload accepts ThreeD views as well as the listed
            // 2D types.
            return isViewValid(view, true);
        }

        /// <summary>
        /// see isViewValid(View view).
        /// </summary>
        public static bool isViewValid(View view, bool allow3D)
        {
            bool _return = false;

            if ( null == view )
                return _return;

            // Only the listed view types are accepted. Schedules, sheets and any other type fall
            // to default and return false.
            switch ( view.ViewType )
            {
                case ViewType.ThreeD:
                    {
                        _return = allow3D;
                        break;
                    }
                case ViewType.FloorPlan:
                case ViewType.CeilingPlan:
                case ViewType.Elevation:
                case ViewType.DraftingView:
                case ViewType.Legend:
                case ViewType.EngineeringPlan:
                case ViewType.AreaPlan:
                case ViewType.Section:
                case ViewType.Detail:
                    {
                        _return = true;
                        break;
                    }

                default:
                    {
                        _return = false;
                        break;
                    }
            }

            return _return;
        }

        /// <summary>
        /// Checks whether the view is valid, but not 3d-view.
        /// </summary>
        public static bool isViewValidNo3D(View view)
        {
            bool _return = false;

            if ( null == view )
                return _return;

            // Compared with isViewValid, this list leaves out both ThreeD and Elevation, so
            // elevations return false here as well.
            switch ( view.ViewType )
            {
                case ViewType.FloorPlan:
                case ViewType.CeilingPlan:
                case ViewType.DraftingView:
                case ViewType.Legend:
                case ViewType.EngineeringPlan:
                case ViewType.AreaPlan:
                case ViewType.Section:
                case ViewType.Detail:
                    {
                        _return = true;
                        break;
                    }
                default:
                    {
                        _return = false;
                        break;
                    }
            }

            return _return;
        }

        /// <summary>
        /// Checks whether the view is valid for modelling in.
        /// </summary>
        public static bool isViewValidForModeling(View view)
        {
            bool _return = false;

            if ( null == view )
                return _return;

            // Detail views are not listed and fall to the default false, unlike in isViewValid.
            // The explicit false cases give the same result as the default.
            switch ( view.ViewType )
            {
                case ViewType.FloorPlan:
                case ViewType.CeilingPlan:
                case ViewType.ThreeD:
                case ViewType.EngineeringPlan:
                case ViewType.AreaPlan:
                case ViewType.Section:
                    {
                        _return = true;
                        break;
                    }
                case ViewType.DraftingView:
                case ViewType.Legend:
                case ViewType.Schedule:
                case ViewType.DrawingSheet:
                case ViewType.Elevation:
                case ViewType.ProjectBrowser:
                case ViewType.Report:
                    {
                        _return = false;
                        break;
                    }

                default:
                    {
                        _return = false;
                        break;
                    }
            }

            return _return;
        }

        /// <summary>
        /// Checks whether the view is valid for family placement.
        /// </summary>
        public static bool isViewValidForFamilyPlacement(View view, bool allowDrafting, bool allowSheet, bool allow3D)
        {
            bool _return = false;

            if ( null == view )
                return _return;

            // Plan and section views are accepted regardless of the flags, and elevations and
            // non-graphical views are never accepted. Drafting, legend and detail views follow
            // allowDrafting, ThreeD follows allow3D and sheets follow allowSheet; for example, a
            // DrawingSheet with allowSheet false returns false.
            switch ( view.ViewType )
            {
                case ViewType.FloorPlan:
                case ViewType.CeilingPlan:
                case ViewType.EngineeringPlan:
                case ViewType.AreaPlan:
                case ViewType.Section:
                    {
                        _return = true;
                        break;
                    }
                case ViewType.DraftingView:
                case ViewType.Legend:
                case ViewType.Detail:
                    {
                        _return = allowDrafting;
                        break;
                    }
                case ViewType.Elevation:
                case ViewType.ProjectBrowser:
                case ViewType.Report:
                case ViewType.Schedule:
                    {
                        _return = false;
                        break;
                    }
                case ViewType.ThreeD:
                    {
                        _return = allow3D;
                        break;
                    }
                case ViewType.DrawingSheet:
                    {
                        _return = allowSheet;
                        break;
                    }

                default:
                    {
                        _return = false;
                        break;
                    }
            }
            return _return;
        }
        #endregion

        #region Functions for getting pipe connectors

        /// <summary>
        /// Checks whether the connector is valid in the sense of MEP.
        /// </summary>
        public static bool IsValid(Connector connector)
        {
            bool _return = false;

            // Reading ConnectorType can throw for some elements, and a null connector throws as
            // well. Both land in the catch and leave the result false.
            try
            {
                // End, Curve and Node count as MEP connectors. Logical and Undefined are
                // excluded.
                _return = connector.ConnectorType == ConnectorType.End || connector.ConnectorType == ConnectorType.Curve || connector.ConnectorType == ConnectorType.Node;
            }
            catch
            {
                // There are elements, that have End-Connectors, however the connector-type are not available.
                // Just skip these connectors;
            }

            return _return;
        }

        /// <summary>
        /// Get the connector type off a set of connectors. Note, the connector may not move.
        /// </summary>
        public static ConnectorProfileType GetConnectorShape(ConnectorSet connectorSet)
        {
            // The value -1 cast to ConnectorProfileType is returned for an empty set. Otherwise
            // the loop stops after the first connector, so only its shape is reported and the
            // shapes of the others are not compared.
            ConnectorProfileType _return = (ConnectorProfileType) (-1);
            foreach ( Connector connector in connectorSet )
            {
                _return = connector.Shape;
                break;
            }
            return _return;
        }

        /// <summary>
        /// See GetConnectors(Element element, bool bUnused).
        /// </summary>
        public static ConnectorSet GetConnectors(Element element)
        {
            // Reads all connectors, not only unused ones, and keeps electrical connectors through
            // the default of allowElectrical.
            return GetConnectors(element, false);
        }

        /// <summary>
        /// Gets the connector(s) for the specified element, that are valid for Fabrication- or MEP-elements.
        /// </summary>
        public static ConnectorSet GetConnectors(Element element, bool bUnused, bool allowElectrical = true)
        {
            ConnectorSet _return = null;
            // Null is returned only for a null element. From here on the caller gets a set, which
            // is empty when there is no connector manager or no connectors.
            if ( null == element )
            {
                return _return;
            }
            _return = new ConnectorSet();

            ConnectorManager connectorManager = element.GetConnectorManager();
            if ( null == connectorManager )
            {
                return _return;
            }

            // bUnused chooses between only the open connectors and all of them.
            ConnectorSet connectorSet = ( bUnused ? connectorManager.UnusedConnectors : connectorManager.Connectors );
            if ( connectorSet.IsEmpty )
            {
                return _return;
            }

            foreach ( Connector connector in connectorSet )
            {
                // Connectors that fail IsValid are dropped, and electrical ones are dropped too
                // when allowElectrical is false; the rest are inserted in enumeration order.
                if ( IsValid(connector) )
                {
                    if ( connector.Domain == Domain.DomainElectrical && !allowElectrical )
                        continue;
                    _return.Insert(connector);
                }
            }

            return _return;
        }

        /// <summary>
        /// Gets other connectors on an element that are not connected with the supplied connector.
        /// </summary>
        public static IList<Connector> GetElementConnectorsNotConnectedTo(Element element, Connector baseConnector, bool allowElectrical)
        {
            IList<Connector> connectorsNotConnected = new List<Connector>();
            // Uses the one-argument GetConnectors, so invalid connectors are already removed and
            // electrical ones are still present. Those are filtered below with allowElectrical.
            ConnectorSet connectorSet = GetConnectors(element);
            if ( null == connectorSet )
            {
                return connectorsNotConnected;
            }
            foreach ( Connector connector in connectorSet )
            {
                if ( IsValid(connector) && connector.ConnectorType != ConnectorType.Logical && connector.ConnectorType != ConnectorType.Undefined )
                {
                    if ( connector.Domain == Domain.DomainElectrical && !allowElectrical )
                        continue;
                    // Keeps each connector that is not joined to baseConnector. A connector joined
                    // to some other element is still kept.
                    if ( !connector.IsConnectedTo(baseConnector) )
                    {
                        connectorsNotConnected.Add(connector);
                    }
                }
            }
            return connectorsNotConnected;
        }

        /// <summary>
        /// Get connected connector with specified connector.
        /// </summary>
        public static Connector GetConnectedConnector(Connector connector)
        {
            Connector connectedConnector = null;
            if ( null == connector || !connector.IsConnected )
            {
                return connectedConnector;
            }
            // The owner comparison skips references that belong to the same element. The first
            // valid connector on another element is returned, or null when none is found.
            foreach ( Connector allRefConnector in connector.AllRefs )
            {
                if ( IsValid(allRefConnector) && allRefConnector.Owner.Id != connector.Owner.Id )
                {
                    connectedConnector = allRefConnector;
                    break;
                }
            }
            return connectedConnector;
        }

        /// <summary>
        /// Return first connector of an element.
        /// </summary>
        public static Connector GetFirstConnector(Element element, bool allowCurveConnector = true)
        {
            Connector _return = null;
            // A null element gives a null set and so a null result.
            ConnectorSet connectorSet = GetConnectors(element);
            if ( null == connectorSet )
            {
                return _return;
            }
            foreach ( Connector connector in connectorSet )
            {
                if ( IsValid(connector) )
                {
                    // With allowCurveConnector false, Curve connectors are skipped and the first
                    // End or Node connector in enumeration order is returned; the result is null
                    // if there is none.
                    if ( allowCurveConnector || connector.ConnectorType != ConnectorType.Curve )
                    {
                        _return = connector;
                        break;
                    }
                }
            }
            return _return;
        }
        #endregion

        #region Function for connecting connectors

        /// <summary>
        /// Connect connectors of an MEP-Element and Fabrication-Element.
        /// </summary>
        public static bool ConnectConnectors(Document document, ElementId baseElementId, ElementId targetElementId)
        {
            // Resolves both ids through RevitHelper.GetElement and hands the elements to the
            // element overload. A null element there gives a null connector set and a result of
            // false.
            Element baseElement = RevitHelper.GetElement(baseElementId);
            Element targetElement = RevitHelper.GetElement(targetElementId);
            return ConnectConnectors(baseElement, targetElement);
        }

        /// <summary>
        /// Connect connectors of an MEP-Element and Fabrication-Element.
        /// </summary>
        public static bool ConnectConnectors(Document document, ElementId baseElementId, ConnectorSet connectorSet)
        {
            bool _return = false;
            // A null set returns false before the base id is resolved.
            if ( null == connectorSet )
            {
                return _return;
            }
            _return = ConnectConnectors(RevitHelper.GetElement(baseElementId), connectorSet);
            return _return;
        }

        /// <summary>
        /// Connect connectors of an MEP-Element and Fabrication-Element.
        /// </summary>
        public static bool ConnectConnectors(Element baseElement, Element targetElement)
        {
            bool _return = false;
            ConnectorSet baseConnectorSet = GetConnectors(baseElement);
            ConnectorSet targetConnectorSet = GetConnectors(targetElement);
            // A null element on either side gives a null set and a result of false.
            if ( null == baseConnectorSet || null == targetConnectorSet )
            {
                return _return;
            }

            // Every open, valid base connector is tried against every open, valid target
            // connector. The result is true if at least one ConnectTo call was made, and sizes are
            // not compared in this overload.
            foreach ( Connector baseConnector in baseConnectorSet )
            {
                if ( baseConnector.IsConnected || !IsValid(baseConnector) )
                {
                    continue;
                }
                foreach ( Connector targetConnector in targetConnectorSet )
                {
                    if ( targetConnector.IsConnected || !IsValid(targetConnector) )
                    {
                        continue;
                    }
                    ConnectorProfileType connectorShape = baseConnector.Shape;
                    if ( connectorShape.Equals(targetConnector.Shape) )
                    {
                        double distance = baseConnector.Origin.DistanceTo(targetConnector.Origin);
                        // Connectors must lie within Util.Util.EqualPointF of each other and face
                        // opposite ways, so their BasisZ vectors must nearly cancel. For example,
                        // (0,0,1) plus (0,0,-1) has length 0 and passes, while two (0,0,1) vectors
                        // have length 2 and fail.
                        if ( distance < Util.Util.EqualPointF && ( baseConnector.CoordinateSystem.BasisZ + targetConnector.CoordinateSystem.BasisZ ).GetLength() < Util.Util.EqualPointF )
                        {
                            Domain domain = baseConnector.Domain;
                            // Domains must match unless either side is DomainUndefined, which
                            // pairs with any domain.
                            if ( domain.Equals(targetConnector.Domain) || baseConnector.Domain == Domain.DomainUndefined || targetConnector.Domain == Domain.DomainUndefined )
                            {
                                baseConnector.ConnectTo(targetConnector);
                                _return = true;
                            }
                        }
                    }
                }
            }
            return _return;
        }

        /// <summary>
        /// Connect connectors of an MEP-Element and connectors in connectorSet.
        /// </summary>
        public static bool ConnectConnectors(Element baseElement, ConnectorSet targetConnectors)
        {
            // Forwards with both flags false, so direction and size are both checked.
            return ConnectConnectors(baseElement, targetConnectors, false, false);
        }

        ///<summary>
        /// Connect connectors of an MEP-Element and connectors in connectorSet.
        /// NO Z COMPONENT IS QUERIED (Z COmponent = Z axis of a connectorcoordinatesystem = lenth direction of the connector)
        ///</summary>
        public static bool ConnectConnectors(Element baseElement, ConnectorSet targetConnectors, bool ignoreConnectorDirections, bool ignoreDifferentSizes)
        {
            bool _return = false;
            ConnectorSet baseConnectorSet = GetConnectors(baseElement);
            // Returns false when the base element yields no set, or when the target set is null or
            // empty.
            if ( null == baseConnectorSet || null == targetConnectors || targetConnectors.Size.Equals(0) )
            {
                return _return;
            }

            foreach ( Connector baseConnector in baseConnectorSet )
            {
                if ( baseConnector.IsConnected || !IsValid(baseConnector) )
                {
                    continue;
                }
                foreach ( Connector targetConnector in targetConnectors )
                {
                    double distance = baseConnector.Origin.DistanceTo(targetConnector.Origin);
                    // An already connected target is skipped unless it sits exactly at the base
                    // connector's origin, at a distance of 0.0.
                    if ( targetConnector.IsConnected && !distance.Equals(0.0) )
                    {
                        continue;
                    }

                    ConnectorProfileType connectorShape = baseConnector.Shape;
                    // Shapes must match and origins must be closer than Util.Util.m2F(10.0), a
                    // different bound from the EqualPointF used by the element-to-element
                    // overload.
                    if ( connectorShape.Equals(targetConnector.Shape) && distance < Util.Util.m2F(10.0) )
                    {
                        XYZ ZDifferenceInBasis = baseConnector.CoordinateSystem.BasisZ + targetConnector.CoordinateSystem.BasisZ;

                        // ignoreConnectorDirections skips the opposite-facing test. Otherwise the
                        // BasisZ vectors must cancel, as in the element-to-element overload.
                        if ( ignoreConnectorDirections || ZDifferenceInBasis.GetLength() < Util.Util.EqualPointF )
                        {
                            Domain domain = baseConnector.Domain;
                            if ( domain.Equals(targetConnector.Domain) || baseConnector.Domain == Domain.DomainUndefined || targetConnector.Domain == Domain.DomainUndefined )
                            {
                                bool bSameSize = false;
                                // Round connectors compare radius. Other shapes except Invalid
                                // compare width and height, swapped when the X axes are not
                                // parallel; for example, a base 0.4 wide and 0.2 high matches a
                                // target 0.2 wide and 0.4 high whose X axis is at right angles. An
                                // Invalid shape leaves bSameSize false.
                                if ( baseConnector.Shape == ConnectorProfileType.Round )
                                {
                                    bSameSize = Math.Abs(baseConnector.Radius - targetConnector.Radius) < Util.Util.EqualPointF;
                                }
                                else if ( baseConnector.Shape != ConnectorProfileType.Invalid )
                                {
                                    if ( baseConnector.CoordinateSystem.BasisX.IsParallelTo(targetConnector.CoordinateSystem.BasisX) )
                                    {
                                        bSameSize = Math.Abs(baseConnector.Width - targetConnector.Width) < Util.Util.EqualPointF && Math.Abs(baseConnector.Height - targetConnector.Height) < Util.Util.EqualPointF;
                                    }
                                    else
                                    {
                                        bSameSize = Math.Abs(baseConnector.Height - targetConnector.Width) < Util.Util.EqualPointF && Math.Abs(baseConnector.Width - targetConnector.Height) < Util.Util.EqualPointF;
                                    }
                                }
                                if ( bSameSize || ignoreDifferentSizes )
                                {
                                    baseConnector.ConnectTo(targetConnector);
                                    _return = true;
                                    // After one connection the break moves on to the next base
                                    // connector, so each base connector joins at most one target
                                    // in a single call.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return _return;
        }

        /// <summary>
        /// Check if element has open connector.
        /// </summary>
        public static bool HasOpenConnector(Element element)
        {
            bool _return = false;
            // A null element gives a null set and a result of false.
            ConnectorSet connectorSet = GetConnectors(element);
            if ( null == connectorSet )
            {
                return _return;
            }
            foreach ( Connector connector in connectorSet )
            {
                // Electrical and invalid connectors are ignored. The first remaining connector
                // that is not connected makes the result true and stops the loop.
                if ( connector.Domain == Domain.DomainElectrical || !IsValid(connector) )
                {
                    continue;
                }
                _return = !connector.IsConnected;
                if ( _return )
                {
                    break;
                }
            }
            return _return;
        }

        /// <summary>
        /// Copies the filtered set from GetConnectors into a List in enumeration order. A null
        /// element gives an empty list instead of null.
        /// </summary>
        public static List<Connector> GetConnectorsList(Element element, bool bUnused, bool allowElectrical = true)
        {
            List<Connector> _return = new List<Connector>();
            ConnectorSet connectorSet = GetConnectors(element, bUnused, allowElectrical);
            if ( null == connectorSet )
            {
                return _return;
            }
            foreach ( Connector item in connectorSet )
            {
                _return.Add(item);
            }
            return _return;
        }

        /// <summary>
        /// Returns the valid connectors of one domain whose system type name passes a text filter.
        /// A null element gives an empty list.
        /// </summary>
        public static List<Connector> GetConnectorsFromDomain(Element element, Domain domain, string allowedMEPSystemClassifications, bool bUnused, bool allowElectrical = true)
        {
            List<Connector> _return = new List<Connector>();
            ConnectorSet connectorSet = GetConnectors(element, bUnused, allowElectrical);
            if ( null == connectorSet )
            {
                return _return;
            }
            foreach ( Connector connector in connectorSet )
            {
                if ( !( connector.Domain == domain ) || !IsValid(connector) )
                {
                    continue;
                }
                string domainSystemType = string.Empty;
                // The name of the system type enum value becomes the text to compare. Domains
                // other than electrical, HVAC and piping leave it empty.
                switch ( connector.Domain )
                {
                    case Domain.DomainElectrical:
                        domainSystemType = connector.ElectricalSystemType.ToString();
                        break;
                    case Domain.DomainHvac:
                        domainSystemType = connector.DuctSystemType.ToString();
                        break;
                    case Domain.DomainPiping:
                        domainSystemType = connector.PipeSystemType.ToString();
                        break;
                }
                // The filter is a substring test on allowedMEPSystemClassifications, so a null or
                // empty filter accepts every connector. Any string contains the empty string, so
                // connectors with no system type text also pass; for example, a filter of
                // "SupplyHydronic;ReturnHydronic" accepts a pipe connector of type ReturnHydronic.
                if ( string.IsNullOrEmpty(allowedMEPSystemClassifications) || allowedMEPSystemClassifications.Contains(domainSystemType) )
                {
                    _return.Add(connector);
                }
            }
            return _return;
        }

        /// <summary>
        /// Connects two connectors if the connectors are open.
        /// </summary>
        public static bool ConnectConnector(Connector baseConnector, Connector targetConnector, double maxConnectorDistance = 10.0)
        {
            // Forwards to the five-argument overload with both boolean flags false and passes
            // maxConnectorDistance through, which defaults to 10.0.
            return ConnectConnector(baseConnector, targetConnector, false, false, maxConnectorDistance);
        }
        #endregion
    }
}
