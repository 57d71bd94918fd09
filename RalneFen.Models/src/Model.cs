/*
 * Base for entities: supplies the Guid key Id and a string builder already holding Id, which
 * subclasses extend in their ToString.
 */
namespace RalneFen.Models
{
    using System.ComponentModel.DataAnnotations;
    using RalneFen.Core;

    public abstract class Model
    {
        [Key]
        public System.Guid Id { get; set; }

        public override string ToString()
        {
            return this.GetStringBuilder().ToString();
        }

        protected GalritraStringBuilder GetStringBuilder() => new GalritraStringBuilder().AppendProperty(nameof(this.Id), this.Id);
    }
}
