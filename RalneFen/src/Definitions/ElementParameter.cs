/*
 * Carries one element parameter (an id, name, unit, group, data type, value and three flags) and
 * round-trips it through ISerializable as nine named members. GetObjectData and the protected
 * constructor use the same names, so a record written by one is read back whole by the other.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace RalneFen.Definitions
{
    [Serializable]
    public class ElementParameter : ISerializable
    {
        public string ParameterId { get; set; }
        public string ParameterName { get; set; }
        public string DisplayUnitType { get; set; }
        public string ParameterGroup { get; set; }
        public string ParameterDataType { get; set; }
        public string ParameterValue { get; set; }
        public bool IsShared { get; set; }
        public bool IsEditable { get; set; }
        public bool Builtin { get; set; }

        /// <summary>
        /// These defaults match what a null-info deserialization leaves behind: null strings and
        /// false flags.
        /// </summary>
        public ElementParameter()
        {
            ParameterId = null;
            ParameterName = null;
            DisplayUnitType = null;
            ParameterGroup = null;
            ParameterDataType = null;
            ParameterValue = null;
            IsShared = false;
            IsEditable = false;
            Builtin = false;
        }

        /// <summary>
        /// Unlike BaselineParameter, this constructor checks no member count. All nine names must
        /// be present, because SerializationInfo.GetValue throws SerializationException for a
        /// missing name. A null info leaves all properties at their defaults.
        /// </summary>
        protected ElementParameter(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            ParameterId = (string)info.GetValue("ParameterId", typeof(string));
            ParameterName = (string)info.GetValue("ParameterName", typeof(string));
            DisplayUnitType = (string)info.GetValue("DisplayUnitType", typeof(string));
            ParameterGroup = (string)info.GetValue("ParameterGroup", typeof(string));
            ParameterDataType = (string)info.GetValue("ParameterDataType", typeof(string));
            ParameterValue = (string)info.GetValue("ParameterValue", typeof(string));
            IsShared = (bool)info.GetValue("IsShared", typeof(bool));
            IsEditable = (bool)info.GetValue("IsEditable", typeof(bool));
            Builtin = (bool)info.GetValue("Builtin", typeof(bool));
        }

        /// <summary>
        /// Writes all nine members, ParameterId included, so a record written here satisfies every
        /// read in the constructor. A null info writes nothing.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            info.AddValue("ParameterId", ParameterId);
            info.AddValue("ParameterName", ParameterName);
            info.AddValue("DisplayUnitType", DisplayUnitType);
            info.AddValue("ParameterGroup", ParameterGroup);
            info.AddValue("ParameterDataType", ParameterDataType);
            info.AddValue("ParameterValue", ParameterValue);
            info.AddValue("IsShared", IsShared);
            info.AddValue("IsEditable", IsEditable);
            info.AddValue("Builtin", Builtin);
        }
    }
}
