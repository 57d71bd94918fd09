/*
 * Holds a client id, a standard name and a collection of FamilyInformation entries, serialized by
 * hand under three keys. AddFamily keeps family names unique by skipping any entry whose
 * FamilyName is already present. GetFamilies returns the underlying collection itself, so entries
 * added through it bypass that check.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace RalneFen
{
    namespace Definitions
    {
        [Serializable()]
        public class FamilyList : ISerializable
        {
            private Collection<FamilyInformation> Families;

            // Publicly declarated variables
            public string ClientId { get; set; }
            public string StandardName { get; set; }

            /// <summary>
            /// FamilyList
            /// </summary>
            public FamilyList()
            {
                this.ClientId = null;
                this.StandardName = null;
                // Starts empty; only the deserialization constructor replaces it.
                this.Families = new Collection<FamilyInformation>();
            }
            /// <summary>
            /// AddFamily
            /// </summary>
            /// <param name="familyInformation"></param>
            public void AddFamily(FamilyInformation familyInformation)
            {
                // The lookup compares FamilyName with ordinal string equality, so names differing
                // only in case are both kept and two null names count as the same. When a match
                // exists, the new entry is dropped silently and the existing one is left
                // untouched: adding "Door" twice leaves one entry, the first.
                if (Families.Where(fi => fi.FamilyName == familyInformation.FamilyName).FirstOrDefault() != null)
                {
                    if (Families.Where(fi => fi.FamilyName == familyInformation.FamilyName).FirstOrDefault() != null)
                        if (familyInformation != null)
                            return;
                }
                else
                {
                    // Reached only when no entry has the same name; the entry is appended at the
                    // end.
                    this.Families.Add(familyInformation);
                }
            }
            /// <summary>
            /// GetFamilies
            /// </summary>
            public Collection<FamilyInformation> GetFamilies
            {
                get
                {
                    // Adding through this returned collection skips the duplicate-name check in
                    // AddFamily.
                    return this.Families;
                }
            }
            // Deserialization constructor.
            /// <summary>
            /// FamilyList
            /// </summary>
            /// <param name="info"></param>
            /// <param name="context"></param>
            protected FamilyList(SerializationInfo info, StreamingContext context)
            {
                // Null info leaves ClientId, StandardName and Families all null.
                if (info == null)
                    return;

                this.ClientId = (string)info.GetValue("ClientId", typeof(string));
                this.StandardName = (string)info.GetValue("StandardName", typeof(string));
                // The stored collection is taken as it is, so any duplicate names it carries are
                // not removed.
                this.Families = (Collection<FamilyInformation>)info.GetValue("Families", typeof(Collection<FamilyInformation>));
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

                info.AddValue("ClientId", ClientId);
                info.AddValue("StandardName", StandardName);
                info.AddValue("Families", Families);
            }
        }
    }
}
