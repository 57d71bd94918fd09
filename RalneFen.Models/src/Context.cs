/*
 * Holds a user's selected tenant, the tenants available to them and their role assignments, and
 * derives permission flags from these. Each role flag first requires IsValid, so a missing tenant,
 * user or role list yields false instead of throwing. Application roles match on the application
 * scope default, and tenant roles match on the selected tenant's Id as scope.
 */
namespace RalneFen.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using RalneFen.Core;

    public class Context
    {
        public IEnumerable<Tenant> AvailableTenants { get; set; }

        /// <summary>
        /// Application-wide roles are stored with Scope set to the application scope value rather
        /// than to a tenant Id.
        /// </summary>
        public bool IsAdministrator => this.IsValid && Roles.Any(r => r.Scope.Equals(RalneFen.Core.Defaults.Scope.Application) && r.RoleId.Equals(RalneFen.Core.Defaults.Role.Administrator));

        public bool IsFunctionalAdministrator => this.IsValid && Roles.Any(r => r.Scope.Equals(RalneFen.Core.Defaults.Scope.Application) && r.RoleId.Equals(RalneFen.Core.Defaults.Role.FunctionalAdministrator));

        /// <summary>
        /// Tenant.Id is read only after IsValid, short-circuited by &amp;&amp;, has confirmed that
        /// Tenant is not null.
        /// </summary>
        public bool IsTenantAdministrator => IsValid && Roles.Any(r => r.Scope.Equals(Tenant.Id) && r.RoleId.Equals(RalneFen.Core.Defaults.Role.TenantAdministrator));

        public bool IsTenantBimManager => this.IsValid && Roles.Any(r => r.Scope.Equals(Tenant.Id) && r.RoleId.Equals(RalneFen.Core.Defaults.Role.TenantBimManager));

        public bool IsTenantUser => this.IsValid;

        /// <summary>
        /// False when AvailableTenants is empty, or when the selected tenant is inactive even
        /// though the user and roles are present.
        /// </summary>
        public bool IsValid => this.AvailableTenants != null && this.AvailableTenants.Count() > 0 && this.Roles != null && this.Tenant != null && this.Tenant.Active && this.User != null;

        public IEnumerable<UserRole> Roles { get; set; }

        public Tenant Tenant { get; set; }

        public User User { get; set; }

        public override string ToString()
        {
            return new GalritraStringBuilder()
                .AppendProperty(nameof(this.AvailableTenants), this.AvailableTenants)
                .AppendProperty(nameof(this.IsAdministrator), this.IsAdministrator)
                .AppendProperty(nameof(this.IsFunctionalAdministrator), this.IsFunctionalAdministrator)
                .AppendProperty(nameof(this.IsTenantAdministrator), this.IsTenantAdministrator)
                .AppendProperty(nameof(this.IsTenantBimManager), this.IsTenantBimManager)
                .AppendProperty(nameof(this.IsTenantUser), this.IsTenantUser)
                .AppendProperty(nameof(this.IsValid), this.IsValid)
                .AppendProperty(nameof(this.Roles), this.Roles)
                .AppendProperty(nameof(this.Tenant), this.Tenant)
                .AppendProperty(nameof(this.User), this.User)
                .ToString();
        }
    }
}
