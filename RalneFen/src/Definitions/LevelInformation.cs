/*
 * Holds the identifiers, elevation texts and comments of one level and round-trips them through
 * .NET custom serialization. GetObjectData writes each property under a fixed key and the
 * protected constructor reads the same keys back, so the two key lists must stay identical.
 * EqualTo gives a value comparison that is separate from reference equality.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace RalneFen.Definitions
{
    [Serializable]
    public class LevelInformation : ISerializable
    {
        public int IdInstance { get; set; }

        public int IdType { get; set; }

        public string DesignOption { get; set; }

       
        public string Elevation { get; set; }

        public string ElevationName { get; set; }
      

        public string Comments { get; set; }

        public int HostInstanceId { get; set; }

        #region Constructors

        /// <summary>
        /// Sets every property to the value the runtime would give anyway, ints to 0 and strings to
        /// null, so two fresh instances match under EqualTo.
        /// </summary>
        public LevelInformation()
        {

            this.IdInstance = 0;
            this.IdType = 0;
            this.DesignOption = null;
            this.Elevation = null;
            this.ElevationName = null;
            this.Comments = null;
            this.HostInstanceId = 0;
        }

        /// <summary>
        /// The formatter calls this during deserialization. GetValue throws when a key is absent,
        /// so data written without any of these seven keys cannot be read back.
        /// </summary>
        protected LevelInformation(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                return;

            this.IdInstance = (int)info.GetValue("IdInstance", typeof(int));
            this.IdType = (int)info.GetValue("IdType", typeof(int));
            this.DesignOption = (string)info.GetValue("DesignOption", typeof(string));
            this.Elevation = (string)info.GetValue("Elevation", typeof(string));
            this.ElevationName = (string)info.GetValue("ElevationName", typeof(string));
            this.Comments = (string)info.GetValue("Comments", typeof(string));
            this.HostInstanceId = (int)info.GetValue("HostInstanceId", typeof(int));
            
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// The LinkDemand requires the immediate caller to hold serialization formatter permission.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                return;

            info.AddValue("IdInstance", this.IdInstance);
            info.AddValue("IdType", this.IdType);
            info.AddValue("DesignOption", this.DesignOption);
            info.AddValue("Elevation", this.Elevation);
            info.AddValue("ElevationName", this.ElevationName);
            info.AddValue("Comments", this.Comments);
            info.AddValue("HostInstanceId", this.HostInstanceId);
        }
        #endregion

        #region Equal comparables

          /// <summary>
        /// Compares this LevelInformation to another
        /// </summary>
        /// <param name="compareLevel">LevelInformation to compare with</param>
        /// <returns>True if equal</returns>
        public bool EqualTo(LevelInformation compareLevel)
        {

            // A null argument never matches. Otherwise the strings compare by value with ==, so
            // two nulls match but null and an empty string do not. HostInstanceId is not compared,
            // so two levels that differ only in their host still match.
            if (compareLevel == null)
                return false;
            return (this.IdInstance == compareLevel.IdInstance &&
              this.IdType == compareLevel.IdType &&
              this.DesignOption == compareLevel.DesignOption &&
              this.Elevation == compareLevel.Elevation &&
              this.ElevationName == compareLevel.ElevationName &&
              this.Comments == compareLevel.Comments);
        }
        #endregion
    }
}
