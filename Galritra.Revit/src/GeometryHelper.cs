/*
 * Pulls straight, referenced edges out of a Revit element's solid geometry and sorts them into two
 * lists by direction, for use as wireframe lines. GetGeometryLinesFromElement reads the element's
 * geometry with references computed and flattens its top-level objects through GetGeometryObjects.
 * It then hands each instance's transformed symbol geometry, or the element's own solids, to
 * GetGeometryLines. GetGeometryLines sorts each planar face's loop edges by whether they run along
 * the element's facing orientation or its Z orientation. It keeps the extreme edges of each loop
 * and drops lines whose position repeats one already kept, and the caller merges the two-list
 * results of every call.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Galritra.Revit
{
    static class GeometryHelper
    {
        /// <summary>
        /// Number of decimal places used when comparing direction components and cross-product
        /// lengths; edge positions are compared at 12 places instead.
        /// </summary>
        private const int ROUNDS = 6;

        /// <summary>
        /// Extract Solid Geometry of Element as Wireframe Lines
        /// </summary>
        internal static Collection<Collection<Line>> GetGeometryLinesFromElement(Element element, View view, RalneFen.Definitions.ElementInfoforView elementInfo)
        {
            // The result holds VerticalLines then HorizontalLines. Across all processed geometry,
            // each list receives, in order, the first and second inner collections returned by
            // GetGeometryLines.
            Collection<Line> VerticalLines = new Collection<Line>();
            Collection<Line> HorizontalLines = new Collection<Line>();
            try
            {
                // Holds the most recent instance so the solid branch has one to pass; it stays
                // null when a solid comes before any instance.
                GeometryInstance lastgInst = null;
                Autodesk.Revit.DB.Options options = new Autodesk.Revit.DB.Options();
                // References are needed because GetGeometryLines skips every edge whose Reference
                // is null.
                options.ComputeReferences = true;
                // With a view, that view's settings drive the geometry; without one, Fine detail
                // is forced.
                if (null != view)
                {
                    options.View = view;
                }
                else
                {
                    options.DetailLevel = ViewDetailLevel.Fine;
                }
                // A null geometry result becomes an empty list in GetGeometryObjects, so no lines
                // are produced rather than an exception.
                GeometryElement geomElem = element.get_Geometry(options);
                List<GeometryObject> geomelemts = GetGeometryObjects(geomElem);
                foreach (GeometryObject go in geomelemts)
                {
                    Solid solid = go as Solid;
                    GeometryInstance ginst = go as GeometryInstance;
                    if ((null != ginst))
                    {
                        lastgInst = ginst;

                        // Applying the instance transform puts edge coordinates in model space, so
                        // the Z and X/Y comparisons downstream work on placed positions.
                        GeometryElement ge2 = ginst.GetSymbolGeometry(ginst.Transform);
                        Collection<Collection<Line>> GeometryLinesCollection = GetGeometryLines(element, ginst, ge2, elementInfo);
                        // Index 0 of the result is the list GetGeometryLines builds under the name
                        // HorizontalLines; it is appended here to VerticalLines, and index 1 goes
                        // to HorizontalLines.
                        foreach (Line line in GeometryLinesCollection[0])
                        {
                            VerticalLines.Add(line);
                        }
                        foreach (Line line in GeometryLinesCollection[1])
                        {
                            HorizontalLines.Add(line);
                        }
                    }
                    else if ((null != solid) && VerticalLines.Count == 0 && HorizontalLines.Count == 0) // no group - empty Transform
                    {
                        // The whole top-level GeometryElement is passed, not the single solid, so
                        // one call covers every solid at this level. The empty-lists condition
                        // stops later solids from repeating that call once any line was found, but
                        // lets the next solid retry if this call returned nothing.
                        Collection<Collection<Line>> GeometryLinesCollection = GetGeometryLines(element, lastgInst, geomElem, elementInfo);
                        foreach (Line line in GeometryLinesCollection[0])
                        {
                            VerticalLines.Add(line);
                        }
                        foreach (Line line in GeometryLinesCollection[1])
                        {
                            HorizontalLines.Add(line);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return new Collection<Collection<Line>>() { VerticalLines, HorizontalLines };
        }
        /// <summary>
        /// Extract all Geometry Objects
        /// </summary>
        static List<GeometryObject> GetGeometryObjects(GeometryElement geometryElement)
        {
            // Only top-level objects are listed and instances are not expanded, which is why the
            // caller asks each instance for its symbol geometry.
            List<GeometryObject> geomelemts = new List<GeometryObject>();
            if (null == geometryElement)
            {
                return geomelemts;
            }
            // This reads objects until Current becomes null. An empty GeometryElement yields an
            // empty list.
            IEnumerator<GeometryObject> enumerator = geometryElement.GetEnumerator();
            enumerator.Reset();
            // The first MoveNext positions the enumerator on the first object; if it fails, the
            // element is empty.
            if (!enumerator.MoveNext())
                return geomelemts;
            do
            {
                geomelemts.Add(enumerator.Current);
                enumerator.MoveNext();
            }
            while (enumerator.Current != null);
            return geomelemts;
        }
        internal static Collection<Collection<Line>> GetGeometryLines(Element element, GeometryInstance ginst, GeometryElement ge, RalneFen.Definitions.ElementInfoforView elementInfo)
        {
            Collection<Collection<Line>> output = new Collection<Collection<Line>>();
            Collection<Line> VerticalLines = new Collection<Line>();
            Collection<Line> HorizontalLines = new Collection<Line>();
            // Edges are sorted by comparing their direction with these two vectors from
            // elementInfo, not with anything read from the geometry itself.
            XYZ FacingOrientation = elementInfo.FacingOrientation.GetXYZ();
            XYZ ZOrientation = elementInfo.ZOrientation.GetXYZ();
            try
            {
                List<GeometryObject> geomelemts = GetGeometryObjects(ge);
                foreach (GeometryObject go1 in geomelemts)
                {
                    Solid solid = go1 as Solid;
                    if (null != solid)
                    {
                        //this extracts the edges of the geometry instance using planar faces
                        if (solid.Edges.Size > 0)
                        {
                            foreach (Face face in solid.Faces)
                            {
                                PlanarFace pf = face as PlanarFace;
                                
                                // Non-planar faces are skipped, so their edges are gathered only
                                // through neighbouring planar faces.
                                if (null != pf)
                                {
                                    Edge eFrontLeft = null;
                                    Edge eFrontRight = null;
                                    Edge eBackLeft = null;
                                    Edge eBackRight = null;
                                    foreach (EdgeArray edgeArray in pf.EdgeLoops)
                                    {
                                        // Resetting here means the extreme edges are chosen within
                                        // one edge loop at a time, not across the whole face.
                                        eFrontLeft = null;
                                        eFrontRight = null;
                                        eBackLeft = null;
                                        eBackRight = null;
                                        for (int i = 0; i < edgeArray.Size; i++)
                                        {
                                            Edge edge = edgeArray[i];
                                            var edgecurve = edge.AsCurve();
                                            if (null != edgecurve)
                                            {
                                                var intersectionLine = edgecurve as Line;
                                                // Curved edges and edges without a reference are
                                                // ignored.
                                                if (null != edge.Reference && null != intersectionLine)
                                                {
                                                    //vertical lines
                                                    if (Math.Abs(Math.Round(intersectionLine.Direction.X, ROUNDS)) == Math.Abs(Math.Round(FacingOrientation.X, ROUNDS)) && Math.Abs(Math.Round(intersectionLine.Direction.Y, ROUNDS)) == Math.Abs(Math.Round(FacingOrientation.Y, ROUNDS)) && Math.Abs(Math.Round(intersectionLine.Direction.Z, ROUNDS)) == Math.Abs(Math.Round(FacingOrientation.Z, ROUNDS)) && Math.Round(intersectionLine.Direction.CrossProduct(FacingOrientation).GetLength(), ROUNDS) == 0)
                                                    {
                                                        // Component magnitudes matching at ROUNDS places
                                                        // plus a zero cross product mean the edge runs along
                                                        // FacingOrientation in either sense; for example,
                                                        // direction (0,-1,0) against facing (0,1,0) passes.
                                                        // The first matching edge seeds both slots.
                                                        if (eFrontLeft == null)
                                                        {
                                                            eFrontLeft = edge;
                                                        }
                                                        if (eBackLeft == null)
                                                        {
                                                            eBackLeft = edge;
                                                        }
                                                        var lineFrontLeft = eFrontLeft.AsCurve() as Line;
                                                        var lineBackLeft = eBackLeft.AsCurve() as Line;
                                                        // eFrontLeft ends with the lowest Origin.Z in the
                                                        // loop and eBackLeft with the highest. Because the
                                                        // first never sits above the second, an edge that
                                                        // lowers eFrontLeft cannot also raise eBackLeft, so
                                                        // the else loses no case.
                                                        if (lineFrontLeft.Origin.Z > intersectionLine.Origin.Z)
                                                        {
                                                            eFrontLeft = edge;
                                                        }
                                                        else if (lineBackLeft.Origin.Z < intersectionLine.Origin.Z)
                                                        {
                                                            eBackLeft = edge;
                                                        }
                                                    }//horizontal lines
                                                    else if (Math.Abs(Math.Round(intersectionLine.Direction.X, ROUNDS)) == Math.Abs(Math.Round(ZOrientation.X, ROUNDS)) && Math.Abs(Math.Round(intersectionLine.Direction.Y, ROUNDS)) == Math.Abs(Math.Round(ZOrientation.Y, ROUNDS)) && Math.Abs(Math.Round(intersectionLine.Direction.Z, ROUNDS)) == Math.Abs(Math.Round(ZOrientation.Z, ROUNDS)))
                                                    {
                                                        // Edges along ZOrientation are matched by component
                                                        // magnitudes only, with no cross-product check; the
                                                        // first such edge seeds both slots.
                                                        if (eFrontRight == null)
                                                        {
                                                            eFrontRight = edge;
                                                        }
                                                        if (eBackRight == null)
                                                        {
                                                            eBackRight = edge;
                                                        }
                                                        var lineFrontRight = eFrontRight.AsCurve() as Line;
                                                        var lineBackRight = eBackRight.AsCurve() as Line;
                                                        // An edge replaces eFrontRight when it is smaller in
                                                        // X or in Y. Only if that fails does it replace
                                                        // eBackRight, when it is larger in X or in Y. With
                                                        // mixed differences, such as lower X and higher Y,
                                                        // the front slot takes the edge.
                                                        if (lineFrontRight.Origin.X > intersectionLine.Origin.X || lineFrontRight.Origin.Y > intersectionLine.Origin.Y)
                                                        {
                                                            eFrontRight = edge;
                                                        }
                                                        else if (lineBackRight.Origin.X < intersectionLine.Origin.X || lineBackRight.Origin.Y < intersectionLine.Origin.Y)
                                                        {
                                                            eBackRight = edge;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        //Vertical Lines
                                        if (null != eFrontLeft)
                                        {
                                            // eBackLeft is always set together with eFrontLeft, so
                                            // it is non-null here as well. A line is added only if
                                            // no kept line shares its Origin.Z at 12 places,
                                            // leaving at most one line per height across every
                                            // face and loop in this call.
                                            var line = eFrontLeft.AsCurve() as Line;
                                            var zcoord = Math.Round(line.Origin.Z, 12);
                                            var findzCoord = false;
                                            foreach (var l in VerticalLines)
                                            {
                                                if (Math.Round(l.Origin.Z, 12) == zcoord)
                                                {
                                                    findzCoord = true;
                                                    break;
                                                }
                                            }
                                            if (!findzCoord)
                                            {
                                                VerticalLines.Add(line);
                                            }
                                            // The back edge goes through the same height test,
                                            // against a list that may already contain the front
                                            // edge; when front and back are the same edge, it is
                                            // not added twice.
                                            var line2 = eBackLeft.AsCurve() as Line;
                                            zcoord = Math.Round(line2.Origin.Z, 12);
                                            findzCoord = false;
                                            foreach (var l in VerticalLines)
                                            {
                                                if (Math.Round(l.Origin.Z, 12) == zcoord)
                                                {
                                                    findzCoord = true;
                                                    break;
                                                }
                                            }
                                            if (!findzCoord)
                                            {
                                                VerticalLines.Add(line2);
                                            }
                                        }
                                        //Horizontal Lines
                                        if (null != eFrontRight)
                                        {
                                            // eBackRight is set alongside eFrontRight, so both are
                                            // available below.
                                            var line = eFrontRight.AsCurve() as Line;
                                            var xcoord = Math.Round(line.Origin.X, 12);
                                            var ycoord = Math.Round(line.Origin.Y, 12);
                                            var findxyCoord = false;
                                            foreach (var l in HorizontalLines)
                                            {
                                                var keptXcoord = Math.Round(l.Origin.X, 12);
                                                var keptYcoord = Math.Round(l.Origin.Y, 12);
                                                // A candidate counts as a duplicate in four cases:
                                                // it has the same X and Y; FacingOrientation has no
                                                // X and the Y matches; it has no Y and the X
                                                // matches; or the magnitude of the offset's X/Y
                                                // ratio equals that of FacingOrientation's Y/X. For
                                                // facing (1,0,0), any kept line with the same X is a
                                                // duplicate. Equal Y values make the quotient
                                                // infinite or NaN, which matches no finite ratio.
                                                if ((xcoord == keptXcoord && ycoord == keptYcoord) || (Math.Round(FacingOrientation.X, ROUNDS) == 0 && ycoord == keptYcoord) || (Math.Round(FacingOrientation.Y, ROUNDS) == 0 && xcoord == keptXcoord) || Math.Abs((xcoord - keptXcoord) / (ycoord - keptYcoord)) == Math.Abs(Math.Round(FacingOrientation.Y, 12) / Math.Round(FacingOrientation.X, 12)))
                                                {
                                                    findxyCoord = true;
                                                    break;
                                                }
                                            }
                                            if (!findxyCoord)
                                            {
                                                HorizontalLines.Add(line);
                                            }
                                            // The back edge is checked the same way, against a
                                            // list that may now include the front edge.
                                            var line2 = eBackRight.AsCurve() as Line;
                                            xcoord = Math.Round(line2.Origin.X, 12);
                                            ycoord = Math.Round(line2.Origin.Y, 12);
                                            findxyCoord = false;
                                            foreach (var l in HorizontalLines)
                                            {
                                                var keptXcoord = Math.Round(l.Origin.X, 12);
                                                var keptYcoord = Math.Round(l.Origin.Y, 12);
                                                if ((xcoord == keptXcoord && ycoord == keptYcoord) || (Math.Round(FacingOrientation.X, ROUNDS) == 0 && ycoord == keptYcoord) || (Math.Round(FacingOrientation.Y, ROUNDS) == 0 && xcoord == keptXcoord) || Math.Abs((xcoord - keptXcoord) / (ycoord - keptYcoord)) == Math.Abs(Math.Round(FacingOrientation.Y, 12) / Math.Round(FacingOrientation.X, 12)))
                                                {
                                                    findxyCoord = true;
                                                    break;
                                                }
                                            }
                                            if (!findxyCoord)
                                            {
                                                HorizontalLines.Add(line2);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // HorizontalLines goes first and VerticalLines second; GetGeometryLinesFromElement
            // merges by this index order.
            output.Add(HorizontalLines);
            output.Add(VerticalLines);
            return output;
        }
    }
}
