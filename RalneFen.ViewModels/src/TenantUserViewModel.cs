/*
 * Pairs a required user with an active flag.
 */
namespace RalneFen.ViewModels
{
	using Core;
	using Newtonsoft.Json;

	public class TenantUserViewModel : ViewModel
	{
		[JsonProperty(PropertyName = "active")]
		public bool Active { get; set; }

		[JsonProperty(PropertyName = "user"), JsonRequired]
		public UserViewModel User { get; set; }

		public override string ToString()
		{
			// A fresh builder is used, so the inherited Id does not appear.
			return new GalritraStringBuilder()
				.AppendProperty(nameof(Active), Active)
				.AppendProperty(nameof(User), User)
				.ToString();
		}
	}
}
