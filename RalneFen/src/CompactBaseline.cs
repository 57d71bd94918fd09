/*
 * Holds a baseline identified by client, project and baseline id, together with its list of
 * BaselineElement items, and serializes itself by hand through ISerializable. Elements is filled
 * only through AddElement or by deserialization. GetElements hands out that same list, so a caller
 * that changes it changes the baseline. EqualTo judges two baselines by their three ids alone.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalneFen
{
    namespace Definitions
    {
        [Serializable()]
        public class CompactBaseline : ISerializable
        {
            // Member Declarations
            private List<BaselineElement> Elements;
            public string ClientId { get; set; }
            public int ProjectId { get; set; }
            public string BaselineId { get; set; }

            /// <summary>
            /// Constructor
            /// </summary>
            public CompactBaseline()
            {
                this.ClientId = null;
                this.ProjectId = 0;
                this.BaselineId = null;
                // The default constructor creates an empty list so AddElement works at once; the
                // deserialization constructor takes the list from the stream instead.
                this.Elements = new List<BaselineElement>();
            }

            /// <summary>
            /// Get Elements
            /// </summary>
            public List<BaselineElement> GetElements
            {
                // Returns the live list, not a copy.
                get { return this.Elements; }
            }

            /// <summary>
            /// Add Element
            /// </summary>
            /// <param name="baselineElement"></param>
            public void AddElement(BaselineElement baselineElement)
            {
                this.Elements.Add(baselineElement);
            }

            // Deserialization constructor.
            protected CompactBaseline(SerializationInfo info, StreamingContext context)
            {
                // With null info the constructor returns early, leaving ClientId and BaselineId
                // null, ProjectId zero and Elements null, since only the default constructor
                // creates the list.
                if (info == null)
                    return;

                // The key names read here must match those written in GetObjectData exactly;
                // GetValue throws SerializationException when a name is missing, so renaming one
                // side stops data already written from being read.
                this.ClientId = (string)info.GetValue("ClientId", typeof(string));
                this.ProjectId = (int)info.GetValue("ProjectId", typeof(int));
                this.BaselineId = (string)info.GetValue("BaselineId", typeof(string));
                this.Elements = (List<BaselineElement>)info.GetValue("Elements", typeof(List<BaselineElement>));
            }


            // Serialization function.
            [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]

            public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                if (info == null)
                    return;

                info.AddValue("ClientId", ClientId);
                info.AddValue("ProjectId", ProjectId);
                info.AddValue("BaselineId", BaselineId);
                // The list is added as one object graph, so the formatter needs BaselineElement to
                // be serializable as well.
                info.AddValue("Elements", Elements);
            }

            /// <summary>
            /// EqualTo
            /// </summary>
            /// <param name="compareBaseline"></param>
            /// <returns></returns>
            public bool EqualTo(CompactBaseline compareBaseline)
            {
                // A null argument counts as unequal rather than throwing.
                if (compareBaseline == null)
                    return false;

                // String != compares by value and ordinally, so two null ids are equal and ids
                // differing only in case are not.
                if (this.ClientId != compareBaseline.ClientId)
                    return false;
                if (this.ProjectId != compareBaseline.ProjectId)
                    return false;
                if (this.BaselineId != compareBaseline.BaselineId)
                    return false;

                // Elements are never compared: two baselines with the same three ids but different
                // element lists still return true.
                return true;
            }
        }
    }
}
