/*
 * Entity for a feature with an integer FeatureId next to the Guid Id inherited from Model.
 * ToString lists both after Id.
 */
namespace RalneFen.Models
{
    using RalneFen.Core;

    public class Feature : Model
    {
        public int FeatureId { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return this.GetStringBuilder()
                .AppendProperty(nameof(this.FeatureId), this.FeatureId)
                .AppendProperty(nameof(this.Name), this.Name)
                .ToString();
        }
    }
}
