/*
 * Join entity linking one Product to one Feature through Guid foreign keys, each paired with its
 * navigation. ToString prints both navigations and both keys after Id.
 */
namespace RalneFen.Models
{
    using System.ComponentModel.DataAnnotations.Schema;
    using RalneFen.Core;

    public class ProductFeature : Model
    {
        public Feature Feature { get; set; }

        /// <summary>
        /// Refers to Feature.Id, the Guid key from Model, not to the integer Feature.FeatureId.
        /// </summary>
        [ForeignKey(nameof(Feature))]
        public System.Guid FeatureId { get; set; }

        public Product Product { get; set; }

        [ForeignKey(nameof(Product))]
        public System.Guid ProductId { get; set; }

        public override string ToString()
        {
            return this.GetStringBuilder()
                .AppendProperty(nameof(this.Feature), this.Feature)
                .AppendProperty(nameof(this.FeatureId), this.FeatureId)
                .AppendProperty(nameof(this.Product), this.Product)
                .AppendProperty(nameof(this.ProductId), this.ProductId)
                .ToString();
        }
    }
}
