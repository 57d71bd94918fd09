/*
 * Membership entity tying a User to a Tenant with an Active flag. Both keys are Required, and
 * ForeignKey sits on the navigations, naming the key properties.
 */
namespace RalneFen.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using RalneFen.Core;

    public class TenantUser : Model
    {
        public bool Active { get; set; }

        /// <summary>
        /// Here the attribute is on the navigation and names TenantId, the reverse of the
        /// ProductUser style. Both forms map the same kind of relationship.
        /// </summary>
        [ForeignKey(nameof(TenantId))]
        public Tenant Tenant { get; set; }

        [Required]
        public System.Guid TenantId { get; set; }

        [ForeignKey(nameof(UserId))]
        public User User { get; set; }

        [Required]
        public System.Guid UserId { get; set; }

        public override string ToString()
        {
            return this.GetStringBuilder()
                .AppendProperty(nameof(this.Active), this.Active)
                .AppendProperty(nameof(this.Tenant), this.Tenant)
                .AppendProperty(nameof(this.TenantId), this.TenantId)
                .AppendProperty(nameof(this.User), this.User)
                .AppendProperty(nameof(this.UserId), this.UserId)
                .ToString();
        }
    }
}
