/*
 * Holds one parameter's name, text value, unit, type, group, data type, discipline, comments and
 * shared and editable flags, and round-trips them through .NET custom serialization. GetObjectData
 * writes each property under a key equal to its name, and the protected constructor reads the same
 * ten keys back. A property added to the class is only persisted if it is added to both.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace RalneFen.Definitions
{
    [Serializable]
    public class ParameterInformation : ISerializable
    {
        public string ParameterName { get; set; }

        public string ParameterValue { get; set; }

        public string DisplayUnitType { get; set; }

        public string ParameterType { get; set; }

        public string ParameterGroup { get; set; }

        public string ParameterDataType { get; set; }

        public string Comments { get; set; }

        public string Discipline { get; set; }

        public bool IsShared { get; set; }

        public bool IsEditable { get; set; }

        #region Constructors

        /// <summary>
        /// Sets all ten properties to the values the runtime would give anyway, null strings and
        /// false flags, so a new parameter is neither shared nor editable until set.
        /// </summary>
        public ParameterInformation()
        {
            this.ParameterName = null;
            this.ParameterValue = null;
            this.DisplayUnitType = null;
            this.ParameterType = null;
            this.ParameterGroup = null;
            this.ParameterDataType = null;
            this.Comments = null;
            this.Discipline = null;
            this.IsShared = false;
            this.IsEditable = false;

        }

        /// <summary>
        /// The formatter calls this when deserializing. Each GetValue throws if its key is absent,
        /// so data lacking any of the ten keys cannot be restored. A null info leaves every
        /// property at its default.
        /// </summary>
        protected ParameterInformation(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                return;

            this.ParameterName = (string)info.GetValue("ParameterName", typeof(string));
            this.ParameterValue = (string)info.GetValue("ParameterValue", typeof(string));
            this.DisplayUnitType = (string)info.GetValue("DisplayUnitType", typeof(string));
            this.ParameterType = (string)info.GetValue("ParameterType", typeof(string));
            this.ParameterGroup = (string)info.GetValue("ParameterGroup", typeof(string));
            this.ParameterDataType = (string)info.GetValue("ParameterDataType", typeof(string));
            this.Comments = (string)info.GetValue("Comments", typeof(string));
            this.Discipline = (string)info.GetValue("Discipline", typeof(string));
            this.IsShared = (bool)info.GetValue("IsShared", typeof(bool));
            this.IsEditable = (bool)info.GetValue("IsEditable", typeof(bool));
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// The LinkDemand limits direct callers to code holding serialization formatter permission.
        /// The method is virtual, so a derived class can override it to write its own data.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                return;

            info.AddValue("ParameterName", this.ParameterName);
            info.AddValue("ParameterValue", this.ParameterValue);
            info.AddValue("DisplayUnitType", this.DisplayUnitType);
            info.AddValue("ParameterType", this.ParameterType);
            info.AddValue("ParameterGroup", this.ParameterGroup);
            info.AddValue("ParameterDataType", this.ParameterDataType);
            info.AddValue("Comments", this.Comments);
            info.AddValue("Discipline", this.Discipline);
            info.AddValue("IsShared", this.IsShared);
            info.AddValue("IsEditable", this.IsEditable);
        }
        #endregion
    }
}
