/*
 * Checks how a Context reports validity and role flags from its tenant, its role list and each
 * role's scope, and how model ToString summaries begin. NewContext builds a context whose only
 * available tenant is also its current, active tenant, so each test only has to set roles or
 * switch the tenant's Active flag off.
 */
using System;
using RalneFen.Core;
using RalneFen.Models;
using Xunit;

namespace RalneFen.Tests.RalneFenModels
{
    public class ContextTests
    {
        /// <summary>
        /// Each call makes a tenant with a new Guid, so a role scoped to the current tenant must
        /// take context.Tenant.Id rather than a fixed value.
        /// </summary>
        private static Context NewContext(params UserRole[] roles)
        {
            var tenant = new Tenant { Id = Guid.NewGuid(), Active = true, Name = "Installateur" };
            return new Context { AvailableTenants = new[] { tenant }, Tenant = tenant, User = new User { Email = "a@b.nl" }, Roles = roles };
        }

        [Fact]
        public void RolesCountOnlyInTheirScope()
        {
            var context = NewContext();
            var otherTenant = Guid.NewGuid();
            // Three scopes: the application scope, a tenant other than the context's, and the
            // context's own tenant. The assertions expect only the first and the last to count.
            context.Roles = new[]
            {
                new UserRole { Scope = Defaults.Scope.Application, RoleId = Defaults.Role.Administrator },
                new UserRole { Scope = otherTenant, RoleId = Defaults.Role.TenantAdministrator },
                new UserRole { Scope = context.Tenant.Id, RoleId = Defaults.Role.TenantBimManager }
            };

            Assert.True(context.IsAdministrator);
            Assert.False(context.IsFunctionalAdministrator);
            Assert.False(context.IsTenantAdministrator);
            Assert.True(context.IsTenantBimManager);
            // IsTenantUser is expected to be true with a BIM manager role as the only role in this
            // tenant.
            Assert.True(context.IsTenantUser);
        }

        [Fact]
        public void InactiveTenantOrMissingRolesGrantNothing()
        {
            var context = NewContext(new UserRole { Scope = Defaults.Scope.Application, RoleId = Defaults.Role.Administrator });
            // The application administrator role is present, yet the inactive tenant must make the
            // context invalid and clear even that flag.
            context.Tenant.Active = false;
            Assert.False(context.IsValid);
            Assert.False(context.IsAdministrator);
            Assert.False(context.IsTenantUser);

            context = NewContext();
            // A null role list must give an invalid context rather than an exception.
            context.Roles = null;
            Assert.False(context.IsValid);
        }

        [Fact]
        public void SummaryListsIdFirstThenTheModelsFields()
        {
            var id = Guid.NewGuid();
            var role = new Role { Id = id, Name = "Admin", RoleType = RoleType.Application };
            Assert.Equal($"Id: {id}, Name: Admin, RoleType: Application", role.ToString());
            // Role is null here, and the summary is expected to print the word null in its place,
            // right after Id.
            var user = new UserRole { Id = id, Role = null, RoleId = id, Scope = id, UserId = id };
            Assert.StartsWith($"Id: {id}, Role: null, RoleId: {id}", user.ToString());
        }
    }
}
