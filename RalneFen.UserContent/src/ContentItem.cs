using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalneFen.Definitions;

namespace RalneFen.UserContent
{
    /// <summary>
    /// One item of the user's content library (a family type, group or family container): what the
    /// search index holds of it, and the files it brings (relative to the library root). Saved as JSON
    /// (&lt;Id&gt;.tmci) under GetTCMISubPath().
    /// </summary>
    public class ContentItem
    {
        public ContentItem()
        {
            Id = Guid.NewGuid().ToString();
        }

        public string Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public string TypeName { get; set; } = string.Empty;
        public RalneFenContentType ContentType { get; set; }
        public string Description { get; set; } = string.Empty;
        public string SearchKeys { get; set; } = string.Empty;
        public string UserSearchKeys { get; set; } = string.Empty;
        public string StandardName { get; set; } = string.Empty;
        public string RevitCategory { get; set; } = string.Empty;
        public string RevitVersion { get; set; } = string.Empty;
        public string Classification { get; set; } = string.Empty;
        public DateTime ContentDate { get; set; }
        public bool IsUserDefined { get; set; }
        public string ImageName { get; set; } = string.Empty;
        public string FamilyContainerPath { get; set; } = string.Empty;
        public List<string> LinkedFiles { get; set; } = new List<string>();

        /// <summary>
        /// Folder of the item's files below the library root: standard\category.
        /// </summary>
        public string GetItemSubPath()
        {
            return Path.Combine(ToFolderName(StandardName), ToFolderName(RevitCategory));
        }

        /// <summary>
        /// Folder of the item's data file: the item folder per Revit version.
        /// </summary>
        public string GetTCMISubPath()
        {
            return Path.Combine(GetItemSubPath(), ToFolderName(RevitVersion));
        }

        /// <summary>
        /// A copy with the same id and its own list of linked files.
        /// </summary>
        public ContentItem CloneValues()
        {
            ContentItem clone = (ContentItem)MemberwiseClone();
            clone.LinkedFiles = LinkedFiles != null ? new List<string>(LinkedFiles) : null;
            return clone;
        }

        private static string ToFolderName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "_";
            }

            char[] invalid = Path.GetInvalidFileNameChars();
            return new string(name.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }
    }
}
