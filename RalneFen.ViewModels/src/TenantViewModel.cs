/*
 * Describes a tenant by name, active flag and administrator email, none of them required in JSON.
 */
namespace RalneFen.ViewModels
{
	using Core;
	using Newtonsoft.Json;

	public class TenantViewModel : ViewModel
	{
		[JsonProperty(PropertyName = "active")]
		public bool Active { get; set; }

		[JsonProperty(PropertyName = "administratorEmail")]
		public string AdministratorEmail { get; set; }

		[JsonProperty(PropertyName = "name")]
		public string Name { get; set; }

		public override string ToString()
		{
			// AdministratorEmail is written only when it is neither null nor empty; with no email
			// the text reads Id, Active, Name.
			return GetStringBuilder()
				.AppendProperty(nameof(Active), Active)
				.AppendPropertyConditionally(nameof(AdministratorEmail), AdministratorEmail, !string.IsNullOrEmpty(AdministratorEmail))
				.AppendProperty(nameof(Name), Name)
				.ToString();
		}
	}
}
