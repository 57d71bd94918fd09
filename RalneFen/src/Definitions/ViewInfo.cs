/*
 * Full description of a view placed on a sheet: identity, source element, size and position, line
 * and index numbers, sheet details, viewport, rotation, visibility flags, phase, template and
 * direction text. It serializes through `ISerializable`. `GetObjectData` always writes all 22
 * named values in a fixed order. The protected constructor always reads the first twelve, then
 * reads each later one only when `MemberCount` is large enough, so data holding fewer members
 * still loads and leaves the rest at their type defaults.
 */
using System;
using System.Runtime.Serialization;

namespace RalneFen.Definitions
{
    [Serializable]
    public class ViewInfo : ISerializable
    {
        public int ViewId { get; set; }
        public int SourceElementId { get; set; }
        public string ViewName { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public int LineNumber { get; set; }
        public int IndexNumber { get; set; }
        public int SheetNumber { get; set; }
        public string SheetName { get; set; }
        public string SheetGroup { get; set; }
        public int ViewPortId { get; set; }
        public int Rotation { get; set; }
        public string HideInfo { get; set; }
        public bool Fixed { get; set; }
        public int ViewPhase { get; set; }
        public string ViewTemplateName { get; set; }
        public string DirectionTitle { get; set; }
        public string DirectionTitleEnum { get; set; }
        public string AssignedSheet { get; set; }
        public string SourceType { get; set; }


        public ViewInfo()
        {
            // -99999 marks a position that has not been set. The same value is passed in by the
            // shorter constructor.
            this.Left = -99999;
            this.Top = -99999;
            this.Height = 0;
            this.Width = 0;
            this.ViewId = 0;
            this.ViewName = null;
            this.LineNumber = 0;
            this.IndexNumber = 0;
            this.SheetNumber = 0;
            this.SheetName = null;
            this.SheetGroup = null;
            this.ViewPortId = 0;
            this.Rotation = 0;
            this.HideInfo = null;
            this.Fixed = false;
            this.ViewPhase = 0;
            this.ViewTemplateName = null;
            this.DirectionTitle = null;
            this.DirectionTitleEnum = null;
            this.AssignedSheet = null;
            this.SourceElementId = 0;
            this.SourceType = null;
        }
        /// <summary>
        /// For callers that have no position: forwards every argument and supplies -99999 for both
        /// left and top.
        /// </summary>
        public ViewInfo(int viewId, int sourceElementId, string viewName, double height, double width, int lineNumber,
                        int indexNumber, int sheetNumber, string sheetName, string sheetGroup, int viewPortId, int rotation,
                        string hideInfo, bool @fixed, int viewPhase, string viewTemplateName, string directionTitle, string directionTitleEnum)
            : this(viewId, sourceElementId, viewName, -99999, -99999, height, width, lineNumber, indexNumber, sheetNumber, sheetName, sheetGroup, viewPortId, rotation, hideInfo, @fixed, viewPhase, viewTemplateName, directionTitle, directionTitleEnum)
        { }
        /// <summary>
        /// `AssignedSheet` and `SourceType` are not parameters here, so they stay null.
        /// </summary>
        public ViewInfo(int viewId, int sourceElementId, string viewName, double left, double top, double height, double width, int lineNumber,
                        int indexNumber, int sheetNumber, string sheetName, string sheetGroup, int viewPortId, int rotation,
                        string hideInfo, bool @fixed, int viewPhase, string viewTemplateName, string directionTitle, string directionTitleEnum)
        {
            this.ViewId = viewId;
            this.ViewName = viewName;
            this.Left = left;
            this.Top = top;
            this.Height = height;
            this.Width = width;
            this.LineNumber = lineNumber;
            this.IndexNumber = indexNumber;
            this.SheetNumber = sheetNumber;
            this.SheetName = sheetName;
            this.SheetGroup = sheetGroup;
            this.ViewPortId = viewPortId;
            this.Rotation = rotation;
            this.HideInfo = hideInfo;
            this.Fixed = @fixed;
            this.ViewPhase = viewPhase;
            this.ViewTemplateName = viewTemplateName;
            this.DirectionTitle = directionTitle;
            this.SourceElementId = sourceElementId;
            this.DirectionTitleEnum = directionTitleEnum;
        }

        /// <summary>
        /// This constructor does not chain to the parameterless one, so members it skips keep type
        /// defaults: Left and Top become 0, not -99999, including when `info` is null. The first
        /// twelve keys are required, because `GetValue` throws on a missing name.
        /// </summary>
        protected ViewInfo(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            ViewId = (int)info.GetValue("ViewId", typeof(int));
            ViewName = (string)info.GetValue("ViewName", typeof(string));
            LineNumber = (int)info.GetValue("LineNumber", typeof(int));
            IndexNumber = (int)info.GetValue("IndexNumber", typeof(int));
            SheetNumber = (int)info.GetValue("SheetNumber", typeof(int));
            SheetName = (string)info.GetValue("SheetName", typeof(string));
            SheetGroup = (string)info.GetValue("SheetGroup", typeof(string));
            ViewPortId = (int)info.GetValue("ViewPortId", typeof(int));
            Height = (double)info.GetValue("Height", typeof(double));
            Width = (double)info.GetValue("Width", typeof(double));
            Left = (double)info.GetValue("Left", typeof(double));
            Top = (double)info.GetValue("Top", typeof(double));

            // The Nth value written by `GetObjectData` is read only when `MemberCount` is above
            // N-1. Rotation is the 13th, hence 12. For example, a count of 15 reads Rotation,
            // HideInfo and Fixed and skips the seven values after them, and a full count of 22
            // reads everything.
            if (info.MemberCount > 12)
            {
                this.Rotation = (int)info.GetValue("Rotation", typeof(int));
            }
            if (info.MemberCount > 13)
            {
                this.HideInfo = (string)info.GetValue("HideInfo", typeof(string));
            }
            if (info.MemberCount > 14)
            {
                this.Fixed = (bool)info.GetValue("Fixed", typeof(bool));
            }
            if (info.MemberCount > 15)
            {
                this.ViewPhase = (int)info.GetValue("ViewPhase", typeof(int));
            }
            if (info.MemberCount > 16)
            {
                this.ViewTemplateName = (string)info.GetValue("ViewTemplateName", typeof(string));
            }
            if (info.MemberCount > 17)
            {
                this.DirectionTitle = (string)info.GetValue("DirectionTitle", typeof(string));
            }
            if (info.MemberCount > 18)
            {
                this.AssignedSheet = (string)info.GetValue("AssignedSheet", typeof(string));
            }
            if (info.MemberCount > 19)
            {
                this.SourceElementId = (int)info.GetValue("SourceElementId", typeof(int));
            }
            if (info.MemberCount > 20)
            {
                this.SourceType = (string)info.GetValue("SourceType", typeof(string));
            }
            // DirectionTitleEnum is the 22nd and last value written, so only a complete set of 22
            // loads it.
            if (info.MemberCount > 21)
            {
                this.DirectionTitleEnum = (string)info.GetValue("DirectionTitleEnum", typeof(string));
            }
        }

        /// <summary>
        /// The write order lines up with the count thresholds in the constructor. A new member must
        /// be appended at the end with its own threshold, or data with fewer members would read it
        /// under the wrong gate.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            info.AddValue("ViewId", ViewId);
            info.AddValue("ViewName", ViewName);
            info.AddValue("LineNumber", LineNumber);
            info.AddValue("IndexNumber", IndexNumber);
            info.AddValue("SheetNumber", SheetNumber);
            info.AddValue("SheetName", SheetName);
            info.AddValue("SheetGroup", SheetGroup);
            info.AddValue("ViewPortId", ViewPortId);
            info.AddValue("Height", Height);
            info.AddValue("Width", Width);
            info.AddValue("Left", Left);
            info.AddValue("Top", Top);
            info.AddValue("Rotation", Rotation);
            info.AddValue("HideInfo", HideInfo);
            info.AddValue("Fixed", Fixed);
            info.AddValue("ViewPhase", ViewPhase);
            info.AddValue("ViewTemplateName", ViewTemplateName);
            info.AddValue("DirectionTitle", DirectionTitle);
            info.AddValue("AssignedSheet", AssignedSheet);
            info.AddValue("SourceElementId", SourceElementId);
            info.AddValue("SourceType", SourceType);
            info.AddValue("DirectionTitleEnum", DirectionTitleEnum);
        }

        /// <summary>
        /// For example, name "Level 1" with id 42 gives "View Level 1 (42)".
        /// </summary>
        public override string ToString()
        {
            return String.Format("View {0} ({1})", ViewName, ViewId);
        }
    }
}
