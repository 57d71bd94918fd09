/*
 * Builds 3D geometry in a Revit family document by turning primitive requests (cylinders, boxes,
 * lofts, bends, tanks, connector stubs) into settings on one shared SolidComposer. Each request
 * then asks the composer for an extrusion, revolve, blend or swept blend and passes the form to
 * AddEntity with a Boolean merge operation. The composer keeps the last path, profile plane,
 * profile loops, angle, taper and visibility as state between calls. Most Add methods therefore
 * follow a fixed order: set a path, set a plane and a profile, then create, reading CreatedProfile
 * at once when a later Set call would replace it. Detail-level and view-direction methods edit the
 * composer's FamilyElementVisibility, which stays in force until changed. Connector methods build
 * a small stub solid, put a Revit ConnectorElement on one of its planar faces, and set its size,
 * system and flow parameters.
 */
namespace RalneFen.Visualisation
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;

    using Autodesk.Revit.ApplicationServices;
    using Autodesk.Revit.Creation;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Mechanical;
    using Autodesk.Revit.DB.Plumbing;
    using Autodesk.Revit.UI;

    using Obsatia.Technics.Catalog;
    using Obsatia.Technics.Geometry;

    using RalneFen.Definitions;
    using RalneFen.RevitLayer;
    using RalneFen.Util;
    using Matrix = Obsatia.Technics.Geometry.Matrix;
    using Point = Obsatia.Technics.Geometry.Point;
    using Util = RalneFen.Util;

    /// <summary>
    /// Every public Add method here either forwards to the solid composer or runs a fixed recipe of
    /// path, plane and profile calls followed by one create call. Later code reads m_lastForm as
    /// the form most recently added, as AddSpherePart and both AddRvtConnectors overloads do.
    /// </summary>
    public class BlockComposer3d : BlockComposerBase
    {
        #region Fields

        /// <summary>
        /// Revit application taken from the UI document in both constructors. Its Create factory
        /// turns curve loops into sweep profiles in CreateSweepProfile, and its VersionNumber is
        /// compared in the catalogue-part AddRvtConnectors.
        /// </summary>
        private Autodesk.Revit.ApplicationServices.Application m_revit;
        /// <summary>
        /// Shortcut to m_revit.Create, also exposed as CreationApp. AddFrustum uses it to make the
        /// curve arrays that hold the two half arcs of each end circle.
        /// </summary>
        private Autodesk.Revit.Creation.Application m_creationApp;
        /// <summary>
        /// The one SolidComposer for this builder, bound to the family document. It keeps the
        /// current path, profile plane, profile loops, angle of revolution, taper, visibility and
        /// subcategory between calls, so the order of the Set calls before a create call decides
        /// the shape that comes out.
        /// </summary>
        private SolidComposer m_solidComposer;
        /// <summary>
        /// Guards the composer's Dispose so it runs at most once when Dispose is called again.
        /// </summary>
        private bool m_disposed;
        private Autodesk.Revit.DB.Color m_hatchColor;

        #endregion

        #region Properties

        /// <summary>
        /// Gives callers the same Create factory this class uses, so they can build Revit curves
        /// and arrays to pass to the profile methods.
        /// </summary>
        public Autodesk.Revit.Creation.Application CreationApp => m_creationApp;

        /// <summary>
        /// Forwarded to the composer. With DoDebug on, CreateSweepProfile(CurveArrArray) also sets
        /// the loops as profile and draws them as model curves; the swept-blend bend switches it
        /// off before making its sweep profiles for that reason.
        /// </summary>
        public bool DoDebug
        {
            get => m_solidComposer.DoDebug;
            set => m_solidComposer.DoDebug = value;
        }

        /// <summary>
        /// Created lazily as Model visibility. Every detail-level and view-direction setter below
        /// works on this shared object inside the solid composer.
        /// </summary>
        protected FamilyElementVisibility FamilyElementVisibility
        {
            get
            {
                // The first read after the composer's visibility is null makes a fresh Model
                // visibility, so the detail-level and view-direction methods never work on null.
                if (m_solidComposer.FamilyElementVisibility == null)
                    m_solidComposer.FamilyElementVisibility = new FamilyElementVisibility(FamilyElementVisibilityType.Model);
                return m_solidComposer.FamilyElementVisibility;
            }
            // Assigning replaces the whole object and drops every flag set before;
            // SetElementVisibility uses this to start over with a new type.
            set => m_solidComposer.FamilyElementVisibility = value;
        }

        /// <summary>
        /// Forwarded to the composer, which holds the graphics style alongside the rest of the
        /// shape state.
        /// </summary>
        protected GraphicsStyle SubCategory
        {
            get => m_solidComposer.SubCategory;
            set => m_solidComposer.SubCategory = value;
        }

        public Color HatchColor
        {
            get => m_hatchColor;
            set => m_hatchColor = value;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The base constructor runs first and sets up FamilyDocument, which this body then hands
        /// to the new SolidComposer, so the composer and this builder work on the same family
        /// document.
        /// </summary>
        public BlockComposer3d(UIDocument uiDocument, string familyName, string templateName, string typeName) :
            base(uiDocument, familyName, templateName, typeName)
        {
            m_revit = uiDocument.Application.Application;
            m_solidComposer = new SolidComposer(m_revit, FamilyDocument);
            m_creationApp = m_revit.Create;
        }

        /// <summary>
        /// Same setup for a family document the caller already has; the composer is bound to the
        /// familyDocument argument itself rather than to the base property.
        /// </summary>
        public BlockComposer3d(UIDocument uiDocument, Autodesk.Revit.DB.Document familyDocument, string familyName, string templateName, string typeName) :
            base(uiDocument, familyDocument, familyName, templateName, typeName)
        {
            m_revit = uiDocument.Application.Application;
            m_solidComposer = new SolidComposer(m_revit, familyDocument);
            m_creationApp = m_revit.Create;
        }

        #endregion

        #region Disposable

        /// <summary>
        /// The solid composer is disposed only once. The base class is always given its Dispose
        /// call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (m_solidComposer != null)
                    m_solidComposer.Dispose();
                m_disposed = true;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Public members

        /// <summary>
        /// Sets the profile's X axis on the composer. CreateOvalBeam, AddBend, AddBentRectDuct and
        /// AddOvalBend set (0, 0, 1) here before choosing their profile and path.
        /// </summary>
        public void SetProfileXAxis(double x, double y, double z)
        {
            m_solidComposer.SetProfileXAxis(x, y, z);
        }

        /// <summary>
        /// Passes false as the last argument, while AddCircleProfile passes true.
        /// CreateHollowCylinder calls this first for the outer loop and AddCircleProfile afterwards
        /// for the inner loop, so the two together make a ring profile.
        /// </summary>
        public void SetCircleProfile(double radius)
        {
            m_solidComposer.SetCircleProfile(radius, false);
        }

        public void AddCircleProfile(double radius)
        {
            m_solidComposer.SetCircleProfile(radius, true);
        }

        public void SetPolyLineProfile(double[] x, double[] y, int aantal)
        {
            m_solidComposer.SetPolyLineProfile(x, y, aantal);
        }

        /// <summary>
        /// The bulge array gives each vertex a bulge for the segment that follows it;
        /// CreateOvalBeam and AddOvalBend use 1 for a semicircular segment and 0 for a straight
        /// one.
        /// </summary>
        public void SetPolyLineProfile(double[] x, double[] y, double[] bulge, int aantal)
        {
            m_solidComposer.SetPolyLineProfile(x, y, bulge, aantal);
        }

        public void SetPolyLineProfile(BulgeVertexCollection bulgeVertexCollection)
        {
            // An empty vertex collection leaves the current profile unchanged.
            if (bulgeVertexCollection.Count == 0)
            {
                return;
            }

            // The collection is split into three parallel arrays of the same length, the form the
            // composer's bulge overload takes, and the count is passed alongside them.
            double[] x = new double[bulgeVertexCollection.Count];
            double[] y = new double[bulgeVertexCollection.Count];
            double[] bulge = new double[bulgeVertexCollection.Count];
            for (int i = 0; i < bulgeVertexCollection.Count; i++)
            {
                x[i] = bulgeVertexCollection[i].Vertex.X;
                y[i] = bulgeVertexCollection[i].Vertex.Y;
                bulge[i] = bulgeVertexCollection[i].Bulge;
            }
            m_solidComposer.SetPolyLineProfile(x, y, bulge, bulgeVertexCollection.Count);
        }

        /// <summary>
        /// Point-list profile. AddWedge passes a triangle closed by repeating its first point, and
        /// AddLoftFromPoints passes the caller's point arrays for each end.
        /// </summary>
        public void SetPolyLineProfile(IList<mXYZ> pointList)
        {
            m_solidComposer.SetPolyLineProfile(pointList);
        }

        /// <summary>
        /// false replaces the current profile; AddRectangleProfile passes true to add a further
        /// loop, the same pattern as the circle methods.
        /// </summary>
        public void SetRectangleProfile(double width, double height)
        {
            m_solidComposer.SetRectangleProfile(width, height, false);
        }

        public void AddRectangleProfile(double width, double height)
        {
            m_solidComposer.SetRectangleProfile(width, height, true);
        }

        /// <summary>
        /// Rounded rectangle with a corner radius. AddBentRectDuct passes 0 for square corners, and
        /// AddHollowRectangleExtrusion pairs this with AddRoundedRectangleProfile for the inner
        /// loop.
        /// </summary>
        public void SetRoundedRectangleProfile(double width, double height, double radius)
        {
            m_solidComposer.SetRoundedRectangleProfile(width, height, radius, false);
        }

        public void AddRoundedRectangleProfile(double width, double height, double radius)
        {
            m_solidComposer.SetRoundedRectangleProfile(width, height, radius, true);
        }

        /// <summary>
        /// The short overloads default the start angle to 0.0 and isCircumscribed to true; only the
        /// four-argument form lets the caller choose both, and CreateWartel uses that one.
        /// </summary>
        public void SetPolygonProfile(double radius, int aantal)
        {
            m_solidComposer.SetPolygonProfile(radius, aantal, 0.0, true);
        }

        public void SetPolygonProfile(double radius, int aantal, double startAngle)
        {
            m_solidComposer.SetPolygonProfile(radius, aantal, startAngle, true);
        }

        public void SetPolygonProfile(double radius, int aantal, double startAngle, bool isCircumscribed)
        {
            m_solidComposer.SetPolygonProfile(radius, aantal, startAngle, isCircumscribed);
        }

        /// <summary>
        /// The caller's loops become the profile as they are, through the composer's
        /// SetRandomElementProfile. CreateExtrudedElement and AddRevolvedElement use this.
        /// </summary>
        public void SetRandomEntityProfile(CurveArrArray entities)
        {
            m_solidComposer.SetRandomElementProfile(entities);
        }

        /// <summary>
        /// Stored on the composer for the next revolve that takes no explicit angles;
        /// AddRevolvedElement sets it after the profile and plane.
        /// </summary>
        public void SetAngleOfRevolution(double angle)
        {
            m_solidComposer.SetAngleOfRevolution(angle);
        }

        /// <summary>
        /// Starts a profile built from separate AddLine2Profile and AddArc2Profile calls and ended
        /// with CloseFreeProfile. AddRoundedLoft and AddTank pass true for erasePrevious.
        /// </summary>
        public void StartFreeProfile(bool erasePrevious)
        {
            m_solidComposer.StartFreeProfile(erasePrevious);
        }

        /// <summary>
        /// Ends the free profile started by StartFreeProfile; both callers in this class revolve it
        /// right afterwards.
        /// </summary>
        public void CloseFreeProfile()
        {
            m_solidComposer.CloseFreeProfile();
        }

        /// <summary>
        /// Arc from centre, radius and start and end angles, added to the current free profile.
        /// </summary>
        public void AddArc2Profile(mXYZ centerPoint, double radius, double startAngle, double endAngle)
        {
            m_solidComposer.AddArc2Profile(centerPoint, radius, startAngle, endAngle);
        }

        /// <summary>
        /// Three-point arc whose third point lies on the arc between begin and end. AddRoundedLoft
        /// and AddTank compute that middle point themselves and pass it here.
        /// </summary>
        public void AddArc2Profile(mXYZ beginPoint, mXYZ endPoint, mXYZ pointOnCurve)
        {
            m_solidComposer.AddArc2Profile(beginPoint, endPoint, pointOnCurve);
        }

        public void AddArc2Profile(mXYZ centerPoint, double radius, double startAngle, double endAngle, mXYZ xAxis,
            mXYZ yAxis)
        {
            m_solidComposer.AddArc2Profile(centerPoint, radius, startAngle, endAngle, xAxis, yAxis);
        }

        /// <summary>
        /// Straight piece of the free profile. AddRoundedLoft and AddTank chain these pieces so
        /// each one starts where the previous one ended, giving CloseFreeProfile a closed outline.
        /// </summary>
        public void AddLine2Profile(mXYZ begin, mXYZ end)
        {
            m_solidComposer.AddLine2Profile(begin, end);
        }

        /// <summary>
        /// Arc path from centre, radius and angles. The bend methods use it, and the swept-blend
        /// bend sets it twice around its profile work.
        /// </summary>
        public void SetArcPath(mXYZ centerPoint, double radius, double startAngle, double endAngle)
        {
            m_solidComposer.SetArcPath(centerPoint, radius, startAngle, endAngle);
        }

        public void SetLinePath(double[] begin, double[] end)
        {
            m_solidComposer.SetLinePath(begin, end);
        }

        /// <summary>
        /// Straight path from begin to end. Most primitives set it first, so the later plane and
        /// profile calls and the create call see it.
        /// </summary>
        public void SetLinePath(mXYZ begin, mXYZ end)
        {
            m_solidComposer.SetLinePath(begin, end);
        }

        /// <summary>
        /// vertexPoints holds one vertex per row; the three-argument overload below passes asSpline
        /// as false.
        /// </summary>
        public void SetPlinePath(double[,] vertexPoints, Poly3dType poly3dType, bool asSpline)
        {
            m_solidComposer.SetPlinePath(vertexPoints, poly3dType, asSpline);
        }

        public void SetPlinePath(double[,] vertexPoints, Poly3dType poly3dType)
        {
            m_solidComposer.SetPlinePath(vertexPoints, poly3dType, false);
        }

        /// <summary>
        /// Revit XYZ points, used by AddSweptBlend after it has converted library points.
        /// </summary>
        public void SetPlinePath(List<XYZ> vertexPoints, bool asSpline)
        {
            m_solidComposer.SetPlinePath(vertexPoints, asSpline);
        }


        /// <summary>
        /// Spline path through control points with start and end tangents, forwarded unchanged.
        /// </summary>
        public void SetSPlinePath(double[,] controlPoints, double[] startDirection, double[] endDirection)
        {
            m_solidComposer.SetSPlinePath(controlPoints, startDirection, endDirection);
        }

        /// <summary>
        /// Taper angle for the next extrusion. The bend methods snap values within EqualPoint of
        /// zero to exactly 0 before calling this.
        /// </summary>
        public void SetTaperAngle(double angle)
        {
            m_solidComposer.SetTaperAngle(angle);
        }

        /// <summary>
        /// Returns the plane the composer creates. AddLoftedRHRH and AddLoftFromPoints keep the
        /// base plane and pass it to CreateBlend as a reference.
        /// </summary>
        public Plane SetProfilePlane(mXYZ origin, mXYZ normal)
        {
            return m_solidComposer.SetProfilePlane(origin, normal);
        }

        /// <summary>
        /// Parameterless form, called after the path has been set in AddRevolvedElement, AddBend
        /// and AddBentRectDuct.
        /// </summary>
        public void SetProfilePlane()
        {
            m_solidComposer.SetProfilePlane();
        }

        /// <summary>
        /// The two-value form passes 0 as the third offset.
        /// </summary>
        public void SetProfileOffset(double horizontalOffset, double verticalOffset)
        {
            m_solidComposer.SetProfileOffset(horizontalOffset, verticalOffset, 0);
        }

        public void SetProfileOffset(double xOffset, double yOffset, double zOffset)
        {
            m_solidComposer.SetProfileOffset(xOffset, yOffset, zOffset);
        }

        /// <summary>
        /// Replaces the shared visibility object with a new one of the given type, so every
        /// detail-level and view-direction flag set earlier is discarded. The view-direction
        /// methods act only when this type is Model.
        /// </summary>
        public void SetElementVisibility(FamilyElementVisibilityType visibilityType)
        {
            FamilyElementVisibility = new FamilyElementVisibility(visibilityType);
        }

        /// <summary>
        /// Shows the next forms at a single detail level. Coarse also hides Model forms in
        /// top/bottom views. Medium and Fine turn all view directions back on.
        /// </summary>
        public void SetDetailLevel(FLDetailLevels detailLevel)
        {
            switch (detailLevel)
            {
                case FLDetailLevels.Coarse:
                    FamilyElementVisibility.IsShownInCoarse = true;
                    FamilyElementVisibility.IsShownInMedium = false;
                    FamilyElementVisibility.IsShownInFine = false;
                    // Coarse clears only the top/bottom flag; the front/back, left/right and
                    // plan/RCP cut flags keep whatever values they had before.
                    if (FamilyElementVisibility.VisibilityType == FamilyElementVisibilityType.Model)
                        FamilyElementVisibility.IsShownInTopBottom = false;

                    break;
                case FLDetailLevels.Medium:
                    FamilyElementVisibility.IsShownInMedium = true;
                    FamilyElementVisibility.IsShownInCoarse = false;
                    FamilyElementVisibility.IsShownInFine = false;
                    if (FamilyElementVisibility.VisibilityType == FamilyElementVisibilityType.Model)
                    {
                        FamilyElementVisibility.IsShownInFrontBack = true;
                        FamilyElementVisibility.IsShownInLeftRight = true;
                        FamilyElementVisibility.IsShownInPlanRCPCut = true;
                        FamilyElementVisibility.IsShownInTopBottom = true;
                    }
                    break;
                case FLDetailLevels.Fine:
                    FamilyElementVisibility.IsShownInFine = true;
                    FamilyElementVisibility.IsShownInCoarse = false;
                    FamilyElementVisibility.IsShownInMedium = false;
                    if (FamilyElementVisibility.VisibilityType == FamilyElementVisibilityType.Model)
                    {
                        FamilyElementVisibility.IsShownInFrontBack = true;
                        FamilyElementVisibility.IsShownInLeftRight = true;
                        FamilyElementVisibility.IsShownInPlanRCPCut = true;
                        FamilyElementVisibility.IsShownInTopBottom = true;
                    }
                    break;
                // Undefined shows all three detail levels and leaves view directions unchanged.
                case FLDetailLevels.Undefined:
                    FamilyElementVisibility.IsShownInCoarse = true;
                    FamilyElementVisibility.IsShownInMedium = true;
                    FamilyElementVisibility.IsShownInFine = true;
                    break;
                // Values outside the four named levels leave the flags as they are.
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds one level without clearing the others.
        /// </summary>
        public void AppendDetailLevel(FLDetailLevels detailLevel)
        {
            // Example: SetDetailLevel(Coarse) followed by AppendDetailLevel(Fine) shows the
            // following forms at Coarse and Fine but not at Medium. View-direction flags are never
            // touched here.
            switch (detailLevel)
            {
                case FLDetailLevels.Coarse:
                    FamilyElementVisibility.IsShownInCoarse = true;
                    break;
                case FLDetailLevels.Medium:
                    FamilyElementVisibility.IsShownInMedium = true;
                    break;
                case FLDetailLevels.Fine:
                    FamilyElementVisibility.IsShownInFine = true;
                    break;
                case FLDetailLevels.Undefined:
                    FamilyElementVisibility.IsShownInCoarse = true;
                    FamilyElementVisibility.IsShownInMedium = true;
                    FamilyElementVisibility.IsShownInFine = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Undefined turns all three levels on here too, like in the other detail-level methods.
        /// </summary>
        public void RemoveDetailLevel(FLDetailLevels detailLevel)
        {
            // Example: after SetDetailLevel() turns all three levels on, RemoveDetailLevel(Medium)
            // leaves Coarse and Fine shown.
            switch (detailLevel)
            {
                case FLDetailLevels.Coarse:
                    FamilyElementVisibility.IsShownInCoarse = false;
                    break;
                case FLDetailLevels.Medium:
                    FamilyElementVisibility.IsShownInMedium = false;
                    break;
                case FLDetailLevels.Fine:
                    FamilyElementVisibility.IsShownInFine = false;
                    break;
                case FLDetailLevels.Undefined:
                    FamilyElementVisibility.IsShownInCoarse = true;
                    FamilyElementVisibility.IsShownInMedium = true;
                    FamilyElementVisibility.IsShownInFine = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Turns all three detail levels on but leaves the view directions as they are;
        /// SetVisibleInAll also restores the view directions when the visibility type is Model.
        /// </summary>
        public void SetDetailLevel()
        {
            FamilyElementVisibility.IsShownInCoarse = true;
            FamilyElementVisibility.IsShownInMedium = true;
            FamilyElementVisibility.IsShownInFine = true;
        }

        public void SetVisibleInAll()
        {
            FamilyElementVisibility.IsShownInCoarse = true;
            FamilyElementVisibility.IsShownInMedium = true;
            FamilyElementVisibility.IsShownInFine = true;
            if (FamilyElementVisibility.VisibilityType == FamilyElementVisibilityType.Model)
            {
                FamilyElementVisibility.IsShownInFrontBack = true;
                FamilyElementVisibility.IsShownInLeftRight = true;
                FamilyElementVisibility.IsShownInPlanRCPCut = true;
                FamilyElementVisibility.IsShownInTopBottom = true;
            }
        }

        /// <summary>
        /// View-direction flags exist only for Model visibility. For other visibility types these
        /// calls do nothing.
        /// </summary>
        public void SetViewDirection(ViewDirection viewDirection)
        {
            if (FamilyElementVisibility.VisibilityType == FamilyElementVisibilityType.Model)
            {
                // Each case turns one of TopBottom, FrontBack and LeftRight on and the other two
                // off. IsShownInPlanRCPCut is not touched by any case.
                switch (viewDirection)
                {
                    case ViewDirection.Top:
                        FamilyElementVisibility.IsShownInTopBottom = true;
                        FamilyElementVisibility.IsShownInFrontBack = false;
                        FamilyElementVisibility.IsShownInLeftRight = false;
                        break;
                    case ViewDirection.Front:
                        FamilyElementVisibility.IsShownInFrontBack = true;
                        FamilyElementVisibility.IsShownInTopBottom = false;
                        FamilyElementVisibility.IsShownInLeftRight = false;
                        break;
                    case ViewDirection.Side:
                        FamilyElementVisibility.IsShownInLeftRight = true;
                        FamilyElementVisibility.IsShownInFrontBack = false;
                        FamilyElementVisibility.IsShownInTopBottom = false;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Turns all three direction flags on for Model visibility; the plan/RCP cut flag keeps its
        /// value.
        /// </summary>
        public void SetViewDirectionAll()
        {
            if (FamilyElementVisibility.VisibilityType == FamilyElementVisibilityType.Model)
            {
                FamilyElementVisibility.IsShownInTopBottom = true;
                FamilyElementVisibility.IsShownInFrontBack = true;
                FamilyElementVisibility.IsShownInLeftRight = true;
            }
        }

        /// <summary>
        /// Turns all three direction flags off for Model visibility; the plan/RCP cut flag keeps
        /// its value.
        /// </summary>
        public void SetViewDirection3DOnly()
        {
            if (FamilyElementVisibility.VisibilityType == FamilyElementVisibilityType.Model)
            {
                FamilyElementVisibility.IsShownInTopBottom = false;
                FamilyElementVisibility.IsShownInFrontBack = false;
                FamilyElementVisibility.IsShownInLeftRight = false;
            }
        }

        /// <summary>
        /// Adds one direction without clearing the others, in the way AppendDetailLevel adds a
        /// level.
        /// </summary>
        public void AddViewDirection(ViewDirection viewDirection)
        {
            if (FamilyElementVisibility.VisibilityType == FamilyElementVisibilityType.Model)
            {
                switch (viewDirection)
                {
                    case ViewDirection.Top:
                        FamilyElementVisibility.IsShownInTopBottom = true;
                        break;
                    case ViewDirection.Front:
                        FamilyElementVisibility.IsShownInFrontBack = true;
                        break;
                    case ViewDirection.Side:
                        FamilyElementVisibility.IsShownInLeftRight = true;
                        break;
                    default:
                        break;
                }
            }
        }

        public void AddModelCurves()
        {
            // The composer returns an array of model curves or null. Each curve is passed to
            // AddEntity without a merge operation.
            ModelCurveArray mcArray = m_solidComposer.AddModelCurves();
            if (mcArray == null)
            {
                return;
            }

            foreach (ModelCurve mc in mcArray)
            {
                AddEntity(mc);
            }
        }

        public void AddModelLine(double[] startPoint, double[] endPoint)
        {
            // Array points are converted with Double2mXYZ before the library-point overload runs;
            // the circle overload below does the same.
            AddModelLine(Util.Util.Double2mXYZ(startPoint), Util.Util.Double2mXYZ(endPoint));
        }

        public void AddModelLine(mXYZ startPoint, mXYZ endPoint)
        {
            // The composer creates the curve and AddEntity registers it. No merge operation is
            // given for curves.
            ModelCurve modelCurve = m_solidComposer.AddModelLine(startPoint, endPoint);
            AddEntity(modelCurve);
        }

        public void AddModelLine(mXYZ startPoint, mXYZ endPoint, Transform transform)
        {
            ModelCurve modelCurve = m_solidComposer.AddModelLine(startPoint, endPoint, transform);
            AddEntity(modelCurve);
        }

        public void AddModelArc(mXYZ centerPoint, double radius, double startAngle, double endAngle)
        {
            ModelCurve modelCurve = m_solidComposer.AddModelArc(centerPoint, radius, startAngle, endAngle);
            AddEntity(modelCurve);
        }

        public void AddModelArc(mXYZ centerPoint, double radius, double startAngle, double endAngle, Transform transform)
        {
            ModelCurve modelCurve = m_solidComposer.AddModelArc(centerPoint, radius, startAngle, endAngle, transform);
            AddEntity(modelCurve);
        }

        /// <summary>
        /// Three-point form: the arc runs from beginPoint to endPoint through pointOnCurve.
        /// </summary>
        public void AddModelArc(mXYZ beginPoint, mXYZ endPoint, mXYZ pointOnCurve)
        {
            ModelCurve modelCurve = m_solidComposer.AddModelArc(beginPoint, endPoint, pointOnCurve);
            AddEntity(modelCurve);
        }

        public void AddModelArc(mXYZ centerPoint, double radius, double startAngle, double endAngle, mXYZ xAxis,
            mXYZ yAxis)
        {
            ModelCurve modelCurve = m_solidComposer.AddModelArc(centerPoint, radius, startAngle, endAngle, xAxis, yAxis);
            AddEntity(modelCurve);
        }

        public void AddModelCircle(double[] centerPoint, double radius)
        {
            AddModelCircle(Util.Util.Double2mXYZ(centerPoint), radius);
        }

        public void AddModelCircle(mXYZ centerPoint, double radius)
        {
            // A full circle is an arc from 0 to 2π with the identity transform; the transform
            // overload below applies the caller's transform instead.
            ModelCurve modelCurve = m_solidComposer.AddModelArc(centerPoint, radius, 0, 2 * Math.PI, Transform.Identity);
            AddEntity(modelCurve);
        }

        public void AddModelCircle(mXYZ centerPoint, double radius, Transform transform)
        {
            ModelCurve modelCurve = m_solidComposer.AddModelArc(centerPoint, radius, 0, 2 * Math.PI, transform);
            AddEntity(modelCurve);
        }

        /// <summary>
        /// Add the SymbolicCurve objects that have been created
        /// to the Document.
        /// </summary>
        public void AddSymbolicCurves()
        {
            m_solidComposer.AddSymbolicCurves();
        }

        /// <summary>
        /// Unlike the model-curve methods, none of the symbolic methods call AddEntity. They only
        /// go through the composer, and AddSymbolicCurves is the step that puts the created curves
        /// into the document.
        /// </summary>
        public void AddSymbolicLine(double[] startPoint, double[] endPoint)
        {
            AddSymbolicLine(Util.Util.Double2mXYZ(startPoint), Util.Util.Double2mXYZ(endPoint));
        }

        public void AddSymbolicLine(mXYZ startPoint, mXYZ endPoint)
        {
            m_solidComposer.AddSymbolicLine(startPoint, endPoint);
        }

        public void AddSymbolicLine(mXYZ startPoint, mXYZ endPoint, Transform transform)
        {
            m_solidComposer.AddSymbolicLine(startPoint, endPoint, transform);
        }

        public void AddSymbolicArc(mXYZ centerPoint, double radius, double startAngle, double endAngle, Transform transform)
        {
            m_solidComposer.AddSymbolicArc(centerPoint, radius, startAngle, endAngle, transform);
        }

        public void AddSymbolicArc(mXYZ centerPoint, double radius, double startAngle, double endAngle)
        {
            m_solidComposer.AddSymbolicArc(centerPoint, radius, startAngle, endAngle);
        }

        public void AddSymbolicArc(mXYZ beginPoint, mXYZ endPoint, mXYZ pointOnCurve)
        {
            m_solidComposer.AddSymbolicArc(beginPoint, endPoint, pointOnCurve);
        }

        public void AddSymbolicArc(mXYZ centerPoint, double radius, double startAngle, double endAngle, mXYZ xAxis,
            mXYZ yAxis)
        {
            m_solidComposer.AddSymbolicArc(centerPoint, radius, startAngle, endAngle, xAxis, yAxis);
        }

        public void AddSymbolicCircle(mXYZ centerPoint, double radius, Transform transform)
        {
            // Full circle as a symbolic arc from 0 to 2π with the caller's transform.
            m_solidComposer.AddSymbolicArc(centerPoint, radius, 0, 2 * Math.PI, transform);
        }

        public SweepProfile CreateSweepProfile()
        {
            // CreatedProfile holds the loops of the profile set most recently. Null means there is
            // no profile, and no sweep profile is made.
            CurveArrArray curveArrArray = m_solidComposer.CreatedProfile;
            if (curveArrArray == null)
            {
                return null;
            }
            return m_revit.Create.NewCurveLoopsProfile(curveArrArray);
        }

        public SweepProfile CreateSweepProfile(CurveArrArray curveArrArray)
        {
            if (curveArrArray == null)
            {
                return null;
            }
            // With DoDebug on, the loops also become the composer's profile and are drawn as model
            // curves, so the call then replaces the current profile as a side effect.
            if (DoDebug)
            {
                m_solidComposer.SetProfile(curveArrArray);
                m_solidComposer.AddModelCurves();
            }
            return m_revit.Create.NewCurveLoopsProfile(curveArrArray);
        }

        public Element AddExtrudedSolidAlongPath()
        {
            return AddExtrudedSolidAlongPath(BooleanOperationTypeExt.BoolUnite);
        }

        public Element AddExtrudedSolidAlongPath(BooleanOperationTypeExt solidMergeOperationType)
        {
            // Subtract creates a void. All other operations create a solid that is merged with the
            // given operation.
            bool isSolid = (solidMergeOperationType != BooleanOperationTypeExt.BoolSubtract);
            // The composer reads the path and profile set by the calls before this one. A null
            // result is returned to the caller without being added.
            Element genericForm = m_solidComposer.ExtrudedSolidAlongPath(isSolid);
            if (genericForm != null)
            {
                AddEntity(genericForm, solidMergeOperationType);
            }
            return genericForm;
        }

        public Element AddExtrudedSolidAlongPath(BooleanOperationTypeExt solidMergeOperationType, Transform transform)
        {
            bool isSolid = (solidMergeOperationType != BooleanOperationTypeExt.BoolSubtract);
            var genericForm = m_solidComposer.ExtrudedSolidAlongPath(isSolid);
            if (genericForm != null)
            {
                // The transform is applied before AddEntity, so merging sees the form in its final
                // position.
                TransformGenericForm(genericForm, transform);
                AddEntity(genericForm, solidMergeOperationType);
            }
            return genericForm;
        }

        public Element AddExtrudedSolidAlongPath(BooleanOperationTypeExt solidMergeOperationType, mXYZ move, mXYZ direction)
        {
            bool isSolid = (solidMergeOperationType != BooleanOperationTypeExt.BoolSubtract);
            // Used by AddWedge, which builds the wedge around the origin and passes its base point
            // and direction here.
            GenericForm genericForm = m_solidComposer.ExtrudedSolidAlongPath(isSolid);
            if (genericForm != null)
            {
                TransformGenericForm(genericForm, move, direction);
                AddEntity(genericForm, solidMergeOperationType);
            }
            return genericForm;
        }



        public void AddExtrudedElement(CurveArrArray curveArrayArray, mXYZ pathBegin, mXYZ pathEnd)
        {
            // The short overload unites.
            BooleanOperationTypeExt solidMergeOperationType = BooleanOperationTypeExt.BoolUnite;
            AddExtrudedElement(curveArrayArray, pathBegin, pathEnd, solidMergeOperationType);
        }

        public void AddExtrudedElement(CurveArrArray curveArrayArray, mXYZ pathBegin, mXYZ pathEnd, BooleanOperationTypeExt solidMergeOperationType)
        {
            GenericForm genForm = CreateExtrudedElement(curveArrayArray, pathBegin, pathEnd, solidMergeOperationType);
            if (genForm != null)
            {
                AddEntity(genForm, solidMergeOperationType);
            }
        }

        private GenericForm CreateExtrudedElement(CurveArrArray curveArrayArray, mXYZ pathBegin, mXYZ pathEnd, BooleanOperationTypeExt solidMergeOperationType)
        {
            GenericForm genForm = null;
            mXYZ extrusionDir = null;
            // A path shorter than EqualPoint yields null, and AddExtrudedElement then adds
            // nothing. Otherwise the straight path and the caller's loops are set before the
            // extrusion reads them.
            if (System.Math.Abs(pathBegin.DistanceTo(pathEnd)) >= Util.Util.EqualPoint)
            {
                extrusionDir = pathEnd - pathBegin;
                SetLinePath(pathBegin, pathEnd);
                SetRandomEntityProfile(curveArrayArray);
                genForm = m_solidComposer.ExtrudedSolidAlongPath(isSolid(solidMergeOperationType));
            }
            return genForm;
        }

        public void AddRevolvedSolidAroundPath()
        {
            AddRevolvedSolidAroundPath(BooleanOperationTypeExt.BoolUnite);
        }

        public void AddRevolvedSolidAroundPath(BooleanOperationTypeExt solidMergeOperationType)
        {
            // Revolves the current profile about the current path. A null form is not added.
            Element modusForm = m_solidComposer.RevolveSolidAroundPath(isSolid(solidMergeOperationType));
            if (modusForm != null)
            {
                AddEntity(modusForm, solidMergeOperationType);
            }
        }

        public void AddRevolvedSolidAroundPath(double startAngle, double endAngle, BooleanOperationTypeExt solidMergeOperationType)
        {
            // Explicit start and end angles go to the composer; AddSpherePart uses this overload
            // to cut a partial sphere.
            Element modusForm = m_solidComposer.RevolveSolidAroundPath(startAngle, endAngle, isSolid(solidMergeOperationType));
            if (modusForm != null)
            {
                AddEntity(modusForm, solidMergeOperationType);
            }
        }

        public void AddRevolvedElement(CurveArrArray curveArrayArray, mXYZ centerPoint, mXYZ axisDirection, double angleOfRevolution, BooleanOperationTypeExt solidMergeOperationType)
        {
            // A zero angle or zero axis produces nothing. The axis path is 500 long, enough to
            // define the revolve line.
            if (System.Math.Abs(angleOfRevolution) < Util.Util.EqualPoint) return;
            if (axisDirection == mXYZ.Zero) return;
            mXYZ begin = centerPoint;
            // Example: centre (0, 0, 0) and axis (1, 0, 0) give a path from the origin to (500, 0,
            // 0).
            mXYZ end = centerPoint.Add(axisDirection.Multiply(500));
            if (System.Math.Abs(begin.DistanceTo(end)) >= Util.Util.EqualPoint)
            {
                SetLinePath(begin, end);
                axisDirection.Normalize();
                // Profile, plane and angle follow the path, so every value the revolve reads has
                // been set before the revolve call.
                SetRandomEntityProfile(curveArrayArray);
                SetProfilePlane();
                SetAngleOfRevolution(angleOfRevolution);
                GenericForm genForm = m_solidComposer.RevolveSolidAroundPath(isSolid(solidMergeOperationType));
                if (genForm != null)
                {
                    AddEntity(genForm, solidMergeOperationType);
                }
            }
        }

        public void AddCylinder(double radius, mXYZ centerStart, mXYZ centerEnd)
        {
            // The shorter overloads unite and use the identity transform.
            BooleanOperationTypeExt solidMergeOperationType = BooleanOperationTypeExt.BoolUnite;
            AddCylinder(radius, centerStart, centerEnd, solidMergeOperationType);
        }

        public void AddCylinder(double radius, double[] centerStart, double[] centerEnd)
        {
            BooleanOperationTypeExt solidMergeOperationType = BooleanOperationTypeExt.BoolUnite;
            AddCylinder(radius, Util.Util.Double2mXYZ(centerStart), Util.Util.Double2mXYZ(centerEnd), solidMergeOperationType);
        }

        public void AddCylinder(double radius, double[] centerStart, double[] centerEnd, BooleanOperationTypeExt solidMergeOperationType)
        {
            AddCylinder(radius, Util.Util.Double2mXYZ(centerStart), Util.Util.Double2mXYZ(centerEnd), solidMergeOperationType);
        }

        public void AddCylinder(double radius, mXYZ centerStart, mXYZ centerEnd, BooleanOperationTypeExt solidMergeOperationType)
        {
            // Identity transform; only the five-argument overload passes the caller's transform.
            CreateCylinder(radius, centerStart, centerEnd, solidMergeOperationType, Transform.Identity);
        }

        public void AddCylinder(double radius, mXYZ centerStart, mXYZ centerEnd, BooleanOperationTypeExt solidMergeOperationType, Transform transform)
        {
            CreateCylinder(radius, centerStart, centerEnd, solidMergeOperationType, transform);
        }

        private void CreateCylinder(double radius, mXYZ centerStart, mXYZ centerEnd, BooleanOperationTypeExt solidMergeOperationType, Transform transform)
        {
            bool isLength = false;
            // Start and end closer than EqualPoint make no cylinder.
            if (System.Math.Abs(centerStart.DistanceTo(centerEnd)) >= Util.Util.EqualPoint)
            {
                isLength = true;
            }
            if (!isLength)
            {
                return;
            }
            // The diameter is compared with EqualPoint, not the radius. Example: if EqualPoint
            // were 0.5, a radius of 0.3 would still pass because 0.6 ≥ 0.5.
            if (2 * radius >= Util.Util.EqualPoint)
            {
                SetLinePath(centerStart, centerEnd);
                SetCircleProfile(radius);

                // AddExtrudedSolidAlongPath applies the transform and then calls AddEntity, so
                // nothing more is needed here.
                AddExtrudedSolidAlongPath(solidMergeOperationType, transform);
            }
        }

        public void AddHollowCylinder(double radius, double innerRadius, double[] centerStart, double[] centerEnd)
        {
            // The array overload always uses the identity transform.
            CreateHollowCylinder(radius, innerRadius, new mXYZ(centerStart), new mXYZ(centerEnd), Transform.Identity);
        }

        public void AddHollowCylinder(double radius, double innerRadius, mXYZ centerStart, mXYZ centerEnd, Transform transform)
        {
            CreateHollowCylinder(radius, innerRadius, centerStart, centerEnd, transform);
        }

        private void CreateHollowCylinder(double radius, double innerRadius, mXYZ centerStart, mXYZ centerEnd, Transform transform)
        {
            bool isLength = false;
            if (System.Math.Abs(centerStart.DistanceTo(centerEnd)) >= Util.Util.EqualPoint)
            {
                isLength = true;
            }
            if (!isLength)
            {
                return;
            }

            if (2 * radius >= Util.Util.EqualPoint)
            {
                SetLinePath(centerStart, centerEnd);
                SetCircleProfile(radius);
                // The inner radius is clamped to 0.5 below the outer one, so the hole never
                // reaches the outer wall.
                if (innerRadius >= radius) innerRadius = radius - 0.5;
                // Example: radius 10 with innerRadius 12 gives an inner loop of radius 9.5. An
                // inner radius below the outer one is used as given.
                AddCircleProfile(innerRadius);

                // The hollow cylinder always unites; neither overload takes a merge operation.
                AddExtrudedSolidAlongPath(BooleanOperationTypeExt.BoolUnite, transform);
            }


        }

        public void AddOvalBeam(double width, double height, double[] centerStart, double[] centerEnd, BooleanOperationTypeExt solidMergeOperationType)
        {
            bool isSolid = true;
            if (solidMergeOperationType == BooleanOperationTypeExt.BoolSubtract)
            {
                isSolid = false;
            }
            // CreateOvalBeam returns null for a zero length or size, and then nothing is added.
            GenericForm newSolid = CreateOvalBeam(width, height, centerStart, centerEnd, isSolid);
            if (newSolid != null)
            {
                AddEntity(newSolid, solidMergeOperationType);
            }
        }

        private GenericForm CreateOvalBeam(double width, double height, double[] centerStart, double[] centerEnd, bool isSolid)
        {
            GenericForm newSolid = null;

            bool isLength = false;
            // Any coordinate differing by more than EqualPoint counts as a length. The check is
            // per axis, not on the distance between the two points.
            for (int i = 0; i < 3; ++i)
            {
                if (System.Math.Abs(centerEnd[i] - centerStart[i]) > Util.Util.EqualPoint)
                {
                    isLength = true;
                    break;
                }
            }
            if (!isLength)
            {
                return newSolid;
            }

            // Width and height must both exceed EqualPoint, otherwise null is returned.
            if (width > Util.Util.EqualPoint && height > Util.Util.EqualPoint)
            {
                // Defaults for width ≥ height: bulge 1 on the first and third vertices, and x1 =
                // height/2 pulls the corners in so the straight sides are width − height long.
                double bulge1 = 1.0;
                double x1 = 0.5 * height;
                double y1 = 0.0;
                double y2 = 0.0;
                // When the beam is narrower than it is tall, the semicircular ends move to the
                // other pair of sides. Y1 then becomes the bulge of the alternate vertices.
                if (width < height)
                {
                    bulge1 = 0.0;
                    x1 = 0.0;
                    y1 = 1.0;
                    y2 = 0.5 * width;
                }

                BulgeVertexCollection bulgeVertexCollection = new BulgeVertexCollection();
                // Vertices are given as (height-axis, width-axis). Example: width 100, height 40
                // gives straight sides from ±30 along width and semicircles of radius 20.
                bulgeVertexCollection.Add(new BulgeVertex(new mUV(0.5 * height - y2, 0.5 * width - x1), bulge1));
                // With width < height the bulges move to the second and fourth vertices. Example:
                // width 40, height 100 gives vertices (±30, ±20), and the segments from (−30, 20)
                // to (−30, −20) and from (30, −20) to (30, 20) become semicircles of radius 20.
                bulgeVertexCollection.Add(new BulgeVertex(new mUV(-0.5 * height + y2, 0.5 * width - x1), y1));
                bulgeVertexCollection.Add(new BulgeVertex(new mUV(-0.5 * height + y2, -0.5 * width + x1), bulge1));
                bulgeVertexCollection.Add(new BulgeVertex(new mUV(0.5 * height - y2, -0.5 * width + x1), y1));

                mXYZ begin = new mXYZ(centerStart);
                mXYZ end = new mXYZ(centerEnd);

                double length = begin.DistanceTo(end);

                // The beam is first built along +X from the origin with length equal to the
                // start–end distance, then rotated and moved into place.
                if (System.Math.Abs(length) > Util.Util.EqualPoint)
                {
                    // The profile X axis is fixed to (0, 0, 1) before the path and profile are
                    // set, as in the bend methods.
                    SetProfileXAxis(0.0, 0.0, 1.0);
                    double[] start = new double[] { 0, 0, 0 };
                    double[] finish = new double[] { length, 0, 0 };
                    SetLinePath(start, finish);
                    SetPolyLineProfile(bulgeVertexCollection);
                    // Built at the origin along +X. The transforms below are applied only when a
                    // form was actually made.
                    newSolid = m_solidComposer.ExtrudedSolidAlongPath(isSolid);
                }
                if (newSolid != null)
                {
                    mXYZ direction = end - begin;
                    direction = direction.Normalize();

                    Matrix matrix = new Matrix();
                    // Rotate from the X axis (1000, 0, 0) onto the beam direction scaled by 1000.
                    // The scaling keeps the rotation vectors well away from tolerance.
                    matrix.Rotate2(0, 0, 0, 1000, 0, 0, direction[0] * 1000.0, direction[1] * 1000.0, direction[2] * 1000.0);
                    // TransformBuilder.Convert turns the library matrix into a Revit Transform.
                    Transform transform = TransformBuilder.Convert(matrix);

                    mXYZ origin = new mXYZ(centerStart);
                    // Translation from the origin to centerStart, applied after the rotation.
                    Transform tMove = Transform.CreateTranslation(origin.ToXYZ());

                    // The rotation must come before the translation. Otherwise the beam would be
                    // rotated about the origin after being moved off it.
                    TransformElement(newSolid, transform);
                    TransformElement(newSolid, tMove);
                }
            }

            return newSolid;
        }

        public void AddHollowOvalBeam(double width, double height, double innerWidth, double innerHeight, double[] centerStart, double[] centerEnd)
        {
            // The outer oval is united first and the inner one subtracted afterwards, both on the
            // same axis from centerStart to centerEnd.
            AddOvalBeam(width, height, centerStart, centerEnd, BooleanOperationTypeExt.BoolUnite);
            // The inner oval is clamped to 1 smaller than the outer one, so the subtraction leaves
            // a wall.
            if (innerWidth >= width)
            {
                innerWidth = width - 1.0;
            }
            if (innerHeight >= height)
            {
                innerHeight = height - 1.0;
            }
            // Example: width 100 with innerWidth 100 becomes 99. Smaller inner sizes are used as
            // given.
            AddOvalBeam(innerWidth, innerHeight, centerStart, centerEnd, BooleanOperationTypeExt.BoolSubtract);
        }

        public void AddSphere(mXYZ centerPoint, double radius)
        {
            BooleanOperationTypeExt solidMergeOperationType = BooleanOperationTypeExt.BoolUnite;
            AddSphere(centerPoint, radius, solidMergeOperationType);
        }

        /// <summary>
        /// The merge operation passes through CreateSphere to AddRevolvedElement, which adds the
        /// sphere.
        /// </summary>
        public void AddSphere(mXYZ centerPoint, double radius, BooleanOperationTypeExt solidMergeOperationType)
        {
            GenericForm modusForm = CreateSphere(centerPoint, radius, solidMergeOperationType);
            if (modusForm != null)
            {
                AddEntity(modusForm, solidMergeOperationType);
            }
        }

        private GenericForm CreateSphere(mXYZ centerPoint, double radius, BooleanOperationTypeExt solidMergeOperationType)
        {
            // A radius below EqualPoint creates nothing.
            if (radius >= Util.Util.EqualPoint)
            {
                // Half circle in the XY plane closed by its diameter along X. Revolving it a full
                // turn about X gives the full sphere.
                Arc arc = RvtCreation.CreateArc(centerPoint.ToXYZ(), Util.Util.m2F(radius), 0, Math.PI, XYZ.BasisX, XYZ.BasisY);
                CurveArray curveArray = new CurveArray();
                curveArray.Append(arc);
                // The closing line is the diameter from centre − radius to centre + radius along
                // X, which matches the two ends of the arc.
                Line line = RvtCreation.CreateLineBound(centerPoint.Add(new mXYZ(-radius, 0, 0)).ToXYZ(), centerPoint.Add(new mXYZ(radius, 0, 0)).ToXYZ());
                curveArray.Append(line);
                CurveArrArray curveArrArray = new CurveArrArray();
                curveArrArray.Append(curveArray);

                // A full turn of 2π about the X axis through the centre.
                AddRevolvedElement(curveArrArray, centerPoint, mXYZ.BasisX, 2 * Math.PI, solidMergeOperationType);

            }
            // The sphere is added inside AddRevolvedElement, so null is returned and the caller
            // adds nothing more.
            return null;
        }

        public void AddSpherePart(mXYZ centerPoint, double radius, double startAngle, double endAngle, Transform transform, BooleanOperationTypeExt solidMergeOperationType)
        {
            // Skipped when the radius is below EqualPoint or the two angles are equal within
            // IsZero.
            if (radius >= Util.Util.EqualPoint && !Util.Util.IsZero(startAngle - endAngle))
            {
                // Half circle in the YZ plane around the centre, closed by the vertical diameter
                // added below.
                Arc arc = RvtCreation.CreateArc(centerPoint.ToXYZ(), Util.Util.m2F(radius), 0, Math.PI, XYZ.BasisY, XYZ.BasisZ);
                CurveArray curveArray = new CurveArray();
                curveArray.Append(arc);
                Line line = RvtCreation.CreateLineBound(centerPoint.Add(new mXYZ(0, 0, radius)).ToXYZ(), centerPoint.Add(new mXYZ(0, 0, -radius)).ToXYZ());
                curveArray.Append(line);
                CurveArrArray curveArrayArray = new CurveArrArray();
                curveArrayArray.Append(curveArray);
                // The composer is given the loops directly, and they replace its current profile.
                m_solidComposer.SetProfile(curveArrayArray);
                // The path runs 100 up along Z from the centre, so the revolve turns about the
                // vertical axis through the centre.
                m_solidComposer.SetLinePath(centerPoint, new mXYZ(centerPoint.X, centerPoint.Y, centerPoint.Z + 100));
                // Profile plane at the centre with normal Y, matching the YZ half circle.
                m_solidComposer.SetProfilePlane(centerPoint, mXYZ.BasisY);
                AddRevolvedSolidAroundPath(startAngle, endAngle, solidMergeOperationType);
                // m_lastForm is the form just added by the revolve. The transform is applied only
                // to that form.
                if (m_lastForm != null)
                {
                    if (transform != null)
                    {
                        TransformElement(m_lastForm, transform);
                    }
                }
            }
        }

        public void AddTorus(mXYZ centerPoint, double radius, double tubeRadius, mXYZ direction)
        {
            // Default union for the library-point overload.
            AddTorus(centerPoint, radius, tubeRadius, direction, BooleanOperationTypeExt.BoolUnite);
        }

        public void AddTorus(double[] centerPoint, double radius, double tubeRadius, double[] direction)
        {
            // The array overloads convert both points with Double2mXYZ; this one always unites.
            GenericForm newSolid = CreateTorus(Util.Util.Double2mXYZ(centerPoint), radius, tubeRadius, Util.Util.Double2mXYZ(direction), BooleanOperationTypeExt.BoolUnite);
            if (newSolid != null)
            {
                AddEntity(newSolid, BooleanOperationTypeExt.BoolUnite);
            }
        }

        public void AddTorus(double[] centerPoint, double radius, double tubeRadius, double[] direction, BooleanOperationTypeExt solidMergeOperationType)
        {
            GenericForm newSolid = CreateTorus(Util.Util.Double2mXYZ(centerPoint), radius, tubeRadius, Util.Util.Double2mXYZ(direction), solidMergeOperationType);
            if (newSolid != null)
            {
                AddEntity(newSolid, solidMergeOperationType);
            }
        }

        public void AddTorus(mXYZ centerPoint, double radius, double tubeRadius, mXYZ direction, BooleanOperationTypeExt solidMergeOperationType)
        {
            GenericForm newSolid = CreateTorus(centerPoint, radius, tubeRadius, direction, solidMergeOperationType);
            if (newSolid != null)
            {
                AddEntity(newSolid, solidMergeOperationType);
            }
        }

        private GenericForm CreateTorus(mXYZ centerPoint, double radius, double tubeRadius, mXYZ direction, BooleanOperationTypeExt solidMergeOperationType)
        {
            GenericForm newSolid = null;
            if (radius >= Util.Util.EqualPoint && tubeRadius >= Util.Util.EqualPoint)
            {
                // The torus is revolved around the Y axis from a tube circle centred at x =
                // radius. It is then turned 90° about X so its axis is Z, and placed at
                // centerPoint along direction.
                SetLinePath(mXYZ.Zero, mXYZ.BasisY);
                // Plane at (radius, 0, 0) with normal Z: the tube circle lies in the XY plane, its
                // centre at distance radius from the Y-axis path.
                SetProfilePlane(new mXYZ(radius, 0, 0), mXYZ.BasisZ);
                SetCircleProfile(tubeRadius);

                newSolid = m_solidComposer.RevolveSolidAroundPath(isSolid(solidMergeOperationType));
                if (newSolid != null)
                {
                    newSolid.Location.Rotate(RvtCreation.CreateLineUnBound(XYZ.Zero, XYZ.BasisX), Math.PI / 2);
                    TransformGenericForm(newSolid, centerPoint, direction);
                }
            }
            // Null when a radius is below EqualPoint or the revolve yields nothing.
            return newSolid;
        }

        public void AddFrustum(double[] centerPointBase, double[] centerPointTop, double radiusBase, double radiusTop)
        {
            // The array overloads convert with Double2mXYZ; a missing transform or operation
            // defaults to identity and union.
            AddFrustum(Util.Util.Double2mXYZ(centerPointBase), Util.Util.Double2mXYZ(centerPointTop), radiusBase, radiusTop, Transform.Identity, BooleanOperationTypeExt.BoolUnite);
        }

        public void AddFrustum(double[] centerPointBase, double[] centerPointTop, double radiusBase, double radiusTop, Transform transform)
        {
            AddFrustum(Util.Util.Double2mXYZ(centerPointBase), Util.Util.Double2mXYZ(centerPointTop), radiusBase, radiusTop, transform, BooleanOperationTypeExt.BoolUnite);
        }

        public void AddFrustum(double[] centerPointBase, double[] centerPointTop, double radiusBase, double radiusTop, BooleanOperationTypeExt solidMergeOperationType)
        {
            AddFrustum(Util.Util.Double2mXYZ(centerPointBase), Util.Util.Double2mXYZ(centerPointTop), radiusBase, radiusTop, Transform.Identity, solidMergeOperationType);
        }

        public void AddFrustum(mXYZ centerPointBase, mXYZ centerPointTop, double radiusBase, double radiusTop)
        {
            AddFrustum(centerPointBase, centerPointTop, radiusBase, radiusTop, Transform.Identity, BooleanOperationTypeExt.BoolUnite);
        }

        public void AddFrustum(mXYZ centerPointBase, mXYZ centerPointTop, double radiusBase, double radiusTop, Transform transform, BooleanOperationTypeExt solidMergeOperationType)
        {
            // Centres closer than EqualPoint give nothing.
            if (centerPointBase.DistanceTo(centerPointTop) <= Util.Util.EqualPoint) return;
            // Radii at or below tolerance are raised to tolerance, so a frustum with a pointed end
            // still gets a valid blend profile.
            if (radiusBase <= Util.Util.EqualPoint) radiusBase = Util.Util.EqualPoint;
            if (radiusTop <= Util.Util.EqualPoint) radiusTop = Util.Util.EqualPoint;
            if (radiusBase >= Util.Util.EqualPoint && radiusTop >= Util.Util.EqualPoint)
            {
                XYZ centerPointTopXYZ = centerPointTop.ToXYZ();
                XYZ centerPointBaseXYZ = centerPointBase.ToXYZ();
                // The base is always the end with the lower Z. The radii are swapped with the
                // points so each radius stays with its own end.
                if (centerPointTop.Z < centerPointBase.Z)
                {
                    // Example: base at z 10 with radius 5 and top at z 0 with radius 2 become base
                    // z 0 with radius 2 and top z 10 with radius 5.
                    centerPointTopXYZ = centerPointBase.ToXYZ();
                    centerPointBaseXYZ = centerPointTop.ToXYZ();
                    double tempRadius = radiusBase;
                    radiusBase = radiusTop;
                    radiusTop = tempRadius;
                }

                // Both planes use the axis as normal, so the end circles are parallel and square
                // to the axis.
                Plane basePlane = baseLess.CreatePlane(centerPointTopXYZ - centerPointBaseXYZ, centerPointBaseXYZ);
                CurveArray curveArrayBase = m_creationApp.NewCurveArray();
                // Each end circle is made as two half arcs that form one closed curve loop for the
                // blend.
                Arc arcBaseLeft = RvtCreation.CreateArc(basePlane, Util.Util.m2F(radiusBase), 0, Math.PI);
                curveArrayBase.Append(arcBaseLeft);
                Arc arcBaseRight = RvtCreation.CreateArc(basePlane, Util.Util.m2F(radiusBase), Math.PI, 2 * Math.PI);
                curveArrayBase.Append(arcBaseRight);

                Plane topPlane = baseLess.CreatePlane(centerPointTopXYZ - centerPointBaseXYZ, centerPointTopXYZ);
                CurveArray curveArrayTop = m_creationApp.NewCurveArray();
                Arc arcTopLeft = RvtCreation.CreateArc(topPlane, Util.Util.m2F(radiusTop), 0, Math.PI);
                curveArrayTop.Append(arcTopLeft);
                Arc arcTopRight = RvtCreation.CreateArc(topPlane, Util.Util.m2F(radiusTop), Math.PI, 2 * Math.PI);
                curveArrayTop.Append(arcTopRight);

                // CreateBlend lofts from the base loop to the top loop; a null result adds
                // nothing.
                GenericForm newSolid = m_solidComposer.CreateBlend(curveArrayBase, curveArrayTop, isSolid(solidMergeOperationType));
                if (newSolid != null)
                {
                    // The transform is applied only when it is not the identity.
                    if (!transform.IsIdentity)
                    {
                        TransformGenericForm(newSolid, transform);
                    }
                    AddEntity(newSolid, solidMergeOperationType);
                }
            }
        }

        public void AddBox(double[] centerPointBase, double[] direction, double lengthAlongX, double lengthAlongY, double lengthAlongZ)
        {
            // The shorter overloads convert array points or default to union.
            AddBox(Util.Util.Double2mXYZ(centerPointBase), Util.Util.Double2mXYZ(direction), lengthAlongX, lengthAlongY, lengthAlongZ, BooleanOperationTypeExt.BoolUnite);
        }

        public void AddBox(double[] centerPointBase, double[] direction, double lengthAlongX, double lengthAlongY, double lengthAlongZ, BooleanOperationTypeExt solidMergeOperationType)
        {
            AddBox(Util.Util.Double2mXYZ(centerPointBase), Util.Util.Double2mXYZ(direction), lengthAlongX, lengthAlongY, lengthAlongZ, solidMergeOperationType);
        }

        public void AddBox(mXYZ centerPointBase, mXYZ direction, double lengthAlongX, double lengthAlongY, double lengthAlongZ)
        {
            AddBox(centerPointBase, direction, lengthAlongX, lengthAlongY, lengthAlongZ, BooleanOperationTypeExt.BoolUnite);
        }

        public void AddBox(mXYZ centerPointBase, mXYZ direction, double lengthAlongX, double lengthAlongY, double lengthAlongZ, BooleanOperationTypeExt solidMergeOperationType)
        {
            // Lengths are compared by absolute value, so negative sizes pass this check.
            if ((Math.Abs(lengthAlongX) >= Util.Util.EqualPoint)
                && (Math.Abs(lengthAlongY) >= Util.Util.EqualPoint)
                && (Math.Abs(lengthAlongZ) >= Util.Util.EqualPoint))
            {
                // The box height runs lengthAlongZ along the normalised direction. The rectangle
                // lengthAlongX × lengthAlongY is centred on centerPointBase.
                mXYZ insPoint = centerPointBase.Add(direction.Normalize().Multiply(lengthAlongZ));
                // Example: base (0, 0, 0), direction (0, 0, 2) and lengthAlongZ 10 give an end
                // point (0, 0, 10), and the path runs from the base to it.
                SetLinePath(centerPointBase, insPoint);
                // The profile plane normal is the extrusion vector, so the rectangle lies square
                // to the path.
                SetProfilePlane(centerPointBase, insPoint - centerPointBase);
                SetRectangleProfile(lengthAlongX, lengthAlongY);
                // A null form adds nothing.
                GenericForm modusForm = m_solidComposer.ExtrudedSolidAlongPath(isSolid(solidMergeOperationType));
                if (modusForm != null)
                {
                    AddEntity(modusForm, solidMergeOperationType);
                }
            }
        }

        public void AddRectangleExtrusion(double width, double height, double radius, double[] startPoint, double[] endPoint)
        {
            AddRectangleExtrusion(width, height, radius, Util.Util.Double2mXYZ(startPoint), Util.Util.Double2mXYZ(endPoint), BooleanOperationTypeExt.BoolUnite);
        }

        public void AddRectangleExtrusion(double width, double height, double radius, double[] startPoint, double[] endPoint, BooleanOperationTypeExt solidMergeOperationType)
        {
            AddRectangleExtrusion(width, height, radius, Util.Util.Double2mXYZ(startPoint), Util.Util.Double2mXYZ(endPoint), solidMergeOperationType);
        }

        public void AddRectangleExtrusion(double width, double height, double radius, mXYZ startPoint, mXYZ endPoint)
        {
            AddRectangleExtrusion(width, height, radius, startPoint, endPoint, BooleanOperationTypeExt.BoolUnite);
        }

        public void AddRectangleExtrusion(double width, double height, double radius, mXYZ startPoint, mXYZ endPoint, BooleanOperationTypeExt solidMergeOperationType)
        {
            // Coincident start and end points (IsZero on their distance) give nothing.
            if (Util.Util.IsZero(startPoint.DistanceTo(endPoint)))
            {
                return;
            }

            SetLinePath(startPoint, endPoint);
            SetRoundedRectangleProfile(width, height, radius);
            // AddExtrudedSolidAlongPath adds the form with the given merge operation.
            AddExtrudedSolidAlongPath(solidMergeOperationType);
        }

        public void AddHollowRectangleExtrusion(double width, double height, double radius, double thickness,
                                                                double[] startPoint, double[] endPoint)
        {
            // Array points become library points through the mXYZ constructor.
            AddHollowRectangleExtrusion(width, height, radius, thickness,
                                        new mXYZ(startPoint),
                                              new mXYZ(endPoint));
        }

        public void AddHollowRectangleExtrusion(double width, double height, double radius, double thickness, mXYZ startPoint, mXYZ endPoint)
        {
            if (Util.Util.IsZero(startPoint.DistanceTo(endPoint)))
            {
                return;
            }

            SetLinePath(startPoint, endPoint);
            SetRoundedRectangleProfile(width, height, radius);
            // A zero wall thickness defaults to 0.5.
            if (thickness.Equals(0))
            {
                thickness = 0.5;
            }
            // The inner loop is the outer size less twice the wall, with the same corner radius.
            // Example: 100 × 60 with thickness 5 gives a 90 × 50 inner loop.
            AddRoundedRectangleProfile(width - thickness * 2.0, height - thickness * 2.0, radius);
            // Always a union; this method takes no merge operation.
            AddExtrudedSolidAlongPath(BooleanOperationTypeExt.BoolUnite);
        }

        public void AddWartel(double[] centerBottom, double[] centerTop, double radius,
                                                double startAngle, int wartelVlakken,
                                                bool isCircumscribed,
                                                BooleanOperationTypeExt solidMergeOperationType)
        {
            // The shorter overloads pass visualiseDetail as true.
            AddWartel(centerBottom, centerTop, radius, startAngle, wartelVlakken, isCircumscribed, true, solidMergeOperationType);
        }

        public void AddWartel(double[] centerBottom, double[] centerTop, double radius,
                                                double startAngle, int wartelVlakken,
                                                bool isCircumscribed,
                                                bool visualiseDetail,
                                                BooleanOperationTypeExt solidMergeOperationType)
        {
            GenericForm modusForm = CreateWartel(Util.Util.Double2mXYZ(centerBottom), Util.Util.Double2mXYZ(centerTop), radius, startAngle, wartelVlakken, isCircumscribed, visualiseDetail, solidMergeOperationType);
            if (modusForm != null)
            {
                AddEntity(modusForm, solidMergeOperationType);
            }
        }

        public void AddWartel(mXYZ centerBottom, mXYZ centerTop, double radius,
                                                double startAngle, int wartelVlakken,
                                                bool isCircumscribed,
                                                BooleanOperationTypeExt solidMergeOperationType)
        {
            AddWartel(centerBottom, centerTop, radius, startAngle, wartelVlakken, isCircumscribed, true, solidMergeOperationType);
        }

        public void AddWartel(mXYZ centerBottom, mXYZ centerTop, double radius,
                                                double startAngle, int wartelVlakken,
                                                bool isCircumscribed,
                                                bool visualiseDetail,
                                                BooleanOperationTypeExt solidMergeOperationType)
        {
            GenericForm modusForm = CreateWartel(centerBottom, centerTop, radius, startAngle, wartelVlakken, isCircumscribed, visualiseDetail, solidMergeOperationType);
            if (modusForm != null)
            {
                AddEntity(modusForm, solidMergeOperationType);
            }
        }

        public GenericForm CreateWartel(mXYZ centerBottom, mXYZ centerTop, double radius,
                                            double startAngle, int wartelVlakken,
                                            bool isCircumscribed,
                                            bool visualiseDetail,
                                            BooleanOperationTypeExt solidMergeOperationType)
        {
            GenericForm resultForm = null;
            // Ends closer than EqualPoint return null and add nothing.
            double distance = centerBottom.DistanceTo(centerTop);
            if (distance <= Util.Util.EqualPoint)
            {
                return resultForm;
            }
            mXYZ direction = centerTop - centerBottom;
            // Unit direction used to place the prism that is built along Z.
            direction = direction.Normalize();

            if (visualiseDetail)
            {
                // The polygonal prism is built along Z from the origin and then moved to
                // centerBottom along direction.
                SetLinePath(mXYZ.Zero, new mXYZ(0, 0, distance));
                SetPolygonProfile(radius, wartelVlakken, startAngle, isCircumscribed);

                // Solid or void follows the merge operation, as everywhere in this class.
                resultForm = m_solidComposer.ExtrudedSolidAlongPath(isSolid(solidMergeOperationType));
                if (resultForm != null)
                {
                    TransformGenericForm(resultForm, centerBottom, direction);
                }
            }
            else
            {
                // Without detail a plain cylinder is added here directly, and null is returned.
                AddCylinder(radius, centerBottom, centerTop, solidMergeOperationType);
            }
            return resultForm;

        }

        public void AddWedge(double[] centerPointBase, double[] direction, double lengthAlongX, double lengthAlongY, double lengthAlongZ)
        {
            AddWedge(Util.Util.Double2mXYZ(centerPointBase), Util.Util.Double2mXYZ(direction), lengthAlongX,
                lengthAlongY, lengthAlongZ, BooleanOperationTypeExt.BoolUnite );
        }

        public void AddWedge(double[] centerPointBase, double[] direction, double lengthAlongX, double lengthAlongY, double lengthAlongZ, BooleanOperationTypeExt solidMergeOperationType)
        {
            AddWedge(Util.Util.Double2mXYZ(centerPointBase), Util.Util.Double2mXYZ(direction), lengthAlongX,
                lengthAlongY, lengthAlongZ, solidMergeOperationType);
        }

        public void AddWedge(mXYZ centerPointBase, mXYZ direction, double lengthAlongX, double lengthAlongY, double lengthAlongZ)
        {
            AddWedge(centerPointBase, direction, lengthAlongX,
                lengthAlongY, lengthAlongZ, BooleanOperationTypeExt.BoolUnite);
        }

        public void AddWedge(mXYZ centerPointBase, mXYZ direction, double lengthAlongX, double lengthAlongY, double lengthAlongZ, BooleanOperationTypeExt solidMergeOperationType)
        {
            if ((Math.Abs(lengthAlongX) >= Util.Util.EqualPoint)
                && (Math.Abs(lengthAlongY) >= Util.Util.EqualPoint)
                && (Math.Abs(lengthAlongZ) >= Util.Util.EqualPoint))
            {
                IList<mXYZ> pointList = new List<mXYZ>();
                // Triangle in the XZ plane (base along X, apex above the -X corner), closed back
                // to its first point and extruded symmetrically along Y.
                pointList.Add(new mXYZ(-lengthAlongX / 2.0, 0.0f, 0.0f));
                pointList.Add(new mXYZ(lengthAlongX / 2.0, 0.0f, 0.0f));
                // Example: lengthAlongX 10 and lengthAlongZ 4 give the triangle (−5, 0, 0), (5, 0,
                // 0), (−5, 0, 4).
                pointList.Add(new mXYZ(-lengthAlongX / 2.0, 0.0f, lengthAlongZ));
                pointList.Add(new mXYZ(-lengthAlongX / 2.0, 0.0f, 0.0f));

                SetLinePath(new mXYZ(0.0f, -lengthAlongY / 2.0, 0.0f),
                          new mXYZ(0.0f, lengthAlongY / 2.0, 0.0f));

                SetPolyLineProfile(pointList);

                // The base point and direction move the origin-built wedge into place before it is
                // added.
                AddExtrudedSolidAlongPath(solidMergeOperationType, centerPointBase, direction);
            }
        }

        public void AddLoft(mXYZ centerPointBase, mXYZ centerPointTop, double radiusBase, double radiusTop)
        {
            // Default union.
            AddLoft(centerPointBase, centerPointTop, radiusBase, radiusTop, BooleanOperationTypeExt.BoolUnite);
        }

        public void AddLoft(mXYZ centerPointBase, mXYZ centerPointTop, double radiusBase, double radiusTop, BooleanOperationTypeExt solidMergeOperationType)
        {
            double length = centerPointBase.DistanceTo(centerPointTop);

            if (length <= Util.Util.EqualPoint) return;
            // Only the base radius is tested; radiusTop is used as given.
            if (radiusBase >= Util.Util.EqualPoint)
            {
                SetProfilePlane(mXYZ.Zero, mXYZ.BasisZ);
                SetCircleProfile(radiusBase);
                // CreatedProfile is read at once, because the next SetCircleProfile replaces it.
                // Only the first loop is used.
                CurveArray profileBase = m_solidComposer.CreatedProfile[0];

                // Both profiles are built along Z at the origin. The finished blend is rotated
                // onto the real axis and then translated to centerPointBase.
                SetProfilePlane(new mXYZ(0, 0, length), mXYZ.BasisZ);
                SetCircleProfile(radiusTop);
                CurveArray profileTop = m_solidComposer.CreatedProfile[0];

                // The path runs along Z for the full base-to-top distance, matching where the top
                // loop was drawn.
                SetLinePath(mXYZ.Zero, mXYZ.BasisZ.Multiply(centerPointBase.DistanceTo(centerPointTop)));
                SetProfilePlane(mXYZ.Zero, mXYZ.BasisX);

                GenericForm newSolid = m_solidComposer.CreateBlend(profileBase, profileTop, isSolid(solidMergeOperationType));
                if (newSolid != null)
                {
                    Transform tRotate = TransformBuilder.GetRotationTransform(XYZ.BasisZ, (centerPointTop - centerPointBase).ToXYZ().Normalize());
                    Transform tMove = Transform.CreateTranslation(centerPointBase.ToXYZ());
                    // Rotation from Z to the axis combined with the move to the base point.
                    TransformGenericForm(newSolid, tMove.Multiply(tRotate));
                    AddEntity(newSolid, solidMergeOperationType);
                }
            }
        }

        public void AddRoundedLoft(double[] centerPointBase, double[] centerPointThrough, double[] centerPointTop,
                                double radiusBase, double radiusThrough, double radiusTop,
                                BooleanOperationTypeExt solidMergeOperationType)
        {
            bool isLength = false;
            // Per-axis check as in CreateOvalBeam: any coordinate differing by more than
            // EqualPoint counts as a length.
            for (int i = 0; i < 3; ++i)
            {
                if (System.Math.Abs(centerPointTop[i] - centerPointBase[i]) > Util.Util.EqualPoint)
                {
                    isLength = true;
                    break;
                }
            }
            if (!isLength)
            {
                return;
            }

            // Only the base radius is tested; the through and top radii are used as given.
            if (radiusBase > Util.Util.EqualPoint)
            {
                mXYZ begin = new mXYZ(centerPointBase);
                mXYZ end = new mXYZ(centerPointTop);
                // Profile points are the axis points, each offset by its radius along X. The
                // through point shapes the outer arc from base radius to top radius.
                mXYZ rad1 = begin.Add(new mXYZ(radiusBase, 0, 0));
                mXYZ rad2 = new mXYZ(centerPointThrough).Add(new mXYZ(radiusThrough, 0, 0));
                mXYZ rad3 = end.Add(new mXYZ(radiusTop, 0, 0));

                // The revolve below turns the closed outline about this base-to-top path.
                SetLinePath(centerPointBase, centerPointTop);
                SetProfilePlane(mXYZ.Zero, mXYZ.BasisY);
                // The closed outline (axis → base radius → arc through the middle radius → top
                // radius → back along the axis) is revolved around the path to form the rounded
                // loft.
                StartFreeProfile(true);
                AddLine2Profile(begin, rad1);
                AddArc2Profile(rad1, rad3, rad2);
                AddLine2Profile(rad3, end);
                AddLine2Profile(end, begin);
                CloseFreeProfile();

                // Revolves with the stored angle of revolution about the base-to-top path.
                AddRevolvedSolidAroundPath(solidMergeOperationType);
            }
        }

        public void AddLoftedRORO(mXYZ centerPointBase, mXYZ centerPointTop,
                                mXYZ direction, mXYZ widthDirection,
                                double radiusBase, double radiusTop,
                                BooleanOperationTypeExt solidMergeOperationType)
        {
            bool isLength = false;
            // The length is measured along the given direction. A base and top offset only
            // sideways to it do not count as a length.
            double requestedBaseLineLength = System.Math.Abs((centerPointTop - centerPointBase).DotProduct(direction));
            if ((centerPointBase.DistanceTo(centerPointTop) >= Util.Util.EqualPoint)
                && (requestedBaseLineLength >= Util.Util.EqualPoint)
                )
            {
                isLength = true;
            }
            // Either radius below EqualPoint cancels the loft.
            if (radiusBase < Util.Util.EqualPoint || radiusTop < Util.Util.EqualPoint)
            {
                isLength = false;
            }

            if (!isLength)
            {
                return;
            }

            mXYZ pathDir = direction;
            mXYZ pathStart = mXYZ.Zero;
            mXYZ pathEnd = centerPointTop - centerPointBase;

            // Each end circle lies on its own plane at its centre with direction as normal. The
            // first loop is read before the next SetCircleProfile replaces it.
            SetProfilePlane(centerPointBase, pathDir);
            SetCircleProfile(radiusBase);
            CurveArray profileBase = m_solidComposer.CreatedProfile[0];

            SetProfilePlane(centerPointTop, pathDir);
            SetCircleProfile(radiusTop);
            CurveArray profileTop = m_solidComposer.CreatedProfile[0];

            // Path from base to top, set before the blend.
            SetLinePath(centerPointBase, centerPointTop);

            GenericForm genForm = m_solidComposer.CreateBlend(profileBase, profileTop, isSolid(solidMergeOperationType));
            if (genForm != null)
            {
                AddEntity(genForm, solidMergeOperationType);
            }
        }

        public void AddLoftedRHRO(mXYZ centerPointBase, mXYZ centerPointTop,
                                mXYZ direction, mXYZ widthDirection,
                                double width, double height, double radius,
                                BooleanOperationTypeExt solidMergeOperationType)
        {
            bool isLength = false;
            mXYZ requestedBaseLine = centerPointTop - centerPointBase;
            double requestedBaseLineLength = System.Math.Abs(requestedBaseLine.DotProduct(direction));
            if ((centerPointBase.DistanceTo(centerPointTop) >= Util.Util.EqualPoint)
                && (requestedBaseLineLength >= Util.Util.EqualPoint)
                )
            {
                isLength = true;
            }
            // Any size below EqualPoint cancels the loft.
            if (radius < Util.Util.EqualPoint || width < Util.Util.EqualPoint || height < Util.Util.EqualPoint)
            {
                isLength = false;
            }

            if (!isLength)
            {
                return;
            }

            mXYZ pathDir = direction;
            // The path direction is flipped when needed, so the profiles' plane normal always
            // points from base to top.
            if (requestedBaseLine.DotProduct(direction) < 0 ) pathDir = pathDir.Negate();
            mXYZ pathStart = mXYZ.Zero;
            mXYZ pathEnd = centerPointTop - centerPointBase;

            // Rectangle at the base and circle at the top, both on planes with the corrected
            // normal.
            SetProfilePlane(centerPointBase, pathDir);
            SetRectangleProfile(width, height);
            CurveArray profileBase = m_solidComposer.CreatedProfile[0];

            SetProfilePlane(centerPointTop, pathDir);
            SetCircleProfile(radius);
            CurveArray profileTop = m_solidComposer.CreatedProfile[0];

            SetLinePath(centerPointBase, centerPointTop);

            GenericForm genForm = m_solidComposer.CreateBlend(profileBase, profileTop, isSolid(solidMergeOperationType));
            if (genForm != null)
            {
                AddEntity(genForm, solidMergeOperationType);
            }
        }

        public void AddLoftedRHRH(mXYZ centerPointBase, mXYZ centerPointTop,
                                      mXYZ direction, mXYZ widthDirection,
                                      double width, double height,
                                      double width2, double height2,
                                     BooleanOperationTypeExt solidMergeOperationType)
        {
            // The shorter overload passes the identity transform.
            AddLoftedRHRH(centerPointBase, centerPointTop,
                                      direction, widthDirection,
                                      width, height,
                                      width2, height2,
                                    Transform.Identity, solidMergeOperationType);
        }

        public void AddLoftedRHRH(mXYZ centerPointBase, mXYZ centerPointTop,
                                      mXYZ direction, mXYZ widthDirection,
                                      double width, double height,
                                      double width2, double height2,
                                     Transform transform, BooleanOperationTypeExt solidMergeOperationType)
        {
            bool isLength = false;
            mXYZ requestedBaseLine = centerPointTop - centerPointBase;
            double requestedBaseLineLength = System.Math.Abs(requestedBaseLine.DotProduct(direction));
            if ((centerPointBase.DistanceTo(centerPointTop) >= Util.Util.EqualPoint)
                && (requestedBaseLineLength >= Util.Util.EqualPoint)
                )
            {
                isLength = true;
            }
            // Any of the four sizes below EqualPoint cancels the loft.
            if (width2 < Util.Util.EqualPoint || height2 < Util.Util.EqualPoint || width < Util.Util.EqualPoint || height < Util.Util.EqualPoint)
            {
                isLength = false;
            }

            if (!isLength)
            {
                return;
            }

            mXYZ pathDir = direction;
            if (requestedBaseLine.DotProduct(direction) < 0) pathDir = pathDir.Negate();

            SetLinePath(centerPointBase, centerPointTop);

            mXYZ pathStart = mXYZ.Zero;
            mXYZ pathEnd = centerPointTop - centerPointBase;

            // The base plane is kept and passed to CreateBlend as a reference for aligning the two
            // rectangles.
            Plane refPlaneBase =   SetProfilePlane(centerPointBase, pathDir);
            SetRectangleProfile(width, height);
            CurveArray profileBase = m_solidComposer.CreatedProfile[0];

            SetProfilePlane(centerPointTop, pathDir);
            SetRectangleProfile(width2, height2);
            CurveArray profileTop = m_solidComposer.CreatedProfile[0];

            GenericForm genForm = m_solidComposer.CreateBlend(profileBase, profileTop, refPlaneBase, isSolid(solidMergeOperationType));
            if (genForm != null)
            {
                // A null or identity transform leaves the form where it was built.
                if (transform != null && ! transform.IsIdentity)
                {
                    TransformGenericForm(genForm, transform);
                }
                AddEntity(genForm, solidMergeOperationType);
            }
        }

        
        public void AddLoftedRHRHRounded(mXYZ centerPointBase, mXYZ centerPointTop,
                                       double width, double height, double roundingRadius,
                                       double width2, double height2, double roundingRadius2,
                                      BooleanOperationTypeExt solidMergeOperationType)
        {
            // Any size below EqualPoint returns at once; the rounding radii are not checked.
            if ( width2 < Util.Util.EqualPoint || height2 < Util.Util.EqualPoint || width < Util.Util.EqualPoint || height < Util.Util.EqualPoint)
            {
                return;
            }
            // The profile normal here is the top-to-base vector. Coincident points are rejected by
            // its length check.
            mXYZ pathDir = (centerPointTop - centerPointBase).Negate();
            if (pathDir.GetLength() < Util.Util.EqualPoint) return;

            mXYZ pathStart = mXYZ.Zero;
            mXYZ pathEnd = centerPointTop - centerPointBase;

            SetProfilePlane(centerPointBase, pathDir);
            // Base rounded rectangle; its first loop is read before the top one replaces the
            // profile.
            SetRoundedRectangleProfile(width, height, roundingRadius);
            CurveArray profileBase = m_solidComposer.CreatedProfile[0];

            SetProfilePlane(centerPointTop, pathDir);
            SetRoundedRectangleProfile(width2, height2, roundingRadius2);
            CurveArray profileTop = m_solidComposer.CreatedProfile[0];

            SetLinePath(centerPointBase, centerPointTop);

            GenericForm genForm = m_solidComposer.CreateBlend(profileBase, profileTop, isSolid(solidMergeOperationType));
            if (genForm != null)
            {
                AddEntity(genForm, solidMergeOperationType);
            }
        }

        public void AddLoftedRHRH_old(mXYZ centerPointBase, mXYZ centerPointTop,
                                      mXYZ direction, mXYZ widthDirection,
                                      double width, double height,
                                      double width2, double height2,
                                     BooleanOperationTypeExt solidMergeOperationType)
        {
            bool isLength = false;
            // Here the along-direction length is not made absolute, so a top lying against
            // direction gives no loft.
            double requestedBaseLineLength = (centerPointTop - centerPointBase).DotProduct(direction);
            if ((centerPointBase.DistanceTo(centerPointTop) >= Util.Util.EqualPoint)
                && (requestedBaseLineLength >= Util.Util.EqualPoint)
                )
            {
                isLength = true;
            }
            if (width2 < Util.Util.EqualPoint || height2 < Util.Util.EqualPoint || width < Util.Util.EqualPoint || height < Util.Util.EqualPoint)
            {
                isLength = false;
            }

            if (!isLength)
            {
                return;
            }

            direction.Negate();
            mXYZ pathStart = mXYZ.Zero;
            // Profiles are built on planes normal to Z at the origin and at the full distance. The
            // blend is then rotated from Z onto the axis and moved to the base point.
            mXYZ pathEnd = new mXYZ(0, 0, centerPointBase.DistanceTo(centerPointTop));

            SetProfilePlane(pathStart, mXYZ.BasisZ);
            SetRectangleProfile(width, height);
            CurveArray profileBase = m_solidComposer.CreatedProfile[0];

            SetProfilePlane(pathEnd, mXYZ.BasisZ);
            SetRectangleProfile(width2, height2);
            CurveArray profileTop = m_solidComposer.CreatedProfile[0];

            SetLinePath(pathStart, pathEnd);

            GenericForm newSolid = m_solidComposer.CreateBlend(profileBase, profileTop, isSolid(solidMergeOperationType));
            if (newSolid != null)
            {
                Transform tRotate = TransformBuilder.GetRotationTransform(XYZ.BasisZ, (centerPointTop - centerPointBase).ToXYZ().Normalize());

                Transform tMove = Transform.CreateTranslation(centerPointBase.ToXYZ());
                TransformGenericForm(newSolid, tMove.Multiply(tRotate));
                AddEntity(newSolid, solidMergeOperationType);
            }
        }

        public void AddLoftFromPoints(mXYZ centerPoint3dBase, mXYZ centerPoint3dTop, mXYZ direction,
            mXYZ[] basePoint2dCollection, mXYZ[] topPoint2dCollection,
            BooleanOperationTypeExt solidMergeOperationType)
        {
            mXYZ requestedBaseLine = centerPoint3dTop - centerPoint3dBase;
            // Length of the base-to-top vector along direction. It is used for the skip test and,
            // by its sign, for flipping the normal.
            double requestedBaseLineLength = System.Math.Abs(requestedBaseLine.DotProduct(direction));
            // The loft is skipped only when both the distance and the along-direction length are
            // below tolerance.
            if (centerPoint3dBase.DistanceTo(centerPoint3dTop) < Util.Util.EqualPoint && requestedBaseLineLength < Util.Util.EqualPoint)
            {
                return;
            }

            // Each end needs at least three points to enclose an area.
            if (basePoint2dCollection.Count() < 3 || topPoint2dCollection.Count() < 3)
            {
                return;
            }

            mXYZ pathDir = direction;
            // The normal is flipped when the top lies against direction, as in AddLoftedRHRH.
            if (requestedBaseLine.DotProduct(direction) < 0) pathDir = pathDir.Negate();

            SetLinePath(centerPoint3dBase, centerPoint3dTop);

            mXYZ pathStart = mXYZ.Zero;
            mXYZ pathEnd = centerPoint3dTop - centerPoint3dBase;

            // The base plane is kept as the reference plane for CreateBlend.
            Plane refPlaneBase = SetProfilePlane(centerPoint3dBase, pathDir);
            SetPolyLineProfile(basePoint2dCollection);
            CurveArray profileBase = m_solidComposer.CreatedProfile[0];

            SetProfilePlane(centerPoint3dTop, pathDir);
            SetPolyLineProfile(topPoint2dCollection);
            CurveArray profileTop = m_solidComposer.CreatedProfile[0];

            GenericForm genForm = m_solidComposer.CreateBlend(profileBase, profileTop, refPlaneBase, isSolid(solidMergeOperationType));
            if (genForm != null)
            {
                AddEntity(genForm, solidMergeOperationType);
            }
        }

        public void AddLoftedOvals(double[] centerPointBase, double[] centerPointTop, double widthBase, double heightBase, double widthTop, double heightTop, BooleanOperationTypeExt solidMergeOperationType)
        {

            // Defaults: direction −X and width direction Y.
            double[] direction = new double[] { -1, 0, 0 };
            double[] widthDirection = new double[] { 0, 1, 0 };

            AddLoftedOvals(centerPointBase, centerPointTop, direction, widthDirection, widthBase, heightBase, widthTop, heightTop, solidMergeOperationType);

        }

        public void AddLoftedOvals(double[] centerPointBase, double[] centerPointTop,
            double[] direction, double[] widthDirection,
            double widthBase, double heightBase, double widthTop, double heightTop,
            BooleanOperationTypeExt solidMergeOperationType)
        {
            bool isLength = false;
            // Per-axis length check; any size below EqualPoint then cancels the loft.
            for (int i = 0; i < 3; ++i)
            {
                if (System.Math.Abs(centerPointTop[i] - centerPointBase[i]) > Tolerance.EqualPoint)
                {
                    isLength = true;
                    break;
                }
            }

            if (widthBase < Util.Util.EqualPoint || heightBase < Util.Util.EqualPoint || widthTop < Util.Util.EqualPoint || heightTop < Util.Util.EqualPoint)
            {
                isLength = false;
            }

            if (!isLength)
            {
                return;
            }

            double[] centerPointBase1;
            double[] centerPointTop1;

            double[] centerPointBase2;
            double[] centerPointTop2;

            double offsetBase;
            double offsetTop;


            double beginStraight;
            double heightlineBase;
            double endStraight;
            double heightlineTop;


            // Ovals whose base and top are oriented differently (wide at one end, tall at the
            // other) are not supported and produce nothing.
            if (widthBase >= heightBase && widthTop < heightTop || widthBase < heightBase && widthTop >= heightTop)
            {
                return;
            }

            centerPointBase1 = new double[3];
            centerPointTop1 = new double[3];
            centerPointBase2 = new double[3];
            centerPointTop2 = new double[3];

            // An oval loft is built from two round lofts at the arc centres plus one rectangular
            // loft for the straight middle. Example: width 300, height 100 gives arc centres ±100
            // along widthDirection with radius 50, and a 200 × 100 rectangle.
            beginStraight = (widthBase - heightBase);
            heightlineBase = heightBase;

            endStraight = (widthTop - heightTop);
            heightlineTop = heightTop;

            if (widthBase >= heightBase)
            {
                // Arc centres lie (width − height)/2 either side of each axis point along
                // widthDirection, and the arc radius is half the height.
                centerPointBase1 = new double[] { centerPointBase[0] + widthDirection[0] * 0.5 * (widthBase - heightBase), centerPointBase[1] + widthDirection[1] * 0.5 * (widthBase - heightBase), centerPointBase[2] + widthDirection[2] * 0.5 * (widthBase - heightBase) };
                centerPointBase2 = new double[] { centerPointBase[0] + widthDirection[0] * 0.5 * (heightBase - widthBase), centerPointBase[1] + widthDirection[1] * 0.5 * (heightBase - widthBase), centerPointBase[2] + widthDirection[2] * 0.5 * (heightBase - widthBase) };

                centerPointTop1 = new double[] { centerPointTop[0] + widthDirection[0] * 0.5 * (widthTop - heightTop), centerPointTop[1] + widthDirection[1] * 0.5 * (widthTop - heightTop), centerPointTop[2] + widthDirection[2] * 0.5 * (widthTop - heightTop) };
                centerPointTop2 = new double[] { centerPointTop[0] + widthDirection[0] * 0.5 * (heightTop - widthTop), centerPointTop[1] + widthDirection[1] * 0.5 * (heightTop - widthTop), centerPointTop[2] + widthDirection[2] * 0.5 * (heightTop - widthTop) };

                offsetBase = heightBase * 0.5;
                offsetTop = heightTop * 0.5;
            }
            else
            {
                centerPointBase1 = new double[] { centerPointBase[0] + widthDirection[0] * 0.5 * (heightBase - widthBase), centerPointBase[1] + widthDirection[2] * 0.5 * (heightBase - widthBase), centerPointBase[2] + widthDirection[1] * 0.5 * (heightBase - widthBase) };
                centerPointBase2 = new double[] { centerPointBase[0] + widthDirection[0] * 0.5 * (widthBase - heightBase), centerPointBase[1] + widthDirection[2] * 0.5 * (widthBase - heightBase), centerPointBase[2] + widthDirection[1] * 0.5 * (widthBase - heightBase) };

                centerPointTop1 = new double[] { centerPointTop[0] + widthDirection[0] * 0.5 * (heightTop - widthTop), centerPointTop[1] + widthDirection[2] * 0.5 * (heightTop - widthTop), centerPointTop[2] + widthDirection[1] * 0.5 * (heightTop - widthTop) };
                centerPointTop2 = new double[] { centerPointTop[0] + widthDirection[0] * 0.5 * (widthTop - heightTop), centerPointTop[1] + widthDirection[2] * 0.5 * (widthTop - heightTop), centerPointTop[2] + widthDirection[1] * 0.5 * (widthTop - heightTop) };

                // For tall ovals the rectangle is width × (height − width) and the arc radius is
                // half the width. Example: width 100, height 300 gives a 100 × 200 rectangle and
                // radius 50.
                beginStraight = widthBase;
                heightlineBase = heightBase - widthBase;
                endStraight = widthTop;
                heightlineTop = heightTop - widthTop;
                offsetBase = widthBase * 0.5;
                offsetTop = widthTop * 0.5;
            }

            // The three pieces are added separately with the same merge operation. They overlap,
            // so the solids are expected to be merged later.
            AddLoftedRORO(new mXYZ(centerPointBase1), new mXYZ(centerPointTop1),
                                   new mXYZ( direction), new mXYZ( widthDirection),
                                  offsetBase, offsetTop, solidMergeOperationType);

            AddLoftedRORO(new mXYZ(centerPointBase2), new mXYZ(centerPointTop2),
                                   new mXYZ(direction), new mXYZ(widthDirection),
                                  offsetBase, offsetTop, solidMergeOperationType);

            // The middle rectangle uses the original axis points and the straight lengths worked
            // out above.
            AddLoftedRHRH(new mXYZ(centerPointBase), new mXYZ(centerPointTop),
                                  new mXYZ(direction), new mXYZ(widthDirection),
                                  beginStraight, heightlineBase, endStraight, heightlineTop,
                                  solidMergeOperationType);
        }


        public void AddLoftedOvalRO(double[] centerPointOval, double[] centerPointRound,  
            double width, double height, double diameter,
            BooleanOperationTypeExt solidMergeOperationType)
        {
            bool isLength = false;
            double[] centerPointBase1;
            double[] centerPointBase2;

            double offsetBase;
            double shortStraight;
            double longStraight;
            double[] dirSphere;
            double offsetSphere;
            double[] widthDirection;

            // Per-axis check between the oval end and the round end.
            for (int i = 0; i < 3; ++i)
            {
                if (System.Math.Abs(centerPointRound[i] - centerPointOval[i]) > Tolerance.EqualPoint)
                {
                    isLength = true;
                    break;
                }
            }

            if (width < Util.Util.EqualPoint || height < Util.Util.EqualPoint || diameter < Util.Util.EqualPoint)
            {
                isLength = false;
            }

            if (!isLength)
            {
                return;
            }

            centerPointBase1 = new double[3];
            centerPointBase2 = new double[3];

            // Direction from the oval end towards the round end.
            mXYZ pDir = new mXYZ(centerPointRound[0] - centerPointOval[0], centerPointRound[1] - centerPointOval[1], centerPointRound[2] - centerPointOval[2]);
            dirSphere = pDir.Normalize().ToArray();
            offsetSphere = 2.0;
            double[] sphereCenter = { centerPointOval[0] + dirSphere[0] * offsetSphere, centerPointOval[1] + dirSphere[1] * offsetSphere, centerPointOval[2] + dirSphere[2] * offsetSphere };


            // The oval's two arc centres are offset along Y when it is wider than tall, and along
            // Z otherwise. The straight middle becomes a rectangle of shortStraight ×
            // longStraight.
            if (width >= height)
            {
                offsetBase = height * 0.5;
                shortStraight = width - height;
                longStraight = height;
                // Example: width 300, height 100 give arc centres at y ±100 from the oval centre,
                // radius 50, and a 200 × 100 rectangle.
                centerPointBase1 = new double[] { centerPointOval[0], centerPointOval[1] + 0.5 * (width - height), centerPointOval[2] };
                centerPointBase2 = new double[] { centerPointOval[0], centerPointOval[1] + 0.5 * (height - width), centerPointOval[2] };
            }
            else
            {
                offsetBase = width * 0.5;
                shortStraight = width;
                longStraight = height - width;
                // Example: width 100, height 300 give arc centres at z ±100, radius 50, and a 100
                // × 200 rectangle.
                centerPointBase1 = new double[] { centerPointOval[0], centerPointOval[1], centerPointOval[2] + 0.5 * (height - width) };
                centerPointBase2 = new double[] { centerPointOval[0], centerPointOval[1], centerPointOval[2] + 0.5 * (width - height) };
            }


            // All three pieces are lofted with the fixed direction -X and width direction Y.
            dirSphere = new double[] { -1.0, 0, 0 };
            widthDirection = new double[] { 0.0, 1.0, 0.0 };

            // Each arc centre is lofted to the round end with radius diameter/2.
            AddLoftedRORO(new mXYZ(centerPointBase1), new mXYZ(centerPointRound),
                                   new mXYZ( dirSphere), new mXYZ( widthDirection),
                                  offsetBase, diameter*0.50, solidMergeOperationType);

            AddLoftedRORO(new mXYZ(centerPointBase2), new mXYZ(centerPointRound),
                                   new mXYZ( dirSphere), new mXYZ(widthDirection),
                                  offsetBase, diameter * 0.50, solidMergeOperationType);

            // The rectangular middle is added with BoolNone rather than the caller's operation.
            solidMergeOperationType = BooleanOperationTypeExt.BoolNone;
            // The rectangle-to-round piece runs from the oval centre with direction +X, the
            // negation of −X.
            AddLoftedRHRO(new mXYZ(centerPointOval), new mXYZ(centerPointRound),
                                  (new mXYZ(dirSphere)).Negate(), new mXYZ(widthDirection),
                                  shortStraight, longStraight, diameter * 0.50,
                                  solidMergeOperationType);
        }

        public void AddBend(mXYZ centerArcPath, double radiusArcPath, double diameterBend,
                               double startAngle, double endAngle)
        {
            // Defaults: no taper and union; the next overload adds the XY plane at the origin as
            // orientation.
            AddBend(centerArcPath, radiusArcPath, diameterBend,
                startAngle, endAngle,
                0.0, BooleanOperationTypeExt.BoolUnite);
        }

        public void AddBend(mXYZ centerArcPath, double radiusArcPath, double diameterBend,
                                          double startAngle, double endAngle,
                                          double taperAngle,
                                          BooleanOperationTypeExt booleanOperationType)
        {
            AddBend(centerArcPath, radiusArcPath, diameterBend, startAngle, endAngle,
                taperAngle, booleanOperationType,
                baseLess.CreatePlane(XYZ.BasisX, XYZ.BasisY, XYZ.Zero));
        }

        public void AddBend(mXYZ centerArcPath, double radiusArcPath, double diameterBend,
                                          double startAngle, double endAngle,
                                          double taperAngle,
                                          BooleanOperationTypeExt booleanOperationType, Plane orientationPlane)
        {
            // Tube diameter and arc radius must both reach EqualPoint.
            if (diameterBend >= Util.Util.EqualPoint && radiusArcPath >= Util.Util.EqualPoint)
            {
                double radius = diameterBend * 0.5;
                double radius2 = radiusArcPath;
                // If the bend's arc radius is smaller than the tube radius, the swept tube would
                // cross the bend axis. The arc radius is set to the average of the two and the
                // tube radius to just below it. Example: radiusArcPath 20 and diameter 60 give
                // radius2 25 and radius 24.99.
                if ((radius2 - radius) < 0)
                {
                    radius2 = (radius2 + radius) * 0.5;
                    radius = radius2 - 0.01;
                }
                // The profile X axis is fixed to Z before the path and profile are set, so the
                // circle is oriented in the arc's plane frame.
                SetProfileXAxis(0.0, 0.0, 1.0);
                SetArcPath(centerArcPath, radius2, startAngle, endAngle);
                SetProfilePlane();
                SetCircleProfile(radius);
                // A near-zero taper is snapped to exactly 0.
                if (Math.Abs(taperAngle) <= Util.Util.EqualPoint) taperAngle = 0.0;
                // Taper stored on the composer for the extrusion below.
                SetTaperAngle(taperAngle);

                // The orientation plane becomes a transform: its origin gives the translation and
                // its XVec, YVec and Normal give the basis. With the default XY plane at the
                // origin this is the identity, and the extrusion is added untransformed.
                Transform tRotate = new Transform(Transform.CreateTranslation(orientationPlane.Origin));
                Transform tMove = new Transform(Transform.Identity);
                tMove.BasisX = orientationPlane.XVec;
                tMove.BasisY = orientationPlane.YVec;
                tMove.BasisZ = orientationPlane.Normal;
                Transform tTotal = tRotate.Multiply(tMove);
                // The identity case uses the plain overload, which adds the form unchanged.
                if (tTotal.IsIdentity)
                {
                    AddExtrudedSolidAlongPath(booleanOperationType);
                }
                else
                {
                    AddExtrudedSolidAlongPath(booleanOperationType, tTotal);
                }
            }
        }

        public void AddBend(mXYZ centerArcPath, double radiusArcPath, double diameterStart,
                                      double startAngle, double endAngle, double diameterEnd,
                                      BooleanOperationTypeExt booleanOperationType, Transform transform)
        {
            if (diameterStart >= Util.Util.EqualPoint && radiusArcPath >= Util.Util.EqualPoint)
            {
                // The start radius is always the larger of the two diameters, so the swept blend
                // narrows from start to end whatever order the diameters are given in.
                double radiusStart = System.Math.Max(diameterStart, diameterEnd) * 0.5;
                double radiusEnd = System.Math.Min(diameterStart, diameterEnd) * 0.5;
                double radius2 = radiusArcPath;
                // Same clamp as the other AddBend, on the start radius only. Example:
                // radiusArcPath 10 with diameters 40 and 20 gives radiusStart 20 and radiusEnd 10;
                // radius2 then becomes 15 and radiusStart 14.99.
                if ((radius2 - radiusStart) < 0)
                {
                    radius2 = (radius2 + radiusStart) * 0.5;
                    radiusStart = radius2 - 0.01;
                }

                // A bend whose arc length is below tolerance is skipped, except for a subtract,
                // which still goes ahead.
                if ((radius2 * (endAngle - startAngle)) < Util.Util.EqualPoint && booleanOperationType != BooleanOperationTypeExt.BoolSubtract)
                {
                    // An endAngle below startAngle also gives a negative product and returns here
                    // unless subtracting.
                    return;
                }
                // The path and profile are built around the origin. The result is moved to
                // centerArcPath by the transform at the end.
                SetProfilePlane(mXYZ.Zero, mXYZ.BasisZ);
                SetArcPath(mXYZ.Zero, radius2, startAngle, endAngle);

                SetProfilePlane(mXYZ.Zero, mXYZ.BasisZ);
                SetCircleProfile(radiusStart);

                // Translation to the arc centre combined with the caller's transform. It is
                // applied to the finished form.
                Transform start = Transform.CreateTranslation(centerArcPath.ToXYZ()).Multiply(transform);

                // Debug drawing is switched off so CreateSweepProfile does not also create model
                // curves for each profile.
                DoDebug = false;
                CurveArrArray profileStart = m_solidComposer.CreatedProfile;
                SweepProfile sweepProfileStart = CreateSweepProfile(profileStart);

                // The end profile must be taken after the start SweepProfile has been created,
                // because SetCircleProfile replaces CreatedProfile.
                SetCircleProfile(radiusEnd);
                CurveArrArray profileEnd = m_solidComposer.CreatedProfile;
                SweepProfile sweepProfileEnd = CreateSweepProfile(profileEnd);
                DoDebug = false;

                // The arc path is set again just before CreateSweptBlend reads it.
                SetArcPath(mXYZ.Zero, radius2, startAngle, endAngle);
                // Swept blend between the two sweep profiles along the arc; solid or void follows
                // the merge operation.
                GenericForm genForm = m_solidComposer.CreateSweptBlend(sweepProfileStart, sweepProfileEnd, isSolid(booleanOperationType));
                TransformElement(genForm, start);
            }
        }
        public void AddSweptBlend(List<mXYZ> vertexPoints, bool asSpline, double startRadius, double endRadius, BooleanOperationTypeExt booleanOperationType, Transform transform)
        {
            var newVertexPoints = new List<XYZ>();
            // Library points are converted to Revit XYZ before the XYZ overload runs.
            foreach (var point in vertexPoints)
            {
                newVertexPoints.Add(point.ToXYZ());
            }
            AddSweptBlend(newVertexPoints, asSpline, startRadius, endRadius, booleanOperationType, transform);
        }

        public void AddSweptBlend(List<XYZ> vertexPoints, bool asSpline, double startRadius, double endRadius, BooleanOperationTypeExt booleanOperationType, Transform transform)
        {
            // A null or empty point list, or a radius below EqualPoint, does nothing.
            if (vertexPoints == null || vertexPoints.Count == 0) return;
            if (startRadius < Util.Util.EqualPoint || endRadius < Util.Util.EqualPoint) return;

            // Polyline or spline path through the points, depending on asSpline.
            SetPlinePath(vertexPoints, asSpline);

            SetProfilePlane(mXYZ.Zero, mXYZ.BasisZ);
            SetCircleProfile(startRadius);

            CurveArrArray profileStart = m_solidComposer.CreatedProfile;
            // The start loop is turned into a sweep profile before the end circle replaces
            // CreatedProfile.
            SweepProfile sweepProfileStart = CreateSweepProfile(profileStart);

            SetCircleProfile(endRadius);
            CurveArrArray profileEnd = m_solidComposer.CreatedProfile;
            SweepProfile sweepProfileEnd = CreateSweepProfile(profileEnd);

            GenericForm genForm = m_solidComposer.CreateSweptBlend(sweepProfileStart, sweepProfileEnd, isSolid(booleanOperationType));
            // The caller's transform is applied to the finished form.
            TransformElement(genForm, transform);
        }

        public void AddBentRectDuct(mXYZ centerArcPath, double radiusArcPath, double widthBend, double heightBend, double startAngle, double endAngle, double taperAngle)
        {
            // Width and arc radius must both reach EqualPoint; height is used as given.
            if (widthBend >= Util.Util.EqualPoint && radiusArcPath >= Util.Util.EqualPoint)
            {
                mXYZ startcPoint = centerArcPath;
                double radiusStart = widthBend * 0.5;
                double radius2 = radiusArcPath;
                if ((radius2 - radiusStart) < 0)
                {
                    radius2 = (radius2 + radiusStart) * 0.5;
                    radiusStart = radius2 - 0.01;
                }

                SetProfileXAxis(0.0, 0.0, 1.0);
                // Square-cornered rectangle (corner radius 0) of widthBend × heightBend.
                SetRoundedRectangleProfile(widthBend, heightBend, 0.0);
                SetArcPath(startcPoint, radius2, startAngle, endAngle);
                if (Math.Abs(taperAngle) <= Util.Util.EqualPoint) taperAngle = 0.0;
                SetTaperAngle(taperAngle);

                SetProfilePlane();
                // Always a union with no transform.
                AddExtrudedSolidAlongPath();
            }
        }

        public void AddOvalBend(double[] centerArcPath, double radiusArcPath, double width, double height, double startAngle, double endAngle, BooleanOperationTypeExt booleanOperationType)
        {
            // The default orientation is the XY plane at the origin.
            AddOvalBend(centerArcPath,  radiusArcPath, width,  height,  startAngle,  endAngle, 
            booleanOperationType,
            baseLess.CreatePlane(XYZ.BasisX, XYZ.BasisY, XYZ.Zero));
        }

        public void AddOvalBend(double[] centerArcPath, double radiusArcPath, double width, double height, double startAngle, double endAngle, BooleanOperationTypeExt booleanOperationType, Plane orientationPlane)
        {
            // These checks use Tolerance.EqualPoint; a size or path radius below it does nothing.
            if (width < Tolerance.EqualPoint || height < Tolerance.EqualPoint)
            {
                return;
            }

            if (radiusArcPath < Tolerance.EqualPoint)
            {
                return;
            }

            double radius = width * 0.5;
            double radius2 = radiusArcPath;

            // As for round bends, a path radius smaller than half the oval width is averaged, and
            // the width is shrunk to fit just inside it.
            if ((radius2 - radius) < 0)
            {
                radius2 = (radius2 + radius) * 0.5;
                // Example: width 60 and radiusArcPath 20 give radius2 25 and width 49.98.
                width = (radius2 - 0.01) * 2.0;
            }

            // Oval profile as four bulge vertices. With width ≥ height the two short ends are
            // semicircles (bulge 1) of diameter height. With width < height the roles swap and the
            // semicircles are on the other pair of sides.
            double bulge1 = 1.0;
            double x1 = 0.5 * height;
            double y1 = 0.0;
            double y2 = 0.0;
            if (width < height)
            {
                bulge1 = 0.0;
                x1 = 0.0;
                y1 = 1.0;
                y2 = 0.5 * width;
            }

            BulgeVertexCollection bulgeVertexCollection = new BulgeVertexCollection();
            // Here the first coordinate runs along width and the second along height, the reverse
            // of CreateOvalBeam. Example: width 100, height 40 give vertices (30, ±20) and (−30,
            // ±20), with the segments at x = 30 and x = −30 as semicircles of radius 20.
            bulgeVertexCollection.Add(new BulgeVertex(new mUV(0.5 * width - x1, -0.5 * height + y2), bulge1));
            bulgeVertexCollection.Add(new BulgeVertex(new mUV(0.5 * width - x1, 0.5 * height - y2), y1));
            bulgeVertexCollection.Add(new BulgeVertex(new mUV(-0.5 * width + x1, 0.5 * height - y2), bulge1));
            bulgeVertexCollection.Add(new BulgeVertex(new mUV(-0.5 * width + x1, -0.5 * height + y2), y1));



            SetProfileXAxis(0.0, 0.0, 1.0);
            SetPolyLineProfile(bulgeVertexCollection);

            SetArcPath(new mXYZ(centerArcPath), radius2, startAngle, endAngle);
            // The orientation plane becomes a transform, built the same way as in AddBend; the
            // identity case adds the form unchanged.
            Transform tRotate = new Transform(Transform.CreateTranslation(orientationPlane.Origin));
            Transform tMove = new Transform(Transform.Identity);
            tMove.BasisX = orientationPlane.XVec;
            tMove.BasisY = orientationPlane.YVec;
            tMove.BasisZ = orientationPlane.Normal;
            Transform tTotal = tRotate.Multiply(tMove);
            if (tTotal.IsIdentity)
            {
                AddExtrudedSolidAlongPath(booleanOperationType);
            }
            else
            {
                AddExtrudedSolidAlongPath(booleanOperationType,tTotal);
            }
        }

        public void AddTank(double tankLength, double tankRadius, double radiusRounding, double radiusEnd, double[] insPoint, double[] direction, bool visualiseFine)
        {
            // radiusEnd is used for both the top end and the bottom end.
            AddTank(tankLength, tankRadius, radiusRounding, radiusEnd, radiusEnd, Util.Util.Double2mXYZ(insPoint), Util.Util.Double2mXYZ(direction), visualiseFine);
        }

        public void AddTank(double tankLength, double tankRadius, double radiusRounding, double radiusEnd, mXYZ insPoint, mXYZ direction)
        {
            // visualiseFine defaults to true.
            AddTank(tankLength, tankRadius, radiusRounding, radiusEnd, radiusEnd, insPoint, direction, true);
        }

        public void AddTank(double tankLength, double tankRadius, double radiusRounding, double radiusTop, double radiusBottom, mXYZ insPoint, mXYZ direction, bool visualiseFine)
        {
            // The negated ≥ tests also reject NaN, since any comparison with NaN is false.
            if (!(System.Math.Abs(tankLength) >= Util.Util.EqualPoint))
            {
                return;
            }
            if (!(tankRadius >= Util.Util.EqualPoint))
            {
                return;
            }
            if (!(radiusRounding >= Util.Util.EqualPoint))
            {
                return;
            }

            if (visualiseFine)
            {
                // Remember how many entities exist before the tank is built. The tank is built at
                // the origin along Z, and TransformBy at the end uses this count to move only the
                // entities added after it.
                int startIndex = Count;
                double deltaRadiusRounding = 0.0;
                double teta1 = Math.PI / 2.0;
                double z1 = 0.0;
                double r1 = radiusTop;

                double r1Rounding = radiusRounding;

                double deltaRadiusRounding2 = 0.0;
                double teta12 = Math.PI / 2.0;
                double z12 = 0.0;
                double r12 = radiusBottom;
                double r1Rounding2 = radiusRounding;

                // When the top end radius is at least the tank radius, the end is a shallow dish.
                // Teta1 is the angle where the dish meets the knuckle (rounding) arc. Example:
                // tankRadius 500, radiusRounding 50, radiusTop 1000 gives acos(450 / 950) ≈ 1.078
                // rad, sin ≈ 0.881, z1 ≈ 881, r1 ≈ 119 and r1Rounding ≈ 44.
                if (radiusTop >= tankRadius)
                {
                    deltaRadiusRounding = radiusTop - radiusRounding;
                    teta1 = Math.Acos((tankRadius - radiusRounding) / deltaRadiusRounding);
                    z1 = radiusTop * Math.Sin(teta1);
                    r1 = radiusTop - z1;
                    r1Rounding = radiusRounding * Math.Sin(teta1);
                }

                // The same dish/knuckle calculation for the bottom end. If the end radius is
                // smaller than the tank radius, teta stays at π/2 and the end radius and rounding
                // radius are used unchanged.
                if (radiusBottom >= tankRadius)
                {
                    deltaRadiusRounding2 = radiusBottom - radiusRounding;
                    teta12 = Math.Acos((tankRadius - radiusRounding) / deltaRadiusRounding2);
                    z12 = radiusBottom * Math.Sin(teta12);
                    r12 = radiusBottom - z12;
                    r1Rounding2 = radiusRounding * Math.Sin(teta12);
                }



                // The profile is drawn in the XZ half-plane (X ≥ 0), symmetric about Z = 0, and
                // revolved around the Z axis to form the shell.
                double halfLength = 0.5 * tankLength;
                mXYZ centerPointTop = new mXYZ(0, 0, halfLength);
                mXYZ centerPointBottom = new mXYZ(0, 0, -halfLength);

                // The path is the tank axis along Z, centred on the origin.
                SetLinePath(centerPointBottom, centerPointTop);
                // The profile plane normal is -Y, so the free profile lies in the XZ plane that
                // contains the revolve path.
                SetProfilePlane(mXYZ.Zero, mXYZ.BasisY.Negate());
                StartFreeProfile(true);

                // Centre of the top knuckle arc. It sits radiusRounding inside the shell wall and
                // below the top by the dish rise plus the knuckle rise.
                mXYZ rAntiClockTop = new mXYZ(tankRadius - radiusRounding, 0, halfLength - r1 - r1Rounding);
                // Quarter arc in the XZ plane from 0 to π/2 around that centre. With the example
                // values above and tankLength 2000, the centre is about (450, 0, 837).
                Curve arcAntiClockTop = RvtCreation.CreateArc(rAntiClockTop.ToXYZ(), Util.Util.m2F(radiusRounding), 0, Math.PI / 2.0, XYZ.BasisX, XYZ.BasisZ);
                // Centre of the dish circle, radiusTop below the top of the axis; with the same
                // example it is (0, 0, 0).
                mXYZ centerArcTop = new mXYZ(0, 0, halfLength - radiusTop);
                Curve arcClockTop = null;
                // radiusRounding further out than the knuckle centre, which puts this point on the
                // tank wall at x = tankRadius.
                mXYZ centerRadiusClockTop = new mXYZ(rAntiClockTop.X + radiusRounding, 0, rAntiClockTop.Z);

                // A top end radius of zero or less means a flat or conical end. A straight line
                // across the top replaces the dish arc for the intersection test.
                if (radiusTop > 0)
                {
                    arcClockTop = RvtCreation.CreateArc(centerArcTop.ToXYZ(), Util.Util.m2F(radiusTop), 0, Math.PI / 2.0, XYZ.BasisX, XYZ.BasisZ);
                }
                else
                {
                    arcClockTop = RvtCreation.CreateLineBound(centerPointTop.ToXYZ(), new mXYZ(tankRadius, 0, halfLength).ToXYZ());
                }
                // If the dish and knuckle do not intersect, the profile falls back to the outer
                // end of the knuckle arc.
                mXYZ arcTopLeft = centerRadiusClockTop;
                // Of all intersections, keep the one with the smallest X: the point nearest the
                // axis where the dish hands over to the knuckle.
                List<mXYZ> intersections = Util.Util.GetInterSections(arcClockTop, arcAntiClockTop);
                if (intersections != null && intersections.Count > 0)
                {
                    foreach (mXYZ p in intersections)
                    {
                        if (p.X < arcTopLeft.X)
                        {
                            arcTopLeft = p;
                        }
                    }
                }
                // π/10 picks an intermediate point on the knuckle arc, because AddArc2Profile with
                // three points needs a point on the curve.
                double teta2 = (Math.PI / 10.0);
                mXYZ centerArcTopLeft = mXYZ.Zero;
                if (radiusTop > 0)
                {
                    // A point on the dish circle halfway in X between the axis and the hand-over
                    // point, used as the third point of the top dish arc.
                    centerArcTopLeft = new mXYZ(centerArcTop.X + arcTopLeft.X / 2.0, 0, centerArcTop.Z + Math.Sqrt(Math.Pow(radiusTop, 2)
                    - Math.Pow(arcTopLeft.X / 2.0, 2)));


                    // Three-point dish arc from the top of the axis to the hand-over point.
                    AddArc2Profile(centerPointTop, arcTopLeft, centerArcTopLeft);
                }
                else
                {
                    // Conical or flat top: a straight line runs from the axis to the top of the
                    // knuckle arc instead of a dish.
                    mXYZ newRefPointTopConical = new mXYZ(rAntiClockTop.X, 0, rAntiClockTop.Z + radiusRounding);
                    AddLine2Profile(centerPointTop, newRefPointTopConical);
                }

                // Third point on the knuckle, π/10 above the horizontal through its centre.
                centerArcTopLeft = new mXYZ(rAntiClockTop.X + radiusRounding * Math.Cos(teta2), 0, rAntiClockTop.Z + radiusRounding * Math.Sin(teta2));
                // Knuckle arc from the hand-over point out to the wall point.
                AddArc2Profile(arcTopLeft, centerRadiusClockTop, centerArcTopLeft);

                // Mirror of the top construction below Z = 0. Its Z uses the bottom dish rise and
                // the bottom knuckle rise.
                mXYZ rClockBottom = new mXYZ(tankRadius - radiusRounding, 0, -(halfLength - r12 - r1Rounding2));
                mXYZ rAntiClockwiseBottom = new mXYZ(rClockBottom.X + radiusRounding, 0, rClockBottom.Z);

                // The straight cylinder wall runs from the end of the top knuckle down to the
                // start of the bottom knuckle.
                AddLine2Profile(centerRadiusClockTop, rAntiClockwiseBottom);

                // Bottom knuckle arc from −π/2 to 0 around its centre.
                Curve arcClockBottom = RvtCreation.CreateArc(rClockBottom.ToXYZ(), Util.Util.m2F(radiusRounding), -Math.PI / 2.0, 0, XYZ.BasisX, XYZ.BasisZ);
                // Dish centre radiusBottom above the bottom of the axis.
                mXYZ centerArcBottom = new mXYZ(0, 0, -halfLength + radiusBottom);
                Curve arcAntiClockBottom = null;
                if (radiusBottom > 0)
                {
                    arcAntiClockBottom = RvtCreation.CreateArc(centerArcBottom.ToXYZ(), Util.Util.m2F(radiusBottom), -Math.PI / 2.0, 0, XYZ.BasisX, XYZ.BasisZ);
                    
                }
                else
                {
                    arcAntiClockBottom = RvtCreation.CreateLineBound(centerPointBottom.ToXYZ(), new mXYZ(tankRadius, 0, -halfLength).ToXYZ());
                }
                // If the bottom dish and knuckle do not intersect, fall back to the outer knuckle
                // point. Otherwise keep the intersection nearest the axis, as at the top.
                mXYZ arcBottomLeft = rAntiClockwiseBottom;
                intersections = Util.Util.GetInterSections(arcAntiClockBottom, arcClockBottom);
                if (intersections != null && intersections.Count > 0)
                {
                    foreach (mXYZ p in intersections)
                    {
                        if (p.X < arcBottomLeft.X)
                        {
                            arcBottomLeft = p;
                        }
                    }
                }

                // Third point on the bottom knuckle, π/10 below the horizontal through its centre.
                centerArcTopLeft = new mXYZ(rClockBottom.X + radiusRounding * Math.Cos(teta2), 0, rClockBottom.Z - radiusRounding * Math.Sin(teta2));
                // Knuckle arc from the wall point in to the hand-over point, continuing the
                // outline in the same direction.
                AddArc2Profile(rAntiClockwiseBottom, arcBottomLeft, centerArcTopLeft);

                if (radiusBottom > 0)
                {
                    // Third point on the bottom dish, below its centre and halfway in X to the
                    // hand-over point.
                    centerArcTopLeft = new mXYZ(centerArcBottom.X + arcBottomLeft.X / 2.0, 0, centerArcBottom.Z - Math.Sqrt(Math.Pow(radiusBottom, 2)
                        - Math.Pow(arcBottomLeft.X / 2.0, 2)));
                    AddArc2Profile(arcBottomLeft, centerPointBottom, centerArcTopLeft);
                }
                else
                {
                    mXYZ newRefPointBottomConical = new mXYZ(rClockBottom.X, 0, rClockBottom.Z - radiusRounding);
                    AddLine2Profile(newRefPointBottomConical, centerPointBottom);
                }

                // The closing edge along the axis makes the profile a closed region that can be
                // revolved into a solid.
                AddLine2Profile(centerPointBottom, centerPointTop);

                CloseFreeProfile();
                // Revolved about the Z-axis path with the default union.
                AddRevolvedSolidAroundPath();

                // Move everything built since startIndex from the origin/Z-axis frame to the insertion
                // point and direction.
                Transform transOriginal = TransformBuilder.GetTransForm(insPoint.ToXYZ(), direction.ToXYZ());
                TransformBy(transOriginal, startIndex);
            }
            else
            {

                // The non-fine tank is a plain cylinder centred on insPoint: it starts half a
                // length back along the direction.
                mXYZ point1 = insPoint.Add(direction.Multiply(-tankLength * 0.5));
                // Example: insPoint (0, 0, 0), direction (1, 0, 0) and tankLength 1000 give a
                // cylinder from (−500, 0, 0) to (500, 0, 0).
                AddCylinder(tankRadius, point1, point1.Add(direction.Multiply(tankLength)));
            }
        }

        public void AddTopHatch(CurveArray curveArray, mXYZ origin)
        {
            AddTopHatch(curveArray, origin, null);
        }

        public void AddTopHatch(CurveArray curveArray, mXYZ origin, EntityParameterCollection hatchParameters)
        {
            // The top hatch uses the world axes with Z as normal.
            AddHatch(curveArray, origin, mXYZ.BasisX, mXYZ.BasisY, mXYZ.BasisZ, hatchParameters);
        }

        public void AddHatch(CurveArray curveArray, mXYZ origin, mXYZ xAxis, mXYZ yAxis, mXYZ normal)
        {
            AddHatch(curveArray, origin, xAxis, yAxis, normal, null);
        }

        public void AddHatch(CurveArray curveArray, mXYZ origin, mXYZ xAxis, mXYZ yAxis, mXYZ normal, EntityParameterCollection hatchParameters)
        {
        }


        public bool AddRvtConnectors(Obsatia.Technics.Catalog.Part part, VisualisationMode visualMode)
        {
            bool result = false;

            // The view named "Ref. Level" is looked up once and used for every reference plane
            // made below.
            View view = RalneFen.RevitLayer.RvtInterface.GetViewByName("Ref. Level", FamilyDocument);
            // Maps each port number to its connector element; the electrical linking below looks
            // up earlier ports here.
            Dictionary<int, ConnectorElement> connectForAll = new Dictionary<int, ConnectorElement>();
            // Kept across all connectors in this call, so the first ConnectorElement is looked up
            // at most once.
            Element prevCoupling = null;


            // Only connectors that are visible or made by drilling, cutting out or taking out are
            // processed. Control connectors are skipped further down.
            foreach (Obsatia.Technics.Catalog.Connector con in part.GetConnectors())
            {
                if (con.Visible ||
                    con.ConnectionMethod.Drilled ||
                    con.ConnectionMethod.CutOut ||
                    con.ConnectionMethod.TakenOut)
                {
                    if (con.ConnectionMethod == null || !con.ConnectionMethod.IsControl)
                    {
                        mXYZ centerStart = Util.Util.Double2mXYZ(con.Position);
                        // Drilled, cut-out and taken-out connectors are pushed outward along their
                        // direction by half their size: the diameter for round shapes, the width
                        // otherwise.
                        if (con.ConnectionMethod != null &&
                            (con.ConnectionMethod.Drilled ||
                            con.ConnectionMethod.CutOut ||
                            con.ConnectionMethod.TakenOut))
                        {
                            mXYZ dir = Util.Util.Double2mXYZ(con.Direction).Normalize();
                            // Example: a round drilled connector of diameter 50 at P moves to P +
                            // 25 · dir.
                            double vertShift = con.Diameter * 0.5;
                            if (con.Shape.Value != 0)
                            {
                                vertShift = con.Width * 0.5;
                            }
                            centerStart = centerStart.Add(dir.Multiply(vertShift));
                        }
                        mXYZ centerEnd = centerStart;
                        // The connector stub runs 2 units back from the connector point, against
                        // its direction.
                        mXYZ centerEndMinDir =
                           centerEnd.Add(Util.Util.Double2mXYZ(con.Direction).Negate().Multiply(2));

                        XYZ p = centerStart.ToXYZ();

                        RvtConnectorType rvtConnectorType = RvtConnectorType.Pipe;
                        NlSfb nlSfb = con.NlSfb;
                        // If the connector has no NlSfb code, take the one from the parent of the
                        // current pipe system when available.
                        if (nlSfb == null || string.IsNullOrEmpty(nlSfb.NlSfbCode))
                        {
                            nlSfb = new NlSfb();
                            if (PipeSystem != null && !string.IsNullOrEmpty(PipeSystem.Code))
                            {
                                if (PipeSystem.Parent != null)
                                {
                                    nlSfb = PipeSystem.Parent.NlSFB;
                                }
                            }
                        }
                        // Without an NlSfb code the connection method code decides the type: KAN…
                        // or …RH gives Duct, PLT… gives CableTray, anything else stays Pipe.
                        if (nlSfb == null || string.IsNullOrEmpty(nlSfb.NlSfbCode))
                        {
                            if (con.ConnectionMethod == null || string.IsNullOrEmpty(con.ConnectionMethod.Code))
                            {
                                Debug.WriteLine("No NLSFB for connector, defaults to pipe " + "ConnectorType");
                            }
                            else if (con.ConnectionMethod.Code.StartsWith("KAN") ||
                                 con.ConnectionMethod.Code.EndsWith("RH"))
                            {
                                rvtConnectorType = RvtConnectorType.Duct;
                            }
                            else if (con.ConnectionMethod.Code.StartsWith("PLT"))
                            {
                                rvtConnectorType = RvtConnectorType.CableTray;
                            }
                            else
                            {
                                Debug.WriteLine("No NLSFB for connector, defaults to pipe " +
                                              "ConnectorType");
                            }
                        }
                        else if (nlSfb.NlSfbCode.StartsWith("57"))
                        {
                            rvtConnectorType = RvtConnectorType.Duct;
                        }
                        else if (nlSfb.NlSfbCode.StartsWith("61"))
                        {
                            rvtConnectorType = RvtConnectorType.CableTray;
                        }
                        else
                        {
                            // Any NlSfb code matching neither prefix stays Pipe.
                            rvtConnectorType = RvtConnectorType.Pipe;
                        }


                        // One reference plane per port, named rp_C plus the port number. An
                        // existing plane with that name is reused.
                        CreateReferencePlane("rp_C" + con.Port, centerStart.ToArray(), con.WidthDirection, con.Direction, view);

                        // The stub solid is placed in the "Connectors" merge group, so it is kept
                        // apart from the body geometry when solids are merged.
                        SetMergeGroup("Connectors");
                        // Round connectors get a radius-1 cylinder stub. Other shapes get a 2 × 2
                        // rectangle stub. The point p is offset by half the connector size.
                        if (con.Shape.Value == 0)
                        {
                            AddCylinder(1.0, centerStart, centerEndMinDir);
                            p = p.Add(new XYZ(0.0, -Util.Util.m2F(con.Diameter / 2.0), 0.0));
                        }
                        else
                        {
                            AddRectangleExtrusion(2.0, 2.0, 0.0, centerStart, centerEndMinDir);
                            p = p.Add(new XYZ(0.0, -Util.Util.m2F(con.Width / 2.0),
                                                   -Util.Util.m2F(con.Height / 2.0)));
                        }
                        // The merge group is cleared right after the stub, so later body solids
                        // are not put in it.
                        ClearMergeGroup();
                        if (m_lastForm != null)
                        {
                            // m_lastForm is the stub just added; its level offset is set to 0.
                            RalneFen.RevitLayer.RvtInterface.SetParamValue(m_lastForm,
                                RevitBuiltInParameter.CONNECTOR_ELEM_LEVEL_OFFSET_PARAM, 0.0);
                            List<PlanarFace> cylindricalFaces = RalneFen.RevitLayer.RvtInterface.GetPlanarFaces(
                                FamilyDocument, m_lastForm, true);
                            // The connector sits on a planar face of the stub. It prefers the face
                            // whose normal equals the connector direction and falls back to the
                            // second planar face.
                            if (cylindricalFaces != null && cylindricalFaces.Count >= 2)
                            {
                                PlanarFace face = cylindricalFaces[1];
                                foreach (PlanarFace cf in cylindricalFaces)
                                {
                                    if (baseLess.GetFaceNormal(cf).IsAlmostEqualTo(Util.Util.Double2XYZ(con.Direction).Normalize()))
                                    {
                                        face = cf;
                                        break;
                                    }
                                }


                                // On Revit 2012, cable tray connectors reuse the first
                                // ConnectorElement found in the family as the coupling reference.
                                if (rvtConnectorType == RvtConnectorType.CableTray && m_revit.VersionNumber == "2012")
                                {
                                    if (prevCoupling == null)
                                    {
                                        prevCoupling = RalneFen.RevitLayer.RvtInterface.GetFirstTypedElement(FamilyDocument,
                                            typeof(ConnectorElement));
                                    }
                                }


                                // Creates the connector on the chosen face with the NlSfb, shape,
                                // domain, part type and coupling reference.
                                ConnectorElement conElem = CreateTypedConnector(face, nlSfb, con.Shape,
                                    part.Domain, rvtConnectorType, part.Type, prevCoupling);


                                if (conElem != null)
                                {
                                    // Round connectors take a radius. Other shapes are rotated to
                                    // their width direction before height and width are set.
                                    if (con.Shape.Value == 0)
                                    {
                                        RalneFen.RevitLayer.RvtInterface.SetParamValue(conElem,
                                            RevitBuiltInParameter.RBS_CONNECTOR_RADIUS, Util.Util.m2F(con.Diameter / 2.0));
                                    }
                                    else
                                    {
                                        RalneFen.RevitLayer.DBClasses.CheckRotationConnectorElement(FamilyDocument,
                                            conElem, Util.Util.Double2XYZ(con.Direction), Util.Util.Double2XYZ(con.WidthDirection));
                                        RalneFen.RevitLayer.RvtInterface.SetParamValue(conElem,
                                            RevitBuiltInParameter.RBS_CONNECTOR_HEIGHT, Util.Util.m2F(con.Height));
                                        RalneFen.RevitLayer.RvtInterface.SetParamValue(conElem,
                                            RevitBuiltInParameter.RBS_CONNECTOR_WIDTH, Util.Util.m2F(con.Width));

                                    }


                                    // Display parameter "TR" carries the flow direction code,
                                    // written to the duct or pipe flow direction parameter.
                                    DisplayParameter displayParameterTransfer =
                                        part.GetDisplayParameter("TR"); // FlowDirection
                                    if (displayParameterTransfer != null)
                                    {
                                        // The display value is cast to int, which truncates: 1.9
                                        // becomes 1 and maps to In.
                                        FlowDirectionType flowDirectionType =
                                            CGAFlowDirection2Rvt((int)displayParameterTransfer.DoubleValue);
                                        if (RalneFen.RevitLayer.DBClasses.IsDuctConnector(conElem))
                                        {
                                            RalneFen.RevitLayer.RvtInterface.SetParamValue(conElem,
                                                RevitBuiltInParameter.RBS_DUCT_FLOW_DIRECTION_PARAM, flowDirectionType);
                                        }
                                        else if (RalneFen.RevitLayer.DBClasses.IsPipeConnector(conElem))
                                        {
                                            RalneFen.RevitLayer.RvtInterface.SetParamValue(conElem,
                                                RevitBuiltInParameter.RBS_PIPE_FLOW_DIRECTION_PARAM, flowDirectionType);
                                        }
                                    }

                                    // The flow value is converted from m³/h to CFS and linked to
                                    // the family parameter "debiet".
                                    AnnotationParameter annotationParameterFlow =
                                        part.GetAnnotationParameter("FLOW"); // Flow
                                    if (annotationParameterFlow != null)
                                    {
                                        Parameter param = RalneFen.RevitLayer.RvtInterface.SetParamValue(conElem,
                                            RevitBuiltInParameter.RBS_DUCT_PIPE_FLOW_BASE_HIDDEN,
                                            Util.Util.M3hToCFS(annotationParameterFlow.DoubleValue));

                                        if (param != null)
                                        {
                                            FamilyParameter familyParameter = FamilyDocument.FamilyManager.get_Parameter("debiet");
                                            FamilyDocument.FamilyManager.AssociateElementParameterToFamilyParameter(param, familyParameter);
                                        }
                                    }



                                    // For radiators and radiator connection sets, the flow
                                    // parameter is linked to "volumestroom", except for connectors
                                    // whose description parameter is 28.
                                    if (part is Radiator || part.Type.Code.Equals(Obsatia.Technics.Catalog.PartType.RadiatorConnectionSet.Code))
                                    {
                                        Parameter flowParameter = RalneFen.Revit20xx.baseLess.GetParameter(conElem, RevitBuiltInParameter.RBS_DUCT_PIPE_FLOW_BASE_HIDDEN);
                                        if (!RalneFen.Revit20xx.baseLess.GetParameter(conElem, RevitBuiltInParameter.RBS_CONNECTOR_DESCRIPTION).AsInteger().Equals(28))
                                        {
                                            FamilyParameter familyParameter = FamilyDocument.FamilyManager.get_Parameter("volumestroom");
                                            if (familyParameter != null && flowParameter != null)
                                            {
                                                FamilyDocument.FamilyManager.AssociateElementParameterToFamilyParameter(flowParameter, familyParameter);
                                            }

                                        }
                                    }


                                    // doInLoops decides whether the electrical linking below runs
                                    // for this connector.
                                    bool doInLoops = true;
                                    // Flow configuration becomes preset for air vents on the duct
                                    // parameter, for radiators on the pipe parameter, and for
                                    // connection-set ports above 2.
                                    if (part.Type.Code.Equals(Obsatia.Technics.Catalog.PartType.AirVent.Code))
                                    {
                                        RalneFen.RevitLayer.RvtInterface.SetParamValue(conElem,
                                            RevitBuiltInParameter.RBS_DUCT_FLOW_CONFIGURATION_PARAM,
                                            DuctFlowConfigurationType.Preset);
                                    }
                                    else if (part.Type.Code.Equals(Obsatia.Technics.Catalog.PartType.Radiator.Code))
                                    {
                                        // Radiators has a flow configuration set to preset flow
                                        RalneFen.RevitLayer.RvtInterface.SetParamValue(conElem,
                                            RevitBuiltInParameter.RBS_PIPE_FLOW_CONFIGURATION_PARAM,
                                            PipeFlowConfigurationType.Preset);
                                    }
                                    else if (part.Type.Code.Equals(Obsatia.Technics.Catalog.PartType.RadiatorConnectionSet.Code))
                                    {
                                        // Connection sets are excluded from electrical connector
                                        // linking. Only ports above 2 get a preset flow
                                        // configuration.
                                        doInLoops = false;
                                        // bij connectorset 1 en 2 is de waarde 0
                                        if (con.Port > 2)
                                        {
                                            RalneFen.RevitLayer.RvtInterface.SetParamValue(conElem,
                                                RevitBuiltInParameter.RBS_PIPE_FLOW_CONFIGURATION_PARAM,
                                                PipeFlowConfigurationType.Preset);
                                        }
                                    }

                                    // Dictionary.Add throws ArgumentException if two connectors
                                    // share a port number.
                                    connectForAll.Add(con.Port, conElem);

                                    // An electrical connector is linked to each lower-numbered,
                                    // visible, already created connector with the same port code
                                    // and NlSfb code.
                                    if (doInLoops && RalneFen.RevitLayer.DBClasses.IsElectricalConnector(conElem))
                                    {
                                        if (con.Port > 1)
                                        {
                                            DBClasses df = new RalneFen.RevitLayer.DBClasses(FamilyDocument);

                                            // Example: port 4 checks ports 1, 2 and 3 in turn. A
                                            // port missing from the part or from connectForAll is
                                            // skipped.
                                            for (int ix = 1; ix < con.Port; ++ix)
                                            {
                                                Obsatia.Technics.Catalog.Connector conInner = part.GetConnector(ix);
                                                if (conInner == null) continue;
                                                if (conInner.Visible)
                                                {
                                                    if (conInner.PortCode.Equals(con.PortCode))
                                                    {
                                                        if (conInner.NlSfb != null && con.NlSfb != null)
                                                        {
                                                            if (conInner.NlSfb.Code.Equals(con.NlSfb.Code))
                                                            {
                                                                if (connectForAll.ContainsKey(ix))
                                                                {
                                                                    RalneFen.RevitLayer.DBClasses.SetLinkedConnector(connectForAll[ix], conElem);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }


                                    }

                                }

                                // The connector stub is shown only at the Fine detail level.
                                FamilyElementVisibility visib = new FamilyElementVisibility(FamilyElementVisibilityType.Model);
                                visib.IsShownInCoarse = false;
                                visib.IsShownInMedium = false;
                                visib.IsShownInFine = true;
                                // Applied to m_lastForm, the stub, after the connector work is
                                // done.
                                m_lastForm.SetVisibility(visib);
                            }
                        }
                    }
                }
            }
            return result;
        }

        public ConnectorElement AddRvtConnectors(double[] Origin, double[] Direction, double[] WidthDirection, Shape shape, RvtConnectorType rvtConnectorType, int systemType, int flowConfigurationType, 
            FlowDirectionType flowDirectionType,
            double diameter, double height, double width)
        {
            ConnectorElement connector = null;

            // Origin is used as given, without the outward shift the part overload applies.
            mXYZ centerStart = Util.Util.Double2mXYZ(Origin);

            // The stub length is 2 units, against Direction, as in the catalogue-part overload.
            mXYZ centerEnd = centerStart.Add(Util.Util.Double2mXYZ(Direction).Negate().Multiply(2));

            // Directions are normalised for the face match and for the rotation check.
            XYZ directionXYZ = Util.Util.Double2XYZ(Direction).Normalize();
            XYZ widthDirectionXYZ = Util.Util.Double2XYZ(WidthDirection).Normalize();


            // Round shapes get a radius-1 cylinder stub, other shapes a 2 × 2 rectangle, as in the
            // part overload.
            if (shape.Value == 0)
            {
                AddCylinder(1.0, centerStart, centerEnd);
            }
            else
            {
                AddRectangleExtrusion(2.0, 2.0, 0.0, centerStart, centerEnd);
            }


            if (m_lastForm != null)
            {
                RalneFen.RevitLayer.RvtInterface.SetParamValue(m_lastForm,
                    RevitBuiltInParameter.CONNECTOR_ELEM_LEVEL_OFFSET_PARAM, 0);

                List<PlanarFace> cylindricalFaces = RalneFen.RevitLayer.RvtInterface.GetPlanarFaces(FamilyDocument, m_lastForm, true);
                // Fewer than two planar faces returns null and no connector is made.
                if (cylindricalFaces == null || cylindricalFaces.Count < 2)
                {
                    return connector;
                }

                // Same face choice as above: the face facing Direction, otherwise the second
                // planar face.
                PlanarFace face = cylindricalFaces[1];
                foreach (PlanarFace cf in cylindricalFaces)
                {
                    if (baseLess.GetFaceNormal(cf).IsAlmostEqualTo(directionXYZ))
                    {
                        face = cf;
                        break;
                    }
                }


                // No NlSfb, domain, part type or coupling reference is passed here.
                connector = base.CreateTypedConnector(face, null, shape, null, rvtConnectorType, null, null);
                if (connector != null)
                {
                    if (shape.Value == 0)
                    {
                        RalneFen.RevitLayer.RvtInterface.SetParamValue(connector, RevitBuiltInParameter.RBS_CONNECTOR_RADIUS,
                            Util.Util.m2F(diameter / 2.0));
                    }
                    else
                    {
                        RalneFen.RevitLayer.DBClasses.CheckRotationConnectorElement(FamilyDocument, connector, directionXYZ, widthDirectionXYZ);
                        RalneFen.RevitLayer.RvtInterface.SetParamValue(connector, RevitBuiltInParameter.RBS_CONNECTOR_HEIGHT, Util.Util.m2F(height));
                        RalneFen.RevitLayer.RvtInterface.SetParamValue(connector, RevitBuiltInParameter.RBS_CONNECTOR_WIDTH, Util.Util.m2F(width));

                    }


                    // Duct connectors get system type, flow configuration and flow direction; pipe
                    // connectors get the same on the pipe parameters.
                    if (rvtConnectorType == RvtConnectorType.Duct)
                    {
                        // System type values are cast to the Revit enums only when defined there.
                        // Otherwise that parameter is left untouched.
                        if (Enum.IsDefined(typeof(Autodesk.Revit.DB.Mechanical.DuctSystemType), systemType))
                        {

                            DuctSystemType ductSystemType = (DuctSystemType)systemType;

                            RalneFen.RevitLayer.RvtInterface.SetParamValue(connector, RevitBuiltInParameter.RBS_DUCT_SYSTEM_TYPE_PARAM, ductSystemType);
                             
                        }

                        // Flow configuration is written as the integer given, without a range
                        // check.
                        RalneFen.RevitLayer.RvtInterface.SetParamValue(connector, RevitBuiltInParameter.RBS_DUCT_FLOW_CONFIGURATION_PARAM, flowConfigurationType);

                        RalneFen.RevitLayer.RvtInterface.SetParamValue(connector, RevitBuiltInParameter.RBS_DUCT_FLOW_DIRECTION_PARAM, flowDirectionType);

                    }
                    else if (rvtConnectorType == RvtConnectorType.Pipe)
                    {
                        if (Enum.IsDefined(typeof(Autodesk.Revit.DB.Plumbing.PipeSystemType), systemType))
                        {
                            PipeSystemType pipeSystemType = (PipeSystemType)systemType;
                            RalneFen.RevitLayer.RvtInterface.SetParamValue(connector, RevitBuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM, pipeSystemType);

                        }

                        RalneFen.RevitLayer.RvtInterface.SetParamValue(connector, RevitBuiltInParameter.RBS_PIPE_FLOW_CONFIGURATION_PARAM, flowConfigurationType);

                        RalneFen.RevitLayer.RvtInterface.SetParamValue(connector, RevitBuiltInParameter.RBS_PIPE_FLOW_DIRECTION_PARAM, flowDirectionType);

                    }
                    else if (rvtConnectorType == RvtConnectorType.Electrical)
                    {

                        // For electrical connectors the system type, when defined, is written to
                        // RBS_ELEC_PHASE; no flow settings are made.
                        if (Enum.IsDefined(typeof(Autodesk.Revit.DB.Electrical.ElectricalSystemType), systemType))
                        {
                            Autodesk.Revit.DB.Electrical.ElectricalSystemType electricalSystemType = (Autodesk.Revit.DB.Electrical.ElectricalSystemType)systemType;
                            RalneFen.RevitLayer.RvtInterface.SetParamValue(connector, RevitBuiltInParameter.RBS_ELEC_PHASE, electricalSystemType);
                        }
                    }

                }

            }
            return connector;

        }

        /// <summary>
        /// Catalogue flow code 1 maps to In and 2 maps to Out. Every other value, including 3, maps
        /// to Bidirectional.
        /// </summary>
        private FlowDirectionType CGAFlowDirection2Rvt(int flowDirection)
        {
            FlowDirectionType flowDirectionType = FlowDirectionType.Bidirectional;
            switch (flowDirection)
            {
                case 1:
                    flowDirectionType = FlowDirectionType.In;
                    break;
                case 2:
                    flowDirectionType = FlowDirectionType.Out;
                    break;
                case 3:
                    flowDirectionType = FlowDirectionType.Bidirectional;
                    break;
            }

            return flowDirectionType;
        }

        public FamilyInstance AddFamily(string code, string path, Transform transform)
        {
            return AddFamilyInternal(code, path, transform);
        }

        public void AddBlock(string code, string path, Transform transform)
        {
            AddBlockInternal(code, path, transform);
        }

        public void MergeSolids()
        {
            InternalMergeSolids();
        }

        /// <summary>
        /// Only a subtract produces a void form. Every other operation produces a solid.
        /// </summary>
        private bool isSolid(BooleanOperationTypeExt solidMergeOperationType)
        {
            return (solidMergeOperationType != BooleanOperationTypeExt.BoolSubtract);
        }

        public bool AddMaterialToDoc(RvtMaterial rvtMaterial)
        {
            bool success = false;
            // A null material returns false and leaves the current material unchanged.
            if (rvtMaterial == null) return success;

            DocSettings docSetting = new DocSettings(FamilyDocument);
            // A material without a Revit name falls back to its code.
            if ( string.IsNullOrEmpty(rvtMaterial.RvtMaterialName)) { rvtMaterial.RvtMaterialName = rvtMaterial.Code; }
            // An existing material is returned without assigning the transaction. Only newly
            // created materials get RvtTransaction.
            if (docSetting.HasMaterial(rvtMaterial.RvtMaterialName))
            {
                // m_material takes the result of SetOrCreateMaterial for a name the document
                // already has.
                m_material = docSetting.SetOrCreateMaterial(rvtMaterial);
                return m_material != null;
            }
            docSetting.RvtTransaction = RvtTransaction;
            Autodesk.Revit.DB.Material material = docSetting.SetOrCreateMaterial(rvtMaterial);
            if (material != null)
            {
                m_material = material;
            }

            success = (m_material != null) ;
            return success;
        }

        public void SetMaterial(RvtMaterial rvtMaterial)
        {
            // ApplyMaterial follows whether a material is now available.
            ApplyMaterial = AddMaterialToDoc(rvtMaterial);
        }

        public void ClearMaterial()
        {
            // Clears both the material and the flag that applies it.
            m_material = null;
            ApplyMaterial = false;
        }

        public void SetSubCategoryName(string categoryName)
        {
            SetSubCategoryName(categoryName, false);
        }

        public void SetSubCategoryName(string categoryName, bool setMergeGroupToo)
        {
            // The name is stored and ApplySubCategory switched on; the optional flag also uses the
            // name as merge group.
            m_subCategoryName = categoryName;
            ApplySubCategory = true;
            if (setMergeGroupToo)
            {
                SetMergeGroup(categoryName);
            }
        }

        public void ClearSubCategory()
        {
            ClearSubCategory(false);
        }

        public void ClearSubCategory(bool clearMergeGroup)
        {
            // Turns subcategory use off; the stored name is kept.
            ApplySubCategory = false;
            if (clearMergeGroup)
            {
                ClearMergeGroup();
            }
        }

        public ReferencePlane CreateReferencePlane(string name, mXYZ bubbleEnd, mXYZ freeEnd, mXYZ cutVect, View view)
        {
            // A reference plane with the same name is returned as is, so repeated calls never
            // create duplicates.
            ReferencePlane refPlane = RalneFen.RevitLayer.RvtInterface.GetRefPlaneByName(name, FamilyDocument);
            if (refPlane != null) return refPlane;

            return m_solidComposer.CreateReferencePlane(name, bubbleEnd, freeEnd, cutVect, view);

        }

        public ReferencePlane CreateReferencePlane(string name, double[] origin, double[] widthDirection, double[] normal, View view)
        {
            // An existing plane with this name is returned unchanged.
            ReferencePlane refPlane = RvtInterface.GetRefPlaneByName(name, FamilyDocument);
            if (refPlane != null) return refPlane;

            mXYZ originLoc = Util.Util.Double2mXYZ(origin);
            mXYZ widthDirectionLoc = Util.Util.Double2mXYZ(widthDirection);
            mXYZ normalLoc = Util.Util.Double2mXYZ(normal);

            // Any non-zero dot product (exact test) replaces the width direction with the Y vector
            // of a plane built on the normal, which makes it perpendicular.
            if (System.Math.Abs(normalLoc.DotProduct(widthDirectionLoc)) > 0.0)
            {
                widthDirectionLoc = new mXYZ(baseLess.CreatePlane(normalLoc.ToXYZ(), originLoc.ToXYZ()).YVec).Normalize();
            }

            // The bubble end lies 100 along the width direction from the origin. The cut vector is
            // normal × width.
            mXYZ bubbleEnd = originLoc.Add(widthDirectionLoc.Multiply(100.0));
            mXYZ freeEnd = originLoc;
            // Example: normal (0, 0, 1) and width (1, 0, 0) have dot product 0 and are kept; the
            // bubble end is origin + (100, 0, 0) and the cut direction is (0, 1, 0).
            mXYZ cutDirection = normalLoc.CrossProduct(widthDirectionLoc).Normalize();

            return m_solidComposer.CreateReferencePlane(name, bubbleEnd, freeEnd, cutDirection, view);

        }

        public ReferencePlane CreateReferencePlane(string name, View view, mXYZ origin, mXYZ widthDirection, mXYZ normal)
        {
            ReferencePlane refPlane = RvtInterface.GetRefPlaneByName(name, FamilyDocument);
            if (refPlane != null) return refPlane;

            // No perpendicularity check here; widthDirection is used as given.
            mXYZ bubbleEnd = origin.Add(widthDirection.Multiply(100.0));
            mXYZ freeEnd = origin;
            mXYZ cutDirection = normal.CrossProduct(widthDirection).Normalize();

            return m_solidComposer.CreateReferencePlane(name, bubbleEnd, freeEnd, cutDirection, view);

        }

        public void AddText(mXYZ position, mXYZ direction, string text, double textHeight, TextAlignFlags textAlignFlags)
        {
            double textRotation = 0.0;
            // The text goes into the view named "Ref. Level".
            View view = Util.Util.GetView(FamilyDocument, "Ref. Level");
            // The text normal is the direction rotated a quarter turn about Z.
            mXYZ normal = direction.RotateBy(Math.PI / 2.0, mXYZ.BasisZ);

            Creation creation = new RalneFen.RevitLayer.Creation(FamilyDocument);
            // A RalneFen Creation helper makes the text note with rotation 0 and the given
            // alignment.
            creation.CreateTextNote(null, view, text, position.ToXYZ(), direction.ToXYZ(),
              normal.ToXYZ(), textRotation, textAlignFlags);


        }

        public void AddModelText(string text, mXYZ position, mXYZ normal, double textHeight,
            HorizontalAlign horizontalAlign, double depth)
        {
            // A null model text is not added.
            ModelText modelText = m_solidComposer.AddModelText(text, position, normal, textHeight,
                horizontalAlign, depth);

            if (modelText != null)
            {
                AddEntity(modelText);
            }

        }

        #endregion

    }
}
