/*
 * Measures the angle between two straight MEP curves in a working set, folded into 0 to 90 degrees
 * and rounded to a tenth. GetAngle runs the steps in order: check that the set holds exactly two
 * MEP curves, read each curve's location line, compute the angle, then test that both lines lie in
 * one plane. Every failed step, including non-coplanar lines, returns 90. The intermediate lines
 * and the angle live in fields shared between the steps.
 */
using System;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;

using Obsatia.Technics.Geometry;

using RalneFen.Util;

using Line = Autodesk.Revit.DB.Line;
using Point = Obsatia.Technics.Geometry.Point;

namespace RalneFen.Drawing.Segments
{
    public class SegmentToSegmentAngle
    {
        private ObjectFilter m_workingSet;
        private double m_degrees = 90;
        private Line m_line1;
        private Line m_line2;
        
        public double GetAngle(ObjectFilter workingSet)
        {
            m_workingSet = workingSet;
            if (!Valid())
            {
                return 90;
            }
            if (!GetLine1())
            {
                return 90;
            }
            // The using blocks dispose each Revit Line once the measurement ends, including on the
            // early returns.
            using (m_line1)
            {
                if (!GetLine2())
                {
                    return 90;
                }
                using (m_line2)
                {
                    GetAngle();
                    if (!InPlane())
                    {
                        return 90;
                    }
                    return m_degrees;
                }
            }
        }

        private bool Valid()
        {
            if (2 != m_workingSet.Count)
            {
                return false;
            }
            foreach(DrawingObject drawingObject in m_workingSet)
            {
                if(!drawingObject.IsMepCurve())
                {
                    return false;
                }
            }
            return true;
        }

        private bool GetLine1()
        {
            Element element = m_workingSet[0].GetElement();
            if (null == element)
            {
                return false;
            }
            m_line1 = GetLine(element);
            if (null == m_line1)
            {
                return false;
            }
            return true;
        }

        private bool GetLine2()
        {
            Element element = m_workingSet[1].GetElement();
            if (null == element)
            {
                return false;
            }
            m_line2 = GetLine(element);
            if (null == m_line2)
            {
                return false;
            }
            return true;
        }

        private Line GetLine(Element element)
        {
            // Elements without a curve location, or whose curve is not a straight Line such as an
            // arc, give null and make GetAngle return 90.
            LocationCurve locationCurve = element.Location as LocationCurve;
            if (null == locationCurve)
            {
                return null;
            }
            return locationCurve.Curve as Line;
        }

        private void GetAngle()
        {
            XYZ first = m_line1.Direction;
            XYZ second = m_line2.Direction;
            // AngleTo gives 0 to pi radians between the two direction vectors, independent of
            // their lengths.
            double radians = first.AngleTo(second);
            m_degrees = Math.Round(radians * 180 / Math.PI, 1);
            // Direction vectors ignore which way a segment was drawn, so angles above 90 are
            // folded: 2.356 radians becomes 135.0 degrees and then 45.
            if (m_degrees > 90)
            {
                m_degrees = 180 - m_degrees;
            }
            if (m_degrees < 1)
            {
                m_degrees = 0;
            }
        }

        private bool InPlane()
        {
            Point p0 = Util.Util.XYZ2MPoint(m_line1.Origin);
            Point p1 = Util.Util.XYZ2MPoint(m_line2.Origin);
            Vector v1 = Util.Util.XYZ2Vector(m_line1.Direction);
            Vector v2 = Util.Util.XYZ2Vector(m_line2.Direction);
            double distance = new InfiniteLine(p0, v1).GetDistanceTo(p1);

            // For parallel lines the cross product is near zero and gives no usable plane normal.
            // Instead, the second origin must lie on the first line within Util.EqualPoint,
            // meaning the segments must be collinear.
            if (0 == m_degrees)
            {
                return distance < Util.Util.EqualPoint;
            }

            // The cross product is normal to both directions, so the plane through the first
            // origin with that normal contains the first line. The lines share a plane when the
            // second origin lies on it within Util.EqualPoint.
            Vector vcross = v1.CrossProduct(v2);
            distance = new InfinitePlane(p0, vcross).DistanceTo(p1);
            return distance < Util.Util.EqualPoint;
        }
    }
}
