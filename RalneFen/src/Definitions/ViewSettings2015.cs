/*
 * Settings for creating and placing one view: type, name, template, viewport, cut and dimension
 * options, crop and clip values, position, rotation, coordinates, phase, family, level, looking
 * direction, filter and underlay ids. The parameterless constructor fills in defaults. The
 * deserializing constructor chains to it, always reads the first ten values, then reads each later
 * value only when `MemberCount` reaches it, so anything missing keeps its default. `GetObjectData`
 * writes 29 values in a fixed order, and `Equals` compares most of them by value.
 */
using System;
using System.Runtime.Serialization;

namespace RalneFen.Definitions
{
    [Serializable]
    public class ViewSettings2015 : ISerializable
    {
        public string ViewType { get; set; }
        public string ViewName { get; set; }
        public int ViewTemplate { get; set; }
        public int ViewPort { get; set; }
        public string CutType { get; set; }
        public bool Dimensions { get; set; }
        public string DimensionTypeId { get; set; }
        public bool ElementOnly { get; set; }
        public bool Tags { get; set; }
        public double FarClip { get; set; }
        public bool CropBoxVisible { get; set; }
        /// <summary>
        /// `CropBox` and `AnnotationCrop` are neither written by `GetObjectData` nor compared in
        /// `Equals`, so they do not survive serialization and do not affect equality.
        /// </summary>
        public bool CropBox { get; set; }
        public bool AnnotationCrop { get; set; }
        public int LinkViewTemplate { get; set; }

        public int Position { get; set; }
        public int Rotation { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public string ColumnWidths { get; set; }
        public int ViewPhase { get; set; }
        public int ViewFamily { get; set; }
        public int LevelId { get; set; }
        public string LookingDirection { get; set; }
        public string LookingDirectionEnum { get; set; }
        public bool SetScopingBox { get; set; }
        public bool SetProjectBox { get; set; }
        public string ViewTemplateText { get; set; }
        public string LookingDirectionText { get; set; }
        public string SelectedFilter { get; set; }
        public int VIEW_UNDERLAY_ID { get; set; }
        public int VIEW_UNDERLAY_TOP_ID { get; set; }

        /// <summary>
        /// These defaults are what a deserialized object keeps for any value the data does not
        /// contain: X and Y at -99999, `LevelId` and both underlay ids at -1, `ViewFamily` at 113,
        /// and empty strings for the text settings.
        /// </summary>
        public ViewSettings2015()
        {
            this.ViewType = null;
            this.ViewName = null;
            this.ViewTemplate = 0;
            this.ViewPort = 0;
            this.CutType = null;
            this.Dimensions = false;
            this.DimensionTypeId = null;
            this.ElementOnly = false;
            this.CropBoxVisible = false;
            this.Tags = false;
            this.Position = 0;
            this.Rotation = 0;
            this.FarClip = 0;
            this.X = -99999;
            this.Y = -99999;
            this.ColumnWidths = "";
            this.ViewPhase = 0;
            this.ViewFamily = 113;
            this.LevelId = -1;
            this.LookingDirection = "";
            this.SetScopingBox = false;
            this.SetProjectBox = false;
            this.ViewTemplateText = "";
            this.LookingDirectionText = "";
            this.LookingDirectionEnum = "";
            this.LinkViewTemplate = 0;
            this.SelectedFilter = "";
            this.VIEW_UNDERLAY_ID = -1;
            this.VIEW_UNDERLAY_TOP_ID = -1;
        }

        /// <summary>
        /// Chaining to `this()` makes every skipped member keep the constructor default rather than
        /// a type default. ViewType through Position are the first ten values written and are read
        /// unconditionally, because `GetValue` throws on a missing name.
        /// </summary>
        protected ViewSettings2015(SerializationInfo info, StreamingContext context)
            : this()
        {
            if (info == null)
            {
                return;
            }
            this.ViewType = (string)info.GetValue("ViewType", typeof(string));
            this.ViewName = (string)info.GetValue("ViewName", typeof(string));
            this.ViewTemplate = (int)info.GetValue("ViewTemplate", typeof(int));
            this.ViewPort = (int)info.GetValue("ViewPort", typeof(int));
            this.CutType = (string)info.GetValue("CutType", typeof(string));
            this.Dimensions = (bool)info.GetValue("Dimensions", typeof(bool));
            this.DimensionTypeId = (string)info.GetValue("DimensionTypeId", typeof(string));
            this.ElementOnly = (bool)info.GetValue("ElementOnly", typeof(bool));
            this.CropBoxVisible = (bool)info.GetValue("CropBoxVisible", typeof(bool));

            this.Position = (int)info.GetValue("Position", typeof(int));
            // The gates run from the last member down. The Nth value written is read when
            // `MemberCount` is above N-1, so LookingDirectionEnum, the 29th, needs more than 28.
            // For example, a count of 20 reads LookingDirection (20th) down to Rotation (11th),
            // and LevelId keeps -1 only if the count is 18 or less.
            if (info.MemberCount > 28)
                this.LookingDirectionEnum = (string)info.GetValue("LookingDirectionEnum", typeof(string));
            if (info.MemberCount > 27)
                this.VIEW_UNDERLAY_TOP_ID = (int)info.GetValue("VIEW_UNDERLAY_TOP_ID", typeof(int));
            if (info.MemberCount > 26)
                this.VIEW_UNDERLAY_ID = (int)info.GetValue("VIEW_UNDERLAY_ID", typeof(int));
            if (info.MemberCount > 25)
                this.SelectedFilter = (string)info.GetValue("SelectedFilter", typeof(string));
            if (info.MemberCount > 24)
                this.LinkViewTemplate = (int)info.GetValue("LinkViewTemplate", typeof(int));
            if (info.MemberCount > 23)
                this.LookingDirectionText = (string)info.GetValue("LookingDirectionText", typeof(string));
            if (info.MemberCount > 22)
                this.ViewTemplateText = (string)info.GetValue("ViewTemplateText", typeof(string));
            if (info.MemberCount > 21)
                this.SetProjectBox = (bool)info.GetValue("SetProjectBox", typeof(bool));
            if (info.MemberCount > 20)
                this.SetScopingBox = (bool)info.GetValue("SetScopingBox", typeof(bool));
            if (info.MemberCount > 19)
                this.LookingDirection = (string)info.GetValue("LookingDirection", typeof(string));
            if (info.MemberCount > 18)
                this.LevelId = (int)info.GetValue("LevelId", typeof(int));
            if (info.MemberCount > 17)
                this.ViewFamily = (int)info.GetValue("ViewFamily", typeof(int));
            if (info.MemberCount > 16)
                this.ViewPhase = (int)info.GetValue("ViewPhase", typeof(int));
            if (info.MemberCount > 15)
                this.ColumnWidths = (string)info.GetValue("ColumnWidths", typeof(string));
            // Y is the 15th member and is read only when the count is above 14.
            if (info.MemberCount > 14)
                this.Y = (double)info.GetValue("Y", typeof(double));
            if (info.MemberCount > 13)
                this.X = (double)info.GetValue("X", typeof(double));
            if (info.MemberCount > 12)
                this.FarClip = (double)info.GetValue("FarClip", typeof(double));
            if (info.MemberCount > 11)
                this.Tags = (bool)info.GetValue("Tags", typeof(bool));
            // Rotation is the 11th value written, so it needs a count above 10.
            if (info.MemberCount > 10)
                this.Rotation = (int)info.GetValue("Rotation", typeof(int));


        }

        /// <summary>
        /// Write order defines the member positions that the constructor's thresholds depend on. A
        /// new member has to be appended after LookingDirectionEnum with a threshold of 29.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            info.AddValue("ViewType", ViewType);
            info.AddValue("ViewName", ViewName);
            info.AddValue("ViewTemplate", ViewTemplate);
            info.AddValue("ViewPort", ViewPort);
            info.AddValue("CutType", CutType);
            info.AddValue("Dimensions", Dimensions);
            info.AddValue("DimensionTypeId", DimensionTypeId);
            info.AddValue("ElementOnly", ElementOnly);
            info.AddValue("CropBoxVisible", CropBoxVisible);
            info.AddValue("Position", Position);
            info.AddValue("Rotation", Rotation);
            info.AddValue("Tags", Tags);
            info.AddValue("FarClip", FarClip);
            info.AddValue("X", X);
            info.AddValue("Y", Y);
            info.AddValue("ColumnWidths", ColumnWidths);
            info.AddValue("ViewPhase", ViewPhase);
            info.AddValue("ViewFamily", ViewFamily);
            info.AddValue("LevelId", LevelId);
            info.AddValue("LookingDirection", LookingDirection);
            info.AddValue("SetScopingBox", SetScopingBox);
            info.AddValue("SetProjectBox", SetProjectBox);
            info.AddValue("ViewTemplateText", ViewTemplateText);
            info.AddValue("LookingDirectionText", LookingDirectionText);
            info.AddValue("LinkViewTemplate", LinkViewTemplate);
            info.AddValue("SelectedFilter", SelectedFilter);
            info.AddValue("VIEW_UNDERLAY_ID", VIEW_UNDERLAY_ID);
            info.AddValue("VIEW_UNDERLAY_TOP_ID", VIEW_UNDERLAY_TOP_ID);
            info.AddValue("LookingDirectionEnum", LookingDirectionEnum);
        }

        /// <summary>
        /// Adds the ViewType hash, or 0 when it is null, to the ViewTemplate hash. For example, a
        /// null type with template 7 hashes to 7.
        /// </summary>
        public override int GetHashCode()
        {
            // Uses only fields compared in Equals, so equal settings objects get equal hashes.
            return ((this.ViewType == null ? 0 : this.ViewType.GetHashCode()) + this.ViewTemplate.GetHashCode());
        }
        /// <summary>
        /// Compares 27 values one by one, with strings by ordinal content and doubles exactly.
        /// `SetScopingBox`, `SetProjectBox`, `CropBox` and `AnnotationCrop` are not compared, so
        /// settings that differ only in those are equal.
        /// </summary>
        public override bool Equals(Object obj)
        {
            ViewSettings2015 viewset = obj as ViewSettings2015;
            if (viewset == null)
                return false;
            if (ViewType != viewset.ViewType)
                return false;
            if (ViewName != viewset.ViewName)
                return false;
            if (ViewTemplate != viewset.ViewTemplate)
                return false;
            if (ViewPort != viewset.ViewPort)
                return false;
            if (CutType != viewset.CutType)
                return false;
            if (Dimensions != viewset.Dimensions)
                return false;
            if (DimensionTypeId != viewset.DimensionTypeId)
                return false;
            if (ElementOnly != viewset.ElementOnly)
                return false;
            if (CropBoxVisible != viewset.CropBoxVisible)
                return false;
            if (Position != viewset.Position)
                return false;
            if (LookingDirection != viewset.LookingDirection)
                return false;
            if (LevelId != viewset.LevelId)
                return false;
            if (ViewFamily != viewset.ViewFamily)
                return false;
            if (ViewPhase != viewset.ViewPhase)
                return false;
            if (ColumnWidths != viewset.ColumnWidths)
                return false;
            if (X != viewset.X)
                return false;
            if (Y != viewset.Y)
                return false;
            if (FarClip != viewset.FarClip)
                return false;
            if (Tags != viewset.Tags)
                return false;
            if (Rotation != viewset.Rotation)
                return false;
            if (ViewTemplateText != viewset.ViewTemplateText)
                return false;
            if (LookingDirectionText != viewset.LookingDirectionText)
                return false;
            if (LinkViewTemplate != viewset.LinkViewTemplate)
                return false;
            if (SelectedFilter != viewset.SelectedFilter)
                return false;
            if (VIEW_UNDERLAY_ID != viewset.VIEW_UNDERLAY_ID)
                return false;
            if (VIEW_UNDERLAY_TOP_ID != viewset.VIEW_UNDERLAY_TOP_ID)
                return false;
            if (LookingDirectionEnum != viewset.LookingDirectionEnum)
                return false;
            return true;
        }
        /// <summary>
        /// Returns null when no name has been set.
        /// </summary>
        public override string ToString()
        {
            return this.ViewName;
        }
    }
}
