/*
 * Join entity tying together a Product, a Tenant and a User through three Guid foreign keys. Each
 * key names its navigation with ForeignKey.
 */
namespace RalneFen.Models
{
    using System.ComponentModel.DataAnnotations.Schema;
    using RalneFen.Core;

    public class ProductUser : Model
    {
        public Product Product { get; set; }

        /// <summary>
        /// The ForeignKey attribute on each key names its navigation property. Unlike in
        /// TenantUser, none of these keys carries Required.
        /// </summary>
        [ForeignKey(nameof(Product))]
        public System.Guid ProductId { get; set; }

        public Tenant Tenant { get; set; }

        [ForeignKey(nameof(Tenant))]
        public System.Guid TenantId { get; set; }

        public User User { get; set; }

        [ForeignKey(nameof(User))]
        public System.Guid UserId { get; set; }

        public override string ToString()
        {
            return this.GetStringBuilder()
                .AppendProperty(nameof(this.Product), this.Product)
                .AppendProperty(nameof(this.ProductId), this.ProductId)
                .AppendProperty(nameof(this.Tenant), this.Tenant)
                .AppendProperty(nameof(this.TenantId), this.TenantId)
                .AppendProperty(nameof(this.User), this.User)
                .AppendProperty(nameof(this.UserId), this.UserId)
                .ToString();
        }
    }
}
