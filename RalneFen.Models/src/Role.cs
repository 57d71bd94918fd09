/*
 * Entity for a named role whose RoleType is Application or Tenant. ToString appends both after Id.
 */
namespace RalneFen.Models
{
    using RalneFen.Core;

    public class Role : Model
    {
        public string Name { get; set; }

        public RoleType RoleType { get; set; }

        public override string ToString()
        {
            return this.GetStringBuilder()
                .AppendProperty(nameof(this.Name), this.Name)
                .AppendProperty(nameof(this.RoleType), this.RoleType)
                .ToString();
        }
    }
}
