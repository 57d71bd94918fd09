/*
 * VisualConnectorBase describes the geometry attached at one connector of a part. Subclasses
 * supply a block name and Compose2d/Compose3d passes, which VisualBase.Make3d calls at medium and
 * fine detail after copying its VisualMode into this object. Position, Direction and
 * WidthDirection place that geometry, and GetTransform turns them into the Revit transform that
 * Make3d applies to this connector's items. The diameter and dimension properties default to the
 * catalog connector's values. GetHashCode is derived from the catalog connector's geometry and
 * NlSfb code.
 */
using RalneFen.Util;

using Autodesk.Revit.DB;

using Obsatia.Technics.Catalog;
using RalneFen.RevitLayer;
using RalneFen.General.Resources;

using Connector = Obsatia.Technics.Catalog.Connector;

namespace RalneFen.Visualisation
{
    /// <summary>
    /// Defines the base of a visual_connection
    /// Holds the core methods any visual_connection must have
    /// </summary>
    public abstract class VisualConnectorBase
    {
        #region static private variables

        #endregion

        #region private variables

        private Connector m_connector;
        /// <summary>
        /// Starts as fine; Make3d overwrites it with the part's mode before composing.
        /// </summary>
        private VisualisationMode m_visualMode = VisualisationMode.fine;
        private mXYZ m_position = mXYZ.Zero;
        private mXYZ m_direction = mXYZ.BasisX;
        private mXYZ m_widthDirection = mXYZ.BasisY;
        /// <summary>
        /// When false, Make3d skips this connector entirely, its transform included.
        /// </summary>
        private bool m_visible = true;
        /// <summary>
        /// Set by subclass passes. When it is false in medium mode, Make3d also runs Compose3d and
        /// appends medium to it.
        /// </summary>
        private bool m_mediumVisualised;

        #endregion

        #region public overridable properties

        #endregion

        #region public virtual properties

        public virtual double InsOffsetX
        {
            get { return 0; }
        }

        /// <summary>
        /// These defaults read Connector, so it must be set before they are read.
        /// </summary>
        public virtual double DiameterBody
        {
            get { return Connector.OuterDiameter; }
        }

        public virtual double DiameterExtent
        {
            get { return Connector.OuterDiameter; }
        }

        public virtual ShapeDimension Dimension
        {
            get { return Connector.Dimension; }
        }

        public virtual double DiameterApp
        {
            get { return Connector.OuterDiameter; }
        }

        #endregion

        #region public abstract properties

        /// <summary>
        /// Appended to the part's family name by VisualBase.GetFamilyName.
        /// </summary>
        public abstract string BlockName
        {
            get;

        }

        public abstract string TemplateName
        {
            get;
        }

        #endregion

        #region public abstract methods

        public abstract void Compose2d(BlockComposer3d composer);
        public abstract void Compose3d(BlockComposer3d composer);

        #endregion

        #region public methods

        /// <summary>
        /// Gets/sets the part-visualisation mode
        /// </summary>
        public VisualisationMode VisualMode
        {
            get { return m_visualMode; }
            set { m_visualMode = value; }
        }

        /// <summary>
        /// Gets/sets the connection
        /// </summary>
        public Connector Connector
        {
            get { return m_connector; }
            set { m_connector = value; }
        }

        public Transform GetTransform()
        {
            TransformBuilder builder = new TransformBuilder();

            // Each check only reports through ErrorHandling; the transform is still built
            // afterwards.
            if (m_direction.GetLength() < 0.001)
                ErrorHandling.ShowDefaultError(RalneFenResourceManager.GetResourceString("DirectionZero"));
            if (m_widthDirection.GetLength() < 0.001)
                ErrorHandling.ShowDefaultError(RalneFenResourceManager.GetResourceString("WidthDirectionZero"));
            // A cross product length under 0.001 means the axes are parallel. Direction (1,0,0)
            // with width (2,0,0) gives a zero cross product and the WidthNotPerpendicular message.
            if (m_direction.CrossProduct(m_widthDirection).GetLength() < 0.001)
                ErrorHandling.ShowDefaultError(RalneFenResourceManager.GetResourceString("WidthNotPerpendicular"));

            builder.Origin = m_position.ToXYZ();
            // Axes are normalised, so their length does not scale the geometry: (0,0,5) becomes
            // (0,0,1).
            builder.Direction = m_direction.ToXYZ().Normalize();
            builder.WidthDirection = m_widthDirection.ToXYZ().Normalize();

            return builder.ToTransform();
        }

        public mXYZ Position
        {
            get { return m_position; }
            set { m_position = value; }
        }


        public mXYZ Direction
        {
            get { return m_direction; }
            set { m_direction = value; }
        }

        public mXYZ WidthDirection
        {
            get { return m_widthDirection; }
            set { m_widthDirection = value; }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // A null connector hashes to 0. Otherwise the catalog connector's position,
                // direction, width direction and NlSfbCode are combined, not this object's own
                // Position or Direction.
                if (Connector == null)
                    return 0;
                mXYZ position = new mXYZ(Connector.Position);
                mXYZ direction = new mXYZ(Connector.Direction);
                mXYZ widthDirection = new mXYZ(Connector.WidthDirection);
                Hash hash = new Hash();
                hash.Add(position);
                hash.Add(direction);
                hash.Add(widthDirection);
                if (Connector.NlSfb != null)
                {
                    string nlSfbString = Connector.NlSfb.NlSfbCode;
                    hash.Add(nlSfbString);

                }
                return hash.GetHashCode();
            }
        }

        public bool MediumVisualised
        {
            get { return m_mediumVisualised; }
            set { m_mediumVisualised = value; }
        }

        #endregion

        #region protected methods

        protected VisualConnectorBase()
        {
        }

        #endregion
    }
}
