/*
 * Gathers static helpers over the Revit API. They check whether elements, ids and views are
 * usable, collect elements by class, and find a parameter by name and turn its value into a plain
 * object, using DBNull for missing values. They also rotate and move one element about its own
 * location, or a group of elements about a given origin. The transform helpers change the model,
 * so under the Revit API they must run inside an open transaction. Failures from parameter access
 * are logged under the app name "RalneFen" rather than thrown.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using RalneFen.Util;
using System.Collections;
using Result = Autodesk.Revit.UI.Result;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Architecture;
using System.Windows.Forms;
using RalneFen.Definitions;
using Autodesk.Revit.ApplicationServices;
using SNE = System.NullReferenceException;
using RalneFen.Logging;
using RalneFen.General;
using View = Autodesk.Revit.DB.View;

namespace RalneFen.RevitLayer
{
    public static class RevitUtilities
    {
        /// <summary>
        /// Full path of the assembly that contains this class; the folder beside it is derived
        /// once, on first use of the class.
        /// </summary>
        internal static string AddInPath = typeof(RevitUtilities).Assembly.Location;        
        internal static string AddInFolder = Path.GetDirectoryName(AddInPath);

        /// <summary>
        /// Gives false for null and for any exception raised while reading IsValidObject; otherwise
        /// it returns IsValidObject.
        /// </summary>
        public static bool isValid(Element element)
        {
            bool value = false;

            if (element == null)
                return value;

            try
            {
                value = element.IsValidObject;
            }
            catch
            {
                //element may have been deleted
                //or we are on modelling view or not valid either
                //so it was as much as we could abstract it
                //away to locate at onle point
            }

            return value;
        }

        /// <summary>
        /// Only compares the id with InvalidElementId and never looks it up in a document, so the
        /// id of a deleted element still gives true.
        /// </summary>
        public static bool isValid(ElementId elementId)
        {
            bool value = false;

            if (elementId == null)
                return value;

            try
            {
                bool isInvalid = elementId == ElementId.InvalidElementId;

                if (!isInvalid)
                    value = true;
            }
            catch
            {
                //element may have been deleted
                //or we are on modelling view or not valid either
                //so it was as much as we could abstract it
                //away to locate at onle point
            }

            return value;
        }

        public static bool isViewValid(View view)
        {
            return isViewValid(view, true);
        }

        /// <summary>
        /// Accepts plans, sections, engineering plans, drafting views and area plans, and accepts
        /// 3D views only when allow3D is set. Every other type, such as Elevation, Legend or
        /// DrawingSheet, gives false.
        /// </summary>
        public static bool isViewValid(View view, bool allow3D)
        {
            bool value = false;
            ViewType viewType = view.ViewType;

            switch (viewType)
            {
                case ViewType.FloorPlan:
                case ViewType.CeilingPlan:
                case ViewType.Section:
                case ViewType.EngineeringPlan:
                case ViewType.DraftingView:
                case ViewType.AreaPlan:
                    value = true;
                    break;
                case ViewType.ThreeD:
                    value = allow3D;
                    break;

                default:
                    value = false;
                    break;
            }


            return value;
        }

        /// <summary>
        /// Gives the same result as isViewValid(view, false).
        /// </summary>
        public static bool isViewValidNo3D(View view)
        {
            bool value = false;
            ViewType viewType = view.ViewType;

            switch (viewType)
            {
                case ViewType.FloorPlan:
                case ViewType.CeilingPlan:
                case ViewType.Section:
                case ViewType.EngineeringPlan:
                case ViewType.DraftingView:
                case ViewType.AreaPlan:
                    value = true;
                    break;
                default:
                    value = false;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Returns an unexecuted collector, so the document is queried only when the caller
        /// iterates it or adds more filters.
        /// </summary>
        public static FilteredElementCollector GetElementsByType(Document doc, Type elementType)
        {
            return new FilteredElementCollector(doc).OfClass(elementType);
        }

        /// <summary>
        /// Returns null when the element is null, when its parameter map cannot be read, or when no
        /// parameter has this name. InvalidOperationException from either read is logged and
        /// swallowed.
        /// </summary>
        public static Parameter GetParameterByDefinitionName(Element element, string name)
        {
            if (element == null)
                return null;

            ParameterMap ParameterMap = null;
            try
            {
                ParameterMap = element.ParametersMap;
            }
            catch (InvalidOperationException exception)
            {
                Logging.Logging.ForApp("RalneFen").LogException(exception);
                //Don't have to do anything, means paramter doesn't exist
            }

            if (ParameterMap == null)
                return null;

            Parameter parameterFound = null;
            // The Contains check comes first, so an absent name yields null without going through
            // the indexer.
            if (element.ParametersMap.Contains(name))
            {
                try
                {
                    parameterFound = element.ParametersMap[name];
                }
                catch (InvalidOperationException exception)
                {
                    Logging.Logging.ForApp("RalneFen").LogException(exception);
                    //Don't have to do anything, means paramter doesn't exist
                }
            }

            return parameterFound;
        }
        
        /// <summary>
        /// Maps the parameter's storage type to a boxed value: display string, int, converted
        /// double, string or element id number. A null parameter, a null result and an unset id all
        /// become DBNull.Value.
        /// </summary>
        public static object GetParameterValue(Parameter parameter)
        {
            if (parameter == null)
                return DBNull.Value;

            object value = null;
            switch (parameter.StorageType)
            {
                // For storage type None, the formatted value string is used.
                case StorageType.None:
                    value = parameter.AsValueString(); //parm.AsString() returs null if you have a integer as f.e display unit
                    break;

                case StorageType.Integer:
                    value = parameter.AsInteger();
                    break;

                case StorageType.Double:
                    double doubleValue = parameter.AsDouble();
                    // If the unit conversion throws InvalidOperationException, the raw internal
                    // double is returned after logging.
                    try
                    {
                        value = parameter.ConvertFromApi(doubleValue);
                    }
                    catch (InvalidOperationException exception)
                    {
                        Logging.Logging.ForApp("RalneFen").LogException(exception);
                        //Fallback if get engineering value fails, return double raw.
                        value = doubleValue;
                    }
                    break;

                case StorageType.String:
                    value = parameter.AsString();
                    break;

                case StorageType.ElementId:
                    // An id of -1 is InvalidElementId and becomes DBNull, while 1234 comes back as
                    // boxed int 1234.
                    int id = parameter.AsElementId().IntegerValue;
                    value = id != -1 ? (object)id : DBNull.Value;
                    break;
            }

            // A string parameter with no value returns null from AsString and ends up as DBNull
            // here.
            return value != null ? value : DBNull.Value;
        }

        /// <summary>
        /// Rotates the element about axes through its own location, then moves it. Angles are in
        /// radians, and rotations is read at indexes 0, 1 and 2 for X, Y and Z, so it needs at
        /// least three values.
        /// </summary>
        public static void TransformElement(Element element, XYZ move, double[] rotations)
        {
            if (element == null || element.Id == ElementId.InvalidElementId)
                return;

            Document document = element.Document;
            XYZ center = XYZ.Zero;

            // With no Location reported, a zero move is tried, then a Regenerate if still needed.
            // If Location stays null, the center remains the origin.
            if (element.Location == null)
            {
                ElementTransformUtils.MoveElement(element.Document, element.Id, XYZ.Zero);

                if (element.Location == null)
                    element.Document.Regenerate();
            }

            if (element.Location != null)
            {
                LocationPoint locationPoint = element.Location as LocationPoint;

                if (locationPoint != null)
                {
                    center = locationPoint.Point;
                }
                else
                {
                    LocationCurve locationCurve = element.Location as LocationCurve;

                    if (locationCurve != null)
                    {
                        // Start (0,0,0) and end (10,4,0) give a center of (5,2,0); for an arc this
                        // point is the chord midpoint, which lies off the arc.
                        XYZ curveStart = locationCurve.Curve.GetCurveStartPoint();
                        XYZ curveEnd = locationCurve.Curve.GetCurveEndPoint();

                        //Center of the curve, not exactly the same as regular center of a line.
                        center = curveStart.Add((curveEnd - curveStart).Multiply(.5));
                    }
                }
            }

            //Implements the Revit experience where first adjustments are done using left/right
            //then front/back And at last using up/down.
            Creation create = new Creation(document);

            // The order is Y, then Z, then X, and an angle that Util.Util.IsZero treats as zero is
            // skipped.
            if (!Util.Util.IsZero(rotations[1]))
                ElementTransformUtils.RotateElement(document, element.Id, create.CreateLineUnBound(center, XYZ.BasisY), rotations[1]);
            if (!Util.Util.IsZero(rotations[2]))
                ElementTransformUtils.RotateElement(document, element.Id, create.CreateLineUnBound(center, XYZ.BasisZ), rotations[2]);
            if (!Util.Util.IsZero(rotations[0]))
                ElementTransformUtils.RotateElement(document, element.Id, create.CreateLineUnBound(center, XYZ.BasisX), rotations[0]);

            // The translation comes after all rotations, so each axis passes through the center
            // found before the move.
            if (move.GetLength() > 0)
                ElementTransformUtils.MoveElement(document, element.Id, move);
        }

        /// <summary>
        /// Rotates all ids together about the caller's rotationOrigin in the same Y, Z, X order,
        /// which keeps their layout relative to each other. A null document or a null or empty
        /// collection leaves the model unchanged.
        /// </summary>
        public static void TransformElements(Document document, ICollection<ElementId> elements, XYZ move, double[] rotations, XYZ rotationOrigin)
        {
            if (document == null || elements == null || elements.Count == 0)
                return;

            if (!Util.Util.IsZero(rotations[1]))
                ElementTransformUtils.RotateElements(document, elements, Line.CreateUnbound(rotationOrigin, XYZ.BasisY), rotations[1]);
            if (!Util.Util.IsZero(rotations[2]))
                ElementTransformUtils.RotateElements(document, elements, Line.CreateUnbound(rotationOrigin, XYZ.BasisZ), rotations[2]);
            if (!Util.Util.IsZero(rotations[0]))
                ElementTransformUtils.RotateElements(document, elements, Line.CreateUnbound(rotationOrigin, XYZ.BasisX), rotations[0]);

            // Unlike the single-element version, the move is issued even when it is the zero
            // vector.
            ElementTransformUtils.MoveElements(document, elements, move);
        }
    }
}
