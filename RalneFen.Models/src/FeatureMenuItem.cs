/*
 * Entity associating a menu item Guid with a Feature. ToString appends the navigation, its key and
 * the menu item id after Id.
 */
namespace RalneFen.Models
{
    using System.ComponentModel.DataAnnotations.Schema;
    using RalneFen.Core;

    public class FeatureMenuItem : Model
    {
        public Feature Feature { get; set; }

        /// <summary>
        /// This Guid refers to Feature.Id, the Model key, not to Feature's integer FeatureId.
        /// </summary>
        [ForeignKey(nameof(Feature))]
        public System.Guid FeatureId { get; set; }

        public System.Guid MenuItemId { get; set; }

        public override string ToString()
        {
            return this.GetStringBuilder()
                .AppendProperty(nameof(this.Feature), this.Feature)
                .AppendProperty(nameof(this.FeatureId), this.FeatureId)
                .AppendProperty(nameof(this.MenuItemId), this.MenuItemId)
                .ToString();
        }
    }
}
