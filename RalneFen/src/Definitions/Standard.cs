/*
 * Standard pairs a StandardName with a private collection of ConsistencyRule objects, which
 * callers fill through AddConsistencyRule and read through GetConsistencyRules. Both values are
 * serialized under their own names through ISerializable, and the protected constructor restores
 * them under the same keys.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace RalneFen.Definitions
{
    [Serializable()]
    public class Standard : ISerializable
    {
        #region properties
        public String StandardName { get; set; }

        private Collection<ConsistencyRule> ConsistencyRules;
        #endregion

        public Standard()
        {
            StandardName = null;
            ConsistencyRules = new Collection<ConsistencyRule>();
        }

        /// <summary>
        /// Appends without checking for duplicates or null.
        /// </summary>
        public void AddConsistencyRule(ConsistencyRule consistencyRule)
        {
            ConsistencyRules.Add(consistencyRule);
        }

        /// <summary>
        /// Returns the collection itself, so edits made by the caller change this standard.
        /// </summary>
        public Collection<ConsistencyRule> GetConsistencyRules
        {
            get { return ConsistencyRules; }
        }

        protected Standard(SerializationInfo info, StreamingContext context)
		{
			if(info == null) return;
			
            StandardName = (String)info.GetValue("StandardName", typeof(String));
			ConsistencyRules = (Collection<ConsistencyRule>)info.GetValue("ConsistencyRules", typeof(Collection<ConsistencyRule>) );
		}

        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if(info == null) return;
			
            info.AddValue("StandardName", StandardName);
            info.AddValue("ConsistencyRules", ConsistencyRules);
		}



    }

    
}
