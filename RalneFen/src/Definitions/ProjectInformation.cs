/*
 * Holds a project's client, identifiers, revision, baseline and check details together with its
 * components and levels, and round-trips all of it through .NET custom serialization. The two
 * collections are private: callers add through AddComponent and AddLevel and read through
 * GetComponents and GetLevels, which hand out the live collections, not copies. GetObjectData
 * writes each value under a key, and the protected constructor reads the same keys back. The
 * formatter serializes the nested collections together with their elements.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using System.Security.Permissions;

namespace RalneFen.Definitions
{
    [Serializable]
    public class ProjectInformation : ISerializable
    {
        public string ClientId { get; set; }
        public string ClientName { get; set; }
        public int ProjectId { get; set; }
        public string ProjectAddress { get; set; }
        public string ProjectName { get; set; }
        public string ProjectNumber { get; set; }
        public string BaselineId { get; set; }
        public string ProjectRevision { get; set; }
        public string ProjectRevisionDate { get; set; }
        public string ProjectPhase { get; set; }
        public string BaselineDescription { get; set; }
        public string BaselineDate { get; set; }
        public string DateChecked { get; set; }
        public string CheckType { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// The default constructor creates this empty, and deserialization replaces it with the
        /// stored collection. AddComponent and GetComponents work on it directly.
        /// </summary>
        private Collection<ComponentInformation> Components;
        /// <summary>
        /// Holds LevelInformation items, which write themselves through their own ISerializable
        /// implementation when this object is serialized.
        /// </summary>
        private Collection<LevelInformation> Levels;

        #region Constructors

        /// <summary>
        /// Sets all text fields to null and ProjectId to 0, and creates both collections so
        /// AddComponent and AddLevel work immediately.
        /// </summary>
        public ProjectInformation()
        {

            this.ClientId = null;
            this.ClientName = null;
            this.ProjectId = 0;
            this.ProjectAddress = null;
            this.ProjectName = null;
            this.ProjectNumber = null;
            this.BaselineId = null;
            this.ProjectRevision = null;
            this.ProjectRevisionDate = null;
            this.ProjectPhase = null;
            this.BaselineDescription = null;
            this.BaselineDate = null;
            this.DateChecked = null;
            this.CheckType = null;
            this.Comments = null;
            this.Components = new Collection<ComponentInformation>();
            this.Levels = new Collection<LevelInformation>();
        }

        /// <summary>
        /// Restores every field from the keys written by GetObjectData. GetValue throws on a
        /// missing key, so both methods must list the same names. If info is null the method
        /// returns before the collections are assigned, so they stay null.
        /// </summary>
        protected ProjectInformation(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                return;
           
                this.ClientId =  (string)info.GetValue("ClientId", typeof(string));
                this.ClientName =  (string)info.GetValue("ClientName", typeof(string));
                this.ProjectId =  (int)info.GetValue("ProjectId", typeof(int));
                this.ProjectAddress =  (string)info.GetValue("ProjectAddress", typeof(string));
                this.ProjectName =  (string)info.GetValue("ProjectName", typeof(string));
                this.ProjectNumber =  (string)info.GetValue("ProjectNumber", typeof(string));
                this.BaselineId =  (string)info.GetValue("BaselineId", typeof(string));
                this.ProjectRevision =  (string)info.GetValue("ProjectRevision", typeof(string));
                this.ProjectRevisionDate =  (string)info.GetValue("ProjectRevisionDate", typeof(string));
                // The stored key is "Projectfase", not the property name. GetObjectData writes the
                // same key, and changing one without the other makes existing data unreadable.
                this.ProjectPhase = (string)info.GetValue("Projectfase", typeof(string));
                this.BaselineDescription =  (string)info.GetValue("BaselineDescription", typeof(string));
                this.BaselineDate =  (string)info.GetValue("BaselineDate", typeof(string));
                this.DateChecked =  (string)info.GetValue("DateChecked", typeof(string));
                this.CheckType =  (string)info.GetValue("CheckType", typeof(string));
                this.Comments =  (string)info.GetValue("Comments", typeof(string));
                // The formatter returns the collections as whole objects. The default constructor
                // does not run on this path, so these are the only collections the instance gets.
                this.Components = (Collection<ComponentInformation>)info.GetValue("Components", typeof(Collection<ComponentInformation>));
                this.Levels = (Collection<LevelInformation>)info.GetValue("Levels", typeof(Collection<LevelInformation>));
          
      
                
        }
        #endregion

        /// <summary>
        /// Appends to the private collection without checks, so null entries and duplicates are
        /// kept.
        /// </summary>
        public void AddComponent(ComponentInformation componentInformation)
        {
            this.Components.Add(componentInformation);
        }

        public void AddLevel(LevelInformation levelInformation)
        {
            this.Levels.Add(levelInformation);
        }
       

        /// <summary>
        /// Returns the same collection instance held internally, so items added or removed through
        /// it change this project and what gets serialized.
        /// </summary>
        public Collection<ComponentInformation> GetComponents
        {
            get
            {
                return this.Components;
            }
        }

        public Collection<LevelInformation> GetLevels
        {
            get
            {
                return this.Levels;
            }
        }

        #region ISerializable Members
        /// <summary>
        /// Writes seventeen keys. The LinkDemand requires the immediate caller to hold
        /// serialization formatter permission.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                return;

            info.AddValue("ClientId", this.ClientId);
            info.AddValue("ClientName", this.ClientName);
            info.AddValue("ProjectId", this.ProjectId);
            info.AddValue("ProjectAddress", this.ProjectAddress);
            info.AddValue("ProjectName", this.ProjectName);
            info.AddValue("ProjectNumber", this.ProjectNumber);
            info.AddValue("BaselineId", this.BaselineId);
            info.AddValue("ProjectRevision", this.ProjectRevision);
            info.AddValue("ProjectRevisionDate", this.ProjectRevisionDate);
            info.AddValue("Projectfase", this.ProjectPhase);
            info.AddValue("BaselineDescription", this.BaselineDescription);
            info.AddValue("BaselineDate", this.BaselineDate);
            info.AddValue("DateChecked", this.DateChecked);
            info.AddValue("CheckType", this.CheckType);
            info.AddValue("Comments", this.Comments);
            info.AddValue("Components", this.Components);
            info.AddValue("Levels", this.Levels);
        }
        #endregion
    }
}
