/*
 * Holds the state and geometry shared by interactive slope edits: the pickable drawing objects,
 * the slope change being built, and the top and bottom levels of the moving connector. A derived
 * class fills the node map, then calls GetRotationSet before the pick methods, since picks are
 * filtered by and looked up in that set. Connector extents come from the connector level plus or
 * minus a tilt-dependent offset. RelativeDistance uses them to work out how far to shift a level
 * so that tops or bottoms line up with a picked part. SetSlope seeds the change from an existing
 * pipe or duct slope.
 */
using System;
using System.Collections.ObjectModel;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using RalneFen.Definitions;
using RalneFen.Drawing.Absolute;
using RalneFen.Drawing.Parts;
using RalneFen.General.Resources;
using RalneFen.Revit20xx;
using RalneFen.RevitLayer;
using RalneFen.SolutionBuilder.Definitions.Solution;
using RalneFen.Util;

namespace RalneFen.Drawing.Sloping
{
    public class SlopeHelperBase
    {
        /// <summary>
        /// Objects the user may pick. GetRotationSet rebuilds it from m_nodeMap, and it serves both
        /// as the pick filter and as a lookup by element id.
        /// </summary>
        protected ObjectFilter m_rotationSet = new ObjectFilter();
        protected UIDocument m_uiDocument;

        protected NodeObjectCollection m_nodeMap = new NodeObjectCollection();
        protected SlopeChange m_slopeChange = new SlopeChange();
        /// <summary>
        /// Upper and lower levels of the moving connector, set by the derived class and read by
        /// RelativeDistance. They stay 0 until set.
        /// </summary>
        protected double m_topLevel;
        protected double m_bottomLevel;

        protected void GetRotationSet()
        {
            // Cleared first so repeated runs do not accumulate objects from earlier node maps.
            m_rotationSet.Clear();
            foreach (NodeObject nodeObject in m_nodeMap)
            {
                m_rotationSet.Add(nodeObject.Object);
            }
        }

        /// <summary>
        /// select a turning point
        /// </summary>
        protected bool SelectTurningConnector()
        {
            string rotationPoint = RalneFenResourceManager.GetResourceString("SelectTurningConnector");

            try
            {
                Reference reference = m_uiDocument.Selection.PickObject(
                    ObjectType.Element,
                    m_rotationSet,
                    rotationPoint);
                if (null == reference)
                {
                    return false;
                }
                // The filter already limits the pick, but the id is checked again before indexing
                // the set.
                if (!m_rotationSet.Contains(reference.ElementId))
                {
                    return false;
                }
                DrawingObject drawingObject = m_rotationSet[reference.ElementId];
                if (null == drawingObject)
                {
                    return false;
                }
                XYZ mousePosition = reference.GlobalPoint;
                // Of the element's connectors, the one nearest the clicked point becomes the
                // turning point.
                Connector rvtConnector = GetNearestConnector(drawingObject, mousePosition);
                if (null == rvtConnector)
                {
                    return false;
                }
                // find corresponding RalneFen element
                ElementNode elementNode = m_nodeMap.FindElementNode(reference.ElementId);
                if (null == elementNode)
                {
                    return false;
                }
                // fill slopeChange
                m_slopeChange.StartNodeId = elementNode.NodeId;
                // StartNodeId is already set at this point, so a failed port lookup returns false
                // with StartNodeId filled but StartPort unchanged.
                int port = ConnectorTranslater.GetElementConnectorPort(rvtConnector, elementNode);
                if (0 == port)
                {
                    return false;
                }
                m_slopeChange.StartPort = port;
                // BeginLevel is the connector origin's Z passed through F2m, the same conversion
                // used for every level in these classes.
                m_slopeChange.BeginLevel = Util.Util.F2m(rvtConnector.Origin.Z);

                return true;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // cancelled with esc
                return false;
            }
        }

        /// <summary>
        /// A linear scan keeps the connector whose origin is closest to the position. Only a
        /// strictly smaller distance replaces the current one, so for distances 0.4, 0.2 and 0.2
        /// the second connector wins. An object without connectors yields null.
        /// </summary>
        protected static Connector GetNearestConnector(DrawingObject drawingObject, XYZ position)
        {
            bool firstConnector = true;
            double distanceToNearest = 0;
            Connector nearest = null;
            foreach (Connector connector in drawingObject.GetConnectors())
            {
                if (firstConnector)
                {
                    firstConnector = false;
                    distanceToNearest = position.DistanceTo(connector.Origin);
                    nearest = connector;
                }
                else
                {
                    double distanceTemp = position.DistanceTo(connector.Origin);
                    if (distanceTemp < distanceToNearest)
                    {
                        distanceToNearest = distanceTemp;
                        nearest = connector;
                    }
                }
            }
            return nearest;
        }

        /// <summary>
        /// Selects which extents RelativeDistance compares: top of fixed with bottom of passing,
        /// top with top, or bottom with bottom.
        /// </summary>
        private enum RelativeDistanceOrientation
        {
            TopBottom,
            TopTop,
            BottomBottom
        }
        /// <summary>
        /// Lets the user pick a connector. Without flags, it adopts the picked connector's level.
        /// With above or under, it adds the top-to-top or bottom-to-bottom difference between the
        /// picked part and the moving connector, and above wins when both are set. For example, a
        /// picked top of 3.3 and a stored top of 3.05 add 0.25. Returns false after a message when
        /// nothing is picked.
        /// </summary>
        protected bool AskLevelLike(ref double level, bool above, bool under)
        {
            ModelingHelper modelingHelper = new ModelingHelper(m_uiDocument);
            Connector rvtConnector = modelingHelper.SelectConnectorByUI(
                RalneFenResourceManager.GetResourceString("SelectConnector"), false);
            if (null == rvtConnector)
            {
                System.Windows.Forms.MessageBox.Show(RalneFenResourceManager.GetResourceString("NoPartSelected"));
                return false;
            }
            if (above || under)
            {
                // The moving collection stays empty, so RelativeDistance measures the picked part
                // against m_topLevel and m_bottomLevel.
                Collection<DrawingObject> existing = new Collection<DrawingObject>{new DrawingObject(rvtConnector.Owner.Id)};
                Collection<DrawingObject> moving = new Collection<DrawingObject>();
                if (above)
                {
                    level += RelativeDistance(existing, moving, RelativeDistanceOrientation.TopTop);
                }
                else
                {
                    level += RelativeDistance(existing, moving, RelativeDistanceOrientation.BottomBottom);
                }
            }
            else
            {
                // get level
                level = Util.Util.F2m(rvtConnector.Origin.Z);
            }
            return true;
        }

        protected bool AskLevelHeigher(ref double level, double selectedValue)
        {
            return AskLevelRelative(true, ref level, selectedValue);
        }

        protected bool AskLevelLower(ref double level, double selectedValue)
        {
            return AskLevelRelative(false, ref level, selectedValue);
        }

        /// <summary>
        /// Adds or subtracts selectedValue from level and always returns true. AskLevelHeigher and
        /// AskLevelLower fix the direction.
        /// </summary>
        protected bool AskLevelRelative(bool heigher, ref double level, double selectedValue)
        {
            if (heigher)
            {
                level = level + selectedValue;
            }
            else
            {
                level = level - selectedValue;
            }
            return true;
        }

        /// <summary>
        /// Returns fixedLevel minus passingLevel, the amount to add so the passing extent lands on
        /// the fixed one. When first is empty, second supplies the passing extent and a stored
        /// level is fixed. Otherwise first supplies the fixed extent, a stored level is the passing
        /// one, and second is not read. Both empty gives 0.
        /// </summary>
        private double RelativeDistance(Collection<DrawingObject> first, Collection<DrawingObject> second, RelativeDistanceOrientation orientation)
        {
            bool onlySecond = (1 > first.Count);
            if (onlySecond && (1 > second.Count))
            {
                // something wrong, don't move it!
                return 0;
            }
            BoundingBoxXYZ noExtents = new BoundingBoxXYZ();
            double fixedLevel, passingLevel;
            if (onlySecond)
            {
                BoundingBoxXYZ passingExtents = GetExtents(second);
                if (passingExtents == noExtents)
                {
                    System.Windows.Forms.MessageBox.Show(RalneFenResourceManager.GetResourceString("NoHorizontalConnector"));
                    return 0;
                }
                if (RelativeDistanceOrientation.TopBottom == orientation)
                {
                    fixedLevel = m_topLevel;
                    passingLevel = passingExtents.Min.Z;
                }
                else if (RelativeDistanceOrientation.TopTop == orientation)
                {
                    fixedLevel = m_topLevel;
                    passingLevel = passingExtents.Max.Z;
                }
                else
                {
                    fixedLevel = m_bottomLevel;
                    passingLevel = passingExtents.Min.Z;
                }
            }
            else
            {
                BoundingBoxXYZ fixedExtents = GetExtents(first);
                if (fixedExtents == noExtents)
                {
                    System.Windows.Forms.MessageBox.Show(RalneFenResourceManager.GetResourceString("NoHorizontalConnector"));
                    return 0;
                }
                if (RelativeDistanceOrientation.TopBottom == orientation)
                {
                    fixedLevel = fixedExtents.Max.Z;
                    passingLevel = m_bottomLevel;
                }
                else if (RelativeDistanceOrientation.TopTop == orientation)
                {
                    fixedLevel = fixedExtents.Max.Z;
                    passingLevel = m_topLevel;
                }
                else
                {
                    fixedLevel = fixedExtents.Min.Z;
                    passingLevel = m_bottomLevel;
                }
            }
            return fixedLevel - passingLevel;
        }

        /// <summary>
        /// Merges the connector extents of every object in the set by taking the per-axis minimum
        /// of Min and maximum of Max. An empty set returns a new default box.
        /// </summary>
        private BoundingBoxXYZ GetExtents(Collection<DrawingObject> set)
        {
            BoundingBoxXYZ retValue = new BoundingBoxXYZ();
            bool first = true;
            foreach (DrawingObject drawingObject in set)
            {
                BoundingBoxXYZ extents = GetConnectorExtents(drawingObject);
                if (first)
                {
                    first = false;
                    retValue = extents;
                }
                else
                {
                    retValue.Min = AddMinExtents(retValue.Min, extents.Min);
                    retValue.Max = AddMaxExtents(retValue.Max, extents.Max);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Applies the same merge over one object's connectors, so the box spans the lowest bottom
        /// to the highest top of its connectors.
        /// </summary>
        protected static BoundingBoxXYZ GetConnectorExtents(DrawingObject drawingObject)
        {
            BoundingBoxXYZ retValue = new BoundingBoxXYZ();
            bool first = true;
            foreach (Connector connector in drawingObject.GetConnectors())
            {
                BoundingBoxXYZ extents = GetConnectorExtents(connector);
                if (first)
                {
                    first = false;
                    retValue = extents;
                }
                else
                {
                    retValue.Min = AddMinExtents(retValue.Min, extents.Min);
                    retValue.Max = AddMaxExtents(retValue.Max, extents.Max);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Example: a connector at level 3.0 with offset 0.1 gives a box from Z 2.9 to 3.1. X and Y
        /// are always 0, so merged boxes vary only in Z.
        /// </summary>
        private static BoundingBoxXYZ GetConnectorExtents(Connector rvtConnector)
        {
            double level = Util.Util.F2m(rvtConnector.Origin.Z);
            double offset = GetOffset(rvtConnector);

            BoundingBoxXYZ retValue = new BoundingBoxXYZ();
            retValue.Max = new XYZ(0, 0, level + offset);
            retValue.Min = new XYZ(0, 0, level - offset);
            return retValue;
        }

        /// <summary>
        /// Estimates the vertical half extent of a connector profile. BasisZ is the connector axis,
        /// and its horizontal length is 1 for a horizontal connector and near 0 for a vertical one.
        /// Below 0.01 the offset is 0. A round profile scales the converted radius by that length,
        /// so a horizontal round connector of radius 0.05 gives 0.05.
        /// </summary>
        protected static double GetOffset(Connector rvtConnector)
        {
            XYZ basisZ = rvtConnector.CoordinateSystem.BasisZ;
            double horizontalProjection = Math.Sqrt(basisZ.X * basisZ.X + basisZ.Y * basisZ.Y);
            if (horizontalProjection < 0.01)
            {
                return 0;
            }
            switch (rvtConnector.Shape)
            {
                case ConnectorProfileType.Round:
                    return horizontalProjection * Util.Util.F2m(rvtConnector.Radius);
                case ConnectorProfileType.Rectangular:
                case ConnectorProfileType.Oval:
                    {
                        // For rectangular and oval profiles, half width and half height are weighted by how
                        // far their axes tilt toward Z and then combined.
                        double a = rvtConnector.CoordinateSystem.BasisX.Z * Util.Util.F2m(rvtConnector.Width) / 2;
                        double b = rvtConnector.CoordinateSystem.BasisY.Z * Util.Util.F2m(rvtConnector.Height) / 2;
                        // Example: BasisY pointing up, BasisX level and converted height 0.4 give
                        // a = 0, b = 0.2 and an offset of 0.2.
                        return Math.Sqrt(a * a + b * b);
                    }
                // Other profile shapes contribute no vertical extent.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns the componentwise minimum of two points via a double array; AddMaxExtents is the
        /// matching maximum.
        /// </summary>
        private static XYZ AddMinExtents(XYZ basePoint, XYZ point)
        {
            double[] array = Util.Util.XYZ2Double(basePoint);
            if (point.X < array[0])
            {
                array[0] = point.X;
            }
            if (point.Y < array[1])
            {
                array[1] = point.Y;
            }
            if (point.Z < array[2])
            {
                array[2] = point.Z;
            }
            return Util.Util.Double2XYZ(array);
        }

        private static XYZ AddMaxExtents(XYZ basePoint, XYZ point)
        {
            double[] array = Util.Util.XYZ2Double(basePoint);
            if (point.X > array[0])
            {
                array[0] = point.X;
            }
            if (point.Y > array[1])
            {
                array[1] = point.Y;
            }
            if (point.Z > array[2])
            {
                array[2] = point.Z;
            }
            return Util.Util.Double2XYZ(array);
        }

        protected bool RemoveSlope()
        {
            m_slopeChange.Slope = 0;
            return true;
        }

        /// <summary>
        /// Seeds the slope from the first MEP curve in set order whose slope GetSlope accepts, and
        /// reports whether one was found. Otherwise the slope stays 0.
        /// </summary>
        protected bool SetSlope()
        {
            m_slopeChange.Slope = 0;
            foreach (DrawingObject drawingObject in m_rotationSet)
            {
                if (drawingObject.IsMepCurve())
                {
                    double slope = GetSlope(drawingObject);
                    if (0 != slope)
                    {
                        m_slopeChange.Slope = slope;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the pipe or duct slope parameter and accepts only magnitudes strictly between
        /// 0.0001 and 0.1. For example, 0.02 is returned, while 0.00005 or 0.25 give 0, as do MEP
        /// curves that are neither pipe nor duct.
        /// </summary>
        private static double GetSlope(DrawingObject segmentObject)
        {
            double retValue = 0;
            if (segmentObject.Element is Pipe)
            {
                retValue = segmentObject.Element.GetParameter(RevitBuiltInParameter.RBS_PIPE_SLOPE).AsDouble();
            }
            if (segmentObject.Element is Duct)
            {
                retValue = segmentObject.Element.GetParameter(RevitBuiltInParameter.RBS_DUCT_SLOPE).AsDouble();
            }
            if (Math.Abs(retValue) > 0.0001 &&
                Math.Abs(retValue) < 0.1)
            {
                return retValue;
            }
            return 0;
        }
    }
}
