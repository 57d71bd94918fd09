/*
 * Entity for a product with a name and an integer MainFeatureId. ToString appends both after the
 * inherited Id.
 */
namespace RalneFen.Models
{
    using RalneFen.Core;

    public class Product : Model
    {
        public int MainFeatureId { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return this.GetStringBuilder()
                .AppendProperty(nameof(this.MainFeatureId), this.MainFeatureId)
                .AppendProperty(nameof(this.Name), this.Name)
                .ToString();
        }
    }
}
