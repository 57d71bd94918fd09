/*
 * Serializable family record with a name, a category and three RFA fields, owning a collection of
 * BaselineFamilyType entries filled through AddFamilyType. The reading constructor accepts streams
 * with or without the RFA fields, and EqualTo compares only the name and category.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace RalneFen.Definitions
{
    [Serializable()]
    public class BaselineFamily : ISerializable
    {
        public string FamilyName { get; set; }

        public string FamilyCategory { get; set; }

        public string RFAId { get; set; }

        public string RFADatePublished { get; set; }

        public string RFACreatedBy { get; set; }

        /// <summary>
        /// Exposed unchanged through GetFamilyTypes, so items added through that property are
        /// serialized too.
        /// </summary>
        private Collection<BaselineFamilyType> FamilyTypes;


        public BaselineFamily()
        {
            FamilyName = null;
            FamilyCategory = null;
            RFAId = null;
            RFACreatedBy = null;
            RFADatePublished = null;
            FamilyTypes = new Collection<BaselineFamilyType>();
        }

        public void AddFamilyType(BaselineFamilyType baselineFamilyType)
        {
            FamilyTypes.Add(baselineFamilyType);
        }

        public Collection<BaselineFamilyType> GetFamilyTypes
        {
            get { return FamilyTypes; }

        }

        /// <summary>
        /// A stream with more than three members is taken to hold the RFA fields. A stream with
        /// three holds only the name, category and FamilyTypes, and the RFA properties stay null.
        /// FamilyTypes is read in both cases.
        /// </summary>
        protected BaselineFamily(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }

            FamilyName = (string)info.GetValue("FamilyName", typeof(string));
            FamilyCategory = (string)info.GetValue("FamilyCategory", typeof(string));
            if (info.MemberCount > 3)
            {
                RFAId = (string)info.GetValue("RFAId", typeof(string));
                RFACreatedBy = (string)info.GetValue("RFACreatedBy", typeof(string));
                RFADatePublished = (string)info.GetValue("RFADatePublished", typeof(string));
            }
            FamilyTypes = (Collection<BaselineFamilyType>)info.GetValue("FamilyTypes", typeof(Collection<BaselineFamilyType>));
        }
        /// <summary>
        /// Writes six members, so streams written here take the RFA branch when read back.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            info.AddValue("FamilyName", FamilyName);
            info.AddValue("FamilyCategory", FamilyCategory);
            info.AddValue("RFAId", RFAId);
            info.AddValue("RFACreatedBy", RFACreatedBy);
            info.AddValue("RFADatePublished", RFADatePublished);
            info.AddValue("FamilyTypes", FamilyTypes);
        }
        /// <summary>
        /// RFA fields and family types are ignored, so two families with the same name and category
        /// but different types compare as equal. A null argument gives false.
        /// </summary>
        public bool EqualTo(BaselineFamily compareFamily)
        {
            if (compareFamily == null)
            {
                return false;
            }

            if (FamilyName != compareFamily.FamilyName)
            {
                return false;
            }
            if (FamilyCategory != compareFamily.FamilyCategory)
            {
                return false;
            }



            return true;
        }
    }
}
