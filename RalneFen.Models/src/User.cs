/*
 * Entity holding a user's profile: display name, email, preferred language, EULA acceptance and
 * the Guid of the selected tenant.
 */
namespace RalneFen.Models
{
    using RalneFen.Core;

    public class User : Model
    {
        public bool AcceptedEULA { get; set; }

        public string DisplayName { get; set; }

        public string Email { get; set; }

        public string PreferredLanguage { get; set; }

        /// <summary>
        /// A plain Guid with no ForeignKey or navigation, so nothing here links it to a Tenant row.
        /// Its default when unset is Guid.Empty.
        /// </summary>
        public System.Guid SelectedTenantId { get; set; }

        public override string ToString()
        {
            return this.GetStringBuilder()
                .AppendProperty(nameof(this.AcceptedEULA), this.AcceptedEULA)
                .AppendProperty(nameof(this.DisplayName), this.DisplayName)
                .AppendProperty(nameof(this.Email), this.Email)
                .AppendProperty(nameof(this.PreferredLanguage), this.PreferredLanguage)
                .AppendProperty(nameof(this.SelectedTenantId), this.SelectedTenantId)
                .ToString();
        }
    }
}
