/*
 * Entity for a named tenant. Context.IsValid requires the selected tenant to be Active, so an
 * inactive tenant makes every Context role check false.
 */
namespace RalneFen.Models
{
    using RalneFen.Core;

    public class Tenant : Model
    {
        public bool Active { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return this.GetStringBuilder()
                .AppendProperty(nameof(this.Active), this.Active)
                .AppendProperty(nameof(this.Name), this.Name)
                .ToString();
        }
    }
}
