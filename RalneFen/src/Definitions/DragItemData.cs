/*
 * Describes one item placed in a row, with its source, view template, direction key, parameter,
 * rotation and X/Y position. Items compare by value across all seven fields, and the static
 * `NullValue` instance is the placeholder that `RowData` counts as an empty slot. `DirectionTitle`
 * and `ToString` turn the stored direction key into display text through the shared `Translate`
 * delegate, so that delegate must be assigned first.
 */
using System;

namespace RalneFen.Definitions
{
    [Serializable]
    public class DragItemData
    {
        public string SourceType { get; set; }
        public string ViewTemplateName { get; set; }
        public string DirectionTitleEnum { get; set; }
        /// <summary>
        /// Shared by every instance, and invoked without a null check. `DirectionTitle`, and
        /// therefore `ToString`, throw a `NullReferenceException` until this delegate has been
        /// assigned.
        /// </summary>
        public static Func<string, string> Translate;
        public string DirectionTitle()
        {
            return Translate(this.DirectionTitleEnum);
        }
        public string ParameterName { get; set; }
        public int Rotation { get; set; }
        public double X { get; set; }
        public double Y { get; set; }

        public DragItemData() { }
        public DragItemData(string sourceType, string viewTemplateName, string directionTitleEnum, string parameterName, int rotation, double x, double y)
        {
            this.SourceType = sourceType;
            this.ViewTemplateName = viewTemplateName;
            this.DirectionTitleEnum = directionTitleEnum;
            this.ParameterName = parameterName;
            this.Rotation = rotation;
            this.X = x;
            this.Y = y;
        }

        #region .: Equals :.
        /// <summary>
        /// Value equality over all seven fields. Strings use ordinal content comparison, so "A" and
        /// "a" differ. Doubles are compared exactly, so an X of 0.1 + 0.2 does not equal an X of
        /// 0.3.
        /// </summary>
        public override bool Equals(object obj)
        {
            // check Object for equality
            var data = obj as DragItemData;
            if (data == null)
                return false;

            // check properties
            if (this.SourceType != data.SourceType)
                return false;
            if (this.ViewTemplateName != data.ViewTemplateName)
                return false;
            if (this.DirectionTitleEnum != data.DirectionTitleEnum)
                return false;
            if (this.ParameterName != data.ParameterName)
                return false;
            if (this.X != data.X)
                return false;
            if (this.Y != data.Y)
                return false;
            if (this.Rotation != data.Rotation)
                return false;
            return true;
        }
        /// <summary>
        /// XORs the hashes of all seven fields, so items that are equal by `Equals` get the same
        /// hash. All four strings are dereferenced, so each must be non-null here.
        /// </summary>
        public override int GetHashCode()
        {
            return SourceType.GetHashCode() ^
                ViewTemplateName.GetHashCode() ^
                DirectionTitleEnum.GetHashCode() ^
                ParameterName.GetHashCode() ^
                X.GetHashCode() ^
                Y.GetHashCode() ^
                Rotation.GetHashCode();
        }
        /// <summary>
        /// Both null, or the same instance, gives true before any field is read.
        /// </summary>
        public static bool operator ==(DragItemData a, DragItemData b)
        {
            // if both are null, or both are same instance, return true.
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            // if one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            // return true if the fields match:
            return a.Equals(b);
        }
        public static bool operator !=(DragItemData a, DragItemData b)
        {
            return !(a == b);
        }
        #endregion .: Equals :.

        public override string ToString()
        {
            // Arguments are placed out of order. For example, SourceType "S", template "T" and a
            // translated title "North" give "S - T, North".
            return string.Format("{2} - {0}, {1}", this.ViewTemplateName, DirectionTitle(), this.SourceType);
        }

        /// <summary>
        /// The all-null placeholder that `RowData.ToString` compares against with `==`. Because the
        /// strings are null, calling `GetHashCode` or `ToString` on it (with the shown delegate
        /// use) cannot be relied on.
        /// </summary>
        public static DragItemData NullValue = new DragItemData(null, null, null, null, 0, 0, 0);
    }
}
