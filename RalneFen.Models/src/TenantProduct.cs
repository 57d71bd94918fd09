/*
 * Join entity linking a Tenant to a Product through Guid foreign keys, each named on its
 * navigation. ToString prints the navigations and keys after Id.
 */
namespace RalneFen.Models
{
    using System.ComponentModel.DataAnnotations.Schema;
    using RalneFen.Core;

    public class TenantProduct : Model
    {
        public Product Product { get; set; }

        /// <summary>
        /// ProductId targets Product.Id, the Guid key, not MainFeatureId or any other integer id.
        /// </summary>
        [ForeignKey(nameof(Product))]
        public System.Guid ProductId { get; set; }

        public Tenant Tenant { get; set; }

        [ForeignKey(nameof(Tenant))]
        public System.Guid TenantId { get; set; }

        public override string ToString()
        {
            return this.GetStringBuilder()
                .AppendProperty(nameof(this.Product), this.Product)
                .AppendProperty(nameof(this.ProductId), this.ProductId)
                .AppendProperty(nameof(this.Tenant), this.Tenant)
                .AppendProperty(nameof(this.TenantId), this.TenantId)
                .ToString();
        }
    }
}
