/*
 * Stores one parameter's name, value, unit, group and data type plus three flags, and round-trips
 * them through ISerializable using named members. GetObjectData writes all eight values. The
 * deserializing constructor reads six of them and reads IsEditable and Builtin only when more
 * members are present, so it loads both shorter and full records. EqualTo compares the five text
 * values and the IsShared flag.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace RalneFen.Definitions
{
    [Serializable]
    public class BaselineParameter : ISerializable
    {
        public string ParameterName { get; set; }
        public string ParameterValue { get; set; }
        public string DisplayUnitType { get; set; }
        public string ParameterGroup { get; set; }
        public string ParameterDataType { get; set; }
        public bool IsShared { get; set; }
        public bool IsEditable { get; set; }
        public bool Builtin { get; set; }

        public BaselineParameter()
        {
            ParameterName = null;
            ParameterValue = null;
            DisplayUnitType = null;
            ParameterGroup = null;
            ParameterDataType = null;
            IsShared = false;
            IsEditable = false;
            Builtin = false;
        }

        /// <summary>
        /// A null info returns at once and leaves every property at its default, null or false. A
        /// record with eight members is read in full; a six-member record leaves IsEditable and
        /// Builtin false.
        /// </summary>
        protected BaselineParameter(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            ParameterName = (string)info.GetValue("ParameterName", typeof(string));
            ParameterValue = (string)info.GetValue("ParameterValue", typeof(string));
            DisplayUnitType = (string)info.GetValue("DisplayUnitType", typeof(string));
            ParameterGroup = (string)info.GetValue("ParameterGroup", typeof(string));
            ParameterDataType = (string)info.GetValue("ParameterDataType", typeof(string));
            IsShared = (bool)info.GetValue("IsShared", typeof(bool));
            // Older data holds only the first six values
            if (info.MemberCount > 6)
            {
                IsEditable = (bool)info.GetValue("IsEditable", typeof(bool));
                Builtin = (bool)info.GetValue("Builtin", typeof(bool));
            }
        }

        /// <summary>
        /// Writes eight values under the names the constructor reads, so a record written here
        /// passes the MemberCount &gt; 6 check on load. A null info writes nothing.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            info.AddValue("ParameterName", ParameterName);
            info.AddValue("ParameterValue", ParameterValue);
            info.AddValue("DisplayUnitType", DisplayUnitType);
            info.AddValue("ParameterGroup", ParameterGroup);
            info.AddValue("ParameterDataType", ParameterDataType);
            info.AddValue("IsShared", IsShared);
            info.AddValue("IsEditable", IsEditable);
            info.AddValue("Builtin", Builtin);
        }

        /// <summary>
        /// Returns false for null or for any difference among ParameterName, ParameterValue,
        /// DisplayUnitType, ParameterGroup, ParameterDataType and IsShared. IsEditable and Builtin
        /// are not compared, so two parameters that differ only in those flags count as equal.
        /// Strings compare by value, and two nulls are equal.
        /// </summary>
        public bool EqualTo(BaselineParameter compareParameter)
        {
            if (compareParameter == null)
            {
                return false;
            }
            if (ParameterName != compareParameter.ParameterName
                || ParameterValue != compareParameter.ParameterValue
                || DisplayUnitType != compareParameter.DisplayUnitType
                || ParameterGroup != compareParameter.ParameterGroup
                || ParameterDataType != compareParameter.ParameterDataType
                || IsShared != compareParameter.IsShared)
            {
                return false;
            }
            return true;
        }
    }
}
