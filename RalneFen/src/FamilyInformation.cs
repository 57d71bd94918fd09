/*
 * Describes one family with its name, category, an editable flag, three RFA text fields and a
 * collection of ParameterInformation entries, and serializes them by hand. Parameters are added
 * singly or from another collection and read back through GetParameters, which exposes the live
 * collection. Reading accepts data that lacks the three RFA members, while writing always emits
 * all seven values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace RalneFen
{
    namespace Definitions
    {
        [Serializable()]
        public class FamilyInformation : ISerializable
        {
            // List of parameter information
            private Collection<ParameterInformation> Parameters;

            // Publicly declarated variables for Serialization
            public string FamilyName { get; set; }
            public bool Editable { get; set; }
            public string CategoryName { get; set; }
            public string RFAId { get; set; }
            public string RFACreatedBy { get; set; }
            public string RFADatePublished { get; set; }


            /// <summary>
            /// FamilyInformation
            /// </summary>
            public FamilyInformation()
            {
                this.FamilyName = null;
                this.CategoryName = null;
                this.RFAId = null;
                this.RFACreatedBy = null;
                this.RFADatePublished = null;
                this.Editable = false;
                // The collection is created here so AddParameter works on a new instance; the
                // deserialization constructor replaces it with the stored one.
                this.Parameters = new Collection<ParameterInformation>();
            }

            /// <summary>
            /// AddParameter
            /// </summary>
            /// <param name="parameterInformation"></param>
            public void AddParameter(ParameterInformation parameterInformation)
            {
                this.Parameters.Add(parameterInformation);
            }

            /// <summary>
            /// AddParameters
            /// </summary>
            /// <param name="parameterInformation"></param>
            public void AddParameters(Collection<ParameterInformation> parameterInformation)
            {
                // A null collection is ignored. Items are copied over, duplicates included, so the
                // source collection can change afterwards without affecting this one.
                if (parameterInformation == null)
                    return;

                foreach (ParameterInformation parameter in parameterInformation)
                    this.Parameters.Add(parameter);
            }

            /// <summary>
            /// GetParameters
            /// </summary>
            public Collection<ParameterInformation> GetParameters
            {
                get
                {
                    // Returns the internal collection, so callers can add or remove parameters
                    // directly.
                    return this.Parameters;
                }
            }

            // Deserialization constructor.
            /// <summary>
            /// FamilyInformation
            /// </summary>
            /// <param name="info"></param>
            /// <param name="context"></param>
            protected FamilyInformation(SerializationInfo info, StreamingContext context)
            {
                // With null info every field keeps its default and Parameters stays null.
                if (info == null)
                    return;

                this.FamilyName = (string)info.GetValue("FamilyName", typeof(string));
                this.Editable = (bool)info.GetValue("Editable", typeof(bool));
                this.CategoryName = (string)info.GetValue("CategoryName", typeof(string));

                // MemberCount is the number of values in the stream. GetObjectData writes seven,
                // so its own output takes this branch. Data holding only FamilyName, Editable,
                // CategoryName and Parameters skips it and leaves the three RFA fields null. Any
                // count above four enters the branch, and GetValue then throws if one of the RFA
                // names is absent.
                if (info.MemberCount > 4)
                {
                    this.RFAId = (string)info.GetValue("RFAId", typeof(string));
                    this.RFACreatedBy = (string)info.GetValue("RFACreatedBy", typeof(string));
                    this.RFADatePublished = (string)info.GetValue("RFADatePublished", typeof(string));
                }

                // Lookup is by name, so Parameters is found whether or not the RFA values exist.
                this.Parameters = (Collection<ParameterInformation>)info.GetValue("Parameters", typeof(Collection<ParameterInformation>));
            }

            // Serialization function.
            /// <summary>
            /// GetObjectData
            /// </summary>
            /// <param name="info"></param>
            /// <param name="context"></param>
            [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
            public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                if (info == null)
                    return;

                info.AddValue("FamilyName", FamilyName);
                info.AddValue("Editable", Editable);
                info.AddValue("CategoryName", CategoryName);
                // The RFA values are written even when null, which keeps the member count at seven
                // and makes readers take the RFA branch.
                info.AddValue("RFAId", RFAId);
                info.AddValue("RFACreatedBy", RFACreatedBy);
                info.AddValue("RFADatePublished", RFADatePublished);
                info.AddValue("Parameters", Parameters);
            }
        }
    }
}
