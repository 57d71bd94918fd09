/*
 * A sheet with its number, name, title block id and design phase, owning a list of views. It
 * serializes itself through `ISerializable`, writing named values in `GetObjectData` and reading
 * them back under the same keys in the protected constructor. Views enter only through `AddViews`,
 * and `GetViews` exposes that same list.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace RalneFen.Definitions
{
    [Serializable]
    public class TPSheet : ISerializable
    {
        /// <summary>
        /// The parameterless constructor creates this as an empty collection. The deserializing
        /// constructor replaces it with the stored one, or leaves it null when `info` is null.
        /// </summary>
        private Collection<TPView> _Views;

        public string SheetNumber { get; set; }
        public string SheetName { get; set; }
        public int TitleblockId { get; set; }
        public string DesignPhase { get; set; }

        public TPSheet()
        {
            SheetNumber = null;
            SheetName = null;
            TitleblockId = 0;
            DesignPhase = null;
            _Views = new Collection<TPView>();
        }

        /// <summary>
        /// Every key must be present, because `GetValue` throws on a missing name. The id is read
        /// under "TitleBlockId", whose casing differs from the property name but matches what
        /// `GetObjectData` writes.
        /// </summary>
        protected TPSheet(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            SheetNumber = (string)info.GetValue("SheetNumber", typeof(string));
            SheetName = (string)info.GetValue("SheetName", typeof(string));
            TitleblockId = (int)info.GetValue("TitleBlockId", typeof(int));
            DesignPhase = (string)info.GetValue("DesignPhase", typeof(string));
            _Views = (Collection<TPView>)info.GetValue("Views", typeof(Collection<TPView>));
        }

        /// <summary>
        /// Appends views in the order given and keeps duplicates. A null argument adds nothing.
        /// </summary>
        public void AddViews(Collection<TPView> views)
        {
            if (views == null)
            {
                return;
            }
            foreach (TPView view in views)
            {
                _Views.Add(view);
            }
            return;
        }

        /// <summary>
        /// Returns the live collection, not a copy, so changes made by callers change the sheet.
        /// </summary>
        public Collection<TPView> GetViews
        {
            get
            {
                return _Views;
            }
        }

        /// <summary>
        /// The key names written here must stay identical to those read in the protected
        /// constructor.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            info.AddValue("SheetNumber", SheetNumber);
            info.AddValue("SheetName", SheetName);
            info.AddValue("TitleBlockId", TitleblockId);
            info.AddValue("DesignPhase", DesignPhase);
            info.AddValue("Views", _Views);
        }
    }
}
