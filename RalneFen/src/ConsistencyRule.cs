/*
 * Describes one parameter rule for a category and family, with the parameter's name, type, group
 * and data type plus an Approved flag, and serializes all seven values by hand. The default
 * constructor leaves every string null and Approved false. The deserialization constructor and
 * GetObjectData must use the same seven key names for data to round-trip.
 */
using System;
using System.Runtime.Serialization;

namespace RalneFen
{
    namespace Definitions
    {
        [Serializable()]
        public class ConsistencyRule : ISerializable
        {

            // Member Declarations
            public string CategoryName { get; set; }
            public string FamilyName { get; set; }
            public string ParameterName { get; set; }
            public string ParameterType { get; set; }
            public string ParameterGroup { get; set; }
            public string ParameterDataType { get; set; }
            public bool Approved { get; set; }


            /// <summary>
            /// Constructor
            /// </summary>
            public ConsistencyRule()
            {
                this.CategoryName = null;
                this.FamilyName = null;
                this.ParameterName = null;
                this.ParameterType = null;
                this.ParameterGroup = null;
                this.ParameterDataType = null;
                // A new rule starts unapproved until Approved is set.
                this.Approved = false;
            }


            // Deserialization constructor.
            protected ConsistencyRule(SerializationInfo info, StreamingContext context)
            {
                // Null info leaves every property at its default: strings null and Approved false.
                if (info == null)
                    return;

                // Each key must be present in the stream, because GetValue throws
                // SerializationException for a missing name; a property added here can only be
                // read from data that carries it.
                this.CategoryName = (string)info.GetValue("CategoryName", typeof(string));
                this.FamilyName = (string)info.GetValue("FamilyName", typeof(string));
                this.ParameterName = (string)info.GetValue("ParameterName", typeof(string));
                this.ParameterType = (string)info.GetValue("ParameterType", typeof(string));
                this.ParameterGroup = (string)info.GetValue("ParameterGroup", typeof(string));
                this.ParameterDataType = (string)info.GetValue("ParameterDataType", typeof(string));
                this.Approved = (bool)info.GetValue("Approved", typeof(bool));
            }

            // Serialization function.
            [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]

            public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                // Null info writes nothing and returns quietly rather than throwing.
                if (info == null)
                    return;

                info.AddValue("CategoryName", CategoryName);
                info.AddValue("FamilyName", FamilyName);
                info.AddValue("ParameterName", ParameterName);
                info.AddValue("ParameterType", ParameterType);
                info.AddValue("ParameterGroup", ParameterGroup);
                info.AddValue("ParameterDataType", ParameterDataType);
                info.AddValue("Approved", Approved);
            }
        }
    }
}
