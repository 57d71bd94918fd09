// Stand-in for the Revit API (RevitAPI.dll): tags and project locations, written from the calls the parts make.
using System;

namespace Autodesk.Revit.DB
{
    public enum TagMode
    {
        TM_ADDBY_CATEGORY = 0,
        TM_ADDBY_MULTICATEGORY = 1,
        TM_ADDBY_MATERIAL = 2,
    }

    public enum TagOrientation
    {
        Horizontal = 0,
        Vertical = 1,
        AnyModelDirection = 2,
    }

    public partial class IndependentTag : Element
    {
        public Reference TaggedReference { get; private set; }
        public ElementId TaggedLocalElementId => TaggedReference.ElementId;
        public bool HasLeader { get; set; }
        public TagMode TagMode { get; private set; }
        public TagOrientation TagOrientation { get; set; }
        public XYZ TagHeadPosition { get; set; }

        /// <summary>A tag of the referenced element, owned by the view.</summary>
        public static IndependentTag Create(Document document, ElementId ownerDBViewId, Reference referenceToTag, bool addLeader, TagMode tagMode, TagOrientation tagOrientation, XYZ tagHeadPosition)
        {
            document.EnsureModifiable();
            if (!(document.GetElement(ownerDBViewId) is View)) throw new ArgumentException("The owner is not a view of the document.", nameof(ownerDBViewId));
            if (document.GetElement(referenceToTag.ElementId) == null) throw new ArgumentException("The referenced element is not in the document.", nameof(referenceToTag));
            IndependentTag tag = new IndependentTag
            {
                TaggedReference = referenceToTag, HasLeader = addLeader, TagMode = tagMode, TagOrientation = tagOrientation,
                TagHeadPosition = tagHeadPosition, OwnerViewId = ownerDBViewId,
            };
            return document.AddElement(tag);
        }
    }

    /// <summary>Shared coordinates of a point: east/west, north/south, elevation and the angle to true north.</summary>
    public partial class ProjectPosition : IDisposable
    {
        public ProjectPosition(double eastWest, double northSouth, double elevation, double angle)
        {
            EastWest = eastWest; NorthSouth = northSouth; Elevation = elevation; Angle = angle;
        }

        public double EastWest { get; set; }
        public double NorthSouth { get; set; }
        public double Elevation { get; set; }
        public double Angle { get; set; }
        public void Dispose() { }
    }

    /// <summary>
    /// A named location of the project. Its shared coordinates are set by the position of the internal origin; a
    /// point's position is that origin position plus the point turned by the angle to true north.
    /// </summary>
    public partial class ProjectLocation : Element
    {
        private ProjectPosition m_origin = new ProjectPosition(0, 0, 0, 0);

        public ProjectPosition GetProjectPosition(XYZ point)
        {
            XYZ turned = Transform.CreateRotation(XYZ.BasisZ, m_origin.Angle).OfVector(point);
            return new ProjectPosition(m_origin.EastWest + turned.X, m_origin.NorthSouth + turned.Y, m_origin.Elevation + point.Z, m_origin.Angle);
        }

        public ProjectPosition get_ProjectPosition(XYZ point) => GetProjectPosition(point);

        public void SetProjectPosition(XYZ point, ProjectPosition position)
        {
            XYZ turned = Transform.CreateRotation(XYZ.BasisZ, position.Angle).OfVector(point);
            m_origin = new ProjectPosition(position.EastWest - turned.X, position.NorthSouth - turned.Y, position.Elevation - point.Z, position.Angle);
        }

        public void set_ProjectPosition(XYZ point, ProjectPosition position) => SetProjectPosition(point, position);
    }
}
