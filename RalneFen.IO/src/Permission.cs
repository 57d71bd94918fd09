using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace RalneFen.IO
{
    /// <summary>
    /// Folder rights of the current user, used when folders are created.
    /// </summary>
    public static class Permission
    {
        /// <summary>
        /// Checks if the current user may create a folder in dirInfo.
        /// </summary>
        public static bool CanCreateFolder(DirectoryInfo dirInfo)
        {
            return HasRight(dirInfo, FileSystemRights.CreateDirectories);
        }

        /// <summary>
        /// Checks if the current user may write files in dirInfo.
        /// </summary>
        public static bool CanWrite(DirectoryInfo dirInfo)
        {
            return HasRight(dirInfo, FileSystemRights.WriteData);
        }

        /// <summary>
        /// Checks the folder's access rules for the current user and its groups; a deny rule wins over an allow rule.
        /// </summary>
        private static bool HasRight(DirectoryInfo dirInfo, FileSystemRights right)
        {
            bool allow = false, deny = false;
            try
            {
                AuthorizationRuleCollection rules = dirInfo.GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier));
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                foreach (FileSystemAccessRule rule in rules)
                {
                    if ((rule.FileSystemRights & right) == 0)
                        continue;
                    if (!rule.IdentityReference.Equals(identity.User) && !identity.Groups.Contains(rule.IdentityReference))
                        continue;
                    if (rule.AccessControlType == AccessControlType.Deny)
                        deny = true;
                    else
                        allow = true;
                }
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (PlatformNotSupportedException)
            {
                // No access rules on this platform: the read-only flag tells if the folder is writable.
                return (dirInfo.Attributes & FileAttributes.ReadOnly) == 0;
            }
            return allow && !deny;
        }

        /// <summary>
        /// Security for a new folder in parent: full control for all users, passed on to its files and
        /// folders; the rules inherited from parent still apply.
        /// </summary>
        public static DirectorySecurity GetWriteAccessSecurity(DirectoryInfo parent)
        {
            DirectorySecurity security = new DirectorySecurity();
            security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null),
                FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None, AccessControlType.Allow));
            return security;
        }
    }
}
