using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using RalneFen.Util;
using RalneFen.RevitLayer;
using RalneFen.General;
using RalneFen.General.Resources;


namespace RalneFen.Visualisation
{
    using Util = RalneFen.Util.Util;

    /// <summary>
    /// Simple class to create solids by modelcurves.
    /// 
    /// The drawing is done with a global transformation in mind.
    /// When adding a profile arc, the starting angle begins at the X-axis and the end angle 
    /// has an orientation conforming to the right hand rule. When an arc is drawn, it is 
    /// dependent on the transformation provided.
    /// 
    /// All values in [ft]
    /// </summary>
    public class SolidComposer
    {
        private Autodesk.Revit.Creation.FamilyItemFactory m_creationFamily;
        private Autodesk.Revit.ApplicationServices.Application m_application;
        private Creation m_rvtCreation;
        private Document m_workingDocument;
        private Autodesk.Revit.Creation.Application m_creationApp;

        /// <summary>
        /// Provides the created profile for inspection.
        /// </summary>
        public CurveArrArray CreatedProfile { get { return m_createdProfile; } }
        private CurveArrArray m_createdProfile = new CurveArrArray();

        /// <summary>
        /// Allows to set the profile from outside this class.
        /// </summary>
        /// <param name="profileToSet"></param>
        public void SetProfile(CurveArrArray profileToSet)
        {
            m_createdProfile = profileToSet;
        }
        /// <summary>
        /// If true, the modelcurves drawn will be visible in Revit.
        /// Do not forget to set the createPlane first before drawing!
        /// </summary>
        public bool DoDebug { get; set; }

        /// <summary>
        /// Gets or sets the visibilty of the GenericForm in the different kind of views.
        /// By default, all is visible.
        /// </summary>
        public FamilyElementVisibility FamilyElementVisibility
        {
            get { return m_familyElementVisibility; }
            set { m_familyElementVisibility = value; }
        }
        private  FamilyElementVisibility m_familyElementVisibility = new FamilyElementVisibility(FamilyElementVisibilityType.Model);

        /// <summary>
        /// Gets or sets the subcategory of the model.
        /// </summary>
        public GraphicsStyle SubCategory
        {
            get { return m_subCategory; }
            set { m_subCategory = value;}
        }
        private GraphicsStyle m_subCategory;

        /// <summary>
        /// The path used for both the extrusion as the profile plane.
        /// </summary>
        public CurveArray CreatedPath { get { return path; } }
        private CurveArray path = new CurveArray();

        private double[] xAxisProfile = new double[3];
        private CurveArray m_singleProfile = new CurveArray();

        private double taperAngle;
        private double angleOfRevolution;

        private double offsetX;
        private double offsetY;
        private double offsetZ;

        private Autodesk.Revit.DB.Plane m_profilePlane;
        private ReferencePlane m_referencePlaneStart;
        private ReferencePlane m_referencePlaneEnd;

        private Autodesk.Revit.Creation.FamilyItemFactory CreationFamily
        {
            get { return m_creationFamily; }
        }

        /// <summary>
        /// Constructor creation class
        /// </summary>
        /// <param name="application"></param>
        /// <param name="document"></param>
        public SolidComposer(Autodesk.Revit.ApplicationServices.Application application, Autodesk.Revit.DB.Document document)
        {
            m_application = application;
            m_creationApp = application.Create;
            m_workingDocument = document;
            m_rvtCreation = new Creation(document);
            // m_creationFamily is only assigned for family documents. For any other document it
            // stays null, and every method that creates family elements through it depends on
            // that.
            if (document != null && document.IsFamilyDocument)
            {
                m_creationFamily = document.FamilyCreate;
            }

            // The default profile plane is the XY plane through the origin. xAxisProfile starts as
            // (0, 0, 1) to match its normal.
            m_profilePlane = baseLess.CreatePlane(XYZ.BasisZ, XYZ.Zero);
            SetDefaultVisibility();

            xAxisProfile[0] = 0.0;
            xAxisProfile[1] = 0.0;
            xAxisProfile[2] = 1.0;
        }

        ~SolidComposer()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed = false;
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Disposing only empties the profile list. Elements created in the document are
                // not affected.
                if (disposing && m_createdProfile != null) { m_createdProfile.Clear(); }

                disposed = true;
            }
        }

        private void SetDefaultVisibility()
        {
            // By default the form is shown at every detail level and in every view direction.
            m_familyElementVisibility = new FamilyElementVisibility(FamilyElementVisibilityType.Model);
            m_familyElementVisibility.IsShownInCoarse = true;
            m_familyElementVisibility.IsShownInMedium = true;
            m_familyElementVisibility.IsShownInFine = true;
            m_familyElementVisibility.IsShownInFrontBack = true;
            m_familyElementVisibility.IsShownInLeftRight = true;
            m_familyElementVisibility.IsShownInPlanRCPCut = true;
            m_familyElementVisibility.IsShownInTopBottom = true;
        }

        /// <summary>
        /// Sets the vertical axis of the profile plane.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public void SetProfileXAxis(double x, double y, double z)
        {
            xAxisProfile[0] = x; xAxisProfile[1] = y; xAxisProfile[2] = z;
            XYZ normal = new XYZ(x, y, z).Normalize();
            m_profilePlane = baseLess.CreatePlane(normal, XYZ.Zero);
        }

        /// <summary>
        /// Sets the angle of revolution for the revolved geometry.
        /// This angle is in degrees.
        /// </summary>
        /// <param name="angle"></param>
        public void SetAngleOfRevolution(double angle)
        {
            angleOfRevolution = angle;
        }

        /// <summary>
        /// Sets the taper angle for the blend.
        /// This angle is the same as the angle on a hydrometrical profile.
        /// It is in degrees.
        /// </summary>
        /// <param name="angle"></param>
        public void SetTaperAngle(double angle)
        {
            taperAngle = angle;
        }

        /// <summary>
        /// Sets the profile as a circle. Use this for pipes.
        /// This command erases the previous profile.
        /// </summary>
        /// <param name="radius"></param>
        public void SetCircleProfile(double radius)
        { SetCircleProfile(radius, false); }

        /// <summary>
        /// Sets the profile as a circle. Use this for pipes.
        /// </summary>
        /// <param name="radius"></param>
        /// <param name="addProfile"></param>
        public void SetCircleProfile(double radius, bool addProfile)
        {
            if (!addProfile)
            {
                m_createdProfile = new CurveArrArray();
            }

            if (radius <= 0)
            {
                ErrorHandling.ShowDefaultError(RalneFenResourceManager.GetResourceString("DiameterZero"));
            }

            // The offset is moved into the plane origin only while that origin is still at zero. A
            // plane that already has an origin, for example from SetProfilePlane, keeps its own
            // origin and the offset is not added again.
            if (offsetX != 0 || offsetY != 0 || offsetZ != 0)
            {
                if (m_profilePlane.Origin.IsZeroLength())
                {
                    m_profilePlane = baseLess.CreatePlane(m_profilePlane.Normal, new mXYZ(offsetX, offsetY, offsetZ).ToXYZ());
                }
            }

            CurveArray tempCurveArray = m_creationApp.NewCurveArray();
            // The circle is made of two half arcs, 0 to π and π to 2π, on the same plane and with
            // the same radius. Their end points meet, so the two curves form one closed loop. The
            // radius passes through Util.m2F before the arcs are built.
            Arc firstHalfArc = m_rvtCreation.CreateArc(m_profilePlane, Util.m2F(radius), 0, Math.PI);
            if (DoDebug)
            {
                // The debug arcs are drawn with the unconverted radius; AddModelArc converts it
                // and adds the profile plane origin itself.
                AddModelArc(new mXYZ(offsetX, offsetY, offsetZ), radius, 0, Math.PI);
            }

            tempCurveArray.Append(firstHalfArc);

            Arc secondHalfArc = m_rvtCreation.CreateArc(m_profilePlane, Util.m2F(radius), Math.PI, 2.0 * Math.PI);
            if (DoDebug)
            {
                AddModelArc(new mXYZ(offsetX, offsetY, offsetZ), radius, Math.PI, 2.0 * Math.PI);
            }

            tempCurveArray.Append(secondHalfArc);

            // Both halves go into one CurveArray, so together they count as a single loop of the
            // profile. With addProfile true this loop is added after any existing loops.
            m_createdProfile.Append(tempCurveArray);
        }

        /// <summary>
        /// Sets the profile from a by referencing variables.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="aantal"></param>
        public void SetPolyLineProfile(double[] x, double[] y, int aantal)
        {
            // A bulge array of all zeros makes every segment a straight line. Its length equals
            // aantal, so the closing segment also finds its entry.
            double[] bulge = new double[aantal];
            SetPolyLineProfile(x, y, bulge, aantal);
        }

        /// <summary>
        /// Sets the profile from a by referencing variables.
        /// This method allows also for arcs.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="bulge"></param>
        /// <param name="aantal"></param>
        public void SetPolyLineProfile(double[] x, double[] y, double[] bulge, int aantal)
        {
            m_createdProfile = new CurveArrArray();
            CurveArray tempCurveArray = new CurveArray();

            // The transform is built from the plane normal only and rotates the 2D input points
            // into the profile plane. The offset is added after rotation, so it is a translation
            // in global coordinates.
            Transform transform = TransformBuilder.GetTransForm(XYZ.Zero, m_profilePlane.Normal);
            XYZ offset = new mXYZ(offsetX, offsetY, offsetZ).ToXYZ();

            // Segment i runs from point i to point i+1. The closing segment from the last point
            // back to the first is handled separately below, so the loop stops one short.
            for (int i = 0; i < aantal - 1; i++)
            {
                mXYZ pt1 = new mXYZ(x[i], y[i], 0.0);
                mXYZ pt2 = new mXYZ(x[i + 1], y[i + 1], 0.0);

                // The distance is measured on the untransformed 2D points against Util.EqualPoint.
                // Coincident consecutive points produce no curve, and their bulge entry is
                // ignored.
                if (pt1.DistanceTo(pt2) >= Util.EqualPoint)
                {
                    XYZ startPt = transform.OfPoint(pt1.ToXYZ()).Add(offset);
                    XYZ endPt = transform.OfPoint(pt2.ToXYZ()).Add(offset);

                    // A non-zero bulge[i] turns segment i into an arc through a point that
                    // Util.CalculatePointOnArc derives from the two end points and the bulge. That
                    // point is transformed like the end points, so all three lie in the profile
                    // plane.
                    if (!(bulge[i]).Equals(0.0))
                    {
                        mXYZ center = Util.CalculatePointOnArc(pt1, pt2, bulge[i]);
                        XYZ midPt = transform.OfPoint(center.ToXYZ()).Add(offset);

                        Autodesk.Revit.DB.Arc currentArc = m_rvtCreation.CreateArc(startPt, endPt, midPt);
                        tempCurveArray.Append(currentArc);
                    }
                    else
                    {
                        Autodesk.Revit.DB.Line currentLine = m_rvtCreation.CreateLineBound(startPt, endPt);
                        tempCurveArray.Append(currentLine);
                    }
                }
            }

            // This closes the loop from the last point back to the first, using bulge[aantal - 1].
            // The bulge array therefore needs at least aantal entries. When the last point equals
            // the first, no closing curve is added.
            mXYZ pt3 = new mXYZ(x[aantal - 1], y[aantal - 1], 0.0);
            mXYZ pt4 = new mXYZ(x[0], y[0], 0.0);
            if (pt3.DistanceTo(pt4) >= Util.EqualPoint)
            {
                XYZ startPt = transform.OfPoint(pt3.ToXYZ()).Add(offset);
                XYZ endPt = transform.OfPoint(pt4.ToXYZ()).Add(offset);

                if (!(bulge[aantal - 1]).Equals(0.0))
                {
                    mXYZ center = Util.CalculatePointOnArc(pt3, pt4, bulge[aantal - 1]);
                    XYZ midPt = transform.OfPoint(center.ToXYZ()).Add(offset);

                    Autodesk.Revit.DB.Arc currentArc = m_rvtCreation.CreateArc(startPt, endPt, midPt);
                    tempCurveArray.Append(currentArc);
                }
                else if (startPt.DistanceTo(endPt) >= Util.EqualPointF)
                {
                    Autodesk.Revit.DB.Line currentLine = m_rvtCreation.CreateLineBound(startPt, endPt);
                    tempCurveArray.Append(currentLine);
                }
            }

            m_createdProfile.Append(tempCurveArray);
        }

        /// <summary>
        /// Sets the profile from a list of points. The normal of the profile plane is defined by the first 3 points.
        /// This method can be used for creating cross sections from xlt.
        /// </summary>
        /// <param name="pointList"></param>
        public void SetPolyLineProfile(IList<mXYZ> pointList)
        {
            m_createdProfile = new CurveArrArray();
            if (pointList == null || pointList.Count == 0)
            {
                return;
            }

            //Build a new pointlist with the offset added
            XYZ offset = new mXYZ(offsetX, offsetY, offsetZ).ToXYZ();
            IList<XYZ> revisedPointList = new List<XYZ>();
            foreach (mXYZ point in pointList)
            {
                revisedPointList.Add(point.ToXYZ().Add(offset));
            }

            //Curvearray
            CurveArray tempCurveArray = new CurveArray();
            // This overload does not close the loop and applies no plane transform. Points are
            // only shifted by the offset and joined in order. A closed profile needs the first
            // point repeated at the end.
            for (int i = 0; i < revisedPointList.Count - 1; i++)
            {
                // Consecutive points closer than Util.EqualPointF are skipped. The next segment
                // then starts from the skipped point, not from the last point that was used.
                if (revisedPointList[i].DistanceTo(revisedPointList[i + 1]) < Util.EqualPointF)
                {
                    continue; //Too close together
                }
                tempCurveArray.Append(m_rvtCreation.CreateLineBound(revisedPointList[i], revisedPointList[i + 1]));
            }
            m_createdProfile.Append(tempCurveArray);
        }

        /// <summary>
        /// Sets the profile as a rectangle.
        /// This command erases the previous profile.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetRectangleProfile(double width, double height)
        { SetRectangleProfile(width, height, false); }

        /// <summary>
        /// Sets the profile as a rectangle. This command erases the previous profile.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="addProfile"></param>
        public void SetRectangleProfile(double width, double height, bool addProfile)
        {
            if (!addProfile)
            {
                m_createdProfile = new CurveArrArray();
            }
            // A zero width or height adds nothing. Without addProfile the profile is left empty,
            // because it was already reset above.
            if (height.Equals(0.0) || width.Equals(0.0))
            {
                return;
            }
            XYZ offset = new mXYZ(offsetX, offsetY, offsetZ).ToXYZ();

            CurveArray tempCurveArray = new CurveArray();

            // The rectangle is centred on the origin, with corners counter-clockwise from
            // bottom-left. Example: width 2, height 1 gives (-1,-0.5), (1,-0.5), (1,0.5), (-1,0.5)
            // before transform and offset.
            XYZ p1 = new mXYZ(-width / 2.0, -height / 2.0, 0.0).ToXYZ();
            XYZ p2 = new mXYZ(width / 2.0, -height / 2.0, 0.0).ToXYZ();
            XYZ p3 = new mXYZ(width / 2.0, height / 2.0, 0.0).ToXYZ();
            XYZ p4 = new mXYZ(-width / 2.0, height / 2.0, 0.0).ToXYZ();

            if (m_profilePlane != null)
            {
                // This transform uses both XVec and Normal of the profile plane, so the width runs
                // along the plane's X direction.
                Transform trans = TransformBuilder.GetTransForm(XYZ.Zero, m_profilePlane.XVec, m_profilePlane.Normal);
                p1 = trans.OfPoint(p1); p2 = trans.OfPoint(p2); p3 = trans.OfPoint(p3); p4 = trans.OfPoint(p4);
            }

            // The offset is added after the rotation into the plane, as a global translation.
            p1 = p1.Add(offset); p2 = p2.Add(offset); p3 = p3.Add(offset); p4 = p4.Add(offset);
            tempCurveArray.Append(m_rvtCreation.CreateLineBound(p1, p2));
            tempCurveArray.Append(m_rvtCreation.CreateLineBound(p2, p3));
            tempCurveArray.Append(m_rvtCreation.CreateLineBound(p3, p4));
            tempCurveArray.Append(m_rvtCreation.CreateLineBound(p4, p1));

            m_createdProfile.Append(tempCurveArray);
            // In debug mode every loop of the profile is drawn, including loops added earlier.
            if (DoDebug)
            {
                AddModelCurves();
            }
        }

        /// <summary>
        /// Sets the profile as a rounded rectangle.
        /// This command erases the previous profile.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="radius"></param>
        public void SetRoundedRectangleProfile(double width, double height, double radius)
        { SetRoundedRectangleProfile(width, height, radius, false); }

        /// <summary>
        /// Sets the profile as a rounded rectangle.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="radius"></param>
        /// <param name="addProfile"></param>
        public void SetRoundedRectangleProfile(double width, double height, double radius, bool addProfile)
        {
            if (!addProfile)
            {
                m_createdProfile = new CurveArrArray();
            }
            if (height.Equals(0.0) || width.Equals(0.0))
            {
                return;
            }

            if (radius > height / 2.0 || radius > width / 2.0) //Illegal values for radius can destroy the revit creation process
            {
                radius = Math.Min(height / 2.0, width / 2.0);
            }

            // A zero radius falls back to a plain rectangle.
            if (radius.Equals(0.0))
            {
                SetRectangleProfile(width, height, addProfile);
                return;
            }

            // A square whose radius is half its side is drawn as a circle instead of four arcs
            // with no straight edges.
            if (height.Equals(width) && height.Equals(radius * 2.0))
            {
                SetCircleProfile(radius, addProfile);
                return;
            }

            XYZ offset = new mXYZ(offsetX, offsetY, offsetZ).ToXYZ();
            CurveArray tempCurveArray = new CurveArray();

            // These are the eight points where the straight edges meet the corner arcs,
            // counter-clockwise from the bottom edge. Example: width 4, height 2, radius 0.5 gives
            // bottom edge points (-1.5,-1) and (1.5,-1), then right edge points (2,-0.5) and
            // (2,0.5).
            XYZ ptl2 = new mXYZ(-width / 2.0 + radius, -height / 2.0, 0.0).ToXYZ();
            XYZ ptr1 = new mXYZ(width / 2.0 - radius, -height / 2.0, 0.0).ToXYZ();
            XYZ ptr2 = new mXYZ(width / 2.0, -height / 2.0 + radius, 0.0).ToXYZ();
            XYZ ptt1 = new mXYZ(width / 2.0, height / 2.0 - radius, 0.0).ToXYZ();
            XYZ ptt2 = new mXYZ(width / 2.0 - radius, height / 2.0, 0.0).ToXYZ();
            XYZ ptb1 = new mXYZ(-width / 2.0 + radius, height / 2.0, 0.0).ToXYZ();
            XYZ ptb2 = new mXYZ(-width / 2.0, height / 2.0 - radius, 0.0).ToXYZ();
            XYZ ptl1 = new mXYZ(-width / 2.0, -height / 2.0 + radius, 0.0).ToXYZ();

            double radiusF = Util.m2F(radius);
            // cornerOffset is the radius times √2/2, the X and Y offset from a corner centre to the 45°
            // point on its arc. Example: radius 1 gives cornerOffset ≈ 0.707. This value passes through
            // Util.m2F, while the tangent points above do not.
            double cornerOffset = 0.5 * Math.Sqrt(2.0) * radiusF;

            // Each *P5 point is the 45° middle point of one corner arc, measured from that
            // corner's centre. For example, ptr1.X and ptr2.Y are the X and Y of the bottom-right
            // corner centre. Together with the two tangent points, it fixes the arc by three
            // points.
            XYZ rightP5 = new XYZ(ptr1.X + cornerOffset, ptr2.Y - cornerOffset, 0.0);
            XYZ bottomP5 = new XYZ(rightP5.X, ptt1.Y + cornerOffset, 0.0);
            XYZ leftP5 = new XYZ(ptb1.X - cornerOffset, bottomP5.Y, 0.0);
            XYZ topP5 = new XYZ(leftP5.X, rightP5.Y, 0.0);

            if (m_profilePlane == null)
            {
                CreateSketchPlane(XYZ.BasisZ, XYZ.Zero);
            }

            Transform trans = TransformBuilder.GetTransForm(XYZ.Zero, m_profilePlane.XVec, m_profilePlane.Normal);
            ptl2 = trans.OfPoint(ptl2); ptr1 = trans.OfPoint(ptr1); ptr2 = trans.OfPoint(ptr2); ptt1 = trans.OfPoint(ptt1);
            ptt2 = trans.OfPoint(ptt2); ptb1 = trans.OfPoint(ptb1); ptb2 = trans.OfPoint(ptb2); ptl1 = trans.OfPoint(ptl1);
            rightP5 = trans.OfPoint(rightP5); bottomP5 = trans.OfPoint(bottomP5); leftP5 = trans.OfPoint(leftP5);
            topP5 = trans.OfPoint(topP5);

            if (!offset.GetLength().Equals(0.0))
            {
                ptl2 = ptl2.Add(offset); ptr1 = ptr1.Add(offset); ptr2 = ptr2.Add(offset); ptt1 = ptt1.Add(offset);
                ptt2 = ptt2.Add(offset); ptb1 = ptb1.Add(offset); ptb2 = ptb2.Add(offset); ptl1 = ptl1.Add(offset);
                rightP5 = rightP5.Add(offset); bottomP5 = bottomP5.Add(offset); leftP5 = leftP5.Add(offset);
                topP5 = topP5.Add(offset);
            }

            // A straight edge is only added when its two tangent points differ. When the radius is
            // half a side, the arcs touch directly and that edge drops out.
            if (ptl2.DistanceTo(ptr1) >= Util.EqualPointF)
            {
                tempCurveArray.Append(m_rvtCreation.CreateLineBound(ptl2, ptr1));
            }

            // The arcs are always added, interleaved with the edges, so the loop stays in order:
            // edge, corner, edge, corner.
            tempCurveArray.Append(m_rvtCreation.CreateArc(ptr1, ptr2, rightP5));

            if (ptr2.DistanceTo(ptt1) >= Util.EqualPointF)
            {
                tempCurveArray.Append(m_rvtCreation.CreateLineBound(ptr2, ptt1));
            }

            tempCurveArray.Append(m_rvtCreation.CreateArc(ptt1, ptt2, bottomP5));

            if (ptt2.DistanceTo(ptb1) >= Util.EqualPointF)
            {
                tempCurveArray.Append(m_rvtCreation.CreateLineBound(ptt2, ptb1));
            }

            tempCurveArray.Append(m_rvtCreation.CreateArc(ptb1, ptb2, leftP5));

            if (ptb2.DistanceTo(ptl1) >= Util.EqualPointF)
            {
                tempCurveArray.Append(m_rvtCreation.CreateLineBound(ptb2, ptl1));
            }

            tempCurveArray.Append(m_rvtCreation.CreateArc(ptl1, ptl2, topP5));

            m_createdProfile.Append(tempCurveArray);
            if (DoDebug)
            {
                AddModelCurves();
            }
        }

        /// <summary>
        /// Sets the polygon profile. The position of this polygon lies in the center of the polygon.
        /// </summary>
        /// <param name="radius"></param>
        /// <param name="aantal"></param>
        /// <param name="startAngle"></param>
        /// <param name="isCircumscribed"></param>
        public void SetPolygonProfile(double radius, int aantal, double startAngle, bool isCircumscribed)
        {
            // A count of zero returns before the profile is reset, so the previous profile stays.
            if (aantal.Equals(0))
            {
                return;
            }

            // The full turn is divided into aantal equal steps. Example: 6 sides gives π/3 per
            // vertex.
            double increment = 2.0 * Math.PI / aantal;

            if (isCircumscribed)
            {
                // For a circumscribed polygon the given radius is the apothem, the distance to the
                // middle of each side. The vertex radius is the apothem divided by cos(half the
                // step). Example: 4 sides gives cos(π/4) ≈ 0.707, so a radius of 1 becomes ≈
                // 1.414.
                double cosTheta = Math.Cos(0.5 * increment);
                if (cosTheta > 0.0)
                {
                    radius = radius / cosTheta;
                }
            }

            m_createdProfile = new CurveArrArray();
            if (radius <= 0)
            {
                ErrorHandling.ShowDefaultError(RalneFenResourceManager.GetResourceString("DiameterZero"));
            }

            // radiusF is computed but the vertices below use radius directly.
            double radiusF = Util.m2F(radius);

            CurveArray tempPolygonArray = new CurveArray();
            // Like the polyline profile, only the plane normal orients the polygon. startAngle is
            // in radians, measured from the X axis.
            Transform trans = TransformBuilder.GetTransForm(XYZ.Zero, m_profilePlane.Normal); // the global transformation
            XYZ offsetPoint = new mXYZ(offsetX, offsetY, offsetZ).ToXYZ();

            // start point
            XYZ start_pt = trans.OfPoint(new mXYZ(Math.Cos(startAngle) * radius, Math.Sin(startAngle) * radius, 0.0).ToXYZ()).Add(offsetPoint); ;
            XYZ end_pt;
            for (int i = 1; i < aantal; i++)
            {
                end_pt = trans.OfPoint(new mXYZ(Math.Cos(startAngle + increment * i) * radius,
                    Math.Sin(startAngle + increment * i) * radius, 0.0).ToXYZ()).Add(offsetPoint);

                tempPolygonArray.Append(m_rvtCreation.CreateLineBound(start_pt, end_pt));
                start_pt = end_pt;
            }
            // The last edge returns to the first vertex, so the polygon is closed without a
            // duplicate point in the loop.
            end_pt = trans.OfPoint(new mXYZ(Math.Cos(startAngle) * radius, Math.Sin(startAngle) * radius, 0.0).ToXYZ()).Add(offsetPoint);
            tempPolygonArray.Append(m_rvtCreation.CreateLineBound(start_pt, end_pt));

            m_createdProfile.Append(tempPolygonArray);
        }

        /// <summary>
        /// Enters profile elements as is.
        /// These elements have to be in the right plane.
        /// </summary>
        /// <param name="elements"></param>
        public void SetRandomElementProfile(CurveArrArray elements)
        {
            // The check compares references. Passing the current profile back in would otherwise
            // clear it before its loops are copied, leaving it empty. The loops themselves are
            // appended, not cloned.
            if (!ReferenceEquals(elements, m_createdProfile))
            {
                m_createdProfile = new CurveArrArray();
                foreach (CurveArray curveArray in elements)
                {
                    m_createdProfile.Append(curveArray);
                }
            }
        }

        /// <summary>
        /// Starts a profile, enabeling you to add arcs and lines.
        /// </summary>
        /// <param name="erasePrevious"></param>
        public void StartFreeProfile(bool erasePrevious)
        {
            if (erasePrevious)
            {
                m_createdProfile = new CurveArrArray();
            }

            // The free profile starts a new loop. Without erasePrevious it becomes an extra loop
            // next to the existing ones, for example a hole.
            m_singleProfile = new CurveArray();
        }

        /// <summary>
        /// Ends the freeprofile command. All added curve arrays in between StartFreeProfile and
        /// this command are now added in one big curve array to the M_CreatedProfile.
        /// </summary>
        public void CloseFreeProfile()
        {
            // The free loop is only appended when it holds curves. The curves are not checked for
            // closure here.
            if (m_singleProfile != null && !m_singleProfile.IsEmpty)
            {
                m_createdProfile.Append(m_singleProfile);
            }
        }

        /// <summary>
        /// Adds an arc to the freeprofile.
        /// </summary>
        /// <param name="centerPoint"></param>
        /// <param name="radius"></param>
        /// <param name="startAngle"></param>
        /// <param name="endAngle"></param>
        public void AddArc2Profile(mXYZ centerPoint, double radius, double startAngle, double endAngle)
        {
            // Equal start and end angles would give a zero-length arc, so nothing is added.
            if (Util.IsZero(startAngle - endAngle))
            {
                return;
            }

            // please differntiate the plane that contains the arc and the profile plane
            XYZ normal = XYZ.BasisZ;
            XYZ origin = centerPoint.ToXYZ();
            if (m_profilePlane != null)
            {
                normal = m_profilePlane.Normal;
                // The centre is shifted by the profile plane origin, not by the offset fields. A
                // centre given in plane coordinates therefore lands in the plane.
                origin = origin.Add(m_profilePlane.Origin);
            }

            Autodesk.Revit.DB.Plane plane = baseLess.CreatePlane(normal, origin);

            Autodesk.Revit.DB.Arc currentArc = m_rvtCreation.CreateArc(plane, Util.m2F(radius), startAngle, endAngle);
            // Arcs shorter than Util.EqualPointF are dropped instead of being added to the loop.
            if (currentArc.Length >= Util.EqualPointF)
            {
                m_singleProfile.Append(currentArc);
                if (DoDebug) { AddModelArc(centerPoint, radius, startAngle, endAngle); }
            }
        }

        /// <summary>
        /// Adds an arc to the freeprofile by using three noncolinear points.
        /// </summary>
        /// <param name="beginPoint"></param>
        /// <param name="endPoint"></param>
        /// <param name="pointOnCurve"></param>
        public void AddArc2Profile(mXYZ beginPoint, mXYZ endPoint, mXYZ pointOnCurve)
        {
            // Begin and end points are compared against Util.EqualPoint, before the shift by the
            // plane origin.
            if (beginPoint.DistanceTo(endPoint) <= Util.EqualPoint)
            {
                return;
            }

            XYZ start = beginPoint.ToXYZ();
            XYZ end = endPoint.ToXYZ();
            XYZ mid = pointOnCurve.ToXYZ();
            if (m_profilePlane != null)
            {
                start = start.Add(m_profilePlane.Origin);
                end = end.Add(m_profilePlane.Origin);
                mid = mid.Add(m_profilePlane.Origin);
            }

            Autodesk.Revit.DB.Arc currentArc = m_rvtCreation.CreateArc(start, end, mid);
            if (currentArc.Length >= Util.EqualPointF)
            {
                m_singleProfile.Append(currentArc);
                if (DoDebug) { AddModelArc(beginPoint, endPoint, pointOnCurve); }
            }
        }


        public void AddArc2Profile(mXYZ centerPoint, double radius, double startAngle, double endAngle, mXYZ xAxis, mXYZ yAxis)
        {
            if (Util.IsZero(startAngle - endAngle))
            {
                return;
            }

            // This overload places the arc in global coordinates. It adds neither the plane origin
            // nor the offset. The axes are normalized, so only their direction matters.
            Autodesk.Revit.DB.Arc currentArc = m_rvtCreation.CreateArc(centerPoint.ToXYZ(), Util.m2F(radius), startAngle, endAngle, xAxis.ToXYZ().Normalize(), yAxis.ToXYZ().Normalize());
            if (currentArc.Length >= Util.EqualPointF)
            {
                m_singleProfile.Append(currentArc);
                if (DoDebug)
                {
                    AddModelArc(centerPoint, radius, startAngle, endAngle, xAxis, yAxis);
                }
            }
        }

        /// <summary>
        /// Adds a line to the profile.
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        public void AddLine2Profile(mXYZ begin, mXYZ end)
        {
            if (begin.DistanceTo(end) <= Util.EqualPoint)
            {
                return;
            }

            // Lines are shifted by the offset fields, whereas the arc overloads use the profile
            // plane origin. These only agree after SetProfilePlane, which sets both to the same
            // point.
            mXYZ newBegin = new mXYZ(begin.X + offsetX, begin.Y + offsetY, begin.Z + offsetZ);
            mXYZ newEnd = new mXYZ(end.X + offsetX, end.Y + offsetY, end.Z + offsetZ);
            Autodesk.Revit.DB.Line currentLine = m_rvtCreation.CreateLineBound(newBegin.ToXYZ(), newEnd.ToXYZ());
            m_singleProfile.Append(currentLine);

            if (DoDebug)
            {
                AddModelLine(newBegin, newEnd);
            }
        }

        /// <summary>
        /// Used in combination with a path in arc and spline.
        /// </summary>
        public void ReSetPath()
        {
            if (path == null)
            {
                path = new CurveArray();
                return;
            }

            path.Clear();
        }

        /// <summary>
        /// Used in combinatio with a path in arc and spline
        /// </summary>
        /// <param name="pathAlong"></param>
        public void ReSetPath(ref CurveArray pathAlong)
        {
            // Because the argument is by ref, a null caller variable is replaced by a new empty
            // array. Otherwise the same array is emptied in place.
            if (pathAlong == null)
            {
                pathAlong = new CurveArray();
                return;
            }

            pathAlong.Clear();
        }

        /// <summary>
        /// Set the path as an arc. This command erases any previous path.
        /// </summary>
        /// <param name="centerPoint"></param>
        /// <param name="radius"></param>
        /// <param name="startAngle"></param>
        /// <param name="endAngle"></param>
        public void SetArcPath(mXYZ centerPoint, double radius, double startAngle, double endAngle)
        {
            // remove any previous solid path, if any, and initialize a new path
            ReSetPath();

            // The arc path lies in a plane through centerPoint, with the profile plane normal as
            // its normal.
            XYZ normal = new XYZ(0.0, 0.0, 1.0); // default normal vector

            if (m_profilePlane != null)
            {
                normal = m_profilePlane.Normal;
            }

            // plane of the path line
            Autodesk.Revit.DB.Plane plane = baseLess.CreatePlane(normal, centerPoint.ToXYZ());
            Autodesk.Revit.DB.Arc currentArc = m_rvtCreation.CreateArc(plane, Util.m2F(radius), startAngle, endAngle);
          
            path.Append(currentArc);
        }

        /// <summary>
        /// Draws a line as a path with a default profile plane. This command erases any previous path.
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        public void SetLinePath(double[] begin, double[] end)
        {
            ReSetPath();

            mXYZ newBegin = new mXYZ(begin[0], begin[1], begin[2]);
            mXYZ newEnd = new mXYZ(end[0], end[1], end[2]);

            Line currentLine = m_rvtCreation.CreateLineBound(newBegin.ToXYZ(), newEnd.ToXYZ());

            path.Append( currentLine);

            // The profile plane normal points along the line, with its origin at begin. This also
            // sets the offset fields to begin, so later profiles are built around that point.
            SetProfilePlane(Util.Double2mXYZ(begin), Util.Double2mXYZ(end) - Util.Double2mXYZ(begin));
        }

        /// <summary>
        /// Sets a line as a path, with the profileplane lining up with the path by default.
        /// This command erases any previous path.
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        public void SetLinePath(mXYZ begin, mXYZ end)
        {
            ReSetPath();
            Line currentLine = m_rvtCreation.CreateLineBound(begin.ToXYZ(), end.ToXYZ());

            path.Append(currentLine);

            // The plane origin and offsets become begin, and the normal becomes end − begin. For a
            // zero-length line SetProfilePlane leaves the plane unchanged.
            SetProfilePlane(begin, end - begin);
        }

        /// <summary>
        /// Draws a line as a path with a default profile plane.
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        public void AppendLinePath(double[] begin, double[] end)
        {

            mXYZ newBegin = new mXYZ(begin[0], begin[1], begin[2]);
            mXYZ newEnd = new mXYZ(end[0], end[1], end[2]);
            AppendLinePath(newBegin, newEnd);
        }


        /// <summary>
        /// Sets a line as a path, with the profileplane lining up with the path by default.
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        public void AppendLinePath(mXYZ begin, mXYZ end)
        {
            // Appending does not reset the path or realign the profile plane. The plane stays as
            // the first SetLinePath left it.
            Autodesk.Revit.DB.Line currentLine = m_rvtCreation.CreateLineBound(begin.ToXYZ(), end.ToXYZ());
            path.Append(currentLine);
        }


        /// <summary>
        /// Draws a line in 3d along the path. The path can be a spline or a vertex line.
        /// The z point is disregarded if poly3dType=PlineType.SimpleFitQuadraticSpline or SimpleFitCubicSpline.
        /// This command erases any previous path.
        /// </summary>
        /// <param name="points"></param>
        /// <param name="poly3dType"></param>
        /// <param name="asSpline"></param>
        public void SetPlinePath(double[,] points, Poly3dType poly3dType, bool asSpline)
        {
            // set the point list
            List<XYZ> vertexPoints=new List<XYZ>();
            // GetUpperBound(0) + 1 is the number of rows. Each row supplies X, Y and Z from
            // columns 0 to 2.
            for (int i = 0; i < points.GetUpperBound(0) + 1; i++)
            {
                XYZ tmpPt = new mXYZ(points[i, 0], points[i, 1], points[i, 2]).ToXYZ();
                vertexPoints.Add(tmpPt);
            }

            SetPlinePath(vertexPoints, asSpline);
        }

        /// <summary>
        /// Draws a line in 3d along the path. The path can be a spline or a vertex line.
        /// This command erases any previous path.
        /// </summary>
        /// <param name="vertexPoints"></param>
        /// <param name="asSpline"></param>
        public void SetPlinePath(List<XYZ> vertexPoints, bool asSpline)
        {
            ReSetPath();

            // With fewer than two points the path is left empty, because it was already cleared
            // above.
            if (vertexPoints == null || vertexPoints.Count < 2)
            {
                return;
            }

            // The profile plane sits at the first vertex, with its normal along the first segment,
            // so a profile set afterwards starts square to the path.
            SetProfilePlane(new mXYZ(vertexPoints[0]), (new mXYZ(vertexPoints[1])) - (new mXYZ(vertexPoints[0])));

            // The spline passes through all the vertices as one curve. The polyline alternative
            // gives one line per consecutive pair.
            if (asSpline)
            {
                // the path is a 3d line type:  spline
                path.Append(m_rvtCreation.CreateHermiteSpline(vertexPoints, false));

            }
            else
            {
                for (int i = 0; i < vertexPoints.Count - 1; i++)
                {
                    Line currentLine = m_rvtCreation.CreateLineBound(vertexPoints[i], vertexPoints[i + 1]);

                    path.Append( currentLine);
                }
            }
        }

        /// <summary>
        /// Sets a spline as a path.
        /// </summary>
        public void SetSPlinePath(double[,] points, double[] startDirection, double[] endDirection)
        {
            ReSetPath();

            // set the point list
            List<XYZ> vertexPoints = new List<XYZ>();
            for (int i = 0; i < points.GetUpperBound(0) + 1; i++)
            {
                XYZ tmpPt = new mXYZ(points[i, 0], points[i, 1], points[i, 2]).ToXYZ();
                vertexPoints.Add(tmpPt);
            }

            // The start and end directions are not used to shape the spline here.
            Autodesk.Revit.DB.HermiteSpline spline = m_rvtCreation.CreateHermiteSpline(vertexPoints, false);
            path.Append(spline);

            vertexPoints.Clear();
        }

        #region "Reference Plane Methods"

        /// <summary>
        /// Creates a new reference plane.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="bubbleEnd"></param>
        /// <param name="freeEnd"></param>
        /// <param name="cutVect"></param>
        /// <param name="view"></param>
        /// <returns></returns>
        public  ReferencePlane CreateReferencePlane(string name, mXYZ bubbleEnd, mXYZ freeEnd, mXYZ cutVect, Autodesk.Revit.DB.View view)
        {
            ReferencePlane tmpPlane = m_creationFamily.NewReferencePlane(bubbleEnd.ToXYZ(), freeEnd.ToXYZ(), cutVect.ToXYZ(), view);
            // An empty or null name leaves the default name Revit assigns.
            if (!string.IsNullOrEmpty(name)) { tmpPlane.Name = name; }

            return tmpPlane;
        }

        /// <summary>
        /// Creates a new reference plane using three points within the plane.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="bubbleEnd"></param>
        /// <param name="freeEnd"></param>
        /// <param name="pointInPlane"></param>
        /// <param name="view"></param>
        /// <returns></returns>
        public  ReferencePlane CreateReferencePlane2(string name, mXYZ bubbleEnd, mXYZ freeEnd, mXYZ pointInPlane, View view)
        {
            ReferencePlane tmpPlane = m_creationFamily.NewReferencePlane2(bubbleEnd.ToXYZ(), freeEnd.ToXYZ(), pointInPlane.ToXYZ(), view);
            if (!string.IsNullOrEmpty(name)) { tmpPlane.Name = name; }

            return tmpPlane;
        }

        #endregion

        /// <summary>
        /// Sets the normal of the profile plane some where in the space.
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.Plane SetProfilePlane(mXYZ origin, mXYZ normal)
        {
            // A zero normal leaves both the plane and the offsets unchanged.
            if (normal.GetLength().Equals(0.0))
            {
                return m_profilePlane;
            }

            m_profilePlane = baseLess.CreatePlane(normal.ToXYZ(), origin.ToXYZ());
            // The offsets follow the plane origin. Profile builders that add the offset therefore
            // place their geometry at this origin.
            offsetX = origin.X;
            offsetY = origin.Y;
            offsetZ = origin.Z;

            return m_profilePlane;
        }

        /// <summary>
        /// Sets the profile plane.
        /// This command checks the first 3 points of the given profile.
        /// </summary>
        public void SetProfilePlane()
        {
            // With no profile loop, the plane falls back to XY through the origin.
            if (m_createdProfile == null || m_createdProfile.IsEmpty)
            { m_profilePlane = baseLess.CreatePlane(XYZ.BasisZ, XYZ.Zero); return; }

            CurveArray tmpArray = m_createdProfile[0];
            // The plane is derived from the first loop only. Later loops are assumed to lie in the
            // same plane.
            m_profilePlane = baseLess.CreatePlane(m_creationApp, tmpArray);
        }

        public void SetProfileOffset(double xOffset, double yOffset, double zOffset)
        {
            offsetX = xOffset; offsetY = yOffset; offsetZ = zOffset;
        }

        #region create sketch plane
        /// <summary>
        /// Creates a sketch with the given normal vector and origin. 
        /// Also exposes the newly created geometry plane and sketch plane.
        /// </summary>
        /// <param name="normal"></param>
        /// <param name="origin"></param>
        /// <returns></returns>
        internal Autodesk.Revit.DB.SketchPlane CreateSketchPlane(XYZ normal, XYZ origin)
        {
            // The origin passes through Util.XYZ2F, unlike most other planes here, which use the
            // point as given.
            Autodesk.Revit.DB.Plane plane = baseLess.CreatePlane(normal, Util.XYZ2F(origin));
            if (plane == null)
            {
                throw new System.Exception("Create the geometry plane failed.");
            }

            Autodesk.Revit.DB.SketchPlane sketchPlane = m_rvtCreation.CreateSketchPlane(m_creationFamily, plane);
            if (sketchPlane == null)
            {
                throw new System.Exception("Create the sketch plane failed.");
            }

            return sketchPlane;
        }

        /// <summary>
        /// Creates a sketchplane based on your defined profilePlane.
        /// </summary>
        /// <returns></returns>
        public Autodesk.Revit.DB.SketchPlane CreateSketchPlane()
        {
            if (m_profilePlane == null)
            {
                m_profilePlane = baseLess.CreatePlane(XYZ.BasisZ, XYZ.Zero);
            }

            return m_rvtCreation.CreateSketchPlane(m_creationFamily, m_profilePlane);
        }


        internal Autodesk.Revit.DB.SketchPlane CreateSketchPlane(CurveArray curveArray)
        {
            XYZ origin = XYZ.Zero;
            XYZ normal = XYZ.BasisZ;
            if (!curveArray.IsEmpty)
            {
                Curve curve = curveArray[0];
                // For a straight curve, the plane starts at the curve start, with its normal along
                // the curve.
                if (curve is Autodesk.Revit.DB.Line)
                {
                    origin = curve.ComputeDerivatives(baseLess.GetCurveStartParameter(curve), true).Origin;
                    normal = baseLess.GetCurveEndPoint(curve) - origin;
                }
                else
                {
                    Transform trans = Transform.Identity;
                    // If the derivatives cannot be computed, the identity transform is used, which
                    // puts the origin at zero.
                    try
                    {
                        trans = curve.ComputeDerivatives(baseLess.GetCurveStartParameter(curve), true);
                    }
                    catch { }
                    origin = trans.Origin;
                    // The normal is only changed when the start tangent is parallel to Z. In every
                    // other case the plane stays horizontal through the curve start.
                    if (Util.IsZero(normal.AngleTo(trans.BasisX)))
                    {
                        normal = baseLess.GetCurveEndPoint(curve) - origin;
                    }
                }
            }
            Autodesk.Revit.DB.Plane plane = baseLess.CreatePlane(normal, origin);
            if (plane == null)
            {
                throw new System.Exception("Create the geometry plane failed.");
            }

            Autodesk.Revit.DB.SketchPlane sketchPlane = m_rvtCreation.CreateSketchPlane(m_creationFamily, plane);
            if (sketchPlane == null)
            {
                throw new System.Exception("Create the sketch plane failed.");
            }

            return sketchPlane;
        }

        internal Autodesk.Revit.DB.SketchPlane CreateSketchPlaneFromProfile(CurveArray profile)
        {
            Autodesk.Revit.DB.Plane plane = baseLess.CreatePlane(m_creationApp, profile);
            if (plane == null)
            {
                throw new System.Exception("Create the geometry plane failed.");
            }
            Autodesk.Revit.DB.SketchPlane sketchPlane = m_rvtCreation.CreateSketchPlane(m_creationFamily, plane);
            if (sketchPlane == null)
            {
                throw new System.Exception("Create the sketch plane failed.");
            }
            return sketchPlane;
        }
        #endregion

        #region createsolid


        /// <summary>
        /// Create a solid model along a path.
        /// </summary>
        /// <param name="isSolid"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.GenericForm ExtrudedSolidAlongPath(bool isSolid)
        {
            return ExtrudedSolidAlongPath(isSolid, path);
        }

        /// <summary>
        /// Create a solid model along a path.
        /// </summary>
        /// <param name="isSolid"></param>
        /// <param name="pathAlong"></param>
        /// <returns></returns>
        private Autodesk.Revit.DB.GenericForm ExtrudedSolidAlongPath(bool isSolid, CurveArray pathAlong)
        {
            Autodesk.Revit.DB.GenericForm resultModel = null;

            // profile not set
            if (m_createdProfile.IsEmpty || pathAlong == null || pathAlong.IsEmpty)
            {
                // remove the pervious solid path
                ReSetPath(ref pathAlong);
                return null;
            }

            // The profile sketch plane is created from the current profile plane, so that plane
            // must match the loops in m_createdProfile.
            Autodesk.Revit.DB.SketchPlane sketchPlane = CreateSketchPlane();

            bool isLinePath = false;
            double heightTmp = 0;
            // Only a path of exactly one straight line becomes an extrusion. Any other path,
            // including several lines, becomes a sweep.
            if (pathAlong.Size == 1)
            {
                Autodesk.Revit.DB.Curve curve = pathAlong[0];
                isLinePath = curve is Autodesk.Revit.DB.Line;
                heightTmp = curve.Length;
            }

            if (isLinePath)
            {
                // The depth is at least Util.m2F(Util.EqualPoint), so a degenerate line still
                // gives a non-zero depth.
                heightTmp = Math.Max(Util.m2F(Util.EqualPoint), heightTmp);
                // The extrusion direction comes from the sketch plane normal, not from the line
                // itself. It follows the line only when the profile plane was aligned with it, as
                // SetLinePath does.
                Autodesk.Revit.DB.Extrusion extrusion = m_creationFamily.NewExtrusion(isSolid, m_createdProfile, sketchPlane, heightTmp);
                extrusion.StartOffset =0;
                resultModel = extrusion;
            }
            else
            {
                Autodesk.Revit.DB.SketchPlane sketchPath = CreateSketchPlane(pathAlong);
                // The sweep places the profile at the start of the path, with a profile angle of
                // 0.
                Autodesk.Revit.DB.SweepProfile sweepProfile = m_creationApp.NewCurveLoopsProfile(m_createdProfile);
                resultModel =
                    m_creationFamily.NewSweep(isSolid, pathAlong, sketchPath, sweepProfile,0, ProfilePlaneLocation.Start);
            }
            resultModel.SetVisibility(m_familyElementVisibility);
            return resultModel;
        }

        /// <summary>
        /// Revolves a solid about a path.
        /// </summary>
        /// <param name="isSolid"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.GenericForm RevolveSolidAroundPath(bool isSolid)
        {
            // The default is a full turn, 0 to 2π in radians.
            return RevolveSolidAroundPath(0, 2 * Math.PI, isSolid);
        }

        /// <summary>
        /// Revolves a solid about a path.
        /// </summary>
        /// <param name="startAngle"></param>
        /// <param name="endAngle"></param>
        /// <param name="isSolid"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.GenericForm RevolveSolidAroundPath(double startAngle, double endAngle, bool isSolid)
        {
            if (m_createdProfile.IsEmpty)
            {
                // remove the pervious solid path
                ReSetPath();
                return null;
            }
            if (path == null || path.IsEmpty)
            {
                return null;
            }

            Autodesk.Revit.DB.SketchPlane sketchPlane = CreateSketchPlane();

            XYZ startPt = XYZ.Zero;
            XYZ endPt = new XYZ(0, 1, 0);

            // The axis of revolution runs along the first path curve, from its start to its end
            // point.
            startPt = baseLess.GetCurveStartPoint(path[0]);
            endPt = baseLess.GetCurveEndPoint(path[0]);
            // When those points coincide, for example on a closed curve, the axis falls back to
            // one unit along Z from the start point.
            if (Util.IsZero(startPt.DistanceTo(endPt)))
            {
                endPt = startPt.Add(XYZ.BasisZ);
            }

            // line axies of the revolution solid
            Autodesk.Revit.DB.Line axisOfRevolution = m_rvtCreation.CreateLineBound(startPt, endPt);

            // create the solid revolve model
            Autodesk.Revit.DB.Revolution revolveModel =
                m_creationFamily.NewRevolution(isSolid, m_createdProfile, sketchPlane, axisOfRevolution, startAngle, endAngle);
            revolveModel.SetVisibility(m_familyElementVisibility);

            return revolveModel;
        }

        /// <summary>
        /// Creates a sweepblend along a path.
        /// </summary>
        /// <param name="bottomProfile"></param>
        /// <param name="topProfile"></param>
        /// <param name="isSolid"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.GenericForm CreateSweptBlend(Autodesk.Revit.DB.SweepProfile bottomProfile, Autodesk.Revit.DB.SweepProfile topProfile, bool isSolid)
        {
            if (bottomProfile == null || topProfile == null)
            {
                return null;
            }
            if (path == null || path.IsEmpty)
            {
                return null;
            }

            // Only the first path curve is used as the trajectory; further curves are ignored.
            Curve firstCurve = path[0];
            SketchPlane sketchPlane = CreateSketchPlane();


            // create sweptblend model
            Autodesk.Revit.DB.SweptBlend sweptBlendModel = m_creationFamily.NewSweptBlend(
                isSolid, firstCurve, sketchPlane, bottomProfile, topProfile);
            sweptBlendModel.SetVisibility(m_familyElementVisibility);

            return sweptBlendModel;
        }

        /// <summary>
        /// Creates a blend.
        /// </summary>
        /// <param name="bottomProfile"></param>
        /// <param name="topProfile"></param>
        /// <param name="isSolid"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.GenericForm CreateBlend(CurveArray bottomProfile, CurveArray topProfile, bool isSolid)
        {
            return CreateBlend(bottomProfile, topProfile, null, isSolid);
        }

        /// <summary>
        /// Creates a blend.
        /// </summary>
        /// <param name="bottomProfile"></param>
        /// <param name="topProfile"></param>
        /// <param name="plane"></param>
        /// <param name="isSolid"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.GenericForm CreateBlend(CurveArray bottomProfile, CurveArray topProfile, Autodesk.Revit.DB.Plane plane, bool isSolid)
        {
            if (bottomProfile == null || topProfile == null)
            {
                return null;
            }

            Autodesk.Revit.DB.SketchPlane sketchPlane = null;
            if (plane == null)
            {
                // Without an explicit plane, the sketch plane is derived from the bottom profile's
                // own geometry.
                sketchPlane = CreateSketchPlaneFromProfile(bottomProfile);
            }
            else
            {
                sketchPlane = m_rvtCreation.CreateSketchPlane(m_creationFamily, plane);
            }

            // create the solid blend model
            Autodesk.Revit.DB.Blend blendModel = m_creationFamily.NewBlend(isSolid, topProfile, bottomProfile, sketchPlane);
            blendModel.SetVisibility(m_familyElementVisibility);
            return blendModel;
        }
        # endregion

        # region "model lines in familiy"


        /// <summary>
        /// Adds the modelcurves of the created profile.
        /// </summary>
        /// <returns></returns>
        public Autodesk.Revit.DB.ModelCurveArray AddModelCurves()
        {
            if (m_createdProfile == null || m_createdProfile.Size == 0)
            {
                return null;
            }

            Autodesk.Revit.DB.ModelCurveArray modelCurves = new Autodesk.Revit.DB.ModelCurveArray();
            foreach (CurveArray curveArray in m_createdProfile)
            {
                // Each loop gets its own sketch plane, derived from that loop, so loops in
                // different planes can be drawn.
                SketchPlane sketchPlane = CreateSketchPlaneFromProfile(curveArray);
                foreach (Curve curve in curveArray)
                {
                    Autodesk.Revit.DB.ModelCurve modelCurve = m_creationFamily.NewModelCurve(curve, sketchPlane);
                    modelCurve.SetVisibility(m_familyElementVisibility);
                    modelCurves.Append(modelCurve);
                }
            }
            return modelCurves;
        }

        /// <summary>
        /// Creates a model curve.
        /// </summary>
        /// <param name="curve"></param>
        /// <returns></returns>
        private Autodesk.Revit.DB.ModelCurve CreateModelCurve(Curve curve)
        {
            // Curves shorter than Util.EqualPointF return null instead of creating an element.
            if (curve == null || curve.Length < Util.EqualPointF)
            {
                return null;
            }

            // A new sketch plane is created for every model curve, from the current profile plane.
            // The curve must lie in that plane.
            Autodesk.Revit.DB.SketchPlane sketchPlane = CreateSketchPlane();
            Autodesk.Revit.DB.ModelCurve modelCurve = m_creationFamily.NewModelCurve(curve, sketchPlane);
            if (modelCurve != null)
            {
                modelCurve.SetVisibility(m_familyElementVisibility);
                // The subcategory is only applied when one was set. Otherwise the curve keeps the
                // default style.
                if (m_subCategory != null)
                {
                    modelCurve.Subcategory = m_subCategory;
                }
            }
            return modelCurve;
        }

        /// <summary>
        /// Adds a modelline to the family.
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <param name="transform"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.ModelCurve AddModelLine(mXYZ startPoint, mXYZ endPoint, Transform transform)
        {
            // Points are compared before the transform, so the transform is expected to keep
            // lengths.
            if (startPoint.DistanceTo(endPoint) < Util.EqualPoint)
            {
                return null;
            }

            XYZ start = transform.OfPoint(startPoint.ToXYZ());
            XYZ end = transform.OfPoint(endPoint.ToXYZ());
            Autodesk.Revit.DB.Line line = m_rvtCreation.CreateLineBound(start, end);
            return CreateModelCurve(line);
        }

        /// <summary>
        /// Adds a lin element to the family.
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.ModelCurve AddModelLine(mXYZ startPoint, mXYZ endPoint)
        {
            if (startPoint.DistanceTo(endPoint) < Util.EqualPoint)
            {
                return null;
            }
            Autodesk.Revit.DB.Line line = m_rvtCreation.CreateLineBound(startPoint.ToXYZ(), endPoint.ToXYZ());
            return CreateModelCurve(line);
        }

        /// <summary>
        /// Add a modelarc to the family.
        /// </summary>
        /// <param name="centerPoint"></param>
        /// <param name="radius"></param>
        /// <param name="startAngle"></param>
        /// <param name="endAngle"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.ModelCurve AddModelArc(mXYZ centerPoint, double radius, double startAngle, double endAngle)
        {
            // radius不能为零
            if (radius.Equals(0.0))
            {
                return null;
            }

            XYZ planeNormal = XYZ.BasisZ;
            XYZ planeOrigin = centerPoint.ToXYZ();
            if (m_profilePlane != null)
            {
                planeNormal = m_profilePlane.Normal;
                // The centre is taken relative to the profile plane origin, the same way
                // AddArc2Profile places profile arcs.
                planeOrigin = planeOrigin.Add(m_profilePlane.Origin);
            }

            Autodesk.Revit.DB.Plane plane = baseLess.CreatePlane(planeNormal, planeOrigin);
            Arc arc = m_rvtCreation.CreateArc(plane, Util.m2F(radius), startAngle, endAngle);
            return CreateModelCurve(arc);
        }

        /// <summary>
        /// Add a modelarc to the family.
        /// </summary>
        /// <param name="centerPoint"></param>
        /// <param name="radius"></param>
        /// <param name="startAngle"></param>
        /// <param name="endAngle"></param>
        /// <param name="transform"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.ModelCurve AddModelArc(mXYZ centerPoint, double radius, double startAngle, double endAngle, Transform transform)
        {
            // radius不能为零
            if (radius.Equals(0.0))
            {
                return null;
            }
            XYZ center = transform.OfPoint(centerPoint.ToXYZ());
            XYZ normal = transform.OfPoint(XYZ.BasisZ);

            // When a profile plane exists, its normal replaces the transformed Z direction.
            if (m_profilePlane != null)
            {
                normal = m_profilePlane.Normal;
            }
            Autodesk.Revit.DB.Plane plane = baseLess.CreatePlane(normal, center);
            Autodesk.Revit.DB.Arc arc = m_rvtCreation.CreateArc(plane, Util.m2F(radius), startAngle, endAngle);
            return CreateModelCurve(arc);
        }

        public Autodesk.Revit.DB.ModelCurve AddModelArc(mXYZ beginPoint, mXYZ endPoint, mXYZ pointOnCurve)
        {
            XYZ start = beginPoint.ToXYZ();
            XYZ end = endPoint.ToXYZ();
            XYZ mid = pointOnCurve.ToXYZ();
            if (m_profilePlane != null)
            {
                start = start.Add(m_profilePlane.Origin);
                end = end.Add(m_profilePlane.Origin);
                mid = mid.Add(m_profilePlane.Origin);
            }

            Autodesk.Revit.DB.Arc arc = m_rvtCreation.CreateArc(start, end, mid);

            return CreateModelCurve(arc);
        }

        /// <summary>
        /// Add a modelarc to the family.
        /// </summary>
        /// <param name="centerPoint"></param>
        /// <param name="radius"></param>
        /// <param name="startAngle"></param>
        /// <param name="endAngle"></param>
        /// <param name="xAxis"></param>
        /// <param name="yAxis"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.ModelCurve AddModelArc(mXYZ centerPoint, double radius, double startAngle, double endAngle, mXYZ xAxis, mXYZ yAxis)
        {
            if (radius.Equals(0.0))
            {
                return null;
            }

            Autodesk.Revit.DB.Arc arc = m_rvtCreation.CreateArc(centerPoint.ToXYZ(), Util.m2F(radius), startAngle, endAngle, xAxis.ToXYZ(), yAxis.ToXYZ());

            return CreateModelCurve(arc);
        }
        #endregion

        #region symbolic lines in family file

        #region create symbolic curve
        /// <summary>
        /// Creates a symbolic curve.
        /// </summary>
        /// <param name="curve"></param>
        /// <returns></returns>
        private Autodesk.Revit.DB.SymbolicCurve CreateSymbolicCurve(Curve curve)
        {
            if (curve == null || curve.Length < Util.EqualPointF)
            {
                return null;
            }
            Autodesk.Revit.DB.SketchPlane sketchPlane = CreateSketchPlane();
            Autodesk.Revit.DB.SymbolicCurve symCurve = m_creationFamily.NewSymbolicCurve(curve, sketchPlane);
            if (symCurve != null)
            {
                // Symbolic curves always get view-specific visibility, not the visibility set on
                // this class.
                symCurve.SetVisibility(new FamilyElementVisibility(FamilyElementVisibilityType.ViewSpecific));
            }

            return symCurve;
        }
        #endregion

        /// <summary>
        /// Adds a symbolic line.
        /// These commands are pure 2d geometries like text and detail lines.
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.SymbolicCurve AddSymbolicLine(mXYZ startPoint, mXYZ endPoint)
        {
            if (startPoint.DistanceTo(endPoint) < Util.EqualPoint)
            {
                return null;
            }

            Autodesk.Revit.DB.Line line = m_rvtCreation.CreateLineBound(startPoint.ToXYZ(), endPoint.ToXYZ());
            return CreateSymbolicCurve(line);
        }

        /// <summary>
        /// Adds a symbolic line.
        /// These commands are pure 2d geometries like text and detail lines.
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <param name="transform"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.SymbolicCurve AddSymbolicLine(mXYZ startPoint, mXYZ endPoint, Transform transform)
        {
            if (startPoint.DistanceTo(endPoint) < Util.EqualPoint)
            {
                return null;
            }
            XYZ start = transform.OfPoint(startPoint.ToXYZ());
            XYZ end = transform.OfPoint(endPoint.ToXYZ());

            Autodesk.Revit.DB.Line line = m_rvtCreation.CreateLineBound(start, end);
            return CreateSymbolicCurve(line);
        }

        /// <summary>
        /// Adds a symbolic arc.
        /// These commands are pure 2d geometries like text and detail lines.
        /// </summary>
        /// <param name="centerPoint"></param>
        /// <param name="radius"></param>
        /// <param name="startAngle"></param>
        /// <param name="endAngle"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.SymbolicCurve AddSymbolicArc(mXYZ centerPoint, double radius, double startAngle, double endAngle)
        {
            // Radii below Util.EqualPoint are rejected before they are converted.
            if (radius < Util.EqualPoint)
            {
                return null;
            }

            XYZ planeNormal = XYZ.BasisZ;
            if (m_profilePlane != null)
            {
                planeNormal = m_profilePlane.Normal;
            }

            // Unlike AddModelArc, the centre is used as given, without adding the profile plane
            // origin.
            Autodesk.Revit.DB.Plane plane = baseLess.CreatePlane(planeNormal, centerPoint.ToXYZ());
            Autodesk.Revit.DB.Arc arc = m_rvtCreation.CreateArc(plane, Util.m2F(radius), startAngle, endAngle);

            return CreateSymbolicCurve(arc);
        }

        /// <summary>
        /// Adds a symbolic arc.
        /// These commands are pure 2d geometries like text and detail lines.
        /// </summary>
        /// <param name="centerPoint"></param>
        /// <param name="radius"></param>
        /// <param name="startAngle"></param>
        /// <param name="endAngle"></param>
        /// <param name="transform"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.SymbolicCurve AddSymbolicArc(mXYZ centerPoint, double radius, double startAngle, double endAngle, Transform transform)
        {
            if (radius < Util.EqualPoint)
            {
                return null;
            }

            XYZ center = transform.OfPoint(centerPoint.ToXYZ());
            XYZ normal = transform.OfPoint(XYZ.BasisZ);

            if (m_profilePlane != null)
            {
                normal = m_profilePlane.Normal;
            }

            Autodesk.Revit.DB.Plane plane = baseLess.CreatePlane(normal, center);
            Autodesk.Revit.DB.Arc arc = m_rvtCreation.CreateArc(plane, Util.m2F(radius), startAngle, endAngle);

            return CreateSymbolicCurve(arc);
        }

        /// <summary>
        /// Adds a symbolic arc.
        /// </summary>
        /// <param name="beginPoint"></param>
        /// <param name="endPoint"></param>
        /// <param name="pointOnCurve"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.SymbolicCurve AddSymbolicArc(mXYZ beginPoint, mXYZ endPoint, mXYZ pointOnCurve)
        {
            Autodesk.Revit.DB.Arc arc = m_rvtCreation.CreateArc(beginPoint.ToXYZ(), endPoint.ToXYZ(), pointOnCurve.ToXYZ());

            return CreateSymbolicCurve(arc);
        }

        /// <summary>
        /// Adds a symbolic arc.
        /// These commands are pure 2d geometries like text and detail lines.
        /// </summary>
        /// <param name="centerPoint"></param>
        /// <param name="radius"></param>
        /// <param name="startAngle"></param>
        /// <param name="endAngle"></param>
        /// <param name="xAxis"></param>
        /// <param name="yAxis"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.SymbolicCurve AddSymbolicArc(mXYZ centerPoint, double radius, double startAngle, double endAngle, mXYZ xAxis, mXYZ yAxis)
        {
            if (radius < Util.EqualPoint)
            {
                return null;
            }

            Autodesk.Revit.DB.Arc arc = m_rvtCreation.CreateArc(centerPoint.ToXYZ(), Util.m2F(radius), startAngle, endAngle, xAxis.ToXYZ(), yAxis.ToXYZ());

            return CreateSymbolicCurve(arc);
        }
        #endregion

        #region symboliccurvelines



        /// <summary>
        /// Adds symoblic lines of the created profile.
        /// </summary>
        /// <returns></returns>
        public Autodesk.Revit.DB.SymbolicCurveArray AddSymbolicCurves()
        {
            if (m_createdProfile == null || m_createdProfile.Size == 0)
            {
                return null;
            }

            Autodesk.Revit.DB.SymbolicCurveArray symCurves = new Autodesk.Revit.DB.SymbolicCurveArray();
            foreach (CurveArray curveArray in m_createdProfile)
            {
                SketchPlane sketchPlane = CreateSketchPlaneFromProfile(curveArray);
                foreach (Curve curve in curveArray)
                {
                    Autodesk.Revit.DB.SymbolicCurve symCurve = m_creationFamily.NewSymbolicCurve(curve, sketchPlane);
                    // Every symbolic curve here also gets view-specific visibility, regardless of
                    // FamilyElementVisibility.
                    symCurve.SetVisibility(new FamilyElementVisibility(FamilyElementVisibilityType.ViewSpecific));
                    symCurves.Append(symCurve);
                }
            }
            return symCurves;
        }
        #endregion


        #region text

        /// <summary>
        /// Add a text element to the document.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="position"></param>
        /// <param name="normal"></param>
        /// <param name="textHeight"></param>
        /// <param name="horizontalAlign"></param>
        /// <param name="depth"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.ModelText AddModelText(string text, mXYZ position, mXYZ normal, double textHeight, HorizontalAlign horizontalAlign, double depth)
        {
            Autodesk.Revit.DB.ModelText modelText = null;

            // set model text type
            string typeFaceName = "Arial";
            // The model text type is looked up or created by typeface and height. If none is
            // available, null is returned and no text is placed.
            Autodesk.Revit.DB.ModelTextType modelTextType = RvtInterface.GetOrCreateModelTextType(m_workingDocument, typeFaceName, textHeight);

            if (modelTextType == null)
            {
                return modelText;
            }

            // create the sketchplane with the normal as the normal

            SketchPlane sketchPlane = CreateSketchPlane(normal.ToXYZ(), position.ToXYZ());

            modelText = m_creationFamily.NewModelText(text, modelTextType, sketchPlane, position.ToXYZ(), horizontalAlign, depth);
            modelText.SetVisibility(m_familyElementVisibility);

            return modelText;
        }

        #endregion


    }
}
