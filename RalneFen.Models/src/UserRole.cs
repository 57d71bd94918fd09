/*
 * Assigns a Role to a User within a Scope Guid. Context compares Scope with the application scope
 * default or with the selected Tenant.Id to decide its role checks.
 */
namespace RalneFen.Models
{
    using System.ComponentModel.DataAnnotations.Schema;
    using RalneFen.Core;

    public class UserRole : Model
    {
        public Role Role { get; set; }

        [ForeignKey(nameof(Role))]
        public System.Guid RoleId { get; set; }

        /// <summary>
        /// Scope has no ForeignKey because Context matches it against either a tenant Id or the
        /// application scope value.
        /// </summary>
        public System.Guid Scope { get; set; }

        public User User { get; set; }

        [ForeignKey(nameof(User))]
        public System.Guid UserId { get; set; }

        public override string ToString()
        {
            return this.GetStringBuilder()
                .AppendProperty(nameof(this.Role), this.Role)
                .AppendProperty(nameof(this.RoleId), this.RoleId)
                .AppendProperty(nameof(this.Scope), this.Scope)
                .AppendProperty(nameof(this.User), this.User)
                .AppendProperty(nameof(this.UserId), this.UserId)
                .ToString();
        }
    }
}
